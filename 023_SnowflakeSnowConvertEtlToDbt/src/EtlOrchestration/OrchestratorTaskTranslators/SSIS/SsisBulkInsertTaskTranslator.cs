using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;

/// <summary>
/// Translator for SSIS Bulk Insert Task to Snowflake SQL.
/// Generates a COPY INTO command with all EWIs for unmapped code generation.
/// </summary>
[Export("SsisToDbt", typeof(IOrchestratorTaskTranslator))]
[method: ImportingConstructor]
public class SsisBulkInsertTaskTranslator(
    IIssueCommentGenerator issueCommentGenerator,
    [Import("SsisToDbt")] ISfCreateTaskEmitter createTaskEmitter,
    ITaskVariableWrapperService taskVariableWrapperService,
    IEtlSqlProcessor sqlProcessor,
    [Import(AllowDefault = true)] ILogger? logger = null
) : SsisExecutableToSfTaskTranslator<SsisBulkInsertTask, IOrchestratorTaskTranslationContext>(
        issueCommentGenerator,
        createTaskEmitter,
        taskVariableWrapperService,
        null,
        null
)
{
    private const string StagePlaceholder = "@{STAGE_PLACEHOLDER}";
    private const int SsisDefaultMaximumErrors = 10;

    private readonly IEtlSqlProcessor sqlProcessor = sqlProcessor;
    private readonly ILogger? logger = logger;

    /// <summary>
    /// Creates SQL statements for the bulk insert task translation
    /// </summary>
    /// <param name="task">The bulk insert task to translate</param>
    /// <param name="context">The translation context</param>
    /// <returns>A collection of SQL statements with EWIs for unmapped code</returns>
    protected override IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(
        SsisBulkInsertTask task,
        IOrchestratorTaskTranslationContext context)
    {
        // Lineage is recorded before the COPY INTO is built, so it still gets recorded if building
        // the statement throws later on.
        RegisterLineageForDestinationTable(task, context);

        var copyIntoStatement = GenerateCopyInto(task);
        // Bare COPY INTO is a statement-level DML construct, not an expression, so
        // it must be wrapped in SfStat to conform to the current core-runtime list type.
        ISqlStatement mainStatement = Sf.Stat(copyIntoStatement, true);

        // Add EWIs for all unmapped aspects of the bulk insert
        var statementWithEwis = AddAllEwis(mainStatement, task, context);

        return [statementWithEwis];
    }

    /// <summary>
    /// Registers table lineage for the BulkInsertTask destination by feeding a synthetic
    /// INSERT built from the destination name in <c>task.BulkInsertData</c>.
    /// Capture failures are non-fatal; they are logged as warnings and the translation continues.
    /// </summary>
    private void RegisterLineageForDestinationTable(SsisBulkInsertTask task, IOrchestratorTaskTranslationContext context)
    {
        var destinationTable = task.BulkInsertData?.DestinationTableName;
        if (string.IsNullOrWhiteSpace(destinationTable))
        {
            return;
        }

        try
        {
            // The INSERT is synthetic and only serves to record the destination table for lineage
            // under this task's lineage id; its SQL output is discarded.
            sqlProcessor.TransformSqlQuery(
                $"INSERT INTO {destinationTable} DEFAULT VALUES",
                context.FileName,
                implicitLineageContext: context.GetLineageIdForTask(task));
        }
        catch (System.Exception ex)
        {
            // Any exception while capturing lineage is logged and swallowed, so the COPY INTO is
            // still produced.
            logger?.LogWarning(ex,
                "Lineage capture failed for BulkInsertTask {TaskName}; continuing translation.",
                task.Name);
        }
    }

    /// <summary>
    /// Builds file format options that preserve SSIS bulk insert settings.
    /// </summary>
    /// <param name="data">The SSIS bulk insert task data</param>
    /// <returns>List of SQL expressions representing file format options</returns>
    private static List<SqlExpr> BuildFileFormatOptions(SsisBulkInsertTaskData data)
    {
        var fileFormatOptions = new List<SqlExpr>();

        fileFormatOptions.Add(
            Sql.Eql(Sql.SingleNameExpr("TYPE"), Sql.LiteralExpr(Sql.Literal("CSV")))
        );

        fileFormatOptions.Add(
            Sql.Eql(
                Sql.SingleNameExpr("FIELD_DELIMITER"),
                Sql.LiteralExpr(Sql.Literal(data.FieldTerminator))
            )
        );

        fileFormatOptions.Add(
            Sql.Eql(
                Sql.SingleNameExpr("RECORD_DELIMITER"),
                Sql.LiteralExpr(Sql.Literal(data.RowTerminator))
            )
        );

        // SSIS FirstRow is 1-based and counts the first data row, so the header rows to skip are
        // one fewer; for example FirstRow 3 gives SKIP_HEADER 2, and FirstRow 0 or 1 gives 0.
        var skipHeaderValue = data.FirstRow > 1 ? data.FirstRow - 1 : 0;
        fileFormatOptions.Add(
            Sql.Eql(
                Sql.SingleNameExpr("SKIP_HEADER"),
                Sql.LiteralExpr(skipHeaderValue)
            )
        );

        // When KeepNulls is set, an empty NULL_IF list makes no text value turn into NULL, so
        // empty fields stay as they are in the file.
        if (data.KeepNulls)
        {
            fileFormatOptions.Add(
                Sql.Eql(Sql.SingleNameExpr("NULL_IF"), Sql.ParenthesizedExpr(new List<SqlExpr>()))
            );
        }
        else
        {
            // Without KeepNulls, empty fields and the literal words NULL and null are all loaded
            // as NULL.
            fileFormatOptions.Add(
                Sql.Eql(
                    Sql.SingleNameExpr("NULL_IF"),
                    Sql.ParenthesizedExpr(new List<SqlExpr>
                    {
                        Sql.LiteralExpr(Sql.Literal(string.Empty)),
                        Sql.LiteralExpr(Sql.Literal("NULL")),
                        Sql.LiteralExpr(Sql.Literal("null"))
                    })
                )
            );
        }

        // Rows with more or fewer fields than the table has are loaded rather than failing the
        // statement.
        fileFormatOptions.Add(
            Sql.Eql(
                Sql.SingleNameExpr("ERROR_ON_COLUMN_COUNT_MISMATCH"),
                Sql.SingleNameExpr("FALSE")
            )
        );

        return fileFormatOptions;
    }

    /// <summary>
    /// Every bracket is removed, including any that are part of a quoted name, so [dbo].[T] becomes
    /// dbo.T.
    /// </summary>
    private static string RemoveSqlServerBrackets(string tableName) =>
        tableName.Replace("[", string.Empty).Replace("]", string.Empty);

    /// <summary>
    /// Escapes a file name for use inside the regex passed as COPY INTO PATTERN.
    /// </summary>
    private static string EscapeFileNameForPattern(string fileName) =>
        SsisStringExpressionUtils.EscapeRegexSpecialCharacters("'" + fileName + "'");

    /// <summary>
    /// Maps SSIS MaximumErrors value to Snowflake ON_ERROR clause.
    /// MaximumErrors = 0: ABORT_STATEMENT
    /// MaximumErrors > 0: SKIP_FILE_N
    /// </summary>
    private static string MapMaximumErrorsToOnError(int maximumErrors)
    {
        // A positive count is written straight into the option name, so MaximumErrors 5 becomes
        // SKIP_FILE_5; negative values take this branch as well.
        return maximumErrors == 0 ? "ABORT_STATEMENT" : $"SKIP_FILE_{maximumErrors}";
    }

    private static string GetFileName(string path)
    {
        if (string.IsNullOrEmpty(path)) return "file.txt";
        // Both separators are checked so that Windows and forward-slash paths split the same way;
        // a path ending in a separator gives an empty name.
        var lastSep = System.Math.Max(path.LastIndexOf('/'), path.LastIndexOf('\\'));
        return lastSep >= 0 ? path.Substring(lastSep + 1) : path;
    }

    /// <summary>
    /// Generates a COPY INTO command that preserves the original SSIS bulk insert configuration.
    /// File format settings are applied inline.
    /// </summary>
    private SfCopyInto GenerateCopyInto(SsisBulkInsertTask task)
    {
        // BulkInsertData is dereferenced here and in AddAllEwis without a null check, unlike the
        // lineage step.
        var data = task.BulkInsertData;

        // Create table reference without SQL Server brackets
        var tableName = CommonUtils.EmitSqlName(RemoveSqlServerBrackets(data.DestinationTableName));

        // Create stage FROM @stage
        var stage = Sf.CopyIntoFromLiteral(StagePlaceholder);

        var copyIntoOptions = new List<ISfCopyIntoOption>();

        // Only the final path segment is matched, because files are read from a stage placeholder
        // and not from the source folder; a missing path falls back to file.txt.
        var fileName = EscapeFileNameForPattern(GetFileName(task.SourceFilePath ?? "file.txt"));
        // The escaped name is wrapped in .* on both sides, so any staged file whose name contains
        // it matches; for C:\in\a.csv the match is on a.csv anywhere in the file name.
        var patternOption = Sf.NameExprValue(
            Sql.SimpleName("PATTERN"),
            true,
            Sql.LiteralExpr(Sql.Literal($".*{fileName}.*"))
        );
        copyIntoOptions.Add(patternOption);

        // Apply inline file format options
        var fileFormatOptions = BuildFileFormatOptions(data);
        var fileFormatExpr = Sql.ParenthesizedExpr(fileFormatOptions);
        var fileFormatOption = Sf.NameExprValue(
            Sql.SimpleName("FILE_FORMAT"),
            true,
            fileFormatExpr
        );
        copyIntoOptions.Add(fileFormatOption);

        // Add ON_ERROR clause based on MaximumErrors
        // MaximumErrors = 0: ABORT_STATEMENT
        // MaximumErrors > 0: SKIP_FILE_N
        var onErrorValue = MapMaximumErrorsToOnError(data.MaximumErrors);
        var onErrorOption = Sf.NameExprValue(
            Sql.SimpleName("ON_ERROR"),
            true,
            Sql.SingleNameExpr(onErrorValue)
        );
        copyIntoOptions.Add(onErrorOption);

        return Sf.CopyInto(
            tableName,
            stage,
            null,
            copyIntoOptions
        );
    }

    /// <summary>
    /// Adds Unsupported Component EWIs for all unmapped bulk insert settings.
    /// This ensures that when code is generated, these settings will appear as EWIs.
    /// </summary>
    /// <param name="statement">The generated SQL statement</param>
    /// <param name="task">The original SSIS task</param>
    /// <param name="context">The translation context</param>
    /// <returns>The statement with EWI comments attached</returns>
    private ISqlStatement AddAllEwis(ISqlStatement statement, SsisBulkInsertTask task, IOrchestratorTaskTranslationContext context)
    {
        var result = statement;
        var data = task.BulkInsertData;
        
        // EWI for the overall task
        result = AddTaskIssue(result, IssueName.SSIS_BulkInsertTask, task, context);
        
        // EWI for DataFileType if non-default
        if (data.DataFileType is "DTSBulkInsert_DataFileType_Native" or "DTSBulkInsert_DataFileType_WideNative")
        {
            result = AddTaskIssue(result, IssueName.SSIS_BulkInsert_DataFileType, task, context, data.DataFileType);
        }
        
        // EWI for LastRow if specified
        if (data.LastRow.HasValue && data.LastRow.Value > 0)
        {
            result = AddTaskIssue(result, IssueName.SSIS_BulkInsert_LastRow, task, context, data.LastRow.Value.ToString());
        }
        
        // EWI for FireTriggers if true
        if (data.FireTriggers)
        {
            result = AddTaskIssue(result, IssueName.SSIS_BulkInsert_FireTriggers, task, context);
        }
        
        // EWI for FormatFile if specified
        if (!string.IsNullOrEmpty(data.FormatFile))
        {
            result = AddTaskIssue(result, IssueName.SSIS_BulkInsert_FormatFile, task, context);
        }
        
        // EWI for MaximumErrors if non-default
        if (data.MaximumErrors != SsisDefaultMaximumErrors)
        {
            result = AddTaskIssue(result, IssueName.SSIS_BulkInsert_MaximumErrors, task, context, data.MaximumErrors.ToString());
        }
        
        // EWI for BatchSize if specified
        if (data.BatchSize.HasValue)
        {
            result = AddTaskIssue(result, IssueName.SSIS_BulkInsert_BatchSize, task, context, data.BatchSize.Value.ToString());
        }
        
        // EWI for KeepIdentity if false (non-default)
        if (!data.KeepIdentity)
        {
            result = AddTaskIssue(result, IssueName.SSIS_BulkInsert_KeepIdentity, task, context);
        }
        
        // EWI for TableLock if true
        if (data.TableLock)
        {
            result = AddTaskIssue(result, IssueName.SSIS_BulkInsert_TableLock, task, context);
        }
        
        // EWI for SortedData if specified
        if (!string.IsNullOrEmpty(data.SortedData))
        {
            result = AddTaskIssue(result, IssueName.SSIS_BulkInsert_SortedData, task, context, data.SortedData);
        }
        
        // EWI for CheckConstraints if true
        if (data.CheckConstraints)
        {
            result = AddTaskIssue(result, IssueName.SSIS_BulkInsert_CheckConstraints, task, context);
        }
        
        // EWI for FieldTerminator if not specified (using default)
        if (!data.FieldTerminatorSpecified)
        {
            result = AddTaskIssue(result, IssueName.SSIS_BulkInsert_FieldTerminator, task, context, data.FieldTerminator);
        }
        
        // EWI for RowTerminator if not specified (using default)
        if (!data.RowTerminatorSpecified)
        {
            result = AddTaskIssue(result, IssueName.SSIS_BulkInsert_RowTerminator, task, context, data.RowTerminator);
        }
        
        return result;
    }
}
