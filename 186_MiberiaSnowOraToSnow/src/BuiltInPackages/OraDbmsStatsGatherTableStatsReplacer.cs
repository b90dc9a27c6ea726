/*
 * Drops DBMS_STATS.GATHER_TABLE_STATS calls during Ora->Snow conversion. Unlike the schema-stats
 * replacer, it overrides no removal check, so the base class's default check applies.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.OraToSnow.BuiltInPackages;

/// <summary>
/// Removes DBMS_STATS.GATHER_TABLE_STATS, a no-op Oracle tuning hint.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraDbmsStatsGatherTableStatsReplacer : OraDbmsStatsNoOpReplacerBase
{
    /// <summary>
    /// Passes the same "GATHER" tag as the schema-stats replacer.
    /// </summary>
    [ImportingConstructor]
    public OraDbmsStatsGatherTableStatsReplacer(IOraBuiltInPackageUtils oraBuiltInPackageUtils)
        : base(oraBuiltInPackageUtils, "DBMS_STATS.GATHER_TABLE_STATS", "GATHER")
    {
    }
}
