// Written for this build from its callers (SsisSendMailTaskConfigurator and SsisSendMailTaskTranslator); the first
// commit does not hold this class or its email data. Only the members they call are here.
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>The Send Mail task's settings as read from its object data.</summary>
public record SsisSendMailTaskEmailData(string ToLine, string? FromLine, string? CcLine, string? BccLine,
    string? Subject, string? MessageSource, string MessageSourceType, string Priority, string? FileAttachments,
    string? SmtpConnection, string BodyFormat);

/// <summary>
/// An SSIS Send Mail task; IntegrationName is the notification integration it sends through.
/// </summary>
public class SsisSendMailTask : SsisOrchestratorTask
{
    public SsisSendMailTask(string name, string refId, SsisSendMailTaskEmailData emailData, string integrationName,
        IReadOnlyList<SsisEventHandlerTask> eventHandlerTasks, IReadOnlyDictionary<string, string> propertyExpressions,
        IReadOnlyDictionary<string, string> variables, string packageName)
        : base(name, refId, eventHandlerTasks, propertyExpressions, variables, packageName)
    {
        EmailData = emailData;
        IntegrationName = integrationName;
    }

    public override string PlatformTaskType => "Microsoft.SendMailTask";

    public SsisSendMailTaskEmailData EmailData { get; }

    public string IntegrationName { get; }
}
