using System;
using System.Collections.Generic;
using System.Reflection;

namespace Interpreter.Tests;

/// <summary>
/// Stands in for the caller's visitor or resolver: records each call and answers with Answer.
/// </summary>
public class Recorder : DispatchProxy
{
    public List<string> Calls = new List<string>();
    public Func<string, object> Answer = name => null;

    protected override object Invoke(MethodInfo method, object[] args)
    {
        Calls.Add(method.Name);
        return Answer(method.Name);
    }
}
