using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Per-kind recording surface for DataStage converters. Replaces the
/// <c>ConversionOutput</c>-list-and-accessor pair previously produced by each converter.
/// All relative paths passed in must already be the full output-relative path (no
/// <c>"DataStage"</c> prefix sneaks through). Behaviour is identical to the legacy paths;
/// the offset between legacy <c>ConvertJob*</c> outputs and the snapshot/local equivalents
/// is documented in <see cref="JobConversionSnapshot"/>.
/// </summary>
public interface IDataStageConversionOutputRecorder
{
    /// <summary>
    /// Records a sequence job together with its task graph file and issues keyed by element.
    /// </summary>
    void RecordSequenceJob(
        string relativeFilePath,
        string taskGraphFilePath,
        IReadOnlyDictionary<string, IReadOnlyList<(IssueName Name, object[] Args)>> issuesByElement);

    /// <summary>
    /// Records a parallel job with its project folder and the model name produced for each stage
    /// id.
    /// </summary>
    void RecordParallelJob(
        string relativeFilePath,
        string projectFolderPath,
        IReadOnlyDictionary<string, string> modelNamesByStageId,
        IReadOnlyDictionary<string, IReadOnlyList<(IssueName Name, object[] Args)>> issuesByElement);

    /// <summary>
    /// Records the procedure file generated for a parallel job.
    /// </summary>
    void RecordParallelJobProcedure(
        string relativeFilePath,
        string procedureFilePath,
        IReadOnlyDictionary<string, IReadOnlyList<(IssueName Name, object[] Args)>> issuesByElement);
}
