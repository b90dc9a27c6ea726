/*
 * Reports whether an Execute SQL task takes its statement from a variable, using an exact,
 * case-sensitive string match.
 */
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public static class SsisExecuteSqlTaskUtils
{
    public const string VariableSourceType = "Variable";

    public static bool IsVariableSourced(DtsxSqlTaskData sqlTaskData) =>
        sqlTaskData.SqlStmtSourceType.Value?.Value.AsString() == VariableSourceType;
}
