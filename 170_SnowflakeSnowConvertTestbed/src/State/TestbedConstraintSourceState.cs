using System.Collections.Generic;
using System.Linq;
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;


/// <summary>
/// Snapshot of the source-side entities the testbed-procedure plugin parses: one branching SQL
/// procedure or function, with its branch tree, predicate atoms and related facts.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record TestbedConstraintSourceState : ITestbedConstraintSource, ITestbedObjectState, ITestbedBranchSource
{
    /// <summary>The routine's full name as spelled in its source file.</summary>
    [Key(0)] public string Object { get; init; } = string.Empty;
    /// <summary>The routine kind of this <c>.sql</c> file; defaults to <c>"PROCEDURE"</c>.</summary>
    [Key(1)] public string ObjectType { get; init; } = "PROCEDURE";
    /// <summary>The atom-tree branch points of the routine.</summary>
    [Key(2)] public IReadOnlyList<ProcedureBranchState> Branches { get; init; } = System.Array.Empty<ProcedureBranchState>();
    /// <summary>The joins of the queries in the routine body.</summary>
    [Key(3)] public IReadOnlyList<ProcedureJoinState> Joins { get; init; } = System.Array.Empty<ProcedureJoinState>();
    /// <summary>Stable id of the routine's code unit.</summary>
    [Key(4)] public string CodeUnitId { get; init; }
    /// <summary>Directory holding this routine's captured artifacts, relative to the run's artifacts root.</summary>
    [Key(8)] public string ArtifactsPath { get; init; }
    /// <summary>The <c>EXISTS</c> / <c>NOT EXISTS</c> predicates of the routine body.</summary>
    [Key(5)] public IReadOnlyList<ProcedureSemiAntiJoinState> SemiAntiJoins { get; init; } = System.Array.Empty<ProcedureSemiAntiJoinState>();
    /// <summary>Predicate atoms <c>{column, op, value}</c> read from the routine body.</summary>
    [Key(6)] public IReadOnlyList<ProcedurePredicateState> Predicates { get; init; } = System.Array.Empty<ProcedurePredicateState>();
    /// <summary>Assignment atoms <c>column = expression</c> read from the routine body.</summary>
    [Key(7)] public IReadOnlyList<ProcedureAssignmentState> Assignments { get; init; } = System.Array.Empty<ProcedureAssignmentState>();
    /// <summary>The routine's parameters.</summary>
    [Key(9)] public IReadOnlyList<ProcedureParameterState> Parameters { get; init; } = System.Array.Empty<ProcedureParameterState>();
    /// <summary>The routine's parameter bindings.</summary>
    [Key(10)] public IReadOnlyList<ProcedureParameterBindingState> ParameterBindings { get; init; } = System.Array.Empty<ProcedureParameterBindingState>();
    /// <summary>Body-local derived columns, as <c>"Table.Column"</c>.</summary>
    [Key(11)] public IReadOnlyList<string> DerivedColumns { get; init; }
    /// <summary>Catalog ids of the columns the routine writes.</summary>
    [Key(12)] public IReadOnlyList<string> WrittenTableIds { get; init; }
    /// <summary>Catalog ids of the columns the routine reads.</summary>
    [Key(13)] public IReadOnlyList<string> ReadTableIds { get; init; }
    /// <summary>The routine's INSERT targets.</summary>
    [Key(14)] public IReadOnlyList<InsertTargetState> InsertTargets { get; init; }
    /// <summary>Column definitions of the body-local table variables.</summary>
    [Key(15)] public IReadOnlyList<DerivedColumnDefinitionState> DerivedColumnDefinitions { get; init; }
    /// <summary>The flat input files the routine reads.</summary>
    [Key(16)] public IReadOnlyList<InputFileState> InputFiles { get; init; }
    /// <summary>Primary- and unique-key usages disclosed by the routine's own constructs.</summary>
    [Key(17)] public IReadOnlyList<KeyUsageState> KeyUsages { get; init; }
    /// <summary>What the routine returns.</summary>
    [Key(18)] public string ReturnKind { get; init; }
    /// <summary>The routine's joint column constraints.</summary>
    [Key(19)] public IReadOnlyList<JointConstraintState> JointConstraints { get; init; }
    /// <summary>The HTTP requests the routine issues.</summary>
    [Key(20)] public IReadOnlyList<HttpRequestState> HttpRequests { get; init; }
    /// <summary>The scripts' input-file attachments.</summary>
    [Key(21)] public IReadOnlyList<ScriptInputFileState> ScriptInputFiles { get; init; }

    /// <summary>
    /// Unlike ListingObligations, this list takes no account of solved-by-construction branches:
    /// every branch contributes its arms. For example, three branches give three sets of arms here
    /// even when one of them is dropped from the listing.
    /// </summary>
    [IgnoreMember]
    IReadOnlyList<ObligationKey> ITestbedBranchSource.Obligations
    {
        get
        {
            var list = new List<ObligationKey>();
            foreach (var branch in Branches)
            {
                // Arms are keyed by the branch's global id, not its local BranchId, so keys from
                // different routines cannot collide.
                list.AddRange(ObligationKey.ArmsOf(
                    Object, ((ITestbedObjectState)this).BranchGlobalId(branch.BranchId)));
            }

            return list;
        }
    }

    (IReadOnlyList<ObligationKey> Listing, IReadOnlyList<ObligationDrop> Drops)
        ITestbedBranchSource.ListingObligations()
    {
        var listing = new List<ObligationKey>();
        var drops = new List<ObligationDrop>();
        foreach (var branch in Branches)
        {
            var globalId = ((ITestbedObjectState)this).BranchGlobalId(branch.BranchId);
            // A branch decided by its own literals yields no listed arms; both arms are recorded
            // as drops instead, with the predicate text, so the drop is reported rather than the
            // branch silently disappearing.
            if (IsSolvedByConstruction(branch))
            {
                drops.AddRange(ObligationDrop.BothArms(
                    Object, globalId, ObligationDropReason.SolvedByConstruction, branch.PredicateText));
            }
            else
            {
                listing.AddRange(ObligationKey.ArmsOf(Object, globalId));
            }
        }

        return (listing, drops);
    }

    /// <summary>
    /// The constraints the generator cannot solve by construction: each predicate atom that is
    /// neither witnessed by its literals nor a parameter-only guard, every join edge, and each
    /// branch not solved by construction, each tagged with its location.
    /// </summary>
    public IEnumerable<UnsolvedConstraint> ExtractUnsolvedConstraints()
    {
        // One renderer is shared by the predicate and branch passes.
        var renderer = new PredicateDetailRenderer();
        for (var i = 0; i < Predicates.Count; i++)
        {
            var predicate = Predicates[i];
            if (IsWitnessedByItsLiterals(predicate) || TestsOnlyParameters(predicate)) continue;
            var detail = renderer.RenderPredicate(
                predicate.Column, predicate.Operator, predicate.Values, predicate.Value);
            yield return new UnsolvedConstraint(
                Object, predicate.Table, predicate.Column, "branch_predicate",
                detail.Detail, new[] { $"predicates[{i}]" },
                Left: detail.Left, Op: detail.Op, Right: Operands(detail.Right),
                OperandIdentityUnresolved: detail.OperandIdentityUnresolved);
        }

        // Every join edge is emitted unconditionally; no join is considered solved by
        // construction. Multi-column keys are joined with "+", so columns a and b give "a+b".
        for (var i = 0; i < Joins.Count; i++)
        {
            var join = Joins[i];
            yield return new UnsolvedConstraint(
                Object, join.LeftTable, string.Join("+", join.LeftColumns), "join_edge",
                join.Describe(join.LeftTable, join.RightTable), new[] { $"joins[{i}]" },
                RightTable: join.RightTable,
                RightColumn: string.Join("+", join.RightColumns));
        }

        for (var i = 0; i < Branches.Count; i++)
        {
            var branch = Branches[i];
            // Uses the same test as ListingObligations, so a branch dropped from the listing is
            // never also reported as unsolved.
            if (IsSolvedByConstruction(branch)) continue;
            var detail = renderer.RenderBranch(branch.Predicate, branch.PredicateText);
            var location = $"branches[{i}]";
            var branchGlobalId = ((ITestbedObjectState)this).BranchGlobalId(branch.BranchId);
            var parameters = CollectParameters(branch.Predicate);
            // A branch whose atom names no column is emitted with null table and column; only its
            // parameters and operands locate it.
            if (branch.Columns.Count == 0)
            {
                // No column: the atom is over parameters and literals only.
                yield return new UnsolvedConstraint(
                    Object, null, null, "branch_predicate",
                    detail.Detail, new[] { location },
                    branchGlobalId,
                    parameters,
                    Left: detail.Left, Op: detail.Op, Right: Operands(detail.Right),
                    OperandIdentityUnresolved: detail.OperandIdentityUnresolved);
                // Skips the column path below, which reads branch.Columns[0] and would fail on an
                // empty list.
                continue;
            }

            // Every column the atom names is passed on, primary first.
            IReadOnlyList<ConstraintColumn>? columns = new List<ConstraintColumn>(branch.Columns
                .DistinctBy(c => $"{c.Table}.{c.Column}", System.StringComparer.OrdinalIgnoreCase)
                .Select(c => new ConstraintColumn(NullIfEmpty(c.Table), c.Column)));
            // The primary column is taken before de-duplication, so it is always the first column
            // as parsed, and the DistinctBy above keeps that same entry first.
            var primary = branch.Columns[0];
            yield return new UnsolvedConstraint(
                Object, NullIfEmpty(primary.Table), primary.Column, "branch_predicate",
                detail.Detail, new[] { location },
                branchGlobalId,
                parameters,
                columns,
                Left: detail.Left, Op: detail.Op, Right: Operands(detail.Right),
                OperandIdentityUnresolved: detail.OperandIdentityUnresolved);
        }
    }

    /// <summary>
    /// True when the predicate carries no literal values and names only the routine's parameters —
    /// a runtime guard that no constraint realizes.
    /// </summary>
    private bool TestsOnlyParameters(ProcedurePredicateState predicate)
    {
        bool IsParameter(string name) => Parameters.Any(p =>
            p.Name.Length > 0 && string.Equals(p.Name, name, System.StringComparison.OrdinalIgnoreCase));

        // With no declared parameters nothing can be a parameter-only guard, and any literal or
        // typed value means a constraint can realize the test, so both cases stay in the unsolved
        // set.
        if (Parameters.Count == 0 || predicate.ValueKind is not null ||
            predicate.LiteralValues is { Count: > 0 })
            return false;

        // All() is true over an empty Values list, so a predicate with no operands counts only
        // when its own column name is a parameter; with operands, every operand must be a
        // parameter and the column is not checked.
        return predicate.Values.All(IsParameter) &&
            (predicate.Values.Count > 0 || IsParameter(predicate.Column));
    }

    private static IReadOnlyList<string> CollectParameters(ExprState? node)
    {
        // Walks the whole tree — the (LHS, operands) may sit behind an AND/OR wrapper.
        void Walk(ExprState current, List<string> names)
        {
            // Parameters are collected once each, compared case-insensitively, in first-seen order
            // of a depth-first walk.
            if (current.Op == "param" && current.Parameter is { Length: > 0 } parameter
                && !names.Contains(parameter, System.StringComparer.OrdinalIgnoreCase))
                names.Add(parameter);
            // A null Args list is treated as a leaf.
            foreach (var argument in current.Args ?? System.Array.Empty<ExprState>())
                Walk(argument, names);
        }

        // A branch without a predicate tree has no parameters.
        if (node is null) return System.Array.Empty<string>();
        var names = new List<string>();
        Walk(node, names);
        return names;
    }

    private static bool IsSolvedByConstruction(ProcedureBranchState branch) =>
        IsWitnessedByItsLiterals(branch.Predicate);

    /// <summary>True when the predicate is a literal equality test whose every value is a literal — decided by construction.</summary>
    private static bool IsWitnessedByItsLiterals(ProcedurePredicateState predicate) =>
        predicate.IsLiteralEqualityTest
        && predicate.LiteralValues.Count == predicate.Values.Count;

    /// <summary>True for an equality-family comparison over one plain column with literal values and no parameters.</summary>
    private static bool IsWitnessedByItsLiterals(ExprState? atom)
    {
        // Only equality-family comparisons qualify; any other operator or category leaves the
        // branch unsolved.
        if (atom is null || atom.GetCategory() != ExprCategory.Comparison ||
            !PredicateOperators.IsEqualityFamily(atom.Op)) return false;
        var side = ExprAtoms.View(atom);
        // The atom must be one plain column against at least one value with no parameter, e.g.
        // status = 'A' or status IN ('A','B'); col = @p does not qualify.
        return side is { IsPlain: true, Columns.Count: 1, Parameters.Count: 0, Values.Count: > 0 };
    }

    // The emitted right side: null when there are no operands.
    private static IReadOnlyList<UnsolvedOperand>? Operands(IReadOnlyList<UnsolvedOperand> right) =>
        right.Count > 0 ? right : null;

    // Empty strings map to null.
    private static string? NullIfEmpty(string? value) =>
        string.IsNullOrEmpty(value) ? null : value;
}
