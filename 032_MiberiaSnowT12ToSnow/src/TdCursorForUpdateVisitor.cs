/*
 * Flags "CursorForUpdate" on the enclosing procedural object for updatability clauses, but only
 * for those that belong to a cursor declaration. Updatability clauses found elsewhere pass the
 * applicability check as false and are not counted.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdCursorForUpdateVisitor : BaseAssessmentVisitor<SqlUpdatabilityClause, TdPreConversionAssessmentContext>
    {
        #region Overrides of BaseAssessmentVisitor<SqlUpdatabilityClause,TdPreConversionAssessmentContext>

        protected override void VisitLogic(SqlUpdatabilityClause node, TdPreConversionAssessmentContext ctx)
        {
            ctx.AddFlagImpactingProceduralObject("CursorForUpdate");
        }

        protected override bool IsApplicable(SqlUpdatabilityClause node, TdPreConversionAssessmentContext ctx)
        {
            // The clause qualifies only if a SqlCursorDeclare appears anywhere among the parents
            // from ctx.GetParents(), not just as the direct parent.
            return ctx.GetParents().HasOfType<SqlCursorDeclare>(ctx);
        }

        #endregion
    }
}
