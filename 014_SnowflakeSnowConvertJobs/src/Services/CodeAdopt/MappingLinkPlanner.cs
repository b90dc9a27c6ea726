/*
 * Links dbt models to Informatica mapping units held in an AdoptCatalog, then records those links
 * and optional directory symlinks. Propose indexes etl units by upper-cased short name and picks
 * candidate mappings for each model by one of three strategies: rows of a mapping file, a regex
 * over the model's query_tag config, or the model's parent directory name. It sorts the models
 * into linked, ambiguous and orphan sets inside a MappingProposal. Apply writes a proposal back
 * into the catalog as Mapping parts and S3/S4 outcomes. CheckLinkTarget validates the requested
 * dbt directory against the proposal's projects, and LinkProjects creates or verifies the symlink
 * at each matching project's PathInProject.
 */
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Result = Snowflake.SnowConvert.Results.Result<Snowflake.SnowConvert.Jobs.Services.CodeAdopt.MappingProposal>;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdopt;

using Error = Snowflake.SnowConvert.Results.Error;

internal static partial class MappingLinkPlanner
{
    /// <summary>
    /// Uses Python-style (?P&lt;name&gt;...) groups, which Compile rewrites to .NET syntax. With it
    /// a tag such as DBT_M_ORDERS.stg_orders yields mapping M_ORDERS and model stg_orders, because
    /// the mapping group stops at the first dot.
    /// </summary>
    public const string DefaultQueryTag = @"^DBT_(?P<mapping>[^.]+)\.(?P<model>.+)$";

    /// <summary>
    /// Used to accept a project reference that names the YAML file itself, and to build the hints
    /// in the unknown-project messages.
    /// </summary>
    private const string DbtProjectFileName = "dbt_project.yml";

    /// <summary>
    /// The five logical column names of a mapping-file row; ResolveMappingFile reads each row's
    /// fields through these same names.
    /// </summary>
    public static readonly string[] Columns = ["project", "model", "mapping", "workflow", "folder"];

    /// <summary>
    /// Alternative header names for each logical column. The comparer makes lookup of the logical
    /// key case-insensitive, while the alias arrays list their spellings exactly.
    /// </summary>
    public static readonly Dictionary<string, string[]> Aliases =
        new(StringComparer.OrdinalIgnoreCase)
        {
            ["folder"] = ["InformaticaFolder"],
            ["workflow"] = ["InformaticaWorkflow"],
            ["mapping"] = ["InformaticaMapping"],
            ["project"] = ["DbtProjectPath", "dbtProjectPath"],
            ["model"] = ["DbtModelPath", "dbtModelPath"],
        };

    /// <summary>
    /// Builds the proposal from candidate lookups. strategy picks the candidate source:
    /// "mapping_file", "query_tag", or any other value for the parent-directory rule. Each model
    /// lands in exactly one of three buckets by its number of distinct candidate unit ids: one
    /// links it, more makes it ambiguous, none makes it an orphan. A failing mapping file comes
    /// back as a failed Result, while a query_tag regex with neither a mapping nor a workflow group
    /// throws FormatException.
    /// </summary>
    public static Result Propose(
        AdoptCatalog catalog,
        DbtInventory inventory,
        string strategy,
        string queryTagRegex,
        string dbtPath,
        string workflowRegex = "^wf_(?P<base>.+)$",
        string mappingRegex = "^m_.+$",
        string mappingTemplate = "m_{base}",
        IReadOnlyList<RelationRow>? fileRows = null,
        IFileSystemService? files = null
    )
    {
        // Both indexes key lists of units by upper-cased short source name, so every lookup below
        // upper-cases its key first. A list holding several units means several units share that
        // name.
        var (mappings, workflows) = IndexEtl(catalog);
        var warnings = new List<MappingWarning>();
        // Stays empty unless the mapping-file strategy fills it. Keys are project name and model
        // path, matching the lookup in the model loop.
        var fileLinks = new Dictionary<(string Project, string Path), List<(CodeUnit CodeUnit, string Evidence)>>();
        if (strategy == "mapping_file")
        {
            // A null fileRows counts as no rows, which yields no links, so under this strategy
            // every model then becomes an orphan.
            var resolution = ResolveMappingFile(catalog, inventory, fileRows ?? [], mappings, workflows, files);
            // A failure here, such as an unmatched project path in the file, aborts the whole
            // proposal.
            if (!resolution.TryRead(out var value, out var error))
            {
                return Result.Failure(error);
            }

            (fileLinks, warnings) = value;
        }

        // Compiled for every strategy, so an invalid queryTagRegex throws even when another
        // strategy is chosen.
        var queryTagPattern = Compile(queryTagRegex, ignoreCase: false);
        // The group check only applies to query_tag; without a mapping or workflow group no tag
        // could ever produce a candidate.
        if (strategy == "query_tag"
            && queryTagPattern.GetGroupNames().All(name =>
                name != "mapping" && name != "workflow"))
        {
            throw new FormatException(
                "--query-tag-regex needs a named group (?P<mapping>...) or (?P<workflow>...)");
        }
        // Directory and workflow names match ignoring case, while the query tag pattern stays
        // case-sensitive.
        var workflowPattern = Compile(workflowRegex, ignoreCase: true);
        var mappingPattern = Compile(mappingRegex, ignoreCase: true);

        // Keyed by mapping unit id with ordinal comparison. Collects every model whose candidates
        // narrowed to that single unit, together with its project, its path under the SnowConvert
        // project and the evidence text.
        var byModel = new Dictionary<string, List<(DbtModelRecord Model, string Project, string CurPath, string Evidence)>>(
            StringComparer.Ordinal);
        var orphans = new List<MappingModelNote>();
        var ambiguous = new List<MappingAmbiguous>();
        var mismatch = new List<QueryTagMismatch>();
        var projects = new List<MappingProjectRef>();

        foreach (var project in inventory.Projects)
        {
            // Without dbtPath each project gets its own default location under
            // snowflake/_etl/midway. A given dbtPath is used for every project alike, so several
            // projects would share it.
            var path = string.IsNullOrWhiteSpace(dbtPath)
                ? $"snowflake/_etl/midway/{project.Name}"
                : dbtPath;
            // One reference per inventory project, in inventory order. Apply and the link methods
            // find projects again through Name, ProjectDir and PathInProject.
            projects.Add(new MappingProjectRef
            {
                Name = project.Name,
                ProjectDir = project.ProjectDir,
                PathInProject = path,
            });

            foreach (var model in project.Models)
            {
                // Each branch below sets candidates and evidence. Under query_tag, evidence stays
                // null when the tag does not match.
                List<CodeUnit> candidates;
                string evidence;
                if (strategy == "mapping_file")
                {
                    var entries = fileLinks.GetValueOrDefault((project.Name ?? "", model.Path)) ?? [];
                    candidates = [.. entries.Select(hit => hit.CodeUnit)];
                    var labels = string.Join("; ", entries.Select(hit => hit.Evidence).Distinct().Order());
                    evidence = labels.Length > 0 ? labels : "not in mapping file";
                }
                else if (strategy == "query_tag")
                {
                    // A model without a query_tag config is matched against the empty string,
                    // which the default pattern rejects, so the model becomes an orphan with null
                    // evidence.
                    var tag = model.Config.GetValueOrDefault("query_tag") ?? "";
                    var match = queryTagPattern.Match(tag);
                    candidates = [];
                    evidence = null;
                    if (match.Success)
                    {
                        evidence = $"query_tag={tag}";
                        // Group returns null for a group that is absent from the pattern or did
                        // not take part in the match, so each of these three values is optional.
                        var mapping = Group(match, "mapping");
                        var workflow = Group(match, "workflow");
                        var modelInTag = Group(match, "model");
                        if (mapping is not null)
                        {
                            // The mapping group is tried first. Its value is upper-cased to meet
                            // the index keys but otherwise used as it stands.
                            candidates = mappings.GetValueOrDefault(mapping.ToUpperInvariant()) ?? [];
                        }
                        // The workflow group is used only when there is no mapping group or that
                        // group found nothing. It then goes through the same name rules as the
                        // parent-directory strategy.
                        if (candidates.Count == 0 && workflow is not null)
                        {
                            var (found, mode) = MappingFromDir(
                                catalog, workflow, mappings, workflows,
                                workflowPattern, mappingPattern, mappingTemplate);
                            candidates = found;
                            // Keeps only the text inside the mode's parentheses. "parent_dir=wf_x
                            // (workflow -> MAPPING)" appends " (workflow -> MAPPING)". A mode
                            // without '(' gives IndexOf -1, so the whole mode is appended.
                            evidence = $"{evidence} ({mode[(mode.IndexOf('(') + 1)..].TrimEnd(')')})";
                        }
                        // A tag whose model part names another model still links, but the pair is
                        // reported as a mismatch. The name comparison ignores case.
                        if (modelInTag is not null
                            && !modelInTag.Equals(model.Name, StringComparison.OrdinalIgnoreCase))
                        {
                            mismatch.Add(new QueryTagMismatch
                            {
                                Model = model.Path,
                                QueryTag = tag,
                                ModelInTag = modelInTag,
                            });
                        }
                    }
                }
                else
                {
                    // Any other strategy value treats the model's parent directory name as a
                    // mapping name, a workflow name or the source of a derived name.
                    var (found, mode) = MappingFromDir(
                        catalog, model.ParentDir, mappings, workflows,
                        workflowPattern, mappingPattern, mappingTemplate);
                    candidates = found;
                    evidence = mode;
                }

                // The same unit can arrive more than once, for example from several file rows, so
                // counting uses distinct unit ids and keeps the first occurrence.
                var distinct = candidates
                    .GroupBy(unit => unit.Id)
                    .Select(group => group.First())
                    .ToList();

                if (distinct.Count == 1)
                {
                    var id = distinct[0].Id;
                    if (!byModel.TryGetValue(id, out var links))
                    {
                        byModel[id] = links = [];
                    }
                    // The stored current path joins the project's location with the model path,
                    // e.g. snowflake/_etl/midway/proj/models/a.sql for path models/a.sql.
                    links.Add((model, project.Name ?? "", $"{path}/{model.Path}", evidence));
                }
                else if (distinct.Count > 1)
                {
                    // Candidate names and ids are built in the same order, so CandidateIds[i]
                    // belongs to Candidates[i]. The ids later flag unlinked mappings as ambiguous.
                    ambiguous.Add(new MappingAmbiguous
                    {
                        Model = model.Path,
                        Evidence = evidence,
                        Candidates = [.. distinct.Select(unit => unit.Source?.Name ?? "")],
                        CandidateIds = [.. distinct.Select(unit => unit.Id)],
                    });
                }
                else
                {
                    orphans.Add(new MappingModelNote { Model = model.Path, Evidence = evidence });
                }
            }
        }

        var mappingEntries = new List<MappingEntry>();
        // Entries are ordered by the path of the first model collected for each mapping, which is
        // the first in inventory order, not the smallest path.
        foreach (var (mappingId, items) in byModel.OrderBy(
            pair => pair.Value[0].Model.Path, StringComparer.Ordinal))
        {
            var unit = catalog.Units[mappingId];
            // Refs are cut down to models linked to this same mapping, so references to models of
            // other mappings or to sources drop out of the graph.
            var names = items.Select(item => item.Model.Name).ToHashSet(StringComparer.Ordinal);

            var parts = items
                .OrderBy(item => item.Model.Path, StringComparer.Ordinal)
                .Select(item => new MappingPartProposal
                {
                    Name = item.Model.Name,
                    PartType = "Mapping",
                    Target = new MappingPartTarget
                    {
                        Format = "dbt",
                        ObjectType = "model",
                        ModelName = item.Model.Name,
                        Path = item.Model.Path,
                    },
                    Evidence = item.Evidence,
                    Relation = item.Model.Relation,
                    CurPath = item.CurPath,
                    Refs = [.. item.Model.Refs.Where(names.Contains)],
                })
                .ToList();

            // Models of different projects can share a name, so their refs are merged under it.
            var modelRefs = parts
                .GroupBy(part => part.Name, StringComparer.Ordinal)
                .ToDictionary(
                    group => group.Key,
                    group => group.SelectMany(part => part.Refs ?? []).Distinct().ToList(),
                    StringComparer.Ordinal);

            // head model: an out-degree zero model (sorted by path to keep the choice deterministic)
            var head = parts.Where(part => modelRefs[part.Name].Count == 0).ToList();
            // When every model refers to another one, as in a cycle, all parts qualify and the
            // first by path becomes the head.
            if (head.Count == 0)
            {
                head = parts;
            }

            // Example: parts a (refs b) and b (no refs) make b the head. Project comes from the
            // first collected model, even when models of several projects link to this mapping.
            mappingEntries.Add(new MappingEntry
            {
                MappingId = mappingId,
                Mapping = unit.Source?.Name,
                Project = items[0].Project,
                Parts = parts,
                ModelRefs = modelRefs,
                HeadModelPath = head[0].Target.Path,
                HeadModelCurPath = head[0].CurPath,
            });
        }

        // Mappings that no model linked to are listed as unlinked. Each is flagged when it
        // appeared among the candidates of any ambiguous model, so Apply can leave it pending.
        var linked = mappingEntries.Select(entry => entry.MappingId).ToHashSet(StringComparer.Ordinal);
        var inAmbiguity = ambiguous.SelectMany(item => item.CandidateIds)
            .ToHashSet(StringComparer.Ordinal);
        var unlinked = mappings.Values.SelectMany(units => units)
            .Where(unit => !linked.Contains(unit.Id))
            .Select(unit => new MappingUnlinked
            {
                MappingId = unit.Id,
                Mapping = unit.Source?.Name,
                Ambiguous = inAmbiguity.Contains(unit.Id),
            })
            .ToList();

        // Only the mapping-file strategy turns these buckets into warnings. Other strategies
        // report them only through the lists and summary counts.
        if (strategy == "mapping_file")
        {
            foreach (var item in ambiguous)
            {
                Warn(warnings, "model_in_several_mappings", $"{item.Model} -> {string.Join(", ", item.Candidates)} ({item.Evidence})");
            }
            foreach (var item in orphans)
            {
                Warn(warnings, "model_not_in_file", $"dbt model {item.Model} has no mapping in the file");
            }
            foreach (var item in unlinked)
            {
                Warn(warnings, "mapping_without_models", $"mapping {item.Mapping} has no dbt model in the file", mappingId: item.MappingId);
            }
        }

        // The summary counts come from the lists built above. "warnings" stays zero unless the
        // mapping-file strategy ran, since no other branch adds warnings.
        return Result.Success(new MappingProposal
        {
            Strategy = strategy,
            QueryTagRegex = strategy == "query_tag" ? queryTagRegex : null,
            Projects = projects,
            Summary = new()
            {
                ["linked_mappings"] = mappingEntries.Count,
                ["models_linked"] = mappingEntries.Sum(entry => entry.Parts.Count),
                ["unlinked_mappings"] = unlinked.Count,
                ["orphan_models"] = orphans.Count,
                ["ambiguous_models"] = ambiguous.Count,
                ["query_tag_model_mismatch"] = mismatch.Count,
                ["warnings"] = warnings.Count,
            },
            Warnings = warnings,
            Mappings = mappingEntries,
            Unlinked = unlinked,
            Orphans = orphans,
            Ambiguous = ambiguous,
            QueryTagModelMismatch = mismatch,
        });
    }

    /// <summary>
    /// Writes a proposal into the catalog and returns counts keyed by outcome: linked, skipped,
    /// unlinked, ambiguous_pending and missing_unit. Each linked mapping gets its Mapping parts
    /// rebuilt from the proposal, its converted path, an S3 "linked" outcome and midway fields.
    /// Unlinked mappings become skipped when skip names them, are left without an outcome when
    /// ambiguous, and are marked unlinked otherwise.
    /// </summary>
    public static Dictionary<string, int> Apply(
        AdoptCatalog catalog,
        MappingProposal proposal,
        IEnumerable<string> skip,
        bool deployed = false)
    {
        // Skip names compare case-insensitively through upper-casing; a null skip behaves like an
        // empty one.
        var skipped = (skip ?? []).Select(name => name.ToUpperInvariant()).ToHashSet(StringComparer.Ordinal);
        var summary = new Dictionary<string, int>();

        foreach (var mapping in proposal.Mappings)
        {
            // A mapping id no longer in the catalog is counted and passed over instead of failing
            // the whole apply.
            if (!catalog.Units.TryGetValue(mapping.MappingId, out var unit))
            {
                AdoptNames.Bump(summary, "missing_unit");
                continue;
            }

            // Existing Mapping parts indexed by name, keeping the first when names repeat, so
            // applying the same proposal again updates those parts in place.
            var own = (unit.Parts ?? [])
                .Where(part => part.PartType == "Mapping")
                .GroupBy(part => part.Name ?? "")
                .ToDictionary(group => group.Key, group => group.First(), StringComparer.Ordinal);

            var keep = new List<Parts>();
            foreach (var proposed in mapping.Parts)
            {
                // A reused part keeps its other fields, such as Issues, but its target is
                // overwritten and its DependsOn list is emptied.
                if (own.TryGetValue(proposed.Name, out var part))
                {
                    part.Name = proposed.Name;
                    part.PartType = "Mapping";
                    part.Target = MergeTarget(part.Target, proposed.Target);
                    part.Dependencies ??= new Dependencies();
                    part.Dependencies.DependsOn = new List<Dependency>();
                }
                else
                {
                    // A new part starts with empty dependency and issue lists.
                    part = new Parts
                    {
                        Name = proposed.Name,
                        PartType = "Mapping",
                        Target = MergeTarget(null, proposed.Target),
                        Dependencies = new Dependencies { DependsOn = new List<Dependency>() },
                        Issues = new List<Issue>(),
                    };
                }
                keep.Add(part);
            }

            // Non-Mapping parts are kept in front. Any Mapping part the proposal does not name is
            // dropped by this replacement.
            var others = (unit.Parts ?? []).Where(part => part.PartType != "Mapping").ToList();
            catalog.ReplaceParts(unit, [.. others, .. keep]);

            // Projects match by name, with a null name counting as empty. Without a match or a
            // PathInProject the converted path is left alone, yet dbtProject below is still
            // written, then as null.
            var project = proposal.Projects.FirstOrDefault(entry => (entry.Name ?? "") == mapping.Project);
            if (!string.IsNullOrWhiteSpace(project?.PathInProject))
            {
                catalog.SetConverted(unit, project.PathInProject);
            }
            if (deployed)
            {
                // Kept parts are marked deployed only when deployed is set.
                keep.ForEach(catalog.MarkDeployed);
            }
            catalog.SetOutcome(unit, "S3", "linked", new Dictionary<string, object?>
            {
                ["models"] = keep.Count,
                ["strategy"] = proposal.Strategy,
            });
            // Stores the merged ref graph of this mapping's models next to the project path.
            catalog.SetMidwayField(unit, "modelRefs", mapping.ModelRefs);
            catalog.SetMidwayField(unit, "dbtProject", project?.PathInProject);
            AdoptNames.Bump(summary, "linked");
        }

        foreach (var entry in proposal.Unlinked)
        {
            // An unlinked entry whose unit is gone is passed over without being counted.
            if (!catalog.Units.TryGetValue(entry.MappingId, out var unit))
            {
                continue;
            }
            // A skip name matches either the full mapping name or its short form, both
            // upper-cased.
            if (skipped.Contains((entry.Mapping ?? "").ToUpperInvariant())
                || skipped.Contains(AdoptNames.Short(entry.Mapping).ToUpperInvariant()))
            {
                catalog.SetOutcome(unit, "S3", "skipped", new Dictionary<string, object?>
                {
                    ["reason"] = "user decision",
                });
                // Skipping a mapping also gives every workflow that refers to it an S4 "skipped"
                // outcome naming the mapping.
                foreach (var referrer in catalog.Referrers(unit.Id).Where(
                    unit => AdoptCatalog.SourceType(unit) == "workflow"))
                {
                    catalog.SetOutcome(referrer, "S4", "skipped", new Dictionary<string, object?>
                    {
                        ["reason"] = $"mapping {entry.Mapping} skipped",
                    });
                }
                AdoptNames.Bump(summary, "skipped");
            }
            else if (entry.Ambiguous)
            {
                // Ambiguous mappings get no outcome here and wait for a decision.
                AdoptNames.Bump(summary, "ambiguous_pending");
            }
            else
            {
                catalog.SetOutcome(unit, "S3", "unlinked", new Dictionary<string, object?>
                {
                    ["reason"] = "no dbt model matched",
                });
                AdoptNames.Bump(summary, "unlinked");
            }
        }

        return summary;
    }

    /// <summary>Fails fast when a proposal project cannot be linked next to the project dir.</summary>
    public static void CheckLinkTarget(string projectDir, MappingProposal proposal, string relativePath)
        => LinkedProjects(projectDir, proposal, relativePath);

    /// <summary>
    /// Creates or checks one symlink per proposal project whose ProjectDir is the requested
    /// directory, and returns report lines. I/O and access errors on one project become WARNING
    /// lines so the others still run. A rooted relativePath or no matching project throws
    /// FormatException before any link is touched.
    /// </summary>
    public static IReadOnlyList<string> LinkProjects(string projectDir, MappingProposal proposal, string relativePath, bool dryRun = false)
    {
        var lines = new List<string>();
        foreach (var (project, source) in LinkedProjects(projectDir, proposal, relativePath))
        {
            try
            {
                LinkProject(projectDir, project, source, dryRun, lines);
            }
            catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
            {
                lines.Add($"  WARNING could not link {project.PathInProject}: {exception.Message}");
            }
        }
        return lines;
    }

    /// <summary>
    /// Resolves relativePath against projectDir and keeps the proposal projects whose full
    /// ProjectDir, trailing separator trimmed, is the same exact string. Projects without
    /// PathInProject or ProjectDir are never candidates. Example: projectDir /work/sc with ../dbt
    /// matches ProjectDir /work/dbt/.
    /// </summary>
    private static List<(MappingProjectRef Project, string Source)> LinkedProjects(
        string projectDir,
        MappingProposal proposal,
        string relativePath)
    {
        // Rooted paths are refused, so the link target is always taken relative to the SnowConvert
        // project.
        if (Path.IsPathRooted(relativePath))
        {
            throw new FormatException("--link-dbt must be a path relative to the SnowConvert project");
        }
        var requested = DirectoryPath(Path.GetFullPath(Path.Combine(projectDir, relativePath)));
        var applied = proposal.Projects
            .Where(project => !string.IsNullOrWhiteSpace(project.PathInProject)
                && !string.IsNullOrWhiteSpace(project.ProjectDir))
            .Select(project => (Project: project, Source: DirectoryPath(project.ProjectDir)))
            .ToList();
        var matches = applied.Where(item => item.Source == requested).ToList();
        if (matches.Count == 0)
        {
            throw new FormatException($"--link-dbt '{relativePath}' does not point at the --dbt directory");
        }
        return matches;
    }

    /// <summary>
    /// Chooses among five cases: a symlink whose stored text matches, one that reaches the source
    /// through other text, one pointing elsewhere, a non-link entry at the path, and no entry. Only
    /// the second and the last change the disk, and neither does under dryRun. The only deletion is
    /// of a symlink that already resolves to the source.
    /// </summary>
    private static void LinkProject(
        string projectDir,
        MappingProjectRef project,
        string source,
        bool dryRun,
        List<string> lines)
    {
        // PathInProject uses forward slashes, which become the platform separator before joining.
        var linkPath = Path.Combine(projectDir, project.PathInProject.Replace('/', Path.DirectorySeparatorChar));
        var fromDirectory = Path.GetDirectoryName(linkPath) ?? projectDir;
        // The link text is relative to the link's parent. Example: projectDir /p, PathInProject
        // snowflake/_etl/midway/proj and source /dbt/proj give ../../../../dbt/proj.
        var expected = RelativeLink(fromDirectory, source);
        var label = $"{project.PathInProject} -> {expected.Replace('\\', '/')}";

        // The symlink test runs first because Directory.Exists is also true for a link to a
        // directory.
        if (IsSymlink(linkPath))
        {
            var stored = new DirectoryInfo(linkPath).LinkTarget ?? "";
            // Texts are compared after slash and trailing-separator normalization, so a link
            // stored with backslashes still reads as ok.
            if (SameLink(stored, expected))
            {
                lines.Add($"  symlink ok: {label}");
            }
            else if (ResolvesTo(linkPath, stored, source))
            {
                // A link that reaches the right place through different text is rewritten to the
                // expected relative form.
                if (dryRun)
                {
                    lines.Add($"  would retarget symlink: {label}");
                }
                else
                {
                    // Deleting the link removes only the link entry, not the target directory's
                    // contents, before it is recreated.
                    Directory.Delete(linkPath);
                    Directory.CreateSymbolicLink(linkPath, expected);
                    lines.Add($"  retargeted symlink: {label}");
                }
            }
            else
            {
                lines.Add($"  WARNING symlink points elsewhere: {project.PathInProject} -> {stored} (expected {expected.Replace('\\', '/')})");
            }
        }
        else if (Directory.Exists(linkPath) || File.Exists(linkPath))
        {
            // A real directory or file at the link path is reported and never replaced.
            lines.Add($"  WARNING exists and is not a symlink, left as is: {project.PathInProject}");
        }
        else if (dryRun)
        {
            lines.Add($"  would link: {label}");
        }
        else
        {
            // Parent directories of the link are created first, because creating the symbolic link
            // does not create them.
            Directory.CreateDirectory(fromDirectory);
            Directory.CreateSymbolicLink(linkPath, expected);
            lines.Add($"  linked: {label}");
        }
    }

    private static string RelativeLink(string fromDirectory, string target)
    {
        var relative = Path.GetRelativePath(fromDirectory, target);
        // a path on another drive stays absolute
        return Path.IsPathRooted(relative) ? target : relative;
    }

    /// <summary>
    /// Ordinal comparison after normalization, so links that differ only in case count as
    /// different.
    /// </summary>
    private static bool SameLink(string stored, string expected) =>
        string.Equals(NormalizeLink(stored), NormalizeLink(expected), StringComparison.Ordinal);

    private static string NormalizeLink(string path) =>
        Path.TrimEndingDirectorySeparator(path.Replace('\\', '/'));

    /// <summary>
    /// A relative stored target is resolved from the directory holding the link, then compared with
    /// source as full paths with trailing separators trimmed.
    /// </summary>
    private static bool ResolvesTo(string linkPath, string storedTarget, string source)
    {
        var target = Path.IsPathRooted(storedTarget)
            ? DirectoryPath(storedTarget)
            : DirectoryPath(Path.Combine(
                Path.GetDirectoryName(Path.GetFullPath(linkPath)) ?? "",
                storedTarget));
        return target == source;
    }

    /// <summary>
    /// Any reparse point counts, which covers symlinks. A missing path reads as not a symlink
    /// instead of throwing.
    /// </summary>
    private static bool IsSymlink(string path)
    {
        try
        {
            return (File.GetAttributes(path) & FileAttributes.ReparsePoint) != 0;
        }
        catch (Exception exception) when (exception is FileNotFoundException or DirectoryNotFoundException)
        {
            return false;
        }
    }

    /// <summary>
    /// Turns mapping-file rows into links from (project, model path) to mapping units. Each row
    /// needs a model or project plus a mapping or workflow. A row failing a check adds a warning
    /// with its line and is skipped. A row whose project looks like a filesystem path but matches
    /// no loaded project is collected instead, and any such row fails the whole result with ADO0002
    /// once all rows are read.
    /// </summary>
    private static Snowflake.SnowConvert.Results.Result<MappingFileResolution> ResolveMappingFile(
        AdoptCatalog catalog,
        DbtInventory inventory,
        IReadOnlyList<RelationRow> rows,
        Dictionary<string, List<CodeUnit>> mappings,
        Dictionary<string, List<CodeUnit>> workflows,
        IFileSystemService? files)
    {
        var warnings = new List<MappingWarning>();
        // Each model is indexed, ignoring case, under its name, its slash-normalized path and that
        // path without a leading models/. Example: path models/staging/stg_orders.sql gives keys
        // stg_orders, models/staging/stg_orders.sql and staging/stg_orders.sql. A path without
        // that prefix is added twice under one key, which the row lookup removes by grouping.
        var models = new Dictionary<string, List<(string Project, DbtModelRecord Model)>>(StringComparer.OrdinalIgnoreCase);
        foreach (var project in inventory.Projects)
        {
            foreach (var model in project.Models)
            {
                var path = model.Path.Replace('\\', '/');
                foreach (var key in new[]
                {
                    model.Name,
                    path,
                    path.StartsWith("models/", StringComparison.OrdinalIgnoreCase) ? path["models/".Length..] : path,
                })
                {
                    if (!models.TryGetValue(key, out var hits))
                    {
                        models[key] = hits = [];
                    }
                    hits.Add((project.Name ?? "", model));
                }
            }
        }

        var links = new Dictionary<(string Project, string Path), List<(CodeUnit, string)>>();
        var projectRows = new Dictionary<string, List<int>>(StringComparer.Ordinal);
        foreach (var row in rows)
        {
            var projectName = row.Field("project");
            var modelReference = row.Field("model");
            var mappingName = row.Field("mapping");
            var workflowName = row.Field("workflow");
            var folder = row.Field("folder");
            // Example: a row with only mapping and folder filled has neither project nor model and
            // is rejected.
            if ((projectName.Length == 0 && modelReference.Length == 0)
                || (mappingName.Length == 0 && workflowName.Length == 0))
            {
                Warn(warnings, "row_incomplete", $"needs model/project and mapping/workflow: line {row.Line}", row.Line);
                continue;
            }

            // Projects are looked up by name first, then by directory or dbt_project.yml path.
            var project = projectName.Length > 0 ? ProjectFor(inventory, projectName) : null;
            if (projectName.Length > 0 && project is null)
            {
                // An unmatched path-like reference fails the whole resolution later, while a plain
                // name only warns. Line numbers are gathered per distinct reference text.
                if (LooksLikeFilesystemPath(projectName))
                {
                    if (!projectRows.TryGetValue(projectName, out var lines))
                    {
                        projectRows[projectName] = lines = [];
                    }
                    lines.Add(row.Line);
                }
                else
                {
                    Warn(
                        warnings,
                        "row_unknown_project",
                        UnknownProjectNameDetail(projectName, row.Line, inventory),
                        row.Line);
                }
                continue;
            }
            List<(string Project, DbtModelRecord Model)> modelsHit;
            if (modelReference.Length > 0)
            {
                var normalized = modelReference.Replace('\\', '/');
                // Hits are limited to the row's project when one is given and de-duplicated by
                // project and path. A bare model name found in two projects is refused, and the
                // warning asks for the project column.
                modelsHit = (models.GetValueOrDefault(normalized) ?? [])
                    .Where(hit => project is null || hit.Project.Equals(project.Name ?? "", StringComparison.OrdinalIgnoreCase))
                    .GroupBy(hit => (hit.Project, hit.Model.Path))
                    .Select(group => group.First())
                    .ToList();
                if (modelsHit.Count == 0)
                {
                    Warn(warnings, "row_unknown_model", $"dbt model '{modelReference}' not found", row.Line);
                    continue;
                }
                if (modelsHit.Count > 1)
                {
                    Warn(warnings, "row_ambiguous_model", $"dbt model '{modelReference}' matches {modelsHit.Count} models; add the project column or use the model path", row.Line);
                    continue;
                }
            }
            else
            {
                // With a project but no model, the row applies to every model of that project.
                // project is not null here, because the first check requires project or model and
                // an unmatched project has already continued.
                modelsHit = [.. project!.Models.Select(model => (project.Name ?? "", model))];
            }

            var candidates = new List<CodeUnit>();
            if (workflowName.Length > 0)
            {
                // Workflow names are reduced with AdoptNames.Short and upper-cased to meet the
                // index keys, then filtered by folder.
                var workflowCandidates = (workflows.GetValueOrDefault(AdoptNames.Short(workflowName).ToUpperInvariant()) ?? [])
                    .Where(unit => InFolder(unit, folder))
                    .ToList();
                if (workflowCandidates.Count == 0)
                {
                    // A workflow found only in other folders is reported as a folder mismatch;
                    // otherwise it is unknown to the registry.
                    Warn(
                        warnings,
                        workflows.GetValueOrDefault(AdoptNames.Short(workflowName).ToUpperInvariant()) is { Count: > 0 } && folder.Length > 0
                            ? "row_folder_mismatch"
                            : "row_unknown_workflow",
                        workflows.GetValueOrDefault(AdoptNames.Short(workflowName).ToUpperInvariant()) is { Count: > 0 } && folder.Length > 0
                            ? $"workflow '{workflowName}' is not in Informatica folder '{folder}'"
                            : $"workflow '{workflowName}' not in the registry",
                        row.Line);
                    continue;
                }
                // Candidates become the MAPPING dependencies of the matching workflows, again
                // filtered by folder and de-duplicated by id.
                candidates = [.. workflowCandidates
                    .SelectMany(unit => WorkflowMappings(catalog, unit))
                    .Where(unit => InFolder(unit, folder))
                    .GroupBy(unit => unit.Id)
                    .Select(group => group.First())];
            }

            if (mappingName.Length > 0)
            {
                var mappingCandidates = (mappings.GetValueOrDefault(AdoptNames.Short(mappingName).ToUpperInvariant()) ?? [])
                    .Where(unit => InFolder(unit, folder))
                    .ToList();
                if (mappingCandidates.Count == 0)
                {
                    Warn(warnings, mappings.GetValueOrDefault(AdoptNames.Short(mappingName).ToUpperInvariant()) is { Count: > 0 } && folder.Length > 0 ? "row_folder_mismatch" : "row_unknown_mapping", mappings.GetValueOrDefault(AdoptNames.Short(mappingName).ToUpperInvariant()) is { Count: > 0 } && folder.Length > 0 ? $"mapping '{mappingName}' is not in Informatica folder '{folder}'" : $"mapping '{mappingName}' not in the registry", row.Line);
                    continue;
                }
                // When both names are given, the mapping must be among the workflow's mappings.
                // Candidates then become all mappings of that name in the folder, not only the
                // shared ones.
                if (workflowName.Length > 0
                    && !mappingCandidates.Select(unit => unit.Id).Intersect(candidates.Select(unit => unit.Id)).Any())
                {
                    Warn(warnings, "row_mapping_not_in_workflow", $"mapping '{mappingName}' is not a MAPPING dependency of workflow '{workflowName}'", row.Line);
                    continue;
                }
                candidates = mappingCandidates;
            }

            // Exactly one candidate is required; zero or several add a warning and skip the row.
            if (candidates.Count != 1)
            {
                Warn(warnings, candidates.Count == 0 ? "row_workflow_without_mappings" : "row_workflow_ambiguous", $"workflow '{workflowName}' has {candidates.Count} mappings; add the mapping column", row.Line);
                continue;
            }

            // The single mapping is attached to every model the row hit. A later row naming the
            // same model appends another entry, which Propose resolves by distinct id.
            foreach (var (projectLabel, model) in modelsHit)
            {
                var key = (projectLabel, model.Path);
                if (!links.TryGetValue(key, out var evidence))
                {
                    links[key] = evidence = [];
                }
                evidence.Add((candidates[0], $"mapping_file line {row.Line}"));
            }
        }

        // Every unmatched project path is described in the detail, but only the first one fills
        // the Path and Lines fields.
        if (projectRows.Count > 0)
        {
            var detail = string.Join(
                Environment.NewLine,
                projectRows.Select(entry => UnknownProjectPathDetail(
                    entry.Key,
                    entry.Value,
                    inventory,
                    files)));
            var first = projectRows.First();
            return Snowflake.SnowConvert.Results.Result<MappingFileResolution>.Failure(
                "ADO0002",
                ("Detail", detail),
                ("Path", first.Key),
                ("Lines", string.Join(", ", first.Value)));
        }

        return Snowflake.SnowConvert.Results.Result<MappingFileResolution>.Success(new MappingFileResolution(links, warnings));
    }

    /// <summary>
    /// Finds mapping units for a directory or workflow name by trying these rules in order: a name
    /// matching the mapping pattern that is itself a mapping, a workflow of that name and its
    /// MAPPING dependencies, a mapping name derived from the workflow pattern and template, and
    /// finally a mapping of the plain name. The mode text tells which rule won and serves as
    /// evidence.
    /// </summary>
    private static (List<CodeUnit> Candidates, string Mode) MappingFromDir(
        AdoptCatalog catalog,
        string dirname,
        Dictionary<string, List<CodeUnit>> mappings,
        Dictionary<string, List<CodeUnit>> workflows,
        Regex workflowPattern,
        Regex mappingPattern,
        string template)
    {
        var upper = dirname.ToUpperInvariant();

        if (mappingPattern.IsMatch(dirname) && mappings.TryGetValue(upper, out var direct))
        {
            return (direct, $"parent_dir={dirname} (mapping)");
        }

        var match = workflowPattern.Match(dirname);
        // Example with the defaults: wf_orders matches ^wf_(?P<base>.+)$ with base orders, and
        // m_{base} gives M_ORDERS. A name not matching the pattern has no derived name.
        string derived = match.Success ? ApplyTemplate(template, match).ToUpperInvariant() : null;

        // A found workflow ends the search even when it has no mappings, so the derived and plain
        // mapping rules are not tried for that name.
        if (workflows.TryGetValue(upper, out var workflow))
        {
            var all = workflow.SelectMany(unit => WorkflowMappings(catalog, unit)).ToList();
            // Narrowing only happens when the workflow leads to more than one distinct mapping. If
            // no mapping has the derived short name, all of them are returned and the model
            // becomes ambiguous.
            if (all.Select(unit => unit.Id).Distinct().Count() > 1 && derived is not null)
            {
                var narrowed = all
                    .Where(unit => AdoptNames.Short(unit.Source?.Name).Equals(derived, StringComparison.OrdinalIgnoreCase))
                    .ToList();
                if (narrowed.Count > 0)
                {
                    return (narrowed, $"parent_dir={dirname} (workflow -> MAPPING -> {derived})");
                }
            }
            return (all, $"parent_dir={dirname} (workflow -> MAPPING)");
        }

        if (derived is not null && mappings.TryGetValue(derived, out var byName))
        {
            return (byName, $"parent_dir={dirname} (derived mapping name {derived})");
        }
        if (mappings.TryGetValue(upper, out byName))
        {
            return (byName, $"parent_dir={dirname} (mapping)");
        }
        return ([], $"parent_dir={dirname}");
    }

    /// <summary>
    /// Follows only dependencies tagged MAPPING, in any case, whose id exists in the catalog. A
    /// workflow without dependencies yields an empty list.
    /// </summary>
    private static List<CodeUnit> WorkflowMappings(AdoptCatalog catalog, CodeUnit workflow) =>
        [.. (workflow.Dependencies?.DependsOn ?? [])
            .Where(dependency => HasRelation(dependency, "MAPPING")
                && dependency.Id is not null && catalog.Units.ContainsKey(dependency.Id))
            .Select(dependency => catalog.Units[dependency.Id!])];

    /// <summary>
    /// Only etl units whose source type is mapping or workflow are indexed, and units with an empty
    /// short name are left out.
    /// </summary>
    private static (Dictionary<string, List<CodeUnit>> Mappings, Dictionary<string, List<CodeUnit>> Workflows) IndexEtl(AdoptCatalog catalog)
    {
        var mappings = new Dictionary<string, List<CodeUnit>>(StringComparer.Ordinal);
        var workflows = new Dictionary<string, List<CodeUnit>>(StringComparer.Ordinal);
        foreach (var unit in catalog.ByKind("etl"))
        {
            var short_ = AdoptNames.Short(unit.Source?.Name).ToUpperInvariant();
            var target = AdoptCatalog.SourceType(unit) switch
            {
                "mapping" => mappings,
                "workflow" => workflows,
                _ => null,
            };
            if (target is not null && short_.Length > 0)
            {
                if (!target.TryGetValue(short_, out var list))
                {
                    target[short_] = list = [];
                }
                list.Add(unit);
            }
        }

        return (mappings, workflows);
    }

    /// <summary>
    /// Full path without a trailing separator, so /a/b/ and /a/b compare equal as strings.
    /// </summary>
    private static string DirectoryPath(string path) =>
        Path.TrimEndingDirectorySeparator(Path.GetFullPath(path));

    /// <summary>
    /// A name match wins, ignoring case. Otherwise the reference is made a full path, relative ones
    /// against the current directory, and compared with each project directory or its
    /// dbt_project.yml. A reference that GetFullPath rejects gives null, as does no match.
    /// </summary>
    private static DbtProjectInventory? ProjectFor(DbtInventory inventory, string reference)
    {
        var direct = inventory.Projects.FirstOrDefault(project => string.Equals(project.Name, reference, StringComparison.OrdinalIgnoreCase));
        if (direct is not null)
        {
            return direct;
        }
        string wanted;
        try
        {
            wanted = Path.TrimEndingDirectorySeparator(Path.GetFullPath(reference));
        }
        catch (Exception)
        {
            return null;
        }
        return inventory.Projects.FirstOrDefault(project =>
        {
            var directory = Path.TrimEndingDirectorySeparator(Path.GetFullPath(project.ProjectDir));
            return wanted == directory || wanted == Path.Combine(directory, DbtProjectFileName);
        });
    }

    /// <summary>
    /// A rooted value or one with either slash counts as a path, so "a/b" is a path but "proj" is a
    /// name.
    /// </summary>
    private static bool LooksLikeFilesystemPath(string value) =>
        Path.IsPathRooted(value) || value.Contains('/') || value.Contains('\\');

    private static string FormatMappingLines(IReadOnlyList<int> lines) =>
        lines.Count == 1
            ? $"line {lines[0]}"
            : $"lines {string.Join(", ", lines)}";

    /// <summary>
    /// Lists each loaded project as its name with its directory, or the directory alone when the
    /// name is blank.
    /// </summary>
    private static string LoadedProjectsDetail(DbtInventory inventory)
    {
        if (inventory.Projects.Count == 0)
        {
            return "none";
        }
        return string.Join(
            ", ",
            inventory.Projects.Select(project =>
            {
                var directory = project.ProjectDir;
                return string.IsNullOrWhiteSpace(project.Name)
                    ? directory
                    : $"{project.Name} ({directory})";
            }));
    }

    private static string UnknownProjectNameDetail(
        string reference,
        int line,
        DbtInventory inventory) =>
        $"mapping file line {line}: dbt project name '{reference}' is not among the projects loaded by --dbt or --inventory (loaded: {LoadedProjectsDetail(inventory)}). "
        + $"Use a matching project name, or set DbtProjectPath to a directory that contains {DbtProjectFileName}.";

    /// <summary>
    /// Picks one explanation in order: the path is not valid, does not exist, is a plain file,
    /// lacks dbt_project.yml, or is a dbt project that --dbt did not load. A reference ending in
    /// dbt_project.yml is read as its directory. The optional files service answers existence
    /// checks; without it System.IO is asked directly.
    /// </summary>
    private static string UnknownProjectPathDetail(
        string reference,
        IReadOnlyList<int> lines,
        DbtInventory inventory,
        IFileSystemService? files)
    {
        var prefix = $"mapping file {FormatMappingLines(lines)}";
        string fullPath;
        try
        {
            fullPath = Path.GetFullPath(reference);
        }
        catch (Exception)
        {
            return $"{prefix}: DbtProjectPath '{reference}' is not a valid path.";
        }

        var trimmed = Path.TrimEndingDirectorySeparator(fullPath);
        var namedYml = Path.GetFileName(trimmed)
            .Equals(DbtProjectFileName, StringComparison.OrdinalIgnoreCase);
        var projectDirectory = namedYml
            ? Path.GetDirectoryName(trimmed) ?? trimmed
            : trimmed;
        var ymlPath = namedYml
            ? trimmed
            : Path.Combine(projectDirectory, DbtProjectFileName);
        var loaded = LoadedProjectsDetail(inventory);
        var lead = $"{prefix}: the path in the .csv file (DbtProjectPath) is invalid";
        var directoryExists = files?.DirectoryExists(projectDirectory) ?? Directory.Exists(projectDirectory);
        var fileExists = files?.FileExists(fullPath) ?? File.Exists(fullPath);
        var ymlExists = files?.FileExists(ymlPath) ?? File.Exists(ymlPath);
        var isDirectory = files?.DirectoryExists(trimmed) ?? Directory.Exists(trimmed);

        if (!directoryExists && !fileExists)
        {
            return $"{lead}: '{reference}' does not exist. "
                + $"Point it to a dbt project directory that contains {DbtProjectFileName}, and pass that same directory with --dbt. No mappings were registered.";
        }
        // A path naming dbt_project.yml itself passes on to the later checks instead of counting
        // as a wrong file.
        if (fileExists && !isDirectory && !namedYml)
        {
            return $"{lead}: '{reference}' is a file, not a directory. "
                + $"Point it to a dbt project directory that contains {DbtProjectFileName}. No mappings were registered.";
        }
        if (!ymlExists)
        {
            return $"{lead}: '{reference}' exists but is not a dbt project ({DbtProjectFileName} not found). "
                + $"Point it to a dbt project directory, and pass that same directory with --dbt. No mappings were registered.";
        }
        return $"{lead}: '{reference}' is a dbt project that was not loaded. "
            + $"Pass that directory with --dbt (currently loaded: {loaded}). No mappings were registered.";
    }

    /// <summary>
    /// The folder is the text before the first dot of the unit's source name, compared ignoring
    /// case. An empty folder accepts any unit, and a name without a dot fails any other folder.
    /// Example: FOLDER_A.m_orders is in folder folder_a.
    /// </summary>
    private static bool InFolder(CodeUnit unit, string folder)
    {
        if (folder.Length == 0)
        {
            return true;
        }
        var source = unit.Source?.Name ?? "";
        var first = source.Contains('.') ? source.Split('.', 2)[0] : "";
        return first.Equals(folder, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Relation types compare ignoring case; null types mean no relation.
    /// </summary>
    private static bool HasRelation(Dependency dependency, string relation) =>
        (dependency.RelationTypes ?? []).Any(value => value.Equals(relation, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Carries the mapping-file links and row warnings back into Propose, which appends its own
    /// warnings to the same list.
    /// </summary>
    private sealed record MappingFileResolution(
        Dictionary<(string Project, string Path), List<(CodeUnit CodeUnit, string Evidence)>> Links,
        List<MappingWarning> Warnings);

    /// <summary>
    /// Creates the target when missing, forces the DBT format and copies object type, model name
    /// and path. Other fields of an existing target stay as they were.
    /// </summary>
    private static PartTarget MergeTarget(PartTarget current, MappingPartTarget proposed)
    {
        current ??= new PartTarget();
        current.Format = TargetFormat.DBT;
        current.ObjectType = proposed.ObjectType;
        current.ModelName = proposed.ModelName;
        current.Path = proposed.Path;
        return current;
    }

    /// <summary>
    /// Null when the group is absent or did not take part, where Group.Value would give an empty
    /// string.
    /// </summary>
    private static string Group(Match match, string name) =>
        match.Groups[name].Success ? match.Groups[name].Value : null;

    [System.Text.RegularExpressions.GeneratedRegex(@"\{(\w+)\}")]
    private static partial System.Text.RegularExpressions.Regex TemplateToken();

    /// <summary>
    /// Each {name} token takes the value of the same-named group, and a name with no such group
    /// yields an empty string. Example: m_{base} with base orders gives m_orders.
    /// </summary>
    private static string ApplyTemplate(string template, Match match) =>
        TemplateToken().Replace(template, token => match.Groups[token.Groups[1].Value].Value);

    /// <summary>
    /// Finds Python-style group openings so Compile can turn (?P&lt;base&gt; into (?&lt;base&gt;.
    /// Compile also sets a two-second match timeout, so a runaway match throws
    /// RegexMatchTimeoutException.
    /// </summary>
    [System.Text.RegularExpressions.GeneratedRegex(@"\(\?P<(\w+)>")]
    private static partial System.Text.RegularExpressions.Regex PythonGroup();

    // the CLI regexes keep the python/postgres (?P<name>...) group syntax
    private static Regex Compile(string pattern, bool ignoreCase) =>
        new(PythonGroup().Replace(pattern, "(?<$1>"), ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None, TimeSpan.FromSeconds(2));

    private static void Warn(
        List<MappingWarning> warnings,
        string kind,
        string detail,
        int? line = null,
        string mappingId = null)
    {
        // Line and mapping id stay null unless the caller passes them.
        warnings.Add(new MappingWarning { Kind = kind, Detail = detail, Line = line, MappingId = mappingId });
    }
}
