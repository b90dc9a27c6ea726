/*
 * Base class for every pipeline task. The explicit ISnowConvertTask methods wrap the protected
 * hooks. Before and After catch any exception and record it, so they never throw. Execute builds a
 * builder from the source and passes it to ExecuteWithBuilder, which filters out skipped sources
 * and then runs the abstract Execute. An exception there is logged and turned into false. The
 * default Before and After hooks log a step banner and notify the task execution handler, while a
 * null sender skips both.
 */
using Microsoft.Extensions.Logging;
using Zenletia.Common.AST;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Miberia.Common.Tasks;
using Zenletia.Common.Store;
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition.Hosting;

namespace Miberia.Snow.Common.Tasks
{
    public abstract class SnowConvertTask : ISnowConvertTask
    {
        /// <summary>
        /// Fills in as, for example, "Step 3/8 - Semantic Analysis of Top Level Objects: STORED".
        /// </summary>
        public const string LogMessage = "Step {0}/8 - {1}: {2}";
        private readonly IAssessmentConfigurationProvider configurationProvider;
        private readonly ITaskExecutionHandler taskExecutionHandler;
        [Import]
        protected Miberia.Snow.Assessment.Interfaces.IExceptionsInventory? exceptionsInventory;
        public abstract TaskKind Kind { get; }

        // Keyed by phase|exception type — logs only one stack trace per (phase, type) to bound log volume
        // when a task throws repeatedly across many files.
        private readonly ConcurrentDictionary<string, byte> loggedLifecycleDetails = new();

        protected SnowConvertTask(ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider)
        {
            this.taskExecutionHandler = taskExecutionHandler;
            this.configurationProvider = configurationProvider;
        }

        [ImportAttribute(AllowDefault = true)]
        protected internal ILogger? Logger { get; set; }
        protected IAssessmentConfiguration Configuration => configurationProvider.Configuration;
        protected virtual string ErrorMessage => string.Empty;

        protected virtual string FriendlyName => string.Empty;

        protected virtual string Number => string.Empty;

        protected virtual bool SkipIfRootIsNull => true;

        void ISnowConvertTask.AfterExecute(WorkspaceTask sender, AstSource source)
        {
            // When ShouldSkip() is true, neither hook runs and nothing is recorded.
            if (ShouldSkip()) return;
            try
            {
                AfterExecute(sender, source);
            }
            catch (Exception ex)
            {
                // The item name is empty when there is no source.
                RecordLifecycleFailure(LifecyclePhase.After, ex, source?.GetItemName() ?? string.Empty);
            }
        }

        void ISnowConvertTask.BeforeExecute(WorkspaceTask sender)
        {
            if (ShouldSkip()) return;
            try
            {
                BeforeExecute(sender);
            }
            catch (Exception ex)
            {
                RecordLifecycleFailure(LifecyclePhase.Before, ex, string.Empty);
            }
        }

        bool ISnowConvertTask.Execute(AstSource source, out AstSourceBuilder builder)
        {
            // The out builder is always assigned, even when the source is then skipped and false
            // is returned.
            builder = source.ToBuilder();
            return ExecuteWithBuilder(source, ref builder);
        }

        public bool ExecuteWithBuilder(AstSource source, ref AstSourceBuilder builder, int lineOffset = 0, int columnOffset = 0,
            int cellId = 0)
        {
            // Skipped sources return false without calling Execute.
            if (ShouldSkip(source)) return false;
            try
            {
                return Execute(source, ref builder, lineOffset, columnOffset, cellId);
            }
            catch (Exception e)
            {
                LogError(e, source);
            }
            // Reached only after an exception has been logged.
            return false;
        }

        /// <summary>
        /// By default no exception is claimed as handled.
        /// </summary>
        public virtual bool HandleException(Exception exception) => false;

        protected virtual void LogError(Exception e, IAstSource source)
        {
            // The inventory entry records the task name, the item and the message. The logger gets
            // the ErrorMessage format.
            exceptionsInventory?.AddException(FriendlyName, source.GetItemName(), e.Message);
            Logger?.LogErrorAndDebug(e, ErrorMessage, source.GetItemName(), e.Message);
        }

        private void RecordLifecycleFailure(LifecyclePhase phase, Exception ex, string itemName)
        {
            var label = PhaseLabel(phase);
            // The summary is logged on every failure, while the full detail is logged only once
            // per key, as handled below.
            Logger?.LogErrorAndDebug(ex, "Error {0} executing the {1} task. Error message: {2}", label, FriendlyName, ex.Message);
            LogLifecycleExceptionDetail(phase, ex);
            exceptionsInventory?.AddException(FriendlyName, itemName,
                ex.GetType().Name + ": " + ex.Message);
        }

        private void LogLifecycleExceptionDetail(LifecyclePhase phase, Exception ex)
        {
            var label = PhaseLabel(phase);
            // The key has the form "Before|System.InvalidOperationException". TryAdd succeeds only
            // for the first failure with that key, so repeats skip the detailed log.
            var key = $"{phase}|{ex.GetType().FullName}";
            if (loggedLifecycleDetails.TryAdd(key, 0))
            {
                Logger?.LogError("Exception detail ({FriendlyName} {Phase} execute): {Exception}", FriendlyName, label, ex);
            }
        }

        private static string PhaseLabel(LifecyclePhase phase) => phase switch
        {
            LifecyclePhase.Before => "before",
            LifecyclePhase.After => "after",
            _ => throw new ArgumentOutOfRangeException(nameof(phase), phase, null)
        };

        protected virtual void AfterExecute(WorkspaceTask sender, AstSource? source = null)
        {
            // A null sender is the run-wide call, so no banner is logged and the handler is not
            // notified.
            if (sender is null) return;
            Logger?.LogInformation(LogMessage, Number, FriendlyName, "COMPLETED");
            taskExecutionHandler.OnTaskEnd(sender);
        }

        protected virtual void BeforeExecute(WorkspaceTask sender)
        {
            if (sender is null) return;
            Logger?.LogInformation(LogMessage, Number, FriendlyName, "STARTED");
            taskExecutionHandler.OnTaskStart(sender);
        }

        protected abstract bool Execute(AstSource source, ref AstSourceBuilder builder, int lineOffset = 0, int columnOffset = 0,
            int cellId = 0);

        protected virtual bool ShouldSkip() => false;

        /// <summary>
        /// The sender must be an EFTask, or the cast throws. The result is null when the container
        /// exports no Repository.
        /// </summary>
        protected virtual Repository? RepositoryOf(WorkspaceTask sender) =>
            ((EFTask)sender).Container.GetExportedValueOrDefault<Repository>();

        private bool ShouldSkip(AstSource source)
        {
            // A source is skipped when its root is null (unless a subclass turns that check off),
            // when its file type is unsupported, or when ShouldSkip() says so.
            bool skipFileByRootNotNull = SkipIfRootIsNull && source.Root is null;
            bool skipFileByTarget = !Configuration.FileDefinition.IsFileSupported(source);
            return skipFileByRootNotNull || skipFileByTarget || ShouldSkip();
        }

        private enum LifecyclePhase
        {
            Before,
            After
        }
    }

    /// <summary>
    /// Only carries a friendly name given at construction.
    /// </summary>
    public class SnowConvertTaskAttribute : Attribute
    {
        public SnowConvertTaskAttribute(string friendlyName)
        {
            FriendlyName = friendlyName;
        }

        public string FriendlyName { get; }
    }
}
