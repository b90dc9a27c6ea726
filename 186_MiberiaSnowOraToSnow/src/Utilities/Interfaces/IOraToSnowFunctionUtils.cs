/*
 * Declares two operations: one takes a function name, a function expression and a conversion
 * context and returns a function expression; the other returns text for an expression.
 */
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;
using Miberia.Ora.Script.Parser;
using Miberia.Ora.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.AnsiToSnow;
using Microsoft.Extensions.Logging;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.OraToSnow.Utilities.Interfaces
{
    public interface IOraToSnowFunctionUtils
    {
        SqlFunctionExpr ProcessFunction(string functionName, SqlFunctionExpr node, OraToSnowContext ctx);
        string GetExprText(SqlExpr expr);
    }
}
