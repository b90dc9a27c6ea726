using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Etl.Platforms;

/// <summary>
/// Scans (and, in phase 3, connects) one ETL platform's native local metadata.
/// </summary>
public interface IEtlConnectionProbe
{
    /// <summary>Label used for the default (legacy, un-named) connection.</summary>
    const string DefaultConnectionLabel = "(default)";

    /// <summary>
    /// connectionName null selects the default connection, shown as DefaultConnectionLabel.
    /// </summary>
    Task<Result<EtlConnectionProbeResult>> ProbeAsync(
        string platform,
        string? connectionName,
        string projectRoot,
        CancellationToken cancellationToken);
}
