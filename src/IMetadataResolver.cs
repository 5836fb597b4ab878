/*
 * Turns a metadata token into the method, field, type, signature bytes, string or member it names.
 */
using System;
using System.Reflection;

namespace Interpreter;

public interface IMetadataResolver
{
    MethodBase AsMethod(int token);

    FieldInfo AsField(int token);

    Type AsType(int token);

    byte[] AsSignature(int token);

    string AsString(int token);

    MemberInfo AsMember(int token);
}
