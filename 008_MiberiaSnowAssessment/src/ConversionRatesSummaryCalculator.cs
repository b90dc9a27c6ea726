using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.AssessmentMode.Model;
using Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;
using Miberia.Snow.Assessment.Readme;

namespace Miberia.Snow.Assessment;

/// <summary>
/// The ConversionRateSummaryCalculator class is a custom calculator of README tables for the Snow Assessment suite.
/// </summary>
[Export(typeof(IReadmeTableCalculator))]
public class ConversionRatesSummaryCalculator : BaseReadmeTableCalculator
{
    /// <summary>
    /// Table index for the ConversionRatesSummary table.
    /// </summary>
    public override int TableIndex => TemplateInformation.ConversionRatesSummaryTableIndex;

    private readonly IAssessmentOverallCodeUnitSummaryCalculator codeUnitsCalculator;
    private IEnumerable<ConversionRatesSummaryItem>? tableItems;

    /// <summary>
    /// Constructs ConversionRatesSummaryCalculator class.
    /// </summary>
    /// <param name="calculator">IAssessmentOverallCodeUnitSummaryCalculator to get number of files and objects.</param>
    /// <param name="configurationProvider">IAssessmentConfigurationProvider instance.</param>
    [ImportingConstructor]
    public ConversionRatesSummaryCalculator(IAssessmentOverallCodeUnitSummaryCalculator calculator, IAssessmentConfigurationProvider configurationProvider)
        : base(configurationProvider)
    {
        this.codeUnitsCalculator = calculator;
    }

    /// <summary>
    /// Get the table items.
    /// </summary>
    /// <param name="model">Model received from the assessment.</param>
    /// <returns>Items for the table.</returns>
    public override IEnumerable<IMarkdownTableItem> GetTableItems(IAssessmentModeModel model)
    {
        // The first call's rows are reused for every later model; there is no reset, so a
        // different model passed later still gets the first result.
        if (tableItems is not null)
        {
            return tableItems;
        }

        var codeUnitRows = codeUnitsCalculator.GetCodeUnitSummaries(model);

        // The query is deferred, so it runs again, and calls CreateTableItem again, each time the
        // cached sequence is enumerated.
        tableItems = codeUnitRows
            .Where(row => row.CodeUnitParentCategory != "OUT OF SCOPE")
            .OrderBy(row => row.CodeUnitParentCategory)
            .ThenBy(row => row.CodeUnit)
            .Select(CreateTableItem);

        return tableItems;
    }

    /// <summary>
    /// Each summary row maps one to one onto a table item; the fully converted rate is shown as the
    /// character conversion percentage.
    /// </summary>
    private ConversionRatesSummaryItem CreateTableItem(TopLevelCodeUnitRow codeUnitRows) => new()
    {
        CodeUnitCategory = codeUnitRows.CodeUnitParentCategory,
        CodeUnitName = codeUnitRows.CodeUnit,
        CharacterConversionPercentage = codeUnitRows.FullyConvertedCodeUnitsConversionRate,
        LoCConversionPercentage = codeUnitRows.LinesOfCodeConversionRate,
        TotalCodeUnits = codeUnitRows.TotalNumberOfCodeUnits,
        LinesOfCode = codeUnitRows.LinesOfCode,
        ParsingEwis = codeUnitRows.ParsingEWIs
    };
}
