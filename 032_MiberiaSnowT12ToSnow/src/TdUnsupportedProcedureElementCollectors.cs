/*
 * Procedure-level assessment collectors. One counts references to ACTIVITY_COUNT, one sums the
 * maximum dynamic result sets declared by procedures into DynamicResultSetsCount, and one counts
 * FOR loops that iterate a cursor. The first and last rely on the procedure-element base for
 * applicability and add a name or cursor test on top.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.PreConversionAssessment;
using System;
using System.ComponentModel.Composition;


namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdActivityCountCollector : TdBaseProcedureElementCollector<SqlSingleNameExpr>
    {
        protected override string Key { get { return "ActivityCountOcurrences"; } }

        protected override bool IsApplicable(SqlSingleNameExpr node, TdPreConversionAssessmentContext ctx)
        {
            // The base check runs first; the name comparison uses the normalized form and ignores
            // case, so activity_count and ACTIVITY_COUNT both match.
            return base.IsApplicable(node, ctx)
                   && node.GetName(NameFormat.Normalized)
                       .Equals("ACTIVITY_COUNT", StringComparison.OrdinalIgnoreCase);
        }

    }


    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdDynamicResultSetVisitor : BaseAssessmentVisitor<SqlDynamicResultSetRoutineCharacteristic, TdPreConversionAssessmentContext>
    {
        protected override bool IsApplicable(SqlDynamicResultSetRoutineCharacteristic node, TdPreConversionAssessmentContext ctx)
        {
            return ctx.IsProcedure;
        }

        protected override void VisitLogic(SqlDynamicResultSetRoutineCharacteristic node, TdPreConversionAssessmentContext ctx)
        {
            // Adds the declared maximum, not 1: a procedure declaring 3 dynamic result sets adds
            // 3. int.Parse throws on text that is not a plain integer, so the token must be
            // numeric.
            int value = int.Parse(node.MaximumReturnedResultSet.Text);
            SourceCalculator.Add("DynamicResultSetsCount", value);
        }
    }
    
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdForCursorCollector : TdBaseProcedureElementCollector<SqlForStatement>
    {
        protected override string Key { get { return "ProcedureCursorOccurrences"; } }

        protected override bool IsApplicable(SqlForStatement node, TdPreConversionAssessmentContext ctx)
        {
            // The cast runs before the base check for every SqlForStatement visited, and it throws
            // if ForBody is not a SqlForQueryBody. Only loops whose body has a CursorCall value
            // are counted.
            var body = (SqlForQueryBody) node.ForBody;
            return base.IsApplicable(node, ctx) && body.CursorCall.HasValue;
        }

    }
}
