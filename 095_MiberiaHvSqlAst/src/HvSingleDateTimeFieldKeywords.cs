/*
 * Lists date-time field keywords, each pinned to an explicit numeric value.
 */
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Hv.Sql.Ast
{
    public enum HvSingleDateTimeFieldKeywords
    {
        Microsecond = 307,
        Microseconds = 308,
        Days = 131,
    }
}
