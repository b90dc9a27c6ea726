using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.HvToSnow
{
  /// <summary>
  /// Replaces Hive-style backtick-quoted identifiers with Snowflake-compatible double-quoted identifiers.
  /// 
  /// In Hive, backticks (`) quote identifiers to allow special characters or reserved keywords.
  /// In Snowflake, double quotes (") are used for the same purpose.
  /// 
  /// This replacer handles:
  ///   - Simple quoted identifiers: `column` → "column"
  ///   - Reserved keywords: `ORDER` → "ORDER"
  ///   - Identifiers with special characters: `my column` → "my column"
  /// </summary>
  [Export(Constants.ExtensionPoint.Hv.Name, typeof(IExtensibleAstDelegate))]
  [Export(Constants.ExtensionPoint.Spark.Name, typeof(IExtensibleAstDelegate))]
  [Export(Constants.ExtensionPoint.Dbx.Name, typeof(IExtensibleAstDelegate))]
  public class HvIdentifierReplacer : SingleReplaceAstDelegate<SqlIdent, SqlIdent, HvToSnowContext>
  {
    /// <summary>
    /// Runs at low priority relative to replacers that declare higher levels.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    /// <summary>
    /// Only process identifiers that are backtick-quoted
    /// </summary>
    protected override bool IsApplicable(SqlIdent node, HvToSnowContext context)
    {
      // Both ends must be backticks; a name with a backtick on one side only is not rewritten.
      return IsBacktickQuoted(node.Text);
    }

    protected override SqlIdent NewNode(SqlIdent node, HvToSnowContext ctx)
    {
      string text = node.Text;
      // Trim removes every leading and trailing backtick, not just one pair, so ``a`` becomes a.
      string unquotedText = text.Trim('`');

      // When no quoting rule matches, the name is emitted bare, e.g. `ID` becomes ID.
      if (ShouldAddQuotes(unquotedText))
      {
        // Embedded double quotes are doubled so the quoted identifier stays well formed.
        string quotedText = $"\"{unquotedText.Replace("\"", "\"\"")}\"";
        return Sql.Ident(quotedText);
      }
      else
      {
        return Sql.Ident(unquotedText);
      }
    }

    private static bool ShouldAddQuotes(string unquotedName)
    {
      // Determine whether we should wrap the identifier in double quotes.
      //
      // Quotes are added only when unquotedName satisfies ANY of the following:
      //
      //   1. It is itself a reserved keyword in Snowflake (e.g. "ORDER", "SELECT"),
      //      which would otherwise cause a parse error.
      //
      //   2. It is in Snowflake's reserved column names list, which would
      //      cause errors when used as a column name.
      //
      //   3. It contains a LOWERCASE character (e.g. "myColumn", "lowercase"). Unquoted
      //      identifiers in Snowflake are case-insensitive — they are folded to uppercase
      //      internally. Quoting a name with lowercase preserves the original casing.
      //
      //   4. It contains any character that is NOT a digit, uppercase letter, or underscore
      //      (e.g. "my column", "email@domain"), which Snowflake cannot parse as a bare identifier.
      //
      // Names like "ID" that violate none of these conditions are emitted
      // WITHOUT quotes, keeping the generated SQL clean.
      bool isReservedWord = SnowflakeReservedKeywords.Instance.IsReservedKeyword(unquotedName);
      bool isReservedColumnName = SnowflakeReservedKeywords.Instance.IsASnowflakeReservedColumnName(unquotedName);
      // Any single lowercase letter forces quotes, e.g. `Id` becomes "Id", so the casing survives
      // Snowflake's uppercase folding.
      bool isLowerCase = System.Linq.Enumerable.Any(unquotedName, c => char.IsLower(c));
      bool containsOnlyAlphaNumeric = CommonUtils.ContainsOnlyAlphaNumericCharacters(unquotedName);

      return isReservedColumnName || isReservedWord || isLowerCase || !containsOnlyAlphaNumeric;
    }

    private static bool IsBacktickQuoted(string name)
    {
      // The length of at least 2 is needed so a single backtick does not count as both the opening
      // and the closing mark.
      return name.Length >= 2 && name[0] == '`' && name[name.Length - 1] == '`';
    }
  }
}
