using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Testing.Seed.Abstractions;

/// <summary>
///     Extension methods for SourceDialect to enable matching with language identifiers.
/// </summary>
public static class SourceDialectExtensions
{
    /// <summary>
    ///     Parses a string to a SourceDialect, case-insensitively, ignoring spaces and dashes.
    ///     Examples: "AzureSynapse", "Oracle", "Microsoft SQL Server", "MicrosoftSqlServer",
    ///               "SqlServer", "Sql Server", "BigQuery", "Google BigQuery",
    ///               "Redshift", "Amazon Redshift", "Databricks", "Databricks SQL",
    ///               "Spark", "Spark SQL", "Synapse", "Snowflake"
    /// </summary>
    public static SourceDialect ParseDialect(this string input)
    {
        // Null, empty and whitespace-only input all map to Unknown. Unmatched input maps to
        // Unknown too, so callers only need to check for that one value.
        if (string.IsNullOrWhiteSpace(input))
            return SourceDialect.Unknown;

        // Remove common separators and normalize
        var normalized = input
            .Replace(" ", "")
            .Replace("-", "")
            .Replace("_", "");

        // Try direct parse first
        if (Enum.TryParse<SourceDialect>(normalized, ignoreCase: true, out var result)
            && Enum.IsDefined(result) && !normalized.Contains(','))
            return result;

        // Try common aliases
        return normalized.ToLower() switch
        {
            "azuresynapse" or "synapse" => SourceDialect.SqlServer, // Synapse uses T-SQL parser
            "mssql" or "microsoftsqlserver" or "transact" or "tsql" => SourceDialect.SqlServer,
            "googlebigquery" or "bq" => SourceDialect.BigQuery,
            "amazonredshift" or "rs" => SourceDialect.Redshift,
            "databrickssql" or "dbx" => SourceDialect.Databricks,
            "sparksql" => SourceDialect.Spark,
            "postgres" or "pg" => SourceDialect.Postgresql,
            "td" or "t12" => SourceDialect.Teradata,
            "ora" => SourceDialect.Oracle,
            "gp" => SourceDialect.Greenplum,
            "nz" => SourceDialect.Netezza,
            "vt" => SourceDialect.Vertica,
            "hv" => SourceDialect.Hive,
            "ibmdb2" => SourceDialect.Db2,
            "dr" => SourceDialect.Druid,
            "ase" or "sap" => SourceDialect.Sybase,
            _ => SourceDialect.Unknown
        };
    }

    /// <summary>
    ///     Gets all supported dialects (excluding Unknown).
    /// </summary>
    public static IEnumerable<SourceDialect> AllDialects => 
        Enum.GetValues<SourceDialect>().Where(d => d != SourceDialect.Unknown);

    /// <summary>
    ///     Gets all dialect names as strings.
    /// </summary>
    public static IEnumerable<string> AllDialectNames => 
        AllDialects.Select(d => d.ToString());
}
