/*
 * Builds a status report on how far a conversion catalog has got through midway entry, and renders
 * it as console lines or as a standalone HTML page. Build is the only method that reads the
 * catalog: it sorts mapping and workflow code units, tables and views, parameterized references
 * and missing units into applied, skipped and pending groups. The other public methods only format
 * an AdoptReport that Build has already produced. The report counts as complete only when every
 * pending list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdopt;

internal static class AdoptStatusReport
{
    /// <summary>
    /// Every list is built once here and shared by several parts of the report. Summary counts are
    /// taken from the same lists that fill Pending and Applied, so the counts and the lists always
    /// agree.
    /// </summary>
    public static AdoptReport Build(AdoptCatalog catalog)
    {
        var unresolved = UnresolvedReferences(catalog);
        // Only missing units that are still referenced are listed here; units flagged missing are
        // also left out of the table and view list further down.
        var missingReferences = MissingReferences(catalog);
        var mappings = catalog.BySourceType("mapping")
            .Where(unit => unit.Kind == CodeUnitKind.Code)
            .ToList();
        // Model names are looked up for every mapping, excluded ones included, so the Models total
        // further down also counts models of skipped mappings.
        var mappingModels = mappings.ToDictionary(unit => unit.Id, ModelNames);
        var skippedMappings = mappings.Where(Excluded).ToList();
        // A mapping lands in exactly one of three groups: excluded, having at least one model
        // part, or having none. For example, four mappings with one excluded, two with models and
        // one without give Skipped 1, WithModelParts 2 and one pending entry.
        var mappingsWithModels = mappings.Where(unit => mappingModels[unit.Id].Count > 0 && !Excluded(unit)).ToList();
        var mappingsMissing = mappings.Where(unit => mappingModels[unit.Id].Count == 0 && !Excluded(unit)).ToList();

        var workflows = catalog.BySourceType("workflow")
            .Where(unit => unit.Kind == CodeUnitKind.Code)
            .ToList();
        var skippedWorkflows = workflows.Where(Excluded).ToList();
        // A workflow has a root when its first snowflake-dbt part has a non-empty path; excluded
        // workflows are counted only as skipped.
        var workflowsWithRoot = workflows.Where(unit => RootPath(unit).Length > 0 && !Excluded(unit)).ToList();
        var workflowsMissing = workflows.Where(unit => RootPath(unit).Length == 0 && !Excluded(unit)).ToList();

        // IsMissing is compared with true, so units where it is unset are kept.
        var objects = catalog.DatabaseObjects("table", "view").Where(unit => unit.IsMissing != true).ToList();
        var objectsDone = objects.Where(unit => catalog.MidwayStatus(unit) == "stabilized").ToList();
        var objectsSkipped = objects.Where(unit => catalog.MidwayStatus(unit) == "skipped").ToList();
        // A null status is neither stabilized nor skipped, so unprocessed objects count as open
        // and make the report pending.
        var objectsOpen = objects.Where(unit =>
        {
            var status = catalog.MidwayStatus(unit);
            return status is not "stabilized" and not "skipped";
        }).ToList();
        // Null statuses are grouped under not_processed, the same label the pending entries use,
        // so the per-status counts add up to the total.
        var statusCounts = objects.GroupBy(unit => catalog.MidwayStatus(unit) ?? "not_processed")
            .ToDictionary(group => group.Key, group => group.Count());
        // Lists each dependency whose id is neither a catalog unit nor one of the referring unit's
        // own parts. Repeated edges are removed, and the rest are ordered by source id with a
        // stable ordinal sort.
        var dangling = catalog.Units.Values.SelectMany(unit =>
        {
            // Part ids are gathered so that a unit depending on its own parts is not reported as
            // dangling.
            var ownParts = (unit.Parts ?? []).Select(part => part.Id).OfType<string>().ToHashSet(StringComparer.Ordinal);
            return AdoptCatalog.DepLists(unit)
                .SelectMany(list => list)
                .Where(dependency =>
                    !string.IsNullOrEmpty(dependency.Id) &&
                    !catalog.Units.ContainsKey(dependency.Id!) &&
                    !ownParts.Contains(dependency.Id!))
                .Select(dependency => (unit.Id, dependency.Id!));
        }).Distinct().OrderBy(edge => edge.Item1, StringComparer.Ordinal)
          .Select(edge => new DanglingEdge { FromId = edge.Item1, ToId = edge.Item2 })
          .ToList();

        var pending = new PendingItems
        {
            ParameterizedReferences = unresolved,
            MissingReferences = missingReferences,
            MappingsWithoutModels = mappingsMissing.Select(Named).ToList(),
            WorkflowsWithoutDbtRoot = workflowsMissing.Select(Named).ToList(),
            TablesViewsNotStabilized = objectsOpen.Select(unit => new ObjectPending
            {
                Id = unit.Id,
                Name = SourceLabel(unit),
                ObjectType = AdoptCatalog.SourceType(unit),
                Status = catalog.MidwayStatus(unit) ?? "not_processed"
            }).ToList(),
            DanglingDependsOn = dangling
        };

        // Reduces each pending group to plain strings under fixed keys. Complete and the detail
        // output in Lines both read this dictionary, so a new pending category has to be added
        // here to affect either.
        var pendingView = new Dictionary<string, List<string>>
        {
            ["parameterized_references"] = unresolved.Select(item => item.Pattern).ToList(),
            ["mappings_without_models"] = pending.MappingsWithoutModels.Select(item => item.Name).ToList(),
            ["workflows_without_dbt_root"] = pending.WorkflowsWithoutDbtRoot.Select(item => item.Name).ToList(),
            ["tables_views_not_stabilized"] = pending.TablesViewsNotStabilized.Select(item => item.Name).ToList(),
            ["missing_units_still_referenced"] = missingReferences.Select(item => item.Name).ToList(),
            ["dangling_dependsOn"] = dangling.Select(item => item.FromId + " -> " + item.ToId).ToList()
        };

        // The total is inserted first and the per-status counts follow it. Lines leaves the total
        // out of its list, while Html prints it with the rest.
        var tablesViews = new Dictionary<string, int> { ["total"] = objects.Count };
        foreach (var (status, count) in statusCounts)
        {
            tablesViews[status] = count;
        }

        // Unresolved and missing references appear both in PendingItems and at the top level, so
        // the formatters can reach them directly.
        return new AdoptReport
        {
            Summary = new ReportSummary
            {
                ParameterizedReferences = unresolved.Count,
                Mappings = new MappingSummary
                {
                    Total = mappings.Count,
                    WithModelParts = mappingsWithModels.Count,
                    Skipped = skippedMappings.Count,
                    Models = mappingModels.Values.Sum(names => names.Count)
                },
                Workflows = new WorkflowSummary
                {
                    Total = workflows.Count,
                    SnowflakeDbtRoot = workflowsWithRoot.Count,
                    Skipped = skippedWorkflows.Count
                },
                TablesViews = tablesViews,
                MissingUnitsStillReferenced = missingReferences.Count,
                DanglingDependsOn = dangling.Count
            },
            Complete = pendingView.Values.All(items => items.Count == 0),
            Pending = pendingView,
            PendingItems = pending,
            Applied = new AppliedWork
            {
                ParameterizedReferencesRemaining = unresolved.Count,
                Mappings = mappingsWithModels.Select(unit => new AppliedMapping
                {
                    Id = unit.Id,
                    Name = unit.Source?.Name,
                    Models = mappingModels[unit.Id].Count,
                    ModelNames = mappingModels[unit.Id]
                }).ToList(),
                Workflows = workflowsWithRoot.Select(unit => new AppliedWorkflow
                {
                    Id = unit.Id,
                    Name = unit.Source?.Name,
                    Path = RootPath(unit)
                }).ToList(),
                TablesViews = objectsDone.Select(unit => new AppliedObject
                {
                    Id = unit.Id,
                    Name = SourceLabel(unit),
                    ObjectType = AdoptCatalog.SourceType(unit),
                    Target = TargetLabel(unit),
                    Status = "stabilized"
                }).ToList(),
                Skipped = new SkippedWork
                {
                    Mappings = skippedMappings.Select(Named).ToList(),
                    Workflows = skippedWorkflows.Select(Named).ToList(),
                    TablesViews = objectsSkipped.Select(unit => new NamedUnit
                    {
                        Id = unit.Id,
                        Name = SourceLabel(unit),
                        ObjectType = AdoptCatalog.SourceType(unit)
                    }).ToList()
                }
            },
            UnresolvedParameterizedReferences = unresolved,
            MissingReferences = missingReferences
        };
    }

    /// <summary>
    /// Prints the fixed summary first, then the open reference listing. With details set, it then
    /// prints each remaining non-empty pending group, capped at 50 entries and with no line for the
    /// overflow.
    /// </summary>
    public static IReadOnlyList<string> Lines(AdoptReport report, bool details)
    {
        var summary = report.Summary;
        // Joins the status counts in dictionary order, for example stabilized=3, not_processed=2.
        var objects = string.Join(", ", summary.TablesViews.Where(pair => pair.Key != "total").Select(pair => $"{pair.Key}={pair.Value}"));
        var lines = new List<string>
        {
            $"parameterizedReference remaining : {summary.ParameterizedReferences}",
            $"mappings with model parts        : {summary.Mappings.WithModelParts}/{summary.Mappings.Total} ({summary.Mappings.Models} models, {summary.Mappings.Skipped} skipped)",
            $"workflows with snowflake-dbt root: {summary.Workflows.SnowflakeDbtRoot}/{summary.Workflows.Total} ({summary.Workflows.Skipped} skipped)",
            $"tables/views ({summary.TablesViews.GetValueOrDefault("total")})              : {objects}",
            $"missing units still referenced   : {summary.MissingUnitsStillReferenced}",
            $"dangling dependsOn               : {summary.DanglingDependsOn}",
            $"MIDWAY ENTRY COMPLETE            : {report.Complete}",
            ""
        };
        lines.AddRange(OpenReferences(report.UnresolvedParameterizedReferences, report.MissingReferences));
        if (details)
        {
            foreach (var (key, items) in report.Pending)
            {
                // These two groups are skipped here because OpenReferences has already printed
                // them in full.
                if (key is "parameterized_references" or "missing_units_still_referenced" || items.Count == 0)
                {
                    continue;
                }

                lines.Add("");
                lines.Add($"{key} ({items.Count}):");
                lines.AddRange(items.Take(50).Select(value => "  " + value));
            }
        }

        return lines;
    }

    /// <summary>
    /// Prints at most limit entries for each list, then a count of those left. With the default of
    /// 50 and 57 references, it prints 50 lines and then "... 7 more".
    /// </summary>
    public static IReadOnlyList<string> OpenReferences(IReadOnlyList<OpenReference> preferences,
        IReadOnlyList<MissingReference> missing, int limit = 50)
    {
        var lines = new List<string> { $"UNRESOLVED parameterizedReference: {preferences.Count}" };
        lines.AddRange(preferences.Take(limit).Select(item => $"  {item.Id}  {item.Pattern}  referrers={item.Referrers}"));
        if (preferences.Count > limit)
        {
            lines.Add($"  ... {preferences.Count - limit} more");
        }

        lines.Add($"MISSING references (isMissing units still referenced): {missing.Count}");
        lines.AddRange(missing.Take(limit).Select(item => $"  {item.Id}  {item.Name}  kind={item.Kind}  referrers={item.Referrers}"));
        if (missing.Count > limit)
        {
            lines.Add($"  ... {missing.Count - limit} more");
        }

        return lines;
    }

    /// <summary>
    /// Every value from the project or the catalog goes through Encode before it is written. Only
    /// the fixed markup and styles are appended raw.
    /// </summary>
    public static string Html(AdoptReport report, string project, string generatedAt)
    {
        var builder = new StringBuilder();
        builder.Append(
            "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Midway entry status</title><style>")
            .Append("body{font-family:system-ui,sans-serif;margin:2rem;color:#1b1b1b}table{border-collapse:collapse;width:100%;margin:1rem 0}")
            .Append("th,td{border:1px solid #ccc;padding:.4rem .6rem;text-align:left;vertical-align:top}th{background:#f4f4f4}")
            .Append("h1,h2{font-weight:600}.ok{color:#0a7a32}.pending{color:#8a4b08}</style></head><body>");
        // The class chosen here picks the green ok style or the amber pending style defined in the
        // stylesheet above.
        builder.Append("<h1>Midway entry status</h1><p>").Append(Encode(project)).Append("<br>Generated ")
            .Append(Encode(generatedAt)).Append("</p><p class=\"")
            .Append(report.Complete ? "ok" : "pending").Append("\">")
            .Append(report.Complete ? "Complete" : "Pending work remains").Append("</p>");

        builder.Append("<h2>Summary</h2><table><tr><th>Area</th><th>Status</th></tr>");
        Row(builder, "Parameterized references remaining", report.Summary.ParameterizedReferences.ToString());
        Row(builder, "Mappings with model parts", $"{report.Summary.Mappings.WithModelParts}/{report.Summary.Mappings.Total}");
        Row(builder, "Workflows with dbt root", $"{report.Summary.Workflows.SnowflakeDbtRoot}/{report.Summary.Workflows.Total}");
        // Unlike Lines, this row keeps the total entry alongside the per-status counts.
        Row(builder, "Tables and views", string.Join(", ", report.Summary.TablesViews.Select(pair => $"{pair.Key}: {pair.Value}")));
        Row(builder, "Missing units still referenced", report.Summary.MissingUnitsStillReferenced.ToString());
        Row(builder, "Dangling dependsOn", report.Summary.DanglingDependsOn.ToString());
        builder.Append("</table>");

        // Each Section heading shows the full count even when the list under it is cut to 200
        // items.
        Section(builder, "Unresolved parameterized references", report.UnresolvedParameterizedReferences.Select(item => $"{item.Id} {item.Pattern} referrers={item.Referrers}"));
        Section(builder, "Missing references", report.MissingReferences.Select(item => $"{item.Id} {item.Name} kind={item.Kind} referrers={item.Referrers}"));
        Section(builder, "Mappings without models", report.PendingItems.MappingsWithoutModels.Select(item => item.Id + " " + item.Name));
        Section(builder, "Workflows without a dbt root", report.PendingItems.WorkflowsWithoutDbtRoot.Select(item => item.Id + " " + item.Name));
        Section(builder, "Tables and views not stabilized", report.PendingItems.TablesViewsNotStabilized.Select(item => item.Name + " (" + item.Status + ")"));
        Section(builder, "Applied mappings", report.Applied.Mappings.Select(item => item.Name + ": " + string.Join(", ", item.ModelNames)));
        Section(builder, "Applied workflows", report.Applied.Workflows.Select(item => item.Name + " " + item.Path));
        Section(builder, "Stabilized tables and views", report.Applied.TablesViews.Select(item => item.Name + " -> " + item.Target));

        builder.Append("</body></html>");
        return builder.ToString();
    }

    /// <summary>
    /// Ordered by id with ordinal comparison so the output is the same from run to run. Units whose
    /// InScope is unset are treated as in scope.
    /// </summary>
    private static List<OpenReference> UnresolvedReferences(AdoptCatalog catalog)
    {
        return catalog.ByKind("parameterizedReference")
            .Where(unit => unit.InScope != false)
            .OrderBy(unit => unit.Id, StringComparer.Ordinal)
            .Select(unit => new OpenReference
            {
                Id = unit.Id,
                Pattern = unit.Source?.CanonicalName ?? unit.Source?.Name,
                Referrers = catalog.Referrers(unit.Id!).Count()
            })
            .ToList();
    }

    /// <summary>
    /// A unit is reported only when it is flagged missing, is not out of scope, has not been
    /// skipped, and still has at least one referrer. The referrer filter runs after the projection
    /// because the count is only computed there.
    /// </summary>
    private static List<MissingReference> MissingReferences(AdoptCatalog catalog)
    {
        return catalog.Units.Values
            .Where(unit => unit.IsMissing == true && unit.InScope != false && catalog.MidwayStatus(unit) != "skipped")
            .OrderBy(unit => unit.Id, StringComparer.Ordinal)
            .Select(unit => new MissingReference
            {
                Id = unit.Id,
                Name = unit.Source?.CanonicalName ?? unit.Source?.Name,
                Kind = unit.Kind is { } kind ? AdoptNames.Camel(kind) : null,
                Referrers = catalog.Referrers(unit.Id!).Count()
            })
            .Where(item => item.Referrers > 0)
            .ToList();
    }

    /// <summary>
    /// The stabilization status is compared by its text, ignoring case. Any null along the chain
    /// yields false, so a unit with no code status is never excluded.
    /// </summary>
    private static bool Excluded(CodeUnit unit) => string.Equals(
        unit.CodeStatus?.Stabilization?.Status.ToString(), "Excluded", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// A model part with no name, model name or path still yields an empty string, so it is still
    /// counted as a model.
    /// </summary>
    private static List<string> ModelNames(CodeUnit unit) =>
        (unit.Parts ?? [])
        .Where(part => part.Target?.ObjectType == "model")
        .Select(part => part.Name ?? part.Target?.ModelName ?? part.Target?.Path ?? "")
        .ToList();

    /// <summary>
    /// Takes the path of the first snowflake-dbt target. It returns an empty string when there is
    /// no such target or its path is null, and Build then treats the workflow as having no root.
    /// </summary>
    private static string RootPath(CodeUnit unit) => (unit.Parts ?? [])
        .Select(part => part.Target)
        .FirstOrDefault(target => target?.ObjectType == "snowflake-dbt")
        ?.Path ?? "";

    /// <summary>
    /// Prefers the target's canonical name and otherwise joins its database, schema and name,
    /// mirroring SourceLabel on the target side.
    /// </summary>
    private static string TargetLabel(CodeUnit unit)
    {
        if (!string.IsNullOrEmpty(unit.Target?.CanonicalName))
        {
            return unit.Target!.CanonicalName!;
        }

        return AdoptNames.JoinFqn(unit.Target?.Database, unit.Target?.Schema, unit.Target?.Name);
    }

    /// <summary>
    /// The source's canonical name; a unit the conversion wrote without one is named by its qualified source name.
    /// </summary>
    private static string SourceLabel(CodeUnit unit) => !string.IsNullOrEmpty(unit.Source?.CanonicalName)
        ? unit.Source!.CanonicalName!
        : AdoptNames.JoinFqn(unit.Source?.Database, unit.Source?.Schema, unit.Source?.Name);

    /// <summary>
    /// Uses the bare source name rather than SourceLabel, so mapping and workflow entries show an
    /// unqualified name.
    /// </summary>
    private static NamedUnit Named(CodeUnit unit) => new() { Id = unit.Id, Name = unit.Source?.Name };

    private static void Row(StringBuilder builder, string label, string value) =>
        builder.Append("<tr><td>").Append(Encode(label)).Append("</td><td>").Append(Encode(value)).Append("</td></tr>");

    /// <summary>
    /// The rows are materialized once so the count in the heading and the listed items come from
    /// the same sequence.
    /// </summary>
    private static void Section(StringBuilder builder, string title, IEnumerable<string> rows)
    {
        var items = rows.ToList();
        builder.Append("<h2>").Append(Encode(title)).Append(" (").Append(items.Count).Append(")</h2>");
        if (items.Count == 0)
        {
            builder.Append("<p>None</p>");
            return;
        }

        builder.Append("<ul>");
        foreach (var item in items.Take(200))
        {
            builder.Append("<li>").Append(Encode(item)).Append("</li>");
        }

        builder.Append("</ul>");
    }

    /// <summary>
    /// Null becomes an empty string before encoding, so callers can pass nullable names straight
    /// through.
    /// </summary>
    private static string Encode(string? value) => WebUtility.HtmlEncode(value ?? "");
}
