/*
 * Wraps any object, null included, as a typed value that Value returns unchanged.
 */
namespace Interpreter;

public sealed class ObjectValue(object? value) : TypedValue
{
    private object? _value = value;

    public override object? Value()
    {
        return _value;
    }
}
