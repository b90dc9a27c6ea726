using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment.Models;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

/// <summary>
/// Whether a Transact batch takes the exit-label shape: plain, distinct
/// top-level labels, every jump a forward skip to one of them, at least one
/// jump inside an IF, and every label the target of some jump. A claimed
/// batch is rewritten so that each label closes a labelled loop left with a
/// BREAK.
/// </summary>
public static class TSqlBatchExitLabelShape
{
    private static readonly Regex PlainIdentifier = new(@"^[A-Za-z_][A-Za-z0-9_$]*$", RegexOptions.Compiled);

    public static TSqlBatchExitLabelClaim Collect(IEnumerable<ISqlStatement> statements) =>
        Collect(statements, initializersRunInPlace: false);

    /// <param name="initializersRunInPlace">
    /// When set, a declaration from the first jump on must have a type that is
    /// neither a table nor a user-defined type; otherwise it must carry no
    /// initializer.
    /// </param>
    public static TSqlBatchExitLabelClaim Collect(IEnumerable<ISqlStatement> statements, bool initializersRunInPlace)
    {
        return Collect(statements, list => DeclarationsStayInPlace(list, initializersRunInPlace));
    }

    public static TSqlBatchExitLabelClaim CollectForFunctionBody(IEnumerable<ISqlStatement> statements)
    {
        return Collect(statements, list => EveryLabelIsFallenInto(list) && JumpedOverInitializersStayUnread(list));
    }

    private static TSqlBatchExitLabelClaim Collect(IEnumerable<ISqlStatement> statements, Func<List<ISqlStatement>, bool> bodyHolds)
    {
        var list = statements.ToList();
        var labels = new List<string>();
        // segment counts the labels seen before the jump
        var jumps = new List<(string Target, int Segment, bool Guarded)>();

        foreach (var statement in list)
        {
            if (GetStatement(statement) is TSqlLabeledMultiStat labelled)
            {
                // A label with no readable name refuses the batch, as does a name that is not a
                // plain identifier, a loop label, or a repeat of an earlier label.
                var name = labelled.Label?.LabelName?.GetName(NameFormat.Source);
                if (name is null
                    || !PlainIdentifier.IsMatch(name)
                    || TSqlDecorations.IsLoopLabel(labelled)
                    || labels.Any(label => TSqlForwardGotoSkipClaim.SameSpelling(label, name)))
                {
                    return TSqlBatchExitLabelClaim.None;
                }

                labels.Add(name);
                // The label count already includes this label, so jumps inside its own statements
                // belong to the segment after it.
                if (!CollectJumps(labelled.Statements, labels.Count, false, jumps))
                {
                    return TSqlBatchExitLabelClaim.None;
                }

                continue;
            }

            if (!CollectJumps(new[] { statement }, labels.Count, false, jumps))
            {
                return TSqlBatchExitLabelClaim.None;
            }
        }

        // At least one jump must sit inside an IF; a batch whose jumps are all unconditional does
        // not take this shape.
        if (labels.Count == 0
            || !jumps.Any(jump => jump.Guarded)
            || !AllJumpsForward(labels, jumps)
            || !bodyHolds(list))
        {
            return TSqlBatchExitLabelClaim.None;
        }

        return new TSqlBatchExitLabelClaim(labels);
    }

    /// <remarks>
    /// Statements before the first claimed break stay as they are. From there
    /// on, each claimed label wraps the statements gathered so far in a loop
    /// named after the label, ended with a BREAK to it, and the label's own
    /// statements follow the loop.
    /// </remarks>
    /// <returns>null when a claimed label was not wrapped.</returns>
    public static List<ISqlStatement> Rewrite(
        IReadOnlyList<ISqlStatement> source,
        TSqlBatchExitLabelClaim claim,
        IDecorable instance)
    {
        if (claim is null || claim.IsEmpty)
        {
            return null;
        }

        var reachable = 0;
        // Statements ahead of the first claimed break can never jump, so they are kept outside any
        // loop.
        while (reachable < source.Count && !HoldsClaimedBreak(source[reachable], claim))
        {
            reachable++;
        }

        var output = source.Take(reachable).ToList();
        var remaining = new List<ISqlStatement>();
        var consumed = 0;

        for (var index = reachable; index < source.Count; index++)
        {
            if (GetStatement(source[index]) is TSqlLabeledMultiStat labelled
                && claim.GetLoopLabel(labelled.Label?.LabelName?.GetName(NameFormat.Source)) is { } loopLabel)
            {
                // A body that already ends in a claimed break needs no second one; otherwise the
                // loop would run again when control falls off its end.
                if (remaining.Count == 0 || !EndsWithClaimedBreak(remaining[remaining.Count - 1], claim))
                {
                    remaining.Add(Break(loopLabel));
                }

                // Everything gathered so far, including earlier wrapped loops, becomes the body of
                // this label's loop, so later labels nest the earlier loops inside them and a
                // BREAK to any label still leaves through every inner loop.
                remaining =
                [
                    Sf.Stat(Sql.Loop(
                        Sql.LoopBody(Sequence.Create(Terminate(remaining, instance)), true, Sql.SimpleName(loopLabel))),
                        true),
                    .. labelled.Statements,
                ];
                consumed++;
                continue;
            }

            remaining.Add(source[index]);
        }

        // Every claimed label must be met after the first break; one met earlier is not wrapped
        // and the rewrite as a whole is dropped.
        if (consumed != claim.Labels.Count)
        {
            return null;
        }

        output.AddRange(Terminate(remaining, instance));
        return output;
    }

    /// <summary>
    /// Marks every claimed break and every claimed label in the statements
    /// with its issue, once per node.
    /// </summary>
    public static void MarkUnconsumed(
        IEnumerable<ISqlStatement> statements,
        IReplacerEwiProcessorContext context,
        IEwiProcessor processor,
        TSqlBatchExitLabelClaim claim)
    {
        if (claim is null || claim.IsEmpty)
        {
            return;
        }

        foreach (var node in statements.OfType<IAst>().SelectMany(SelfAndDescendants))
        {
            if (node is SqlFlowInterruptionStatement flow && IsClaimedBreak(flow, claim))
            {
                MarkOnce(flow, context, processor, IssueName.UnimplementedGoToStatement);
            }
            else if (node is TSqlLabeledMultiStat labelled && labelled.Label is not null
                && claim.ContainsLabel(labelled.Label.LabelName?.GetName(NameFormat.Source)))
            {
                MarkOnce(labelled.Label, context, processor, IssueName.UnimplementedBodyLabel);
            }
        }
    }

    private static void MarkOnce(ICompound node, IReplacerEwiProcessorContext context, IEwiProcessor processor, IssueName issue)
    {
        // Marking can run more than once over the same nodes; an issue already attached is not
        // added again.
        if (AssessmentDecorations.GetDecorationEwis(node, context.ItemInstance).Any(ewi => ewi.IssueName == issue))
        {
            return;
        }

        processor.AddEwiDecoration(node, context, issue, CommentPos.Above);
    }

    /// <summary>
    /// Records each labelled jump with its segment and whether it sits inside
    /// an IF. A jump without a label, a nested label, another flow
    /// interruption, or a jump or label inside any other compound refuses
    /// the batch.
    /// </summary>
    private static bool CollectJumps(IEnumerable<ISqlStatement> statements, int segment, bool guarded,
        List<(string Target, int Segment, bool Guarded)> jumps)
    {
        foreach (var statement in statements)
        {
            switch (GetStatement(statement))
            {
                case SqlGoto { Label: not null } goto_:
                    jumps.Add((goto_.Label.GetName(NameFormat.Source), segment, guarded));
                    break;
                // Matched only after the labelled case above, so this is a jump without a label.
                case SqlGoto:
                case TSqlLabeledMultiStat:
                // An existing BREAK, CONTINUE or similar would interfere with the loops this
                // rewrite adds.
                case SqlFlowInterruptionStatement:
                    return false;
                case SqlBaseIf branch:
                    if (!CollectJumps(branch.Statements, segment, true, jumps)
                        || branch.ElseIf.Any(elseIf => !CollectJumps(elseIf.Statements, segment, true, jumps))
                        || (branch.Else.HasValue && !CollectJumps(branch.Else.Value.Statements, segment, true, jumps)))
                    {
                        return false;
                    }
                    break;
                // Only a plain block, with no exception handler and no end label, is walked into;
                // its jumps keep the guard state of the enclosing code.
                case SqlCompoundStat { Exception.HasValue: false, EndLabelName.HasValue: false } compound:
                    if (!CollectJumps(compound.Statements, segment, guarded, jumps))
                    {
                        return false;
                    }
                    break;
                // A jump or label in any other compound cannot be turned into a break of the outer
                // loops, so its presence refuses the batch.
                case ICompound other:
                    if (other.Descendants(false).Any(child => child is SqlGoto or TSqlLabeledMultiStat))
                    {
                        return false;
                    }
                    break;
            }
        }

        return true;
    }

    /// <remarks>
    /// A jump is forward only when its target label comes after every label
    /// seen before the jump, and every label must be the target of a jump.
    /// </remarks>
    private static bool AllJumpsForward(List<string> labels,
        List<(string Target, int Segment, bool Guarded)> jumps)
    {
        var segments = new HashSet<int>();
        foreach (var (target, segment, _) in jumps)
        {
            // FindIndex gives -1 for an unknown target, so adding one makes an unknown label 0,
            // which is never above a segment and refuses the jump. A known label becomes its
            // 1-based position, comparable with the count of labels seen before the jump.
            var index = labels.FindIndex(label => TSqlForwardGotoSkipClaim.SameSpelling(label, target)) + 1;
            // A jump in segment 2 (after two labels) must target the third label or later;
            // targeting the first or second would be a backward jump.
            if (index <= segment)
            {
                return false;
            }
            segments.Add(index);
        }
        // Distinct targets must number as many as the labels, so every label is some jump's
        // target; with labels A and B and jumps only to B, the set holds {2} and the batch is
        // refused.
        return segments.Count == labels.Count;
    }

    private static bool DeclarationsStayInPlace(List<ISqlStatement> statements, bool initializersRunInPlace)
    {
        var declarations = DeclarationsFromFirstJump(statements);
        if (declarations is null)
        {
            return false;
        }

        // When none of the declarations after the first jump is a local variable declaration, the
        // check fails; it also fails when the batch holds no jump at all, through the null result.
        return declarations.All(declaration => declaration is SqlLocalVariableDeclare variable
            && (initializersRunInPlace
                ? IsScalarType(variable)
                : !variable.AssignExpression.HasValue));
    }

    /// <summary>Whether the declared type is neither a table type nor a user-defined type.</summary>
    private static bool IsScalarType(SqlLocalVariableDeclare declaration)
    {
        return declaration.DataType.HasValue
            && declaration.DataType.Value is SqlDataTypeAttribute { DataType: not SqlTableType and not SqlUserDefinedType };
    }

    /// <summary>
    /// A label right after a RETURN is never reached by falling through, so
    /// such a batch is refused.
    /// </summary>
    private static bool EveryLabelIsFallenInto(List<ISqlStatement> statements)
    {
        ISqlStatement previous = null;
        foreach (var statement in statements)
        {
            if (GetStatement(statement) is not TSqlLabeledMultiStat)
            {
                previous = statement;
                continue;
            }

            // A label following a RETURN is only reached by a jump, which the loop form cannot
            // express, so the batch is refused.
            if (previous is not null
                && GetStatement(previous) is SqlReturnStatement)
            {
                return false;
            }

            // The last statement of a labelled section decides whether the next label is fallen
            // into.
            previous = (GetStatement(statement) as TSqlLabeledMultiStat).Statements.LastOrDefault();
        }

        return true;
    }

    /// <summary>
    /// From the first jump on, every declaration must be a scalar local
    /// variable, and one with an initializer must not name a variable that a
    /// later labelled section mentions.
    /// </summary>
    private static bool JumpedOverInitializersStayUnread(List<ISqlStatement> statements)
    {
        var first = FindFirstJump(statements);
        if (first < 0)
        {
            // A function body with no jump is never claimed.
            return false;
        }

        var namedLater = NamesInLaterLabelledSections(statements);
        for (var index = first; index < statements.Count; index++)
        {
            foreach (var declaration in SelfAndDescendants(statements[index]).OfType<ISqlDeclarationItem>())
            {
                if (declaration is not SqlLocalVariableDeclare variable || !HasScalarType(variable))
                {
                    return false;
                }
                // An initializer that is jumped over would leave the variable unset, so it may
                // only stand where no later labelled section reads the name.
                if (variable.AssignExpression.HasValue &&
                    variable.GetAssignedVariableNames().Select(name => name.GetName(NameFormat.Normal)).Any(name =>
                        string.IsNullOrEmpty(name) || namedLater[index].Contains(name)))
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// For each position, every name mentioned in a labelled section that
    /// comes after it.
    /// </summary>
    private static HashSet<string>[] NamesInLaterLabelledSections(List<ISqlStatement> statements)
    {
        var result = new HashSet<string>[statements.Count];
        var later = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        for (var index = statements.Count - 1; index >= 0; index--)
        {
            // Each position shares the set built from sections strictly after it; the set is
            // copied before this section's names are added, so earlier entries are not changed.
            result[index] = later;
            if (GetStatement(statements[index]) is TSqlLabeledMultiStat labelled)
            {
                // Names are compared ignoring case, so two spellings of the same variable count as
                // one.
                later = new HashSet<string>(later, StringComparer.OrdinalIgnoreCase);
                foreach (var name in SelfAndDescendants(labelled).OfType<ISqlName>())
                {
                    var simple = name.GetName(NameFormat.Normal);
                    if (!string.IsNullOrEmpty(simple))
                    {
                        later.Add(simple);
                    }
                }
            }
        }
        return result;
    }

    private static bool HasScalarType(SqlLocalVariableDeclare variable)
    {
        return variable.DataType.HasValue
            && variable.DataType.Value is SqlDataTypeAttribute data
            && data.DataType is { } dataType
            && TSqlTypeSolver.AliasBaseTypes.Contains(dataType.Value);
    }

    private static int FindFirstJump(List<ISqlStatement> statements)
    {
        return statements.FindIndex(statement => SelfAndDescendants(statement).Any(node => node is SqlGoto));
    }

    /// <returns>
    /// Declarations from the first jump on, or null when the batch holds no jump.
    /// </returns>
    public static IEnumerable<ISqlDeclarationItem> DeclarationsFromFirstJump(IReadOnlyList<ISqlStatement> statements)
    {
        var first = -1;
        for (var index = 0; index < statements.Count; index++)
        {
            if (SelfAndDescendants(statements[index]).Any(node => node is SqlGoto))
            {
                first = index;
                break;
            }
        }

        if (first < 0)
        {
            return null;
        }

        // Evaluated lazily; each enumeration walks the statements again.
        return statements.Skip(first)
            .SelectMany(SelfAndDescendants)
            .OfType<ISqlDeclarationItem>();
    }

    private static bool HoldsClaimedBreak(ISqlStatement statement, TSqlBatchExitLabelClaim claim)
    {
        return SelfAndDescendants(statement).Any(node => IsClaimedBreak(node, claim));
    }

    private static bool IsClaimedBreak(IAst node, TSqlBatchExitLabelClaim claim)
    {
        return node is SqlFlowInterruptionStatement flow
            && flow.LabelName.HasValue
            && claim.Labels.Any(label => TSqlForwardGotoSkipClaim.SameSpelling(claim.GetLoopLabel(label), flow.LabelName.Value.GetName(NameFormat.Source)));
    }

    private static bool EndsWithClaimedBreak(ISqlStatement statement, TSqlBatchExitLabelClaim claim)
    {
        return GetStatement(statement) is SqlFlowInterruptionStatement flow && IsClaimedBreak(flow, claim);
    }

    private static ISqlStatement Break(string loopLabel)
    {
        return Sf.Stat(Sql.FlowInterruptionStatement(
            FlowInterruptionAction.Break,
            Sql.SimpleName(loopLabel)), true);
    }

    private static ISqlStatement[] Terminate(IEnumerable<ISqlStatement> statements, IDecorable instance)
    {
        return statements.Select(statement => TSqlStatementTermination.EnsureSemicolon(statement, instance)).ToArray();
    }

    private static IEnumerable<IAst> SelfAndDescendants(IAst node)
    {
        yield return node;
        if (node is not ICompound compound)
        {
            yield break;
        }

        foreach (var descendant in compound.Descendants(false))
        {
            yield return descendant;
        }
    }

    private static ISqlStatement GetStatement(ISqlStatement statement)
    {
        return statement is ISqlStatementWithTermination withTermination ? withTermination.GetStatement() : statement;
    }

    private static SqlEmit Sql => SqlEmit.Instance;

    private static SfEmit Sf => SfEmit.Instance;
}
