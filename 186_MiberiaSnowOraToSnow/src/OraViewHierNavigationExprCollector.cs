/*
 * Collects hierarchy navigation expressions in views under "OlapFunctionInViews", the key shared
 * with the other OLAP collectors.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraViewHierNavigationExprCollector : OraBaseViewElementCollector<OraHierNavigationExpression>
    {
        protected override string Key => "OlapFunctionInViews";
    }
}
