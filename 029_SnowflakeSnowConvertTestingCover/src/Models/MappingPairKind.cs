/*
 * Internal pair kinds whose values equal AssessmentGap.Absorbed and AssessmentGap.Unsupported.
 */
using Snowflake.SnowConvert.Testing.Coverage.History;

namespace Snowflake.SnowConvert.Testing.Coverage.Models;

internal static class MappingPairKind
{
    public const string Absorbed = "absorbed";
    public const string Unsupported = "unsupported";
}
