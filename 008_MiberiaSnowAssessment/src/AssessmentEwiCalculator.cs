/*
 * Produces the EWI (error, warning and issue) figures of an assessment from an IEwiProcessor, an
 * exceptions inventory and an untraceable-AST calculator, exposing each figure as an
 * AssessmentField property or method. Severity figures come from two lazily built dictionaries
 * keyed by issue level: one sums instances and one counts issue entries. Issue-type figures come
 * from a third cache keyed by IssueType and count kind, built on first use or during
 * SummarizeInformation. All three caches stay fixed until Clear sets them back to null, so changes
 * to the processor's issues are not seen until then.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment.AssessmentMode.Model.Exceptions;
using Miberia.Snow.Assessment.Interfaces;

namespace Miberia.Snow.Assessment
{
    /// <summary>
    /// Calculates EWI counters based on an instance of <see cref="IEwiProcessor"/>
    /// </summary>
    [Export(typeof(IAssessmentCalculator))]
    public class AssessmentEwiCalculator : AssessmentCalculator, IAssessmentEwiCalculator
    {
        /// <summary>
        /// These strings are the keys of the severity dictionaries, matched against an issue's
        /// Level ignoring case; OTHERCRITICAL is additionally filled by IncreaseIssueCount from
        /// CRITICAL issues whose type is Other.
        /// </summary>
        private const string CriticalSeverity = "CRITICAL";
        private const string HighSeverity = "HIGH";
        private const string MediumSeverity = "MEDIUM";
        private const string LowSeverity = "LOW";
        private const string OtherCriticalSeverity = "OTHERCRITICAL";
        /// <summary>
        /// Matched as an ordinal, case-sensitive prefix of an exception's ProcessType, so
        /// "Pre-Processing step" matches but "pre-processing" does not.
        /// </summary>
        private const string PreprocessingProcessType = "Pre-Processing";

        private readonly IUntraceableAstCalculator untraceableAstCalculator;
        private readonly IEwiProcessor ewiProcessor;
        private readonly IExceptionsInventory exceptionsInventory;
        
        // Cache fields for performance
        private Dictionary<string, int> issuesNumber;
        /// <summary>
        /// Null means not yet computed; the properties below build these on first read and Clear
        /// resets them.
        /// </summary>
        private Dictionary<string, int> uniqueIssuesNumber;
        private Dictionary<(IssueType, IssueCountKind), int> issueTypeCountCache;

        /// <summary>
        /// Total sums each issue's Instances, while Unique counts each issue entry once.
        /// </summary>
        enum IssueCountKind
        {
            Total,
            Unique,
        }

        [ImportingConstructor]
        public AssessmentEwiCalculator(
            IUntraceableAstCalculator untraceableAstCalculator,
            IEwiProcessor ewiProcessor,
            IExceptionsInventory exceptionsInventory)
        {
            this.untraceableAstCalculator = untraceableAstCalculator;
            this.ewiProcessor = ewiProcessor;
            this.exceptionsInventory = exceptionsInventory;
        }

        /// <summary>
        /// Sort Index determines when the calculator is going to be called, the lower the number the earlier it's going to be called.
        /// </summary>
        public override int Index => int.MaxValue;


        [AssessmentField]
        public int TotalWarnings => ewiProcessor.GetCategoryCount(EwiCategory.Warning);
        [AssessmentField]
        public int TotalErrors => ewiProcessor.GetCategoryCount(EwiCategory.Error);

        [AssessmentField]
        public int TotalConversionErrors => ewiProcessor.ConversionErrors;

        /// <summary>
        /// Missing keys cannot occur for the five seeded severities, so the 0 fallback only guards
        /// the lookup.
        /// </summary>
        [AssessmentField]
        public int LowUniqueIssues => UniqueIssuesNumber.TryGetValue(LowSeverity, out var val) ? val : 0;
        [AssessmentField]
        public int MediumUniqueIssues => UniqueIssuesNumber.TryGetValue(MediumSeverity, out var val) ? val : 0;
        [AssessmentField]
        public int HighUniqueIssues => UniqueIssuesNumber.TryGetValue(HighSeverity, out var val) ? val : 0;
        [AssessmentField]
        public int CriticalUniqueIssues => UniqueIssuesNumber.TryGetValue(CriticalSeverity, out var val) ? val : 0;
        [AssessmentField]
        public int LowIssues => IssuesNumber.TryGetValue(LowSeverity, out var val) ? val : 0;
        [AssessmentField]
        public int MediumIssues => IssuesNumber.TryGetValue(MediumSeverity, out var val) ? val : 0;
        [AssessmentField]
        public int HighIssues => IssuesNumber.TryGetValue(HighSeverity, out var val) ? val : 0;
        [AssessmentField]
        public int CriticalIssues => IssuesNumber.TryGetValue(CriticalSeverity, out var val) ? val : 0;
        /// <summary>
        /// These and the related properties below read the issue-type cache, building it first if
        /// SummarizeInformation has not run yet.
        /// </summary>
        [AssessmentField]
        public int FunctionalDifferenceMessages => GetIssuesOfTypeCount(IssueType.FunctionalDifference, IssueCountKind.Total);
        [AssessmentField]
        public int UniqueFDMs => GetIssuesOfTypeCount(IssueType.FunctionalDifference, IssueCountKind.Unique);
        [AssessmentField]
        public int PerformanceReviews => GetIssuesOfTypeCount(IssueType.PerformanceReview, IssueCountKind.Total);
        [AssessmentField]
        public int UniquePRFs => GetIssuesOfTypeCount(IssueType.PerformanceReview, IssueCountKind.Unique);
        [AssessmentField]
        public int TotalParsingEWIs => GetIssuesOfTypeCount(IssueType.Parsing, IssueCountKind.Total);
        [AssessmentField]
        public int UniqueParsingIssues => GetIssuesOfTypeCount(IssueType.Parsing, IssueCountKind.Unique);

        [AssessmentField]
        public int TotalOtherEWIs => GetIssuesOfTypeCount(IssueType.Other, IssueCountKind.Total);

        /// <summary>
        /// Counts entries of ewiProcessor.Issues rather than summing instances, so an issue
        /// repeated in one procedure adds one per entry.
        /// </summary>
        [AssessmentField]
        public int OverallProcedureTotalOtherEWIs => CountOtherEwisForCodeUnitTypes(
            "METHOD",
            "PROC");

        [AssessmentField]
        public int OverallFunctionTotalOtherEWIs => CountOtherEwisForCodeUnitTypes(
            "FUNCTION",
            "FUNCTIONS");

        [AssessmentField("TotalParsingErrors")]
        public int GetTotalParsingErrors(IAssessmentSummary summary)
        {
            // Adds the elements the untraceable-AST calculator reports to the parsing errors
            // already in the summary, e.g. 4 plus 2 gives 6.
            return summary.TotalParsingErrors + untraceableAstCalculator.TotalElements;
        }

        [AssessmentField]
        public int OtherCriticalIssues => IssuesNumber.TryGetValue(OtherCriticalSeverity, out var val) ? val : 0;

        [AssessmentField]
        public int UniqueOtherCriticalIssues => UniqueIssuesNumber.TryGetValue(OtherCriticalSeverity, out var val) ? val : 0;

        /// <summary>
        /// TotalFDMs, TotalPRFs and ParsingIssues return the same values as
        /// FunctionalDifferenceMessages, PerformanceReviews and TotalParsingEWIs under other field
        /// names.
        /// </summary>
        [AssessmentField]
        public int TotalFDMs => GetIssuesOfTypeCount(IssueType.FunctionalDifference, IssueCountKind.Total);

        [AssessmentField]
        public int TotalPRFs => GetIssuesOfTypeCount(IssueType.PerformanceReview, IssueCountKind.Total);
        [AssessmentField]
        public int ParsingIssues => GetIssuesOfTypeCount(IssueType.Parsing, IssueCountKind.Total);
        [AssessmentField]
        public int TotalNonParsingTransformationExceptions => exceptionsInventory.GetExceptionsCount();
        /// <summary>
        /// Counts files, not exceptions: two pre-processing exceptions for "a.sql" and "A.SQL"
        /// count as one file because paths are compared ignoring case.
        /// </summary>
        [AssessmentField]
        public int FilesWithPreprocessingErrors => exceptionsInventory.GetExceptions()
            .Where(static exception => exception.ProcessType.StartsWith(PreprocessingProcessType, StringComparison.Ordinal))
            .Select(static exception => exception.FilePath)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .Count();

        private Dictionary<string, int> IssuesNumber
        {
            get
            {
                // The lambda adds each issue's Instances, so an issue with 3 instances adds 3 to
                // its level.
                return issuesNumber ??= GetIssueCountBySeverity((issue, count) => IncreaseIssueCount(issue, ref count, false));
            }
        }

        private Dictionary<string, int> UniqueIssuesNumber
        {
            get
            {
                // The lambda adds 1 per issue, whatever its instance count.
                return uniqueIssuesNumber ??= GetIssueCountBySeverity((issue, count) => IncreaseIssueCount(issue, ref count, true));
            }
        }

        /// <summary>
        /// Dropping all caches forces the next read of any figure to recompute it from the current
        /// processor and inventory.
        /// </summary>
        public override void Clear()
        {
            uniqueIssuesNumber = null;
            issuesNumber = null;
            issueTypeCountCache = null;
        }

        /// <summary>
        /// Only builds the type cache; the severity dictionaries are still built lazily when first
        /// read.
        /// </summary>
        protected override void SummarizeInformation(IAssessmentSummary summary)
        {
            // Build the issue type cache if it does not exist yet
            if (issueTypeCountCache == null)
            {
                issueTypeCountCache = BuildIssueTypeCountCache();
            }
        }

        /// <summary>
        /// Every IssueType value gets both a Total and a Unique entry, 0 when the processor returns
        /// no issues of that type.
        /// </summary>
        private Dictionary<(IssueType, IssueCountKind), int> BuildIssueTypeCountCache()
        {
            Dictionary<(IssueType, IssueCountKind), int> cache = new();

            foreach (IssueType issueType in Enum.GetValues(typeof(IssueType)))
            {
                int totalCount = 0;
                int uniqueCount = 0;

                foreach (var issue in ewiProcessor.GetIssuesOfType(issueType))
                {
                    // For issues with 2 and 5 instances, Total becomes 7 while Unique becomes 2.
                    totalCount += issue.Instances;
                    uniqueCount += 1;
                }

                cache[(issueType, IssueCountKind.Total)] = totalCount;
                cache[(issueType, IssueCountKind.Unique)] = uniqueCount;
            }

            return cache;
        }

        private Dictionary<string, int> GetIssueCountBySeverity(Action<CustomIssueItem, Dictionary<string, int>> predicate)
        {
            // Seeding the five keys with 0 both fixes which levels are counted and makes the
            // comparison ignore case.
            Dictionary<string, int> counts = new(StringComparer.OrdinalIgnoreCase)
            {
                { CriticalSeverity, 0 },
                { HighSeverity, 0 },
                { MediumSeverity, 0 },
                { LowSeverity, 0 },
                { OtherCriticalSeverity, 0 },
            };
            
            // Issues whose Level is not one of the seeded severities are skipped and counted
            // nowhere.
            foreach (var issue in ewiProcessor.UniqueIssues)
            {
                if (counts.ContainsKey(issue.Level))
                {
                    // The callback mutates the shared dictionary in place, so the counts
                    // accumulate across issues.
                    predicate(issue, counts);
                }
            }

            return counts;
        }

        private int GetIssuesOfTypeCount(IssueType type, IssueCountKind kind)
        {
            // Lazy initialization of cache if needed
            if (issueTypeCountCache == null)
            {
                issueTypeCountCache = BuildIssueTypeCountCache();
            }

            return issueTypeCountCache.TryGetValue((type, kind), out var val) ? val : 0;
        }

        private int CountOtherEwisForCodeUnitTypes(params string[] codeUnitTypes)
        {
            return ewiProcessor.Issues
                .Count(issue =>
                    codeUnitTypes.Contains(issue.CodeUnitType, StringComparer.OrdinalIgnoreCase)
                    && IssueTypesInformation.GetIssueType(issue.Code) == IssueType.Other);
        }

        private void IncreaseIssueCount(CustomIssueItem item, ref Dictionary<string, int> counts, bool unique)
        {
            var type = IssueTypesInformation.GetIssueType(item.ErrorCode);
            // For a CRITICAL issue of type Other with 3 instances, the total pass adds 3 to both
            // CRITICAL and OTHERCRITICAL, and the unique pass adds 1 to each.
            int value = unique ? 1 : item.Instances;
            // Indexing by item.Level succeeds regardless of case because the caller only passes
            // levels already present among the seeded keys.
            counts[item.Level] += value;
            if (type == IssueType.Other && item.Level.Equals(CriticalSeverity, StringComparison.OrdinalIgnoreCase))
            {
                counts[OtherCriticalSeverity] += value;
            }
        }
    }
}
