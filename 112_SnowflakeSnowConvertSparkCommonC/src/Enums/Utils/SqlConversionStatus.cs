/*
 * Turns strings into enum values with a fallback, and lists the flavor names. Category and status
 * fall back to None when parsing fails, while flavor falls back to the enum's zero value.
 */
using System;
using System.Linq;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Enums.Utils;

public static class SqlCategoryUtils
{
    /// <summary>
    /// Parsing is case-sensitive and also accepts numeric text, so "5" parses even if no member has
    /// that value.
    /// </summary>
    public static SqlCategory Parse(string enumOption)
        => Enum.TryParse(enumOption, out SqlCategory category) ? category : SqlCategory.None;
}

public static class SqlConversionStatusUtils
{
    public static SqlConversionStatus Parse(string enumOption)
        => Enum.TryParse(enumOption, out SqlConversionStatus status) ? status : SqlConversionStatus.None;
}

public static class SqlFlavorUtils
{
    public static SqlFlavor Parse(string enumOption)
    {
        // The result of TryParse is ignored, so a failed parse leaves category at
        // default(SqlFlavor).
        Enum.TryParse(enumOption, out SqlFlavor category);

        return category;
    }

    public static string[] GetValues()
    {
        return Enum.GetNames(typeof(SqlFlavor)).ToArray();
    }
}
