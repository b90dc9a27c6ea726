// Not in the first commit: written from its callers. The base that the collector context (IPySclCollectorContext) and
// the pre-collection context (IPreCollectionContext) share; the Python collectors (111 PyCollectorScopeBase,
// PyProgramCollector) open and close scopes on it and reset its embedded-code line.
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

public interface IPySclCollectorContextBase : IPySclContext, ICollectorContext
{
    int LineForEmbedded { get; set; }
}
