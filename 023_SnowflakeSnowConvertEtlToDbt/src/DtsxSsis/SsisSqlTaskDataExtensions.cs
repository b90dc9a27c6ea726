/*
 * Extension helpers for Execute SQL task data on control-flow executables. They take the first
 * DtsxSqlTaskData in ObjectData, map its result-set text to SsisResultSetType, and decide whether
 * a SQL statement is available.
 */
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Enums;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

public static class SsisSqlTaskDataExtensions
{
    internal const string SqlStatementSourceProperty = "SqlStatementSource";

    public static SsisResultSetType GetResultSetType(this DtsxSqlTaskData sqlTaskData)
    {
        // Missing or unrecognized values map to None.
        return sqlTaskData.ResultSetType.Value?.Value.AsString() switch
        {
            "ResultSetType_SingleRow" => SsisResultSetType.SingleRow,
            "ResultSetType_Rowset" => SsisResultSetType.Rowset,
            "ResultSetType_XML" => SsisResultSetType.Xml,
            _ => SsisResultSetType.None
        };
    }

    public static DtsxSqlTaskData? GetSqlTaskData(this DtsxControlFlowExecutable executable)
    {
        return executable.ObjectData.OfType<DtsxSqlTaskData>().FirstOrDefault();
    }

    /// <summary>
    /// A property expression on SqlStatementSource counts even when the literal text is blank.
    /// Otherwise the literal must contain non-whitespace.
    /// </summary>
    public static bool HasUsableSqlStatement(this DtsxControlFlowExecutable executable)
    {
        var sqlTaskData = executable.GetSqlTaskData();
        if (sqlTaskData is null)
        {
            return false;
        }

        var propertyExpressions = executable.PropertyExpressions.ToPropertyExpressionDictionary();
        return (propertyExpressions.ContainsKey(SqlStatementSourceProperty)
            || !string.IsNullOrWhiteSpace(sqlTaskData.SqlStatementSource.Value?.Value.AsString()));
    }

    /// <summary>
    /// Returns null rather than None when the executable has no SQL task data. This lets callers
    /// tell a missing task apart from a task with no result set.
    /// </summary>
    public static SsisResultSetType? GetResultSetType(this DtsxControlFlowExecutable executable)
    {
        var sqlTaskData = executable.GetSqlTaskData();
        if (sqlTaskData is null)
        {
            return null;
        }

        return sqlTaskData.GetResultSetType();
    }
}
