/*
 * Collects KEEP (DENSE_RANK ...) nodes in views under "KeepFunctionInViews" through the shared
 * view element collector, with no extra filter.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraViewKeepFunctionCollector : OraBaseViewElementCollector<OraKeepDenseRank>
    {
        protected override string Key => "KeepFunctionInViews";
    }
}
