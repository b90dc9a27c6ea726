/*
 * Names ProcedureLoopOccurrences for the inherited procedure-element collector on FOR loops, the
 * same key the cursor FOR loop collector uses.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraPlProcedureForLoopCollector : OraBaseProcedureElementCollector<OraPlForLoopStatement>
    {
        protected override string Key
            => "ProcedureLoopOccurrences";
    }
}
