using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Composes seed-config + target-table-config descriptors for a single mapping target instance
/// by chaining the per-instance override pipeline:
/// bind → resolve across recorded sessions → fill gaps from current row.
///
/// Single chokepoint so the per-instance override pipeline lives in one body; both the single-target and multi-target
/// <c>ApplyMarkerConfigsToDtsxMappings*</c> paths and the <c>InfPcSessionOverridePass</c> go
/// through here.
/// </summary>
public interface IInfPcSessionLocationSeedApplier
{
    /// <summary>
    /// Produces the descriptors a single target instance needs: a seed-config (with
    /// <c>enabled=false</c>) carrying the post-hook block and optional seed_table_name override
    /// block, plus a deepcopy of <c>metadata.TargetTableConfig</c> with the resolved
    /// table-location override block appended.
    /// </summary>
    SessionLocationSeedResult Apply(
        MappingLocationOverrideMetadata metadata,
        InfPcSession session,
        InfPcMappingRecord mapping,
        string bindingDatabase
    );
}
