/*
 * Registers a pre-conversion assessment collector that applies the shared dynamic-statement logic
 * to procedure calls, reporting under DynamicProcedureCallStatements.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class OraDynamicProcedureCallStatementCollector : OraBaseDynamicStatementCollector<OraPlProcedureCall>
    {
        protected override string Key => "DynamicProcedureCallStatements";
    }
}
