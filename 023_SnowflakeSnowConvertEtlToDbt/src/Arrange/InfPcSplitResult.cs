namespace Snowflake.SnowConvert.EtlToDbt.Arrange;

/// <summary>
/// Outcome of an Informatica .pc.xml split: the written artefacts plus an
/// inventory of everything that was left behind, so the total is auditable.
/// </summary>
/// <param name="WrittenFiles">Absolute paths of the files written under the output root.</param>
/// <param name="SkippedFiles">Definitions that were deliberately not written, each with its reason.</param>
/// <param name="UnresolvedFiles">References that could not be located or read.</param>
/// <param name="SourceFilesProcessed">Count of <c>.pc.xml</c> files actually arranged this run.</param>
public sealed record InfPcSplitResult(
    IReadOnlyList<string> WrittenFiles,
    IReadOnlyList<InfPcSplitSkip> SkippedFiles,
    IReadOnlyList<InfPcSplitSkip> UnresolvedFiles,
    int SourceFilesProcessed = 0);

/// <summary>
/// One audit entry: the source file, the intended output path and why it was not written.
/// </summary>
public sealed record InfPcSplitSkip(string SourceFile, string OutputPath, InfPcSkipReason Reason);
