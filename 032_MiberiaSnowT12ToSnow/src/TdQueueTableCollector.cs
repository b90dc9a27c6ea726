/*
 * Counts QUEUE table options under "QueueOption"; the base table-element collector decides which
 * nodes qualify and how they are recorded.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdQueueTableCollector : TdBaseTableElementCollector<TdTableQueueOption>
    {
        protected override string Key => "QueueOption";
    }
}
