/*
 * Value-type bundle of column expressions, two period column names and a found flag; the list
 * starts null and is shared by reference when the struct is copied.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.T12ToSnow
{
    public struct SelectWithNormalizeLocalContext
    {
        public List<SqlExpr> ColumnNameExpressionList { get; set; }
        public string PeriodBeginName { get; set; }
        public string PeriodEndName { get; set; }
        public bool FoundPeriodColumn { get; set; }
    }
}
