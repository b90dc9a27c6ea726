using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>Decorations emitted by primary-key membership templates and consumed by their reference rewrites.</summary>
public static class TSqlPrimaryKeyMembershipDecorations
{
    /// <summary>
    /// The four keys must stay distinct from each other and from other decoration keys, or one
    /// decoration would overwrite another on the same node.
    /// </summary>
    private const long MembershipStatementKey = 639432068700000001L;
    private const long KeyRowsJoinColumnsAliasKey = 639432068700000002L;
    private const long KeyRowsJoinIndexesAliasKey = 639432068700000003L;
    private const long MembershipReadIndexesAliasKey = 639432068700000004L;

    /// <summary>Marks an <c>INSERT</c> as a primary-key membership statement.</summary>
    public static void MarkPrimaryKeyMembershipStatement(this SqlInsertStatement node, IDecorable instance)
        => node.SetDecoration(instance, MembershipStatementKey, true);

    /// <summary>Whether this <c>INSERT</c> is marked as a primary-key membership statement.</summary>
    public static bool IsPrimaryKeyMembershipStatement(this SqlInsertStatement node, IDecorable instance)
        => node.GetDecoration(instance, MembershipStatementKey, false);

    /// <summary>Stamps the helper aliases on the inlined <c>#key_rows</c> join node.</summary>
    public static void SetPrimaryKeyRowsJoin(
        this SqlJoinedTable node,
        IDecorable instance,
        string columnsAlias,
        string indexesAlias)
    {
        node.SetDecoration(instance, KeyRowsJoinColumnsAliasKey, columnsAlias);
        node.SetDecoration(instance, KeyRowsJoinIndexesAliasKey, indexesAlias);
    }

    /// <summary>Retrieves the helper aliases stamped on an inlined <c>#key_rows</c> join node.</summary>
    public static bool TryGetPrimaryKeyRowsJoin(
        this SqlJoinedTable node,
        IDecorable instance,
        out string columnsAlias,
        out string indexesAlias)
    {
        // A missing decoration and an explicit null both come back as an empty string, so callers
        // never see null.
        columnsAlias = node.GetDecoration(instance, KeyRowsJoinColumnsAliasKey, string.Empty) ?? string.Empty;
        indexesAlias = node.GetDecoration(instance, KeyRowsJoinIndexesAliasKey, string.Empty) ?? string.Empty;
        // The join counts as stamped only when both aliases are non-empty; a half-stamped node is
        // treated as unstamped.
        return !string.IsNullOrEmpty(columnsAlias) && !string.IsNullOrEmpty(indexesAlias);
    }

    /// <summary>Stamps the inlined helper indexes alias on a rewritten membership read.</summary>
    public static void SetPrimaryKeyMembershipRead(
        this SqlFunctionExpr node,
        IDecorable instance,
        string indexesAlias)
        => node.SetDecoration(instance, MembershipReadIndexesAliasKey, indexesAlias);

    /// <summary>Retrieves the helper indexes alias stamped on a rewritten membership read.</summary>
    public static string GetPrimaryKeyMembershipRead(this SqlFunctionExpr node, IDecorable instance)
        => node.GetDecoration(instance, MembershipReadIndexesAliasKey, string.Empty) ?? string.Empty;

    /// <summary>Whether membership-read and key-rows-join rewrites may run for this statement.</summary>
    public static bool CanEmitPrimaryKeyMembershipRewrite(TSqlToSnowContext ctx, IAst? statement = null)
    {
        // Procedural blocks and table-valued functions never get the rewrite, whatever the
        // statement scope says.
        if (ctx.IsEmbeddedInProceduralBlock || ctx.IsInTableValuedFunction)
        {
            return false;
        }

        // A missing scope yields null, which compares as not true, so the rewrite is allowed when
        // no scope is found.
        return TSqlIdentityColumnHelper.FindContainingScope(ctx, statement)
            ?.GetHasScopeIdentityUsage(ctx.ItemInstance) != true;
    }
}
