/*
 * Declares a method that builds a QueryColumnCollection from a comma-separated expression
 * sequence, and one that returns a select body; both take the replacer context.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    public interface IQueryColumnCollectionHelper
    {
        QueryColumnCollection GetQueryColumnCollection(Sequence<SqlExpr, SqlComma> columnSequence, T12ToSnowReplacerContext ctx);

        SqlSelectBody ReplaceOutOfScopeAliasReferences(SqlSelectBody node, T12ToSnowReplacerContext ctx);
    }
}
