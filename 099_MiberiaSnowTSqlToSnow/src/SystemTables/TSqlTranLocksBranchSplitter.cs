using System;
using System.Collections.Generic;
using System.Linq;

using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Shared influence-mode branch-splitting helpers for the <c>tranLocks</c> surrogate rewrite.
/// Azure SQL can OR-chain multiple reroute-bearing FROM factors; we split the enclosing
/// statement into mutually-exclusive <c>IF</c>/<c>ELSEIF</c>/<c>ELSE</c> arms so exactly
/// one carries <c>SHOW LOCKS</c>.
/// </summary>
public static class TSqlTranLocksBranchSplitter
{
    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    internal static bool IsSplittableAssignment(SqlStat statement)
    {
        // Splitting is legal exactly when the statement is a searched CASE assignment; the CASE
        // node itself is discarded here.
        return TryGetSearchedCaseAssignment(statement, out _);
    }

    /// <summary>
    /// Returns <see langword="true"/> when the assignment's searched <c>CASE</c> has no
    /// <c>ELSE</c> arm, so the splitter must synthesise one (Azure still assigns
    /// <c>NULL</c> in that case). False when <c>ELSE</c> is already present.
    /// </summary>
    internal static bool NeedsSynthesizedDefault(SqlStat statement)
    {
        if (statement is not TSqlSetLocalVariableStatement assignment
            || assignment.Expr is not { HasValue: true }
            || assignment.Expr.Value is not SqlCaseExpr caseExpr)
        {
            return false;
        }

        // Only the last option is checked, since an ELSE can only appear at the end of the CASE
        // options.
        return caseExpr.CaseOption.Last is not SqlCaseElse;
    }

    internal static bool TryGetSearchedCaseAssignment(SqlStat statement, out SqlCaseExpr? caseExpr)
    {
        caseExpr = null;

        if (statement is not TSqlSetLocalVariableStatement assignment)
        {
            return false;
        }

        // A variable name with a right part (a qualified or member target) is not a plain local
        // assignment, so it is left unsplit.
        if (assignment.VariableName is TSqlAtName atName && atName.RightName is { HasValue: true })
        {
            return false;
        }

        // Only a searched CASE qualifies: a simple CASE has an operand expression, and a CASE with
        // no WHEN arm has nothing to split.
        if (assignment.Expr is not { HasValue: true }
            || assignment.Expr.Value is not SqlCaseExpr candidateCase
            || candidateCase.Expr is { HasValue: true }
            || candidateCase.CaseOption.OfType<SqlCaseWhen>().Any() == false)
        {
            return false;
        }

        caseExpr = candidateCase;
        return true;
    }

    internal static SqlStat BuildSplitIf(SqlBaseIf node, int armIndex)
    {
        // armIndex is 1-based over the ELSEIF arms: armIndex 0 would be the IF itself and is not
        // handled here. With arms A,B,C and armIndex 2, B is chosen.
        var originalArms = node.ElseIf.ToList();
        var chosenArm = originalArms[armIndex - 1];

        // The "command-carrying" tail: shares the original ELSE and arms after our pick.
        var nestedChain = Sf.IfStatement(
            chosenArm.ConditionalExpression,
            [.. chosenArm.Statements],
            [.. originalArms.Skip(armIndex)],
            node.Else.HasValue ? node.Else.Value : null);

        // The "head" over the arms before our pick, with the command-carrying tail in ELSE.
        return Sf.IfStatement(
            node.ConditionalExpression,
            [.. node.Statements],
            [.. originalArms.Take(armIndex - 1)],
            BuildCommandCarryingElse(nestedChain));
    }

    internal static SqlStat BuildSplitAssignment(TSqlSetLocalVariableStatement node, SqlCaseExpr caseExpr, int armIndex, TSqlToSnowContext ctx)
    {
        // Here armIndex is 0-based over WHEN arms, and must be at least 1: with armIndex 0 the
        // chosen arm would also head the chain and be duplicated.
        var arms = BuildArms(node, caseExpr, ctx, out var elseArm);

        var nestedChain = Sf.IfStatement(
            arms[armIndex].Condition,
            arms[armIndex].Statements,
            [.. arms.Skip(armIndex + 1).Select(BuildElseIf)],
            elseArm);

        // With arms W0..W3 and armIndex 2 the head is IF W0 ELSEIF W1 ELSE { SHOW LOCKS; IF W2
        // ELSEIF W3 ELSE default }.
        return Sf.IfStatement(
            arms[0].Condition,
            arms[0].Statements,
            [.. arms.Skip(1).Take(armIndex - 1).Select(BuildElseIf)],
            BuildCommandCarryingElse(nestedChain));
    }

    /// <summary>
    /// Converts a searched <c>CASE</c> assignment to an <c>IF</c>/<c>ELSEIF</c> chain.
    /// Used when the caller has not yet decided which arm to mark — typically
    /// <c>IsApplicable</c>, which only needs to know whether splitting is legal.
    /// </summary>
    internal static SqlStat BuildDefaultedAssignment(TSqlSetLocalVariableStatement node, SqlCaseExpr caseExpr, TSqlToSnowContext ctx)
    {
        // The synthesised ELSE is always present, so the chain assigns the variable on every path,
        // as the CASE did.
        var arms = BuildArms(node, caseExpr, ctx, out var elseArm);

        return Sf.IfStatement(
            arms[0].Condition,
            arms[0].Statements,
            [.. arms.Skip(1).Select(BuildElseIf)],
            elseArm);
    }

    /// <summary>
    /// Shared arm-building logic for both splitter overloads. The searched <c>CASE</c>
    /// is converted to a statement-list CASE (which shares WHEN-arm shape with
    /// <c>IF</c>/<c>ELSEIF</c>), then every arm is given an assignment statement so we
    /// can convert it back to a clean <see cref="SfIfStatement"/> chain. Branch bodies
    /// (e.g. <c>SELECT blah INTO tmp FROM tranLocks(10)</c>) are carried verbatim into
    /// each arm.
    /// </summary>
    private static List<AssignmentArm> BuildArms(
        TSqlSetLocalVariableStatement node,
        SqlCaseExpr caseExpr,
        TSqlToSnowContext ctx,
        out SqlElse elseArm)
    {
        // The leading at sign is stripped so the assignment target uses the plain variable name.
        var variableName = Sql.SimpleName(NameManipulationUtils.RemoveAtCharacterFromName(node.VariableName));

        var arms = BuildAssignmentArms(caseExpr, variableName, ctx, out var elseStatements);
        // With no ELSE in the CASE, the missing arm assigns NULL, matching the value a CASE
        // without ELSE yields.
        elseStatements ??= BuildAssignment(variableName, Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null)));

        elseArm = Sql.Else(elseStatements);
        return arms;
    }

    /// <summary>
    /// Returns the number of <c>WHEN</c> arms in a searched <c>CASE</c>. Callers use
    /// this to translate a decorated arm number into a positional index without
    /// re-walking the node.
    /// </summary>
    internal static int CountAssignmentArms(SqlCaseExpr caseExpr)
    {
        return caseExpr.CaseOption.OfType<SqlCaseWhen>().Count();
    }

    private static SqlElse BuildCommandCarryingElse(SqlStat nestedChain)
    {
        // SHOW LOCKS must come before the nested chain so its result is available when the chosen
        // arm's body runs.
        var statements = new ISqlStatement[]
        {
            TSqlTranLocksSupport.BuildShowLocksStatement(),
            Sf.Stat(nestedChain, true),
        };

        return Sql.Else(statements);
    }

    private static SqlElseIf BuildElseIf(AssignmentArm arm)
    {
        return Sf.ElseIf(
            Sql.ElseIfStartDefinition(),
            arm.Condition,
            true,
            arm.Statements);
    }

    private static List<AssignmentArm> BuildAssignmentArms(SqlCaseExpr caseExpr, SqlName variableName, TSqlToSnowContext ctx, out ISqlStatement[]? elseStatements)
    {
        // The replacer's CASE statement gives each WHEN its own statement list, already holding
        // the assignment to the variable.
        var dummyCase = TSqlToSSAssignCaseExpressionReplacer.Instance.ConvertFromCaseExpressionToCaseStatement(
            caseExpr,
            variableName,
            ctx);

        var arms = new List<AssignmentArm>();
        foreach (var whenCase in dummyCase.WhenCases)
        {
            // Each WHEN arm of a searched CASE carries one condition, so only the first expression
            // is taken.
            arms.Add(new AssignmentArm(whenCase.CaseExpr[0], [.. whenCase.Stats]));
        }

        elseStatements = dummyCase.ElseCase is { HasValue: true } elseCase
            ? [.. elseCase.Value.Stats]
            : null;

        return arms;
    }

    private static ISqlStatement[] BuildAssignment(SqlName variableName, SqlExpr value)
    {
        return
        [
            Sf.Stat(Sf.AssignStat(variableName, value), true),
        ];
    }

    private sealed class AssignmentArm
    {
        internal AssignmentArm(SqlExpr condition, ISqlStatement[] statements)
        {
            Condition = condition;
            Statements = statements;
        }

        internal SqlExpr Condition { get; }

        internal ISqlStatement[] Statements { get; }
    }
}
