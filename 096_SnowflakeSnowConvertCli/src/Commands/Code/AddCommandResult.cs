namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
/// What a <c>code add</c> run did, as the console and JSON writers report it.
/// </summary>
public sealed record AddCommandResult(
    int FilesCopied,
    int CodeUnitsAdded,
    IReadOnlyList<AddedByType> ByType,
    bool EngineRan,
    int EtlFilesAdded,
    int EtlFilesSkippedInvalidSchema,
    IReadOnlyList<string>? EtlSkippedFiles,
    IReadOnlyList<SkippedIdenticalCopy>? IdenticalCopiesSkipped,
    IReadOnlyList<SkippedDuplicate>? DuplicatesSkipped,
    IReadOnlyList<DifferingIspacPackage>? IspacPackagesDiffering,
    int CodeUnitsUpdated,
    IReadOnlyList<DatabaseAssignment>? DatabaseAssignments,
    string? DecisionRecordPath,
    bool DryRun);

/// <summary>
/// A file that was not copied because an identical file already stands in the project.
/// </summary>
public sealed record SkippedIdenticalCopy(string Path, string SameAs);

/// <summary>
/// A package inside an .ispac archive that differs from the loose file of the same name.
/// </summary>
public sealed record DifferingIspacPackage(string Path, string LooseFile);

/// <summary>
/// The database one input file was assigned to, and by which rule.
/// </summary>
public sealed record DatabaseAssignment(
    string Path,
    string Database,
    string Source,
    string? Rule,
    string? AssignedDatabase);
