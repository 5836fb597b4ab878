/*
 * Holds an object and a Type, and hands conversions to a typed value chosen from the object's
 * runtime type. SetValue, which the constructor also calls, stores the object and rebuilds _inner
 * through blr, so the two fields stay in step. The conversion methods and CalcTypeCode all read
 * through _inner.
 */
using System;

namespace Interpreter;

public sealed partial class BoxedValue : TypedValue
{
    private object? _value;
    private Type _type;
    private Constant _inner;

    public BoxedValue(
          object? value,
          Type type
    )
    {
        _type = type;
        SetValue(value);
    }

    public override TypeCode CalcTypeCode()
    {
        // The type code of the boxed object, as read through _inner.
        return _inner.CalcTypeCode();
    }

    public override object? Value()
    {
        return _value;
    }

    public override void SetValue(
          object? value
    )
    {
        // _inner is rebuilt on each assignment, so later conversions follow the new object. For
        // example, setting 5 and then (byte)7 switches _inner from an Int32Value to a ByteValue.
        _value = value;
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
        // The overflow-checked conversion is left wholly to _inner, so its result and any
        // exception depend on the boxed object's type.
        return _inner.Conv_ovf(type, un);
    }

    // The typed value for the object's type; long, null and any other object become an ObjectValue.
    private static Constant blr(object? value)
    {
        switch (value)
        {
            case bool boolean:
                return new BooleanValue(boolean);
            case char character:
                return new CharValue(character);
            case sbyte int8:
                return new SByteValue(int8);
            case byte uint8:
                return new ByteValue(uint8);
            // short and float are built with a parameterless constructor and then given the boxed
            // object through SetValue. The other cases pass the typed value to the constructor.
            case short:
                var int16 = new Int16Value();
                int16.SetValue(value);
                return int16;
            case ushort uint16:
                return new UInt16Value(uint16);
            case int int32:
                return new Int32Value(int32);
            case uint uint32:
                return new UInt32Value(uint32);
            case ulong uint64:
                return new UInt64Value(uint64);
            case float:
                var single = new SingleValue();
                single.SetValue(value);
                return single;
            case double real:
                return new DoubleValue(real);
            case string text:
                return new StringValue(text);
            case Array array:
                return new ArrayValue(array);
            case System.Reflection.MethodBase method:
                return new MethodBaseValue(method);
            default:
                return new ObjectValue(value);
        }
    }
}
