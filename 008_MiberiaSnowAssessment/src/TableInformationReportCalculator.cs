/*
 * Produces the rows of the table properties report. It takes the model's detailed entries with
 * additional details and keeps only top-level CREATE TABLE and CREATE EXTERNAL TABLE statements at
 * nesting level one. Each kept entry becomes a row through the base class's CreateTopLevelItem.
 * Export registers the class with MEF as a dynamic assessment calculator.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Issues;
using Miberia.Snow.TopLevelObjects;

namespace Miberia.Snow.Assessment;

[Export(typeof(IAssessmentDynamicCalculator))]
public class TableInformationReportCalculator : AssessmentTopLevelCalculator<TableInformationReportItem>
{
    /// <summary>
    /// Compared as text against the NestingLevel detail, so only an exact "1" passes.
    /// </summary>
    const string TopLevelNesting = "1";
    /// <summary>
    /// Matched against GrammarElement with the set's default case-sensitive comparer, so case or
    /// spelling variants are left out.
    /// </summary>
    readonly HashSet<string> validElementsList = new()
    {
        "CREATE TABLE",
        "CREATE EXTERNAL TABLE"
    };

    [ImportingConstructor]
    public TableInformationReportCalculator(IPercentageCalculator conversionRateCalculator, ILocationService locationService, IEwiInformationService ewiInformation, IAssessmentConfigurationProvider configurationProvider, IObjectNameConfiguration objectNameConfiguration, ISqlCodeUnitIssueTrackerFactory codeUnitIssueTrackerFactory, IDependencyGraph dependencyGraph, IMigrationDataService migrationDataService)
        : base(conversionRateCalculator, locationService, configurationProvider, objectNameConfiguration, codeUnitIssueTrackerFactory, dependencyGraph, migrationDataService)
    {
    }

    /// <summary>
    /// Lists the row columns in the same order as the item's ReportColumn indexes 0 to 6.
    /// </summary>
    public override IEnumerable<string> Columns
    {
        get
        {
            yield return nameof(TableInformationReportItem.CodeUnit);
            yield return nameof(TableInformationReportItem.SourceDatabase);
            yield return nameof(TableInformationReportItem.SourceSchema);
            yield return nameof(TableInformationReportItem.SourceName);
            yield return nameof(TableInformationReportItem.StoredAs);
            yield return nameof(TableInformationReportItem.Location);
            yield return nameof(TableInformationReportItem.FileName);
        }
    }

    public override ReportKind Kind => ReportKind.SQLTableProperties;

    public override TopLevelCategory Category => TopLevelCategory.Unit;

    /// <summary>
    /// Deferred: filtering and row creation run only when the result is enumerated, and the
    /// top-level check runs before the element check.
    /// </summary>
    public override IEnumerable<IReportField> EnumerateRows(IAssessmentModeModel model)
        => model
            .GetDetailedEntriesWithAdditionalDetails()
            .Where(item => IsValidTopLevel(item) && IsValidElement(item))
            .Select(item => CreateTopLevelItem(model, item));

    /// <summary>
    /// An entry without a NestingLevel detail is rejected.
    /// </summary>
    protected override bool IsValidTopLevel(IDetailedConversionEntry detailedConversionEntry)
    {
        return base.IsValidTopLevel(detailedConversionEntry) &&
            detailedConversionEntry.AdditionalDetails.TryGetValue("NestingLevel", out var nestingLevel) &&
            nestingLevel == TopLevelNesting;
    }

    bool IsValidElement(IDetailedConversionEntry detailedConversionEntry) =>
        validElementsList.Contains(detailedConversionEntry.GrammarElement);
}
