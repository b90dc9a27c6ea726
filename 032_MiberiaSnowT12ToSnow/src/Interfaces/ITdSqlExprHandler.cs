/*
 * Handlers pair IsApplicable, a yes/no test on a SqlExpr, with NewNode, which returns a SqlExpr.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.Interfaces;

public interface ITdSqlExprHandler
{ 
    PriorityLevel SCPriority { get; }

    bool IsApplicable(SqlExpr node, T12ToSnowReplacerContext context);

    SqlExpr NewNode(SqlExpr node, T12ToSnowReplacerContext context);

}
