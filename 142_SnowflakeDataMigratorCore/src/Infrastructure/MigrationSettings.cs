/*
 * Carries the input for one migration run.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.DataMigrator.Core.Infrastructure.Dtos;

namespace Snowflake.DataMigrator.Core.Infrastructure;

public class MigrationSettings
{
    public required string Platform { get; init; }
    public required string SourceConnectionString { get; init; }
    public required SnowflakeSettingsDto SnowflakeSettings { get; init; }
    public required IReadOnlyCollection<TableDto> Tables { get; init; }
    public required TelemetrySettingsDto TelemetrySettings { get; init; }
    /// <summary>
    /// Required yet nullable, so initializers must set it explicitly, even to null.
    /// </summary>
    public required string? SourceDriverPath { get; init; }
    /// <summary>
    /// Defaults to true and is passed into COPY INTO settings by SqlServerMigrator.
    /// </summary>
    public bool Purge { get; init; } = true;
}
