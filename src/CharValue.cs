using System;

namespace Interpreter {
  /// <summary>
  /// Represents a Char value
  /// </summary>
  /// <seealso cref="Constant" />
  public sealed class CharValue : Constant {
    /// <summary>
    /// The value
    /// </summary>
    private Char value;

    /// <summary>
    /// Initializes a new instance of the <see cref="CharValue" /> class.
    /// </summary>
    /// <param name="value">The value.</param>
    public CharValue(Char value) : base() {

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
    /// Gets the calculate type code.
    /// </summary>
    /// <returns>System.TypeCode</returns>
    public override TypeCode CalcTypeCode() {
      return TypeCode.Char;
    }

    /// <summary>
    /// Clones this instance.
    /// </summary>
    /// <returns>Constant</returns>
    public override Constant Clone() {
      return new CharValue(this.value);
    }

    /// <summary>
    /// Sets the value.
    /// </summary>
    /// <param name="value">The value.</param>
    public override void SetValue(object value) {
      // Numbers outside 0..65535 throw OverflowException. Double and bool inputs throw
      // InvalidCastException, and strings must be exactly one character long.
      this.value = Convert.ToChar(value);
      return;
    }

    /// <summary>
    /// To the s byte.
    /// </summary>
    /// <returns>System.SByte</returns>
    public override sbyte ToSByte() {
      return (sbyte)this.value;
    }

    /// <summary>
    /// To the byte.
    /// </summary>
    /// <returns>System.Byte</returns>
    public override byte ToByte() {
      return (byte)this.value;
    }

    /// <summary>
    /// To the int16.
    /// </summary>
    /// <returns>System.Int16</returns>
    public override short ToInt16() {
      return (short)this.value;
    }

    /// <summary>
    /// To the int32.
    /// </summary>
    /// <returns>System.Int32</returns>
    public override int ToInt32() {
      // This is an implicit zero-extension, and the result is always in 0..65535.
      return this.value;
    }
  }
}
