/*
 * Maps one SqlName to a named tuple of BeginName and EndName.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    public interface ISplitPeriodDataTypeFieldHelper
    {
        (SqlName BeginName, SqlName EndName) SplitPeriodDataFieldName(SqlName name);
    }
}
