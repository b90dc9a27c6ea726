/*
 * Names the PartitionByInTables key for the inherited table-element collector on
 * reference-partitioning nodes; no filter is overridden.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraPartitionByCollector : OraBaseTableElementCollector<OraReferencePartitioning>
    {
        protected override string Key
            => "PartitionByInTables";
    }
}
