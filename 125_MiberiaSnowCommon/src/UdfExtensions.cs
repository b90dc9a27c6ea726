/*
 * Tells whether a statement list is, in effect, just one RETURN statement.
 */
#nullable enable
using System.Collections.Generic;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

public static class UdfExtensions
{
    public static bool HasOnlyReturnStatement(this IList<ISqlStatement> statements, out SqlReturnStatement? returnStatement) {
        // Only a list with a single terminated statement qualifies. A compound statement recurses
        // into its body, so a RETURN nested in blocks at any depth still matches; anything else
        // returns false with a null out value.
        if (statements is not { Count: 1 } || statements[0] is not ISqlStatementWithTermination stmtWithTermination) {
            returnStatement = null;
            return false;
        }
        var statement = stmtWithTermination.GetStatement();
        if (statement is SqlReturnStatement ret) {
            returnStatement = ret;
            return true;
        }
        if (statement is SqlCompoundStat compound) {
            return compound.Statements.HasOnlyReturnStatement(out returnStatement);
        }
        returnStatement = null;
        return false;
    }
}
