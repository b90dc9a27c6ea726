using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Extensions providing conversion of SSIS precedence constraint property values
/// into consistent SQL-oriented strings for edge generation.
/// </summary>
public static class DtsxPrecedenceConstraintExtensions
{
    public const string ExpressionEvalOp = "Expression";
    public const string ExpressionAndConstraintEvalOp = "ExpressionAndConstraint";
    public const string ExpressionOrConstraintEvalOp = "ExpressionOrConstraint";

    public const string FailureValue = "Failure";
    public const string CompletionValue = "Completion";

    private const string AndCombinator = "and";
    private const string OrCombinator = "or";

    /// <summary>
    /// Converts the SSIS EvalOp code into a human-readable EvalOp type.
    /// </summary>
    /// <param name="constraint">The precedence constraint.</param>
    /// <returns>One of <see cref="ExpressionEvalOp"/>, <see cref="ExpressionAndConstraintEvalOp"/>, <see cref="ExpressionOrConstraintEvalOp"/>, or "Constraint".</returns>
    public static string GetEvalOpTextValue(this DtsxPrecedenceConstraint constraint)
    {
        var code = 0;
        if (constraint.EvalOp.HasValue)
        {
            // A missing or unparsable EvalOp leaves code at 0, which maps to Constraint.
            int.TryParse(constraint.EvalOp.Value.Value.AsString(), out code);
        }

        // Both 0 and 2 map to Constraint, and any code above 3 or negative falls through to
        // ExpressionOrConstraint.
        return code switch
        {
            0 or 2 => "Constraint",
            1 => ExpressionEvalOp,
            3 => ExpressionAndConstraintEvalOp,
            _ => ExpressionOrConstraintEvalOp
        };
    }

    /// <summary>
    /// Converts LogicalAnd into a SQL combinator token: "and" or "or".
    /// </summary>
    public static string GetCombinator(this DtsxPrecedenceConstraint constraint)
    {
        // The comparison ignores case, so "True" also selects "and". A missing or non-"true" value
        // defaults to "or".
        if (constraint.LogicalAnd.HasValue &&
            (constraint.LogicalAnd.Value?.Value.AsString().Equals("true", StringComparison.InvariantCultureIgnoreCase) ?? false))
        {
            return AndCombinator;
        }

        return OrCombinator;
    }

    /// <summary>
    /// Converts the Value code into "Success", "Failure", or "Completion".
    /// </summary>
    public static string GetConstraintValue(this DtsxPrecedenceConstraint constraint)
    {
        var code = 0;
        if (constraint.Value.HasValue)
        {
            // A missing or unparsable value leaves code at 0, which maps to Success. Every code
            // other than 0 and 1 maps to Completion.
            int.TryParse(constraint.Value.Value.AsString(), out code);
        }

        return code switch
        {
            0 => "Success",
            1 => FailureValue,
            _ => CompletionValue
        };
    }

    /// <summary>
    /// Returns the trimmed SSIS expression text or null if absent/empty.
    /// </summary>
    public static string? GetExpressionText(this DtsxPrecedenceConstraint constraint)
    {
        if (!constraint.Expression.HasValue || constraint.Expression.Value is null)
        {
            return null;
        }

        var expr = constraint.Expression.Value.Value.AsString();
        return string.IsNullOrWhiteSpace(expr) ? null : expr.Trim();
    }
}
