/*
 * Stores and reads per-node tranLocks markers in the decoration tables of an IDecorable instance,
 * one table per key constant. Each Mark method writes a value for a node, and its matching Is,
 * TryGet or Get method reads that value back, so one rewrite pass can tag nodes for a later pass
 * on the same instance. Readers return false or an empty string when the instance or node is null
 * or the node was never marked.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Decoration keys and helpers used by the <c>tranLocks</c> surrogate reroute.
/// </summary>
public static class TSqlTranLocksDecorations
{
    /// <summary>
    /// Each key selects its own decoration table, so the values must stay distinct; a node can
    /// carry several markers at once.
    /// </summary>
    private const long TranLocksRerouteKey = 639625104382110001L;
    private const long TranLocksShowInjectionKey = 639625104382110002L;
    private const long TranLocksObjectMatchKey = 639625104382110003L;
    private const long TranLocksLockDatabaseKey = 639625104382110004L;
    private const long TranLocksResourceQualifierKey = 639625104382110005L;
    private const long TranLocksShowReinjectionKey = 639625104382110006L;
    private const long TranLocksBranchSplitKey = 639625104382110007L;
    private const long TranLocksAssignmentDefaultKey = 639625104382110008L;

    internal static void MarkTranLocksReroute(this SqlTableOrQueryFactor node, IDecorable instance)
    {
        node.SetDecoration(instance, TranLocksRerouteKey, true);
    }

    internal static bool IsTranLocksReroute(this SqlTableOrQueryFactor node, IDecorable instance)
    {
        // A bool marker counts as set only when true was stored for this node.
        return instance != null
            && node != null
            && instance.GetDecoration<bool>(TranLocksRerouteKey).TryGetValue(node, out var marked)
            && marked;
    }

    internal static void MarkTranLocksShowInjection(this SqlStat node, IDecorable instance)
    {
        node.SetDecoration(instance, TranLocksShowInjectionKey, true);
    }

    internal static bool IsTranLocksShowInjection(this SqlStat node, IDecorable instance)
    {
        return instance != null
            && node != null
            && instance.GetDecoration<bool>(TranLocksShowInjectionKey).TryGetValue(node, out var marked)
            && marked;
    }

    internal static void MarkTranLocksShowReinjection(this SqlStat node, IDecorable instance)
    {
        node.SetDecoration(instance, TranLocksShowReinjectionKey, true);
    }

    internal static bool IsTranLocksShowReinjection(this SqlStat node, IDecorable instance)
    {
        return instance != null
            && node != null
            && instance.GetDecoration<bool>(TranLocksShowReinjectionKey).TryGetValue(node, out var marked)
            && marked;
    }

    internal static void MarkTranLocksBranchSplit(this SqlStat node, IDecorable instance, int armIndex)
    {
        // The index is not checked here; a value below 1 is stored, but TryGetTranLocksBranchSplit
        // then treats it as unmarked.
        node.SetDecoration(instance, TranLocksBranchSplitKey, armIndex);
    }

    internal static bool TryGetTranLocksBranchSplit(this SqlStat node, IDecorable instance, out int armIndex)
    {
        armIndex = -1;
        if (instance == null || node == null)
        {
            return false;
        }

        // Zero and negative indexes count as unmarked, so a true result always gives an armIndex
        // of at least 1, which BuildSplitIf needs because it reads ELSEIF arm armIndex - 1. On a
        // false result, armIndex may still hold a stored value that is not positive.
        return instance.GetDecoration<int>(TranLocksBranchSplitKey).TryGetValue(node, out armIndex)
            && armIndex > 0;
    }

    internal static void MarkTranLocksAssignmentDefault(this SqlStat node, IDecorable instance)
    {
        node.SetDecoration(instance, TranLocksAssignmentDefaultKey, true);
    }

    internal static bool IsTranLocksAssignmentDefault(this SqlStat node, IDecorable instance)
    {
        return instance != null
            && node != null
            && instance.GetDecoration<bool>(TranLocksAssignmentDefaultKey).TryGetValue(node, out var marked)
            && marked;
    }

    internal static void MarkTranLocksObjectMatch(this SqlEql node, IDecorable instance, string qualifiedObjectName)
    {
        node.SetDecoration(instance, TranLocksObjectMatchKey, qualifiedObjectName);
    }

    internal static bool TryGetTranLocksObjectMatch(this SqlEql node, IDecorable instance, out string? qualifiedObjectName)
    {
        qualifiedObjectName = null;
        // A stored null or empty name counts as no match.
        return instance != null
            && node != null
            && instance.GetDecoration<string?>(TranLocksObjectMatchKey)
                .TryGetValue(node, out qualifiedObjectName)
            && !string.IsNullOrEmpty(qualifiedObjectName);
    }

    internal static void MarkTranLocksLockDatabase(this SqlFunctionExpr node, IDecorable instance, string? columnQualifier)
    {
        // Null is stored as an empty string, so the node still counts as marked.
        node.SetDecoration(instance, TranLocksLockDatabaseKey, columnQualifier ?? string.Empty);
    }

    internal static bool TryGetTranLocksLockDatabase(
        this SqlFunctionExpr node,
        IDecorable instance,
        out string? columnQualifier)
    {
        columnQualifier = null;
        // Unlike the object match, an empty qualifier still returns true; only the presence of the
        // decoration matters, so callers must handle an empty or null qualifier.
        return instance != null
            && node != null
            && instance.GetDecoration<string?>(TranLocksLockDatabaseKey)
                .TryGetValue(node, out columnQualifier);
    }

    internal static void MarkTranLocksResourceQualifier(this SqlEql node, IDecorable instance, string? columnQualifier)
    {
        node.SetDecoration(instance, TranLocksResourceQualifierKey, columnQualifier ?? string.Empty);
    }

    internal static string GetTranLocksResourceQualifier(this SqlEql node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return string.Empty;
        }

        // A missing decoration and a stored null both yield an empty string, so callers never
        // receive null.
        return instance.GetDecoration<string?>(TranLocksResourceQualifierKey)
            .TryGetValue(node, out var columnQualifier)
            ? columnQualifier ?? string.Empty
            : string.Empty;
    }
}
