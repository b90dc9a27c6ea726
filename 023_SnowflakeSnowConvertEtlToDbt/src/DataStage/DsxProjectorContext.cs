using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DataStage;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;
using Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
///   Projection context for the new <see cref="Dsx.AST.DsxSource"/> AST. It implements the same lifecycle
///   surface as <see cref="EtlProjectionContext"/> (EWI logging via <c>IEtlEwiService</c>) and exposes
///   the <see cref="Job"/> plus source metadata the XFM projectors consume.
/// </summary>
/// <remarks>
///   Source is the original <see cref="AstSource"/> held by the framework-supplied per-file context.
/// </remarks>
public class DsxProjectorContext : BaseProjectionContext, IDagProjectionContext
{
    /// <summary>
    /// Null until the first read of JobRecordIndex, which fills it once and reuses it for the life
    /// of this context.
    /// </summary>
    private IReadOnlyDictionary<string, DsxRecord>? jobRecordIndex;

    public DsxProjectorContext(
        IEtlEwiService ewiService,
        IEtlAssessmentBuilderForPipelineContainer etlAssessmentBuilderForPipelineContainer,
        AstSource source,
        DsxJob job,
        string projectId,
        string characterSet,
        IReadOnlyDictionary<string, DsxParameterSet>? parameterSets = null,
        DsxDataSetRegistry? dataSetRegistry = null)
        : base(ewiService, etlAssessmentBuilderForPipelineContainer)
    {
        Source = source;
        InputFileName = System.IO.Path.ChangeExtension(source.GetItemName(), null);
        Job = job;
        ProjectId = projectId;
        CharacterSet = characterSet;
        // An absent map is replaced with an empty one, so consumers can look up keys without null
        // checks.
        ParameterSets = parameterSets ?? new Dictionary<string, DsxParameterSet>();
        // As with ParameterSets, consumers always see a registry and never null.
        DataSetRegistry = dataSetRegistry ?? DsxDataSetRegistry.Empty;
    }

    /// <inheritdoc />
    public AstSource Source { get; }

    /// <summary>
    ///   Parsed top-level <c>Job</c> element the projector is rendering.
    /// </summary>
    public DsxJob Job { get; }

    /// <summary>
    ///   Project identifier — equals the <c>ToolInstanceID</c> attribute of the
    ///   <c>&lt;Header&gt;</c> element inside the source's leading
    ///   <c>&lt;Unit&gt;</c> wrapper (per <c>dsx-format-reference.md</c>
    ///   §"Single-job (Stage-Y0) form").
    /// </summary>
    public string ProjectId { get; }

    /// <summary>
    ///   Project character set, threaded to the file reader through the
    ///   per-file context.
    /// </summary>
    public string CharacterSet { get; }

    /// <summary>
    ///   Parameter Set bindings resolved from the project's minimal
    ///   <c>DSParameters</c> file, keyed by PS name. Empty when no minimal
    ///   file was supplied — case-2 references then surface the
    ///   "Parameter Set … not found in DataStage project minimal" EWI per
    ///   <c>SSC-EWI-0103</c> with the per-case dispatch documented in
    ///   <c>docs/stages/lookup/lookup-ps-substitution.md</c>.
    /// </summary>
    public IReadOnlyDictionary<string, DsxParameterSet> ParameterSets { get; }

    /// <summary>
    ///   Path-keyed dataset registry resolved from the project's minimal
    ///   <c>desc.xml</c> placement roots (<c>DSProject.Info</c> pointers).
    ///   Empty when no descriptor was supplied — dataset links then surface
    ///   the unresolved-dataset EWI per <c>SSC-EWI-0103</c> with the
    ///   completeness rule from <c>filesetdataseth-full-profile.md</c>.
    /// </summary>
    public DsxDataSetRegistry DataSetRegistry { get; }

    /// <summary>
    ///   Root-level source file path (no extension) used to derive the
    ///   <c>ds</c> macro's catalog/schema when the site descriptor's
    ///   <c>ENV</c> source config is empty (<c>IsSingleFile</c> case). Null
    ///   when the source had no backing file path (in-memory fixture or
    ///   multi-file job root).
    /// </summary>
    public string? InputFileName { get; }

    /// <summary>
    ///   Indexes the parsed Job's <c>DSRecord</c> children by their
    ///   <c>Identifier</c> property. The <c>LinkSet</c> projection layer
    ///   consults this map to resolve Link <c>VAId</c> references to upstream
    ///   Activity records without re-walking the Job tree per call.
    /// </summary>
    public IReadOnlyDictionary<string, DsxRecord> JobRecordIndex
    {
        get
        {
            // The index is built lazily, so a projection that never resolves a VAId does no walk.
            // There is no locking, so concurrent first reads may each build their own index.
            if (jobRecordIndex is not null)
            {
                return jobRecordIndex;
            }

            Dictionary<string, DsxRecord> index = new();
            // Only direct DsxRecord children of Job.Content are indexed. Records nested deeper
            // cannot be found through this map.
            foreach (DsxRecord child in Job.Content.OfType<DsxRecord>())
            {
                string? identifier = child.Property("Identifier");
                // Records with no Identifier property are skipped, so they are never reachable
                // through the index.
                if (identifier is not null)
                {
                    // TryAdd keeps the first record for a duplicate Identifier. For example, if
                    // two records share "V0S1", the earlier one wins and the later one is ignored
                    // without an error.
                    index.TryAdd(identifier, child);
                }
            }

            jobRecordIndex = index;
            return jobRecordIndex;
        }
    }

    /// <summary>
    ///   Memoizes a per-stage decode on this context, keyed by
    ///   <c>typeof(T).FullName + ":" + stageId</c>. The first caller pays for
    ///   <paramref name="decode"/>; subsequent callers reuse the cached
    ///   instance. Cross-file safe: the context is freshly constructed per
    ///   translated file, so cached decodes never leak into sibling files even
    ///   when stage VAIds match across jobs.
    /// </summary>
    public T GetOrAddStageDecode<T>(DsxRecord stage, System.Func<T> decode)
    {
        // Stages with no Identifier all share the empty id, so their decodes of the same T
        // collapse into a single cache entry.
        string stageId = stage.Property("Identifier") ?? string.Empty;
        // The type name is part of the key so that different decode types for one stage do not
        // collide. For example, the key for stage V0S1 looks like "Namespace.Type:V0S1".
        string key = typeof(T).FullName + ":" + stageId;
        if (stageDecodes.TryGetValue(key, out object? existing))
        {
            // A cached null, or an entry of a different type, comes back as default and decode is
            // not run again.
            return existing is T typed ? typed : default!;
        }

        // If decode throws, nothing is cached, so the next call retries the decode.
        T decoded = decode();
        stageDecodes[key] = decoded!;
        return decoded;
    }

    /// <summary>
    /// Ordinal comparison makes stage ids case-sensitive, so "v0s1" and "V0S1" are cached
    /// separately.
    /// </summary>
    private readonly Dictionary<string, object?> stageDecodes = new(System.StringComparer.Ordinal);
}
