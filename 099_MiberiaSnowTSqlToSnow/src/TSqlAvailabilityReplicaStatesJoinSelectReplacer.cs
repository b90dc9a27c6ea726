using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Converts SELECT statements that JOIN the empty sys.availability_replicas and
/// sys.dm_hadr_availability_replica_states catalog views (used by
/// sys.sp_replica_status to obtain an availability group state) into a SELECT with the
/// same shape but no FROM clause. Snowflake has no Always On states, so the join can
/// never match a row. The original query's ORDER BY and FETCH options are left
/// unchanged on the replacement.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlAvailabilityReplicaStatesJoinSelectReplacer
    : TSqlSingleReplaceAstDelegate<SqlSelect, SqlSelect, TSqlToSnowContext>
{
    /// <summary>
    /// Builtin catalog used to resolve table symbols to the synthesized empty
    /// catalog tables.
    /// </summary>
    private readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlAvailabilityReplicaStatesJoinSelectReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    /// <inheritdoc />
    public override PriorityLevel SCPriority => PriorityLevel.Obsolete;

    /// <inheritdoc />
    protected override void BeforeChildren(SqlSelect node, TSqlToSnowContext ctx)
    {
        // The visitor does not descend into this SELECT, so no other delegate rewrites the nested
        // catalog references inside a query that this delegate replaces as a whole.
        ctx.Visitor.SkipChildren();
        base.BeforeChildren(node, ctx);
    }

    /// <summary>
    /// Applies to a SELECT whose body joins the availability replica catalog views,
    /// unless it is the HADR monitor SELECT handled elsewhere.
    /// </summary>
    protected override bool IsApplicable(SqlSelect node, TSqlToSnowContext ctx)
    {
        // Detection reads the original node when there is one, so it sees the source catalog names
        // even if other delegates have already altered this node.
        var selectNode = ctx.OriginalNode as SqlSelect ?? node;
        // A SELECT without a body never applies. The HADR monitor SELECT is excluded here because
        // another delegate converts it.
        return selectNode.SelectBody is not null
            && TSqlAvailabilityReplicaStatesCatalog.IsJoinQuery(
                selectNode.SelectBody,
                ctx.SymbolResolver,
                systemCatalogMapper)
            && !TSqlHadrDatabaseReplicaStatesSelectDecorations.IsHadrMonitorSelect(
                selectNode.SelectBody,
                ctx.ItemInstance);
    }

    /// <inheritdoc />
    protected override SqlSelect NewNode(SqlSelect node, TSqlToSnowContext ctx)
    {
        var selectNode = ctx.OriginalNode as SqlSelect ?? node;
        // The non-null assertion holds because IsApplicable checked SelectBody on the same
        // original-or-current node. The projection is derived from the original body, so the
        // columns keep their source names.
        return node.Copy(
            TSqlAvailabilityReplicaStatesCatalog.BuildEmptyProjection(selectNode.SelectBody!),
            default,
            default,
            default,
            ctx);
    }
}
