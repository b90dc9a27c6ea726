/*
 * Keeps a code unit registry in step with an assessment run. It opens or creates the registry,
 * mirrors its units in in-memory indexes, writes new or changed units, and then writes dependency
 * and planning data onto them. LoadExistingUnitsCache fills the indexes that FindExisting,
 * FindExistingTolerant and the path and target lookups read. UpsertAndTrack,
 * TrackAndRemoveUnchanged and UpsertBatchAndTrack record each assigned id under the caller's
 * object id in registryIds and refresh those indexes through TrackUpsertedEntry.
 * LoadReferencesCache groups the reference calculator's results by resolved key, so that
 * UpdateDependenciesBatch can turn each tracked name's references, UDF links, package parent and
 * table creators into dependencies. Name keys are compared with the IdentifierNameComparer, while
 * registry ids are compared ordinally.
 */
using System.Collections.Concurrent;
using Miberia.Snow.Configuration;
using Miberia.Snow.Constants;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment.Signatures;
using Miberia.Snow.TopLevelObjects;
using SnowFlake.Common.Script.Ast;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Writes assessment data to the code unit registry (.scai/registry.scai).
/// </summary>
public sealed class RegistryOperations : IDisposable
{
    /// <summary>
    /// Relation type set by CollectDependencies on the dependency from a package member to its
    /// package's unit.
    /// </summary>
    public const string BelongsToRelationType = "belongs_to";
    /// <summary>
    /// Relation type set by GroupDependencies when an unresolved table access is bound to the
    /// single procedure that creates that table.
    /// </summary>
    public const string TempTableRelationType = "temp_table";
    private readonly ILogger logger;
    private readonly IObjectReferenceCalculator referenceCalculator;
    private readonly IdentifierNameComparer comparer;
    /// <summary>
    /// Registry units grouped by BuildSourceKey. It holds a list because overloads and duplicate
    /// spellings share one source key. LoadExistingUnitsCache rebuilds it from the registry.
    /// </summary>
    private readonly ConcurrentDictionary<string, List<CodeUnit>> existingUnitsCache = new();
    /// <summary>
    /// Object id to registry id. UpdateDependenciesBatch walks this map, and
    /// FindDependencyRegistryId consults it first. Later writes for the same object id replace
    /// earlier ones.
    /// </summary>
    private readonly ConcurrentDictionary<string, string> registryIds;
    /// <summary>
    /// Fallback ids for units tracked as unchanged. TryAdd keeps the first id per object id, and it
    /// is consulted only after registryIds.
    /// </summary>
    private readonly ConcurrentDictionary<string, string> unchangedUnitIds;
    /// <summary>
    /// Package member alias to registry id. The value becomes an empty string once two different
    /// ids claim the same alias, and FindDependencyRegistryId treats that as no match.
    /// </summary>
    private readonly ConcurrentDictionary<string, string> dependencyAliases;
    // Registry ids of the units that are real entries, not `missing` stand-ins.
    private readonly ConcurrentDictionary<string, byte> realUnitIds;
    private readonly ConcurrentDictionary<string, byte> parameterizedReferenceFullNames;
    /// <summary>
    /// Registry ids of UDFs, keyed by the object id of the unit that uses them. The lists hold no
    /// duplicates, and CollectDependencies adds them as non-missing dependencies.
    /// </summary>
    private readonly ConcurrentDictionary<string, List<string>> udfDependenciesCache = new();
    /// <summary>
    /// Package members' parent package coordinates, keyed by object id. Only the first TryAdd per
    /// object id is kept.
    /// </summary>
    private readonly ConcurrentDictionary<string, PackageParentInfo> packageParentCache = new();
    /// <summary>
    /// Registry ids already given to an overload entry. LoadExistingUnitsCache does not clear this
    /// set, so a claim holds across batches and two overloads never receive the same id.
    /// </summary>
    private readonly HashSet<string> claimedUnitIds = new(StringComparer.Ordinal);
    /// <summary>
    /// Overload entries set aside when UpsertBatchAndTrack runs with deferFallbacks.
    /// UpsertDeferredOverloads drains them.
    /// </summary>
    private readonly List<(string objectId, CodeUnit entry)> deferredOverloads = [];
    /// <summary>
    /// Source key to registry id. It is used to find a package's unit id when a member's belongs-to
    /// dependency is built.
    /// </summary>
    private readonly ConcurrentDictionary<string, string> sourceKeyToRegistryId;
    /// <summary>
    /// Real object units under the key "schema.name", built from canonicalized parts.
    /// </summary>
    private readonly ConcurrentDictionary<string, List<CodeUnit>> realObjectsBySchemaAndName;
    /// <summary>
    /// Real object units under their canonicalized name alone. Used when a reference carries no
    /// schema.
    /// </summary>
    private readonly ConcurrentDictionary<string, List<CodeUnit>> realObjectsByName;
    /// <summary>
    /// Real units by RegistryPath.ComparisonKey of their source path. For a shared path the last
    /// unit seen wins.
    /// </summary>
    private readonly ConcurrentDictionary<string, CodeUnit> existingUnitsByPath = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Real units that have a target but no source, keyed by BuildSourceKey over the target's
    /// parts.
    /// </summary>
    private readonly ConcurrentDictionary<string, CodeUnit> existingUnitsByTarget = new();
    private readonly Miberia.Snow.Assessment.Mapping.DatabaseSpellingResolver databaseSpellingResolver;
    private readonly HashSet<string> scriptFilePaths;
    private readonly IFileChecksumComputer checksumComputer;
    private readonly IProcedureCreatedTableCalculator procedureCreatedTables;
    /// <summary>
    /// Resolved object references grouped by the caller's resolved key. It stays empty until
    /// LoadReferencesCache runs, so dependencies written before then contain no references.
    /// </summary>
    private Dictionary<string, List<Reference>> referencesCache;
    private Dictionary<string, List<Reference>> missingReferenceCache;
    private Dictionary<string, HashSet<string>> tableCreatorKeys;
    private Registry registry;

    public const string ValidationErrorKey = "RegistryValidationError";
    public const string ValidationWarningKey = "RegistryValidationWarning";
    public const string WriteErrorKey = "RegistryWriteError";
    public const string OpenErrorMessage = "Error opening the code unit registry.";

    /// <summary>
    /// Only the registry-independent state is set up here; TryOpenOrInit must run before any lookup
    /// or write that touches the registry. When the optional calculators are null, there are no
    /// script paths (every "N/A" caller is rejected), checksums come from
    /// RegistryFileChecksumComputer, and no table creators are known.
    /// </summary>
    public RegistryOperations(
        ILogger logger, 
        IObjectReferenceCalculator referenceCalculator, 
        SqlSymbolKeyFactory keyFactory,
        IScriptCalculator scriptCalculator = null,
        IFileChecksumComputer checksumComputer = null,
        IProcedureCreatedTableCalculator procedureCreatedTables = null)
    {
        this.logger = logger;
        this.referenceCalculator = referenceCalculator;
        this.comparer = new IdentifierNameComparer(keyFactory);
        this.databaseSpellingResolver = new(comparer);
        // Name-keyed maps use the identifier comparer, so spellings it considers equal share one
        // entry.
        this.registryIds = new ConcurrentDictionary<string, string>(this.comparer);
        this.unchangedUnitIds = new ConcurrentDictionary<string, string>(this.comparer);
        this.dependencyAliases = new ConcurrentDictionary<string, string>(this.comparer);
        this.realUnitIds = new ConcurrentDictionary<string, byte>(StringComparer.Ordinal);
        this.parameterizedReferenceFullNames = new ConcurrentDictionary<string, byte>(this.comparer);
        this.sourceKeyToRegistryId = new ConcurrentDictionary<string, string>(this.comparer);
        // Ordinal is enough here because IndexRealObjectSuffixes canonicalizes every key before
        // inserting it.
        this.realObjectsBySchemaAndName = new ConcurrentDictionary<string, List<CodeUnit>>(StringComparer.Ordinal);
        this.realObjectsByName = new ConcurrentDictionary<string, List<CodeUnit>>(StringComparer.Ordinal);
        this.referencesCache = new Dictionary<string, List<Reference>>(this.comparer);
        this.missingReferenceCache = new Dictionary<string, List<Reference>>(this.comparer);
        this.tableCreatorKeys = new Dictionary<string, HashSet<string>>(this.comparer);
        this.procedureCreatedTables = procedureCreatedTables;
        this.scriptFilePaths = BuildScriptFilePathSet(scriptCalculator);
        this.checksumComputer = checksumComputer ?? new RegistryFileChecksumComputer();
    }

    /// <summary>
    /// Collects the normalized file paths of every script item so that IsAcceptedCaller can match a
    /// reference's file name case-insensitively. Items with an empty path are skipped.
    /// </summary>
    private static HashSet<string> BuildScriptFilePathSet(IScriptCalculator scriptCalculator)
    {
        var paths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        if (scriptCalculator is null)
        {
            return paths;
        }
        foreach (ScriptItem item in scriptCalculator.ScriptItems.Values)
        {
            if (!string.IsNullOrEmpty(item.FilePath))
            {
                paths.Add(Miberia.Snow.Assessment.MidwayMapping.MidwayMappingHelper.NormalizePath(item.FilePath));
            }
        }
        return paths;
    }

    public Registry Registry => registry;
    public IEqualityComparer<string> NameComparer => comparer;

    public bool ExistingUnitsCacheIsEmpty => existingUnitsCache.IsEmpty;

    /// <summary>
    /// Returns false and logs the exception when both opening and initializing fail. In that case
    /// the registry field keeps whatever value it had before.
    /// </summary>
    public bool TryOpenOrInit(string path)
    {
        try
        {
            registry = OpenOrInit(path);
            return true;
        }
        catch (Exception e)
        {
            logger.LogError(e, "[CUR] {Message} {Reason}", OpenErrorMessage, e.Message);
            return false;
        }
    }

    /// <summary>
    /// Rebuilds every registry-backed index from a fresh FindAll. Upsert paths call it again after
    /// batch writes so that newly assigned ids become visible. It does nothing while no registry is
    /// open.
    /// </summary>
    public void LoadExistingUnitsCache()
    {
        if (registry == null)
        {
            return;
        }

        // All indexes are cleared first so that units removed or re-keyed in the registry leave no
        // stale entries. claimedUnitIds is left untouched.
        existingUnitsCache.Clear();
        realUnitIds.Clear();
        sourceKeyToRegistryId.Clear();
        existingUnitsByPath.Clear();
        existingUnitsByTarget.Clear();
        realObjectsBySchemaAndName.Clear();
        realObjectsByName.Clear();

        var allUnits = registry.FindAll().ToList();
        // Only non-missing units are handed to the spelling resolver.
        databaseSpellingResolver.Claim(allUnits.Where(unit => unit.IsMissing != true));

        foreach (var unit in allUnits)
        {
            var sourceKey = BuildSourceKey(unit.Source?.Database, unit.Source?.Schema, unit.Source?.Package, unit.Source?.Name);
            if (existingUnitsCache.TryGetValue(sourceKey, out var list))
            {
                list.Add(unit);
            }
            else
            {
                existingUnitsCache[sourceKey] = [unit];
            }
            if (unit.Id != null)
            {
                // TryAdd keeps the first unit's id when several units share a source key.
                sourceKeyToRegistryId.TryAdd(sourceKey, unit.Id);
                if (unit.IsMissing != true)
                {
                    realUnitIds.TryAdd(unit.Id, 0);
                }
            }

            var path = unit.Files?.Source?.Path;
            if (!string.IsNullOrEmpty(path) && unit.IsMissing != true)
            {
                existingUnitsByPath[RegistryPath.ComparisonKey(path)] = unit;
            }

            if (unit.Source is null && !string.IsNullOrEmpty(unit.Target?.Name) && unit.IsMissing != true)
            {
                var targetKey = BuildSourceKey(unit.Target.Database, unit.Target.Schema, null, unit.Target.Name);
                existingUnitsByTarget[targetKey] = unit;
            }

            IndexRealObjectSuffixes(unit);
        }
    }

    /// <summary>
    /// Indexes every real object unit by its name and, when it has a schema, by its schema and name.
    /// A <c>missing</c> stand-in is never indexed.
    /// </summary>
    private void IndexRealObjectSuffixes(CodeUnit unit)
    {
        if (unit.Kind != CodeUnitKind.Object || unit.IsMissing == true)
        {
            return;
        }

        var canonicalName = comparer.Canonicalize(unit.Source?.Name);
        if (string.IsNullOrEmpty(canonicalName))
        {
            return;
        }

        AddToBucket(realObjectsByName, canonicalName, unit);

        var canonicalSchema = comparer.Canonicalize(unit.Source?.Schema);
        if (!string.IsNullOrEmpty(canonicalSchema))
        {
            AddToBucket(realObjectsBySchemaAndName, SchemaNameKey(canonicalSchema, canonicalName), unit);
        }
    }

    private static string SchemaNameKey(string schema, string name) => schema + "." + name;

    private static void AddToBucket(
        ConcurrentDictionary<string, List<CodeUnit>> index,
        string key,
        CodeUnit unit)
    {
        // Appends to the existing bucket; otherwise starts a one-element list under the key.
        if (index.TryGetValue(key, out var bucket))
        {
            bucket.Add(unit);
        }
        else
        {
            index[key] = [unit];
        }
    }

    /// <summary>
    /// Must run before UpdateDependenciesBatch. Each reference is filed under the first key any
    /// resolver gives it, and references no resolver can key are dropped.
    /// </summary>
    public void LoadReferencesCache(IEnumerable<Miberia.Snow.Assessment.Resolvers.IReferenceKeyResolver> resolvers)
    {
        // The resolvers are materialized once because ResolveKey walks them for every reference in
        // three queries.
        var resolverList = resolvers as IList<Miberia.Snow.Assessment.Resolvers.IReferenceKeyResolver> ?? resolvers.ToList();

        // Keys that the comparer treats as equal are merged into one list.
        referencesCache = referenceCalculator.GetObjectReferences(false)
            .Select(item => (Reference: item, Key: ResolveKey(item, resolverList)))
            .Where(x => x.Key != null)
            .GroupBy(x => x.Key!, comparer)
            .ToDictionary(group => group.Key, group => group.Select(x => x.Reference).ToList(), comparer);

        missingReferenceCache = referenceCalculator.GetMissingReferences(false)
            .Select(item => (Reference: item, Key: ResolveKey(item, resolverList)))
            .Where(x => x.Key != null)
            .GroupBy(x => x.Key!, comparer)
            .ToDictionary(group => group.Key, group => group.Select(x => x.Reference).ToList(), comparer);

        // The creators of each table, keyed by the created table's name.
        tableCreatorKeys = (procedureCreatedTables?.GetCreations() ?? [])
            .Select(item => (Reference: item, Key: ResolveKey(item, resolverList)))
            .Where(x => x.Key != null)
            .GroupBy(x => x.Reference.ReferencedElementFullName, comparer)
            .ToDictionary(group => group.Key, group => group.Select(x => x.Key!).ToHashSet(comparer), comparer);
    }

    /// <summary>
    /// Resolver order decides the key: the first non-null result wins, and null means no resolver
    /// recognized the reference.
    /// </summary>
    private static string ResolveKey(Reference reference, IList<Miberia.Snow.Assessment.Resolvers.IReferenceKeyResolver> resolvers)
    {
        foreach (var resolver in resolvers)
        {
            var key = resolver.Resolve(reference);
            if (key != null)
            {
                return key;
            }
        }
        return null;
    }

    /// <summary>
    /// An empty path returns null rather than being looked up.
    /// </summary>
    public CodeUnit FindExistingByPath(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }
        return existingUnitsByPath.GetValueOrDefault(RegistryPath.ComparisonKey(path));
    }

    /// <summary>
    /// A target without a name returns null.
    /// </summary>
    public CodeUnit FindExistingByTarget(Target target)
    {
        if (string.IsNullOrEmpty(target?.Name))
        {
            return null;
        }
        var key = BuildSourceKey(target.Database, target.Schema, null, target.Name);
        return existingUnitsByTarget.GetValueOrDefault(key);
    }

    /// <summary>
    /// Finds the existing unit for a source identity. Database and schema are normalized before the
    /// key is built. With several candidates it narrows the choice by signature, then by asking the
    /// registry, then by path. When a path is given but no candidate's path ends with it, the
    /// result is null, not the first candidate.
    /// </summary>
    public CodeUnit FindExisting(string database, string schema, string package, string name, string path = null, Signature signature = null)
    {
        database = Miberia.Snow.Assessment.Mapping.SourceNameNormalizer.Normalize(database);
        schema = Miberia.Snow.Assessment.Mapping.SourceNameNormalizer.Normalize(schema);

        var sourceKey = BuildSourceKey(database, schema, package, name);

        if (!existingUnitsCache.TryGetValue(sourceKey, out var candidates))
        {
            return null;
        }

        // A single candidate is returned without checking its signature or path.
        if (candidates.Count == 1)
        {
            return candidates.FirstOrDefault();
        }

        if (signature != null)
        {
            var signatureMatches = candidates
                .Where(unit => SourceSignature.Matches(unit.Signature, signature))
                .ToList();

            // Exactly one signature match wins; zero or several matches fall through to the
            // registry query.
            if (signatureMatches.Count == 1)
            {
                return signatureMatches[0];
            }

            // A probe carrying only the source identity and signature is handed to the registry's
            // own object match. Its first result is taken.
            var probe = new CodeUnit
            {
                Source = new Snowflake.SnowConvert.CodeUnitRegistry.Source
                {
                    Database = database,
                    Schema = schema,
                    Package = package,
                    Name = name,
                },
                Signature = signature,
            };
            var match = registry.FindByObject(probe, null).FirstOrDefault();
            if (match != null)
            {
                return match;
            }
        }

        if (path != null)
        {
            // Suffix match: a stored path "in/a/b.sql" matches path "b.sql" when both comparison
            // keys end that way. The first such candidate in cache order is returned.
            var pathKey = RegistryPath.ComparisonKey(path);
            return candidates.FirstOrDefault(u =>
                RegistryPath.ComparisonKey(u.Files?.Source?.Path)
                    .EndsWith(pathKey, StringComparison.Ordinal));
        }

        return candidates.FirstOrDefault();
    }

    /// <summary>
    /// Resolves a reference to an existing registry entry, tolerating under-qualified references. When
    /// no real unit matches the exact source key, a single real unit filed under the reference's schema
    /// and name (or name alone) is taken. An ambiguous match is logged and left unresolved; the exact
    /// lookup's result, possibly a `missing` stand-in, is returned instead.
    /// </summary>
    public CodeUnit FindExistingTolerant(Reference reference)
        => FindExistingTolerant(
            reference.ReferencedElementDatabase,
            reference.ReferencedElementSchema,
            reference.ReferencedElementName,
            reference.RelationType);

    public CodeUnit FindExistingTolerant(string database, string schema, string name, string relationType = null)
    {
        var exact = FindExisting(database, schema, null, name, null, null);
        if (exact is { IsMissing: not true })
        {
            return exact;
        }

        var normalizedDatabase = Miberia.Snow.Assessment.Mapping.SourceNameNormalizer.Normalize(database);
        var normalizedSchema = Miberia.Snow.Assessment.Mapping.SourceNameNormalizer.Normalize(schema);
        var canonicalDatabase = comparer.Canonicalize(normalizedDatabase);
        var canonicalSchema = comparer.Canonicalize(normalizedSchema);
        var canonicalName = comparer.Canonicalize(name);
        // Without a name there is no key to search by, so the exact result stands.
        if (string.IsNullOrEmpty(canonicalName))
        {
            return exact;
        }

        var candidates = FindSuffixCandidates(canonicalSchema, canonicalName, canonicalDatabase);

        // An object-access reference with no database whose name itself holds two parts is retried
        // with its schema read as the database and the name split into schema and name.
        if (candidates.Count == 0
            && relationType is not null
            && RelationAccessRelationTypes.Contains(relationType)
            && string.IsNullOrEmpty(canonicalDatabase)
            && !string.IsNullOrEmpty(canonicalSchema)
            && comparer.TrySplitTwoPart(name, out var rawSchema, out var rawName)
            && !realObjectsBySchemaAndName.ContainsKey(SchemaNameKey(canonicalSchema, rawSchema)))
        {
            candidates = FindSuffixCandidates(rawSchema, rawName, canonicalSchema);
        }

        if (candidates.Count == 1)
        {
            // Exactly one candidate is taken as the match.
            return candidates[0];
        }

        if (candidates.Count > 1)
        {
            logger.LogWarning(
                "Ambiguous under-qualified reference '{Reference}': {Count} registered objects match it ({Candidates}). Leaving it unresolved — binding one would be a guess.",
                BuildDisplayName(normalizedDatabase, normalizedSchema, name),
                candidates.Count,
                string.Join(", ", candidates.Select(candidate => candidate.Source?.CanonicalName ?? string.Empty)));
        }

        // No candidate, or an ambiguous match: keep the exact lookup's result.
        return exact;
    }

    /// <summary>
    /// Real registry units filed under the reference's schema and name (or under the name alone when
    /// there is no schema). When a database is given, units carrying that database are preferred;
    /// failing that, units with no database or the default placeholder database match.
    /// </summary>
    private List<CodeUnit> FindSuffixCandidates(
        string canonicalSchema,
        string canonicalName,
        string canonicalDatabase)
    {
        // A missing schema selects the name-only index, so "T" can match objects named T in any
        // schema.
        var index = string.IsNullOrEmpty(canonicalSchema) ? realObjectsByName : realObjectsBySchemaAndName;
        var key = string.IsNullOrEmpty(canonicalSchema)
            ? canonicalName
            : SchemaNameKey(canonicalSchema, canonicalName);

        if (!index.TryGetValue(key, out var bucket))
        {
            return [];
        }

        if (string.IsNullOrEmpty(canonicalDatabase))
        {
            // With no database to filter on, the whole bucket is returned, which may be several
            // units.
            return bucket;
        }

        // Example: for database "sales", units filed under "sales" are preferred. Only when none
        // exist do units with no database or the defaultdb placeholder qualify. Units under
        // another named database never match.
        var exactDatabaseMatches = bucket
            .Where(candidate => string.Equals(CanonicalDatabaseOf(candidate), canonicalDatabase, StringComparison.Ordinal))
            .ToList();
        if (exactDatabaseMatches.Count > 0)
        {
            return exactDatabaseMatches;
        }

        var placeholder = comparer.Canonicalize("defaultdb");
        return bucket
            .Where(candidate =>
            {
                var candidateDatabase = CanonicalDatabaseOf(candidate);
                return string.IsNullOrEmpty(candidateDatabase) || string.Equals(
                    candidateDatabase,
                    placeholder,
                    StringComparison.Ordinal);
            })
            .ToList();
    }

    private string CanonicalDatabaseOf(CodeUnit unit)
        => comparer.Canonicalize(Miberia.Snow.Assessment.Mapping.SourceNameNormalizer.Normalize(unit.Source?.Database));

    /// <summary>
    /// Skips empty parts. For example, (null, "dbo", "T") gives "dbo.T".
    /// </summary>
    private static string BuildDisplayName(string database, string schema, string name)
    {
        var parts = new List<string>(3);
        if (!string.IsNullOrEmpty(database))
        {
            parts.Add(database);
        }
        if (!string.IsNullOrEmpty(schema))
        {
            parts.Add(schema);
        }
        parts.Add(name);
        return string.Join('.', parts);
    }

    /// <summary>
    /// Upsert a CodeUnit and track it in all lookup caches.
    /// </summary>
    public string UpsertAndTrack(string objectId, CodeUnit entry)
    {
        // The entry's spelling is stored before the lookup.
        databaseSpellingResolver.Store([entry]);
        var existing = ResolveExistingForUpsert(entry);
        if (existing is not null)
        {
            // Reusing the existing id makes the upsert update that unit instead of adding a second
            // one.
            entry.Id = existing.Id;
        }
        var id = registry.Upsert(entry, RegistryWriteOptions.ChecksumAllOptions);
        // AddOrUpdate overwrites any earlier id mapped to this object id.
        registryIds.AddOrUpdate(objectId, id, (_, _) => id);
        entry.Id = id;
        TrackUpsertedEntry(objectId, entry, id);
        return id;
    }

    /// <summary>
    /// Tracks and removes entries whose source files haven't changed (UNCHANGED).
    /// Returns only the entries that actually changed (need upsert).
    /// </summary>
    public List<(string objectId, CodeUnit entry)> TrackAndRemoveUnchanged(
        IEnumerable<(string objectId, CodeUnit entry)> entries, string projectRoot)
    {
        // Changed or new entries are returned for the caller to upsert. Unchanged ones are tracked
        // here and left out.
        var result = new List<(string, CodeUnit)>();
        foreach (var (objectId, entry) in entries)
        {
            var existing = ResolveExistingForUpsert(entry);
            // An entry with no existing id, or whose source file differs, counts as changed.
            if (existing?.Id is null || !IsSourceUnchanged(existing, entry, projectRoot))
            {
                result.Add((objectId, entry));
            }
            else
            {
                // The id is claimed so that AssignExistingIds cannot hand it to another overload
                // later.
                entry.Id = existing.Id;
                claimedUnitIds.Add(existing.Id);
                registryIds.AddOrUpdate(objectId, existing.Id, (_, _) => existing.Id);
                // The stored unit, not the new entry, is tracked, so the indexes reflect what the
                // registry holds.
                TrackUpsertedEntry(objectId, existing, existing.Id);
            }
        }
        return result;
    }

    /// <summary>
    /// Unchanged means a real stored unit with a path and checksum, the same comparison path as the
    /// new entry, a file that resolves inside projectRoot and exists, and a checksum equal to the
    /// stored one, compared case-insensitively.
    /// </summary>
    private bool IsSourceUnchanged(CodeUnit existing, CodeUnit entry, string projectRoot)
    {
        var existingPath = existing.Files?.Source?.Path;
        var checksum = existing.Files?.Source?.Checksum;
        if (existing.IsMissing == true || string.IsNullOrEmpty(existingPath) || string.IsNullOrEmpty(checksum))
        {
            return false;
        }

        if (RegistryPath.ComparisonKey(existingPath) != RegistryPath.ComparisonKey(entry.Files?.Source?.Path))
        {
            return false;
        }

        // The trailing separator stops a sibling folder such as "root2" from passing the prefix
        // test for "root".
        var root = Path.TrimEndingDirectorySeparator(Path.GetFullPath(projectRoot)) + Path.DirectorySeparatorChar;
        var absolutePath = Path.GetFullPath(Path.Combine(root, existingPath));
        // A stored path such as "../x.sql" that resolves outside the root counts as changed.
        if (!absolutePath.StartsWith(root, StringComparison.OrdinalIgnoreCase) || !File.Exists(absolutePath))
        {
            return false;
        }

        return string.Equals(checksumComputer.ComputeOrNull(absolutePath), checksum, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Batch upserts CodeUnits and tracks all in lookup caches.
    /// </summary>
    public void UpsertBatchAndTrack(IEnumerable<(string objectId, CodeUnit entry)> entries, WriteOptions options = null, bool deferFallbacks = false)
    {
        // Upserts a batch with existing ids assigned first. Entries still without an id are looked
        // up again after a cache reload, and any that stay unfound are neither tracked nor added
        // to registryIds.
        var entryList = entries.ToList();
        databaseSpellingResolver.Store(entryList.Select(e => e.entry).ToList());
        // When deferFallbacks is set, overloads that need a fallback id are returned instead of
        // resolved.
        var deferred = AssignExistingIds(entryList, deferFallbacks);
        if (deferred.Count > 0)
        {
            // Overloads left unresolved are upserted later by UpsertDeferredOverloads.
            deferredOverloads.AddRange(deferred);
            // Reference equality removes exactly the deferred entry objects, even when another
            // entry compares equal.
            var deferredEntries = deferred.Select(d => d.entry).ToHashSet(ReferenceEqualityComparer.Instance);
            entryList = entryList.Where(e => !deferredEntries.Contains(e.entry)).ToList();
        }
        if (entryList.Count == 0)
        {
            return;
        }

        var writeOptions = options ?? RegistryWriteOptions.ChecksumAllOptions;
        var batchEntries = entryList.Select(e => e.entry);
        // Failures do not stop tracking; they are logged once the successful entries are tracked.
        var batchResult = registry.UpsertBatch(batchEntries, writeOptions);

        // After batch upsert, re-query to get assigned IDs for new entries
        if (entryList.Any(e => string.IsNullOrEmpty(e.entry.Id)))
        {
            // The reload runs only when a new entry still lacks an id, because it rebuilds every
            // index from the registry.
            LoadExistingUnitsCache();
        }

        foreach (var (objectId, entry) in entryList)
        {
            // Ids set before the write are kept; the others come from the reloaded indexes.
            var registryId = string.IsNullOrEmpty(entry.Id)
                ? ResolveExistingForUpsert(entry)?.Id
                : entry.Id;
            if (!string.IsNullOrEmpty(registryId))
            {
                entry.Id = registryId;
                registryIds.AddOrUpdate(objectId, registryId, (_, _) => registryId);
                TrackUpsertedEntry(objectId, entry, registryId);
            }
        }

        foreach (var failure in batchResult.Failed)
        {
            logger.LogError("Registry batch upsert failed for {Id}: {Message}", failure.Id, failure.Error?.Message ?? string.Empty);
        }
    }

    /// <summary>
    /// Upserts the overloads deferred by earlier batches, assigning them their ids.
    /// </summary>
    public void UpsertDeferredOverloads(WriteOptions options = null)
    {
        // The list is copied and cleared before the call, and the call runs without deferring, so
        // every deferred overload is resolved or left unassigned on this pass.
        var deferred = deferredOverloads.ToList();
        deferredOverloads.Clear();
        UpsertBatchAndTrack(deferred, options);
    }

    /// <summary>
    /// Assigns existing registry ids to the entries. An overload entry takes the id of its resolved
    /// unit when the signatures match and the id is not yet claimed. The remaining overloads are
    /// returned for later when <c>deferFallbacks</c> is set; otherwise, in source-parameter and path
    /// order, each takes its resolved unit's id if still unclaimed, or else the first unclaimed unit
    /// sharing its source key.
    /// </summary>
    private List<(string objectId, CodeUnit entry)> AssignExistingIds(
        List<(string objectId, CodeUnit entry)> entries,
        bool deferFallbacks)
    {
        // Non-overload entries take their resolved unit's id directly, even when another entry
        // already holds that id.
        var unresolved = new List<(string objectId, CodeUnit entry, CodeUnit real)>();
        foreach (var (objectId, entry) in entries)
        {
            var real = ResolveExistingForUpsert(entry);
            if (!IsOverloadEntry(entry))
            {
                if (real is not null)
                {
                    entry.Id = real.Id;
                }
                continue;
            }

            var id = real?.Id;
            // Add runs only after the signature check passes. It returns false for an
            // already-claimed id, which sends a second overload of the same unit to the fallback.
            if (id is not null && SourceSignature.Matches(real!.Signature, entry.Signature) && claimedUnitIds.Add(id))
            {
                entry.Id = id;
                continue;
            }

            unresolved.Add((objectId, entry, real));
        }

        if (deferFallbacks)
        {
            // Deferred entries carry no id yet; UpsertDeferredOverloads resolves them later with
            // fallbacks enabled.
            return unresolved.Select(item => (item.objectId, item.entry)).ToList();
        }

        // Sorting by parameter list and then path makes the fallback assignment the same from run
        // to run.
        foreach (var (_, entry, real) in unresolved
            .OrderBy(item => SourceParametersKey(item.entry), StringComparer.Ordinal)
            .ThenBy(item => RegistryPath.ComparisonKey(item.entry.Files?.Source?.Path), StringComparer.Ordinal))
        {
            var fallback = real;
            if (fallback?.Id is null || claimedUnitIds.Contains(fallback.Id))
            {
                // Falls back to the unclaimed unit with the lowest ordinal id under the same
                // source key. When none is left, entry.Id is not changed.
                fallback = SourceKeyBucket(entry)
                    .Where(candidate => candidate.Id is not null && !claimedUnitIds.Contains(candidate.Id))
                    .OrderBy(candidate => candidate.Id, StringComparer.Ordinal)
                    .FirstOrDefault();
            }
            var id = fallback?.Id;
            if (id is not null)
            {
                claimedUnitIds.Add(id);
                entry.Id = id;
            }
        }

        return [];
    }

    /// <summary>
    /// Any non-script entry with a source and a parameter list is treated as an overload, including
    /// one with zero arguments.
    /// </summary>
    private static bool IsOverloadEntry(CodeUnit entry) =>
        entry.Kind != CodeUnitKind.Script && entry.Source is not null && entry.Signature?.Parameters is not null;

    /// <summary>
    /// Arguments (a INT, b TEXT) give "a:INT;b:TEXT"; no arguments give an empty string.
    /// </summary>
    private static string SourceParametersKey(CodeUnit entry)
    {
        var arguments = entry.Signature?.Parameters?.Arguments ?? [];
        return string.Join(";", arguments.Select(a => a.Name + ":" + a.Type));
    }

    /// <summary>
    /// Database and schema are normalized just as FindExisting does, so the bucket matches what
    /// that method would search.
    /// </summary>
    private List<CodeUnit> SourceKeyBucket(CodeUnit entry)
    {
        var key = BuildSourceKey(
            Miberia.Snow.Assessment.Mapping.SourceNameNormalizer.Normalize(entry.Source?.Database),
            Miberia.Snow.Assessment.Mapping.SourceNameNormalizer.Normalize(entry.Source?.Schema),
            entry.Source?.Package,
            entry.Source?.Name);
        return existingUnitsCache.TryGetValue(key, out var bucket) ? bucket : [];
    }

    /// <summary>
    /// Creates CodeUnit entries for missing references.
    /// Called in Phase 3b as safety net for references where upsert skipped due to project root filter.
    /// </summary>
    public void CreateBatchMissingEntries(IEnumerable<Reference> references)
    {
        var newEntries = new List<(string fullName, CodeUnit entry)>();

        foreach (var reference in references)
        {
            if (parameterizedReferenceFullNames.ContainsKey(reference.ReferencedElementFullName))
            {
                continue;
            }

            var database = reference.ReferencedElementDatabase;
            var schema = reference.ReferencedElementSchema;
            var name = reference.ReferencedElementName;

            var existing = FindExisting(database, schema, null, name);
            if (existing is not null)
            {
                registryIds.AddOrUpdate(reference.ReferencedElementFullName, existing.Id, (_, _) => existing.Id);
                continue;
            }

            // An ETL process reference that resolves tolerantly to a real unit needs no stand-in.
            if (IsEtlProcessCaller(reference) && FindExistingTolerant(reference) is { IsMissing: not true })
            {
                continue;
            }

            newEntries.Add((reference.ReferencedElementFullName, new CodeUnit
            {
                IsMissing = true,
                Kind = CodeUnitKind.Object,
                Source = new Snowflake.SnowConvert.CodeUnitRegistry.Source
                {
                    Database = Miberia.Snow.Assessment.Mapping.SourceNameNormalizer.Normalize(database),
                    Schema = Miberia.Snow.Assessment.Mapping.SourceNameNormalizer.Normalize(schema),
                    Name = name,
                    ObjectType = ObjectType.External,
                },
                CodeStatus = new()
                {
                    Assessment = new()
                    {
                        Status = OperationStatus.CannotBeProcessed,
                    },
                },
            }));
        }

        if (newEntries.Count == 0)
        {
            return;
        }

        var batchEntries = newEntries.Select(e => e.entry).ToList();
        databaseSpellingResolver.Store(batchEntries);
        var batchResult = registry.UpsertBatch(batchEntries, RegistryWriteOptions.ChecksumAllOptions);

        // Re-query to get assigned IDs
        LoadExistingUnitsCache();

        foreach (var (fullName, entry) in newEntries)
        {
            var created = FindExisting(entry.Source?.Database, entry.Source?.Schema, null, entry.Source?.Name ?? string.Empty);
            if (!string.IsNullOrEmpty(created?.Id))
            {
                registryIds.AddOrUpdate(fullName, created.Id, (_, _) => created.Id);
            }
        }

        foreach (var failure in batchResult.Failed)
        {
            logger.LogError("Registry batch create (missing ref) failed for {Id}: {Message}", failure.Id, failure.Error?.Message ?? string.Empty);
        }
    }

    /// <summary>
    /// The caller string must match exactly, including case.
    /// </summary>
    private static bool IsEtlProcessCaller(Reference reference) =>
        string.Equals(reference.CallerCodeUnit, "ETL PROCESS", StringComparison.Ordinal);

    /// <summary>
    /// Updates dependencies for all finalized units in a single batch.
    /// Called once after all phases complete, when registryIds contains the final IDs
    /// from any re-upserts that assigned new IDs after initial upsert.
    /// </summary>
    public void UpdateDependenciesBatch() => UpdateDependenciesBatch(RegistryWriteOptions.ChecksumConvertedOptions);

    /// <summary>
    /// Updates dependencies for finalized units in a single batch with the given write options.
    /// </summary>
    public void UpdateDependenciesBatch(WriteOptions options)
    {
        // Several object ids can share one registry id, for example a reference full name mapped
        // to an existing unit. Their dependencies are collected in ordinal name order and combined
        // through RegistryDependencyFilter.MergeById, giving one update per id.
        var updates = registryIds
            .GroupBy(pair => pair.Value, pair => pair.Key, StringComparer.Ordinal)
            .Select(group => (
                id: group.Key,
                values: (IDictionary<string, object>)new Dictionary<string, object>
                {
                    ["dependencies"] = new Dependencies
                    {
                        DependsOn = RegistryDependencyFilter.MergeById(
                            group.Order(StringComparer.Ordinal).SelectMany(CollectDependencies)),
                    },
                })).ToList();

        if (updates.Count == 0)
        {
            return;
        }

        var batchResult = registry.UpdateBatch(updates, options);
        foreach (var failure in batchResult.Failed)
        {
            logger.LogError("Registry batch dependency update failed for {Id}: {Message}", failure.Id, failure.Error?.Message ?? string.Empty);
        }
    }

    /// <summary>
    /// Duplicate ids keep their highest rank: ranks 2 and 5 for one id produce a single update with
    /// rank 5.
    /// </summary>
    public void UpdatePlanningBatch(IEnumerable<(string registryId, int topologicalRank)> planningUpdates)
    {
        var updates = planningUpdates
            .GroupBy(entry => entry.registryId, StringComparer.Ordinal)
            .Select(group => (
                id: group.Key,
                values: (IDictionary<string, object>)new Dictionary<string, object>
                {
                    ["planning"] = new Planning
                    {
                        TopologicalRank = group.Max(entry => entry.topologicalRank),
                    },
                }))
            .ToList();

        if (updates.Count == 0)
        {
            return;
        }

        // Planning updates pass null write options, unlike the other batch writes here.
        var batchResult = registry.UpdateBatch(updates, null);
        foreach (var failure in batchResult.Failed)
        {
            logger.LogError("Registry batch planning update failed for {Id}: {Message}", failure.Id, failure.Error?.Message ?? string.Empty);
        }
    }

    /// <summary>
    /// The first id recorded for an object id is kept; later calls do nothing.
    /// </summary>
    public void TrackUnchangedUnit(string objectId, string registryId)
    {
        unchangedUnitIds.TryAdd(objectId, registryId);
    }

    /// <summary>
    /// An entry without an id is ignored. Otherwise the unit is tracked as unchanged and, when it
    /// is a package member, under its dependency alias.
    /// </summary>
    public void TrackUnchangedUnit(string objectId, CodeUnit entry)
    {
        if (string.IsNullOrEmpty(entry.Id))
        {
            return;
        }

        TrackUnchangedUnit(objectId, entry.Id);
        TrackDependencyAlias(objectId, entry, entry.Id);
    }

    /// <summary>
    /// Returns null when the object id has never been mapped.
    /// </summary>
    public string FindRegistryId(string objectId) => registryIds.GetValueOrDefault(objectId);

    /// <summary>
    /// Adds the UDF id once per using unit; a repeated pair is ignored.
    /// </summary>
    public void AddUdfDependency(string codeUnitObjectId, string udfRegistryId)
    {
        udfDependenciesCache.AddOrUpdate(
            codeUnitObjectId,
            _ => [udfRegistryId],
            (_, existing) =>
            {
                if (!existing.Contains(udfRegistryId))
                {
                    existing.Add(udfRegistryId);
                }
                return existing;
            });
    }

    /// <summary>
    /// References whose full names the comparer treats as equal collapse to one. The longest
    /// spelling is kept, and ties go to the ordinally first.
    /// </summary>
    public IEnumerable<Reference> GetDeduplicatedMissingReferences() =>
        referenceCalculator.GetMissingReferences(false)
            .Where(IsAcceptedCaller)
            .GroupBy(entry => entry.ReferencedElementFullName, comparer)
            .Select(group => group
                .OrderByDescending(r => r.ReferencedElementFullName?.Length ?? 0)
                .ThenBy(r => r.ReferencedElementFullName, StringComparer.Ordinal)
                .First());

    /// <summary>
    /// A reference with a known caller is always kept. One with caller "N/A" is kept only when its
    /// file is one of the scripts collected at construction.
    /// </summary>
    private bool IsAcceptedCaller(Reference reference)
    {
        if (reference.CallerCodeUnitFullName != "N/A")
        {
            return true;
        }

        if (string.IsNullOrEmpty(reference.FileName))
        {
            return false;
        }

        var normalizedFile = Miberia.Snow.Assessment.MidwayMapping.MidwayMappingHelper.NormalizePath(reference.FileName);
        return scriptFilePaths.Contains(normalizedFile);
    }

    /// <summary>
    /// A warning is logged and recorded but never blocks the write. Only an error message with
    /// HasErrors set returns true.
    /// </summary>
    public static bool ShouldSkipRegistryWrite(RegistryValidationResult validation, ILogger logger, ISnowExecutionResult executionResult)
    {
        var warningMessage = validation.WarningMessage;
        if (!string.IsNullOrEmpty(warningMessage))
        {
            logger.LogWarning("{Message}", warningMessage);
            executionResult.TryAdd(ValidationWarningKey, warningMessage);
        }

        if (validation?.HasErrors == true && validation.ErrorMessage is { } errorMessage)
        {
            logger.LogError("{Message}", errorMessage);
            executionResult.TryAdd(ValidationErrorKey, errorMessage);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Records the failure under WriteErrorKey in addition to logging it.
    /// </summary>
    public static void ReportWriteError(Exception exception, ILogger logger, ISnowExecutionResult executionResult)
    {
        logger.LogError(exception, "[CUR] Error updating code unit registry. Message: {Message}", exception.Message);
        executionResult.TryAdd(WriteErrorKey, $"Error updating code unit registry: {exception.Message}");
    }

    public static string GetRelativeFolderPath(string registryRoot, string fullPath) =>
        RegistryPath.RelativeFrom(registryRoot, fullPath);

    /// <summary>
    /// An empty or null relative path is returned as is, with no folder prefix added.
    /// </summary>
    public static string BuildSourceFilePath(string inputFolderName, string relativePath) =>
        string.IsNullOrEmpty(relativePath) ? relativePath : RegistryPath.Combine(inputFolderName, relativePath);

    /// <summary>
    /// Stamps <see cref="Registration.Status"/> = <c>REGISTERED</c> and, when given,
    /// <see cref="Registration.SourceId"/>, creating the status objects as needed.
    /// </summary>
    public static void StampRegistration(CodeUnit entry, string sourceId)
    {
        entry.CodeStatus ??= new CodeStatus();
        entry.CodeStatus.Registration ??= new Registration();
        entry.CodeStatus.Registration.Status = OperationStatus.Registered;
        if (sourceId is not null)
        {
            entry.CodeStatus.Registration.SourceId = sourceId;
        }
    }

    public static string BuildConvertedFilePath(string outputFolderName, string relativePath) =>
        string.IsNullOrEmpty(relativePath) ? relativePath : RegistryPath.Combine(outputFolderName, relativePath);

    /// <summary>
    /// The extension is dropped: "a/b/x.sql" under "artifacts" gives the combination of
    /// "artifacts", "a/b" and "x".
    /// </summary>
    public static string BuildArtifactsFilePath(string artifactsFolderName, string relativePath)
    {
        if (string.IsNullOrEmpty(relativePath))
        {
            return relativePath;
        }
        var dir = Path.GetDirectoryName(relativePath) ?? string.Empty;
        var baseName = Path.GetFileNameWithoutExtension(relativePath);
        return RegistryPath.Combine(artifactsFolderName, dir, baseName);
    }

    /// <summary>
    /// Keeps only the folder part: "a/b/x.sql" gives the combination of "artifacts" and "a/b".
    /// </summary>
    public static string BuildArtifactsFolderPath(string artifactsFolderName, string relativePath)
    {
        if (string.IsNullOrEmpty(relativePath))
        {
            return relativePath;
        }
        var dir = Path.GetDirectoryName(relativePath) ?? string.Empty;
        return RegistryPath.Combine(artifactsFolderName, dir);
    }

    /// <summary>
    /// Setting the field to null makes a second Dispose do nothing and makes Registry return null
    /// afterwards.
    /// </summary>
    public void Dispose()
    {
        registry?.Dispose();
        registry = null;
    }

    // ========== Private Methods ==========

    private static Registry OpenOrInit(string path)
    {
        // Any exception from Open leads to Init at the same path. An exception from Init reaches
        // TryOpenOrInit.
        try
        {
            return Registry.Open(path);
        }
        catch
        {
            return Registry.Init(path);
        }
    }

    /// <summary>
    /// Gathers one name's dependencies from four sources: resolved references, missing references,
    /// UDF links and a package parent. Names absent from all four yield an empty list.
    /// </summary>
    private List<Dependency> CollectDependencies(string codeUnitFullName)
    {
        var dependencies = new List<Dependency>();

        if (referencesCache.TryGetValue(codeUnitFullName, out var existingRefs))
        {
            dependencies.AddRange(GroupDependencies(existingRefs, false, codeUnitFullName));
        }

        if (missingReferenceCache.TryGetValue(codeUnitFullName, out var missingRefs))
        {
            dependencies.AddRange(GroupDependencies(missingRefs, true, codeUnitFullName));
        }

        if (udfDependenciesCache.TryGetValue(codeUnitFullName, out var udfRegistryIds))
        {
            dependencies.AddRange(udfRegistryIds.Select(udfId => new Dependency
            {
                IsMissing = false,
                Id = udfId,
            }));
        }

        // A package member belongs to its package.
        if (packageParentCache.TryGetValue(codeUnitFullName, out var parent))
        {
            // The package's own unit is keyed with the package name in the name slot and no
            // package part, which matches how a package unit's source key is built.
            var parentAlias = BuildSourceKey(parent.Database, parent.Schema, null, parent.PackageName);
            var hasParentId = sourceKeyToRegistryId.TryGetValue(parentAlias, out var parentId);
            // When the package has no known id, the dependency is still written as missing with a
            // null id.
            dependencies.Add(new Dependency
            {
                IsMissing = !hasParentId,
                Id = parentId,
                RelationTypes = [BelongsToRelationType],
            });
        }

        return dependencies;
    }

    /// <summary>
    /// One dependency per distinct referenced name, with each relation type listed once. The
    /// results, including any with a null id, go through RegistryDependencyFilter.OmitWithoutId.
    /// </summary>
    private IEnumerable<Dependency> GroupDependencies(List<Reference> references, bool isMissing, string codeUnitFullName) =>
        RegistryDependencyFilter.OmitWithoutId(references
            .GroupBy(r => r.ReferencedElementFullName, comparer)
            .Select(group =>
            {
                var resolvedId = FindDependencyRegistryId(group.Key);

                if (resolvedId is null)
                {
                    // An unresolved object access to a table some procedure creates depends on that creator.
                    if (group.Any(reference => RelationAccessRelationTypes.Contains(reference.RelationType))
                        && FindTableCreatorRegistryId(group.Key, codeUnitFullName) is { } creatorId)
                    {
                        // The creator dependency replaces the unresolved reference entirely, so
                        // that reference leaves no missing entry.
                        return new Dependency { IsMissing = false, Id = creatorId, RelationTypes = [TempTableRelationType] };
                    }
                }

                var isGroupMissing = isMissing;
                // A reference from the missing list that resolves to a real unit's id is written
                // as not missing.
                if (resolvedId is not null && realUnitIds.ContainsKey(resolvedId))
                {
                    isGroupMissing = false;
                }

                return new Dependency
                {
                    IsMissing = isGroupMissing,
                    Id = resolvedId,
                    RelationTypes = group.Select(r => r.RelationType).Distinct().ToList()
                };
            }));

    /// <summary>
    /// Yields a creator id only when exactly one distinct creator resolves to an id and the reading
    /// unit is not itself one of the creators.
    /// </summary>
    private string FindTableCreatorRegistryId(string tableName, string codeUnitFullName)
    {
        if (!tableCreatorKeys.TryGetValue(tableName, out var creatorKeys))
        {
            return null;
        }

        var readerId = FindDependencyRegistryId(codeUnitFullName);
        var creatorIds = creatorKeys
            .Select(FindDependencyRegistryId)
            .OfType<string>()
            .Distinct(StringComparer.Ordinal)
            .Order(StringComparer.Ordinal)
            .ToList();

        // A procedure that both creates and reads a table gets no dependency on itself.
        if (creatorKeys.Contains(codeUnitFullName) || (readerId is not null && creatorIds.Contains(readerId)))
        {
            return null;
        }

        // Several creators make the choice ambiguous, so no creator dependency is written.
        if (creatorIds.Count > 1)
        {
            logger.LogWarning(
                "[CUR] {Reader} reads table {Table}, which {Count} procedures create; no dependency on its creator is written.",
                codeUnitFullName, tableName, creatorIds.Count);
            return null;
        }

        return creatorIds.FirstOrDefault();
    }

    /// <summary>
    /// Canonicalizes each part and drops empty ones before joining. Database null, schema "dbo",
    /// package null and name "T" give the canonical forms of dbo and T joined by a dot.
    /// </summary>
    private string BuildSourceKey(string database, string schema, string package, string name)
    {
        return string.Join('.', new[]
        {
            comparer.Canonicalize(database),
            comparer.Canonicalize(schema),
            comparer.Canonicalize(package),
            comparer.Canonicalize(name),
        }.Where(item => !string.IsNullOrEmpty(item)));
    }

    /// <summary>
    /// Tracks an upserted CodeUnit entry across all lookup caches.
    /// </summary>
    private void TrackUpsertedEntry(string objectId, CodeUnit entry, string registryId)
    {
        var alias = BuildSourceKey(entry.Source?.Database, entry.Source?.Schema, entry.Source?.Package, entry.Source?.Name);
        // Unlike the cache reload, a tracked upsert overwrites the key's id.
        sourceKeyToRegistryId.AddOrUpdate(alias, registryId, (_, _) => registryId);

        if (entry.IsMissing != true)
        {
            realUnitIds.TryAdd(registryId, 0);
        }

        // Only package members get a parent entry and a dependency alias.
        if (entry.Source?.Package is not null)
        {
            packageParentCache.TryAdd(objectId, new(entry.Source.Database, entry.Source.Schema, entry.Source.Package));
            TrackDependencyAlias(objectId, entry, registryId);
        }

        var path = entry.Files?.Source?.Path;
        if (!string.IsNullOrEmpty(path) && entry.IsMissing != true)
        {
            existingUnitsByPath.AddOrUpdate(RegistryPath.ComparisonKey(path), entry, (_, _) => entry);
        }

        if (entry.Source is null && !string.IsNullOrEmpty(entry.Target?.Name) && entry.IsMissing != true)
        {
            var targetKey = BuildSourceKey(entry.Target.Database, entry.Target.Schema, null, entry.Target.Name);
            existingUnitsByTarget.AddOrUpdate(targetKey, entry, (_, _) => entry);
        }

        if (entry.Kind == CodeUnitKind.Procedure)
        {
            parameterizedReferenceFullNames.TryAdd(objectId, 0);
        }
    }

    private void TrackDependencyAlias(string objectId, CodeUnit entry, string registryId)
    {
        var alias = BuildPackageMemberDependencyAlias(entry);
        if (entry.IsMissing == true || string.IsNullOrEmpty(alias) || comparer.Equals(objectId, alias))
        {
            return;
        }

        // Example: alias "D.S.P.F(INT)" mapped to id "a", then to "b", becomes an empty string. A
        // later "a" leaves it empty because the stored value no longer matches.
        dependencyAliases.AddOrUpdate(alias, registryId, (_, existingId) =>
            !string.Equals(existingId, registryId, StringComparison.Ordinal) ? string.Empty : existingId);
    }

    /// <summary>
    /// Looks in registryIds, then the unchanged units, then the aliases. An empty alias value
    /// counts as not found.
    /// </summary>
    private string FindDependencyRegistryId(string name) =>
        registryIds.GetValueOrDefault(name)
        ?? unchangedUnitIds.GetValueOrDefault(name)
        ?? (dependencyAliases.GetValueOrDefault(name) is { Length: > 0 } id ? id : null);

    private static string BuildPackageMemberDependencyAlias(CodeUnit entry)
    {
        var source = entry.Source;
        var arguments = entry.Signature?.Parameters?.Arguments;
        // An alias needs a package, a name and at least one argument, and every argument must have
        // a type.
        if (source is null
            || string.IsNullOrEmpty(source.Package)
            || string.IsNullOrEmpty(source.Name)
            || arguments is null
            || !arguments.Any()
            || arguments.Any(argument => string.IsNullOrEmpty(argument.Type)))
        {
            return null;
        }

        // Database D, schema S, package P, name F and argument types INT and TEXT give
        // "D.S.P.F(INT,TEXT)". Empty parts are left out.
        var packageMemberName = source.Name + "(" + string.Join(',', arguments.Select(argument => argument.Type ?? string.Empty)) + ")";
        var parts = new[] { source.Database, source.Schema, source.Package, packageMemberName };
        return string.Join('.', parts.Where(name => !string.IsNullOrEmpty(name)));
    }

    /// <summary>
    /// Scripts are matched by source path, source-less units by target, and all others by source
    /// identity with path and signature as tie-breakers.
    /// </summary>
    private CodeUnit ResolveExistingForUpsert(CodeUnit entry)
    {
        if (entry.Kind == CodeUnitKind.Script)
        {
            return FindExistingByPath(entry.Files?.Source?.Path);
        }
        if (entry.Source is null && !string.IsNullOrEmpty(entry.Target?.Name))
        {
            return FindExistingByTarget(entry.Target);
        }
        return FindExisting(
            entry.Source?.Database,
            entry.Source?.Schema,
            entry.Source?.Package,
            entry.Source?.Name,
            entry.Files?.Source?.Path,
            entry.Signature);
    }

    /// <summary>
    /// Relation types that count as object access. They allow the two-part retry in
    /// FindExistingTolerant and the creator dependency in GroupDependencies. Matching ignores case.
    /// </summary>
    private static readonly HashSet<string> RelationAccessRelationTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "TABLE USAGE",
        "VIEW USAGE",
        RelationKind.Call.GetFriendlyName(),
        "TABLE WRITE",
        "SELECT INTO",
        RelationKind.Merge.GetFriendlyName(),
        "DROP TABLE",
    };

    /// <summary>
    /// Coordinates of a member's package, read back in CollectDependencies.
    /// </summary>
    private sealed record PackageParentInfo(string Database, string Schema, string PackageName);
}
