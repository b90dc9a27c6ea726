/*
 * Reports embedded code units. It takes the top-level report logic from
 * AssessmentTopLevelCalculator and narrows it to entries whose NestingLevel detail is "2". The
 * class is exported both as a dynamic calculator and as the top-level calculator under the
 * "Embedded" contract name. Columns fixes the names and order of the report columns.
 */
namespace Miberia.Snow.Assessment;

using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.ComponentModel.Composition;

/// <summary>
/// The two exports let one class be found as a dynamic calculator and, by the "Embedded" name, as a
/// top-level calculator.
/// </summary>
[Export(typeof(IAssessmentDynamicCalculator))]
[Export("Embedded", typeof(IAssessmentTopLevelCalculator))]
public class AssessmentEmbeddedCodeUnitCalculator : AssessmentTopLevelCalculator<EmbeddedCodeUnitReportItem>
{

    /// <summary>
    /// Compared as text with the NestingLevel detail, so a value such as "02" does not match.
    /// </summary>
    private const string TopLevelNesting = "2";

    [ImportingConstructor]
    public AssessmentEmbeddedCodeUnitCalculator(
        IPercentageCalculator conversionRateCalculator,
        ILocationService locationService,
        IEwiInformationService ewiInformation,
        IAssessmentConfigurationProvider configurationProvider,
        IObjectNameConfiguration objectNameConfiguration,
        ISqlCodeUnitIssueTrackerFactory codeUnitIssueTrackerFactory,
        IDependencyGraph dependencyGraph,
        IMigrationDataService migrationDataService
        ) : base(conversionRateCalculator, locationService, configurationProvider, objectNameConfiguration, codeUnitIssueTrackerFactory, dependencyGraph, migrationDataService)
    {
    }

    /// <summary>
    /// Yields the column names in a fixed order, recreated on each enumeration.
    /// </summary>
    public override IEnumerable<string> Columns
    {
        get
        {
            yield return "PartitionKey";
            yield return "FileType";
            yield return "ParentCategory";
            yield return "ParentID";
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
            yield return "ConversionStatus";
            yield return "LoCConversionPercentage";
            yield return "ObjectCategory";
            yield return "NestingLevel";
            yield return "DeploymentOrder";
        }
    }

    public override ReportKind Kind => ReportKind.EmbeddedCodeUnits;
    public override TopLevelCategory Category => TopLevelCategory.Embedded;

    protected override bool IsValidTopLevel(IDetailedConversionEntry detailedConversionEntry)
    {
        // An entry counts only if the base test passes and its details hold NestingLevel equal to
        // "2". A missing key fails the test through TryGetValue rather than throwing.
        return base.IsValidTopLevel(detailedConversionEntry) && detailedConversionEntry.AdditionalDetails.TryGetValue("NestingLevel", out var nestingLevel) && nestingLevel == TopLevelNesting;
    }
}
