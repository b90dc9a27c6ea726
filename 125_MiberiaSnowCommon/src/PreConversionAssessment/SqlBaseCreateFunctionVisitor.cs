using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    /// <summary>
    /// Base class for visiting a function definition,
    /// this class hides the logic of visiting ast and storing the necessary metadata for visiting procedural object.
    /// </summary>
    /// <typeparam name="TNode">The ast procedural node to be visited</typeparam>
    /// <typeparam name="TContext">The context used to track the ast</typeparam>
    public abstract class SqlBaseCreateFunctionVisitor<TNode, TContext>
        : BaseScopeAssessmentVisitor<TNode, TContext>
        where TNode : class, Miberia.AnsiSql.AST.ISqlCompound
        where TContext : PreConversionAssessmentContext
    {

        /// <summary>
        /// Sets the context before visiting child nodes
        /// </summary>
        /// <param name="node">The ast function node being visited</param>
        /// <param name="ctx"><see cref="PreConversionAssessmentContext"/> </param>
        protected override void BeforeChildren(TNode node, TContext ctx)
        {
            // Nesting depth; it goes above 1 when this function sits inside another object
            // definition.
            ctx.ObjectDefinitionsCounter++;
            ctx.IsFunction = true;
            // Starts a fresh flag set for this function, so flags from an outer object are not
            // mixed in.
            ctx.PushProceduralObjectFlags();
        }
        /// <summary>
        /// Restore the context after visiting all ast children
        /// </summary>
        /// <param name="node">The ast function node being visited</param>
        /// <param name="ctx"><see cref="PreConversionAssessmentContext"/> </param>
        protected override void AfterChildren(TNode node, TContext ctx)
        {
            // Subquery keys are registered only for the outermost object, so nested objects are
            // not counted twice.
            if (!ctx.InsideOtherObject) { ctx.RegisterSubqueryReportKeysForScope(SourceCalculator, "FunctionsWith"); }
            // Each popped flag adds one to its FunctionsWith key; a DynamicExecuteStatements flag
            // adds to FunctionsWithDynamicExecuteStatements.
            foreach (string flag in ctx.PopProceduralObjectFlags()) { SourceCalculator.Add($"FunctionsWith{flag}"); }
            // The counter is decremented after the InsideOtherObject check, so that check still
            // sees this function's own level.
            ctx.ObjectDefinitionsCounter--;
            // Set to false, not to a saved value, so leaving a nested function also clears the
            // flag for any outer function.
            ctx.IsFunction = false;
        }
    }
}
