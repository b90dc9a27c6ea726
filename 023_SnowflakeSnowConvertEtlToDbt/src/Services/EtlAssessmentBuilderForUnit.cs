/*
 * Builds ETL replatform assessment entries for one conversion unit, stamping each with the file
 * name, session, migration and technology given at construction. RegisterEwiEntry turns one issue
 * into an issue report item through the EWI information service and adds it to the issue
 * calculator. RegisterReplatformEntry obtains an element item from GetReportItemForElement,
 * adjusts its status from the issue codes and fills in its fields. Subclasses can change how items
 * are created and how full names are formatted through the two virtual hooks.
 */
#nullable enable
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Assessment.AssessmentMode.ETLReplatform;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

// Per-conversion-unit assessment builder: builds and registers ETL replatform
// issues and report entries, and exposes EWI information. Delegates to the
// ETL replatform calculators passed in at construction.
public class EtlAssessmentBuilderForUnit : IEtlAssessmentBuilderForFile
{
    private readonly string sessionId;
    private readonly string currentFileName;
    private readonly string migrationId;
    private readonly EtlTechnology technologyId;

    private readonly IEtlReplatformIssueCalculator issueCalculator;
    private readonly IEwiInformationService ewiInformationService;

    public EtlAssessmentBuilderForUnit(string currentFileName,
        EtlTechnology technologyId,
        string sessionId,
        string migrationId,
        IEwiInformationService ewiInformationService,
        IEtlReplatformIssueCalculator issueCalculator,
        IEtlReplatformCalculator replatformCalculator)
    {
        this.currentFileName = currentFileName;
        this.technologyId = technologyId;
        this.issueCalculator = issueCalculator;
        ReplatformCalculator = replatformCalculator;
        this.ewiInformationService = ewiInformationService;
        this.sessionId = sessionId;
        this.migrationId = migrationId;
    }

    protected IEtlReplatformCalculator ReplatformCalculator { get; }

    public string GetEwiCode(IssueName name)
    {
        return ewiInformationService.GetCode(name);
    }

    public virtual IEtlAssessmentBuilderForPipelineContainer CreateBuilderForPipelineElement(
        string categoryName,
        string containerName)
    {
        return new EtlAssessmentBuilderForPipelineContainer(categoryName, containerName, this);
    }

    /// <summary>
    /// Register items directly on ETLReplatformCalculator
    /// </summary>
    public void RegisterEwiEntry(string componentName, IssueName ewiName, params object[] args)
    {
        // The same args are passed to both the friendly name and the description lookups.
        EtlReplatformIssuesReportItem issueReportItem = new EtlReplatformIssuesReportItem
        {
            Severity = ewiInformationService.GetSeverity(ewiName),
            Code = ewiInformationService.GetCode(ewiName),
            Name = ewiInformationService.GetFriendlyName(ewiName, args),
            Description = ewiInformationService.GetDescription(ewiName, args),
            ParentFileName = currentFileName,
            ComponentFullName = componentName,
            SessionID = sessionId,
            MigrationID = migrationId,
        };

        issueCalculator.Add(issueReportItem);
    }

    public void RegisterReplatformEntry(
        string categoryName,
        string name,
        string subType,
        EtlReplatformStatus status,
        IssueName[] issues,
        string kind = "N/A",
        string additionalInfo = "",
        string? declarationName = null,
        string? displayName = null)
    {
        var newItem = GetReportItemForElement(name, subType, kind);

        // Each issue name is mapped to its code once; this one array drives the status check and
        // the three code groupings below.
        var issueCodes = issues
            .Select(ewiCode => ewiInformationService.GetCode(ewiCode))
            .ToArray();

        // Any EWI code downgrades a Full status to NotFullGenerated; NORVEVEX and PRF codes leave the
        // status unchanged, and other statuses are never altered.
        if (issueCodes.Count(issueCode => issueCode.StartsWith("SSC-EWI")) > 0
            && status == EtlReplatformStatus.Full)
        {
            status = EtlReplatformStatus.NotFullGenerated;
        }

        // A displayName, when given, replaces name only in the report's full name; the item itself
        // is still requested with name.
        newItem.FullName = FormatFullNameForReportItem(displayName ?? name);
        newItem.Category = categoryName;
        newItem.Subtype = subType;
        newItem.Status = status;
        newItem.FileName = currentFileName;
        newItem.Technology = technologyId.ToString();
        newItem.SessionID = sessionId;
        newItem.MigrationID = migrationId;
        newItem.EntryKind = kind;
        newItem.AdditionalInfo = additionalInfo;

        // Example: codes [SSC-EWI-A, SSC-PRF-B, SSC-EWI-A] give Ewis "SSC-EWI-A" with EwiCount
        // "2", Prfs "SSC-PRF-B" with PrfCount "1", and Fdms "" with NorvevexCount "0"; codes with
        // none of the three prefixes land in no group.
        AssignIssueCodes("SSC-EWI", issueCodes, (codes, count) => { newItem.Ewis = codes; newItem.EwiCount = count; });
        AssignIssueCodes("SSC-NORVEVEX", issueCodes, (codes, count) => { newItem.Fdms = codes; newItem.NorvevexCount = count; });
        AssignIssueCodes("SSC-PRF", issueCodes, (codes, count) => { newItem.Prfs = codes; newItem.PrfCount = count; });
    }

    protected virtual string FormatFullNameForReportItem(string fullName)
    {
        return fullName;
    }

    protected virtual EtlReplatformReportItem GetReportItemForElement(string name, string subType, string kind)
    {
        var newItem = new EtlReplatformReportItem();
        // The item is added to the calculator before the caller fills in its fields, so an
        // override that returns a different item decides what gets registered.
        ReplatformCalculator.Add(newItem);
        return newItem;
    }

    private static void AssignIssueCodes(string prefix, string[] issueCodes, System.Action<string, string> assignProperties)
    {
        // Duplicates are removed from the joined string but not from the count, so the count can
        // exceed the number of codes listed.
        var filteredCodes = issueCodes.Where(code => code.StartsWith(prefix)).ToArray();
        var combinedCodes = string.Join("|", filteredCodes.Distinct());
        var countAsString = filteredCodes.Length.ToString();

        assignProperties(combinedCodes, countAsString);
    }
}
