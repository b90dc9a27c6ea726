using Snowflake.SnowConvert.Assessment.Core.Utils;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services;

/// <summary>
/// Resolves the project directory + csv directory into a <see cref="DetectedProjectFormat"/>,
/// detecting Redshift conversion metadata tables and falling back to SnowConvert directory
/// detection. Pure sniff — no analysis, no DatabaseObject loading.
/// </summary>
public interface IProjectFormatResolver
{
    /// <summary>
    /// Redshift metadata detection comes first; SnowConvert directory detection is only the
    /// fallback. Failures are returned in the Result.
    /// </summary>
    Result<DetectedProjectFormat> Resolve(string projectDirectory, string csvDirectory);
}
