using System.Globalization;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Arrange
{
    /// <summary>
    /// Emits the end-of-run arrange summary: the object inventory, database-less objects,
    /// duplicates, and problematic files.
    /// </summary>
    public static class TSqlArrangeSummary
    {
        /// <summary>
        /// Each warning or information block opens and closes with this line so the blocks stand
        /// apart in the run log.
        /// </summary>
        private const string Rule = "========================================";

        /// <summary>
        /// Logs a warning block listing database-less objects and the database
        /// they were assigned to. Does nothing when <paramref name="counts"/> is empty.
        /// </summary>
        /// <param name="log">The run log the warning is appended to.</param>
        /// <param name="counts">Database-less object counts keyed by database name.</param>
        public static void LogDatabaseLessObjects(
            TSqlArrangeLog log,
            IReadOnlyDictionary<string, int> counts)
        {
            ArgumentNullException.ThrowIfNull(log);
            ArgumentNullException.ThrowIfNull(counts);

            // An empty dictionary logs nothing, not even the rule lines, so runs without
            // database-less objects leave no empty block behind.
            if (counts.Count == 0)
            {
                return;
            }

            log.Log(LogLevel.Warning, Rule);
            foreach (var (databaseName, count) in counts)
            {
                // "N0" with the invariant culture always groups thousands with commas, e.g. 12345
                // logs as "12,345" whatever the machine culture.
                log.Log(
                    LogLevel.Warning,
                    $"{count.ToString("N0", CultureInfo.InvariantCulture)} database-less object(s) were encountered and will be treated as if they belong to the '{databaseName}' database.");
            }
            log.Log(LogLevel.Warning, Rule);
        }

        /// <summary>
        /// Logs a warning block listing each duplicate object and the files it was found in.
        /// Does nothing when <paramref name="duplicates"/> is empty.
        /// </summary>
        /// <param name="log">The run log the warning is appended to.</param>
        /// <param name="duplicates">The duplicate objects detected during arrangement.</param>
        public static void LogDuplicates(
            TSqlArrangeLog log,
            IReadOnlyList<TSqlDuplicateObject> duplicates)
        {
            ArgumentNullException.ThrowIfNull(log);
            ArgumentNullException.ThrowIfNull(duplicates);

            if (duplicates.Count == 0)
            {
                return;
            }

            log.Log(LogLevel.Warning, Rule);
            log.Log(LogLevel.Warning, "Duplicate Objects Detected");
            log.Log(LogLevel.Warning, Rule);
            foreach (var duplicate in duplicates)
            {
                // The count comes from the number of sources, so an object found in three files
                // reports "3 objects" and then lists three locations.
                log.Log(
                    LogLevel.Warning,
                    $"{duplicate.Sources.Count} objects with name '{duplicate.Schema}.{duplicate.ObjectName}' ({duplicate.ObjectFolder}) were found in the following locations:");
                foreach (var source in duplicate.Sources)
                {
                    log.Log(LogLevel.Warning, "  - " + source);
                }
            }
            log.Log(LogLevel.Warning, Rule);
        }

        /// <summary>
        /// Logs a warning block listing the problematic files, largest first.
        /// Does nothing when <paramref name="problematicFiles"/> is empty.
        /// </summary>
        /// <param name="log">The run log the warning is appended to.</param>
        /// <param name="problematicFiles">The problematic files written to the report.</param>
        public static void LogProblematicFiles(
            TSqlArrangeLog log,
            IReadOnlyList<TSqlProblematicFile> problematicFiles)
        {
            ArgumentNullException.ThrowIfNull(log);
            ArgumentNullException.ThrowIfNull(problematicFiles);

            if (problematicFiles.Count == 0)
            {
                return;
            }

            log.Log(LogLevel.Warning, Rule);
            log.Log(LogLevel.Warning, "Problematic Files Skipped");
            log.Log(LogLevel.Warning, Rule);
            log.Log(
                LogLevel.Warning,
                "The following files could not be arranged and were too large to parse safely (likely generated database dumps with no GO batch separators). They were written with a '.sql.problematic' extension and excluded from conversion:");
            // Sorting here leaves the caller's list order untouched; equal line counts keep their
            // original relative order because OrderByDescending is stable.
            foreach (var entry in problematicFiles.OrderByDescending(entry => entry.LineCount))
            {
                log.Log(
                    LogLevel.Warning,
                    $"  - {entry.Source} ({entry.LineCount} lines)");
            }
            log.Log(LogLevel.Warning, Rule);
        }

        /// <summary>
        /// Appends the object inventory section (count by type plus a count of
        /// problematic files skipped). Does nothing when <paramref name="countsByType"/> is empty.
        /// </summary>
        /// <param name="log">The run log the section is appended to.</param>
        /// <param name="countsByType">Object counts keyed by object type.</param>
        /// <param name="problematicFileCount">The number of problematic files skipped.</param>
        public static void LogInventory(
            TSqlArrangeLog log,
            IReadOnlyDictionary<string, int> countsByType,
            int problematicFileCount)
        {
            ArgumentNullException.ThrowIfNull(log);
            ArgumentNullException.ThrowIfNull(countsByType);

            // Problematic files alone never produce a summary: when no object types were counted
            // the whole section is skipped even if problematicFileCount is above zero.
            if (countsByType.Count == 0)
            {
                return;
            }

            log.Log(LogLevel.Information, Rule);
            log.Log(LogLevel.Information, "Arrange Summary");
            log.Log(LogLevel.Information, Rule);
            // The total is summed from the per-type counts, so it always equals the sum of the
            // lines listed below it.
            var totalCount = countsByType.Values.Sum();
            log.Log(
                LogLevel.Information,
                $"Identified {totalCount.ToString("N0", CultureInfo.InvariantCulture)} object(s) across {countsByType.Count} type(s):");
            foreach (var (typeName, count) in countsByType)
            {
                log.Log(
                    LogLevel.Information,
                    $"  - {typeName}: {count.ToString("N0", CultureInfo.InvariantCulture)}");
            }
            if (problematicFileCount > 0)
            {
                log.Log(
                    LogLevel.Information,
                    $"Problematic files skipped: {problematicFileCount.ToString("N0", CultureInfo.InvariantCulture)}");
            }
            log.Log(LogLevel.Information, Rule);
        }
    }
}
