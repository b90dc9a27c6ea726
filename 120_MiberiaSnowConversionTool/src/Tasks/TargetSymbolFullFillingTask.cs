/*
 * Runs the full semantic-analysis task over each workspace item, but only when the target symbol
 * table service asks for symbols to be collected from the AST. BeforeProcessingAsync decides this
 * once and caches the flag, the logger and the task in fields. UpdateItemAsync reads those fields
 * for each item, and AfterProcessingAsync closes the task. When the task is disabled, items pass
 * through as their own builder and nothing is logged.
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
/// Executes the target Snowflake Step2 (Views and top-level statements).
/// Use only when SymbolTableTarget=ast.
/// </summary>
public class TargetSymbolFullFillingTask : WorkspaceTask
{
    private ISnowConvertTask? snowflakeTask;
    private ILogger? logger;
    private bool isEnabled;

    protected override Task<bool> BeforeProcessingAsync()
    {
        logger = Container.GetExportedValueOrDefault<ILogger>();
        var targetTableService = Container.GetExportedValueOrDefault<ITargetSymbolTableService>();
        // A missing service counts as disabled, so no analysis is done at all.
        isEnabled = targetTableService?.ShouldCollectFromAst() ?? false;

        if (!isEnabled)
            return base.BeforeProcessingAsync();

        // The task is requested with SSIS as the source language.
        var taskProvider = new SnowConvertTaskProvider(Container, SourceLanguage.SSIS, logger!);
        snowflakeTask = taskProvider.GetTask(TaskKind.FullSemanticAnalysis);

        // Symbol-key notification and decoration clearing are switched on only for a semantic
        // analyzer over the Snowflake loader context; any other task keeps its defaults.
        if (snowflakeTask is SemanticAnalyzer<Miberia.Snowflake.Loader.SfSymbolLoaderContext> semAnalyzer)
        {
            semAnalyzer.ShouldNotifySymbolKey = true;
            semAnalyzer.ClearDecorationsBeforeExecute = true;
        }

        snowflakeTask?.BeforeExecute(this);
        logger?.LogInformation("Target symbol table full filling (Views and top-level objects): STARTED");
        return base.BeforeProcessingAsync();
    }

    protected override Task<RepositoryItemBuilder> UpdateItemAsync(Row itemRow, IAstSource item)
    {
        var astSource = (AstSource)item;
        // The cast comes first, so it applies even when disabled; a null task from the provider
        // also falls back to passing the item through.
        if (!isEnabled || snowflakeTask == null)
            return Task.FromResult<RepositoryItemBuilder>(astSource.ToBuilder());

        // Execute hands back the updated builder through its out parameter, and that builder
        // becomes the item's result.
        snowflakeTask.Execute(astSource, out var newItem);
        return Task.FromResult<RepositoryItemBuilder>(newItem);
    }

    protected override Task<bool> AfterProcessingAsync()
    {
        // AfterExecute runs only when the enabled branch in BeforeProcessingAsync could have
        // called BeforeExecute, so the two calls stay paired.
        if (isEnabled)
        {
            snowflakeTask?.AfterExecute(this, null);
            logger?.LogInformation("Target symbol table full filling (Views and top-level objects): COMPLETED");
        }
        return base.AfterProcessingAsync();
    }
}
