/*
 * Reads one element, by position, of the list or array that another constant holds. The lookup is
 * done anew on each read.
 */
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
        // The copy shares the same inner constant and index, so the copy and the original read the
        // same underlying list.
        var copy = new IndexedVariable(_variable, _index);
        return copy;
    }

    public override object? Value()
    {
        // The element at _index of the array or list that _variable holds.
        return ((System.Collections.IList)_variable.Value())[_index];
    }
}
