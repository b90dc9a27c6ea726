/*
 * Validates one predicate-fill declaration and merges it into the working state's fill list. Each
 * rejection adds a message to ctx.Errors and returns without changing the state. Apply requires
 * the entry to be either a valued fill or a non-coverable declaration, resolves its table and
 * exactly one branch, and then builds the fill state through NonCoverable or Fill. Fill checks the
 * value first against the column with PredicateFillValueValidator, then against the branch
 * predicate with PredicateFillVerifier. The accepted state replaces any earlier fill with the same
 * FillId and is recorded as applied.
 */
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

internal static class PredicateFillMerger
{
    private const string Directive = "predicate_fills";

    internal static void Apply(EnrichmentWorkingState ws, PredicateFillEntry entry, EnrichmentContext ctx)
    {
        // A fill counts as valued only when both the column and the value are present, so a column
        // without a value is treated the same as an empty declaration.
        var valued = !string.IsNullOrEmpty(entry.Column) && entry.Value is not null;
        var nonCoverable = !string.IsNullOrEmpty(entry.NonCoverableReason);
        if (valued == nonCoverable)
        {
            // Exactly one is decided. A declaration carrying both is a fill that
            // cannot be trusted either way; one carrying neither says nothing.
            ctx.Errors.Add(
                $"predicate_fills: '{entry.FillId}' must carry either a column + value or a " +
                $"non_coverable_reason, not {(valued ? "both" : "neither")}.");
            return;
        }

        // A null Parameters list makes this comparison false, so a non-coverable entry is rejected
        // only when it actually lists one or more parameters.
        if (nonCoverable && entry.Parameters?.Count > 0)
        {
            ctx.Errors.Add(
                $"predicate_fills: non-coverable '{entry.FillId}' must carry no parameters — there is " +
                "nothing to bind when nothing is filled.");
            return;
        }

        // The table is resolved for non-coverable entries too, because its object name is still
        // passed to RecordApplied.
        if (!ws.TryGetTableIndex(entry.Table, out var tableIndex))
        {
            ctx.Errors.Add($"predicate_fills: table '{entry.Table}' does not exist.");
            return;
        }

        var table = ws[tableIndex];
        // All matching branches are collected so that a duplicated id is reported instead of one
        // branch being picked silently.
        var matches = ws.FindBranches(entry.BranchId);
        if (matches.Count == 0)
        {
            ctx.Errors.Add($"predicate_fills: branch '{entry.BranchId}' does not exist. Use the branch_id from list-unsolved.");
            return;
        }

        if (matches.Count > 1)
        {
            ctx.Errors.Add(
                $"{Directive}: branch id '{entry.BranchId}' is ambiguous — {matches.Count} branches share it, so the " +
                "fill cannot be verified against a known predicate. The workload's code_unit_id is missing or duplicated; " +
                "re-run init against a project whose registry resolves this object.");
            return;
        }

        var branch = matches[0];

        if (nonCoverable && ReferencesNoColumn(branch))
        {
            // A branch that references no column at all is not a coverage
            // question — there is no row to be missing — so it cannot be
            // declared non-coverable here; it belongs in the branch census's
            // exclusion pass.
            ctx.Errors.Add(
                $"predicate_fills: branch '{entry.BranchId}' references no table column, so it is not a data-coverage " +
                "question and cannot be marked non-coverable here. Housekeeping guards, always-runs arms and environment " +
                "checks belong in the branch census's exclusion pass, not in an enrichment fill.");
            return;
        }

        var fill = nonCoverable
            ? NonCoverable(entry, branch)
            : Fill(entry, table, branch, ctx);
        // Fill has already added its own error before it returns null, so nothing more is added
        // here.
        if (fill is null)
        {
            return;
        }

        // Matching is ordinal on FillId, so re-applying the same id overwrites the earlier fill.
        // Ids that differ only in case, such as 'f1' and 'F1', are kept as separate fills.
        ws.PredicateFills.UpsertBy(fill.Value.State, existing => string.Equals(existing.FillId, entry.FillId, StringComparison.Ordinal));
        ctx.RecordApplied(
            Directive,
            table.Object,
            fill.Value.State.Column,
            fill.Value.Display,
            entry.SourceEvidence);
    }

    private static (PredicateFillState State, string Display) NonCoverable(
        PredicateFillEntry entry,
        ProcedureBranchState branch)
    {
        // The predicate text is carried over so an audit of the spec does not have
        // to join against the census to learn what was concluded impossible.
        return (
            new PredicateFillState
            {
                FillId = entry.FillId,
                BranchId = entry.BranchId,
                NonCoverableReason = entry.NonCoverableReason,
                Predicate = branch.PredicateText,
            },
            $"branch '{entry.BranchId}' marked non-coverable: {entry.NonCoverableReason}");
    }

    private static (PredicateFillState State, string Display)? Fill(
        PredicateFillEntry entry,
        TestbedTableState table,
        ProcedureBranchState branch,
        EnrichmentContext ctx)
    {
        // Apply reaches Fill only when the entry is valued, so Column and Value are non-null here.
        var column = table.FindColumn(entry.Column!);
        if (column is null)
        {
            ctx.Errors.Add($"{Directive}: column '{entry.Column}' does not exist on '{entry.Table}'.");
            return null;
        }

        // A fill is held to the same checks generation applies: a fill the
        // generator would not enact could never cover its branch.
        if (!PredicateFillValueValidator.TryValidate(table, column, entry.Value!, out var invalid))
        {
            ctx.Errors.Add($"{Directive}: '{entry.FillId}' {invalid}");
            return null;
        }

        var bindings = new List<ParameterBindingState>();
        // A null parameter list gives no bindings. Each binding is copied by name and value,
        // passed to the verifier together with the pinned value, and stored on the fill.
        bindings.AddRange((entry.Parameters ?? []).Select(p => new ParameterBindingState
        {
            Name = p.Name,
            Value = p.Value,
        }));
        IReadOnlyList<ParameterBindingState> bound = bindings.AsReadOnly();

        var verification = PredicateFillVerifier.Verify(branch.Predicate, table, column.Name, entry.Value!, bound);
        // Contradicted is the only verdict that rejects the fill. Any verdict other than Verified
        // is still accepted, but the fill is stored as unverified.
        if (verification.Verdict == FillVerdict.Contradicted)
        {
            ctx.Errors.Add(
                $"{Directive}: '{entry.FillId}' value '{entry.Value}' does not satisfy the predicate of branch " +
                $"'{entry.BranchId}' ({branch.PredicateText}).");
            return null;
        }

        // This flag drives both the stored Predicate and the display text. A verified fill stores
        // the decided atom, while any other fill falls back to a plain "column = value" form.
        var verified = verification.Verdict == FillVerdict.Verified;

        return (
            new PredicateFillState
            {
                FillId = entry.FillId,
                BranchId = entry.BranchId,
                Table = table.Object,
                Column = column.Name,
                Value = entry.Value,
                Parameters = bound,
                Verified = verified,
                Operator = verification.Operator,
                OperandValues = verification.OperandValues,
                Predicate = verified
                    ? RenderGate(column.Name, verification.Operator, verification.OperandValues)
                    : $"{column.Name} = {entry.Value}",
            },
            verified
                ? $"{column.Name} = '{entry.Value}' covers branch '{entry.BranchId}'"
                : $"{column.Name} = '{entry.Value}' covers branch '{entry.BranchId}' (unverified: no decidable atom " +
                  "over the pinned column)");
    }

    /// <summary>
    /// Renders the decided atom as a predicate over the pinned column: the bare
    /// operator without operands, the single operand, or a parenthesised list.
    /// </summary>
    private static string RenderGate(string column, string? @operator, IReadOnlyList<string> operands)
    {
        // For column STATUS, the operator "IN" with operands [A, B] renders "STATUS IN (A, B)".
        // The operator "=" with the single operand [5] renders "STATUS = 5".
        return operands switch
        {
            [] => $"{column} {@operator}",
            [var single] => $"{column} {@operator} {single}",
            _ => $"{column} {@operator} ({string.Join(", ", operands)})",
        };
    }

    private static bool ReferencesNoColumn(ProcedureBranchState branch)
    {
        bool HasColumnLeaf(ExprState node)
        {
            // The predicate tree is walked recursively through Args, and a node with null Args is
            // treated as a leaf.
            return node.Op == "col" || (node.Args ?? []).Any(HasColumnLeaf);
        }

        // Both conditions must hold. A branch that lists no columns but whose predicate tree
        // contains a "col" node still references a column.
        return branch.Columns.Count == 0 && (branch.Predicate is null || !HasColumnLeaf(branch.Predicate));
    }
}
