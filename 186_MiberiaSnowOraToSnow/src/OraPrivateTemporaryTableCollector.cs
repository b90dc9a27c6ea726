/*
 * Names the PrivateTemporaryTables key for the inherited collector on private temporary table
 * scopes, and raises SCPriority to MoreThanVeryHigh.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraPrivateTemporaryTableCollector : OraBaseAssessmentCollector<OraPrivateTableScope>
    {
        public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

        protected override string Key => "PrivateTemporaryTables";
    }
}
