/*
 * A generic abstract base with no members, parameterized by record type.
 */
namespace Interpreter;

public abstract class RecordListBase<T>
{
}
