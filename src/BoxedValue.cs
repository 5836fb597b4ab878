using System;

namespace Interpreter;

public sealed partial class BoxedValue : TypedValue
{
    private object? _value;
    private Type _type;
    private Constant _inner;

    public override TypeCode CalcTypeCode()
    {
        // Width follows the running process: 4-byte pointers give UInt32, anything else UInt64.
        if (IntPtr.Size == 4)
        {
            return TypeCode.UInt32;
        }

        return TypeCode.UInt64;
    }

    public override object? Value()
    {
        return _value;
    }

    public override void SetValue(
          object? value
    )
    {
        _value = value;
        // All conversions below read _inner, so it must be refreshed with every _value change.
        _inner = blr(value);
    }

    public override sbyte ToSByte()
    {
        return _inner.ToSByte();
    }

    public override int ToInt32()
    {
        return _inner.ToInt32();
    }

    public override ushort ToUInt16()
    {
        return _inner.ToUInt16();
    }

    public override uint ToUInt32()
    {
        return _inner.ToUInt32();
    }

    public override nint ToIntPtr()
    {
        return _inner.ToIntPtr();
    }

    public override object? Conv_ovf(Type type, bool un)
    {
        return _inner.Conv_ovf(type, un);
    }
}
