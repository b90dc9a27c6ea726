/*
 * Holds the fixed facts about an Execute SQL task whose statement empties a table, with no
 * validation of the values it stores. ReservationKey gives the task's key, or a per-statement key
 * when a statement index is set.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace;

/// <summary>
/// Suppression plan for an emptying Execute SQL task, keyed by the task's ref id.
/// </summary>
public sealed class SsisEmptyingStatementSuppressionPlan
{
    public SsisEmptyingStatementSuppressionPlan(
        string taskRefId,
        SsisExecuteSqlSourceKind sourceKind,
        string operationDisplayName,
        string tableDisplayName,
        string sideEffectWarning,
        string commandFingerprint,
        int? statementIndex = null,
        System.Collections.Generic.IReadOnlyList<string>? batchStatements = null)
    {
        TaskRefId = taskRefId;
        SourceKind = sourceKind;
        OperationDisplayName = operationDisplayName;
        TableDisplayName = tableDisplayName;
        SideEffectWarning = sideEffectWarning;
        CommandFingerprint = commandFingerprint;
        StatementIndex = statementIndex;
        BatchStatements = batchStatements;
    }

    public string TaskRefId { get; }

    public SsisExecuteSqlSourceKind SourceKind { get; }

    public string OperationDisplayName { get; }

    public string TableDisplayName { get; }

    public string SideEffectWarning { get; }

    public string CommandFingerprint { get; }

    public int? StatementIndex { get; }

    public System.Collections.Generic.IReadOnlyList<string>? BatchStatements { get; }

    /// <summary>
    /// Task "T1" with index 2 gives "T1#2"; with no index it gives "T1".
    /// </summary>
    public string ReservationKey => StatementIndex.HasValue ? $"{TaskRefId}#{StatementIndex.Value}" : TaskRefId;
}
