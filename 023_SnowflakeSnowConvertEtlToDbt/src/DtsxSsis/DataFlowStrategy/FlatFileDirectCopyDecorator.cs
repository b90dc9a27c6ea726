/*
 * Wraps another data-flow output strategy and, when FlatFileDirectCopyPlan resolves a plan for the
 * context, returns a Snowflake Scripting result built from that plan instead of calling the
 * wrapped strategy. On that folded path it records target-write lineage, marks every
 * transformation in the execution order as represented by the script, and flushes pending report
 * entries before it returns.
 */
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;

using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.DataFlowStrategy;

public class FlatFileDirectCopyDecorator : IDataFlowOutputStrategy
{
    private readonly IDataFlowOutputStrategy innerStrategy;
    private readonly IEtlSqlProcessor sqlProcessor;
    private readonly ILogger logger;

    public FlatFileDirectCopyDecorator(
        IDataFlowOutputStrategy innerStrategy,
        IEtlSqlProcessor sqlProcessor,
        ILogger logger)
    {
        this.innerStrategy = innerStrategy ?? throw new ArgumentNullException(nameof(innerStrategy));
        this.sqlProcessor = sqlProcessor ?? throw new ArgumentNullException(nameof(sqlProcessor));
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public DataFlowProcessingResult ProcessDataFlow(DataFlowProcessingContext context)
    {
        // A context the plan cannot resolve goes to the inner strategy unchanged, so this
        // decorator only adds a path and never stands in the way of the wrapped strategy.
        if (!FlatFileDirectCopyPlan.TryResolve(context, out var plan))
        {
            return innerStrategy.ProcessDataFlow(context);
        }

        var (script, filePath, postStatements) = plan.BuildArtifacts();

        // Record lineage and target elements for the folded script
        // before returning it.
        plan.RegisterTargetWriteLineage(context, sqlProcessor, logger);
        // These report registrations run only after BuildArtifacts has returned, so if building
        // the artifacts throws, nothing is recorded for this data flow.
        context.RegisterSnowflakeScriptTargetElements();
        context.ReportsBuilder.RegisterPendingEntries();

        logger.LogInformation(
            "Folded Flat File Source data flow {Name} into direct COPY INTO",
            context.ExecutableName);

        // The plan's file path is passed as the single file-format script entry. The result is
        // marked as a callable procedure only when no enclosing ForEach container id was resolved:
        // a null or blank id gives true, while a non-blank id gives a per-iteration body.
        return DataFlowProcessingResult.FromSnowflakeScript(
            script,
            fileFormatScripts: [filePath],
            collapsedForEachContainerRefId: plan.CollapsedForEachContainerRefId,
            forEachContainerRefId: plan.ForEachContainerRefId,
            forEachFileStagePath: plan.ForEachFileStagePath,
            emitsCallableProcedure: string.IsNullOrWhiteSpace(plan.ForEachContainerRefId),
            postStatements: postStatements);
    }
}
