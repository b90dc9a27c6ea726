using Miberia.Common.TelemetryMonitor.Interfaces;

namespace Miberia.Common.TelemetryMonitor.Transports;

/// <summary>
/// Carries telemetry over the dedicated Snowflake session of
/// <see cref="ISnowflakeTelemetryConnection"/>; ready only while that session is open.
/// </summary>
public sealed class SnowflakeDriverTransport : ITelemetryTransport
{
    private readonly ISnowflakeTelemetryConnection connection;

    public SnowflakeDriverTransport(ISnowflakeTelemetryConnection connection)
    {
        this.connection = connection ?? throw new ArgumentNullException(nameof(connection));
    }

    public bool IsReady => connection.IsConfigured;

    public Task SendAsync(IReadOnlyList<string> payloads, CancellationToken cancellationToken = default)
        => connection.SendAsync(payloads, cancellationToken);
}
