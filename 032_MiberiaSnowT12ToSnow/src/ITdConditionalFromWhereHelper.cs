/*
 * Replaces a TdStat with an array of statements, given the context and a
 * ConditionalFromWhereInformation.
 */
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    public interface ITdConditionalFromWhereHelper
    {
        ISqlStatement[] ReplaceRollback(TdStat node, T12ToSnowReplacerContext ctx, ConditionalFromWhereInformation conditionalFromWhereInformation);
    }
}
