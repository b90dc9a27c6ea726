using System;

namespace Snowflake.SnowConvert.Databases.Utils;

/// <summary>
/// Resolves whether a source column type carries a date part (DATE, TIMESTAMP or DATETIME).
/// </summary>
public static class PartitionByDateColumnTypes
{
    public static bool HasDatePart(string dataType)
    {
        if (String.IsNullOrWhiteSpace(dataType))
        {
            return false;
        }

        var normalized = dataType.Trim().ToLowerInvariant();

        foreach (var token in DatePartTokens)
        {
            if (normalized.Contains(token))
            {
                return true;
            }
        }

        return false;
    }

    private static readonly string[] DatePartTokens = ["date", "timestamp", "datetime"];
}
