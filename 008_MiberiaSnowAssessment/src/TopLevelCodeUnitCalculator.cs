/*
 * Defines the top-level code unit report on top of the generic top-level calculator, with
 * TopLevelCodeUnitReportItem as the row type. It supplies the column names, the report kind and
 * the Unit category. It narrows the base class's top-level check so that only entries whose
 * AdditionalDetails hold a NestingLevel of exactly "1" qualify. The class is exported twice: under
 * the contract name "Unit" as a top-level calculator, and as a dynamic calculator. The constructor
 * only passes its dependencies to the base class and keeps none of them itself.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment;

[Export("Unit", typeof(IAssessmentTopLevelCalculator))]
[Export(typeof(IAssessmentDynamicCalculator))]
public class TopLevelCodeUnitCalculator : AssessmentTopLevelCalculator<TopLevelCodeUnitReportItem>
{
    /// <summary>
    /// Compared as a string with the NestingLevel stored in AdditionalDetails, so values such as
    /// "01" or " 1" do not match.
    /// </summary>
    private const string TopLevelNesting = "1";

    /// <summary>
    /// An iterator that yields the 32 column names in a fixed order each time it is enumerated.
    /// Adding, removing or reordering a line changes the column list this property exposes.
    /// </summary>
    public override IEnumerable<string> Columns
    {
        get
        {
            yield return "PartitionKey";
            yield return "FileType";
            yield return "CodeUnitCategory";
            yield return "CodeUnit";
            yield return "SnowflakeCodeUnit";
            yield return "SourceDatabase";
            yield return "SourceSchema";
            yield return "CodeUnitName";
            yield return "CodeUnitId";
            yield return "SnowflakeDatabase";
            yield return "SnowflakeSchema";
            yield return "SnowflakeName";
            yield return "SnowflakeBaseName";
            yield return "FileName";
            yield return "LineNumber";
            yield return "LinesOfCode";
            yield return "EwiCount";
            yield return "NorvevexCount";
            yield return "PrfCount";
            yield return "HighestEWISeverity";
            yield return "UDFsUsed";
            yield return "EwiCodes";
            yield return "NorvevexCodes";
            yield return "PrfCodes";
            yield return "IssueCountsByCode";
            yield return "ConversionStatus";
            yield return "LoCConversionPercentage";
            yield return "ObjectCategory";
            yield return "NestingLevel";
            yield return "DeploymentOrder";
            yield return "SourceLanguage";
            yield return "MigrationId";
        }
    }

    /// <summary>
    /// Identifies this calculator's output as the top-level code units report.
    /// </summary>
    public override ReportKind Kind => ReportKind.TopLevelCodeUnits;

    /// <summary>
    /// Matches the "Unit" contract name used in the export above.
    /// </summary>
    public override TopLevelCategory Category => TopLevelCategory.Unit;

    /// <summary>
    /// Initializes a new instance of the <see cref="TopLevelCodeUnitCalculator"/> class.
    /// </summary>
    /// <param name="conversionRateCalculator">The conversion rate calculator instance.</param>
    /// <param name="locationService">The location service instance.</param>
    /// <param name="ewiInformation">The EWI information service instance.</param>
    /// <param name="configurationProvider">The assessment configuration provider instance.</param>
    /// <param name="objectNameConfiguration">The object name configuration instance.</param>
    /// <param name="codeUnitIssueTrackerFactory">The issue tracker factory instance.</param>
    [ImportingConstructor]
    public TopLevelCodeUnitCalculator(
        IPercentageCalculator conversionRateCalculator,
        ILocationService locationService,
        IEwiInformationService ewiInformation,
        IAssessmentConfigurationProvider configurationProvider,
        IObjectNameConfiguration objectNameConfiguration,
        ISqlCodeUnitIssueTrackerFactory codeUnitIssueTrackerFactory,
        IDependencyGraph dependencyGraph,
        IMigrationDataService migrationDataService)
        : base(conversionRateCalculator, locationService, configurationProvider, objectNameConfiguration, codeUnitIssueTrackerFactory, dependencyGraph, migrationDataService) { }

    /// <summary>
    /// The base check runs first and the nesting check only runs if it passes. An entry with no
    /// NestingLevel key is rejected, and so is a nested entry such as one with "2".
    /// </summary>
    protected override bool IsValidTopLevel(IDetailedConversionEntry detailedConversionEntry)
        => base.IsValidTopLevel(detailedConversionEntry)
           && detailedConversionEntry.AdditionalDetails.TryGetValue("NestingLevel", out var nestingLevel)
           && nestingLevel == TopLevelNesting;
}
