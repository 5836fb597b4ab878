namespace Interpreter;

/// <summary>
/// A run of bytes ended by a zero byte.
/// </summary>
public unsafe class NativeRecord
{
    private byte* _data;

    public NativeRecord(
          byte* data,
          NativeRecordHeader* header,
          object? context
    )
    {
        _data = data;
    }

    public byte* tz()
    {
        var end = _data;
        while (*end != 0)
        {
            end++;
        }

        return end + 1;
    }
}
