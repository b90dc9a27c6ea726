/*
 * A singleton that resolves keyword and literal-kind values to text through SyKeywordExt.Values,
 * using the enum's integer value as the index.
 */
using System;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;

namespace Miberia.Sybase.Sql.Ast
{
  public class SyEnumValuesUtils : EnumValuesUtils
  {
    public static readonly SyEnumValuesUtils Instance = new SyEnumValuesUtils();

    private SyEnumValuesUtils() { }

    /// <summary>
    /// LiteralKind shares the keyword table, so literal kind n yields SyKeywordExt.Values[n]. A
    /// null entry throws InvalidOperationException.
    /// </summary>
    override public string GetText(Miberia.AnsiSql.AST.LiteralKind kw)
      {
      var m = SyKeywordExt.Values[(int) kw];
      if (m == null)
        throw new InvalidOperationException("Missing Keyword");
      return m;
      }

      override public string GetText(Miberia.AnsiSql.AST.Keyword kw)
      {
      var m = SyKeywordExt.Values[(int) kw];
      if (m == null)
        throw new InvalidOperationException("Missing Keyword");
      return m;
    }
  }
}
