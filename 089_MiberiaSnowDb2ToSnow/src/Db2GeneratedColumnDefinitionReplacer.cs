using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Common;
using Miberia.Snow.Db2ToSnow.Decorations;
using Miberia.SnowFlake.Sql.Ast;
using System.Linq;

namespace Miberia.Snow.Db2ToSnow;

/// <summary>
/// Replaces DB2 GENERATED ALWAYS AS (expr) column definitions with SfComputedColumnDefinition.
/// The column is marked as unsupported when the expression contains a user-defined function call.
/// </summary>
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2GeneratedColumnDefinitionReplacer : SingleReplaceAstDelegate<SqlColumnDefinition, ISqlTableElement, Db2ToSnowContext>
{
    protected override bool IsApplicable(SqlColumnDefinition node, Db2ToSnowContext context)
    {
        // Only one preprocessing rewrite is allowed to claim a given column.
        if (context.OriginalNode is SqlColumnDefinition originalColumn &&
            Common.Decorations.IsUnsupportedComputedColumn(originalColumn, context.ItemInstance))
        {
            return false;
        }

        return node.ColumnOptions.Any(opt => opt is SqlGeneratedClause gc && gc.Value is Db2AsGeneratedExpressionClause);
    }

    protected override ISqlTableElement NewNode(SqlColumnDefinition node, Db2ToSnowContext ctx)
    {
        var originalNode = (SqlColumnDefinition)ctx.OriginalNode;
        var generatedClause = node.ColumnOptions
            .OfType<SqlGeneratedClause>()
            .FirstOrDefault(gc => gc.Value is Db2AsGeneratedExpressionClause)?.Value as Db2AsGeneratedExpressionClause;

        // Returning null here would remove the column; IsApplicable has already ensured a
        // generated expression exists.
        if (generatedClause == null) return null;

        // The expression is parenthesized so that it is emitted as a valid computed-column
        // expression.
        var expression = SqlUnsupportedComputedColumnHelper.EnsureParenthesized(generatedClause.Expr.GetExpr());

        var result = SfEmit.Instance.ComputedColumnDefinition(node.ColumnName, node.ColumnType.Value, expression);
        // The original node is marked, not the result, because the unsupported check in
        // IsApplicable reads the original column.
        SqlUnsupportedComputedColumnHelper.MarkUnsupportedIfContainsUdfHelper(originalNode, expression, ctx);
        return result;
    }
}
