/*
 * Acts as the MEF-exported factory that hands out one assessment builder per input file. The
 * constructor reads the ETL input path, partition key and migration id from the migration data
 * service once. Every builder created afterwards shares those values along with the injected issue
 * calculator, replatform calculator and EWI information service.
 */
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.ETLReplatform;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// The export carries a contract name, so an importer must ask for that name together with the
/// interface type to receive this class.
/// </summary>
[Export("SSIS_REPORTS_SERVICE", typeof(IEtlAssessmentReportsService))]
public class EtlAssessmentReportsService : IEtlAssessmentReportsService
{
    protected IEtlReplatformIssueCalculator issueCalculator;
    protected IEtlReplatformCalculator replatformCalculator;
    protected IEwiInformationService ewiInformationService;
    protected readonly FileSystem.IFileSystemService fileSystemService;
    protected string replatformInputPath;
    protected readonly string sessionId;
    protected readonly string migrationId;


    [ImportingConstructor]
    public EtlAssessmentReportsService(IEtlReplatformIssueCalculator issueCalculator, IEtlReplatformCalculator replatformCalculator, IEwiInformationService ewiInformationService, FileSystem.IFileSystemService fileSystemService, IMigrationDataService migrationDataService)
    {
        this.issueCalculator = issueCalculator;
        this.replatformCalculator = replatformCalculator;
        this.ewiInformationService = ewiInformationService;
        this.fileSystemService = fileSystemService;
        // These three values are read once here, so a later change in the migration data service
        // is not seen by builders created afterwards.
        this.replatformInputPath = migrationDataService.EtlInputPath;
        this.sessionId = migrationDataService.PartitionKey;
        this.migrationId = migrationDataService.MigrationId ;
    }

    public virtual IEtlAssessmentBuilderForFile CreateForFile(string fileName, EtlTechnology technologyId)
    {
        var relativePath = fileSystemService.GetRelativePath(replatformInputPath, fileName);
        // Virtual, so a derived service can return a different builder. The base version passes
        // the path relative to the ETL input root, not the absolute file name.
        return new EtlAssessmentBuilderForUnit(relativePath, technologyId, sessionId, migrationId, ewiInformationService, issueCalculator, replatformCalculator);
    }
}
