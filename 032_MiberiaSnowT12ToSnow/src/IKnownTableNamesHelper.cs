/*
 * Declares two void methods taking the replacer context: one for a single ISqlName, one for a
 * whole from clause.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    public interface IKnownTableNamesHelper
    {
       void AddKnownTableNamesInFromClause(SqlFromClause from, T12ToSnowReplacerContext context);
       void AddKnownTableName(ISqlName tableName, T12ToSnowReplacerContext context);
    }
}
