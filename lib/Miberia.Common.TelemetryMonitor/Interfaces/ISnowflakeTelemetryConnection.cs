namespace Miberia.Common.TelemetryMonitor.Interfaces;

/// <summary>
/// A dedicated Snowflake session for telemetry, opened with the user's connection once one is
/// known and released when the command ends. Telemetry travels over it only while it is open.
/// </summary>
public interface ISnowflakeTelemetryConnection
{
    /// <summary>True while a session is open.</summary>
    bool IsConfigured { get; }

    /// <summary>Opens a session with the connection string, replacing any open one.</summary>
    Task ConfigureAsync(string connectionString);

    /// <summary>Closes the session, if any.</summary>
    Task ReleaseAsync();

    /// <summary>Sends the given serialized telemetry items over the open session.</summary>
    Task SendAsync(IReadOnlyList<string> payloads, CancellationToken cancellationToken = default);
}
