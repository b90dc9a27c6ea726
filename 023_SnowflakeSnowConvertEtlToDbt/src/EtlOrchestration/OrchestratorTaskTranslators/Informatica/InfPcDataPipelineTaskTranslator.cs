/*
 * Turns a data-pipeline session task into SQL statements. It first records a session-to-mapping
 * lineage reference when the optional assessment services are present. It then asks the factory's
 * emitter for the task body, passing a dbt project name chosen from the migration settings. Any
 * session commands become annotated no-op statements that carry each command line as a comment.
 * Pre-session commands go before the body and all other kinds go after it, each group keeping its
 * input order.
 */
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;
using Snowflake.SnowConvert.EtlToDbt.Services;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Miberia.Snow.Assessment;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica
{
    [Export("InfPcToDbtAndSnowflakeScripting", typeof(IOrchestratorTaskTranslator))]
    public class InfPcDataPipelineTaskTranslator : InfPcTaskToSfTaskTranslator<InfPcDataPipelineTask>
    {
        /// <summary>
        /// These labels are passed as an argument to the session-command issue, so the comment
        /// shows which hook the command came from.
        /// </summary>
        private const string PreSessionCommandLabel = "PRE-SESSION COMMAND";
        private const string PostSessionSuccessCommandLabel = "POST-SESSION SUCCESS COMMAND";
        private const string PostSessionFailureCommandLabel = "POST-SESSION FAILURE COMMAND";

        private readonly InfPcDataFlowTaskBodyEmitterFactory emitterFactory;
        private readonly IWorkloadDbtProjectNameProvider workloadProjectNameProvider;
        private readonly IObjectReferenceCalculator referenceCalculator;
        private readonly IMigrationDataService migrationData;

        /// <summary>
        /// The last two services are imported with AllowDefault and may be null; lineage recording
        /// and project-name selection both check for that.
        /// </summary>
        [ImportingConstructor]
        public InfPcDataPipelineTaskTranslator(
            IIssueCommentGenerator issueCommentGenerator,
            [Import("InfPcToDbtAndSnowflakeScripting")]
            ISfCreateTaskEmitter sfCreateTaskEmitter,
            InfPcDataFlowTaskBodyEmitterFactory emitterFactory,
            ITaskVariableWrapperService variableWrapperService,
            IWorkloadDbtProjectNameProvider workloadProjectNameProvider,
            [Import(AllowDefault = true)] IObjectReferenceCalculator referenceCalculator = null,
            [Import(AllowDefault = true)] IMigrationDataService migrationData = null)
            : base(issueCommentGenerator, sfCreateTaskEmitter, variableWrapperService)
        {
            this.emitterFactory = emitterFactory;
            this.workloadProjectNameProvider = workloadProjectNameProvider;
            this.referenceCalculator = referenceCalculator;
            this.migrationData = migrationData;
        }


        protected override IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(InfPcDataPipelineTask task,
            IOrchestratorTaskTranslationContext context)
        {
            // Record the session → mapping lineage edge before emitting the session body.
            RegisterSessionToMappingLineage(task, context);

            // The project name is resolved per task, so tasks under different consolidation
            // settings can target different dbt projects.
            var mainStatements = emitterFactory.Emitter.EmitTaskBody(task, GetDbtProjectName(task), context).ToList();
            // Only the first body statement carries the unreplaceable-expression issue; an empty
            // body gets no annotation at all.
            if (task.VariableReferenceExtractionFailed && mainStatements.Count > 0)
            {
                mainStatements[0] = AddTaskIssue(mainStatements[0], IssueName.InfPcUnreplaceableExpression, task, context);
            }

            // With no session commands the emitted body is returned unchanged.
            if (task.SessionCommands.Count == 0)
            {
                return mainStatements;
            }

            var preStatements = new List<ISqlStatement>();
            var postStatements = new List<ISqlStatement>();

            // Commands are split in one pass; for input [PostSuccess A, PreSession B, PostFailure
            // C] the result is B, the body statements, A, C.
            foreach (var command in task.SessionCommands)
            {
                var statement = CreateSessionCommandStatement(command, task, context);
                if (command.Kind is InfPcSessionCommandKind.PreSession)
                {
                    preStatements.Add(statement);
                    continue;
                }

                postStatements.Add(statement);
            }

            // Reusing the pre list as the result places the body after the pre-session statements
            // and before the post-session ones.
            preStatements.AddRange(mainStatements);
            preStatements.AddRange(postStatements);
            return preStatements;
        }

        private ISqlStatement CreateSessionCommandStatement(
            InfPcSessionCommand command,
            InfPcDataPipelineTask task,
            IOrchestratorTaskTranslationContext context)
        {
            // Any kind other than PreSession or PostSessionSuccess falls to the failure label.
            var label = command.Kind switch
            {
                InfPcSessionCommandKind.PreSession => PreSessionCommandLabel,
                InfPcSessionCommandKind.PostSessionSuccess => PostSessionSuccessCommandLabel,
                _ => PostSessionFailureCommandLabel
            };

            var comment = AddTaskIssue(
                Sql.NullStatement(),
                IssueName.InfPcSessionCommandAssessment,
                task,
                context,
                label,
                command.CommandTaskName);

            // The fold starts from the annotated null statement and attaches each command line
            // after the node in turn. Each line first goes through
            // SfDollarQuotedBody.NeutralizeDelimiters.
            var body = command.Commands.Aggregate(comment, (current, commandLine) =>
                current.AddCommentInPosition(CommentPos.AfterNode, SfDollarQuotedBody.NeutralizeDelimiters(commandLine), Sql, null));

            return Sf.Stat(body, true);
        }

        private void RegisterSessionToMappingLineage(
            InfPcDataPipelineTask task,
            IOrchestratorTaskTranslationContext context)
        {
            // Without both services there is nowhere to record or anchor the reference, so nothing
            // is done.
            if (referenceCalculator is null || migrationData is null)
                return; // assessment services are not available

            // A blank mapping or folder name means the session cannot be tied to a mapping.
            if (string.IsNullOrWhiteSpace(task.MappingName) || string.IsNullOrWhiteSpace(task.FolderName))
                return; // unanchored session — nothing to wire

            // Any exception from building or adding the reference is caught and ignored, so the
            // body is still emitted.
            try
            {
                var reference = Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.InfPcNonAstLineageEmissionTask.BuildSessionToMappingReference(
                    folderName: task.FolderName,
                    sessionShortName: task.Name,
                    sessionFullName: task.FullName,
                    mappingShortName: task.MappingName,
                    fileName: Miberia.Snow.Common.AgentJob.LineageFileNameUtils.GetRelativeFileName(context.FileName, migrationData),
                    partitionKey: migrationData.PartitionKey);

                referenceCalculator.AddDirect(reference);
            }
            catch
            {
                // Lineage emission must never abort task translation.
            }
        }

        /// <summary>
        /// The single-project setting takes precedence. Next, consolidated projects are named from
        /// the formatted folder name. Otherwise each mapping gets its own project; with no
        /// migration data this last case always applies.
        /// </summary>
        private string GetDbtProjectName(InfPcDataPipelineTask task)
        {
            if (migrationData is not null && migrationData.ConsolidateAsSingleDbtProject)
                return workloadProjectNameProvider.ProjectFolderName;

            return migrationData is not null && migrationData.ConsolidateDbtProjects
                ? InfPcNameUtilities.GetFormattedFullNameForDdl(task.FolderName)
                : task.MappingName;
        }
    }
}
