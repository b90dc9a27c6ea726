/*
 * Recognizes a T-SQL run where a guard statement jumps forward to a label with other statements in
 * between, and rebuilds it as one Snowflake IF/ELSE statement. TryRead checks the shape at an
 * index and captures it in a Section: the guard, its guarded statements, the statements it skips,
 * the 'then' labeled section and an optional join label right after it. IsGuardable and
 * StaysInPlace check every captured statement. Build turns a Section into the IF statement.
 * LastIndex tells the caller how far the section reaches.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

/// <summary>The set of T-SQL 'GOTO' usages that render a label with 'IF' / 'ELSE' around it</summary>
public static class TSqlGotoIfElseSectionShape
{
    static SqlEmit Sql => SqlEmit.Instance;

    static SfEmit Sf => SfEmit.Instance;

    static TSqlEmit TSql => TSqlEmit.Instance;

    public sealed record Section(
        SqlBaseIf Guard,
        List<ISqlStatement> Guarded,
        List<ISqlStatement> ElseStatements,
        Transact.Sql.Ast.TSqlLabeledMultiStat ThenSection,
        string ThenLabelName,
        int ThenIndex,
        Transact.Sql.Ast.TSqlLabeledMultiStat? JoinSection,
        string? JoinLabelName)
    {
        /// <summary>The index of the last statement the section spans, the join when there is one, the 'then' label otherwise</summary>
        public int LastIndex => JoinSection is null ? ThenIndex : ThenIndex + 1;
    }

    public static bool TryRead(
        IReadOnlyList<ISqlStatement> statements,
        int index,
        [NotNullWhen(true)] out Section? section)
    {
        section = null;
        // The skip label must be at least two statements past the guard, leaving room for the
        // statement just before the label that decides the shape, and it must not be a loop label;
        // for example, guard at 3 with label at 5 passes, while label at 4 fails.
        if (!TSqlForwardGotoSkipShape.IsForwardSkipGuard(statements[index], out var guard, out var guarded, out var skipLabel)
            || !TSqlForwardGotoSkipShape.TryFindLabel(statements, index, skipLabel, out var skipIndex) || skipIndex < index + 2
            || statements[skipIndex] is not Transact.Sql.Ast.TSqlLabeledMultiStat thenSection
            || TSqlDecorations.IsLoopLabel(thenSection))
        {
            return false;
        }

        var elseStatements = new List<ISqlStatement>();
        // Statements strictly between the guard and the one just before the label become the else
        // branch; with the guard at 3 and the label at 7, indexes 4 and 5 are copied and index 6
        // is judged by the switch below.
        for (var interferingIndex = index + 1; interferingIndex < skipIndex - 1; interferingIndex++)
            elseStatements.Add(statements[interferingIndex]);

        // The statement right before the label picks the shape: either a return, or a goto to a
        // join label directly after the 'then' label.
        switch (TSqlForwardGotoSkipShape.GetStatement(statements[skipIndex - 1]))
        {
            case SqlReturnStatement:
                // 'if (g) { s } else { return }', the 'else' behind the absent join label
                elseStatements.Add(statements[skipIndex - 1]);
                section = new Section(guard, guarded, elseStatements, thenSection, skipLabel, skipIndex, null, null);
                return true;
            // The join must directly follow the 'then' label, not be a loop label, match the
            // goto's target by spelling and differ from the skip label, which makes LastIndex
            // ThenIndex + 1; the goto itself is left out of the else branch because the join
            // directly follows.
            case SqlGoto { Label: { } } skipOut
                when skipIndex + 1 < statements.Count &&
                     statements[skipIndex + 1] is Transact.Sql.Ast.TSqlLabeledMultiStat joinSection &&
                     !TSqlDecorations.IsLoopLabel(joinSection) &&
                     joinSection.Label?.LabelName?.GetName(NameFormat.NoQuotes) is { } joinLabelName &&
                     TSqlForwardGotoSkipClaim.SameSpelling(skipOut.Label.GetName(NameFormat.NoQuotes), joinLabelName) &&
                     !TSqlForwardGotoSkipClaim.SameSpelling(joinLabelName, skipLabel):
                section = new Section(guard, guarded, elseStatements, thenSection, skipLabel, skipIndex, joinSection, joinLabelName);
                return true;
        }

        // Any other statement before the label, or a goto failing these checks, means the shape
        // does not apply.
        return false;
    }

    public static bool IsGuardable(Section section) =>
        section.Guarded.All(TSqlForwardGotoSkipShape.IsGuardable) &&
        section.ElseStatements.All(TSqlForwardGotoSkipShape.IsGuardable) &&
        section.ThenSection.Statements.All(TSqlForwardGotoSkipShape.IsGuardable);

    public static bool StaysInPlace(Section section, IDecorable instance) =>
        TSqlForwardGotoSkipShape.StaysInPlace(section.Guarded, instance) &&
        TSqlForwardGotoSkipShape.StaysInPlace(section.ElseStatements, instance) &&
        TSqlForwardGotoSkipShape.StaysInPlace(section.ThenSection.Statements.ToList(), instance);

    public static ISqlStatement Build(Section section, IDecorable instance)
    {
        var guardedStatements = section.Guarded;
        // The true branch runs the guarded statements followed by the 'then' label's body,
        // matching control reaching the label after them.
        ISqlStatement[] ifStatements = TSqlForwardGotoSkipShape.TerminateAll(
            EmptyBranchGuard.EnsureNonEmpty(
                [..guardedStatements, ..section.ThenSection.Statements],
                instance),
            instance);

        SqlElse? elseClause = null;
        // The else list is empty only in the join case with the label two past the guard, since
        // the goto is dropped, and then no ELSE is emitted.
        if (section.ElseStatements.Count > 0)
            elseClause = Sql.Else(
                Sequence.Create(TSqlForwardGotoSkipShape.TerminateAll(section.ElseStatements, instance)),
                new Comments());

        return TSql.Stat(Sf.IfStatement(section.Guard.ConditionalExpression,
            Sequence.Create(ifStatements), null, elseClause, new Comments()), true, new Comments());
    }
}
