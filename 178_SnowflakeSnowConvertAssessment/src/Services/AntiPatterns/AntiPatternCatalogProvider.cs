/*
 * Builds a case-insensitive, per-dialect lookup of anti-pattern catalog entries keyed by code,
 * read from JSON resources embedded in this assembly. GetCatalog caches one merged dictionary per
 * dialect. The general list is loaded lazily at most once and shared by every dialect, with
 * dialect-specific entries layered over it. A missing, unreadable or null resource raises
 * InvalidOperationException.
 */
using System.Collections.Concurrent;
using System.Reflection;
using System.Text.Json;
using Snowflake.SnowConvert.Assessment.Models.AntiPatterns;
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Assessment.Services.AntiPatterns;

public sealed class AntiPatternCatalogProvider : IAntiPatternCatalogProvider
{
    private const string GeneralSuffix = "anti-patterns-catalog.general.json";

    private static readonly Lazy<IReadOnlyList<AntiPatternCatalogEntry>> GeneralLazy =
        new(() => LoadResource("anti-patterns-catalog.general.json"));

    private static readonly ConcurrentDictionary<SourceDialect, IReadOnlyDictionary<string, AntiPatternCatalogEntry>> Cache = new();

    /// <summary>
    /// GetOrAdd may run Build more than once under concurrent first calls for a dialect, but only
    /// one result is stored and returned.
    /// </summary>
    public IReadOnlyDictionary<string, AntiPatternCatalogEntry> GetCatalog(SourceDialect dialect) =>
        Cache.GetOrAdd(dialect, Build);

    private static IReadOnlyDictionary<string, AntiPatternCatalogEntry> Build(SourceDialect dialect)
    {
        var merged = new Dictionary<string, AntiPatternCatalogEntry>(StringComparer.OrdinalIgnoreCase);

        foreach (var entry in GeneralLazy.Value)
        {
            // Codes compare ignoring case, so "ap1" and "AP1" collapse into one slot, and the
            // later entry wins.
            merged[entry.Code] = entry;
        }

        if (DialectSuffix(dialect) is { } suffix)
        {
            foreach (var entry in LoadResource(suffix))
            {
                // A dialect entry replaces any general entry with the same code.
                merged[entry.Code] = entry;
            }
        }

        return merged;
    }

    /// <summary>
    /// Any other dialect gets the general catalog alone.
    /// </summary>
    private static string? DialectSuffix(SourceDialect dialect) => dialect switch
    {
        SourceDialect.SqlServer => "anti-patterns-catalog.sqlserver.json",
        SourceDialect.Redshift => "anti-patterns-catalog.redshift.json",
        SourceDialect.Oracle => "anti-patterns-catalog.oracle.json",
        SourceDialect.Teradata => "anti-patterns-catalog.teradata.json",
        _ => null,
    };

    private static IReadOnlyList<AntiPatternCatalogEntry> LoadResource(string suffix)
    {
        var assembly = typeof(AntiPatternCatalogProvider).Assembly;
        // Resources are matched by name ending, and the first match is used if several end with
        // the suffix.
        var resourceName = assembly.GetManifestResourceNames()
                .FirstOrDefault(n => n.EndsWith(suffix, StringComparison.OrdinalIgnoreCase))
            ?? throw new InvalidOperationException(
                $"Embedded catalog resource '{suffix}' not found.");

        using var stream = assembly.GetManifestResourceStream(resourceName)
            ?? throw new InvalidOperationException($"Unable to open embedded resource '{resourceName}'.");
        using var reader = new StreamReader(stream);
        var json = reader.ReadToEnd();
        // A JSON null literal deserializes to null and is reported as an error.
        return JsonSerializer.Deserialize<List<AntiPatternCatalogEntry>>(json, AntiPatternsJsonOptions.Instance)
            ?? throw new InvalidOperationException($"Anti-patterns catalog '{suffix}' deserialized to null.");
    }
}
