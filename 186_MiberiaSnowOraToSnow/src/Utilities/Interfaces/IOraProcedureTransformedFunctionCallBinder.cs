/*
 * Declares one method that rebinds an argument list against a source function call by parameter
 * name.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Utilities.Interfaces
{
    public interface IOraProcedureTransformedFunctionCallBinder
    {
        SqlArgumentList BindByParameterName(
            SqlFunctionExpr sourceCall,
            SqlArgumentList arguments,
            OraToSnowContext ctx);
    }
}
