using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.RSToSnow.DataTypes;

/// <summary>
/// Drops NULL operands from PG/RS explicit casts (NULL::type), except casts
/// to CHAR, so the NULL is emitted unwrapped.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSNullExplicitCastReplacer : SingleReplaceAstDelegate<SqlExplicitCast, SqlExpr, Miberia.Snow.PgToSnow.PgToSnowContext>
{
    /// <summary>
    /// Casts to CHAR keep their wrapper; any other NULL cast is reduced to bare NULL, losing the
    /// declared type.
    /// </summary>
    protected override bool IsApplicable(SqlExplicitCast node, Miberia.Snow.PgToSnow.PgToSnowContext context)
        => ExpressionUtils.IsNullExpression(node.Expr)
           && !node.DataType.Value.Equals(SqlType.Char);

    protected override SqlExpr NewNode(SqlExplicitCast node, Miberia.Snow.PgToSnow.PgToSnowContext ctx) => node.Expr;
}
