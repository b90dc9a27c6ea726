/*
 * Builds the control flow instrumentation for a package by handing each control flow executable to
 * the table reference collector registered for its creation name. The constructor indexes the
 * imported collectors by element kind. ProcessControlFlow then gathers the package's connection
 * managers into a context, searches every child executable for control flow executables, and keeps
 * the non-null task configurations the matching collectors return. Executables whose creation name
 * has no collector contribute nothing.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Instrumentation;

[Export]
public class ControlFlowLoggingConfigurationGenerator
{
    private readonly ISsisConnectionManagerService connectionManagerService;

    /// <summary>
    /// Maps a collector's ElementKind to the collector; if two collectors report the same kind, the
    /// one imported last replaces the earlier.
    /// </summary>
    private readonly Dictionary<string, ITableReferenceCollector> collectors;

    /// <summary>
    /// Initializes a new instance of the <see cref="ControlFlowLoggingConfigurationGenerator"/> class.
    /// </summary>
    [ImportingConstructor]
    public ControlFlowLoggingConfigurationGenerator(
        ISsisConnectionManagerService connectionManagerService,
        [ImportMany] IEnumerable<ITableReferenceCollector> tableReferenceCollectors)
    {
        this.connectionManagerService = connectionManagerService;
        collectors = new Dictionary<string, ITableReferenceCollector>();
        foreach (var collector in tableReferenceCollectors)
        {
            collectors[collector.ElementKind] = collector;
        }
    }

    public ControlFlowInstrumentation ProcessControlFlow(DtsxExecutable executable)
    {
        var tasks = new List<TaskConfig>();
        var localConnectionManagers = new Dictionary<string, DtsxExecutableConnectionManager>();
        // The map is filled before any task is processed, so collectors can resolve connection IDs
        // declared on this package.
        CollectConnectionManagers(executable, localConnectionManagers);
        var ctx = new ConfiguratorGeneratorContext(connectionManagerService, localConnectionManagers);
        ExtractTaskConfigurationFromExecutables(executable, tasks, ctx);
        return new ControlFlowInstrumentation(tasks);
    }

    private void ExtractTaskConfigurationFromExecutables(
        DtsxExecutable executable,
        List<TaskConfig> tasks,
        ConfiguratorGeneratorContext ctx)
    {
        // A package with no child executables yields an instrumentation with an empty task list.
        if (!executable.Executables.HasValue)
        {
            return;
        }

        foreach (var task in executable.Executables.Value.Executables)
        {
            new Searcher()
            {
                Spec = Spec.New<DtsxControlFlowExecutable>(
                singleExecutable =>
                {
                    ProcessExecutable(singleExecutable, tasks, ctx);
                })
            }.Execute(task);
        }
    }

    private static void CollectConnectionManagers(
        DtsxExecutable executable,
        Dictionary<string, DtsxExecutableConnectionManager> localConnectionManagers)
    {
        foreach (var cm in executable.ConnectionManagers)
        {
            if (cm.ObjectData.ConnectionManager.HasValue)
            {
                // Only entries carrying connection manager object data are kept. They are keyed by
                // DTSID so component connection references can be matched against them.
                localConnectionManagers[cm.DTSID.AsString()] = cm;
            }
        }
    }

    private void ProcessExecutable(
        DtsxControlFlowExecutable dtsxControlFlowExecutable,
        List<TaskConfig> tasks,
        ConfiguratorGeneratorContext ctx)
    {
        var newTask = CollectTaskConfig(dtsxControlFlowExecutable, ctx);
        if (newTask is not null)
        {
            tasks.Add(newTask);
        }
    }

    private TaskConfig CollectTaskConfig(DtsxControlFlowExecutable dtsxControlFlowExecutable, ConfiguratorGeneratorContext ctx)
    {
        var creationName = dtsxControlFlowExecutable.CreationName.Value?.Value.AsString();
        // A missing creation name, or one with no registered collector, returns null, which
        // ProcessExecutable drops.
        if (creationName is not null && collectors.TryGetValue(creationName, out var tableReferenceCollector))
        {
            return tableReferenceCollector.CollectInfoForTask(dtsxControlFlowExecutable, ctx);
        }

        return null;
    }
}
