/*
 * Rebuilds a T12 MERGE insert clause as an INSERT with a column list and a VALUES body. When the
 * arguments are written as column = value pairs, they are split into a column list and a value
 * list. Otherwise the existing columns and arguments are reused as they are.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.Collections;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdMergeInsertReplacer : TdSingleReplaceAstDelegate<TdMergeInsertStatement, TdMergeInsertStatement, T12ToSnowReplacerContext>
{
    protected override TdMergeInsertStatement NewNode(TdMergeInsertStatement node, T12ToSnowReplacerContext ctx)
    {
        return GetNewNode(node);
    }

    private TdMergeInsertStatement GetNewNode(TdMergeInsertStatement node)
    {
        TdMergeInsertStatement? result = null;
        // Only the first argument is checked. If it is an equality, every argument is treated as
        // one, e.g. (a = 1, b = 2) becomes columns (a, b) and values (1, 2).
        if (node.Body.Arguments[0] is SqlEql)
        {
            var mergeIntoArguments = GetNewColumnsAndArguments(node.Body.Arguments);
            var newColumns = Sql.InsertColumnList(mergeIntoArguments.Columns);
            result = Td.MergeInsertStatement(InsInsertKeyword.Insert, newColumns, Sql.MergeInsertValuesBody(true, Sequence.Create<SqlExpr, SqlComma>(mergeIntoArguments.Arguments, null, false)));
        }
        else
        {
            result = Td.MergeInsertStatement(InsInsertKeyword.Insert, (SqlInsertColumnList)node.Columns, Sql.MergeInsertValuesBody(true, node.Body.Arguments));
        }

        return result;
    }

    private (Sequence<SqlExpr, SqlComma> Columns, Sequence<SqlExpr, SqlComma> Arguments) GetNewColumnsAndArguments(Sequence<SqlExpr, SqlComma> arguments)
    {
        List<SqlExpr> columns = new List<SqlExpr>();
        List<SqlExpr> expr = new List<SqlExpr>();
        SqlEql? eqlExpr = null;
        foreach (SqlExpr param in arguments)
        {
            // Each argument must be an equality, because any other expression makes this cast
            // throw.
            eqlExpr = (SqlEql)param;
            columns.Add(eqlExpr.Left);
            expr.Add(eqlExpr.Right);
        }

        return (columns, expr);
    }
}
