using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment;

public static class LanguageNameExtensions
{
    /// <summary>
    /// Keys are matched without regard to case, the same as the Enum.TryParse fallback, so
    /// "transact" and "TRANSACT" both map to SqlServer. An alias takes precedence over a
    /// SourcePlatform member of the same name.
    /// </summary>
    private static readonly Dictionary<string, SourcePlatform> SourcePlatformAliases = new(StringComparer.OrdinalIgnoreCase)
    {
        ["Transact"] = SourcePlatform.SqlServer,
        ["PostgreSQL"] = SourcePlatform.Postgres,
        ["Sybase"] = SourcePlatform.SybaseIQ,
        ["Databricks"] = SourcePlatform.Spark,
        ["InformaticaPowerCenter"] = SourcePlatform.IICS
    };

    /// <summary>
    /// Gets the <see cref="Snowflake.SnowConvert.CodeUnitRegistry.SourcePlatform"/> taking into account
    /// the explicit language naming used by assessment plus fallback to identical name match
    /// </summary>
    public static SourcePlatform? ToSourcePlatform(this string sourceLanguage)
    {
        // Only null or empty returns null here; whitespace goes on to the lookups and comes back
        // as null when nothing matches.
        if (string.IsNullOrEmpty(sourceLanguage))
        {
            return null;
        }

        // First check explicit alias mappings
        if (SourcePlatformAliases.TryGetValue(sourceLanguage, out var alias))
        {
            return alias;
        }

        // Fallback to exact name match
        return Enum.TryParse<SourcePlatform>(sourceLanguage, true, out var match)
            ? match
            : null;
    }
}
