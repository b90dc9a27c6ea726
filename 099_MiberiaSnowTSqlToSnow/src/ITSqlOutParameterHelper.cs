/*
 * Extends the out-parameter helper with a cursor temp-table builder that can keep unspecified row
 * order.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

public interface ITSqlOutParameterHelper : IOutParameterHelper
{
    SqlStat BuildTempTableForCursor(ISqlName name, SqlQuery query, bool preserveUnspecifiedOrder);
}
