/*
 * Names the ProcedureCursorOccurrences key for the inherited procedure-element collector on PL
 * cursor definitions; nothing else is overridden.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraPlCursorCollector : OraBaseProcedureElementCollector<OraPlCursorDefinition>
    {
        protected override string Key
            => "ProcedureCursorOccurrences";
    }
    
}
