using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// A VARIABLE assigned an aggregate of a guarded source in the harness +
/// compared against a constant (<c>@v &gt; 50</c>): resolves back onto a real
/// COUNT over the aggregated object. Resolution-routed — lifting the
/// variable's defining aggregate is AST-side work the parser cannot hand over —
/// over the subject-carried SELECT-aggregate-assigned-from-a-source-this-subject-reads
/// assertion. Unassigned variables, non-aggregate assignments, and sources the
/// harness could not confirm simply miss.
/// </summary>
[Export(typeof(ICardinalityGate))]
public class AggregateAssignmentCardinalityGate : ICardinalityGate
{
    public bool TryBuild(
        SqlExpr predicate,
        MiningObjectRecord record,
        PreConversionAssessmentContext ctx,
        out PredicateNode node,
        out IReadOnlyList<ResolvedColumnRef> columns)
    {
        node = null;
        columns = Array.Empty<ResolvedColumnRef>();

        if (predicate?.GetExpr() is not SqlComparisonOperation comparison)
        {
            return false;
        }

        // Operators outside the shared vocabulary, such as LIKE, make the normalized value null
        // and the gate declines.
        var op = CardinalityComparison.Normalize(comparison.Operator);
        if (op == null)
        {
            return false;
        }

        // Only a variable compared with an integer literal is handled; two variables or two
        // literals fall through and return false.
        if (TryVariableOperand(comparison.Left, out var variable) &&
            CardinalityComparison.TryOperand(comparison.Right, out var operand))
        {
            return TryBuildFromAggregateAssignment(
                variable, op, operand, record, out node, out columns);
        }

        // For a variable on the right the operator is flipped, so 50 < @v is stored as @v > 50.
        if (TryVariableOperand(comparison.Right, out variable) &&
            CardinalityComparison.TryOperand(comparison.Left, out operand))
        {
            return TryBuildFromAggregateAssignment(
                variable, CardinalityComparison.Flip(op), operand, record,
                out node, out columns);
        }

        return false;
    }

    /// <summary>
    /// A bare, simple variable reference (<c>@v</c>) only — a qualified name is
    /// a column, not a variable, so it never resolves here.
    /// </summary>
    private static bool TryVariableOperand(SqlExpr expr, out string variable)
    {
        variable = null;
        var inner = expr.GetExpr();
        // A qualified name is a column, not a variable, so it never matches.
        if (inner is ISqlName name and not ISqlQualifiedName)
        {
            variable = name.GetName(NameFormat.Simple);
            return !string.IsNullOrEmpty(variable);
        }

        return false;
    }

    private static bool TryBuildFromAggregateAssignment(
        string variable,
        string op,
        long operand,
        MiningObjectRecord record,
        out PredicateNode node,
        out IReadOnlyList<ResolvedColumnRef> columns)
    {
        node = null;
        columns = Array.Empty<ResolvedColumnRef>();

        // The parser upper-cases and brackets variable references, dimensions
        // and the record's names alike — compare the normalized spelling.
        var normalized = MiningResolution.NormalizeVariableName(variable);
        // When several assignments share a variable, the first match wins; matching ignores case.
        var assignment = record.AggregateAssignments.FirstOrDefault(candidate =>
            string.Equals(candidate.Variable, normalized, StringComparison.OrdinalIgnoreCase));
        if (assignment == null)
        {
            return false;
        }

        // Always a COUNT, whatever aggregate the assignment used.
        node = PredicateNode.Cardinality(
            assignment.BaseTable,
            "count",
            op,
            operand,
            assignment.Filter);
        columns = assignment.Columns;
        return true;
    }
}
