/*
 * Get-only row describing one top-level code unit and its parent category. It holds two conversion
 * rates, the code unit count, lines of code, and parsing and other EWI counts, and GetAsList
 * flattens these into eight strings.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;

public class TopLevelCodeUnitRow : DocxRow
{
    public TopLevelCodeUnitRow(
        string parentCategory,
        string codeUnit,
        double fullyConvertedCodeUnitsConversionRate,
        double linesOfCodeConversionRate,
        int totalNumberOfCodeUnits,
        int linesOfCode,
        int parsingEwis,
        int otherEwis
        )
    {
        CodeUnitParentCategory = parentCategory;
        CodeUnit = codeUnit;
        FullyConvertedCodeUnitsConversionRate = fullyConvertedCodeUnitsConversionRate;
        LinesOfCodeConversionRate = linesOfCodeConversionRate;
        TotalNumberOfCodeUnits = totalNumberOfCodeUnits;
        LinesOfCode = linesOfCode;
        ParsingEWIs = parsingEwis;
        OtherEWIs = otherEwis;
    }

    public string CodeUnitParentCategory { get; }
    public string CodeUnit { get; }
    public double FullyConvertedCodeUnitsConversionRate { get; }
    public double LinesOfCodeConversionRate { get; }
    public int TotalNumberOfCodeUnits { get; }
    public int LinesOfCode { get; }
    public int ParsingEWIs { get; }
    public int OtherEWIs { get; }

    /// <summary>
    /// Values come out in constructor parameter order. The numbers use parameterless ToString, so
    /// the current culture formats the rates; for example, 0.5 becomes "0,5" under a comma-decimal
    /// culture.
    /// </summary>
    public override IList<string> GetAsList()
    {
        return new List<string>()
            {
                CodeUnitParentCategory,
                CodeUnit,
                FullyConvertedCodeUnitsConversionRate.ToString(),
                LinesOfCodeConversionRate.ToString(),
                TotalNumberOfCodeUnits.ToString(),
                LinesOfCode.ToString(),
                ParsingEWIs.ToString(),
                OtherEWIs.ToString()
            };
    }
}
