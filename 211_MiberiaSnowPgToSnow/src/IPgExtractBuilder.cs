/*
 * Contract for building function expressions around EXTRACT. Some methods work from a composite
 * argument, which gives the date part text, a swapped date part, or the ceiling or floor of a
 * division by an integer. Others work from a bare timestamp expression.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.PgToSnow;

public interface IPgExtractBuilder
{
    /// <summary>
    /// Returns the date part as text, so callers can compare it before choosing a builder.
    /// </summary>
    string GetDatePartText(SqlCompositeArgument compositeArgument);

    SqlFunctionExpr CreateExtractWithDatePart(SqlFunctionExpr node, SqlCompositeArgument compositeArgument, string newDatePart, PgToSnowContext ctx);

    SqlFunctionExpr CreateCeilOfExtractYearDiv(SqlFunctionExpr node, SqlCompositeArgument compositeArgument, int divisor, PgToSnowContext ctx);

    SqlFunctionExpr CreateFloorOfExtractYearDiv(SqlFunctionExpr node, SqlCompositeArgument compositeArgument, int divisor, PgToSnowContext ctx);

    /// <summary>
    /// Takes only the timestamp expression, not a composite argument.
    /// </summary>
    SqlFunctionExpr CreateDatePartNanosecond(SqlExpr timestampExpr);

    SqlFunctionExpr CreateFloorOfNanosecondDiv(SqlExpr timestampExpr, int divisor);
}
