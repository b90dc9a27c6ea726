/*
 * Describes a kind of issue by category and description, with the description formatted from
 * supplied values.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

public interface IIssueType
{
    string Description { get; }

    IssueCategory Category { get; }

    string GeneralDescription { get; }

    string GetFormattedDescription(params object[] values);
}
