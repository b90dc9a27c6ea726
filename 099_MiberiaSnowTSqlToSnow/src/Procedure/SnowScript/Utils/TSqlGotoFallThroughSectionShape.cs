using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

/// <summary>
/// A fall-through label: a labeled statement that earlier statements jump forward to.
/// The statements from the first such jump up to the label can be rewritten as a block
/// named after the label, with each jump to it turned into an exit.
/// </summary>
public static class TSqlGotoFallThroughSectionShape
{
    private const string CatchAllCondition = "OTHER";

    /// <summary>
    /// <paramref name="labelIndex"/>'s label when the labeled statement is a fall-through
    /// section the shape accepts, else null. <paramref name="statements"/> is the body
    /// whose order the index is in.
    /// </summary>
    public static string GetFallThroughSectionLabelName(
        IReadOnlyList<ISqlStatement> statements,
        int labelIndex,
        IReadOnlyDictionary<string, int> jumpsPerLabel,
        ISet<string> variableNames)
    {
        // A label spelled like a declared variable (with the @ added) or like the catch-all
        // condition is refused, since the emitted block or exit would reuse that name.
        if (!TryRead(statements, labelIndex, out _, out var labelName, out var rangeStart)
            || variableNames.Contains("@" + labelName)
            || TSqlForwardGotoSkipClaim.SameSpelling(labelName, CatchAllCondition))
        {
            return null;
        }

        // The range runs from the first statement holding a jump up to, but not including, the
        // label. For example, a rangeStart of 2 and a labelIndex of 5 take statements 2, 3 and 4.
        var range = statements.Skip(rangeStart).Take(labelIndex - rangeStart).ToList();

        // CountJumps looks into nested statements too, so jumps buried in IF or WHILE bodies are
        // counted.
        var jumps = TSqlGotoExitSectionShape.CountJumps(range, labelName);

        // Every jump to the label must sit inside the range.
        return jumps == (jumpsPerLabel.TryGetValue(labelName, out var claimed) ? claimed : 0)

            // A range whose jumps are all direct forward-skip guards is not a section.
            && CountDirectGuards(range, labelName) != jumps
            && TSqlForwardGotoSkipShape.SelfAndDescendants(range).All(
                node => IsAllowedInRange(node, labelName))
            ? labelName
            : null;
    }

    /// <summary>
    /// The initialized variable declarations between the first jump and the label at
    /// <paramref name="labelIndex"/>, or empty when the statement there is not one the
    /// shape accepts.
    /// </summary>
    public static IEnumerable<TSqlLocalVariableDeclare> GetJumpedDeclarations(
        IReadOnlyList<ISqlStatement> statements, int labelIndex) =>
        !TryRead(statements, labelIndex, out _, out _, out var rangeStart)
            ? []
            : TSqlForwardGotoSkipShape.SelfAndDescendants(statements.Take(labelIndex).Skip(rangeStart))
                .OfType<TSqlLocalVariableDeclare>()
                .Where(declaration => declaration.AssignExpression.HasValue);

    /// <summary>
    /// True when <paramref name="node"/> may appear inside a fall-through section's range.
    /// </summary>
    private static bool IsAllowedInRange(IAst node, string labelName) =>
        node switch
        {
            // Only jumps to this section's own label may sit in the range.
            SqlGoto goto_ => TSqlForwardGotoSkipClaim.SameSpelling(
                goto_.Label?.GetName(NameFormat.Standard), labelName),
            TSqlLabeledMultiStat => false,
            SqlDeclareStatement declaration => IsJumpableDeclaration(declaration),
            ISqlDeclarationItem item => IsScalarVariable(item),

            // A TRY/CATCH is allowed only when it holds no jump to the label.
            TSqlTryCatchStatement tryCatch => TSqlGotoExitSectionShape.CountJumps([tryCatch], labelName) == 0,
            _ => true,
        };

    /// <summary>
    /// A <c>DECLARE</c> whose variables are all scalar and at least one of which is
    /// initialized.
    /// </summary>
    private static bool IsJumpableDeclaration(SqlDeclareStatement declaration) =>
        declaration.Value is { HasValue: true, Value: SqlDeclarationItemCommaList { List: var items } }
        && items.All(IsScalarVariable)
        && items.OfType<TSqlLocalVariableDeclare>().Any(variable => variable.AssignExpression.HasValue);

    /// <returns>True when the item is a scalar @variable rather than a @table.</returns>
    private static bool IsScalarVariable(ISqlDeclarationItem item) =>
        item is TSqlLocalVariableDeclare { DataType: { Value: SqlDataTypeAttribute { DataType: var dataType } } }
        && dataType is not SqlTableType;

    /// <summary>
    /// The sections a claim arranges, keyed section-start to label index, over the body's
    /// labeled statements. Empty unless some fall-through label is claimed.
    /// </summary>
    public static Dictionary<int, int> ReadClaimedSections(
        IReadOnlyList<ISqlStatement> statements, TSqlForwardGotoSkipClaim claim)
    {
        var sections = new Dictionary<int, int>();
        // With no fall-through labels claimed, the scan over the body is skipped and the result is
        // empty.
        if (claim.FallThroughSectionLabels.Count == 0)
        {
            return sections;
        }

        for (int index = 0; index < statements.Count; index++)
        {
            if (statements[index] is TSqlLabeledMultiStat labeled
                && claim.IsFallThroughSection(((SqlBaseLabel)labeled.Label)?.LabelName?.GetName(NameFormat.Standard))
                && TryRead(statements, index, out _, out _, out var rangeStart))
            {
                // TryAdd keeps the first label found for a given start, so two labels sharing one
                // first jump never overwrite each other.
                sections.TryAdd(rangeStart, index);
            }
        }

        return sections;
    }

    /// <summary>
    /// The range before the label rewritten as a block named after the label, with every
    /// jump to it raised as an exit, or null when the range rules the shape out.
    /// </summary>
    public static ISqlStatement TryRewrite(
        IReadOnlyList<ISqlStatement> statements,
        int rangeStart,
        int labelIndex,
        IDecorable instance,
        [NotNullWhen(returnValue: true)] out TSqlLabeledMultiStat section)
    {
        section = null;
        // Passing rangeStart again and checking it against the freshly read start keeps a stale
        // section key from rewriting the wrong span.
        if (!TryRead(statements, labelIndex, out var shapeSection, out var labelName, out var claimedStart)
            || claimedStart != rangeStart)
        {
            return null;
        }

        // This is the same span that GetFallThroughSectionLabelName checked, taken in
        // Take-then-Skip order.
        var defining = statements.Take(labelIndex).Skip(rangeStart).ToList();

        // TerminateAll and the block both move the range into a new scope, so a range that cannot
        // stay in place, or that holds an inline declaration or a handler around a jump, is left
        // as it is.
        if (!TSqlForwardGotoSkipShape.StaysInPlace(defining, instance)
            || TSqlForwardGotoSkipShape.SelfAndDescendants(defining).Any(node => IsBlockSensitive(node, labelName)))
        {
            return null;
        }

        // The label's own spelling names the block, while labelName is only used to match jumps.
        var labelSpelling = shapeSection!.Label.LabelName.GetName(NameFormat.Standard);

        var exited = TSqlGotoExitSectionShape.RaiseAtEachJump(
            TSqlForwardGotoSkipShape.TerminateAll(defining, instance), labelName, labelSpelling);

        // A jump left over means the label is still reached some other way.
        if (TSqlGotoExitSectionShape.CountJumps(exited, labelName) > 0)
        {
            return null;
        }

        section = shapeSection;
        return TSqlGotoExitSectionShape.BuildBlock(labelSpelling, exited, [], instance);
    }

    /// <summary>
    /// True when <paramref name="node"/> is an inline declaration, or an exception-handling
    /// block that holds a jump to the label.
    /// </summary>
    private static bool IsBlockSensitive(IAst node, string labelName) =>
        node switch
        {
            SfInlineDeclaration => true,
            SqlCompoundStat { Exception.HasValue: true } nested =>
                TSqlGotoExitSectionShape.CountJumps([nested], labelName) > 0,
            _ => false,
        };

    /// <summary>
    /// Reads the labeled statement at <paramref name="labelIndex"/> as a candidate, and
    /// the index where the statements it guards begin.
    /// </summary>
    /// <remarks>
    /// The range's start is the first earlier statement that holds a jump to the label.
    /// </remarks>
    private static bool TryRead(
        IReadOnlyList<ISqlStatement> statements,
        int labelIndex,
        [NotNullWhen(returnValue: true)] out TSqlLabeledMultiStat section,
        out string labelName,
        out int rangeStart)
    {
        section = null;
        // Callers can rely on a non-null labelName even when no section is read.
        labelName = string.Empty;
        rangeStart = -1;

        // Index 0 is ruled out because a range needs at least one earlier statement. Loop labels
        // are left to the loop rewrite.
        if (labelIndex >= 1
            && labelIndex < statements.Count
            && statements[labelIndex] is TSqlLabeledMultiStat candidate
            && !TSqlDecorations.IsLoopLabel(candidate)
            && ((SqlBaseLabel)candidate.Label)?.LabelName?.GetName(NameFormat.Standard) is { } name)
        {
            // Scanning upward from 0 makes the range start at the earliest jump. Jumps after the
            // label are not looked at here, so GetFallThroughSectionLabelName compares the
            // in-range count with the body-wide count.
            for (int index = 0; index < labelIndex; index++)
            {
                if (TSqlGotoExitSectionShape.CountJumps([statements[index]], name) > 0)
                {
                    section = candidate;
                    labelName = name;
                    rangeStart = index;
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// The range's statements that are forward-skip guards of <paramref name="labelName"/>.
    /// </summary>
    private static int CountDirectGuards(IEnumerable<ISqlStatement> range, string labelName) =>
        range.Count(statement =>
            TSqlForwardGotoSkipShape.IsForwardSkipGuard(statement, out _, out _, out var condition) &&
            TSqlForwardGotoSkipClaim.SameSpelling(condition, labelName));
}
