namespace Interpreter {
  /// <summary>
  /// Represents a UInt16 value
  /// </summary>
  /// <seealso cref="Constant" />
  public sealed class UInt16Value : Constant {
    /// <summary>
    /// The value
    /// </summary>
    private ushort value;

    /// <summary>
    /// Initializes a new instance of the <see cref="UInt16Value" /> class.
    /// </summary>
    /// <param name="value">The value.</param>
    public UInt16Value(ushort value): base() {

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
    /// To the u int16.
    /// </summary>
    /// <returns>System.UInt16</returns>
    public override ushort ToUInt16() {
      return this.value;
    }

    /// <summary>
    /// To the stack.
    /// </summary>
    /// <returns>TypedValue</returns>
    public override TypedValue ToStack() {
      // The 16-bit constant is widened into an Int32Value when placed on the evaluation stack. No
      // ushort stack entry is created.
      return new Int32Value(this.ToInt32());
    }
  }
}
