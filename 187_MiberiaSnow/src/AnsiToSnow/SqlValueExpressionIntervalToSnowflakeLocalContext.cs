/*
 * Carries the left and right operands of a value expression together with their optional SQL types
 * in one mutable value type.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.AnsiToSnow;

public struct SqlValueExpressionIntervalToSnowflakeLocalContext
{
    public SqlExpr LeftValue { get; set; }
    public SqlExpr RightValue { get; set; }
    public SqlType? LeftValueType { get; set; }
    public SqlType? RightValueType { get; set; }
}
