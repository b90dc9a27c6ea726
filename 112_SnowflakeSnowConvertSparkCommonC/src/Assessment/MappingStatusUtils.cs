/*
 * Parses and lists MappingStatusKind values.
 */
using System;
using System.Linq;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

public static class MappingStatusUtils
{
    public static MappingStatusKind Parse(string enumOption)
    {
        // Matching is case-sensitive, and unmatched or null input yields the zero default.
        Enum.TryParse(enumOption, out MappingStatusKind mappingStatusKind);
        return mappingStatusKind;
    }

    public static string[] GetValues()
    {
        // GetNames orders names by underlying value, so Skip(1) drops the lowest-valued one.
        return Enum.GetNames(typeof(MappingStatusKind)).Skip(1).ToArray();
    }
}
