using System;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Flags naming which HADR catalog views a select-batch references.
/// </summary>
[Flags]
public enum TSqlHighAvailabilityCatalogView
{
    None = 0,
    /// <summary>
    /// The members are single bits, so they can be combined; None is zero.
    /// </summary>
    AvailabilityReplicas = 1 << 0,
    AvailabilityGroupStates = 1 << 1,
    ClusterNodes = 1 << 2,
    /// <summary>
    /// DataSpaces and ColumnStoreDictionaries have flags but no name in the class below; their
    /// names are in TSqlPartitionCatalogNames.
    /// </summary>
    DataSpaces = 1 << 3,
    ColumnStoreDictionaries = 1 << 4
}

/// <summary>
/// Canonical unqualified names of the HADR catalog views the monitor rewrite recognises.
/// </summary>
public static class TSqlHighAvailabilityCatalogViews
{
    public const string AvailabilityReplicas = "availability_replicas";
    public const string AvailabilityGroupStates = "dm_hadr_availability_group_states";
    public const string ClusterNodes = "dm_os_cluster_nodes";
}
