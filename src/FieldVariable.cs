/*
 * Treats one field of the object held by another constant as a variable.
 */
using System;

namespace Interpreter;

public sealed class FieldVariable : Variable
{
    private System.Reflection.FieldInfo _field;
    private Constant _variable;

    public FieldVariable(
          System.Reflection.FieldInfo field,
          Constant variable
    )
    {
        if (field == null)
        {
            throw new ArgumentNullException("field");
        }
        else if (variable == null)
        {
            throw new ArgumentNullException("variable");
        }
        else
        {
            _field = field;
            _variable = variable;
        }
    }

    public override object? Value()
    {
        // The owner's value is read afresh on each access, so a change to the owner shows through
        // here.
        var target = _variable.Value();
        return _field.GetValue(target);
    }

    public override void SetValue(object? value)
    {
        // The write goes through the owner's SetFieldValue rather than FieldInfo.SetValue. This
        // lets an owner such as ArrayElementVariable store a modified struct back.
        _variable.SetFieldValue(_field, value);
    }
}
