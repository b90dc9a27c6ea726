/*
 * Runs one isolated code processor at a time, chosen by name from factories in the settings, and
 * rebuilds the base controller's state around it. A change disconnects the current processor,
 * disposes its async-disposable workers and creates a new processor through the factory. The new
 * processor is then connected, combined with a freshly built list of additional workers, and
 * passed to UpdateController with its license settings and a file system validator. The current
 * name, mode and demo flag let repeated requests for the same setup return at once, and a reset
 * forces a rebuild of the current processor. Also exposes client-mode license lookups, version
 * info and the active processor's extensions.
 */
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Contracts.Licensing;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.Controller.Model;
using Miberia.Common.Controller.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Miberia.Common.Controller
{
    public class IsolationController : Controller, IIsolationController
    {
        /// <summary>
        /// When true, the isolated processor is placed first in the worker list, so the additional
        /// workers follow it. When false, it is appended after them.
        /// </summary>
        private readonly bool additionalWorkersLast;
        private readonly IVersionInfoProvider versionInfoProvider;
        private readonly Dictionary<string, IsolatedCodeProcessorFactory> mapIsolatedCodeProcessors;

        private bool disposed;
        private IIsolatedCodeProcessor? activeIsolatedCodeProcessor;
        private string? currentIsolatedCodeProcessorName;
        private ExecutionMode currentExecutionMode;
        private bool currentIsDemoMode;
        /// <summary>
        /// Invoked on every start, so each new processor gets its own fresh list. Without a
        /// configured factory, an empty list is used.
        /// </summary>
        private readonly Func<List<ICodeProcessorWorker>> additionalWorkersFactory;
        private List<ICodeProcessorWorker> currentWorkers;

        public IsolationController(
            IsolationControllerSettings isolationControllerSettings,
            IVersionInfoProvider versionInfoProvider,
            ControllerDependencies? controllerDependencies = null,
            bool enableInitializationTasks = false)
            : base(isolationControllerSettings, controllerDependencies, enableInitializationTasks)
        {
            this.versionInfoProvider = versionInfoProvider;
            this.currentWorkers = new List<ICodeProcessorWorker>();
            this.disposed = false;
            this.activeIsolatedCodeProcessor = null;
            this.currentIsolatedCodeProcessorName = null;
            this.additionalWorkersFactory = isolationControllerSettings.AdditionalWorkersFactory ?? CreateEmptyWorkersList;
            // Keys are factory names. Two factories with the same name make ToDictionary throw
            // here.
            this.mapIsolatedCodeProcessors = isolationControllerSettings.IsolatedCodeProcessors.ToDictionary(factory => factory.Name, factory => factory);
            this.currentExecutionMode = ExecutionMode.Client;
            this.currentIsDemoMode = false;
            this.additionalWorkersLast = isolationControllerSettings.ExecuteAdditionalWorkersLast;
        }

        public bool ChangeActiveCodeProcessor(string newIsolatedCodeProcessorName, ExecutionMode executionMode, bool isDemoMode, bool isReset = false)
        {
            // The same name, mode and demo flag means the running setup already matches, so
            // nothing is torn down. isReset skips this check.
            if (!isReset && this.currentIsolatedCodeProcessorName == newIsolatedCodeProcessorName
                && this.currentExecutionMode == executionMode
                && this.currentIsDemoMode == isDemoMode)
            {
                return true;
            }
            // The previous processor must disconnect successfully before a new one is created. On
            // failure, nothing else changes.
            if (!TryDisposeCodeProcessors().GetAwaiter().GetResult())
            {
                return false;
            }

            // An unknown name, or a null factory, returns false after the previous processor has
            // already been torn down.
            if (!this.mapIsolatedCodeProcessors.TryGetValue(newIsolatedCodeProcessorName, out var factory) || factory == null)
            {
                return false;
            }

            // If starting throws, a CodeProcessorException propagates and the current name, mode
            // and demo fields are not updated.
            this.activeIsolatedCodeProcessor = factory.Initialize(executionMode);
            StartActiveIsolatedCodeProcessor(isDemoMode);
            this.currentIsolatedCodeProcessorName = newIsolatedCodeProcessorName;
            this.currentExecutionMode = executionMode;
            this.currentIsDemoMode = isDemoMode;

            this.dependencies.ControllerMonitor.ReportChangeActiveCodeProcessor(this.currentIsolatedCodeProcessorName);

            return true;
        }

        public bool ResetActiveCodeProcessor(ExecutionMode executionMode, bool isDemoMode)
        {
            if (this.currentIsolatedCodeProcessorName == null)
            {
                return false;
            }

            // isReset forces the teardown and re-creation even when the mode and demo flag are
            // unchanged.
            return ChangeActiveCodeProcessor(this.currentIsolatedCodeProcessorName, executionMode, isDemoMode, isReset: true);
        }

        private void StartActiveIsolatedCodeProcessor(bool isDemoMode)
        {
            try
            {
                if (this.activeIsolatedCodeProcessor == null)
                {
                    return;
                }

                // The connection is completed synchronously before the processor is used as
                // product and worker.
                this.activeIsolatedCodeProcessor.StartConnection().GetAwaiter().GetResult();

                ICodeProcessorProduct codeProcessorProduct = this.activeIsolatedCodeProcessor;

                this.currentWorkers = additionalWorkersFactory.Invoke();

                // For example, with additional workers [A, B] and processor P, true gives [P, A,
                // B] and false gives [A, B, P].
                if (additionalWorkersLast)
                {
                    currentWorkers.Insert(0, (ICodeProcessorWorker)activeIsolatedCodeProcessor);
                }
                else
                {
                    currentWorkers.Add((ICodeProcessorWorker)activeIsolatedCodeProcessor);
                }

                var licenseSettings = this.activeIsolatedCodeProcessor.LicenseSettings;
                // The validator is built only from the isolated processor's extensions, not from
                // those of the additional workers.
                var controllerFileSystemValidator = CreateFileSystemValidator(codeProcessorProduct, ((ICodeProcessorWorker)this.activeIsolatedCodeProcessor).SupportedExtensions);
                UpdateController(codeProcessorProduct, this.currentWorkers.ToArray(), licenseSettings, isDemoMode, controllerFileSystemValidator);
            }
            catch(Exception ex)
            {
                // Any failure, including a failed cast to ICodeProcessorWorker, is rethrown with
                // the full original exception text.
                throw new CodeProcessorException($"Failed to start isolated code processor. Exception: {ex}");
            }
        }

        private static IFileSystemValidator CreateFileSystemValidator(ICodeProcessorProduct product, IEnumerable<string> supportedExtensions)
        {
            var productSettings = new ProductSettings()
            {
                Name = product.Name,
                SupportedExtensions = supportedExtensions
            };

            return new FileSystemValidator(productSettings, null);
        }

        public string[] GetFolderContent(string folderPath, IEnumerable<string>? supportedExtensions = null)
        {
            return FileSystemManager.GetFolderContent(folderPath, supportedExtensions);
        }

        private async Task<bool> TryDisposeCodeProcessors()
        {
            if (this.activeIsolatedCodeProcessor == null)
            {
                return true;
            }

            try
            {
                // The result of Disconnect decides the return value. Because the worker list
                // includes the isolated processor, the loop can also dispose it if it is
                // async-disposable.
                var activeIsolatedCodeProcessorDisconnected = await this.activeIsolatedCodeProcessor.Disconnect(isCancelling: false);

                foreach (var p in this.currentWorkers)
                {
                    if (p is IAsyncDisposable ap)
                    {
                        await ap.DisposeAsync();
                    }
                }

                return activeIsolatedCodeProcessorDisconnected;
            }
            catch
            {
                // Any exception during disconnect or disposal makes the teardown count as failed.
                return false;
            }
        }

        public IEnumerable<ILicenseModel> GetInstalledLicenses()
        {
            // Only licenses for the client execution mode are returned.
            return dependencies.LicenseManager.GetInstalledLicenses()
                .Where(license => license.ExecutionMode == ExecutionMode.Client);
        }

        public ILicenseModel? GetLicenseModelByKey(string? licenseKey)
        {
            if (dependencies.LicenseManager.GetLicenseModelByKey(licenseKey, out var licenseModel))
            {
                return licenseModel;
            }
            else
            {
                return null;
            }
        }

        public ILicenseModel? GetLicenseModelByFilePath(string licenseFilePath)
        {
            if (dependencies.LicenseManager.GetLicenseModelByFilePath(licenseFilePath, out var licenseModel))
            {
                return licenseModel;
            }
            else
            {
                return null;
            }
        }

        public AppVersionInfo GetAppVersionInfo()
        {
            return versionInfoProvider.GetVersionInfo();
        }

        public IEnumerable<string> GetSupportedExtensions()
        {
            // Returns an empty sequence when no processor is active.
            return ((ICodeProcessorWorker?)activeIsolatedCodeProcessor)?.SupportedExtensions ?? [];
        }

        protected override void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls do nothing.
            if (this.disposed)
            {
                return;
            }

            base.Dispose(disposing);
            // The teardown result is ignored here. Disposal is marked done regardless.
            TryDisposeCodeProcessors().GetAwaiter().GetResult();
            this.disposed = true;
        }

        protected override bool AreThereValidExtensions()
        {
            // True only when the base controller kept the active isolated processor among its
            // executable workers.
            return executableCodeProcessorWorkers.Contains(activeIsolatedCodeProcessor);
        }

        private static List<ICodeProcessorWorker> CreateEmptyWorkersList()
        {
            return new List<ICodeProcessorWorker>();
        }
    }
}
