using Miberia.Common.Utils.CsvUtils;
using System;
namespace Miberia.Common.AssessmentModel.Report
{
    internal class NotificationReportCsvConverter : ITableRecordConverter<NotificationReportEntry>
    {
        public bool UseHeader { get; set; } = true;

        public string?[] ColumnNames { get; set; } =
        [
            "Code",
            "Message",
            "Severity",
            "File",
            "Project",
            "Line",
            "Column",
        ];

        public string?[]? ObjectToStringArray(NotificationReportEntry obj)
        {
            // Line and column are written as text; a null one is written as an empty cell.
            return new string?[] { obj.Code, obj.Message, obj.Severity, obj.File, obj.Project, obj.Line.ToString(), obj.Column.ToString() };
        }

        public NotificationReportEntry? StringArrayToObject(string?[] value)
        {
            // An empty or null cell means no value; any other text must be numeric.
            return new NotificationReportEntry(value[0], value[1], value[2], value[3], value[4],
                                               string.IsNullOrEmpty(value[5]) ? null : Convert.ToInt32(value[5]),
                                               string.IsNullOrEmpty(value[6]) ? null : Convert.ToInt32(value[6]));
        }
    }
}
