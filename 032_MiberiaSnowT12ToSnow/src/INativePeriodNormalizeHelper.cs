/*
 * Declares a bool check over two selects and the context, and a transform that turns one select
 * into a SqlQuery.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    public interface INativePeriodNormalizeHelper
    {
        bool CanTransform(SqlSelect node, SqlSelect sourceNode, T12ToSnowReplacerContext ctx);
        SqlQuery Transform(SqlSelect node, T12ToSnowReplacerContext ctx);
    }
}
