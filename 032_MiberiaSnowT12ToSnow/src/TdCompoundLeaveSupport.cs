/*
 * Rewrites translated statement lists so that statements following a leave tied to a named flag
 * run only while that flag is false. RewriteStatementList walks the original list and the
 * translated list side by side. TryAlignWidths works out how many translated statements each
 * original slot became. RewriteAligned then steps through the slots, descending via RewriteNested
 * into IF, labeled and compound bodies, and wraps each later non-exception statement in IF (NOT
 * flag) once a slot containing the target leave has passed. When the widths do not add up,
 * TryRewriteUnaligned instead guards everything after the first assignment to the flag.
 * Decorations on the instance supply flag names, loop-exit facts and cached labeled widths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>Support for rewriting compound leave sites guarded by a leave flag.</summary>
public static class TdCompoundLeaveSupport
{
    /// <summary>Unwraps a T12 execution wrapper.</summary>
    public static ISqlStatement Unwrap(ISqlStatement? statement)
    {
        // Only one TdStat layer is removed; any other statement, including null, is returned as
        // given.
        if (statement is TdStat t)
            return t.Stat;
        return statement!;
    }

    /// <summary>Gets the compound statement inside a labeled statement.</summary>
    public static SqlCompoundStat? GetLabeledCompound(SqlLabeledStat node) =>
        Unwrap(node.Statement) as SqlCompoundStat;

    /// <summary>True when the statement is, or contains, a leave that targets the flag.</summary>
    public static bool ContainsTargetLeave(ISqlStatement? statement, string flagName, IDecorable instance)
    {
        // Both TdStat and SfStat layers are removed so that a leave sitting inside either wrapper
        // is matched directly.
        var core = UnwrapExecution(statement);
        if (core is SqlFlowInterruptionStatement leave)
        {
            // A direct leave matches when its decorated flag name equals flagName ignoring case;
            // otherwise the decoration search below decides for the whole subtree.
            if (TdDecorations.GetCompoundLeaveFlagName(leave, instance)
                .Equals(flagName, StringComparison.OrdinalIgnoreCase))
                return true;
        }

        return TdDecorations.ContainsCompoundLeaveFlag(core, instance, flagName);
    }

    /// <summary>Iteratively unwraps execution wrappers (safety-bounded).</summary>
    public static ISqlStatement UnwrapExecution(ISqlStatement? statement)
    {
        var current = statement!;
        // At most four wrapper layers are removed; for example TdStat(SfStat(x)) yields x after
        // two steps. A wrapper whose Stat is null or is the wrapper itself stops the loop.
        for (var steps = 0; steps < 4; steps++)
        {
            ISqlStatement? next = current switch
            {
                TdStat t when t.Stat != null && !ReferenceEquals(t.Stat, current) => t.Stat,
                SfStat s when s.Stat != null && !ReferenceEquals(s.Stat, current) => s.Stat,
                _ => null
            };
            if (next == null)
                return current;
            current = next;
        }

        return current;
    }

    /// <summary>Rewrites a statement list so that statements after a leave are guarded by the flag.</summary>
    public static List<ISqlStatement> RewriteStatementList(
        Sequence<ISqlStatement> original,
        Sequence<ISqlStatement> transformed,
        string flagName,
        IDecorable instance,
        out bool changed)
    {
        // The set compares by reference and is shared by the whole recursive rewrite, so each
        // original node is rewritten at most once even if reached by several paths.
        var seen = new HashSet<ISqlStatement>(ReferenceEqualityComparer.Instance);
        return RewriteAligned(original, transformed, flagName, instance, seen, out changed);
    }

    /// <summary>True when any of the statements is an exception handler section.</summary>
    public static bool HasRelocatedExceptionSection(IReadOnlyList<ISqlStatement> statements)
    {
        // Termination wrappers are looked through too, because IsExceptionSection uses
        // StatementCore.
        for (var i = 0; i < statements.Count; i++)
        {
            if (IsExceptionSection(statements[i]))
                return true;
        }

        return false;
    }

    /// <summary>Emits <c>SET flagName = FALSE</c>.</summary>
    public static ISqlStatement CreateFlagReset(string flagName) =>
        SfEmit.Instance.Stat(
            SfEmit.Instance.AssignStat(
                SqlEmit.Instance.SimpleName(flagName),
                SqlEmit.Instance.LiteralExpr(
                    SqlEmit.Instance.Literal("FALSE", Miberia.AnsiSql.AST.LiteralKind.Bool)),
                default(Comments)),
            true);

    /// <summary>Enumerates direct statement lists on common compound/if/case carriers.</summary>
    public static IEnumerable<Sequence<ISqlStatement>> GetDirectStatementLists(ISqlStatement? inner)
    {
        // This is a lazy iterator; statement kinds not matched below yield no lists at all.
        switch (inner)
        {
            case SqlCompoundStat compound:
                yield return compound.Statements;
                break;
            case SqlBaseIf baseIf:
                yield return baseIf.Statements;
                foreach (var elseIf in baseIf.ElseIf)
                    yield return elseIf.Statements;
                if (baseIf.Else.HasValue)
                    yield return baseIf.Else.Value.Statements;
                break;
            case SqlCaseStatement caseStatement:
                foreach (var when in caseStatement.WhenCases)
                    yield return when.Stats;
                if (caseStatement.ElseCase.HasValue)
                    yield return caseStatement.ElseCase.Value.Stats;
                break;
            case SqlForStatement forStatement:
                yield return forStatement.LoopBody.Statements;
                break;
            case SqlWhile whileStatement:
                yield return whileStatement.Body.Statements;
                break;
            case SqlLoop loopStatement:
                yield return loopStatement.Body.Statements;
                break;
            case SqlRepeat repeatStatement:
                yield return repeatStatement.Body.Statements;
                break;
            case SqlLabeledStat labeled:
                var innerMost = Unwrap(labeled.Statement);
                // Unwrap passes a null inner statement through, so a labeled statement without one
                // yields nothing.
                if (innerMost == null)
                    break;
                if (innerMost is ISqlLoopStatement)
                {
                    // A labeled loop is yielded as a one-element list holding the loop itself
                    // rather than its body, so callers see the loop node.
                    yield return Sequence.Create(innerMost);
                }
                else
                {
                    foreach (var list in GetDirectStatementLists(innerMost))
                        yield return list;
                }

                break;
        }
    }

    /// <summary>
    /// Pairs one original slot with the single translated statement it became and descends only
    /// when both sides have matching shapes. It returns the translated statement untouched and
    /// leaves changed alone unless a branch actually rewrites something.
    /// </summary>
    private static ISqlStatement RewriteNested(
        ISqlStatement original,
        ISqlStatement transformed,
        string flagName,
        IDecorable instance,
        HashSet<ISqlStatement> seen,
        ref bool changed)
    {
        var origCore = UnwrapExecution(original);
        // A node already in seen was handled earlier in this rewrite, so it is passed through as
        // is.
        if (!seen.Add(origCore))
            return transformed;

        // A loop that the decorations mark as exited by this flag is returned untouched; its body
        // gets no guards.
        if (origCore is ISqlLoopStatement loop &&
            TdDecorations.LoopIsExitedByCompoundLeaveFlag(loop, instance, flagName))
        {
            return transformed;
        }

        var transCore = UnwrapExecution(transformed);

        if (origCore is SqlIfStatement origIf && transCore is SqlIfStatement transIf)
        {
            var rebuilt = TryRebuildIf(origIf, transIf, flagName, instance, seen, out var ifChanged);
            if (!ifChanged || rebuilt == null)
                return transformed;

            changed = true;
            return Rewrap(transformed, rebuilt);
        }

        // The recursion uses its own change flag so only a real inner change rebuilds the labeled
        // node; the rebuilt node keeps the translated label.
        if (origCore is SqlLabeledStat origLabel && transCore is SqlLabeledStat transLabel)
        {
            var innerChanged = false;
            var rewritten = RewriteNested(
                origLabel.Statement,
                transLabel.Statement,
                flagName,
                instance,
                seen,
                ref innerChanged);

            if (!innerChanged)
                return transformed;

            changed = true;
            return Rewrap(transformed, SqlEmit.Instance.LabeledStat(transLabel.Label, rewritten));
        }

        // An original labeled compound translated into an SfCompoundStat has its body rebuilt
        // through RewriteLabeledBody, which accounts for a leading dispatch IF inside loops.
        if (origCore is SqlLabeledStat origCompLabel && transCore is SfCompoundStat transSfLabelComp)
        {
            var labeledCompound = GetLabeledCompound(origCompLabel);
            if (labeledCompound == null)
                return transformed;

            var inner = RewriteLabeledBody(
                origCompLabel,
                labeledCompound,
                transSfLabelComp.Statements,
                flagName,
                instance,
                seen,
                out var labelCompChanged);

            if (!labelCompChanged)
                return transformed;

            changed = true;
            return Rewrap(
                transformed,
                transSfLabelComp.Copy(
                    statements: inner.ToSeq()));
        }

        if (origCore is SqlCompoundStat origComp &&
            transCore is SfCompoundStat transSfComp)
        {
            var rebuilt = TryRebuildCompound(origComp, transSfComp, flagName, instance, seen, out var compChanged);
            if (!compChanged || rebuilt == null)
                return transformed;

            changed = true;
            return Rewrap(transformed, rebuilt);
        }

        if (origCore is SqlCompoundStat origPlain &&
            transCore is SqlCompoundStat transPlain &&
            transCore.GetType() == typeof(SqlCompoundStat))
        {
            var rebuilt = TryRebuildCompound(origPlain, transPlain, flagName, instance, seen, out var compChanged);
            if (!compChanged || rebuilt == null)
                return transformed;

            changed = true;
            return Rewrap(transformed, rebuilt);
        }

        return transformed;
    }

    /// <summary>
    /// Returns null with changed false when no branch changed; unchanged branches reuse the
    /// translated nodes.
    /// </summary>
    private static SqlIfStatement? TryRebuildIf(
        SqlIfStatement original,
        SqlIfStatement transformed,
        string flagName,
        IDecorable instance,
        HashSet<ISqlStatement> seen,
        out bool changed)
    {
        changed = false;
        var thenList = RewriteAligned(original.Statements, transformed.Statements, flagName, instance, seen, out var thenChanged);

        var elseIf = transformed.ElseIf;
        var elseIfChanged = false;
        // Else-if branches are paired by index only when both sides have the same non-zero count;
        // otherwise the translated else-ifs are kept as they are.
        if (original.ElseIf.Count == transformed.ElseIf.Count && original.ElseIf.Any())
        {
            var rebuilt = new List<SqlElseIf>(original.ElseIf.Count);
            for (var i = 0; i < original.ElseIf.Count; i++)
            {
                var list = RewriteAligned(
                    original.ElseIf[i].Statements,
                    transformed.ElseIf[i].Statements,
                    flagName,
                    instance,
                    seen,
                    out var branchChanged);

                if (!branchChanged)
                {
                    rebuilt.Add(transformed.ElseIf[i]);
                    continue;
                }

                elseIfChanged = true;
                rebuilt.Add(transformed.ElseIf[i].Copy(statements: list.ToSeq()));
            }

            if (elseIfChanged)
                elseIf = rebuilt.ToSeq();
        }

        var elseBranch = transformed.Else;
        var elseBranchChanged = false;
        if (original.Else.HasValue &&
            transformed.Else.HasValue)
        {
            var list = RewriteAligned(original.Else.Value.Statements, transformed.Else.Value.Statements, flagName, instance, seen, out elseBranchChanged);
            if (elseBranchChanged)
                elseBranch = transformed.Else.Value.Copy(list.ToSeq());
        }

        if (!thenChanged && !elseIfChanged && !elseBranchChanged)
            return null;

        changed = true;
        var resultThen = thenChanged ? thenList.ToSeq() : transformed.Statements;
        return transformed.Copy(
            statements: resultThen,
            elseIf: elseIf,
            @else: elseBranch);
    }

    /// <summary>
    /// Returns null when the aligned rewrite of the body changes nothing, so callers keep the
    /// translated statement.
    /// </summary>
    private static SqlCompoundStat? TryRebuildCompound(
        SqlCompoundStat original,
        SqlCompoundStat transformed,
        string flagName,
        IDecorable instance,
        HashSet<ISqlStatement> seen,
        out bool changed)
    {
        var list = RewriteAligned(original.Statements, transformed.Statements, flagName, instance, seen, out changed);
        if (!changed)
            return null;

        return transformed.Copy(
            statements: list.ToSeq());
    }

    /// <summary>Splices transformed body across one or more original slots.</summary>
    private static List<ISqlStatement> RewriteAligned(
        Sequence<ISqlStatement> original,
        Sequence<ISqlStatement> transformed,
        string flagName,
        IDecorable instance,
        HashSet<ISqlStatement> seen,
        out bool changed)
    {
        // Example: original [A, L, B] with widths [1, 1, 2] and translated [a, l, b1, b2, H],
        // where H is a trailing exception section, gives bodyCount 4, which matches. a and l go
        // through RewriteNested, L sets skipRest, b1 and b2 are guarded, and H is appended
        // unchanged.
        changed = false;

        if (!TryAlignWidths(original, transformed, instance, out var widths, out var bodyCount))
        {
            if (TryRewriteUnaligned(original, transformed, flagName, instance, out var legacy, out changed))
                return legacy;

            // When neither aligned nor unaligned rewriting applies, the translated list is
            // returned as an unchanged copy.
            changed = false;
            return CopyStatements(transformed);
        }

        var output = new List<ISqlStatement>(transformed.Count);
        var skipRest = false;
        var transIdx = 0;

        for (var i = 0; i < original.Count; i++)
        {
            var origSlot = original[i];
            var width = widths[i];
            var containsLeave = ContainsTargetLeave(origSlot, flagName, instance);

            // A zero-width slot such as an exception handler section emits nothing, but a leave
            // inside it still starts guarding from the next slot.
            if (width == 0)
            {
                if (containsLeave)
                    skipRest = true;
                continue;
            }

            if (width == 1)
            {
                if (skipRest)
                    output.Add(SkipOrKeep(transformed[transIdx], flagName, ref changed));
                else
                {
                    var nested = false;
                    output.Add(RewriteNested(origSlot, transformed[transIdx], flagName, instance, seen, ref nested));
                    if (nested)
                        changed = true;
                }

                transIdx++;
            }
            else
            {
                var wide = RewriteWide(origSlot, transformed, transIdx, width, flagName, instance, seen, skipRest, out var wideChanged);
                output.AddRange(wide);
                if (wideChanged)
                    changed = true;
                transIdx += width;
            }

            // skipRest is set only after the slot is emitted, so the slot holding the leave is
            // never guarded itself.
            if (containsLeave)
                skipRest = true;
        }

        // Statements past bodyCount are the trailing exception sections; they are appended without
        // guards.
        for (var i = bodyCount; i < transformed.Count; i++)
            output.Add(transformed[i]);

        return output;
    }

    /// <summary>
    /// Succeeds only when the widths of all original slots sum to the translated count minus its
    /// trailing exception sections.
    /// </summary>
    private static bool TryAlignWidths(
        Sequence<ISqlStatement> original,
        Sequence<ISqlStatement> transformed,
        IDecorable instance,
        out List<int> widths,
        out int bodyCount)
    {
        widths = new List<int>(original.Count);
        // Shared across all slots so a labeled statement reached twice is measured only once.
        var counted = new HashSet<ISqlStatement>(ReferenceEqualityComparer.Instance);

        var origBody = 0;
        for (var i = 0; i < original.Count; i++)
        {
            var width = EmittedWidth(original[i], instance, counted);
            widths.Add(width);
            origBody += width;
        }

        bodyCount = transformed.Count - TrailingExceptionSectionCount(transformed);
        return origBody == bodyCount;
    }

    /// <summary>
    /// Width is the number of translated statements an original statement yields. An exception
    /// section yields 0, GET DIAGNOSTICS yields one per counted item, a measured labeled compound
    /// yields its flattened size, and everything else yields 1.
    /// </summary>
    private static int EmittedWidth(ISqlStatement statement, IDecorable instance, HashSet<ISqlStatement> seen)
    {
        var core = StatementCore(statement);

        if (core is SqlExceptionHandlerSection)
            return 0;

        if (core is SqlGetDiagnosticsStatement diagnostics)
            return DiagnosticsEmissionCount(diagnostics);

        if (core is not SqlLabeledStat labeled)
            return 1;

        // A labeled statement already counted in this pass counts as a single statement.
        if (!seen.Add(labeled))
            return 1;

        var cached = TdDecorations.GetLabeledCompoundEmittedWidth(labeled, instance);
        // A stored width of zero or less is treated as not cached and is measured again.
        if (cached > 0)
            return cached;

        var width = MeasureLabeledWidth(labeled, instance, seen);
        TdDecorations.SetLabeledCompoundEmittedWidth(labeled, instance, width);
        return width;
    }

    /// <summary>
    /// Returns 1, meaning the labeled compound stays one statement, when it has no inner leave
    /// flag, is empty, or keeps an exception handler. Example: inside a loop, a body of [x, GET
    /// DIAGNOSTICS with two items] measures 1 + 1 + 2 = 4.
    /// </summary>
    private static int MeasureLabeledWidth(SqlLabeledStat labeled, IDecorable instance, HashSet<ISqlStatement> seen)
    {
        var innerFlag = TdDecorations.GetInnerCompoundLeaveFlagName(labeled, instance);
        if (string.IsNullOrEmpty(innerFlag))
            return 1;

        var compound = GetLabeledCompound(labeled);
        if (compound == null || compound.Statements.Count == 0)
            return 1;

        if (CompoundKeepsSealedHandler(compound))
            return 1;

        var width = 0;
        if (TdDecorations.IsLabeledCompoundInsideLoop(labeled, instance))
            width++; // outer dispatch IF wrapper

        foreach (var statement in compound.Statements)
            width += EmittedWidth(statement, instance, seen);

        // A body whose members all have width 0 still counts as one statement.
        return width == 0 ? 1 : width;
    }

    /// <summary>
    /// Handles a slot that expanded into several translated statements starting at start.
    /// </summary>
    private static List<ISqlStatement> RewriteWide(
        ISqlStatement source,
        Sequence<ISqlStatement> transformed,
        int start,
        int width,
        string flagName,
        IDecorable instance,
        HashSet<ISqlStatement> seen,
        bool guardAll,
        out bool changed)
    {
        // After the leave, each statement in the span is guarded, except exception sections.
        if (guardAll)
        {
            changed = false;
            var output = new List<ISqlStatement>(width);
            for (var i = 0; i < width; i++)
                output.Add(SkipOrKeep(transformed[start + i], flagName, ref changed));
            return output;
        }

        // A labeled compound not yet visited has its span realigned against its own body; any
        // other wide slot is copied unchanged.
        if (Unwrap(source) is SqlLabeledStat labeled && GetLabeledCompound(labeled) is { } compound &&
            seen.Add(labeled))
        {
            return RewriteLabeledBody(
                labeled,
                compound,
                CopySpan(transformed, start, width).ToSeq(),
                flagName,
                instance,
                seen,
                out changed);
        }

        changed = false;
        return CopySpan(transformed, start, width);
    }

    /// <summary>
    /// Inside a loop the first translated statement is the dispatch IF counted by
    /// MeasureLabeledWidth; it is kept as is and the rest is aligned with the compound's
    /// statements. The two methods must agree on this extra slot.
    /// </summary>
    private static List<ISqlStatement> RewriteLabeledBody(
        SqlLabeledStat labeled,
        SqlCompoundStat compound,
        Sequence<ISqlStatement> body,
        string flagName,
        IDecorable instance,
        HashSet<ISqlStatement> seen,
        out bool changed)
    {
        if (!TdDecorations.IsLabeledCompoundInsideLoop(labeled, instance) || body.Count == 0)
            return RewriteAligned(compound.Statements, body, flagName, instance, seen, out changed);

        var output = new List<ISqlStatement>(1 + body.Count);
        output.Add(body[0]); // outer dispatch IF
        output.AddRange(RewriteAligned(
            compound.Statements,
            CopySpan(body, 1, body.Count - 1).ToSeq(),
            flagName,
            instance,
            seen,
            out changed));
        return output;
    }

    private static List<ISqlStatement> CopySpan(Sequence<ISqlStatement> transformed, int start, int width)
    {
        var output = new List<ISqlStatement>(width);
        for (var i = 0; i < width; i++)
            output.Add(transformed[start + i]);
        return output;
    }

    private static List<ISqlStatement> CopyStatements(Sequence<ISqlStatement> transformed)
    {
        var output = new List<ISqlStatement>(transformed.Count);
        for (var i = 0; i < transformed.Count; i++)
            output.Add(transformed[i]);
        return output;
    }

    /// <summary>
    /// The rebuilt inner statement is wrapped with SfEmit.Stat whenever the translated statement
    /// was wrapped, even if that wrapper was a TdStat.
    /// </summary>
    private static ISqlStatement Rewrap(ISqlStatement transformed, ISqlStatement inner) =>
        transformed is SfStat or TdStat ? SfEmit.Instance.Stat(inner, true) : inner;

    /// <summary>
    /// Exception sections pass through unguarded and do not set changed; every other statement is
    /// guarded and sets changed.
    /// </summary>
    private static ISqlStatement SkipOrKeep(ISqlStatement statement, string flagName, ref bool changed)
    {
        if (IsExceptionSection(statement))
            return statement;

        changed = true;
        return GuardStatement(statement, flagName);
    }

    /// <summary>
    /// Beyond UnwrapExecution, one termination wrapper is also looked through, and its content is
    /// unwrapped again.
    /// </summary>
    private static ISqlStatement StatementCore(ISqlStatement statement)
    {
        var core = UnwrapExecution(statement);
        if (core is ISqlStatementWithTermination withTermination)
        {
            var inner = withTermination.GetStatement();
            if (inner != null && !ReferenceEquals(inner, core))
                return UnwrapExecution(inner);
        }

        return core;
    }

    private static bool IsExceptionSection(ISqlStatement statement) =>
        StatementCore(statement) is SqlExceptionHandlerSection;

    /// <summary>
    /// Counts consecutive exception sections from the end of the list and stops at the first other
    /// statement.
    /// </summary>
    private static int TrailingExceptionSectionCount(Sequence<ISqlStatement> transformed)
    {
        var skip = 0;
        for (var i = transformed.Count - 1; i >= 0; i--)
        {
            if (!IsExceptionSection(transformed[i]))
                break;
            skip++;
        }

        return skip;
    }

    /// <summary>
    /// A handler on the compound itself or among its statements counts as keeping a sealed handler,
    /// which makes MeasureLabeledWidth treat the compound as one statement.
    /// </summary>
    private static bool CompoundKeepsSealedHandler(SqlCompoundStat compound)
    {
        if (compound.Exception.HasValue)
            return true;

        for (var i = 0; i < compound.Statements.Count; i++)
        {
            if (StatementCore(compound.Statements[i]) is SqlExceptionHandlerSection)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Only exception items and information items are counted; any other item kind adds nothing,
    /// and a count of zero becomes 1.
    /// </summary>
    private static int DiagnosticsEmissionCount(SqlGetDiagnosticsStatement diagnostics)
    {
        var count = 0;
        foreach (var item in diagnostics.DiagnosticsInformation)
        {
            if (item is SqlGetDiagnosticsException)
                count++;
            else if (item is SqlInformationItem)
                count++;
        }

        return count == 0 ? 1 : count;
    }

    /// <summary>
    /// Used when widths do not align. It succeeds only if every slot holding the target leave is
    /// itself a direct flow interruption and the translated list contains an assignment to the
    /// flag. Statements up to and including the first such assignment are kept, and every later one
    /// goes through SkipOrKeep.
    /// </summary>
    private static bool TryRewriteUnaligned(
        Sequence<ISqlStatement> original,
        Sequence<ISqlStatement> transformed,
        string flagName,
        IDecorable instance,
        out List<ISqlStatement> rewritten,
        out bool changed)
    {
        rewritten = new List<ISqlStatement>();
        changed = false;

        if (LeaveIsNested(original, flagName, instance))
            return false;

        var flagAssignIndex = -1;
        for (var i = 0; i < transformed.Count; i++)
        {
            if (!IsFlagAssignment(transformed[i], flagName))
                continue;
            flagAssignIndex = i;
            break;
        }

        if (flagAssignIndex < 0)
            return false;

        var output = new List<ISqlStatement>(transformed.Count);
        for (var i = 0; i <= flagAssignIndex; i++)
            output.Add(transformed[i]);

        for (var i = flagAssignIndex + 1; i < transformed.Count; i++)
            output.Add(SkipOrKeep(transformed[i], flagName, ref changed));

        rewritten = output;
        return true;
    }

    private static bool LeaveIsNested(Sequence<ISqlStatement> original, string flagName, IDecorable instance)
    {
        for (var i = 0; i < original.Count; i++)
        {
            var statement = original[i];
            if (!ContainsTargetLeave(statement, flagName, instance))
                continue;

            // A leave buried inside another statement cannot be located in the flat translated
            // list, so the fallback gives up.
            if (StatementCore(statement) is not SqlFlowInterruptionStatement)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Matches an SfAssignStat, seen through wrappers, that assigns any variable whose name equals
    /// flagName ignoring case.
    /// </summary>
    private static bool IsFlagAssignment(ISqlStatement statement, string flagName) =>
        StatementCore(statement) is SfAssignStat assign &&
        assign.GetAssignedVariableNames().Any(name =>
            name.GetName((NameFormat)13).Equals(flagName, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Example: flag F and statement s produce IF (NOT F) THEN s, with the condition parenthesized
    /// and the IF wrapped with SfEmit.Stat like CreateFlagReset's output.
    /// </summary>
    private static ISqlStatement GuardStatement(ISqlStatement statement, string flagName)
    {
        var notFlag = SqlEmit.Instance.Not(
            SqlEmit.Instance.SingleNameExpr(flagName));

        List<SqlExpr> guardOperands = [notFlag];
        var parenthesized = SqlEmit.Instance
            .ParenthesizedExpr((Sequence<SqlExpr, SqlComma>)guardOperands);

        return SfEmit.Instance.Stat(
            SqlEmit.Instance.IfStatement(
                parenthesized,
                (Sequence<ISqlStatement>)new ISqlStatement[] { statement }),
            true);
    }
}
