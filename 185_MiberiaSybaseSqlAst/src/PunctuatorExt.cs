/*
 * Maps Punctuator values to text by using the enum value as an index into Values. The static
 * constructor requires exactly 28 entries and otherwise throws, which surfaces as a
 * TypeInitializationException on the class's first use.
 */
using System;

namespace Miberia.Sybase.Sql.Ast
{
  public static class PunctuatorExt
  {
    private static readonly string[] Values = new string[0];

    static PunctuatorExt()
    {
      if (Values.Length != 28)
        throw new InvalidOperationException(
            "Punctuator enumeration is out of sync.");
    }

    public static string ToText(this Punctuator keyword)
    {
      return Values[(int) keyword];
    }

    /// <summary>
    /// Unlike ToText, this rejects a null entry with InvalidOperationException.
    /// </summary>
    public static string GetText(Punctuator kw)
    {
      var m = Values[(int) kw];
      if (m == null)
        throw new InvalidOperationException("Missing Operator");
      return m;
    }
  }
}
