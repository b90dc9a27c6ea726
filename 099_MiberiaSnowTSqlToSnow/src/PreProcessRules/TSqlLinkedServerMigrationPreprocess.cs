/*
 * Asks the injected planner for a linked-server migration plan keyed by the context's parent file
 * name. When a plan exists, it is attached as a decoration on the unit node; the tree itself is
 * not changed.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// Attaches confirmed linked-server migration intent to the parsed unit.
    /// This preprocess intentionally does not rewrite the Transact AST.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlLinkedServerMigrationPreprocess : BaseSearchAstDelegate<TSqlsUnit, TSqlPreProcessContext>
    {
        private readonly ITSqlLinkedServerMigrationPlanner planner;

        [ImportingConstructor]
        public TSqlLinkedServerMigrationPreprocess(ITSqlLinkedServerMigrationPlanner planner)
        {
            this.planner = planner;
        }

        protected override void Visit(TSqlsUnit node, TSqlPreProcessContext ctx)
        {
            // Without a plan nothing is attached.
            if (planner.TryCreatePlan(ctx.ParentFileName, out var plan))
            {
                TSqlLinkedServerMigrationDecorations.SetLinkedServerMigrationPlan(node, ctx.ItemInstance, plan);
            }

            // The base visit runs whether or not a plan was found, after any decoration has been
            // set.
            base.Visit(node, ctx);
        }
    }
}
