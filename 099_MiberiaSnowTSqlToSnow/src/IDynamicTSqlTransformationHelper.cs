/*
 * A single callback that records a variable's expression and its source expression into the
 * context.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;

public interface IDynamicTSqlTransformationHelper
{
    void AddExprIsSelectToContext(string variableName, SqlExpr expr, SqlExpr sourceExpr, TSqlToSnowContext ctx);
}
