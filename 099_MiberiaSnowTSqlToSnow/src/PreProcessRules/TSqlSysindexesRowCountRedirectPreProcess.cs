using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreProcess;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Marks a SELECT body for which the sysindexes row-count redirect planner finds a plan with the
/// TSqlDecorations.IsSysindexesRowCountRedirect decoration, so later stages can rewrite it.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlSysindexesRowCountRedirectPreProcess : BaseSearchAstDelegate<TSqlSelectBody, TSqlPreProcessContext>
{
    private readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlSysindexesRowCountRedirectPreProcess(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    protected override void EnterNodeLogic(TSqlSelectBody node, TSqlPreProcessContext ctx)
    {
        // The plan itself is not kept; only whether one exists decides the marking.
        if (TSqlSysindexesRowCountRedirectPlanner.TryPlan(node, systemCatalogMapper,
                name => ctx.SymbolResolver.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.IDdlSymbol>(name)) is not null)
        {
            TSqlDecorations.SetIsSysindexesRowCountRedirect(node, ctx.ItemInstance);
        }

        // The base logic runs after marking so the children are visited either way.
        base.EnterNodeLogic(node, ctx);
    }
}
