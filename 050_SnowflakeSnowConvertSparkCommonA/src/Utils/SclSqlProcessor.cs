/*
 * Adapts the shared SQL processor to Scala tail-call nodes. The first argument is pretty-printed
 * and its string interpolator prefixes are stripped, so the base class sees plain quoted strings.
 * A regex pattern splits the text into substrings, and interpolations are counted by a resolver. A
 * chain of Resolve overloads walks the expression wrappers to check whether that argument is a
 * bare literal.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.SqlStatements;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

public class SclSqlProcessor : SqlProcessor<SclTailCallFunction>
{
    /// <summary>
    /// Alternation order matters. Triple-quoted strings are tried before double-quoted ones so they
    /// are not split, and method calls with arguments are tried before bare words.
    /// </summary>
    protected override string SubstringsPattern { get; } = @"
              (?<TripleQuoted>"""""".*?"""""")
              |
              (?<DoubleQuoted>""[^""]*"")
              |
              (?<SingleQuoted>'[^']*')
              |
              (?<MethodWithArgs>\b\w+\s*\([^)]*\))
              |
              (?<Unquoted>\b\w+\b)";

    protected override string GetSqlStatementArgumentValue(SclTailCallFunction node)
    {
        var arg = GetArgumentNode(node);

        if (arg == null)
        {
            return string.Empty;
        }

        // Normalize applies Unicode normalization form C before the prefixes are stripped.
        var argValue = arg.PrettyPrint(true, false);
        return CleanFormattedStringLiterals(argValue.Normalize());
    }

    private static string CleanFormattedStringLiterals(string value)
    {
        // For example, f"SELECT $x" and raw"a" become "SELECT $x" and "a".
        return value.Replace("f\"", "\"")
            .Replace("F\"", "\"")
            .Replace("s\"", "\"")
            .Replace("S\"", "\"")
            .Replace("raw\"", "\"")
            .Replace("RAW\"", "\"");
    }

    protected override string GetStringLiteralValue(string substring)
    {
        // Trim removes every leading and trailing quote, so """x""" also gives x. Single-quoted
        // text and text without quotes return null.
        if (substring.StartsWith('"') && substring.EndsWith('"'))
        {
            return substring.Trim('"');
        }

        return null;
    }

    protected override int GetInterpolationCount(SclTailCallFunction node, string sqlLiteral)
    {
        return ExprInterpolationCountResolver.ResolveExpr(GetArgumentNode(node));
    }

    /// <summary>
    /// Extracts the expression from the first argument
    /// </summary>
    public static SclExpr GetArgumentNode(SclTailCallFunction node)
    {
        var argInfo = SclArgsResolver.GetArgInfo(node, 0);
        return argInfo.Expr;
    }

    /// <summary>
    /// Extracts a literal sql string expression from an argument expression.
    /// Returns true if the expression argument is a literal, otherwise false.
    /// </summary>
    public static bool TryGetLiteralArg(
        SclExpr expr,
        out SclSingleExpr literalExpr)
    {
        literalExpr = Resolve(expr);

        return literalExpr != null;
    }

    /// <summary>
    /// Resolves a SclExpr to a SclSingleExpr by descending through
    /// wrapper types until reaching a recognizable SCL expression type.
    /// </summary>
    private static SclSingleExpr? Resolve(SclExpr expr)
    {
        // Only the path Expr1, PostfixExpr, PrefixSimpleExpr, SimpleExpr, then a literal,
        // resolves. Any other node at any step returns null, which makes TryGetLiteralArg false.
        return expr switch
        {
            SclExprExpr1 arg   => Resolve(arg),
            _                   => null
        };
    }
    private static SclSingleExpr? Resolve(SclExprExpr1 argument)
    {
        return argument.Expr switch
        {
            SclExpr1PostfixExpr postfixExpr => Resolve(postfixExpr.PostfixExpr),
            _ => null
        };
    }
    private static SclSingleExpr? Resolve(SclPostfixExpr postfixExpr)
    {
        return postfixExpr.InfixExpr switch
        {
            SclPrefixSimpleExpr prefixSimpleExpr => Resolve(prefixSimpleExpr),
            _ => null
        };
    }

    private static SclSingleExpr? Resolve(SclPrefixSimpleExpr prefixSimpleExpr)
    {
        return prefixSimpleExpr.Expr switch
        {
            SclSimpleExpr simpleExpr => Resolve(simpleExpr.SingleExpr),
            _ => null
        };
    }

    private static SclSingleExpr? Resolve(SclSingleExpr singleExpr)
    {
        return singleExpr switch
        {
            SclSingleExprLiteral singleExprLiteral => singleExprLiteral,
            _ => null
        };
    }
}
