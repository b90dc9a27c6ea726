/*
 * Collects analytic-view hierarchy expressions in views under "OlapFunctionInViews", the key also
 * used by the hierarchy navigation and composite function collectors.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraViewAvHierExpressionCollector : OraBaseViewElementCollector<OraAvHierExpression>
    {
        protected override string Key => "OlapFunctionInViews";
    }
}
