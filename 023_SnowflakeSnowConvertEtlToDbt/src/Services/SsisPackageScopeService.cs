using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Miberia.Snow.Assessment;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Determines whether an SSIS package is part of the migration scope
/// by checking for the existence of the corresponding .dtsx file in the input path.
/// The scope cache is built once on first access (lazy).
/// </summary>
[Export(typeof(ISsisPackageScopeService))]
public class SsisPackageScopeService : ISsisPackageScopeService
{
    /// <summary>
    /// The file scan is deferred to the first lookup, so the input directory's contents at that
    /// moment decide scope for the rest of the service's lifetime.
    /// </summary>
    private readonly Lazy<HashSet<string>> scopeCache;

    [ImportingConstructor]
    public SsisPackageScopeService(IFileSystemService fileSystemService, IMigrationDataService migrationDataService)
    {
        // The input path is read once at construction; later changes to the migration data are not
        // seen.
        var inputPath = migrationDataService.EtlInputPath;
        scopeCache = new Lazy<HashSet<string>>(() => BuildScopeCache(fileSystemService, inputPath));
    }

    /// <inheritdoc />
    public bool IsPackageInScope(string packageName)
    {
        if (string.IsNullOrWhiteSpace(packageName))
            return false;

        // Names are stripped of the .dtsx suffix and formatted the same way as file names in the
        // cache, so a reference with or without the extension matches.
        var cleanName = SsisNameUtilities.RemoveDtsxSuffix(packageName);
        var lookupName = SsisNameUtilities.GetFormattedSsisIdentifier(cleanName);
        return scopeCache.Value.Contains(lookupName);
    }

    /// <summary>
    /// Builds the set of formatted identifiers for all packages found under the input path
    /// (including subdirectories), so relative SSIS package references resolve regardless
    /// of their depth in the project structure.
    /// </summary>
    private static HashSet<string> BuildScopeCache(IFileSystemService fileSystemService, string inputPath)
    {
        var cache = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // A blank or missing input path gives an empty cache, so every package is then out of
        // scope.
        if (string.IsNullOrWhiteSpace(inputPath) || !fileSystemService.DirectoryExists(inputPath))
            return cache;

        var dtsxFiles = fileSystemService.GetFiles(
            inputPath, "*.dtsx", new EnumerationOptions { RecurseSubdirectories = true });
        foreach (var file in dtsxFiles)
        {
            var packageName = fileSystemService.GetFileNameWithoutExtension(file);
            // Only the file name is kept, so packages with the same name in different subfolders
            // share one entry.
            var formattedName = SsisNameUtilities.GetFormattedSsisIdentifier(packageName);
            cache.Add(formattedName);
        }

        return cache;
    }
}
