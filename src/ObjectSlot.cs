/*
 * Holds a value-type object or null. SetValue throws ArgumentException for a reference-type object
 * such as a string, while an int or null is stored.
 */
using System;

namespace Interpreter;

public sealed class ObjectSlot : TypedValue
{
    private object? _value;

    public override object? Value()
    {
        return _value;
    }

    public override void SetValue(object? value)
    {
        bool isReference;

        if (value != null)
        {
            isReference = !(value is ValueType);
        }
        else
        {
            isReference = false;
        }

        if (isReference)
        {
            throw new ArgumentException();
        }

        _value = value;
    }
}
