using System;

namespace Interpreter {
  /// <summary>
  /// Represents a Double value
  /// </summary>
  /// <seealso cref="TypedValue" />
  public sealed class DoubleValue : TypedValue {
    /// <summary>
    /// Gets the calculate type code.
    /// </summary>
    /// <returns>System.TypeCode</returns>
    public override TypeCode CalcTypeCode() {
      return TypeCode.Double;
    }

    /// <summary>
    /// The value
    /// </summary>
    private double value;

    /// <summary>
    /// Initializes a new instance of the <see cref="DoubleValue" /> class.
    /// </summary>
    /// <param name="value">The value.</param>
    public DoubleValue(double value) : base() {
      this.value = value;
      return;
    }

    /// <summary>
    /// Values this instance.
    /// </summary>
    /// <returns>System.Object</returns>
    public override object Value() {
      return this.value;
    }

    /// <summary>
    /// To the s byte.
    /// </summary>
    /// <returns>System.SByte</returns>
    public override sbyte ToSByte() {
      // The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2. Values outside -128..127
      // give an unspecified result when unchecked.
      return (sbyte)this.value;
    }

    /// <summary>
    /// To the int16.
    /// </summary>
    /// <returns>System.Int16</returns>
    public override short ToInt16() {
      return (short)this.value;
    }

    /// <summary>
    /// To the int64.
    /// </summary>
    /// <returns>System.Int64</returns>
    public override long ToInt64() {
      return (long)this.value;
    }

    /// <summary>
    /// To the u int16.
    /// </summary>
    /// <returns>System.UInt16</returns>
    public override ushort ToUInt16() {
      return (ushort)this.value;
    }

    /// <summary>
    /// To the u int32.
    /// </summary>
    /// <returns>System.UInt32</returns>
    public override uint ToUInt32() {
      // Negative or NaN values give an unspecified result when unchecked.
      return (uint)this.value;
    }

    /// <summary>
    /// To the single.
    /// </summary>
    /// <returns>System.Single</returns>
    public override float ToSingle() {
      // The cast rounds to the nearest float, so 16777217.0 becomes 16777216f. Magnitudes beyond
      // the float range become infinity.
      return (float)this.value;
    }

    /// <summary>
    /// To the double.
    /// </summary>
    /// <returns>System.Double</returns>
    public override double ToDouble() {
      return this.value;
    }

    /// <summary>
    /// To the uintptr.
    /// </summary>
    /// <returns>System.UIntPtr</returns>
    public override UIntPtr ToUIntPtr() {
      // A 32-bit process needs the uint overload here, because UIntPtr(ulong) throws
      // OverflowException there for values above uint.MaxValue.
      if (UIntPtr.Size == 4)
        return new UIntPtr((uint)this.value);
      return new UIntPtr((ulong)this.value);
    }
  }
}
