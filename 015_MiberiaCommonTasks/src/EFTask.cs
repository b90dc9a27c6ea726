/*
 * Provides the abstract base for tasks run by an EFProcess. Init binds a task to its process and
 * parent, registers a unique name and derives its cancellation token from the parent's or
 * process's token, optionally linked with its own source. Execute creates the task's Task only
 * once, awaits the predecessors from the process map and then the subclass's RunAsync, while
 * raising started and finished events and tracking status. Exception handling shares EFProcess's
 * static table of seen exceptions and consults the process handler, a virtual hook and a caller
 * check in turn. Static factories combine tasks into AggregateTask instances.
 */
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Miberia.Common.Events;
using Microsoft.Extensions.Logging;

namespace Miberia.Common.Tasks;

[DebuggerDisplay("{Name}")]
public abstract class EFTask : MarshalByRefObject
{
    /// <summary>
    /// Holds the result of the first Execute; later calls return the same Task, so a task runs at
    /// most once per process.
    /// </summary>
    Task? executedTask;
    readonly object lck = new byte[0];
    EFProcess? process;
    ILogger? logger;
    AggregateTask? parent;
    string? name;
    CancellationTokenSource? cancellationTokenSource;
    CancellationToken cancellationToken;
    /// <summary>
    /// Volatile because the running work writes it while other threads may read Status.
    /// </summary>
    private protected volatile EFTaskStatus taskStatus = EFTaskStatus.NotStarted;
    EventPublisher<EFTaskStarted>? taskStarted;
    EventPublisher<EFTaskFinished>? taskFinished;

    /// <summary>
    /// Placeholder names; Init appends the process's NameCounter to make them unique.
    /// </summary>
    internal const string SequenceName = "Secuence-";
    internal const string ContinuationName = "Continuation-";
    internal const string AsyncName = "Async-";

    /// <summary>
    /// A cancellable task gets its own source here, and Init links it to the parent's or the
    /// process's token.
    /// </summary>
    protected EFTask(string name, bool isCancellable)
    {
        this.name = name;
        if(isCancellable)
            cancellationTokenSource = new CancellationTokenSource();
    }

    private protected abstract IEnumerable<EFTask?> EnumerateChildTasks();

    public AggregateTask? Parent => parent;

    internal virtual void Init(EFProcess process, AggregateTask? parent, Dictionary<string, EFTask> taskMap)
    {
        // Init may repeat for the same process, but a task cannot move to another one.
        if (this.process != null && this.process != process)
            throw new ArgumentException("Process already set");

        this.process = process;
        this.parent = parent;
        // e.g. with NameCounter at 3, "Continuation-" becomes "Continuation-3" and the counter
        // moves to 4.
        if (IsGenericName(name!))
			name += process.NameCounter++;

        if (taskMap.ContainsKey(Name))
			throw new InvalidOperationException("Task name " + Name + " already used.");

		taskMap.Add(Name, this);
        // The linked token is cancelled by this task's Cancel or by cancellation of the parent's
        // token (or, for a root, the process's token). Both sources are handed to the process for
        // disposal.
        if (cancellationTokenSource != null) {
            process.SaveDisposable(cancellationTokenSource);
            var lnkTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationTokenSource.Token, parent == null ? process.CancellationToken : parent.CancellationToken);
            process.SaveDisposable(lnkTokenSource);

            cancellationToken = lnkTokenSource.Token;
        }
        else
            cancellationToken = parent == null ? process.CancellationToken : parent.CancellationToken;
    }

    protected static bool IsGenericName(string name) => name == SequenceName || name == ContinuationName || name == AsyncName;

    public bool IsCancellable => cancellationTokenSource != null;

    /// <summary>
    /// Cancels this task's own source; tasks whose tokens derive from this one are cancelled too.
    /// </summary>
    public void Cancel()
    {
        if (cancellationTokenSource == null)
            throw new InvalidOperationException("Task " + Name + " is not cancellable.");
        cancellationTokenSource.Cancel();
    }

    public void CancelAll() => Process.Cancel();

    public EFProcess Process => process!;

    protected long SessionId => process!.SessionId;

    public CompositionContainer Container => process!.Container;

    public CancellationToken CancellationToken => cancellationToken;

    public ILogger Logger => logger!;

    /// <summary>
    /// Falls back to the class name when the task was constructed with a null name.
    /// </summary>
    public string Name => name ??= GetType().Name;

    public EFTaskStatus Status => taskStatus;

    public IEnumerable<EFTask?> ChildTasks => EnumerateChildTasks();

    /// <summary>
    /// BeforeTasks names the tasks this one must run before, and AfterTasks names the tasks that
    /// must run before it; EFProcess builds its predecessor map from both.
    /// </summary>
    protected internal virtual IEnumerable<string>? BeforeTasks => null;

    protected internal virtual IEnumerable<string>? AfterTasks => null;

    protected internal abstract int Priority { get; }

    internal Task Execute(bool inParallel)
    {
        // The check outside the lock is a fast path. The ??= inside the lock ensures that when
        // several successors await the same predecessor at once, only one Task is created.
        if (executedTask is not null)
            return executedTask;

        var predecessors = process!.GetPredecessors(this);

        lock (lck)
            return executedTask ??= Execute(inParallel, predecessors);
    }

    Task Execute(bool inParallel, List<EFTask>? predecessors)
    {
        // The publisher fields are passed by reference to the aggregator; without one they stay as
        // they are, and the ?. calls below skip null handlers.
        process!.EventAggregator?.Publish(ref taskStarted, GetType());
        process!.EventAggregator?.Publish(ref taskFinished, GetType());

        // An already cancelled token ends the task at once: no logger is created, and neither the
        // predecessors nor RunAsync run.
        if (cancellationToken.IsCancellationRequested) {
            taskStatus = EFTaskStatus.Cancelled;
            return Task.CompletedTask;
        }
        else {
            taskStatus = EFTaskStatus.Running;
            logger = Process.LoggerFactory!.CreateLogger(GetType());

            // With inParallel, Task.Run returns a cancelled Task if the token is cancelled before
            // the work starts. Without it, Work runs on the caller's thread until its first await.
            return inParallel ? Task.Run(() => Work(), CancellationToken) : Work();

            async Task Work() {
                try {
                    taskStarted?.Handler?.Invoke(this);
                    // Each predecessor is started with the same inParallel and awaited in list
                    // order; their Tasks are memoized, so a shared predecessor runs once.
                    if (predecessors != null) {
                        foreach (var pre in predecessors)
                            await pre.Execute(inParallel);
                    }
                    // If the token was cancelled, the handlers see the failure wrapped in an
                    // OperationCanceledException. When the filter returns false, the original
                    // exception, not the wrapper, propagates and faults the Task.
                    await RunAsync();
                }
                catch (Exception ex) when (HandleException(this, CancellationToken.IsCancellationRequested ? new OperationCanceledException("", ex, CancellationToken) : ex)) {}
                finally {
                    SetFinalStatus();
                }
            }
        }
    }

    private protected abstract Task RunAsync();

    private protected void SetFinalStatus()
    {
        // Only a Running status changes, so a Faulted status set by HandleException stays.
        if (taskStatus == EFTaskStatus.Running)
            taskStatus = CancellationToken.IsCancellationRequested ? EFTaskStatus.Cancelled : EFTaskStatus.Completed;
        try {
            taskFinished?.Handler?.Invoke(this);
        }
        catch (Exception ex) when (HandleException(this, ex)) {
        }
    }

    protected bool HandleException(object? sender, Exception exception)
    {
        byte data = 0;
        // Overload whose extra check always passes.
        return HandleException(sender, exception, ref data, static (ref byte d) => true);
    }

    /// <summary>
    /// Hook for subclasses; its answer is combined with the process handler's.
    /// </summary>
    protected virtual bool HandleException(object? sender, Exception exception, bool isFirstChance) => true;

    private protected delegate bool TryHandler<T>(ref T data);

    private protected bool HandleException<T>(object? sender, Exception exception, ref T data, TryHandler<T> tryHandler)
    {
        // Follows the same scheme as EFProcess.HandleException over the shared static table. The
        // first catch logs and registers the exception, while a later catch of the same object,
        // e.g. in a parent task or the process, only asks the handlers again with isFirstChance
        // false.
        bool alreadyHandled = EFProcess.ExceptionAlreadyCaught(exception, out var isHandled);

        if (!alreadyHandled) {
            if (Logger.IsEnabled(LogLevel.Critical))
                Logger.Log(LogLevel.Critical, 0, $"Error executing task {Name}:", exception, Process.ExceptionFormatter!.Formatter);
            EFProcess.RegisterCaughtException(exception, isHandled = TryHandleException(true, sender, exception, ref data, tryHandler));
        }
        else
            isHandled = TryHandleException(false, sender, exception, ref data, tryHandler);

        // Status turns Faulted only when this task is the sender and is still Running.
        if (!isHandled && taskStatus == EFTaskStatus.Running && sender == this) 
            taskStatus = EFTaskStatus.Faulted;
        return isHandled;
    }

    private bool TryHandleException<T>(bool isFirstChance, object? sender, Exception exception, ref T data, TryHandler<T> tryHandler)
    {
        try {
            exception.SetData(sender, isFirstChance);
            // The three checks run in order and stop at the first false: process handler, virtual
            // hook, then tryHandler.
            return Process.ExceptionHandler!.HandleException(this, exception, isFirstChance)
                            && HandleException(sender, exception, isFirstChance)
                            && tryHandler(ref data);
        }
        catch (Exception x) {
            // A throwing handler cancels the whole process and leaves the exception unhandled.
            if (Logger.IsEnabled(LogLevel.Critical))
                Logger.Log(LogLevel.Critical, 0, $"Error handling exception in task {Name}. Message: {x.Message}.");
            Process.Cancel();
            return false;
        }
    }

#pragma warning disable CS0618 // Type or member is obsolete
    [Obsolete]
    public static EFTask Sequence(params EFTask[] tasks) => Sequence(SequenceName, false, tasks);
#pragma warning restore CS0618 // Type or member is obsolete

    public static EFTask Sequence(string name, params EFTask[] tasks) => Sequence(name, false, tasks);

    /// <summary>
    /// A single task is returned unwrapped, so name and isCancellable are ignored in that case.
    /// </summary>
    public static EFTask Sequence(string name, bool isCancellable, params EFTask[] tasks) => tasks.Length == 1 ? tasks[0] : new AggregateTask(name, tasks, isCancellable);

#pragma warning disable CS0618 // Type or member is obsolete
    [Obsolete]
    public static EFTask Continuation(EFTask task, params EFTask[] continuation) => Continuation(ContinuationName, false, task, continuation);
#pragma warning restore CS0618 // Type or member is obsolete

    public static EFTask Continuation(string name, EFTask task, params EFTask[] continuation) => Continuation(name, false, task, continuation);

    /// <summary>
    /// With no continuation, the task itself is returned.
    /// </summary>
    public static EFTask Continuation(string name, bool isCancellable, EFTask task, params EFTask[] continuation) => continuation.Length == 0 ? task : new AggregateTask(name, [ task ], continuation, isCancellable);

#pragma warning disable CS0618 // Type or member is obsolete
    [Obsolete]
    public static EFTask Async(params EFTask[] tasks) => Async(AsyncName, false, tasks);
#pragma warning restore CS0618 // Type or member is obsolete

    public static EFTask Async(string name, params EFTask[] tasks) => Async(name, false, tasks);

    /// <summary>
    /// Passes a null continuation to AggregateTask; a single task is returned unwrapped.
    /// </summary>
    public static EFTask Async(string name, bool isCancellable, params EFTask[] tasks) => tasks.Length == 1 ? tasks[0] : new AggregateTask(name, tasks, null, isCancellable);
}

#pragma warning disable CS0618 // Type or member is obsolete
/// <summary>
/// Obsolete extension forms that always use the generic placeholder names.
/// </summary>
[Obsolete]
public static class Ext
{
    [Obsolete]
    public static EFTask ContinueWith(this EFTask task, params EFTask[] continuation) => 
        EFTask.Continuation(EFTask.ContinuationName, false, task, continuation);

    [Obsolete]
    public static EFTask AsyncWith(this EFTask task, params EFTask[] asyncTasks) => 
        EFTask.Async(EFTask.AsyncName, false, Prepend(task, asyncTasks));

    [Obsolete]
    public static EFTask SequenceWith(this EFTask task, params EFTask[] sequenceTasks) => 
        EFTask.Sequence(EFTask.SequenceName, false, Prepend(task, sequenceTasks));

    static EFTask[] Prepend(EFTask task, EFTask[] tasks)
    {
        // e.g. task T with [A, B] gives [T, A, B].
        var result = new EFTask[tasks.Length + 1];
        result[0] = task;
        tasks.CopyTo(result, 1);
        return result;
    }
}
#pragma warning restore CS0618 // Type or member is obsolete
