/*
 * Marks a select body as a table-metrics redirect once three checks pass in turn. First, a
 * redirect plan must be found through the catalog mapper and DDL symbol lookup. Second, the
 * variables the select assigns must be written nowhere else in its enclosing batch or routine.
 * Third, the derived table or CTE around it and the select that reads it must skip no-equivalent
 * columns. FindReaders supplies those two readers by walking the parents. The base entry logic
 * runs afterward whatever the outcome.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Detects recognized system-catalog metrics selects before visiting child nodes and marks
/// them as table-metrics redirects when a redirect plan exists, the assigned variables are
/// written only here and the readers skip no-equivalent columns.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlTableMetricsRedirectPreProcess : BaseSearchAstDelegate<TSqlSelectBody, TSqlPreProcessContext>
{
    /// <summary>
    /// Injected by the importing constructor and used only as an input to TryPlan.
    /// </summary>
    private readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlTableMetricsRedirectPreProcess(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    protected override void EnterNodeLogic(TSqlSelectBody node, TSqlPreProcessContext ctx)
    {
        // DDL symbols are resolved by name through the context's resolver, and a null plan stops
        // any marking.
        var plan = TSqlTableMetricsRedirectPlanner.TryPlan(node, systemCatalogMapper,
            name => ctx.SymbolResolver.GetSymbol<IDdlSymbol>(name));
        // The first routine body, batch or unit among the parents is the scope for the write
        // check; it is null when there is none.
        var batchOrRoutine = ctx.GetParents().FirstOrDefault(ctx,
            static (_, parent) => parent is SqlRoutineBody or TSqlsBatch or TSqlsUnit);
        if (plan != null
            && TSqlTableMetricsRedirectPlanner.AssignedVariablesAreWrittenOnlyHere(node, batchOrRoutine, ctx.ItemInstance))
        {
            // Either reader may be null, and both are handed on to the column check as they are.
            var (cte, reader) = FindReaders(node, ctx);
            ICompound cteDeclarationReader = cte;
            ICompound cteReader = reader;
            if (TSqlTableMetricsRedirectPlanner.ReadersSkipNoEquivalentColumns(
                    node, plan, cteDeclarationReader, cteReader))
            {
                TSqlDecorations.SetIsTableMetricsRedirect(node, ctx.ItemInstance);
            }
        }
        base.EnterNodeLogic(node, ctx);
    }

    /// <summary>
    /// Walks the parents in the order GetParents yields them and skips the node itself. The first
    /// derived table or CTE seen becomes the first result. A later parent ends the walk and becomes
    /// the reader.
    /// </summary>
    private static (ICompound CteDeclaration, ICompound Reader) FindReaders(
        TSqlSelectBody node, TSqlPreProcessContext ctx)
    {
        ICompound cte = null;
        foreach (var parent in ctx.GetParents())
        {
            if (ReferenceEquals(parent, node))
                continue;

            if (cte == null && parent is SqlDerivedTableFactor or SqlCommonTableExpression)
            {
                cte = parent;
                continue;
            }

            // && binds tighter than ||, so any SqlSelectBody parent ends the walk, even when no
            // derived table or CTE was seen (cte is then null). A SqlWithCte ends it only after a
            // CTE was kept.
            if (cte is SqlCommonTableExpression && parent is SqlWithCte || parent is SqlSelectBody)
                return (cte, parent);
        }

        return (cte, null);
    }
}
