/*
 * Defines Constant subtypes carrying a TypeCode: an abstract base reporting Empty, and a sealed
 * int wrapper that reports Int32 and converts its value.
 */
using System;

namespace Interpreter
{
	public abstract class TypedValue : Constant
	{
		public override TypeCode CalcTypeCode()
		{
			return TypeCode.Empty;
		}
	}

	public sealed class Int32Value : TypedValue
	{
		private int value;

		public Int32Value(int value)
		{
			this.value = value;
		}

		public override TypeCode CalcTypeCode()
		{
			return TypeCode.Int32;
		}

		public override object Value()
		{
			return value;
		}

		public override int ToInt32()
		{
			return value;
		}

		public override uint ToUInt32()
		{
			// Unchecked casting keeps the bits: -1 becomes 4294967295.
			return (uint) value;
		}

		public override float ToSingle()
		{
			// Implicit conversion can round: 16777217 yields 16777216.
			return value;
		}

		public override UIntPtr ToUIntPtr()
		{
			return new UIntPtr((uint) value);
		}

		public override Constant ToUnsigned()
		{
			return new UInt32Value((uint) value);
		}
	}
}
