/*
 * Stores a uint constant. Clone copies the value, and ToStack wraps the ToInt32 result in an
 * Int32Value.
 */
namespace Interpreter;

public sealed class UInt32Value : Constant
{
    private uint _value;

    public UInt32Value(uint value)
    {
        _value = value;
    }

    public override Constant Clone()
    {
        var copy = new UInt32Value(_value);
        return copy;
    }

    public override object? Value()
    {
        return _value;
    }

    public override TypedValue ToStack()
    {
        var stackValue = new Int32Value(ToInt32());
        return stackValue;
    }

    public override sbyte ToSByte()
    {
        // The unchecked cast keeps only the low 8 bits. For example, 200u gives -56 and 256u gives
        // 0.
        return (sbyte)_value;
    }

    public override uint ToUInt32()
    {
        return _value;
    }
}
