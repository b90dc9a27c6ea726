using System.Text.Json;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdopt;

/// <summary>
/// The pack's units by id, plus targeted edits that are persisted as minimal
/// partial updates (only the fields a task changed) — so everything migrate
/// doesn't own is rewritten byte-for-byte and never conflicts.
/// </summary>
internal sealed class AdoptCatalog
{
    /// <summary>
    /// Holds per-id flags naming which fields BuildUpdates must emit. Ids that were never touched
    /// produce no update.
    /// </summary>
    private readonly Dictionary<string, Touch> _touch =
        new(StringComparer.Ordinal);

    public Dictionary<string, CodeUnit> Units { get; } = new(StringComparer.Ordinal);

    public HashSet<string> Deleted { get; } = new(StringComparer.Ordinal);

    /// <summary>Ensures the collections tasks append to are non-null.</summary>
    public static AdoptCatalog From(IEnumerable<CodeUnit> units)
    {
        var catalog = new AdoptCatalog();
        // Units with a blank id are skipped. When ids repeat, the last unit wins.
        foreach (var unit in units.Where(u => !string.IsNullOrWhiteSpace(u.Id)))
        {
            unit.Dependencies ??= new Dependencies();
            // The list is copied so that Rewire can remove rows and the `as List<Dependency>`
            // checks succeed.
            unit.Dependencies.DependsOn = unit.Dependencies.DependsOn?.ToList() ?? new List<Dependency>();
            unit.Parts ??= new List<Parts>();
            // Null parts are dropped so that later loops can dereference each part.
            unit.Parts = unit.Parts.Where(part => part != null).ToList();
            foreach (var part in unit.Parts)
            {
                part.Dependencies ??= new Dependencies();
                part.Dependencies.DependsOn = part.Dependencies.DependsOn?.ToList() ?? new List<Dependency>();
            }
            catalog.Units[unit.Id] = unit;
        }
        return catalog;
    }

    /// <summary>Every unit of a given kind (<c>argument</c>/<c>context</c>/<c>package</c>/<c>etl</c>).</summary>
    public IEnumerable<CodeUnit> ByKind(string kind) =>
        Units.Values.Where(unit => unit.Kind is { } value && AdoptNames.Camel(value) == kind);

    /// <summary>Every unit whose origin object type matches (e.g. <c>globalVariable</c>).</summary>
    public IEnumerable<CodeUnit> BySourceType(string objectType) =>
        Units.Values.Where(unit => SourceType(unit) == objectType);

    /// <summary>Every table/view object unit (or, by <paramref name="types"/> override,
    /// every object unit of those source types).</summary>
    public IEnumerable<CodeUnit> DatabaseObjects(params string[] types)
    {
        // With no types given, only table and view objects are returned.
        var wanted = types.Length == 0 ? new[] { "table", "view" } : types;
        return Units.Values.Where(unit =>
            unit.Kind == CodeUnitKind.DatabaseObject && wanted.Contains(SourceType(unit), StringComparer.Ordinal));
    }

    /// <summary>Every unit that names <paramref name="targetId"/> as a dependency —
    /// the consumers a merge/delete rewires (incl. ETL part-level edges).</summary>
    public IEnumerable<CodeUnit> Referrers(string targetId) =>
        Units.Values.Where(unit => DepLists(unit)
            .Any(list => list.Any(dependency => dependency.Id == targetId)));

    /// <summary>A unit's dependency rows: its own plus every part's (defensive).</summary>
    public static IEnumerable<List<Dependency>> DepLists(CodeUnit unit)
    {
        if (unit.Dependencies?.DependsOn is List<Dependency> own) yield return own;
        foreach (var part in unit.Parts ?? new List<Parts>())
            if (part.Dependencies?.DependsOn is List<Dependency> list) yield return list;
    }

    /// <summary>A task removed the unit entirely: it leaves the pack and is marked
    /// deleted. Pending edits recorded for it are dropped with it.</summary>
    public void Delete(string id)
    {
        // An id that is not present is still recorded as deleted, and any edit flags recorded for
        // it are discarded.
        Units.Remove(id);
        Deleted.Add(id);
        _touch.Remove(id);
    }

    /// <summary>Rewrites every edge that points at <paramref name="referenceId"/> to
    /// point at <paramref name="targetId"/> instead — the merge-reference pass.
    /// Edges in the same list collapse onto one row (relationTypes union); ETL part edges
    /// keep their per-part grouping. Returns the number of rows rewired.</summary>
    public int Rewire(string referenceId, string targetId)
    {
        var rewired = 0;
        foreach (var unit in Units.Values)
        {
            var deps = false;
            var parts = false;
            var pilot = unit.Dependencies?.DependsOn as List<Dependency>;
            // Snapshots the lists so that removing rows from one of them does not disturb this
            // enumeration.
            foreach (var list in DepLists(unit).ToList())
            {
                // The matching rows are materialized first because the loop below removes rows
                // from this same list.
                var refs = list.Where(dependency => dependency.Id == referenceId).ToList();
                if (refs.Count == 0) continue;
                // When the target is not yet in the list, the first reference is renamed and
                // becomes the merge target, and later references fold into it. For example,
                // [A(read), A(write), B(call)] rewired A→B leaves [B(call,read,write)] and counts
                // 2.
                Dependency? existing = list.FirstOrDefault(dependency => dependency.Id == targetId);
                foreach (var reference in refs)
                {
                    if (existing == null) { reference.Id = targetId; existing = reference; }
                    else if (!ReferenceEquals(existing, reference))
                    {
                        existing.RelationTypes ??= new List<string>();
                        var types = existing.RelationTypes as List<string>
                            ?? existing.RelationTypes.ToList();
                        foreach (var type in reference.RelationTypes ?? new List<string>())
                        {
                            if (!types.Contains(type)) types.Add(type);
                        }
                        existing.RelationTypes = types;
                        list.Remove(reference);
                    }
                    rewired++;
                }
                // Reference identity with the unit's own list decides whether the dependsOn field
                // or the parts field is marked for update. This works because From made DependsOn
                // a List.
                if (ReferenceEquals(list, pilot)) deps = true;
                else parts = true;
            }
            // The flags accumulate across calls, so an earlier touch is never cleared.
            if (deps || parts) { TouchOf(unit.Id).Deps |= deps; TouchOf(unit.Id).Parts |= parts; }
        }
        return rewired;
    }

    /// <summary>Replaces an ETL unit's part set wholesale (split / adopt:).</summary>
    public void ReplaceParts(CodeUnit unit, List<Parts> parts)
    {
        unit.Parts = parts;
        TouchOf(unit.Id).Parts = true;
    }

    /// <summary>Records parts the task mutated in place (manual rewire:).</summary>
    public void TouchParts(CodeUnit unit) => TouchOf(unit.Id).Parts = true;

    /// <summary>translate: — points the unit's converted file at the file the task
    /// wrote.</summary>
    public void SetConverted(CodeUnit unit, string path)
    {
        // The Files entry is only created past this check, so when Converted is touched, Files is
        // non-null.
        if (unit.Files?.Converted?.Path == path) return;   // idempotent re-run: no touch
        unit.Files ??= new Files();
        unit.Files.Converted = new FileEntry { Path = path };
        TouchOf(unit.Id).Converted = true;
    }

    /// <summary>deploy: — marks the part's deployment as completed.</summary>
    public void MarkDeployed(Parts part)
    {
        part.CloudStatus ??= new CloudStatus();
        part.CloudStatus.Deployment ??= new Deployment();
        part.CloudStatus.Deployment.Status = OperationStatus.Completed;
    }

    /// <summary>Sets a single field under midwayEntry (e.g. a test's expression).</summary>
    public void SetMidwayField(CodeUnit unit, string key, object? value)
    {
        var extensions = ExtensionsOf(unit);
        var midway = Nested(extensions, "midwayEntry");
        midway[key] = value;
        extensions["midwayEntry"] = midway;
        unit.Extensions = extensions;
        TouchOf(unit.Id).Midway = true;
    }

    /// <summary>confirm:/discover:/adopt: — whether the unit is part of the project.</summary>
    public void SetInScope(CodeUnit unit, bool inScope)
    {
        unit.InScope = inScope;
        TouchOf(unit.Id).Scope = true;
    }

    /// <summary>target.* after a merge or rename.</summary>
    public void SetTargetName(CodeUnit unit, string? database, string? schema, string? name)
    {
        unit.Target ??= new Target();
        // Null or empty arguments keep the current value, yet all three target fields are still
        // emitted.
        if (!string.IsNullOrEmpty(database)) unit.Target.Database = database;
        if (!string.IsNullOrEmpty(schema)) unit.Target.Schema = schema;
        if (!string.IsNullOrEmpty(name)) unit.Target.Name = name;
        TouchOf(unit.Id).Target = true;
    }

    /// <summary>...:* — midwayEntry.status + midwayEntry.steps.<step>, with per-step
    /// detail, and — for an ETL unit — codeStatus.stabilization in the same write.</summary>
    public void SetOutcome(CodeUnit unit, string step, string outcome,
        IReadOnlyDictionary<string, object?>? details = null)
    {
        SetMidway(unit, step, outcome, details);
        if (unit.Kind == CodeUnitKind.Etl)
        {
            var stabilization = AdoptNames.StabilizationFor(outcome);
            // Outcomes with no stabilization mapping leave codeStatus untouched.
            if (stabilization != null) SetStabilization(unit, stabilization);
        }
    }

    /// <summary>Idempotency: a later run with the identical outcome keeps the original
    /// attempt (status plus every detail field unchanged means no write at all); only
    /// an actual change overwrites, and then a changed timestamp signals a fresh attempt.</summary>
    public void SetMidway(CodeUnit unit, string step, string status,
        IReadOnlyDictionary<string, object?>? details = null)
    {
        var extensions = ExtensionsOf(unit);
        var midway = Nested(extensions, "midwayEntry");
        var steps = Nested(midway, "steps");
        // This returns without touching anything only when both statuses and every detail match. A
        // rerun with an identical outcome therefore keeps its old updatedAt and produces no
        // update.
        if (Same(midway, "status", status)
            && steps.TryGetValue(step, out var priorValue)
            && priorValue is Dictionary<string, object?> prior && Same(prior, "status", status)
            && DetailsMatch(prior, details))
        {
            return;
        }
        midway["status"] = status;
        var record = new Dictionary<string, object?>
        {
            ["status"] = status,
            ["updatedAt"] = AdoptNames.NowIso()
        };
        if (details != null) foreach (var (key, value) in details) record[key] = value;
        if (steps.TryGetValue(step, out var previous) && previous is Dictionary<string, object?> prev)
        {
            // a step records one attempt: a new outcome replaces it wholesale, dropping
            // the previous attempt's leftovers along with any unknown sibling keys
            foreach (var (key, old) in prev)
            {
                // Keys from the previous attempt that this attempt does not set are written as
                // explicit nulls, so the update clears them instead of leaving them out.
                if (old != null && !record.ContainsKey(key)) record[key] = null;
            }
        }
        steps[step] = record;
        midway["steps"] = steps;
        extensions["midwayEntry"] = midway;
        unit.Extensions = extensions;
        TouchOf(unit.Id).Midway = true;
    }

    /// <summary>stabilize: — valid on an etl unit only; also stamps updatedAt.</summary>
    public void SetStabilization(CodeUnit unit, string status)
    {
        if (unit.Kind != CodeUnitKind.Etl)
            throw new InvalidOperationException("codeStatus.stabilization is only allowed on kind=etl units");
        // The parse is case-insensitive, and any name outside OperationStatus throws.
        if (!Enum.TryParse<OperationStatus>(status, true, out var parsed))
            throw new InvalidOperationException($"invalid stabilization status: {status}");
        unit.CodeStatus ??= new CodeStatus();
        // An unchanged status returns before the timestamp and the touch, so a repeat call writes
        // nothing.
        if (unit.CodeStatus.Stabilization?.Status == parsed)
            return;
        unit.CodeStatus = unit.CodeStatus ?? new CodeStatus();
        unit.CodeStatus.Stabilization ??= new Stabilization();
        unit.CodeStatus.Stabilization.Status = parsed;
        unit.CodeStatus.Stabilization.UpdatedAt = DateTimeOffset.UtcNow;
        TouchOf(unit.Id).Stabilization = true;
    }

    /// <summary>midwayEntry.status as last recorded, null when none.</summary>
    public string? MidwayStatus(CodeUnit unit) =>
        ReadMidway(unit) is { } midway && midway.TryGetValue("status", out var value)
            ? value?.ToString()
            : null;

    /// <summary>codeStatus.stabilization in the pack's own vocabulary, null when none.</summary>
    public string? StabilizationStatus(CodeUnit unit) =>
        unit.CodeStatus?.Stabilization?.Status is { } status ? AdoptNames.Camel(status) : null;

    /// <summary>Minimal partial updates for everything touched, skipping removed
    /// units.</summary>
    public IReadOnlyList<(string File, IDictionary<string, object?> Values)> BuildUpdates()
    {
        var updates = new List<(string File, IDictionary<string, object?> Values)>();
        foreach (var (id, touch) in _touch)
        {
            // Deleted units and units no longer in the pack emit nothing, even when they were
            // touched earlier.
            if (Deleted.Contains(id) || !Units.TryGetValue(id, out var unit)) continue;
            var values = new Dictionary<string, object?>();
            if (touch.Deps)
            {
                values["dependencies.dependsOn"] =
                    (object?)unit.Dependencies?.DependsOn ?? new List<Dependency>();
            }
            if (touch.Parts)
            {
                values["parts"] = (object?)unit.Parts ?? new List<Parts>();
            }
            if (touch.Converted)
            {
                // Converted is only flagged by SetConverted, which always assigns Files first.
                values["files.converted"] = unit.Files!.Converted;
            }
            if (touch.Midway)
            {
                // Midway is only flagged after midwayEntry has been stored into the unit's
                // extensions dictionary, so the key exists.
                values["extensions.midwayEntry"] = ExtensionsOf(unit)["midwayEntry"];
            }
            // A touched field whose value is null is omitted rather than written as null.
            if (touch.Stabilization && unit.CodeStatus?.Stabilization != null)
            {
                values["codeStatus.stabilization"] = unit.CodeStatus.Stabilization;
            }
            if (touch.Target && unit.Target != null)
            {
                values["target.database"] = unit.Target.Database;
                values["target.schema"] = unit.Target.Schema;
                values["target.name"] = unit.Target.Name;
            }
            if (touch.Scope)
            {
                values["inScope"] = unit.InScope;
            }
            // A unit touched only on fields that are null here yields no entry at all.
            if (values.Count > 0) updates.Add((id, values));
        }
        return updates;
    }

    /// <summary>Object type a unit originated from (e.g. <c>globalVariable</c>), null when none.</summary>
    public static string? SourceType(CodeUnit unit) =>
        unit.Source?.ObjectType is { } value ? AdoptNames.Camel(value) : null;

    private Touch TouchOf(string id)
    {
        if (_touch.TryGetValue(id, out var touch)) return touch;
        // The assignment expression returns the new Touch, so callers can set flags on it.
        return _touch[id] = new Touch();
    }

    private static Dictionary<string, object?> ExtensionsOf(CodeUnit unit)
    {
        // A converted copy is stored back on the unit, so edits to the returned dictionary
        // persist.
        if (unit.Extensions is Dictionary<string, object?> existing) return existing;
        var dict = ToDictionary(unit.Extensions);
        unit.Extensions = dict;
        return dict;
    }

    private static Dictionary<string, object?>? ReadMidway(CodeUnit unit)
    {
        // Reading does not store the converted copy, so a lookup never replaces the unit's
        // extensions object.
        var extensions = unit.Extensions as Dictionary<string, object?> ?? ToDictionary(unit.Extensions);
        return extensions.TryGetValue("midwayEntry", out var value)
            ? value as Dictionary<string, object?>
            : null;
    }

    private static Dictionary<string, object?> Nested(Dictionary<string, object?> parent, string key)
    {
        // A missing key, or one holding a non-dictionary value, is replaced by a new empty
        // dictionary.
        if (parent.TryGetValue(key, out var value) && value is Dictionary<string, object?> nested) return nested;
        var created = new Dictionary<string, object?>();
        parent[key] = created;
        return created;
    }

    /// <summary>
    /// Values are compared through their text with ordinal comparison, so a stored value matches
    /// when its ToString equals the expected string.
    /// </summary>
    private static bool Same(Dictionary<string, object?> values, string key, string expected) =>
        values.TryGetValue(key, out var value) && string.Equals(value?.ToString(), expected, StringComparison.Ordinal);

    // an attempt is the same when every caller-supplied detail matches — any
    // difference (incl. detail prior lacks) is a change
    private static bool DetailsMatch(Dictionary<string, object?> prior, IReadOnlyDictionary<string, object?>? details)
    {
        // a non-null prior detail that this outcome doesn't record counts as a change
        if (prior.Any(pair => pair.Key is not ("status" or "updatedAt") && pair.Value != null
                              && (details == null || !details.ContainsKey(pair.Key))))
            return false;
        // Each supplied detail must exist in the prior record with the same text. A null on both
        // sides counts as equal.
        return details == null || details.All(pair => prior.TryGetValue(pair.Key, out var value)
                                                      && Equals(value?.ToString(), pair.Value?.ToString()));
    }

    private static Dictionary<string, object?> ToDictionary(object? value)
    {
        if (value == null) return new Dictionary<string, object?>();
        if (value is Dictionary<string, object?> plain) return plain;
        var element = value is JsonElement json
            ? json
            : JsonSerializer.SerializeToElement(value);
        // A non-object value, such as an array or a scalar, yields an empty dictionary.
        return element.ValueKind == JsonValueKind.Object
            ? (Dictionary<string, object?>)ToPlain(element)!
            : new Dictionary<string, object?>();
    }

    /// <summary>
    /// Converts a parsed JSON tree into plain dictionaries, lists and scalars so extensions can be
    /// edited by key. Numbers that fit Int64 become long and the rest become double, so 3 gives 3L
    /// and 2.5 gives 2.5. Duplicate property names in one object make ToDictionary throw.
    /// </summary>
    private static object? ToPlain(JsonElement element) => element.ValueKind switch
    {
        JsonValueKind.Object => element.EnumerateObject()
            .ToDictionary(property => property.Name, property => ToPlain(property.Value)),
        JsonValueKind.Array => element.EnumerateArray().Select(ToPlain).ToList(),
        JsonValueKind.String => element.GetString(),
        JsonValueKind.Number => element.TryGetInt64(out var integer) ? (object)integer : element.GetDouble(),
        JsonValueKind.True => true,
        JsonValueKind.False => false,
        _ => null,
    };

    private sealed class Touch
    {
        public bool Deps { get; set; }
        public bool Parts { get; set; }
        public bool Converted { get; set; }
        public bool Midway { get; set; }
        public bool Stabilization { get; set; }
        public bool Target { get; set; }
        public bool Scope { get; set; }
    }
}
