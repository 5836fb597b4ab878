/*
 * Stores an sbyte constant and widens it to other integer types.
 */
namespace Interpreter;

public sealed class SByteValue(sbyte value) : Constant
{
    private sbyte _value = value;

    public override object? Value()
    {
        return _value;
    }

    public override Constant Clone()
    {
        var copy = new SByteValue(_value);
        return copy;
    }

    public override TypedValue ToStack()
    {
        // On the stack the sbyte is carried as an Int32Value built from its int form.
        var stackValue = new Int32Value(ToInt32());
        return stackValue;
    }

    public override short ToInt16()
    {
        return _value;
    }

    public override ushort ToUInt16()
    {
        // The unchecked casts sign-extend, so -1 becomes 65535 as a ushort and 4294967295 as a
        // uint.
        return (ushort)_value;
    }

    public override uint ToUInt32()
    {
        return (uint)_value;
    }
}
