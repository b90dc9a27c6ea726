/*
 * Exports the DataStage variant of the ETL assessment reports service under the
 * DATASTAGE_REPORTS_SERVICE contract name. All injected services are passed through to the base
 * class. Its only override creates the DataStage-specific per-file builder,
 * DsxEtlAssesmentBuilderForFile.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.ETLReplatform;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Services;

[Export("DATASTAGE_REPORTS_SERVICE", typeof(IEtlAssessmentReportsService))]
public class DataStageReportsService : EtlAssessmentReportsService
{
    [ImportingConstructor]
    public DataStageReportsService(IEtlReplatformIssueCalculator issueCalculator,
                                   IEtlReplatformCalculator replatformCalculator,
                                   IEwiInformationService ewiInformationService,
                                   IFileSystemService fileSystemService,
                                   IMigrationDataService migrationDataService) : base(
        issueCalculator, replatformCalculator, ewiInformationService, fileSystemService, migrationDataService)
    { }

    public override IEtlAssessmentBuilderForFile CreateForFile(string fileName, EtlTechnology technologyId)
    {
        // The file name is stored relative to the replatform input path. The session id, migration
        // id and calculators are taken from the base class fields.
        return new DsxEtlAssesmentBuilderForFile(
            fileSystemService.GetRelativePath(replatformInputPath, fileName),
            technologyId,
            sessionId,
            migrationId,
            ewiInformationService,
            issueCalculator,
            replatformCalculator);
    }
}
