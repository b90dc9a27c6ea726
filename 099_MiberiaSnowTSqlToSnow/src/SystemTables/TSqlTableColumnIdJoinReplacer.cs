/*
 * Expands equality joins between qualified names once they have been marked earlier, either as a
 * view object-id join or as a tables-to-columns object-id join. View joins are handed to
 * TSqlViewObjectIdJoinWriter. Tables-to-columns joins keep the original equality and add a schema
 * match and a base-table type condition. The delegate runs at Strong priority.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.PreProcessRules;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTableColumnIdJoinReplacer :
    TSqlSingleReplaceAstDelegate<SqlEql, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Strong;

    protected override object SelectionKey => ExtensibleAstDelegate<SqlEql, TSqlToSnowContext>.AnyKey;

    protected override bool IsApplicable(SqlEql node, TSqlToSnowContext ctx)
    {
        // Both operands must be qualified names, because NewNode casts them without a further
        // check.
        return (node.IsTableColumnIdJoin(ctx.ItemInstance)
                || TSqlViewObjectIdJoinDecorations.GetViewObjectIdJoinKind(node, ctx.ItemInstance) != ViewObjectIdJoinKind.None)
            && node.Left is TSqlQualifiedNameExpr
            && node.Right is TSqlQualifiedNameExpr;
    }

    protected override SqlExpr NewNode(SqlEql node, TSqlToSnowContext ctx)
    {
        var left = (TSqlQualifiedNameExpr)node.Left;
        var right = (TSqlQualifiedNameExpr)node.Right;

        // A view join kind takes precedence, even when the node also carries the tables-to-columns
        // mark.
        if (TSqlViewObjectIdJoinDecorations.GetViewObjectIdJoinKind(node, ctx.ItemInstance)
            != ViewObjectIdJoinKind.None)
        {
            return TSqlViewObjectIdJoinWriter.Write(left, right, ctx);
        }

        // The type condition goes on the tables operand, as TABLE_TYPE is a column of TABLES: if
        // tables is on the left, it is applied to left; otherwise to right.
        var columnsOperand = node.IsTablesOperandLeft(ctx.ItemInstance) ? left : right;

        // For example, if t.object_id = c.object_id is marked with tables on the left, the result
        // is ((t TABLE_SCHEMA = c TABLE_SCHEMA) AND t.object_id = c.object_id) AND t TABLE_TYPE =
        // 'BASE TABLE'. Each column is built by KeyColumn, and the original node is reused inside
        // the result.
        return Sql.And(
            Sql.And(
                Sql.Eql(
                    TSqlViewObjectIdJoinWriter.KeyColumn(left, "TABLE_SCHEMA", ctx),
                    TSqlViewObjectIdJoinWriter.KeyColumn(right, "TABLE_SCHEMA", ctx)),
                node),
            Sql.Eql(
                TSqlViewObjectIdJoinWriter.KeyColumn(columnsOperand, "TABLE_TYPE", ctx),
                Sql.LiteralExpr(Sql.Literal("BASE TABLE"))));
    }
}
