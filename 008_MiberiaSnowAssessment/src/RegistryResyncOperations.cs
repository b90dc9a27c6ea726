using System.Collections.Concurrent;

using Microsoft.Extensions.Logging;

using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.MidwayMapping;
using Miberia.Snow.Assessment.Providers;
using Miberia.Snow.TopLevelObjects;

using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Owns the registry lifecycle (open/dispose) and raw registry operations:
/// checksum writes, dependency merging, and code unit creation.
/// </summary>
internal sealed class RegistryResyncOperations : IDisposable
{
    private readonly ILogger logger;
    private readonly ICodeUnitBuilderResolver builderResolver;
    private Registry? registry;

    /// <summary>
    /// Keys are folded through RegistryPath.ComparisonKey, so every lookup must fold its path the
    /// same way or it will miss.
    /// </summary>
    private ConcurrentDictionary<string, List<CodeUnit>> existingUnitsCache = new();

    public RegistryResyncOperations(ILogger logger, ICodeUnitBuilderResolver builderResolver)
    {
        this.logger = logger;
        this.builderResolver = builderResolver;
    }

    /// <summary>
    /// Opens the registry at the given path.
    /// Returns false and logs an error if the registry file does not exist.
    /// </summary>
    public bool TryOpen(string path)
    {
        // Any exception from Open is reported as a missing registry. Afterwards registry stays
        // null, and every operation below becomes a no-op.
        try
        {
            registry = Registry.Open(path);
            return true;
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Registry does not exist at {Path}, skipping.", path);
            return false;
        }
    }

    /// <summary>
    /// Preloads all code units from the registry into memory, keyed by Converted.Path.
    /// This enables O(1) lookups by converted path instead of O(n) file I/O scans per item.
    /// </summary>
    public void LoadExistingUnitsCache()
    {
        if (registry == null)
        {
            return;
        }

        // Units sharing one converted path stay grouped under one key.
        // GetCodeUnitFromConvertedPath later refuses to pick among duplicates.
        foreach (var group in registry
            .FindAll()
            .GroupBy(cu => cu.Files?.Converted?.Path))
        {
            if (!string.IsNullOrEmpty(group.Key))
            {
                // Strip the first segment before computing the cache key so that
                // paths stored in the registry (which may carry a project-folder prefix)
                // can be matched against paths built with StripFirstFolder (no prefix).
                var cacheKey = GetCacheKey(group.Key);
                // Groups whose raw paths fold to the same key after the prefix is stripped are
                // merged under that key, so the duplicate stays visible to later lookups.
                existingUnitsCache.AddOrUpdate(
                    cacheKey,
                    _ => group.ToList(),
                    (_, existing) => existing.Concat(group).ToList());
            }
        }
    }

    /// <summary>
    /// Creates registry code unit entries for SQL objects that don't exist yet.
    /// </summary>
    public void CreateRegistryFilesForNewObjects(
        IObjectsCalculator objectsCalculator,
        IAnsiSymbolResolver resolver,
        string projectPath,
        string workingDirectory,
        string? sourceLanguage = null)
    {
        // This is evaluated lazily. Each created unit is added to the cache inside the loop, which
        // affects later membership checks during enumeration. Items under a "UDF Helpers" folder
        // segment never get registry entries.
        var newItems = objectsCalculator.Items
            .Where(item =>
                !IsUdfHelperPath(item.FilePath) &&
                !existingUnitsCache.ContainsKey(RegistryPath.ComparisonKey(item.FilePath)));

        foreach (var item in newItems)
        {
            CreateRegistryForNewObject(item, resolver, projectPath, workingDirectory, sourceLanguage);
        }
    }

    public ICollection<CodeUnit> FindByConvertedPath(string convertedPath) =>
        existingUnitsCache.GetValueOrDefault(RegistryPath.ComparisonKey(convertedPath))!;

    public CodeUnit? GetCodeUnitFromConvertedPath(string convertedPath)
    {
        var codeUnits = FindByConvertedPath(convertedPath);
        if (codeUnits is null || codeUnits.Count == 0)
        {
            logger.LogDebug(
                "No registry entry with Converted.Path={ConvertedPath}. Skipping.",
                convertedPath);
            return null;
        }

        // An ambiguous path yields null instead of a guess, so no update is written to an
        // arbitrary duplicate entry.
        if (codeUnits.Count > 1)
        {
            logger.LogDebug(
                "More than one registry entry found with Converted.Path={ConvertedPath}. Skipping.",
                convertedPath);
            return null;
        }

        return codeUnits.First();
    }

    /// <summary>
    /// Marks a registry-bound patch as re-synced. The
    /// <c>codeStatus.resync.status = Succeeded</c> subtree is orthogonal to
    /// the conversion status seeded from <c>OutputCodeUnit</c> records, so
    /// <c>ReconcileCodeStatus</c> treats it as a protected subtree and
    /// preserves the value across subsequent convert/sync runs.
    /// </summary>
    public static void StampResyncStatus(IDictionary<string, object?> patch)
    {
        patch["codeStatus"] = new CodeStatus
        {
            Resync = new Resync { Status = OperationStatus.Succeeded },
        };
    }

    public void UpdateSignatureBatch(IEnumerable<(string Id, Signature Signature)> updates)
    {
        if (registry == null)
        {
            return;
        }

        var batch = updates
            .Select(u =>
            {
                IDictionary<string, object?> patch = new Dictionary<string, object?> { ["signature"] = u.Signature };
                StampResyncStatus(patch);
                return (u.Id, patch);
            })
            .ToList();

        if (batch.Count > 0)
        {
            // Only the converted checksum is refreshed, so the source checksum recorded at
            // conversion is kept.
            registry.UpdateBatch(batch, RegistryWriteOptions.ChecksumConvertedOptions);
        }
    }

    public void UpdateDependenciesBatch(IEnumerable<(string Id, List<Dependency> Dependencies)> updates)
    {
        if (registry == null)
        {
            return;
        }

        // Several updates for the same id are merged into one patch. Otherwise later patches in
        // the batch would overwrite earlier dependency lists for that id.
        var batch = updates
            .GroupBy(u => u.Id, StringComparer.Ordinal)
            .Select(updatesOfId =>
            {
                IDictionary<string, object?> patch = new Dictionary<string, object?>
                {
                    ["dependencies"] = new Dependencies
                    {
                        DependsOn = RegistryDependencyFilter.MergeById(
                            updatesOfId.SelectMany(u => u.Dependencies)),
                    },
                };
                StampResyncStatus(patch);
                return (updatesOfId.Key, patch);
            })
            .ToList();

        if (batch.Count > 0)
        {
            registry.UpdateBatch(batch, RegistryWriteOptions.ChecksumConvertedOptions);
        }
    }

    /// <summary>
    /// Adds a code unit to the registry and returns its generated id.
    /// </summary>
    public string AddUnitToRegistry(CodeUnit codeunit, bool isMissing)
    {
        // Missing units are created without checksums; all others get only a converted checksum.
        var mode = isMissing
            ? ChecksumMode.Skip
            : ChecksumMode.ConvertedOnly;
        // When no registry is open, this returns an empty id instead of throwing.
        return registry?.Create(codeunit, new WriteOptions { ChecksumMode = mode }) ?? string.Empty;
    }

    /// <summary>
    /// Gets all code units from the registry.
    /// </summary>
    public IEnumerable<CodeUnit> GetAllCodeUnitsFromRegistry() =>
        registry?.FindAll() ?? [];

    /// <summary>
    /// Converted paths from <see cref="FileChange"/> entries of type <c>converted</c>.
    /// Used to restrict re-sync to the same code units as <see cref="RegistryOperations"/> checksum indexing.
    /// </summary>
    public static HashSet<string>? GetChangedConvertedPaths(SourceCodeChanges? changes)
    {
        // Null means "no filter". An empty set means "filter everything out", so the two must not
        // be conflated.
        if (changes?.CodeUnitChanges == null)
        {
            return null;
        }

        // The set is compared ordinally, so it is case-sensitive even though cache keys ignore
        // case.
        return changes.CodeUnitChanges.Values
            .SelectMany(fileChanges => fileChanges)
            .Where(fc => string.Equals(fc.FileType, "converted", StringComparison.OrdinalIgnoreCase))
            .Select(fc => fc.Path)
            .ToHashSet(StringComparer.Ordinal);
    }

    public void Dispose()
    {
        registry?.Dispose();
        // Clearing the field makes later calls no-ops instead of touching a disposed registry, and
        // makes Dispose repeatable.
        registry = null;
    }

    /// <summary>
    /// Single place where the registry cache key is computed. After stripping the
    /// project-folder prefix, the key is case-folded by <see cref="RegistryPath.ComparisonKey"/>
    /// so lookups ignore case, consistent with the downstream
    /// <c>File.Exists</c>/<c>CSharpFile.ReadAllText</c> behavior on
    /// case-insensitive filesystems.
    /// </summary>
    internal static string GetCacheKey(string objectItemPath) =>
        RegistryPath.ComparisonKey(MidwayMappingHelper.StripFirstFolder(objectItemPath));

    /// <summary>
    /// Segments are matched whole and ignoring case, so a name that merely contains the text does
    /// not count.
    /// </summary>
    private static bool IsUdfHelperPath(string path) =>
        path.Split(['/', '\\'], StringSplitOptions.RemoveEmptyEntries)
            .Contains("UDF Helpers", StringComparer.OrdinalIgnoreCase);

    private void CreateRegistryForNewObject(
        ICodeUnitItem objectItem,
        IAnsiSymbolResolver resolver,
        string projectPath,
        string workingDirectory,
        string? sourceLanguage = null)
    {
        if (objectItem is not SqlObjectItem sqlItem)
        {
            return;
        }

        var projectFolder = RegistryOperations.GetRelativeFolderPath(projectPath, workingDirectory);
        var convertedFilePath = RegistryPath.Combine(projectFolder, sqlItem.FilePath);
        var buildContext = new CodeUnitBuildContext(sqlItem, resolver, null, sourceLanguage);
        var newCodeUnit = builderResolver.Resolve(CodeUnitBuilderProviderKind.DatabaseObject)
            .BuildForTarget(buildContext, convertedFilePath);

        var cacheKey = GetCacheKey(convertedFilePath);
        // The id is assigned after Create so the cached unit can be used for later updates without
        // re-reading the registry.
        var addedId = AddUnitToRegistry(newCodeUnit, isMissing: false);
        newCodeUnit.Id = addedId;
        // The unit is cached under the same folded key that lookups use, so a second item with
        // this path is not created twice.
        existingUnitsCache.TryAdd(cacheKey, [newCodeUnit]);
    }
}
