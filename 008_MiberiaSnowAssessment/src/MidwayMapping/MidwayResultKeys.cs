/*
 * String keys that name the results of the mapping and resync steps; each value is the prefix
 * MidwayMapping or MidwayResync, a dot, then the constant's name without its Mapping or Resync
 * prefix.
 */
namespace Miberia.Snow.Assessment.MidwayMapping;

/// <summary>
/// Keys of the mapping and resync results.
/// </summary>
public static class MidwayResultKeys
{
    /// <summary>
    /// Keys for the mapping step all share the MidwayMapping prefix, so none can collide with a
    /// resync key.
    /// </summary>
    public const string MappingAutoResolved = "MidwayMapping.AutoResolved";
    public const string MappingUnmatchedSource = "MidwayMapping.UnmatchedSource";
    public const string MappingUnmatchedSnowflake = "MidwayMapping.UnmatchedSnowflake";
    public const string MappingNoTargetInfo = "MidwayMapping.NoTargetInfo";
    public const string MappingNeedsAction = "MidwayMapping.NeedsAction";
    public const string MappingHasRemaining = "MidwayMapping.HasRemaining";
    public const string MappingCompleteMappingsPath = "MidwayMapping.CompleteMappingsPath";
    /// <summary>
    /// Keys for the resync step, all under the MidwayResync prefix.
    /// </summary>
    public const string ResyncApplied = "MidwayResync.Applied";
    public const string ResyncRemaining = "MidwayResync.Remaining";
    public const string ResyncOrphans = "MidwayResync.Orphans";
    public const string ResyncIgnored = "MidwayResync.Ignored";
    public const string ResyncAdopted = "MidwayResync.Adopted";
    public const string ResyncAllResolved = "MidwayResync.AllResolved";
}
