/*
 * Chooses which issue to report for a system object that has no mapping. Names that reduce to a
 * listed tempdb space-usage view get a dedicated issue, and every other name gets the generic
 * not-mapped issue.
 */
using System.Collections.Immutable;
using System.Linq;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow
{
    public static class TSqlUnmappedSystemObjectIssue
    {
        /// <summary>
        /// The set compares without regard to case and holds schema.object names.
        /// </summary>
        private static readonly ImmutableHashSet<string> TempdbSpaceUsageViews = ImmutableHashSet.Create(
            System.StringComparer.OrdinalIgnoreCase,
            "SYS.DM_DB_TASK_SPACE_USAGE");

        public static IssueName SelectIssue(string objectName)
        {
            return TempdbSpaceUsageViews.Contains(SchemaQualifiedName(objectName))
                ? IssueName.TempdbSpaceUsageViewMapped
                : IssueName.SystemObjectNotMapped;
        }

        private static string SchemaQualifiedName(string objectName)
        {
            // A null name is treated as empty. Empty segments are dropped, and delimiters are
            // stripped from each segment before the last two are joined. For example,
            // "tempdb.sys.dm_db_task_space_usage" becomes "sys.dm_db_task_space_usage". A bare
            // "dm_db_task_space_usage" stays one segment and does not match.
            var segments = (objectName ?? string.Empty)
                .Split('.', System.StringSplitOptions.RemoveEmptyEntries)
                .Select(CommonUtils.StripIdentifierDelimiters);
            return string.Join('.', segments.TakeLast(2));
        }
    }
}
