/*
 * Adds double quotes around identifiers, running at the lowest priority. An identifier is quoted
 * only when it is not already single- or double-quoted, does not start with @ or #, contains no
 * '[', and is not made up only of alphanumeric characters; for example order total becomes "order
 * total", while @total, [order total] and ORDERS stay as they are. String-literal alias
 * identifiers are never touched.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlNonAsciiIdentReplacer : TSqlSingleReplaceAstDelegate
        <SqlIdent, SqlIdent, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Lowest;

    protected override bool IsApplicable(SqlIdent node, TSqlToSnowContext context)
    {
        // Only target plain identifiers; string-literal-aliased idents render
        // as bare quoted strings (T-SQL behavior) and must not be re-quoted.
        if (node is TSqlStringLiteralAliasIdent) return false;
        return RequiresDoubleQuotes(node.Text);
    }

    /// <summary>
    /// Applies the same test to a raw string and returns the input unchanged when no quoting is
    /// needed.
    /// </summary>
    public static string QuoteIfRequired(string ident)
    {
        return RequiresDoubleQuotes(ident)
            ? $"\"{ident}\""
            : ident;
    }

    protected override SqlIdent? NewNode(SqlIdent node, TSqlToSnowContext ctx)
    {
        return Sql.Ident(QuoteIfRequired(node.Text));
    }

    private static bool RequiresDoubleQuotes(string ident)
    {
        return RequiresQuoting(ident) && !CommonUtils.ContainsOnlyAlphaNumericCharacters(ident);
    }

    private static bool RequiresQuoting(string ident)
    {
        // True for names already wrapped in quotes, which must not be wrapped a second time.
        bool doesntRequireDoubleQuotes = ident.StartsAndEndsWithDoubleQuotes() || ident.StartsAndEndsWithSingleQuotes();
        bool isNameWithoutDoubleQuotesSupported = ident.StartsWith('@') || ident.StartsWith('#');
        // Bracket-quoted identifiers are left alone.
        bool isBracketQuoted = ident.Contains('[');

        // All three exclusions must fail for quoting to be considered; the alphanumeric check is
        // applied afterwards in RequiresDoubleQuotes.
        return !doesntRequireDoubleQuotes && !isNameWithoutDoubleQuotesSupported && !isBracketQuoted;
    }
}
