/*
 * Turns a set of SparkSnowConvertIssue values into an IssuesStats summary. ComputeIssuesStats
 * counts all issues and distinct codes for each of three categories and stores the counts as
 * strings. It also builds one UniqueIssueTableRow per code, whose description may be replaced by a
 * general one from IIssueResources. IssuesStats stays null until ComputeIssuesStats runs.
 */
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
using Snowflake.SnowConvert.SparkCommon.Issues;
using IssueCategory = Snowflake.SnowConvert.SparkCommon.Contracts.Issue.IssueCategory;

namespace Snowflake.SnowConvert.SparkCommon.Reports
{
    public class IssuesCalculator : IIssuesCalculator
    {
        public IssuesCalculator(IEnumerable<SparkSnowConvertIssue> issues, IIssueResources issueResources)
        {
            Issues = issues;
            IssueResources = issueResources;
        }

        public IEnumerable<SparkSnowConvertIssue> Issues { get; set; }
        public IIssueResources IssueResources { get; set; }

        public IssuesStats? IssuesStats { get; private set; }

        public void ComputeIssuesStats()
        {
            IssuesStats = new IssuesStats()
            {
                TotalWarnings = GetIssuesByCategoryCount(IssueCategory.Warning).ToString(),
                TotalConversionErrors = GetIssuesByCategoryCount(IssueCategory.ConversionError).ToString(),
                TotalParsingErrors = GetIssuesByCategoryCount(IssueCategory.ParseError).ToString(),
                TotalUniqueWarnings = GetUniqueIssuesByCategoryCount(IssueCategory.Warning).ToString(),
                TotalUniqueConversionErrors = GetUniqueIssuesByCategoryCount(IssueCategory.ConversionError).ToString(),
                TotalUniqueParsingErrors = GetUniqueIssuesByCategoryCount(IssueCategory.ParseError).ToString(),
                UniqueIssues = GetUniqueIssues()
            };
        }

        /// <summary>
        /// The count for each row covers every issue with that code, whatever its category.
        /// Example: codes A, B, A give rows A with 2 and B with 1, in order of first appearance.
        /// </summary>
        private IList<UniqueIssueTableRow> GetUniqueIssues()
        {
            var uniqueIssues = new List<UniqueIssueTableRow>();
            foreach (var issue in GetIssues())
            {
                var issuesCount = GetIssueCountByCode(issue.Code);
                var uniqueIssue = new UniqueIssueTableRow(issue, issuesCount);
                uniqueIssues.Add(uniqueIssue);
            }

            return uniqueIssues;
        }

        private List<SparkSnowConvertIssue> GetIssues()
        {
            // Keeps the first issue seen for each code and assigns it the description chosen by
            // GetGeneralDescription.
            var issues = Issues.GroupBy(x => x.Code).Select(g => g.First()).ToList();
            issues.ForEach(x => { x.Description = GetGeneralDescription(x.Code, x.Description); });

            return issues;
        }

        /// <summary>
        /// An unknown code keeps its own description, and so does a HasWorkaround type; any other
        /// known type uses the type's GeneralDescription.
        /// </summary>
        private string GetGeneralDescription(string code, string issueDescription)
        {
            var issueType = IssueResources.GetIssue(code);
            if (issueType == null)
            {
                return issueDescription;
            }

            var hasWarningIssueCategory = issueType.Type.Equals(IssueType.HasWorkaround);

            return hasWarningIssueCategory ? issueDescription : issueType.Type.GeneralDescription;
        }

        private int GetIssuesByCategoryCount(IssueCategory category)
        {
            return Issues.Count(x => x.Category == category);
        }

        /// <summary>
        /// Counts distinct codes within one category.
        /// </summary>
        private int GetUniqueIssuesByCategoryCount(IssueCategory category)
        {
            return Issues
                .Where(x => x.Category == category)
                .GroupBy(x => x.Code)
                .Select(g => g.First())
                .Count();
        }

        private int GetIssueCountByCode(string issueCode)
        {
            return Issues.Count(x => x.Code == issueCode);
        }
    }
}
