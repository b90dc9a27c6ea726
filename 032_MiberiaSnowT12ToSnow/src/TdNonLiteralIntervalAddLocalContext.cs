/*
 * Holds the interval's symbol type, the other operand's type, and which side the interval is on.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.T12ToSnow;

public struct TdNonLiteralIntervalAddLocalContext
{
    public SqlIntervalSymbolType IntervalInformation { get; set; }
    public SqlType OtherOperandType { get; set; }
    public bool IntervalIsLeftOperand { get; set; }
}
