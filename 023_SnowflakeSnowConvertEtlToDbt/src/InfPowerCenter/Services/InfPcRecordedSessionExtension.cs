/*
 * Carries one session extension's settings as an immutable value: its type, instance, connection
 * variable, optional source-file details and write flags.
 */
namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Equality compares every positional value; omitted arguments default to no truncation, inserts
/// enabled and update-else-insert on.
/// </summary>
public sealed record InfPcRecordedSessionExtension(
    string Type,
    string SInstanceName,
    string ConnectionVariable,
    string? SourceFileName = null,
    string? SourceFileDirectory = null,
    string? SourceFileType = null,
    bool TruncateTarget = false,
    bool HasTruncateTableOption = false,
    bool InsertEnabled = true,
    bool UpdateElseInsert = true,
    string? ConnectionName = null);
