/*
 * Specializes the orchestrator task conversion for workflows of the InfPc type. It supplies a
 * projection context built from the conversion context, and a traversal name taken from the
 * workflow name after two sanitizing passes. It gets its DAG builder, translator registry and
 * variables converter through composition under the "InfPcToDbtAndSnowflakeScripting" contract
 * name. The whole pipeline of building, checking, projecting and translating is inherited
 * unchanged.
 */
using System.ComponentModel.Composition;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Variables;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt
{
    [Export(typeof(IEtlOrchestratorTasksConverter<InfPcWorkflow, InfPcOrchestrationConversionContext>))]
    public class InfPcWorkflowTasksConverter 
        : EtlOrchestratorTasksConverter<InfPcWorkflow, InfPcOrchestrationConversionContext, InfPcWorkflowDagProjectionContext>
    {
        /// <summary>
        /// The projector service is matched by type alone, while the other three dependencies must
        /// be exported under the named contract.
        /// </summary>
        [ImportingConstructor]
        public InfPcWorkflowTasksConverter(
            [Import("InfPcToDbtAndSnowflakeScripting")]
            IDagBuilder<IEtlOrchestrator, IEtlOrchestratorTask> dagBuilder,
            IDagProjectorService<IEtlOrchestratorTask, IOrchestratorTask, InfPcWorkflowDagProjectionContext> dagProjectorService,
            [Import("InfPcToDbtAndSnowflakeScripting")]
            IOrchestratorTaskTranslatorRegistry translatorRegistry,
            [Import("InfPcToDbtAndSnowflakeScripting")]
            IEtlOrchestratorVariablesConverter<InfPcOrchestrationConversionContext> variablesConverter) : 
            base(dagBuilder, dagProjectorService, translatorRegistry, variablesConverter)
        {
        }

        /// <summary>
        /// Copies the input path, current folder, all definitions, folders and repository name into
        /// a new projection context. It also keeps a reference to the conversion context itself, so
        /// projection can reach the rest of its state.
        /// </summary>
        protected override InfPcWorkflowDagProjectionContext CreateProjectionContext(InfPcWorkflow orchestrator, InfPcOrchestrationConversionContext context)
        {
            return new InfPcWorkflowDagProjectionContext(context.InputFilePath, context.CurrentFolder, context.AllDefinitions)
            {
                Orchestrator = orchestrator,
                AllFolders = context.AllFolders,
                RepositoryName = context.RepositoryName,
                ConversionContext = context
            };
        }

        protected override OrchestratorTraversalDetailsProvider CreateTraversalDetails(
            IEtlAssessmentBuilderForPipelineContainer orchestratorAssessmentBuilder,
            DagPipeline<IOrchestratorTask> dagPipeline,
            InfPcWorkflow orchestrator,
            InfPcOrchestrationConversionContext context)
        {
            // The name is passed through SanitizeElementName and then SanitizeIdentifier, which
            // replaces the base class's whitespace-to-underscore naming for this orchestrator
            // type.
            var formattedName = orchestrator.Name
                .SanitizeElementName()
                .SanitizeIdentifier(false);
            return new OrchestratorTraversalDetailsProvider(
                orchestratorAssessmentBuilder,
                dagPipeline,
                formattedName);
        }

    }
}
