/*
 * Specializes the orchestrator task conversion for InfPc worklets. It mirrors the workflow
 * converter: it uses the same workflow projection context type, the same composition contract name
 * for its dependencies, and the same sanitized traversal name. Only the orchestrator type differs,
 * so this class is exported as a separate converter contract. The build, cycle check, projection
 * and translation steps all come from the base class.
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
    [Export(typeof(IEtlOrchestratorTasksConverter<InfPcWorklet, InfPcOrchestrationConversionContext>))]
    public class InfPcWorkletTasksConverter 
        : EtlOrchestratorTasksConverter<InfPcWorklet, InfPcOrchestrationConversionContext, InfPcWorkflowDagProjectionContext>
    {
        /// <summary>
        /// Three dependencies are imported under the "InfPcToDbtAndSnowflakeScripting" name, and
        /// the projector service is resolved by type only.
        /// </summary>
        [ImportingConstructor]
        public InfPcWorkletTasksConverter(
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
        /// The worklet is stored as the Orchestrator of a workflow projection context, along with
        /// the conversion context's path, folder, definitions, folders and repository name, and the
        /// conversion context itself.
        /// </summary>
        protected override InfPcWorkflowDagProjectionContext CreateProjectionContext(InfPcWorklet orchestrator, InfPcOrchestrationConversionContext context)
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
            InfPcWorklet orchestrator,
            InfPcOrchestrationConversionContext context)
        {
            // Sanitizing both as an element name and as an identifier gives the traversal name
            // used for this worklet's translated tasks.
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
