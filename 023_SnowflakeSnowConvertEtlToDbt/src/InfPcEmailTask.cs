/*
 * Holds the recipients, subject, body and integration name of a PowerCenter Email task, reported
 * on the assessment boundary as EMAIL; the constructor takes the variable flag, while the parsed
 * variable references are set separately through an init property.
 */
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt;

public class InfPcEmailTask : InfPcOrchestratorTask
{
    public InfPcEmailTask(
        string name,
        string folderName,
        string orchestratorName,
        string recipients,
        string subject,
        string body,
        string integrationName,
        bool hasVariablesInSubjectOrBody)
        : base(name, folderName, orchestratorName)
    {
        Recipients = recipients;
        Subject = subject;
        Body = body;
        IntegrationName = integrationName;
        HasVariablesInSubjectOrBody = hasVariablesInSubjectOrBody;
    }

    public override string PlatformTaskType => "EMAIL";

    public string Recipients { get; }

    public string Subject { get; }

    public string Body { get; }

    public string IntegrationName { get; }

    /// <summary>
    /// Set independently of SubjectBodyVariableReferences, so this class does not keep the flag and
    /// that list consistent.
    /// </summary>
    public bool HasVariablesInSubjectOrBody { get; }

    /// <summary>
    /// Variable references embedded in the subject and/or body.
    /// </summary>
    public IReadOnlyList<EtlVariableReference> SubjectBodyVariableReferences { get; init; } = Array.Empty<EtlVariableReference>();
}
