#nullable enable
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>
/// Everything one <see cref="ICodeAddSourceHandler"/> decided for an addition run: the files
/// it claims, and the invalid files found while looking.
/// </summary>
/// <param name="Kind">Which <see cref="CodeSourceKind"/> this plan is for.</param>
/// <param name="ClaimedFiles">Files this handler claims.</param>
/// <param name="InvalidFiles">Files in this source that failed validation.</param>
public sealed record CodeAddSourcePlan(
    CodeSourceKind Kind,
    IReadOnlyList<StagedFile> ClaimedFiles,
    IReadOnlyList<CodeAddInvalidFile> InvalidFiles)
{
    /// <summary>True when this handler found at least one valid file to copy.</summary>
    public bool HasPromotableFiles => ClaimedFiles.Count > 0;

    /// <summary>
    /// True when this plan has at least one claimed file for the engine; never true for
    /// <see cref="CodeSourceKind.PowerBi"/>.
    /// </summary>
    public bool RequiresEngineInput =>
        Kind != CodeSourceKind.PowerBi && ClaimedFiles.Count > 0;

    /// <summary>
    /// Files this plan claims that the code splitter must not be handed as input.
    /// Defaults to empty.
    /// </summary>
    public IReadOnlyList<StagedFile> EngineExcludedFiles { get; init; } = [];

    /// <summary>
    /// True when this source needs its own code-splitter run. Equals
    /// <see cref="RequiresEngineInput"/>.
    /// </summary>
    public bool RequiresEngineRun => RequiresEngineInput;
}
