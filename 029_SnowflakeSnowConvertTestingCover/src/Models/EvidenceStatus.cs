/*
 * Evidence status codes; unknown has the same text as CoverageRelationshipStatus.Unknown, so the
 * surrounding context decides which one is meant.
 */
using Snowflake.SnowConvert.Testing.Coverage.Runtime;

namespace Snowflake.SnowConvert.Testing.Coverage.Models;

public static class EvidenceStatus
{
    public const string ObservedUnattributed = "observed_unattributed";
    public const string Unknown = "unknown";
}
