/*
 * Brackets each CREATE TABLE walk: before the children it sets IsTable and empties the table
 * element flags, and afterwards it clears IsTable and passes the collected flags to the context's
 * count update.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraCreateTableVisitor : BaseAssessmentVisitor<SqlCreateTable, OraPreConversionAssessmentContext>
    {
        protected override void BeforeChildren(SqlCreateTable node, OraPreConversionAssessmentContext ctx)
        {
            ctx.IsTable = true;
            // Each table starts with no flags left over from an earlier table.
            ctx.TableElementFlags.Clear();
            base.BeforeChildren(node, ctx);
        }

        protected override void AfterChildren(SqlCreateTable node, OraPreConversionAssessmentContext ctx)
        {
            ctx.IsTable = false;
            ctx.IncrementTableCounts(SourceCalculator);
            base.AfterChildren(node, ctx);
        }
    }
}
