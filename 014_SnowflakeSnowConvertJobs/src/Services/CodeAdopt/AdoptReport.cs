/*
 * Holds the data model of the code-adopt wrap-up report as plain mutable classes with no logic.
 * AdoptReport is the root and nests a count summary, the applied and skipped units, and the
 * pending items. Every collection and nested object starts out empty rather than null, so a writer
 * can append to it directly and an empty report still has each section in place. The counts in
 * ReportSummary and the lists elsewhere are set separately, and nothing here keeps them in step.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdopt;

/// <summary>
/// The wrap-up document for a <see cref="CodeAdoptRun"/>: the completion
/// verdict, what was applied, what is still pending, and the unresolved
/// parameterized references.
/// </summary>
internal sealed class AdoptReport
{
    /// <summary>True when nothing is left to do.</summary>
    public bool Complete { get; set; }
    public ReportSummary Summary { get; set; } = new();
    public AppliedWork Applied { get; set; } = new();
    /// <summary>
    /// Each string key maps to a list of strings. The dictionary starts empty and no key is created
    /// here, so readers must handle a key that is absent.
    /// </summary>
    public Dictionary<string, List<string>> Pending { get; set; } = [];
    public PendingItems PendingItems { get; set; } = new();
    /// <summary>
    /// Has the same element type as PendingItems.ParameterizedReferences, but the two lists are
    /// separate instances and nothing here links their contents.
    /// </summary>
    public List<OpenReference> UnresolvedParameterizedReferences { get; set; } = [];
    public List<MissingReference> MissingReferences { get; set; } = [];
}

internal sealed class ReportSummary
{
    public MappingSummary Mappings { get; set; } = new();
    public WorkflowSummary Workflows { get; set; } = new();
    /// <summary>Tables/views counts, by type.</summary>
    public Dictionary<string, int> TablesViews { get; set; } = [];
    /// <summary>
    /// These counters are zero by default and are not derived by this code from the lists in
    /// AppliedWork or PendingItems.
    /// </summary>
    public int ParameterizedReferences { get; set; }
    public int MissingUnitsStillReferenced { get; set; }
    public int DanglingDependsOn { get; set; }
}

internal sealed class MappingSummary
{
    public int Total { get; set; }
    /// <summary>Mappings that carry model parts.</summary>
    public int WithModelParts { get; set; }
    public int Skipped { get; set; }
    public int Models { get; set; }
}

internal sealed class WorkflowSummary
{
    public int Total { get; set; }
    public int SnowflakeDbtRoot { get; set; }
    public int Skipped { get; set; }
}

internal sealed class AppliedWork
{
    public List<AppliedMapping> Mappings { get; set; } = [];
    public List<AppliedWorkflow> Workflows { get; set; } = [];
    /// <summary>Tables/views adopted by the apply step.</summary>
    public List<AppliedObject> TablesViews { get; set; } = [];
    /// <summary>Units that were not applied.</summary>
    public SkippedWork Skipped { get; set; } = new();
    /// <summary>
    /// This count is set independently of the pending reference lists and stays zero until
    /// assigned.
    /// </summary>
    public int ParameterizedReferencesRemaining { get; set; }
}

internal sealed class AppliedMapping
{
    /// <summary>
    /// The string members of these records are not initialized and stay null until assigned. Models
    /// is a count kept apart from ModelNames.
    /// </summary>
    public string Id { get; set; }
    public string Name { get; set; }
    public int Models { get; set; }
    public List<string> ModelNames { get; set; } = [];
}

internal sealed class AppliedWorkflow
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string Path { get; set; }
}

internal sealed class AppliedObject
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string ObjectType { get; set; }
    public string Target { get; set; }
    public string Status { get; set; }
}

internal sealed class SkippedWork
{
    public List<NamedUnit> Mappings { get; set; } = [];
    public List<NamedUnit> Workflows { get; set; } = [];
    /// <summary>Tables/views the apply step could not adopt.</summary>
    public List<NamedUnit> TablesViews { get; set; } = [];
}

internal sealed class PendingItems
{
    public List<OpenReference> ParameterizedReferences { get; set; } = [];
    public List<MissingReference> MissingReferences { get; set; } = [];
    public List<NamedUnit> MappingsWithoutModels { get; set; } = [];
    public List<NamedUnit> WorkflowsWithoutDbtRoot { get; set; } = [];
    public List<ObjectPending> TablesViewsNotStabilized { get; set; } = [];
    public List<DanglingEdge> DanglingDependsOn { get; set; } = [];
}

internal sealed class NamedUnit
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string ObjectType { get; set; }
}

/// <summary>
/// Carries the same identity fields as NamedUnit plus a Status string.
/// </summary>
internal sealed class ObjectPending
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string ObjectType { get; set; }
    public string Status { get; set; }
}

/// <summary>
/// Each edge is a pair of ids that runs from FromId to ToId.
/// </summary>
internal sealed class DanglingEdge
{
    public string FromId { get; set; }
    public string ToId { get; set; }
}

internal sealed class OpenReference
{
    public string Id { get; set; }
    public string Pattern { get; set; }
    public int Referrers { get; set; }
}

internal sealed class MissingReference
{
    public string Id { get; set; }
    public string Name { get; set; }
    /// <summary>The referencing part's kind.</summary>
    public string Kind { get; set; }
    /// <summary>How many referrer records share this reference.</summary>
    public int Referrers { get; set; }
}
