using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Resolves and applies target-side Informatica table overrides.
/// Implementations translate parsed Informatica semantics into Snowflake DBT config metadata.
/// </summary>
public interface IInfPcMappingLocationOverrideMetadataApplier
{
    /// <summary>
    /// Applies to one mapping and its recorded sessions. With no sessions, no override is produced.
    /// </summary>
    MappingLocationOverrideMetadata Apply(
        InfPcMappingRecord mapping,
        IReadOnlyList<InfPcRecordedSession> sessions
    );
}
