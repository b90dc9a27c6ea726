/*
 * Converts an expression aliased with a string literal into one aliased with an identifier. It
 * strips the single quotes and an N' prefix. The name stays bare when it is single-line,
 * alphanumeric and not a Snowflake reserved keyword. Otherwise it is double-quoted with inner
 * double quotes doubled, and a raw multi-line identifier is used when the name contains line ends.
 */
using System;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Script.Ast;
using Miberia.Snow.Common;

using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.AnsiToSnow
{
  [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
  [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
  public class SqlExprAsLiteralReplacer : SingleReplaceAstDelegate<SqlExprAsLiteral, SqlExprAlias, ToSnowContext> {
    protected override SqlExprAlias NewNode(SqlExprAsLiteral node, ToSnowContext ctx) {
      // Trim removes every single quote at both ends. For N'Total', only the trailing quote goes,
      // leaving N'Total.
      var aliasName = node.Alias.LiteralValue.Text.Trim('\'');
      if (aliasName.StartsWith("N'")) {
        // Continuing the example, dropping the two-character prefix leaves Total.
        aliasName = aliasName.Substring(2);
      }

      // The AS keyword is kept only if the original alias had it.
      return Sql.ExprAlias(node.Expr, Sql.AsClause(AliasName(aliasName), node.Alias.Aas.HasValue));
    }

    static SqlSimpleName AliasName(string name) {
      // A non-negative search result means an end-of-line was found somewhere in the name.
      var hasLines = SqlLanguageServices.Instance.EolFinder.Search(name, out _) >= 0;
      if (!hasLines && CommonUtils.ContainsOnlyAlphaNumericCharacters(name) &&
          !SnowflakeReservedKeywords.Instance.IsReservedKeyword(name)) {
        return Sql.SimpleName(Sql.Ident(name));
      }

      // For example, my "col" becomes "my ""col""".
      var escapedString = '"' + name.Replace("\"", "\"\"") + '"';
      if (hasLines) {
        return Sql.SimpleName(Sql.IdentMultipleLinesRaw(escapedString));
      }
      
      return Sql.SimpleName(Sql.Ident(escapedString));
    }
  }
}
