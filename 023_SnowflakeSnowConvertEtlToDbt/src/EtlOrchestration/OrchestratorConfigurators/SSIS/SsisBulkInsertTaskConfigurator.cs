/*
 * Turns a bulk-insert control-flow executable into an SsisBulkInsertTask. CreateAndConfigure first
 * pulls the bulk-insert object data and copies its settings into an SsisBulkInsertTaskData,
 * filling gaps with fixed defaults. It then resolves the source file path through the injected
 * connection manager service and gathers event handler tasks from SsisEventHandlerHelper. The
 * class is exported through MEF under the configurator interface for TaskType
 * "Microsoft.BulkInsertTask". Its only state is the service, which is set once in the constructor.
 */
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;

[Export(typeof(IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>))]
public class SsisBulkInsertTaskConfigurator : IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>
{
    /// <summary>
    /// Used only by ResolveSourceFilePath to map a connection ID to its connection manager.
    /// </summary>
    private readonly ISsisConnectionManagerService connectionManagerService;

    [ImportingConstructor]
    public SsisBulkInsertTaskConfigurator(ISsisConnectionManagerService connectionManagerService)
    {
        this.connectionManagerService = connectionManagerService;
    }
    
    public string TaskType => "Microsoft.BulkInsertTask";

    public IOrchestratorTask CreateAndConfigure(DtsxControlFlowExecutable pipelineElement, SsisControlFlowDagProjectionContext context)
    {
        // Runs first, so a task with no bulk-insert object data throws before any name, path or
        // handler work is done.
        var bulkInsertData = GetBulkInsertData(pipelineElement);
        var taskName = pipelineElement.ObjectName.Value.AsString();
        var refId = pipelineElement.RefId.Value.AsString();
        // Null when there is no source connection or no matching connection manager; the task is
        // still built in that case.
        var sourceFilePath = ResolveSourceFilePath(bulkInsertData, pipelineElement);
        var eventHandlerTasks = SsisEventHandlerHelper.ConfigureEventHandlers(pipelineElement, context);
        // Optional settings are copied as strings only when present, otherwise null. DataFileType
        // becomes "DTSBulkInsert_DataFileType_Char" both when it is absent and when its text is
        // null. In C# the row terminator literal "\\r\\n" is four characters (backslash, r,
        // backslash, n), not a carriage return and line feed. The Specified flags record whether a
        // terminator was set at all.
        var bulkInsertTaskData = new SsisBulkInsertTaskData(
            destinationTableName: bulkInsertData.DestinationTableName.Value.AsString(),
            sourceConnection: bulkInsertData.SourceConnection.HasValue ? bulkInsertData.SourceConnection.Value.Value.AsString() : null,
            destinationConnection: bulkInsertData.DestinationConnection.HasValue ? bulkInsertData.DestinationConnection.Value.Value.AsString() : null,
            dataFileType: (bulkInsertData.DataFileType.HasValue ? bulkInsertData.DataFileType.Value.Value.AsString() : null) ?? 
                          "DTSBulkInsert_DataFileType_Char",
            fieldTerminator: SsisStringExpressionUtils.ParseSsisTerminator(bulkInsertData.FieldTerminator, ","),
            fieldTerminatorSpecified: bulkInsertData.FieldTerminator.HasValue,
            rowTerminator: SsisStringExpressionUtils.ParseSsisTerminator(bulkInsertData.RowTerminator, "\\r\\n"),
            rowTerminatorSpecified: bulkInsertData.RowTerminator.HasValue,
            firstRow: SsisLiteralParsingUtils.ParseInt(bulkInsertData.FirstRow, 1),
            lastRow: SsisLiteralParsingUtils.ParseNullableInt(bulkInsertData.LastRow),
            maximumErrors: SsisLiteralParsingUtils.ParseInt(bulkInsertData.MaximumErrors, 10),
            batchSize: SsisLiteralParsingUtils.ParseNullableInt(bulkInsertData.BatchSize),
            checkConstraints: SsisLiteralParsingUtils.ParseBool(bulkInsertData.CheckConstraints),
            keepNulls: SsisLiteralParsingUtils.ParseBool(bulkInsertData.KeepNulls),
            keepIdentity: SsisLiteralParsingUtils.ParseBool(bulkInsertData.KeepIdentity),
            tableLock: SsisLiteralParsingUtils.ParseBool(bulkInsertData.TableLock),
            fireTriggers: SsisLiteralParsingUtils.ParseBool(bulkInsertData.FireTriggers),
            sortedData: bulkInsertData.SortedData.HasValue ? bulkInsertData.SortedData.Value.Value.AsString() : null,
            formatFile: bulkInsertData.FormatFile.HasValue ? bulkInsertData.FormatFile.Value.Value.AsString() : null,
            codePage: bulkInsertData.CodePage.HasValue ? bulkInsertData.CodePage.Value.Value.AsString() : null
        );

        // IsDisabled is set after construction from the executable's own disabled state.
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

    /// <summary>
    /// Returns the first ObjectData entry that is a DtsxBulkInsertTaskObjectData and skips entries
    /// of other types ahead of it. Throws InvalidOperationException when ObjectData is empty or
    /// holds no such entry.
    /// </summary>
    private static DtsxBulkInsertTaskObjectData GetBulkInsertData(DtsxControlFlowExecutable executable)
    {
        if (executable.ObjectData.IsEmpty)
        {
            throw new InvalidOperationException("BulkInsertTask must have ObjectData");
        }

        return executable.ObjectData
                   .FirstOrDefault(data => data is DtsxBulkInsertTaskObjectData) as DtsxBulkInsertTaskObjectData
               ?? throw new InvalidOperationException("BulkInsertTask ObjectData not found");
    }
    
    /// <summary>
    /// Returns the connection string of the source connection's manager. It returns null at the
    /// first missing link: a blank connection ID, no manager under either key, or no object data,
    /// manager value or connection string.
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
        if (connectionManager == null)
        {
            // The second lookup key is "<DTSID>:<connectionId>", so DTSID "D" and connection "C"
            // give "D:C". When DTSID is absent the key becomes ":C".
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
