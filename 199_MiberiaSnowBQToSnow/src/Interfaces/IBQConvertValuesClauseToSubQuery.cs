/*
 * Declares a check, a rewrite from an INSERT VALUES constructor to a subquery source, and an
 * expression test.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.BQToSnow.Interfaces;

public interface IBQConvertValuesClauseToSubQuery
{
    bool AreValuesParenthesized(SqlInsertValuesConstructor node);
    SqlInsertValuesSubQuery TranslateValuesClause(SqlInsertValuesConstructor node);
    bool IsUnsupportedExpression(SqlExpr expr);
}
