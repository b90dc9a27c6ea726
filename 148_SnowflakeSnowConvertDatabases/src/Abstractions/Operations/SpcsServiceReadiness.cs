using System;

namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// Outcome of waiting for an SPCS service to become ready. <see cref="TimedOut"/>
/// distinguishes a service that was still starting when the wait ended.
/// </summary>
public sealed record SpcsServiceReadiness(
    bool Ready,
    string ServiceStatus,
    SpcsContainerStatus Container,
    TimeSpan Waited,
    bool TimedOut)
{
    /// <summary>
    /// Composes the service status and the container's last reported health into one
    /// line. When no container status is present, this says so after the service status.
    /// </summary>
    public string Describe()
    {
        // Seconds are truncated by the int cast, so a wait of 59.9 seconds prints as "59s".
        var serviceClause = TimedOut
            ? $"service still {ServiceStatus} after {(int)Waited.TotalSeconds}s"
            : $"service {ServiceStatus}";

        // A missing container status is reported in the text rather than causing a null
        // dereference. Example output: "service PENDING; no container status was reported".
        return Container is null
            ? $"{serviceClause}; no container status was reported"
            : $"{serviceClause}; container {Container.ContainerName} {Container.Describe()}";
    }
}
