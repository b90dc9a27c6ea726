/*
 * Contract for helpers that rebuild escape clauses and derive pattern-matching condition
 * expressions.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.PgToSnow;

public interface IPatternMatchingHelper
{
    SqlEscapeSpecifier CreateEscapeClause(SqlEscapeSpecifier node);
    SqlExpr GetConditionExpression(SqlExpr node, PgToSnowContext context);
}
