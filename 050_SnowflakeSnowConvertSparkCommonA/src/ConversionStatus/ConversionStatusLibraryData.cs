using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;

using System.Collections.Generic;

/// <summary>
/// Library rows keyed by library prefix with case-sensitive matching; used for exact lookups and
/// for prefix searches by package name.
/// </summary>
public class ConversionStatusLibraryData
{
    private readonly IDictionary<string, ConversionStatusLibraryItem> data;

    private ConversionStatusLibraryItem defaultValue;

    public ConversionStatusLibraryData()
    {
        data = new Dictionary<string, ConversionStatusLibraryItem>();
        defaultValue = null;
    }

    /// <summary>
    /// Two rows with the same prefix make Add throw during loading.
    /// </summary>
    public void AddConversionStatusItem(ConversionStatusLibraryItem item) => data.Add(item.LibraryPrefix, item);

    public IDictionary<string, ConversionStatusLibraryItem> GetSupportedPackages() => data;

    public ConversionStatusLibraryItem GetConversionStatusItem(string key)
    {
        ConversionStatusLibraryItem item = null;

        if (key != null)
        {
            data.TryGetValue(key, out item);
        }

        return item ?? DefaultValue();
    }

    /// <summary>
    /// Unlike GetConversionStatusItem, this returns null rather than a default when nothing
    /// matches.
    /// </summary>
    public ConversionStatusLibraryItem GetConversionStatusLibraryItemForPackageName(string packageName)
    {
        if (packageName == null)
        {
            return null;
        }

        if (data.TryGetValue(packageName, out var value))
        {
            return value;
        }

        // If there's no direct match, check each possible prefix of the full package name
        var partsOfPackageName = packageName.Split('.');
        // Tries the longest prefix first, so for "a.b.c" the entry "a.b" wins over "a". The first
        // pass rebuilds the full name, which already missed above.
        for (var i = partsOfPackageName.Length; i >= 1; i--)
        {
            // For "a.b.c" with i = 2, this gives "a.b".
            var wildcardPackagePrefix = string.Join(".", partsOfPackageName[..i]);

            // If any package name links back to a prefix, we found our match,
            // and we return the element of the dictionary of CSV items
            if (data.ContainsKey(wildcardPackagePrefix))
            {
                return data[wildcardPackagePrefix];
            }
        }
        // Null is returned if a direct match or a partial match were not found
        return value;
    }

    private ConversionStatusLibraryItem DefaultValue()
    {
        // The default claims a Spark origin with NotDefined status and is not supported.
        return defaultValue ??= new ConversionStatusLibraryItem(
                            string.Empty,
                            string.Empty,
                            Origin.Spark,
                            MappingStatusKind.NotDefined,
                            false,
                            string.Empty,
                            string.Empty);
    }
}

public class ConversionStatusLibraryItem
{
    public ConversionStatusLibraryItem(string library, string libraryPrefix, Origin origin, MappingStatusKind status, bool supported, string libraryTarget, string sourceLanguage)
    {
        Library = library;
        LibraryPrefix = libraryPrefix;
        Origin = origin;
        Status = status;
        Supported = supported;
        LibraryTarget = libraryTarget;
        SourceLanguage = sourceLanguage;
    }

    public string Library { get; }

    public string LibraryPrefix { get; }

    public Origin Origin { get; }

    public bool Supported { get; }

    public MappingStatusKind Status { get; }

    public string LibraryTarget { get; }

    public string SourceLanguage { get; }
}
