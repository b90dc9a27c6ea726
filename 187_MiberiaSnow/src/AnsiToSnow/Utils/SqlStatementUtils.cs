/*
 * Extension helpers that look through statements wrapped with a termination.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.AnsiToSnow.Utils
{
    public static class SqlStatementUtils
    {
        public static ISqlStatement GetStatement(this ISqlStatement statement)
        {
            // A statement without a wrapper is returned as it is.
            if (statement is not ISqlStatementWithTermination statementWithTermination)
            {
                return statement;
            }

            return statementWithTermination.GetStatement();
        }

        public static bool IsTerminatedLoop(this ISqlStatement statement)
        {
            if (statement is ISqlStatementWithTermination statementWithTermination)
            {
                var inner = statementWithTermination.GetStatement();
                // True only for WHILE, FOR or LOOP inside a wrapper. An unwrapped loop returns
                // false.
                return inner is SqlWhile || inner is SqlForStatement || inner is SqlLoop;
            }

            return false;
        }
    }
}
