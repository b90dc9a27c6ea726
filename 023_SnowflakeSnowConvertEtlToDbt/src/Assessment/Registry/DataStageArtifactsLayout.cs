using System.IO;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.EtlToDbt.Services;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry;

/// <summary>
/// Where a DataStage job's artifacts lie under the artifacts folder: one folder per job file,
/// its directory and its file name without the extension (as the per-file artifacts of the other
/// ETL units, <see cref="RegistryOperations.BuildArtifactsFilePath"/>).
/// </summary>
public static class DataStageArtifactsLayout
{
    /// <summary>
    /// A job has artifacts only when it was converted, that is when the output tracker holds its record.
    /// </summary>
    public static bool HasArtifacts(DataStageJobMetadata job, DataStageJobConversionRecord? convertedJob) =>
        convertedJob is not null;

    /// <summary>
    /// The job's folder relative to the artifacts folder, e.g. "jobs/load.dsx" gives "jobs/load".
    /// </summary>
    public static string GetUnitFolder(string relativeFilePath) =>
        RegistryPath.Combine(Path.GetDirectoryName(relativeFilePath) ?? string.Empty, Path.GetFileNameWithoutExtension(relativeFilePath));
}
