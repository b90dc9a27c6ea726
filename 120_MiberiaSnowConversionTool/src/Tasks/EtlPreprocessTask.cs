/*
 * Runs the ETL preprocessing stage. Each item is given to the exported preprocess task whose
 * SourceType equals the item's runtime type name, and items with no match pass through unchanged.
 * The item is cast to AstSource first, so any other type throws InvalidCastException even when a
 * matching task exists.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Miberia.Common.Tasks;
using Snowflake.SnowConvert.EtlToDbt.Preprocess;
using System.Collections.Concurrent;

namespace Miberia.Snow.ConversionTool.Tasks;

public class EtlPreprocessTask : WorkspaceTask
{
    private ConcurrentDictionary<string, IEtlPreprocessTask>? preprocessTasks;

    protected override Task<RepositoryItemBuilder> UpdateItemAsync(ContainerTask.Row itemRow, IAstSource item)
    {
        var astSource = (AstSource)item;
        var preprocessTask = GetPreprocessTask(item);
        if (preprocessTask == null)
        {
            return Task.FromResult((RepositoryItemBuilder)astSource.ToBuilder());
        }

        return Task.FromResult((RepositoryItemBuilder)preprocessTask.Preprocess(item));
    }

    private IEtlPreprocessTask? GetPreprocessTask(IAstSource item)
    {
        // The map is built from the container on the first call and reused for later items.
        if (preprocessTasks == null)
        {
            var tasks = this.Container.GetExportedValues<IEtlPreprocessTask>();
            // ToDictionary throws if two exported tasks share a SourceType.
            preprocessTasks = new ConcurrentDictionary<string, IEtlPreprocessTask>(tasks.ToDictionary(t => t.SourceType));
        }
        preprocessTasks!.TryGetValue(item.GetType().Name, out var task);
        return task;
    }
}
