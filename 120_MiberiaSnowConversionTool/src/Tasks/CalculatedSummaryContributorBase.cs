/*
 * Shared base for contributors that merge computed metrics into a string-keyed summary. Its static
 * helpers count report items and serialize counts to JSON. Derived classes implement
 * TryMergeIntoSummary by combining these helpers, and every helper compares file names, group keys
 * and platform keys ignoring case.
 */
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Snow.Assessment;
using System.Linq;
using System.Text.Json;

namespace Miberia.Snow.ConversionTool.Tasks
{
    internal abstract class CalculatedSummaryContributorBase : ICalculatedSummaryContributor
    {
        public abstract void TryMergeIntoSummary(Dictionary<string, string> summary, ILogger logger = null);

        protected static int ParseIssueCount(string value)
        {
            // Null, non-numeric or out-of-range text gives 0, so "12" becomes 12 while "abc" or
            // "99999999999" become 0.
            return int.TryParse(value, out var parsed) ? parsed : 0;
        }

        /// <summary>
        /// Groups ignore case, and each group keeps the first key seen. For example, "SSIS", "ssis"
        /// and "Seldavex" give {"SSIS":2,"Seldavex":1}.
        /// </summary>
        protected static string SerializeCountsByGroup<TItem>(IEnumerable<TItem> items, Func<TItem, string> groupKeySelector)
        {
            return JsonSerializer.Serialize(
                items
                    .GroupBy(groupKeySelector, StringComparer.OrdinalIgnoreCase)
                    .ToDictionary(group => group.Key, group => group.Count(), StringComparer.OrdinalIgnoreCase));
        }

        protected static int CountDistinctFiles(IEnumerable<EtlAndBiRepointingReportItem> items)
        {
            // "Pkg.dtsx" and "pkg.DTSX" count as one file.
            return items
                .Select(item => item.FileName)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .Count();
        }

        protected static int CountSuccessfullyRepointedFiles(IEnumerable<EtlAndBiRepointingReportItem> items)
        {
            // Filters before counting, so a file with one Repointed item and one item of another
            // status still counts once.
            return CountDistinctFiles(items.Where(item =>
                item.Status == Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting.EtlAndBiRepointStatus.Repointed));
        }

        protected static string SerializeByPlatform<TMetric>(
            Dictionary<string, TMetric> platformMetrics,
            Func<TMetric, int> selector)
        {
            // If platformMetrics compares keys case-sensitively and holds keys that differ only in
            // case, ToDictionary throws ArgumentException on the duplicate.
            return JsonSerializer.Serialize(platformMetrics.ToDictionary(
                item => item.Key,
                item => selector(item.Value),
                StringComparer.OrdinalIgnoreCase));
        }
    }
}
