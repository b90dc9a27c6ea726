/*
 * Converts a worklet into a reusable stored procedure instead of a task graph, replacing the base
 * conversion path rather than extending it. It builds a procedure name from the context's current
 * folder and the worklet name and stores that name on the context. It then converts the inner
 * tasks and uses the first mapper that targets a stored procedure, also passing any
 * orchestrator-level issues from an overridable hook. The result is a reusable orchestration unit
 * named after the procedure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Enums;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorMappers;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt;

[Export(typeof(IEtlOrchestratorConverter<InfPcWorklet, InfPcOrchestrationConversionContext>))]
public class InfPcWorkletConverter
    : EtlOrchestratorConverter<InfPcWorklet, InfPcOrchestrationConversionContext>
{
    [ImportingConstructor]
    public InfPcWorkletConverter(
        ILogger logger,
        [ImportMany("InfPcToDbtAndSnowflakeScripting")]
        IEnumerable<IEtlOrchestratorMapper> orchestratorMappers,
        IEtlOrchestratorTasksConverter<InfPcWorklet, InfPcOrchestrationConversionContext> orchestratorTasksConverter)
        : base(logger, orchestratorMappers, orchestratorTasksConverter)
    {
    }

    protected override ISnowflakeEtlOrchestrationUnit ConvertOrchestrator(InfPcWorklet orchestrator,
        InfPcOrchestrationConversionContext context,
        IEtlAssessmentBuilderForPipelineContainer assessmentBuilderForPipelineContainer)
    {
        // Generate reusable procedure name from folder and worklet names
        var folderName = context.CurrentFolder?.Name.Value.AsString() ?? string.Empty;
        var workletName = orchestrator.GetName();
        // Example: folder "Sales" and worklet "Load" give "Sales_Load". With no current folder, or
        // an empty folder name, the result is just "Load".
        var procedureName = string.IsNullOrEmpty(folderName) ? workletName : $"{folderName}_{workletName}";
        // This overwrites the plain worklet name that the base Convert already set on the context,
        // so inner-task conversion and the mapper see the folder-qualified name.
        context.SetOrchestratorName(procedureName);
        var innerOrchestratorTasks = OrchestratorTasksConverter.ConvertInnerTasks(orchestrator, context, assessmentBuilderForPipelineContainer);

        var orchestratorMapper = OrchestratorMappers
            .FirstOrDefault(m => m.TargetOutput == EtlOrchestrationTargetOutput.StoredProcedure);

        // Unlike the base path, a missing stored-procedure mapper fails the worklet instead of
        // falling back to a task-graph mapper.
        if (orchestratorMapper is null)
            throw new InvalidOperationException("No stored procedure mapper found for worklet conversion.");

        // Besides the assessment builder, the details carry the hook's issues, which are empty
        // unless a derived class overrides GetOrchestratorLevelIssues.
        var orchestrationDetails = new OrchestrationConversionDetails(
            assessmentBuilderForPipelineContainer, GetOrchestratorLevelIssues(orchestrator));

        var convertedSql = orchestratorMapper.GetSnowflakeSqlOrchestrator(
            orchestrator, innerOrchestratorTasks, context, orchestrationDetails);

        return new ReusableSnowflakeOrchestrationUnit(procedureName, context.InputFilePath, convertedSql);
    }

    /// <summary>
    /// Hook for derived classes to provide orchestrator-level issues
    /// that are independent of individual tasks (e.g., job-level boundary errors).
    /// </summary>
    protected virtual IReadOnlyList<(Miberia.Snow.Issues.IssueName, object[])> GetOrchestratorLevelIssues(InfPcWorklet orchestrator)
        => Array.Empty<(Miberia.Snow.Issues.IssueName, object[])>();
}
