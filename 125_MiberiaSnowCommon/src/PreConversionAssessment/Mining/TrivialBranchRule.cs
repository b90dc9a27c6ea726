using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Names constant predicates — <c>IF 1=1</c>, <c>IF 'a'='b'</c>: a comparison whose both sides are literals
/// is labelled as a trivial branch.
/// </summary>
[Export(typeof(INonBindableBranchRule))]
public class TrivialBranchRule : INonBindableBranchRule
{
    /// <inheritdoc />
    public bool TryClassify(
        SqlExpr predicate,
        Miberia.Snow.Assessment.Testbed.MiningObjectRecord record,
        out string subKind)
    {
        subKind = null;

        // An absent predicate is not a constant predicate.
        if (predicate == null)
        {
            return false;
        }

        // Both sides must be literals; IF 1=@x is not trivial, and a bare literal without a
        // comparison is not matched.
        if (predicate.GetExpr() is SqlComparisonOperation comparison && IsLiteral(comparison.Left) && IsLiteral(comparison.Right))
        {
            subKind = "trivial";
            return true;
        }

        return false;
    }

    /// <summary>
    /// Unwrapped through GetExpr so a wrapped literal still counts.
    /// </summary>
    private static bool IsLiteral(SqlExpr expr) => expr?.GetExpr() is ISqlLiteral;
}
