/*
 * A fieldless struct; NativeRecord's constructor takes a pointer to it.
 */
namespace Interpreter;

public struct NativeRecordHeader
{
}
