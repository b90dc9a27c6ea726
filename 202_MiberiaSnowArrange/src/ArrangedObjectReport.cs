/*
 * Writes one CSV row per arranged element, in a fixed column layout. Most status columns hold
 * fixed values or are left empty. Text fields are quoted through Csv, and the writer is closed
 * when the rows are done.
 */
using System.Collections.Concurrent;

namespace Miberia.Snow.Arrange;

public class ArrangedObjectReport(string path, string executionTimestamp) : ArrangeReport(nameof(ArrangeReport), path, executionTimestamp)
{
    private static readonly string[] ReportHeaders = ["OBJECT_TYPE", " DATABASE_NAME", "SCHEMA_NAME", "OBJECT_NAME", "RELATIVE_PATH", "EXTENSION", "TECHNOLOGY", "STATUS", "ISBINARY", "CONTENT_TYPE", "CONTENT_LINES", "COMMENT_LINES", "BLANK_LINES", "SIZE", "MANUAL_EFFORT", "AUTOMATIC_EFFORT", "PRIORITY", "ID", "CONVERSION_SCOPE", "CONVERSION_STATUS", "CONVERSION_DATE", "ASSIGNED_TO", "TESTING_STATUS", "TESTING_DATE", "RETESTING_DATE", "DELIVERY_DATE", "NOTES", "ERROR_TYPE", "ERROR_MESSAGE", "DUPLICATES"];

    /// <summary>
    /// Quotes a value only when it holds a comma, quote or line break, doubling any inner quotes.
    /// Example: a"b becomes "a""b". Null becomes an empty field.
    /// </summary>
    internal static string Csv(object? value)
    {
        var text = value?.ToString() ?? string.Empty;
        return text.IndexOfAny([',', '"', '\r', '\n']) >= 0 ? "\"" + text.Replace("\"", "\"\"") + "\"" : text;
    }

    public override void GenerateReport(ConcurrentDictionary<string, ArrangedElement> arrangedElements)
    {
        Report.WriteLine(string.Join(",", ReportHeaders));
        foreach (var arrangedElement in arrangedElements.Values)
        {
            const string Scope = "Code";
            // Example: database "db", type "Procedure", schema "dbo" and name "P" give the ID
            // "db.Procedure.dbo.P".
            var database = arrangedElement.Database.Length > 0 ? arrangedElement.Database + "." : string.Empty;
            var uniqueObjName = $"{database}{arrangedElement.ObjectType}.{arrangedElement.Schema}.{arrangedElement.ObjectName}";
            // Fields in order: OBJECT_TYPE through RELATIVE_PATH, then EXTENSION "sql", TECHNOLOGY
            // "SQL", STATUS "OK", ISBINARY "FALSE", CONTENT_TYPE "Code" and CONTENT_LINES Loc. Six
            // empty columns come next, then ID, CONVERSION_SCOPE "Needed", CONVERSION_STATUS
            // "Open", TESTING_STATUS "Open", and DUPLICATES last.
            Report.WriteLine($"{Csv(arrangedElement.ObjectType)},{Csv(arrangedElement.Database)},{Csv(arrangedElement.Schema)},{Csv(arrangedElement.ObjectName)},{Csv(arrangedElement.Destination)},sql,SQL,OK,FALSE,{Scope},{arrangedElement.Loc},,,,,,,{Csv(uniqueObjName)},Needed,Open,,,Open,,,,,,,{arrangedElement.Duplicated}");
        }

        Report.Close();
    }
}
