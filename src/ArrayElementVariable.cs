/*
 * Exposes one element of an array as a writable variable. Value reads the element. SetValue
 * converts the incoming value to the array's integral element type before storing it.
 * SetFieldValue writes a field on the element and, for a struct element, stores the changed copy
 * back into the array.
 */
using System;

namespace Interpreter;

public sealed class ArrayElementVariable : Variable
{
    private Array _array;
    private int _index;

    public ArrayElementVariable(
          Array array,
          int index
    )
    {
        _array = array;
        _index = index;
    }

    public override object? Value()
    {
        return _array.GetValue(_index);
    }

    public override void SetValue(object? value)
    {
        // The element type picks the conversion because Array.SetValue does not narrow. For
        // example, a boxed int 200 stored into a byte[] becomes byte 200 through Convert.ToByte,
        // while 300 makes Convert throw OverflowException. Bool, floating-point and reference
        // element types take the value unchanged.
        var elementType = _array.GetType().GetElementType();

        switch (Type.GetTypeCode(elementType))
        {
            case TypeCode.SByte:
                value = Convert.ToSByte(value);
                break;
            case TypeCode.Byte:
                value = Convert.ToByte(value);
                break;
            case TypeCode.Char:
                value = Convert.ToChar(value);
                break;
            case TypeCode.Int16:
                value = Convert.ToInt16(value);
                break;
            case TypeCode.UInt16:
                value = Convert.ToUInt16(value);
                break;
            case TypeCode.Int32:
                value = Convert.ToInt32(value);
                break;
            case TypeCode.UInt32:
                value = Convert.ToUInt32(value);
                break;
            case TypeCode.Int64:
                value = Convert.ToInt64(value);
                break;
            case TypeCode.UInt64:
                value = Convert.ToUInt64(value);
                break;
        }

        _array.SetValue(value, _index);
    }

    public override void SetFieldValue(
          System.Reflection.FieldInfo? field,
          object? value
    )
    {
        var element = Value();
        field.SetValue(element, value);

        // Array.GetValue returns a boxed copy of a struct element, so field.SetValue changed only
        // that copy, and it has to be written back through SetValue. A reference-type element was
        // already changed in place.
        if (element is ValueType)
        {
            SetValue(element);
        }
    }
}
