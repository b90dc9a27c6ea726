/*
 * Counts updatability clauses only when they sit inside a cursor declaration.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdCursorForUpdateCollector
        : TdBaseAssessmentCollector<SqlUpdatabilityClause>
    {
        protected override string Key { get { return "CursorForUpdate"; } }

        /// <summary>
        /// Replaces the base applicability test entirely: the clause qualifies whenever the parents
        /// returned by ctx.GetParents include a SqlCursorDeclare, so the same clause anywhere else
        /// is ignored.
        /// </summary>
        protected override bool IsApplicable(SqlUpdatabilityClause node, TdPreConversionAssessmentContext ctx)
        {
            var parents = ctx.GetParents();
            var cursorParent = parents.HasOfType<SqlCursorDeclare>(ctx);
            return cursorParent;
        }
    }
}
