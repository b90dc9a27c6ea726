// Added: the first commit uses this type (in this part and its callers) but does not hold it; written
// from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>
/// What evaluating an expression of dynamic SQL gave (IExpressionEvaluationContext makes them): a
/// certain value, a conditional one (one result per branch) or an unresolvable one.
/// </summary>
public interface IExpressionEvalResult
{
    /// <summary>How sure the value is (higher: surer).</summary>
    int ConfidenceLevel { get; }

    /// <summary>The assignment the value comes from (0: none).</summary>
    int OriginAssignmentId { get; }

    /// <summary>The value as text, when it is certain; else null.</summary>
    string ResolvedValue { get; }

    /// <summary>The results of the branches of a conditional value; else null.</summary>
    IReadOnlyList<IExpressionEvalResult> BranchResults { get; }

    /// <summary>The parts of a certain value (literal pieces and variable references), in order; else null.</summary>
    IReadOnlyList<IDynamicSqlSegment> Segments { get; }

    /// <summary>The estimated length of the value's text once resolved (for conditional values, of its branches together).</summary>
    long ResolvedLength { get; }

    /// <summary>Every value the expression can have.</summary>
    IEnumerable<string> GetAllResolvedValues();
}
