/*
 * Builds the testbed model for one procedure or function by merging its mined query surface with
 * its stored mining record. BindRoutine enriches the parameters in a fixed order: call-site
 * observed values, then null substitutions, then ranges and joint constraints. It then stamps
 * branch links on predicates, builds bindings through the injected builder and appends column
 * bindings from call sites. Build then inherits bindings from callees that the parameters are
 * forwarded to, re-binding each callee recursively with a per-build visiting set that stops
 * cycles. It finishes with coverage counts, forward annotations and an overload diagnostic.
 * Subclasses supply only ObjectType.
 */
using System.Globalization;
using Miberia.Snow.Assessment.Providers;
using Miberia.Snow.Assessment.Testbed.Models;
using PredicateDiagnostic = Snowflake.SnowConvert.Testbed.Contracts.PredicateDiagnostic;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Builds testbed artifacts for procedure or function objects, including overload diagnostics and forwarded parameter enrichment.
/// </summary>
public abstract class TestbedRoutineArtifactBuilder : ITestbedObjectArtifactBuilder
{
    /// <summary>
    /// Reason code on the single diagnostic BuildDiagnostics emits when the call argument index
    /// reports this object as overloaded.
    /// </summary>
    private const string UnresolvedOverloadReason = "unresolved_overload";
    /// <summary>
    /// All collaborators are assigned once by the constructor and only read afterwards, so one
    /// builder can serve many Build calls without shared mutable state.
    /// </summary>
    private readonly ITestbedQuerySurfaceBuilder querySurfaceBuilder;
    private readonly ITestbedMiningStore store;
    private readonly ITestbedParameterBindingIndexBuilder bindingIndexBuilder;
    private readonly ITestbedBranchParameterIndex branchParameterIndex;
    /// <summary>
    /// Used in three ways: For lists the call arguments aimed at an object, ResolveCallee turns a
    /// forward's target into an object id, and IsOverloaded drives the diagnostic.
    /// </summary>
    private readonly ITestbedCallArgumentIndex callArgumentIndex;

    /// <summary>
    /// Initializes a new instance of the <see cref="TestbedRoutineArtifactBuilder"/> class with the provided dependencies.
    /// </summary>
    /// <param name="querySurfaceBuilder">Builds query surface artifacts for the target object.</param>
    /// <param name="store">Stores and retrieves mining state.</param>
    /// <param name="bindingIndexBuilder">Builds parameter binding indexes.</param>
    /// <param name="branchParameterIndex">Collects branch-related parameter names.</param>
    /// <param name="callArgumentIndex">Resolves call arguments and overloads.</param>
    protected TestbedRoutineArtifactBuilder(
        ITestbedQuerySurfaceBuilder querySurfaceBuilder,
        ITestbedMiningStore store,
        ITestbedParameterBindingIndexBuilder bindingIndexBuilder,
        ITestbedBranchParameterIndex branchParameterIndex,
        ITestbedCallArgumentIndex callArgumentIndex)
    {
        this.querySurfaceBuilder = querySurfaceBuilder;
        this.store = store;
        this.bindingIndexBuilder = bindingIndexBuilder;
        this.branchParameterIndex = branchParameterIndex;
        this.callArgumentIndex = callArgumentIndex;
    }

    /// <summary>
    /// The object type written on every routine this builder produces.
    /// </summary>
    public abstract string ObjectType { get; }

    /// <inheritdoc />
    public ITestbedObjectModel? Build(ICodeUnitItem item)
    {
        // BindRoutine yields null only when there is neither a query surface nor mined parameters,
        // and then no model is produced for the item.
        BoundRoutine? routine = BindRoutine(item.ObjectId);
        if (routine is null)
        {
            return null;
        }

        // Seeded with the object itself, so a forward chain that leads back here is skipped
        // instead of binding forever; the comparer treats ids differing only in case as one.
        var visiting = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { item.ObjectId };
        // Coverage is counted over this merged list, so parameters that only a callee constrains
        // are included in the totals.
        IReadOnlyList<ParameterBindingRecord>? bindings = InheritForwardedBindings(routine, visiting);
        TestbedParameterCoverage? coverage = BuildCoverage(bindings);

        // Surface collections fall back to empty arrays, so a routine known only from its record
        // still gets a model; InsertTargets stays null in that case.
        return new TestbedRoutineObject(
            item.ObjectId,
            ObjectType,
            routine.Surface?.Branches ?? Array.Empty<BranchRecord>(),
            routine.Predicates,
            routine.Surface?.Edges ?? Array.Empty<JoinEdgeRecord>(),
            routine.Surface?.Assignments ?? Array.Empty<AssignmentRecord>(),
            routine.Surface?.SemiAnti ?? Array.Empty<SemiAntiRecord>())
        {
            InsertTargets = routine.Surface?.InsertTargets,
            Parameters = EnrichForwards(routine),
            ParameterBindings = bindings,
            ParameterCoverage = coverage,
            Diagnostics = BuildDiagnostics(item.ObjectId, callArgumentIndex),
            JointConstraints = routine.JointConstraints
        };
    }

    /// <summary>
    /// Computes one object's bound view without following forwards; InheritForwardedBindings also
    /// calls it for each callee, which rebuilds that callee from the surface builder and store on
    /// every visit.
    /// </summary>
    private BoundRoutine? BindRoutine(string objectId)
    {
        TestbedQuerySurface? surface = querySurfaceBuilder.Build(objectId);
        // A failed lookup becomes a null record, and parameters then stay null, so a surface-only
        // routine passes through every parameter enrichment below unchanged.
        MiningObjectRecord? record = store.TryGet(objectId, out MiningObjectRecord? stored) ? stored : null;
        IReadOnlyList<TestbedParameter>? parameters = record?.Parameters;
        if (surface is null && parameters is null)
        {
            return null;
        }

        // Each enrichment returns a new list of with-copies, and ranges resolve names against
        // parameters that already carry observed values and null substitutions.
        parameters = EnrichObservedValues(parameters, objectId, callArgumentIndex);

        parameters = EnrichNullSubstitutions(parameters, record);

        (parameters, IReadOnlyList<TestbedJointConstraint>? jointConstraints) = ApplyParameterRanges(parameters, record);

        // Kept null rather than empty when there are no flows, which lets
        // AugmentBranchLinkedParameters return early.
        List<VariableParameterFlowRecord>? variableFlows = record is not null && !record.VariableParameterFlows.IsEmpty
            ? record.VariableParameterFlows.ToList()
            : null;
        // Receives null when no surface was mined.
        IReadOnlySet<string> branchDerived = branchParameterIndex.Collect(surface?.Branches);
        // The widened set adds parameters that feed branch-referenced variables; the binding
        // builder receives both this set and the unwidened branchDerived set.
        IReadOnlySet<string> branchLinked = AugmentBranchLinkedParameters(branchDerived, variableFlows, parameters);

        // Stamping runs before the binding index is built, so the builder sees each predicate's
        // branch-linked flag.
        IReadOnlyList<ConstantPredicateRecord> predicates = StampBranchLinked(
            surface?.Predicates ?? Array.Empty<ConstantPredicateRecord>(), parameters, branchLinked);

        // VariableWrites falls back to an empty list when there is no record.
        IReadOnlyList<ParameterBindingRecord>? bindings = bindingIndexBuilder.Build(
            predicates,
            surface?.Assignments ?? Array.Empty<AssignmentRecord>(),
            parameters,
            branchLinked,
            variableFlows,
            branchDerived,
            record?.VariableWrites.ToList() ?? [],
            surface?.InsertTargets);
        // Call-site column bindings are appended after the body-derived ones, so a parameter's own
        // use in the body stays first.
        bindings = EnrichCallSiteBindings(bindings, parameters, objectId, callArgumentIndex);

        // Bindings here exclude anything inherited from callees; Build adds those afterwards.
        return new BoundRoutine(surface, record, parameters, jointConstraints, predicates, bindings);
    }

    /// <summary>
    /// One routine's full testbed view, computed by <see cref="BindRoutine"/>.
    /// </summary>
    /// <param name="Surface">Mined query surface, when one exists.</param>
    /// <param name="Record">Mined metadata record, when one exists.</param>
    /// <param name="Parameters">
    /// Parameters with observed values, ranges, and null substitutions applied.
    /// </param>
    /// <param name="JointConstraints">Cross-parameter constraints derived from range sites.</param>
    /// <param name="Predicates">Predicates stamped with branch-linked flags.</param>
    /// <param name="Bindings">Parameter bindings, after call-site enrichment and before inheritance.</param>
    private sealed record BoundRoutine(
        TestbedQuerySurface? Surface,
        MiningObjectRecord? Record,
        IReadOnlyList<TestbedParameter>? Parameters,
        IReadOnlyList<TestbedJointConstraint>? JointConstraints,
        IReadOnlyList<ConstantPredicateRecord> Predicates,
        IReadOnlyList<ParameterBindingRecord>? Bindings);

    /// <summary>
    /// Adds the bindings a forwarded parameter receives inside its callee to the caller's own parameter.
    /// </summary>
    /// <remarks>
    /// Both sides run through the parameter the callee declares, by name, then by position.
    /// </remarks>
    /// <param name="routine">The caller's bound view, with its body-derived bindings.</param>
    /// <param name="visiting">Callees already on the path, guarding recursion.</param>
    private IReadOnlyList<ParameterBindingRecord>? InheritForwardedBindings(
        BoundRoutine routine,
        HashSet<string> visiting)
    {
        IReadOnlyList<ParameterBindingRecord>? body = routine.Bindings;
        IReadOnlyList<TestbedParameter>? parameters = routine.Parameters;
        // With no parameters, no record or no forwards there is nothing to inherit, so the body
        // bindings return as they are, null included.
        if (parameters is null || routine.Record is null || routine.Record.ForwardedParameters.IsEmpty)
        {
            return body;
        }

        // Grouped by resolved callee rather than recomputed per forward.
        var byCallee = new SortedDictionary<string, List<ForwardedParameterRef>>(StringComparer.OrdinalIgnoreCase);
        foreach (ForwardedParameterRef forward in routine.Record.ForwardedParameters)
        {
            // Forwards whose callee doesn't resolve, or whose callee is already on the current
            // path, are dropped; this is what ends recursion when A forwards to B and B forwards
            // back to A.
            string? calleeId = callArgumentIndex.ResolveCallee(forward.TargetProcedure);
            if (calleeId is null || visiting.Contains(calleeId))
            {
                continue;
            }

            // The SortedDictionary walks callees in case-insensitive order, which fixes the order
            // in which their bindings are merged.
            if (!byCallee.TryGetValue(calleeId, out List<ForwardedParameterRef>? sources))
            {
                sources = new List<ForwardedParameterRef>();
                byCallee[calleeId] = sources;
            }

            sources.Add(forward);
        }

        // Works on a copy so the routine's own binding list is left untouched.
        List<ParameterBindingRecord> merged = (body ?? Array.Empty<ParameterBindingRecord>()).ToList();
        foreach ((string calleeId, List<ForwardedParameterRef> links) in byCallee)
        {
            // The callee is bound in full, including its own call-site enrichment, before its
            // forwards are followed.
            BoundRoutine? callee = BindRoutine(calleeId);
            IReadOnlyList<TestbedParameter>? calleeParameters = callee?.Parameters;
            if (calleeParameters is null)
            {
                continue;
            }

            // The callee is marked only while recursing into it and unmarked afterwards, so only
            // ancestors block a visit; two sibling callees can each reach the same routine.
            visiting.Add(calleeId);
            // callee is non-null here, because a null callee leaves calleeParameters null and the
            // loop continues above.
            IReadOnlyList<ParameterBindingRecord>? inherited = InheritForwardedBindings(callee!, visiting);
            visiting.Remove(calleeId);
            if (inherited is null)
            {
                continue;
            }

            var renamesByCalleeTarget = new List<(TestbedParameter CallerParameter, TestbedParameter CalleeTargetParameter)>();
            foreach (ForwardedParameterRef forward in links)
            {
                // A forward whose source name isn't one of the caller's declared parameters
                // contributes nothing.
                TestbedParameter? declared = FindParameter(parameters, forward.SourceName);
                if (declared is null)
                {
                    continue;
                }

                // The callee-side parameter is found by name when the forward carries one,
                // otherwise by position.
                TestbedParameter? target = BoundParameter(calleeParameters, forward);
                if (target is not null)
                {
                    renamesByCalleeTarget.Add((declared, target));
                }
            }

            // The caller's declared order first, then the callee's.
            List<(TestbedParameter CallerParameter, TestbedParameter CalleeTargetParameter)> orderedLinks = renamesByCalleeTarget
                .OrderBy(link => IndexOf(parameters, link.CallerParameter))
                .ThenBy(link => IndexOf(calleeParameters, link.CalleeTargetParameter))
                .ToList();

            // Used to rewrite PairedWith endpoints; if caller a feeds callee p1 and caller b feeds
            // p2, a p1 binding paired with p2 becomes paired with b.
            IReadOnlyDictionary<string, string> calleeNamesByTarget = CallerNamesByTarget(orderedLinks.Select(link => (link.CalleeTargetParameter.Name, link.CallerParameter.Name)));

            foreach ((TestbedParameter callerParameter, TestbedParameter calleeTargetParameter) in orderedLinks)
            {
                // Only the first inherited record for the target parameter is used, matched
                // ignoring case and leading @ or : characters.
                ParameterBindingRecord? source = inherited.FirstOrDefault(record => NameEquals(record.Parameter, calleeTargetParameter.Name));
                if (source is null)
                {
                    continue;
                }

                // Only PairedWith is rewritten, and unmapped endpoints keep their callee-side
                // names; every other field is copied from the callee's binding.
                var inheritedBindings = source.Bindings
                    .Select(binding => binding with { PairedWith = RenameEndpoint(binding.PairedWith, calleeNamesByTarget) })
                    .ToList();
                // When two caller parameters forward to the same target, each of them receives
                // that target's bindings.
                MergeInherited(merged, callerParameter.Name, inheritedBindings);
            }
        }

        // Falls back to body only when nothing was merged, returning null or an empty list exactly
        // as the body had it.
        return merged.Count > 0 ? merged : body;
    }

    /// <summary>
    /// Appends a parameter's inherited bindings, leaving body-derived ones ahead of them so
    /// a parameter's direct use stays the lead binding. Creates the record when the callee
    /// is the first thing that constrains a parameter the body never names.
    /// </summary>
    private static void MergeInherited(List<ParameterBindingRecord> merged, string parameterName, List<ParameterBinding> inherited)
    {
        // Lookup ignores case and leading @ or : characters, like every other name match here.
        int existingIndex = merged.FindIndex(record => NameEquals(record.Parameter, parameterName));
        if (existingIndex < 0)
        {
            // A parameter known only through a callee is marked not branch linked, so
            // BuildCoverage counts it as unlinked.
            merged.Add(new ParameterBindingRecord(parameterName, inherited) { BranchLinked = false });
            return;
        }

        var combined = new List<ParameterBinding>(merged[existingIndex].Bindings);
        foreach (ParameterBinding candidate in inherited)
        {
            // Inherited bindings lose their rank, and a candidate is skipped when the list already
            // holds it either with its rank or without. This relies on the record's value
            // equality, so a second inherited copy differing only in rank is also skipped.
            ParameterBinding rankless = candidate with { Rank = null };
            if (!combined.Contains(candidate) && !combined.Contains(rankless))
            {
                combined.Add(rankless);
            }
        }

        // The record is replaced with a copy, not mutated, because records in the list may be
        // shared with the body list.
        merged[existingIndex] = merged[existingIndex] with { Bindings = combined };
    }

    /// <summary>
    /// A caller name for each target the forwards could be renamed to, or nothing when two forwards
    /// want the same target under different names.
    /// </summary>
    /// <remarks>
    /// Two forwards naming one target under different caller names leaves the rename ambiguous, so
    /// those targets are dropped rather than arbitrarily renamed to whichever sorted first.
    /// </remarks>
    private static IReadOnlyDictionary<string, string> CallerNamesByTarget(IEnumerable<(string TargetName, string CallerName)> links)
    {
        var renames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var ambiguous = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach ((string targetName, string callerName) in links)
        {
            // Prefixes are stripped so that "@p", ":p" and "p" share one key.
            string key = targetName.TrimStart('@', ':');
            // Repeating the same caller name for a target doesn't count as ambiguous; only a
            // different name does.
            if (renames.TryGetValue(key, out string? existing) && !NameEquals(existing, callerName))
            {
                ambiguous.Add(key);
                continue;
            }

            renames[key] = callerName;
        }

        // Keys are removed after the loop, so a later link can't re-add a target that was already
        // found ambiguous.
        foreach (string key in ambiguous)
        {
            renames.Remove(key);
        }

        return renames;
    }

    /// <summary>
    /// A constraint endpoint renamed into the caller's language, or <c>null</c> when there is no
    /// endpoint.
    /// Unchanged rather than dropped when there's no mapping.
    /// </summary>
    private static string? RenameEndpoint(string? endpoint, IReadOnlyDictionary<string, string> renames)
    {
        if (endpoint is null)
        {
            return null;
        }

        // The lookup uses the stripped endpoint, but an unmapped endpoint comes back with its
        // original prefix.
        return renames.TryGetValue(endpoint.TrimStart('@', ':'), out string? renamed) ? renamed : endpoint;
    }

    private static TestbedParameter? FindParameter(IReadOnlyList<TestbedParameter> parameters, string name)
    {
        // Returns the first match in declared order.
        return parameters.FirstOrDefault(parameter => NameEquals(name, parameter.Name));
    }

    /// <summary>
    /// The position of a parameter by reference, or the list's count when it isn't there.
    /// </summary>
    private static int IndexOf(IReadOnlyList<TestbedParameter> parameters, TestbedParameter parameter)
    {
        // Compares by reference, not by value equality, so the position found is that of the exact
        // instance taken from this list; the Count fallback sorts missing entries last.
        for (int index = 0; index < parameters.Count; index++)
        {
            if (ReferenceEquals(parameters[index], parameter))
            {
                return index;
            }
        }

        return parameters.Count;
    }

    /// <summary>
    /// Stamps each parameter with the callees it is forwarded to, ordered for stable output.
    /// </summary>
    private IReadOnlyList<TestbedParameter>? EnrichForwards(BoundRoutine routine)
    {
        IReadOnlyList<TestbedParameter>? parameters = routine.Parameters;
        if (parameters is null || routine.Record is null || routine.Record.ForwardedParameters.IsEmpty)
        {
            return routine.Parameters;
        }

        // Keyed by instance, which works because FindParameter returns elements of the same list
        // that the loop below walks.
        var forwards = new Dictionary<TestbedParameter, SortedSet<TestbedParameterForward>>(ReferenceEqualityComparer.Instance);
        foreach (ForwardedParameterRef record in routine.Record.ForwardedParameters)
        {
            TestbedParameter? parameter = FindParameter(parameters, record.SourceName);
            if (parameter is null)
            {
                continue;
            }

            // Forward returns null to skip a record, but an unresolved callee still yields an
            // entry marked not resolved.
            TestbedParameterForward? forward = Forward(record);
            if (forward is null)
            {
                continue;
            }

            if (!forwards.TryGetValue(parameter, out SortedSet<TestbedParameterForward>? group))
            {
                // ForwardOrder both sorts and deduplicates: entries equal on procedure and
                // parameter, ignoring case, and on Resolved collapse into one.
                group = new SortedSet<TestbedParameterForward>(ForwardOrder.Instance);
                forwards[parameter] = group;
            }

            group.Add(forward);
        }

        if (forwards.Count == 0)
        {
            return parameters;
        }

        var enriched = new List<TestbedParameter>(parameters.Count);
        foreach (TestbedParameter parameter in parameters)
        {
            if (!forwards.TryGetValue(parameter, out SortedSet<TestbedParameterForward>? group))
            {
                enriched.Add(parameter);
                continue;
            }

            // ForwardedTo is replaced by this group, not merged with any value the parameter
            // already had.
            enriched.Add(parameter with { ForwardedTo = [.. group] });
        }

        return enriched;
    }

    /// <summary>
    /// The record resolved into its callee's own parameter, an unresolved forward when the callee
    /// can't be resolved, or <c>null</c> when the callee has no mined parameters or none that matches.
    /// </summary>
    private TestbedParameterForward? Forward(ForwardedParameterRef record)
    {
        string? calleeId = callArgumentIndex.ResolveCallee(record.TargetProcedure);
        if (calleeId is null)
        {
            // The raw target text is kept, and ParameterName may be null for a positional forward.
            return new TestbedParameterForward(record.TargetProcedure, record.ParameterName, Resolved: false);
        }

        // Only the callee's stored record is read here, not the enriched parameters that
        // BindRoutine would produce.
        if (!store.TryGet(calleeId, out MiningObjectRecord? callee) || callee.Parameters is null)
        {
            return null;
        }

        TestbedParameter? target = BoundParameter(callee.Parameters, record);
        // A resolved forward names the callee by its resolved id together with the callee's
        // declared spelling of the parameter.
        return target is null ? null : new TestbedParameterForward(calleeId, target.Name, Resolved: true);
    }

    private static TestbedParameter? BoundParameter(IReadOnlyList<TestbedParameter> parameters, ForwardedParameterRef record)
    {
        // A name, when present, decides alone: an unmatched name gives null with no positional
        // fallback. Otherwise the index must fall within range, so index 2 picks the third of
        // three parameters and 3 gives null.
        return record.ParameterName is { } name
            ? FindParameter(parameters, name)
            : record.PositionalIndex is { } index && index >= 0 && index < parameters.Count
                ? parameters[index]
                : null;
    }

    private static IReadOnlyList<TestbedParameter>? EnrichObservedValues(
        IReadOnlyList<TestbedParameter>? parameters,
        string objectId,
        ITestbedCallArgumentIndex callArgumentIndex)
    {
        if (parameters is null)
        {
            return parameters;
        }

        // No call sites means the parameters are returned as they are, not copied.
        IReadOnlyList<CallArgumentRef> arguments = callArgumentIndex.For(objectId);
        if (arguments.Count == 0)
        {
            return parameters;
        }

        var enriched = new List<TestbedParameter>(parameters.Count);
        for (int index = 0; index < parameters.Count; index++)
        {
            TestbedParameter parameter = parameters[index];
            // Existing values go in first, so on a case-only duplicate the existing spelling wins,
            // and the output comes out sorted case-insensitively.
            var observed = new SortedSet<string>(parameter.ObservedValues ?? [], StringComparer.OrdinalIgnoreCase);
            var observedArguments = new SortedDictionary<string, TestbedObservedArgument>(StringComparer.OrdinalIgnoreCase);
            foreach (CallArgumentRef argument in Bound(arguments, parameter, index))
            {
                // Literal arguments, including those with no recorded kind, become observed
                // values.
                if (IsLiteralArgument(argument))
                {
                    observed.Add(argument.Value);
                    continue;
                }

                // A column argument with an empty column name fails IsColumnArgument and so lands
                // here; for repeated values the last argument's kind wins.
                if (!IsColumnArgument(argument))
                {
                    observedArguments[argument.Value] = new TestbedObservedArgument(argument.Value, argument.ValueKind);
                }
            }

            TestbedParameter updated = parameter;
            // Lists are replaced only when non-empty, so a parameter with nothing observed keeps
            // its null; existing values come back sorted even when no literal is added.
            if (observed.Count > 0)
            {
                updated = updated with { ObservedValues = new List<string>(observed) };
            }

            if (observedArguments.Count > 0)
            {
                // Literals stay in ObservedValues; other non-column arguments ride separately.
                updated = updated with { ObservedArguments = new List<TestbedObservedArgument>(observedArguments.Values) };
            }

            enriched.Add(updated);
        }

        return enriched;
    }

    private static IReadOnlyList<TestbedParameter>? EnrichNullSubstitutions(
        IReadOnlyList<TestbedParameter>? parameters,
        MiningObjectRecord? record)
    {
        if (parameters is null || record is null || record.NullSubstitutions.IsEmpty)
        {
            return parameters;
        }

        // Sorting makes the choice deterministic: when several substitutions name one parameter,
        // the one with the smallest Expression, then ValueKind, in ordinal order, is applied.
        IOrderedEnumerable<NullSubstitutionRecord> orderedSubstitutions = record.NullSubstitutions
            .OrderBy(static substitution => substitution.Expression, StringComparer.Ordinal)
            .ThenBy(static substitution => substitution.ValueKind, StringComparer.Ordinal);
        var enriched = new List<TestbedParameter>(parameters.Count);
        foreach (TestbedParameter parameter in parameters)
        {
            // The subject is matched with NameEquals, so prefixes and case don't matter.
            NullSubstitutionRecord? substitution = orderedSubstitutions.FirstOrDefault(
                candidate => NameEquals(candidate.Subject, parameter.Name));
            if (substitution is null)
            {
                enriched.Add(parameter);
                continue;
            }

            enriched.Add(parameter with
            {
                NullSubstitution = new TestbedNullSubstitution(substitution.Expression, substitution.ValueKind)
            });
        }

        return enriched;
    }

    private static (IReadOnlyList<TestbedParameter>? Parameters, IReadOnlyList<TestbedJointConstraint>? Constraints) ApplyParameterRanges(
        IReadOnlyList<TestbedParameter>? parameters,
        MiningObjectRecord? record)
    {
        // Returns early only when both ranges and returned values are empty; joint constraints are
        // then null.
        if (parameters is null || record is null || (record.ParameterRanges.IsEmpty && record.ReturnedValues.IsEmpty))
        {
            return (parameters, null);
        }

        // Return-type sites are mixed with mined ranges and sorted by DerivedFrom, then by the
        // joined names, and that order decides which site TryAdd keeps for a parameter.
        IOrderedEnumerable<ParameterRangeRecord> orderedRanges = ReturnTypeSites(record)
            .Concat(record.ParameterRanges)
            .OrderBy(static range => range.DerivedFrom, StringComparer.Ordinal)
            .ThenBy(static range => string.Join(",", range.Names), StringComparer.Ordinal);
        var rangeByName = new Dictionary<string, ParameterRangeRecord>(StringComparer.OrdinalIgnoreCase);
        var joints = new List<TestbedJointConstraint>();
        // The local variable range flows that ResolveToParameters walks for each site.
        var locals = record.VariableRangeFlows.ToList();
        foreach (ParameterRangeRecord range in orderedRanges)
        {
            (IReadOnlyList<string> parameterNames, string? rangeUnit) = ResolveToParameters(range.Names, parameters, locals);
            // A site whose names reach no parameter through locals is dropped.
            if (parameterNames.Count == 0)
            {
                continue;
            }

            // A unit recorded on the site wins over one picked up from a local flow.
            ParameterRangeRecord resolvedRange = range with { Unit = range.Unit ?? rangeUnit };
            if (parameterNames.Count == 1)
            {
                // A single-parameter site, even one carrying a diagnostic, is kept, but only the
                // first site per name is.
                rangeByName.TryAdd(parameterNames[0], resolvedRange);
                continue;
            }

            // A site carrying a diagnostic is never promoted into a joint.
            if (resolvedRange.Diagnostic is not null)
            {
                continue;
            }

            // Sites on several parameters become joints only when High is set, and it serves as
            // the span; for example, names resolving to start and end with a non-empty unit and
            // High "30" give a date_span joint over both.
            if (resolvedRange.High is { } span)
            {
                joints.Add(new TestbedJointConstraint(JointKindFor(resolvedRange), parameterNames, span)
                {
                    DerivedFrom = resolvedRange.DerivedFrom,
                    LimitType = resolvedRange.LimitType,
                    Unit = resolvedRange.Unit
                });
            }
        }

        var enriched = new List<TestbedParameter>(parameters.Count);
        foreach (TestbedParameter parameter in parameters)
        {
            // The keys are names as spelled at the site, so the match goes through NameEquals,
            // which also ignores @ and : prefixes, rather than a direct key lookup.
            ParameterRangeRecord? match = rangeByName.FirstOrDefault(entry => NameEquals(entry.Key, parameter.Name)).Value;
            if (match is null)
            {
                enriched.Add(parameter);
                continue;
            }

            // A diagnostic takes the place of a range: the parameter gets RangeDiagnostics and no
            // Range.
            if (match.Diagnostic is { } diagnostic)
            {
                enriched.Add(parameter with { RangeDiagnostics = [new PredicateDiagnostic(diagnostic, match.DerivedFrom)] });
                continue;
            }

            // The unit is not carried onto the parameter's range; it survives only on joint
            // constraints.
            enriched.Add(parameter with
            {
                Range = new TestbedParameterRange(match.Kind, match.Low, match.High) { DerivedFrom = match.DerivedFrom, LimitType = match.LimitType }
            });
        }

        return (enriched, joints.Count > 0 ? joints : null);
    }

    /// <summary>
    /// A result type promoted to <see cref="ParameterRangeRecord"/> sites, one per reached value.
    /// </summary>
    /// <remarks>
    /// Only reached values the declaration actually narrows compete.
    /// </remarks>
    private static IEnumerable<ParameterRangeRecord> ReturnTypeSites(MiningObjectRecord record)
    {
        RoutineReturnTypeRecord? declared = record.ReturnType;
        // A return type without a High produces no sites at all.
        if (declared?.High is not { } high)
        {
            yield break;
        }

        foreach (ReturnedValueRecord value in record.ReturnedValues)
        {
            // For example, declared high "100" and reachable "250" emit a site, while reachable
            // "50" does not.
            if (Narrows(high, value.Reachable))
            {
                // Each site is of kind "numeric", with bounds taken from the declaration and names
                // and unit taken from the returned value.
                yield return new ParameterRangeRecord(
                    value.Names, "numeric", declared.Low, high, declared.Rendered, value.Rendered, value.Unit, null);
            }
        }
    }

    /// <summary>
    /// Whether the declared ceiling is below an upper bound the code reaches.
    /// </summary>
    /// <remarks>
    /// A bound that doesn't parse never counts as narrowing.
    /// </remarks>
    private static bool Narrows(string target, string reachable)
    {
        // Parsing is invariant and NumberStyles.Number allows a sign, a decimal point and
        // thousands separators, so "1,000" against "1500.5" counts as narrowing.
        return decimal.TryParse(target, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal up)
            && decimal.TryParse(reachable, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal bound)
            && up < bound;
    }

    /// <summary>
    /// Walks a range site's names through the routine's local variable range flows until they reach
    /// the procedure's own parameters, keeping only those.
    /// </summary>
    private static (IReadOnlyList<string> ParameterNames, string? Unit) ResolveToParameters(
        IReadOnlyList<string> names,
        IReadOnlyList<TestbedParameter> parameters,
        IReadOnlyList<VariableRangeFlowRecord> locals)
    {
        // A breadth-first walk: names are queued, and each one either is a parameter or expands
        // into the sources of the locals that carry that name.
        var resolved = new List<string>();
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var toVisit = new Queue<string>(names);
        string? unit = null;
        while (toVisit.Count > 0)
        {
            string name = toVisit.Dequeue();
            // The seen set stops cycles between locals and repeated names.
            if (!seen.Add(name))
            {
                continue;
            }

            // Parameters end the walk and are added with the spelling used in the flow, not the
            // declared one.
            if (parameters.Any(parameter => NameEquals(name, parameter.Name)))
            {
                resolved.Add(name);
                continue;
            }

            // For example, site name total with a local total fed by qty and price, both
            // parameters, resolves to qty and price; names matching neither are lost.
            foreach (VariableRangeFlowRecord local in locals.Where(local => NameEquals(local.Variable, name)))
            {
                // The unit is taken from the first local met in visit order that has a non-null
                // unit.
                unit ??= local.Unit;
                foreach (string source in local.Names)
                {
                    toVisit.Enqueue(source);
                }
            }
        }

        return (resolved, unit);
    }

    private static string JointKindFor(ParameterRangeRecord site)
    {
        // A non-empty unit marks a date span; anything else is treated as a product of magnitudes.
        return site.Unit is { Length: > 0 }
            ? "date_span"
            : "product_magnitude";
    }

    private static IReadOnlyList<PredicateDiagnostic>? BuildDiagnostics(
        string objectId,
        ITestbedCallArgumentIndex callArgumentIndex)
    {
        // Returns a single-item list or null, never an empty list.
        return callArgumentIndex.IsOverloaded(objectId)
            ? [new PredicateDiagnostic(UnresolvedOverloadReason, objectId)]
            : null;
    }

    private static IReadOnlyList<ParameterBindingRecord>? EnrichCallSiteBindings(
        IReadOnlyList<ParameterBindingRecord>? bindings,
        IReadOnlyList<TestbedParameter>? parameters,
        string objectId,
        ITestbedCallArgumentIndex callArgumentIndex)
    {
        if (parameters is null)
        {
            return bindings;
        }

        // The same call site list EnrichObservedValues read, this time used for column arguments.
        IReadOnlyList<CallArgumentRef> arguments = callArgumentIndex.For(objectId);
        if (arguments.Count == 0)
        {
            return bindings;
        }

        var merged = bindings is null
            ? new List<ParameterBindingRecord>()
            : new List<ParameterBindingRecord>(bindings);
        for (int index = 0; index < parameters.Count; index++)
        {
            TestbedParameter parameter = parameters[index];
            // Keys of the form "table|column" are deduplicated case-insensitively and come out
            // sorted.
            var values = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
            // Only column arguments bind a parameter across the call boundary.
            foreach (CallArgumentRef argument in Bound(arguments, parameter, index))
            {
                if (IsColumnArgument(argument))
                {
                    values.Add(argument.Table + "|" + argument.Column);
                }
            }

            // Every call-site column becomes an equality binding.
            List<ParameterBinding> callSiteBindings = values
                .Select(key => key.Split('|'))
                .Select(parts => new ParameterBinding(parts[0], parts[1], "="))
                .ToList();
            if (callSiteBindings.Count == 0)
            {
                continue;
            }

            int existingIndex = merged.FindIndex(record => NameEquals(record.Parameter, parameter.Name));
            if (existingIndex < 0)
            {
                // A parameter first constrained at a call site is marked not branch linked.
                merged.Add(new ParameterBindingRecord(parameter.Name, callSiteBindings) { BranchLinked = false });
                continue;
            }

            // Call-site bindings are appended after the existing ones without checking for
            // duplicates.
            merged[existingIndex] = merged[existingIndex] with
            {
                Bindings = new List<ParameterBinding>(merged[existingIndex].Bindings.Concat(callSiteBindings))
            };
        }

        // As in InheritForwardedBindings, the original is returned only when the merged list is
        // empty.
        return merged.Count > 0 ? merged : bindings;
    }

    private static IEnumerable<CallArgumentRef> Bound(IReadOnlyList<CallArgumentRef> arguments, TestbedParameter parameter, int index)
    {
        foreach (CallArgumentRef argument in arguments)
        {
            // A named argument binds by name only; an unnamed argument with PositionalIndex 1
            // binds the parameter at index 1.
            bool bound = argument.ParameterName is { } name
                ? NameEquals(name, parameter.Name)
                : argument.PositionalIndex == index;
            if (bound)
            {
                yield return argument;
            }
        }
    }

    /// <summary>
    /// A literal call argument, the only kind that becomes an observed value.
    /// </summary>
    /// <remarks>
    /// A record with no recorded kind counts as a literal.
    /// </remarks>
    private static bool IsLiteralArgument(CallArgumentRef argument)
    {
        // The kind comparison is ordinal, so "Literal" in another case does not count.
        return argument.ArgumentKind is null || string.Equals(argument.ArgumentKind, "literal", StringComparison.Ordinal);
    }

    /// <summary>
    /// A column reference argument that names its column, which pins a parameter to that column
    /// rather than to any one value it can have.
    /// </summary>
    private static bool IsColumnArgument(CallArgumentRef argument)
    {
        // The kind must be exactly "column" and the column name non-empty.
        return string.Equals(argument.ArgumentKind, "column", StringComparison.Ordinal) &&
            !string.IsNullOrEmpty(argument.Column);
    }

    private static bool NameEquals(string argumentName, string parameterName)
    {
        // All leading @ and : characters are stripped before an ordinal case-insensitive
        // comparison, so "@Id" equals ":id".
        return argumentName.TrimStart('@', ':').Equals(parameterName.TrimStart('@', ':'), StringComparison.OrdinalIgnoreCase);
    }

    private static IReadOnlyList<ConstantPredicateRecord> StampBranchLinked(
        IReadOnlyList<ConstantPredicateRecord> predicates,
        IReadOnlyList<TestbedParameter>? parameters,
        IReadOnlySet<string> branchParameters)
    {
        var candidateNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // Only parameters the candidate filter returns can make a predicate branch linked.
        foreach (TestbedParameter parameter in TestbedParameterCandidates.BusinessScalarInputs(parameters))
        {
            candidateNames.Add(parameter.Name);
        }

        // With no candidates the same list instance comes back and no predicate is changed.
        if (candidateNames.Count == 0)
        {
            return predicates;
        }

        var stamped = new List<ConstantPredicateRecord>(predicates.Count);
        foreach (ConstantPredicateRecord predicate in predicates)
        {
            bool? branchLinked = BranchLinkedFor(predicate, candidateNames, branchParameters);
            // A null result leaves the predicate as it was, keeping any BranchLinked value it
            // already had.
            stamped.Add(branchLinked is null ? predicate : predicate with { BranchLinked = branchLinked });
        }

        return stamped;
    }

    /// <summary>
    /// A predicate's branch-link status with respect to this object's business candidates: true when
    /// it names one branch executions steer on, false when it names candidates but none that branches
    /// steer on, and null when it has no values or names no candidate at all.
    /// </summary>
    private static bool? BranchLinkedFor(ConstantPredicateRecord predicate, HashSet<string> candidateNames, IReadOnlySet<string> branchParameters)
    {
        IReadOnlyList<string>? values = predicate.Values;
        if (values is null)
        {
            return null;
        }

        bool sawCandidate = false;
        foreach (string value in values)
        {
            // Values are checked against candidate names as written, case-insensitively, with no
            // prefix trimming.
            if (!candidateNames.Contains(value))
            {
                continue;
            }

            sawCandidate = true;
            if (branchParameters.Contains(value))
            {
                // For example, values status and region with branch set {region} give true; with
                // an empty branch set they give false; values naming no candidate give null.
                return true;
            }
        }

        return sawCandidate ? false : null;
    }

    /// <summary>
    /// Widens <paramref name="branchReferencedVariables"/> through variable parameter flows: any
    /// parameter a branch-referenced variable depends on is treated as branch linked too.
    /// </summary>
    private static IReadOnlySet<string> AugmentBranchLinkedParameters(
        IReadOnlySet<string> branchReferencedVariables,
        IReadOnlyList<VariableParameterFlowRecord>? variableFlows,
        IReadOnlyList<TestbedParameter>? parameters)
    {
        if (variableFlows is null || variableFlows.Count == 0)
        {
            return branchReferencedVariables;
        }

        IReadOnlyList<TestbedParameter> candidateParameters = TestbedParameterCandidates.BusinessScalarInputs(parameters);
        if (candidateParameters.Count == 0)
        {
            return branchReferencedVariables;
        }

        var parameterByName = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (TestbedParameter candidate in candidateParameters)
        {
            // Keys are normalized names mapped to declared spellings; on a normalized collision
            // the later candidate wins.
            parameterByName[TestbedVariableNames.Normalize(candidate.Name)] = candidate.Name;
        }

        var referencedNormalized = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (string variable in branchReferencedVariables)
        {
            referencedNormalized.Add(TestbedVariableNames.Normalize(variable));
        }

        // The result keeps every original branch variable and adds parameter names alongside them.
        var widened = new HashSet<string>(branchReferencedVariables, StringComparer.OrdinalIgnoreCase);
        foreach (VariableParameterFlowRecord flow in variableFlows)
        {
            // Only flows into variables that branches reference can widen the set.
            if (!referencedNormalized.Contains(TestbedVariableNames.Normalize(flow.Variable)))
            {
                continue;
            }

            foreach (string dependency in flow.DependsOn)
            {
                if (parameterByName.TryGetValue(TestbedVariableNames.Normalize(dependency), out string? parameter))
                {
                    // The declared parameter spelling is added, not the dependency as written in
                    // the flow.
                    widened.Add(parameter);
                }
            }
        }

        return widened;
    }

    private static TestbedParameterCoverage? BuildCoverage(IReadOnlyList<ParameterBindingRecord>? parameterBindings)
    {
        if (parameterBindings is null || parameterBindings.Count == 0)
        {
            return null;
        }

        int branchLinked = 0;
        foreach (ParameterBindingRecord record in parameterBindings)
        {
            // Only an explicit true counts as linked; false and null both count toward the
            // unlinked remainder.
            if (record.BranchLinked == true)
            {
                branchLinked++;
            }
        }

        int total = parameterBindings.Count;
        // For example, five records with two linked give a total of 5, linked 2 and remainder 3.
        return new TestbedParameterCoverage(total, branchLinked, total - branchLinked);
    }

    /// <summary>
    /// Orders forwards for stable routine output.
    /// </summary>
    private sealed class ForwardOrder : IComparer<TestbedParameterForward>
    {
        /// <summary>The shared singleton instance of the comparer.</summary>
        public static readonly ForwardOrder Instance = new();

        /// <inheritdoc />
        public int Compare(TestbedParameterForward? x, TestbedParameterForward? y)
        {
            // Nulls sort first, and identical references compare equal without any field being
            // read.
            if (ReferenceEquals(x, y))
            {
                return 0;
            }

            if (x is null)
            {
                return -1;
            }

            if (y is null)
            {
                return 1;
            }

            // Procedures are ordered first, then parameters, both case-insensitively, so forwards
            // that differ only in letter case compare equal.
            int procedure = StringComparer.OrdinalIgnoreCase.Compare(x.Procedure, y.Procedure);
            if (procedure != 0)
            {
                return procedure;
            }

            int parameter = StringComparer.OrdinalIgnoreCase.Compare(x.Parameter, y.Parameter);
            // As the last tiebreak, unresolved forwards come before resolved ones.
            return parameter != 0 ? parameter : x.Resolved.CompareTo(y.Resolved);
        }
    }
}
