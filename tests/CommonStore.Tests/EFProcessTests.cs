/*
 * Runs an EFProcess over tasks found by composition and checks, from a shared log of start and end
 * marks, that each task starts only after the tasks it follows and that a failure stops those that
 * follow it. Each RecordingTask writes its name with ":start", waits 30 ms, then either throws or
 * writes its name with ":end". The tasks differ only in name, priority, the tasks they follow, and
 * whether they fail. The tests put the log queue in the session data under Log.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Miberia.Common.Tasks;

namespace CommonStore.Tests;

/// <summary>A task that writes when it starts and ends to the session's "Log" queue.</summary>
public abstract class RecordingTask : EFCustomTask
{
    /// <summary>
    /// A required task parameter; the tests supply it through the session key Log.
    /// </summary>
    [TaskParam(Required = true)]
    private ConcurrentQueue<string> Log;

    protected RecordingTask(string name)
        : base(name, false)
    {
    }

    /// <summary>
    /// False by default; FailingParseTask overrides it to true.
    /// </summary>
    protected virtual bool Fails => false;

    protected override async Task<bool> ExecuteAsync()
    {
        Log.Enqueue(Name + ":start");
        // The wait keeps each task running for a while, so a follower that started too early would
        // show its start mark before its predecessor's end mark.
        await Task.Delay(30);
        if (Fails)
            throw new InvalidOperationException(Name + " failed");
        Log.Enqueue(Name + ":end");
        return true;
    }
}

// Priorities are the reverse of the order the AfterTasks impose: the process starts the tasks by
// priority, and each must still wait for the tasks it follows.
[Export(typeof(EFTask)), PartCreationPolicy(CreationPolicy.NonShared)]
public sealed class ParseTask : RecordingTask
{
    public ParseTask() : base("Parse") { }

    protected override int Priority => 1;
}

[Export(typeof(EFTask)), PartCreationPolicy(CreationPolicy.NonShared)]
public sealed class ConvertTask : RecordingTask
{
    public ConvertTask() : base("Convert") { }

    protected override int Priority => 2;

    protected override IEnumerable<string> AfterTasks => ["Parse"];
}

[Export(typeof(EFTask)), PartCreationPolicy(CreationPolicy.NonShared)]
public sealed class WriteTask : RecordingTask
{
    public WriteTask() : base("Write") { }

    protected override int Priority => 3;

    protected override IEnumerable<string> AfterTasks => ["Convert"];
}

[Export(typeof(EFTask)), PartCreationPolicy(CreationPolicy.NonShared)]
public sealed class FailingParseTask : RecordingTask
{
    /// <summary>
    /// It keeps the name Parse so that Convert's AfterTasks still point at it.
    /// </summary>
    public FailingParseTask() : base("Parse") { }

    protected override int Priority => 1;

    protected override bool Fails => true;
}

public class EFProcessTests
{
    /// <summary>
    /// The catalog holds only the given types, so these are the only tasks the process can find.
    /// RepositoryDirectory points at the temporary folder.
    /// </summary>
    private static (EFProcess, ConcurrentQueue<string>) CreateProcess(TempFolder folder, params Type[] tasks)
    {
        var log = new ConcurrentQueue<string>();
        var process = new EFProcess
        {
            Container = new CompositionContainer(new TypeCatalog(tasks)),
            SessionData = new Dictionary<string, object> { ["Log"] = log, ["RepositoryDirectory"] = folder.Path },
        };
        return (process, log);
    }

    [Fact]
    public void Run_ExecutesTasksAfterTheTasksTheyFollow()
    {
        using var folder = new TempFolder();
        // The types are passed out of order, so the run order cannot come from catalog order.
        var (process, log) = CreateProcess(folder, typeof(WriteTask), typeof(ParseTask), typeof(ConvertTask));
        using (process)
        {
            process.Run();

            Assert.Equal(["Parse:start", "Parse:end", "Convert:start", "Convert:end", "Write:start", "Write:end"], log);
            foreach (var name in new[] { "Parse", "Convert", "Write" })
                Assert.Equal(EFTaskStatus.Completed, process.GetTask(name)!.Status);
        }
    }

    [Fact]
    public void Run_DoesNotRunTasksWhosePredecessorFailed()
    {
        using var folder = new TempFolder();
        var (process, log) = CreateProcess(folder, typeof(WriteTask), typeof(FailingParseTask), typeof(ConvertTask));
        using (process)
        {
            process.Run();

            // Only Parse starts. Convert and Write never start, yet they end up Faulted as well.
            Assert.Equal(["Parse:start"], log);
            Assert.Equal(EFTaskStatus.Faulted, process.GetTask("Parse")!.Status);
            Assert.Equal(EFTaskStatus.Faulted, process.GetTask("Convert")!.Status);
            Assert.Equal(EFTaskStatus.Faulted, process.GetTask("Write")!.Status);
        }
    }
}
