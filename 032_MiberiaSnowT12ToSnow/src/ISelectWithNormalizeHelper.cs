/*
 * Declares a bool check on a select and a transform that turns a select into a SqlQuery; the
 * transform is also given an IEwiProcessor.
 */
using Miberia.Snow.Assessment;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    public interface ISelectWithNormalizeHelper
    {
        SqlQuery TransformSelectWithNormalizeToWithQuery(SqlSelect originalSelect, T12ToSnowReplacerContext ctx, IEwiProcessor ewiProcessor);
        bool IsSelectWithNormalize(SqlSelect node, T12ToSnowReplacerContext ctx);
    }
}
