using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.PgToSnow.Procedures;
using Miberia.SnowFlake.Sql.Ast;
using System.Linq;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Identifies the PL/pgSQL routines whose only parameter is a single write-only <c>OUT</c>
/// result that is assigned by the terminal statement of the body, so they can be lowered to
/// plain SQL UDFs.
/// </summary>
public static class PgWriteOnlyOutResult
{
    /// <summary>
    /// Returns the parameter name when <paramref name="procedure"/> lowers to a plain SQL
    /// UDF (a single write-only OUT result parameter named in the terminal assignment of its
    /// body), or <c>null</c> when the procedure remains record-valued.
    /// </summary>
    public static string NameIfSoleTerminalOut(SqlCreateProcedure procedure)
    {
        var parameterList = procedure.ParameterList;
        // A missing list and a present list with no value both mean there is no parameter to turn
        // into a returned value.
        if (!parameterList.HasValue || parameterList.Value is not { } realParameterList)
            return null;

        var parameters = realParameterList.ParametersDeclarionList.ToList();
        // Exactly one parameter is required; zero parameters or several outputs keep the routine
        // as a record-valued procedure.
        if (parameters.Count != 1)
            return null; // multi-value result: still a record SP

        var parameter = parameters[0];
        if (parameter.GetParameterMode() != ParameterModeKind.Out)
            return null; // not a write-only OUT: still record-valued
        var name = PgParameterListReplacer.ParameterName(parameter);
        // Without a name the parameter cannot be matched against assignments in the body.
        if (string.IsNullOrEmpty(name))
            return null;

        // Both conditions must hold: the parameter is never read anywhere, and the last statement
        // of the body assigns it.
        if (!IsWriteOnly(procedure, name) || !LastStatementAssigns(procedure, name))
            return null;

        return name;
    }

    /// <summary>
    /// True when <paramref name="assignment"/> is the terminal assignment of
    /// <paramref name="enclosingCompound"/> and assigns the named write-only result
    /// parameter.
    /// </summary>
    public static bool IsTerminalAssignment(
        PgAssignStat assignment, string parameterName, SqlCompoundStat enclosingCompound)
    {
        if (enclosingCompound == null || !AssignsName(assignment, parameterName))
            return false;

        // Only the final statement counts; an assignment to the same name earlier in the block is
        // not terminal.
        var last = enclosingCompound.Statements.LastOrDefault();
        if (ReferenceEquals(last, assignment))
            return true;

        // The statement list may hold the assignment inside a PgStat wrapper, so the wrapped
        // statement is compared as well.
        return last is PgStat wrapped && ReferenceEquals(wrapped.Stat, assignment);
    }

    /// <summary>
    /// The value expression of the assignment.
    /// </summary>
    public static SqlExpr ReturnedValue(PgAssignStat assignment) => assignment.Value as SqlExpr;

    /// <summary>
    /// True when the name is referenced nowhere outside the left-hand side of its
    /// assignments — so it can have no observable effect other than being the function's
    /// returned value.
    /// </summary>
    private static bool IsWriteOnly(SqlCreateProcedure procedure, string name)
    {
        // This collects every assignment to the name anywhere in the body, not only the terminal
        // one.
        var terminalAssignments = procedure.RoutineBody.DescendentCompounds(false)
            .OfType<PgAssignStat>()
            .Where(assignment => AssignsName(assignment, name))
            .ToList();

        // The assignment target itself is a reference node, so it must be excluded for each
        // assignment; every other reference breaks write-only purity.
        var permitted = new System.Collections.Generic.HashSet<Zenletia.Common.AST.Compound>();
        foreach (var assignment in terminalAssignments)
        {
            var variable = assignment.Variable;
            // An assignment with no target adds nothing to the permitted set.
            if (variable == null)
                continue;
            // The target node and all of its descendants are allowed, so a qualified target does
            // not count as a read.
            permitted.Add(variable);
            foreach (var descendant in variable.DescendentCompounds(false))
                permitted.Add(descendant);
        }

        foreach (var reference in procedure.RoutineBody.DescendentCompounds(false).OfType<ISqlName>())
        {
            if (!PgRecordUsageClassifier.NamesMatch(
                PgRecordUsageClassifier.SimpleNameOf(reference),
                name))
            {
                continue;
            }

            // Any other use of the name, such as a read inside an expression, rules out lowering.
            if (reference is not Zenletia.Common.AST.Compound compound || !permitted.Contains(compound))
                return false;
        }

        return true;
    }

    private static bool LastStatementAssigns(SqlCreateProcedure procedure, string name)
    {
        // The first compound statement found in the body is treated as the routine's main block.
        var body = procedure.RoutineBody.DescendentCompounds(false)
            .OfType<SqlCompoundStat>()
            .FirstOrDefault();
        var last = body?.Statements.LastOrDefault();
        // Accepts either a bare assignment or one wrapped in a PgStat; any other final statement
        // yields false.
        PgAssignStat assignment = last as PgAssignStat ?? (last as PgStat)?.Stat as PgAssignStat;
        return assignment != null && AssignsName(assignment, name);
    }

    private static bool AssignsName(PgAssignStat assignment, string name)
    {
        // Only a simple name target can match; other target shapes never assign the name.
        return assignment.Variable is ISqlName variable
            && PgRecordUsageClassifier.NamesMatch(PgRecordUsageClassifier.SimpleNameOf(variable), name);
    }
}
