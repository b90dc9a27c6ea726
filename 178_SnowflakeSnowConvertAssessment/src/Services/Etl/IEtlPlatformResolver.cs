using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Etl;

/// <summary>
/// Resolves and validates the ETL platform for a project location.
/// </summary>
public interface IEtlPlatformResolver
{
    /// <summary>
    /// Requested may be null; either way the platform is checked against the project root.
    /// </summary>
    Result<EtlPlatform> Resolve(string projectRoot, EtlPlatform? requested);
}
