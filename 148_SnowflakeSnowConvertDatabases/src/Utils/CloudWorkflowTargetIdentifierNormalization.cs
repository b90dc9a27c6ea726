/*
 * Exposes three identifier-normalization methods that each pass their argument unchanged to the
 * same-named SnowflakeIdentifierFolding method and return its result, adding no checks of their
 * own.
 */
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Databases.Utils;

public static class CloudWorkflowTargetIdentifierNormalization
{
    public static string NormalizeQuotedPart(string value)
        => SnowflakeIdentifierFolding.NormalizeQuotedPart(value);

    public static string NormalizeSnowflakeIdentifier(string value)
        => SnowflakeIdentifierFolding.NormalizeSnowflakeIdentifier(value);

    public static string ToDataConfigTargetIdentifier(string value)
        => SnowflakeIdentifierFolding.ToDataConfigTargetIdentifier(value);
}
