using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;

namespace Snowflake.SnowConvert.Jobs.Services;

/// <summary>
/// The facts about each data-migration target type, stated in one place.
/// </summary>
public abstract class TargetTypeProfile
{
    /// <summary>The table type of this target, or null for the native target.</summary>
    public abstract string? TableType { get; }

    /// <summary>
    /// Whether a target config exists for this type at all. False means the native shape, which has
    /// no table type.
    /// </summary>
    public bool RequiresTargetBlock => TableType != null;

    /// <summary>
    /// The Iceberg configuration for this target, or null when it has none.
    /// </summary>
    public virtual IcebergConfigDto? BuildIcebergConfig() => null;

    /// <summary>
    /// The native target type, which has no table type and no target config.
    /// </summary>
    public static readonly TargetTypeProfile Native = new NativeTargetProfile();

    private sealed class NativeTargetProfile : TargetTypeProfile
    {
        /// <summary>
        /// A null table type makes RequiresTargetBlock false, and the base BuildIcebergConfig gives
        /// no Iceberg config.
        /// </summary>
        public override string? TableType => null;
    }
}
