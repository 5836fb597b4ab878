/*
 * Read-only view of Count items of type T, fetched by index.
 */
namespace Interpreter;

public interface IRecordSource<T>
{
    int Count { get; }

    T this[int index] { get; }
}
