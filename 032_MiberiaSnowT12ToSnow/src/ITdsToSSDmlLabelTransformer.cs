/*
 * Declares two transforms using the scripts context: an insert plus TdsCopyIntoInfo to an
 * SfStat.Builder, and a top-level statement to a SqlStat.
 */
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    public interface ITdsToSSDmlLabelTransformer
    {
        SfStat.Builder TransformInsertToCopyInto(SqlInsertStatement insertStatement, TdsCopyIntoInfo copyIntoInfo, T12ScriptsToSnowTransformerContext ctx);

        SqlStat TransformLabelQuery(ISqlTopLevelStatement statement, T12ScriptsToSnowTransformerContext ctx);
    }
}
