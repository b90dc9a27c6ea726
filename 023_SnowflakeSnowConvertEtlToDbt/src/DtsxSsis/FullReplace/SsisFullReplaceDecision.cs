using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace;

/// <summary>
/// One qualification attempt, recorded once per candidate (destination data flow x target table)
/// for every not-promoted candidate. Carries the stable ADR code (which the PRD pins as api
/// values and which dashboards aggregate by) plus a non-PII detail string. Mirrors
/// <see cref="SsisDestinationTargetDecision"/>'s role for the lowering gate.
/// </summary>
/// <param name="Code">Stable ADR reject code, or <see cref="SsisFullReplaceDecisionCode.Promoted"/>.</param>
/// <param name="Detail">Non-PII human-readable reason (relative RefIds / counts only, never literals or SQL).</param>
/// <param name="DataFlowRefId">Stable RefId of the destination data-flow container the candidate was evaluated for.</param>
/// <param name="DestinationRefId">Stable RefId of the qualified destination component that triggered it.</param>
public sealed record SsisFullReplaceDecision(
    SsisFullReplaceDecisionCode Code,
    string? Detail,
    string DataFlowRefId,
    string DestinationRefId);

/// <summary>
/// Per-package index over the control-flow tree form adjacency, used in one pass before the
/// per-data-flow candidate loop so reset detection and containment-scope inheritance never
/// re-scan each data flow's own ancestor graph. Built once per package from
/// <see cref="Snowflake.SnowConvert.Dtsx.AST.DtsxExecutable"/> and its precedence constraints.
///
/// Two encodings: the modern topology is flat (every executable is a direct child of "Control Flow Tasks"
/// with PrecedenceConstraints on the wrapper), while older packages and per-entry sub-sequences
/// nest via explicit ObjectData sub-sequences, whose own
/// PrecedenceConstraints alone decide what feeds a nested Truncate.
/// </summary>
public sealed class SsisFullReplaceDirectPairIndex
{
    // DataFlowRefId -> RefId of the direct success-after Reset Database Table predecessor.
    private readonly Dictionary<string, string> resetByDataFlow = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Instances come only from Build.
    /// </summary>
    private SsisFullReplaceDirectPairIndex()
    {
    }

    /// <summary>
    /// Walks the package's top-level executables once, starting with no inherited reset.
    /// </summary>
    public static SsisFullReplaceDirectPairIndex Build(DtsxExecutable package)
    {
        ArgumentNullException.ThrowIfNull(package);
        var index = new SsisFullReplaceDirectPairIndex();
        if (package.Executables.HasValue)
        {
            index.AddContainer(package.Executables.Value.Executables, package.PrecedenceConstraints, null);
        }

        return index;
    }

    /// <summary>
    /// Returns true plus the Reset Database Table task's RefId when the data flow's only
    /// success-flow predecessor is such a task (direct pair or inherited from a one-to-one entry
    /// chain); returns false and null for no unique direct reset predecessor.
    /// </summary>
    public bool TryGetResetTaskRefId(string dataFlowRefId, [NotNullWhen(true)] out string? resetTaskRefId)
    {
        if (resetByDataFlow.TryGetValue(dataFlowRefId, out var found))
        {
            resetTaskRefId = found;
            return true;
        }

        resetTaskRefId = null;
        return false;
    }

    // Wires one sibling scope. entryResetTaskRefId is the inherited reset for STOCK:SEQUENCE children whose
    // own scope has no incoming constraint (one-to-one entry chains); any incoming constraint at the
    // child's own scope breaks that inheritance.
    private void AddContainer(
        Sequence<DtsxControlFlowExecutable> children,
        Sequence<DtsxPrecedenceConstraint> constraints,
        string? entryResetTaskRefId)
    {
        // Constraints may name a child by RefId or DTSID, so both keys map to the same child; a
        // duplicate key keeps the later child.
        var byKey = new Dictionary<string, DtsxControlFlowExecutable>(StringComparer.OrdinalIgnoreCase);
        foreach (var child in children)
        {
            var refId = child.RefId.Value.AsString();
            var dtsId = child.DTSID.Value.AsString();
            if (!string.IsNullOrEmpty(refId))
            {
                byKey[refId] = child;
            }

            if (!string.IsNullOrEmpty(dtsId))
            {
                byKey[dtsId] = child;
            }
        }

        // Incoming constraints are grouped under the target's RefId whichever key the constraint
        // used, so counts per child stay exact.
        var incoming = new Dictionary<string, List<DtsxPrecedenceConstraint>>(StringComparer.OrdinalIgnoreCase);
        foreach (var constraint in constraints)
        {
            // Constraints whose target is not a sibling in this scope are ignored here.
            var toRef = constraint.To.Value.AsString();
            if (toRef is null || !byKey.TryGetValue(toRef, out var to))
            {
                continue;
            }

            var targetKey = to.RefId.Value.AsString();
            if (targetKey is null)
            {
                continue;
            }

            if (!incoming.TryGetValue(targetKey, out var list))
            {
                list = [];
                incoming[targetKey] = list;
            }

            list.Add(constraint);
        }

        foreach (var child in children)
        {
            var refId = child.RefId.Value.AsString();
            // Only data-flow tasks ("Microsoft.Pipeline") are recorded; other executables are
            // handled only as containers below.
            if (refId is null || ExecutableTypeName(child) != "Microsoft.Pipeline")
            {
                continue;
            }

            // A direct reset at this scope wins over an inherited one. Inheritance applies only
            // when the data flow has no incoming constraint at all in its own scope, so any
            // sibling predecessor cancels it.
            if (TryGetDirectResetTaskRefId(child, incoming, byKey, out var resetTaskRefId))
            {
                resetByDataFlow[refId] = resetTaskRefId;
            }
            else if (entryResetTaskRefId is not null && !incoming.ContainsKey(refId))
            {
                resetByDataFlow[refId] = entryResetTaskRefId;
            }
        }

        // Recursion runs after this scope is wired, and each child's nested executables use that
        // child's own constraints.
        foreach (var child in children)
        {
            var childEntryReset = EntryResetTaskRefId(child, entryResetTaskRefId, incoming, byKey);
            foreach (var nested in child.Executables)
            {
                AddContainer(nested.Executables, child.PrecedenceConstraints, childEntryReset);
            }
        }
    }

    /// <summary>
    /// Decides which reset a sequence container passes to its children: its own direct reset, else
    /// the inherited one if nothing in this scope feeds it, else none. Non-sequence containers pass
    /// none.
    /// </summary>
    private static string? EntryResetTaskRefId(
        DtsxControlFlowExecutable child,
        string? currentEntryResetTaskRefId,
        Dictionary<string, List<DtsxPrecedenceConstraint>> incoming,
        Dictionary<string, DtsxControlFlowExecutable> byKey)
    {
        if (ExecutableTypeName(child) != "STOCK:SEQUENCE")
        {
            return null;
        }

        if (TryGetDirectResetTaskRefId(child, incoming, byKey, out var resetTaskRefId))
        {
            return resetTaskRefId;
        }

        var childRefId = child.RefId.Value.AsString();
        return childRefId is not null
               && currentEntryResetTaskRefId is not null
               && !incoming.ContainsKey(childRefId)
            ? currentEntryResetTaskRefId
            : null;
    }

    /// <summary>
    /// Succeeds only when exactly one constraint enters the target and it is a plain success link
    /// from an Execute SQL task without a forced result. Two predecessors, even both resets, give
    /// no pair.
    /// </summary>
    private static bool TryGetDirectResetTaskRefId(
        DtsxControlFlowExecutable target,
        Dictionary<string, List<DtsxPrecedenceConstraint>> incoming,
        Dictionary<string, DtsxControlFlowExecutable> byKey,
        out string resetTaskRefId)
    {
        // Set because the out parameter must be assigned; callers read it only on true.
        resetTaskRefId = string.Empty;
        var targetRefId = target.RefId.Value.AsString();
        if (targetRefId is null || !incoming.TryGetValue(targetRefId, out var links) || links.Count != 1)
        {
            return false;
        }

        // Failure constraints are deliberately never part of the direct pair.
        var constraint = links[0];
        var fromRef = constraint.From.Value.AsString();
        if (fromRef is null || !byKey.TryGetValue(fromRef, out var from)
            || ExecutableTypeName(from) != "Microsoft.ExecuteSQLTask"
            || !IsSuccessConstraint(constraint) || HasForcedResult(from))
        {
            return false;
        }

        var fromRefId = from.RefId.Value.AsString();
        if (fromRefId is null)
        {
            return false;
        }

        resetTaskRefId = fromRefId;
        return true;
    }

    /// <summary>
    /// An absent attribute defaults to the success form: value 0 (Success), evaluation 0, logical
    /// AND true.
    /// </summary>
    private static bool IsSuccessConstraint(DtsxPrecedenceConstraint constraint)
    {
        var value = constraint.Value.HasValue ? constraint.Value.Value.Value.AsString() : "0";
        if (value != "0" && !string.Equals(value, "Success", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var operation = constraint.EvalOp.HasValue ? constraint.EvalOp.Value.Value.AsString() : "0";
        // Evaluation "0" or "2" and "Constraint" pass; any other value, one that also involves an
        // expression, rejects.
        if (operation != "0" && operation != "2"
            && !string.Equals(operation, "Constraint", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var logicalAnd = constraint.LogicalAnd.HasValue ? constraint.LogicalAnd.Value.Value.AsString() : "True";
        // Only an explicit False or 0 for LogicalAnd rejects; any other text counts as AND.
        return !string.Equals(logicalAnd, "False", StringComparison.OrdinalIgnoreCase) && logicalAnd != "0";
    }

    private static string? ExecutableTypeName(DtsxControlFlowExecutable executable)
    {
        // ExecutableType is used first; CreationName is the fallback when it is empty.
        var value = executable.ExecutableType.Value.AsString();
        if (!string.IsNullOrEmpty(value))
        {
            return value;
        }

        return executable.CreationName.HasValue ? executable.CreationName.Value.Value.AsString() : null;
    }

    private static bool HasForcedResult(DtsxControlFlowExecutable executable)
    {
        return IsForcingResult(executable.ForceExecutionResult) || IsForcing(executable.ForceExecValue);
    }

    private static bool IsForcingResult(Option<DtsxLiteral> value)
    {
        if (!value.HasValue)
        {
            return false;
        }

        var text = value.Value.Value.AsString();
        // Empty, "None" and "-1" count as not forced; "0" (Success) and any other value force the result.
        return !string.IsNullOrWhiteSpace(text) &&
               !string.Equals(text, "None", StringComparison.OrdinalIgnoreCase) && text != "-1";
    }

    private static bool IsForcing(Option<DtsxLiteral> value)
    {
        if (!value.HasValue)
        {
            return false;
        }

        var text = value.Value.Value.AsString();
        // Empty, "None", "False" and "0" count as not forced; any other text means the task's
        // result is overridden, so its success says nothing about the truncate.
        return !string.IsNullOrWhiteSpace(text) &&
               !string.Equals(text, "None", StringComparison.OrdinalIgnoreCase) &&
               !string.Equals(text, "False", StringComparison.OrdinalIgnoreCase) && text != "0";
    }
}
