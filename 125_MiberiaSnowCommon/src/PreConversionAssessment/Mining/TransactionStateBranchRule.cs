using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Names the "in a transaction" family (<c>IF @@TRANCOUNT &gt; 0 … ELSE …</c>): a comparison against
/// <c>@@TRANCOUNT</c> is labelled as a transaction-state branch.
/// </summary>
[Export(typeof(INonBindableBranchRule))]
public class TransactionStateBranchRule : INonBindableBranchRule
{
    private const string TranCountGlobal = "@@TRANCOUNT";

    /// <inheritdoc />
    public bool TryClassify(
        SqlExpr predicate,
        Miberia.Snow.Assessment.Testbed.MiningObjectRecord record,
        out string subKind)
    {
        subKind = null;

        // Only a top-level comparison is matched; @@TRANCOUNT buried inside AND/OR or a function
        // call is not labelled.
        if (predicate?.GetExpr() is SqlComparisonOperation comparison
            && (IsTranCount(comparison.Left) || IsTranCount(comparison.Right)))
        {
            // Either side qualifies, so both @@TRANCOUNT > 0 and 0 < @@TRANCOUNT match.
            subKind = "transaction-state";
            return true;
        }

        return false;
    }

    /// <summary>
    /// Whether <paramref name="expr"/> is a name equal to <c>@@TRANCOUNT</c>, compared case-insensitively.
    /// </summary>
    private static bool IsTranCount(SqlExpr expr)
    {
        // Case-insensitive so @@trancount and @@TranCount are labelled too.
        return expr?.GetExpr() is ISqlName { } name
            && string.Equals(name.GetName(NameFormat.FullyQualified), TranCountGlobal, System.StringComparison.OrdinalIgnoreCase);
    }
}
