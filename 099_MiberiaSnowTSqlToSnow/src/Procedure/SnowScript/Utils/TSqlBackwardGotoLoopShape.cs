using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

/// <summary>
/// Recognizes the backward-goto loop shape: a single labeled multi statement —
/// neither a decoration loop label nor a label claimed by a forward skip —
/// whose statements hold exactly one <c>IF &lt;condition&gt; GOTO &lt;label&gt;;</c>
/// jump back to its own label and no other goto apart from jumps claimed by a
/// forward skip. The jump-back must also be the only goto in the routine body
/// that targets the label.
/// </summary>
public static class TSqlBackwardGotoLoopShape
{
    /// <summary>
    /// Collects the loop labels proven by the backward-goto loop shape, keyed
    /// case-insensitively by label name and mapped to the index of the
    /// jump-back statement within the labeled block's statements.
    /// </summary>
    public static Dictionary<string, int> Collect(
        TSqlRoutineBody node,
        HashSet<string> forwardSkipLabels
    )
    {
        var loopLabels = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        var statements = TSqlRoutineBodyHelper.GetStatementsFromSf(node);
        if (statements is null)
            return loopLabels;

        // Decoration loop labels and labels claimed by a forward skip are left out before counting
        // candidates.
        var candidates = statements
            .OfType<TSqlLabeledMultiStat>()
            .Where(label => !TSqlDecorations.IsLoopLabel(label) && !IsClaimed(label, forwardSkipLabels))
            .ToList();
        // With no candidate, or with two or more, the shape is ambiguous and nothing is collected.
        if (candidates.Count != 1)
            return loopLabels;
        var labeled = candidates[0];

        // A label without a name yields null here and rules the shape out.
        var labelName = ((SqlBaseLabel)labeled.Label)?.LabelName?.GetName(NameFormat.ShortName);
        if (labelName is null
            || !TryFindJumpBack(labeled, labelName, forwardSkipLabels, out var jumpIndex))
            return loopLabels;

        // Only the jump-back itself may target the label.
        if (CountGotosTargeting(node, labelName) != 1)
            return loopLabels;

        // The value is the jump-back's position among the labeled block's own statements; for
        // example, a block `A; B; IF c GOTO L;` stores 2.
        loopLabels[labelName] = jumpIndex;
        return loopLabels;
    }

    private static bool TryFindJumpBack(
        TSqlLabeledMultiStat labeled,
        string labelName,
        HashSet<string> forwardSkipLabels,
        out int jumpIndex
    )
    {
        // Stays -1 on every early return, so the caller never reads a stale index.
        jumpIndex = -1;
        // A nested labeled block that is not claimed by a forward skip rules
        // the shape out.
        if (labeled.Descendants().OfType<TSqlLabeledMultiStat>().Any(label => !IsClaimed(label, forwardSkipLabels)))
            return false;

        var statements = labeled.Statements;
        for (var index = 0; index < statements.Count; index++)
        {
            var statement = statements[index];
            // Each statement is either the single jump-back or must hold no goto outside the
            // forward-skip set.
            if (IsJumpBackTest(statement, labelName))
            {
                if (jumpIndex >= 0)
                    return false; // more than one jump-back to the label
                jumpIndex = index;
            }
            else
            {
                // Gotos claimed by a forward skip are allowed here because that rewrite handles
                // them.
                if (ContainsUnclaimedGoto(statement, forwardSkipLabels))
                    return false;
            }
        }
        return jumpIndex >= 0;
    }

    private static bool IsClaimed(TSqlLabeledMultiStat labeled, HashSet<string> forwardSkipLabels)
    {
        var labelName = ((SqlBaseLabel)labeled.Label)?.LabelName?.GetName(NameFormat.ShortName);
        // Lookup uses the set's own comparer, so case sensitivity depends on how the caller built
        // it.
        return labelName is not null && forwardSkipLabels.Contains(labelName);
    }

    /// <summary>
    /// A statement that is exactly the jump-back into the labeled block: an
    /// <c>IF</c> with no ELSE whose single consequent, possibly wrapped in a
    /// one-statement compound, is the goto.
    /// </summary>
    private static bool IsJumpBackTest(ISqlStatement statement, string labelName)
    {
        if (GetStatement(statement) is not SqlBaseIf { Else: { HasValue: false } } anIf)
            return false;
        if (anIf.Statements.Count != 1)
            return false;
        var consequent = anIf.Statements[0];
        // A consequent wrapped in a compound with exactly one statement is unwrapped, so `IF c
        // BEGIN GOTO L; END` also counts.
        if (GetStatement(consequent) is SqlCompoundStat { Statements: not null } compound
            && compound.Statements.Count == 1)
            consequent = compound.Statements[0];
        return IsGotoTargeting(consequent, labelName);
    }

    private static bool IsGotoTargeting(ISqlStatement statement, string labelName)
        => GetStatement(statement) is SqlGoto goto_
           && goto_.Label is not null
           && string.Equals(goto_.Label.GetName(NameFormat.ShortName), labelName, StringComparison.OrdinalIgnoreCase);

    private static bool ContainsUnclaimedGoto(ISqlStatement statement, HashSet<string> forwardSkipLabels)
    {
        if (GetStatement(statement) is SqlGoto goto_)
            return !IsClaimedJump(goto_, forwardSkipLabels);
        // Statements that are neither a goto nor a compound are taken to contain no goto.
        var compound = statement as ICompound;
        return compound is not null
               && compound.Descendants().OfType<SqlGoto>().Any(jump => !IsClaimedJump(jump, forwardSkipLabels));
    }

    private static bool IsClaimedJump(SqlGoto jump, HashSet<string> forwardSkipLabels)
        => jump.Label is not null && forwardSkipLabels.Contains(jump.Label.GetName(NameFormat.ShortName));

    /// <summary>
    /// Label names are compared ignoring case, matching how the collected dictionary is keyed.
    /// </summary>
    private static int CountGotosTargeting(TSqlRoutineBody node, string labelName)
        => node.Descendants()
            .OfType<SqlGoto>()
            .Count(gotoStatement => gotoStatement.Label is not null
                && string.Equals(gotoStatement.Label.GetName(NameFormat.ShortName), labelName, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Removes the terminator wrapper so type tests see the bare statement.
    /// </summary>
    private static ISqlStatement GetStatement(ISqlStatement statement)
        => statement is ISqlStatementWithTermination withTermination
            ? withTermination.GetStatement()
            : statement;
}
