/*
 * Gives the inherited single-name collector the name ROWID and the key RowIdInProcedures; the
 * matching logic is not defined here.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraRowIdInProcedureCollector : OraProcedureSingleNameCollector
    {
        protected override string Key
            => "RowIdInProcedures";

        protected override string ExprName
            => "ROWID";
    }
}
