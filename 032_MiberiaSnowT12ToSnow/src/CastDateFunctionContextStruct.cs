/*
 * Groups year, month and day expressions as public mutable struct fields.
 */
namespace Miberia.Snow.T12ToSnow;

using Miberia.AnsiSql.AST;

public struct CastDateFunctionContextStruct
{
    public SqlExpr year;
    public SqlExpr month;
    public SqlExpr day;
}
