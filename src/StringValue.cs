using System;

namespace Interpreter {
  /// <summary>
  /// Represents a String value
  /// </summary>
  /// <seealso cref="TypedValue" />
  public sealed class StringValue : TypedValue {
    /// <summary>
    /// Gets the calculate type code.
    /// </summary>
    /// <returns>System.TypeCode</returns>
    public override TypeCode CalcTypeCode() {
      return TypeCode.String;
    }

    /// <summary>
    /// The value
    /// </summary>
    private string value;

    /// <summary>
    /// Initializes a new instance of the <see cref="StringValue" /> class.
    /// </summary>
    /// <param name="value">The value.</param>
    public StringValue(string value) : base() {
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
      string p;
      // A null argument stays null, because Convert.ToString(object) would turn it into
      // String.Empty.
      if (value == null)
        p = null;
      else {
        // Numbers are formatted with the current culture, so 1.5 can become "1,5".
        p = Convert.ToString(value);
      }
      this.value = p;
      return;
    }
  }
}
