using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.ConversionIssues;

/// <summary>
/// Contract for assessment conversion-issue generation.
/// </summary>
public interface IConversionIssuesService
{
    /// <summary>
    /// Generates (or reuses) the conversion issues report folder and returns its absolute path.
    /// </summary>
    /// <param name="input">Project paths and optional behavior toggles.</param>
    /// <returns>
    /// Successful result containing report folder path, or failed result containing the
    /// report-generation error.
    /// </returns>
    Result<string> Generate(ConversionIssuesInput input);
}
