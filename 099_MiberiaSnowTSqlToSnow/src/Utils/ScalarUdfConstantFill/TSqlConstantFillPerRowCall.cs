using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfConstantFill;

/// <summary>
/// Whether a constant-fill select's call to the function it reads can fail at run time.
/// </summary>
public static class TSqlConstantFillPerRowCall
{
    /// <summary>
    /// True when the select's body is one column that assigns a variable the routine reads, and
    /// the select either holds a nested query or may not answer exactly one row.
    /// </summary>
    public static bool MayFailAtPerRowCall(SqlSelect select)
    {
        var body = select.SelectBody;
        // Any other body shape, or an assignment to a variable the routine never reads, is treated
        // as unable to fail.
        if (body is not null
            && body.Columns is { } columns
            && columns.Count == 1
            && columns.First is TSqlLocalVariableAssignExpression assignment
            && TSqlSingleRowAssignmentQuery.ReadsRoutineVariable(select, assignment))
        {
            // Either a nested query or a row count other than one can make the per-row call fail.
            return TSqlSingleRowAssignmentQuery.HoldsNestedQuery(select)
                || !TSqlSingleRowAssignmentQuery.AlwaysAnswersOneRow(select);
        }

        return false;
    }
}
