using System.Globalization;
using Snowflake.SnowConvert.Assessment.Core.Extensions;
using Snowflake.SnowConvert.Assessment.Core.Utils;
using Snowflake.SnowConvert.Assessment.Models.DataLineage;
using Snowflake.SnowConvert.Assessment.Services.PowerBi;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions.Models.Reports;

namespace Snowflake.SnowConvert.Assessment.Services.DataLineage;

/// <summary>
/// Folds every code unit's registry dependency references into the source / pipeline /
/// target / report lineage graph. Only the in-memory registry code units are read.
/// </summary>
internal static class DataLineageProjector
{
    // --- Lanes; LaneOrder gives their canvas column order.
    private const string SourceLane = "source";
    private const string PipelineLane = "pipeline";
    private const string TargetLane = "target";
    private const string ReportLane = "report";

    // --- Node kinds. "etl_pipeline" is the project group of an Informatica root and "etl_system"
    // the per-platform group of any other pipeline root; the per-unit detail nodes beneath them
    // are "etl_package" (SSIS), "etl_script" and "etl_workflow" (Informatica).
    private const string SystemKind = "system";
    private const string EtlPipelineKind = "etl_pipeline";
    private const string EtlSystemKind = "etl_system";
    private const string EtlPackageKind = "etl_package";
    private const string EtlScriptKind = "etl_script";
    private const string EtlWorkflowKind = "etl_workflow";

    // --- Report-lane kinds: the Power BI system group and each report unit beneath it.
    private const string ReportSystemKind = "report_system";
    private const string ReportReportKind = "report_report";

    private const string PowerBiPlatform = "PowerBI";
    private const string PowerBiLabel = "Power BI";

    // --- Unresolved endpoints: a dependency without a resolvable Source lands in the unresolved
    // node of its lane and is counted as an unresolved source or target.
    private const string UnresolvedKind = "unresolved";
    private const string UnresolvedBucket = "unresolved";
    private const string UnresolvedCard = "unresolved";
    private const string UnresolvedLabel = "Unresolved";

    // --- Bucket of the generic pipeline node used when neither platform nor custom kind is known.
    private const string UnknownBucket = "unknown";

    // --- Card of the generic pipeline node.
    private const string GenericEtlCard = "Etl";

    // --- Lane node id tags and the deferred unknown-schema detail.
    private const string DatabaseGrainCardTag = "db";
    private const string FallbackCardTag = "sys";
    private const string UnknownSchemaCardTag = "unknown-schema";
    private const string UnknownSchemaLabel = "Unknown schema";

    /// <summary>
    /// Folds the consolidated code units into a render-contract result. Only the registry
    /// code units feed it: the dependency graph, SourceKind, ObjectType and relation types
    /// are taken from the registry, never parsed from package files.
    /// </summary>
    internal static DataLineageResult Project(
        IReadOnlyList<CodeUnit> codeUnits,
        DateTime generatedAtUtc,
        bool snowConvertReportsUsed,
        IReadOnlyList<string> scanRoots,
        IReadOnlyList<DataLineageMissingInput> missingInputs,
        IReadOnlyDictionary<string, string>? sourceDatabaseBindings = null
    )
    {
        ArgumentNullException.ThrowIfNull(codeUnits);
        ArgumentNullException.ThrowIfNull(scanRoots);
        ArgumentNullException.ThrowIfNull(missingInputs);

        var byId = BuildIndex(codeUnits);
        var fold = Fold(codeUnits, byId, sourceDatabaseBindings ?? EmptySourceBindings);
        return new DataLineageResult
        {
            Metadata = BuildMetadata(generatedAtUtc, snowConvertReportsUsed, scanRoots),
            Summary = BuildSummary(codeUnits, fold),
            Canvas = BuildCanvas(fold),
            MissingInputs = missingInputs,
        };
    }

    private static Dictionary<string, CodeUnit> BuildIndex(IReadOnlyList<CodeUnit> codeUnits)
    {
        var byId = new Dictionary<string, CodeUnit>(StringComparer.Ordinal);
        foreach (var unit in codeUnits)
        {
            if (!string.IsNullOrEmpty(unit.Id))
            {
                byId[unit.Id!] = unit;
            }
        }

        return byId;
    }

    private static FoldState Fold(
        IReadOnlyList<CodeUnit> codeUnits,
        IReadOnlyDictionary<string, CodeUnit> byId,
        IReadOnlyDictionary<string, string> sourceBindings
    )
    {
        var identityIndex = BuildIdentityIndex(codeUnits, sourceBindings);
        var state = new FoldState
        {
            IdentityAliases = identityIndex.Aliases,
            OwnerCanonicalByLabel = identityIndex.OwnerCanonicalByLabel,
            SourceBindings = sourceBindings,
        };

        var reports = new List<(CodeUnit Unit, IReadOnlyList<Dependency> Dependencies)>();
        foreach (var unit in codeUnits)
        {
            var dependencies = CollectDependencies(unit);
            state.TotalEdges += dependencies.Count;

            if (IsPipelineUnit(unit))
            {
                FoldEtlUnit(unit, dependencies, byId, state);
            }
            else if (unit.IsReportUnit())
            {
                reports.Add((unit, dependencies));
            }
        }

        // Reports are folded after every pipeline so that the target lane is complete when a
        // report checks whether its data source already lands there.
        foreach (var (unit, dependencies) in reports)
        {
            FoldReportUnit(unit, dependencies, byId, state);
        }

        MaterializeUnknownSchemaDetails(state);
        return state;
    }

    private static void MaterializeUnknownSchemaDetails(FoldState state)
    {
        // A deferred unknown-schema node is promoted only when its database system already has a
        // materialized detail child. Otherwise the bare system node stays the sole attribution and
        // the deferred node disappears together with its deferred edges.
        var materializedParents = state.Nodes.Values
            .Where(n => n.ParentId is not null)
            .Select(n => n.ParentId!)
            .ToHashSet(StringComparer.Ordinal);
        foreach (var node in state.PendingUnknownSchemaNodes.Values)
        {
            if (materializedParents.Contains(node.ParentId!))
            {
                state.Nodes[node.Id] = node;
            }
        }
        foreach (var (edge, weight) in state.PendingUnknownSchemaEdgeWeights)
        {
            if (state.Nodes.ContainsKey(edge.From) && state.Nodes.ContainsKey(edge.To))
            {
                // A deferred edge survives only when both endpoints exist after promotion; an edge
                // to an unknown-schema node that was not promoted is dropped, while its aggregate
                // edge was already recorded directly.
                AddEdge(state.EdgeWeights, edge.From, edge.To, weight);
            }
        }
    }
    /// <summary>
    /// Script and Etl units are pipeline roots rather than Source, Target or Report endpoints.
    /// </summary>
    private static bool IsPipelineUnit(CodeUnit unit) =>
        unit.Kind is CodeUnitKind.Script or CodeUnitKind.Etl;

    /// <summary>
    /// Folds one pipeline root's dependencies. The aggregate pipeline node (see
    /// <see cref="ResolvePipelineIdentity" />) and the per-unit detail node (see
    /// <see cref="ResolvePipelineDetailIdentity" />) are created lazily on the first dependency
    /// that is folded; both become consumers of every folded dependency. A referenced Informatica
    /// mapping of an Informatica workflow is inherited: its own dependencies are folded into the
    /// workflow's pipeline nodes.
    /// </summary>
    private static void FoldEtlUnit(
        CodeUnit unit,
        IReadOnlyList<Dependency> dependencies,
        IReadOnlyDictionary<string, CodeUnit> byId,
        FoldState state)
    {
        // Parents are minted lazily: pipelines without folded dependencies stay absent from
        // Canvas.Nodes. Each inherited mapping is folded at most once per root.
        string? ownerParentId = null;
        string? unitParentId = null;
        var inheritedMappings = new HashSet<string>(StringComparer.Ordinal);
        void EnsureParent()
        {
            if (ownerParentId != null)
            {
                return;
            }

            var (pipelineNodeId, pipelineLabel, pipelineKind, originPlatform) =
                ResolvePipelineIdentity(unit);
            // The parentless aggregate pipeline node of the project or platform.
            EnsureNode(
                state.Nodes,
                pipelineNodeId,
                PipelineLane,
                pipelineLabel,
                pipelineKind,
                platform: originPlatform);
            ownerParentId = pipelineNodeId;
            // The per-unit detail node (package, script or workflow) nested in the aggregate.
            if (ResolvePipelineDetailIdentity(unit, ownerParentId) is { } detail)
            {
                EnsureNode(
                    state.Nodes,
                    detail.NodeId,
                    PipelineLane,
                    detail.Label,
                    detail.Kind,
                    platform: originPlatform,
                    parentId: ownerParentId,
                    codeUnitId: unit.Id);
                unitParentId = detail.NodeId;
            }
        }

        foreach (var dependency in dependencies)
        {
            // Empty ids and self references are skipped before EnsureParent, so they never create
            // pipeline nodes.
            if (string.IsNullOrEmpty(dependency.Id) || dependency.Id == unit.Id)
            {
                continue;
            }

            // A referenced pipeline unit is never folded as an endpoint; only an inherited
            // mapping contributes its own dependencies.
            if (byId.TryGetValue(dependency.Id!, out var referenced) && IsPipelineUnit(referenced))
            {
                AttachConduitPipeline(referenced);
                continue;
            }

            EnsureParent();
            FoldDependency(
                dependency,
                byId,
                unitParentId is null ? [ownerParentId!] : [ownerParentId!, unitParentId],
                state);
        }

        void AttachConduitPipeline(CodeUnit referenced)
        {
            var source = unit.Source;
            // Inheritance needs an Informatica workflow root referencing an Informatica mapping
            // with a non-empty Id; the Add call in the last test also stops a second fold of a
            // mapping the root references twice.
            if (source?.Platform != SourcePlatform.InformaticaPowerCenter ||
                source.ObjectType != ObjectType.InformaticaWorkflow ||
                referenced.Source is not { Platform: SourcePlatform.InformaticaPowerCenter } referencedSource ||
                referencedSource.ObjectType != ObjectType.InformaticaMapping ||
                string.IsNullOrEmpty(referenced.Id) ||
                !inheritedMappings.Add(referenced.Id!))
            {
                return;
            }

            EnsureParent();
            // Without a workflow detail node there is nothing to attach inherited dependencies to,
            // so the mapping contributes nothing.
            if (ownerParentId is null || unitParentId is null)
            {
                return;
            }

            // When the mapping shares the workflow's aggregate node, only the workflow detail is
            // added as consumer; otherwise both pipeline nodes consume the inherited dependencies.
            var consumers = ResolvePipelineIdentity(referenced).NodeId == ownerParentId
                ? new[] { unitParentId }
                : new[] { ownerParentId, unitParentId };
            foreach (var dependency in CollectDependencies(referenced))
            {
                if (!string.IsNullOrEmpty(dependency.Id) &&
                    dependency.Id != referenced.Id &&
                    (!byId.TryGetValue(dependency.Id!, out var resolved) || !IsPipelineUnit(resolved)))
                {
                    FoldDependency(dependency, byId, consumers, state);
                }
            }
        }
    }
    /// <summary>
    /// Folds one Power BI report unit's captured data-source dependencies into the report lane.
    /// Sources that already appear in the target lane are read from there.
    /// </summary>
    private static void FoldReportUnit(
        CodeUnit unit,
        IReadOnlyList<Dependency> dependencies,
        IReadOnlyDictionary<string, CodeUnit> byId,
        FoldState state)
    {
        // The Power BI system is one stable parent for every report unit.
        const string powerBiSystemId = $"{ReportLane}:{PowerBiPlatform}:{PowerBiPlatform}";
        string? shellParentId = null;
        // The system node is created even for a report with no foldable dependencies, so it always
        // shows in the report lane.
        EnsureNode(state.Nodes, powerBiSystemId, ReportLane, PowerBiLabel, ReportSystemKind, platform: PowerBiPlatform);

        if (ResolvePowerBiReportIdentity(unit, powerBiSystemId) is { } reportIdentity)
        {
            EnsureNode(
                state.Nodes,
                reportIdentity.NodeId,
                ReportLane,
                reportIdentity.Label,
                ReportReportKind,
                platform: PowerBiPlatform,
                parentId: powerBiSystemId,
                codeUnitId: unit.Id);
            shellParentId = reportIdentity.NodeId;
        }

        foreach (var dependency in dependencies)
        {
            if (string.IsNullOrEmpty(dependency.Id) || dependency.Id == unit.Id)
            {
                continue;
            }

            // Only references to known pipeline or report units are dropped; an Id missing from
            // the index is still folded, landing in an unresolved node.
            if (byId.TryGetValue(dependency.Id!, out var referenced) &&
                (IsPipelineUnit(referenced) || referenced.IsReportUnit()))
            {
                // A reference to a pipeline or another report is not a direct data source of
                // this report; it is dropped.
                continue;
            }

            FoldDependency(
                dependency,
                byId,
                shellParentId is null ? [powerBiSystemId] : [powerBiSystemId, shellParentId],
                state,
                readsFromLandingLane: true);
        }
    }

    /// <summary>
    /// Folds one dependency into the lane aggregates and, where known, their schema details.
    /// An unclassified dependency reads from its source lane.
    /// </summary>
    private static void FoldDependency(
        Dependency dependency,
        IReadOnlyDictionary<string, CodeUnit> byId,
        IReadOnlyList<string> consumerIds,
        FoldState state,
        bool readsFromLandingLane = false)
    {
        var (isSource, isTarget) = Classify(dependency);

        // An unclassified dependency stays a real edge and is treated as an inferred source.
        var unclassified = false;
        // With neither flag set, the dependency still adds edges into its consumers; it is marked
        // inferred unless it lands in the target lane.
        if (!isTarget && !isSource)
        {
            isSource = true;
            unclassified = true;
        }

        byId.TryGetValue(dependency.Id!, out var referenced);
        // A source endpoint with missing Source metadata stays in the source lane, while a target
        // endpoint with missing Source metadata stays in the unresolved target node.
        var identity = ResolveSystemIdentity(referenced?.Source, state.SourceBindings);
        // Aliasing runs before owner attribution, so casing variants collapse first and a bare
        // identity can still be re-homed by its qualifier afterwards.
        if (identity is { } observed &&
            state.IdentityAliases.TryGetValue(observed, out var canonical))
        {
            identity = canonical;
        }
        // Only a missing or bare identity, with neither platform nor database, is replaced by the
        // owner named in the second-to-last part of its qualified name; richer identities pass
        // through.
        identity = AttributeByOwnerQualifier(identity, referenced?.Source, state);
        if (isSource)
        {
            // A report source that matches an existing target-lane system is drawn from that
            // target node, so a table written by a pipeline and read by a report appears once,
            // between the two.
            bool targetLaneMatch =
                readsFromLandingLane && identity is { } landingIdentity
                && state.Nodes.ContainsKey(
                    LaneNodeId(TargetLane, landingIdentity));
            string unresolvedLane = targetLaneMatch ? TargetLane : SourceLane;
            var source = ResolveOrCreateLaneNode(
                unresolvedLane,
                identity,
                inferred: unclassified && !targetLaneMatch,
                state);
            foreach (var consumerId in consumerIds)
            {
                AddEdge(state.EdgeWeights, source.AggregateId, consumerId);
                // Unknown-schema details keep only a deferred edge until they are materialized.
                if (source.DetailId is { } consumedDetailId)
                {
                    AddEdge(state.EdgeWeights, consumedDetailId, consumerId);
                }
                else if (source.PendingUnknownSchemaDetailId is { } pendingSourceDetailId)
                {
                    AddEdge(
                        state.PendingUnknownSchemaEdgeWeights,
                        pendingSourceDetailId,
                        consumerId);
                }
            }
        }

        if (isTarget)
        {
            var target = ResolveOrCreateLaneNode(TargetLane, identity, inferred: false, state);
            foreach (var consumerId in consumerIds)
            {
                AddEdge(state.EdgeWeights, consumerId, target.AggregateId);
                // The same detail rule holds for written-output edges.
                if (target.DetailId is { } targetDetailId)
                {
                    AddEdge(state.EdgeWeights, consumerId, targetDetailId);
                }
                else if (target.PendingUnknownSchemaDetailId is { } pendingTargetDetailId)
                {
                    AddEdge(
                        state.PendingUnknownSchemaEdgeWeights,
                        consumerId,
                        pendingTargetDetailId);
                }
            }
        }
    }

    /// <summary>
    /// Creates (or reuses) one aggregate lane node, returning its lane node IDs. A missing identity
    /// goes to the lane's unresolved node. A known schema adds a schema detail node; a missing schema
    /// adds a deferred unknown-schema detail; a bare schema without platform or database keeps only
    /// the aggregate node.
    /// </summary>
    private static LaneNodeIds ResolveOrCreateLaneNode(
        string lane,
        SystemIdentity? identity,
        bool inferred,
        FoldState state)
    {
        if (identity is null)
        {
            // Both bucket and card are the constant "unresolved", so each lane has exactly one
            // unresolved node, and its counter grows once per unresolved dependency, not once per
            // node.
            var unresolvedId = $"{lane}:{EncodeIdComponent(UnresolvedBucket)}:{EncodeIdComponent(UnresolvedCard)}";
            EnsureNode(state.Nodes, unresolvedId, lane, UnresolvedLabel, UnresolvedKind);
            // The report lane never passes here, since report dependencies resolve into the source
            // or target lane only.
            if (lane == SourceLane) state.UnresolvedSource++;
            else state.UnresolvedTarget++;
            return new LaneNodeIds(unresolvedId, null);
        }

        var aggregateId = LaneNodeId(lane, identity.Value);
        EnsureNode(
            state.Nodes,
            aggregateId,
            lane,
            identity.Value.Card,
            SystemKind,
            inferred,
            identity.Value.Platform,
            identity.Value.Database);
        // Systems are counted by bucket, so two databases on the same platform count as one
        // system.
        state.SystemIdentities.Add(identity.Value.Bucket);
        // A bare schema observation with neither platform nor database keeps aggregate
        // attribution only.
        if (identity.Value.Schema is not null &&
            identity.Value.Platform is null && identity.Value.Database is null)
        {
            return new LaneNodeIds(aggregateId, null);
        }

        // A missing schema is real but unknown detail. It is materialized only if another detail of
        // the same system is; otherwise the bare system node remains the sole attribution.
        if (identity.Value.Schema is null)
        {
            // The suffix is appended without escaping; aggregate ids escape colons in their
            // components, so the last segment cannot clash with an encoded card.
            var unknownSchemaId = aggregateId + ":" + UnknownSchemaCardTag;
            // Teradata shows its missing level as a database rather than a schema.
            var label = identity.Value.Platform == SourcePlatform.Teradata.ToString()
                ? "Unknown database"
                : UnknownSchemaLabel;
            EnsureNode(
                state.PendingUnknownSchemaNodes,
                unknownSchemaId,
                lane,
                label,
                SystemKind,
                inferred,
                identity.Value.Platform,
                identity.Value.Database,
                parentId: aggregateId);
            // The aggregate relationship stays canonical until the deferred schema node exists.
            return new LaneNodeIds(aggregateId, null, unknownSchemaId);
        }

        // The literal "sch" segment separates schema details from the unknown-schema id of the
        // same aggregate.
        var detailId = aggregateId + ":sch:" + EncodeIdComponent(identity.Value.Schema!);
        EnsureNode(
            state.Nodes,
            detailId,
            lane,
            identity.Value.Schema!,
            SystemKind,
            inferred,
            identity.Value.Platform,
            identity.Value.Database,
            identity.Value.Schema,
            parentId: aggregateId);
        return new LaneNodeIds(aggregateId, detailId);
    }

    private static string LaneNodeId(string lane, SystemIdentity identity)
    {
        // The "db" or "sys" tag keeps a database-grain node apart from a platform-only node whose
        // card happens to equal a database name.
        var card = identity.Database is null ? FallbackCardTag : DatabaseGrainCardTag;
        // For example, bucket "Oracle" with database "HR" gives "source:Oracle:db:HR"; without a
        // database the card repeats the bucket, giving "source:Oracle:sys:Oracle".
        return $"{lane}:{EncodeIdComponent(identity.Bucket)}:{card}:{EncodeIdComponent(identity.Card)}";
    }

    /// <summary>
    /// Source = true when the relation types call the dependency an input; Target = true when
    /// they call it an output. Both may hold; an unclassified dependency (both false) is
    /// treated as an inferred source by the caller.
    /// </summary>
    private static (bool Source, bool Target) Classify(Dependency dependency) =>
        RelationTypeClassifier.Classify(dependency.RelationTypes);

    // --- Pipeline identity -------------------------------------------------------------------

    /// <summary>
    /// The dependencies a unit exposes: its unit-level <c>DependsOn</c> plus every part's
    /// <c>DependsOn</c>.
    /// </summary>
    private static IReadOnlyList<Dependency> CollectDependencies(CodeUnit unit)
    {
        var dependencies = new List<Dependency>();
        if (unit.Dependencies?.DependsOn is { } unitLevel)
        {
            dependencies.AddRange(unitLevel);
        }

        if (unit.Parts is { } parts)
        {
            foreach (var part in parts)
            {
                if (part.Dependencies?.DependsOn is { } partLevel)
                {
                    dependencies.AddRange(partLevel);
                }
            }
        }

        return dependencies;
    }

    /// <summary>
    /// The aggregate pipeline node of a root: an Informatica unit groups under its project (the
    /// name before the first dot); any other unit groups under its platform or custom kind, else
    /// under the generic Etl node. Also returns the node kind and the origin platform.
    /// </summary>
    private static (string NodeId, string Label, string Kind, string? OriginPlatform) ResolvePipelineIdentity(
        CodeUnit etlUnit)
    {
        var token = etlUnit.Source?.Platform?.ToString();
        var customKind = NormalizeIdentifier(etlUnit.Source?.CustomKind);
        if (etlUnit.Source is { Platform: SourcePlatform.InformaticaPowerCenter } informatica &&
            !string.IsNullOrWhiteSpace(informatica.Name))
        {
            // Only a dot after the first character splits the project: "Proj.wf1" gives "Proj",
            // while ".wf1" or a name with no dot uses the whole name.
            var dot = informatica.Name.IndexOf('.');
            var project = dot > 0 ? informatica.Name[..dot] : informatica.Name;
            return (
                $"{PipelineLane}:{EncodeIdComponent(token)}:{EncodeIdComponent(project)}",
                project,
                EtlPipelineKind,
                token);
        }

        // Platform wins over custom kind; with neither, every such root shares the one generic Etl
        // node under the unknown bucket.
        var unresolvedPlatform = token ?? customKind;
        if (unresolvedPlatform is null)
        {
            return ($"{PipelineLane}:{EncodeIdComponent(UnknownBucket)}:{EncodeIdComponent(GenericEtlCard)}", GenericEtlCard, EtlSystemKind, null);
        }

        // Other roots have no project ancestor; their platform or custom kind is the group.
        return ($"{PipelineLane}:{EncodeIdComponent(unresolvedPlatform)}:{EncodeIdComponent(unresolvedPlatform)}", unresolvedPlatform, EtlSystemKind, unresolvedPlatform);
    }

    /// <summary>
    /// The per-unit detail node of a pipeline root — SSIS package, script, or Informatica
    /// workflow — parented under the aggregate pipeline node; else <see langword="null"/>.
    /// </summary>
    private static (string NodeId, string Label, string Kind)? ResolvePipelineDetailIdentity(
        CodeUnit unit, string parentId) =>
        ResolveSsisPackageIdentity(unit, parentId) is { } package
            ? (package.NodeId, package.Label, EtlPackageKind)
            : ResolveScriptIdentity(unit, parentId) is { } script
                ? (script.NodeId, script.Label, EtlScriptKind)
                : ResolveInformaticaWorkflowIdentity(unit, parentId) is { } workflow
                    ? (workflow.NodeId, workflow.Label, EtlWorkflowKind)
                    : null;

    /// <summary>
    /// An Informatica workflow's own node, labelled with the part of its name after the project
    /// qualifier (else its file stem) and keyed by its registry Id.
    /// </summary>
    private static (string NodeId, string Label)? ResolveInformaticaWorkflowIdentity(
        CodeUnit unit, string parentId)
    {
        if (unit.Source is not { Platform: SourcePlatform.InformaticaPowerCenter } ||
            unit.Source.ObjectType != ObjectType.InformaticaWorkflow ||
            string.IsNullOrWhiteSpace(unit.Id))
        {
            return null;
        }

        var name = unit.Source.Name;
        var delimiter = name?.IndexOf('.') ?? -1;
        // For "Proj.wf1" the label is "wf1"; a name ending in the dot leaves an empty label and
        // falls back to the file stem.
        var label = delimiter > 0 ? name![(delimiter + 1)..] : name;
        if (string.IsNullOrWhiteSpace(label))
        {
            // A null path becomes the empty string, whose file stem is empty, so the unit then
            // gets no detail node.
            label = Path.GetFileNameWithoutExtension(unit.Files?.Source?.Path ?? string.Empty);
        }

        return string.IsNullOrWhiteSpace(label) ? null :
            ($"{parentId}:workflow:{EncodeIdComponent(unit.Id)}", label.Trim());
    }

    private static (string NodeId, string Label)? ResolveSsisPackageIdentity(
        CodeUnit etlUnit, string parentId)
    {
        if (etlUnit.Source is not { Platform: SourcePlatform.SSIS } ||
            string.IsNullOrWhiteSpace(etlUnit.Id))
        {
            return null;
        }

        var stem = Path.GetFileNameWithoutExtension(etlUnit.Files?.Source?.Path ?? string.Empty);
        return string.IsNullOrWhiteSpace(stem) ? null
            : ($"{parentId}:package:{EncodeIdComponent(etlUnit.Id)}", stem.Trim());
    }

    /// <summary>
    /// A script unit's own node, labelled with its source name or file stem and keyed by its
    /// registry Id.
    /// </summary>
    private static (string NodeId, string Label)? ResolveScriptIdentity(
        CodeUnit unit,
        string parentId)
    {
        if (unit.Kind != CodeUnitKind.Script || string.IsNullOrWhiteSpace(unit.Id))
        {
            return null;
        }

        var name = NameOrFileStem(unit.Source, unit.Files);
        return name is null ? null : ($"{parentId}:script:{EncodeIdComponent(unit.Id)}", name);
    }

    /// <summary>
    /// A report unit's own node, labelled with its source name or file stem; <see langword="null"/>
    /// when neither yields a label.
    /// </summary>
    private static (string NodeId, string Label)? ResolvePowerBiReportIdentity(
        CodeUnit unit, string parentId)
    {
        if (string.IsNullOrWhiteSpace(unit.Id))
        {
            return null;
        }

        var stem = NameOrFileStem(unit.Source, unit.Files);
        return stem is null
            ? null
            : ($"{parentId}:report:{EncodeIdComponent(unit.Id)}", stem);
    }

    /// <summary>
    /// Shared label derivation for script and report nodes: the unit's own source name, else
    /// the source file name (minus extension); <see langword="null"/> when neither yields a
    /// label.
    /// </summary>
    private static string? NameOrFileStem(Source? source, Files? files)
    {
        var label = source?.Name;
        if (string.IsNullOrWhiteSpace(label))
        {
            label = Path.GetFileNameWithoutExtension(files?.Source?.Path ?? string.Empty);
        }

        return string.IsNullOrWhiteSpace(label) ? null : label.Trim();
    }

    // --- System identity ---------------------------------------------------------------------

    /// <summary>
    /// Derives the observed <c>Source</c> identity. Platform or custom kind, else database, else
    /// schema forms the bucket; the card is the database or the bucket. Database and schema only
    /// nest detail inside it. Returns <see langword="null"/> when nothing is known.
    /// </summary>
    private static SystemIdentity? ResolveSystemIdentity(
        Source? source,
        IReadOnlyDictionary<string, string> sourceBindings)
    {
        if (source is null)
        {
            return null;
        }

        var platform = source.Platform?.ToString();
        var customKind = NormalizeIdentifier(source.CustomKind);
        var database = NormalizeIdentifier(BindableDatabaseToken.ResolveCatalog(
            source.Database,
            sourceBindings));
        var schema = NormalizeIdentifier(source.Schema);

        // Precedence is platform, then custom kind, then database, then schema; the card is the
        // database when known, else the bucket.
        var bucket = platform ?? customKind ?? database ?? schema;
        return bucket is null ? null : new SystemIdentity(bucket, database ?? bucket, platform ?? customKind, database, schema);
    }

    /// <summary>
    /// Builds the observed identities plus alias maps. Identities equal up to casing share one
    /// canonical spelling. A schema observed under exactly one platform/database pair names that
    /// pair as its owner, and bare observations of that schema alias to the owner.
    /// </summary>
    private static IdentityIndex BuildIdentityIndex(
        IReadOnlyList<CodeUnit> codeUnits,
        IReadOnlyDictionary<string, string> sourceBindings)
    {
        var observations = new List<SystemIdentity>();
        var canonicalByTuple = new Dictionary<(string? Platform, string? Database, string? Schema), SystemIdentity>();
        foreach (var unit in codeUnits)
        {
            // Pipeline and report units are not observations; only endpoint units feed aliasing
            // and ownership.
            if (IsPipelineUnit(unit) || unit.IsReportUnit() || ResolveSystemIdentity(unit.Source, sourceBindings) is not { } identity)
            {
                continue;
            }

            observations.Add(identity);
            var tuple = NormalizedTupleKey(identity);
            // Among spellings equal up to casing, the ordinal-smallest wins, so the canonical form
            // is deterministic whatever the input order.
            if (!canonicalByTuple.TryGetValue(tuple, out var existing) || CompareIdentitySpelling(identity, existing) < 0)
            {
                canonicalByTuple[tuple] = identity;
            }
        }

        var aliases = new Dictionary<SystemIdentity, SystemIdentity>();
        foreach (var observation in observations)
        {
            aliases[observation] = canonicalByTuple[NormalizedTupleKey(observation)];
        }

        var databasesBySchema = new Dictionary<string, HashSet<(string? Platform, string? Database)>>(StringComparer.Ordinal);
        foreach (var observation in observations)
        {
            // Bare observations are left out here so they cannot make a schema look shared; they
            // are the ones later aliased to an owner.
            if (IsBareIdentity(observation) || observation.Schema is null)
            {
                continue;
            }

            var schemaKey = observation.Schema.ToUpperInvariant();
            if (!databasesBySchema.TryGetValue(schemaKey, out var families))
            {
                families = [];
                databasesBySchema[schemaKey] = families;
            }
            families.Add((observation.Platform?.ToUpperInvariant(), observation.Database?.ToUpperInvariant()));
        }

        var ownerBySchema = new Dictionary<string, SystemIdentity>(StringComparer.Ordinal);
        foreach (var (schemaKey, families) in databasesBySchema)
        {
            // A schema seen under two or more platform/database pairs has no owner, since
            // attributing it would be a guess.
            if (families.Count != 1)
            {
                continue;
            }
            var family = families.Single();
            // The canonical map is keyed by upper-cased values, matching the upper-cased family
            // and schema key used here.
            if (canonicalByTuple.TryGetValue((family.Platform, family.Database, schemaKey), out var owner))
            {
                ownerBySchema[schemaKey] = owner;
            }
        }

        foreach (var observation in observations)
        {
            // This pass runs after casing aliases, so a bare observation with an owner is
            // overwritten to point at the owner.
            if (IsBareIdentity(observation) &&
                observation.Schema is not null &&
                ownerBySchema.TryGetValue(observation.Schema.ToUpperInvariant(), out var owner))
            {
                aliases[observation] = owner;
            }
        }

        return new IdentityIndex(aliases, ownerBySchema);
    }

    private static SystemIdentity? AttributeByOwnerQualifier(
        SystemIdentity? identity,
        Source? source,
        FoldState state)
    {
        if (identity is { } observed && !IsBareIdentity(observed))
        {
            return identity;
        }

        var qualifier = OwnerQualifier(source?.Name);
        return qualifier is not null &&
               state.OwnerCanonicalByLabel.TryGetValue(qualifier.ToUpperInvariant(), out var owner)
            ? owner
            : identity;
    }

    private static string? OwnerQualifier(string? name)
    {
        var value = NullIfWhiteSpace(name);
        if (value is null)
        {
            return null;
        }

        var parts = SplitQualifiedName(value);
        // The second-to-last part is taken as the schema qualifier: "S.T" gives "S", and "DB.S.T"
        // also gives "S".
        return parts.Count < 2 ? null : NormalizeIdentifier(parts[^2]);
    }

    private static List<string> SplitQualifiedName(string name)
    {
        var parts = new List<string>();
        var start = 0;
        var quoted = false;
        for (var i = 0; i < name.Length; i++)
        {
            // Dots inside double quotes do not split, so "\"a.b\".T" yields the two parts
            // "\"a.b\"" and "T".
            if (name[i] == '"')
            {
                quoted = !quoted;
            }
            else if (name[i] == '.' && !quoted)
            {
                parts.Add(name[start..i]);
                start = i + 1;
            }
        }
        parts.Add(name[start..]);
        return parts;
    }

    private static bool IsBareIdentity(SystemIdentity identity)
        => identity.Platform == null && identity.Database == null;

    private static (string? Platform, string? Database, string? Schema) NormalizedTupleKey(SystemIdentity identity) =>
        (identity.Platform?.ToUpperInvariant(), identity.Database?.ToUpperInvariant(), identity.Schema?.ToUpperInvariant());

    private static int CompareIdentitySpelling(SystemIdentity left, SystemIdentity right)
    {
        var platform = CompareOrdinalNullable(left.Platform, right.Platform);
        if (platform != 0)
        {
            return platform;
        }

        var database = CompareOrdinalNullable(left.Database, right.Database);
        return database != 0 ? database : CompareOrdinalNullable(left.Schema, right.Schema);
    }

    private static int CompareOrdinalNullable(string? left, string? right)
    {
        if (left is null && right is null)
        {
            return 0;
        }
        if (left is null)
        {
            // Null sorts before any value, so a spelling with fewer known parts wins a tie.
            return -1;
        }
        if (right is null)
        {
            return 1;
        }
        return string.CompareOrdinal(left, right);
    }

    private static string? NullIfWhiteSpace(string? value)
        => string.IsNullOrWhiteSpace(value) ? null : value;

    private static string? NormalizeIdentifier(string? value)
    {
        var normalized = NullIfWhiteSpace(value)?.Trim();
        // Only one pair of enclosing quotes is removed, and a lone quote character is kept because
        // the length must be at least 2.
        if (normalized is { Length: >= 2 } &&
            normalized[0] == '"' &&
            normalized[^1] == '"')
        {
            normalized = normalized[1..^1];
        }

        // A value that was only quotes, such as "\"\"", becomes null after unquoting.
        return NullIfWhiteSpace(normalized);
    }

    private static string EncodeIdComponent(string value) =>
        value.Replace("\\", "\\\\", StringComparison.Ordinal)
            .Replace(":", "\\:", StringComparison.Ordinal);

    // --- Node / edge helpers --------------------------------------------------------------

    private static void EnsureNode(
        Dictionary<string, DataLineageNode> nodes,
        string id,
        string lane,
        string label,
        string kind,
        bool inferred = false,
        string? platform = null,
        string? database = null,
        string? schema = null,
        string? parentId = null,
        string? codeUnitId = null)
    {
        // Identifiers are trimmed and unquoted; their casing is preserved.
        platform = NormalizeIdentifier(platform);
        database = NormalizeIdentifier(database);
        schema = NormalizeIdentifier(schema);

        // The first call for an id fixes its label, kind and parent; later calls can only switch
        // Inferred on, never off.
        if (nodes.TryGetValue(id, out var existing))
        {
            if (inferred && !existing.Inferred)
            {
                nodes[id] = existing with { Inferred = true };
            }
            return;
        }

        nodes[id] = new DataLineageNode
        {
            Id = id,
            Lane = lane,
            Label = label,
            Kind = kind,
            Platform = platform,
            Database = database,
            Schema = schema,
            ParentId = parentId,
            CodeUnitId = codeUnitId,
            Inferred = inferred,
        };
    }

    private static void AddEdge(
        Dictionary<(string From, string To), int> weights,
        string from,
        string to,
        int weight = 1)
    {
        var key = (from, to);
        // Weight counts repeated observations of the same directed pair, so two dependencies from
        // one source to one consumer give a single edge of weight 2 rather than two edges.
        weights[key] = weights.GetValueOrDefault(key) + weight;
    }

    // --- Summary and canvas ---------------------------------------------------------------

    private static DataLineageSummary BuildSummary(IReadOnlyList<CodeUnit> codeUnits, FoldState fold) =>
        new()
        {
            Systems = fold.SystemIdentities.Count,
            Pipelines = CountPipelines(fold),
            Reports = fold.Nodes.Values.Count(n => n.Lane == ReportLane && n.ParentId is not null),
            CodeUnits = codeUnits.Count,
            Edges = fold.TotalEdges,
            UnresolvedSource = fold.UnresolvedSource,
            UnresolvedTarget = fold.UnresolvedTarget,
        };
    /// <summary>
    /// Counts every pipeline detail node, plus every aggregate pipeline node that has no
    /// detail beneath it.
    /// </summary>
    private static int CountPipelines(FoldState fold)
    {
        // Aggregates with at least one detail are counted through their details, so a root is not
        // counted twice.
        var rolledUp = fold.Nodes.Values
            .Where(n => n.Lane == PipelineLane && n.ParentId is not null)
            .Select(n => n.ParentId!)
            .ToHashSet(StringComparer.Ordinal);
        // For example, an SSIS aggregate with three package nodes plus a generic Etl node with
        // none gives 4.
        return fold.Nodes.Values.Count(n => n.Lane == PipelineLane && (n.ParentId is not null || !rolledUp.Contains(n.Id)));
    }

    private static DataLineageCanvas BuildCanvas(FoldState fold)
    {
        // Only nodes that have a parent get incident weights; aggregate nodes order by id alone.
        var detailNodeIds = fold.Nodes.Values.Where(n => n.ParentId is not null).Select(n => n.Id)
            .ToHashSet(StringComparer.Ordinal);
        var detailIncidentWeights = BuildIncidentWeights(detailNodeIds, fold.EdgeWeights);
        return new DataLineageCanvas
        {
            Nodes = fold.Nodes.Values
                .OrderBy(n => LaneOrder.GetValueOrDefault(n.Lane, int.MaxValue))
                .ThenBy(n => n.ParentId ?? n.Id, StringComparer.Ordinal)
                .ThenBy(n => n.ParentId is null ? 0 : 1)
                // Inside a lane, each system is followed by its detail rows: the heaviest details
                // first, then by schema (ordinal, missing schema first).
                .ThenByDescending(n => detailIncidentWeights.GetValueOrDefault(n.Id))
                .ThenBy(n => n.Schema, StringComparer.Ordinal)
                // Final ordinal fallback on the node id keeps the order deterministic.
                .ThenBy(n => n.Id, StringComparer.Ordinal)
                .ToList(),
            Edges = fold.EdgeWeights
                .OrderBy(kv => kv.Key.From, StringComparer.Ordinal)
                .ThenBy(kv => kv.Key.To, StringComparer.Ordinal)
                .Select(kv => new DataLineageEdge { From = kv.Key.From, To = kv.Key.To, Weight = kv.Value })
                .ToList(),
        };
    }

    private static Dictionary<string, int> BuildIncidentWeights(
        IReadOnlySet<string> detailNodeIds,
        IReadOnlyDictionary<(string From, string To), int> edgeWeights)
    {
        var weights = new Dictionary<string, int>(StringComparer.Ordinal);
        foreach (var ((from, to), weight) in edgeWeights)
        {
            if (detailNodeIds.Contains(from))
            {
                weights[from] = weights.GetValueOrDefault(from) + weight;
            }

            // A self-loop adds its weight once, not twice.
            if (to != from && detailNodeIds.Contains(to))
            {
                weights[to] = weights.GetValueOrDefault(to) + weight;
            }
        }

        return weights;
    }

    private static DataLineageMetadata BuildMetadata(
        DateTime generatedAtUtc,
        bool snowConvertReportsUsed,
        IReadOnlyList<string> scanRoots) =>
        new()
        {
            GeneratedAt = generatedAtUtc.ToString("yyyy-MM-ddTHH:mm:ss.ffffffZ", CultureInfo.InvariantCulture),
            Tool = new DataLineageToolInfo(),
            Inputs = new DataLineageInputsInfo
            {
                RegistryUsed = true,
                SnowConvertReportsUsed = snowConvertReportsUsed,
                ScanRoots = scanRoots,
            },
        };

    private static readonly IReadOnlyDictionary<string, int> LaneOrder =
        new Dictionary<string, int>(StringComparer.Ordinal)
        {
            [SourceLane] = 0,
            [PipelineLane] = 1,
            [TargetLane] = 2,
            [ReportLane] = 3,
        };

    private static readonly IReadOnlyDictionary<string, string> EmptySourceBindings =
        new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// The resolved physical system a unit observed: bucket and card plus platform, database
    /// and schema, taken from the registry Source only. Equality drives observed-identity aliasing.
    /// </summary>
    private readonly record struct SystemIdentity(
        string Bucket, string Card, string? Platform, string? Database, string? Schema);

    /// <summary>
    /// Mutable state of one fold: nodes, weighted edges, deferred unknown-schema nodes and edges,
    /// counters, and the identity indexes.
    /// </summary>
    private sealed class FoldState
    {
        public Dictionary<string, DataLineageNode> Nodes { get; } = new(StringComparer.Ordinal);
        public Dictionary<(string From, string To), int> EdgeWeights { get; } = new();
        /// <summary>Deferred unknown-schema details awaiting a materialized sibling detail.</summary>
        public Dictionary<string, DataLineageNode> PendingUnknownSchemaNodes { get; } =
            new(StringComparer.Ordinal);
        /// <summary>Deferred unknown-schema relationships awaiting materialization.</summary>
        public Dictionary<(string From, string To), int> PendingUnknownSchemaEdgeWeights { get; } = new();
        public HashSet<string> SystemIdentities { get; } = new(StringComparer.Ordinal);
        public int TotalEdges { get; set; }
        public int UnresolvedSource { get; set; }
        public int UnresolvedTarget { get; set; }
        public IReadOnlyDictionary<SystemIdentity, SystemIdentity> IdentityAliases { get; init; } =
            new Dictionary<SystemIdentity, SystemIdentity>();
        public IReadOnlyDictionary<string, SystemIdentity> OwnerCanonicalByLabel { get; init; } =
            new Dictionary<string, SystemIdentity>();
        public IReadOnlyDictionary<string, string> SourceBindings { get; init; } = EmptySourceBindings;
    }

    private sealed record IdentityIndex(
        IReadOnlyDictionary<SystemIdentity, SystemIdentity> Aliases,
        IReadOnlyDictionary<string, SystemIdentity> OwnerCanonicalByLabel);

    /// <summary>
    /// The aggregate and optional detail IDs for the lane role a resolved system endpoint is
    /// rendered as, or the deferred unknown-schema detail ID.
    /// </summary>
    private readonly record struct LaneNodeIds(
        string AggregateId,
        string? DetailId,
        string? PendingUnknownSchemaDetailId = null);
}
