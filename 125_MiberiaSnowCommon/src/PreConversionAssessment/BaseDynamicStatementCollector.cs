using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    /// <summary>
    /// A Base <see cref="BaseAssessmentCollector{TNode, TContext}"/> that collect the count of Dynamic Statements found.
    /// </summary>
    /// <typeparam name="TNode">The type of the node being collected</typeparam>
    /// <typeparam name="TContext">The Context used for parsing the ast</typeparam>
    public abstract class BaseDynamicStatementCollector<TNode, TContext> : BaseAssessmentCollector<TNode, TContext>
        where TNode : SqlCompound
        where TContext : PreConversionAssessmentContext
    {
        /// <summary>
        /// Only visit if the statement use Dynamic execution
        /// </summary>
        /// <param name="node">The ast node being visited</param>
        /// <param name="ctx"><see cref="PreConversionAssessmentContext"/> </param>
        /// <returns>True if the statement will be executed dynamically</returns>
        protected sealed override bool IsApplicable(TNode node, TContext ctx)
        {
            // Sealed, so every dynamic statement collector uses the same dynamic usage decoration
            // instead of its own filter.
            return Decorations.IsDynamicSqlUsage(node, ctx.ItemInstance);
        }
        /// <summary>
        /// Track the <see cref="BaseAssessmentCollector{TNode, TContext}.Key"/> for the current <paramref name="node"/> 
        /// </summary>
        /// <param name="node">The ast node being visited</param>
        /// <param name="ctx"><see cref="PreConversionAssessmentContext"/> </param>
        protected sealed override void Visit(TNode node, TContext ctx)
        {
            if (!IsApplicable(node, ctx))
            {
                return;
            }
            // The shared total goes up together with the specific key, so the total equals the sum
            // over all dynamic statement kinds.
            SourceCalculator.Add("DynamicTotalStatements", 1);
            // Two dynamic execute statements add 2 to DynamicTotalStatements and 2 to
            // DynamicExecuteStatements.
            SourceCalculator.Add(Key, 1);
        }
    }
}
