namespace Interpreter;

public abstract class InstructionFormatterBase
{
    public virtual string Label(int offset)
    {
        // Labels are written as ildasm writes them: IL_ and four lowercase hex digits.
        return "IL_" + offset.ToString("x4");
    }
}
