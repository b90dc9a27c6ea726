/*
 * Builds Snowflake function-call trees that rewrite an EXTRACT-style call. It reads the date-part
 * name from a composite argument and can swap in a new date part. It can also wrap the call in
 * CEIL or FLOOR of a division, or build DATE_PART(NANOSECOND, ...) and floor it over a divisor.
 * Both year helpers go through CreateExtractWithDatePart, and CreateFloorOfNanosecondDiv goes
 * through CreateDatePartNanosecond.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.PgToSnow;

[Export(typeof(IPgExtractBuilder))]
public class PgExtractBuilder : IPgExtractBuilder
{
    public string GetDatePartText(SqlCompositeArgument compositeArgument)
    {
        // Anything other than a plain SqlArgument yields an empty string, as does an expression
        // that is neither a bare name nor a literal; a literal such as 'year' comes back as year
        // with its quotes stripped.
        if (compositeArgument.Argument.Value is not SqlArgument argument)
            return string.Empty;
        return argument.Expr switch
        {
            SqlSingleNameExpr name => name.Name.Text,
            SqlLiteralExpr lit => lit.Literal.Text.Replace("'", string.Empty),
            _ => string.Empty,
        };
    }

    public SqlFunctionExpr CreateExtractWithDatePart(SqlFunctionExpr node, SqlCompositeArgument compositeArgument, string newDatePart, PgToSnowContext ctx)
    {
        // The new date part becomes a bare identifier rather than a literal, and the rebuilt
        // argument list holds only this one composite argument.
        var newArg = compositeArgument.Copy(
            argument: Sql.Argument(Sql.SingleNameExpr(Sql.Ident(newDatePart))),
            trackerTokenSource: ctx);
        return node.Copy(
            argumentList: Sql.ArgumentList(new SqlArgumentBase[] { newArg }),
            trackerTokenSource: ctx);
    }

    public SqlFunctionExpr CreateCeilOfExtractYearDiv(SqlFunctionExpr node, SqlCompositeArgument compositeArgument, int divisor, PgToSnowContext ctx)
    {
        var extractFunction = CreateExtractWithDatePart(node, compositeArgument, "YEAR", ctx);
        // With divisor 100 and year 2001 this emits CEIL(2001 / 100), which evaluates to
        // CEIL(20.01) = 21.
        var div = Sql.Div(extractFunction, Sql.SignedNumericLiteral(divisor));
        return PgFunctionUtils.CreateNewFunction("CEIL", Sql.Argument(div));
    }

    public SqlFunctionExpr CreateFloorOfExtractYearDiv(SqlFunctionExpr node, SqlCompositeArgument compositeArgument, int divisor, PgToSnowContext ctx)
    {
        var extractFunction = CreateExtractWithDatePart(node, compositeArgument, "YEAR", ctx);
        var div = Sql.Div(extractFunction, Sql.SignedNumericLiteral(divisor));
        return PgFunctionUtils.CreateNewFunction("FLOOR", Sql.Argument(div));
    }

    public SqlFunctionExpr CreateDatePartNanosecond(SqlExpr timestampExpr)
    {
        var nanosecondArgument = Sql.Argument(Sql.SingleNameExpr(Sql.Ident("NANOSECOND")));
        return PgFunctionUtils.CreateNewFunction("DATE_PART", nanosecondArgument, Sql.Argument(timestampExpr));
    }

    public SqlFunctionExpr CreateFloorOfNanosecondDiv(SqlExpr timestampExpr, int divisor)
    {
        var datePart = CreateDatePartNanosecond(timestampExpr);
        // With divisor 1000, a nanosecond value of 123456789 gives FLOOR(123456.789) = 123456.
        var div = Sql.Div(datePart, Sql.SignedNumericLiteral(divisor));
        return PgFunctionUtils.CreateNewFunction("FLOOR", Sql.Argument(div));
    }

    private static readonly SqlEmit Sql = SqlEmit.Instance;
}
