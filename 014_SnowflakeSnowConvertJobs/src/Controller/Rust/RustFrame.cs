using System.Collections.Generic;

namespace Snowflake.SnowConvert.Jobs.Controller.Rust;

// These types model the messages emitted by the Rust engine.

/// <summary>
/// Engine greeting: format plus build metadata.
/// </summary>
internal sealed record RustHello(
    string Format,
    string Engine,
    string Version,
    string Commit
) : RustMessage;

/// <summary>
/// A language the engine knows, with its aliases and file extensions.
/// </summary>
internal sealed record RustLanguageInfo(
    string Name,
    IReadOnlyList<string> Aliases,
    IReadOnlyList<string> Extensions
);

/// <summary>
/// Capability document listing the engine's languages.
/// </summary>
internal sealed record RustInfo(
    string Name,
    IReadOnlyList<RustLanguageInfo> Languages
) : RustMessage;

/// <summary>
/// One file in a `plan` result.
/// </summary>
internal sealed record RustPlanFile(
    string Rel,
    string Path,
    long Lines,
    long Bytes
);

/// <summary>
/// Plan result: the files a run would visit, with errors and warnings.
/// </summary>
internal sealed record RustPlan(
    bool Ok,
    string Language,
    IReadOnlyList<string> Errors,
    IReadOnlyList<string> Warnings,
    IReadOnlyList<RustPlanFile> Files,
    IReadOnlyList<string> Extensions
) : RustMessage;

/// <summary>
/// A pipeline stage boundary, with whether the stage started and a file count.
/// </summary>
internal sealed record RustStageProgress(
    string Stage,
    bool Started,
    long Files
) : RustMessage;

/// <summary>
/// A per-file progress tick.
/// </summary>
internal sealed record RustFileProgress(string File, string Step) : RustMessage;

/// <summary>
/// A log line emitted by the engine.
/// </summary>
internal sealed record RustLog(string Level, string Text) : RustMessage;
