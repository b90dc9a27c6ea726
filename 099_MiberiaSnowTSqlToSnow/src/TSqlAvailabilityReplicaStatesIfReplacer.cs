/*
 * Removes IF statements whose then-branch only selects from the replica-states view.
 * BeforeChildren and IsApplicable apply the same guard test. On a match, the visitor skips the
 * IF's children, so nothing inside it is rewritten separately. The statement is then replaced by a
 * single empty statement, and the context is flagged to bind the remaining batch as scripting
 * variables.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlAvailabilityReplicaStatesIfReplacer
    : TSqlMultiReplaceAstDelegate<TSqlsStat, ITSqlsStatement, TSqlToSnowContext>
{
    private readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlAvailabilityReplicaStatesIfReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    public override PriorityLevel SCPriority => (PriorityLevel)10000;

    protected override void BeforeChildren(TSqlsStat node, TSqlToSnowContext ctx)
    {
        if (IsReplicaStatesGuard(node, ctx))
        {
            ctx.Visitor.SkipChildren();
        }
    }

    protected override bool IsApplicable(TSqlsStat node, TSqlToSnowContext ctx)
    {
        return IsReplicaStatesGuard(node, ctx);
    }

    protected override ITSqlsStatement[] NewNodes(TSqlsStat node, TSqlToSnowContext ctx)
    {
        // The flag is set on the shared context on every replacement, before the empty statement
        // is returned.
        ctx.BindRemainingBatchAsScriptingVariables = true;
        return [TSqls.EmptyStat()];
    }

    private bool IsReplicaStatesGuard(TSqlsStat node, TSqlToSnowContext ctx)
    {
        return node.Statement is SqlBaseIf sqlIf &&
               TSqlAvailabilityReplicaStatesCatalog.ThenBodyIsOnlyAvailabilityReplicaStates(
                   sqlIf, ctx.SymbolResolver, systemCatalogMapper);
    }
}
