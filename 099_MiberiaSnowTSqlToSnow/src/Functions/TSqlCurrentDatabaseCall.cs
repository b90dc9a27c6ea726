/*
 * Builds an argument-free call to CURRENT_DATABASE, using the shared SqlEmit instance to create
 * both the name and the call.
 */
using CommonAST = Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    public static class TSqlCurrentDatabaseCall
    {
        private static Miberia.AnsiSql.AST.SqlEmit Sql => Miberia.AnsiSql.AST.SqlEmit.Instance;

        public static CommonAST.SqlFunctionExpr Create()
        {
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("CURRENT_DATABASE"));
        }
    }
}
