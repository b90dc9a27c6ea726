using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// A predicate shape that makes the branch structurally unreachable (parameterized placeholder, existence test), emitted as a labeled entry with no predicate node.
/// </summary>
public interface INonBindableBranchRule
{
    /// <summary>
    /// True when the predicate has this non-bindable shape.
    /// </summary>
    /// <param name="predicate">The guarded search condition.</param>
    /// <param name="record">The fork's source object.</param>
    /// <param name="subKind">The non-bindable rule label (first).</param>
    bool TryClassify(SqlExpr predicate, MiningObjectRecord record, out string subKind);
}
