using System;

namespace Interpreter {
  /// <summary>
  /// Represents a Byte value
  /// </summary>
  /// <seealso cref="Constant" />
  public sealed class ByteValue : Constant {
    /// <summary>
    /// The value
    /// </summary>
    private byte value;

    /// <summary>
    /// Initializes a new instance of the <see cref="ByteValue" /> class.
    /// </summary>
    /// <param name="value">The value.</param>
    public ByteValue(byte value) : base() {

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
      return TypeCode.Byte;
    }

    /// <summary>
    /// To the stack.
    /// </summary>
    /// <returns>TypedValue</returns>
    public override TypedValue ToStack() {
      // The byte is pushed as an Int32Value, and the zero-extended result is always 0..255.
      return new Int32Value(this.ToInt32());
    }

    /// <summary>
    /// To the byte.
    /// </summary>
    /// <returns>System.Byte</returns>
    public override byte ToByte() {
      return this.value;
    }

    /// <summary>
    /// To the u int16.
    /// </summary>
    /// <returns>System.UInt16</returns>
    public override ushort ToUInt16() {
      // This is an implicit widening that never loses a value.
      return this.value;
    }

    /// <summary>
    /// To the int32.
    /// </summary>
    /// <returns>System.Int32</returns>
    public override int ToInt32() {
      // Zero-extension keeps the result in 0..255, so it is never negative.
      return this.value;
    }

    /// <summary>
    /// To the u int32.
    /// </summary>
    /// <returns>System.UInt32</returns>
    public override uint ToUInt32() {
      // Widening to uint is implicit and always exact.
      return this.value;
    }
  }
}
