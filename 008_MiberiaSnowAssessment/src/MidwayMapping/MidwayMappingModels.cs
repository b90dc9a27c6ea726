using System.IO;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment.MidwayMapping;

/// <summary>
/// Utilities for parsing names and building canonical IDs for midway mapping
/// </summary>
public static class MidwayMappingHelper
{
    /// <summary>
    /// Builds a dictionary of code units indexed by their canonical ID (Database.Schema.Name)
    /// </summary>
    public static Dictionary<string, List<CodeUnit>> BuildUnitsByCanonicalId(IEnumerable<CodeUnit> codeUnits)
    {
        var index = new Dictionary<string, List<CodeUnit>>(StringComparer.OrdinalIgnoreCase);

        foreach (var unit in codeUnits)
        {
            var canonicalId = BuildCanonicalId(
                unit.Source?.Database,
                unit.Source?.Schema,
                unit.Source?.Name);

            if (!string.IsNullOrEmpty(canonicalId))
            {
                if (!index.TryGetValue(canonicalId, out var list))
                {
                    list = [];
                    index[canonicalId] = list;
                }
                list.Add(unit);
            }
        }

        return index;
    }

    /// <summary>
    /// Builds a canonical ID from database, schema, and name components
    /// </summary>
    public static string? BuildCanonicalId(string? database, string? schema, string? name)
    {
        if (string.IsNullOrEmpty(name))
            return null;

        var parts = new List<string>(3);

        if (!string.IsNullOrEmpty(database))
            parts.Add(database);

        if (!string.IsNullOrEmpty(schema))
            parts.Add(schema);

        parts.Add(name);

        return string.Join(".", parts);
    }

    /// <summary>
    /// Builds the path of a file relative to a base path
    /// </summary>
    public static string NormalizeRelativePath(string fullPath, string basePath)
    {
        return RegistryPath.RelativeFrom(basePath, fullPath);
    }

    public static string NormalizePath(string path)
        => path.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

    /// <summary>
    /// Checks if a reference is from a script (caller is "N/A" and FileName is set)
    /// </summary>
    public static bool IsScriptReference(Reference reference)
        => reference.CallerCodeUnitFullName == "N/A" && !string.IsNullOrEmpty(reference.FileName);

    /// <summary>
    /// Builds an index of script references by file path
    /// </summary>
    public static Dictionary<string, List<Reference>> BuildScriptReferencesIndex(IEnumerable<Reference> references)
    {
        return references
            .Where(IsScriptReference)
            .GroupBy(r => NormalizePath(r.FileName!), StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.ToList(), StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Strips the first folder from a path
    /// </summary>
    public static string StripFirstFolder(string path)
    {
        if (string.IsNullOrEmpty(path))
            return string.Empty;

        var separatorIndex = path.IndexOfAny(['/', '\\']);
        if (separatorIndex < 0)
            return string.Empty;

        return path.Substring(separatorIndex + 1);
    }
}

/// <summary>
/// A single mapping entry between a source object and a Snowflake object
/// </summary>
public class MidwayMappingEntry
{
    public string SourceCanonicalId { get; set; }

    public string SnowflakeCanonicalId { get; set; }

    public bool FoundInSource { get; set; }

    public bool FoundInSnowflake { get; set; }

    public string SourcePath { get; set; }

    public string SnowflakePath { get; set; }

    public List<string> PossibleMatches { get; set; }

    public string ObjectType { get; set; }

    public string Action { get; set; }
}

/// <summary>
/// Root structure for midway mapping JSON file
/// </summary>
public class MidwayMappingFile
{
    /// <summary>
    /// JSON schema version
    /// </summary>
    public int Version { get; set; } = 2;

    /// <summary>
    /// Project name
    /// </summary>
    public string Project { get; set; } = string.Empty;

    /// <summary>
    /// Generation timestamp
    /// </summary>
    public DateTime GeneratedAt { get; set; }

    /// <summary>
    /// Summary statistics
    /// </summary>
    public MidwayMappingSummary Summary { get; set; }

    /// <summary>
    /// Successfully resolved mappings
    /// </summary>
    public List<MidwayMappingEntry> Mappings { get; set; }

    /// <summary>
    /// Source objects not found in Snowflake
    /// </summary>
    public Dictionary<string, List<MidwayMappingEntry>> UnmatchedSource { get; set; }

    /// <summary>
    /// Snowflake files without source mapping
    /// </summary>
    public Dictionary<string, List<MidwayMappingEntry>> UnmatchedSnowflake { get; set; }

    /// <summary>
    /// No target info available
    /// </summary>
    public Dictionary<string, List<MidwayMappingEntry>> NoTargetInfo { get; set; }
}

/// <summary>
/// Summary statistics for midway mapping
/// </summary>
public class MidwayMappingSummary
{
    /// <summary>
    /// Total source objects
    /// </summary>
    public int TotalSourceObjects { get; set; }

    /// <summary>
    /// Total Snowflake files
    /// </summary>
    public int TotalSnowflakeFiles { get; set; }

    /// <summary>
    /// Successfully auto-resolved mappings
    /// </summary>
    public int AutoResolved { get; set; }

    /// <summary>
    /// Source objects not found in Snowflake
    /// </summary>
    public int UnmatchedSource { get; set; }

    /// <summary>
    /// Snowflake files without source mapping
    /// </summary>
    public int UnmatchedSnowflake { get; set; }

    /// <summary>
    /// Objects without TargetInfo (no identified destination yet)
    /// </summary>
    public int NoTargetInfo { get; set; }
}

/// <summary>
/// A single mapping entry between a source file and a Snowflake file
/// </summary>
public class CompleteMappingEntry
{
    /// <summary>
    /// Canonical identifier of the source
    /// </summary>
    public string SourceCanonicalId { get; set; }

    /// <summary>
    /// Path within the Snowflake output
    /// </summary>
    public string SnowflakePath { get; set; }

    /// <summary>
    /// Path of the source file
    /// </summary>
    public string SourcePath { get; set; }

    /// <summary>
    /// How this entry was resolved
    /// </summary>
    public string? Resolution { get; set; }

    /// <summary>
    /// Canonical identifier of the Snowflake object
    /// </summary>
    public string? SnowflakeCanonicalId { get; set; }
}

/// <summary>
/// Root structure for the complete mapping file
/// </summary>
public class CompleteMappingFile
{
    /// <summary>
    /// JSON schema version
    /// </summary>
    public int Version { get; set; } = 2;

    /// <summary>
    /// Project name
    /// </summary>
    public string Project { get; set; } = string.Empty;

    /// <summary>
    /// Generation timestamp
    /// </summary>
    public DateTime GeneratedAt { get; set; }

    /// <summary>
    /// Summary of the file-grained mapping
    /// </summary>
    public CompleteMappingSummary Summary { get; set; }

    /// <summary>
    /// Resolved mappings from each source file to the Snowflake files produced from it
    /// </summary>
    public Dictionary<string, List<CompleteMappingEntry>> Resolved { get; set; }
}

/// <summary>
/// Summary statistics for the file-grained mapping
/// </summary>
public class CompleteMappingSummary
{
    /// <summary>
    /// Total resolved source files
    /// </summary>
    public int TotalResolved { get; set; }
}
