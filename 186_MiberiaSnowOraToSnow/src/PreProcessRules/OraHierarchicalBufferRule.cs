/*
 * Six exported visitors feed one shared recorder, OraHierarchicalSelectObservations. The
 * select-body visitor opens an observation before children only when the select has a hierarchical
 * query clause, and finalizes after children. The other five visitors forward name references,
 * PRIOR, CONNECT_BY_ROOT, function calls, ROWNUM and Oracle ORDER BY nodes met along the way. This
 * ordering lets a select's observers run between its begin and finalize calls.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraHierarchicalLevelPreProcess : BaseSearchAstDelegate<OraSelectBody, OraPreprocessContext>
    {
        protected override void BeforeChildren(OraSelectBody node, OraPreprocessContext ctx)
        {
            if (node.SelectBodyClauses.OfType<SqlHierarchicalQueryClause>().Any())
            {
                // Selects without a hierarchical query clause never open an observation here.
                OraHierarchicalSelectObservations.BeginSelect(node, ctx);
            }

            base.BeforeChildren(node, ctx);
        }

        protected override void AfterChildren(OraSelectBody node, OraPreprocessContext ctx)
        {
            // Finalize is called for every select body, not only those that opened an observation.
            OraHierarchicalSelectObservations.FinalizeSelect(node, ctx);
            base.AfterChildren(node, ctx);
        }
    }

    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraHierarchicalNameObserver : BaseSearchAstDelegate<SqlExprName, OraPreprocessContext>
    {
        protected override void Visit(SqlExprName node, OraPreprocessContext ctx)
        {
            OraHierarchicalSelectObservations.ObserveName(node, ctx);
        }
    }

    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraHierarchicalPriorObserver : BaseSearchAstDelegate<SqlPrior, OraPreprocessContext>
    {
        protected override void Visit(SqlPrior node, OraPreprocessContext ctx)
        {
            OraHierarchicalSelectObservations.ObservePrior(node, ctx);
        }
    }

    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraHierarchicalConnectByRootObserver : BaseSearchAstDelegate<OraConnectByRoot, OraPreprocessContext>
    {
        protected override void Visit(OraConnectByRoot node, OraPreprocessContext ctx)
        {
            OraHierarchicalSelectObservations.ObserveConnectByRoot(node, ctx);
        }
    }

    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraHierarchicalFunctionObserver : BaseSearchAstDelegate<SqlFunctionExpr, OraPreprocessContext>
    {
        protected override void Visit(SqlFunctionExpr node, OraPreprocessContext ctx)
        {
            OraHierarchicalSelectObservations.ObserveFunction(node, ctx);
        }
    }

    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraHierarchicalRowNumObserver : BaseSearchAstDelegate<OraRowNumExpr, OraPreprocessContext>
    {
        protected override void Visit(OraRowNumExpr node, OraPreprocessContext ctx)
        {
            // Only the context is passed; the ROWNUM node itself is not handed over.
            OraHierarchicalSelectObservations.ObserveRowNum(ctx);
        }
    }

    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraHierarchicalOrderByObserver : BaseSearchAstDelegate<OraOrderBy, OraPreprocessContext>
    {
        protected override void Visit(OraOrderBy node, OraPreprocessContext ctx)
        {
            // ORDER BY nodes are forwarded together with the context, like the other observers.
            OraHierarchicalSelectObservations.ObserveOrderBy(node, ctx);
        }
    }
}
