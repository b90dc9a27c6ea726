/*
 * Turns issue names into report items and adds each straight to the replatform issue calculator.
 * Code and severity come from the EWI information service; descriptions come from the formatter or
 * that service. Each item is stamped with the migration id, read from the migration data service
 * at the moment of registration. Two methods cover pipeline containers inside a file, one covers
 * issues tied to the conversion as a whole, and IsNorvevex classifies an issue by its code prefix.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.ETLReplatform;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

[Export(typeof(IEtlEwiService))]
public class EtlEwiService : IEtlEwiService
{
    private IEwiInformationService ewiInformationService;

    private IEtlReplatformIssueCalculator issueCalculator;
    private readonly IMigrationDataService migrationDataService;

    [ImportingConstructor]
    public EtlEwiService(IEwiFormatter formatter, IEtlReplatformIssueCalculator issueCalculator, IEwiInformationService ewiInformationService, IMigrationDataService migrationDataService)
    {
        EwiFormatter = formatter;
        this.issueCalculator = issueCalculator;
        this.ewiInformationService = ewiInformationService;
        this.migrationDataService = migrationDataService;
    }

    /// <summary>
    /// Exposed publicly, so callers can format EWI comments with the same formatter used for the
    /// pipeline report descriptions.
    /// </summary>
    public IEwiFormatter EwiFormatter { get; }

    /// <summary>
    /// The component name is joined as parent.element, e.g. parent "Package" and element "Loop"
    /// give "Package.Loop". Unlike RegisterPipelinePreProcessError, this sets no Name or
    /// ParentFileName, and its issue is fixed.
    /// </summary>
    public void RegisterPipelineContainerNotConverted(string elementName, string parentName, string currentFileName)
    {
        var code = ewiInformationService.GetCode(IssueName.PipelineContainerNotConverted);
        issueCalculator.Add(new EtlReplatformIssuesReportItem
        {
            Code = code,
            Severity = ewiInformationService.GetSeverity(IssueName.PipelineContainerNotConverted),
            ComponentFullName = $"{parentName}.{elementName}",
            MigrationID = migrationDataService.MigrationId,
            Description = EwiFormatter.CreateEwiComment(IssueName.PipelineContainerNotConverted, elementName, 0, currentFileName)
        });
    }

    /// <summary>
    /// Same shape as the method above but for any issue. It also sets the friendly name from the
    /// element name and records currentFileName as ParentFileName.
    /// </summary>
    public void RegisterPipelinePreProcessError(string elementName, string parentName, string currentFileName, IssueName issueName)
    {
        var code = ewiInformationService.GetCode(issueName);
        issueCalculator.Add(new EtlReplatformIssuesReportItem
        {
            Code = code,
            Severity = ewiInformationService.GetSeverity(issueName),
            Name = ewiInformationService.GetFriendlyName(issueName, elementName),
            ComponentFullName = $"{parentName}.{elementName}",
            ParentFileName = currentFileName,
            MigrationID = migrationDataService.MigrationId,
            Description = EwiFormatter.CreateEwiComment(issueName, elementName, 0, currentFileName)
        });
    }

    /// <summary>
    /// contextName fills both ComponentFullName and ParentFileName, and the same args feed both the
    /// friendly name and the description. The description comes from the EWI information service
    /// rather than the formatter, so no element or file name is passed into it.
    /// </summary>
    public void RegisterConversionLevelIssue(IssueName issueName, string contextName, params object[] args)
    {
        issueCalculator.Add(new Miberia.Snow.Assessment.EtlReplatformIssuesReportItem
        {
            Code = ewiInformationService.GetCode(issueName),
            Severity = ewiInformationService.GetSeverity(issueName),
            Name = ewiInformationService.GetFriendlyName(issueName, args),
            Description = ewiInformationService.GetDescription(issueName, args),
            ComponentFullName = contextName,
            ParentFileName = contextName,
            MigrationID = migrationDataService.MigrationId
        });
    }

    /// <summary>
    /// An issue counts as NORVEVEX only when its code prefix is exactly "SSC-NORVEVEX" (case-sensitive).
    /// </summary>
    public bool IsNorvevex(IssueName issueName)
    {
        return ewiInformationService.GetCode(issueName).GetIssuePrefix() == "SSC-NORVEVEX";
    }
}
