/*
 * Marks the span of a CREATE TABLE in the shared context: per-table element flags are reset and
 * IsTable is set before the children are visited, IsTable is cleared afterwards, and VisitLogic
 * adds the statement to the table counts.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdCreateTableVisitor : BaseAssessmentVisitor<SqlCreateTable, TdPreConversionAssessmentContext>
    {
        protected override void BeforeChildren(SqlCreateTable node, TdPreConversionAssessmentContext ctx)
        {
            // Clearing here keeps flags set by an earlier table's elements, such as
            // "TemporalColumns", from carrying over into this table.
            ctx.TableElementFlags.Clear();
            ctx.IsTable = true;
            base.BeforeChildren(node, ctx);
        }

        protected override void AfterChildren(SqlCreateTable node, TdPreConversionAssessmentContext ctx)
        {
            ctx.IsTable = false;
            base.AfterChildren(node, ctx);
        }

        protected override void VisitLogic(SqlCreateTable node, TdPreConversionAssessmentContext ctx)
        {
            ctx.IncrementTableCounts(SourceCalculator);
        }

    }
}
