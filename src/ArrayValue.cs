/*
 * Wraps an array as a typed value. The constructor rejects null, so Value returns the array it was
 * given.
 */
using System;

namespace Interpreter;

public sealed class ArrayValue : TypedValue
{
    private Array _array;

    public ArrayValue(Array value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }
        else
        {
            _array = value;
        }
    }

    public override object? Value()
    {
        return _array;
    }
}
