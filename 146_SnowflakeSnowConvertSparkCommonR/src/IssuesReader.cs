/*
 * Loads issues for reporting by reading notifications from a code model and mapping each one to a
 * SparkSnowConvertIssue. GetIssues loads lazily and caches the list, and it can narrow the list to
 * Snowpark Connect related issues. SetIssuesList can fill the cache directly, and GetIssues then
 * returns that list without reading anything.
 */
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

namespace Snowflake.SnowConvert.SparkCommon.Reports
{
    public class IssuesReader
    {
        private IList<SparkSnowConvertIssue>? issues;
        private const string SnowparkConnectPythonIssuePrefix = "SPRKCNTPY";
        private const string SnowparkConnectScalaIssuePrefix = "SPRKCNTSCL";
        private const string DbUtilsIssuePrefix = "SPRKDBX";
        public IssuesReader(ICodeModelReader codeModelReader, ICodeModelWriter codeModelWriter)
        {
            CodeModelReader = codeModelReader;
            CodeModelWriter = codeModelWriter;
        }
        public ICodeModelReader? CodeModelReader { get; set; }
        public ICodeModelWriter? CodeModelWriter { get; set; }
        /// <summary>
        /// Only the first call that finds the cache empty disposes the writer, reads the
        /// notifications and applies the filter flag. Later calls return the cached list, whatever
        /// flag they pass.
        /// </summary>
        public IList<SparkSnowConvertIssue> GetIssues(bool shouldFilterSnowparkConnectIssues = false)
        {
            if (issues == null)
            {
                CodeModelWriter!.Dispose();
                var environmentIssues = CodeModelReader!.ReadNotifications().ToList();
                SetIssuesList(environmentIssues);

                if (shouldFilterSnowparkConnectIssues)
                {
                    issues = issues?.Where(IsSnowparkConnectIssue).ToList();
                }
            }

            return issues;
        }
        public void SetIssuesList(IEnumerable<NotificationEntry> notificationEntries)
        {
            issues = ConvertNotifications(notificationEntries);
        }
        private IList<SparkSnowConvertIssue> ConvertNotifications(IEnumerable<NotificationEntry>? notificationEntries)
        {
            // Copies code, args, file id, project id, line and column from each notification.
            return notificationEntries.ToList().ConvertAll(x => new SparkSnowConvertIssue(x.Code, x.Args, x.FileId, x.ProjectId, x.Line, x.Column));
        }

        private bool IsSnowparkConnectIssue(SparkSnowConvertIssue issue)
        {
            // Keeps the three prefixed code families and also every parse error, whatever its
            // code.
            return issue.Code.StartsWith(DbUtilsIssuePrefix) ||
                issue.Code.StartsWith(SnowparkConnectPythonIssuePrefix) ||
                issue.Code.StartsWith(SnowparkConnectScalaIssuePrefix) ||
                issue.Category.Equals(IssueCategory.ParseError);
        }
    }
}
