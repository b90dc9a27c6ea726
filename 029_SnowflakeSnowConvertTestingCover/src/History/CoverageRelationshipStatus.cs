/*
 * Relationship status codes; unknown has the same text as EvidenceStatus.Unknown.
 */
namespace Snowflake.SnowConvert.Testing.Coverage.History;

public static class CoverageRelationshipStatus
{
    public const string RuleVerified = "rule_verified";
    public const string Unknown = "unknown";
}
