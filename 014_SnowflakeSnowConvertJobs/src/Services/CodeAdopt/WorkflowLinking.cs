/*
 * Plans and applies links from workflow units to dbt output. Propose reads the linked mappings and
 * dbt projects from a MappingProposal. It takes each workflow unit in the catalog in source-name
 * order and requires three things: all of its MAPPING dependencies are linked, they share one
 * known project, and every Session part matches a head model. A passing workflow becomes a
 * WorkflowEntry with part changes; any other becomes a WorkflowSkip with its reason. Apply writes
 * those changes onto the catalog's parts, then sets the converted root and an S4 outcome, counting
 * each step in a stats dictionary. The classes below hold the proposal.
 */
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdopt;

/// <summary>Proposes the S4 workflow links: Start altered to a dbt project, Sessions to their linked mappings (138)</summary>
internal static class WorkflowRootPlanner
{
    public static WorkflowProposal Propose(
        AdoptCatalog catalog,
        MappingProposal mappings)
    {
        // ToDictionary throws on a repeated mapping id or project name. Projects without a name
        // are dropped.
        var linked = mappings.Mappings.ToDictionary(entry => entry.MappingId, StringComparer.Ordinal);
        var projectsByName = mappings.Projects
            .Where(project => project.Name != null)
            .ToDictionary(project => project.Name!, project => project.PathInProject, StringComparer.Ordinal);
        var entries = new List<WorkflowEntry>();
        var skipped = new List<WorkflowSkip>();
        foreach (var workflow in catalog.BySourceType("workflow").Where(unit => unit.Kind == CodeUnitKind.Workflow)
                     .OrderBy(unit => unit.Source?.Name, StringComparer.Ordinal))
        {
            // A workflow with no dependency list is treated as having none and is skipped below.
            var dependencies = workflow.Dependencies?.DependsOn ?? [];
            // Only dependencies whose relation type is MAPPING - not every f_ flow (138-D).
            var mappingIds = dependencies.Where(HasMapping).Where(dependency => !string.IsNullOrEmpty(dependency.Id))
                .Select(dependency => dependency.Id!).ToList();
            if (mappingIds.Count == 0)
            {
                skipped.Add(new WorkflowSkip { Workflow = workflow.Source?.Name, Reason = "no MAPPING dependencies" });
                continue;
            }

            // Unlinked mappings are listed by their catalog source name when known, or else by id.
            var unlinked = mappingIds.Where(id => !linked.ContainsKey(id))
                .Select(id => catalog.Units.TryGetValue(id, out var mapping) ? mapping.Source?.Name ?? id : id)
                .ToList();
            if (unlinked.Count > 0)
            {
                skipped.Add(new WorkflowSkip { Workflow = workflow.Source?.Name, Reason = "mappings not linked", Mappings = unlinked });
                continue;
            }

            // All mappings must name one non-null project that is found in the proposal's
            // projects. Otherwise the workflow is skipped with the project names found.
            var projectNames = mappingIds.Select(id => linked[id].Project).Distinct().ToList();
            if (projectNames.Count != 1 || projectNames[0] == null || !projectsByName.TryGetValue(projectNames[0]!, out var dbtRoot))
            {
                skipped.Add(new WorkflowSkip { Workflow = workflow.Source?.Name, Reason = "mappings span several dbt projects", Projects = projectNames });
                continue;
            }

            // Each Session is linked to a mapping by its session name, falling back to the only linked mapping.
            var byName = new Dictionary<string, string>(StringComparer.Ordinal); // mapping name (upper) -> head model
            // Keys are upper-cased short mapping names, and a later mapping with the same short
            // name overwrites an earlier one. A missing head model is stored as "", which later
            // counts as unmatched.
            foreach (var id in mappingIds)
                byName[AdoptNames.Short(linked[id].Mapping).ToUpperInvariant()] = linked[id].HeadModelPath ?? "";
            var changes = new List<WorkflowPartChange>();
            var unmatched = new List<string>();
            // Parts other than Start and Session get no change. A Start part points at the project
            // file, so root "proj/a" gives "proj/a/dbt_project.yml".
            foreach (var part in workflow.Parts ?? [])
                if (part.PartType == "Start")
                {
                    changes.Add(Change(part, "snowflake-dbt", dbtRoot + "/dbt_project.yml"));
                }
                else if (part.PartType == "Session")
                {
                    var sessionName = part.Name ?? "";
                    // A leading s_ is dropped before the name is looked up.
                    var key = (sessionName.StartsWith("s_", StringComparison.OrdinalIgnoreCase) ? sessionName[2..] : sessionName).ToUpperInvariant();
                    // With exactly one distinct mapping name, a session that misses by name falls
                    // back to that single model.
                    var model = (byName.GetValueOrDefault(key)
                                 ?? (byName.Count == 1 ? byName.Values.First() : null));
                    if (!string.IsNullOrEmpty(model))
                        changes.Add(Change(part, "mapping", model));
                    else
                        unmatched.Add(sessionName);
                }

            if (unmatched.Count > 0)
            {
                skipped.Add(new WorkflowSkip { Workflow = workflow.Source?.Name, Reason = "sessions not matched to a linked mapping", Sessions = unmatched });
                continue;
            }

            // Even when every session matched, a workflow with no Start part is not linked.
            if (changes.All(change => change.Target.ObjectType != "snowflake-dbt"))
            {
                skipped.Add(new WorkflowSkip { Workflow = workflow.Source?.Name, Reason = "no Start part" });
                continue;
            }

            entries.Add(new WorkflowEntry
            {
                WorkflowId = workflow.Id, Workflow = workflow.Source?.Name, DbtRoot = dbtRoot, Changes = changes
            });
        }

        // The summary counts linked and skipped workflows under "workflows" and "skipped".
        return new WorkflowProposal
        {
            Summary = new Dictionary<string, int> { ["workflows"] = entries.Count, ["skipped"] = skipped.Count },
            Entries = entries,
            Skipped = skipped
        };
    }

    /// <summary>--apply: re-altered parts onto their workflow KIs, host dbt root onto the converted state</summary>
    public static Dictionary<string, int> Apply(AdoptCatalog catalog, WorkflowProposal proposal, bool deployed = false)
    {
        var stats = new Dictionary<string, int>();
        foreach (var entry in proposal.Entries)
        {
            // An entry whose workflow is no longer in the catalog is counted as missing_unit and
            // is not applied.
            if (!catalog.Units.TryGetValue(entry.WorkflowId, out var workflow))
            {
                AdoptNames.Bump(stats, "missing_unit");
                continue;
            }

            var byId = (workflow.Parts ?? [])
                .Where(part => part.Id != null).ToDictionary(part => part.Id!, StringComparer.Ordinal);
            var touchedParts = false;
            foreach (var change in entry.Changes)
            {
                // The part is found by id first. If the id is null or unknown, it falls back to a
                // Start or Session part with the same name.
                var part = change.PartId != null && byId.TryGetValue(change.PartId, out var matched)
                    ? matched
                    : (workflow.Parts ?? []).FirstOrDefault(candidate =>
                        candidate.Name == change.Name && candidate.PartType is "Start" or "Session");
                if (part == null)
                {
                    AdoptNames.Bump(stats, "missing_part");
                    continue;
                }

                part.Target ??= new PartTarget();
                // The format is written explicitly on every linked part.
                part.Target.Format = Enum.Parse<TargetFormat>(change.Target.Format, true);
                part.Target.ObjectType = change.Target.ObjectType;
                part.Target.Path = change.Target.Path;
                // The model name is cleared, so only the path names the target.
                part.Target.ModelName = null;
                if (deployed)
                    catalog.MarkDeployed(part);
                touchedParts = true;
                AdoptNames.Bump(stats, "parts");
            }

            // TouchParts is called once per workflow, and only when at least one part changed.
            if (touchedParts)
                catalog.TouchParts(workflow);
            // The converted root and the outcome are set even when every change missed its part.
            if (!string.IsNullOrWhiteSpace(entry.DbtRoot))
                catalog.SetConverted(workflow, entry.DbtRoot);
            catalog.SetOutcome(workflow, "S4", "linked");
            AdoptNames.Bump(stats, "workflows");
        }

        return stats;
    }

    /// <summary>One part's new target</summary>
    private static WorkflowPartChange Change(Parts part, string objectType, string path) => new()
    {
        PartId = part.Id, Name = part.Name,
        Target = new WorkflowTarget { Format = "dbt", ObjectType = objectType, Path = path }
    };

    /// <summary>A dependency runs a MAPPING: one of its relation type labels says MAPPING</summary>
    private static bool HasMapping(Dependency dependency) => dependency.RelationTypes is { } types
        && types.Any(value => value.Equals("MAPPING", StringComparison.OrdinalIgnoreCase));
}

/// <summary>Workflow plan before decisions</summary>
internal sealed class WorkflowProposal
{
    /// <summary>
    /// Keys are "workflows" and "skipped".
    /// </summary>
    public Dictionary<string, int> Summary { get; set; } = new();
    public List<WorkflowEntry> Entries { get; set; } = [];
    public List<WorkflowSkip> Skipped { get; set; } = [];
}

/// <summary>One workflow to link</summary>
internal sealed class WorkflowEntry
{
    /// <summary>Registry id of the workflow unit</summary>
    public string WorkflowId { get; set; } = "";
    public string? Workflow { get; set; }
    public string? DbtRoot { get; set; }
    public List<WorkflowPartChange> Changes { get; set; } = [];
}

/// <summary>One part's new target</summary>
internal sealed class WorkflowPartChange
{
    /// <summary>Registry id of the part</summary>
    public string? PartId { get; set; }
    public string? Name { get; set; }
    public WorkflowTarget Target { get; set; } = new();
}

/// <summary>New target: format, objectType and path</summary>
internal sealed class WorkflowTarget
{
    /// <summary>The KI's targetFormat: dbt, a dbt project root / model (123-E).</summary>
    public string Format { get; set; } = "dbt";
    [JsonPropertyName("objectType")]
    public string ObjectType { get; set; } = "";
    public string Path { get; set; } = "";
}

/// <summary>A workflow left unlinked, with the reason</summary>
internal sealed class WorkflowSkip
{
    public string? Workflow { get; set; }
    public string Reason { get; set; } = "";
    public List<string>? Mappings { get; set; }
    public List<string>? Projects { get; set; }
    /// <summary>Sessions whose owning mapping could not be resolved</summary>
    public List<string>? Sessions { get; set; }
    /// <summary>
    /// Only sessions are appended to the reason; mappings and projects are not included in this
    /// text.
    /// </summary>
    public string Describe() => Sessions is { Count: > 0 }
        ? Reason + ": " + string.Join(", ", Sessions)
        : Reason;
}
