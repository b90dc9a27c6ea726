using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    /// <summary>
    /// Base class for visiting a view definition,
    /// this class hides the logic of visiting ast and storing the necessary metadata for visiting procedural object.
    /// </summary>
    /// <typeparam name="TContext">The context used to track the ast</typeparam>
    public abstract class SqlBaseCreateViewVisitor<TContext>
        : BaseScopeAssessmentVisitor<SqlCreateView, TContext>
        where TContext : PreConversionAssessmentContext
    {
        /// <summary>
        /// Sets the context before visiting child nodes
        /// </summary>
        /// <param name="node">The ast view node being visited</param>
        /// <param name="ctx"><see cref="PreConversionAssessmentContext"/> </param>
        protected override void BeforeChildren(SqlCreateView node, TContext ctx)
        {
            // Views push no flag set, so flags raised inside a view go to any enclosing procedural
            // object.
            ctx.ObjectDefinitionsCounter++;
            ctx.IsView = true;
        }

        /// <summary>
        /// Restore the context after visiting all ast children
        /// </summary>
        /// <param name="node">The ast view node being visited</param>
        /// <param name="ctx"><see cref="PreConversionAssessmentContext"/> </param>
        protected override void AfterChildren(SqlCreateView node, TContext ctx)
        {
            // Cleared before the depth check, unlike the function and procedure visitors, which
            // clear their flag last.
            ctx.IsView = false;
            // Only views outside other objects register subquery keys.
            if (!ctx.InsideOtherObject) { ctx.RegisterSubqueryReportKeysForScope(SourceCalculator, "ViewsWith"); }
            ctx.ObjectDefinitionsCounter--;
        }
    }
}
