#nullable enable
using System.Collections.Generic;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Reports;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>
/// Times are UTC; the run's duration is the difference between the end and start times.
/// </summary>
public sealed record CodeAddResult(
        int FilesCopied,
        bool EngineRan,
        CodeSplitExecutionStage EngineStage,
        System.DateTime StartTimeUtc,
        System.DateTime EndTimeUtc,
        IReadOnlyList<AddedFileEntry> AddedFiles,
        IReadOnlyList<CodeUnit> AddedCodeUnits,
        IReadOnlyList<CodeAddOutputSummary> PerSourceSummaries,
        IReadOnlyList<CodeAddInvalidFile> InvalidFiles)
{
    /// <summary>
    /// Defaults to empty rather than null, so callers can enumerate each of these lists without a
    /// null check.
    /// </summary>
    public IReadOnlyList<CodeAddSkippedCopy> SkippedIdenticalCopies { get; init; } =
        System.Array.Empty<CodeAddSkippedCopy>();

    /// <summary>
    /// .ispac packages whose bytes differ from an already-present same-path package.
    /// </summary>
    public IReadOnlyList<CodeAddDifferingIspacPackage> DifferingIspacPackages { get; init; } =
        System.Array.Empty<CodeAddDifferingIspacPackage>();

    /// <summary>
    /// Files not imported because their relative path already exists.
    /// </summary>
    public IReadOnlyList<CodeAddSkippedDuplicate> SkippedDuplicates { get; init; } =
        System.Array.Empty<CodeAddSkippedDuplicate>();

    /// <summary>The number of code units updated.</summary>
    public int CodeUnitsUpdated { get; init; }

    /// <summary>
    /// True when the registry could not be read before the add.
    /// </summary>
    public bool RegistryUnreadableBeforeAdd { get; init; }

    /// <summary>
    /// The source database chosen for each ambiguous source; empty when none was ambiguous.
    /// </summary>
    public IReadOnlyList<CodeAddDatabaseAssignment> DatabaseAssignments { get; init; } =
        System.Array.Empty<CodeAddDatabaseAssignment>();

    /// <summary>The persisted decision-record file path, or null when none was written.</summary>
    public string? DecisionRecordPath { get; init; }

    /// <summary>
    /// True when this run was a dry run.
    /// </summary>
    public bool DryRun { get; init; }
}
