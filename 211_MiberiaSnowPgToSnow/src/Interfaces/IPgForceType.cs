/*
 * Declares a check of a column DEFAULT constraint against its data type, returning a bool and an
 * out expression, and a ForceType rewrite that takes a ToSnowContext.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow.Interfaces;

public interface IPgForceType
{
    bool ShouldForceTypeColumnConstraint(
        SqlDefaultOptionExpression defaultColumnConstraint,
        SqlDataType dataType,
        out SqlExpr expr);

    SqlDefaultOption ForceType(
        SqlDefaultOptionExpression expr,
        ToSnowContext context);
}
