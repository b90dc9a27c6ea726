/*
 * Models an SSIS bulk insert task as a thin task class plus a separate settings object. The task
 * passes the shared event handler, property expression and variable data to its base class. It
 * keeps the source file path next to the settings. The settings object only records its
 * constructor values, without validating or defaulting any of them.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt;

public class SsisBulkInsertTask : SsisOrchestratorTask
{
    public SsisBulkInsertTask(string name, string refId, SsisBulkInsertTaskData bulkInsertData, string sourceFilePath,
        IReadOnlyList<SsisEventHandlerTask> eventHandlerTasks, IReadOnlyDictionary<string, string> propertyExpressions,
        IReadOnlyDictionary<string, string> variables, string packageName)
        : base(name, refId, eventHandlerTasks, propertyExpressions, variables, packageName)
    {
        BulkInsertData = bulkInsertData;
        SourceFilePath = sourceFilePath;
    }

    public override string PlatformTaskType => "Microsoft.BulkInsertTask";

    public SsisBulkInsertTaskData BulkInsertData { get; }

    public string SourceFilePath { get; }
}

/// <summary>
/// Holds the bulk insert options exactly as read. LastRow, BatchSize and SortedData are nullable,
/// so an absent value can be told apart from a set one.
/// </summary>
public class SsisBulkInsertTaskData
{
    public SsisBulkInsertTaskData(string destinationTableName, string sourceConnection, string destinationConnection,
        string dataFileType, string fieldTerminator, bool fieldTerminatorSpecified, string rowTerminator,
        bool rowTerminatorSpecified, int firstRow, int? lastRow, int maximumErrors, int? batchSize,
        bool checkConstraints, bool keepNulls, bool keepIdentity, bool tableLock, bool fireTriggers,
        string? sortedData, string formatFile, string codePage)
    {
        DestinationTableName = destinationTableName;
        SourceConnection = sourceConnection;
        DestinationConnection = destinationConnection;
        DataFileType = dataFileType;
        FieldTerminator = fieldTerminator;
        FieldTerminatorSpecified = fieldTerminatorSpecified;
        RowTerminator = rowTerminator;
        RowTerminatorSpecified = rowTerminatorSpecified;
        FirstRow = firstRow;
        LastRow = lastRow;
        MaximumErrors = maximumErrors;
        BatchSize = batchSize;
        CheckConstraints = checkConstraints;
        KeepNulls = keepNulls;
        KeepIdentity = keepIdentity;
        TableLock = tableLock;
        FireTriggers = fireTriggers;
        SortedData = sortedData;
        FormatFile = formatFile;
        CodePage = codePage;
    }

    public string DestinationTableName { get; }

    public string SourceConnection { get; }

    public string DestinationConnection { get; }

    public string DataFileType { get; }

    public string FieldTerminator { get; }

    /// <summary>
    /// FieldTerminator is a non-nullable string, so this flag records whether the terminator was
    /// given explicitly. RowTerminator and RowTerminatorSpecified follow the same pairing.
    /// </summary>
    public bool FieldTerminatorSpecified { get; }

    public string RowTerminator { get; }

    public bool RowTerminatorSpecified { get; }

    public int FirstRow { get; }

    /// <summary>
    /// Null means no last row was set, whereas FirstRow always carries an int value.
    /// </summary>
    public int? LastRow { get; }

    public int MaximumErrors { get; }

    /// <summary>
    /// Null when no batch size was given.
    /// </summary>
    public int? BatchSize { get; }

    public bool CheckConstraints { get; }

    public bool KeepNulls { get; }

    public bool KeepIdentity { get; }

    public bool TableLock { get; }

    public bool FireTriggers { get; }

    public string? SortedData { get; }

    public string FormatFile { get; }

    public string CodePage { get; }
}
