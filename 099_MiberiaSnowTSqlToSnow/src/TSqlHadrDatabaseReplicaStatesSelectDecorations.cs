using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Marks the `dm_hadr_database_replica_states` monitoring sub-select as
    /// HADR MONITOR-specific so other replacers can distinguish it from
    /// ordinary cross-database subqueries. The flag is stored as a decoration
    /// on the <see cref="SqlSelectBody" /> carrying the projected list and filter.
    /// </summary>
    public static class TSqlHadrDatabaseReplicaStatesSelectDecorations
    {
        /// <summary>Non-zero composite key reserved for HADR-MONITOR SELECT-body marks.</summary>
        private const long HadrMonitorSelectKey = 639478000000000001L;

        /// <summary>
        /// Stamps <paramref name="node" /> as the SELECT body of the HADR-MONITOR
        /// sub-select.
        /// </summary>
        public static void MarkHadrMonitorSelect(this SqlSelectBody node, IDecorable instance)
        {
            // Marking sets the flag to true under the fixed key; marking twice leaves it true.
            DecorationUtils.SetDecoration(node, instance, HadrMonitorSelectKey, true);
        }

        /// <summary>
        /// True iff <paramref name="node" /> carries the HADR-MONITOR SELECT-body
        /// decoration set by <see cref="MarkHadrMonitorSelect" />.
        /// </summary>
        public static bool IsHadrMonitorSelect(this SqlSelectBody node, IDecorable instance)
        {
            // A body never marked reads as false through the supplied default.
            return DecorationUtils.GetDecoration(node, instance, HadrMonitorSelectKey, false);
        }
    }
}
