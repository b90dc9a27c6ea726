/*
 * Classifies a node as opaque execution when it is an EXECUTE statement or body, a dynamic SQL
 * part, or a procedure call.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

public static class TSqlOpaqueExecutionUtils
{
    public static bool IsOpaqueExecution(Compound node)
    {
        return node is SqlExecute
            or SqlExecuteBody
            or ISqlDynamicSqlPart
            or TSqlProcedureCall;
    }
}
