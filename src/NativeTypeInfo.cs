/*
 * A class with no members, so its instances carry only identity.
 */
namespace Interpreter;

public class NativeTypeInfo
{
}
