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
            // Line and column are written as text and must parse as integers when read back.
            return new string?[] { obj.Code, obj.Message, obj.Severity, obj.File, obj.Project, obj.Line.ToString(), obj.Column.ToString() };
        }

        public NotificationReportEntry? StringArrayToObject(string?[] value)
        {
            // Convert.ToInt32 turns a null cell into 0 but throws on non-numeric text.
            return new NotificationReportEntry(value[0], value[1], value[2], value[3], value[4],
                                               Convert.ToInt32(value[5]), Convert.ToInt32(value[6]));
        }
    }
}
