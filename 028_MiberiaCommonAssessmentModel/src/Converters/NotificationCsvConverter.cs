/*
 * Writes notifications as six-cell rows and reads them back. The argument cell is split on '¢'
 * into a string array, and line and column text become nullable integers, so a missing line or
 * column written as null comes back as null.
 */
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Converters;

internal class NotificationCsvConverter : ITableRecordConverter<NotificationEntry>
{
    public string[] ObjectToStringArray(NotificationEntry obj)
    {
        return
        [
            obj.Code,
            obj.NotificationArgs,
            obj.FileId,
            obj.ProjectId,
            obj.Line?.ToString(),
            obj.Column?.ToString(),
        ];
    }

    public NotificationEntry StringArrayToObject(string[] value)
    {
        // The ProjectId cell (index 3) is passed to the constructor ahead of the FileId cell
        // (index 2).
        return new NotificationEntry(
            value[0],
            SplitArgs(value[1], '¢'),
            value[3],
            value[2],
            TryParseToNullableInt(value[4]),
            TryParseToNullableInt(value[5])
        );
    }

    /// <summary>
    /// A cell without '¢' yields a one-element array, and an empty cell yields one empty string.
    /// </summary>
    private string[] SplitArgs(string args, char separator)
    {
        return args.Split(separator);
    }

    /// <summary>
    /// Any text that int.TryParse rejects becomes null. For example, "12" gives 12, while "" or "x"
    /// gives null.
    /// </summary>
    private int? TryParseToNullableInt(string value)
    {
        return int.TryParse(value, out var nr)
            ? nr
            : null;
    }

    public bool UseHeader { get; set; } = true;

    public string[] ColumnNames { get; set; } =
    [
        "Code",
        "NotificationArgs",
        "FileId",
        "ProjectId",
        "Line",
        "Column"
    ];
}
