/*
 * Counts issues by routing each one to a tracker chosen by the prefix of its code, and answers
 * count, code, severity and effort queries from those trackers. The constructor indexes the
 * injected trackers by their PrefixKey. AddIssue resolves an issue's code through the information
 * service, takes its prefix and forwards the issue to the matching tracker. The per-type queries
 * return 0 or an empty string when no tracker is registered for the requested type, while the
 * totals combine every registered tracker.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.Issues
{
    /// <summary>
    /// Custom class to track the number of Execution Warning and File Issues
    /// </summary>
    public class CodeUnitIssueTracker : ISqlCodeUnitIssueTracker
    {
        private readonly Dictionary<string, IIssueTypeTracker> issueTypeTrackers;
        private readonly IEwiInformationService ewiInformationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="CodeUnitIssueTracker"/> class.
        /// </summary>
        public CodeUnitIssueTracker(IEnumerable<IIssueTypeTracker> issueTypeTrackers, IEwiInformationService ewiInformationService)
        {

            // ToDictionary throws ArgumentException if two trackers share the same PrefixKey, so
            // each prefix may have only one tracker.
            this.issueTypeTrackers = issueTypeTrackers.ToDictionary(issueTypeTracker => issueTypeTracker.PrefixKey);
            this.ewiInformationService = ewiInformationService;
        }

        /// <inheritdoc />
        public void AddIssue(IssueName kind)
        {
            string code = ewiInformationService.GetCode(kind);
            string prefix = code.GetIssuePrefix();

            // An issue whose code prefix has no registered tracker is dropped without error and
            // never appears in any count.
            if (!issueTypeTrackers.TryGetValue(prefix, out var issueTypeTracker))
            {
                return;
            }

            issueTypeTracker.AddIssue(kind);
        }

        /// <inheritdoc />
        public int GetIssueTypeCount(string issueType)
        {
            if (issueTypeTrackers.TryGetValue(issueType, out var typeTracker))
            {
                return typeTracker.TotalIssueCount;
            }
            return 0;
        }

        /// <inheritdoc />
        public string GetIssueTypeCodes(string issueType)
        {
            if (issueTypeTrackers.TryGetValue(issueType, out var typeTracker))
            {
                return typeTracker.IssueCodes;
            }
            return string.Empty;
        }

        /// <inheritdoc />
        public string GetHighestSeverity(string issueType)
        {
            if (issueTypeTrackers.TryGetValue(issueType, out var typeTracker))
            {
                return typeTracker.HighestSeverity;
            }
            return string.Empty;
        }

        /// <inheritdoc />
        public int GetIssueSubTypeCount(string issueType, string issueSubType)
        {
            // A sub-type count is only available when the tracker also implements
            // IIssueTypeWithSubTypesTracker; any other tracker yields 0.
            return issueTypeTrackers.TryGetValue(issueType,out var typeTracker) 
                && typeTracker is IIssueTypeWithSubTypesTracker typeTrackerWithSubType ? typeTrackerWithSubType.GetSubTypeCount(issueSubType) : 0;
        }

        /// <inheritdoc />
        public int GetTotalIssuesCount()
        {
            return issueTypeTrackers.Keys.Sum(issueTypeTrackerKey => issueTypeTrackers[issueTypeTrackerKey].TotalIssueCount);

        }

        /// <inheritdoc />
        public string GetTotalIssueCodes()
        {
            // IsNullOrWhiteSpace already covers empty strings, so a tracker with blank codes adds
            // nothing, and no stray " | " separators appear in the joined result.
            var issueCodesCollection = issueTypeTrackers.Keys.Select(issueTypeTrackerKey => issueTypeTrackers[issueTypeTrackerKey].IssueCodes)
                .Where(issueCodes => !string.IsNullOrEmpty(issueCodes) && !string.IsNullOrWhiteSpace(issueCodes));

            return string.Join(" | ", issueCodesCollection);
        }

        /// <inheritdoc />
        public int GetIssueCodeCount(string issueCode)
        {
            // The code's own prefix selects the tracker, so the caller does not pass a type; an
            // unknown prefix gives 0.
            var issuePrefix = issueCode.GetIssuePrefix();
            return issueTypeTrackers.TryGetValue(issuePrefix, out var issueTracker)
                ? issueTracker.GetIssueCount(issueCode)
                : 0;
        }

        /// <inheritdoc />
        public IDictionary<string, int> GetAllIssueCountsByCode()
        {
            // Keys are compared case-insensitively: "ab-1" with 2 in one tracker and "AB-1" with 3
            // in another merge into one entry of 5, keyed by whichever spelling was added first.
            var aggregatedIssues = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

            foreach (var tracker in issueTypeTrackers.Values)
            {
                foreach (var (issueCode,issueCount) in tracker.GetIssueCountsByCode())
                {
                    if (!aggregatedIssues.TryAdd(issueCode, issueCount))
                    {
                        aggregatedIssues[issueCode] += issueCount;
                    }
                }
            }

            return aggregatedIssues;
        }

        /// <inheritdoc />
        public double GetOverallIssueEffort()
        {
            // The sum starts at 0.0, so having no trackers yields 0.
            return issueTypeTrackers.Aggregate(0.0, (currentResult, issueTypeTracker) => currentResult + issueTypeTracker.Value.GetIssueEffort());
        }
    }
}
