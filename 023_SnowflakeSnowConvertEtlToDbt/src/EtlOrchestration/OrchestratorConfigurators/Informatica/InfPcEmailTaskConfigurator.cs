using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.Informatica;

/// <summary>
/// Configures PowerCenter Email executables as <see cref="InfPcEmailTask"/> terminal tasks.
/// Recipients, subject and body come from the task definition.
/// </summary>
[Export(typeof(IOrchestratorTaskConfigurator<InfPcTaskInstance, InfPcWorkflowDagProjectionContext>))]
public class InfPcEmailTaskConfigurator
    : IOrchestratorTaskConfigurator<InfPcTaskInstance, InfPcWorkflowDagProjectionContext>
{
    private readonly IPowrmartWorkflowLookupServiceFactory lookupServiceFactory;

    [ImportingConstructor]
    public InfPcEmailTaskConfigurator(IPowrmartWorkflowLookupServiceFactory lookupServiceFactory)
    {
        this.lookupServiceFactory = lookupServiceFactory;
    }

    public string TaskType => "EMAIL";

    public IOrchestratorTask CreateAndConfigure(
        InfPcTaskInstance pipelineElement,
        InfPcWorkflowDagProjectionContext context)
    {
        var lookupService = this.lookupServiceFactory.Create(context);

        var name = pipelineElement.GetName();
        var taskName = pipelineElement.TaskName.Value.Text.RemoveMultipleQuotes();
        var taskDefinition = lookupService.GetTaskDefinitionByName(taskName);

        var recipients = taskDefinition.Attributes.GetAttributeValue("Email User Name");
        var subject = taskDefinition.Attributes.GetAttributeValue("Email Subject");
        var body = taskDefinition.Attributes.GetAttributeValue("Email Text");

        // PowerCenter accepts semicolon-separated recipients; SMTP integrations (including
        // Snowflake account-level ones) expect a single comma-separated RECIPIENT_EMAIL value.
        var normalizedRecipients = NormalizeRecipients(recipients);
        // The integration name is derived from the task name, not the instance name, so instances
        // of the same task share one integration.
        var integrationName = DeriveIntegrationName(taskName);

        var folderName = context.Folder?.Name.Value.AsString() ?? "UNKNOWN_FOLDER";
        var workflowName = context.Orchestrator.GetName();

        // Folder/workflow variables are constant at any point of the run, so their references
        // are inlined now.
        var subjectWithConstants = InlineConversionTimeBuiltIns(subject, folderName, workflowName);
        var bodyWithConstants = InlineConversionTimeBuiltIns(body, folderName, workflowName);

        var (subjectReferences, hasUnresolvedSubjectVariables) = ResolveFieldVariableReferences(subjectWithConstants, context);
        var (bodyReferences, hasUnresolvedBodyVariables) = ResolveFieldVariableReferences(bodyWithConstants, context);
        // Unresolved recipient variables are ignored and do not raise the unsupported warning.
        // Only subject and body affect it.
        var (recipientReferences, _) = ResolveFieldVariableReferences(normalizedRecipients, context);

        // References are merged in subject, body, recipient order, and the first one for each name
        // is kept, with case ignored.
        var referenceList = subjectReferences
            .Concat(bodyReferences)
            .Concat(recipientReferences)
            .DistinctBy(r => r.ReferencedVariable.Name, StringComparer.OrdinalIgnoreCase)
            .ToList();

        // Remaining unknown variable references and format tags must stay visible as
        // literals: keep the unsupported warning so reviewers notice the text.
        var hasUnsupportedTargets = hasUnresolvedSubjectVariables
            || hasUnresolvedBodyVariables
            || FormatTagPattern.IsMatch(subjectWithConstants)
            || FormatTagPattern.IsMatch(bodyWithConstants);

        return new InfPcEmailTask(
            name, folderName, workflowName, normalizedRecipients, subjectWithConstants, bodyWithConstants, integrationName, hasUnsupportedTargets)
        {
            SubjectBodyVariableReferences = referenceList,
        }.WrapIfDisabled(pipelineElement);
    }

    /// <summary>
    /// Resolves the variable references embedded in an email field. The boolean reports whether
    /// any reference could not be resolved to a non-synthetic workflow definition, in which case
    /// the task must keep its unsupported warning.
    /// </summary>
    private static (List<EtlToDbt.Variables.EtlVariableReference> References, bool HasUnresolvedVariables)
        ResolveFieldVariableReferences(string value, InfPcWorkflowDagProjectionContext context)
    {
        var references = new List<EtlToDbt.Variables.EtlVariableReference>();
        var hasUnresolvedVariables = false;
        foreach (var token in value.FindVariableTokens())
        {
            var definition = context.AllDefinitions.FirstOrDefault(v =>
                string.Equals(v.Name, token.VariableName, StringComparison.OrdinalIgnoreCase));
            // Every bad token sets the flag, but the scan goes on so all the references that can
            // be resolved are still collected.
            if (definition == null || definition is EtlToDbt.Variables.EtlSyntheticVariableDefinition)
            {
                // Unknown references and synthetic placeholder definitions cannot be resolved.
                hasUnresolvedVariables = true;
                continue;
            }

            references.Add(new EtlToDbt.Variables.EtlVariableReference
            {
                ReferencedVariable = definition,
                IsInput = true,
            });
        }

        return (references, hasUnresolvedVariables);
    }

    /// <summary>
    /// Replaces the folder name and workflow name variables inside an email field with the
    /// values known during conversion: the folder being converted and the workflow the task is
    /// configured in. These values are constant for the whole workflow run.
    /// </summary>
    private static string InlineConversionTimeBuiltIns(string value, string folderName, string workflowName)
    {
        // Null or empty input is returned unchanged. The same instance comes back.
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }

        var builder = new StringBuilder();
        var lastAppendedIndex = 0;
        foreach (var token in value.FindVariableTokens())
        {
            string replacement;
            if (string.Equals(token.VariableName, "PMFOLDERNAME", StringComparison.OrdinalIgnoreCase))
            {
                replacement = folderName;
            }
            else if (string.Equals(token.VariableName, "PMWORKFLOWNAME", StringComparison.OrdinalIgnoreCase))
            {
                replacement = workflowName;
            }
            else
            {
                // Other variables are left in the copied text between replacements.
                continue;
            }

            // The gap before each replaced token is copied from the original text. For example,
            // "Run $PMFolderName ok" keeps "Run " and " ok" around the folder name.
            builder.Append(value, lastAppendedIndex, token.Index - lastAppendedIndex);
            builder.Append(replacement);
            lastAppendedIndex = token.Index + token.Length;
        }

        // A position of zero means nothing was replaced, so the original string is returned
        // without building a new one.
        if (lastAppendedIndex == 0)
        {
            return value;
        }

        builder.Append(value, lastAppendedIndex, value.Length - lastAppendedIndex);
        return builder.ToString();
    }

    /// <summary>
    /// Derives a Snowflake-safe integration name from the workflow Email task name
    /// (e.g. "Daily Status Mail" to "daily_status_mail_email_integration").
    /// </summary>
    internal static string DeriveIntegrationName(string taskName)
    {
        // Only spaces become underscores, so other characters stay. For example, " Daily Mail "
        // gives "daily_mail_email_integration", and two spaces in a row give "__".
        var sanitized = taskName.Trim().ToLowerInvariant().Replace(' ', '_');
        return $"{sanitized}_email_integration";
    }

    /// <summary>
    /// Converts PowerCenter's multi-recipient delimiters (comma or semicolon) into the
    /// comma-delimited, no space form SMTP notification integrations expect. Later duplicates are dropped.
    /// </summary>
    internal static string NormalizeRecipients(string recipients)
    {
        // Null, empty or whitespace-only input gives an empty string.
        if (string.IsNullOrWhiteSpace(recipients))
        {
            return string.Empty;
        }

        // Commas and semicolons both split the list. Blank entries are removed, and duplicates are
        // compared without case, keeping the first spelling. For example, "a; b;;A" gives "a,b".
        var normalized = recipients
            .Split([',', ';'], StringSplitOptions.RemoveEmptyEntries)
            .Select(r => r.Trim())
            .Where(r => !string.IsNullOrWhiteSpace(r))
            .Distinct(StringComparer.OrdinalIgnoreCase);
        return string.Join(",", normalized);
    }

    /// <summary>
    /// PowerCenter format codes (%n %d %t %s %e) in Subject/Body have no Snowflake equivalent;
    /// the task stays unsupported when one occurs so reviewers notice the literal text.
    /// </summary>
    private static readonly Regex FormatTagPattern = new(@"(?<=\s|^)%[ndtse]", RegexOptions.Compiled | RegexOptions.Multiline);
}
