/*
 * Records calls to Spark's sql entry points, in Scala or Python code, as SQL statement inventory
 * items. Each collector takes a call node and its resolved symbol, and returns without recording
 * unless the symbol's full name is one of the known sql methods for that language. It then has
 * that language's SQL processor measure the literal passed and adds one item with count 1 to the
 * context's SqlStatementsInventoryStorage. Items are tagged with the context's project, current
 * file, session, execution and notebook cell, and with the call's line number.
 */
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.SqlStatements;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

public static class PySclSqlStatementsCollectorUtils
{
    private static readonly HashSet<string> ScalaSqlFullNames = new HashSet<string>()
    {
        "org.apache.spark.sql.SQLContext.sql",
        "org.apache.spark.sql.SparkSession.sql"
    };

    private static readonly HashSet<string> PySparkSqlFullNames = new()
    {
        "pyspark.sql.context.SQLContext.sql",
        "pyspark.sql.session.SparkSession.sql"
    };
    
    public static void CollectScalaSqlStatements(this IPySclCollectorContext ctx, SclTailCallFunction node,
       ISclSymbol? symbol)
    {
       // Matching uses the full name after RemoveArguments, and that stripped name is also stored
       // as the item's name.
       var fullName = (symbol?.FullName).RemoveArguments();
       if (!ScalaSqlFullNames.Contains(fullName) || node is null)
       {
           return;
       }

       var sqlLiteralInformation = new SclSqlProcessor().GetLiteralInformation(node);
       var sqlStatementsInventoryItem = new SqlStatementsInventoryItem(fullName, ctx.ProjectId,
           ctx.GetCurrentFileId(),1, ctx.SessionId, ctx.GetLineNumber(node).ToString(), ctx.ExecutionId)
       {
           InterpolationCount = sqlLiteralInformation.InterpolationCount,
           Keywords = sqlLiteralInformation.KeywordsCount.AsJsonString(),
           Size = sqlLiteralInformation.Size,
           LiteralCount = sqlLiteralInformation.LiteralCount,
           NonLiteralCount = sqlLiteralInformation.NonLiteralCount,
           CellId = ctx.CurrentNotebookCellId,
       };

       ctx.SqlStatementsInventoryStorage.AddItem(sqlStatementsInventoryItem);
    }
    
    public static void CollectPySparkSqlStatements(
       this IPySclCollectorContext ctx,
       PyFuncCall node,
       IPySymbol? symbol)
    {
       var fullName = symbol?.FullName;
       // A null symbol gives a null name, which the set does not contain, so nothing is recorded;
       // calls with no argument list are skipped too. Unlike the Scala path, the name is compared
       // unchanged.
       if (!PySparkSqlFullNames.Contains(fullName) || node is null || !node.Arguments.HasValue)
       {
           return;
       }

       var sqlLiteralInformation = new PySqlProcessor().GetLiteralInformation(node);
       var lineNumber = ctx.GetLineNumber(node).ToString();

       var sqlStatementsInventoryItem = GetSqlStatementsInventoryItem(ctx, sqlLiteralInformation, fullName, lineNumber);
       ctx.SqlStatementsInventoryStorage.AddItem(sqlStatementsInventoryItem);
    }
    
    /// <summary>
    /// Shared item builder: element becomes the item's name, the count is fixed at 1, and the
    /// processor's per-keyword counts are stored as a JSON string.
    /// </summary>
    public static SqlStatementsInventoryItem GetSqlStatementsInventoryItem(IPySclCollectorContext ctx, SqlLiteralInfo sqlLiteralInfo, string? element, string lineNumber)
    {
        var sqlStatementsInventoryItem = new SqlStatementsInventoryItem(element, ctx.ProjectId,
            ctx.GetCurrentFileId(),1, ctx.SessionId, lineNumber, ctx.ExecutionId)
        {
            InterpolationCount = sqlLiteralInfo.InterpolationCount,
            Keywords = sqlLiteralInfo.KeywordsCount.AsJsonString(),
            Size = sqlLiteralInfo.Size,
            LiteralCount = sqlLiteralInfo.LiteralCount,
            NonLiteralCount = sqlLiteralInfo.NonLiteralCount,
            CellId = ctx.CurrentNotebookCellId,
        };

        return sqlStatementsInventoryItem;
    }
}
