/*
 * Takes the original and converted CREATE TABLE, returns a reduced table and outputs a view.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;

public interface ITSqlTemporaryComputedColumnViewBuilder
{
    SqlCreateTable StripUnsupportedColumns(
        SqlCreateTable original,
        SqlCreateTable converted,
        TSqlToSnowContext ctx,
        out SqlCreateView view);
}
