/*
 * Reports service exported under the INFORMATICA_POWERCENTER_REPORTS_SERVICE contract name. It
 * differs from its base only in the per-file builder it creates, an
 * InfEtlAssessmentBuilderForFile. Calculators, the EWI service and the session and migration
 * identifiers all come from base-class state and are passed straight through.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.ETLReplatform;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

[Export("INFORMATICA_POWERCENTER_REPORTS_SERVICE", typeof(IEtlAssessmentReportsService))]
public class InfPcEtlAssessmentReportsService : EtlAssessmentReportsService
{
    [ImportingConstructor]
    public InfPcEtlAssessmentReportsService(
        IEtlReplatformIssueCalculator issueCalculator,
        IEtlReplatformCalculator replatformCalculator,
        IEwiInformationService ewiInformationService,
        IFileSystemService fileSystemService,
        IMigrationDataService migrationDataService)
        : base(issueCalculator, replatformCalculator, ewiInformationService, fileSystemService, migrationDataService)
    {
    }


    /// <summary>
    /// The file name is made relative to replatformInputPath before it reaches the builder, which
    /// stores it as its current file name.
    /// </summary>
    public override IEtlAssessmentBuilderForFile CreateForFile(string fileName, EtlTechnology technologyId)
    {
        return new InfEtlAssessmentBuilderForFile(
            fileSystemService.GetRelativePath(replatformInputPath, fileName),
            technologyId,
            sessionId,
            migrationId,
            ewiInformationService,
            issueCalculator,
            replatformCalculator);
    }
}
