/*
 * Runs conversion tasks that are discovered as MEF exports from a CompositionContainer over a SQL
 * source. The task map is built once, lazily and under a lock, from exports named after the source
 * language followed by unnamed ones, and it is keyed by TaskKind. The ExecuteTasks overloads
 * either load raw code through an ISqlLoader or take an AstSource. They then run the requested
 * kinds in order on one shared builder, calling BeforeExecute, ExecuteWithBuilder and AfterExecute
 * on each task. The results are ANDed, unknown kinds are skipped, and an exception is logged and
 * turned into false. One overload pretty-prints the result with two-space indentation.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition.Hosting;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Tools;
using Miberia.Snow.Common.Tasks;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.Common;

public class SnowConvertTaskProvider : ISnowConvertTaskProvider
{
    private readonly CompositionContainer container;
    private readonly SourceLanguage language;
    /// <summary>
    /// Guards the one-time creation of the task map.
    /// </summary>
    private readonly object locker = new object();
    private readonly ILogger? logger;
    private ISqlLoader? loader;
    private ConcurrentDictionary<TaskKind, ISnowConvertTask>? tasks;
    public SnowConvertTaskProvider(CompositionContainer container, SourceLanguage language, ILogger? logger = null)
    {
        this.container = container;
        this.language = language;
        tasks = null;
        this.logger = logger;
    }

    /// <summary>
    /// Resolved from the container on first access and cached in the loader field.
    /// </summary>
    private ISqlLoader? Loader => loader ??= container.GetExportedValue<ISqlLoader>();
    private ConcurrentDictionary<TaskKind, ISnowConvertTask> Tasks
    {
        get
        {
            // Double-checked locking: the outer check avoids the lock once the map exists. The map
            // is filled in a temporary dictionary and published whole, so readers never see it
            // half-built.
            if (tasks == null)
            {
                lock (locker)
                {
                    if (tasks == null)
                    {
                        var tasksTmp = new ConcurrentDictionary<TaskKind, ISnowConvertTask>();
                        var tasksToRun = GetTasks();
                        foreach (var task in tasksToRun)
                        {
                            // TryAdd keeps the first task for each kind, so a language-specific
                            // export wins over an unnamed export of the same kind.
                            tasksTmp.TryAdd(task.Kind, task);
                        }
                        tasks = tasksTmp;
                    }
                }
            }
            return tasks;
        }
    }

    public ISnowConvertTask? GetTask(TaskKind kind)
    {
        // A kind with no registered task gives null.
        return Tasks.GetValueOrDefault(kind);
    }

    public bool ExecuteTasks(string code, out AstSource? source, string fileName, params TaskKind[] tasksToExecute)
    {
        source = null;
        if (Loader == null)
        {
            return false;
        }

        source = Loader?.Load(language, fileName, code);
        if (source == null)
        {
            return false;
        }

        var builder = source.ToBuilder();
        // Raw code has no enclosing position, so the line offset, column offset and cell id are
        // all zero.
        var result = ExecuteTasks(source, ref builder, 0, 0, 0, tasksToExecute);
        if (!result)
        {
            return false;
        }

        // Reached only on success; on failure, source keeps the loaded, untransformed tree.
        source = builder.ToSource();

        return true;
    }

    public bool ExecuteTasks(AstSource source, int lineOffset, int columnOffset, int cellId, out string transformedCode, params TaskKind[] tasksToExecute)
    {
        var result = ExecuteTasks(source, lineOffset, columnOffset, cellId, out AstSourceBuilder? transformedBuilder, tasksToExecute);

        var writer = new StringWriter();
        var options = Zenletia.Common.Tools.PrettyPrinter.PrettyPrinterOptions.Spaced(numIndentSpaces: 2);

        // Prints even when a task reported failure, so the text may be partly transformed.
        transformedBuilder?.Root.Services.PrettyPrinter.Print(transformedBuilder.ToSource(), writer, options);

        transformedCode = writer.ToString();

        return result;
    }

    public bool ExecuteTasks(AstSource source, int lineOffset, int columnOffset, int cellId, out AstSourceBuilder? resultSourceBuilder, params TaskKind[] tasksToExecute)
    {
        var sourceBuilder = source.ToBuilder();
        var result = ExecuteTasks(source, ref sourceBuilder, lineOffset, columnOffset, cellId, tasksToExecute);
        resultSourceBuilder = sourceBuilder;
        return result;
    }

    public bool ExecuteTasks(AstSource source, ref AstSourceBuilder builder, params TaskKind[] tasksToExecute)
    {
        return ExecuteTasks(source, ref builder, 0, 0, 0, tasksToExecute);
    }

    private bool ExecuteTasks(AstSource source, ref AstSourceBuilder sourceBuilder, int lineOffset, int columnOffset, int cellId, params TaskKind[] tasksToExecute)
    {
        var result = true;
        try
        {
            foreach (var taskKind in tasksToExecute)
            {
                if (Tasks.TryGetValue(taskKind, out var task))
                {
                    task.BeforeExecute();
                    // Because of the AND, a task returning false does not stop later tasks; only
                    // an exception does.
                    result &= task.ExecuteWithBuilder(source, ref sourceBuilder, lineOffset, columnOffset, cellId);
                    // AfterExecute receives null and the original source, not the builder.
                    task.AfterExecute(null, source);
                }
            }
        }
        catch (Exception ex)
        {
            logger?.LogError(ex.ToString());
            return false;
        }
        return result;
    }

    private IEnumerable<ISnowConvertTask> GetTasks()
    {
        // The language's enum text is used as the export contract name, and unnamed exports are
        // appended after the language-specific ones.
        return container.GetExportedValues<ISnowConvertTask>(language.ToString()).Concat(container.GetExportedValues<ISnowConvertTask>());
    }
}
