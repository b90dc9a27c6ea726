using Snowflake.SnowConvert.Assessment.Models.Waves;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Waves;

/// <summary>
/// Runs the assessment Waves analysis action through the Waves engine.
/// Atomically writes <c>&lt;source&gt;/_snow_convert/analysis/waves-analysis_ACTIVE.json</c>
/// from a 90-day Snowflake query log via an embedded Python script.
/// </summary>
public interface IWavesAnalysisService
{
    /// <summary>
    /// Execute the Waves analysis action and atomically write the artifact.
    /// </summary>
    Result<string> Run(WavesAnalysisInput input);
}
