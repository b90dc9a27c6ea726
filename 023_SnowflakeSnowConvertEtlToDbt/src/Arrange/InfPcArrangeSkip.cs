/*
 * Pairs a skipped file's path with its reason, a workflow count and string-keyed element counts.
 */
#nullable enable

namespace Snowflake.SnowConvert.EtlToDbt.Arrange;

public sealed record InfPcArrangeSkip(
    string FilePath,
    InfPcSkipReason Reason,
    int WorkflowCount,
    IReadOnlyDictionary<string, int> ElementCounts);
