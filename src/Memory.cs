/*
 * Reads raw native memory through unsafe pointers. It offers a list of variable-length records, a
 * bare cursor, and views over object headers. MemoryRecordList stores no per-record offsets, so it
 * finds records by walking from Begin, taking the pointer returned by tz on one record as the
 * start of the next. Its indexer pairs the record at position i with the header at First + i.
 * NativeObjectView reads a value and a size from a header, using a layout chosen by pointer size,
 * and NativeObjectViewFactory builds such views from raw pointers.
 */
using System;
using System.Collections.Generic;

namespace Interpreter
{
    /// <summary>
    /// Helper class to access a list of native memory records.
    /// </summary>
    public partial class MemoryRecordList : RecordListBase<NativeRecord>, IEnumerable<NativeRecord>, System.Collections.IEnumerable, IRecordSource<NativeRecord>
    {
        /// <summary>
        /// Start of the record data; every walk, in the constructor and in the indexer, begins
        /// here.
        /// </summary>
        unsafe byte* Begin;
        /// <summary>
        /// Headers begin offset bytes past data and are indexed in step with record position.
        /// </summary>
        unsafe NativeRecordHeader* First;
        int ItemCount;
        /// <summary>
        /// Set by the constructor walk to the address just past the last record; it stays null when
        /// nameIndex is 0, because that walk is skipped.
        /// </summary>
        unsafe byte* End;

        public unsafe MemoryRecordList(byte* data, ulong offset, int count, int nameIndex = -1)
        {
            Begin = data;
            First = (NativeRecordHeader*)(data + offset);
            ItemCount = count;

            if (nameIndex == 0)
            {
                return;
            }

            var element = Begin;
            // Steps over Count records one at a time; with a count of 0 the loop does not run and
            // End equals Begin.
            for (ulong i = 0; i < (ulong)Count; i++)
            {
                var item = new NativeRecord(element, First + nameIndex, null);
                element = item.tz();
            }

            End = element;
        }

        public int Count
        {
            get
            {
                return ItemCount;
            }
        }

        public unsafe NativeRecord this[int index]
        {
            get
            {
                // Walks from Begin as the constructor does, up to the record at index.
                var element = Begin;
                // Reaching index takes index steps, so a full enumeration of n records walks 0 + 1
                // + ... + (n - 1) steps in total; index 0 returns the record at Begin without
                // walking.
                for (int i = 0; i < index; i++)
                {
                    element = new NativeRecord(element, First + i, null).tz();
                }

                return new NativeRecord(element, First + index, null);
            }
        }

        public IEnumerator<NativeRecord> GetEnumerator()
        {
            for (int i = 0; i < ItemCount; i++)
            {
                yield return this[i];
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            for (int i = 0; i < ItemCount; i++)
            {
                yield return this[i];
            }
        }
    }

    public class MemoryCursor
    {
        /// <summary>
        /// Keeps the base address and a position that lies offset bytes past it.
        /// </summary>
        public unsafe MemoryCursor(byte* memory, ulong offset)
        {
            Memory = memory;
            Ptr = Memory + offset;
        }
        private unsafe byte* Memory;

        private unsafe byte* Ptr;
    }

    /// <summary>
    /// Represents a native object with a value and a size.
    /// </summary>
    public class NativeObjectView
    {
        private unsafe byte* Memory;
        private unsafe NativeObjectHeader* Header;
        public unsafe byte* Pointer;

        public unsafe NativeObjectView(byte* memory, NativeObjectHeader* obj)
        {
            Memory = memory;
            Header = obj;
        }

        public NativeTypeInfo Type { get; }

        public unsafe ulong Value
        {
            get
            {
                // On a 64-bit process (pointer size 8) the header is read through afi, otherwise
                // through afh; Size below makes the same split.
                if (IntPtr.Size != 8)
                    return Header->afh.afq;
                return (ulong)Header->afi.afn;
            }
        }
        public unsafe ulong Size
        {
            get
            {
                if (IntPtr.Size == 8)
                    return (ulong)Header->afi.afo;
                return Header->afh.afr;
            }
        }
    }

    /// <summary>
    /// Creates views on native object headers.
    /// </summary>
    unsafe class NativeObjectViewFactory : ViewFactoryBase<NativeObjectHeader, NativeObjectView>
    {
        public NativeObjectViewFactory(byte* memory) : base(memory) { }

        /// <summary>
        /// Pairs each raw header pointer with the memory base kept by the base class.
        /// </summary>
        protected override NativeObjectView Construct(void* ptr) => new NativeObjectView(_memory, (NativeObjectHeader*)ptr);
    }
}
