/*
 * Rewrites an Oracle cast with a format mask as a TO_TIMESTAMP call on the same operand, passing
 * the mask as its format argument unless the operand resolves to DATE.
 */
using Zenletia.Common.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Converts an Oracle cast to a timestamp that carries a format mask into a
/// TO_TIMESTAMP call.
/// </summary>
public static class OraCastToTimeStampWithFmt
{
    private const string Date = "Date";

    public static SqlExpr GetCastFunction(OraCastFunction node, OraToSnowContext ctx)
    {
        var toTimestampKeyword = OraEmit.Instance.ToTimestampKeyword(ToTimestamp.To_Timestamp);

        var inputExpr = node.CastOperand.Operand.Value as SqlExpr;

        var formatNLSParam = OraEmit.Instance.ToFunctionFormatNLSParam(node.FmtClause.Value.Format);
        var inputType = OraTypeSolver.Instance.GetType(inputExpr!);

        // A DATE operand gets a null format argument, so its mask is discarded.
        if (inputType == SqlType.Date)
        {
            formatNLSParam = null;
        }

        return OraEmit.Instance.ToTimestampFunction(toTimestampKeyword, inputExpr, null, formatNLSParam);
    }
}
