/*
 * Returns the first execute option that is an OraPlDynamicReturningClause, or null when there is
 * none.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public static class OraExecuteBodyExtensions
{
    public static OraPlDynamicReturningClause? DynamicClause(this SqlExecuteBody executeBody) => executeBody.ExecuteOptions.FirstOrDefault(clause => clause is OraPlDynamicReturningClause) as OraPlDynamicReturningClause;
}
