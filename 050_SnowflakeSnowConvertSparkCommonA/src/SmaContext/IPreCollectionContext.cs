/*
 * Extends the collector base context with a get/set writer typed for pre-collector inventories.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

public interface IPreCollectionContext : IPySclCollectorContextBase
{
    [SuppressMessage("csharpsquid", "S2376", Justification = "hides inherited member, fine by design")]
    IPyPreCollectorInventoriesWriter PyPreCollectorInventoriesWriter { get; set; }
}
