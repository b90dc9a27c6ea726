/*
 * Get-only record of one package body object: its object and code conversion rates, lines of code,
 * total object quantity and parsing EWI count. Each value is set once by the constructor in
 * parameter order, and the obj argument becomes Object.
 */
namespace Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;

public class PackageBodyRow
{
    public string Object { get; }
    public double ObjectConversionRate { get; }
    public double CodeConversionRate { get; }
    public int LinesOfCode { get; }
    public int TotalObjectQuantity { get; }
    public int ParsingEWIs { get; }

    public PackageBodyRow(
        string obj,
        double objectConversionRate,
        double codeConversionRate,
        int linesOfCode,
        int totalObjectQuantity,
        int parsingEWIs
    )
    {
        Object = obj;
        ObjectConversionRate = objectConversionRate;
        CodeConversionRate = codeConversionRate;
        LinesOfCode = linesOfCode;
        TotalObjectQuantity = totalObjectQuantity;
        ParsingEWIs = parsingEWIs;
    }
}
