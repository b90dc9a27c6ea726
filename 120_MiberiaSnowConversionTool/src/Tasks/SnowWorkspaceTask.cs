/*
 * Base for tasks that delegate their work to the ISnowConvertTask the provider returns for the
 * subclass's TaskKind. Each item is executed through that task; when the provider returns none,
 * the item is passed on unchanged as its own builder. The before and after hooks call the task's
 * BeforeExecute and AfterExecute, then the base step.
 */
namespace Miberia.Snow.ConversionTool.Tasks;

using Zenletia.Common.AST;

using global::Miberia.Common.Tasks;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using System.Threading.Tasks;

public abstract class SnowWorkspaceTask : WorkspaceTask
{
    protected abstract TaskKind TaskKind { get; }

    [TaskParam(Required = true)]
    internal ISnowConvertTaskProvider TaskProvider { get; set; }

    /// <summary>
    /// Evaluated on every access, so each use calls TaskProvider.GetTask again. It is null when no
    /// provider is set.
    /// </summary>
    protected ISnowConvertTask CurrentTask => TaskProvider?.GetTask(TaskKind);

    protected override Task<Zenletia.Common.Store.RepositoryItemBuilder> UpdateItemAsync(
        ContainerTask.Row itemRow,
        IAstSource item)
    {
        var astSource = (AstSource)item;
        if (CurrentTask == null)
        {
            // Without a task, the item is returned as its own builder, unchanged.
            return Task.FromResult((Zenletia.Common.Store.RepositoryItemBuilder)astSource.ToBuilder());
        }

        CurrentTask.Execute(astSource, out var output);
        return Task.FromResult((Zenletia.Common.Store.RepositoryItemBuilder)output);
    }

    protected override Task<bool> BeforeProcessingAsync()
    {
        CurrentTask?.BeforeExecute(this);
        return base.BeforeProcessingAsync();
    }

    protected override Task<bool> AfterProcessingAsync()
    {
        // AfterExecute always receives null as its second argument here.
        CurrentTask?.AfterExecute(this, null);
        return base.AfterProcessingAsync();
    }
}
