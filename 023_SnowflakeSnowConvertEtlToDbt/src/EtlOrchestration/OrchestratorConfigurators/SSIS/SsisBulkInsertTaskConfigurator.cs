using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;

/// <summary>
/// Exported through MEF so the registry can pick it up by TaskType; it builds a bulk-insert task
/// from the first bulk-insert ObjectData entry of the executable.
/// </summary>
[Export(typeof(IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>))]
public class SsisBulkInsertTaskConfigurator : IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>
{
    private readonly ISsisConnectionManagerService connectionManagerService;

    [ImportingConstructor]
    public SsisBulkInsertTaskConfigurator(ISsisConnectionManagerService connectionManagerService)
    {
        this.connectionManagerService = connectionManagerService;
    }
    
    public string TaskType => "Microsoft.BulkInsertTask";

    /// <summary>
    /// Throws InvalidOperationException when the executable has no bulk-insert ObjectData, so a
    /// malformed task fails here rather than yielding a half-filled task.
    /// </summary>
    public IOrchestratorTask CreateAndConfigure(DtsxControlFlowExecutable pipelineElement, SsisControlFlowDagProjectionContext context)
    {
        var bulkInsertData = GetBulkInsertData(pipelineElement);
        var taskName = pipelineElement.ObjectName.Value.AsString();
        var refId = pipelineElement.RefId.Value.AsString();
        // The path comes from the connection manager's connection string, not from the task data,
        // and is null when the connection cannot be resolved.
        var sourceFilePath = ResolveSourceFilePath(bulkInsertData, pipelineElement);
        var eventHandlerTasks = SsisEventHandlerHelper.ConfigureEventHandlers(pipelineElement, context);
        // Missing optional settings fall back to defaults: character data file type, "," field
        // terminator, "\r\n" row terminator, first row 1 and maximum errors 10. The Provided flags
        // record whether a terminator was set explicitly, since the default alone cannot show
        // that.
        var bulkInsertTaskData = new SsisBulkInsertTaskData(
            DestinationTableName: bulkInsertData.DestinationTableName.Value.AsString(),
            SourceConnection: bulkInsertData.SourceConnection.HasValue ? bulkInsertData.SourceConnection.Value.Value.AsString() : null,
            DestinationConnection: bulkInsertData.DestinationConnection.HasValue ? bulkInsertData.DestinationConnection.Value.Value.AsString() : null,
            DataFileType: (bulkInsertData.DataFileType.HasValue ? bulkInsertData.DataFileType.Value.Value.AsString() : null) ?? 
                          "DTSBulkInsert_DataFileType_Char",
            FieldTerminator: SsisStringExpressionUtils.ParseSsisTerminator(bulkInsertData.FieldTerminator, ","),
            FieldTerminatorProvided: bulkInsertData.FieldTerminator.HasValue,
            RowTerminator: SsisStringExpressionUtils.ParseSsisTerminator(bulkInsertData.RowTerminator, "\\r\\n"),
            RowTerminatorProvided: bulkInsertData.RowTerminator.HasValue,
            FirstRow: SsisLiteralParsingUtils.ParseInt(bulkInsertData.FirstRow, 1),
            LastRow: SsisLiteralParsingUtils.ParseNullableInt(bulkInsertData.LastRow),
            MaximumErrors: SsisLiteralParsingUtils.ParseInt(bulkInsertData.MaximumErrors, 10),
            BatchSize: SsisLiteralParsingUtils.ParseNullableInt(bulkInsertData.BatchSize),
            CheckConstraints: SsisLiteralParsingUtils.ParseBool(bulkInsertData.CheckConstraints),
            KeepNulls: SsisLiteralParsingUtils.ParseBool(bulkInsertData.KeepNulls),
            KeepIdentity: SsisLiteralParsingUtils.ParseBool(bulkInsertData.KeepIdentity),
            TableLock: SsisLiteralParsingUtils.ParseBool(bulkInsertData.TableLock),
            FireTriggers: SsisLiteralParsingUtils.ParseBool(bulkInsertData.FireTriggers),
            SortedData: bulkInsertData.SortedData.HasValue ? bulkInsertData.SortedData.Value.Value.AsString() : null,
            FormatFile: bulkInsertData.FormatFile.HasValue ? bulkInsertData.FormatFile.Value.Value.AsString() : null,
            CodePage: bulkInsertData.CodePage.HasValue ? bulkInsertData.CodePage.Value.Value.AsString() : null
        );

        return new SsisBulkInsertTask(
            taskName,
            refId,
            bulkInsertTaskData,
            sourceFilePath,
            eventHandlerTasks,
            pipelineElement.PropertyExpressions.ToPropertyExpressionDictionary(),
            pipelineElement.Variables.ToVariablesVsExpressionsDictionary(),
            context.PackageName
        ) { IsDisabled = pipelineElement.IsDisabled() };
    }

    private static DtsxBulkInsertTaskObjectData GetBulkInsertData(DtsxControlFlowExecutable executable)
    {
        // An empty ObjectData and a list without a bulk-insert entry throw different messages,
        // which keeps the two cases apart in error output.
        if (executable.ObjectData.IsEmpty)
        {
            throw new InvalidOperationException("BulkInsertTask must have ObjectData");
        }

        return executable.ObjectData
                   .FirstOrDefault(data => data is DtsxBulkInsertTaskObjectData) as DtsxBulkInsertTaskObjectData
               ?? throw new InvalidOperationException("BulkInsertTask ObjectData not found");
    }
    
    /// <summary>
    /// Returns null for a blank connection id or an unknown connection manager, so the task is
    /// still built without a source path.
    /// </summary>
    private string ResolveSourceFilePath(
        DtsxBulkInsertTaskObjectData bulkInsertData,
        DtsxControlFlowExecutable pipelineElement)
    {
        var connectionId = bulkInsertData.SourceConnection.Value?.Value.AsString();
        if (string.IsNullOrWhiteSpace(connectionId))
        {
            return null;
        }

        var connectionManager = connectionManagerService.GetConnectionManager(connectionId);
        // A failed plain lookup is retried with the "DTSID:connectionId" key; with no DTSID the
        // key becomes ":connectionId".
        if (connectionManager == null)
        {
            var dtsId = pipelineElement.DTSID.Value?.Value.AsString() ?? string.Empty;
            connectionManager = connectionManagerService.GetConnectionManager($"{dtsId}:{connectionId}");
        }

        if (connectionManager == null)
        {
            return null;
        }

        return connectionManager.ObjectData?.ConnectionManager.Value?.ConnectionString.Value?.Value.AsString();
    }
}
