/*
 * Runs a task through one fixed sequence: it binds every member marked TaskParamAttribute by
 * reflection, checks the enabled flag, calls BeforeExecuteAsync, ExecuteAsync and
 * AfterExecuteAsync, and then writes changed parameters back. A parameter value comes from the
 * shared Process.sessionData dictionary, from the repository when it is marked Persist, or from a
 * parameterless Init<Member> method. Access to the session dictionary is locked on the dictionary
 * itself. Progress reports are throttled by a tick timestamp that callers on several threads may
 * race for. Exception handlers for repository calls are built once per instance and cached.
 */
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Miberia.Common.Tasks
{
    public abstract class EFCustomTask : EFTask
    {
        /// <summary>
        /// Completed tasks kept for reuse, so overrides can return a result without allocating a
        /// new task each call.
        /// </summary>
        protected static readonly Task<RepositoryItemBuilder> NullResultTask = Task.FromResult<RepositoryItemBuilder>(null);
        protected static readonly Task<bool> SuccessfulTask = Task.FromResult(true);
        protected static readonly Task<bool> FailedTask = Task.FromResult(false);

        protected EFCustomTask(string name, bool isCancellable)
            : base(name, isCancellable)
        {
        }

        /// <summary>
        /// Not required, so a missing value leaves it null and RunAsync falls back to 2000 ms.
        /// </summary>
        [TaskParam]
        private int? ProgressSpanMillis;

        [TaskParam(Required = true)]
        protected internal Lazy<Repository> Repository { get; internal set; }

        [TaskParam(Required = true)]
        internal string RepositoryDirectory { get; set; }

        /// <summary>
        /// Bound under the key "&lt;task name&gt;.Enabled"; when that key is absent, the required
        /// flag makes the loader call InitEnabled, which returns true unless overridden.
        /// </summary>
        [TaskParam(Name = "{TaskName}.Enabled", Required = true)]
        private bool? enabled;

        /// <summary>
        /// UTC tick count of the last progress report, shared with HasProgressSpanElapsed and
        /// updated there by compare-and-swap.
        /// </summary>
        private long lastProgressTicks;
        private long progressSpanTicks;
        private ExceptionHandler repositoryExceptionHandler1;
        private ExceptionHandler repositoryExceptionHandler2;

        /// <summary>
        /// Parameters must be loaded before anything reads enabled, Repository or the progress
        /// span, because all of them are filled by LoadParamsAsync.
        /// </summary>
        private protected async override Task RunAsync()
        {
            using (Logger.BeginScope($"Task {Name}:{SessionId}"))
            {
                var prms = await LoadParamsAsync().ConfigureAwait(false);
                // ProgressSpanMillis is itself a task parameter, so it is read here, after
                // LoadParamsAsync fills it; when it has no value the default of 2000 ms
                // applies. Example: 2000 ms gives 20,000,000 ticks.
                progressSpanTicks = (ProgressSpanMillis ?? 2000) * TimeSpan.TicksPerMillisecond;
                // Backdates the last report by a quarter span, so the first throttled report can
                // come after three quarters of a span: with 2000 ms, after 1500 ms.
                lastProgressTicks = DateTime.UtcNow.Ticks - progressSpanTicks / 4;
                // Short-circuits: a disabled task skips BeforeExecuteAsync, and a false result
                // from it skips ExecuteAsync. Progress is reported on either path, but
                // AfterExecuteAsync and parameter storage run only when all three succeed.
                if (enabled.Value && await BeforeExecuteAsync().ConfigureAwait(false) && await ExecuteAsync().ConfigureAwait(false))
                {
                    ReportProgress();
                    await AfterExecuteAsync().ConfigureAwait(false);
                    StoreParams(prms);
                }
                else
                    ReportProgress();
            }
        }

        protected abstract Task<bool> ExecuteAsync();

        public bool? Enabled => enabled;

        protected virtual bool InitEnabled() => true;

        protected virtual Task<bool> BeforeExecuteAsync() => SuccessfulTask;

        protected virtual Task AfterExecuteAsync() => Task.CompletedTask;

        /// <summary>
        /// Wraps a predicate as an ExceptionHandler. The predicate and exception go into a struct
        /// passed by ref, and HandleException receives a lambda that reads them from that struct.
        /// </summary>
        public ExceptionHandler GetExceptionHandler(Func<Exception, bool> handler) =>
                        (sender, exception) =>
                        {
                            var d = new HandlerData
                            {
                                handler = handler,
                                exception = exception
                            };
                            return HandleException(sender, exception, ref d, (ref HandlerData d) => d.handler(d.exception));
                        };

        /// <summary>
        /// Caches one handler per flag value in a field. A true flag gets a predicate that returns
        /// false for every exception, and a false flag gets one that returns true. Each is created
        /// on first request only.
        /// </summary>
        public ExceptionHandler GetExceptionHandler(bool mustRethrow = true)
        {
            ExceptionHandler handler;
            if ((handler = mustRethrow ? repositoryExceptionHandler1 : repositoryExceptionHandler2) == null)
                if (mustRethrow) return repositoryExceptionHandler1 = GetExceptionHandler(ex => false);
                else return repositoryExceptionHandler2 = GetExceptionHandler(ex => true);
            else
                return handler;
        }

        private struct HandlerData
        {
            public Func<Exception, bool> handler;
            public Exception exception;
        }

        /// <summary>
        /// Has no child tasks.
        /// </summary>
        private protected override IEnumerable<EFTask> EnumerateChildTasks() => Enumerable.Empty<EFTask>();

        /// <summary>
        /// Wraps one bound parameter: its resolved name, its flags, its reflected field or
        /// property, and the value it held before loading.
        /// </summary>
        private struct FieldData
        {
            private static readonly Type nullableType = typeof(Nullable<>);
            public readonly string name;
            public readonly bool isRequired;
            public readonly bool isPersistent;
            readonly MemberInfo handle;
            public readonly object initialValue;
            readonly bool isProperty;

            public object GetValue(object owner) => isProperty ? ((PropertyInfo)handle).GetValue(owner) : ((FieldInfo)handle).GetValue(owner);
            public void SetValue(object owner, object value)
            {
                if (isProperty) ((PropertyInfo)handle).SetValue(owner, value); else ((FieldInfo)handle).SetValue(owner, value);
            }

            /// <summary>
            /// Non-nullable value types are rejected because a null current value is what marks a
            /// parameter as unset. For example, int throws here, while int? and string pass.
            /// </summary>
            private static void CheckType(string name, bool isProperty, MemberInfo handle)
            {
                Type type = isProperty ? ((PropertyInfo)handle).PropertyType : ((FieldInfo)handle).FieldType;
                if (type.IsValueType && !(type.IsConstructedGenericType && type.GetGenericTypeDefinition() == nullableType))
                    throw new InvalidOperationException(string.Format("Task parameter {0}.{1} must be a nullable (reference or Nullable<T>) type.", handle.DeclaringType.FullName, name));
            }

            /// <summary>
            /// isProperty is assigned inside the CheckType call. initialValue is set to null first
            /// because a struct constructor must assign every field before it can call an instance
            /// method such as GetValue.
            /// </summary>
            public FieldData(string name, bool isRequired, bool isPersistent, MemberInfo handle, object owner)
            {
                this.name = name;
                this.isRequired = isRequired;
                this.isPersistent = isPersistent;
                this.handle = handle;
                CheckType(name, isProperty = handle is PropertyInfo, handle);
                initialValue = null;
                initialValue = this.GetValue(owner);
            }

            /// <summary>
            /// Builds "Init" plus the member name with its first letter raised, so "enabled" gives
            /// "InitEnabled" and "Repository" gives "InitRepository". The method is invoked with no
            /// arguments. If no method has that name, the result is null and found is false.
            /// </summary>
            public object GetInitMethodValue(Dictionary<string, object> sessionData, object owner, out bool found)
            {
                var name = handle.Name;
                if (Char.IsLower(name[0]))
                {
                    var sb = new StringBuilder(name.Length + 4).Append("Init").Append(name);
                    sb[4] = Char.ToUpperInvariant(sb[4]);
                    name = sb.ToString();
                }
                else
                    name = "Init" + name;
                var method = owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                {
                    found = true;
                    return method.Invoke(owner, null);
                }
                else
                {
                    found = false;
                    return null;
                }
            }
        }

        /// <summary>
        /// Name and AltName may contain {TaskName} or {DeclaringTaskName}. Persist selects the
        /// repository over the session dictionary.
        /// </summary>
        [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
        protected class TaskParamAttribute : Attribute
        {
            internal static readonly Type Type = typeof(TaskParamAttribute);
            public string Name { get; set; }
            public bool Required { get; set; }
            public bool Persist { get; set; }
            public string AltName { get; set; }
        }

        /// <summary>
        /// Walks from the runtime type up the base chain, stopping before EFTask. DeclaredOnly
        /// ensures each level's members are seen once, with derived levels first. Every parameter
        /// is returned, including preset ones, so StoreParams can compare against initial values.
        /// </summary>
        private async Task<FieldData[]> LoadParamsAsync()
        {
            var fieldData = new List<FieldData>();
            var type = GetType();
            var stop = typeof(EFTask);
            var loadedParams = new Dictionary<string, Type>();
            do
            {
                await LoadParamsAsync(fieldData, loadedParams, type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)).ConfigureAwait(false);
                await LoadParamsAsync(fieldData, loadedParams, type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)).ConfigureAwait(false);
                type = type.BaseType;
            } while (type != stop);
            return fieldData.ToArray();
        }

        /// <summary>
        /// Lookup order for an unset member: the store under its name, then the Init method if
        /// Required, then the store under AltName. A parameter name seen twice anywhere in the
        /// hierarchy throws. A required parameter that is found with a null value does not throw
        /// and stays null.
        /// </summary>
        private async Task LoadParamsAsync(List<FieldData> fieldData, Dictionary<string, Type> loadedParams, MemberInfo[] members)
        {
            var logger = Logger; 
            for (int len = members.Length, i = 0; i < len; i++)
            {
                var fld = members[i];
                if (fld.GetCustomAttribute(TaskParamAttribute.Type) is TaskParamAttribute attr)
                {
                    var paramName = FindParameterName(attr, fld, out var altName);
                    if (loadedParams.TryGetValue(paramName, out var previousType))
                        throw new InvalidOperationException($"TaskParam {paramName} defined in {previousType.FullName} and {fld.DeclaringType.FullName}.");
                    loadedParams.Add(paramName, fld.DeclaringType);
                    var fd = new FieldData(paramName, attr.Required, attr.Persist, fld, this);
                    if (fd.initialValue == null)
                    {
                        var (prm, found) = await ReadStoreAsync(fd.name, fd.isPersistent).ConfigureAwait(false);
                        if (!found && fd.isRequired)
                            prm = fd.GetInitMethodValue(Process.sessionData, this, out found);
                        if (!found && altName != null)
                            (prm, found) = await ReadStoreAsync(altName, fd.isPersistent).ConfigureAwait(false);
                        if (prm != null)
                        {
                            if (logger.IsEnabled(LogLevel.Debug)) logger.LogDebug("TaskParam {0} = {1}", paramName, prm);
                            fd.SetValue(this, prm);
                        }
                        else if (!found && fd.isRequired)
                            throw new InvalidOperationException("Missing value for task parameter " + paramName + ".");
                    }
                    fieldData.Add(fd);
                }
            }
        }

        /// <summary>
        /// The key is the session id plus 47, as decimal text, followed by the name: session 5 and
        /// name "X" give "52X". unchecked lets the sum wrap at long.MaxValue instead of throwing.
        /// </summary>
        private Task<IRepositoryItem> ReadPersistantAsync(string name) =>
                Repository.Value
                    .RetrieveAsync(unchecked(SessionId + 47L).ToString() + name, RetrieveFlags.All, exceptionHandler: GetExceptionHandler(false), ct: CancellationToken);

        /// <summary>
        /// The dictionary is shared through Process, so reads lock on it. A null dictionary reports
        /// not found.
        /// </summary>
        private object ReadSession(string name, out bool found)
        {
            object prm = null;
            var session = Process.sessionData;
            if (session != null)
            {
                lock (session)
                {
                    found = session.TryGetValue(name, out prm);
                }
            }
            else
                found = false;
            return prm;
        }

        /// <summary>
        /// Writes only non-null values that differ from their initial value by Equals. A persisted
        /// value must be an IRepositoryItem and is stored synchronously. A session value is written
        /// under the resolved parameter name, so a value loaded from the session is written back as
        /// well.
        /// </summary>
        private void StoreParams(FieldData[] fields)
        {
            for (int i = 0, len = fields.Length; i < len; i++)
            {
                var field = fields[i];
                var value = field.GetValue(this);
                if (value != null && !value.Equals(field.initialValue))
                    if (field.isPersistent)
                        Repository.Value.StoreAsync((IRepositoryItem)value, exceptionHandler: GetExceptionHandler(false), ct: CancellationToken).GetAwaiter().GetResult();
                    else
                        lock (Process.sessionData) Process.sessionData[field.name] = value;
            }
        }

        /// <summary>
        /// Skips the builder when there is no '{'. For a task named "Copy", "{TaskName}.Enabled"
        /// becomes "Copy.Enabled". {DeclaringTaskName} becomes the simple name of the type
        /// declaring the member.
        /// </summary>
        private string ReplaceVariables(string paramName, MemberInfo mi)
            => paramName.IndexOf('{') >= 0 ? new StringBuilder(paramName)
                .Replace("{TaskName}", Name)
                .Replace("{DeclaringTaskName}", mi.DeclaringType.Name)
                .ToString() : paramName;

        /// <summary>
        /// For the repository, only a non-null item counts as found. For the session, a key present
        /// with a null value still counts as found.
        /// </summary>
        private async Task<(object value, bool found)> ReadStoreAsync(string paramName, bool isPersistent)
        {
            if (isPersistent)
            {
                var prm = await ReadPersistantAsync(paramName).ConfigureAwait(false);
                return (prm, prm != null);
            }
            else
                return (ReadSession(paramName, out bool found), found);
        }

        /// <summary>
        /// The member name is used when no Name is set. altName stays null unless AltName is set.
        /// </summary>
        private string FindParameterName(TaskParamAttribute attr, MemberInfo fld, out string altName)
        {
            altName = attr.AltName == null ? null : ReplaceVariables(attr.AltName, fld);
            return attr.Name == null ? fld.Name : ReplaceVariables(attr.Name, fld);
        }

        /// <summary>
        /// Nothing is built until Value is first read, and ExecutionAndPublication builds it at
        /// most once even under concurrent reads. By then RepositoryDirectory has been loaded.
        /// Postgres storage is chosen by type name only when a non-blank connection string
        /// resolves.
        /// </summary>
        protected virtual Lazy<Repository> InitRepository()
        {
            return new Lazy<Repository>(() =>
            {
                var container = Container;
                var connectionString = Miberia.Common.Store.PostgresStorage.ResolveConnectionString(container);
                if (!string.IsNullOrWhiteSpace(connectionString))
                    return new Repository(container, Process.LoggerFactory, RepositoryDirectory, "Miberia.Common.Store.PostgresStorage", null);
                else
                    return new Repository(container, Process.LoggerFactory, RepositoryDirectory, null, null);
            }, LazyThreadSafetyMode.ExecutionAndPublication);
        }

        /// <summary>
        /// SpecialFolderOption.Create creates the local application data folder if it is missing.
        /// The subfolders below it are not created here.
        /// </summary>
        protected virtual string InitRepositoryDirectory()
                    => Path.GetFullPath(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
                        "Miberia.NET", "CommonEF", "repo"));


        /// <summary>
        /// Cheap enough to call inside loops, because it reports only once a span has passed.
        /// </summary>
        protected void ReportProgressOnSpan()
        {
            if (HasProgressSpanElapsed())
                ReportProgress();
        }

        protected virtual void ReportProgress()
        {
        }

        /// <summary>
        /// Only the caller whose CompareExchange still sees the old timestamp returns true. Two
        /// threads that both see a span elapsed therefore produce a single report.
        /// </summary>
        private bool HasProgressSpanElapsed()
        {
            var now = DateTime.UtcNow.Ticks;
            var last = lastProgressTicks;
            return now - last > progressSpanTicks && Interlocked.CompareExchange(ref lastProgressTicks, now, last) == last;
        }
    }
}
