/*
 * Turns an email task into two statements, kept in this order: a DDL string run through EXECUTE
 * IMMEDIATE that creates or replaces an email notification integration, then a SYSTEM$SEND_EMAIL
 * call on that integration. Recipients, subject and body may hold variable tokens. A token counts
 * as bound when a reference's variable name matches it, ignoring case, and bound tokens become
 * host parameters in the call. In the integration's allowed-recipient list, bound tokens are
 * removed instead. Issues go on the send call only.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using SnowFlake.Common.Script.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.Informatica;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica;

[Export(InfPcContractNames.InfPcToDbtAndSnowflakeScripting, typeof(IOrchestratorTaskTranslator))]
public class InfPcEmailTaskTranslator : InfPcTaskToSfTaskTranslator<InfPcEmailTask>
{
    [ImportingConstructor]
    public InfPcEmailTaskTranslator(
        IIssueCommentGenerator issueCommentGenerator,
        [Import(InfPcContractNames.InfPcToDbtAndSnowflakeScripting)] ISfCreateTaskEmitter sfCreateTaskEmitter,
        ITaskVariableWrapperService variableWrapperService
    ) : base(issueCommentGenerator, sfCreateTaskEmitter, variableWrapperService)
    {
    }

    protected override IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(InfPcEmailTask task, IOrchestratorTaskTranslationContext context)
    {
        var statements = new List<ISqlStatement>();

        // The integration is added before the send call, which names it through
        // task.IntegrationName.
        var createIntegration = GenerateCreateIntegration(task);
        statements.Add(createIntegration);

        var sendEmail = GenerateSendEmailCall(task);
        sendEmail = AddEwis(sendEmail, task, context);
        statements.Add(sendEmail);

        return statements;
    }

    private static ISqlStatement GenerateCreateIntegration(InfPcEmailTask task)
    {
        // Bound tokens can't be listed as fixed addresses, so they are dropped here. When nothing
        // is left, ALLOWED_RECIPIENTS is omitted entirely rather than given an empty list.
        var recipientsText = RecipientsWithoutBoundVariables(task.Recipients, task.SubjectBodyVariableReferences);
        var recipientList = string.IsNullOrWhiteSpace(recipientsText)
            ? Array.Empty<string>()
            : recipientsText.Split(',');
        var recipientsList = string.Join(", ", recipientList.Select(r => $"\"{r}\""));
        var allowedRecipients = recipientList.Length > 0
            ? $"\n  ALLOWED_RECIPIENTS = ({recipientsList})"
            : string.Empty;

        var sqlText = $"CREATE OR REPLACE NOTIFICATION INTEGRATION {task.IntegrationName}\n  TYPE = EMAIL\n  ENABLED = TRUE{allowedRecipients}";

        return EmailNotificationSqlEmitter.ExecuteImmediateDdl($"{task.IntegrationName}_sql", sqlText);
    }

    private static ISqlStatement GenerateSendEmailCall(InfPcEmailTask task)
    {
        // With no bound token, the raw recipients string is passed through as a single literal.
        SqlArgument recipients = HasBoundVariable(task.Recipients, task.SubjectBodyVariableReferences)
            ? BuildEmailFieldArgument(task.Recipients, task.SubjectBodyVariableReferences)
            : Sql.Argument(Sql.LiteralExpr(Sql.Literal(task.Recipients)));

        return EmailNotificationSqlEmitter.CallSystemSendEmail(
            Sql.Argument(Sql.LiteralExpr(Sql.Literal(task.IntegrationName))),
            recipients,
            BuildEmailFieldArgument(task.Subject, task.SubjectBodyVariableReferences),
            BuildEmailFieldArgument(task.Body, task.SubjectBodyVariableReferences));
    }

    /// <summary>
    /// Builds a <c>SYSTEM$SEND_EMAIL</c> value argument from a Subject/Body
    /// string by replacing every bound variable token with a host parameter
    /// and concatenating the surrounding literals with <c>||</c>.
    /// </summary>
    private static SqlArgument BuildEmailFieldArgument(
        string value,
        IReadOnlyList<EtlVariableReference> references
    )
    {
        // A null or empty field becomes a one-space literal, so the argument is never an empty
        // expression.
        if (string.IsNullOrEmpty(value))
            return Sql.Argument(Sql.LiteralExpr(Sql.NlString(" ")));

        SqlExpr? concatenatedExpr = null;
        var lastIndex = 0;

        foreach (var token in InfPcVariableReferenceUtils.FindVariableTokens(value))
        {
            var matchingRef = references.FirstOrDefault(
                r => r.ReferencedVariable != null &&
                     string.Equals(r.ReferencedVariable.Name, token.VariableName, StringComparison.OrdinalIgnoreCase)
            );
            // An unmatched token is not skipped past, because lastIndex stays put. Its text
            // therefore stays inside the next literal slice.
            if (matchingRef == null)
                continue;

            // For a 10-character value with a bound token at index 4 and length 3, this produces
            // value[0..4] || :param || value[7..].
            if (token.Index > lastIndex)
            {
                concatenatedExpr = Concat(
                    concatenatedExpr,
                    Sql.LiteralExpr(Sql.NlString(value[lastIndex..token.Index]))
                );
            }

            concatenatedExpr = Concat(
                concatenatedExpr,
                Sql.HostParameterName(Sql.SingleNameExpr(matchingRef.ReferencedVariable!.ConstantReference))
            );

            lastIndex = token.Index + token.Length;
        }

        // This also covers a value with no bound tokens. In that case concatenatedExpr is still
        // null and lastIndex is 0, so the whole value becomes one literal.
        if (lastIndex < value.Length || concatenatedExpr == null)
        {
            concatenatedExpr = Concat(concatenatedExpr, Sql.LiteralExpr(Sql.NlString(value[lastIndex..])));
        }

        return Sql.Argument(concatenatedExpr!);
    }

    private static SqlExpr Concat(SqlExpr? left, SqlExpr right)
    {
        // With nothing accumulated yet, the first piece is returned alone rather than concatenated
        // with an empty operand.
        return left is null
            ? right
            : Sql.Concatenation(left, right);
    }

    private static bool HasBoundVariable(string? value, IReadOnlyList<EtlVariableReference> references)
    {
        return InfPcVariableReferenceUtils.FindVariableTokens(value)
            .Any(token => references.Any(reference =>
                reference.ReferencedVariable != null &&
                string.Equals(reference.ReferencedVariable.Name, token.VariableName, StringComparison.OrdinalIgnoreCase)));
    }

    private static string? RecipientsWithoutBoundVariables(string? recipients, IReadOnlyList<EtlVariableReference> references)
    {
        // The text is returned unchanged when it is empty or has no bound token, so
        // NormalizeRecipients runs only after something was removed.
        if (string.IsNullOrEmpty(recipients) || !HasBoundVariable(recipients, references))
            return recipients;

        var source = recipients;
        // Tokens are removed from last to first, so earlier tokens' Index values still point at
        // the right characters after each Remove.
        foreach (var token in InfPcVariableReferenceUtils.FindVariableTokens(recipients).Reverse())
        {
            if (references.Any(reference =>
                    reference.ReferencedVariable != null &&
                    string.Equals(reference.ReferencedVariable.Name, token.VariableName, StringComparison.OrdinalIgnoreCase)))
            {
                source = source.Remove(token.Index, token.Length);
            }
        }

        return InfPcEmailTaskConfigurator.NormalizeRecipients(source);
    }

    private ISqlStatement AddEwis(ISqlStatement statement, InfPcEmailTask task, IOrchestratorTaskTranslationContext context)
    {
        var result = statement;
        // The unsupported-built-in issue is always added. The other two are added only when
        // recipients are blank or the subject or body uses variables.
        result = AddTaskIssue(result, IssueName.SnowflakeDoesNotInvokeEmailBuiltIn, task, context, task.Name);

        if (string.IsNullOrWhiteSpace(task.Recipients))
        {
            result = AddTaskIssue(result, IssueName.EmailRecipientsInputDoesNotExist, task, context, task.Name);
        }

        if (task.HasVariablesInSubjectOrBody)
        {
            result = AddTaskIssue(result, IssueName.EmailUsingVariablesInSubjectOrBody, task, context, task.Name);
        }

        return result;
    }
}
