using Miberia.Snow.Assessment.Providers;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.Services;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry;

/// <summary>
/// One DataStage job file as a registry item: Job is the discovered metadata, Record is
/// the conversion outcome when there is one, TargetFolder where the output lands when
/// it is pinned.
/// </summary>
public sealed record DataStageCodeUnitItem(
    DataStageJobMetadata Job,
    DataStageJobConversionRecord? Record = null,
    string? TargetFolder = null) : ICodeUnitItem
{
    public CodeUnitKind Kind => CodeUnitKind.Etl;
    /// <summary>
    /// Both the file path and the object id are the job's relative path, so one job file is one
    /// registry item.
    /// </summary>
    public string FilePath => Job.RelativeFilePath;
    public string ObjectId => Job.RelativeFilePath;
    /// <summary>
    /// A fixed type string that matches the Etl kind above.
    /// </summary>
    public string ObjectType => "ETL";
}
