/*
 * An abstract Constant that adds no members of its own.
 */
namespace Interpreter;

public abstract class Variable : Constant
{
}
