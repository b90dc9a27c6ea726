/*
 * Builds a SqlDeclareStatement from the replacer context alone.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    public interface ITdDeclareStatementEmitter
    {
        SqlDeclareStatement GetSnowScriptDeclareStatement(T12ToSnowReplacerContext context);
    }
}
