using System;

namespace Interpreter {
  /// <summary>
  /// Represents a Single value
  /// </summary>
  /// <seealso cref="TypedValue" />
  public sealed class SingleValue : TypedValue {
    /// <summary>
    /// The value
    /// </summary>
    private float value;

    /// <summary>
    /// Values this instance.
    /// </summary>
    /// <returns>System.Object</returns>
    public override object Value() {
      return this.value;
    }

    /// <summary>
    /// Sets the value.
    /// </summary>
    /// <param name="value">The value.</param>
    public override void SetValue(object value) {
      // Convert.ToSingle turns null into 0 and throws for values that are not IConvertible.
      // Strings are parsed with the current culture.
      this.value = Convert.ToSingle(value);
      return;
    }

    /// <summary>
    /// To the boolean.
    /// </summary>
    /// <returns>System.Boolean</returns>
    public override bool ToBoolean() {
      // Any nonzero value gives true, and so does NaN, because it compares unequal to zero.
      return Convert.ToBoolean(this.value);
    }

    /// <summary>
    /// To the int16.
    /// </summary>
    /// <returns>System.Int16</returns>
    public override short ToInt16() {
      // The cast truncates toward zero, so 3.9f gives 3 and -3.9f gives -3. Without checked
      // arithmetic, out-of-range values and NaN give an unspecified result rather than an
      // exception.
      return (short)this.value;
    }

    /// <summary>
    /// To the int32.
    /// </summary>
    /// <returns>System.Int32</returns>
    public override int ToInt32() {
      return (int)this.value;
    }

    /// <summary>
    /// To the int64.
    /// </summary>
    /// <returns>System.Int64</returns>
    public override long ToInt64() {
      return (long)this.value;
    }

    /// <summary>
    /// To the u int32.
    /// </summary>
    /// <returns>System.UInt32</returns>
    public override uint ToUInt32() {
      return (uint)this.value;
    }

    /// <summary>
    /// To the u int64.
    /// </summary>
    /// <returns>System.UInt64</returns>
    public override ulong ToUInt64() {
      return (ulong)this.value;
    }

    /// <summary>
    /// To the intptr.
    /// </summary>
    /// <returns>System.IntPtr</returns>
    public override IntPtr ToIntPtr() {
      // A 32-bit process needs the int overload here, because IntPtr(long) throws
      // OverflowException there for values outside the int range.
      if (IntPtr.Size == 4)
        return new IntPtr((int)this.value);
      return new IntPtr((long)this.value);
    }
  }
}
