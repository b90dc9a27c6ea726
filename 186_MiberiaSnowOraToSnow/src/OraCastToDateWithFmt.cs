/*
 * Turns an Oracle CAST that has a format clause into a Snowflake date conversion, passing the cast
 * operand and its converted format to the shared emitter.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using System.Runtime.CompilerServices;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Transformation of Oracle cast to Snow that include a cast
/// </summary>
public static class OraCastToDateWithFmt
{
    public static SqlExpr GetCastFunction(OraCastFunction node, OraToSnowContext ctx)
    {
        SqlExpr sqlExpr = (node.CastOperand.Operand.Value as SqlExpr)!;

        // The Oracle format model is converted to the emitter's format parameter before the date
        // function is built.
        OraToFunctionFormatNLSParam oraToFunctionFormatNLSParam = OraEmit.Instance.ToFunctionFormatNLSParam(node.FmtClause.Value.Format);

        return OraEmit.Instance.ToDateFunction(sqlExpr, null, oraToFunctionFormatNLSParam);
    }
}
