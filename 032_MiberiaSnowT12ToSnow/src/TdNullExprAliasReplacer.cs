/*
 * Wraps a NULL literal that has an alias in CAST(NULL AS VARCHAR(1)) and keeps its alias, so the
 * column gets a concrete type. It applies only when ParentsAreSelectAndView holds. The literal
 * match ignores case, so null and Null qualify as well.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Sql = Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdNullExprAliasReplacer : TdSingleReplaceAstDelegate<SqlExprAlias, SqlExprAlias, T12ToSnowReplacerContext>
{
    private const string Null = "NULL";

    protected override bool IsApplicable(SqlExprAlias node, T12ToSnowReplacerContext context)
    {
        return TdToSnowTransformationUtilities.ParentsAreSelectAndView(context)
               && node.Expr is SqlLiteralExpr literalExpr
               && literalExpr.Literal.Text.Equals(Null, StringComparison.OrdinalIgnoreCase);
    }

    protected override SqlExprAlias NewNode(SqlExprAlias node, T12ToSnowReplacerContext ctx)
    {
        var exprAlias = node;
        // Only the expression is wrapped; the alias value is reused as is, so references to the
        // column name keep working.
        return Sql.ExprAlias(Sql.CastSpecification(Sql.CastOperand(exprAlias.Expr), Sql.CastTargetType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar), Sql.DataTypeSize(Sql.LiteralPrecision(1))))), exprAlias.Alias.Value);
    }
}
