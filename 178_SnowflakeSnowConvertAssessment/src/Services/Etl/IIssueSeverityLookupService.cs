using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Etl;

/// <summary>
/// Contract for embedded Assessment Package JSON issue-catalog lookup.
/// </summary>
public interface IIssueSeverityLookupService
{
    /// <summary>
    /// Resolves issue metadata from the embedded catalog for an EWI/NORVEVEX/PRF code.
    /// </summary>
    Result<EtlIssueLookup> Lookup(string code);
}
