/*
 * Plans EXEC invocations in two phases. Plan lists the column samples needed, the callable objects
 * and their binding shapes. Resolve then takes a sample view and, for each procedure, reads
 * coherent argument sets from witness rows of the anchor table, builds a base call, and expands it
 * into variations. BuildProcedure filters those variations by joint constraints, removes
 * structural duplicates and caps them at MaxStatementsPerProcedure, returning statements, notes
 * and coverage. The constructor indexes procedures by object so that parameter forwarding into
 * other procedures can be followed.
 */
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Derives bound EXEC invocations from each procedure's own constraints.
/// </summary>
internal sealed partial class ExecLogPlanner
{
    // descriptor `kind` value for a table-valued parameter
    private const string TableValuedKind = "table_valued";
    /// <summary>
    /// A declared default whose text equals this keyword, compared case-insensitively, is treated
    /// as NULL when no default kind is recorded.
    /// </summary>
    private const string NullKeyword = "NULL";
    /// <summary>
    /// The default kinds are compared after trimming and lower-casing the recorded kind.
    /// </summary>
    private const string DefaultKindNull = "null";
    private const string DefaultKindLiteral = "literal";
    private const string DefaultKindExpression = "expression";
    // sample values requested per column
    private const int SamplesPerColumn = 2;
    // most invocations derived for one procedure
    private const int MaxStatementsPerProcedure = 25;

    private readonly IReadOnlyList<TestbedConstraintSourceState> _procedures;
    private readonly IReadOnlyList<TestbedTableState> _tables;
    // Every procedure's parameters by trimmed name, keyed by object; the first procedure per
    // object wins.
    private readonly Dictionary<string, (
        TestbedConstraintSourceState Procedure,
        Dictionary<string, ProcedureParameterState> ParametersByName)> _proceduresByObject;
    /// <summary>
    /// Turns a sampled column value back into an argument when the binding reaches the column
    /// through a transform.
    /// </summary>
    private readonly TransformInverter _inverter;
    /// <summary>
    /// Builds per-procedure coverage for both derived and skipped procedures.
    /// </summary>
    private readonly ExecLogCoverageBuilder _coverage;
    /// <summary>
    /// Supplies key-lookup columns during planning and extra probe candidates during resolution.
    /// </summary>
    private readonly ParameterProbePlanner _probes;

    public ExecLogPlanner(
        TestbedState state,
        TransformInverter? inverter = null,
        LikeSyntax? likeSyntax = null)
    {
        _procedures = state.ConstraintSources;
        _tables = state.Tables;
        _proceduresByObject = new Dictionary<string, (
            TestbedConstraintSourceState,
            Dictionary<string, ProcedureParameterState>)>(
            StringComparer.OrdinalIgnoreCase);
        foreach (var procedure in _procedures)
        {
            if (_proceduresByObject.ContainsKey(procedure.Object))
            {
                continue;
            }

            var parameters = new Dictionary<string, ProcedureParameterState>(
                StringComparer.OrdinalIgnoreCase);
            foreach (var parameter in procedure.Parameters)
            {
                // Parameters whose trimmed names collide keep the first declaration.
                parameters.TryAdd(parameter.Name.Trim(), parameter);
            }

            _proceduresByObject.Add(procedure.Object, (procedure, parameters));
        }

        // Optional collaborators fall back to defaults: a fresh inverter and the standard LIKE
        // syntax.
        _inverter = inverter ?? new TransformInverter();
        _coverage = new ExecLogCoverageBuilder(likeSyntax ?? LikeSyntax.Standard);
        _probes = new ParameterProbePlanner(_tables);
    }

    /// <summary>
    /// Collects the column samples the derivation will read, the callable procedures, and each
    /// one's binding shape.
    /// </summary>
    public ExecLogPlan Plan()
    {
        var requests = new List<ColumnSampleRequest>();
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // Requests are de-duplicated on table, column, lookup flag and extent together, joined
        // with NUL separators and compared case-insensitively. The same column asked for once
        // plainly and once as a lookup key yields two requests.
        void Need(string table, string column, bool isLookupKey = false, ColumnExtentOrder? extent = null)
        {
            if (seen.Add($"{table}\0{column}\0{isLookupKey}\0{extent}"))
            {
                requests.Add(new ColumnSampleRequest(table, column, SamplesPerColumn, isLookupKey, extent));
            }
        }

        // Only objects typed PROCEDURE or FUNCTION are planned; everything else gets no requests
        // and no shape.
        var callable = _procedures.Where(IsCallable).ToArray();
        // Keyed by reference, so two state objects with equal contents still get separate shapes.
        var shapes = new Dictionary<TestbedConstraintSourceState, ProcedureBindingShape>(
            ReferenceEqualityComparer.Instance);
        foreach (var proc in callable)
        {
            // Every column named by any parameter binding is sampled, not only the primary ones.
            foreach (var column in proc.ParameterBindings.SelectMany(b => b.Bindings))
            {
                if (!string.IsNullOrEmpty(column.Table) && !string.IsNullOrEmpty(column.Column))
                {
                    Need(column.Table, column.Column);
                }
            }

            var bindingsByParameter = BindingsByParameter(proc);
            foreach (var parameter in proc.Parameters)
            {
                // Key lookups are sought only for parameters that have a binding.
                if (!bindingsByParameter.TryGetValue(parameter.Name.Trim(), out var binding))
                {
                    continue;
                }

                var keyLookup = _probes.KeyLookupFor(parameter, binding);
                if (keyLookup is { } lookup)
                {
                    Need(lookup.Table, lookup.Column, extent: lookup.Order);
                }
            }

            // The shape is built once here and reused by Resolve.
            var shape = ProcedureBindingShape.Build(proc, _tables);
            shapes[proc] = shape;
            foreach (var binding in shape.PrimaryBindings.Values)
            {
                // The table is requested under the anchor's or join key's name, so the request
                // lines up with how the shape reads it.
                Need(RepresentativeTable(shape, binding.Table), binding.Column);
            }

            // Join columns are requested only when the shape has an anchor table.
            if (shape.AnchorTable is { } anchor)
            {
                foreach (var join in shape.Joins.Values)
                {
                    // The anchor column is sampled so that a witness row can be followed into the
                    // joined table.
                    Need(anchor, join.AnchorColumn);
                    // the lookup column is only read to find the joined row
                    Need(join.Table, join.LookupColumn, isLookupKey: true);
                }
            }
        }

        return new ExecLogPlan(requests, callable, shapes);
    }

    /// <summary>
    /// Derives the EXEC statements, notes and coverage of every planned procedure.
    /// </summary>
    public ExecLogResult Resolve(ExecLogPlan plan, IColumnSampleView samples)
    {
        var statements = new List<ExecStatement>();
        var notes = new List<string>();
        var coverage = new List<ProcedureCoverage>();
        foreach (var proc in plan.Procedures)
        {
            // A procedure with no planned shape has its shape rebuilt from the tables.
            var shape = plan.Shapes.TryGetValue(proc, out var planned)
                ? planned
                : ProcedureBindingShape.Build(proc, _tables);
            var calls = BuildProcedure(proc, shape, samples);
            statements.AddRange(calls.Statements);
            notes.AddRange(calls.Notes);
            coverage.Add(calls.Coverage);
        }

        return new ExecLogResult(statements, notes, coverage);
    }

    /// <summary>Derives one procedure's invocations, or records why it was skipped.</summary>
    private ProcedureCalls BuildProcedure(
        TestbedConstraintSourceState proc,
        ProcedureBindingShape shape,
        IColumnSampleView samples)
    {
        // The target is the object identity without any parenthesized signature.
        var target = CallTarget(proc.Object);
        var notes = new List<string>();
        // Skipping returns no statements but keeps every note gathered so far, plus the skip
        // reason, and records skip coverage.
        ProcedureCalls Skipped(string reason)
        {
            notes.Add($"{target}: {reason}");
            return new ProcedureCalls(
                [],
                notes,
                _coverage.Skipped(proc, target, reason));
        }

        // A table-valued parameter cannot be supplied at a call site.
        var tableValued = proc.Parameters.FirstOrDefault(IsTableValued);
        if (tableValued != null)
        {
            return Skipped($"table-valued parameter '{tableValued.Name}' cannot be supplied at a call site; skipped.");
        }

        // A function whose return kind is unknown is emitted in the scalar form.
        var callShape = CallShape(proc);
        if (shape.UnjoinedTables.Count > 0)
        {
            // Tables not joined to the anchor are drawn independently, not from joined rows.
            notes.Add(
                $"{target}: bound tables {string.Join(", ", shape.UnjoinedTables)} share no single-column " +
                $"foreign key with {shape.AnchorTable}; their parameters are not drawn from joined rows.");
        }

        // Bundles the procedure, its bindings by parameter, its shape and the samples for the
        // helper methods.
        var values = new ProcedureInputs(proc, BindingsByParameter(proc), shape, samples);

        // Witness sets are computed before the base slots because the first witness seeds each
        // parameter's leading candidate.
        var coherent = CoherentArguments(values);

        // One slot per parameter, in declaration order.
        var baseSlots = BaseSlots(values, coherent.Calls, notes, out var underivable, out var underivableReason);
        if (baseSlots == null)
        {
            // A known reason comes from forwarding or supplied-value checks, and is reported as it
            // stands.
            if (underivableReason != null)
            {
                return Skipped($"parameter '{underivable}' {underivableReason}; call skipped.");
            }

            // The coherence explanation is added only when no witness row was usable, more than
            // one parameter is bound, and the failing parameter is one of those bound.
            var coherenceGap =
                coherent.Count == 0 &&
                shape.PrimaryBindings.Count > 1 &&
                underivable is { } paramName &&
                shape.PrimaryBindings.ContainsKey(paramName.Trim())
                    ? $": no coherent {shape.AnchorTable} row yields every bound parameter together"
                    : string.Empty;
            return Skipped($"parameter '{underivable}' has no derivable value{coherenceGap}; call skipped.");
        }

        // An unknown function return kind is noted here; the call is still emitted in the scalar
        // form.
        if (callShape == null)
        {
            notes.Add($"{target}: its return kind is neither scalar nor table-valued in the registry or the source; emitted in the scalar form.");
        }

        // Structural keys are compared ordinally, so values differing only in case stay distinct.
        var expansionSeen = new HashSet<string>(StringComparer.Ordinal);
        var derived = new List<PlannedCall>();
        // Only the first violated constraint is kept, for the skip message.
        JointConstraintState? firstBlocked = null;
        // The admissibility test is passed into ExpandCalls so that pairwise planning and redraws
        // can avoid violating vectors; every yielded call is still checked again below.
        foreach (var derivedCall in ExpandCalls(
                     target,
                     callShape ?? ExecCallShape.ScalarFunction,
                     baseSlots,
                     coherent,
                     admissible: args => ParameterBoundChecker.FirstViolation(proc.JointConstraints, args) is null))
        {
            // Breaking out stops the lazy expansion, so stages later in the order are never
            // generated once the cap is reached.
            if (derived.Count >= MaxStatementsPerProcedure)
            {
                break;
            }

            var jointBroken = ParameterBoundChecker.FirstViolation(proc.JointConstraints, derivedCall.Statement.Args);
            // A blocked call is dropped and does not count toward the cap.
            if (jointBroken is not null)
            {
                firstBlocked ??= jointBroken;
                continue;
            }

            // A structural duplicate of an earlier call is dropped and takes no cap slot.
            if (expansionSeen.Add(StructuralKey(derivedCall.Statement)))
            {
                derived.Add(derivedCall);
            }
        }

        // The procedure is skipped only when nothing survived and at least one call was blocked by
        // a constraint.
        if (derived.Count == 0 && firstBlocked is not null)
        {
            return Skipped(
                $"every derived argument set breaks its {DescribeBound(firstBlocked)}; procedure skipped.");
        }

        var statements = new List<ExecStatement>(derived.Select(c => c.Statement));
        // The coverage receives a shortfall reason based on the number of coherent witness rows.
        return new ProcedureCalls(statements, notes, _coverage.Build(
            proc,
            target,
            derived,
            ShortfallReason(shape, coherent.Count)));
    }

    private sealed record ProcedureInputs(
        TestbedConstraintSourceState Procedure,
        IReadOnlyDictionary<string, ProcedureParameterBindingState> BindingsByParameter,
        ProcedureBindingShape Shape,
        IColumnSampleView Samples);

    /// <summary>The witness argument sets and how many of their rows reached a new own arm.</summary>
    private sealed record WitnessCalls(
        IReadOnlyList<(IReadOnlyDictionary<string, ExecArg> Args, WitnessRow Source)> Calls,
        int Credited)
    {
        /// <summary>
        /// The number of argument sets, not the credited count.
        /// </summary>
        public int Count => Calls.Count;
    }

    private sealed record ProcedureCalls(
        IReadOnlyList<ExecStatement> Statements,
        IReadOnlyList<string> Notes,
        ProcedureCoverage Coverage);

    /// <summary>
    /// Argument sets read from the anchor table's witness rows, rows reaching the procedure's own
    /// branch arms first, with the number of rows that reached a new own arm.
    /// </summary>
    private WitnessCalls CoherentArguments(ProcedureInputs inputs)
    {
        // Each witness row of the anchor table is turned into one argument set, when every primary
        // binding can be drawn from it.
        var calls = new List<(IReadOnlyDictionary<string, ExecArg> Args, WitnessRow Source)>();
        var shape = inputs.Shape;
        var anchor = shape.AnchorTable;
        // Without an anchor table there are no witness rows, so the result is empty with zero
        // credited.
        if (anchor is null)
        {
            return new WitnessCalls(calls, 0);
        }

        // Parameters are keyed by trimmed name, case-insensitively; the first declaration wins.
        var parametersByName = inputs.Procedure.Parameters
            .GroupBy(p => p.Name.Trim(), StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
        // columns read off the anchor row itself, through its bindings and its forward joins
        var columns = shape.PrimaryBindings.Values
            .Where(b => TableNameComparer.Instance.Equals(b.Table, anchor))
            .Select(b => b.Column)
            .Concat(shape.Joins.Values.Select(j => j.AnchorColumn))
            .ToList();

        // Branch ids are qualified with the procedure's identity so they match the arm ids on
        // witness rows.
        var ownBranchIds = OwnBranchIds(inputs.Procedure);

        var seenArms = new HashSet<WitnessArm>();
        var creditedWitnesses = 0;
        // Rows reaching new own arms come first, so the argument sets used first cover the most
        // branches.
        foreach (var row in OwnArmsFirst(inputs.Samples.Witnesses(anchor, columns), ownBranchIds))
        {
            // A row that yields no complete argument set is passed over.
            if (DrawArguments(row, shape, parametersByName, inputs.Samples) is { } args)
            {
                calls.Add((args, row));
                // Count calls Add on each own arm and counts the arms that were new. For example,
                // with arm A already seen, a row with own arms A and B gives a count of 1 and is
                // credited.
                if (row.Arms.Where(arm => ownBranchIds.Contains(arm.BranchId)).Count(seenArms.Add) > 0)
                {
                    creditedWitnesses++;
                }
            }

            // At most MaxStatementsPerProcedure argument sets are kept.
            if (calls.Count >= MaxStatementsPerProcedure)
            {
                break;
            }
        }

        return new WitnessCalls(calls, creditedWitnesses);
    }

    /// <summary>The procedure's own branch ids, qualified with its identity.</summary>
    private static HashSet<string> OwnBranchIds(TestbedConstraintSourceState proc) =>
        new(proc.Branches.Select(b => ((ITestbedObjectState)proc).BranchGlobalId(b.BranchId)), StringComparer.Ordinal);

    /// <summary>
    /// Draws every primary-bound parameter from one witness row. One missing value, failed
    /// conversion or out-of-bounds argument rejects the whole row by returning null.
    /// </summary>
    private Dictionary<string, ExecArg>? DrawArguments(
        WitnessRow row,
        ProcedureBindingShape shape,
        IReadOnlyDictionary<string, ProcedureParameterState> parametersByName,
        IColumnSampleView samples)
    {
        var args = new Dictionary<string, ExecArg>(StringComparer.OrdinalIgnoreCase);
        foreach (var (parameterName, binding) in shape.PrimaryBindings)
        {
            var value = ValueFor(binding, row, shape, samples);
            if (value == null)
            {
                return null;
            }

            var argument = ArgFromColumnValue(parametersByName[parameterName], binding, value);
            if (argument == null ||
                !ParameterBoundChecker.Admits(parametersByName[parameterName], argument))
            {
                return null;
            }

            args[parameterName] = argument;
        }

        // a window's two bounds are ordered from the column's samples
        foreach (var pair in shape.DrawnPairs)
        {
            // Ordering rewrites both bound values, so the bounds check has to come after it.
            OrderWindow(pair, args, samples);
            if (!ParameterBoundChecker.Admits(pair.Low, args[pair.Low.Name.Trim()]) ||
                !ParameterBoundChecker.Admits(pair.High, args[pair.High.Name.Trim()]))
            {
                return null;
            }
        }

        return args;
    }

    /// <summary>
    /// Rewrites a window's two drawn values into an ordered pair, using another distinct sample of
    /// its column when there is one.
    /// </summary>
    private static void OrderWindow(
        BetweenPair pair,
        Dictionary<string, ExecArg> args,
        IColumnSampleView samples)
    {
        var lowName = pair.Low.Name.Trim();
        var highName = pair.High.Name.Trim();
        // A window whose low value is null is left as drawn.
        var own = args[lowName].RawValue;
        if (own is null)
        {
            return;
        }

        // Takes the first sample that differs from the drawn value, falling back to the drawn
        // value itself.
        var drawn = samples.Samples(pair.Table, pair.Column).FirstOrDefault(
                sample => !string.Equals(sample, own, StringComparison.Ordinal))
            ?? own;
        // When Window rejects the two values, the drawn arguments are left as they were.
        if (BetweenPairWindow.Window(pair, [own, drawn]) is (var lowValue, var highValue))
        {
            // With-expressions replace only the raw value and keep each argument's other fields.
            args[lowName] = args[lowName] with { RawValue = lowValue };
            args[highName] = args[highName] with { RawValue = highValue };
        }
    }

    /// <summary>
    /// Rows adding an own arm not yet seen come first, in their original order, followed by the
    /// rest. For example, rows r1 (arm A), r2 (arm A) and r3 (arm B) come out as r1, r3, r2.
    /// </summary>
    private static IEnumerable<WitnessRow> OwnArmsFirst(
        IReadOnlyList<WitnessRow> rows,
        HashSet<string> ownBranchIds)
    {
        var seenArms = new HashSet<WitnessArm>();
        var leading = new List<WitnessRow>();
        foreach (var row in rows)
        {
            // Arms of other objects on the row do not affect the order.
            var own = row.Arms.Where(arm => ownBranchIds.Contains(arm.BranchId)).ToList();
            if (own.Any(arm => !seenArms.Contains(arm)))
            {
                seenArms.UnionWith(own);
                leading.Add(row);
            }
        }

        return leading.Concat(rows.Where(r => !leading.Contains(r)));
    }

    /// <summary>
    /// The value a witness row assigns to a bound column: read straight off the anchor row when
    /// the binding is on the anchor table, otherwise through the forward join's anchor column into
    /// that table.
    /// </summary>
    private static string? ValueFor(
        ProcedureColumnBindingState binding,
        WitnessRow row,
        ProcedureBindingShape shape,
        IColumnSampleView samples)
    {
        // A binding on the anchor table reads the row directly.
        if (TableNameComparer.Instance.Equals(binding.Table, shape.AnchorTable))
        {
            return row.Value(binding.Column);
        }

        // Other tables are reached only through a forward join; a missing join or a null
        // anchor-column value gives null.
        if (!shape.Joins.TryGetValue(binding.Table, out var join) ||
            row.Value(join.AnchorColumn) is not { } joinValue)
        {
            return null;
        }

        // Looks up the joined row whose lookup column equals the anchor value, then reads the
        // bound column from that row.
        return samples.Find(join.Table, join.LookupColumn, joinValue)?.Value(binding.Column);
    }

    /// <summary>
    /// Every admissible value a parameter can take from the procedure's own branch predicates,
    /// column bindings, observed values and declared default, the witnessed value first.
    /// </summary>
    private List<ExecArg> ResolveCandidates(
        ProcedureParameterState parameter,
        ProcedureInputs inputs,
        ExecArg? witnessed)
    {
        var candidates = new List<ExecArg>();
        // Every candidate passes through Admit, so values outside the parameter's bounds never
        // enter the list.
        void Admit(ExecArg candidate)
        {
            if (ParameterBoundChecker.Admits(parameter, candidate))
            {
                candidates.Add(candidate);
            }
        }

        // The witnessed value goes first, so it becomes the base slot when it is admitted.
        if (witnessed != null)
        {
            Admit(witnessed);
        }

        var category = MapCategory(parameter.TypeCategory);
        var literals = new List<string>();
        var orderedLiterals = new List<string>();
        var nullArm = false;
        // Literals are gathered across every branch predicate, in order of first appearance.
        foreach (var branch in inputs.Procedure.Branches)
        {
            if (branch.Predicate is { } predicate)
            {
                CollectParameterLiterals(predicate, parameter.Name, literals, orderedLiterals, ref nullArm);
            }
        }

        // A `NAME IS NULL` arm is an explicit request for the NULL case.
        if (nullArm)
        {
            Admit(new ExecArg(
                parameter.Name,
                ExecArgKind.Null,
                null,
                ExecArgCategory.Quoted,
                ExecCaseCategory.Typical,
                ExecCandidateSource.NullArm));
        }

        // Branch literals are dequoted and keep the parameter's mapped category.
        foreach (var literal in literals)
        {
            Admit(new ExecArg(
                parameter.Name,
                ExecArgKind.Value,
                SqlStringLiteral.Dequote(literal),
                category,
                ExecCaseCategory.Typical,
                ExecCandidateSource.BranchLiteral));
        }

        var parameterName = parameter.Name.Trim();
        // Bindings are looked up by trimmed, case-insensitive name.
        var binding = inputs.BindingsByParameter.GetValueOrDefault(parameterName);

        if (binding != null)
        {
            // Without a witness and with a single primary binding, the primary binding is
            // resolved here as well.
            var skipPairBound = witnessed == null && inputs.Shape.PrimaryBindings.Count == 1;
            var primary = skipPairBound
                ? null
                : inputs.Shape.PrimaryBindings.GetValueOrDefault(parameterName);
            foreach (var extra in binding.Bindings.Where(b => !ReferenceEquals(b, primary)))
            {
                // a binding that is one bound of a window takes that bound's value, and only
                // for a pinned window without a witness
                if (PairBound(inputs, extra) is (var pair, var boundValue))
                {
                    // A window bound is used only for a pinned window without a witness; for any
                    // other window the binding adds nothing here.
                    if (witnessed == null && inputs.Shape.PinnedPairs.Contains(pair))
                    {
                        var candidate = new ExecArg(
                            parameter.Name,
                            ExecArgKind.Value,
                            boundValue,
                            category,
                            ExecCaseCategory.Typical,
                            ExecCandidateSource.Data);
                        if (ParameterBoundChecker.Admits(parameter, candidate))
                        {
                            // Inserted at the front, ahead of the branch literals, so the window
                            // bound becomes the base value.
                            candidates.Insert(0, candidate);
                        }
                    }
                }
                else
                {
                    // A binding that bounds no window offers its first admissible sampled value.
                    var resolved = ResolveBindingCandidate(parameter, extra, inputs.Samples);
                    if (resolved != null)
                    {
                        Admit(resolved);
                    }
                }
            }
        }

        // Observed values are dequoted and follow the literals and binding values.
        foreach (var code in parameter.ObservedValues ?? Array.Empty<string>())
        {
            Admit(new ExecArg(
                parameter.Name,
                ExecArgKind.Value,
                SqlStringLiteral.Dequote(code),
                category,
                ExecCaseCategory.Typical,
                ExecCandidateSource.Data));
        }

        // The declared default is used only when nothing else produced a candidate.
        if (candidates.Count == 0)
        {
            var declaredDefault = DeclaredDefault(parameter, category);
            if (declaredDefault != null)
            {
                Admit(declaredDefault);
            }
        }

        // The unread fallback applies only when the parameter is explicitly marked as not
        // referenced; a null flag does not qualify.
        if (candidates.Count == 0 && parameter.Referenced == false)
        {
            var unread = UnreadArgument(parameter, category);
            if (unread != null)
            {
                Admit(unread);
            }
        }

        // Probes are added only when some candidate exists, and only when they pass a value
        // different from every existing candidate.
        if (candidates.Count > 0)
        {
            var candidateProbes = new ProbeInputs(
                parameter,
                binding,
                category,
                orderedLiterals,
                candidates);
            foreach (var probe in _probes.Probes(candidateProbes, inputs.Samples))
            {
                if (!candidates.Any(probe.PassesSameValueAs))
                {
                    Admit(probe);
                }
            }
        }

        return candidates;
    }

    /// <summary>
    /// A placeholder argument for a parameter that is only forwarded to parameters nothing reads;
    /// null, with the reason in <paramref name="blocked"/>, otherwise.
    /// </summary>
    private Snowflake.SnowConvert.Testbed.Emit.ExecArg? ForwardedArgument(
        ProcedureParameterState forwarder,
        out string? blocked)
    {
        var recipients = new List<(string Procedure, ProcedureParameterState Parameter)>();
        // A fresh visiting set starts each forwarding walk.
        if (!ForwardedOnlyToUnread(forwarder, new HashSet<string>(StringComparer.OrdinalIgnoreCase), recipients, out blocked))
        {
            return null;
        }

        var forwarderCategory = forwarder.TypeCategory?.Trim() ?? string.Empty;
        // Every NOT NULL recipient must share the forwarder's type category (trimmed,
        // case-insensitive, with a missing category treated as empty), since one placeholder has
        // to fit them all.
        foreach (var (procedure, recipient) in recipients)
        {
            if (!string.Equals(
                    recipient.TypeCategory?.Trim() ?? string.Empty,
                    forwarderCategory,
                    StringComparison.OrdinalIgnoreCase))
            {
                blocked =
                    $"is only forwarded to parameters nothing reads, but {procedure} '{recipient.Name}' is NOT NULL " +
                    "and of another type, so no placeholder fits both";
                return null;
            }
        }

        // a NOT NULL recipient needs a non-null value
        var argumentParameter = recipients.Count > 0
            ? forwarder with { NotNull = true }
            : forwarder;
        // For example, an integer forwarder gets "0"; a category that has no placeholder gives
        // null.
        var placeholder = UnreadArgument(argumentParameter, MapCategory(forwarder.TypeCategory));
        if (placeholder != null)
        {
            return placeholder;
        }

        blocked =
            "is only forwarded to parameters nothing reads, but is NOT NULL and its type has no safe placeholder";
        return null;
    }

    /// <summary>Every forwarding target is a plain pass-along of a parameter nothing reads.</summary>
    private bool ForwardedOnlyToUnread(
        ProcedureParameterState parameter,
        HashSet<string> visiting,
        List<(string Procedure, ProcedureParameterState Parameter)> notNullRecipients,
        out string? blocked)
    {
        // No forwards returns false with no reason, so the caller falls back to its other sources.
        blocked = null;
        if (parameter.ForwardedTo is not { Count: > 0 } forwards)
        {
            return false;
        }

        foreach (var forward in forwards)
        {
            // Each forward must resolve to a procedure indexed in the constructor.
            if (!forward.Resolved || !_proceduresByObject.TryGetValue(forward.Procedure, out var callee))
            {
                blocked = $"is only forwarded to {forward.Procedure}, which is not in the workload";
                return false;
            }

            // A positional forward names no receiving parameter, so it cannot be followed.
            if (forward.Parameter is null)
            {
                blocked =
                    $"is forwarded to {forward.Procedure} by position, and which of its parameters receives it is unknown";
                return false;
            }

            if (!callee.ParametersByName.TryGetValue(forward.Parameter.Trim(), out var recipient))
            {
                blocked = $"is forwarded to {forward.Procedure}, which declares no parameter '{forward.Parameter}'";
                return false;
            }

            // NOT NULL recipients are collected at every depth of the walk.
            if (recipient.NotNull == true)
            {
                notNullRecipients.Add((forward.Procedure, recipient));
            }

            // A recipient marked true or left unmarked counts as reading the value unless it, in
            // turn, only forwards to unread parameters.
            if (recipient.Referenced != false)
            {
                string? reason = null;
                var key = callee.Procedure.Object + "\0" + recipient.Name;
                // When the recipient is already being visited, the walk is in a cycle; it falls
                // through with no reason and gets the generic message.
                if (visiting.Add(key))
                {
                    // a recipient that only forwards further counts as unread; a cycle back
                    // through a visited recipient does not
                    var onlyUnread = ForwardedOnlyToUnread(recipient, visiting, notNullRecipients, out reason);
                    // The key is removed after returning so that sibling forwards can visit the
                    // same recipient again.
                    visiting.Remove(key);
                    if (onlyUnread)
                    {
                        continue;
                    }
                }

                blocked = reason
                          ?? $"is forwarded to {forward.Procedure} '{forward.Parameter}', which reads it and has " +
                          "no derivable value either";
                return false;
            }
        }

        // Reached only when every forward led to an unread recipient.
        return true;
    }

    /// <summary>
    /// The parameter's declared default as an argument; null when it declares none or the default
    /// is an expression the engine evaluates.
    /// </summary>
    private static ExecArg? DeclaredDefault(ProcedureParameterState parameter, ExecArgCategory category)
    {
        var defaultText = parameter.Default;
        ExecArg Null() => new(
            parameter.Name,
            ExecArgKind.Null,
            null,
            ExecArgCategory.Quoted,
            ExecCaseCategory.Typical,
            ExecCandidateSource.Data);
        ExecArg Value() => new(
            parameter.Name,
            ExecArgKind.Value,
            defaultText,
            category,
            ExecCaseCategory.Typical,
            ExecCandidateSource.Data);
        // A parameter that declares no default gives no candidate.
        if (defaultText == null)
        {
            return null;
        }

        // Without a recorded kind, a default reading NULL is NULL and any other is taken as its value.
        return parameter.DefaultKind?.Trim().ToLowerInvariant() switch
        {
            DefaultKindNull => Null(),
            DefaultKindLiteral => Value(),
            DefaultKindExpression => null,
            _ => defaultText.Trim().Equals(NullKeyword, StringComparison.OrdinalIgnoreCase)
                ? Null()
                : Value(),
        };
    }

    /// <summary>
    /// An argument for a parameter nothing reads: NULL when it may be null, otherwise a placeholder
    /// of its type, or null when the type has none.
    /// </summary>
    private static ExecArg? UnreadArgument(ProcedureParameterState parameter, ExecArgCategory category)
    {
        // A parameter not declared NOT NULL (false or unknown) gets NULL.
        if (parameter.NotNull != true)
        {
            return new ExecArg(
                parameter.Name,
                ExecArgKind.Null,
                null,
                ExecArgCategory.Quoted,
                ExecCaseCategory.Typical,
                ExecCandidateSource.Data);
        }

        // A NOT NULL parameter gets the placeholder for its type category, or nothing when the
        // category has none.
        var placeholder = Placeholder(parameter.TypeCategory);
        return placeholder == null
            ? null
            : new ExecArg(parameter.Name, ExecArgKind.Value, placeholder, category, ExecCaseCategory.Typical, ExecCandidateSource.Data);
    }

    /// <summary>
    /// The first sampled value of a bound column that yields an admissible argument.
    /// </summary>
    private ExecArg? ResolveBindingCandidate(
        ProcedureParameterState parameter,
        ProcedureColumnBindingState binding,
        IColumnSampleView samples)
    {
        // A binding without both a table and a column has nothing to sample.
        if (string.IsNullOrEmpty(binding.Table) || string.IsNullOrEmpty(binding.Column))
        {
            return null;
        }

        // Samples are tried in order, and the first one that converts and is admitted wins.
        return samples.Samples(binding.Table, binding.Column)
            .Select(rawValue => ArgFromColumnValue(parameter, binding, rawValue))
            .FirstOrDefault(candidate => candidate != null && ParameterBoundChecker.Admits(parameter, candidate));
    }

    private ExecArg? ArgFromColumnValue(ProcedureParameterState parameter, ProcedureColumnBindingState binding, string value)
    {
        var category = MapCategory(parameter.TypeCategory);
        // A direct binding passes the column value through unchanged.
        if (binding.ViaVariable == null)
        {
            return new ExecArg(parameter.Name, ExecArgKind.Value, value, category, ExecCaseCategory.Typical, ExecCandidateSource.Data);
        }

        // A binding through a variable yields an argument only for a parameter expression whose
        // transform the inverter can reverse for this value.
        if (string.Equals(binding.ValueKind, "parameter_expression", StringComparison.OrdinalIgnoreCase) &&
             binding.Transform is { } transform &&
            _inverter.TryInvert(transform, value, parameter.TypeCategory, out var calleeArg) && calleeArg != null)
        {
            return new ExecArg(parameter.Name, ExecArgKind.Value, calleeArg, category, ExecCaseCategory.Typical, ExecCandidateSource.Data);
        }

        return null;
    }

    private static string DescribeBound(JointConstraintState bound)
    {
        // For example, limit 30 with unit " days " reads "(limit 30 days)"; a blank unit adds
        // nothing.
        var unit = string.IsNullOrWhiteSpace(bound.Unit) ? "" : " " + bound.Unit.Trim();
        return $"{bound.Kind} bound on {string.Join(", ", bound.Parameters)} (limit {bound.Limit}{unit})";
    }

    /// <summary>
    /// For example, with primary bindings and 3 witness rows this gives "only 3 distinct coherent
    /// row(s)"; with 15 or more it blames repetition after de-duplication.
    /// </summary>
    private static string ShortfallReason(ProcedureBindingShape shape, int witnessCount) =>
        shape.PrimaryBindings.Count == 0
            ? "no parameter is drawn from generated rows"
            : witnessCount < 15
                ? $"only {witnessCount} distinct coherent row(s) for {shape.AnchorTable}"
                : "the argument sets repeat after de-duplication";

    /// <summary>The first binding naming a parameter as its source, in declaration order.</summary>
    internal static Dictionary<string, ProcedureParameterBindingState> BindingsByParameter(
        TestbedConstraintSourceState proc)
    {
        var byParameter = new Dictionary<string, ProcedureParameterBindingState>(StringComparer.OrdinalIgnoreCase);
        foreach (var binding in proc.ParameterBindings)
        {
            if (!string.IsNullOrEmpty(binding.Parameter))
            {
                // Bindings naming no parameter are ignored, and for each trimmed name the first
                // binding wins.
                byParameter.TryAdd(binding.Parameter.Trim(), binding);
            }
        }

        return byParameter;
    }

    /// <summary>
    /// The anchor table, or the join key naming the same table, for a bound table; otherwise the
    /// table itself.
    /// </summary>
    private static string RepresentativeTable(ProcedureBindingShape shape, string table)
    {
        // Returns the anchor's or join key's own spelling of the table, so matches made with
        // TableNameComparer use one name.
        if (shape.AnchorTable is { } anchor && TableNameComparer.Instance.Equals(table, anchor))
        {
            return anchor;
        }

        return shape.Joins.Keys.FirstOrDefault(t => TableNameComparer.Instance.Equals(t, table)) ?? table;
    }

    /// <summary>
    /// Collects the comparison values and NULL-arm signal a branch predicate states against the
    /// parameter itself.
    /// </summary>
    private static void CollectParameterLiterals(
        ExprState node,
        string parameterName,
        List<string> literals,
        List<string> orderedLiterals,
        ref bool nullArm)
    {
        // A comparison node is handled as a leaf; only other node kinds are searched through their
        // arguments.
        if (node.GetCategory() == ExprCategory.Comparison)
        {
            var view = ExprAtoms.View(node);
            // Only comparisons that mention this parameter, matched trimmed and
            // case-insensitively, contribute values.
            if (view.Parameters.Any(p => string.Equals(p.Trim(), parameterName.Trim(), StringComparison.OrdinalIgnoreCase)))
            {
                // IS NULL sets the NULL-arm flag; any values in the same comparison are still
                // collected.
                if (PredicateOperators.Normalize(node.Op) == "IS NULL")
                {
                    nullArm = true;
                }

                foreach (var value in view.Values)
                {
                    // Literals are de-duplicated by exact text.
                    if (!literals.Contains(value, StringComparer.Ordinal))
                    {
                        literals.Add(value);
                    }
                }

                // an ordered comparison of the parameter against one literal is also recorded
                // on its own
                if (IsOrderedParameterVersusLiteral(view) &&
                    !orderedLiterals.Contains(view.Values[0], StringComparer.Ordinal))
                {
                    orderedLiterals.Add(view.Values[0]);
                }
            }

            // Nested nodes under a comparison are not searched.
            return;
        }

        foreach (var arg in node.Args ?? Array.Empty<ExprState>())
        {
            CollectParameterLiterals(arg, parameterName, literals, orderedLiterals, ref nullArm);
        }
    }

    private static bool IsOrderedParameterVersusLiteral(ExprAtomView view) =>
        view.IsPlain &&
        view.Parameters is { Count: 1 } &&
        view.Values is { Count: 1 } &&
        view.Columns is { Count: 0 } &&
        view.Operator is ">" or ">=" or "<" or "<=";

    /// <summary>
    /// A missing or unrecognized type category, such as "date", maps to Quoted.
    /// </summary>
    private static ExecArgCategory MapCategory(string? typeCategory) =>
        typeCategory?.Trim().ToLowerInvariant() switch
        {
            "integer" or "number" => ExecArgCategory.Numeric,
            "boolean" => ExecArgCategory.Boolean,
            _ => ExecArgCategory.Quoted,
        };

    /// <summary>
    /// For example, "dbo.f(int)" becomes "dbo.f", and an identity without parentheses is only
    /// trimmed.
    /// </summary>
    internal static string CallTarget(string identity)
    {
        var end = identity.IndexOf('(');
        return (end >= 0 ? identity[..end] : identity).Trim();
    }

    /// <summary>Two statements identical up to their labels are one invocation, not two.</summary>
    private static string StructuralKey(ExecStatement statement) =>
        statement.Shape.ToString() + "|" + statement.CallTarget + "(" +
        string.Join(",", statement.Args.Select(a => $"{a.Name}:{a.Kind}:{a.RawValue}")) + ")";

    /// <summary>
    /// Object types are matched case-insensitively.
    /// </summary>
    internal static bool IsCallable(TestbedConstraintSourceState proc) =>
        IsProcedure(proc) || IsFunction(proc);

    private static bool IsProcedure(TestbedConstraintSourceState proc) =>
        string.Equals(proc.ObjectType, "PROCEDURE", StringComparison.OrdinalIgnoreCase);

    private static bool IsFunction(TestbedConstraintSourceState proc) =>
        string.Equals(proc.ObjectType, "FUNCTION", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// The call form: a procedure call for a procedure; for a function, its registered return kind,
    /// or null when the return kind is neither scalar nor table.
    /// </summary>
    private static ExecCallShape? CallShape(TestbedConstraintSourceState proc)
    {
        // Every non-function object here is a procedure, because callers first filter with
        // IsCallable.
        if (!IsFunction(proc))
        {
            return ExecCallShape.Procedure;
        }

        // Return kinds other than scalar or table give null, and the caller emits the scalar form.
        return proc.ReturnKind?.Trim().ToLowerInvariant() switch
        {
            "scalar" => ExecCallShape.ScalarFunction,
            "table" => ExecCallShape.TableFunction,
            _ => null,
        };
    }

    /// <summary>
    /// A parameter counts as table-valued either by its kind or by having a non-empty table shape.
    /// </summary>
    internal static bool IsTableValued(ProcedureParameterState parameter) =>
        string.Equals(parameter.ParamKind, TableValuedKind, StringComparison.OrdinalIgnoreCase) ||
        parameter.TableShape.Count > 0;
}
