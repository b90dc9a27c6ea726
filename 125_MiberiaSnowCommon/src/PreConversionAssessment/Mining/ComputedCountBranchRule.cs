/*
 * Recognizes a branch predicate that compares two variables, each of which the record shows was
 * assigned from an aggregate, and tags it with the computed-count sub-kind. Every other predicate
 * leaves the sub-kind null and returns false.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>Classifies a comparison of two aggregate-assigned variables to each other.</summary>
[Export(typeof(INonBindableBranchRule))]
public class ComputedCountBranchRule : INonBindableBranchRule
{
    public bool TryClassify(SqlExpr predicate, MiningObjectRecord record, out string subKind)
    {
        subKind = null;
        if (predicate?.GetExpr() is not SqlComparisonOperation comparison ||
            !IsAggregateAssignedVariable(comparison.Left, record) ||
            !IsAggregateAssignedVariable(comparison.Right, record))
        {
            return false;
        }

        subKind = BranchRecord.SubKindComputedCount;
        return true;
    }

    private static bool IsAggregateAssignedVariable(SqlExpr expr, MiningObjectRecord record)
    {
        var inner = expr?.GetExpr();
        // Qualified names are rejected even though they are names, so only a bare variable
        // reference can match.
        if (inner is not ISqlName name || inner is ISqlQualifiedName)
        {
            return false;
        }
        var variable = MiningResolution.NormalizeVariableName(name.GetName(NameFormat.SimpleQualified));
        // Matching ignores case after normalization, and an empty normalized name never matches.
        return !string.IsNullOrEmpty(variable) &&
               record.AggregateAssignments.Any(candidate => string.Equals(candidate.Variable, variable, StringComparison.OrdinalIgnoreCase));
    }
}
