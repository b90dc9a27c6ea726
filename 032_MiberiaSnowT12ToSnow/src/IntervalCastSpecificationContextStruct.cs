/*
 * Carries an interval cast's operand, the operand's symbol type, its interval qualifier and a flag
 * for whether to produce a Snowflake interval.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.T12ToSnow;

public struct IntervalCastSpecificationContextStruct
{
    public SqlExpr CastOperand { get; set; }
    public SqlSymbolType OperandType { get; set; }
    public SqlIntervalQualifier IntervalQualifier { get; set; }
    public bool ShouldTransformToSnowflakeInterval { get; set; }
}
