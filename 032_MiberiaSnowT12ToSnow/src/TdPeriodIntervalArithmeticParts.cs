/*
 * Pairs an element symbol type with whether the interval is the left operand; only the internal
 * constructor sets them, and both are read-only.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.T12ToSnow;

public readonly struct TdPeriodIntervalArithmeticParts
{
    internal TdPeriodIntervalArithmeticParts(
        bool intervalIsLeftOperand,
        SqlSymbolType elementType) {
        IntervalIsLeftOperand = intervalIsLeftOperand;
        ElementType = elementType;
    }

    internal SqlSymbolType ElementType { get; }
    internal bool IntervalIsLeftOperand { get; }
}
