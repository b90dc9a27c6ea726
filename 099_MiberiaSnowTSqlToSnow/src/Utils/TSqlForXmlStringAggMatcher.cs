using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Matching helpers for the ordered-aggregate FOR XML PATH idiom: recover the value
/// and the column separator from the FOR XML PATH body, and unwrap the <c>.value</c>
/// and <c>STUFF</c> envelopes produced by the parser.
/// </summary>
internal static class TSqlForXmlStringAggMatcher
{
    private const string ValueMethod = "value";
    private const string SelfXPath = ".";
    private const string IntegerOne = "1";

    /// <summary>
    /// Returns the expression a <c>.value</c> direct invocation wraps, otherwise
    /// <paramref name="expr" /> itself.
    /// </summary>
    internal static SqlExpr UnwrapXmlValue(SqlExpr expr) =>
        expr is SqlDirectInvocation invocation && IsValueMethod(invocation)
            ? invocation.ValueExpressionPrimary
            : expr;

    /// <summary>
    /// Whether <paramref name="invocation" /> is a <c>.value('.', ...)</c> accessor
    /// whose XPath selects the node itself.
    /// </summary>
    internal static bool IsSelfValueAccessor(SqlDirectInvocation invocation)
    {
        // Every condition must hold; a missing argument list, an empty one, or a first argument
        // that is not a string literal equal to "." fails the match.
        return IsValueMethod(invocation)
            && invocation.ArgumentList.HasValue
            && invocation.ArgumentList.Value.Arguments.Any()
            && TryGetStringLiteral(invocation.ArgumentList.Value.Arguments.First.GetExpression(), out var xPath)
            && xPath == SelfXPath;
    }

    /// <summary>
    /// Unwraps a parenthesized scalar subquery down to its body.
    /// </summary>
    internal static bool TryGetSubqueryBody(SqlExpr expr, [NotNullWhen(true)] out TSqlSelectBody? body)
    {
        // The .value envelope is peeled first, so both a bare subquery and one wrapped in .value
        // yield the body; any other expression, or a select whose body is not a TSqlSelectBody,
        // yields null.
        body = UnwrapXmlValue(expr) is SqlSubQuery { QueryExpression: SqlSelect select }
            ? select.SelectBody as TSqlSelectBody
            : null;
        return body != null;
    }

    /// <summary>
    /// Whether <paramref name="stuff" /> is the
    /// <c>STUFF((&lt;body&gt;), 1, 1, '')</c> wrapper that removes one leading
    /// separator from a concatenation.
    /// </summary>
    internal static bool TryMatchStuffIdiom(SqlFunctionExpr stuff, [NotNullWhen(true)] out TSqlSelectBody? body)
    {
        body = null;
        var arguments = stuff.ArgumentList.Arguments;
        // Only the exact four-argument form matches, with start and length both the literal 1 and
        // an empty string replacement, so STUFF removes exactly one leading character; the
        // subquery check runs last so body stays null on any earlier failure.
        return arguments.Count == 4
            && IsIntegerOne(arguments[1])
            && IsIntegerOne(arguments[2])
            && IsEmptyStringLiteral(arguments[3])
            && TryGetSubqueryBody(arguments.First.GetExpression(), out body);
    }

    /// <summary>
    /// Splits a FOR XML PATH body's single result column into its column separator and
    /// element value. Only one column built as a one-character string literal separator
    /// plus a value matches.
    /// </summary>
    internal static bool TrySplitSeparatedColumn(
        TSqlSelectBody body,
        [NotNullWhen(true)] out SqlExpr? separator,
        [NotNullWhen(true)] out SqlExpr? value)
    {
        separator = null;
        value = null;
        // A body with more than one column, a non-concatenation column, or a separator longer than
        // one character does not match, because STUFF with length 1 only strips a single
        // character.
        if (body.Columns.Count == 1
            && Unalias(body.Columns.First) is SqlBinaryOperation column
            && column is SqlPlus or SqlConcatenation
            && TryGetStringLiteral(column.Left!, out var separatorText)
            && separatorText.Length == 1)
        {
            // The separator is kept as the original literal node rather than its text, so the
            // rewrite can reuse it unchanged.
            separator = column.Left;
            value = column.Right;
            return true;
        }

        return false;
    }

    private static bool IsValueMethod(SqlDirectInvocation invocation)
    {
        return invocation.MethodName.GetName().Equals(ValueMethod, StringComparison.OrdinalIgnoreCase);
    }

    private static SqlExpr Unalias(SqlExpr column)
    {
        return column is SqlExprAlias alias ? alias.Expr : column;
    }

    private static bool IsIntegerOne(SqlArgumentBase argument)
    {
        // The comparison is on literal text, so forms such as 01 or 1.0 are not treated as one.
        return argument.GetExpression() is SqlLiteralExpr { Literal: { } literal }
            && literal.Text == IntegerOne;
    }

    private static bool IsEmptyStringLiteral(SqlArgumentBase argument)
    {
        return TryGetStringLiteral(argument.GetExpression(), out var text) && text.Length == 0;
    }

    private static bool TryGetStringLiteral(SqlExpr expr, [NotNullWhen(true)] out string? value)
    {
        value = null;
        // Non-literal expressions such as column references or calls are never string literals
        // here.
        if (expr is not ISqlLiteral literal)
        {
            return false;
        }

        // Skip the N prefix of Unicode string literals before checking for the quote.
        var text = literal.GetLiteral(LiteralFormat.Raw).TrimStart('N', 'n');
        // Numeric literals fail this check; a string literal always has at least its two quotes,
        // so the minimum length is 2.
        if (text.Length < 2 || text[0] != '\'')
        {
            return false;
        }

        // The value form is returned, so for a literal written as ', ' the result is the two
        // characters comma and space.
        value = literal.GetLiteral(LiteralFormat.Unquoted);
        return true;
    }
}
