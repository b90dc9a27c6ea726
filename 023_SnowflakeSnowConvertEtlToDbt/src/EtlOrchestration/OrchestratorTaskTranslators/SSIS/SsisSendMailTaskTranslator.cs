/*
 * Turns an SSIS Send Mail task into two Snowflake statements: a notification integration whose
 * allowed recipients are every address found in the From, To, Cc and Bcc lines, followed by a
 * SYSTEM$SEND_EMAIL call that goes through that integration. CreateTaskSqlStatement drives the
 * flow by building the integration, building the call, and then passing the call through
 * AddAllEwis. AddAllEwis attaches an issue comment for each mail setting that has no direct
 * counterpart. All address lines are split on ';' and ',' and trimmed in the same way, both for
 * the integration and for the call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS
{
    [Export("SsisToDbt", typeof(IOrchestratorTaskTranslator))]
    public class SsisSendMailTaskTranslator : SsisExecutableToSfTaskTranslator<SsisSendMailTask, IOrchestratorTaskTranslationContext>
    {
        [ImportingConstructor]
        public SsisSendMailTaskTranslator(
            IIssueCommentGenerator issueCommentGenerator,
            [Import("SsisToDbt")] ISfCreateTaskEmitter createTaskEmitter,
            ITaskVariableWrapperService taskVariableWrapperService) 
            : base(issueCommentGenerator, createTaskEmitter, taskVariableWrapperService)
        {
        }

        protected override IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(
            SsisSendMailTask task,
            IOrchestratorTaskTranslationContext context)
        {
            // The integration statement is added first because the later send call names the
            // integration, so the integration has to exist before the call runs.
            var statements = new List<ISqlStatement>();
            
            // Create the notification integration before sending the email
            var createIntegration = GenerateCreateIntegration(task);
            statements.Add(createIntegration);
            
            // Generate the SEND_EMAIL call
            var sendEmailCall = GenerateSendEmailCall(task);
            
            // Add all required EWIs
            sendEmailCall = AddAllEwis(sendEmailCall, task, context);
            
            statements.Add(sendEmailCall);
            
            return statements;
        }

        private ISqlStatement GenerateCreateIntegration(SsisSendMailTask task)
        {
            var allRecipients = CollectAllRecipients(task);
            var allowedRecipients = string.Join(", ", allRecipients.Select(r => $"'{r.Replace("'", "''")}'"));
            
            // The integration name goes into the DDL text without quoting, and the statement is
            // spread over several lines joined by newline characters.
            var createIntegrationSql = $"CREATE OR REPLACE NOTIFICATION INTEGRATION {task.IntegrationName}\n  TYPE=EMAIL\n  ENABLED=TRUE\n  ALLOWED_RECIPIENTS=({allowedRecipients})";

            // The DDL text is passed as a string together with a name built from the integration
            // name plus "_integration_sql".
            return EmailNotificationSqlEmitter.ExecuteImmediateDdl(
                task.IntegrationName + "_integration_sql",
                createIntegrationSql);
        }

        private ISqlStatement GenerateSendEmailCall(SsisSendMailTask task)
        {
            var messageBody = BuildMessageBody(task);
            // A null subject becomes an empty literal, so the call always receives four arguments.
            var subject = task.EmailData.Subject ?? string.Empty;
            // The recipient list is built here from To, Cc and Bcc only, leaving out the sender; each
            // address is also in the integration, because the email call can only reach addresses the integration allows.
            var emailData = task.EmailData;
            var allRecipients = new[] { emailData.ToLine, emailData.CcLine, emailData.BccLine }
                .Where(s => !string.IsNullOrWhiteSpace(s))
                .SelectMany(s => s.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                .Select(e => e.Trim())
                .Distinct();
            // These addresses are joined with "," and no space, whereas the ALLOWED_RECIPIENTS
            // list uses ", ".
            var recipients = string.Join(",", allRecipients);
            
            // For now, we use basic SYSTEM$SEND_EMAIL
            // FileAttachments and Priority don't have direct Snowflake equivalents - they will generate EWI
            return EmailNotificationSqlEmitter.CallSystemSendEmail(
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(task.IntegrationName))),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(recipients))),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(subject))),
                Sql.Argument(Sql.LiteralExpr(Sql.NlString(messageBody)))
            );
        }

        /// <summary>
        /// This collects addresses from From, To, Cc and Bcc, in that order, and removes exact
        /// duplicates that appear across lines. Blank or whitespace-only lines add nothing.
        /// </summary>
        private IEnumerable<string> CollectAllRecipients(SsisSendMailTask task)
        {
            var allRecipients = new List<string>();
            var emailData = task.EmailData;
            
            // Parse From
            if (!string.IsNullOrWhiteSpace(emailData.FromLine))
            {
                allRecipients.AddRange(
                    emailData.FromLine.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(e => e.Trim()));
            }
            
            // Parse To
            if (!string.IsNullOrWhiteSpace(emailData.ToLine))
            {
                allRecipients.AddRange(
                    emailData.ToLine.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(e => e.Trim()));
            }
            
            // Parse Cc
            if (!string.IsNullOrWhiteSpace(emailData.CcLine))
            {
                allRecipients.AddRange(
                    emailData.CcLine.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(e => e.Trim()));
            }
            
            // Parse Bcc
            if (!string.IsNullOrWhiteSpace(emailData.BccLine))
            {
                allRecipients.AddRange(
                    emailData.BccLine.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(e => e.Trim()));
            }
            
            // Distinct is lazily evaluated, and its single consumer enumerates it once when it
            // builds the ALLOWED_RECIPIENTS text.
            return allRecipients.Distinct();
        }

        private string BuildMessageBody(SsisSendMailTask task)
        {
            var bodyBuilder = new System.Text.StringBuilder();
            
            var emailData = task.EmailData;
            
            // Add sender info if specified
            if (!string.IsNullOrWhiteSpace(emailData.FromLine))
            {
                bodyBuilder.AppendLine($"Email sent by: {emailData.FromLine}");
                bodyBuilder.AppendLine();
            }
            
            // Add message body
            bodyBuilder.Append(emailData.MessageSource ?? string.Empty);
            
            return bodyBuilder.ToString();
        }

        /// <summary>
        /// Each check below is independent, and each one wraps the statement returned by the
        /// previous check, so several issues can pile onto the same call in this order. All
        /// comparisons use exact, case-sensitive string equality.
        /// </summary>
        private ISqlStatement AddAllEwis(
            ISqlStatement statement,
            SsisSendMailTask task,
            IOrchestratorTaskTranslationContext context)
        {
            var result = statement;
            var emailData = task.EmailData;

            // EWI for FileAttachments
            if (!string.IsNullOrWhiteSpace(emailData.FileAttachments))
            {
                result = this.AddTaskIssue(result, IssueName.SSISMail_FileAttachments, task, context,
                    emailData.FileAttachments);
            }

            // EWI for FileConnection - message body loaded from file (not supported)
            if (emailData.MessageSourceType == "FileConnection")
            {
                result = this.AddTaskIssue(result, IssueName.SSISMail_FileConnection, task, context);
            }

            // EWI for Priority (Snowflake notifications don't support priority)
            if (!string.IsNullOrWhiteSpace(emailData.Priority) && emailData.Priority != "Normal")
            {
                result = this.AddTaskIssue(result, IssueName.SSISMail_Priority, task, context,
                    emailData.Priority);
            }

            // EWI for HTML format
            if (emailData.BodyFormat == "HTML")
            {
                result = this.AddTaskIssue(result, IssueName.SSISMail_HTMLFormat, task, context);
            }

            // EWI for SMTP Connection
            if (!string.IsNullOrWhiteSpace(emailData.SmtpConnection))
            {
                result = this.AddTaskIssue(result, IssueName.SSISMail_SmtpConnection, task, context,
                    emailData.SmtpConnection);
            }

            // EWI for From (sender email)
            if (!string.IsNullOrWhiteSpace(emailData.FromLine))
            {
                result = this.AddTaskIssue(result, IssueName.SSISMail_From, task, context,
                    emailData.FromLine);
            }

            // EWI for Cc
            if (!string.IsNullOrWhiteSpace(emailData.CcLine))
            {
                result = this.AddTaskIssue(result, IssueName.SSISMail_Cc, task, context,
                    emailData.CcLine);
            }

            // EWI for Bcc
            if (!string.IsNullOrWhiteSpace(emailData.BccLine))
            {
                result = this.AddTaskIssue(result, IssueName.SSISMail_Bcc, task, context,
                    emailData.BccLine);
            }

            return result;
        }
    }
}
