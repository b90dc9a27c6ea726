namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Assessment.Models.Ssis;
using Snowflake.SnowConvert.Assessment.Models.Ssis.Dag;
using Snowflake.SnowConvert.Results;

/// <inheritdoc cref="ISsisDagModelBuilder"/>
public sealed class SsisDagModelBuilder : ISsisDagModelBuilder
{
    private const string ControlFlowKind = "control_flow";
    private const string DataFlowKind = "data_flow";

    /// <summary>
    /// SSIS container <c>SubType</c> values recognised as DAG containers.
    /// Case-sensitive: the C#-side classifier uses PascalCase names, and any
    /// upstream producer emitting a casing variant would otherwise smuggle in
    /// <c>isContainer=true</c> nodes with no member children.
    /// </summary>
    private static readonly HashSet<string> ControlFlowContainerTypes = new(StringComparer.Ordinal)
    {
        "Microsoft.SequenceContainer",
        "Microsoft.ForLoop",
        "Microsoft.ForEachLoop",
        "Microsoft.ForLoopContainer",
        "Microsoft.ForEachLoopContainer",
        "STOCK:SEQUENCE",
        "STOCK:FOREACHLOOP",
        "STOCK:FORLOOP",
    };

    /// <inheritdoc/>
    public Result<SsisDagModel> Build(
        IReadOnlyList<SsisPackage> packages,
        string generatedAtUtc)
    {
        ArgumentNullException.ThrowIfNull(packages);
        ArgumentException.ThrowIfNullOrWhiteSpace(generatedAtUtc);

        // Only JSON failures are turned into a failure result; any other exception propagates to
        // the caller.
        try
        {
            var graphs = new List<SsisDagGraph>();
            foreach (var pkg in packages)
            {
                // Pipeline statuses must be computed before the control flow graph so each Data
                // Flow Task node can show its data flow's worst status.
                var pipelineStatuses = CalculatePipelineStatuses(pkg.DataFlows);
                var controlGraph = BuildControlFlowGraph(pkg, pipelineStatuses);
                if (controlGraph is not null)
                {
                    graphs.Add(controlGraph);
                }
                foreach (var df in pkg.DataFlows)
                {
                    var g = BuildDataFlowGraph(pkg, df);
                    if (g is not null)
                        graphs.Add(g);
                }
            }

            return Result<SsisDagModel>.Success(new SsisDagModel
            {
                GeneratedAt = generatedAtUtc,
                Graphs = graphs,
            });
        }
        catch (JsonException ex)
        {
            return Result<SsisDagModel>.Failure(
                "ASM0015",
                $"Failed to build ETL DAG model: {ex.Message}");
        }
    }

    // ---------- Control Flow graph ----------

    private static SsisDagGraph? BuildControlFlowGraph(
        SsisPackage pkg,
        IReadOnlyDictionary<string, string> pipelineStatuses)
    {
        if (pkg.ControlFlowComponents.Count == 0)
            return null;

        // Event handlers and everything inside them stay out of the control flow view.
        var cfSubTypes = new List<SsisComponent>();
        var infoByComponent = new Dictionary<SsisComponent, (IReadOnlyList<string> Successors, string? ControlFlowContainer)>();
        foreach (var comp in pkg.ControlFlowComponents)
        {
            var parsed = ParseAdditionalInfo(comp.AdditionalInfo);
            infoByComponent[comp] = parsed;
            var isEventHandler = string.Equals(comp.SubType, "EventHandler", StringComparison.Ordinal);
            // The container check is a substring match, so any container path containing
            // "EventHandler" is excluded along with its descendants.
            var isInsideEventHandler = parsed.ControlFlowContainer is not null &&
                parsed.ControlFlowContainer.Contains("EventHandler", StringComparison.Ordinal);
            if (!isEventHandler && !isInsideEventHandler)
            {
                cfSubTypes.Add(comp);
            }
        }

        // Edges and parents are kept only when both ends are emitted nodes, so successors pointing
        // into event handlers or other graphs are silently dropped.
        var cfFullNames = new HashSet<string>(
            cfSubTypes.Select(c => c.FullName),
            StringComparer.Ordinal);

        var nodes = new List<SsisDagNode>();
        var edges = new List<SsisDagEdge>();

        foreach (var comp in cfSubTypes)
        {
            var info = infoByComponent[comp];
            var shortName = ShortName(comp.FullName);
            var label = FormatDisplayName(shortName);

            // Drop a parent we cannot resolve to an emitted node: Cytoscape rejects a
            // dangling parent reference, which is the same schema violation as a
            // dangling edge endpoint.
            string? parent = null;
            if (info.ControlFlowContainer is not null &&
                !string.Equals(info.ControlFlowContainer, "Package", StringComparison.Ordinal) &&
                cfFullNames.Contains(info.ControlFlowContainer))
            {
                parent = info.ControlFlowContainer;
            }

            // A Data Flow Task node reports the worst status of its data flow's own
            // components instead of the task row's status.
            var status = comp.Status;
            if (string.Equals(comp.SubType, "Microsoft.Pipeline", StringComparison.Ordinal) &&
                pipelineStatuses.TryGetValue(comp.FullName, out var pipelineStatus))
            {
                status = pipelineStatus;
            }

            nodes.Add(new SsisDagNode
            {
                Id = comp.FullName,
                Label = label,
                SubType = comp.SubType,
                Status = status,
                Parent = parent,
                IsContainer = ControlFlowContainerTypes.Contains(comp.SubType),
                SqlInfo = BuildSqlInfo(comp, label),
            });

            foreach (var successor in info.Successors)
            {
                if (cfFullNames.Contains(successor))
                {
                    edges.Add(new SsisDagEdge { From = comp.FullName, To = successor });
                }
            }
        }

        return new SsisDagGraph
        {
            Kind = ControlFlowKind,
            PackagePath = pkg.Path,
            OutputFile = ControlFlowOutputFile(pkg.Path),
            Title = FormatDisplayName(pkg.Name),
            Subtitle = "Control Flow",
            Nodes = nodes,
            Edges = edges,
        };
    }

    // ---------- Data Flow graph ----------

    private static SsisDagGraph? BuildDataFlowGraph(
        SsisPackage pkg,
        SsisDataFlow dataFlow)
    {
        if (dataFlow.Components.Count == 0)
            return null;

        var dfFullNames = new HashSet<string>(
            dataFlow.Components.Select(c => c.FullName),
            StringComparer.Ordinal);

        var nodes = new List<SsisDagNode>();
        var edges = new List<SsisDagEdge>();

        foreach (var comp in dataFlow.Components)
        {
            var info = ParseAdditionalInfo(comp.AdditionalInfo);
            nodes.Add(new SsisDagNode
            {
                Id = comp.FullName,
                Label = FormatDisplayName(ShortName(comp.FullName)),
                SubType = comp.SubType,
                Status = comp.Status,
                Parent = null,   // Data flow components have no parent
                IsContainer = false,
                SqlInfo = null,
            });

            foreach (var successor in info.Successors)
            {
                if (dfFullNames.Contains(successor))
                {
                    edges.Add(new SsisDagEdge { From = comp.FullName, To = successor });
                }
            }
        }

        return new SsisDagGraph
        {
            Kind = DataFlowKind,
            PackagePath = pkg.Path,
            OutputFile = DataFlowOutputFile(pkg.Path, dataFlow.FullPath),
            Title = FormatDisplayName(pkg.Name),
            Subtitle = "Data Flow",
            Nodes = nodes,
            Edges = edges,
        };
    }

    private static SsisDagSqlInfo? BuildSqlInfo(SsisComponent comp, string taskName)
    {
        // Populates the per-task SQL panel; only Execute SQL tasks carry SQL.
        if (!comp.SubType.Contains("ExecuteSQLTask", StringComparison.Ordinal))
            return null;

        var details = comp.SqlTaskDetails;
        if (details is null)
            return null;

        // Prefer the resolved SQL over the raw statement source.
        var sql = details.ResolvedSql ?? details.SqlStatementSource;
        if (string.IsNullOrEmpty(sql))
            return null;

        return new SsisDagSqlInfo
        {
            Sql = sql,
            SourceType = details.SqlStatementSourceType,
            TaskName = taskName,
        };
    }

    /// <summary>
    /// Maps each data-flow task path to the status the DAG control flow view displays for its
    /// embedded component: the worst status among the data flow's own rows. Data flows without
    /// components get no entry.
    /// </summary>
    private static IReadOnlyDictionary<string, string> CalculatePipelineStatuses(
        IReadOnlyList<SsisDataFlow> dataFlows)
    {
        var statuses = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach (var dataFlow in dataFlows)
        {
            if (dataFlow.Components.Count == 0)
            {
                continue;
            }

            statuses[dataFlow.FullPath] = WorstStatus(dataFlow.Components.Select(c => c.Status));
        }

        return statuses;
    }

    internal static string WorstStatus(IEnumerable<string?> statuses)
    {
        // Lower rank means worse; with no statuses the result stays "Success".
        var worstRank = int.MaxValue;
        var worst = "Success";

        foreach (var status in statuses)
        {
            var rank = StatusPriority(status);

            // Strictly less keeps the first status seen at a given rank, with its original casing;
            // for example "partial" then "Partial" returns "partial".
            if (rank < worstRank)
            {
                worstRank = rank;
                // An empty or null status is reported as "Unknown"; unrecognized values rank like
                // Unknown but are returned verbatim.
                worst = String.IsNullOrEmpty(status) ? "Unknown" : status;
            }
        }

        return worst;
    }

    private static int StatusPriority(string? status) =>
        (String.IsNullOrEmpty(status) ? "UNKNOWN" : status.ToUpperInvariant()) switch
        {
            "NOTSUPPORTED" => 0,
            "PARTIAL" => 1,
            "UNKNOWN" => 2,
            "SUCCESS" => 3,
            _ => 2,
        };

    // ---------- AdditionalInfo JSON parser ----------

    // Returns the resolved edge successors and structural container path of a component.
    // Malformed or empty payloads degrade to "no edges, no parent" so old audits still parse.
    internal static (IReadOnlyList<string> Successors, string? ControlFlowContainer)
        ParseAdditionalInfo(string? additionalInfo)
    {
        if (String.IsNullOrEmpty(additionalInfo))
            return ([], null);

        try
        {
            using var doc = JsonDocument.Parse(additionalInfo);
            var root = doc.RootElement;
            // A JSON array, string or number root is treated the same as an empty payload.
            if (root.ValueKind != JsonValueKind.Object)
                return ([], null);

            var successors = new List<string>();
            // Be defensive: successor entries may contain nulls or non-string values
            // from a third-party producer slightly off-spec.
            if (root.TryGetProperty("successors", out var succElem)
                && succElem.ValueKind == JsonValueKind.Array)
            {
                foreach (var item in succElem.EnumerateArray())
                {
                    if (item.ValueKind == JsonValueKind.String)
                    {
                        var s = item.GetString();
                        if (s is not null)
                            successors.Add(s);
                    }
                }
            }

            string? controlFlowContainer = null;
            if (root.TryGetProperty("controlFlowContainer", out var cfElem)
                && cfElem.ValueKind == JsonValueKind.String)
            {
                controlFlowContainer = cfElem.GetString();
            }

            return (successors, controlFlowContainer);
        }
        catch (JsonException)
        {
            return ([], null);
        }
    }

    // ---------- Small helpers ----------

    private static string ShortName(string fullName)
    {
        var idx = fullName.LastIndexOf('\\');
        // With no backslash the whole name is the short name; a trailing backslash yields an empty
        // short name.
        return idx < 0 ? fullName : fullName[(idx + 1)..];
    }

    /// <summary>
    /// Builds the operator-facing display name: package paths arrive percent-encoded and with
    /// the .dtsx extension attached. <c>Uri.UnescapeDataString</c> decodes only valid escape
    /// sequences, so a literal '%' that the exporter never encoded is left untouched.
    /// </summary>
    internal static string FormatDisplayName(string name) =>
        Regex.Replace(Uri.UnescapeDataString(name), @"\.dtsx$", string.Empty, RegexOptions.IgnoreCase);

    /// <summary>
    /// Turns a package path into a file-name-safe token: decoded, without the .dtsx extension,
    /// with runs of non-word characters collapsed to one underscore and outer underscores trimmed.
    /// </summary>
    internal static string SanitizeFilename(string name) =>
        Regex.Replace(
                Regex.Replace(
                    Regex.Replace(Uri.UnescapeDataString(name), @"\.dtsx$", string.Empty, RegexOptions.IgnoreCase),
                    @"[^\w]",
                    "_"),
                "_+",
                "_")
            .Trim('_');

    internal static string ControlFlowOutputFile(string packagePath) =>
        $"dags/{SanitizeFilename(packagePath)}__control_flow.html";

    internal static string DataFlowOutputFile(string packagePath, string fullPath)
    {
        // Every non-empty segment of FullPath except the conventional "Package" root
        // contributes to the filename.
        var containerSegments = fullPath
            .Replace('\\', '/')
            .Split('/')
            .Where(p => p.Length > 0 && !string.Equals(p, "Package", StringComparison.Ordinal));
        var containerPath = string.Join('_', containerSegments);
        var safe = SanitizeFilename(containerPath);
        return $"dags/{SanitizeFilename(packagePath)}__{safe}_data_flow.html";
    }
}
