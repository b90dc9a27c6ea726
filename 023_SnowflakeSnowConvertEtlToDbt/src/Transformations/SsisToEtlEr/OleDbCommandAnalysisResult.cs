/*
 * Carries the parsed shape of an OLE DB Command statement: its command kind, target table and
 * schema, the columns in WHERE and SET, and an optional procedure name. Init-only extras hold
 * whether the WHERE clause contains OR, a target name and the parsed SET assignments.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

/// <summary>
/// Shared record used by analysis methods.
/// </summary>
public record OleDbCommandAnalysisResult(
    OleDbCommandType CommandType,
    string? TableName,
    string? SchemaName,
    List<string> WhereColumns,
    List<string> SetColumns,
    List<string> ExpressionSetColumns,
    string? ProcedureName = null)
{
    /// <summary>
    /// This is a single shared instance for the "nothing recognised" case, with an Unknown command
    /// type, null names and empty lists. WhereHasOr is false, TargetName is null and SetAssignments
    /// is empty.
    /// </summary>
    public static OleDbCommandAnalysisResult Empty { get; } = new(
        CommandType: OleDbCommandType.Unknown,
        TableName: null,
        SchemaName: null,
        WhereColumns: [],
        SetColumns: [],
        ExpressionSetColumns: [])
    {
    };

    public bool WhereHasOr { get; init; }

    public string? TargetName { get; init; }

    public IReadOnlyList<(string ColumnName, SqlExpr Expression, ISqlColumnAssignment Assignment)>
        SetAssignments { get; init; } = [];
}
