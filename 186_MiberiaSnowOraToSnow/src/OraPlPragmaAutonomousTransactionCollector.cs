using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraPlPragmaAutonomousTransactionCollector : OraBaseProcedureElementCollector<OraPlPragmaAutonomousTransaction>
    {
        protected override string Key
            => "PragmaAutonomousTransactionInProcedures";
    }
}
