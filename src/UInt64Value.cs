/*
 * Stores a ulong constant that reports TypeCode.UInt64. The plain To methods use unchecked
 * narrowing casts. Conv_ovf returns the value boxed as the requested type and checks for overflow.
 */
using System;

namespace Interpreter;

public sealed class UInt64Value : Constant
{
    private ulong _value;

    public UInt64Value(ulong value)
    {
        _value = value;
    }

    public override TypeCode CalcTypeCode()
    {
        return TypeCode.UInt64;
    }

    public override object? Value()
    {
        return _value;
    }

    public override sbyte ToSByte()
    {
        // These casts wrap silently. For example, 300 as a byte gives 44, and 2^63 as a long gives
        // long.MinValue.
        return (sbyte)_value;
    }

    public override byte ToByte()
    {
        return (byte)_value;
    }

    public override short ToInt16()
    {
        return (short)_value;
    }

    public override long ToInt64()
    {
        return (long)_value;
    }

    public override object? Conv_ovf(Type type, bool un)
    {
        // IntPtr and UIntPtr report TypeCode.Object, so without these checks they would fall
        // to the ArgumentException.
        if (type == typeof(IntPtr))
        {
            // This cast is checked, so a value above nint.MaxValue throws OverflowException. On a
            // 64-bit process, 2^63 is the first value that overflows.
            return checked((nint)_value);
        }

        if (type == typeof(UIntPtr))
        {
            return new UIntPtr(_value);
        }

        switch (Type.GetTypeCode(type))
        {
            case TypeCode.SByte:
                // Each checked cast throws OverflowException when the value is above the target's
                // maximum. For example, 127 converts to sbyte but 128 throws.
                return checked((sbyte)_value);

            case TypeCode.Byte:
                return checked((byte)_value);

            case TypeCode.Int16:
                return checked((short)_value);

            case TypeCode.UInt16:
                return checked((ushort)_value);

            case TypeCode.Int32:
                return checked((int)_value);

            case TypeCode.UInt32:
                return checked((uint)_value);

            case TypeCode.Int64:
                return checked((long)_value);

            case TypeCode.UInt64:
                return _value;

            case TypeCode.Double:
                // No check is needed because every ulong is within double's range, though it may
                // be rounded; ulong.MaxValue becomes 2^64.
                return (double)_value;

            default:
                // Single, Decimal, Char, Boolean and every other type code not listed end here.
                throw new ArgumentException();
        }
    }
}
