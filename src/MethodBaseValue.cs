/*
 * Wraps a non-null reflection method or constructor as a typed value. Clone makes a new wrapper
 * around the same MethodBase object, which is shared rather than copied.
 */
using System;
using System.Reflection;

namespace Interpreter;

public sealed class MethodBaseValue : TypedValue
{
    private MethodBase _method;

    public MethodBaseValue(
          MethodBase value
    )
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }
        else
        {
            _method = value;
        }
    }

    public override object? Value()
    {
        return _method;
    }

    public override Constant Clone()
    {
        var copy = new MethodBaseValue(_method);
        return copy;
    }
}
