/*
 * Carries the scanned and copied file counts along with the list of skipped entries.
 */
#nullable enable

namespace Snowflake.SnowConvert.EtlToDbt.Arrange;

public sealed record InfPcArrangeResult(
    int FilesScanned,
    int FilesCopied,
    IReadOnlyList<InfPcArrangeSkip> Skipped);
