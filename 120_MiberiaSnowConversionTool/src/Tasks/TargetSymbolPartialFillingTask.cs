/*
 * Runs the partial semantic-analysis task over each workspace item, but only when the target
 * symbol table service says symbols come from the AST. The enabled flag, logger and task are set
 * once in BeforeProcessingAsync and then shared through fields. UpdateItemAsync uses them per
 * item, and AfterProcessingAsync finishes the task. When disabled, each item is returned as its
 * own builder and no start or end message is logged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Common.Contracts;
using Miberia.Common.Tasks;
using static Miberia.Common.Tasks.ContainerTask;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.ConversionTool.Tasks;

/// <summary>
/// Executes only the target Snowflake Step1 (tables only).
/// Use only when SymbolTableTarget=ast.
/// </summary>
public class TargetSymbolPartialFillingTask : WorkspaceTask
{
    private ISnowConvertTask? snowflakeTask;
    private ILogger? logger;
    private bool isEnabled;

    protected override Task<bool> BeforeProcessingAsync()
    {
        logger = Container.GetExportedValueOrDefault<ILogger>();
        var targetTableService = Container.GetExportedValueOrDefault<ITargetSymbolTableService>();
        // With no service exported, the flag is false and every later step is skipped.
        isEnabled = targetTableService?.ShouldCollectFromAst() ?? false;

        if (!isEnabled)
            return base.BeforeProcessingAsync();

        var taskProvider = new SnowConvertTaskProvider(Container, SourceLanguage.SSIS, logger!);
        snowflakeTask = taskProvider.GetTask(TaskKind.PartialSemanticAnaylsis);

        // Only an analyzer over the Snowflake loader context gets symbol-key notification and
        // decoration clearing enabled.
        if (snowflakeTask is SemanticAnalyzer<Miberia.Snowflake.Loader.SfSymbolLoaderContext> semAnalyzer)
        {
            semAnalyzer.ShouldNotifySymbolKey = true;
            semAnalyzer.ClearDecorationsBeforeExecute = true;
        }

        snowflakeTask?.BeforeExecute(this);
        logger?.LogInformation("Target symbol table partial filling (Tables): STARTED");
        return base.BeforeProcessingAsync();
    }

    protected override Task<RepositoryItemBuilder> UpdateItemAsync(Row itemRow, IAstSource item)
    {
        var astSource = (AstSource)item;
        // Both a disabled step and a null task from the provider leave the item unchanged.
        if (!isEnabled || snowflakeTask == null)
            return Task.FromResult<RepositoryItemBuilder>(astSource.ToBuilder());

        // The builder produced through the out parameter replaces the item.
        snowflakeTask.Execute(astSource, out var newItem);
        return Task.FromResult<RepositoryItemBuilder>(newItem);
    }

    protected override Task<bool> AfterProcessingAsync()
    {
        // This is gated by the same flag as BeforeExecute, so AfterExecute never runs without a
        // matching start.
        if (isEnabled)
        {
            snowflakeTask?.AfterExecute(this, null);
            logger?.LogInformation("Target symbol table partial filling (Tables): COMPLETED");
        }
        return base.AfterProcessingAsync();
    }
}
