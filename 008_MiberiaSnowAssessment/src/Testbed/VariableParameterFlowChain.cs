/*
 * Folds earlier single-definition variable flows into the transforms of later flows that read
 * them, so each flow's transform reads further-upstream parameters directly. The constructor picks
 * which variables may be folded. Resolve composes every flow in input order. Compose recurses
 * through prerequisites and caches each result, so a shared prerequisite is composed only once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>Composes transparent parameter transforms before exact-width mock workloads are selected.</summary>
public sealed class VariableParameterFlowChain
{
    private readonly IReadOnlyList<VariableParameterFlowRecord> flows;
    /// <summary>
    /// Holds only variables with exactly one flow whose normalized name also appears exactly once
    /// in the writes; other variables are never folded.
    /// </summary>
    private readonly Dictionary<string, VariableParameterFlowRecord> soleFlowByVariable;
    /// <summary>
    /// Keyed by reference because records compare by value, so equal but distinct records each get
    /// their own entry.
    /// </summary>
    private readonly Dictionary<VariableParameterFlowRecord, VariableParameterFlowRecord> composedByFlow = new(ReferenceEqualityComparer.Instance);

    /// <summary>Creates a flow resolver from source order and known table-written variables.</summary>
    public VariableParameterFlowChain(IReadOnlyList<VariableParameterFlowRecord> flows,
        IReadOnlyCollection<string> variableWrites)
    {
        this.flows = flows;
        var writtenOnce = variableWrites.GroupBy(TestbedVariableNames.Normalize, StringComparer.OrdinalIgnoreCase)
            .Where(group => group.Count() == 1).Select(group => group.Key).ToHashSet(StringComparer.OrdinalIgnoreCase);
        soleFlowByVariable = flows.GroupBy(flow => flow.Variable, StringComparer.OrdinalIgnoreCase)
            .Where(group => group.Count() == 1 && writtenOnce.Contains(TestbedVariableNames.Normalize(group.Key)))
            .ToDictionary(group => group.Key, group => group.Single(), StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>Returns all flows with transparent prerequisite chains folded into their transform.</summary>
    public IReadOnlyList<VariableParameterFlowRecord> Resolve() => flows.Select(Compose).ToList();

    /// <summary>
    /// Returns how deep the deepest read of the variable sits, counting the reading node as 1;
    /// returns 0 if the variable is never read. For f(g(x)) reading x, this returns 3.
    /// </summary>
    private static int DeepestRead(ValueNode node, string variable)
    {
        if (node.Kind == "parameter" && string.Equals(node.Parameter, variable, StringComparison.OrdinalIgnoreCase)) return 1;
        var inner = (node.Args ?? System.Array.Empty<ValueNode>()).Select(arg => DeepestRead(arg, variable)).DefaultIfEmpty(0).Max();
        return inner == 0 ? 0 : inner + 1;
    }

    /// <summary>
    /// Replaces a whole parameter node with the prerequisite's transform, and rebuilds only the
    /// nodes that have arguments.
    /// </summary>
    private static ValueNode Substitute(ValueNode node, IReadOnlyDictionary<string, VariableParameterFlowRecord> inner) =>
        node.Kind == "parameter" && node.Parameter != null && inner.TryGetValue(node.Parameter, out var replacement) ? replacement.Transform :
            node.Args == null ? node : node.WithArgs(node.Args.Select(arg => Substitute(arg, inner)).ToList());

    private VariableParameterFlowRecord Compose(VariableParameterFlowRecord flow)
    {
        if (composedByFlow.TryGetValue(flow, out var composed)) return composed;
        var inner = new Dictionary<string, VariableParameterFlowRecord>(StringComparer.OrdinalIgnoreCase);
        foreach (var dependency in flow.DependsOn)
        {
            // Only prerequisites with a lower Sequence are folded, so each recursive call goes
            // strictly earlier and the recursion cannot cycle.
            if (!soleFlowByVariable.TryGetValue(dependency, out var dependencyFlow) || dependencyFlow.Sequence >= flow.Sequence) continue;
            var foldedPrerequisite = Compose(dependencyFlow);
            // Keeps the read depth minus one, plus the prerequisite's height, at 24 or less; a
            // read at depth 3 admits heights up to 22.
            if (foldedPrerequisite.ValueKind == "parameter_expression" &&
                DeepestRead(flow.Transform, dependency) - 1 + foldedPrerequisite.Transform.Height <= 24)
                inner[dependency] = foldedPrerequisite;
        }
        var result = flow;
        // Folded dependencies are replaced by their prerequisites' own dependencies, deduplicated
        // ignoring case and sorted ordinally.
        if (inner.Count > 0)
            result = flow with
            {
                Transform = Substitute(flow.Transform, inner),
                DependsOn = flow.DependsOn.Where(dependency => !inner.ContainsKey(dependency)).Concat(inner.Values.SelectMany(static dependencyFlow => dependencyFlow.DependsOn))
                    .Distinct(StringComparer.OrdinalIgnoreCase).OrderBy(static dependency => dependency, StringComparer.Ordinal).ToList()
            };
        composedByFlow[flow] = result;
        return result;
    }
}
