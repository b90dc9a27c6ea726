/*
 * When the context's AvoidStringTokenizationComparisons is set, rewrites comparisons of LOWER(...)
 * or UPPER(...) against quoted literals into SEARCH((col), 'text', search_mode => 'EXACT') calls.
 * A LIKE against CONCAT('%', text, '%') becomes a single SEARCH on the middle text. Every other
 * matching comparison becomes one SEARCH per literal, joined with OR, or wrapped in NOT and joined
 * with AND when the comparison is negated.
 */
#nullable disable
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// <para>
/// BQ - Compares strings delimited by optional percentages, case insensitively.
/// SNOW - Replaced with a SEARCH function, referring the comparison to percentages in exact mode.
/// </para>
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQCaseInsensitiveComparisonReplacer : SingleReplaceAstDelegate<ISqlStringComparison, SqlExpr, BQToSnowContext>
{
    private static readonly HashSet<string> ApplicableFunctions = new(StringComparer.OrdinalIgnoreCase) { "LOWER", "UPPER" };
    private const string Percentage = "%";

    protected override bool IsApplicable(ISqlStringComparison node, BQToSnowContext context)
    {
        // Every right-side argument must have a value that begins and ends with matching single or
        // double quotes. An empty argument list passes this test.
        return context.AvoidStringTokenizationComparisons 
            && IsUpperOrLower(node.GetLeftPart())
            && node.GetRightPart() is ISqlNodeWithExpressionArguments arguments
            && arguments.GetArguments().All(x => x is ISqlExpressionWithValue expr
                && IsStringLiteral(expr.GetValue()));
    }

    protected override SqlExpr NewNode(ISqlStringComparison node, BQToSnowContext ctx)
    {
        SqlExpr resultExpression = null;
        // The cast relies on IsApplicable having required every argument to be an
        // ISqlExpressionWithValue.
        var arguments = ((ISqlNodeWithExpressionArguments)node.GetRightPart()).GetArguments().Cast<ISqlExpressionWithValue>().ToList();

        if (IsConcatenatingLikeFormatExpression(node, arguments))
        {
            // Takes the middle of the three CONCAT literals.
            var literal = TrimQuotes(arguments[1].GetValue());

            bool hasIpFormat = HasIpFormat(literal, out var ip);
            if (hasIpFormat)
                literal = ip;

            var exp = CreateSearchFunction(node, literal);
            // In the dotted-number case, the SEARCH on the trimmed prefix is ANDed with the
            // original LIKE, so both must hold.
            return hasIpFormat
                ? Sql.And(exp, (SqlLikeExpression)node)
                : exp;
        }

        // Otherwise each literal becomes its own SEARCH and they are joined with OR (AND when
        // negated), e.g. IN ('a','b') gives SEARCH(..'a'..) OR SEARCH(..'b'..).
        foreach (var arg in arguments)
        {
            var literal = TrimQuotes(arg.GetValue());
            var search = CreateSearchFunction(node, literal);
            resultExpression = resultExpression == null
                ? search
                : node.IsNegativeComparison()
                    ? Sql.And(resultExpression, search)
                    : Sql.Or(resultExpression, search);
        }

        // This is null when there were no arguments.
        return resultExpression;
    }

    /// <summary>
    /// Only single quotes are stripped, so a double-quoted literal keeps its quotes. TrimStart and
    /// TrimEnd also remove repeated quotes, so ''a'' becomes a.
    /// </summary>
    private string TrimQuotes(string literal) => literal.StartsWith("'") && literal.EndsWith("'")
        ? literal.TrimStart('\'').TrimEnd('\'')
        : literal;

    private SqlExpr CreateSearchFunction(ISqlStringComparison node, string literal)
    {
        // Only the first argument of the LOWER or UPPER call is searched, in parentheses. The case
        // function itself is dropped.
        var leftPart = (SqlFunctionExpr)node.GetLeftPart();

        var col = Sql.Argument(Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(leftPart.ArgumentList.Arguments.First)));
        var query = Sql.Argument(Sql.LiteralExpr(literal));
        var searchMode = Sql.NamedArgument(Sql.SimpleName("search_mode"), Sql.LiteralExpr("EXACT"));

        var searchArguments = Sequence.Create<SqlArgumentBase, SqlComma>(col, query, searchMode);

        var searchExpr = Sql.FunctionExpr(Sql.SingleNameExpr("SEARCH"), Sql.ArgumentList(searchArguments));
        return !node.IsNegativeComparison()
            ? searchExpr
            : Sql.Not(searchExpr);
    }

    private bool IsUpperOrLower(SqlExpr node) => node is SqlFunctionExpr functionExpr
        && ApplicableFunctions.Contains(functionExpr.GetNodeName());

    /// <summary>
    /// Requires a LIKE whose right side is a CONCAT call and whose first and last literals are
    /// exactly '%' after trimming.
    /// </summary>
    private bool IsConcatenatingLikeFormatExpression(ISqlStringComparison node, IList<ISqlExpressionWithValue> arguments)
    {
        string functionName = (node.GetRightPart() as SqlFunctionExpr)?.GetNodeName();

        return node is SqlLikeExpression
            && functionName?.Equals("CONCAT", StringComparison.OrdinalIgnoreCase) == true
            && arguments.Count == 3 // three literals in the concat: percentage, string, percentage
            && TrimQuotes(arguments[0].GetValue()) == Percentage
            && TrimQuotes(arguments[^1].GetValue()) == Percentage;
    }

    /// <summary>
    /// Every dot-separated segment except the last must parse as an int from 0 to 255, and the last
    /// segment must be exactly "%".
    /// </summary>
    private bool HasIpFormat(string literal, out string ip)
    {
        ip = string.Empty;
        var values = literal.Split('.');
        string lastValue = values[^1];

        for (int i = 0; i < values.Length - 1; i++)
        {
            if (!int.TryParse(values[i], out int number))
                return false;

            if (number < 0 || number > 255)
                return false;
        }

        if (literal.Length < 3)
            return false;

        // Drops the trailing ".%", so "10.0.%" splits into "10", "0", "%" and gives ip "10.0".
        // Text shorter than 3 characters has already returned false.
        ip = literal[..^2];
        return lastValue == Percentage;
    }

    private bool IsStringLiteral(string literal)
    {
        bool isSingleQuote = literal.StartsWith("'") && literal.EndsWith("'");
        bool isDoubleQuote = literal.StartsWith("\"") && literal.EndsWith("\"");

        return isSingleQuote || isDoubleQuote;
    }
}
