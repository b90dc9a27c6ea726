/*
 * Declares a bool check and a Try lookup yielding a TdExpandOn, a builder turning such a clause
 * into a common table expression, and a method returning a from clause.
 */
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    public interface IExpandOnHelper
    {
        SqlFromClause AddExpandOnCteToFromClause(SqlSelectBody selectBody);
        SqlCommonTableExpression BuildCte(SqlSelect node, TdExpandOn expandOn, T12ToSnowReplacerContext ctx);
        bool IsExpandOnTransformationRequired(SqlSelectBody selectBody, T12ToSnowReplacerContext ctx);
        bool TryGetExpandOnClause(SqlSelect node, out TdExpandOn expandOnClause);
    }
}
