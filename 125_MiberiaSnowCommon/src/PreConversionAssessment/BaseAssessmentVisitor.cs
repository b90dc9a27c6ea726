using Zenletia.Common.AST;
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    /// <summary>
    /// Base class for all PreConversion Assessment visitors that hides all the <see cref="VisitMethod"/> logic
    /// </summary>
    /// <typeparam name="TNode">The Ast node to be visited</typeparam>
    /// <typeparam name="TContext">The context used to store metadata during the search</typeparam>
    public abstract class BaseAssessmentVisitor<TNode, TContext> : BaseSearchAstDelegate<TNode, TContext>
        where TNode : class, IAst
        where TContext : PreConversionAssessmentContext
    {
        /// <summary>
        /// Calculator used for assessments
        /// </summary>
        [Import(AllowDefault = true)]
        private IAssessmentSourceCalculator sourceCalculator;
        /// <summary>
        /// Exposes the imported calculator to subclasses. The import allows a default, so this can
        /// be null when no calculator is composed.
        /// </summary>
        protected IAssessmentSourceCalculator SourceCalculator => this.sourceCalculator;


        /// <summary>
        /// Hides the original <see cref="Visit"/> in order to enforce the implementation of <see cref="IsApplicable"/> and <see cref="VisitLogic"/>
        /// </summary>
        protected sealed override void Visit(TNode node, TContext ctx)
        {
            // Subclasses decide applicability once, and both visit and exit use the same test, so
            // enter and exit logic stay paired.
            if (!this.IsApplicable(node, ctx))
            {
                return;
            }
            // Runs only for applicable nodes; a node that fails the test gets no visit logic.
            this.VisitLogic(node, ctx);
        }

        /// <summary>
        /// Hides the original <see cref="ExitNode"/> in order to enforce the implementation of <see cref="ExitNodeLogic"/> and allow <see cref="AlwaysOnExit"/>
        /// </summary>
        protected sealed override void ExitNode(TNode node, TContext ctx)
        {
            // The same test as on visit, so exit logic runs only for nodes whose visit logic ran,
            // provided the answer does not change between enter and exit.
            if (this.IsApplicable(node, ctx))
            {
                this.ExitNodeLogic(node, ctx);
            }
            // Runs whether or not the node applies, so scope state pushed on enter can always be
            // undone on exit.
            this.AlwaysOnExit(node, ctx);
        }

        /// <summary>
        /// Executes the exit logic for the current ast if <see cref="IsApplicable"/> is true
        /// </summary>
        /// <param name="node">The ast node being visited</param>
        /// <param name="ctx"><see cref="SearchState"/> </param>
        protected virtual void ExitNodeLogic(TNode node, TContext ctx)
        {
        }

        /// <summary>
        /// Add all nested logic here
        /// </summary>
        /// <param name="node">The ast node being visited</param>
        /// <param name="ctx"><see cref="SearchState"/> </param>
        protected virtual void VisitLogic(TNode node, TContext ctx)
        {
        }

        /// <summary>
        /// Code that will always be executed on exit
        /// </summary>
        /// <param name="node">The ast node being visited</param>
        /// <param name="ctx"><see cref="SearchState"/> </param>
        protected virtual void AlwaysOnExit(TNode node, TContext ctx)
        {
        }
    }
}
