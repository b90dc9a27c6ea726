using System;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// The object names the mining records tables and file connections under. Written from its callers
/// (no file of the first commit held it).
/// </summary>
public static class EtlTableIdentity
{
    /// <summary>A two-part <c>schema.table</c> name prefixed with its connection's database.</summary>
    public static string QualifyWithDatabase(string table, string? database) =>
        string.IsNullOrWhiteSpace(database) || table.Split('.').Length != 2 ? table : $"{database}.{table}";

    /// <summary>A flat-file connection's object name: its connection manager under its scope.</summary>
    public static string FlatFileObjectName(string scope, string connectionManagerName) =>
        string.IsNullOrEmpty(connectionManagerName) ? string.Empty
            : string.IsNullOrEmpty(scope) ? connectionManagerName : $"{scope}/{connectionManagerName}";

    /// <summary>The file object name a resolved connection carries; empty when it has none.</summary>
    public static string FlatFileObjectName(EtlMiningSourceConnection? connection) =>
        connection?.FileObjectName ?? string.Empty;

    /// <summary>An Excel worksheet's object name: the sheet under its connection's object name.</summary>
    public static string ExcelSheetObjectName(string scope, string connectionManagerName, string worksheet) =>
        FlatFileObjectName(scope, connectionManagerName) is { Length: > 0 } file && !string.IsNullOrEmpty(worksheet)
            ? $"{file}/{worksheet}" : string.Empty;

    /// <summary>
    /// The table name in the casing its DDL gives it: the DDL name when it is the same name in another
    /// casing, otherwise the name as given (also when no DDL names it).
    /// </summary>
    public static string PreferDdlCasing(string table, string? ddlName) =>
        ddlName is not null && string.Equals(ddlName, table, StringComparison.OrdinalIgnoreCase) ? ddlName : table;

    /// <summary>The table a source reads, qualified with its connection's database; null when it declares none.</summary>
    public static string? MinedSourceName(IEtlMiningSchemaSource source, IEtlMiningContext mining) =>
        source.GetMiningDeclaredTable() is { Length: > 0 } table
            ? QualifyWithDatabase(table, mining.ResolveConnection(source)?.Database)
            : null;
}
