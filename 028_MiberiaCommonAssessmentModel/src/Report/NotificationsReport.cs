/*
 * Builds a notifications report. Each raw notification entry is looked up by code in a dictionary
 * of definitions. Its arguments are formatted into the definition's message text, and the
 * resulting rows are written with CsvObjectWriter through a pluggable converter. Entries whose
 * code has no definition are dropped from the report.
 */
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Report
{
    /// <summary>
    /// An immutable report row: file, project, line and column stay null when the source
    /// notification has none.
    /// </summary>
    public class NotificationReportEntry
    {
        public NotificationReportEntry(string code, string message, string severity, string? file = null, string? project = null, int? line = null, int? column = null)
        {
            Code = code;
            Message = message;
            Severity = severity;
            File = file;
            Project = project;
            Line = line;
            Column = column;
        }
        public string Code { get; }
        public string Message { get; }
        public string Severity { get; }
        public string? File { get; }
        public string? Project { get; }
        public int? Line { get; }
        public int? Column { get; }
    }
    /// <summary>
    /// When no converter is given, NotificationReportCsvConverter decides the output columns.
    /// </summary>
    internal class NotificationsReport(IEnumerable<NotificationDefinition> notificationDefinitions, ITableRecordConverter<NotificationReportEntry>? converter = null)
    {
        private readonly ITableRecordConverter<NotificationReportEntry> converter = converter ?? new NotificationReportCsvConverter();
        /// <summary>
        /// ToDictionary throws ArgumentException when two definitions share a code, so the
        /// definition list must have unique codes.
        /// </summary>
        private readonly IDictionary<string, NotificationDefinition> notificationDefinitions = notificationDefinitions.ToDictionary(n => n.Code, n => n);

        public void GenerateReport(IEnumerable<NotificationEntry> entries, string outputFile)
        {
            var reportNotifications = new List<NotificationReportEntry>();
            foreach (var notificationEntry in entries)
            {
                // A notification whose code is not among the definitions is skipped without any
                // error.
                if (notificationDefinitions.TryGetValue(notificationEntry.Code, out NotificationDefinition? notificationDefinition))
                {
                    reportNotifications.Add(CreateNotification(notificationDefinition, notificationEntry));
                }
            }
            CsvObjectWriter<NotificationReportEntry>.WriteAll(outputFile, converter, reportNotifications);
        }
        /// <summary>
        /// Severity comes from the definition, while location fields come from the entry.
        /// </summary>
        internal NotificationReportEntry CreateNotification(NotificationDefinition notificationDefinition, NotificationEntry notificationEntry)
        {
            string message;
            try
            {
                // If the format fails, the raw template is kept with the arguments appended. For
                // example, "Missing {0} in {1}" with args ["X"] throws FormatException and gives
                // "Missing {0} in {1}: X".
                message = string.Format(notificationDefinition.Message, notificationEntry.Args);
            }
            catch (Exception)
            {
                message = notificationDefinition.Message + ": " + string.Join(",", notificationEntry.Args);
            }
            return new NotificationReportEntry(notificationDefinition.Code,
                message,
                notificationDefinition.Severity,
                notificationEntry.FileId,
                notificationEntry.ProjectId,
                notificationEntry.Line,
                notificationEntry.Column);
        }
    }
}
