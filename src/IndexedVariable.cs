using System;

namespace Interpreter;

public sealed class IndexedVariable : Variable
{
    private Constant _variable;
    private int _index;

    public IndexedVariable(
          Constant variable,
          int index
    )
    {
        if (variable == null)
        {
            throw new ArgumentNullException("variable");
        }
        else
        {
            _variable = variable;
            _index = index;
        }
    }

    public override Constant Clone()
    {
        // The copy shares the same _variable instance rather than cloning it.
        var copy = new IndexedVariableCopy(_variable, _index);
        return copy;
    }

    public override object? Value()
    {
        // _index takes no part in this read.
        return _variable.Value();
    }
}
