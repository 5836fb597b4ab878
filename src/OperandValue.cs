using System;

namespace Interpreter
{
	/// <summary>
	/// Reports TypeCode.Empty unless a subclass overrides it.
	/// </summary>
	public abstract class TypedValue : Constant
	{
		public override TypeCode CalcTypeCode()
		{
			while (true)
			{
				return TypeCode.Empty;
			}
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
			while (true)
			{
				return TypeCode.Int32;
			}
		}

		public override object Value()
		{
			while (true)
			{
				object r = value;
				return r;
			}
		}

		public override int ToInt32()
		{
			while (true)
			{
				int result = value;
				return result;
			}
		}

		public override uint ToUInt32()
		{
			while (true)
			{
				// In an unchecked context the bits are reinterpreted: -1 gives 4294967295.
				return (uint) value;
			}
		}

		public override float ToSingle()
		{
			{
				// Values beyond 2^24 may round: 16777217 becomes 16777216f.
				float result = value;
				return result;
			}
		}

		public override UIntPtr ToUIntPtr()
		{
			{
				// Negative values wrap as in ToUInt32 before widening.
				UIntPtr result = new UIntPtr((uint) value);
				return result;
			}
		}

		public override Constant ToUnsigned()
		{
			{
				UInt32Value r = new UInt32Value((uint) value);
				return r;
			}
		}
	}
}
