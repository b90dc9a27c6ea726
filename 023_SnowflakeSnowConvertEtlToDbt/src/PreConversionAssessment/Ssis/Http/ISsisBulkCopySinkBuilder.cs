using Miberia.Snow.Assessment.Testbed.Models;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>
/// Builds the HTTP sink of a script's bulk copy.
/// </summary>
public interface ISsisBulkCopySinkBuilder
{
    /// <summary>
    /// calls is the number of calls that feed the sink.
    /// </summary>
    TestbedHttpSink Build(SsisScriptSource script, int calls, SsisScriptTrees trees);
}
