/*
 * Builds, for each business-scalar input parameter, a deduplicated and ranked list of the
 * table/column places its value reaches. Several passes fill one dictionary of bindings keyed by
 * parameter name: direct predicate comparisons and assignments first, then, when variable flows
 * exist, filters and branch gates reached through resolved flow chains, and finally projections
 * onto written columns. The order of the passes matters. Branch-gate bindings are added only for
 * parameters no earlier pass bound, and projection bindings only for parameters without a column
 * binding. BuildRecord then turns each candidate's bucket into one record, using the anchor index
 * to put anchor-table bindings first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Builds the per-artifact parameter binding index by composing the existing
/// standalone passes: constant predicates whose compared value is a parameter,
/// parameter assignments, then — when the procedure's variable flow is
/// available — the flow chain's gates (filter gates pointing back at their
/// projected bindings through value identity) and value paths.
/// </summary>
[Export(typeof(ITestbedParameterBindingIndexBuilder))]
public sealed class TestbedParameterBindingIndexBuilder : ITestbedParameterBindingIndexBuilder
{
    /// <summary>
    /// Consulted only by BuildRecord, where bindings on anchor tables sort ahead of all others.
    /// </summary>
    private readonly ITestbedAnchorTableIndex anchorIndex;

    /// <summary>
    /// Creates the builder.
    /// </summary>
    /// <param name="anchorIndex">Probe anchor index used to order bindings.</param>
    [ImportingConstructor]
    public TestbedParameterBindingIndexBuilder(ITestbedAnchorTableIndex anchorIndex)
    {
        this.anchorIndex = anchorIndex;
    }

    /// <inheritdoc />
    public IReadOnlyList<ParameterBindingRecord>? Build(
        IReadOnlyList<ConstantPredicateRecord>? predicates,
        IReadOnlyList<AssignmentRecord>? assignments,
        IReadOnlyList<TestbedParameter>? parameters,
        IReadOnlySet<string> branchLinkedParameters,
        IReadOnlyList<VariableParameterFlowRecord>? variableFlows,
        IReadOnlySet<string> branchReferencedVariables,
        IReadOnlyCollection<string> variableWrites,
        IReadOnlyList<InsertTargetRecord>? insertTargets = null)
    {
        // The index is present only when the artifact has parameters, and an
        // empty list is never emitted.
        if (parameters == null || parameters.Count == 0) { return null; }

        // Bindings name business-scalar inputs only.
        IReadOnlyList<TestbedParameter> candidates =
            TestbedParameterCandidates.BusinessScalarInputs(parameters);
        // If no parameter survives the business-scalar filter, the result is null as well, never
        // an empty list.
        if (candidates.Count == 0) { return null; }

        // Maps a normalized name to the candidate's position so values from predicates,
        // assignments and flows can be matched. The indexer assignment does not throw on a
        // repeated key: if two candidates normalize to the same key, the later position wins.
        Dictionary<string, int> candidateByName =
            new(StringComparer.OrdinalIgnoreCase);
        for (int index = 0; index < candidates.Count; index++)
        {
            candidateByName[TestbedVariableNames.Normalize(candidates[index].Name)] = index;
        }

        // Keyed by the candidate's declared Name rather than its normalized form, because the
        // final loop looks up buckets by candidate.Name.
        Dictionary<string, List<ParameterBinding>> bindingsByParameter = new(StringComparer.OrdinalIgnoreCase);
        // The two direct passes run first so their bindings already exist when the flow and
        // projection passes check for earlier hits.
        CollectPredicateBindings(bindingsByParameter, predicates, candidates, candidateByName);
        CollectAssignmentBindings(bindingsByParameter, assignments, candidates, candidateByName);

        // Duplicates against the passes above are suppressed when the record
        // is built.
        IReadOnlyList<VariableParameterFlowRecord> resolvedFlows =
            variableFlows is { Count: > 0 }
                ? new VariableParameterFlowChain(variableFlows, variableWrites).Resolve()
                : Array.Empty<VariableParameterFlowRecord>();
        // resolvedFlows is also passed to the projection pass. When there are no flows it is
        // empty, so that pass can still bind insert columns that name a parameter directly.
        if (variableFlows is { Count: > 0 })
        {
            // Filter bindings must precede branch-gate bindings: the gate pass skips any parameter
            // whose bucket is already non-empty, and the projection pass that follows skips
            // parameters holding a column binding.
            AddFilterBindings(
                bindingsByParameter, predicates ?? Array.Empty<ConstantPredicateRecord>(),
                resolvedFlows, candidates, candidateByName);
            AddBranchGateBindings(
                bindingsByParameter, resolvedFlows, candidates, candidateByName, branchReferencedVariables);
        }

        // Projection bindings last, carried onto the targets that actually
        // write the bound table's column: the insert targets and the UPDATE SET
        // assignments.
        AddProjectionBindings(
            bindingsByParameter, assignments ?? Array.Empty<AssignmentRecord>(),
            insertTargets ?? Array.Empty<InsertTargetRecord>(),
            resolvedFlows, variableWrites, candidates, candidateByName);

        // Records follow the candidates' declaration order, not the order in which bindings were
        // found; candidates with no bucket are left out.
        List<ParameterBindingRecord> result = [];
        foreach (TestbedParameter candidate in candidates)
        {
            if (!bindingsByParameter.TryGetValue(candidate.Name, out List<ParameterBinding>? raw)) { continue; }
            result.Add(this.BuildRecord(candidate.Name, raw, branchLinkedParameters));
        }

        // An index whose candidates all went unbound is reported as null, like a missing index.
        return result.Count == 0 ? null : result;
    }

    private static void CollectPredicateBindings(
        Dictionary<string, List<ParameterBinding>> bindingsByParameter,
        IReadOnlyList<ConstantPredicateRecord>? predicates,
        IReadOnlyList<TestbedParameter> candidates,
        IReadOnlyDictionary<string, int> candidateByName)
    {
        if (predicates == null) { return; }

        foreach (ConstantPredicateRecord predicate in predicates)
        {
            IReadOnlyList<string>? values = predicate.Values;
            // A predicate with no values cannot name a parameter, so it is skipped.
            if (values == null || values.Count == 0) { continue; }

            for (int position = 0; position < values.Count; position++)
            {
                if (!candidateByName.TryGetValue(TestbedVariableNames.Normalize(values[position]), out int index))
                {
                    continue;
                }

                string parameterName = candidates[index].Name;
                ParameterBinding binding = new(predicate.Table, predicate.Column, predicate.Operator)
                {
                    PairedWith = PairedEndpoint(predicate.Operator, values, position),
                };
                Bucket(bindingsByParameter, parameterName).Add(binding);
            }
        }
    }

    /// <summary>
    /// Each assignment whose right-hand value names a candidate becomes an equality binding on the
    /// assigned table and column; other assignments are ignored here.
    /// </summary>
    private static void CollectAssignmentBindings(
        Dictionary<string, List<ParameterBinding>> bindingsByParameter,
        IReadOnlyList<AssignmentRecord>? assignments,
        IReadOnlyList<TestbedParameter> candidates,
        IReadOnlyDictionary<string, int> candidateByName)
    {
        if (assignments == null) { return; }

        foreach (AssignmentRecord assignment in assignments)
        {
            if (!candidateByName.TryGetValue(TestbedVariableNames.Normalize(assignment.Value), out int index))
            {
                continue;
            }

            string parameterName = candidates[index].Name;
            ParameterBinding binding = new(assignment.Table, assignment.Column, "=");
            Bucket(bindingsByParameter, parameterName).Add(binding);
        }
    }

    /// <summary>
    /// Handles predicates that compare against a variable instead of a parameter. Every predicate
    /// position holding a flow's variable is bound to every candidate that variable depends on, and
    /// the binding keeps the variable, transform and value kind.
    /// </summary>
    private static void AddFilterBindings(
        Dictionary<string, List<ParameterBinding>> bindingsByParameter,
        IReadOnlyList<ConstantPredicateRecord> predicates,
        IReadOnlyList<VariableParameterFlowRecord> variableFlows,
        IReadOnlyList<TestbedParameter> candidates,
        IReadOnlyDictionary<string, int> candidateByName)
    {
        Dictionary<string, List<(ConstantPredicateRecord Predicate, int Position)>> predicatesByValueName =
            IndexPredicatesByValueName(predicates);
        // When no predicate has any values, no flow can match, so the pass ends.
        if (predicatesByValueName.Count == 0) { return; }

        foreach (VariableParameterFlowRecord flow in OrderFlows(variableFlows))
        {
            if (!predicatesByValueName.TryGetValue(
                    TestbedVariableNames.Normalize(flow.Variable),
                    out List<(ConstantPredicateRecord Predicate, int Position)>? boundPredicates))
            {
                continue;
            }

            // Materialized because the same parameter list is walked once for each bound
            // predicate.
            List<string> flowParameters = FlowParameters(flow, candidates, candidateByName).ToList();
            if (flowParameters.Count == 0) { continue; }

            // The stored position lets PairedEndpoint find the opposite BETWEEN endpoint of that
            // exact occurrence.
            foreach ((ConstantPredicateRecord predicate, int position) in boundPredicates)
            {
                foreach (string parameterName in flowParameters)
                {
                    ParameterBinding binding = new(predicate.Table, predicate.Column, predicate.Operator)
                    {
                        PairedWith = PairedEndpoint(predicate.Operator, predicate.Values, position),
                        ViaVariable = flow.Variable,
                        Transform = flow.Transform,
                        ValueKind = flow.ValueKind,
                    };
                    Bucket(bindingsByParameter, parameterName).Add(binding);
                }
            }
        }
    }

    /// <summary>
    /// Groups every predicate value, normalized and matched without regard to case, with the
    /// predicates and positions where it appears. A predicate that uses the same name twice
    /// contributes two entries.
    /// </summary>
    private static Dictionary<string, List<(ConstantPredicateRecord Predicate, int Position)>>
        IndexPredicatesByValueName(IReadOnlyList<ConstantPredicateRecord> predicates)
    {
        Dictionary<string, List<(ConstantPredicateRecord, int)>> index = new(StringComparer.OrdinalIgnoreCase);
        foreach (ConstantPredicateRecord predicate in predicates)
        {
            IReadOnlyList<string>? values = predicate.Values;
            if (values == null) { continue; }

            for (int position = 0; position < values.Count; position++)
            {
                string key = TestbedVariableNames.Normalize(values[position]);
                if (!index.TryGetValue(key, out List<(ConstantPredicateRecord, int)>? bucket))
                {
                    bucket = [];
                    index[key] = bucket;
                }

                bucket.Add((predicate, position));
            }
        }

        return index;
    }

    /// <summary>
    /// Records variables that steer branches as bindings with no table, column or operator, so a
    /// parameter reaching only a branch condition still gets an entry.
    /// </summary>
    private static void AddBranchGateBindings(
        Dictionary<string, List<ParameterBinding>> bindingsByParameter,
        IReadOnlyList<VariableParameterFlowRecord> variableFlows,
        IReadOnlyList<TestbedParameter> candidates,
        IReadOnlyDictionary<string, int> candidateByName,
        IReadOnlySet<string> branchReferencedVariables)
    {
        // When no variable is referenced by a branch, there is nothing to link.
        if (branchReferencedVariables.Count == 0) { return; }

        // Normalizing the set once allows each flow variable to be checked with a single lookup.
        HashSet<string> referenced = new(StringComparer.OrdinalIgnoreCase);
        foreach (string variable in branchReferencedVariables)
        {
            referenced.Add(TestbedVariableNames.Normalize(variable));
        }

        foreach (VariableParameterFlowRecord flow in OrderFlows(variableFlows))
        {
            if (!referenced.Contains(TestbedVariableNames.Normalize(flow.Variable))) { continue; }
            foreach (string parameterName in FlowParameters(flow, candidates, candidateByName))
            {
                // A name with any filter hit already carries restrictive
                // bindings; only branch-only targets need the variable itself.
                if (bindingsByParameter.TryGetValue(parameterName, out List<ParameterBinding>? existing) && existing.Count > 0)
                {
                    // The check also sees gate bindings added earlier in this same loop, so each
                    // parameter receives at most one gate binding, taken from the first matching
                    // flow in OrderFlows order.
                    continue;
                }

                ParameterBinding binding = new(null, null, null)
                {
                    ViaVariable = flow.Variable,
                    Transform = flow.Transform,
                    ValueKind = flow.ValueKind,
                };
                Bucket(bindingsByParameter, parameterName).Add(binding);
            }
        }
    }

    /// <summary>
    /// Follows values into the columns the routine itself writes. An insert source that is an
    /// unwritten candidate binds that candidate directly. Otherwise a variable carried by exactly
    /// one flow and written exactly once passes the binding on to the parameters it depends on.
    /// </summary>
    private static void AddProjectionBindings(
        Dictionary<string, List<ParameterBinding>> bindingsByParameter,
        IReadOnlyList<AssignmentRecord> assignments,
        IReadOnlyList<InsertTargetRecord> insertTargets,
        IReadOnlyList<VariableParameterFlowRecord> variableFlows,
        IReadOnlyCollection<string> variableWrites,
        IReadOnlyList<TestbedParameter> candidates,
        IReadOnlyDictionary<string, int> candidateByName)
    {
        // With no insert targets and no assignments there are no columns to project onto.
        if (insertTargets.Count == 0 && assignments.Count == 0) { return; }

        // Own writes: the insert target columns, then the UPDATE SET assignments.
        IEnumerable<(string Table, string Column, string Value, bool IsInsert)> writes = insertTargets
            .SelectMany(target => target.Columns.Select(
                mapping => (Table: target.TargetTable, Column: mapping.TargetColumn, Value: mapping.SourceColumn, IsInsert: true)))
            .Concat(assignments.Select(
                assignment => (Table: assignment.Table, Column: assignment.Column, Value: assignment.Value, IsInsert: false)))
            .Where(write => !string.IsNullOrEmpty(write.Table)
                            && !string.IsNullOrEmpty(write.Column)
                            && !string.IsNullOrEmpty(write.Value));

        // Write counts are the textual ones from the scan. Built once, not per bind.
        Dictionary<string, int> writeCount = variableWrites
            .GroupBy(TestbedVariableNames.Normalize, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(group => group.Key, group => group.Count(), StringComparer.OrdinalIgnoreCase);
        // Returns 0 for a name that never appears in variableWrites.
        int CountOf(string name) => writeCount.GetValueOrDefault(TestbedVariableNames.Normalize(name));

        // Only candidates that are never written can stand as a projected insert source. Keys are
        // raw names, and because BusinessScalarInputs removes duplicate names ignoring case,
        // ToDictionary cannot meet a duplicate key.
        Dictionary<string, TestbedParameter> candidateByEntityName = candidates
            .Where(candidate => CountOf(candidate.Name) == 0)
            .ToDictionary(candidate => candidate.Name, StringComparer.OrdinalIgnoreCase);
        // Keyed by the raw flow variable, not its normalized form, so a write value matches only
        // when it is spelled the same apart from case.
        Dictionary<string, List<VariableParameterFlowRecord>> flowsByVariable = OrderFlows(variableFlows)
            .GroupBy(flow => flow.Variable, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(group => group.Key, group => group.ToList(), StringComparer.OrdinalIgnoreCase);

        // Parameters that already carry a column binding get no projection copy.
        HashSet<string> alreadyBound = new(
            bindingsByParameter
                .Where(entry => entry.Value.Any(binding => binding.Column != null))
                .Select(entry => entry.Key),
            StringComparer.OrdinalIgnoreCase);
        // alreadyBound is fixed before the loop, so a parameter can collect projection bindings
        // from several writes in this pass.
        foreach ((string table, string column, string rawValue, bool isInsert) in writes)
        {
            string value = rawValue.Trim();
            // Only insert columns take the direct-parameter route; SET assignments with a
            // parameter value were already bound by CollectAssignmentBindings.
            if (isInsert
                && candidateByEntityName.TryGetValue(value, out TestbedParameter? entityCandidate)
                && !alreadyBound.Contains(entityCandidate.Name))
            {
                Bucket(bindingsByParameter, entityCandidate.Name).Add(
                    new ParameterBinding(table, column, "=")
                    {
                        ValueKind = "projection",
                    });
                // A direct match does not also go down the flow route.
                continue;
            }

            // Only a variable carried by a single flow and written once is
            // projected through to its parameters.
            if (!flowsByVariable.TryGetValue(value, out List<VariableParameterFlowRecord>? carriedBy)
                || carriedBy.Count != 1
                || CountOf(value) != 1)
            {
                // For example, a variable that appears in two flows, or is assigned twice in the
                // text, is dropped, because its written value cannot be traced to one chain.
                continue;
            }

            // Because of the check above, this loop runs for exactly one flow.
            foreach (VariableParameterFlowRecord flow in carriedBy)
            {
                foreach (string parameterName in FlowParameters(flow, candidates, candidateByName)
                             .Where(name => !alreadyBound.Contains(name)))
                {
                    Bucket(bindingsByParameter, parameterName).Add(
                        new ParameterBinding(table, column, "=")
                        {
                            ViaVariable = flow.Variable,
                            Transform = flow.Transform,
                            ValueKind = flow.ValueKind,
                        });
                }
            }
        }
    }

    /// <summary>
    /// Lazily yields each distinct candidate among the flow's DependsOn entries, in DependsOn
    /// order; ancestors that are not candidates are skipped.
    /// </summary>
    private static IEnumerable<string> FlowParameters(
        VariableParameterFlowRecord flow,
        IReadOnlyList<TestbedParameter> candidates,
        IReadOnlyDictionary<string, int> candidateByName)
    {
        HashSet<string> seen = new(StringComparer.OrdinalIgnoreCase);
        foreach (string ancestor in flow.DependsOn)
        {
            if (candidateByName.TryGetValue(TestbedVariableNames.Normalize(ancestor), out int index)
                && seen.Add(candidates[index].Name))
            {
                yield return candidates[index].Name;
            }
        }
    }

    /// <summary>
    /// Sorts by ordinal variable, value kind and rendered value so later passes see flows in a
    /// fixed order whatever the input order. OrderBy is stable, so flows that tie on all three keys
    /// keep their input order.
    /// </summary>
    private static IEnumerable<VariableParameterFlowRecord> OrderFlows(
        IReadOnlyList<VariableParameterFlowRecord> flows)
        => flows
            .OrderBy(flow => flow.Variable, StringComparer.Ordinal)
            .ThenBy(flow => flow.ValueKind, StringComparer.Ordinal)
            .ThenBy(flow => flow.RenderedValue, StringComparer.Ordinal);

    private static string? PairedEndpoint(string? @operator, IReadOnlyList<string> values, int index)
    {
        if (values.Count != 2) { return null; }
        string normalized = @operator?.Trim().ToUpperInvariant() ?? string.Empty;
        return normalized is "BETWEEN" or "NOT BETWEEN" ? values[1 - index] : null;
    }

    /// <summary>
    /// The declaration order is the sort key in BuildRecord, so Point bindings (0) come before
    /// Range, Pattern, Set and Exclusion (4).
    /// </summary>
    private enum BindingClass { Point, Range, Pattern, Set, Exclusion }

    /// <summary>
    /// Any operator not listed, including "&lt;&gt;", "!=" and the null operator of branch-gate
    /// bindings, falls into Exclusion and sorts last within its anchor group.
    /// </summary>
    private static BindingClass Classify(string? @operator)
    {
        string op = @operator?.Trim().ToUpperInvariant() ?? string.Empty;
        return op switch
        {
            "=" => BindingClass.Point,
            "<=" or ">=" or "BETWEEN" or "NOT BETWEEN" or "<" or ">" => BindingClass.Range,
            "LIKE" or "NOT LIKE" => BindingClass.Pattern,
            "IN" or "NOT IN" => BindingClass.Set,
            _ => BindingClass.Exclusion,
        };
    }

    /// <summary>
    /// Defines binding identity for deduplication. Transform, ValueKind and Rank are not part of
    /// the key, and null members become empty segments.
    /// </summary>
    private static string BindingKey(ParameterBinding binding)
        => string.Join(
            "|",
            [binding.Table, binding.Column, binding.Operator, binding.PairedWith, binding.ViaVariable]);

    /// <summary>
    /// A contradiction flag, not a narrowing: the rank puts the point equality
    /// first while every sibling applies its range unchanged.
    /// </summary>
    private static string? Conflict(IReadOnlyList<ParameterBinding> bindings)
    {
        bool point = false;
        bool range = false;
        foreach (ParameterBinding binding in bindings)
        {
            // Only direct bindings count. Via-variable bindings are skipped, while entity
            // projections (null ViaVariable, "=") count as points. A direct "=" together with a
            // direct ">=" gives "point_vs_range".
            if (binding.ViaVariable != null) { continue; }
            switch (Classify(binding.Operator))
            {
                case BindingClass.Point:
                    point = true;
                    break;
                case BindingClass.Range:
                    range = true;
                    break;
            }
        }

        return point && range ? "point_vs_range" : null;
    }

    /// <summary>
    /// Gets the parameter's list, creating and storing an empty one first if it is missing.
    /// </summary>
    private static List<ParameterBinding> Bucket(
        Dictionary<string, List<ParameterBinding>> bindingsByParameter, string parameterName)
    {
        if (!bindingsByParameter.TryGetValue(parameterName, out List<ParameterBinding>? bucket))
        {
            bucket = [];
            bindingsByParameter[parameterName] = bucket;
        }

        return bucket;
    }

    /// <summary>
    /// Duplicates collapse to the first binding in pass order, so a direct binding outranks a later
    /// copy with the same key. Sorting then puts anchor tables first (OrderByDescending puts true
    /// before false; a null table is never an anchor), then binding class, then ordinal text fields
    /// for a stable order.
    /// </summary>
    private ParameterBindingRecord BuildRecord(
        string parameterName, List<ParameterBinding> raw, IReadOnlySet<string> branchLinkedParameters)
    {
        List<ParameterBinding> ordered = raw
            .GroupBy(BindingKey, StringComparer.OrdinalIgnoreCase)
            .Select(group => group.First())
            .OrderByDescending(binding => binding.Table != null && this.anchorIndex.IsAnchor(binding.Table))
            .ThenBy(binding => (int)Classify(binding.Operator))
            .ThenBy(binding => binding.Table, StringComparer.Ordinal)
            .ThenBy(binding => binding.Column, StringComparer.Ordinal)
            .ThenBy(binding => binding.Operator, StringComparer.Ordinal)
            .ThenBy(binding => binding.PairedWith, StringComparer.Ordinal)
            .ThenBy(binding => binding.ViaVariable, StringComparer.Ordinal)
            .ToList();

        // Ranks are 1-based and follow the sorted order.
        List<ParameterBinding> emitted = new(ordered.Count);
        for (int index = 0; index < ordered.Count; index++)
        {
            // `rank` counts alternatives; a record with exactly one carries no rank.
            emitted.Add(ordered.Count > 1 ? ordered[index] with { Rank = index + 1 } : ordered[index]);
        }

        // The conflict is judged on the deduplicated list, and branch linkage uses the membership
        // test of the caller's set.
        return new ParameterBindingRecord(parameterName, emitted)
        {
            Conflict = Conflict(ordered),
            BranchLinked = branchLinkedParameters.Contains(parameterName),
        };
    }
}
