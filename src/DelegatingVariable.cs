/*
 * Forwards every read, write and field write to the wrapped constant. It is a variable view over
 * that constant and keeps no state of its own.
 */
namespace Interpreter;

public sealed class DelegatingVariable : Variable
{
    private Constant _target;

    public DelegatingVariable(Constant target)
    {
        _target = target;
    }

    public override object? Value()
    {
        return _target.Value();
    }

    public override void SetValue(object? value)
    {
        _target.SetValue(value);
    }

    public override void SetFieldValue(
          System.Reflection.FieldInfo? field,
          object? value
    )
    {
        _target.SetFieldValue(field, value);
    }
}
