/*
 * Collects ROWNUM expressions in views under "RowNumFunctionInViews" through the shared view
 * element collector, with no extra filter.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraViewRowNumFunctionCollector : OraBaseViewElementCollector<OraRowNumExpr>
    {
        protected override string Key => "RowNumFunctionInViews";
    }
}
