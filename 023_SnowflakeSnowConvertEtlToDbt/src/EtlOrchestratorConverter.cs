/*
 * Turns a source orchestrator into a Snowflake orchestration unit. Convert records the
 * orchestrator's name on the shared context before any conversion work, logs around it, and
 * delegates to the overridable ConvertOrchestrator. The default ConvertOrchestrator first converts
 * the inner tasks through the injected tasks converter. It then takes the first mapper whose
 * target output is a task graph and passes it the orchestrator, the converted tasks and the
 * context to produce SQL. That SQL is wrapped with the orchestrator name and the context's input
 * file path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Enums;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorMappers;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt;

public abstract class EtlOrchestratorConverter<TOrchestrator, TContext> : IEtlOrchestratorConverter<TOrchestrator, TContext>
    where TOrchestrator : IEtlOrchestrator
    where TContext : IOrchestrationConversionContext, IOrchestrationContextMutator
{
    private readonly ILogger logger;

    protected EtlOrchestratorConverter(
        ILogger logger,
        IEnumerable<IEtlOrchestratorMapper> orchestratorMappers,
        IEtlOrchestratorTasksConverter<TOrchestrator, TContext> orchestratorTasksConverter)
    {
        this.logger = logger;
        OrchestratorMappers = orchestratorMappers;
        OrchestratorTasksConverter = orchestratorTasksConverter;
    }

    protected IEnumerable<IEtlOrchestratorMapper> OrchestratorMappers { get; }

    protected IEtlOrchestratorTasksConverter<TOrchestrator, TContext> OrchestratorTasksConverter { get; }

    /// <summary>
    /// The name is set on the context first, so it is already in place when the tasks converter and
    /// the mapper receive that same context.
    /// </summary>
    public ISnowflakeEtlOrchestrationUnit Convert(TOrchestrator orchestrator, TContext context, IEtlAssessmentBuilderForPipelineContainer assessmentBuilderForPipelineContainer)
    {
        var orchestratorName = orchestrator.GetName();
        context.SetOrchestratorName(orchestratorName);

        logger.LogDebug("Converting Orchestrator '{OrchestratorName}'.", orchestratorName);

        var convertedOrchestrator = ConvertOrchestrator(orchestrator, context, assessmentBuilderForPipelineContainer);

        logger.LogDebug("Converted Orchestrator '{OrchestratorName}'.", orchestratorName);

        return convertedOrchestrator;
    }

    protected virtual ISnowflakeEtlOrchestrationUnit ConvertOrchestrator(
        TOrchestrator orchestrator, TContext context, IEtlAssessmentBuilderForPipelineContainer assessmentBuilderForPipelineContainer)
    {
        var innerOrchestratorTasks = OrchestratorTasksConverter.ConvertInnerTasks(orchestrator, context, assessmentBuilderForPipelineContainer);

        // If several injected mappers target TaskGraph, only the first in enumeration order is
        // used. If there are none, conversion stops with an exception instead of returning a unit.
        var orchestratorMapper = OrchestratorMappers
            .FirstOrDefault(mapper => mapper.TargetOutput == EtlOrchestrationTargetOutput.TaskGraph);

        if (orchestratorMapper is null)
            throw new InvalidOperationException($"No orchestrator mapper found for target output {EtlOrchestrationTargetOutput.TaskGraph}");

        var convertedSql = orchestratorMapper.GetSnowflakeSqlOrchestrator(orchestrator, innerOrchestratorTasks, context, new OrchestrationConversionDetails(assessmentBuilderForPipelineContainer));

        return new SnowflakeEtlOrchestrator(orchestrator.GetName(), context.InputFilePath, convertedSql);
    }
}
