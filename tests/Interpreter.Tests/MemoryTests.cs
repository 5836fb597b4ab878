/*
 * Tests record walking over zero-terminated bytes, and a header view built at an offset into
 * pinned memory.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Xunit;

namespace Interpreter.Tests;

public unsafe class MemoryTests
{
    [Fact]
    public void RecordListWalksZeroTerminatedRecords()
    {
        fixed (byte* data = Encoding.ASCII.GetBytes("ab\0cde\0f\0"))
        {
            // Records start at 0, 3 and 7, and tz points one past each zero byte, giving 3, 7 and
            // 9.
            var list = new MemoryRecordList(data, 0, 3);
            var ends = new List<long>();
            foreach (var record in list)
            {
                ends.Add(record.tz() - data);
            }

            Assert.Equal(3, list.Count);
            Assert.Equal(7, list[1].tz() - data);
            Assert.Equal(new long[] { 3, 7, 9 }, ends);
        }
    }

    [Fact]
    public void FactoryViewsTheHeaderAtTheOffset()
    {
        // Two words of padding, then a header in the process's form: value 123, size 16.
        fixed (nint* memory = new nint[] { 0, 0, 123, 16 })
        {
            // The offset is in bytes, so two words skip the padding on both 32-bit and 64-bit
            // processes.
            var view = new NativeObjectViewFactory((byte*)memory).Create((ulong)(2 * IntPtr.Size));
            Assert.Equal(123UL, view.Value);
            Assert.Equal(16UL, view.Size);
        }
    }
}
