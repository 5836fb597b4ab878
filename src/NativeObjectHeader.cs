using System.Runtime.InteropServices;

namespace Interpreter;

/// <summary>
/// The value and size of a native object, in the 32-bit form (afh) or the 64-bit form (afi).
/// </summary>
[StructLayout(LayoutKind.Explicit)]
public struct NativeObjectHeader
{
    [FieldOffset(0)]
    public Header32 afh;

    [FieldOffset(0)]
    public Header64 afi;

    public struct Header32
    {
        public uint afq;
        public uint afr;
    }

    public struct Header64
    {
        public long afn;
        public long afo;
    }
}
