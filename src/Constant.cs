using System;

namespace Interpreter;

public abstract class Constant
{
    public abstract object? Value();

    public virtual TypeCode CalcTypeCode()
    {
        // A null Value gives TypeCode.Empty, since Type.GetTypeCode returns that for null.
        return Type.GetTypeCode(Value()?.GetType());
    }

    public virtual void SetValue(object? value)
    {
        throw new NotSupportedException();
    }

    public virtual void SetFieldValue(
          System.Reflection.FieldInfo? field,
          object? value
    )
    {
        field.SetValue(Value(), value);
    }

    public virtual Constant Clone()
    {
        // Shallow copy: fields are copied, and the objects they reference are shared.
        return (Constant)MemberwiseClone();
    }

    public virtual TypedValue ToStack()
    {
        if (this is TypedValue stackValue)
        {
            return stackValue;
        }

        // Any other constant is widened to a 32-bit stack value through the wrapping ToInt32.
        return new Int32Value(ToInt32());
    }

    // The integer conversions are unchecked, as CIL's conv: each wraps ToInt64 to its width.
    public virtual sbyte ToSByte()
    {
        return (sbyte)ToInt64();
    }

    public virtual byte ToByte()
    {
        return (byte)ToInt64();
    }

    public virtual short ToInt16()
    {
        return (short)ToInt64();
    }

    public virtual ushort ToUInt16()
    {
        return (ushort)ToInt64();
    }

    public virtual int ToInt32()
    {
        return (int)ToInt64();
    }

    public virtual uint ToUInt32()
    {
        return (uint)ToInt64();
    }

    public virtual long ToInt64()
    {
        // Convert.ToInt64 rounds a double to the nearest integer, ties to even, so 2.5 gives 2 and
        // 2.7 gives 3, unlike the truncation in Conv_ovf.
        return Convert.ToInt64(Value());
    }

    public virtual ulong ToUInt64()
    {
        return (ulong)ToInt64();
    }

    public virtual float ToSingle()
    {
        return (float)ToDouble();
    }

    public virtual double ToDouble()
    {
        return Convert.ToDouble(Value());
    }

    public virtual nint ToIntPtr()
    {
        return (nint)ToInt64();
    }

    public virtual UIntPtr ToUIntPtr()
    {
        return (nuint)ToUInt64();
    }

    public virtual bool ToBoolean()
    {
        return Convert.ToBoolean(Value());
    }

    public virtual Constant ToUnsigned()
    {
        return this;
    }

    public virtual object? Conv_ovf(Type type, bool un)
    {
        var value = un ? ToUnsigned().Value() : Value();

        // conv.ovf truncates a float or double toward zero before the range check.
        if (value is float || value is double)
        {
            value = Math.Truncate(Convert.ToDouble(value));
        }

        // Convert.ChangeType refuses the native integers, so they are checked here.
        if (type == typeof(IntPtr))
        {
            return checked((nint)Convert.ToInt64(value));
        }

        if (type == typeof(UIntPtr))
        {
            return checked((nuint)Convert.ToUInt64(value));
        }

        // ChangeType throws OverflowException when the value does not fit the type, for example
        // 300 to byte.
        return Convert.ChangeType(value, type);
    }
}
