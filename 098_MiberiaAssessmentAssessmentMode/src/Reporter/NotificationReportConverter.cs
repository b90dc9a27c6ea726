/*
 * Maps notification entries to and from seven-column string rows whose positions match
 * ColumnNames, with an optional filter that suppresses entries on output.
 */
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Common.AssessmentModel.Report;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Assessment.AssessmentMode.Reporter
{
    public class NotificationReportConverter : ITableRecordConverter<NotificationReportEntry>
    {
        public bool UseHeader { get; set; } = true;

        public string[] ColumnNames { get; set; } =
        {
            "Code", "Message", "Severity", "File", "Project", "Line", "Column"
        };

        private readonly NotificationFilter filter;

        public NotificationReportConverter(NotificationFilter filter)
        {
            this.filter = filter;
        }

        public string[] ObjectToStringArray(NotificationReportEntry obj)
        {
            // A filter that returns true marks the entry as excluded, and null is returned in
            // place of a row.
            if (filter is not null && filter(obj))
                return null!;

            return new string[] { obj.Code, obj.Message, obj.Severity, obj.File, obj.Project, obj.Line.ToString(), obj.Column.ToString() };
        }

        /// <summary>
        /// Columns 5 and 6 go through Convert.ToInt32, so a non-numeric Line or Column value throws
        /// a FormatException.
        /// </summary>
        public NotificationReportEntry StringArrayToObject(string[] value) => new(value[0], value[1], value[2], value[3], value[4], Convert.ToInt32(value[5]), Convert.ToInt32(value[6]));
    }
}
