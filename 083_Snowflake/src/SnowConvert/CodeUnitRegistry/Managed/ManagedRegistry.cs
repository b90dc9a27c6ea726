/*
 * Stores every code unit of a project as a JSON object inside one registry file. A ManagedRegistry
 * instance holds only paths and caches no units. Each read (GetById, FindAll, FindByObject and the
 * validation reports) reloads the file through Read without a lock. Each write parses and checks
 * its input first, then runs inside Mutate, which holds the lock file while it reloads, changes
 * the in-memory list and rewrites the file. Before a unit enters the list, it goes through Stamp
 * (file checksums), Touch (updatedAt) and CheckShape. Batch writes go through RunBatch, which
 * reports success or failure per item. The static binding and script IO checks need no registry at
 * all.
 */
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Snowflake.SnowConvert.CodeUnitRegistry;

/// <summary>
/// The code unit registry of one project, in managed code. The first commit calls a native library
/// "scai_state" for this (CodeUnitRegistry.g.cs) that the tree does not hold; Interop.Managed.cs routes
/// those calls here. The registry keeps every code unit as the JSON that <see cref="Registry"/> writes
/// (JsonOptions.Default), in one file under the project root, <c>.scai/registry/code-units.json</c>:
/// <c>{"schemaVersion": 1, "codeUnits": [ ... ]}</c>. Every write takes an exclusive lock file, reads
/// the current file, applies the change and replaces the file in one rename, so several processes can
/// share a project. Results use the JSON shapes the managed readers expect (BatchResult, ErrorInfo,
/// SourceCodeChanges, ValidationReport and ChecksumValidationReport in ImportResult.cs).
/// </summary>
internal sealed class ManagedRegistry
{
    /// <summary>
    /// This value is written as the file's schemaVersion on every save and given to newly inserted
    /// units. Read rejects any file that carries a higher value.
    /// </summary>
    internal const int CurrentSchemaVersion = 1;

    /// <summary>
    /// AcquireLock retries every 50 ms until this much time has passed, then gives up with
    /// LockError.
    /// </summary>
    private static readonly TimeSpan LockTimeout = TimeSpan.FromSeconds(30);

    private readonly string registryFile;
    private readonly string lockFile;

    private ManagedRegistry(string projectRoot)
    {
        // The full path is taken once here, so a relative root resolves against the working
        // directory at open time and stays fixed afterwards.
        ProjectRoot = Path.GetFullPath(projectRoot);
        registryFile = RegistryFile(ProjectRoot);
        lockFile = registryFile + ".lock";
    }

    public string ProjectRoot { get; }

    private static string RegistryFile(string projectRoot) =>
        Path.Combine(projectRoot, ".scai", "registry", "code-units.json");

    /// <summary>
    /// Unlike Init and Open, this does not check that the folder exists. It only tests for the
    /// file.
    /// </summary>
    public static bool Exists(string? projectRoot) =>
        !string.IsNullOrWhiteSpace(projectRoot) && File.Exists(RegistryFile(projectRoot));

    public static ManagedRegistry Init(string? projectRoot)
    {
        var registry = new ManagedRegistry(CheckRoot(projectRoot));
        if (File.Exists(registry.registryFile))
        {
            throw new RegistryException(ErrorCode.RegistryAlreadyExists, $"A code unit registry already exists in '{registry.ProjectRoot}'.");
        }
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(registry.registryFile)!);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            throw new RegistryException(ErrorCode.IoError, $"Cannot create the code unit registry in '{registry.ProjectRoot}': {e.Message}", inner: e);
        }
        // A change that does nothing makes Mutate write an empty document,
        // {"schemaVersion":1,"codeUnits":[]}, under the lock.
        registry.Mutate(units => 0);
        return registry;
    }

    public static ManagedRegistry Open(string? projectRoot)
    {
        var registry = new ManagedRegistry(CheckRoot(projectRoot));
        if (!File.Exists(registry.registryFile))
        {
            throw new RegistryException(ErrorCode.RegistryNotFound, $"No code unit registry in '{registry.ProjectRoot}'.");
        }
        // The units read here are thrown away. The read is there so a damaged or too-new file
        // fails at open time rather than on the first call.
        registry.Read();
        return registry;
    }

    private static string CheckRoot(string? projectRoot)
    {
        // An empty, blank or non-existent folder gives InvalidPath before any registry path is
        // built.
        if (string.IsNullOrWhiteSpace(projectRoot) || !Directory.Exists(projectRoot))
        {
            throw new RegistryException(ErrorCode.InvalidPath, $"'{projectRoot}' is not a project folder.");
        }
        return projectRoot;
    }

    // ------------------------------------------------------------------ storage

    /// <summary>Reads the code units in the order they were added.</summary>
    private List<JsonObject> Read()
    {
        string text;
        try
        {
            text = File.ReadAllText(registryFile);
        }
        catch (FileNotFoundException)
        {
            // Only a missing file maps to RegistryNotFound. A missing folder raises
            // DirectoryNotFoundException, which is an IOException, and falls to the StorageError
            // case below.
            throw new RegistryException(ErrorCode.RegistryNotFound, $"No code unit registry in '{ProjectRoot}'.");
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            throw new RegistryException(ErrorCode.StorageError, $"Cannot read '{registryFile}': {e.Message}", inner: e);
        }

        JsonObject document;
        try
        {
            // Valid JSON that is not an object, such as an array or the literal null, is also
            // reported as not holding a registry.
            document = JsonNode.Parse(text) as JsonObject
                ?? throw new RegistryException(ErrorCode.StorageError, $"'{registryFile}' does not hold a registry.");
        }
        catch (JsonException e)
        {
            throw new RegistryException(ErrorCode.StorageError, $"'{registryFile}' is damaged: {e.Message}", inner: e);
        }

        // A file without schemaVersion counts as current. Older versions are read as they are;
        // only newer ones are refused.
        var version = document["schemaVersion"]?.GetValue<int>() ?? CurrentSchemaVersion;
        if (version > CurrentSchemaVersion)
        {
            throw new RegistryException(ErrorCode.SchemaVersionNewerThanSupported,
                $"The registry in '{ProjectRoot}' has schema version {version}; this version reads up to {CurrentSchemaVersion}.");
        }
        // Entries that are not objects are skipped without error. The deep clone detaches each
        // unit from the parsed document, because a JsonNode can have only one parent and Mutate
        // later puts these same units into a new array.
        return (document["codeUnits"] as JsonArray ?? [])
            .OfType<JsonObject>()
            .Select(unit => (JsonObject)unit.DeepClone())
            .ToList();
    }

    /// <summary>Runs <paramref name="change"/> on the current units under the lock and stores the result.</summary>
    private T Mutate<T>(Func<List<JsonObject>, T> change)
    {
        // The lock stays held through read, change and write. Disposing the stream at the end of
        // the method releases it.
        using var guard = AcquireLock();
        // A missing file starts from an empty list, which is how Init creates the first document.
        var units = File.Exists(registryFile) ? Read() : [];
        // The change edits the list in place. If it throws, the file is not written and the
        // exception propagates after the lock is released.
        var result = change(units);
        var document = new JsonObject
        {
            ["schemaVersion"] = CurrentSchemaVersion,
            ["codeUnits"] = new JsonArray(units.Select(unit => (JsonNode)unit).ToArray()),
        };
        // The temp file sits beside the registry, so File.Move replaces the registry file by
        // renaming within one folder.
        var temp = registryFile + ".tmp";
        try
        {
            File.WriteAllText(temp, document.ToJsonString());
            File.Move(temp, registryFile, overwrite: true);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            throw new RegistryException(ErrorCode.StorageError, $"Cannot write '{registryFile}': {e.Message}", inner: e);
        }
        return result;
    }

    private FileStream AcquireLock()
    {
        var deadline = DateTime.UtcNow + LockTimeout;
        while (true)
        {
            try
            {
                // FileShare.None makes a second open fail with IOException while one process holds
                // the lock. DeleteOnClose removes the lock file when the stream is disposed.
                return new FileStream(lockFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None, 1, FileOptions.DeleteOnClose);
            }
            catch (IOException) when (DateTime.UtcNow < deadline)
            {
                Thread.Sleep(50);
            }
            catch (Exception e) when (e is IOException or UnauthorizedAccessException)
            {
                throw new RegistryException(ErrorCode.LockError, $"The code unit registry in '{ProjectRoot}' is locked by another process.", inner: e);
            }
        }
    }

    // ------------------------------------------------------------------ writes

    public string Create(string json, string? optionsJson)
    {
        // Input and options are parsed before Mutate, so malformed JSON fails without taking the
        // lock. The method returns the unit's id, which may be a newly generated one.
        var unit = ParseUnit(json);
        var mode = WriteMode(optionsJson);
        return Mutate(units => Insert(units, unit, mode));
    }

    public string CreateBatch(string batchJson, string? optionsJson)
    {
        var batch = ParseArray(batchJson);
        var mode = WriteMode(optionsJson);
        // The idOf delegate feeds RunBatch's duplicate check. Items without an id yield null and
        // are never reported as duplicates.
        return Mutate(units => RunBatch(batch, item => Insert(units, AsUnit(item), mode), item => (item as JsonObject)?["id"]?.GetValue<string>()));
    }

    public string Upsert(string json, string? optionsJson)
    {
        var unit = ParseUnit(json);
        var mode = WriteMode(optionsJson);
        return Mutate(units => Merge(units, unit, mode));
    }

    public string UpsertBatch(string batchJson, string? optionsJson)
    {
        var batch = ParseArray(batchJson);
        var mode = WriteMode(optionsJson);
        return Mutate(units => RunBatch(batch, item => Merge(units, AsUnit(item), mode), item => (item as JsonObject)?["id"]?.GetValue<string>()));
    }

    public void Update(string id, string updatesJson, string? optionsJson)
    {
        var updates = ParseObject(updatesJson, "updates");
        var mode = WriteMode(optionsJson);
        // An unknown id throws CodeUnitNotFound inside Mutate, so nothing is written.
        Mutate(units => ApplyUpdates(Find(units, id), updates, mode));
    }

    /// <summary>The batch is a list of [id, {updates}] pairs.</summary>
    public string UpdateBatch(string batchJson, string? optionsJson)
    {
        var batch = ParseArray(batchJson);
        var mode = WriteMode(optionsJson);
        return Mutate(units => RunBatch(
            batch,
            item =>
            {
                // The item must be exactly a two-element array holding a string id and an object,
                // for example ["u1", {"kind": "view"}]. Anything else fails only this item.
                if (item is not JsonArray { Count: 2 } pair || pair[0] is not JsonValue idValue || !idValue.TryGetValue<string>(out var id) || pair[1] is not JsonObject updates)
                {
                    throw new RegistryException(ErrorCode.ValidationError, "A batch update item must be [id, {updates}].");
                }
                return ApplyUpdates(Find(units, id), updates, mode);
            },
            item => item is JsonArray { Count: > 0 } pair && pair[0] is JsonValue v && v.TryGetValue<string>(out var id) ? id : null));
    }

    public string UpdateWhere(string? filter, string updatesJson, string? optionsJson)
    {
        // The filter and updates are parsed before the lock. The matching ids are taken inside the
        // lock from the current units, and each is updated as its own batch item. A filter that
        // matches nothing writes the file unchanged and returns empty lists.
        var where = RegistryFilter.Parse(filter);
        var updates = ParseObject(updatesJson, "updates");
        var mode = WriteMode(optionsJson);
        return Mutate(units => RunBatch(
            new JsonArray(units.Where(where.Matches).Select(unit => (JsonNode)JsonValue.Create(Id(unit))!).ToArray()),
            item => ApplyUpdates(Find(units, item!.GetValue<string>()), updates, mode),
            item => item?.GetValue<string>()));
    }

    public void UpdateChecksum(string id, string? checksumMode)
    {
        // The mode is checked before the lock. Only checksums and updatedAt change, and unlike the
        // other writes there is no CheckShape here.
        var fields = ChecksumFields(checksumMode);
        Mutate(units =>
        {
            var unit = Find(units, id);
            Stamp(unit, fields);
            Touch(unit);
            return 0;
        });
    }

    public void Delete(string id)
    {
        Mutate(units =>
        {
            var unit = Find(units, id);
            units.Remove(unit);
            return 0;
        });
    }

    /// <summary>Marks each dependency (of units and of their parts) missing when no unit has its id.</summary>
    public void RefreshDependencies()
    {
        Mutate(units =>
        {
            // Dependency entries without an id are left untouched. For the others, isMissing is
            // set to true or false on every call.
            var ids = units.Select(Id).ToHashSet(StringComparer.Ordinal);
            foreach (var unit in units)
            {
                foreach (var dependency in DependencyEntries(unit))
                {
                    var id = dependency["id"]?.GetValue<string>();
                    if (id != null)
                    {
                        dependency["isMissing"] = !ids.Contains(id);
                    }
                }
            }
            return 0;
        });
    }

    public string MigrateSchemaAll()
    {
        return Mutate(units =>
        {
            var succeeded = new List<string>();
            var failed = new List<ErrorInfo>();
            foreach (var unit in units)
            {
                // A unit without schemaVersion counts as 0, so it is raised to the current version
                // and touched. Units with a newer version are listed as failed but stay in the
                // file unchanged.
                var version = unit["schemaVersion"]?.GetValue<int>() ?? 0;
                if (version > CurrentSchemaVersion)
                {
                    failed.Add(new ErrorInfo
                    {
                        Code = (int)ErrorCode.SchemaVersionNewerThanSupported,
                        Message = $"Code unit '{Id(unit)}' has schema version {version}; this version reads up to {CurrentSchemaVersion}.",
                        Id = Id(unit),
                    });
                    continue;
                }
                if (version < CurrentSchemaVersion)
                {
                    unit["schemaVersion"] = CurrentSchemaVersion;
                    Touch(unit);
                }
                succeeded.Add(Id(unit));
            }
            return BatchJson(succeeded, failed);
        });
    }

    private string Insert(List<JsonObject> units, JsonObject unit, string[] checksumFields)
    {
        // An absent or empty id is replaced with a new GUID. A given id that is already stored
        // fails with CodeUnitAlreadyExists.
        var id = unit["id"]?.GetValue<string>();
        if (string.IsNullOrEmpty(id))
        {
            id = NewId();
            unit["id"] = id;
        }
        else if (units.Any(existing => Id(existing) == id))
        {
            throw new RegistryException(ErrorCode.CodeUnitAlreadyExists, $"Code unit '{id}' already exists.", id);
        }
        // ??= keeps a schemaVersion the caller already supplied and fills in the current one only
        // when it is absent.
        unit["schemaVersion"] ??= CurrentSchemaVersion;
        Stamp(unit, checksumFields);
        Touch(unit);
        // CheckShape runs before Add, so a unit the model cannot read never enters the list.
        CheckShape(unit);
        units.Add(unit);
        return id;
    }

    /// <summary>
    /// Adds a unit, or merges it into the unit of the same id: its objects merge member by member,
    /// and every other value it carries replaces the stored one.
    /// </summary>
    private string Merge(List<JsonObject> units, JsonObject unit, string[] checksumFields)
    {
        var id = unit["id"]?.GetValue<string>();
        // A unit without an id cannot match anything and is inserted with a new id.
        var index = string.IsNullOrEmpty(id) ? -1 : units.FindIndex(existing => Id(existing) == id);
        if (index < 0)
        {
            return Insert(units, unit, checksumFields);
        }
        // The merge works on a copy, so a CheckShape failure leaves the stored unit as it was.
        var merged = (JsonObject)units[index].DeepClone();
        MergeInto(merged, unit);
        Stamp(merged, checksumFields);
        Touch(merged);
        CheckShape(merged);
        units[index] = merged;
        return id!;
    }

    private static void MergeInto(JsonObject target, JsonObject source)
    {
        // Only objects merge; arrays and scalars replace the stored value, and an explicit null
        // stores null. For example, merging {"files":{"source":{"path":"b.sql"}}} into a unit with
        // files.source and files.converted keeps converted and every other member of source, and
        // replaces only source.path.
        foreach (var (key, value) in source.ToList())
        {
            if (value is JsonObject sourceObject && target[key] is JsonObject targetObject)
            {
                MergeInto(targetObject, sourceObject);
            }
            else
            {
                // The value is cloned because it still belongs to the source object, and a node
                // can have only one parent.
                target[key] = value?.DeepClone();
            }
        }
    }

    /// <summary>Applies dotted-path updates ("codeStatus.conversion.status": "success"); a null value removes the member.</summary>
    private string ApplyUpdates(JsonObject unit, JsonObject updates, string[] checksumFields)
    {
        var id = Id(unit);
        // All paths are applied to a copy, so one bad path leaves the stored unit unchanged.
        var updated = (JsonObject)unit.DeepClone();
        foreach (var (key, value) in updates)
        {
            var path = key.Split('.');
            // A leading, trailing or doubled dot produces an empty segment and is rejected.
            // Examples are ".a", "a." and "a..b".
            if (path.Any(string.IsNullOrEmpty))
            {
                throw new RegistryException(ErrorCode.ValidationError, $"'{key}' is not a field path.", id);
            }
            // Only the top-level id is blocked. "id.x" fails later because id is not an object.
            if (path.Length == 1 && path[0] == "id")
            {
                throw new RegistryException(ErrorCode.ValidationError, "The id of a code unit cannot be changed.", id);
            }
            var parent = updated;
            for (var i = 0; i < path.Length - 1; i++)
            {
                // Missing intermediate objects are created. For example, "a.b.c": 1 on a unit
                // without a builds {"a":{"b":{"c":1}}}.
                var next = parent[path[i]];
                if (next is null)
                {
                    next = new JsonObject();
                    parent[path[i]] = next;
                }
                // If a prefix holds a scalar, the key fails. For example, with kind a string,
                // "kind.x" fails naming 'kind'.
                parent = next as JsonObject
                    ?? throw new RegistryException(ErrorCode.ValidationError, $"'{string.Join('.', path[..(i + 1)])}' is not an object, so '{key}' cannot be set.", id);
            }
            // A JSON null in the updates object arrives as a null node and removes the member; it
            // does not store null.
            if (value is null)
            {
                parent.Remove(path[^1]);
            }
            else
            {
                parent[path[^1]] = value.DeepClone();
            }
        }
        Stamp(updated, checksumFields);
        Touch(updated);
        CheckShape(updated);
        // The copy is moved back into the same object instance, because that instance is the one
        // held in the units list. Each member is removed from updated before being added, since a
        // node can belong to only one parent.
        unit.Clear();
        foreach (var (key, value) in updated.ToList())
        {
            updated.Remove(key);
            unit[key] = value;
        }
        return id;
    }

    /// <summary>
    /// Each item succeeds or fails on its own. Items written before a failing one stay written.
    /// Only RegistryException is caught per item; any other exception aborts the whole batch, and
    /// Mutate then writes nothing.
    /// </summary>
    private static string RunBatch(JsonArray batch, Func<JsonNode?, string> write, Func<JsonNode?, string?> idOf)
    {
        var succeeded = new List<string>();
        var failed = new List<ErrorInfo>();
        var seen = new HashSet<string>(StringComparer.Ordinal);
        foreach (var item in batch)
        {
            var id = idOf(item);
            try
            {
                // The duplicate check runs before the write, so only the first occurrence of an id
                // is applied. For example, ids a, b, a give succeeded [a, b] and a
                // DuplicateBatchId failure for the third item.
                if (id != null && !seen.Add(id))
                {
                    throw new RegistryException(ErrorCode.DuplicateBatchId, $"Code unit '{id}' appears more than once in the batch.", id);
                }
                succeeded.Add(write(item));
            }
            catch (RegistryException e)
            {
                // The id from the exception is preferred. The id read from the item is used when
                // the exception carries none.
                failed.Add(new ErrorInfo { Code = (int)e.Code, Message = e.Message, Id = e.Id ?? id });
            }
        }
        return BatchJson(succeeded, failed);
    }

    /// <summary>
    /// Each failure records its id next to the whole serialized ErrorInfo. The side-effect id list
    /// is always empty.
    /// </summary>
    private static string BatchJson(List<string> succeeded, List<ErrorInfo> failed)
    {
        var result = new JsonObject
        {
            [Constants.BATCH_RESULT_SUCCEEDED_PROPERTY] = new JsonArray(succeeded.Select(id => (JsonNode)JsonValue.Create(id)!).ToArray()),
            [Constants.BATCH_RESULT_FAILED_PROPERTY] = new JsonArray(failed.Select(f => (JsonNode)new JsonObject
            {
                [Constants.BATCH_FAILURE_ID_PROPERTY] = f.Id,
                [Constants.BATCH_FAILURE_ERROR_PROPERTY] = JsonSerializer.SerializeToNode(f),
            }).ToArray()),
            [Constants.BATCH_RESULT_SIDE_EFFECT_IDS_PROPERTY] = new JsonArray(),
        };
        return result.ToJsonString();
    }

    // ------------------------------------------------------------------ reads

    public string GetById(string id, string? includeJson)
    {
        // Reads happen without the lock and see the file as last renamed into place.
        var unit = Find(Read(), id);
        var include = ParseFieldList(includeJson);
        return (include == null ? unit : Project(unit, include)).ToJsonString();
    }

    /// <summary>Options: {"filter": text, "fields": [paths], "includeDependencies": bool}.</summary>
    public string FindAll(string? optionsJson)
    {
        // Blank options return every unit, unprojected and in file order.
        var options = string.IsNullOrWhiteSpace(optionsJson) ? new JsonObject() : ParseObject(optionsJson, "find options");
        if (options["bindings"] is not null)
        {
            throw new RegistryException(ErrorCode.ValidationError, "Find options with bindings are not supported by this registry.");
        }
        var filter = RegistryFilter.Parse(options["filter"]?.GetValue<string>());
        // With fields absent, whole units are returned. With fields given, Project always keeps
        // id.
        var fields = options["fields"] is JsonArray fieldArray ? fieldArray.Select(f => f!.GetValue<string>()).ToList() : null;
        var units = Read();
        var matched = units.Where(filter.Matches).ToList();
        // Dependencies are gathered from all units, not only from the filtered ones, so a matched
        // unit pulls in dependencies the filter excluded.
        if (options["includeDependencies"]?.GetValue<bool>() == true)
        {
            matched = WithDependencies(units, matched);
        }
        return new JsonArray(matched.Select(unit => (JsonNode)(fields == null ? unit : Project(unit, fields))).ToArray()).ToJsonString();
    }

    /// <summary>
    /// Units with the identity of <paramref name="partialJson"/>: every value it gives under id, kind,
    /// source, target and signature must be equal in the unit (names without regard to case).
    /// </summary>
    public string FindByObject(string partialJson, string? includeJson)
    {
        var partial = ParseObject(partialJson, "code unit");
        var include = ParseFieldList(includeJson);
        var keys = new[] { "id", "kind", "source", "target", "signature" };
        // Identity keys that are absent or null in the partial are ignored. A partial with none of
        // the keys matches every unit.
        var matched = Read().Where(unit => keys.All(key => partial[key] is null || Contains(unit[key], partial[key]))).ToList();
        return new JsonArray(matched.Select(unit => (JsonNode)(include == null ? unit : Project(unit, include))).ToArray()).ToJsonString();
    }

    /// <summary>
    /// Objects match as a subset, ignoring null members in the wanted side. Arrays must be exactly
    /// equal, strings compare without regard to case, and other values compare exactly. For
    /// example, wanted {"name":"ORDERS"} matches stored {"name":"orders","schema":"s"}.
    /// </summary>
    private static bool Contains(JsonNode? stored, JsonNode? wanted)
    {
        if (wanted is JsonObject wantedObject)
        {
            return stored is JsonObject storedObject
                && wantedObject.All(p => p.Value is null || Contains(storedObject[p.Key], p.Value));
        }
        if (wanted is JsonArray)
        {
            return JsonNode.DeepEquals(stored, wanted);
        }
        if (wanted is JsonValue wantedValue && wantedValue.TryGetValue<string>(out var text))
        {
            return stored is JsonValue storedValue && storedValue.TryGetValue<string>(out var storedText)
                && string.Equals(text, storedText, StringComparison.OrdinalIgnoreCase);
        }
        return JsonNode.DeepEquals(stored, wanted);
    }

    private static List<JsonObject> WithDependencies(List<JsonObject> units, List<JsonObject> matched)
    {
        // When ids repeat, the first unit with that id is used.
        var byId = units.GroupBy(Id).ToDictionary(g => g.Key, g => g.First(), StringComparer.Ordinal);
        var included = matched.Select(Id).ToHashSet(StringComparer.Ordinal);
        // This is a breadth-first walk over dependsOn ids. included.Add returning false stops
        // cycles and repeats, and ids with no unit are skipped.
        var pending = new Queue<JsonObject>(matched);
        while (pending.Count > 0)
        {
            foreach (var dependency in DependencyEntries(pending.Dequeue()))
            {
                var id = dependency["id"]?.GetValue<string>();
                if (id != null && byId.TryGetValue(id, out var unit) && included.Add(id))
                {
                    pending.Enqueue(unit);
                }
            }
        }
        // The result comes back in file order, not discovery order. For example, if A depends on B
        // and B on C, matching only A returns A, B and C as they appear in the file.
        return units.Where(unit => included.Contains(Id(unit))).ToList();
    }

    /// <summary>The dependsOn entries of a unit and of its parts.</summary>
    private static IEnumerable<JsonObject> DependencyEntries(JsonObject unit)
    {
        var lists = new List<JsonNode?> { unit["dependencies"]?["dependsOn"] };
        if (unit["parts"] is JsonArray parts)
        {
            // Parts are not expanded themselves; only their dependsOn lists are added. Lists that
            // are not arrays and entries that are not objects are dropped.
            lists.AddRange(parts.Select(part => part?["dependencies"]?["dependsOn"]));
        }
        return lists.OfType<JsonArray>().SelectMany(list => list.OfType<JsonObject>());
    }

    private static JsonObject Project(JsonObject unit, IReadOnlyList<string> fields)
    {
        // The id is always copied, so an empty field list yields {"id": ...}.
        var result = new JsonObject { ["id"] = unit["id"]?.DeepClone() };
        foreach (var field in fields)
        {
            var path = field.Split('.');
            JsonNode? value = unit;
            foreach (var segment in path)
            {
                // Segments are matched without regard to case, but the result keeps the spelling
                // the caller asked for. For example, "Source.Name" yields {"Source":{"Name":...}}.
                value = value is JsonObject obj ? obj.FirstOrDefault(p => string.Equals(p.Key, segment, StringComparison.OrdinalIgnoreCase)).Value : null;
            }
            if (value is null)
            {
                // Paths that lead nowhere are left out rather than written as null.
                continue;
            }
            var parent = result;
            for (var i = 0; i < path.Length - 1; i++)
            {
                parent = (JsonObject)(parent[path[i]] ??= new JsonObject());
            }
            parent[path[^1]] = value.DeepClone();
        }
        return result;
    }

    // ------------------------------------------------------------------ checksums

    public static string ComputeChecksum(string fullPath)
    {
        try
        {
            using var stream = File.OpenRead(fullPath);
            // The result is a SHA-256 digest in lowercase hex, always 64 characters.
            return Convert.ToHexStringLower(SHA256.HashData(stream));
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            // A missing file raises FileNotFoundException, an IOException, and so also ends up as
            // FileIoError.
            throw new RegistryException(ErrorCode.FileIoError, $"Cannot read '{fullPath}': {e.Message}", inner: e);
        }
    }

    /// <summary>The files fields a checksum mode covers: "source", "converted", "snapshot" (any other tracked file), "all", "none".</summary>
    private static string[] ChecksumFields(string? mode) => (mode ?? "all").ToLowerInvariant() switch
    {
        "none" => [],
        "source" => ["source"],
        "converted" => ["converted"],
        "snapshot" => ["*"],
        "all" => ["source", "converted", "*"],
        _ => throw new RegistryException(ErrorCode.InvalidChecksumMode, $"'{mode}' is not a checksum mode (none, source, converted, snapshot, all)."),
    };

    private static string[] WriteMode(string? optionsJson)
    {
        if (string.IsNullOrWhiteSpace(optionsJson))
        {
            // When options exist but lack checksumMode, the value passed on is null, which
            // ChecksumFields also treats as "all".
            return ChecksumFields("all");
        }
        var options = ParseObject(optionsJson, "write options");
        return ChecksumFields(options["checksumMode"]?.GetValue<string>());
    }

    /// <summary>The tracked files of a unit: files.source, files.converted and any other files entry with a path.</summary>
    private static IEnumerable<(string Field, JsonObject Entry)> FileEntries(JsonObject unit, string[] fields)
    {
        // A unit without a files object has no tracked files.
        if (unit["files"] is not JsonObject files)
        {
            yield break;
        }
        foreach (var (key, value) in files)
        {
            // The artifacts entry is never tracked. Entries that are not objects or lack a path
            // are skipped.
            if (key == "artifacts" || value is not JsonObject entry || entry["path"] is null)
            {
                continue;
            }
            // Every key other than source and converted counts under "*". For example, mode
            // "snapshot" yields files.snapshot but not files.source.
            var kind = key is "source" or "converted" ? key : "*";
            if (fields.Contains(kind))
            {
                yield return ($"files.{key}", entry);
            }
        }
    }

    /// <summary>
    /// A relative path with forward slashes is turned into a path under the project root. For
    /// example, "src/a.sql" becomes &lt;root&gt;/src/a.sql.
    /// </summary>
    private string Resolve(string path) =>
        Path.IsPathRooted(path) ? path : Path.Combine(ProjectRoot, path.Replace('/', Path.DirectorySeparatorChar));

    /// <summary>Stores the checksum of each covered file that exists; a file that does not exist has none.</summary>
    private void Stamp(JsonObject unit, string[] fields)
    {
        // Removing the checksum of a missing file means later checks treat that file as unchecked,
        // not as changed.
        foreach (var (_, entry) in FileEntries(unit, fields).ToList())
        {
            var full = Resolve(entry["path"]!.GetValue<string>());
            if (File.Exists(full))
            {
                entry["checksum"] = ComputeChecksum(full);
            }
            else
            {
                entry.Remove("checksum");
            }
        }
    }

    /// <summary>{"entries": [{"field", "status", "stored_checksum", "computed_checksum"}]}; status valid, changed, missing or unchecked.</summary>
    public string ValidateChecksum(string id, string? checksumMode)
    {
        var fields = ChecksumFields(checksumMode);
        var unit = Find(Read(), id);
        var entries = new JsonArray();
        foreach (var (field, entry) in FileEntries(unit, fields))
        {
            var stored = entry["checksum"]?.GetValue<string>();
            var full = Resolve(entry["path"]!.GetValue<string>());
            var computed = File.Exists(full) ? ComputeChecksum(full) : null;
            // The order of tests matters. A missing file is "missing" even when a checksum is
            // stored, and an existing file without a stored checksum is "unchecked". Comparison
            // ignores case, so an uppercase stored hash still counts as valid.
            var status = computed == null ? "missing"
                : stored == null ? "unchecked"
                : string.Equals(stored, computed, StringComparison.OrdinalIgnoreCase) ? "valid" : "changed";
            entries.Add(new JsonObject
            {
                ["field"] = field,
                ["status"] = status,
                ["stored_checksum"] = stored,
                ["computed_checksum"] = computed,
            });
        }
        return new JsonObject { ["entries"] = entries }.ToJsonString();
    }

    public string Validate(string? checksumMode) => ValidationReport(Read(), ChecksumFields(checksumMode));

    public string ValidateUnit(string id, string? checksumMode)
    {
        var fields = ChecksumFields(checksumMode);
        return ValidationReport([Find(Read(), id)], fields);
    }

    /// <summary>{"is_valid", "files_checked", "issues": [{"file", "kind", "message", "error_code"}]}.</summary>
    private string ValidationReport(IEnumerable<JsonObject> units, string[] fields)
    {
        // Every covered entry is counted, including missing files and files without a stored
        // checksum.
        var checkedFiles = 0;
        var issues = new JsonArray();
        foreach (var unit in units)
        {
            foreach (var (field, entry) in FileEntries(unit, fields))
            {
                var path = entry["path"]!.GetValue<string>();
                var stored = entry["checksum"]?.GetValue<string>();
                var full = Resolve(path);
                checkedFiles++;
                if (!File.Exists(full))
                {
                    issues.Add(Issue(path, "missing", $"{field} of code unit '{Id(unit)}' does not exist.", ErrorCode.FileIoError));
                    continue;
                }
                // A file with no stored checksum counts as checked but never raises an issue.
                if (stored == null)
                {
                    continue;
                }
                string computed;
                try
                {
                    computed = ComputeChecksum(full);
                }
                catch (RegistryException e)
                {
                    // A file that exists but cannot be read becomes an "unreadable" issue instead
                    // of aborting the report.
                    issues.Add(Issue(path, "unreadable", e.Message, e.Code));
                    continue;
                }
                if (!string.Equals(stored, computed, StringComparison.OrdinalIgnoreCase))
                {
                    issues.Add(Issue(path, "changed", $"{field} of code unit '{Id(unit)}' changed since its checksum was stored.", ErrorCode.ValidationError));
                }
            }
        }
        return new JsonObject
        {
            ["is_valid"] = issues.Count == 0,
            ["files_checked"] = checkedFiles,
            ["issues"] = issues,
        }.ToJsonString();

        static JsonObject Issue(string file, string kind, string message, ErrorCode code) => new()
        {
            ["file"] = file,
            ["kind"] = kind,
            ["message"] = message,
            ["error_code"] = (int)code,
        };
    }

    /// <summary>
    /// Compares the source and converted files of the units the filter selects with their stored
    /// checksums: {"code_unit_changes": {id: [{"path", "file_type", "change_type"}]}, "untracked_files": [...],
    /// "errors": [{"id", "field", "message"}]}. A file whose content changed is "modified", one that is gone
    /// "deleted". Without a filter, .sql files in the folders of the tracked files that no unit tracks are
    /// listed as "untracked". The checksum mode names the checksums then stored anew ("none" only reports).
    /// </summary>
    public string FindSqlFileChanges(string? checksumMode, string? filter)
    {
        // The mode here does not limit what is compared, which is always source and converted. It
        // names what is stamped again at the end.
        var restamp = ChecksumFields(checksumMode);
        var where = RegistryFilter.Parse(filter);
        var units = Read();
        var changes = new JsonObject();
        var errors = new JsonArray();
        var tracked = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var roots = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        // This first pass covers every unit, selected or not. It collects all tracked paths and
        // the top-level folder of each relative path, to look for untracked .sql files.
        foreach (var unit in units)
        {
            foreach (var (field, entry) in FileEntries(unit, ["source", "converted"]))
            {
                // Backslashes are normalized so stored Windows-style paths compare equal to the
                // forward-slash relative paths built below.
                var path = entry["path"]!.GetValue<string>().Replace('\\', '/');
                tracked.Add(path);
                var slash = path.IndexOf('/');
                if (!Path.IsPathRooted(path) && slash > 0)
                {
                    // The first file type seen for a folder wins. For example, source path
                    // "src/a/b.sql" maps folder "src" to "source", and a later converted file
                    // under src does not change that.
                    roots.TryAdd(path[..slash], field["files.".Length..]);
                }
            }
        }

        var selected = units.Where(where.Matches).ToList();
        foreach (var unit in selected)
        {
            var list = new JsonArray();
            foreach (var (field, entry) in FileEntries(unit, ["source", "converted"]))
            {
                var path = entry["path"]!.GetValue<string>();
                var stored = entry["checksum"]?.GetValue<string>();
                // Files without a stored checksum have no baseline and are not reported.
                if (stored == null)
                {
                    continue;
                }
                var full = Resolve(path);
                string? changeType = null;
                if (!File.Exists(full))
                {
                    changeType = "deleted";
                }
                else
                {
                    try
                    {
                        if (!string.Equals(ComputeChecksum(full), stored, StringComparison.OrdinalIgnoreCase))
                        {
                            changeType = "modified";
                        }
                    }
                    catch (RegistryException e)
                    {
                        // An unreadable file goes into errors and gets no change entry.
                        errors.Add(new JsonObject { ["id"] = Id(unit), ["field"] = field, ["message"] = e.Message });
                    }
                }
                if (changeType != null)
                {
                    // Slicing off "files." turns "files.converted" into "converted" for file_type.
                    list.Add(new JsonObject { ["path"] = path, ["file_type"] = field["files.".Length..], ["change_type"] = changeType });
                }
            }
            if (list.Count > 0)
            {
                changes[Id(unit)] = list;
            }
        }

        var untracked = new JsonArray();
        // Untracked files are reported only when no filter was given, because the tracked set then
        // covers the whole registry.
        if (string.IsNullOrWhiteSpace(filter))
        {
            foreach (var (root, fileType) in roots)
            {
                var folder = Resolve(root);
                if (!Directory.Exists(folder))
                {
                    continue;
                }
                // Ordinal ordering keeps the output stable across file systems.
                foreach (var file in Directory.EnumerateFiles(folder, "*.sql", SearchOption.AllDirectories).Order(StringComparer.Ordinal))
                {
                    var relative = Path.GetRelativePath(ProjectRoot, file).Replace('\\', '/');
                    if (!tracked.Contains(relative))
                    {
                        untracked.Add(new JsonObject { ["path"] = relative, ["file_type"] = fileType, ["change_type"] = "untracked" });
                    }
                }
            }
        }

        // Restamping is a separate locked write that runs after the report is built. The report
        // shows the state before it, mode "none" skips it, and units no longer in the file are
        // simply not found.
        if (restamp.Length > 0 && selected.Count > 0)
        {
            var ids = selected.Select(Id).ToHashSet(StringComparer.Ordinal);
            Mutate(current =>
            {
                foreach (var unit in current.Where(unit => ids.Contains(Id(unit))))
                {
                    // Only checksums change here; updatedAt is not touched.
                    Stamp(unit, restamp);
                }
                return 0;
            });
        }

        return new JsonObject
        {
            ["code_unit_changes"] = changes,
            ["untracked_files"] = untracked,
            ["errors"] = errors,
        }.ToJsonString();
    }

    // ------------------------------------------------------------------ script checks (no registry needed)

    /// <summary>{"missing", "extra", "empty"}: bindings the script reads that are not provided, provided ones it does not read, and provided ones with a blank value.</summary>
    public static string ValidateBindings(string scriptJson, string providedJson)
    {
        var script = ParseObject(scriptJson, "script");
        var provided = ParseObject(providedJson, "bindings");
        // Binding names come from scriptBindings[].name. For example, script names {a, b} with
        // provided {"b": "", "c": "x"} give missing [a], extra [c], empty [b].
        var names = (script["scriptBindings"] as JsonArray ?? [])
            .Select(b => b?["name"]?.GetValue<string>())
            .OfType<string>()
            .ToHashSet(StringComparer.Ordinal);
        var result = new JsonObject
        {
            ["missing"] = Strings(names.Where(n => !provided.ContainsKey(n))),
            ["extra"] = Strings(provided.Select(p => p.Key).Where(n => !names.Contains(n))),
            ["empty"] = Strings(provided.Where(p => names.Contains(p.Key) && string.IsNullOrWhiteSpace(p.Value?.GetValue<string>())).Select(p => p.Key)),
        };
        return result.ToJsonString();
    }

    /// <summary>{"missing", "extra", "direction_mismatch"} between the script's IO paths and the provided ones.</summary>
    public static string ValidateScriptIo(string scriptJson, string providedJson)
    {
        var script = ParseObject(scriptJson, "script");
        var provided = ParseArray(providedJson);
        // Each IO entry is keyed by its template, else its pattern, else its prefix. Entries with
        // none of these are dropped, and for a repeated key the first direction wins.
        var declared = (script["scriptMetadata"]?["io"] as JsonArray ?? [])
            .OfType<JsonObject>()
            .Select(io => (Key: PathKey(io["path"]), Direction: io["direction"]?.ToString()))
            .Where(io => io.Key != null)
            .GroupBy(io => io.Key!, StringComparer.Ordinal)
            .ToDictionary(g => g.Key, g => g.First().Direction, StringComparer.Ordinal);
        var given = provided
            .OfType<JsonObject>()
            .Select(io => (Key: PathKey(io["path"]), Direction: io["direction"]?.ToString()))
            .Where(io => io.Key != null)
            .GroupBy(io => io.Key!, StringComparer.Ordinal)
            .ToDictionary(g => g.Key, g => g.First().Direction, StringComparer.Ordinal);
        var result = new JsonObject
        {
            ["missing"] = Strings(declared.Keys.Where(k => !given.ContainsKey(k))),
            ["extra"] = Strings(given.Keys.Where(k => !declared.ContainsKey(k))),
            ["direction_mismatch"] = Strings(declared.Where(d => given.TryGetValue(d.Key, out var g) && !string.Equals(g, d.Value, StringComparison.OrdinalIgnoreCase)).Select(d => d.Key)),
        };
        return result.ToJsonString();

        static string? PathKey(JsonNode? path) =>
            path?["template"]?.GetValue<string>() ?? path?["pattern"]?.GetValue<string>() ?? path?["prefix"]?.GetValue<string>();
    }

    /// <summary>
    /// Sorting makes the lists independent of input order.
    /// </summary>
    private static JsonArray Strings(IEnumerable<string> values) =>
        new(values.Order(StringComparer.Ordinal).Select(v => (JsonNode)JsonValue.Create(v)!).ToArray());

    // ------------------------------------------------------------------ helpers

    public static string NewId() => Guid.NewGuid().ToString("D");

    /// <summary>
    /// Units without an id all give "", so such units compare equal to one another.
    /// </summary>
    private static string Id(JsonObject unit) => unit["id"]?.GetValue<string>() ?? "";

    /// <summary>
    /// The first match wins. A null id never matches because Id never returns null, so it gives
    /// CodeUnitNotFound.
    /// </summary>
    private static JsonObject Find(List<JsonObject> units, string? id) =>
        units.FirstOrDefault(unit => Id(unit) == id)
        ?? throw new RegistryException(ErrorCode.CodeUnitNotFound, $"Code unit '{id}' is not in the registry.", id);

    /// <summary>
    /// The "O" format writes the UTC time as ISO 8601 with fractional seconds and offset.
    /// </summary>
    private static void Touch(JsonObject unit) => unit["updatedAt"] = DateTimeOffset.UtcNow.ToString("O");

    /// <summary>Rejects a unit that the code unit model cannot read, so the file only ever holds readable units.</summary>
    private static void CheckShape(JsonObject unit)
    {
        try
        {
            // The deserialized object is discarded. Only a JsonException, meaning the model cannot
            // read the unit, is turned into ValidationError.
            JsonSerializer.Deserialize<CodeUnit>(unit, JsonOptions.Default);
        }
        catch (JsonException e)
        {
            throw new RegistryException(ErrorCode.ValidationError, $"Code unit '{Id(unit)}' is not valid: {e.Message}", Id(unit), e);
        }
    }

    /// <summary>A batch item as a unit of its own (a copy: the item stays in the batch array).</summary>
    private static JsonObject AsUnit(JsonNode? node) =>
        node?.DeepClone() as JsonObject ?? throw new RegistryException(ErrorCode.ValidationError, "A batch item is not a code unit object.");

    private static JsonObject ParseUnit(string json) => ParseObject(json, "code unit");

    private static JsonObject ParseObject(string? json, string what)
    {
        try
        {
            // Null input becomes "", which fails to parse and is reported as not valid JSON. The
            // literal null parses to a null node and is reported as not a JSON object.
            return JsonNode.Parse(json ?? "") as JsonObject
                ?? throw new RegistryException(ErrorCode.JsonError, $"The {what} is not a JSON object.");
        }
        catch (JsonException e)
        {
            throw new RegistryException(ErrorCode.JsonError, $"The {what} is not valid JSON: {e.Message}", inner: e);
        }
    }

    private static JsonArray ParseArray(string? json)
    {
        try
        {
            return JsonNode.Parse(json ?? "") as JsonArray
                ?? throw new RegistryException(ErrorCode.JsonError, "The batch is not a JSON array.");
        }
        catch (JsonException e)
        {
            throw new RegistryException(ErrorCode.JsonError, $"The batch is not valid JSON: {e.Message}", inner: e);
        }
    }

    /// <summary>
    /// A blank list means the whole unit. "[]" means only the id, because Project always copies it.
    /// </summary>
    private static List<string>? ParseFieldList(string? json) =>
        string.IsNullOrWhiteSpace(json) ? null : ParseArray(json).Select(f => f!.GetValue<string>()).ToList();
}
