/*
 * Runs one tree of EFTask objects as a session. Setup composes this object from a MEF container
 * and fills in any part the caller did not set: start task, cancellation source, session id and
 * logger factory. It then builds a predecessor map from each task's BeforeTasks and AfterTasks,
 * initializes the tree and wires an optional event aggregator. Run may be called once: it raises
 * process events, waits for the start task and routes failures through HandleException.
 * HandleException shares a static table of seen exceptions with EFTask, so each exception is
 * logged only once. The configuration setters refuse a second value, and Dispose releases the
 * container and cancellation source only when the process created them.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Zenletia.Common.Tools.Transform;
using Miberia.Common.Events;
using Microsoft.Extensions.Logging;
using Zenletia.Common.Text;

namespace Miberia.Common.Tasks;

public class EFProcess : MarshalByRefObject, IDisposable
{
    /// <summary>
    /// Keyed by exception identity and held weakly, so an entry disappears with its exception. The
    /// value is bool.TrueString or bool.FalseString, recording whether the handler accepted the
    /// exception. Being static, it is shared by every process and task in the app domain.
    /// </summary>
    static ConditionalWeakTable<Exception, string>? caughtExceptions;
    long sessionId;
    internal Dictionary<string, object>? sessionData;
    /// <summary>
    /// Appended to generic task names in EFTask.Init and incremented each time, e.g. the first
    /// "Async-" becomes "Async-1".
    /// </summary>
    internal int NameCounter = 1;
    /// <summary>
    /// Maps a task to the tasks that must finish before it starts; it stays null when the process
    /// got no Tasks.
    /// </summary>
    Dictionary<EFTask, List<EFTask>>? predecessorMap;
    CompositionContainer? container;
    /// <summary>
    /// Keys that came from the caller through SessionData; Dispose removes them first so it never
    /// disposes caller-owned values.
    /// </summary>
    List<string>? externalDataKeys;
    /// <summary>
    /// disposeContainer and disposeCts are true only when the process created the object itself,
    /// which makes it the owner that Dispose releases.
    /// </summary>
    bool disposeContainer;
    bool disposeCts;
    bool disposed;
    EFTask? startTask;
    EFTask[]? tasks;
    CancellationTokenSource? cancellationTokenSource;
    ILoggerFactory? loggerFactory;
    List<IDisposable>? disposables;
    /// <summary>
    /// Filled by Init with the tasks by name; a non-null value marks the process as started.
    /// </summary>
    Dictionary<string, EFTask>? taskMap;
    ExceptionFormatter? exceptionFormatter;
    IExceptionHandler? exceptionHandler;
    EventAggregator? eventAggregator;

    /// <summary>
    /// CompareExchange stores the value only while the field is still 0, and a value of 0 is
    /// replaced by DateTime.UtcNow.Ticks, so Setup's SessionId = 0 yields a time-based id. A second
    /// set throws even when it repeats the same value.
    /// </summary>
    public long SessionId { internal get => sessionId; set {
        if (Interlocked.CompareExchange(ref sessionId, value == 0 ? DateTime.UtcNow.Ticks : value, 0) != 0)
            throw new ArgumentException("SessionId already set");
    } }

    public IDictionary<string, object> SessionData { set {
        if (sessionData != null)
            throw new ArgumentException("SessionData already set");

        // The dictionary is copied, so later changes to the caller's dictionary are not seen, and
        // its keys are recorded as external.
        sessionData = new Dictionary<string, object>(value);
        externalDataKeys = new List<string>(value.Keys);
    } }

    public CompositionContainer Container { internal get {
        // Lazily builds a thread-safe container over the ApplicationCatalog with double-checked
        // locking. The lock is on sessionData, so that field must exist first; Setup assigns it
        // before its first use of Container.
        if (container == null) {
            lock (sessionData!) {

                if (container == null) {
                    container = new CompositionContainer(new ApplicationCatalog(), CompositionOptions.IsThreadSafe);
                    disposeContainer = true;
                }
            }
        }
        return container;
    } set {
        // Only possible before the getter has created a default container; a supplied container
        // stays owned by the caller.
        if (container != null)
            throw new ArgumentException("Container already set");

        container = value;
        disposeContainer = false;
    } }

    public EFTask StartTask { set {
        if (startTask != null)
            throw new ArgumentException("StartTask already set");

        startTask = value;
    } }

    [ImportMany(RequiredCreationPolicy = CreationPolicy.NonShared)]
    public IEnumerable<EFTask> Tasks { set {
        // A second assignment throws only when the new sequence has at least one element; an empty
        // one, such as an ImportMany with no matching exports, replaces the array.
        if (tasks != null && value != null && value.GetEnumerator().MoveNext()) // Allow set like configuration files
            throw new ArgumentException("Tasks already set");

        tasks = value.ToArray();
    } }

    /// <summary>
    /// A supplied source is never disposed by the process; the getter assumes Setup or the caller
    /// has set one.
    /// </summary>
    public CancellationTokenSource CancellationTokenSource { internal get => cancellationTokenSource!; set {
        if (cancellationTokenSource != null)
            throw new ArgumentException("CancellationTokenSource already set");

        cancellationTokenSource = value;
    } }

    internal CancellationToken CancellationToken => cancellationTokenSource!.Token;

    [Import("LoggerFactory", AllowDefault = true)]
    public ILoggerFactory? LoggerFactory { get => loggerFactory; set {
        // Composition with AllowDefault passes null when no "LoggerFactory" export exists;
        // ignoring it keeps a factory the caller set earlier.
        if (value == null) // If it's not available via composition
            return;

        if (loggerFactory != null)
            throw new ArgumentException("Logger factory already set");

        loggerFactory = value;
    } }

    public ExceptionFormatter ExceptionFormatter {
        get 
        {
            // Lazy default: if two threads race, CompareExchange keeps the first instance and
            // drops the other.
            if (exceptionFormatter == null)
                Interlocked.CompareExchange(ref exceptionFormatter, new ExceptionFormatter(), null);
            return exceptionFormatter;
        }

        set
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            // Fails once any formatter is present, including a default the getter created, so a
            // custom one must be set before the first read.
            if (Interlocked.CompareExchange(ref exceptionFormatter, value, null) != null)
                throw new InvalidOperationException("ExceptionFormatter already set.");
        }
    }

    public IExceptionHandler ExceptionHandler
    {
        get
        {
            if (exceptionHandler == null)
                Interlocked.CompareExchange(ref exceptionHandler, DefaultExceptionHandler.Instance, null);
            return exceptionHandler;
        }

        set
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            // Throws after the getter has installed the default, so a custom handler must be set
            // before first use.
            if (Interlocked.CompareExchange(ref exceptionHandler, value, null) != null)
                throw new InvalidOperationException("ExceptionHandler already set.");
        }
    }

    internal EventAggregator? EventAggregator => eventAggregator;

    void Setup()
    {
        // Must happen before ComposeParts, because the Container getter locks on sessionData.
        if (sessionData == null) {
            sessionData = [];
        }

        // Satisfies the Tasks and LoggerFactory imports from the container.
        AttributedModelServices.ComposeParts(Container, this);

        if (startTask == null) {
            if (tasks == null)
                throw new InvalidOperationException("No tasks ");

            // Sorts by descending priority. For priorities 1 and 5, the comparer returns 4 when a
            // is the 1-task, so the 5-task comes first.
            Array.Sort(tasks, (a, b) => b.Priority - a.Priority);
            startTask = EFTask.Async("MainTask", tasks); // The order of execution is defined by the task priority
        }

        // Built whenever tasks came in, whether or not a StartTask was supplied.
        if(tasks != null)
            predecessorMap = new TaskConfigurator(tasks).GetPredecessorMap();

        if (cancellationTokenSource == null) {
            cancellationTokenSource = new CancellationTokenSource();
            disposeCts = true;
        }

        // Assigning 0 makes the setter store the current UTC ticks.
        if (sessionId == 0) 
            SessionId = 0;

        if (loggerFactory == null)
            loggerFactory = Microsoft.Extensions.Logging.Abstractions.NullLoggerFactory.Instance;

        // taskMap is assigned before Init runs, and Run relies on it being non-null to refuse a
        // second start.
        startTask.Init(this, null, taskMap = new Dictionary<string, EFTask>());

        SetupEventAggregator();
    }

    void SetupEventAggregator()
    {
        var createAgregator = false;

        // Reuses an aggregator exported by the container, or exports a new one.
        if ((eventAggregator = Container.GetExportedValueOrDefault<EventAggregator>()) == null) {
            eventAggregator = EventAggregator.Export(Container);
            createAgregator = true;
        }

        // Enumerating makes the container create each IEventListener export before HasListeners is
        // checked.
        foreach (var listener in Container.GetExportedValues<IEventListener>()) {
        }

        // A self-created aggregator with no listeners is removed again, leaving EventAggregator
        // null so tasks skip publishing.
        if (createAgregator && !eventAggregator.HasListeners) {
            eventAggregator.RemoveFrom(Container);
            eventAggregator = null;
        }
    }

    public void Run()
    {
        // taskMap becomes non-null during Setup, so a second call throws here.
        if (taskMap != null)
            throw new InvalidOperationException($"EFProcess {SessionId} already started.");

        Setup();

        // With no aggregator, both publishers stay null and no process events are raised.
        var onStarted = eventAggregator?.Publish<EFProcessStarted>(GetType());
        var onFinished = eventAggregator?.Publish<EFProcessFinished>(GetType());
        var logger = LoggerFactory!.CreateLogger(GetType());
        logger.LogInformation("EFProcess {0} started", SessionId);

        var chronometer = Stopwatch.StartNew();

        try {
            try { // unhandled exception handler
                onStarted?.Handler?.Invoke(this);
                // Execute(true) starts the start task on the thread pool.
                var task = startTask!.Execute(true);
                // Waiting with the process token ends the wait with OperationCanceledException as
                // soon as Cancel is called, even if tasks still run. A task failure arrives
                // wrapped in an AggregateException, and HandleException decides: true swallows it,
                // false lets it leave Run after the finally block.
                task.Wait(CancellationToken);
            }
            catch (OperationCanceledException) {
                logger.LogInformation($"EFProcess {SessionId} was canceled.");
            }
            catch (Exception ex) when (HandleException(logger, ex)) {
            }
        }
        finally {
            chronometer.Stop();
            // Elapsed time is logged whether the run finished, was cancelled or threw.
            logger.LogInformation("EFProcess {0} ended. Execution time: {1}", SessionId, chronometer.Elapsed);
            try {
                // A failing finished-handler goes through the same filter, so an unhandled one
                // propagates out of the finally block.
                onFinished?.Handler?.Invoke(this);
            }
            catch (Exception ex) when (HandleException(logger, ex)) {
            }
        }
    }

    bool HandleException(ILogger logger, Exception ex)
    {
        // Task.Wait wraps the task's exception in an AggregateException. Unwrapping a single inner
        // exception gives back the object the task may already have registered, so it is
        // recognized below.
        if (ex is AggregateException aex && aex.InnerExceptions.Count == 1)
            ex = aex.InnerException!;

        bool alreadyHandled = ExceptionAlreadyCaught(ex, out var data);

        // First sighting: log it at Critical with the formatter, ask the handler with
        // isFirstChance true and remember the answer.
        if (!alreadyHandled) {
            if (logger.IsEnabled(LogLevel.Critical))
                logger.Log(LogLevel.Critical, 0, $"Error in process {SessionId}:", ex, ExceptionFormatter.Formatter);
            RegisterCaughtException(ex, data = TryHandleException(true));
        }
        else 
        {
            // Already seen and left unhandled then: log the termination. In either case the
            // handler is asked again as a second chance, and that answer decides.
            if(!data) 
                logger.LogInformation($"EFProcess {SessionId} terminated because of unhandled exception.");

            data = TryHandleException(false);
        }

        return data;

        // A handler that throws counts as not handled, so the exception is rethrown.
        bool TryHandleException(bool isFirstChance)
        {
            try {
                return ExceptionHandler!.HandleException(this, ex, isFirstChance);
            }
            catch (Exception x) {
                if (logger.IsEnabled(LogLevel.Critical))
                    logger.Log(LogLevel.Critical, 0, $"Error handling exception in EFProcess {SessionId}. Message: {x.Message}.");
                return false;
            }
        }
    }

    /// <summary>
    /// Needs a cancellation source, which exists after Setup or once the caller supplied one; task
    /// tokens derive from it, so they are cancelled as well.
    /// </summary>
    public void Cancel()
    {
        cancellationTokenSource!.Cancel();
    }

    public EFTask? GetTask(string name)
    {
        // taskMap is filled during Setup, so this returns null before Run and for unknown names.
        return taskMap != null && taskMap.TryGetValue(name, out var task) ? task : null;
    }

    internal List<EFTask>? GetPredecessors(EFTask task)
    {
        // Null when nothing has to run before the task.
        return predecessorMap != null && predecessorMap.TryGetValue(task, out var tasks) ? tasks : null;
    }

    /// <summary>
    /// Turns the BeforeTasks and AfterTasks names into predecessorMap (task to the tasks that must
    /// run first) and relations (name to the names that follow), then rejects cycles. A.BeforeTasks
    /// = [B] and B.AfterTasks = [A] each add A to predecessorMap[B] and B to relations[A]. The
    /// fields are reference types, so the readonly struct can still fill them.
    /// </summary>
    readonly struct TaskConfigurator(EFTask[] tasks)
    {
        readonly EFTask[] tasks = tasks;
        readonly Dictionary<string, EFTask> taskMap = new Dictionary<string, EFTask>();
        readonly Dictionary<string, List<string>> relations = new Dictionary<string, List<string>>();
        readonly Dictionary<EFTask, List<EFTask>> predecessorMap = new Dictionary<EFTask, List<EFTask>>();

        public Dictionary<EFTask, List<EFTask>> GetPredecessorMap()
        {
            // Dictionary.Add throws if two tasks share a name.
            foreach (var task in tasks)
                taskMap.Add(task.Name, task);

            foreach (var task in tasks) {
                GetBeforeTaskRelations(task.Name, task.BeforeTasks);
                GetAfterTaskRelations(task.Name, task.AfterTasks);
            }

            CheckNoRecursion();
            return predecessorMap;
        }

        void GetBeforeTaskRelations(string taskName, IEnumerable<string>? nextTasks)
        {
            if (nextTasks != null) {
                var index = 0;
                List<string>? tn;
                if (!taskMap.TryGetValue(taskName, out EFTask? task))
                    throw new InvalidOperationException($"Task '{taskName}' is not known"); 
                // An existing list is already stored in relations and is extended in place; index
                // records its starting size.
                if (relations.TryGetValue(taskName, out tn))
                    index = tn.Count;
                else
                    tn = new List<string>();

                foreach (var nextTask in nextTasks) {
                    if (taskMap.TryGetValue(nextTask, out EFTask? nt))
                        AddPredecessor(task, nt);
                    else
                        throw new InvalidOperationException($"Task '{nextTask}' is not known");                        
                    tn.Add(nextTask);
                }

                // A new list is stored only if it received a name, which keeps relations free of
                // empty entries.
                if (tn.Count > index && index == 0) // new continuation
                    relations.Add(taskName, tn);
            }
        }

        /// <summary>
        /// predecessorMap[calledTask] collects every callingTask that must finish first.
        /// </summary>
        void AddPredecessor(EFTask callingTask, EFTask calledTask)
        {
            if (predecessorMap.TryGetValue(calledTask, out var callers))
                callers.Add(callingTask);
            else
                predecessorMap.Add(calledTask, [callingTask]);
        }

        void GetAfterTaskRelations(string taskName, IEnumerable<string>? previousTasks)
        {
            if (previousTasks != null) {
                if (!taskMap.TryGetValue(taskName, out var task))
                    throw new InvalidOperationException($"Task '{taskName}' is not known"); 
                foreach (var previousTask in previousTasks) {
                    if (taskMap.TryGetValue(previousTask, out EFTask? pt))
                        AddPredecessor(pt, task);
                    else
                        throw new InvalidOperationException($"Task '{previousTask}' is not known");
                    if (relations.TryGetValue(previousTask, out var tn))
                        tn.Add(taskName);
                    else
                        relations.Add(previousTask, [taskName]);
                }
            }
        }

        void CheckNoRecursion()
        {
            // One guard set serves every start point, because each walk empties it again on the
            // way back out.
            var graph = new HashSet<string>();

            foreach (var relation in relations)
                CheckNoRecursion(relation.Key, relation.Value, graph);
        }

        /// <summary>
        /// Depth-first walk in which loopGuard holds only the names on the current path, so meeting
        /// a name again on that path means a cycle. For A→B and B→A: start at A with guard {A},
        /// visit B with guard {A, B}, then B leads back to A, which is guarded, so it throws for A.
        /// A diamond A→B, A→C, B→D, C→D reaches D twice but never twice on one path, so it passes.
        /// </summary>
        void CheckNoRecursion(string taskName, List<string> taskContinuation, HashSet<string> loopGuard)
        {
            if (loopGuard.Contains(taskName))
                throw new InvalidOperationException($"Task '{taskName}' is called recursively");

            loopGuard.Add(taskName);
            foreach (var task in taskContinuation) {
                List<string>? tc;
                if (relations.TryGetValue(task, out tc))
                    CheckNoRecursion(task, tc, loopGuard);
            }
            loopGuard.Remove(taskName);
        }
    }

    /// <summary>
    /// Returns whether the exception is registered, and result carries the handled flag stored with
    /// it. result is false when the exception is unregistered, and any failure of the lookup counts
    /// as unregistered.
    /// </summary>
    internal static bool ExceptionAlreadyCaught(Exception ex, out bool result)
    {
        try
        {
            if (caughtExceptions != null && caughtExceptions.TryGetValue(ex, out var data))
            {
                result = data == bool.TrueString;
                return true;
            }
        }
        catch { } // Avoid crash
        result = false;
        return false;
    }

    internal static void RegisterCaughtException(Exception ex, bool handled)
    {
        if (caughtExceptions == null)
            Interlocked.CompareExchange(ref caughtExceptions, new(), null);
        // ConditionalWeakTable.Add throws for a key that is already present, so callers check
        // ExceptionAlreadyCaught first.
        caughtExceptions.Add(ex, handled ? bool.TrueString : bool.FalseString);
    }

    internal void SaveDisposable(IDisposable disposable)
    {
        // Used by EFTask.Init for its cancellation sources. The lock guards concurrent adds, and
        // Dispose takes the same lock.
        if (disposables == null)
            Interlocked.CompareExchange(ref disposables, new List<IDisposable>(), null);

        lock (disposables)
        {
            disposables.Add(disposable);
        }
    }

    #region IDisposable implementation

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The finalizer path releases nothing and only marks the object disposed.
    /// </summary>
    ~EFProcess()
    {
        Dispose(false);
    }

    protected virtual void Dispose(bool disposing)
    {
        // Repeated calls do nothing.
        if (disposed)
            return;

        if(disposing) {
            TransformationVisitors? transformations = null;
            // The container may already be disposed, in which case the dump is skipped.
            try {
                transformations = container?.GetExportedValueOrDefault<TransformationVisitors>();
            }
            catch (ObjectDisposedException) {
            }
            transformations?.Dump();

            if (sessionData != null) {
                // Caller-supplied entries are removed first, so only values the session itself
                // added get disposed.
                if (externalDataKeys != null) {
                    foreach (var key in externalDataKeys)
                        sessionData.Remove(key);
                }

                Type? lazyDef = null;
                // Lazy<T> values are disposed only if their value was already created, and
                // creation is never forced. IsValueCreated and Value are read by reflection
                // because T is unknown, and Lazy<T, TMetadata> does not match this check.
                foreach (var data in sessionData.Values) {
                    if (data is IDisposable d)
                    {
                        d.Dispose();
                    }
                    else if (data?.GetType() is Type t && t.IsConstructedGenericType 
                        && t.GetGenericTypeDefinition() == (lazyDef ??= typeof(Lazy<>))) {
                        try {
                            if ((bool)t.GetProperty("IsValueCreated")!.GetValue(data)!) {
                                (t.GetProperty("Value")!.GetValue(data) as IDisposable)?.Dispose();
                            }
                        }
                        catch { } // Ignore locked value
                    }
                }
            }

            if (disposables != null) {
                lock (disposables) {
                    // Each disposable is released even if another one throws.
                    foreach (var disposable in disposables) {
                        try {
                            disposable.Dispose();
                        }
                        catch { }
                    }
                }
            }

            if (disposeContainer && container != null)
                container.Dispose();

            // A source the process created is cancelled before disposal, so tasks still observing
            // its token see cancellation.
            if (disposeCts && cancellationTokenSource != null) {
                cancellationTokenSource.Cancel();
                cancellationTokenSource.Dispose();
            }
        }

        disposed = true;
    }
    #endregion
}
