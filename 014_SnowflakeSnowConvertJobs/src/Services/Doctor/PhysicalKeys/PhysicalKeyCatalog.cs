using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor.PhysicalKeys;

/// <summary>
/// Strategy for reading physical-design key columns per source dialect.
/// </summary>
public abstract partial class PhysicalKeyCatalog
{
    /// <summary>
    /// The catalog queries alias their columns with these names, and Read looks cells up by the
    /// same names, so each pair must stay identical.
    /// </summary>
    public const string PruneColumnAlias = "prune_column";
    public const string DistributionColumnAlias = "distribution_column";
    public const string RequirePartitionFilterAlias = "require_partition_filter";

    /// <summary>
    /// Builds the catalog query.
    /// </summary>
    public abstract string BuildQuery(string? database, string schema, string table);

    /// <summary>
    /// Parses the prune column.
    /// </summary>
    public virtual string? ParsePruneColumn(string? value)
        => string.IsNullOrWhiteSpace(value) ? null : value.Trim();

    /// <summary>
    /// Parses the distribution column.
    /// </summary>
    public virtual string? ParseDistributionColumn(string? value) => null;

    /// <summary>
    /// Parses the require partition filter.
    /// </summary>
    public virtual bool ParseRequirePartitionFilter(object? value) => false;

    /// <summary>
    /// Reads the key columns from a catalog result row.
    /// </summary>
    public PhysicalKeyColumns Read(IReadOnlyDictionary<string, object?> row) => new(
        ParsePruneColumn(DoctorResultRow.Cell(row, PruneColumnAlias)?.ToString()),
        ParseDistributionColumn(DoctorResultRow.Cell(row, DistributionColumnAlias)?.ToString()),
        ParseRequirePartitionFilter(DoctorResultRow.Cell(row, RequirePartitionFilterAlias)));

    /// <summary>
    /// Returns the catalog for the given dialect, or null when none exists.
    /// </summary>
    public static PhysicalKeyCatalog? For(DbType dbType) => dbType switch
    {
        DbType.Redshift => RedshiftPhysicalKeyCatalog.Instance,
        DbType.SqlServer or DbType.AzureSynapse => SqlServerPhysicalKeyCatalog.Instance,
        DbType.Teradata => TeradataPhysicalKeyCatalog.Instance,
        DbType.Postgresql => PostgresqlPhysicalKeyCatalog.Instance,
        DbType.Oracle => OraclePhysicalKeyCatalog.Instance,
        DbType.Snowflake => SnowflakePhysicalKeyCatalog.Instance,
        DbType.BigQuery => BigQueryPhysicalKeyCatalog.Instance,
        _ => null,
    };

    /// <summary>
    /// Escapes single quotes for use inside a string literal.
    /// </summary>
    protected static string Literal(string identifier) => identifier.Replace("'", "''", StringComparison.Ordinal);

    /// <summary>
    /// Returns the first identifier token that is not one of the excluded tokens.
    /// </summary>
    protected static string? FirstIdentifierToken(string text, params string[] excludedTokens)
    {
        // Tokens are compared against the exclusions case-insensitively, and the first survivor is
        // returned in its original casing. For example, "LINEAR(c1, c2)" with LINEAR excluded
        // gives "c1".
        foreach (Match match in IdentifierTokenPattern().Matches(text))
        {
            if (!Array.Exists(excludedTokens, token => string.Equals(token, match.Value, StringComparison.OrdinalIgnoreCase)))
            {
                return match.Value;
            }
        }

        return null;
    }

    [GeneratedRegex(@"[A-Za-z_][A-Za-z0-9_]*")]
    private static partial Regex IdentifierTokenPattern();
}
