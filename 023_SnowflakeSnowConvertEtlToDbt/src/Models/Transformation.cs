/*
 * Defines the base node of the transformation graph and subclasses for targets and for items that
 * were not converted. Each node has a name, an id that falls back to the name, column lists, and a
 * store of side objects keyed by type that other code can attach. When a graph edge is turned into
 * a reference name, the base returns the name of the edge's From node. A target with an error
 * output instead returns its own name plus _error_output when the edge's SSIS_PATH_START metadata
 * equals its error output id.
 */
using System.Collections.ObjectModel;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using static Snowflake.SnowConvert.EtlToDbt.Utils.DestinationErrorOutputRules;

namespace Snowflake.SnowConvert.EtlToDbt.Models;

public class TargetTransformation : Transformation, ITransformationWithTableAccess
{
    public string? TableName { get; set; }
    public string? SchemaName { get; set; }
    public string? Database { get; set; }
    public string? ConnectionName { get; set; }
    public string? ConnectionManagerId { get; set; }
    public string? ConnectionDatabase { get; set; }
    public string? AccessMode { get; set; }
    public string? SqlQuery { get; set; }
    public bool UseTableNameAsFileName { get; set; }
    public string? PreSql { get; set; }
    public string? PostSql { get; set; }
    public string? UpdateOverride { get; set; }
    public string? InsertSql { get; set; }
    public bool IsSelfReferencingTarget { get; set; }
    public bool TruncateTarget { get; set; }
    public List<Column> UnconnectedColumns { get; set; } = [];
    public List<Column> OrderedTargetColumns { get; set; } = [];
    public List<string> UnmappedExternalColumns { get; set; } = [];
    public List<DestinationColumnCheck> ErrorOutputChecks { get; set; } = [];
    public string? ErrorOutputRefId { get; set; }
    public bool HasErrorOutputModel => ErrorOutputRefId is not null;
    /// <summary>
    /// True only when an error output id is set and ShouldSplit, from DestinationErrorOutputRules,
    /// accepts the checks list.
    /// </summary>
    public bool HasSplitErrorOutput => HasErrorOutputModel && ShouldSplit(ErrorOutputChecks);

    /// <summary>
    /// Example: a target named Dest with ErrorOutputRefId "E1" returns "Dest_error_output" for an
    /// edge whose SSIS_PATH_START is "E1". An edge with no such metadata or another value falls
    /// through to the base and gets the From node's name.
    /// </summary>
    public override string ResolveReference(DagEdge<Transformation> edge)
    {
        if (HasErrorOutputModel && edge.TryGetMetadata("SSIS_PATH_START", out var pathStartRefId)
            && pathStartRefId == ErrorOutputRefId)
        {
            return Name + "_error_output";
        }
        return base.ResolveReference(edge);
    }
}

public class TargetOverwriterTransformation : TargetTransformation
{
}

public class UnsupportedTransformation : Transformation
{
    public Miberia.Snow.Issues.IssueName IssueCodeForNotConverted { get; set; } = Miberia.Snow.Issues.IssueName.SSC_EWI_SSIS0001;
    public string OriginalTransformationText { get; set; } = string.Empty;
    /// <summary>
    /// Init-only, so the arguments are fixed once the object is built.
    /// </summary>
    public IReadOnlyList<object> IssueArgs { get; init; } = [];
}

public abstract class Transformation
{
    /// <summary>
    /// Keeps at most one side object per exact type. Because the key is typeof(T), an object stored
    /// under a derived type is not found when asking for its base type.
    /// </summary>
    private readonly Dictionary<Type, object> sidecars = new();
    public string Name { get; set; } = string.Empty;
    /// <summary>
    /// Returns Name while no id has been set, and assigning null brings that fallback back.
    /// Example: Name "Sort1" with no id gives Id "Sort1".
    /// </summary>
    public string? Id { get => id ?? Name; set => id = value; }
    public string Description { get; set; } = string.Empty;
    public List<Column> Columns { get; set; } = [];
    public List<Column> InputColumns { get; set; } = [];
    public List<Column> OutputColumns { get; set; } = [];
    public IEnumerable<EtlVariableReference> VariableReferences { get; set; } = [];
    public RelationalLandingIdentity? IngestionLanding { get; set; }
    private string? id;

    /// <summary>
    /// Returns null when nothing is stored for T. The cast holds because SetSidecar files each
    /// object under its own T.
    /// </summary>
    public T? GetSidecar<T>() where T : class =>
        sidecars.TryGetValue(typeof(T), out var value) ? (T)value : null;

    public void SetSidecar<T>(T sidecar) where T : class
    {
        ArgumentNullException.ThrowIfNull(sidecar);
        // Replaces any earlier side object of the same type.
        sidecars[typeof(T)] = sidecar;
    }

    /// <summary>
    /// Creates and stores a new T on the first call, so later calls return that same instance.
    /// </summary>
    public T GetOrCreateSidecar<T>() where T : class, new()
    {
        var sidecar = GetSidecar<T>();
        if (sidecar is not null) return sidecar;
        sidecar = new T();
        SetSidecar(sidecar);
        return sidecar;
    }

    /// <summary>
    /// Uses the name of the edge's From node, so the reference points at the upstream
    /// transformation.
    /// </summary>
    public virtual string ResolveReference(DagEdge<Transformation> edge) =>
        edge.From.Element.Name;

    /// <summary>
    /// Does nothing in the base class; subclasses may override it.
    /// </summary>
    public virtual void RemapUpstreamReference(string oldUpstreamId, string newUpstreamId)
    {
    }

    /// <summary>
    /// Helper for subclasses. It returns Name plus "_error_output" only when split output is on and
    /// the edge's SSIS_PATH_START metadata matches the given id, and null otherwise.
    /// </summary>
    protected string? ResolveSplitErrorOutput(DagEdge<Transformation> edge, bool hasSplitErrorOutput, string? errorOutputRefId)
    {
        if (hasSplitErrorOutput
            && edge.TryGetMetadata("SSIS_PATH_START", out var pathStartRefId)
            && pathStartRefId == errorOutputRefId)
        {
            return Name + "_error_output";
        }
        return null;
    }
    public string? BlockLabelPrefix { get; set; }
    public string? DeclarationName { get; set; }
    public string? ContainingFolderName { get; set; }
    public string? DeclaringFolderName { get; set; }
    public string? DeclaringDefinitionName { get; set; }
    public string? OriginalTransformationType { get; set; }
    public bool IsReusable { get; set; }
    /// <summary>
    /// Defaults to a shared empty read-only collection rather than null.
    /// </summary>
    public IReadOnlyList<CarryColumnMapping> ReusableCarryColumns { get; set; } = ReadOnlyCollection<CarryColumnMapping>.Empty;
    public string? DefaultOutputName { get; set; }
}
