/*
 * Replaces each table factor that the catalog helper recognizes as the replica-states view with
 * the empty, typed derived table from BuildEmptyRelation. It is exported for the TSql->Snow
 * conversion. The catalog mapper arrives through the importing constructor and is passed, along
 * with the context's symbol resolver, to every applicability check.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlAvailabilityReplicaStatesCatalogViewReplacer
    : TSqlSingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableFactor, TSqlToSnowContext>
{
    private readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlAvailabilityReplicaStatesCatalogViewReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Object;

    protected override bool IsApplicable(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
    {
        return TSqlAvailabilityReplicaStatesCatalog.IsAvailabilityReplicaStatesCatalog(
            node, ctx.SymbolResolver, systemCatalogMapper);
    }

    protected override SqlTableFactor NewNode(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
    {
        return TSqlAvailabilityReplicaStatesCatalog.BuildEmptyRelation(node);
    }
}
