using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;

/// <summary>
/// Anchor-detection vocabulary — dc-44. The closed sets the Python anchor
/// detectors (CSnakes, ssis.py) report into, plus the terminal record shapes
/// that cross the Python→.NET JSON seam. Detectors judge ExitShape and
/// DeadEnd/shape decisions (dc-43's R3 overrides) while .NET renders and
/// validates — the same seam every companion else keeps.
/// </summary>
/// <summary>
/// The closed kinds a graph snapshot carries on NodeRecord.ExitDetectorKind.
/// dc-43's union — BTEQ EXPORT may live in controlFlow (consumer-owned CallActivity
/// data) or expressions; the other three may live in expressions or controlFlow.
/// </summary>
public static class ExitDetectorKinds
{
    /// <summary>
    /// These string values are the wire form detectors send across the JSON seam, so renaming one
    /// breaks matching with detector output.
    /// </summary>
    public const string BteqExport = "bteqExport";
    public const string FileTarget = "fileTarget";
    public const string ExternalDatabaseTarget = "externalDatabaseTarget";
    public const string EmailStep = "emailStep";

    /// <summary>
    /// Order here is the key order any zero-filled per-kind tally enumerates; adding a kind means
    /// adding it to this list too.
    /// </summary>
    public static readonly IReadOnlyList<string> All = [BteqExport, FileTarget, ExternalDatabaseTarget, EmailStep];
}

/// <summary>dc-44's AnchorShape set — what one use-case anchor represents.</summary>
public static class AnchorShapes
{
    public const string Report = "report";
    public const string ExitJob = "exitJob";
    public const string ReaderSink = "readerSink";
    public const string WriteOnlyTarget = "writeOnlyTarget";

    /// <summary>
    /// Keep in step with the constants above; a shape missing here drops out of any full-key
    /// enumeration.
    /// </summary>
    public static readonly IReadOnlyList<string> All = [Report, ExitJob, ReaderSink, WriteOnlyTarget];
}

/// <summary>dc-44's AnchorSkipReason set. readsOnlyMissing supersedes the two ERROR↔WARNING placements dc-44 floated (dc-60).</summary>
public static class AnchorSkipReasons
{
    public const string JobWithoutExit = "jobWithoutExit";
    public const string PassThroughView = "passThroughView";
    public const string ReadsOnlyMissing = "readsOnlyMissing";
    public const string DataOnly = "dataOnly";
    public const string AssessedCopy = "assessedCopy";

    /// <summary>
    /// Every skip reason must appear here so per-reason counts can list all keys, including zeros.
    /// </summary>
    public static readonly IReadOnlyList<string> All =
        [JobWithoutExit, PassThroughView, ReadsOnlyMissing, DataOnly, AssessedCopy];
}

/// <summary>The closed AnchorHint kinds detectors attach for confirmation.</summary>
public static class AnchorHintKinds
{
    public const string TechnicalName = "technicalName";
    public const string NeverReadTable = "neverReadTable";
    public const string SharedSink = "sharedSink";
    public const string PublishedView = "publishedView";

    /// <summary>
    /// Hint kinds are a closed set; a new kind needs adding both as a constant and to this list.
    /// </summary>
    public static readonly IReadOnlyList<string> All = [TechnicalName, NeverReadTable, SharedSink, PublishedView];
}

/// <summary>
/// One exit detection for an anchor — a kind (one of the four exit detectors),
/// a graph-citation node id of the detecting node, and a human-readable detail
/// (the e-mail target, the apply-job name, ...).
/// </summary>
public sealed record ExitDetection
{
    public required string Kind { get; init; }

    /// <summary>
    /// Holds a graph node id, so it must resolve against the same snapshot the anchor came from.
    /// </summary>
    public required string Citation { get; init; }

    public required string Detail { get; init; }
}

/// <summary>
/// A non-exit confirmation hint a detector attached to an anchor (technical
/// name, never-read table, shared sink, published view). Hints confirm or
/// refute; they are never the sole basis of an anchor.
/// </summary>
public sealed record AnchorHint
{
    public required string Kind { get; init; }

    public required string Detail { get; init; }
}
