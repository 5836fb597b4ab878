using System;

namespace Interpreter {
  /// <summary>
  /// Represents a Boolean value
  /// </summary>
  /// <seealso cref="Constant" />
  public sealed class BooleanValue : Constant {
    /// <summary>
    /// Gets the calculate type code.
    /// </summary>
    /// <returns>System.TypeCode</returns>
    public override TypeCode CalcTypeCode() {
      return TypeCode.Boolean;
    }

    /// <summary>
    /// The value
    /// </summary>
    private bool value;

    /// <summary>
    /// Initializes a new instance of the <see cref="BooleanValue" /> class.
    /// </summary>
    /// <param name="value">if set to <c>true</c> [value].</param>
    public BooleanValue(bool value) : base() {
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
    /// Sets the value.
    /// </summary>
    /// <param name="value">The value.</param>
    public override void SetValue(object value) {
      // Numbers give true when nonzero and null gives false. Strings must read "True" or "False",
      // ignoring case, or FormatException is thrown.
      this.value = Convert.ToBoolean(value);
      return;
    }

    /// <summary>
    /// Clones this instance.
    /// </summary>
    /// <returns>Constant</returns>
    public override Constant Clone() {
      // The copy is a separate instance, so SetValue on either one leaves the other unchanged.
      return new BooleanValue(this.value);
    }

    /// <summary>
    /// To the int32.
    /// </summary>
    /// <returns>System.Int32</returns>
    public override int ToInt32() {
      // true maps to 1 and false maps to 0.
      if (this.value)
        return 1;
      else
        return 0;
    }
  }
}
