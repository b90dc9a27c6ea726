using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;

/// <summary>
/// Orchestrator configurator for SSIS Send Mail tasks.
/// This configurator extracts email data from SSIS Send Mail task elements
/// and creates SsisSendMailTask instances for DBT conversion.
/// </summary>
[Export(typeof(IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>))]
public class SsisSendMailTaskConfigurator : IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>
{
    private readonly IFileSystemService fileSystemService;

    [ImportingConstructor]
    public SsisSendMailTaskConfigurator(IFileSystemService fileSystemService)
    {
        this.fileSystemService = fileSystemService;
    }

    public string TaskType => "Microsoft.SendMailTask";

    public IOrchestratorTask CreateAndConfigure(DtsxControlFlowExecutable pipelineElement, SsisControlFlowDagProjectionContext context)
    {
        // Extract Send Mail task object data from AST
        var sendMailTaskData = GetSendMailData(pipelineElement);

        // Extract basic task properties
        var name = pipelineElement.ObjectName.Value.AsString();
        // A missing ref id falls back to a fixed placeholder, so every such task in one package
        // would get the same staging name.
        var refId = pipelineElement.RefId?.Value.AsString() ?? "UNKNOWN_SENDMAIL_TASK";

        // Generate package-scoped unique staging table name using actual component ref_id
        string packageName;
        var scopedPackageName = context.ScopedPackageName;
        // The scoped package name is used when present; otherwise the name comes from the input
        // file through the file system service.
        if (scopedPackageName != null)
        {
            packageName = SsisNameUtilities.ObjectPackageName(scopedPackageName);
        }
        else
        {
            packageName = SsisNameUtilities.GetPackageNameFromFileName(context.InputFileName, fileSystemService);
        }
        var componentName = SsisNameUtilities.GetComponentNameWithoutPackage(refId);
        // Prefixing the package keeps the staging name unique across packages, e.g. package "Load"
        // and component "Notify" give "Load_Notify".
        var actualComponentName = $"{packageName}_{componentName}";

        // Configure EventHandlers using helper
        var eventHandlerTasks = SsisEventHandlerHelper.ConfigureEventHandlers(pipelineElement, context);

        // Create email data with SSIS enum translations
        var emailData = new SsisSendMailTaskEmailData(
            ToLine: sendMailTaskData.ToLine.Value.AsString() ?? string.Empty,
            FromLine: sendMailTaskData.FromLine.HasValue ? sendMailTaskData.FromLine.Value.Value.AsString() : null,
            CcLine: sendMailTaskData.CCLine.HasValue ? sendMailTaskData.CCLine.Value.Value.AsString() : null,
            BccLine: sendMailTaskData.BCCLine.HasValue ? sendMailTaskData.BCCLine.Value.Value.AsString() : null,
            Subject: sendMailTaskData.Subject.HasValue ? sendMailTaskData.Subject.Value.Value.AsString() : null,
            MessageSource: sendMailTaskData.MessageSource.HasValue ? sendMailTaskData.MessageSource.Value.Value.AsString() : null,
            MessageSourceType: ParseMessageSourceType(sendMailTaskData.MessageSourceType),
            Priority: ParsePriority(sendMailTaskData.Priority),
            FileAttachments: sendMailTaskData.FileAttachments.HasValue ? sendMailTaskData.FileAttachments.Value.Value.AsString() : null,
            SmtpConnection: sendMailTaskData.SmtpConnection.HasValue ? sendMailTaskData.SmtpConnection.Value.Value.AsString() : null,
            BodyFormat: ParseBodyFormat(sendMailTaskData.BodyFormat)
        );

        // Convert SSIS properties to dictionaries for task constructor
        var propertyExpressions = pipelineElement.PropertyExpressions.ToPropertyExpressionDictionary();
        var variables = pipelineElement.Variables.ToVariablesVsExpressionsDictionary();

        return new SsisSendMailTask(
            name, refId, emailData, actualComponentName, eventHandlerTasks, propertyExpressions, variables, context.PackageName
        )
        {
            IsDisabled = pipelineElement.IsDisabled()
        };
    }

    /// <summary>
    /// Extracts Send Mail task data from executable AST.
    /// </summary>
    private static DtsxSendMailTaskObjectData GetSendMailData(DtsxControlFlowExecutable executable)
    {
        // Send Mail conversion cannot proceed without its settings, so it throws rather than
        // building an empty email.
        if (executable.ObjectData.IsEmpty)
        {
            throw new InvalidOperationException($"SendMailTask must have ObjectData");
        }

        // The first object data of the send-mail type is used; any others are ignored.
        var sendMailData = executable.ObjectData.FirstOrDefault(data => data is DtsxSendMailTaskObjectData) as DtsxSendMailTaskObjectData;
        if (sendMailData == null)
        {
            throw new InvalidOperationException($"SendMailTask ObjectData not found");
        }

        return sendMailData;
    }

    /// <summary>
    /// Parses MessageSourceType from XML string to enum translation.
    /// Unrecognized values are passed through unchanged.
    /// </summary>
    private static string ParseMessageSourceType(Option<DtsxLiteral> messageSourceType)
    {
        // A missing or null value defaults to direct input; other unknown codes pass through
        // unchanged, so "3" stays "3".
        return messageSourceType.HasValue ?
            messageSourceType.Value.Value.AsString() switch
            {
                "0" => "DirectInput",
                "1" => "FileConnection",
                "2" => "Variable",
                null => "DirectInput",
                var other => other
            } :
            "DirectInput";
    }

    /// <summary>
    /// Parses Priority from SSIS enum mapping to translation.
    /// SSIS priority values: High(0), Normal(1), Low(2)
    /// </summary>
    private static string ParsePriority(Option<DtsxLiteral> priority)
    {
        // A missing or null priority defaults to Normal; unlisted codes pass through as written.
        return priority.HasValue ?
            priority.Value.Value.AsString() switch
            {
                "0" => "High",
                "1" => "Normal",
                "2" => "Low",
                null => "Normal",
                var other => other
            } :
            "Normal";
    }

    /// <summary>
    /// Parses BodyFormat from SSIS enum mapping to translation.
    /// SSIS body format values: Text(0), HTML(1)
    /// </summary>
    private static string ParseBodyFormat(Option<DtsxLiteral> bodyFormat)
    {
        // A missing or null format defaults to Text; any other code passes through as written.
        return bodyFormat.HasValue ?
            bodyFormat.Value.Value.AsString() switch
            {
                "0" => "Text",
                "1" => "HTML",
                null => "Text",
                var other => other
            } :
            "Text";
    }
}
