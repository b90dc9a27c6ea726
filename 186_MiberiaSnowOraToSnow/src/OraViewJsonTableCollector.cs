/*
 * Collects JSON_TABLE nodes in views under "JSONFunctionInViews" through the shared view element
 * collector, with no extra filter.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraViewJsonTableCollector : OraBaseViewElementCollector<SqlJsonTable>
    {
        protected override string Key => "JSONFunctionInViews";
    }
}
