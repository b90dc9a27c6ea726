using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

namespace Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

/// <summary>
/// Relational source matcher. Null fields are wildcards.
/// </summary>
/// <param name="Server">Source server instance, or null for a wildcard.</param>
/// <param name="Connection">
/// Connection-manager name, or null for a wildcard. <paramref name="Server"/>
/// and <paramref name="Connection"/> are aliases.
/// </param>
/// <param name="Database">Source database, or null for a wildcard.</param>
/// <param name="Schema">Source schema, or null for a wildcard.</param>
/// <param name="Table">Source table, or null for a wildcard.</param>
public sealed record DatabaseIngestionSourceScope(
    string? Server,
    string? Connection,
    string? Database,
    string? Schema,
    string? Table)
{
    /// <summary>
    /// Counts populated matcher fields for most-specific-rule selection.
    /// </summary>
    public int Specificity => new[] { Server ?? Connection, Database, Schema, Table }.Count(value => value is not null);
}
