/*
 * Registers a pre-conversion assessment collector that applies the shared dynamic-statement logic
 * to OPEN FOR statements, reporting under DynamicOpenForStatements.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class OraDynamicOpenForStatementCollector : OraBaseDynamicStatementCollector<OraPlOpenForStatement>
    {
        protected override string Key => "DynamicOpenForStatements";
    }
}
