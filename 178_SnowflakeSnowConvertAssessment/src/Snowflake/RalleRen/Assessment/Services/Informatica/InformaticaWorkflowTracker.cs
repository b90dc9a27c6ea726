/*
 * Tracks review progress for the workflow entries of an Informatica assessment result. It picks
 * the next workflow to review, looks one up by path, counts progress and classifications, renders
 * a text summary, and applies an update. Entries whose Kind is not "workflow" stay in the list but
 * are filtered out everywhere. A missing analysis or a missing status counts as PENDING. Apply
 * builds a new list and a new result in which only the matched entry is replaced.
 */
using System.Text;

using Snowflake.SnowConvert.Assessment.Models.Etl;
using Snowflake.SnowConvert.Assessment.Models.Informatica;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Informatica;

internal static class InformaticaWorkflowTracker
{
    private const string Unclassified = "Unclassified";
    private const int PreviewLength = 100;

    /// <summary>
    /// Kind is compared ordinally, so "Workflow" with a capital W is not treated as a workflow.
    /// </summary>
    public static bool IsWorkflow(InformaticaWorkflow entry) => string.Equals(entry.Kind, "workflow", StringComparison.Ordinal);

    /// <summary>
    /// A workflow whose analysis exists but has a null status is also pending, because HasStatus
    /// reads a null status as "PENDING".
    /// </summary>
    public static bool IsPending(InformaticaWorkflow entry) => entry.AiAnalysis is null || HasStatus(entry, "PENDING");

    public static bool IsDone(InformaticaWorkflow entry) => HasStatus(entry, "DONE");

    public static Result<InformaticaWorkflow> FirstPending(InformaticaAssessmentResult result)
    {
        ArgumentNullException.ThrowIfNull(result);
        // The first pending workflow in list order wins, and every failure in this class uses code
        // ASM0018.
        var pending = result.Workflows.FirstOrDefault(w => IsWorkflow(w) && IsPending(w));
        return pending is null
            ? Result<InformaticaWorkflow>.Failure("ASM0018", "No pending workflows found")
            : Result<InformaticaWorkflow>.Success(pending);
    }

    public static Result<InformaticaWorkflow> Find(InformaticaAssessmentResult result, string path)
    {
        ArgumentNullException.ThrowIfNull(result);
        ArgumentException.ThrowIfNullOrWhiteSpace(path);

        // The path match ignores case and takes the first hit even when it is not a workflow, so
        // that entry yields the not-a-workflow failure rather than a later workflow with the same
        // path.
        var workflow = result.Workflows.FirstOrDefault(w => string.Equals(w.Path, path, StringComparison.OrdinalIgnoreCase));
        if (workflow is null)
        {
            return Result<InformaticaWorkflow>.Failure("ASM0018", $"Workflow '{path}' not found in the Informatica assessment.");
        }
        if (!IsWorkflow(workflow))
        {
            return Result<InformaticaWorkflow>.Failure("ASM0018", InformaticaWorkflowTracker.NotAWorkflow(path));
        }
        return Result<InformaticaWorkflow>.Success(workflow);
    }

    private static string NotAWorkflow(string path) => $"'{path}' is a mapping, not a workflow; only workflows are reviewed.";

    public static InformaticaStats Stats(InformaticaAssessmentResult result)
    {
        ArgumentNullException.ThrowIfNull(result);

        var workflows = result.Workflows.Where(IsWorkflow).ToList();
        // Keys keep first-seen order and compare ordinally, so "ETL" and "etl" are counted apart;
        // null or empty classifications are skipped, so the counts can sum to less than
        // TotalWorkflows.
        var classifications = new OrderedDictionary<string, int>(StringComparer.Ordinal);
        foreach (var workflow in workflows)
        {
            if (workflow.AiAnalysis?.Classification is { Length: > 0 } classification)
            {
                classifications[classification] = classifications.GetValueOrDefault(classification) + 1;
            }
        }
        // Pending and Done are counted separately, so any other status falls in neither. For
        // example, workflows with no analysis, "done" and "FAILED" give Pending 1 and Done 1.
        return new InformaticaStats(
            TotalWorkflows: workflows.Count,
            Pending: workflows.Count(IsPending),
            Done: workflows.Count(IsDone),
            WithCustomTransforms: workflows.Count(w => w.Flags.HasCustomTransforms),
            Classifications: classifications);
    }

    public static string SummaryText(InformaticaAssessmentResult result)
    {
        ArgumentNullException.ThrowIfNull(result);

        var stats = Stats(result);
        var summary = result.Summary;
        // The header totals are copied from result.Summary, while the progress line counts only
        // Kind "workflow" entries, so the two can disagree.
        var lines = new List<string>
        {
            "=== INFORMATICA ASSESSMENT SUMMARY ===",
            $"Total Workflows: {summary.TotalWorkflows}",
            $"Total Mappings: {summary.TotalMappings}",
            $"Total Components: {summary.TotalComponents}",
            $"Total EWIs: {summary.TotalEwis}",
            $"Total FDMs: {summary.TotalFdms}",
            string.Empty,
            $"Analysis Progress: {stats.Done}/{stats.TotalWorkflows} done",
            string.Empty,
        };
        foreach (var workflow in result.Workflows.Where(IsWorkflow))
        {
            var analysis = workflow.AiAnalysis;
            var classification = analysis?.Classification is { Length: > 0 } c ? c : Unclassified;
            lines.Add($"{(IsDone(workflow) ? "✓" : "○")} {workflow.Name} [{classification}]");
            if (analysis?.Analysis is { Length: > 0 } text)
            {
                // The "..." is appended even when the analysis is shorter than the preview.
                lines.Add("  " + Preview(text) + "...");
            }
        }
        return string.Join("\n", lines);
    }

    public static Result<InformaticaAssessmentResult> Apply(InformaticaAssessmentResult result, InformaticaUpdateRequest request)
    {
        ArgumentNullException.ThrowIfNull(result);
        ArgumentNullException.ThrowIfNull(request);

        var index = -1;
        for (var i = 0; i < result.Workflows.Count; i++)
        {
            if (string.Equals(result.Workflows[i].Path, request.WorkflowPath, StringComparison.OrdinalIgnoreCase))
            {
                index = i;
                break;
            }
        }
        if (index < 0)
        {
            return Result<InformaticaAssessmentResult>.Failure("ASM0018", $"Workflow not found: {request.WorkflowPath}");
        }
        var entry = result.Workflows[index];
        if (!IsWorkflow(entry))
        {
            return Result<InformaticaAssessmentResult>.Failure("ASM0018", NotAWorkflow(request.WorkflowPath));
        }
        // A workflow with no analysis yet starts from a default EtlAiAnalysis, which the request
        // fields then fill.
        var current = entry.AiAnalysis ?? new EtlAiAnalysis();
        var workflows = result.Workflows.ToList();
        // A field changes only when the request value is non-empty, so null or "" keeps the
        // current value and no field can be cleared here. A whitespace-only value does overwrite
        // it.
        workflows[index] = entry with
        {
            AiAnalysis = current with
            {
                Status = NonEmpty(request.Status) ?? current.Status,
                Analysis = NonEmpty(request.Analysis) ?? current.Analysis,
                Classification = NonEmpty(request.Classification) ?? current.Classification,
            },
        };
        return Result<InformaticaAssessmentResult>.Success(result with { Workflows = workflows });
    }

    private static bool HasStatus(InformaticaWorkflow entry, string status) =>
        string.Equals(entry.AiAnalysis?.Status ?? "PENDING", status, StringComparison.OrdinalIgnoreCase);

    private static string? NonEmpty(string? value) => string.IsNullOrEmpty(value) ? null : value;

    private static string Preview(string analysis)
    {
        var builder = new StringBuilder();
        // Counting runes rather than chars keeps surrogate pairs whole. Newlines become spaces so
        // the preview stays on one line, but '\r' is kept.
        foreach (var rune in analysis.EnumerateRunes().Take(PreviewLength))
        {
            builder.Append(rune.Value == '\n' ? " " : rune.ToString());
        }
        return builder.ToString();
    }
}

public sealed record InformaticaStats(int TotalWorkflows, int Pending, int Done, int WithCustomTransforms, IReadOnlyDictionary<string, int> Classifications);

public sealed record InformaticaUpdateRequest
{
    /// <summary>
    /// Only the path is required; each omitted field leaves the stored value as it is.
    /// </summary>
    public required string WorkflowPath { get; init; }
    public string? Status { get; init; }
    public string? Analysis { get; init; }
    public string? Classification { get; init; }
}
