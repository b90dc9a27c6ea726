/*
 * Declares the registry of local workers and orchestrators. Entries are keyed by kind, connection
 * id, metadata database and an optional affinity. Lookups either narrow to one connection and
 * database or list every live process of a kind.
 */
using System.Diagnostics;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Records the local data processes (workers, orchestrators) started from this machine.
/// </summary>
public interface ILocalProcessRegistry
{
    void Register(LocalProcessKind kind, string connectionId, string metadataDatabase, string? affinity, string? source = null, string? configPath = null, string? version = null, int? pid = null);

    void Unregister(LocalProcessKind kind, string connectionId, string metadataDatabase, string? affinity);

    /// <summary>
    /// Items are nullable because Register accepts a process without an affinity.
    /// </summary>
    IReadOnlyList<string?> GetLiveAffinities(LocalProcessKind kind, string connectionId, string metadataDatabase);

    IReadOnlyList<LocalProcessInfo> GetLiveProcesses(LocalProcessKind kind, string connectionId, string metadataDatabase);

    IReadOnlyList<LocalProcessInfo> GetLiveProcesses(LocalProcessKind kind);
}
