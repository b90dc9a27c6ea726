using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    /// <summary>
    /// Base class for visiting a procedure definition,
    /// this class hides the logic of visiting ast and storing the necessary metadata for visiting procedural object.
    /// </summary>
    /// <typeparam name="TNode">The ast procedural node to be visited</typeparam>
    /// <typeparam name="TContext">The context used to track the ast</typeparam>
    public abstract class SqlBaseCreateProcedureVisitor<TNode, TContext>
        : BaseScopeAssessmentVisitor<TNode, TContext>
        where TNode : class, Miberia.AnsiSql.AST.ISqlCompound
        where TContext : PreConversionAssessmentContext
    {
        /// <summary>
        /// Sets the context before visiting child nodes
        /// </summary>
        /// <param name="node">The ast procedure node being visited</param>
        /// <param name="ctx"><see cref="PreConversionAssessmentContext"/> </param>
        protected override void EnterNodeLogic(TNode node, TContext ctx)
        {
            // Nesting depth, decremented on exit in the same order as for functions.
            ctx.ObjectDefinitionsCounter++;
            ctx.IsProcedure = true;
            // Each push here must be matched by the pop on exit. The exit logic runs only when the
            // node applies, and that holds because the test does not change.
            ctx.PushProceduralObjectFlags();
        }
        /// <summary>
        /// Restore the context after visiting all ast children
        /// </summary>
        /// <param name="node">The ast procedure node being visited</param>
        /// <param name="ctx"><see cref="PreConversionAssessmentContext"/> </param>
        protected override void ExitNodeLogic(TNode node, TContext ctx)
        {
            // Only top-level procedures register subquery keys, so nested units are not counted
            // twice.
            if (!ctx.InsideOtherObject) { ctx.RegisterSubqueryReportKeysForScope(SourceCalculator, "ProceduresWith"); }
            // One count per flag under ProceduresWith plus the flag name.
            foreach (string flag in ctx.PopProceduralObjectFlags()) { SourceCalculator.Add($"ProceduresWith{flag}"); }
            ctx.ObjectDefinitionsCounter--;
            // Set to false, not restored, so an outer procedure loses the flag after a nested one
            // ends.
            ctx.IsProcedure = false;
        }
    }
}
