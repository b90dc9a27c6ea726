using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    /// <summary>
    /// Base class for AssessmentCollectors used for PreConversionAssessment<para />
    /// The feature of child classes is to track specific counters 
    /// </summary>
    /// <typeparam name="TNode">The ast node being collected</typeparam>
    /// <typeparam name="TContext">The context for the ast being visited</typeparam>
    public abstract class BaseAssessmentCollector<TNode, TContext> : BaseSearchAstDelegate<TNode, TContext>
        where TNode : class, ISqlCompound
        where TContext : PreConversionAssessmentContext
    {
        /// <summary>
        /// The Calculator used to assess the counters
        /// </summary>
        [Import(AllowDefault = true)]
        private IAssessmentSourceCalculator sourceCalculator;

        /// <summary>
        /// The key that will track the usage count for the collector ast
        /// </summary>
        protected abstract string Key { get; }

        /// <summary>
        /// The calculator used to assess the <see cref="Key"/>
        /// </summary>
        protected virtual IAssessmentSourceCalculator SourceCalculator => this.sourceCalculator;

        /// <summary>
        /// Use this method to filter by specific cases.
        /// If it evaluates to true the counter will be tracked
        /// </summary>
        /// <param name="node">The ast node being visited</param>
        /// <param name="ctx"><see cref="PreConversionAssessmentContext"/> </param>
        /// <returns>True by default </returns>
        protected virtual bool IsApplicable(TNode node, TContext ctx) => true;

        /// <summary>
        /// Hides the original <see cref="Visit"/> in order to enforce the implementation of <see cref="IsApplicable"/> 
        /// </summary>
        protected override void Visit(TNode node, TContext ctx)
        {
            // A node that fails the filter adds nothing to the counter.
            if (!IsApplicable(node, ctx))
            {
                return;
            }
            // Each applicable node adds exactly one to its key. Three matching nodes give a count
            // of 3 under that key.
            SourceCalculator.Add(Key, 1);
        }

        /// <summary>
        /// We want to ignore all this type of exception
        /// </summary>
        protected override bool HandleException(IAst node, TContext ctx, string methodName, System.Exception exception)
        {
            // Returning true swallows any exception raised while visiting this collector's nodes,
            // so one bad node does not stop the walk; its count is simply lost.
            return true;
        }

    }
}
