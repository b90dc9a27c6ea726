/*
 * Builds and applies a plan that gives each table or view code unit a target name. LoadRenaming,
 * LoadNames and DbtRelations turn a renaming file, a names file and a dbt inventory into lookups.
 * Propose takes those lookups and the target and source DDL lists, and sorts every non-missing
 * table/view unit into matched, conflict or unmatched; it also collects warnings and, on request,
 * re-point suggestions for missing units. Apply then reads a decision per unit id and writes
 * target names and S5 outcomes into the catalog, looking each id up in the catalog it is given.
 * One warnings list can be passed to both LoadNames and Propose, so the summary counts both.
 */
using System.Text.Json;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdopt;

/// <summary>
/// Planner for table/view target names. A names file or a renaming file maps
/// source names to target names; everything else is inferred from dbt and the DDLs on disk.
///
/// Name evidence, in the order tried:
///  F: a row of the names file,
///  A: the DDL folder or the renamed schema matches the source schema,
///  D: dbt source()/ref() evidence,
///  B: name alone, only when exactly one target DDL of the unit's type carries the name.
/// </summary>
internal static class NameMatchPlanner
{
    /// <summary>
    /// Every column a names-file row is read by in this class: RowFqn reads the whole-name
    /// "source"/"target" fields or their _database/_schema/_name parts, and LoadNames reads "type".
    /// </summary>
    public static readonly string[] Columns =
    [
        "source", "target",
        "source_database", "source_schema", "source_name",
        "target_database", "target_schema", "target_name", "type",
    ];

    /// <summary>
    /// Maps a normalized source schema to a pair that Propose uses as (target database, target
    /// schema), despite the field names Schema and Name. A later rule or line for the same source
    /// overwrites an earlier one.
    /// </summary>
    public static Dictionary<string, (string Schema, string Name)> LoadRenaming(string text, bool json)
    {
        var result = new Dictionary<string, (string Schema, string Name)>(StringComparer.Ordinal);
        if (json)
        {
            using var document = JsonDocument.Parse(text);
            if (document.RootElement.TryGetProperty("TablesRegex", out var rules))
            {
                foreach (var rule in rules.EnumerateArray())
                {
                    var expr = rule.TryGetProperty("RegexExpr", out var e) ? e.GetString() ?? "" : "";
                    var repl = rule.TryGetProperty("RegexReplace", out var r) ? r.GetString() ?? "" : "";
                    // Takes the leading word of an expression written as an escaped schema prefix:
                    // for ^SALES\. the capture is SALES. Rules that do not start this way are
                    // ignored.
                    var match = Regex.Match(expr, @"^\^?([\w$]+)\\\.");
                    var parts = repl.Split('.');
                    if (match.Success && parts.Length >= 2)
                    {
                        // The replacement's last part is taken as the object name and is dropped.
                        // For DB2.SCH2.$1, parts are [DB2, SCH2, $1], so the pair is (DB2, SCH2);
                        // for SCH2.$1 it is ("", SCH2).
                        var newSchema = parts.Length >= 3 ? parts[^3] : "";
                        result[AdoptNames.Norm(match.Groups[1].Value)] = (AdoptNames.Norm(newSchema), AdoptNames.Norm(parts[^2]));
                    }
                }
            }
        }
        else
        {
            foreach (var line in text.Replace("\r\n", "\n").Split('\n'))
            {
                // Each CSV line is source,target, and fields past the second are ignored. Lines
                // with fewer than two fields or an empty source are skipped, so blank lines are
                // harmless.
                var parts = line.Split(',');
                if (parts.Length < 2 || parts[0].Trim().Length == 0)
                {
                    continue;
                }

                // Only a two-part target fills the first slot: analytics.sales_v2 gives
                // (analytics, sales_v2). Any other part count gives ("", last part).
                var target = parts[1].Trim().Split('.');
                result[AdoptNames.Norm(parts[0])] = (
                    target.Length == 2 ? AdoptNames.Norm(target[0]) : "",
                    AdoptNames.Norm(target[^1]));
            }
        }

        return result;
    }

    /// <summary>
    /// Flattens every project's dbt sources and models into one list. A null inventory yields an
    /// empty list rather than an error.
    /// </summary>
    public static List<DbtRelation> DbtRelations(DbtInventory? inventory)
    {
        var result = new List<DbtRelation>();
        if (inventory is null)
        {
            return result;
        }

        foreach (var project in inventory.Projects)
        {
            foreach (var source in project.Sources.Values)
            {
                // The first word of the source's description becomes the relation's source hint.
                // Propose compares that hint with a unit's source schema when filtering dbt
                // evidence.
                var source_name = AdoptNames.Norm((source.Description ?? "").Split(' ')[0]);
                var (sourceDatabase, sourceSchema, sourceTable) = AdoptNames.SplitFqn(source.Relation);
                result.Add(new DbtRelation("dbt_source", sourceDatabase, sourceSchema, sourceTable, source.Relation, source_name));
            }

            foreach (var model in project.Models)
            {
                var (database, schema, table) = AdoptNames.SplitFqn(model.Relation);
                // Models get an empty hint, so Propose can match them only through the renamed
                // schema.
                result.Add(new DbtRelation("dbt_model", database, schema, table, model.Relation, ""));
            }
        }

        return result;
    }

    /// <summary>
    /// Groups names-file rows by (source schema, source name), the same key Propose builds for a
    /// unit. A source can collect several rows, and Propose turns more than one distinct target
    /// into a conflict. Incomplete rows are reported and dropped.
    /// </summary>
    public static Dictionary<(string Schema, string Name), List<NameFileRow>> LoadNames(
        IReadOnlyList<RelationRow> rows, List<NameWarning> warnings)
    {
        var result = new Dictionary<(string, string), List<NameFileRow>>();
        foreach (var row in rows)
        {
            var source = RowFqn(row, "source");
            var target = RowFqn(row, "target");
            if (source.Length == 0 || target.Length == 0)
            {
                Warn(warnings, "row_incomplete", $"needs a source and a target name: line {row.Line}", line: row.Line);

                continue;
            }

            var (sourceDatabase, sourceSchema, sourceTable) = AdoptNames.SplitFqn(source);
            var (targetDatabase, targetSchema, targetTable) = AdoptNames.SplitFqn(target);
            // A target with no schema is still kept after the warning.
            if (targetSchema.Length == 0)
            {
                Warn(warnings, "row_target_unqualified", $"target '{target}' has no schema", line: row.Line);
            }

            // Falls back to the database part when the source has no schema. This mirrors how
            // Propose and the source DDL set key a unit, so one-level names still meet.
            var key = (sourceSchema.Length > 0 ? sourceSchema : sourceDatabase, sourceTable);
            if (!result.TryGetValue(key, out var bucket))
            {
                result[key] = bucket = [];
            }

            // An empty type cell becomes null; any other value is lowercased.
            var type = row.Field("type");
            bucket.Add(new NameFileRow(
                AdoptNames.JoinFqn(targetDatabase, targetSchema, targetTable), row.Line, source,
                type.Length == 0 ? null : type.ToLowerInvariant()));
        }

        return result;
    }

    /// <summary>
    /// Decides one outcome per unit in the order the class summary lists: names file, then
    /// path/renaming, then dbt, then name only. It then demotes matches that need review or that
    /// share a target to conflicts. When a names file is given, it also reports rows and target
    /// DDLs the file does not tie to anything.
    /// </summary>
    public static NameProposal Propose(
        AdoptCatalog catalog,
        IReadOnlyList<DdlObject> targetDdls,
        IReadOnlyList<DdlObject> sourceDdls,
        IReadOnlyDictionary<string, (string Schema, string Name)> renaming,
        IReadOnlyList<DbtRelation> relations,
        bool includeMissing,
        IReadOnlyDictionary<(string Schema, string Name), List<NameFileRow>>? names = null,
        bool namesFallback = false,
        List<NameWarning>? warnings = null)
    {
        warnings ??= [];
        // FQN lookups ignore case and keep the first DDL for a repeated FQN. Name lookups are
        // case-sensitive.
        var targetByFqn = targetDdls.GroupBy(item => item.Fqn, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(group => group.Key, group => group.First(), StringComparer.OrdinalIgnoreCase);
        var targetByName = targetDdls.GroupBy(item => item.Name, StringComparer.Ordinal)
            .ToDictionary(group => group.Key, group => group.ToList(), StringComparer.Ordinal);
        var relationsByName = relations.GroupBy(item => item.Name, StringComparer.Ordinal)
            .ToDictionary(group => group.Key, group => group.ToList(), StringComparer.Ordinal);
        // Keyed with the schema-or-database rule used by LoadNames, so a names-file key can be
        // tested here directly.
        var sourceNames = sourceDdls.Select(item => (item.Schema.Length > 0 ? item.Schema : item.Database, item.Name)).ToHashSet();

        List<NameMatch> matched = [];
        List<NameConflict> conflict = [];
        List<NameUnmatched> unmatched = [];

        // Sorting by canonical name makes the order of matched, conflict and unmatched entries
        // repeatable from run to run.
        var units = catalog.DatabaseObjects("table", "view")
            .Where(unit => unit.IsMissing != true)
            .OrderBy(unit => unit.Source?.CanonicalName, StringComparer.Ordinal);
        foreach (var unit in units)
        {
            var schema = AdoptNames.Norm(unit.Source?.Schema ?? unit.Source?.Database);
            var sourceName = AdoptNames.Norm(unit.Source?.Name);
            var type = AdoptCatalog.SourceType(unit) ?? "";
            // InSourceDdl is null when no source DDLs were supplied, meaning unknown rather than
            // absent.
            var basis = new NameBasis(unit.Id, unit.Source?.CanonicalName, type,
                sourceDdls.Count > 0 ? sourceNames.Contains((schema, sourceName)) : null);

            if (names is not null)
            {
                var rows = names.GetValueOrDefault((schema, sourceName)) ?? [];
                // Rows repeating the same target, ignoring case, count as one. Only really
                // different targets make a conflict.
                var fqns = rows.Select(row => row.Fqn).Distinct(StringComparer.OrdinalIgnoreCase).Order().ToList();
                if (fqns.Count == 1)
                {
                    // The match stands even when no target DDL defines the name; extraction method
                    // and file are then null. The warning is skipped when there are no target DDLs
                    // at all.
                    targetByFqn.TryGetValue(fqns[0], out var sameFile);
                    if (targetDdls.Count > 0 && sameFile is null)
                    {
                        Warn(warnings, "row_target_not_in_ddl", $"{basis.Source} -> {fqns[0]}: no target DDL defines this name", line: rows[0].Line);
                    }

                    matched.Add(MatchOf(basis, sameFile?.Method, fqns[0], sameFile?.File, $"F:names_file line {rows[0].Line}", false));

                    continue;
                }

                if (fqns.Count > 1)
                {
                    Warn(warnings, "source_in_several_rows", $"{basis.Source} -> {string.Join(", ", fqns)}", line: rows[0].Line);
                    conflict.Add(new NameConflict
                    {
                        Id = basis.Id, Source = basis.Source, Type = type, InSourceDdl = basis.InSourceDdl,
                        Reason = "several names-file rows",
                        Candidates = fqns.Select(fqn => new NameCandidate
                        {
                            Fqn = fqn, Type = type, File = targetByFqn.GetValueOrDefault(fqn)?.File,
                        }).ToList(),
                    });

                    continue;
                }

                // The names file owns the units' names; without the fallback flag
                // a unit it lacks stays unmatched.
                Warn(warnings, "unit_not_in_file", $"{type} {basis.Source} has no row in the names file", unitId: unit.Id);
                // With the fallback flag, the unit continues to the inferred evidence below, but
                // the unit_not_in_file warning has already been recorded.
                if (!namesFallback)
                {
                    unmatched.Add(new NameUnmatched { Id = basis.Id, Source = basis.Source, Type = type, InSourceDdl = basis.InSourceDdl, Reason = "not in names file" });

                    continue;
                }
            }

            var sameName = targetByName.GetValueOrDefault(sourceName) ?? [];
            // A schema with no renaming entry leaves expected as a pair of nulls. Each later use
            // therefore tests expected.Name for null first.
            renaming.TryGetValue(schema, out var expected);

            // Path: the DDL's folder names the source schema.
            var candidates = sameName.Where(item => item.DirHint == schema).ToList();

            // Renaming: the DDL's schema is the renamed source schema.
            if (candidates.Count == 0 && expected.Name is not null)
            {
                // An empty first slot from LoadRenaming means any database is accepted, as long as
                // the schema equals the renamed schema.
                candidates = sameName.Where(item => item.Schema == expected.Name
                                                    && (expected.Schema.Length == 0 || item.Database == expected.Schema)).ToList();
            }

            candidates = Unique(candidates);
            // A tie is broken by type only when exactly one candidate has the unit's type;
            // otherwise all candidates stay and the unit goes to conflict below.
            if (candidates.Count > 1)
            {
                var typed = candidates.Where(item => item.Type == type).ToList();
                candidates = typed.Count == 1 ? typed : candidates;
            }

            if (candidates.Count == 1)
            {
                // The path set is tried first, so a candidate whose folder names the schema is
                // always reported as A:path.
                var evidence = candidates[0].DirHint == schema ? "A:path" : "A:renaming";
                matched.Add(MatchOf(basis, candidates[0].Method, candidates[0].Fqn, candidates[0].File, evidence, candidates[0].NeedsReview));

                continue;
            }

            // Deduplicated by FQN, then kept if the relation sits in the renamed schema or its
            // source hint equals the unit's schema.
            var fromDbt = UniqueRelations(relationsByName.GetValueOrDefault(sourceName) ?? [])
                .Where(item => (expected.Name is not null && item.Schema == expected.Name)
                               || item.SourceHint == schema).ToList();

            // dbt decides only when no DDL candidate was found. A single dbt relation is not used
            // to break a tie among several DDL candidates; that case becomes a conflict.
            if (fromDbt.Count == 1 && candidates.Count == 0)
            {
                matched.Add(MatchOf(basis, null, fromDbt[0].Fqn, null, $"D:{fromDbt[0].Kind}", false));

                continue;
            }

            // Reaching here with candidates means there are two or more path/renaming candidates.
            // With none, every DDL of the same name is considered, whatever its folder or schema.
            var fallback = Unique(candidates.Count > 0 ? candidates : sameName);
            var typedFallback = fallback.Where(item => item.Type == type).ToList();
            // A name-only match needs zero path/renaming candidates and exactly one same-name DDL
            // of the unit's type. Same-name DDLs of other types do not block it.
            if (typedFallback.Count == 1 && candidates.Count == 0)
            {
                matched.Add(MatchOf(basis, typedFallback[0].Method, typedFallback[0].Fqn, typedFallback[0].File, "B:name_only", typedFallback[0].NeedsReview));
            }
            else if (fallback.Count > 0 || fromDbt.Count > 0)
            {
                // DDL candidates come before dbt ones, so when both share an FQN (ignoring case)
                // the DDL entry with its file and extraction is kept.
                conflict.Add(new NameConflict
                {
                    Id = basis.Id, Source = basis.Source, Type = type, InSourceDdl = basis.InSourceDdl,
                    Candidates = fallback.Select(item => new NameCandidate { Fqn = item.Fqn, Type = item.Type, File = item.File, Extraction = item.Method })
                        .Concat(fromDbt.Select(item => new NameCandidate { Fqn = item.Fqn, Type = item.Kind }))
                        .GroupBy(item => item.Fqn, StringComparer.OrdinalIgnoreCase).Select(group => group.First()).ToList(),
                });
            }
            else
            {
                // Expected shows where the renaming file would have put the unit, or stays null
                // when it has no entry for the schema.
                unmatched.Add(new NameUnmatched
                {
                    Id = basis.Id, Source = basis.Source, Type = type, InSourceDdl = basis.InSourceDdl,
                    Expected = expected.Name is null ? null : AdoptNames.JoinFqn(expected.Schema, expected.Name, sourceName),
                });
            }
        }

        var missingRewires = includeMissing ? MissingRewires(catalog) : [];

        // A name the extractor does not vouch for is a conflict and goes through
        // the same decision mechanism.
        var needsReview = matched.Where(item => item.NeedsReview).ToList();
        // Runs before the duplicate-target pass below, so a match already moved for review does
        // not count toward a shared target.
        foreach (var item in needsReview)
        {
            matched.Remove(item);
            conflict.Add(new NameConflict
            {
                Id = item.Id, Source = item.Source, Type = item.Type, InSourceDdl = item.InSourceDdl,
                Reason = $"target name needs review ({item.Extraction})",
                Candidates = [new NameCandidate { Fqn = item.Target, Type = item.Type, File = item.TargetFile, Extraction = item.Extraction }],
            });
        }

        // ToList materializes the groups before the loop removes items from matched. When two
        // units claim one target, both become conflicts and each lists every claimant.
        foreach (var group in matched.GroupBy(item => item.Target, StringComparer.OrdinalIgnoreCase).Where(group => group.Count() > 1).ToList())
        {
            var claimed = group.Select(item => item.Source).ToList();
            foreach (var item in group)
            {
                matched.Remove(item);
                conflict.Add(new NameConflict
                {
                    Id = item.Id, Source = item.Source, Type = item.Type, InSourceDdl = item.InSourceDdl,
                    Reason = "target claimed by several units", ClaimedBy = claimed,
                    Candidates = [new NameCandidate { Fqn = item.Target, Type = item.Type, File = item.TargetFile }],
                });
            }
        }

        if (names is not null)
        {
            // Unlike the unit loop, missing units count here, so a row naming a missing unit does
            // not get a row_unknown_source warning.
            var knownSources = catalog.DatabaseObjects("table", "view")
                .Select(unit => (AdoptNames.Norm(unit.Source?.Schema ?? unit.Source?.Database), AdoptNames.Norm(unit.Source?.Name)))
                .ToHashSet();
            foreach (var (key, rows) in names)
            {
                foreach (var row in rows)
                {
                    if (!knownSources.Contains(key))
                    {
                        // Emitted once per row, so two rows for the same unknown source give two
                        // warnings.
                        Warn(warnings, "row_unknown_source", $"{row.Source} is not a table/view unit in the registry", line: row.Line);
                    }
                    else if (sourceDdls.Count > 0 && !sourceNames.Contains(key))
                    {
                        Warn(warnings, "row_source_not_in_ddl", $"{row.Source}: no source DDL defines it", line: row.Line);
                    }
                }
            }

            // Comparison ignores case, like targetByFqn, so a row differing from a DDL only in
            // case still claims it.
            var targeted = names.Values.SelectMany(rows => rows).Select(row => row.Fqn).ToHashSet(StringComparer.OrdinalIgnoreCase);
            foreach (var item in targetDdls.Where(item => !targeted.Contains(item.Fqn)))
            {
                Warn(warnings, "target_ddl_not_in_file", $"target DDL {item.Fqn} ({item.File}) is not the target of any row");
            }
        }

        // Lists renamed values that two or more source schemas share. Grouping is by the second
        // slot only, so a shared schema under different databases is still listed.
        var renamingCollisions = renaming.Values.GroupBy(value => value.Name).Where(group => group.Count() > 1)
            .Select(group => group.Key).Order().ToList();

        return new NameProposal
        {
            Warnings = warnings,
            Summary = new Dictionary<string, int>
            {
                ["matched"] = matched.Count, ["conflict"] = conflict.Count,
                ["unmatched"] = unmatched.Count, ["warnings"] = warnings.Count,
            },
            RenamingCollisions = renamingCollisions,
            Matched = matched,
            Conflict = conflict,
            Unmatched = unmatched,
            MissingRewires = missingRewires,
        };
    }

    /// <summary>
    /// Returns counters keyed by outcome. A decision of "skip" skips a unit. Any other non-empty
    /// decision is a target FQN for name entries, or "unit:&lt;id&gt;" for re-point groups.
    /// </summary>
    public static Dictionary<string, int> Apply(
        AdoptCatalog catalog, NameProposal proposal, IReadOnlyDictionary<string, string> decisions)
    {
        var stats = new Dictionary<string, int>();

        foreach (var item in proposal.Matched)
        {
            // A missing or empty decision leaves decision null, so the proposed target and its evidence
            // are used; any other decision string is taken as the user's target FQN.
            decisions.TryGetValue(item.Id, out var decision);
            decision = string.IsNullOrEmpty(decision) ? null : decision;
            if (decision == "skip")
            {
                // A skipped match is only counted; unlike skipped conflict and unmatched entries,
                // no outcome is written to its unit.
                AdoptNames.Bump(stats, "skipped");

                continue;
            }

            Stabilize(catalog, stats, item.Id, decision ?? item.Target ?? "",
                decision is null ? item.Evidence ?? "" : "user",
                decision is null ? item.TargetFile : null);
        }

        ApplyGroup(catalog, stats, proposal.Conflict, "conflict", decisions);
        ApplyGroup(catalog, stats, proposal.Unmatched, "unmatched", decisions);

        foreach (var group in proposal.MissingRewires)
        {
            decisions.TryGetValue(group.Id, out var decision);
            // Only the "unit:" form names a re-point target: "unit:u42" gives u42. A bare id or an
            // FQN leaves target null, and the group then waits for confirmation.
            var target = decision?.StartsWith("unit:", StringComparison.Ordinal) == true ? decision[5..] : null;
            if (decision == "skip")
            {
                if (catalog.Units.TryGetValue(group.Id, out var skipped))
                {
                    catalog.SetMidway(skipped, "S5", "skipped", new Dictionary<string, object?> { ["reason"] = "user: do not re-point" });
                }

                AdoptNames.Bump(stats, "rewire_skipped");
            }
            else if (string.IsNullOrEmpty(target))
            {
                // The proposal's suggested unit is never applied by itself; the user must confirm
                // it with a "unit:" decision.
                AdoptNames.Bump(stats, "rewire_awaiting_confirmation");
            }
            else if (catalog.Units.ContainsKey(group.Id) && catalog.Units.ContainsKey(target))
            {
                // Rewire's result is added to the count, so the counter totals moved dependency
                // edges rather than groups.
                AdoptNames.Bump(stats, "rewired_edges", catalog.Rewire(group.Id, target));
                // The missing unit leaves scope only when no referrer points at it after the
                // rewire.
                if (!catalog.Referrers(group.Id).Any())
                {
                    catalog.SetInScope(catalog.Units[group.Id], false);
                }

                AdoptNames.Bump(stats, "rewired_units");
            }
            else
            {
                AdoptNames.Bump(stats, "rewire_unknown_unit");
            }
        }

        return stats;
    }

    /// <summary>
    /// Applies decisions to conflict or unmatched entries. With no decision, a conflict is only
    /// counted as pending and its unit is untouched, while an unmatched unit gets an S5 "unmatched"
    /// outcome.
    /// </summary>
    private static void ApplyGroup<T>(
        AdoptCatalog catalog, Dictionary<string, int> stats, List<T> entries, string status,
        IReadOnlyDictionary<string, string> decisions) where T : NameEntry
    {
        foreach (var entry in entries)
        {
            decisions.TryGetValue(entry.Id, out var decision);
            if (decision == "skip")
            {
                if (catalog.Units.TryGetValue(entry.Id, out var skipped))
                {
                    catalog.SetOutcome(skipped, "S5", "skipped");
                }

                AdoptNames.Bump(stats, "skipped");
            }
            else if (!string.IsNullOrEmpty(decision))
            {
                // The decision is taken as the target FQN without checking it against the entry's
                // candidates.
                Stabilize(catalog, stats, entry.Id, decision, "user");
            }
            else if (status == "conflict")
            {
                AdoptNames.Bump(stats, "conflict_pending");
            }
            else if (catalog.Units.TryGetValue(entry.Id, out var unit))
            {
                catalog.SetOutcome(unit, "S5", status);
                AdoptNames.Bump(stats, status);
            }
        }
    }

    /// <summary>
    /// Writes the split FQN as the unit's target name and marks it stabilized, recording the
    /// evidence and the target DDL file, which is null for user decisions and dbt matches. An
    /// unknown id is only counted as missing_unit.
    /// </summary>
    private static void Stabilize(AdoptCatalog catalog, Dictionary<string, int> stats, string id, string fqn, string evidence, string? targetFile = null)
    {
        if (!catalog.Units.TryGetValue(id, out var unit))
        {
            AdoptNames.Bump(stats, "missing_unit");

            return;
        }

        var (database, schema, name) = AdoptNames.SplitFqn(fqn);
        // Empty name parts become null rather than empty strings in the catalog.
        catalog.SetTargetName(unit, Nullable(database), Nullable(schema), Nullable(name));
        catalog.SetOutcome(unit, "S5", "stabilized", new Dictionary<string, object?> { ["evidence"] = evidence, ["targetDdl"] = targetFile });
        AdoptNames.Bump(stats, "stabilized");
    }

    /// <summary>
    /// Source objects in scope that are referenced but did not extract as a
    /// table/view unit, matched against the table/view units.
    /// </summary>
    private static List<NameRewire> MissingRewires(AdoptCatalog catalog)
    {
        // Candidates are grouped by normalized object name only. A missing unit therefore gets
        // every same-named table or view, whatever its schema or database.
        var byName = catalog.DatabaseObjects("table", "view").Where(unit => unit.IsMissing != true)
            .GroupBy(unit => AdoptNames.Norm(unit.Source?.Name), StringComparer.Ordinal)
            .ToDictionary(group => group.Key, group => group.ToList(), StringComparer.Ordinal);

        List<NameRewire> result = [];
        foreach (var unit in catalog.Units.Values.Where(unit => unit.Kind == CodeUnitKind.DatabaseObject && unit.IsMissing == true))
        {
            // A missing unit nobody references needs no re-pointing and gets no entry.
            if (!catalog.Referrers(unit.Id).Any())
            {
                continue;
            }

            var sourceName = AdoptNames.Norm(unit.Source?.Name);
            var candidates = byName.GetValueOrDefault(sourceName) ?? [];

            // When the referrers write to the unit and exactly one candidate is a
            // table, that table is the suggestion.
            var evidence = "name_only";
            if (candidates.Count > 1)
            {
                // Collects the relation types on every referrer dependency that points at this
                // missing unit, across all of each referrer's dependency lists.
                var relations = catalog.Referrers(unit.Id)
                    .SelectMany(AdoptCatalog.DepLists)
                    .SelectMany(list => list)
                    .Where(dependency => dependency.Id == unit.Id)
                    .SelectMany(dependency => dependency.RelationTypes ?? [])
                    .ToHashSet(StringComparer.OrdinalIgnoreCase);
                if (relations.Overlaps(AdoptNames.WriteRelations))
                {
                    // With two same-named units, a table and a view, and a referrer that writes to
                    // the name, the table becomes the single suggestion. With two tables, the list
                    // stays a conflict.
                    var tables = candidates.Where(candidate => AdoptCatalog.SourceType(candidate) == "table").ToList();
                    if (tables.Count == 1)
                    {
                        candidates = tables;
                        evidence = "name_only+write_target_is_table";
                    }
                }
            }

            result.Add(new NameRewire
            {
                Id = unit.Id, Source = unit.Source?.CanonicalName,
                Outcome = candidates.Count == 1 ? "suggested" : candidates.Count > 0 ? "conflict" : "unmatched",
                Suggested = candidates.Count == 1 ? candidates[0].Id : null, Evidence = evidence,
                Candidates = candidates.Select(candidate => new RewireCandidate
                {
                    Id = candidate.Id,
                    Source = candidate.Source?.CanonicalName,
                }).ToList(),
            });
        }

        return result;
    }

    /// <summary>
    /// Keeps the first DDL for each FQN, ignoring case, and preserves the input order that later
    /// steps rely on for "first" choices.
    /// </summary>
    private static List<DdlObject> Unique(IEnumerable<DdlObject> items)
    {
        HashSet<string> seen = new(StringComparer.OrdinalIgnoreCase);
        List<DdlObject> result = [];
        foreach (var item in items)
        {
            if (seen.Add(item.Fqn))
            {
                result.Add(item);
            }
        }

        return result;
    }

    private static List<DbtRelation> UniqueRelations(IEnumerable<DbtRelation> items)
    {
        HashSet<string> seen = new(StringComparer.OrdinalIgnoreCase);
        // The filter changes the set as it runs, so ToList evaluates it exactly once; enumerating
        // it again would drop every item.
        return items.Where(item => seen.Add(item.Fqn)).ToList();
    }

    private static NameMatch MatchOf(NameBasis basis, string? method, string fqn, string? file, string evidence, bool needsReview) => new()
    {
        Id = basis.Id, Source = basis.Source, Type = basis.Type, InSourceDdl = basis.InSourceDdl,
        Extraction = method, NeedsReview = needsReview,
        Target = fqn, TargetFile = file, Evidence = evidence,
    };

    /// <summary>
    /// A whole-name column wins over its parts. The parts are joined only when the whole-name cell
    /// is empty.
    /// </summary>
    private static string RowFqn(RelationRow row, string side)
    {
        var value = row.Field(side);

        return value.Length > 0
            ? value
            : AdoptNames.JoinFqn(row.Field(side + "_database"), row.Field(side + "_schema"), row.Field(side + "_name"));
    }

    private static string? Nullable(string value) => value.Length == 0 ? null : value;

    private static void Warn(List<NameWarning> warnings, string kind,
        string detail, int? line = null, string? unitId = null) => warnings.Add(new NameWarning
    {
        Kind = kind, Detail = detail, Line = line, UnitId = unitId,
    });

    /// <summary>
    /// Per-unit facts copied into every match, conflict and unmatched entry built for the unit.
    /// </summary>
    private readonly record struct NameBasis(string Id, string? Source, string? Type, bool? InSourceDdl);
}
