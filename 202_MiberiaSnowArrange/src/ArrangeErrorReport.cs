/*
 * Writes a CSV of the elements whose arranging produced errors: source file, destination, error
 * count and the error texts. Elements without errors are skipped, and the writer is closed at the
 * end, so each instance can write only one report.
 */
using System.Collections.Concurrent;
using System.Linq;

namespace Miberia.Snow.Arrange;

public class ArrangeErrorReport(string path, string executionTimestamp) : ArrangeReport("ArrangeErrors", path, executionTimestamp)
{
    private static readonly string[] ReportHeaders = ["FILE_NAME", "EXTRACTED", "COUNT", "ERRORS"];

    public override void GenerateReport(ConcurrentDictionary<string, ArrangedElement> arrangedElements)
    {
        Report.WriteLine(string.Join(",", ReportHeaders));
        foreach (var element in arrangedElements)
        {
            if (element.Value.Errors.Count != 0)
            {
                // Commas inside an error become semicolons, so each error fills exactly one column
                // after COUNT. For example, errors "x, y" and "z" give "x; y,z".
                var inOnlyOneLine = string.Join(",", element.Value.Errors.Select(x => x.Replace(",", ";")));
                Report.WriteLine($"{ArrangedObjectReport.Csv(element.Value.Source)},{ArrangedObjectReport.Csv(element.Value.Destination)},{element.Value.Errors.Count},{inOnlyOneLine}");
            }
        }

        Report.Close();
    }
}
