/*
 * Writes report files from one code model's data through the ICodeModelReader. The AST conversion
 * variants differ only in the row converter passed to AstConversionReport. The notification report
 * pairs the stored notifications with the caller's definitions. Both reports are skipped, and no
 * file is written, when the source table has no rows.
 */
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Report
{
    public class ReportGenerator(ICodeModelReader codeModelReader)
    {
        private readonly ICodeModelReader reader = codeModelReader;

        /// <summary>
        /// Passing no converter leaves the row layout to AstConversionReport's own default.
        /// </summary>
        public void GenerateAstConversionReport_Both(string outputPath)
        {
            GenerateAstConversionRatesReport(outputPath);
        }

        public void GenerateAstConversionReport_Exclusive(string outputPath)
        {
            GenerateAstConversionRatesReport(outputPath, new AstConversionReportExclusiveConverter());
        }

        public void GenerateAstConversionReport_Accumulated(string outputPath)
        {
            GenerateAstConversionRatesReport(outputPath, new AstConversionReportAccumulatedConverter());
        }

        public void GenerateAstConversionReport_Custom(string outputPath, ITableRecordConverter<AstConversionRateReportEntry> converter)
        {
            GenerateAstConversionRatesReport(outputPath, converter);
        }

        public void GenerateNotificationsReport(string outputPath, IEnumerable<NotificationDefinition> definitions, ITableRecordConverter<NotificationReportEntry>? converter = null)
        {
            var notificationsReport = new NotificationsReport(definitions, converter);
            var notifications = reader.ReadNotifications();
            // Any() checks for rows before writing, so a code model with no notifications produces
            // no output file at all.
            if (notifications.Any())
            {
                notificationsReport.GenerateReport(notifications, outputPath);
            }
        }

        /// <summary>
        /// The shared path for every AST conversion variant. A null converter is forwarded as is,
        /// and an empty conversion table writes nothing.
        /// </summary>
        private void GenerateAstConversionRatesReport(string outputPath, ITableRecordConverter<AstConversionRateReportEntry>? converter = null)
        {
            var report = new AstConversionReport(converter);
            var conversions = reader.ReadAstConversions();
            if (conversions.Any())
            {
                report.GenerateReport(conversions, outputPath);
            }
        }
    }
}
