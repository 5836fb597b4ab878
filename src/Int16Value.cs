using System;

namespace Interpreter {
  /// <summary>
  /// Represents an Int16 value
  /// </summary>
  /// <seealso cref="Constant" />
  public sealed class Int16Value : Constant {
    /// <summary>
    /// The value
    /// </summary>
    private short value;

    /// <summary>
    /// Gets the calculate type code.
    /// </summary>
    /// <returns>System.TypeCode</returns>
    public override TypeCode CalcTypeCode() {
      return TypeCode.Int16;
    }

    /// <summary>
    /// Values this instance.
    /// </summary>
    /// <returns>System.Object</returns>
    public override object Value() {
      // This boxes a short, so callers must unbox it as short and not as int.
      return this.value;
    }

    /// <summary>
    /// Sets the value.
    /// </summary>
    /// <param name="value">The value.</param>
    public override void SetValue(object value) {
      // Convert.ToInt16 throws OverflowException outside -32768..32767. It rounds fractions half
      // to even, so 2.5 gives 2, and null gives 0.
      this.value = Convert.ToInt16(value);
      return;
    }

    /// <summary>
    /// To the u int16.
    /// </summary>
    /// <returns>System.UInt16</returns>
    public override ushort ToUInt16() {
      // The bits are reinterpreted, so -1 gives 65535.
      return (ushort)this.value;
    }

    /// <summary>
    /// To the u int32.
    /// </summary>
    /// <returns>System.UInt32</returns>
    public override uint ToUInt32() {
      // The value is sign-extended, so -1 gives 4294967295.
      return (uint)this.value;
    }
  }
}
