/*
 * IssueCategory starts at None (0), and ParseError equals ParsingError (3); IIssue pairs a code
 * and type with message formatting.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

public enum IssueCategory
{
    None,
    Warning,
    ConversionError,
    ParsingError,
    PendingFunctionalEquivalence,
    Unknown,
    Error,
    ParseError = ParsingError,
}

public interface IIssue
{
    string Code { get; }

    IIssueType Type { get; }

    string GetIssueMessage(params object[] values);
}
