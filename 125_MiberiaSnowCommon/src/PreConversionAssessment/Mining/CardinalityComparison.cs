using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// The normalized scalar-comparison vocabulary the cardinality gates and the
/// definedness filter share — one normalization authority, so a filter and a
/// gate never disagree on which operators exist.
/// </summary>
public static class CardinalityComparison
{
    public const string Equal = "=";
    public const string NotEqual = "<>";
    public const string LessThan = "<";
    public const string LessThanOrEqual = "<=";
    public const string GreaterThan = ">";
    public const string GreaterThanOrEqual = ">=";

    public static string Normalize(SqlOperator op)
        => Normalize(op?.Text);

    public static string Normalize(string text)
    {
        // The three spellings of "not equal" collapse to one value, so every gate compares against
        // a single constant.
        return text?.Trim() switch
        {
            "<>" or "!=" or "^=" => NotEqual,
            "<" => LessThan,
            "<=" => LessThanOrEqual,
            "=" => Equal,
            ">" => GreaterThan,
            ">=" => GreaterThanOrEqual,
            _ => null,
        };
    }

    /// <summary>
    /// The operator with its operands exchanged (<c>5 &gt; @v</c> ⇒
    /// <c>@v &lt; 5</c>).
    /// </summary>
    public static string Flip(string op) => op switch
    {
        "<" => ">",
        "<=" => ">=",
        ">" => "<",
        ">=" => "<=",
        _ => op,
    };

    /// <summary>
    /// Integer literal operand (after peeling a unary sign). Non-literal or
    /// non-integer operands are rejected — an inexact rendering would change
    /// the fork's meaning.
    /// </summary>
    public static bool TryOperand(SqlExpr expr, out long operand)
    {
        operand = 0;
        // A signed literal is accepted only if the literal text parses as a long. Decimals, or
        // integers outside the long range, are rejected rather than rounded.
        if (expr.GetExpr() is ISqlLiteral literal &&
            long.TryParse(literal.GetLiteral(LiteralFormat.Raw), out operand))
        {
            return true;
        }

        return false;
    }
}
