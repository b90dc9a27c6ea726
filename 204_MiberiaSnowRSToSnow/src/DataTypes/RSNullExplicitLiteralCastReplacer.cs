using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.RSToSnow.DataTypes;

/// <summary>
/// Drops NULL operands from PG/RS explicit literal casts
/// (NULL::INTEGER, NULL::"VARCHAR", literal::type) so the resulting
/// unwrapped NULL reaches the Snow translation.
/// Non-NULL literal casts (e.g. '1.5'::double precision) are not handled
/// by this replacer.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSNullExplicitLiteralCastReplacer : SingleReplaceAstDelegate<SqlExplicitLiteralCast, SqlExpr, Miberia.Snow.PgToSnow.PgToSnowContext>
{
    /// <summary>
    /// Only NULL operands match; non-NULL literal casts are left for
    /// RSQuotedVarcharExplicitCastReplacer, whose condition is the exact opposite.
    /// </summary>
    protected override bool IsApplicable(SqlExplicitLiteralCast node, Miberia.Snow.PgToSnow.PgToSnowContext context) => ExpressionUtils.IsNullExpression(node.Expr);

    protected override SqlExpr NewNode(SqlExplicitLiteralCast node, Miberia.Snow.PgToSnow.PgToSnowContext ctx)
        => node.Expr;
}
