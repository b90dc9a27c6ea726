/*
 * Rewrites an UPDATE SET item whose target is a qualified name, such as SET addr.city = 'x', into
 * an assignment of the whole column. The new value is OBJECT_INSERT(addr, 'city', 'x', true).
 * IsApplicable checks the shape of the node and NewNode performs the rewrite. Items with a plain
 * column target are left alone.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Replaces Pg -> Snow UPDATE SET with composite field access:
///   SET column.field = value
/// with:
///   SET column = OBJECT_INSERT(column, 'field', value, true)
/// </summary>
[Export("Pg->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class PgUpdateSetCompositeFieldReplacer : SingleReplaceAstDelegate<SqlUpdateSetExprElement, SqlUpdateSetExprElement, PgToSnowContext>
{
    protected override bool IsApplicable(SqlUpdateSetExprElement node, PgToSnowContext context)
    {
        // Any qualified target matches here, so a table-qualified column such as t.col is also
        // rewritten as a field update.
        return node.Expr is SqlEql
               && ((SqlEql)node.Expr).Left is SqlQualifiedNameExpr;
    }

    protected override SqlUpdateSetExprElement? NewNode(SqlUpdateSetExprElement node, PgToSnowContext ctx)
    {
        var eqlExpr = (SqlEql)node.Expr;
        var left = (SqlQualifiedNameExpr)eqlExpr.Left;
        // For addr.city, columnName is "addr" and fieldName is "city"; the right side of the
        // equality becomes the value expression unchanged.
        var columnName = left.Left.GetName(NameFormat.SimpleQualified);
        var fieldName = left.Right.GetName(NameFormat.SimpleQualified);

        var valueExpression = eqlExpr.Right;
        var objectInsertExpr = BuildObjectInsertExpression(columnName, fieldName, valueExpression);

        return Sql.UpdateSetExprElement(
            Sql.Eql(Sql.SingleNameExpr(columnName), objectInsertExpr));
    }

    /// <summary>
    /// Builds: OBJECT_INSERT(columnName, 'fieldName', valueExpression, true)
    /// </summary>
    private static SqlExpr BuildObjectInsertExpression(string columnName, string fieldName, SqlExpr valueExpression)
    {
        var arguments = new List<SqlArgumentBase>
        {
            Sql.Argument(Sql.SingleNameExpr(columnName)),
            Sql.Argument(Sql.LiteralExpr(Sql.Literal(fieldName))),
            Sql.Argument(valueExpression),
            Sql.Argument(Sql.LiteralExpr(Sql.Literal(true))),
        };

        // Arguments stay in the order column, quoted field name, value, flag.
        var argumentList = Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)arguments);
        var functionName = Sql.SingleNameExpr("OBJECT_INSERT");
        return Sql.FunctionExpr(functionName, argumentList);
    }
}
