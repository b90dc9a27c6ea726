using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.SymbolTable;

/// <summary>
/// Identifies loaded nodes whose statement list X leaves unread.
/// </summary>
public static class TSqlUnreadStatementListDetector
{
    /// <summary>
    /// Indicates whether X leaves this node's statement list unread.
    /// </summary>
    public static bool HoldsUnreadList(IAst node) =>
        node switch
        {
            TSqlRoutineBody routineBody => routineBody.Statements is null,
            SqlCompoundStat compound => compound.Statements is null,
            SqlBaseIf branch => branch.Statements is null
                || branch.ElseIf is null
                || branch.ElseIf.Any(elseIf => elseIf?.Statements is null)
                || (branch.Else.HasValue && branch.Else.Value?.Statements is null),
            SqlWhile whileStatement => whileStatement.Body?.Statements is null,
            TSqlTryCatchStatement tryCatch => tryCatch.TryStatement is null
                || tryCatch.CatchStatement is null,
            TSqlLabeledMultiStat labeled => labeled.Statements is null,
            _ => false
        };
}
