/*
 * Adds the "FetchBulk" flag for every FETCH ... BULK COLLECT node it visits. It has no
 * IsApplicable filter.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraFetchBulkVisitor : BaseAssessmentVisitor<OraFetchBulkCollect, OraPreConversionAssessmentContext>
    {
        protected override void VisitLogic(OraFetchBulkCollect node, OraPreConversionAssessmentContext ctx)
        {
            ctx.AddFlagImpactingProceduralObject("FetchBulk");
        }
    }
}
