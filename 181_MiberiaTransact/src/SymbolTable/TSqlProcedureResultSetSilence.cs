using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.SymbolTable;

/// <summary>
/// Recognizes procedures whose body sends no result set to its caller: each
/// statement assigns values, redirects a query <c>INTO</c> a table, changes
/// data without an <c>OUTPUT</c> clause or nested execute, calls the same
/// procedure again, or is a declaration, control, transaction or cursor
/// management statement. Any other statement is declined conservatively.
/// </summary>
public static class TSqlProcedureResultSetSilence
{
    /// <summary>
    /// True only when no statement in the body, however deeply nested, can send a result set; a
    /// single declined statement makes the whole procedure return false.
    /// </summary>
    public static bool SendsNoResultSet(SqlCreateProcedure procedure)
    {
        // Bodies with an external name or an atomic block are declined outright, since they hold
        // no plain statement list to walk.
        if (procedure.RoutineBody is not TSqlRoutineBody { ExternalName: { HasValue: false },
                AtomicBlock: { HasValue: false }, } body) return false;
        // A stack replaces recursion, so nesting depth never grows the call stack; the order
        // statements are checked in does not affect the result.
        Stack<ISqlStatement> pending = new(body.Statements);
        while (pending.TryPop(out var statement))
        {
            if (!IsAdmitted(statement, procedure, pending)) return false;
        }
        return true;
    }

    /// <summary>
    /// True when the statement cannot send a result set: a wrapper or compound
    /// statement queues its parts; a select must assign variables or redirect
    /// its rows through <c>INTO</c>; an execute must call the procedure being
    /// walked; and a data statement must carry no <c>OUTPUT</c> clause or
    /// nested execute.
    /// </summary>
    private static bool IsAdmitted(ISqlStatement statement, SqlCreateProcedure procedure,
        Stack<ISqlStatement> pending)
    {
        switch (statement)
        {
            // Wrappers and compound statements admit themselves and queue their children, so every
            // child must still pass before the procedure is accepted.
            case TSqlStat opaque:
                pending.Push(opaque.Stat);
                return true;
            // A compound statement with an exception handler falls through to the default case and
            // is declined.
            case SqlCompoundStat { Exception: { HasValue: false } } compound:
                PushAll(pending, compound.Statements);
                return true;
            case SqlBaseIf conditional:
                PushAll(pending, conditional.Statements);
                foreach (var elseIfClause in conditional.ElseIf)
                    PushAll(pending, elseIfClause.Statements);
                if (conditional.Else is { HasValue: true })
                    PushAll(pending, conditional.Else.Value.Statements);
                return true;
            case SqlWhile whileStatement:
                PushAll(pending, whileStatement.Body.Statements);
                return true;
            case TSqlTryCatchStatement tryCatch:
                PushAll(pending, tryCatch.TryStatement);
                PushAll(pending, tryCatch.CatchStatement);
                return true;
            case SqlLabeledStat labeled:
                pending.Push(labeled.Statement);
                return true;
            case TSqlLabeledMultiStat labeledMulti:
                PushAll(pending, labeledMulti.Statements);
                return true;
            case SqlSelect select:
                return IsAssignmentOrIntoSelect(select);
            case SqlExecute execute:
                return IsSelfCall(execute, procedure);
            // Any OUTPUT clause declines the statement, even one with INTO, and so does a nested
            // execute anywhere inside it.
            case SqlInsertStatement or SqlUpdateStatement or SqlDelete or SqlMergeStatement:
                return !statement.Descendants(false)
                    .Any(descendant => descendant is SqlOutputClause or SqlExecute);
            // Only a fetch INTO variables keeps its row away from the caller.
            case SqlFetchStatement { Action: { HasValue: true } fetch }:
                return fetch.Value is SqlFetchStatementInto;
            // Declaration, local assignment, cursor allocation and release, transaction
            // control, print/raiserror, and empty statements are admitted explicitly.
            case SqlDeclareStatement or SqlCursorDeclare
                or TSqlSetLocalVariableStatement or TSqlSimpleSetStatement or TSqlCompoundSetStatement
                or TSqlSetIsolationLevelStatement or SqlReturnStatement or SqlFlowInterruptionStatement
                or SqlGoto or SqlEmptyStat or TSqlEmptyStat
                or TSqlPrint or TSqlRaiserrorStatement or TSqlThrowStatement
                or TSqlTransaction or SqlCommit or SqlRollback
                or SqlOpenStatement or SqlCloseStatement or TSqlDeallocate
                or SqlCreateTable or SqlDropTableStatement or SqlTruncateTableStatement:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Queues child statements so the walk inspects every nested statement.
    /// </summary>
    private static void PushAll(Stack<ISqlStatement> pending,
        IEnumerable<ISqlStatement> statements)
    {
        foreach (var child in statements)
            pending.Push(child);
    }

    private static bool IsAssignmentOrIntoSelect(SqlSelect select)
    {
        // A select without a body gives no evidence that it is silent, so it is declined.
        if (select.SelectBody == null) return false;
        // Every column must assign a variable; a mix of assignments and plain columns counts as
        // not assigning.
        var assigns = select.SelectBody.Columns
            .All(column => column is TSqlLocalVariableAssignExpression);
        var redirects = select.SelectBody.SelectBodyClauses.Any(clause => clause is SqlInto);
        return assigns || redirects;
    }

    /// <summary>
    /// A nested call to the very procedure being walked sends no set either;
    /// any other module, a numbered one, or a variable-named one may.
    /// </summary>
    private static bool IsSelfCall(SqlExecute execute, SqlCreateProcedure procedure)
    {
        if (execute.ExecuteBody is not TSqlExecuteBody
            {
                ModuleName:
                {
                    Number: { HasValue: false },
                    Name: not TSqlAtName,
                } moduleName,
            })
        {
            return false;
        }
        // A numbered procedure is never matched against itself, because the execute's name carries
        // no number to compare with.
        if (procedure.ProcedureStart is TSqlCreateProcedureStart { Number: { HasValue: true } })
        {
            return false;
        }
        // Names are compared case-insensitively, so dbo.P and DBO.p count as the same procedure.
        return string.Equals(moduleName.Name.GetName(NameFormat.CaseInsensitive),
            procedure.SchemaQualifiedRoutineName.GetName(NameFormat.CaseInsensitive), System.StringComparison.OrdinalIgnoreCase);
    }
}
