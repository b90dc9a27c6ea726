/*
 * Rebuilds the dependency lists of code-unit registry entries from calculated object references.
 * Units are first loaded from converted files (keyed by target name) and from the registry (keyed
 * by source name) into concurrent maps from canonical full name to registry id. References are
 * then grouped by caller, and registry entries are created for referenced objects that have no id
 * yet. Each changed unit's dependencies, plus a belongs_to link to its package, are written in one
 * ordered batch. A last pass does the same for script files. The order matters: lookups only
 * resolve names that earlier steps have already put into the shared maps.
 */
using System.Collections.Concurrent;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment.Mapping;
using Miberia.Snow.Assessment.MidwayMapping;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Re-syncs references and dependencies for existing registry entries. Logs via <see cref="ILogger"/>.
/// </summary>
/// <remarks>
/// Identifier lookups and indices throughout use <see cref="IdentifierNameComparer"/>, which
/// delegates canonicalization and key computation to an injected <see cref="SqlSymbolKeyFactory"/>.
/// Raw caller strings are handed straight to the comparer without pre-canonicalization.
/// </remarks>
internal sealed class RegistryResyncDependencies
{
    private readonly ILogger logger;
    private readonly RegistryResyncOperations resyncOperations;
    /// <summary>
    /// Null means full mode: every unit loaded from a converted path is treated as changed.
    /// </summary>
    private readonly HashSet<string>? changedConvertedPaths;
    private readonly IdentifierNameComparer comparer;
    private readonly DatabaseSpellingResolver databaseSpellingResolver;

    /// <summary>
    /// Canonical full name to registry id, shared by every pass. It is filled from converted paths,
    /// registry rows, helper matches and newly created missing entries, and it is written
    /// concurrently from Parallel.ForEach.
    /// </summary>
    private readonly ConcurrentDictionary<string, string> idsByName;
    /// <summary>
    /// Ids of registry units that are not missing and are unique by full name. Because these are
    /// ids rather than identifiers, they use ordinal keys. A dependency whose id is in this set is
    /// never written as missing.
    /// </summary>
    private readonly ConcurrentDictionary<string, byte> realUnitIds;
    /// <summary>
    /// Used as a set (the byte value is ignored) of full names whose dependencies this run
    /// rewrites.
    /// </summary>
    private readonly ConcurrentDictionary<string, byte> changedFullNames;
    /// <summary>
    /// Maps "schema.name", or just "name", to the registry id of generated helper targets. Missing
    /// references are matched against it before a new missing entry is created.
    /// </summary>
    private readonly ConcurrentDictionary<string, string> helperIdsByQualifiedName;
    /// <summary>
    /// Maps a unit's full name to the package it declares. BuildDependencyUpdate turns this into a
    /// belongs_to dependency.
    /// </summary>
    private readonly ConcurrentDictionary<string, PackageParentInfo> packageParentByFullName;
    /// <summary>
    /// Canonical "database.schema.name" source key to registry id, so that a package can be found
    /// by the same key built from a member's package fields.
    /// </summary>
    private readonly ConcurrentDictionary<string, string> sourceKeyToRegistryId;

    /// <summary>
    /// These start as empty comparer-keyed maps. LoadReferencesCache replaces them with references
    /// grouped by caller full name.
    /// </summary>
    private Dictionary<string, List<Reference>> referencesCache = null!;
    private Dictionary<string, List<Reference>> missingReferenceCache = null!;
    /// <summary>
    /// Script reference indexes keyed by script file name, compared with ordinal ignore-case.
    /// </summary>
    private Dictionary<string, List<Reference>> scriptObjectReferences;
    private Dictionary<string, List<Reference>> scriptMissingReferences;

    /// <summary>
    /// Creates a registry dependency re-sync job.
    /// </summary>
    /// <param name="logger">Logger for sync diagnostics.</param>
    /// <param name="resyncOperations">Registry IO operations.</param>
    /// <param name="keyFactory">SQL symbol key factory used for canonicalization, element keys, and owner keys.</param>
    /// <param name="changedConvertedPaths">Optional path filter for incremental mode.</param>
    public RegistryResyncDependencies(ILogger logger,
        RegistryResyncOperations resyncOperations,
        SqlSymbolKeyFactory keyFactory,
        HashSet<string>? changedConvertedPaths = null)
    {
        this.logger = logger;
        this.resyncOperations = resyncOperations;
        this.changedConvertedPaths = changedConvertedPaths;
        comparer = new IdentifierNameComparer(keyFactory);
        databaseSpellingResolver = new DatabaseSpellingResolver(comparer);
        idsByName = new ConcurrentDictionary<string, string>(comparer);
        realUnitIds = new ConcurrentDictionary<string, byte>(StringComparer.Ordinal);
        changedFullNames = new ConcurrentDictionary<string, byte>(comparer);
        helperIdsByQualifiedName = new ConcurrentDictionary<string, string>(comparer);
        packageParentByFullName = new ConcurrentDictionary<string, PackageParentInfo>(comparer);
        sourceKeyToRegistryId = new ConcurrentDictionary<string, string>(comparer);
        referencesCache = new Dictionary<string, List<Reference>>(comparer);
        missingReferenceCache = new Dictionary<string, List<Reference>>(comparer);
        scriptObjectReferences = new Dictionary<string, List<Reference>>(StringComparer.OrdinalIgnoreCase);
        scriptMissingReferences = new Dictionary<string, List<Reference>>(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Runs dependency re-sync for all code units.
    /// </summary>
    public void Execute(IObjectsCalculator objectsCalculator, IObjectReferenceCalculator referenceCalculator)
    {
        logger.LogInformation("Re-syncing code unit registry dependencies.");

        // Units must be loaded before references. The changed-name filter and every id lookup
        // below read the maps this fills.
        LoadCodeUnits(objectsCalculator);
        LoadReferencesCache(referenceCalculator);

        // This keeps one reference per referenced full name, and only those made by changed
        // callers. It is used solely to create missing entries; the complete lists stay in
        // missingReferenceCache.
        List<Reference> missingReferences = GetDeduplicatedMissingReferences(referenceCalculator)
            .Where(r => this.changedFullNames.ContainsKey(r.CallerCodeUnitFullName))
            .ToList();

        // The referenced database spellings are given to the resolver before any missing entry is
        // created in parallel.
        databaseSpellingResolver.ClaimMissing(missingReferences.Select(r => r.ReferencedElementDatabase));

        // Each missing entry is created independently. A failure is logged and skipped, so one bad
        // reference does not stop the rest.
        Parallel.ForEach(missingReferences, TryEnsureMissingCodeUnitExists);

        // This is lazy, so it is only evaluated inside the next Parallel.ForEach, after the
        // missing entries above have added their ids. Changed names without an id are skipped.
        var entriesToUpdate = this.changedFullNames.Keys
            .Where(this.idsByName.ContainsKey)
            .Select(name => new KeyValuePair<string, string>(name, this.idsByName[name]));

        // A ConcurrentBag is used because the parallel workers add to it at the same time. The
        // full name is kept only for ordering.
        var dependencyUpdates = new ConcurrentBag<(string FullName, (string Id, List<Dependency> Dependencies) Update)>();

        Parallel.ForEach(entriesToUpdate, pair =>
        {
            // A null result means building this unit's update threw. That unit is left out of the
            // batch and the others are still written.
            var result = TryBuildDependencyUpdate(pair.Key, pair.Value);
            if (result is not null)
                dependencyUpdates.Add((pair.Key, result.Value));
        });

        // Ordinal ordering by full name keeps the batch deterministic.
        resyncOperations.UpdateDependenciesBatch(
            dependencyUpdates.OrderBy(entry => entry.FullName, StringComparer.Ordinal).Select(entry => entry.Update));

        // Scripts run after the unit batch. They may create further missing entries, and they
        // write their own batch.
        ResyncScriptDependencies();

        logger.LogInformation("Dependency re-sync completed.");
    }

    /// <summary>
    /// Loads units from converted files and assessment registry into memory.
    /// </summary>
    /// <remarks>Raw caller strings are handed straight to the comparer, which canonicalizes internally.</remarks>
    private void LoadCodeUnits(IObjectsCalculator objectsCalculator)
    {
        // Path units are added first. The registry pass only adds ids with TryAdd for missing
        // rows, but it overrides any name with a unique real registry row.
        LoadCodeUnitsFromPaths(objectsCalculator);
        LoadUnitsFromRegistry();
    }

    private void LoadCodeUnitsFromPaths(IObjectsCalculator objectsCalculator)
    {
        Parallel.ForEach(objectsCalculator.Items, item =>
        {
            // A file with no registry entry, or one whose entry has an empty id, contributes
            // nothing.
            CodeUnit? codeUnit = resyncOperations.GetCodeUnitFromConvertedPath(item.FilePath);
            if (codeUnit == null || string.IsNullOrEmpty(codeUnit.Id))
                return;

            // Converted units are keyed by their Target parts, whereas registry rows are keyed by
            // Source. The two only meet in idsByName when those names canonicalize alike.
            string fullName = BuildFullName(
                codeUnit.Target?.Database, codeUnit.Target?.Schema, codeUnit.Target?.Name, codeUnit.Signature);

            // When parallel items share a full name, the first writer wins.
            idsByName.TryAdd(fullName, codeUnit.Id);
            TrackPackageMembership(fullName, codeUnit);
            TrackGeneratedHelper(codeUnit);

            // A null filter means full mode, so every loaded unit counts as changed. Otherwise the
            // unit counts as changed when a changed path, its project-folder prefix stripped, is
            // this item's path.
            if (changedConvertedPaths == null || changedConvertedPaths.Any(c => RegistryResyncOperations.GetCacheKey(c) == RegistryPath.ComparisonKey(item.FilePath)))
                changedFullNames.TryAdd(fullName, 0);
        });
    }

    /// <summary>
    /// Records generated helper package/procedure targets for constant-call resolution.
    /// </summary>
    private void TrackGeneratedHelper(CodeUnit codeUnit)
    {
        // Only generated units qualify: those with no source, a target in the helper database, and
        // a non-empty target name and id.
        if (codeUnit.Source != null || codeUnit.Target == null)
            return;
        if (!IsHelperDatabase(codeUnit.Target.Database))
            return;
        if (string.IsNullOrEmpty(codeUnit.Target.Name) || string.IsNullOrEmpty(codeUnit.Id))
            return;

        // For example, schema "UTIL" and name "PKG" give "UTIL.PKG". With no schema, the result is
        // just "PKG".
        string qualifiedName = codeUnit.Target.Name;
        if (!string.IsNullOrEmpty(codeUnit.Target.Schema))
            qualifiedName = codeUnit.Target.Schema + "." + codeUnit.Target.Name;

        helperIdsByQualifiedName.TryAdd(qualifiedName, codeUnit.Id);
    }

    private void LoadUnitsFromRegistry()
    {
        // Candidates collects the first id seen for each full name. Any later row with the same
        // name marks that name as ambiguous.
        var candidates = new Dictionary<string, string>(comparer);
        var ambiguousFullNames = new HashSet<string>(comparer);
        var registryUnits = resyncOperations.GetAllCodeUnitsFromRegistry().ToList();

        // Claim real-object database spellings BEFORE keying any entry: identity can depend
        // on the first-seen spelling ("demodb" vs "DEMODB"). Missing entries are not claimed here.
        databaseSpellingResolver.Claim(registryUnits.Where(unit => !unit.IsMissing.GetValueOrDefault()));

        foreach (CodeUnit codeUnit in registryUnits)
        {
            if (string.IsNullOrEmpty(codeUnit.Id))
                continue;

            string fullName = BuildFullName(
                codeUnit.Source?.Database, codeUnit.Source?.Schema, codeUnit.Source?.Name, codeUnit.Signature);
            TrackPackageMembership(fullName, codeUnit);

            // Missing rows only fill names not yet known. An id loaded from a converted path, or
            // an earlier row, is kept.
            if (codeUnit.IsMissing.GetValueOrDefault())
            {
                idsByName.TryAdd(fullName, codeUnit.Id);
                continue;
            }

            // Multiple non-missing registry rows may share one canonical full name
            // (e.g. FUNC/function pairs). Treating these as ambiguous keeps dependency
            // rows target-deterministic instead of inheriting the hash-map order.
            if (!candidates.TryAdd(fullName, codeUnit.Id))
                ambiguousFullNames.Add(fullName);
        }

        foreach ((string fullName, string id) in candidates)
        {
            // An ambiguous name is removed from idsByName entirely, including any id added by the
            // path load or a missing row. References to it then resolve to no id.
            if (ambiguousFullNames.Contains(fullName))
            {
                idsByName.TryRemove(fullName, out _);
                continue;
            }

            // A unique real registry id overrides any id already stored under this name.
            idsByName.AddOrUpdate(fullName, id, (_, _) => id);
            realUnitIds.TryAdd(id, 0);
        }
    }

    private void LoadReferencesCache(IObjectReferenceCalculator referenceCalculator)
    {
        // References from callers named exactly "N/A" are dropped. Grouping by the comparer merges
        // callers whose names differ only in spelling the comparer ignores.
        referencesCache = referenceCalculator.GetObjectReferences()
            .Where(IsValidCallerName)
            .GroupBy(item => item.CallerCodeUnitFullName, comparer)
            .ToDictionary(group => group.Key, group => group.ToList(), comparer);

        missingReferenceCache = referenceCalculator.GetMissingReferences()
            .Where(IsValidCallerName)
            .GroupBy(item => item.CallerCodeUnitFullName, comparer)
            .ToDictionary(group => group.Key, group => group.ToList(), comparer);

        // The script indexes are built from the unfiltered reference lists and keyed by file name
        // rather than by caller.
        scriptObjectReferences = MidwayMappingHelper.BuildScriptReferencesIndex(referenceCalculator.GetObjectReferences());
        scriptMissingReferences = MidwayMappingHelper.BuildScriptReferencesIndex(referenceCalculator.GetMissingReferences());
    }

    private (string Id, List<Dependency> Dependencies)? TryBuildDependencyUpdate(string codeUnitFullName, string registryId)
    {
        try
        {
            return BuildDependencyUpdate(codeUnitFullName, registryId);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error updating dependencies for {FullName}", codeUnitFullName);
            return null;
        }
    }

    private (string Id, List<Dependency> Dependencies) BuildDependencyUpdate(string codeUnitFullName, string registryId)
    {
        // Dependencies are added in this order: resolved references, then missing references, then
        // the package link.
        List<Dependency> dependencies = [];

        if (referencesCache.TryGetValue(codeUnitFullName, out var references))
            dependencies.AddRange(GroupDependencies(references, isMissing: false));

        if (missingReferenceCache.TryGetValue(codeUnitFullName, out var missingRefs))
            dependencies.AddRange(GroupDependencies(missingRefs, isMissing: true));

        // For a package member, the parent's source key is built exactly as TrackPackageMembership
        // builds a unit's key. A package registered under source D.S.P is therefore found from a
        // member whose package fields are D, S and P.
        if (packageParentByFullName.TryGetValue(codeUnitFullName, out var parent))
        {
            var sourceKey = BuildSourceKey(comparer, parent.Database, parent.Schema, parent.PackageName);
            if (sourceKeyToRegistryId.TryGetValue(sourceKey, out var parentId))
            {
                dependencies.Add(new Dependency
                {
                    IsMissing = false,
                    Id = parentId,
                    RelationTypes = ["belongs_to"]
                });
            }
        }

        return (registryId, dependencies);
    }

    /// <summary>
    /// This wrapper lets Parallel.ForEach and the script pass continue after one reference fails.
    /// </summary>
    private void TryEnsureMissingCodeUnitExists(Reference reference)
    {
        try
        {
            EnsureMissingCodeUnitExists(reference);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error creating missing reference entry for {FullName}", reference.ReferencedElementFullName);
        }
    }

    private void EnsureMissingCodeUnitExists(Reference reference)
    {
        // A name that already has an id (real, missing or helper) needs no new entry.
        if (idsByName.ContainsKey(reference.ReferencedElementFullName))
            return;

        // A generated helper that matches the reference is reused, and its id is recorded under
        // the reference's full name.
        if (TryResolveGeneratedHelper(reference, out var helperId))
        {
            idsByName.TryAdd(reference.ReferencedElementFullName, helperId);
            return;
        }

        // The new entry is a Syntax unit of unknown object type with a failed assessment status.
        // The database and schema are normalized; the name is kept as referenced.
        CodeUnit codeUnit = new()
        {
            IsMissing = true,
            Kind = CodeUnitKind.Syntax,
            Source = new Source
            {
                Database = SourceNameNormalizer.Normalize(reference.ReferencedElementDatabase),
                Schema = SourceNameNormalizer.Normalize(reference.ReferencedElementSchema),
                Name = reference.ReferencedElementName,
                ObjectType = ObjectType.Unknown
            },
            CodeStatus = new CodeStatus
            {
                Assessment = new Snowflake.SnowConvert.CodeUnitRegistry.Assessment { Status = OperationStatus.Failed }
            }
        };

        // Store the missing unit's spelling so later lookups resolve to the same spelling.
        databaseSpellingResolver.Store([codeUnit]);

        // An empty id means the registry did not add the unit. The name then stays unresolved, and
        // dependencies on it get no id.
        string id = resyncOperations.AddUnitToRegistry(codeUnit, isMissing: true);
        if (!string.IsNullOrEmpty(id))
        {
            idsByName.TryAdd(reference.ReferencedElementFullName, id);
        }
    }

    private bool TryResolveGeneratedHelper(Reference reference, out string helperId)
    {
        string fullName = reference.ReferencedElementFullName;
        string name = reference.ReferencedElementName;

        // This is a linear scan that returns the first helper that matches. For example, helper
        // "UTIL.PKG" matches full name "DB.UTIL.PKG" through the suffix ".UTIL.PKG". The suffix
        // checks ignore case ordinally, while the equality checks use the comparer.
        foreach (var (qualifiedName, id) in helperIdsByQualifiedName)
        {
            if (comparer.Equals(fullName, qualifiedName)
                || fullName.EndsWith("." + qualifiedName, StringComparison.OrdinalIgnoreCase)
                || comparer.Equals(name, qualifiedName)
                || name.EndsWith("." + qualifiedName, StringComparison.OrdinalIgnoreCase))
            {
                helperId = id;
                return true;
            }
        }

        helperId = string.Empty;
        return false;
    }

    private static bool IsHelperDatabase(string name)
    {
        // The database matches if it equals either literal, ignoring case.
        return string.Equals(name, "AIM_DB", StringComparison.OrdinalIgnoreCase)
               || string.Equals(name, "<%AIM_DB%>", StringComparison.OrdinalIgnoreCase);
    }

    private IEnumerable<Dependency> GroupDependencies(List<Reference> references, bool isMissing)
    {
        return RegistryDependencyFilter.OmitWithoutId(
            references
                .GroupBy(r => r.ReferencedElementFullName, comparer)
                .Select(group =>
                {
                    // Each group yields one dependency per referenced full name. Its id is null
                    // when the name was never resolved.
                    string? id = idsByName.GetValueOrDefault(group.Key);
                    bool missing = isMissing;
                    // A reference from the missing list whose target is now a unique real registry
                    // unit is written with IsMissing false.
                    if (id != null && realUnitIds.ContainsKey(id))
                        missing = false;

                    return new Dependency
                    {
                        IsMissing = missing,
                        Id = id,
                        RelationTypes = group.Select(r => r.RelationType).Distinct().ToList()
                    };
                }));
    }

    private IEnumerable<Reference> GetDeduplicatedMissingReferences(IObjectReferenceCalculator referenceCalculator)
    {
        // Only the first reference in each referenced-name group is kept. This is enough to create
        // one missing entry per name.
        return referenceCalculator
            .GetMissingReferences()
            .Where(entry => entry.CallerCodeUnitFullName != "N/A")
            .Where(entry => changedFullNames.ContainsKey(entry.CallerCodeUnitFullName))
            .GroupBy(entry => entry.ReferencedElementFullName, comparer)
            .Select(group => group.First());
    }

    private string BuildFullName(string? database, string? schema, string? name, Signature? signature)
    {
        // The "N/A" check reads the raw part, while the empty check reads the canonical part; both
        // drop the part and its dot. For example, schema "N/A" and a signature without arguments
        // give canonical database + "." + canonical name + "()".
        string databaseName = comparer.Canonicalize(database);
        string schemaName = comparer.Canonicalize(schema);
        string objectName = comparer.Canonicalize(name);

        string databasePart = ShouldBeIgnored(database) || databaseName.Length == 0 ? string.Empty : databaseName + ".";
        string schemaPart = ShouldBeIgnored(schema) || schemaName.Length == 0 ? string.Empty : schemaName + ".";
        string parametersPart = BuildParametersString(signature);

        return databasePart + schemaPart + objectName + parametersPart;
    }

    private static string BuildParametersString(Signature? signature)
    {
        // A null signature, or a signature that has columns, adds nothing to the name.
        if (signature == null || signature.Columns?.Count > 0)
            return string.Empty;

        // A signature with no arguments still adds "()", so it stays distinct from an unsigned
        // name.
        if (signature.Parameters?.Arguments == null || signature.Parameters.Arguments.Count == 0)
            return "()";

        List<string> parameterTypes = [];
        foreach (var argument in signature.Parameters.Arguments)
        {
            // A null target type leaves an empty slot, so the types INT and null give "(INT,)".
            parameterTypes.Add(argument.TargetType ?? string.Empty);
        }

        return $"({string.Join(',', parameterTypes)})";
    }

    private static bool ShouldBeIgnored(string? namePart)
    {
        // Null, or "N/A" in any case, is ignored.
        return namePart == null || namePart.Equals("N/A", StringComparison.InvariantCultureIgnoreCase);
    }

    private bool IsValidCallerName(Reference reference)
    {
        // Only exactly "N/A" is rejected, which is case-sensitive, unlike ShouldBeIgnored.
        return reference.CallerCodeUnitFullName != "N/A";
    }

    // ─────────────────────────────────────────────────────────────────────────
    // Script-file dependency sync
    // ─────────────────────────────────────────────────────────────────────────

    private void ResyncScriptDependencies()
    {
        // Every script file that has object references, missing references or both is visited
        // once. Names are compared ignoring case.
        IEnumerable<string> scriptFileNames = scriptObjectReferences.Keys
            .Concat(scriptMissingReferences.Keys)
            .Distinct(StringComparer.OrdinalIgnoreCase);

        List<(string Id, List<Dependency> Dependencies)> scriptDependencyUpdates = [];

        foreach (string fileName in scriptFileNames)
        {
            // Scripts match the changed paths ignoring case, unlike the unit filter in
            // LoadCodeUnitsFromPaths.
            if (changedConvertedPaths != null && !changedConvertedPaths.Any(c => string.Equals(RegistryResyncOperations.GetCacheKey(c), RegistryPath.ComparisonKey(fileName), StringComparison.OrdinalIgnoreCase)))
                continue;

            // The file name from the reference index is used directly as the converted path to
            // look up.
            CodeUnit? scriptCodeUnit = resyncOperations.GetCodeUnitFromConvertedPath(fileName);
            if (scriptCodeUnit == null || string.IsNullOrEmpty(scriptCodeUnit.Id))
            {
                logger.LogDebug("[CUR] No registry entry found for script file {FileName}. Skipping.", fileName);
                continue;
            }

            // This loop only owns dependency updates for scripts. Other unit kinds
            // are skipped here and synced by their own pass.
            if (scriptCodeUnit.Kind != CodeUnitKind.Script)
            {
                logger.LogDebug("[CUR] Skipping script-dep refresh for non-script unit {Id} ({FileName}); its dependencies are managed by Pass 2.",
                    scriptCodeUnit.Id, fileName);
                continue;
            }

            // Missing entries are created one at a time, before the dependencies are built, so
            // their new ids resolve in GroupDependencies below. Deduplication here ignores case
            // ordinally rather than using the comparer.
            if (scriptMissingReferences.TryGetValue(fileName, out List<Reference>? missingRefs))
            {
                List<Reference> deduplicatedMissing = missingRefs
                    .GroupBy(r => r.ReferencedElementFullName, StringComparer.OrdinalIgnoreCase)
                    .Select(g => g.First())
                    .ToList();

                foreach (var reference in deduplicatedMissing)
                    TryEnsureMissingCodeUnitExists(reference);
            }

            // Each visited script gets a dependency list. The list is written even when none of
            // its references resolve to an id.
            List<Dependency> scriptDeps = [];

            if (scriptObjectReferences.TryGetValue(fileName, out var grouped))
                scriptDeps.AddRange(GroupDependencies(grouped, isMissing: false));

            if (scriptMissingReferences.TryGetValue(fileName, out var groupedMissing))
                scriptDeps.AddRange(GroupDependencies(groupedMissing, isMissing: true));

            scriptDependencyUpdates.Add((scriptCodeUnit.Id, scriptDeps));
        }

        // Nothing is written when no script qualified.
        if (scriptDependencyUpdates.Count > 0)
        {
            resyncOperations.UpdateDependenciesBatch(scriptDependencyUpdates);
            logger.LogInformation("[CUR] Updated dependencies for {Count} script code unit(s).", scriptDependencyUpdates.Count);
        }
    }

    private void TrackPackageMembership(string fullName, CodeUnit codeUnit)
    {
        var source = codeUnit.Source;
        // A unit without a source or an id registers nothing, so path units are skipped here.
        if (source == null || string.IsNullOrEmpty(codeUnit.Id))
            return;

        if (!string.IsNullOrEmpty(source.Name))
        {
            var sourceKey = BuildSourceKey(comparer, source.Database, source.Schema, source.Name);
            // The first id per source key is kept. BuildDependencyUpdate looks parents up by this
            // key.
            sourceKeyToRegistryId.TryAdd(sourceKey, codeUnit.Id);
        }

        // A unit declaring a package is recorded as that package's member. The parent id is
        // resolved later, once every unit has been loaded.
        if (!string.IsNullOrEmpty(source.Package))
        {
            packageParentByFullName.TryAdd(fullName,
                new PackageParentInfo(source.Database, source.Schema, source.Package));
        }
    }

    private static string BuildSourceKey(IdentifierNameComparer comparer, string? database, string? schema, string name)
    {
        // The three parts are canonicalized and joined by dots.
        return $"{comparer.Canonicalize(database)}.{comparer.Canonicalize(schema)}.{comparer.Canonicalize(name)}";
    }

    private sealed record PackageParentInfo(string? Database, string? Schema, string PackageName);
}
