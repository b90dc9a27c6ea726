using System.Collections.Generic;

namespace Snowflake.SnowConvert.Jobs.Controller.Rust;

// The messages of a run ("sc-run/1") besides those in RustFrame.cs: the engine reports each phase
// it enters and leaves, each file it finishes, notes for the user, and ends with either a summary
// or an error (or a cancellation).

/// <summary>
/// A phase of the run begins; <paramref name="Files"/> is how many files it will visit.
/// </summary>
internal sealed record RustPhaseStarted(string Phase, long Files) : RustMessage;

/// <summary>
/// A phase of the run ended.
/// </summary>
internal sealed record RustPhaseFinished(string Phase) : RustMessage;

/// <summary>
/// One file of the current phase is done; <paramref name="Done"/> of <paramref name="Total"/>.
/// </summary>
internal sealed record RustFileFinished(string Phase, string File, long Done, long Total) : RustMessage;

/// <summary>
/// Lines the engine wants the user to read (warnings about the input, skipped files).
/// </summary>
internal sealed record RustNotes(IReadOnlyList<string> Notes) : RustMessage;

/// <summary>
/// The engine stopped because it was asked to.
/// </summary>
internal sealed record RustCancelled(string? Reason) : RustMessage;

/// <summary>
/// A report the run wrote: its name (for example "Issues") and its file in the reports directory.
/// </summary>
internal sealed record RustReportFile(string Name, string File);

/// <summary>
/// The run ended: what it did, and the reports it wrote.
/// </summary>
internal sealed record RustSummary(
    long Files,
    long Converted,
    long Failed,
    IReadOnlyList<RustReportFile> Reports
) : RustMessage;

/// <summary>
/// The run, or the call, failed.
/// </summary>
internal sealed record RustError(string Message) : RustMessage;
