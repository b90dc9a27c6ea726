/*
 * Reports the start and end of each report generation step through an optional progress descriptor
 * and an optional logger. Both are settable properties, and every call goes through
 * null-conditional access, so a notification with either one unset simply does nothing for that
 * part. Callers invoke the methods in the order of their own work, because nothing here enforces a
 * sequence.
 */
using Microsoft.Extensions.Logging;
using Miberia.Common.Utils.Progress;
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;

namespace Snowflake.SnowConvert.SparkCommon.Reports
{
    public class AssessmentManager
    {
        /// <summary>
        /// Only the overall start and finish notifications update this descriptor, setting it to
        /// Running and then Finish.
        /// </summary>
        public SingleProgressDescriptor? WriteProgressDescriptor { get; set; }
        public ILogger? Logger { get; set; }

        public void NotifyReportsGenerationStart()
        {
            WriteProgressDescriptor?.UpdateState(ProgressStatus.Running);
            // Indent level 2 marks the outermost step. The docx and json messages use 3 and the
            // writing messages use 4, so the log reads as a nested outline.
            Logger?.LogInformation(ILoggerScope.IndentMessage(2, "Reports generation: STARTED"));
        }

        public void NotifyReportsGenerationFinish()
        {
            WriteProgressDescriptor?.UpdateState(ProgressStatus.Finish);
            Logger?.LogInformation(ILoggerScope.IndentMessage(2, "Reports generation: COMPLETED"));
        }

        /// <summary>
        /// This only writes to the log. Unlike the overall notifications, it leaves the progress
        /// state unchanged.
        /// </summary>
        public void NotifyAssessmentDocxReportGenerationStart()
        {
            Logger?.LogInformation(
                ILoggerScope.IndentMessage(3, "Starting the assessment docx report generation"));
        }

        public void NotifyAssessmentJsonReportGenerationStart()
        {
            Logger?.LogInformation(
                ILoggerScope.IndentMessage(3, "Starting the assessment json report generation"));
        }

        public void NotifyAssessmentDocxReportGenerationFinish()
        {
            Logger?.LogInformation(
                ILoggerScope.IndentMessage(3, "Finished the assessment docx report generation"));
        }

        public void NotifyAssessmentJsonReportGenerationFinish()
        {
            Logger?.LogInformation(
                ILoggerScope.IndentMessage(3, "Finished the assessment json report generation"));
        }

        public void NotifyAssessmentDocxReportGenerationWriting()
        {
            Logger?.LogInformation(ILoggerScope.IndentMessage(4, "Writing the assessment docx report"));
        }

        public void NotifyAssessmentJsonReportGenerationWriting()
        {
            Logger?.LogInformation(ILoggerScope.IndentMessage(4, "Writing the assessment json report"));
        }
    }
}
