/*
 * Tests the value and variable classes: widening to the stack form, cloning, and converting or
 * refused writes. It also covers Conv_ovf range checks, boxed values, and variables that write
 * through to arrays, struct elements, instance and static fields, and other variables.
 */
using System;
using Xunit;

namespace Interpreter.Tests;

public class ValueTests
{
    /// <summary>
    /// A struct, so a write to its field must be stored back into the array element to be seen.
    /// </summary>
    private struct Point
    {
        public int X;
    }

    private class Owner
    {
        public int Count;
        public static string Name;
    }

    [Fact]
    public void TypedValuesHoldCloneWidenAndConvertUnchecked()
    {
        var sbyteValue = new SByteValue(-1);
        Assert.Equal(TypeCode.SByte, sbyteValue.CalcTypeCode());
        // Widening keeps the value's sign: sbyte -1 stays -1, ushort 65535 stays 65535, and
        // uint.MaxValue reads back as int -1.
        Assert.Equal(-1, sbyteValue.ToStack().Value());
        Assert.Equal(65535, new UInt16Value(65535).ToStack().Value());
        Assert.Equal(-1, new UInt32Value(uint.MaxValue).ToStack().Value());
        Assert.Equal(ulong.MaxValue, new UInt64Value(ulong.MaxValue).ToUInt64());
        Assert.Equal((byte)7, new ByteValue(7).Value());
        var stackValue = new Int32Value(3);
        // An Int32Value is already in stack form, so it comes back as the same instance.
        Assert.Same(stackValue, stackValue.ToStack());

        var original = new BooleanValue(true);
        var copy = original.Clone();
        // The copy's write leaves the original at true.
        copy.SetValue(false);
        Assert.Equal(true, original.Value());
        Assert.Equal(false, copy.Value());
    }

    [Fact]
    public void SetValueConvertsOrRefuses()
    {
        var boolean = new BooleanValue(true);
        // SetValue converts its input: the string "False" parses to false, and 66 becomes 'B'.
        boolean.SetValue("False");
        Assert.Equal(false, boolean.Value());
        var character = new CharValue('A');
        character.SetValue(66);
        Assert.Equal('B', character.Value());

        // Bad input fails: "maybe" is not a boolean, 70000 is above char's 65535, and ByteValue
        // refuses writes with the base NotSupportedException.
        Assert.Throws<FormatException>(() => boolean.SetValue("maybe"));
        Assert.Throws<OverflowException>(() => character.SetValue(70000));
        Assert.Throws<ArgumentException>(() => new ObjectSlot().SetValue("text"));
        Assert.Throws<NotSupportedException>(() => new ByteValue(1).SetValue(2));
    }

    [Fact]
    public void ConvOvfChecksTheRange()
    {
        // 300 fits a short but not a byte. With un set, int -1 is read as uint.MaxValue, and
        // without it -1 is out of uint's range.
        Assert.Equal((short)300, new UInt64Value(300).Conv_ovf(typeof(short), false));
        Assert.Throws<OverflowException>(() => new UInt64Value(300).Conv_ovf(typeof(byte), false));
        Assert.Equal(uint.MaxValue, new Int32Value(-1).Conv_ovf(typeof(uint), true));
        Assert.Throws<OverflowException>(() => new Int32Value(-1).Conv_ovf(typeof(uint), false));
        // IntPtr and UIntPtr go through the checked native casts: ulong.MaxValue overflows
        // Convert.ToInt64, and -1 overflows Convert.ToUInt64.
        Assert.Equal((nint)300, new UInt64Value(300).Conv_ovf(typeof(IntPtr), false));
        Assert.Throws<OverflowException>(() => new UInt64Value(ulong.MaxValue).Conv_ovf(typeof(IntPtr), false));
        Assert.Equal((nint)(-1), new Int32Value(-1).Conv_ovf(typeof(IntPtr), false));
        Assert.Throws<OverflowException>(() => new Int32Value(-1).Conv_ovf(typeof(UIntPtr), false));
    }

    [Fact]
    public void BoxedValueConvertsThroughItsTypedValue()
    {
        var boxed = new BoxedValue(300, typeof(int));
        Assert.Equal(TypeCode.Int32, boxed.CalcTypeCode());
        Assert.Equal(300, boxed.ToInt32());
        Assert.Throws<OverflowException>(() => boxed.Conv_ovf(typeof(byte), false));

        // 2.7 is truncated before the range check, so Conv_ovf gives 2 where rounding would give
        // 3.
        boxed.SetValue(2.7);
        Assert.Equal(2, boxed.Conv_ovf(typeof(int), false));
    }

    [Fact]
    public void ArrayElementVariableNarrowsAndWritesStructFieldsBack()
    {
        var bytes = new byte[2];
        var element = new ArrayElementVariable(bytes, 1);
        element.SetValue(5);
        Assert.Equal((byte)5, bytes[1]);
        // 300 does not fit the byte element, so the narrowing write throws.
        Assert.Throws<OverflowException>(() => element.SetValue(300));

        var points = new Point[2];
        new FieldVariable(typeof(Point).GetField("X"), new ArrayElementVariable(points, 1)).SetValue(9);
        Assert.Equal(9, points[1].X);
    }

    [Fact]
    public void FieldVariableReadsAndWritesInstanceAndStaticFields()
    {
        var owner = new Owner { Count = 1 };
        var count = new FieldVariable(typeof(Owner).GetField("Count"), new ObjectValue(owner));
        Assert.Equal(1, count.Value());
        count.SetValue(2);
        Assert.Equal(2, owner.Count);

        // For a static field, FieldInfo ignores the null instance.
        var name = new FieldVariable(typeof(Owner).GetField("Name"), new ObjectValue(null));
        name.SetValue("static");
        Assert.Equal("static", Owner.Name);
        Assert.Equal("static", name.Value());
    }

    [Fact]
    public void VariablesForwardIndexAndThrow()
    {
        var owner = new Owner();
        var target = new ObjectSlot();
        var forward = new DelegatingVariable(target);
        // Writes and reads are forwarded to the target slot.
        forward.SetValue(4);
        Assert.Equal(4, target.Value());
        Assert.Equal(4, forward.Value());
        new DelegatingVariable(new ObjectValue(owner)).SetFieldValue(typeof(Owner).GetField("Count"), 6);
        Assert.Equal(6, owner.Count);

        // Index 2 of 10, 20, 30 reads 30, and a clone reads the same element.
        var indexed = new IndexedVariable(new ArrayValue(new[] { 10, 20, 30 }), 2);
        Assert.Equal(30, indexed.Value());
        Assert.Equal(30, indexed.Clone().Value());
        Assert.Equal(20, new IndexedVariable(new ObjectValue(new System.Collections.Generic.List<int> { 10, 20 }), 1).Value());

        Assert.Throws<InvalidOperationException>(() => new ThrowingVariable().Value());
    }
}
