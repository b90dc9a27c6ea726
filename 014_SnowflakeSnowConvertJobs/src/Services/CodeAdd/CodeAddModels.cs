/*
 * Carries the inputs of one code-add run: the request holds caller options plus defaults for
 * databases, an empty keep list and no dry run. The context pairs that request with the staging
 * and project paths.
 */
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

public sealed record CodeAddRequest(
    string AbsoluteInputPath,
    string ProjectRoot,
    ProjectMetadata ProjectMetadata,
    bool Overwrite,
    bool CodeAlreadySplit,
    string SourceId,
    CodeAddDedupMode Dedup = CodeAddDedupMode.None,
    string? ResolveInformaticaParametersPmRoot = null
)
{
    public CodeAddDatabaseSpec Databases { get; init; } = CodeAddDatabaseSpec.None;
    public IReadOnlyList<string> Keep { get; init; } = Array.Empty<string>();
    public bool DryRun { get; init; }
}

public sealed record CodeAddContext(
    CodeAddRequest Request,
    string RawStagingRoot,
    CurrentProjectPaths ProjectPaths,
    string? EngineInputRoot = null
)
{
    /// <summary>
    /// Uses EngineInputRoot whenever it is neither null nor empty, and otherwise falls back to
    /// RawStagingRoot; for example, both null and "" give the raw root.
    /// </summary>
    public string StagingRoot =>
        !string.IsNullOrEmpty(EngineInputRoot) ? EngineInputRoot : RawStagingRoot;
}
