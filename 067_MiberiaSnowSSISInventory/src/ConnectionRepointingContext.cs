/*
 * Turns each SSIS connection manager, task or component visited during repointing into a report
 * row and passes it to the injected calculator. Each public Add method only chooses the subtype,
 * type label, status and pending-work note, then calls RegisterElement. RegisterElement stamps the
 * row with the current package's relative file name, so CurrentPackage must be set before these
 * methods are called.
 */
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;

namespace Miberia.Snow.SSISInventory;

public class ConnectionRepointingContext : BaseSsisRepointContext
{
    private readonly IEtlAndBiRepointingCalculator reportCalculator;

    public string OutputPath { get; private set; }

    public ConnectionRepointingContext(
        IEtlAndBiRepointingCalculator reportCalculator,
        string inputPathForRepointing,
        string outputPath,
        SqlReplacementInfo elementModificationInfo) : base(inputPathForRepointing, elementModificationInfo)
    {
        OutputPath = outputPath;
        this.reportCalculator = reportCalculator;
    }

    public void AddRepointedConnectionManager(string subtype, string fullName, EtlAndBiRepointStatus status)
    {
        // Only a Mapped connection manager gets the credential note; any other status gives an
        // empty note, so PendingWork is false.
        var pendingWorkDescription = status == EtlAndBiRepointStatus.Mapped
            ? "Update the credential information in the SSIS UI."
            : string.Empty;
        RegisterElement(subtype, fullName, pendingWorkDescription, status,
            SsisReportingReportConstants.ConnectionManagerText, false);
    }

    public void AddRepointedConnectionComponent(string subtype, string name, EtlAndBiRepointStatus status,
        bool requireRefresh = false)
    {
        var fullName = name;
        var pendingWorkDescription =
            requireRefresh ? "Refresh the connection in the SSIS UI and review access mode." : string.Empty;
        RegisterElement(subtype, fullName, pendingWorkDescription, status, SsisReportingReportConstants.ComponentText,
            false);
    }

    public void AddUnsupportedComponent(string componentType, string fullName)
    {
        var pendingWorkDescription = "Replace component with a Snowflake compatible alternative.";
        // Unsupported components always carry replacement work and are never flagged as containing
        // SQL.
        var status = EtlAndBiRepointStatus.NotSupported;
        RegisterElement(componentType, fullName, pendingWorkDescription, status,
            SsisReportingReportConstants.ComponentText, false);
    }

    public void AddUnmodifiedComponent(string componentType, string fullName)
    {
        var status = EtlAndBiRepointStatus.Unchanged;
        RegisterElement(componentType, fullName, string.Empty, status, SsisReportingReportConstants.ComponentText,
            false);
    }

    public void AddRepointedSqlTask(string subtype, string fullName, EtlAndBiRepointStatus status, bool hasSql,
        bool hasParameterBindings)
    {
        // The note depends only on parameter bindings; hasSql is passed on separately as
        // ContainsSql.
        var pendingWorkDescription = hasParameterBindings
            ? "Review parameter binding types."
            : string.Empty;
        RegisterElement(subtype, fullName, pendingWorkDescription, status, SsisReportingReportConstants.TaskText,
            hasSql);
    }

    public void AddRepointedComponent(string subtype, string fullName, bool hasSql = false)
    {
        // Status is always Mapped here with no pending work, whatever the subtype.
        var status = EtlAndBiRepointStatus.Mapped;
        RegisterElement(subtype, fullName, string.Empty, status, SsisReportingReportConstants.ComponentText,
            hasSql);
    }

    private void RegisterElement(string subtype, string fullName, string pendingWorkDescription,
        EtlAndBiRepointStatus repointingStatus, string type, bool containsSql)
    {
        var reportItem = new EtlAndBiRepointingReportItem
        {
            Technology = SsisReportingReportConstants.SsisTechnologyText,
            ContainsSql = containsSql,
            FullName = fullName,
            PendingWork = !string.IsNullOrWhiteSpace(pendingWorkDescription),
            FileName = relativePathToCurrentFile,
            PendingWorkDescription = pendingWorkDescription,
            Status = repointingStatus,
            Subtype = subtype,
            Type = type
        };
        reportCalculator.Add(reportItem);
    }
}
