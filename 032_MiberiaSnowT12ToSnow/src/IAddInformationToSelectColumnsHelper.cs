/*
 * Declares two passes over a select body and the replacer context; one returns a select body, the
 * other returns nothing.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    public interface IAddInformationToSelectColumnsHelper
    {
        SqlSelectBody AddInformationToSelectColumns(SqlSelectBody node, T12ToSnowReplacerContext ctx);
        void CollectStrtokFunctionInformation(SqlSelectBody node, T12ToSnowReplacerContext ctx);
    }
}
