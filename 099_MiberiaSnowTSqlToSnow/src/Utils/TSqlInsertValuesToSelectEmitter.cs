/*
 * Rewrites a T-SQL INSERT ... VALUES node into an insert whose source is a chain of SELECTs joined
 * by UNION ALL, one SELECT per parenthesized row, with each row's select list supplied by the
 * caller's callback from the row index and row expression.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Emits one SqlSelect per VALUES row combined via SqlUnion ALL, then wraps in SqlInsertValuesSubQuery.
/// </summary>
public static class TSqlInsertValuesToSelectEmitter
{
    private static SqlEmit Sql => SqlEmit.Instance;

    public static SqlInsertValuesSubQuery Emit(
        TSqlInsertIntoValues node,
        Func<int, SqlParenthesizedExpr, List<SqlExpr>> rowColumns)
    {
        var statements = new List<ISqlQuery>();
        var rowIndex = 0;
        var unionToken = Sql.Union(Sql.SetQuantifierAll());

        foreach (var rowExpr in node.RowList)
        {
            // Non-parenthesized entries are skipped without advancing rowIndex, so the callback's
            // index counts only parenthesized rows.
            if (rowExpr is not SqlParenthesizedExpr rowExprParen)
                continue;

            var selectList = rowColumns(rowIndex, rowExprParen);
            var selectStatement = Sql.Select(
                Sql.SelectBody(
                    null,
                    selectList,
                    null
                )
            );

            // The first SELECT heads the set operation and later ones carry the UNION ALL token,
            // so three rows give S0, UNION ALL S1, UNION ALL S2.
            if (rowIndex == 0)
                statements.Add(selectStatement);
            else
                statements.Add(Sql.SetOperationPart(unionToken, selectStatement));

            rowIndex++;
        }

        // Requires at least one parenthesized row, since statements[0] is read unconditionally.
        return Sql.InsertValuesSubQuery(
            Sql.SetOperation(statements[0], statements.Skip(1).ToArray())
        );
    }
}
