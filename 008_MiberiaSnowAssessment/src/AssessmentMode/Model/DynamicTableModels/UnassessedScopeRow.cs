/*
 * Get-only row that holds one unassessed object type with its object count and lines of code;
 * DynamicTablesGenerator passes -1 for any count it cannot read.
 */
using CsvHelper.Configuration.Attributes;

namespace Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;

public class UnassessedScopeRow
{
    public UnassessedScopeRow(string type, int numberOfObjects, int linesOfCode)
    {
        Type = type;
        NumberOfObjects = numberOfObjects;
        LinesOfCode = linesOfCode;
    }

    public string Type { get; }
    public int NumberOfObjects { get; }
    public int LinesOfCode { get; }
}
