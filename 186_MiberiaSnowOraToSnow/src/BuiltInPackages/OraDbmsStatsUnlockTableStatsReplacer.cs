using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow.BuiltInPackages
{
    /// <summary>
    /// Removes DBMS_STATS.UNLOCK_TABLE_STATS procedure calls.
    /// Snowflake does not have an equivalent for unlocking table statistics.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDbmsStatsUnlockTableStatsReplacer : OraDbmsStatsNoOpReplacerBase
    {
        /// <summary>
        /// This word is passed as the warning argument, naming the operation that has no Snowflake
        /// equivalent.
        /// </summary>
        private const string StatisticsOperation = "UNLOCK";

        [ImportingConstructor]
        public OraDbmsStatsUnlockTableStatsReplacer(IOraBuiltInPackageUtils oraBuiltInPackageUtils)
            : base(oraBuiltInPackageUtils, "DBMS_STATS.UNLOCK_TABLE_STATS", StatisticsOperation)
        {
        }
    }
}
