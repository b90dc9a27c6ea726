/*
 * Registers a pre-conversion assessment collector that applies the shared table-element logic to
 * GENERATED AS IDENTITY clauses, reporting them under the key IdentityColumnsInTables.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class OraIdentityClauseCollector : OraBaseTableElementCollector<OraGeneratedAsIdentity>
    {
        protected override string Key
        {
            get
            {
                return "IdentityColumnsInTables";
            }
        }
    }
}
