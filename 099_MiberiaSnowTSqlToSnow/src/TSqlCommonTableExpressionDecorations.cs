using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow;

public static class TSqlCommonTableExpressionDecorations
{
    /// <summary>
    /// Each key must stay distinct because all three are stored on the same CTE node.
    /// </summary>
    private const long ReferenceCountKey = 639741200000000001;
    private const long MergeTargetJoinFilterProvableKey = 639741200000000002;
    private const long MergeTargetWhereReadsJoinedTableKey = 639741200000000003;

    public static void SetReferenceCount(this SqlCommonTableExpression node, Zenletia.Common.AST.IDecorable instance, int count)
    {
        node.SetDecoration(instance, ReferenceCountKey, count);
    }

    public static int GetReferenceCount(this SqlCommonTableExpression node, Zenletia.Common.AST.IDecorable instance)
    {
        // -1 means the count was never set, which is different from a real count of zero.
        return node.GetDecoration<int>(instance, ReferenceCountKey, -1);
    }

    /// <summary>
    /// Records whether a MERGE-source CTE is provably a single plain table (every query block maps
    /// cte.alias -> the table's own name, no expression grouping or provable joins) and, in the
    /// provable case, whether each query block's simple top-level WHERE conjuncts mention the
    /// joined (second) FROM item — the input the merge-identity inliner needs to drop the
    /// cross-join empty-source behavior predicate without counting the join key another conjunct
    /// reads. The whole-binder attempt is all-or-nothing (the inliner's identity inlining always
    /// cross-checks both table names), so the per-conjunct lists are stored only when provable;
    /// unprovable sources simply don't carry the provability key.
    /// </summary>
    public static void SetMergeTargetJoinFilterProvable(this SqlCommonTableExpression node, Zenletia.Common.AST.IDecorable instance,
        bool provable, List<bool> whereReadsJoinedTable)
    {
        node.SetDecoration(instance, MergeTargetJoinFilterProvableKey, provable);
        // A null list, or one passed when not provable, is dropped, so readers see the list only
        // in the provable case.
        if (provable && whereReadsJoinedTable != null)
            node.SetDecoration(instance, MergeTargetWhereReadsJoinedTableKey, whereReadsJoinedTable);
    }

    public static bool TryGetMergeTargetJoinFilterProvable(this SqlCommonTableExpression node, Zenletia.Common.AST.IDecorable instance,
        out bool provable, out List<bool> whereReadsJoinedTable)
    {
        // A nullable read lets the absence of a decoration be told apart from an explicit false.
        var decorated = node.GetDecoration<bool?>(instance, MergeTargetJoinFilterProvableKey, null);
        whereReadsJoinedTable = node.GetDecoration<List<bool>>(instance, MergeTargetWhereReadsJoinedTableKey, null);
        // Provable is reported only when the list is there too, so a caller that gets true can
        // always use the list.
        provable = decorated == true && whereReadsJoinedTable != null;
        // The return value says whether the CTE was ever classified, not whether it is provable.
        return decorated.HasValue;
    }
}
