/*
 * Sends each workspace item to the assessment task exported for its source type, matching the
 * task's SourceType against the item's runtime type name. Items with no matching task pass through
 * unchanged if they are AstSource, and any other item type throws. The map of tasks is built on
 * first use from the container's exports.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Miberia.Common.Tasks;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment;
using System.Collections.Concurrent;


namespace Miberia.Snow.ConversionTool.Tasks;

public class EtlPreConversionAssessmentTask : WorkspaceTask
{
    private readonly Lazy<ConcurrentDictionary<string, IEtlPreConversionAssessmentTask>> assessmentTasks;

    public EtlPreConversionAssessmentTask()
    {
        // Lazy defers reading the container until the first item arrives. Its default thread-safe
        // mode builds the map only once under concurrent calls.
        this.assessmentTasks = new Lazy<ConcurrentDictionary<string, IEtlPreConversionAssessmentTask>>(this.CreateAssessmentTasks);
    }

    protected override Task<RepositoryItemBuilder> UpdateItemAsync(ContainerTask.Row itemRow, IAstSource item)
    {
        var assessmentTask = GetAssessmentTask(item);
        if (assessmentTask != null)
        {
            return Task.FromResult((RepositoryItemBuilder)assessmentTask.Assess(item));
        }

        if (item is AstSource genericAstSource)
        {
            return Task.FromResult((RepositoryItemBuilder)genericAstSource.ToBuilder());
        }

        throw new InvalidCastException($"Expected {nameof(AstSource)} but got {item.GetType().Name}.");
    }

    private ConcurrentDictionary<string, IEtlPreConversionAssessmentTask> CreateAssessmentTasks()
    {
        // The ConcurrentDictionary constructor throws ArgumentException if two exported tasks
        // report the same SourceType.
        return new ConcurrentDictionary<string, IEtlPreConversionAssessmentTask>(
            this.Container.GetExportedValues<IEtlPreConversionAssessmentTask>().Select(t => new KeyValuePair<string, IEtlPreConversionAssessmentTask>(
                t.SourceType, t)));
    }

    private IEtlPreConversionAssessmentTask? GetAssessmentTask(IAstSource item)
    {
        // The key is the simple type name, without namespace, so two item types with the same name
        // in different namespaces map to the same task.
        assessmentTasks.Value.TryGetValue(item.GetType().Name, out var task);
        return task;
    }
}
