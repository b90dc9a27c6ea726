namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Shared store for the per-job conversion snapshot produced by the DataStage job converters.
/// Keyed by the path-relative location of the file inside the conversion output; consumers try
/// both <c>JobControl/...</c> and <c>DataStage/JobControl/...</c> prefixes via
/// <see cref="RelativePathHelper.TryGetRelativeDataStageJobControlPath"/>.
/// </summary>
public interface IDataStageJobOutputTracker
{
    /// <summary>
    /// The key must be the output-relative path; lookups with another prefix form will not match.
    /// </summary>
    void RecordJob(string relativeFilePath, DataStageJobConversionRecord record);

    /// <summary>
    /// Null when no job was recorded for that path.
    /// </summary>
    DataStageJobConversionRecord? GetJob(string relativeFilePath);
}
