using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    /// <summary>
    /// Base class that hides the logic to detect if the node is being executed dynamically
    /// </summary>
    /// <typeparam name="TNode">The ast node being visited</typeparam>
    /// <typeparam name="TContext">The context used to track the ast</typeparam>
    public abstract class BaseDynamicStatementVisitor<TNode, TContext>
        : BaseAssessmentVisitor<TNode, TContext>
        where TNode : class, Miberia.AnsiSql.AST.ISqlCompound
        where TContext : PreConversionAssessmentContext
    {
        /// <summary>
        /// The key used to track how many times a specific dynamic statement is found
        /// </summary>
        protected abstract string DynamicStatementKey { get; }

        /// <summary>
        /// Only visit if the statement use Dynamic execution
        /// </summary>
        /// <param name="node">The ast node being visited</param>
        /// <param name="ctx"><see cref="PreConversionAssessmentContext"/> </param>
        /// <returns>True if the statement will be executed dynamically</returns>
        protected sealed override bool IsApplicable(TNode node, TContext ctx)
        {
            // Sealed, so all dynamic statement visitors agree with the dynamic collectors on what
            // counts as dynamic.
            return Decorations.IsDynamicSqlUsage(node, ctx.ItemInstance);
        }
        /// <summary>
        /// Track the <see cref="DynamicStatementKey"/> for the current <paramref name="node"/> 
        /// </summary>
        /// <param name="node">The ast node being visited</param>
        /// <param name="ctx"><see cref="PreConversionAssessmentContext"/> </param>
        protected sealed override void VisitLogic(TNode node, TContext ctx)
        {
            // Flags the enclosing procedure or function rather than adding a count; the flag is
            // reported when that object's scope is popped.
            ctx.AddFlagImpactingProceduralObject(DynamicStatementKey);
        }
    }
}
