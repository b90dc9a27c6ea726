/*
 * Puts back the original string literal as the first argument of an sp_executesql execution when
 * conversion has replaced it with a non-literal expression. TryBuildRestoredBody serves both the
 * direct execute path and the INSERT INTO ... EXEC path. It looks for the literal first on the
 * dynamic-SQL decoration and then on the origin counterpart node. As a last resort it rebuilds an
 * N'...' literal from the branch SQL text. Restored nodes are new copies. When nothing is
 * restored, the input nodes are returned as they are.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
///    <para>
///        Restores the literal SQL argument of a T-SQL sp_executesql call whose converted argument is no longer a literal.
///    </para> 
/// </summary>
public static class TSqlSpExecuteSqlSourceRestorer
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    /// <summary>
    /// Collapses each run of whitespace, line breaks included, to one space, so rebuilt branch SQL
    /// fits in a single-line literal.
    /// </summary>
    private static readonly Regex WhitespaceRuns = new(@"\s+", RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    ///    <para>
    ///        Returns a converted statement argument copy with its original sp_executesql string literal restored.
    ///    </para> 
    /// </summary>
    public static SqlExecute RestoreStatementArgument(SqlExecute execute, TSqlToSnowContext context)
    {
        // Only the execute body is replaced; when restoration is not possible the same node is
        // returned.
        return TryBuildRestoredBody(execute, context, out var body)
            ? execute.Copy(executeBody: body, trackerTokenSource: context)
            : execute;
    }

    /// <summary>
    ///    <para>
    ///        Restores an inline INSERT INTO ... EXEC sp_executesql statement argument using the same conversion-data recovery as the direct execute-statement path.
    ///    </para> 
    /// </summary>
    public static bool TryRestoreInsertStatementArgument(SqlInsertStatement insert, TSqlToSnowContext context,
        out SqlInsertStatement restored, out SqlExecute? restoredExecute)
    {
        restored = insert;
        restoredExecute = null;

        // Takes the INSERT apart down to its EXEC and keeps each wrapper, so the restored body can
        // be copied back up through every level.
        if (insert.Body is not TSqlInsertBodyStatement
            {
                IntoBody: TSqlInsertIntoBodyStatement
                {
                    InsertBody.Value: TSqlInsertIntoExecute
                    {
                        Execute: var execute
                    } insertIntoExecute
                } intoBody
            } insertBody)
        {
            return false;
        }

        // This is set before the build attempt, so for an INSERT ... EXEC whose restoration fails
        // the caller still receives the unrestored execute.
        restoredExecute = execute;
        if (!TryBuildRestoredBody(execute, context, out var restoredBody))
        {
            return false;
        }

        // Copies go innermost first: each copied child is passed into a copy of its parent, ending
        // with the new INSERT statement.
        var restoredExecuteNode = insertIntoExecute.Copy(executeBody: restoredBody, trackerTokenSource: context);
        restoredExecute = restoredExecuteNode.Execute;
        var restoredIntoBody = intoBody.Copy(insertBody: restoredExecuteNode, trackerTokenSource: context);
        var restoredInsertBody = insertBody.Copy(intoBody: restoredIntoBody, trackerTokenSource: context);
        restored = insert.Copy(body: restoredInsertBody, trackerTokenSource: context);
        return true;
    }

    /// <summary>
    ///    <para>
    ///        Reads the statement literal from the original dynamic-SQL decoration of the converted execution node, falling back to its origin counterpart.
    ///    </para> 
    /// </summary>
    private static SqlExpr? FindSourceStatementLiteral(SqlExecute execute, TSqlToSnowContext context)
    {
        // The decoration is the preferred source. The origin counterpart is read only when the
        // decoration is missing or its first argument is not a literal.
        if (TryReadStatementLiteral(TSqlDecorations.GetOriginalDynamicSqlExecute(execute, context.ItemInstance), out var decoratedLiteral))
        {
            return decoratedLiteral;
        }

        return TryReadStatementLiteral(
                OriginNodeLocator.FindOriginCounterpart(execute, context) as SqlExecute,
                out var owningStatementLiteral)
            ? owningStatementLiteral
            : null;
    }

    private static bool TryReadStatementLiteral(SqlExecute? execute, out SqlExpr? literal)
    {
        literal = null;

        // Succeeds only for an sp_executesql body whose first argument is a procedure argument
        // holding a literal; later arguments are not read.
        if (execute?.ExecuteBody is TSqlExecuteSpExecSqlBody
            {
                Parameters.Count: > 0,
                Parameters: [TSqlExecuteProcedureArg
                {
                    Value: ISqlLiteral
                } argument, ..]
            })
        {
            literal = argument.Value;
            return true;
        }

        return false;
    }

    private static bool TryBuildRestoredBody(SqlExecute execute, TSqlToSnowContext context,
        out TSqlExecuteSpExecSqlBody body)
    {
        body = null!;

        // Restoration is tried only when the first argument is a procedure argument whose value is
        // not a literal.
        if (execute.ExecuteBody is not TSqlExecuteSpExecSqlBody
            {
                Parameters.Count: > 0,
                Parameters: [TSqlExecuteProcedureArg
                {
                    Value: not ISqlLiteral
                } argument, ..]
            } sourceBody)
        {
            return false;
        }

        var literal = FindSourceStatementLiteral(execute, context);
        if (literal is null)
        {
            // With no literal to recover, the branch SQL for the converted value is read through
            // the current file locator. If that fails, the execute stays unchanged.
            if (!TSqlDynamicSqlBranchSource.TryRead(argument.Value, context.CurrentFileLocator, out var branchSql))
            {
                return false;
            }

            var singleLineBranchSql = WhitespaceRuns.Replace(branchSql, " ").Trim();
            // Single quotes are doubled inside the N'...' literal. For example, branch text SELECT
            // 'a' followed by a line break and FROM t becomes N'SELECT ''a'' FROM t'.
            literal = Sql.LiteralExpr(Sql.Literal($"N'{singleLineBranchSql.Replace("'", "''")}'", LiteralKind.NLiteral));
        }

        var parameters = new List<TSqlExecuteArg>(sourceBody.Parameters.Count);
        // Only the first argument gets the literal; the other arguments are carried over unchanged
        // and in order.
        parameters.Add(argument.Copy(value: literal, trackerTokenSource: context));
        for (var index = 1; index < sourceBody.Parameters.Count; index++)
        {
            parameters.Add(sourceBody.Parameters[index]);
        }

        body = sourceBody.Copy(parameters: Zenletia.Common.AST.Sequence.Create(parameters), trackerTokenSource: context);
        return true;
    }
}
