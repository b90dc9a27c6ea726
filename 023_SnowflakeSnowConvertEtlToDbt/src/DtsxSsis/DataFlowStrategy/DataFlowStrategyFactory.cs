using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.DataFlowStrategy;

/// <summary>
/// Selects and manages output strategies based on configuration.
/// Filters strategies by available types and configuration settings to determine which strategy to execute.
/// This is the central registry and selector for all available output strategies.
/// </summary>
[Export(typeof(IDataFlowOutputStrategy))]
public class DataFlowStrategyFactory : IDataFlowOutputStrategy
{
    private readonly IDataFlowOutputStrategy actualStrategy;

    /// <summary>
    /// Initializes a new instance of the <see cref="DataFlowStrategyFactory"/> class.
    /// </summary>
    /// <param name="strategies">Collection of available output strategies.</param>
    [ImportingConstructor]
    public DataFlowStrategyFactory(
        [ImportMany("SsisToDbt")] IEnumerable<Lazy<IDataFlowOutputStrategy, IOutputTargetMetadata>> strategies,
        IEtlSqlProcessor sqlProcessor,
        ILogger logger,
        IIssueCommentGenerator issueCommentGenerator,
        [Import("SsisToSnowflakeScripting", AllowDefault = true)] bool ssisToSnowflakeScriptingEnabled = false)
    {
        // Without an exported "SsisToSnowflakeScripting" flag, the default is false and the output
        // target is dbt.
        var selectedTarget = ssisToSnowflakeScriptingEnabled
            ? EtlOutputTarget.SnowflakeScripting
            : EtlOutputTarget.Dbt;
        var declaredStrategy = strategies.FirstOrDefault(
            strategy => strategy.Metadata.OutputTarget == selectedTarget);
        // A missing strategy throws rather than quietly using the dbt strategy for a scripting
        // request.
        if (declaredStrategy is null)
        {
            throw new InvalidOperationException(
                $"Output target {selectedTarget} was requested but no matching data-flow strategy composed. Conversion cannot fall back to dbt.");
        }
        SelectedStrategy = declaredStrategy.Value;
        logger.LogInformation(
            "SSIS data-flow strategy selected for output target {OutputTarget}",
            declaredStrategy.Metadata.OutputTarget);
        // Wrap the selected strategy with the flat-file direct copy and
        // relational direct insert decorators.
        actualStrategy = new RelationalDirectInsertDecorator(
            new FlatFileDirectCopyDecorator(SelectedStrategy, sqlProcessor, logger),
            sqlProcessor,
            logger,
            issueCommentGenerator);
    }

    internal IDataFlowOutputStrategy SelectedStrategy { get; }

    /// <inheritdoc />
    public DataFlowProcessingResult ProcessDataFlow(DataFlowProcessingContext context)
    {
        return actualStrategy.ProcessDataFlow(context);
    }
}
