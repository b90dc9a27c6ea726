using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Etl.Platforms;
using YamlDotNet.Core;

namespace Snowflake.SnowConvert.Testing.Seed.Etl;

internal sealed class EtlTestYamlMerger
{
    private IScaiLogger _logger;

    private const string MissingTableName = "(none)";

    /// <summary>
    /// Keys the seeder owns on a v2 <c>comparison.tables</c> entry - <c>source</c> and <c>target</c> are the generated table names.
    /// Everything else on an entry is the user's, and a re-seed carries it over onto the entry for the same pair.
    /// </summary>
    private static readonly HashSet<string> V2EmitterOwnedTableKeys = new(StringComparer.OrdinalIgnoreCase)
    {
        "source",
        "target"
    };

    /// <summary>
    /// Comparison keys of the v1 model that the v2 model has no counterpart for.
    /// </summary>
    private static readonly string[] V1OnlyComparisonKeys = new[]
    {
        "row_validation_mode",
        "max_failed_rows",
        "continue_on_failure"
    };

    /// <summary>
    /// Why a re-seed would not declare the unit sink-less: the write dependencies left unresolved
    /// (<see cref="UnresolvedWriteDependencyCount"/>), whether the unit creates, drops or alters a table
    /// (<see cref="ChangesTableShape"/>), and the dependencies not followed (<see cref="UnfollowedEdgeCount"/>).
    /// <see cref="None"/> records no reason.
    /// </summary>
    internal sealed record SinkNoneDeclined(int UnresolvedWriteDependencyCount, bool ChangesTableShape, int UnfollowedEdgeCount = 0)
    {
        public static readonly SinkNoneDeclined None = new(0, false, 0);

        public string Describe()
        {
            var parts = new List<string>();
            if (UnresolvedWriteDependencyCount > 0)
            {
                parts.Add($"{UnresolvedWriteDependencyCount} unresolved write dependencies");
            }
            if (ChangesTableShape)
            {
                parts.Add("the unit creates, drops or alters a table");
            }
            if (UnfollowedEdgeCount > 0)
            {
                parts.Add($"{UnfollowedEdgeCount} dependencies the CUR does not resolve, which may write tables");
            }
            return parts.Count > 0 ? string.Join("; ", parts) : "no reason recorded";
        }
    }

    public EtlTestYamlMerger(IScaiLogger logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// Merges a fresh-rendered v2 etl-test file with an existing file so user edits are
    /// preserved. The fresh body is the authoritative v2 structure; user edits of the existing
    /// <c>comparison.tables</c> entries are carried onto its matching entries, and the platform
    /// preserves its own sections. The header comment is the fresh render's.
    /// </summary>
    public string MergePreservingUserEdits(string newYaml, string existingYaml, IEtlSeedPlatform? platform, string? unitId = null, SinkNoneDeclined? sinkNoneDeclined = null, IReadOnlySet<string>? seedableTargetDatabases = null)
    {
        var split = FindBodyStart(newYaml);
        if (split < 0)
        {
            return newYaml;
        }

        var header = newYaml.Substring(0, split);
        var newBody = newYaml.Substring(split);

        var newRootDict = EtlYaml.GenericDeserializer.Deserialize<Dictionary<object, object>>(newBody);
        var oldRootDict = EtlYaml.GenericDeserializer.Deserialize<Dictionary<object, object>>(existingYaml);

        if (newRootDict is null || oldRootDict is null)
        {
            return newYaml;
        }

        var newComparison = EtlYaml.GetNestedDict(newRootDict, "comparison");
        if (newComparison is not null)
        {
            // The refusal reason comes from the fresh execution block. A non-null value there
            // stops an existing sink: none from being carried over.
            MergeV2Tables(newComparison, oldRootDict, EtlNoSinkRule.RefusalReason(EtlYaml.GetNestedDict(newRootDict, "execution")), unitId, sinkNoneDeclined ?? SinkNoneDeclined.None, seedableTargetDatabases);
        }

        // The platform merges its own sections after the tables, working on the already merged
        // comparison block.
        platform?.PreserveUserEdits(oldRootDict, newRootDict);

        var serializer = EtlYaml.CreateSerializer();
        // The header comments are never reparsed. They come verbatim from the fresh render, so
        // edits to the old header are lost.
        return header + serializer.Serialize(newRootDict);
    }

    /// <summary>
    /// The <c>source_columns</c> selection a re-seed keeps on an entry. An existing selection that differs from the
    /// derived one is the user's and is kept, unless it is an exclude selection paired with a target selection in
    /// another mode, which etl-validate rejects. Otherwise the derived selection stands, without the columns the old
    /// mappings renamed by hand and without the old key columns - or none at all when the target selection clashes
    /// with it.
    /// </summary>
    private object? ResolveSourceSelection(
        object? oldSource,
        object? derivedSource,
        object? oldTarget,
        Dictionary<object, object>? oldMappings,
        Dictionary<object, object>? seededMappings,
        IEnumerable<object>? oldKeyColumnLists,
        string? unitId)
    {
        // etl-validate rejects a target selection in another mode paired with an exclude source selection, so a
        // clashing target selection leaves no derived source selection.
        var clashes = ClashesWithDerivedExclusion(oldTarget);
        // Drops the columns renamed by hand and the key columns from the derived list. For
        // example, derived list [A, B, ID] with old mapping a -> x and key ID gives [B]. Both
        // sides of a rename are removed, so A and X would both go.
        var derivedSelection = !clashes
            ? WithoutColumns(derivedSource, [..HandWrittenRenames(oldMappings, seededMappings), ..KeyColumns(oldKeyColumnLists)])
            : null;

        // An existing selection equal to the derived one is not a user edit, so the freshly
        // filtered derived selection replaces it.
        if (oldSource is null || SameYamlValue(oldSource, derivedSource))
        {
            return derivedSelection;
        }
        // An old exclude selection next to a clashing target selection would fail etl-validate, so
        // it is dropped rather than kept.
        if (clashes && IsExcludeSelection(oldSource))
        {
            _logger.Warning($"Unit {unitId}: the existing etl-test file pairs a target column selection in another mode with an exclude source selection, which etl-validate rejects; dropping its exclude source selection and keeping the target one.", new Dictionary<string, object>
            {
                ["unitId"] = unitId ?? string.Empty
            });
            return null;
        }
        return oldSource;
    }

    /// <summary>
    /// The match keys of both sides of every old mapping that maps a column onto a differently named one - the
    /// hand-written renames. Empty when there are no old mappings or they equal the seeded ones.
    /// </summary>
    private static List<string> HandWrittenRenames(Dictionary<object, object>? oldMappings, Dictionary<object, object>? seededMappings)
    {
        // Mappings identical to the seeded ones are the seeder's own, so none of them count as
        // hand renames.
        if (oldMappings is null || SameYamlValue(oldMappings, seededMappings ?? []))
        {
            return [];
        }

        return
        [
            ..oldMappings.Select(kv => (source: kv.Key?.ToString() ?? string.Empty, target: kv.Value?.ToString() ?? string.Empty))
                .Where(m => !string.Equals(EtlYaml.ColumnMatchKey(m.source), EtlYaml.ColumnMatchKey(m.target), StringComparison.OrdinalIgnoreCase))
                .SelectMany(m => new[]
                {
                    EtlYaml.ColumnMatchKey(m.source),
                    EtlYaml.ColumnMatchKey(m.target)
                })
        ];
    }

    /// <summary>
    /// The match keys of every column in the old entry's key column lists.
    /// </summary>
    private static IEnumerable<string> KeyColumns(IEnumerable<object>? keyColumnLists) =>
        keyColumnLists?.OfType<List<object>>()
        .SelectMany(list => list)
        .Select(entry => EtlYaml.ColumnMatchKey(entry?.ToString() ?? string.Empty))
        .Where(key => key.Length > 0)
        ?? [];

    /// <summary>
    /// <paramref name="selection"/> with the given columns removed from its <c>list</c>; <see langword="null"/> when
    /// no column is left. Any other kind of selection is returned unchanged.
    /// </summary>
    private static object? WithoutColumns(object? selection, List<string> columns)
    {
        // An empty removal set returns the original object unchanged rather than a copy.
        if (selection is not Dictionary<object, object> block || block.GetValueOrDefault("list") is not List<object> list || columns.Count == 0)
        {
            return selection;
        }

        var kept = list.Where(c => !columns.Contains(EtlYaml.ColumnMatchKey(c?.ToString() ?? string.Empty), StringComparer.OrdinalIgnoreCase)).ToList();
        // Copies the block so the selection dictionary from the new render is not mutated in
        // place. An emptied list yields null, which removes the key.
        return kept.Count > 0 ? new Dictionary<object, object>(block) { ["list"] = kept } : null;
    }

    private static bool IsExcludeSelection(object? selection) =>
        selection is Dictionary<object, object> block && string.Equals(block.GetValueOrDefault("mode")?.ToString()?.Trim(), "exclude", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Writes <paramref name="value"/> under <paramref name="key"/>, dropping the key when <paramref name="value"/> is
    /// <see langword="null"/> - a null is an absence, not a value to emit.
    /// </summary>
    private static void SetOrRemove(Dictionary<object, object> block, string key, object? value)
    {
        if (value is null)
        {
            block.Remove(key);
            return;
        }
        block[key] = value;
    }

    /// <summary>
    /// Structural equality over parsed-YAML values: scalars (compared as text), <c>Dictionary&lt;object, object&gt;</c>
    /// and <c>List&lt;object&gt;</c>.
    /// </summary>
    private static bool SameYamlValue(object? left, object? right) => (left, right) switch
    {
        (null, null) => true,
        (Dictionary<object, object> l, Dictionary<object, object> r) => l.Count == r.Count && l.All(kv => r.TryGetValue(kv.Key, out var other) && SameYamlValue(kv.Value, other)),
        (List<object> l, List<object> r) => l.Count == r.Count && l.Zip(r).All(pair => SameYamlValue(pair.First, pair.Second)),
        (not null, not null) when left is not Dictionary<object, object> and not List<object> && right is not Dictionary<object, object> and not List<object> => string.Equals(left.ToString(), right.ToString(), StringComparison.Ordinal),
        _ => false,
    };

    /// <summary>
    /// Carries the unit's hand edits across a re-seed in the v2 <c>comparison:</c> block. The existing
    /// <c>comparison.files</c> is taken as it is. Each generated <c>tables[]</c> entry takes the edits of the existing
    /// entry for the same pair, for its pair before database qualification, or - where
    /// <paramref name="seedableTargetDatabases"/> allows - for the same table in another database. Existing entries
    /// the re-seed does not regenerate are appended with a warning. When the re-seed generated no tables, the existing
    /// entries or the existing <c>sink: none</c> are kept where allowed.
    /// </summary>
    private void MergeV2Tables(Dictionary<object, object> newComparison, Dictionary<object, object> oldDoc, string? noSinkRefusal, string? unitId, SinkNoneDeclined sinkNoneDeclined, IReadOnlySet<string>? seedableTargetDatabases)
    {
        // files is the unit's own: the CUR derives no companion paths, so the existing list is kept as it is.
        var files = EtlYaml.GetNestedDict(oldDoc, "comparison")?.GetValueOrDefault("files");
        if (files is not null)
        {
            newComparison["files"] = files;
        }
        // Despite its name, this is the freshly generated tables list. Leftover old entries are
        // appended to it further down.
        var oldTables = newComparison.GetValueOrDefault("tables") as List<object>;
        if (oldTables is null || oldTables.Count == 0)
        {
            // The re-seed generated no tables: keep the existing file's entries, or settle its sink: none.
            var oldEntries = oldDoc is not null ? (EtlYaml.GetNestedDict(oldDoc, "comparison") ?? EtlYaml.GetNestedDict(oldDoc, "validation")) : null;
            var oldDependencyTables = ExistingTablesAsV2(oldDoc, unitId);
            if (oldDependencyTables is not null)
            {
                newComparison["tables"] = oldDependencyTables;
                // A file that lists tables must not also declare sink: none, so any sink the
                // render emitted is removed.
                newComparison.Remove("sink");
                _logger.Warning($"Re-seed resolved no comparison tables, but the existing etl-test file lists {oldDependencyTables.Count}; " + "keeping the existing comparison.tables instead of replacing them with an empty list");
            }
            else if (DeclaresNoSink(oldEntries) && noSinkRefusal is not null)
            {
                // The re-seed's execution block refuses sink: none, so the existing one is not carried over.
                WarnSinkNoneDropped(unitId, noSinkRefusal, "comparison.tables");
            }
            else if (DeclaresNoSink(oldEntries))
            {
                // The existing sink: none is kept, with a warning when the re-seed would not have declared it.
                if (!newComparison.ContainsKey("sink"))
                {
                    // Warns only when the fresh render did not already declare sink: none itself.
                    // In that case the existing declaration merely agrees with it.
                    _logger.Warning(
                        $"Unit {unitId}: keeping sink: none from the existing etl-test file, although the re-seed " +
                        $"would not declare the unit sink-less ({sinkNoneDeclined.Describe()}); remove it if the " +
                        "unit does write tables.",
                        new Dictionary<string, object>
                        {
                            ["unitId"] = unitId ?? string.Empty,
                            ["unresolvedWriteDependencyCount"] = sinkNoneDeclined.UnresolvedWriteDependencyCount,
                            ["changesTableShape"] = sinkNoneDeclined.ChangesTableShape
                        });
                }
                newComparison["sink"] = "none";
                // sink: none and a tables list exclude each other, so the empty generated list is
                // dropped.
                newComparison.Remove("tables");
            }
            return;
        }

        var old = OldEntriesAsV2(oldDoc, unitId);
        // With no old entries there is nothing to carry, and the generated tables stand as
        // rendered.
        if (old.Count == 0)
        {
            return;
        }

        var unmatchedOld = new Dictionary<string, Dictionary<object, object>>(StringComparer.OrdinalIgnoreCase);
        var replacedOld = new List<(string Key, Dictionary<object, object> Entry)>();
        foreach (var entry in old)
        {
            var key = GetV2TableKey(entry);
            if (key is null)
            {
                continue;
            }
            // Records an earlier entry for the same pair only when it differs from the later one.
            // Identical repeats lose nothing, so they raise no duplicate warning.
            if (unmatchedOld.TryGetValue(key, out var shadowed) && !SameYamlValue(shadowed, entry))
            {
                // The shadowed entry is the one dropped, but the warning is issued from the later
                // entry. Both carry the same source and target, so the message names the pair
                // either way.
                replacedOld.Add((key, entry));
            }
            // A repeated pair keeps its last entry.
            unmatchedOld[key] = entry;
        }

        // The pairs the re-seed regenerates.
        var regeneratedPairs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var unmatchedNew = new List<Dictionary<object, object>>();
        foreach (var item in oldTables)
        {
            if (item is not Dictionary<object, object> tableDict)
            {
                continue;
            }
            var generatedKey = GetV2TableKey(tableDict);
            if (generatedKey is not null)
            {
                regeneratedPairs.Add(generatedKey);
            }
            // An entry without both a source and a target has no pair key. It can match no old
            // entry here, but it can still be a retarget candidate.
            if (generatedKey is null)
            {
                unmatchedNew.Add(tableDict);
            }
            else if (unmatchedOld.TryGetValue(generatedKey, out var oldEntry))
            {
                CarryUserEdits(tableDict, oldEntry, unitId);
            }
            else if (OldEntryBeforeQualification(tableDict, unmatchedOld) is { } pair)
            {
                // The generated entry's source was qualified with a database after the old file was written.
                CarryUserEdits(tableDict, pair.Entry, unitId);
                // Marks the unqualified old pair as regenerated. The consumption loop below then
                // drops it instead of appending it as a leftover entry.
                regeneratedPairs.Add(pair.Key);
            }
            else
            {
                unmatchedNew.Add(tableDict);
            }
        }

        // A repeated pair that the re-seed regenerates loses the edits of its earlier entries.
        foreach (var pair in replacedOld.Where(d => regeneratedPairs.Contains(d.Key)))
        {
            WarnDuplicateTableEntry(unitId, pair.Entry);
        }

        // A regenerated pair consumes every old entry sharing it; identical old entries are kept once.
        var unmatchedOldEntries = new List<Dictionary<object, object>>();
        // Iterates the full old list, not unmatchedOld. This way every duplicate of a regenerated
        // pair is consumed, not just the last one kept in the dictionary.
        foreach (var entry in old)
        {
            var key = GetV2TableKey(entry);
            if (key is not null && regeneratedPairs.Contains(key))
            {
                continue;
            }

            // Two old entries with the same pair but different content are both appended when the
            // pair is not regenerated. Only exact repeats are collapsed.
            if (unmatchedOldEntries.Any(kept => SameYamlValue(kept, entry)))
            {
                continue;
            }

            unmatchedOldEntries.Add(entry);
        }

        // An old entry whose target moved to another database passes its edits to the new entry.
        foreach (var (candidate, newEntry) in RetargetedEntries(unmatchedOldEntries, unmatchedNew, seedableTargetDatabases))
        {
            CarryUserEdits(newEntry, candidate, unitId);
            WarnTableEntryRetargeted(unitId, newEntry, candidate);
            // Removes the carried entry so it is not also appended as a kept entry by the loop
            // below.
            unmatchedOldEntries.Remove(candidate);
        }
        foreach (var oldEntry in unmatchedOldEntries)
        {
            // Existing entries the re-seed does not regenerate are appended.
            oldTables.Add(oldEntry);
            WarnTableEntryKept(unitId, oldEntry);
        }
    }

    /// <summary>
    /// Carries a user's edits from the existing entry onto the re-seeded one for the same pair: the resolved
    /// <c>source_columns</c> selection, and every other key except the seeder's own, which overrides the generated value.
    /// </summary>
    private void CarryUserEdits(Dictionary<object, object> tableDict, Dictionary<object, object> oldEntry, string? unitId)
    {
        var newSource = ResolveSourceSelection(
            oldEntry.GetValueOrDefault("source_columns"),
            tableDict.GetValueOrDefault("source_columns"),
            oldEntry.GetValueOrDefault("target_columns"),
            oldEntry.GetValueOrDefault("column_mappings") as Dictionary<object, object>,
            tableDict.GetValueOrDefault("column_mappings") as Dictionary<object, object>,
            [oldEntry.GetValueOrDefault("index_columns"), oldEntry.GetValueOrDefault("target_index_columns")],
            unitId);
        // Every user key overwrites the generated value, column_mappings included. Only source,
        // target and source_columns are left to the seeder and the resolved selection.
        foreach (var (key, value) in oldEntry)
        {
            var keyText = key?.ToString();
            if (keyText is not null && !V2EmitterOwnedTableKeys.Contains(keyText) && !string.Equals(keyText, "source_columns", StringComparison.OrdinalIgnoreCase))
            {
                tableDict[keyText] = value;
            }
        }
        // Runs after the copy loop so the resolved selection wins over whatever the loop would
        // have done. A null result removes the key instead of emitting a null.
        SetOrRemove(tableDict, "source_columns", newSource);
    }

    /// <summary>
    /// The old file's comparison entries in the v2 shape: <c>comparison.tables</c> as written, or else
    /// <c>validation.tables</c> converted from v1; empty when neither is present.
    /// </summary>
    private List<Dictionary<object, object>> OldEntriesAsV2(Dictionary<object, object> oldDoc, string? unitId)
    {
        if (EtlYaml.GetNestedDict(oldDoc, "comparison")?.GetValueOrDefault("tables") is List<object> v2Tables)
        {
            return v2Tables.OfType<Dictionary<object, object>>().ToList();
        }
        if (EtlYaml.GetNestedDict(oldDoc, "validation")?.GetValueOrDefault("tables") is not List<object> v1Tables)
        {
            return [];
        }
        return V1EntriesAsV2(v1Tables, unitId);
    }

    /// <summary>
    /// Pairs of an unmatched old entry and an unmatched new entry that compare the same source against the same
    /// table in another database, the old target's database being one the file seeds. Only one-to-one matches count;
    /// none when no database is seedable.
    /// </summary>
    private static List<(Dictionary<object, object> Old, Dictionary<object, object> New)> RetargetedEntries(List<Dictionary<object, object>> unmatchedOld, List<Dictionary<object, object>> unmatchedNew, IReadOnlySet<string>? seedableTargetDatabases)
    {
        if (seedableTargetDatabases is not { Count: > 0 })
        {
            return [];
        }
        
        var retargeted = new List<(Dictionary<object, object> Old, Dictionary<object, object> New)>();
        foreach (var newEntry in unmatchedNew)
        {
            // Requires exactly one old candidate for this new entry. Ambiguous moves are left
            // unmatched and get the kept-entry warning instead.
            var candidates = unmatchedOld.Where(oldEntry => 
                GetV2TableKey(oldEntry) is not null &&
                GetV2TableKey(newEntry) is not null &&
                SameQualifiedName(oldEntry["source"].ToString(), newEntry["source"].ToString()) &&
                SameTableOtherDatabase(oldEntry["target"].ToString(), newEntry["target"].ToString()) &&
                IsSeedableDatabase(oldEntry["target"].ToString(), seedableTargetDatabases)
            ).ToList();

            if (candidates is { Count: 1 })
            {
                var candidate = candidates[0];
                // Checks the reverse direction too: the candidate must fit exactly one new entry,
                // so that one old entry never feeds two new ones.
                var matchCount = unmatchedNew.Count(other =>
                    GetV2TableKey(candidate) is not null &&
                    GetV2TableKey(other) is not null &&
                    SameQualifiedName(candidate["source"].ToString(), other["source"].ToString()) &&
                    SameTableOtherDatabase(candidate["target"].ToString(), other["target"].ToString()) &&
                    IsSeedableDatabase(candidate["target"].ToString(), seedableTargetDatabases)
                );

                if (matchCount == 1)
                {
                    retargeted.Add((candidate, newEntry));
                }
            }
        }

        return retargeted;
    }

    /// <summary>
    /// Whether two three-part names agree on schema and table, whatever their databases.
    /// </summary>
    private static bool SameTableOtherDatabase(string oldTarget, string newTarget)
    {
        var oldParts = EtlYaml.SplitQualifiedName(oldTarget);
        var newParts = EtlYaml.SplitQualifiedName(newTarget);
        // Two-part names never match here. Only a fully qualified target can be recognised as
        // moved between databases.
        return oldParts is { Count: 3 }
            && newParts is { Count: 3 }
            && SameIdentifier(oldParts[1], newParts[1])
            && SameIdentifier(oldParts[2], newParts[2]);
    }

    /// <summary>Whether two table names denote the same table, component for component, database included.</summary>
    private static bool SameQualifiedName(string left, string right)
    {
        var leftParts = EtlYaml.SplitQualifiedName(left);
        var rightParts = EtlYaml.SplitQualifiedName(right);
        return leftParts is not null &&
               rightParts is not null &&
               leftParts.Count == rightParts.Count &&
               leftParts.Zip(rightParts).All(pair => SameIdentifier(pair.First, pair.Second));
    }

    /// <summary>
    /// Whether <paramref name="target"/> is a three-part name whose database is one of <paramref name="seedableTargetDatabases"/>.
    /// </summary>
    private static bool IsSeedableDatabase(string target, IReadOnlySet<string> seedableTargetDatabases) =>
        EtlYaml.SplitQualifiedName(target) is { Count: 3 } parts && seedableTargetDatabases.Any(seedable => SameIdentifier(parts[0], seedable));

    /// <summary>Compares two identifiers: case-sensitively when either is quoted, case-insensitively otherwise.</summary>
    private static bool SameIdentifier(string left, string right) =>
        string.Equals(left, right, left.Contains('"') || right.Contains('"') ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);

    private void WarnTableEntryKept(string? unitId, Dictionary<object, object> entry)
    {
        var source = entry.GetValueOrDefault("source")?.ToString() ?? MissingTableName;
        var target = entry.GetValueOrDefault("target")?.ToString() ?? MissingTableName;
        // An entry with only the seeder's keys carries no user edit, so it may be left over from an earlier seed.
        var seederKeysOnly = entry.Keys.All(key => V2EmitterOwnedTableKeys.Contains(key?.ToString() ?? string.Empty));
        var hint = seederKeysOnly ? "; it carries only keys the seeder writes, so it may be an earlier seed's entry for a write the CUR no longer records" : string.Empty;
        _logger.Warning($"Unit {unitId}: keeping comparison.tables entry {source} -> {target} from the existing etl-test file, " + $"although the re-seed does not list it among the tables the unit writes{hint}. " + "Delete it if the unit does not write that table.",
                new Dictionary<string, object>
                {
                    ["unitId"] = unitId ?? string.Empty,
                    ["source"] = source,
                    ["target"] = target,
                    ["seederKeysOnly"] = seederKeysOnly
                });
    }

    private void WarnDuplicateTableEntry(string? unitId, Dictionary<object, object> laterEntry)
    {
        var source = laterEntry["source"].ToString();
        var target = laterEntry["target"].ToString();
        _logger.Warning($"Unit {unitId}: the existing etl-test file lists comparison.tables entry {source} -> {target} more than " + "once; keeping the last one, and dropping the edits of the earlier one. Merge them into one entry.",
                new Dictionary<string, object>
                {
                    ["unitId"] = unitId ?? string.Empty,
                    ["source"] = source,
                    ["target"] = target
                });
    }

    private void WarnTableEntryRetargeted(string? unitId, Dictionary<object, object> newEntry, Dictionary<object, object> oldEntry)
    {
        var source = newEntry["source"].ToString();
        var target = newEntry["target"].ToString();
        var oldTarget = oldEntry["target"].ToString();
        _logger.Warning($"Unit {unitId}: the re-seed compares {source} against {target} instead of {oldTarget}; carrying " + "the existing entry's edits onto the new target.",
                new Dictionary<string, object>
                {
                    ["unitId"] = unitId ?? string.Empty,
                    ["source"] = source,
                    ["target"] = target,
                    ["previousTarget"] = oldTarget
                });
    }

    /// <summary>
    /// Whether a target selection cannot pair with a derived <c>mode: exclude</c> source selection: any selection
    /// other than an exclude block. An absent selection does not clash.
    /// </summary>
    private static bool ClashesWithDerivedExclusion(object? targetSelection) =>
        targetSelection is not null
        && (targetSelection is not Dictionary<object, object> block
            || !string.Equals(block.GetValueOrDefault("mode")?.ToString()?.Trim(), "exclude", StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// The existing entry the generated <paramref name="tableDict"/> supersedes when its source was qualified with a
    /// database after the old file was written: the old entry's source is the generated source without its database part.
    /// </summary>
    private static (string Key, Dictionary<object, object> Entry)? OldEntryBeforeQualification(Dictionary<object, object> tableDict, Dictionary<string, Dictionary<object, object>> oldEntries)
    {
        if (tableDict.GetValueOrDefault("source")?.ToString() is not { } source || tableDict.GetValueOrDefault("target")?.ToString() is not { } target)
        {
            return null;
        }
        if (EtlYaml.SplitQualifiedName(source) is not { Count: 3 } parts)
        {
            return null;
        }
        // Rebuilds the key the old file would have had, for example DB.S.T|X.Y giving S.T|X.Y. The
        // target is left as generated.
        var oldKey = parts[1] + "." + parts[2] + "|" + target;
        return oldEntries.TryGetValue(oldKey, out var oldEntry) ? (oldKey, oldEntry) : null;
    }

    private static string? GetV2TableKey(Dictionary<object, object> tableDict)
    {
        if (tableDict.GetValueOrDefault("source")?.ToString() is not { } source || tableDict.GetValueOrDefault("target")?.ToString() is not { } target)
        {
            return null;
        }
        // The key is case-insensitive only through the dictionaries and sets that store it. The
        // text itself keeps its original case.
        return source + "|" + target;
    }

    /// <summary>
    /// Whether a <c>comparison:</c> (or legacy <c>validation:</c>) block declares <c>sink: none</c>
    /// (trimmed, case-insensitive).
    /// </summary>
    private static bool DeclaresNoSink(Dictionary<object, object>? block) =>
        block?.GetValueOrDefault("sink") is string sink && string.Equals(sink.Trim(), "none", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Warns that the existing <c>sink: none</c> is not carried over because the re-seed's execution block refuses it.
    /// </summary>
    private void WarnSinkNoneDropped(string? unitId, string refusal, string tablesKey) =>
        _logger.Warning($"Unit {unitId}: dropping sink: none from the existing etl-test file: in the re-seed {refusal}, and the " + $"runner refuses sink: none there. Seeding an empty {tablesKey}, which etl-validate fails until the " + "tables to compare are listed.",
                new Dictionary<string, object>
                {
                    ["unitId"] = unitId ?? string.Empty
                });

    /// <summary>
    /// Returns the character offset where the YAML body begins (skipping the leading comment block
    /// and blank lines). Returns -1 if the YAML has no body (only a comment header).
    /// </summary>
    private static int FindBodyStart(string yaml)
    {
        var offset = 0;
        while (offset < yaml.Length)
        {
            // Handles both \n and \r\n line endings, since the trailing \r is trimmed below.
            var lineEnd = yaml.IndexOf('\n', offset);
            if (lineEnd < 0)
            {
                lineEnd = yaml.Length;
            }
            var line = yaml.AsSpan(offset, lineEnd - offset).TrimEnd('\r');
            // A blank line or a line starting with # belongs to the header. An indented comment
            // line counts as body.
            if (line.Length > 0 && line[0] != '#')
            {
                return offset;
            }

            offset = lineEnd + 1;
        }
        // A file of only comments and blank lines has no body. The caller then returns the fresh
        // render unmerged.
        return -1;
    }

    private static string? GetTableName(Dictionary<object, object> tableDict, string field)
    {
        if (!tableDict.TryGetValue(field, out var tableSpec)
            || tableSpec is not Dictionary<object, object> tableSpecDict
            || !tableSpecDict.TryGetValue("name", out var name))
        {
            return null;
        }

        return name?.ToString();
    }

    /// <summary>
    /// The old file's comparison entries to keep when the re-seed generated none: a non-empty <c>comparison.tables</c>
    /// as written, or else a non-empty <c>validation.tables</c> converted from v1. Null when there is nothing to keep.
    /// </summary>
    private List<object>? ExistingTablesAsV2(Dictionary<object, object>? oldDoc, string? unitId)
    {
        if (EtlYaml.GetNestedDict(oldDoc, "comparison")?.GetValueOrDefault("tables") is List<object> v2Tables && v2Tables.Count > 0)
        {
            return v2Tables;
        }
        if (EtlYaml.GetNestedDict(oldDoc, "validation")?.GetValueOrDefault("tables") is not List<object> v1Tables || v1Tables.Count == 0)
        {
            return null;
        }
        var entries = V1EntriesAsV2(v1Tables, unitId).Cast<object>().ToList();
        return entries.Count > 0 ? entries : null;
    }

    private List<Dictionary<object, object>> V1EntriesAsV2(List<object> oldV1Tables, string? unitId)
    {
        // Entries lacking either table name are skipped here. The loop below converts them again
        // only to warn about each dropped entry.
        var v1Entries = oldV1Tables.OfType<Dictionary<object, object>>().Select(V1EntryAsV2).Where(t => t is not null).Cast<Dictionary<object, object>>().ToList();
        foreach (var dict in oldV1Tables.OfType<Dictionary<object, object>>())
        {
            if (V1EntryAsV2(dict) is null)
            {
                var source = GetTableName(dict, "source_table") ?? MissingTableName;
                var target = GetTableName(dict, "target_table") ?? MissingTableName;
                _logger.Warning($"Unit {unitId}: dropping validation.tables entry {source} -> {target} from the existing etl-test " + "file: an execution:/comparison: table entry needs both table names. Add the entry back to comparison.tables with both names to compare it.",
                        new Dictionary<string, object>
                        {
                            ["unitId"] = unitId ?? string.Empty,
                            ["source"] = source,
                            ["target"] = target
                        });
            }
        }
        return v1Entries;
    }

    private static Dictionary<object, object>? V1EntryAsV2(Dictionary<object, object> v1Entry)
    {
        if (GetTableName(v1Entry, "source_table") is not string source || GetTableName(v1Entry, "target_table") is not string target)
        {
            return null;
        }

        var entry = new Dictionary<object, object>
        {
            ["source"] = source,
            ["target"] = target
        };
        CopyTableSpecFilters(v1Entry, "source_table", "source", entry);
        CopyTableSpecFilters(v1Entry, "target_table", "target", entry);

        if (v1Entry.GetValueOrDefault("comparison") is Dictionary<object, object> comparison)
        {
            foreach (var (key, value) in comparison)
            {
                var keyText = key?.ToString();
                // Keys named source or target inside a v1 comparison block are ignored, so they
                // cannot overwrite the table names set above.
                if (keyText is not null && !V2EmitterOwnedTableKeys.Contains(keyText))
                {
                    entry[keyText] = value;
                }
            }
        }

        return entry;
    }

    /// <summary>
    /// Lifts a v1 table block's <c>where</c> / <c>columns</c> onto the v2 entry under the side's prefix.
    /// </summary>
    private static void CopyTableSpecFilters(Dictionary<object, object> v1Entry, string specKey, string side, Dictionary<object, object> v2Entry)
    {
        if (EtlYaml.GetNestedDict(v1Entry, specKey) is not { } tableSpec)
        {
            return;
        }
        if (tableSpec.GetValueOrDefault("where") is { } where)
        {
            v2Entry[side + "_where"] = where;
        }
        if (tableSpec.GetValueOrDefault("columns") is { } columns)
        {
            v2Entry[side + "_columns"] = columns;
        }
    }

    /// <summary>
    /// Names the first user edit in an existing v1 file that the v2 render would discard: test cases other than the
    /// default, a non-empty <c>validation.comparison</c> block, or a v1-only comparison key on a table entry.
    /// Returns null when there is none or the file does not parse.
    /// </summary>
    internal static string? FindUnmigratableUserEdit(string existingYaml)
    {
        Dictionary<object, object>? oldRoot;
        try
        {
            // Only a YAML parse error is absorbed. A file that cannot be parsed has no edits that
            // can be named.
            oldRoot = EtlYaml.GenericDeserializer.Deserialize<Dictionary<object, object>>(existingYaml);
        }
        catch (YamlException)
        {
            return null;
        }
        if (oldRoot is null || EtlYaml.GetNestedDict(oldRoot, "validation") is not { } oldValidation)
        {
            return null;
        }
        if (oldValidation.GetValueOrDefault("test_cases") is { } testCases && !IsDefaultTestCases(testCases))
        {
            return "validation.test_cases";
        }
        // An empty validation.comparison block holds nothing to lose, so only a non-empty block is
        // reported.
        if (EtlYaml.GetNestedDict(oldValidation, "comparison") is { Count: > 0 })
        {
            return "validation.comparison";
        }
        if (oldValidation.GetValueOrDefault("tables") is not List<object> oldTables)
        {
            return null;
        }
        return oldTables.OfType<Dictionary<object, object>>().Select(entry => EtlYaml.GetNestedDict(entry, "comparison"))
            .SelectMany(comparison => V1OnlyComparisonKeys.Where(key => comparison?.ContainsKey(key) ?? false))
            .Select(key => "validation.tables[].comparison." + key)
            .FirstOrDefault();
    }

    /// <summary>
    /// Whether <paramref name="testCases"/> is the default skeleton: a single batch holding no tests.
    /// </summary>
    private static bool IsDefaultTestCases(object testCases) =>
        testCases is List<object> { Count: 1 } batches && batches[0] is not List<object> { Count: > 0 };
}
