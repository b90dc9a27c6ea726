using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// The <c>'%[^a-Z0-9]%'</c> string literal is the SQL Server form of a pattern that
/// matches names with at least one non-alphanumeric character. It results in a non valid
/// regex expression to SF (<c>[^a-Z0-9]</c>), which returns an exception when used in
/// the REGEXP_LIKE function.
///
/// This transform replaces sqlserver's:       <c>'%[^a-Z0-9]%'</c>
///                       by snowflake's:      <c>'%[^A-Za-z0-9]%'</c>.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlLiteralRegexReplacer() : TSqlSingleReplaceAstDelegate<SqlLiteralExpr, SqlLiteralExpr, TSqlToSnowContext>
{
    /// <summary>
    /// The match ignores case and surrounding quotes, so only this exact pattern text is replaced;
    /// any other spelling of the class is left as it is.
    /// </summary>
    private const string RegexPattern = @"%[^a-Z0-9]%";
    private const string SnowflakeRegexPattern = @"%[^A-Za-z0-9]%";

    protected override bool IsApplicable(SqlLiteralExpr node, TSqlToSnowContext context)
    {
        // Quote doubling is removed first so the stored literal text can be compared with the bare
        // pattern.
        var literalValueWithoutQuote = LiteralEmitterUtils.RemoveMultipleQuotes(node.Literal.Text);

        return literalValueWithoutQuote.Equals(RegexPattern, StringComparison.OrdinalIgnoreCase);
    }

    protected override SqlLiteralExpr NewNode(SqlLiteralExpr node, TSqlToSnowContext ctx)
    {
        // The replacement keeps the LIKE wildcards % and changes only the character class to an
        // explicit upper and lower case range.
        return Sql.LiteralExpr(SnowflakeRegexPattern);
    }
}
