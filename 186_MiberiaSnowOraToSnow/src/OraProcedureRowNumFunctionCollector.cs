/*
 * Names the RowNumFunctionInProcedures key for the inherited procedure-element collector on ROWNUM
 * expressions; nothing else is overridden.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraProcedureRowNumFunctionCollector : OraBaseProcedureElementCollector<OraRowNumExpr>
    {
        protected override string Key
            => "RowNumFunctionInProcedures";
    }
}
