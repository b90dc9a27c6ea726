/*
 * Rewrites an Informatica pipeline container so that each fan-out instance, meaning one whose
 * connectors reach more than one distinct successor, feeds a single linear chain of its passive
 * successors. Columns that used to branch off are carried through the chain to their original
 * destinations. The constructor preprocesses the container, builds a DAG, orders it with Kahn's
 * algorithm and precomputes name, successor and index lookups that every later step reads.
 * Linearize finds chains from fan-out roots in topological order and decides which connectors each
 * chain step loses. It then builds replacement connectors and prefixed carry fields, rebuilds the
 * container through the subclass's CopyContainer in a fixed order, and postprocesses the result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services.DagLinearization;

/// <summary>
/// Linearizes Informatica pipeline containers by removing branches and creating linear chains
/// while preserving column visibility for downstream targets.
/// </summary>
public abstract class InfPcPipelineContainerLinearizator<TContainer>
    where TContainer : IInfPcPipelineContainer
{
    /// <summary>
    /// Port type given to every carry-forward field, so the field can receive a column from the
    /// previous chain step and also pass it on to the next step.
    /// </summary>
    private const string PortTypeInputOutput = "INPUT/OUTPUT";
    /// <summary>
    /// Effective types that stop chain traversal when met as a successor, unless the successor is a
    /// mapplet. Matching ignores case. Router also sits in ByPassTransformationTypes, and traversal
    /// checks that set first.
    /// </summary>
    private static readonly HashSet<string> ActiveTransformationTypes =
        new(StringComparer.OrdinalIgnoreCase)
        {
            "Filter",
            "Aggregator",
            "Joiner",
            "Router",
            "Sorter",
            "Union Transformation",
            "Normalizer",
            "Rank",
            "Update Strategy"
        };

    /// <summary>
    /// Effective types that can neither start a chain nor join one. Traversal does not continue
    /// past them, so a path through a Router ends at the Router.
    /// </summary>
    private static readonly HashSet<string> ByPassTransformationTypes =
        new(StringComparer.OrdinalIgnoreCase)
        {
            "Source Definition",
            "Target Definition",
            "XML PARSER",
            "Router"
        };

    /// <summary>
    /// The container exactly as the caller passed it, before PreprocessContainer ran.
    /// </summary>
    private readonly TContainer originalContainer;
    /// <summary>
    /// The preprocessed container. The DAG, the lookups and every rebuild step start from it, and
    /// Linearize compares the final result against it by reference.
    /// </summary>
    private readonly TContainer container;
    private readonly InfPcFolder folder;
    private readonly DagPipeline<InfPcInstanceElement> dag;
    private readonly ExecutionOrderResult<InfPcInstanceElement> orderExecutionResult;
    private readonly IReadOnlyList<InformaticaSharedFolderContents> sharedFolders;
    private readonly ITransformationSearchService transformationSearchService;
    private readonly ILogger logger;
    private readonly IDagBuilder<TContainer, InfPcInstanceElement> dagBuilder;

    // Precomputed lookups
    private readonly IReadOnlyDictionary<string, InfPcInstanceElement> transformationsDictionary;
    /// <summary>
    /// Target Definition instances by name, ignoring case. ToDictionary throws if two targets share
    /// a name in that sense, and transformationsDictionary above follows the same rule for
    /// non-source, non-target instances.
    /// </summary>
    private readonly IReadOnlyDictionary<string, InfPcInstanceElement> targetsDictionary;
    /// <summary>
    /// DAG node id mapped to the nodes its edges reach, with one entry per edge, so a successor can
    /// appear more than once. Edges leaving a Source Definition are left out, so a source can never
    /// be a fan-out root.
    /// </summary>
    private readonly IReadOnlyDictionary<string, IReadOnlyList<DagNode<InfPcInstanceElement>>> successorsByFromId;
    /// <summary>
    /// Any instance in topological order, including sources, by name. When two instances share a
    /// name ignoring case, the first one in topological order wins.
    /// </summary>
    private readonly IReadOnlyDictionary<string, InfPcInstanceElement> topologicalInstanceByName;
    /// <summary>
    /// Position of each instance in the topological order. Chain members are sorted by it, and the
    /// latest feeder of a target is chosen by it.
    /// </summary>
    private readonly IReadOnlyDictionary<InfPcInstanceElement, int> topologicalIndexByInstance;
    /// <summary>
    /// Joins the source instance name to a carried field name. For example, "EXP_A" + "__" + "ID"
    /// gives the carry field "EXP_A__ID".
    /// </summary>
    internal const string CarryForwardSeparator = "__";

    /// <summary>
    /// The order of setup matters: preprocessing comes first, then the DAG and topological order
    /// are built from the preprocessed container, then the search service and lookups are derived
    /// from both. A null container, folder, logger or dagBuilder throws, while sharedFolders may be
    /// passed through as given.
    /// </summary>
    protected InfPcPipelineContainerLinearizator(
        TContainer container,
        InfPcFolder folder,
        IDagBuilder<TContainer, InfPcInstanceElement> dagBuilder,
        IReadOnlyList<InformaticaSharedFolderContents> sharedFolders,
        ILogger logger)
    {
        if (container is null)
        {
            throw new ArgumentNullException(nameof(container));
        }

        originalContainer = container;
        this.folder = folder ?? throw new ArgumentNullException(nameof(folder));
        this.sharedFolders = sharedFolders;
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
        this.dagBuilder = dagBuilder ?? throw new ArgumentNullException(nameof(dagBuilder));
        // The DAG and every lookup below describe this preprocessed container, not
        // originalContainer.
        this.container = PreprocessContainer(originalContainer);
        dag = dagBuilder.BuildDag(this.container);
        // The topological order drives chain discovery order, member sorting and the latest-feeder
        // choice for targets.
        orderExecutionResult = DagUtils.ApplyKahnAlgorithm(dag);
        // Built over the preprocessed container, so expanded elements can be found by name.
        transformationSearchService = new TransformationSearchService(this.container, this.folder, this.sharedFolders);

        // Precompute dictionaries
        transformationsDictionary = orderExecutionResult.TopologicalOrder
            .Where(inst => inst.GetTransformationType() != "Source Definition" && inst.GetTransformationType() != "Target Definition")
            .ToDictionary(inst => inst.GetName(), inst => inst, StringComparer.OrdinalIgnoreCase);
        targetsDictionary = orderExecutionResult.TopologicalOrder
            .Where(inst => inst.GetTransformationType() == "Target Definition")
            .ToDictionary(inst => inst.GetName(), inst => inst, StringComparer.OrdinalIgnoreCase);

        // Groups outgoing DAG edges by source node id, ignoring case, so fan-out detection and
        // traversal need no repeated edge scans.
        var successors = new Dictionary<string, List<DagNode<InfPcInstanceElement>>>(StringComparer.OrdinalIgnoreCase);
        foreach (var edge in dag.Edges)
        {
            if (edge.From.Type == "Source Definition")
            {
                continue;
            }

            if (!successors.TryGetValue(edge.From.Id, out var list))
            {
                list = new List<DagNode<InfPcInstanceElement>>();
                successors[edge.From.Id] = list;
            }

            list.Add(edge.To);
        }

        // Freezes each successor list into an array behind a read-only interface.
        successorsByFromId = successors.ToDictionary(
            pair => pair.Key,
            pair => (IReadOnlyList<DagNode<InfPcInstanceElement>>)pair.Value.ToArray(),
            StringComparer.OrdinalIgnoreCase);

        var topoOrder = orderExecutionResult.TopologicalOrder;
        var instanceByNameMap = new Dictionary<string, InfPcInstanceElement>(StringComparer.OrdinalIgnoreCase);
        var indexMap = new Dictionary<InfPcInstanceElement, int>(topoOrder.Count);

        // TryAdd keeps the first index or name seen, so repeated entries never overwrite an
        // earlier position.
        for (var i = 0; i < topoOrder.Count; i++)
        {
            var instance = topoOrder[i];
            indexMap.TryAdd(instance, i);
            instanceByNameMap.TryAdd(instance.GetName(), instance);
        }

        topologicalInstanceByName = instanceByNameMap;
        topologicalIndexByInstance = indexMap;
    }

    /// <summary>
    /// Abstract method to be implemented by specific container types.
    /// </summary>
    /// <param name="container">The container to copy.</param>
    /// <param name="transformations">New transformations to use (if any).</param>
    /// <param name="instances">New instances to use (if any).</param>
    /// <param name="connectors">New connectors to use (if any).</param>
    /// <returns>A copy of the container with the specified modifications.</returns>
    protected abstract TContainer CopyContainer(
        TContainer container,
        Zenletia.Common.AST.Sequence<InfPcTransformation> transformations = null,
        Zenletia.Common.AST.Sequence<InfPcInstanceElement> instances = null,
        Zenletia.Common.AST.Sequence<InfPcConnector> connectors = null);

    /// <summary>
    /// Gets the linearized container.
    /// </summary>
    public LinearizationResult<TContainer> Linearize()
    {
        // An empty list means no fan-out root produced a chain, and the container is then only
        // postprocessed.
        var chains = FindTransformationChains();

        TContainer containerToProcess;
        IReadOnlyDictionary<string, IReadOnlyList<CarryColumnMapping>> carryColumns =
            ReadOnlyDictionary<string, IReadOnlyList<CarryColumnMapping>>.Empty;

        // With no chains the container passes through without connector edits.
        if (chains.Count > 0)
        {
            // Create a mapping of connectors that should be removed from each transformation
            var connectorsToRemoveByTransformation = BuildConnectorsToRemoveMap(chains);

            // Extract carry column metadata before rebuilding the container
            carryColumns = CarryColumnExtractor.ExtractCarryColumns(chains, connectorsToRemoveByTransformation);

            // Produces the connectors that route each chain step to the next step and to the
            // carried destinations, plus the carry fields each instance needs, keyed by instance
            // name.
            var (newConnectors, transformsToAdd) = ProcessTransformationChains(chains, connectorsToRemoveByTransformation);

            // Flattens the per-instance removal lists into one list for ApplyConnectorChanges.
            var connectorsToRemove = connectorsToRemoveByTransformation.Values.SelectMany(x => x).ToList();

            // Rebuilding starts from this.container with missing transformations added. Connector
            // edits come next, and carry fields are applied last, so that newly added
            // transformations can also receive fields.
            var modifiedContainer = AddMissingPipelineElementsToContainer();
            modifiedContainer = ApplyConnectorChanges(modifiedContainer, connectorsToRemove, newConnectors);
            containerToProcess = ApplyTransformFieldsToContainer(modifiedContainer, transformsToAdd);
        }
        else
        {
            containerToProcess = container;
        }

        // Runs on both branches, so a container with no chains is still collapsed.
        var linearizedContainer = PostprocessContainer(containerToProcess);

        // The DAG is rebuilt whenever the postprocessed container differs from the one the original
        // DAG describes, so it reflects the collapsed shape.
        var linearizedDag = !ReferenceEquals(linearizedContainer, container)
            ? dagBuilder.BuildDag(linearizedContainer)
            : dag;

        // CarryColumns stays empty when no chain was found.
        return new LinearizationResult<TContainer>
        {
            LinearizedContainer = linearizedContainer,
            CarryColumns = carryColumns,
            Dag = linearizedDag
        };
    }

    /// <summary>
    /// Hook for container types that require setup before linearization.
    /// Invoked with the original source container before any copying.
    /// </summary>
    protected virtual TContainer PreprocessContainer(TContainer container)
    {
        // For a mapping, the sequence generator fan-out expansion runs first, and the router group
        // expansion runs on its result. Both casts go through object because a generic TContainer
        // cannot be cast directly to or from InfPcMapping. Other container types are returned
        // unchanged.
        return container is InfPcMapping mapping
            ? (TContainer)(object)InfPcRouterGroupExpander.Expand(InfPcSeqGenFanOutExpander.Expand(mapping))
            : container;
    }

    /// <summary>
    /// Hook for container types that require post-linearization cleanup.
    /// </summary>
    protected virtual TContainer PostprocessContainer(TContainer container)
    {
        // Counterpart to PreprocessContainer. Only mappings are collapsed, and any other container
        // type is returned as is.
        return container is InfPcMapping mapping
            ? (TContainer)(object)InfPcRouterGroupCollapser.Collapse(mapping)
            : container;
    }

    /// <summary>
    /// Determines whether a connector to a Target Definition should be preserved because
    /// the target comes from the same row-producing predecessor as the current chain step.
    /// This ensures that CDC metadata fields (such as DELETE_FLAG from an Expression transformation
    /// with an external SQL expression) are available for target generation in downstream DBT processing.
    /// </summary>
    private static bool ShouldPreserveConnectorToTarget(
        InfPcConnector connector,
        string currentInstanceName,
        Dictionary<string, InfPcInstanceElement> lastFeederByTarget)
    {
        // Only connectors into a Target Definition can be preserved; all other connectors return
        // false here.
        if (!connector.ToInstanceType.GetName().Equals(
                "Target Definition",
                StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var targetInstanceName = connector.ToInstance.GetName();
        // Suppose target T is fed by EXP_A at topological index 3 and by EXP_B at index 7. The
        // last feeder is EXP_B, so a step at EXP_B keeps EXP_B→T, while a step at EXP_A lets
        // EXP_A→T be removed and carried. A target with no known feeder returns false.
        return lastFeederByTarget.TryGetValue(targetInstanceName, out var lastFeeder)
            && lastFeeder.GetName().Equals(currentInstanceName, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Determines which field to use as the FromField for a new connector based on whether
    /// the instance is the source or target of the original connector.
    /// </summary>
    private static string DetermineFromField(InfPcConnector connector, string instance)
    {
        // If the instance is the connector's source, the column still has its source field name.
        // Otherwise the column has already been carried under the destination field name. The
        // comparison is case-sensitive.
        return connector.FromInstance.Value.AsString() == instance
            ? connector.FromField.Value.AsString()
            : connector.ToField.Value.AsString();
    }

    /// <summary>
    /// Adds connectors to the carry connectors dictionary.
    /// </summary>
    private static void AddCarryConnectors(
        List<InfPcConnector> connectorsToRemove,
        Dictionary<string, List<InfPcConnector>> carryConnectors)
    {
        // Queues each removed connector under the name of its original destination instance. The
        // dictionary uses the default comparer, so names differing only in case form separate
        // groups.
        foreach (var connector in connectorsToRemove)
        {
            var targetName = connector.ToInstance.GetName();
            if (carryConnectors.TryGetValue(targetName, out var list))
            {
                list.Add(connector);
            }
            else
            {
                carryConnectors[targetName] = [connector];
            }
        }
    }

    /// <summary>
    /// Applies the carry-forward fields to the container's transformation instances.
    /// </summary>
    private TContainer ApplyTransformFieldsToContainer(
        TContainer containerToUpdate,
        Dictionary<string, List<InfPcTransformField>> transformFieldsToAdd)
    {
        // With nothing to add, the same container reference is returned, and CopyContainer is not
        // called.
        if (transformFieldsToAdd.Count == 0)
        {
            return containerToUpdate;
        }

        var transformations = containerToUpdate.GetTransformations().ToBuilder();

        for (var i = 0; i < transformations.Count; i++)
        {
            var transformation = transformations[i];
            var name = transformation.Name.GetName();

            // Keys are instance names taken from the chain, compared with the default
            // case-sensitive comparer, so a transformation receives fields only when its own name
            // matches one of those keys exactly.
            if (transformFieldsToAdd.TryGetValue(name, out var fieldsToAdd))
            {
                var fieldsBuilder = transformation.TransformFields.ToBuilder();
                foreach (var field in fieldsToAdd)
                {
                    fieldsBuilder.Add(field);
                }

                // Existing fields are kept, and the carry fields are appended after them.
                transformations[i] = transformation.Copy(
                    transformFields: fieldsBuilder.Build());
            }
        }

        return CopyContainer(
            containerToUpdate,
            transformations: transformations.Build());
    }

    /// <summary>
    /// Evaluates if there are missing transformations in the container and adds them.
    /// This is necessary for ETL patterns where transformations
    /// might be referenced in connectors but not explicitly declared in the container.
    /// </summary>
    private TContainer AddMissingPipelineElementsToContainer()
    {
        // ToDictionary throws if two transformations share a name ignoring case.
        var transformations = container.GetTransformations();
        var containerTransformations = transformations.ToDictionary(t => t.Name.GetName(), StringComparer.OrdinalIgnoreCase);

        // Candidates are distinct DAG edge destinations whose id has no transformation in the
        // container, excluding targets, sources and mapplets. The query is lazy, so each search
        // runs during the foreach below.
        var transformationsToAdd = dag.Edges
            .Select(edge => edge.To)
            .Distinct()
            .Where(to => !containerTransformations.ContainsKey(to.Id))
            .Where(to => to.Type != "Target Definition"
                && to.Type != "Source Definition"
                && to.Type != "Mapplet")
            .Select(to => (to.Id, transformationSearchService.TryFindTransformation(to.Id, PipelineElementSearchScope.All)));

        // Both builders start from the current container, so found transformations are appended
        // after the existing ones.
        var transformationsBuilder = container.GetTransformations().ToBuilder();
        var instancesBuilder = container.GetInstances().ToBuilder();

        // A search that does not return an InfPcTransformation adds nothing and changes no
        // instance.
        foreach (var (id, transformation) in transformationsToAdd)
        {
            if (transformation is InfPcTransformation t)
            {
                transformationsBuilder.Add(t);
                // Only the first instance whose name matches the id, ignoring case, is considered.
                for (var i = 0; i < instancesBuilder.Count; i++)
                {
                    if (instancesBuilder[i].Name.GetName().Equals(id, StringComparison.OrdinalIgnoreCase))
                    {
                        // A reusable Expression instance keeps its current transformation name.
                        if (instancesBuilder[i].Reusable.Value?.Value.AsString()?.Equals("YES", StringComparison.OrdinalIgnoreCase) == true
                            && instancesBuilder[i].GetTransformationType().Equals("Expression", StringComparison.OrdinalIgnoreCase))
                        {
                            break;
                        }

                        // Any other matching instance is pointed at the transformation just added
                        // under the same name.
                        instancesBuilder[i] = instancesBuilder[i].Copy(
                            transformationName: InfPcEmit.Instance.Literal(id));
                        break;
                    }
                }
            }
        }

        return CopyContainer(
            container,
            transformations: transformationsBuilder.Build(),
            instances: instancesBuilder.Build());
    }

    /// <summary>
    /// Updates the connectors in the container.
    /// </summary>
    private TContainer ApplyConnectorChanges(
        TContainer updatedContainer,
        List<InfPcConnector> connectorsToRemove,
        List<InfPcConnector> connectorsToAdd)
    {
        // New connectors are appended after the existing ones, and then each connector from the
        // removal list is taken out of the builder.
        var newConnectors = updatedContainer.GetConnectors().ToBuilder();

        foreach (var connector in connectorsToAdd)
        {
            newConnectors.Add(connector);
        }

        foreach (var connector in connectorsToRemove)
        {
            newConnectors.Remove(connector);
        }

        return CopyContainer(
            updatedContainer,
            connectors: newConnectors.Build());
    }

    /// <summary>
    /// Finds all transformation chains in the container.
    /// </summary>
    private List<TransformationChain> FindTransformationChains()
    {
        // processedTransformations is shared across all roots, so instances claimed by an earlier
        // chain are skipped when later roots are traversed.
        var chains = new List<TransformationChain>();
        var processedTransformations = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var instance in GetFanOutInstancesInTopologicalOrder())
        {
            // A bypass root, such as a Router or an XML PARSER, never starts a chain.
            var effectiveType = GetEffectiveTransformationType(instance, out _);
            if (ByPassTransformationTypes.Contains(effectiveType))
            {
                continue;
            }

            // An empty result means the root has no eligible successors, or that its fan-out was
            // judged purely parallel.
            var chained = FindChainedTransformationsFromFanOut(instance, processedTransformations);
            if (chained.Count > 0)
            {
                var chain = new TransformationChain
                {
                    StartTransformation = instance,
                    ChainedTransformations = chained
                };
                chains.Add(chain);

                // The root and all of its members are marked so that later roots cannot claim
                // them.
                processedTransformations.Add(instance.GetName());
                foreach (var item in chained)
                {
                    processedTransformations.Add(item.GetName());
                }
            }
        }

        return chains;
    }

    /// <summary>
    /// Finds transformations chained from a fan-out instance, excluding active transformations
    /// and Target Definitions.
    /// </summary>
    private List<InfPcInstanceElement> FindChainedTransformationsFromFanOut(
        InfPcInstanceElement fanOutInstance,
        HashSet<string> processedTransformations)
    {
        // Depth-first walk from the root. The discovered set stops a node that is reachable along
        // two paths, as in a diamond shape, from being added twice.
        var result = new List<InfPcInstanceElement>();
        var discovered = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var stack = new Stack<InfPcInstanceElement>();

        stack.Push(fanOutInstance);
        discovered.Add(fanOutInstance.GetName());

        while (stack.Count > 0)
        {
            var currentName = stack.Pop().GetName();

            // A node with no recorded outgoing edges is a leaf of the walk.
            if (!successorsByFromId.TryGetValue(currentName, out var successors))
            {
                continue;
            }

            foreach (var to in successors)
            {
                var successorId = to.Id;
                // Successors already in this walk or in an earlier chain are neither added nor
                // traversed again.
                if (discovered.Contains(successorId) || processedTransformations.Contains(successorId))
                {
                    continue;
                }

                InfPcInstanceElement successorInstance = null;
                // Lookup order is transformations first, then targets, then any instance in
                // topological order, which covers sources.
                if (!transformationsDictionary.TryGetValue(successorId, out successorInstance) &&
                    !targetsDictionary.TryGetValue(successorId, out successorInstance))
                {
                    topologicalInstanceByName.TryGetValue(successorId, out successorInstance);
                }

                // A successor that matches no instance is logged and skipped, and the walk goes on
                // with the others.
                if (successorInstance is null)
                {
                    logger.LogWarning(
                        "ETL: Successor '{SuccessorName}' not found in transformations, targets, or topological order for current transformation '{CurrentName}' in container '{ContainerName}'. Skipping this successor.",
                        successorId,
                        currentName,
                        container.GetName());
                    continue;
                }

                var successorActive = IsActiveTransformation(successorInstance);
                var successorTargetDefinition = successorInstance.GetTransformationType() == "Target Definition";
                var successorEffectiveType = GetEffectiveTransformationType(successorInstance, out _);
                var successorBypass = ByPassTransformationTypes.Contains(successorEffectiveType);
                var successorIsMapplet = IsMappletInstance(successorInstance);

                // A bypass successor is neither added nor traversed, so the walk stops at it.
                if (successorBypass)
                {
                    continue;
                }

                // Mapplets are traversed for fan-out discovery even when they are active.
                if ((successorActive && !successorIsMapplet) || successorTargetDefinition)
                {
                    continue;
                }

                // A passive successor joins the chain and is pushed onto the stack, so its own
                // successors are explored too.
                discovered.Add(successorId);
                result.Add(successorInstance);
                stack.Push(successorInstance);
            }
        }

        // Puts members into data-flow order. For example, a walk that found C (index 5) before B
        // (index 2) yields [B, C]. Instances without an index get -1 and sort first.
        result.Sort((a, b) => topologicalIndexByInstance.GetValueOrDefault(a, -1)
            .CompareTo(topologicalIndexByInstance.GetValueOrDefault(b, -1)));

        // When there are two or more members and the analyzer reports a pure parallel fan-out from
        // this root, no chain is formed. The analyzer receives whether every member is reusable
        // and a test for Union transformations.
        if (result.Count > 1 &&
            DagFanOutShapeAnalyzer.IsPureParallelFanOut(
                dag,
                fanOutInstance.GetName(),
                result.All(IsReusableInstanceElement),
                IsUnionTransformation))
        {
            return [];
        }

        return result;
    }

    private static bool IsReusableInstanceElement(InfPcInstanceElement instance)
    {
        // An instance with no Reusable value counts as not reusable.
        return instance.Reusable.Value?.Value.AsString()?.Equals("YES", StringComparison.OrdinalIgnoreCase) ?? false;
    }

    private bool IsUnionTransformation(InfPcInstanceElement instance)
    {
        // Uses the effective type, so a transformation whose template name is Union Transformation
        // also matches.
        return GetEffectiveTransformationType(instance, out _) == "Union Transformation";
    }

    private List<InfPcInstanceElement> GetFanOutInstancesInTopologicalOrder()
    {
        // A root qualifies only when its edges reach at least two distinct successor ids, compared
        // ignoring case. For example, edges A→B, A→B and A→C give two distinct ids, so A is a
        // fan-out root, while A→B twice alone does not make A one.
        var fanOutRoots = new List<(InfPcInstanceElement Instance, int Index)>();
        foreach (var (fromId, successors) in successorsByFromId)
        {
            if (successors.Select(node => node.Id).Distinct(StringComparer.OrdinalIgnoreCase).Count() <= 1)
            {
                continue;
            }

            // Sources and targets are not in transformationsDictionary, so they cannot become
            // fan-out roots.
            if (!transformationsDictionary.TryGetValue(fromId, out var fanOutInstance))
            {
                logger.LogWarning(
                    "ETL: Fan-out instance '{FanOutName}' not found in topological order (excluding Source/Target) for container '{ContainerName}'. Skipping this fan-out root.",
                    fromId,
                    container.GetName());
                continue;
            }

            // The indexer cannot miss here, because transformationsDictionary and the index map
            // are both built from the same topological order.
            fanOutRoots.Add((fanOutInstance, topologicalIndexByInstance[fanOutInstance]));
        }

        // Upstream roots come first, so they claim members before downstream roots are walked.
        return fanOutRoots
            .OrderBy(entry => entry.Index)
            .Select(entry => entry.Instance)
            .ToList();
    }

    private bool IsMappletInstance(InfPcInstanceElement instance)
    {
        // Delegates to CarryColumnExtractor, so chain traversal and carry-column extraction
        // classify mapplets the same way.
        return CarryColumnExtractor.IsMappletInstance(instance);
    }

    /// <summary>
    /// Builds a mapping of connectors that should be removed from each transformation.
    /// </summary>
    private Dictionary<string, List<InfPcConnector>> BuildConnectorsToRemoveMap(List<TransformationChain> transformationChains)
    {
        // For each consecutive pair (current, next) in a chain, every connector leaving current is
        // removed unless it goes to next or is a preserved target connector. Example: chain [R,
        // E1, E2] with R→E1, R→E2 and R→T gives R→E2 and R→T for removal, unless R is T's last
        // feeder.
        var connectorsToRemoveByTransformation = new Dictionary<string, List<InfPcConnector>>(StringComparer.OrdinalIgnoreCase);
        // Connectors leaving Source Definitions are never candidates for removal.
        var connectorsByFromInstance = GetConnectorsByFromInstance();
        // Computed once from the whole container and shared by every chain step.
        var lastFeederByTarget = GetLastFeederByTarget();

        foreach (var chain in transformationChains)
        {
            var chainSequence = new List<InfPcInstanceElement> { chain.StartTransformation };
            chainSequence.AddRange(chain.ChainedTransformations);

            // The last chain element has no next element, so its outgoing connectors are kept as
            // they are.
            for (var i = 0; i < chainSequence.Count - 1; i++)
            {
                var currentInstance = chainSequence[i];
                var nextInstance = chainSequence[i + 1];
                var currentInstanceName = currentInstance.GetName();

                connectorsByFromInstance.TryGetValue(currentInstanceName, out var connectorToTargetTransformation);
                // An instance with no outgoing connectors gives an empty list and is skipped.
                connectorToTargetTransformation ??= [];

                if (connectorToTargetTransformation.Count == 0)
                {
                    continue;
                }

                var connectorsToRemove = connectorToTargetTransformation
                    .Where(c => !c.ToInstance.GetName().Equals(nextInstance.GetName(), StringComparison.OrdinalIgnoreCase))
                    .Where(c => !ShouldPreserveConnectorToTarget(c, currentInstanceName, lastFeederByTarget))
                    .ToList();

                if (connectorsToRemove.Count == 0)
                {
                    continue;
                }

                // The same instance can appear in more than one chain, so its removal lists are
                // merged.
                if (connectorsToRemoveByTransformation.TryGetValue(currentInstanceName, out var existing))
                {
                    existing.AddRange(connectorsToRemove);
                }
                else
                {
                    connectorsToRemoveByTransformation[currentInstanceName] = connectorsToRemove;
                }
            }
        }

        return connectorsToRemoveByTransformation;
    }

    private Dictionary<string, List<InfPcConnector>> GetConnectorsByFromInstance()
    {
        var container = this.container;
        // Grouping excludes connectors that leave a Source Definition, matching the successor
        // lookup built in the constructor.
        return InfPcConnectorUtilities.GroupBySourceInstance(container.GetConnectors()
            .Where(c => !c.FromInstanceType.GetName().Equals(
                "Source Definition",
                StringComparison.OrdinalIgnoreCase)));
    }

    /// <summary>
    /// Builds a map from target-definition instance name to the topologically latest instance that feeds rows into it.
    /// </summary>
    private Dictionary<string, InfPcInstanceElement> GetLastFeederByTarget()
    {
        var result = new Dictionary<string, InfPcInstanceElement>(StringComparer.OrdinalIgnoreCase);
        var container = this.container;

        // Groups every connector into a Target Definition by target name, ignoring case.
        var feedersByTarget = container.GetConnectors()
            .Where(c => c.ToInstanceType.GetName().Equals(
                "Target Definition",
                StringComparison.OrdinalIgnoreCase))
            .GroupBy(c => c.ToInstance.GetName(), StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.ToList(), StringComparer.OrdinalIgnoreCase);

        foreach (var (targetName, connectors) in feedersByTarget)
        {
            InfPcInstanceElement latest = null;
            var latestIndex = int.MinValue;

            // Each feeding instance is considered once, however many of its fields reach the
            // target.
            foreach (var connector in connectors
                         .Select(connector => connector.FromInstance.GetName())
                         .Distinct(StringComparer.OrdinalIgnoreCase))
            {
                // Feeder names that are not in the topological order are ignored. If none remain,
                // the target gets no entry.
                if (topologicalInstanceByName.TryGetValue(connector, out var candidate))
                {
                    var candidateIndex = topologicalIndexByInstance[candidate];
                    // Keeps the feeder with the highest topological index. For example, feeders A
                    // at index 2 and B at index 7 give B.
                    if (latest is null || candidateIndex >= latestIndex)
                    {
                        latest = candidate;
                        latestIndex = candidateIndex;
                    }
                }
            }

            if (latest is not null)
            {
                result[targetName] = latest;
            }
        }

        return result;
    }

    /// <summary>
    /// Processes the transformation chains to create new connectors and update fields.
    /// </summary>
    private (List<InfPcConnector>, Dictionary<string, List<InfPcTransformField>>) ProcessTransformationChains(
        List<TransformationChain> transformationChains,
        Dictionary<string, List<InfPcConnector>> connectorsToRemoveByTransformation)
    {
        // Collects results from all chains. Field lists for an instance that appears in several
        // chains are concatenated, without removing duplicates.
        var connectorsToAdd = new List<InfPcConnector>();
        var transformsToAdd = new Dictionary<string, List<InfPcTransformField>>();

        foreach (var transformationChain in transformationChains)
        {
            // The chain sequence is the root followed by its sorted members.
            var chainSequence = new List<InfPcInstanceElement> { transformationChain.StartTransformation };
            chainSequence.AddRange(transformationChain.ChainedTransformations);

            var (connectors, fields) = ProcessSingleTransformationChain(
                chainSequence,
                connectorsToRemoveByTransformation,
                transformationChain);

            connectorsToAdd.AddRange(connectors);

            foreach (var kvp in fields)
            {
                if (transformsToAdd.TryGetValue(kvp.Key, out var existing))
                {
                    existing.AddRange(kvp.Value);
                }
                else
                {
                    transformsToAdd[kvp.Key] = kvp.Value;
                }
            }
        }

        return (connectorsToAdd, transformsToAdd);
    }

    /// <summary>
    /// Processes a single transformation chain to create new connectors and update fields.
    /// </summary>
    private (List<InfPcConnector>, Dictionary<string, List<InfPcTransformField>>) ProcessSingleTransformationChain(
        List<InfPcInstanceElement> chainSequence,
        Dictionary<string, List<InfPcConnector>> connectorsToRemoveByTransformation,
        TransformationChain transformationChain)
    {
        // Holds pending carried connectors, keyed by original destination instance.
        // carryFieldRenames maps a connector id to the name its column currently has inside the
        // chain.
        var newConnectorsForRemove = new Dictionary<string, List<InfPcConnector>>();
        var connectorToAddList = new List<InfPcConnector>();
        var transformsByFanout = new Dictionary<string, List<InfPcTransformField>>();
        var carryFieldRenames = new Dictionary<string, string>();

        // Example: chain [R, E1, E2] where R loses R.ID→E2.ID and R.ID→T.ID. At E1, both columns
        // arrive as E1.R__ID. At E2, E1.R__ID→E2.ID completes the first connector, and E2.R__ID
        // carries the other. After the loop, E2.R__ID→T.ID is added.
        for (var i = 0; i < chainSequence.Count; i++)
        {
            var instance = chainSequence[i];

            // Each pending column is forwarded from the previous chain step into this step.
            if (newConnectorsForRemove.Count > 0 && i > 0)
            {
                var previousInstance = chainSequence[i - 1];
                var (connectors, fields) = CreateConnectors(newConnectorsForRemove, previousInstance, instance, carryFieldRenames);

                connectorToAddList.AddRange(connectors);

                foreach (var kvp in fields)
                {
                    if (transformsByFanout.TryGetValue(kvp.Key, out var existing))
                    {
                        existing.AddRange(kvp.Value);
                    }
                    else
                    {
                        transformsByFanout[kvp.Key] = kvp.Value;
                    }
                }
            }

            // A carried connector that has reached its own destination stops being forwarded, and
            // its rename is dropped.
            if (newConnectorsForRemove.TryGetValue(instance.GetName(), out var conns))
            {
                foreach (var conn in conns)
                {
                    carryFieldRenames.Remove(GetConnectorId(conn));
                }

                newConnectorsForRemove.Remove(instance.GetName());
            }

            // This instance's removed connectors begin to be carried from the next step onward.
            if (connectorsToRemoveByTransformation.TryGetValue(instance.GetName(), out var connectorsToRemove))
            {
                AddCarryConnectors(connectorsToRemove, newConnectorsForRemove);
            }
        }

        // Create a connector from the last transformation to everything initially connected
        if (newConnectorsForRemove.Count > 0)
        {
            // Connectors still pending after the last step go from the last member straight to
            // their original destinations. Every chain has at least one member, so Last has an
            // element.
            var joinOnly = CreateFinalConnectorsWithProperSources(
                newConnectorsForRemove, transformationChain.ChainedTransformations.Last(), carryFieldRenames);
            connectorToAddList.AddRange(joinOnly);
        }

        return (connectorToAddList, transformsByFanout);
    }

    /// <summary>
    /// Creates new connectors between transformations in a chain and updates field information.
    /// When a carried connector targets another instance, adds a transform field
    /// to carry it forward under a renamed field to avoid collisions.
    /// </summary>
    private (List<InfPcConnector>, Dictionary<string, List<InfPcTransformField>>) CreateConnectors(
        Dictionary<string, List<InfPcConnector>> connectorToTargetTransformation,
        InfPcInstanceElement previousInstance,
        InfPcInstanceElement currentInstance,
        Dictionary<string, string> carryFieldRenames)
    {
        var connectors = new List<InfPcConnector>();
        var transformFields = new Dictionary<string, List<InfPcTransformField>>();
        // Two carried connectors with the same source column and the same renamed destination
        // produce only one physical connector. Keys are compared ignoring case.
        var seenConnectors = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var kvp in connectorToTargetTransformation)
        {
            foreach (var connector in kvp.Value)
            {
                var connectorId = GetConnectorId(connector);
                // A column already carried uses its renamed field. Otherwise the field name comes
                // from DetermineFromField, based on the previous instance.
                var fromField = carryFieldRenames.TryGetValue(connectorId, out var renamed)
                    ? renamed
                    : DetermineFromField(connector, previousInstance.GetName());
                var toField = connector.ToField.GetName();

                // May rename the destination field and register that rename, so the connector
                // below targets actualToField rather than toField.
                CreateAndAddTransformFields(connector, currentInstance, transformFields, toField, carryFieldRenames,
                    out var actualToField);

                var connectorKey = fromField + "|" + actualToField;
                if (!seenConnectors.Contains(connectorKey))
                {
                    seenConnectors.Add(connectorKey);

                    var newConnector = InfPcAstBuilderUtility.CreateConnector(
                        previousInstance.GetName(),
                        previousInstance.GetTransformationType(),
                        fromField,
                        currentInstance.GetName(),
                        currentInstance.GetTransformationType(),
                        actualToField);
                    connectors.Add(newConnector);
                }
            }
        }

        return (connectors, transformFields);
    }

    /// <summary>
    /// Creates new transform fields and adds them to the transform fields dictionary.
    /// When the connector targets an instance other than the current one, renames the toField
    /// by prefixing the connector's source instance name to prevent collisions, and registers
    /// the rename for future connector creation.
    /// The type is taken from the original transform field or target field when available.
    /// </summary>
    private void CreateAndAddTransformFields(
        InfPcConnector connector,
        InfPcInstanceElement currentInstance,
        Dictionary<string, List<InfPcTransformField>> transformFields,
        string toField,
        Dictionary<string, string> carryFieldRenames,
        out string actualToField)
    {
        var toInstanceName = connector.ToInstance.GetName();
        // Resolves the original destination, trying a mapplet transformation first, so the carry
        // field can copy its datatype and precision.
        var existingPipelineElement = transformationSearchService.TryFindMappletTransformation(toInstanceName)
            ?? transformationSearchService.FindTransformation(toInstanceName);

        InfPcTransformField existingTransformField = null;
        InfPcTargetField existingTargetField = null;

        switch (existingPipelineElement)
        {
            case InfPcTarget target:
                // Single requires exactly one field whose name matches the connector's field,
                // compared case-sensitively.
                existingTargetField = target.TargetFields.Single(
                    tf => tf.Name.GetName() == connector.ToField.GetName());
                break;
            case InfPcTransformation transformation:
                existingTransformField = transformation.TransformFields.Single(
                    tf => tf.Name.GetName() == connector.ToField.GetName());
                break;
        }

        // When the connector ends at the current instance, no field is added and the original
        // field name is kept.
        var isFanOutToOther = !connector.ToInstance.GetName().Equals(
            currentInstance.GetName(), StringComparison.OrdinalIgnoreCase);

        actualToField = toField;
        if (isFanOutToOther)
        {
            // Prefix the name of the instance that sources this connector to avoid name
            // collisions when multiple upstream predecessors carry columns with the same name.
            var carryPrefix = connector.FromInstance.GetName();
            actualToField = carryPrefix + CarryForwardSeparator + toField;

            var connectorId = GetConnectorId(connector);
            // Later steps and the final connectors read this rename as their source field.
            carryFieldRenames[connectorId] = actualToField;

            // Datatype and precision come from the matching transform field, or else from the
            // target field. Both are null when the destination is neither a target nor a
            // transformation.
            var newField = InfPcAstBuilderUtility.CreateTransformField(
                actualToField,
                existingTransformField?.DataType.GetName() ?? existingTargetField?.DataType.GetName(),
                PortTypeInputOutput,
                existingTransformField?.Precision.GetName() ?? existingTargetField?.Precision.GetName());

            // Within one step, a field name already queued for the instance, compared ignoring
            // case, is not added twice.
            if (transformFields.TryGetValue(currentInstance.GetName(), out var existing))
            {
                var fieldName = actualToField;
                if (!existing.Any(f => f.Name.GetName().Equals(fieldName, StringComparison.OrdinalIgnoreCase)))
                {
                    existing.Add(newField);
                }
            }
            else
            {
                transformFields[currentInstance.GetName()] = [newField];
            }
        }
    }

    /// <summary>
    /// Creates final connectors to connect the last transformation in a chain to the targets.
    /// </summary>
    private List<InfPcConnector> CreateFinalConnectorsWithProperSources(
        Dictionary<string, List<InfPcConnector>> connectorToTargetTransformation,
        InfPcInstanceElement lastInstanceInChain,
        Dictionary<string, string> carryFieldRenames)
    {
        // Unlike CreateConnectors, no deduplication happens here: each pending connector yields
        // one connector to its original instance, type and field.
        var joinConnectors = new List<InfPcConnector>();

        foreach (var kvp in connectorToTargetTransformation)
        {
            foreach (var connector in kvp.Value)
            {
                var connectorId = GetConnectorId(connector);
                // The renamed carry field is used when there is one. Otherwise the source field
                // follows the same rule as in CreateConnectors.
                var fromField = carryFieldRenames.TryGetValue(connectorId, out var renamed)
                    ? renamed
                    : DetermineFromField(connector, lastInstanceInChain.GetName());

                var newConnector = InfPcAstBuilderUtility.CreateConnector(
                    lastInstanceInChain.GetName(),
                    lastInstanceInChain.GetTransformationType(),
                    fromField,
                    connector.ToInstance.GetName(),
                    connector.ToInstanceType.GetName(),
                    connector.ToField.GetName());

                joinConnectors.Add(newConnector);
            }
        }

        return joinConnectors;
    }

    private string GetEffectiveTransformationType(InfPcInstanceElement instance, out InfPcTransformation transformation)
    {
        // The transformation is searched by instance name in every scope and is handed back to
        // callers that also need its attributes.
        transformation = transformationSearchService.TryFindTransformation(instance.GetName(), PipelineElementSearchScope.All) as InfPcTransformation;
        var templateName = transformation?.TemplateName.Value?.Value.AsString();
        // A non-blank template name takes priority over the instance's own type, for example on
        // template-based transformations. Otherwise the instance type is used.
        return string.IsNullOrWhiteSpace(templateName)
            ? instance.GetTransformationType()
            : transformation.TemplateName.Value.GetName() ?? instance.GetTransformationType();
    }

    private bool IsActiveTransformation(InfPcInstanceElement instance)
    {
        var transformationType = GetEffectiveTransformationType(instance, out var transformation);
        // Checks run in order: a known active type, then the mapplet rule, then an "Is Active"
        // table attribute equal to YES.
        if (!string.IsNullOrEmpty(transformationType) && ActiveTransformationTypes.Contains(transformationType))
        {
            return true;
        }

        if (IsMappletInstance(instance))
        {
            return IsActiveMapplet(instance);
        }

        if (transformation is not null &&
            string.Equals(
                InformaticaProjectionHelper.GetAttributeValue(transformation.TableAttributes, "Is Active"),
                "YES",
                StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Determines whether a Mapplet instance is active by resolving its definition
    /// and applying the Informatica rule: active mapplet iff at least one inner transformation is active.
    /// </summary>
    private bool IsActiveMapplet(InfPcInstanceElement mappletInstance)
    {
        // An instance without a transformation name counts as passive.
        var mappletTransformationName = mappletInstance.TransformationName.Value?.GetName();
        if (string.IsNullOrWhiteSpace(mappletTransformationName))
        {
            return false;
        }

        // The folder's own mapplets are searched before those in shared folders, so a local
        // mapplet with the same name wins.
        var mapplet = folder.Mapplets
            .FirstOrDefault(m => m.Name.GetName().Equals(mappletTransformationName, StringComparison.OrdinalIgnoreCase));
        mapplet ??= sharedFolders
            .SelectMany(sf => sf.Element.Mapplets)
            .FirstOrDefault(m => m.Name.GetName().Equals(mappletTransformationName, StringComparison.OrdinalIgnoreCase));

        // A mapplet that cannot be resolved counts as passive, which lets traversal continue
        // through it.
        if (mapplet is null)
        {
            return false;
        }

        return !mapplet.IsPassiveMapplet();
    }

    /// <summary>
    /// Creates a unique connector ID for tracking renamed fields.
    /// </summary>
    private static string GetConnectorId(InfPcConnector connector) =>
        $"{connector.FromInstance.GetName()}|{connector.FromInstanceType.GetName()}|{connector.FromField.GetName()}|" +
        $"{connector.ToInstance.GetName()}|{connector.ToInstanceType.GetName()}|{connector.ToField.GetName()}";
}
