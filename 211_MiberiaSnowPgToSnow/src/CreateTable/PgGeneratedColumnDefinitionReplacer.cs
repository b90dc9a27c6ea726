/*
 * Rewrites a column whose options contain a generated clause of the stored kind into a Snowflake
 * computed column. IsApplicable skips columns that the helper already reports as unsupported
 * computed columns on the original node. NewNode then finds the clause, parenthesises its
 * expression if needed, and builds the computed column with the same name and type. Finally, it
 * lets the helper inspect the original column and expression for UDF use.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.PgToSnow.CreateTable;

/// <summary>
/// GENERATED ALWAYS AS (expr) STORED -> computed column AS (expr)
/// </summary>
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
public class PgGeneratedColumnDefinitionReplacer : SingleReplaceAstDelegate<SqlColumnDefinition, ISqlTableElement, PgToSnowContext>
{
    protected override bool IsApplicable(SqlColumnDefinition node, PgToSnowContext context)
    {
        // The check runs on the original node, not the current one, because the unsupported check
        // needs the source column as parsed.
        if (context.OriginalNode is SqlColumnDefinition originalColumn
            && originalColumn.IsUnsupportedComputedColumn(context.ItemInstance))
        {
            return false;
        }
        // Any one option of the stored kind is enough. Other column options do not matter.
        return node.ColumnOptions.Any(opt =>
            opt is SqlGeneratedClause generatedClause
            && generatedClause.Value is PgGeneratedAsStored);
    }

    protected override ISqlTableElement NewNode(SqlColumnDefinition node, PgToSnowContext ctx)
    {
        // The null-forgiving cast expects the original node to be a column definition. The cast
        // throws if it is another type.
        var originalColumn = (SqlColumnDefinition)ctx.OriginalNode!;

        // If several stored clauses exist, only the first one is used.
        var generatedClause = node.ColumnOptions
            .OfType<SqlGeneratedClause>()
            .FirstOrDefault(gc => gc.Value is PgGeneratedAsStored)
            ?.Value as PgGeneratedAsStored;

        // Reached only when no stored clause is found, which IsApplicable normally excludes. The
        // result is then null.
        if (generatedClause is null)
            return null!;

        var pgExpr = generatedClause.Expr.GetExpr();
        // The helper wraps the expression in parentheses where needed, so the computed column has
        // the form AS (expr).
        var expr = SqlUnsupportedComputedColumnHelper.EnsureParenthesized(pgExpr);

        // The column's type is taken with the null-forgiving operator, so a column without a type
        // is not expected here.
        var definition = Sf.ComputedColumnDefinition(
            node.ColumnName,
            node.ColumnType.Value!,
            computedColumnExpr: expr
        );

        // The helper runs after the definition is built, and it can mark the original column
        // according to the expression.
        SqlUnsupportedComputedColumnHelper.MarkUnsupportedIfContainsUdfHelper(originalColumn, expr, ctx);

        return definition;
    }
}
