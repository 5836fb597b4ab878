/*
 * A variable whose Value throws InvalidOperationException, so any read of it fails.
 */
using System;

namespace Interpreter;

public sealed class ThrowingVariable : Variable
{
    private Type _type;

    public override object? Value()
    {
        throw new InvalidOperationException();
    }
}
