/*
 * Summary of one issue code found during conversion, with its severity and how often it occurred.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Services;

public sealed record DataStageIssue(
    string Code,
    string Severity,
    int Count
);
