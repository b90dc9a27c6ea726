using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    /// <summary>
    /// Collect the occurrences if the Node is a Table Element
    /// </summary>
    /// <typeparam name="TNode">The ast node to be visited</typeparam>
    /// <typeparam name="TContext">The context of the ast being visited</typeparam>
    public abstract class BaseTableElementCollector<TNode, TContext>
        : BaseAssessmentCollector<TNode, TContext>
        where TNode : SqlCompound
        where TContext : PreConversionAssessmentContext
    {
        /// <summary>
        /// Track only Table Statements
        /// </summary>
        /// <param name="node">The ast node being visited</param>
        /// <param name="ctx"><see cref="PreConversionAssessmentContext"/></param>
        protected override bool IsApplicable(TNode node, TContext ctx)
        {
            // Relies on the context flag set by whatever visits the enclosing table; outside a
            // table nothing is recorded.
            return ctx.IsTable;
        }

        /// <summary>
        /// Track the <see cref="BaseAssessmentCollector{TNode, TContext}.Key"/> for the current <paramref name="node"/> 
        /// </summary>
        /// <param name="node">The ast node being visited</param>
        /// <param name="ctx"><see cref="PreConversionAssessmentContext"/> </param>
        protected override void Visit(TNode node, TContext ctx)
        {
            // The check is repeated here, so the flag is not set for non-table nodes even though
            // the base visit checks again.
            if (!IsApplicable(node, ctx)) { return; }
            // The flag only records presence, so repeated elements in one table still leave a
            // single true entry.
            ctx.TableElementFlags[Key] = true; // Track specific flag
            // Adds one to the key per element, unlike the flag, which stays true however many
            // times the element appears.
            base.Visit(node, ctx); // Track all element counter
        }
    }
}
