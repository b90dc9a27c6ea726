/*
 * Gives the inherited single-name collector the name SQLCODE and the key SQLCODEInProcedures; the
 * matching logic is not defined here.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraSqlCodeInProcedureCollector : OraProcedureSingleNameCollector
    {
        protected override string Key
            => "SQLCODEInProcedures";

        protected override string ExprName
            => "SQLCODE";
    }
}
