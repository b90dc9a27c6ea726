/*
 * Builds Python literal values, each pairing the source text to emit with a literal kind. Numbers
 * and booleans arrive through implicit conversions that format their text invariantly. Strings go
 * through String, which checks the prefix and wraps the value in delimiters; the extension methods
 * choose the delimiter and kind for each quoting style. The constructor is private, so only these
 * members can create values.
 */
namespace Miberia.Python.AST
{
  using System;

  using Zenletia.Common.AST;

  public struct LiteralValue
  {

    public static readonly LiteralValue None = new LiteralValue("None", AllLiteralKind.None);
    public static readonly LiteralValue True = new LiteralValue("True", AllLiteralKind.Boolean);
    public static readonly LiteralValue False = new LiteralValue("False", AllLiteralKind.Boolean);
    /// <summary>
    /// Shares kind None with None itself; only Text tells the two apart.
    /// </summary>
    public static readonly LiteralValue PegParser = new LiteralValue("__peg_parser__", AllLiteralKind.None);

    private LiteralValue(string text, AllLiteralKind kind)
    {
      this.Text = text;
      this.Kind = kind;
    }

    public readonly string Text;
    public readonly AllLiteralKind Kind;

    /// <summary>
    /// Uppercase digits after a lowercase 0x, so 255 gives "0xFF"; a negative int prints its
    /// two's-complement bits, so -1 gives "0xFFFFFFFF".
    /// </summary>
    public static LiteralValue Hex(int value)
    {
      return new LiteralValue($"0x{value:X}", AllLiteralKind.Integer);
    }

    public static LiteralValue String(string value, string stringDelimiter, string prefix = "", AllLiteralKind kind = AllLiteralKind.SString)
    {
      prefix = prefix.ToLower();
      // After lowercasing, the check accepts empty, "u", or any prefix made only of r and f, such
      // as "rf" or "fr". "rb" leaves remainder "b" and throws, as does "ur".
      var remainder = prefix.Replace("r", "").Replace("f", "");
      if (prefix != string.Empty && prefix != "r" && prefix != "u" && prefix != "f" && remainder != string.Empty)
      {
        throw new ArgumentException(string.Format("'{0}' is not a valid prefix", prefix), nameof(prefix));
      }

      // The value goes in verbatim between the two delimiters, with no escaping.
      return new LiteralValue(new System.Text.StringBuilder(value.Length + 3)
                               .Append(prefix)
                               .Append(stringDelimiter)
                               .Append(value)
                               .Append(stringDelimiter)
                             .ToString(), kind);
    }

    public static implicit operator LiteralValue(int value)
    {
      return new LiteralValue(value.ToString(), AllLiteralKind.Integer);
    }

    /// <summary>
    /// uint, long and ulong all get kind Long; only int gives Integer.
    /// </summary>
    public static implicit operator LiteralValue(uint value)
    {
      return new LiteralValue(value.ToString(), AllLiteralKind.Long);
    }
    
    public static implicit operator LiteralValue(long value)
    {
      return new LiteralValue(value.ToString(), AllLiteralKind.Long);
    }

    public static implicit operator LiteralValue(ulong value)
    {
      return new LiteralValue(value.ToString(), AllLiteralKind.Long);
    }

    public static implicit operator LiteralValue(decimal value)
    {
      return new LiteralValue(value.ToString(System.Globalization.CultureInfo.InvariantCulture), AllLiteralKind.Real);
    }

    public static implicit operator LiteralValue(double value)
    {
      var text = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
      // Round-trip text of 3.0 is "3", which gains ".0" to stay a float. "1E+20", "NaN" and
      // "Infinity" already hold a marker letter and stay unchanged.
      if (text.IndexOfAny(new[] { '.', 'E', 'e', 'N', 'I' }) < 0)
      {
        text += ".0";
      }
      return new LiteralValue(text, AllLiteralKind.Real);
    }

    public static implicit operator LiteralValue(string value)
    {
      // Always double-quoted with kind SString and no prefix check.
      return new LiteralValue(new System.Text.StringBuilder(value.Length + 2).Append('"').Append(value).Append('"').ToString(), AllLiteralKind.SString);
    }

    public static implicit operator LiteralValue(bool value)
    {
      return value ? True : False;
    }
  }

  public static class LiteralValueExt
  {
    /// <summary>
    /// A bare "x".ToString() binds to the instance method, not this one; the extension is only
    /// chosen when a prefix argument is passed.
    /// </summary>
    public static LiteralValue ToString(this string value, string prefix = "")
      => LiteralValue.String(value, "\"", prefix, AllLiteralKind.SString);

    public static LiteralValue ToLString(this string value, string prefix = "")
      => LiteralValue.String(value, "\"\"\"", prefix, AllLiteralKind.MDString);

    public static LiteralValue ToSString(this string value, string prefix = "")
      => LiteralValue.String(value, "'", prefix, AllLiteralKind.SString);

    public static LiteralValue ToLSString(this string value, string prefix = "")
      => LiteralValue.String(value, "'''", prefix, AllLiteralKind.MSString);
  }
}
