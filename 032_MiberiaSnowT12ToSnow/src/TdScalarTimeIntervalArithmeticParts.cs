using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Describes scalar timestamp addition arising from Teradata-only interval arithmetic.
/// </summary>
public readonly struct TdScalarTimeIntervalArithmeticParts
{
    internal TdScalarTimeIntervalArithmeticParts(bool intervalIsLeftOperand)
    {
        // True when the interval precedes the timestamp, so a rewrite can keep operand order.
        IntervalIsLeftOperand = intervalIsLeftOperand;
    }

    internal bool IntervalIsLeftOperand { get; }
}
