/*
 * Checks a select and outputs a SelectTopCollector alongside the bool result.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    public interface ISelectTopPatternCheck
    {
        bool ValidQuery(SqlSelect select, out SelectTopCollector collector);
    }
}
