/*
 * Choices ALL, COLUMNS and INDEX, valued as the matching Keyword members.
 */
using System;

namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlAllColumnsIndex
    {
        All = Keyword.All,
        Columns = Keyword.Columns,
        Index = Keyword.Index
    }
}
