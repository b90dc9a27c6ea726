/*
 * Brackets each FROM clause with enter and exit calls on every projected-column reference scope
 * held by the context.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    /// <summary>
    /// Keeps Teradata output-alias references out of sibling FROM-clause filters.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdProjectedColumnFromClausePreProcess : BaseSearchAstDelegate<SqlFromClause, T12PreProcessContext>
    {
        /// <summary>
        /// Each enter is paired with an exit after the clause's children, so nested FROM clauses
        /// enter and exit in nested order. Skipping either call would leave the scopes' FROM-clause
        /// state unbalanced.
        /// </summary>
        protected override void BeforeChildren(SqlFromClause node, T12PreProcessContext ctx)
        {
            foreach (TdProjectedColumnReferenceScope scope in ctx.ProjectedColumnReferenceScopes)
            {
                scope.EnterFromClause();
            }
        }

        protected override void AfterChildren(SqlFromClause node, T12PreProcessContext ctx)
        {
            foreach (TdProjectedColumnReferenceScope scope in ctx.ProjectedColumnReferenceScopes)
            {
                scope.ExitFromClause();
            }
        }
    }
}
