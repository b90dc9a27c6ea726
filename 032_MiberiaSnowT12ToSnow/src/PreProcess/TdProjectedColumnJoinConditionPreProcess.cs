/*
 * Brackets each ON condition with enter and exit calls on every projected-column reference scope
 * held by the context, so each scope is told when traversal is inside a join predicate.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    /// <summary>
    /// Marks the definitive AST boundary for ordinary Teradata JOIN ... ON predicates.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdProjectedColumnJoinConditionPreProcess : BaseSearchAstDelegate<SqlOnCondition, T12PreProcessContext>
    {
        protected override void BeforeChildren(SqlOnCondition node, T12PreProcessContext ctx)
        {
            foreach (TdProjectedColumnReferenceScope scope in ctx.ProjectedColumnReferenceScopes)
            {
                scope.EnterJoinCondition();
            }
        }

        /// <summary>
        /// The exit runs after the condition's children and pairs with the enter, so the scope
        /// collection here is expected to match the one that received the enter call.
        /// </summary>
        protected override void AfterChildren(SqlOnCondition node, T12PreProcessContext ctx)
        {
            foreach (TdProjectedColumnReferenceScope scope in ctx.ProjectedColumnReferenceScopes)
            {
                scope.ExitJoinCondition();
            }
        }
    }
}
