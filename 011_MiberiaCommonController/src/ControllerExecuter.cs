/*
 * Runs one controller session and, optionally, uploads the resulting assessment model. Execute
 * stores the parameters and worker list in fields, then runs the workers one by one, each with its
 * own logger, code model writer and execution id, and collects one result per worker. Around the
 * workers it charges the code's line-count workload to the license: online licenses are charged
 * before the run and refunded when a worker does not succeed, while offline licenses are charged
 * once after all workers. After the assessment model writer is finalized and disposed, Upload can
 * copy the newest logs and selected worker output into the model before handing it to the
 * uploader, either blocking (CLI app type) or on a background task.
 */
using System.Collections.Generic;
using Miberia.Common.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Contracts.Fingerprint;
using Miberia.Common.Controller.Extensions;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.Controller.Utilities;
using Miberia.Common.Utils;
using Miberia.Common.Utils.LoggerUtils;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using System.IO;
using System;
using System.Linq;
using System.Threading.Tasks;
using CsvHelper;
using Miberia.Common.Utils.Progress;

namespace Miberia.Common.Controller
{
    internal class ControllerExecuter
    {
        /// <summary>
        /// Key under which the caller's additional parameters name the application type;
        /// GetAppTypeValue also accepts it in any letter case.
        /// </summary>
        public const string AppType = "AppType";
        /// <summary>
        /// App type value that makes the automatic upload run synchronously; compared
        /// case-insensitively.
        /// </summary>
        public const string AppTypeCliValue = "cli";
        /// <summary>
        /// Second spelling of the app type key, checked before the case-insensitive scan.
        /// </summary>
        private const string LegacyAppType = "appType";
        private readonly ControllerDependencies dependencies;
        private readonly ControllerSettings settings;
        private readonly LoggerManager loggerManager;
        private readonly CodeDescriptor codeDescriptor;
        private readonly Guid sessionId;
        private readonly ControllerErrorManager errorHandler;
        private readonly IFingerprint fingerprint;

        /// <summary>
        /// Set by Execute and read later by the upload steps (log and output copying, executedBy);
        /// remains null until Execute has run.
        /// </summary>
        private ProductExecutionParameters productExecutionParametersUsed;
        private const string ExecutionIdKey = "ExecutionId";
        /// <summary>
        /// Worker list from the last Execute call; MoveOutputToAssessmentModelIfNeeded walks it
        /// again at upload time.
        /// </summary>
        private ICodeProcessorWorker[] executableCodeProcessorWorkers;
        /// <summary>
        /// Lines of code discounted from an online license before the run; stays 0 unless that
        /// discount succeeded, which disables the refund in NeedsToRestoreLinesOfCodeToLicense.
        /// </summary>
        private long usedLinesOfCode;

        public ControllerExecuter(ControllerDependencies dependencies, ControllerSettings settings, LoggerManager loggerManager,
            Miberia.Common.Contracts.CodeProcessor.CodeDescriptor codeDescriptor,
            Guid sessionId, ControllerErrorManager errorHandler, IFingerprint fingerprint)
        {
            this.dependencies = dependencies;
            this.settings = settings;
            this.loggerManager = loggerManager;
            this.codeDescriptor = codeDescriptor;
            this.sessionId = sessionId;
            this.errorHandler = errorHandler;
            this.fingerprint = fingerprint;
        }

        public ControllerExecutionResult Execute(string codeProcessorProductId, ProductExecutionParameters productExecutionParameters, ICodeProcessorWorker[] executableCodeProcessorWorkers, bool isAssessmentAutomaticallyUploaded)
        {
            // These fields must be set before anything else, because Upload, possibly run later
            // from the finally block, reads them.
            productExecutionParametersUsed = productExecutionParameters;
            this.executableCodeProcessorWorkers = executableCodeProcessorWorkers;
            var stopwatch = new Stopwatch();
            List<CodeProcessorExecutionResult> codeProcessorExecutionsResult = new List<CodeProcessorExecutionResult>();
            // Starts as Success and is replaced only if setup or execution throws; a worker that
            // fails on its own is caught inside SetupAndExecuteWorker and leaves this Success.
            var controllerExecutionStatus = new ExecutionStatus(FinalResult.Success, null);
            try
            {
                ExecuteCodeProcessors(codeProcessorProductId, productExecutionParameters, stopwatch, codeProcessorExecutionsResult);
                // Only reached when all workers ran without an escaping exception, so the
                // controller log is not copied after a fatal error.
                MoveControllerLogToOutput(productExecutionParameters);
            }
            catch (Exception ex)
            {
                controllerExecutionStatus = new ExecutionStatus(FinalResult.Fatal, ex);
                ReportError(ex, "There was an exception trying to setup and execute the code processor workers.");
            }
            finally
            {
                // Finalizing and disposing the writer comes before the upload so the assessment
                // model on disk is complete when the uploader reads it.
                dependencies.AssessmentModelManager.AssessmentModelWriter.FinalizeControllerExecution(controllerExecutionStatus);
                dependencies.AssessmentModelManager.AssessmentModelWriter.Dispose();

                AutomaticallyUploadAssessmentIfNeeded(productExecutionParameters, isAssessmentAutomaticallyUploaded);
            }

            // The result is built even after a fatal error; the list then holds only the workers
            // that were processed before the exception.
            return CreateControllerExecutionResult(stopwatch.Elapsed, codeProcessorExecutionsResult);
        }

        private void AutomaticallyUploadAssessmentIfNeeded(
            ProductExecutionParameters productExecutionParameters,
            bool isAssessmentAutomaticallyUploaded)
        {
            // Skips the upload when the caller did not request it or the uploader reports no
            // permission to upload assessment data.
            if (!isAssessmentAutomaticallyUploaded || !dependencies.Uploader.HasPermissionToUploadAssessmentData)
            {
                return;
            }

            // Missing keys yield the dictionary default (null for string values);
            // UploadAssessmentModel later fills an empty owner email from the active license.
            var ownerEmail = productExecutionParameters.AdditionalParameters.GetValueOrDefault("OwnerEmail");
            var projectName = productExecutionParameters.AdditionalParameters.GetValueOrDefault("ProjectName");
            var ownerCompany = productExecutionParameters.AdditionalParameters.GetValueOrDefault("OwnerCompany");
            if (ShouldUploadSynchronously(productExecutionParameters))
            {
                Upload(ownerEmail, projectName, ownerCompany);
                return;
            }

            // Non-CLI callers get a fire-and-forget upload; Upload catches its own exceptions, so
            // a failure is reported through the monitor and log rather than through the task.
            Task.Run(() => Upload(ownerEmail, projectName, ownerCompany));
        }

        private static bool ShouldUploadSynchronously(ProductExecutionParameters productExecutionParameters)
        {
            return string.Equals(GetAppTypeValue(productExecutionParameters.AdditionalParameters), AppTypeCliValue, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Looks up the app type in three passes: the exact key, then the second spelling, then a
        /// case-insensitive scan of all keys. For example, a key "APPTYPE" is only found by the
        /// scan. Returns an empty string when no key matches, which makes ShouldUploadSynchronously
        /// false and executedBy empty.
        /// </summary>
        private static string GetAppTypeValue(Dictionary<string, string> additionalParameters)
        {
            if (additionalParameters.TryGetValue(AppType, out var appTypeValue))
            {
                return appTypeValue;
            }

            if (additionalParameters.TryGetValue(LegacyAppType, out appTypeValue))
            {
                return appTypeValue;
            }

            foreach (var additionalParameter in additionalParameters)
            {
                if (string.Equals(additionalParameter.Key, AppType, StringComparison.OrdinalIgnoreCase))
                {
                    return additionalParameter.Value;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns true only when the uploader reports a result other than Failed; any exception is
        /// reported to the monitor and the log and turned into false instead of being thrown.
        /// </summary>
        public bool Upload(
            string userEmail = "",
            string projectName = "",
            string ownerCompany = "",
            bool uploadLogsAndOutput = true)
        {
            var projectData = new ProjectData(userEmail, ownerCompany, projectName);

            TryLogInfo("Starting to upload the Assessment results");

            string path = dependencies.AssessmentModelManager.AssessmentModelOutputPath;

            var codeProcessorDescriptor = settings.CodeProcessorProduct.GetDescriptor();

            try
            {
                return UploadAssessmentModel(projectData, path, codeProcessorDescriptor, uploadLogsAndOutput);
            }
            catch (Exception ex)
            {
                ReportError(ex, "Failed to upload the assessment model. Exception message: " + ex.Message);

                TryUsingControllerMonitor(monitor => monitor.ReportAssessmentUploadResults(UploaderResult.Failed, ex.Message));

                return false;
            }
        }

        /// <summary>
        /// The logging wrappers below keep a failing logger from interrupting execution or upload;
        /// they are what error paths use to report their own failures.
        /// </summary>
        private void TryLogInfo(string message)
        {
            try
            {
                dependencies.ControllerLogger.LogInfo(message);
            }
            catch
            {
                // Swallow logging failures to prevent crash
            }
        }

        private void TryLogError(Exception ex, string details)
        {
            try
            {
                dependencies.ControllerLogger.LogError(ex, details);
            }
            catch
            {
                // Swallow logging failures to prevent crash
            }
        }

        private void TryLogError(string details)
        {
            try
            {
                dependencies.ControllerLogger.LogError(details);
            }
            catch
            {
                // Swallow logging failures to prevent crash
            }
        }

        private void TryReportErrorEvent(Exception ex, string details)
        {
            TryUsingControllerMonitor(monitor => monitor.ReportErrorEvent(ex, details));
        }

        /// <summary>
        /// Runs an action against the controller monitor; a monitor exception is logged, and the
        /// logging failure, if any, is swallowed, so callers never see an exception from here.
        /// </summary>
        private void TryUsingControllerMonitor(Action<Interfaces.IControllerMonitor> action)
        {
            try
            {
                action(dependencies.ControllerMonitor);
            }
            catch (Exception e)
            {
                TryLogError(e, "An error occurred while trying to use the controller monitor.");
            }
        }

        /// <summary>
        /// Builds datasets from the current assessment model output path. On any exception the
        /// error is reported and the out value is set to an empty JSON array so callers always
        /// receive parseable JSON.
        /// </summary>
        public bool TryGenerateDatasets(string catalogName, long catalogVersion, JObject configuration,
            out string datasetsAsJson)
        {
            try
            {
                var path = dependencies.AssessmentModelManager.AssessmentModelOutputPath;
                return dependencies.Uploader.GenerateDatasets(path, catalogName, catalogVersion, configuration, out datasetsAsJson);
            }
            catch (Exception exception)
            {
                ReportError(exception, "Failed to generate the requested datasets");
                datasetsAsJson = "[]";
                return false;
            }
        }

        /// <summary>
        /// Marks the worker's progress as finished. For a compound descriptor only its
        /// SingleProgressDescriptor children are handled, each first animated toward 100 and then
        /// set to Finished; a plain single descriptor is set to Finished directly with no
        /// animation; any other descriptor type is left untouched.
        /// </summary>
        private static void FinishAllProgressDescriptorsStatus(ICodeProcessorWorker worker)
        {
            if (worker.ProgressDescriptor is CompoundProgressDescriptor)
            {
                foreach (SingleProgressDescriptor subProgressDescriptor in worker.ProgressDescriptor.SubProgressDescriptors.OfType<SingleProgressDescriptor>())
                {
                    SimulateProgress(subProgressDescriptor);
                    subProgressDescriptor.UpdateState(ProgressStatus.Finished);
                }
            }
            else if (worker.ProgressDescriptor is SingleProgressDescriptor singleProgressDescriptor)
            {
                singleProgressDescriptor.UpdateState(ProgressStatus.Finished);
            }
        }

        /// <summary>
        /// Blocks the calling thread for about 500 ms, moving the percentage toward 100 in four
        /// steps of 125 ms. Each step removes a quarter of what is still missing: starting at 20
        /// percent, 80 is missing, so the first step shows 40 and the second 55. It never reaches
        /// 100 by itself; the caller sets Finished afterwards.
        /// </summary>
        private static void SimulateProgress(SingleProgressDescriptor subProgressDescriptor)
        {
            var percentageToComplete = (100 - subProgressDescriptor.Percentage);
            const int milisecondsToSimulateProgress = 500;
            const int stepsForSimulatedProgress = 4;
            const int msToSleepForEachStep = milisecondsToSimulateProgress / stepsForSimulatedProgress;
            int remainingTimeMs = milisecondsToSimulateProgress;
            while (remainingTimeMs > 0)
            {
                percentageToComplete -= percentageToComplete / stepsForSimulatedProgress;
                subProgressDescriptor.UpdateState(100 - percentageToComplete);
                remainingTimeMs -= msToSleepForEachStep;
                System.Threading.Thread.Sleep(msToSleepForEachStep);
            }
        }

        /// <summary>
        /// Reports to the monitor first and then logs; both go through the swallowing wrappers, so
        /// reporting an error never throws.
        /// </summary>
        private void ReportError(Exception ex, string details)
        {
            TryReportErrorEvent(ex, details);
            TryLogError(ex, details);
        }

        /// <summary>
        /// Reads productExecutionParametersUsed and executableCodeProcessorWorkers when copying
        /// logs and output, so it depends on Execute having run first. Returns false and reports
        /// the uploader's reason when the result is Failed; any other result is logged and reported
        /// as success.
        /// </summary>
        private bool UploadAssessmentModel(ProjectData projectData, string assessmentOutputPath,
            CodeProcessorDescriptor codeProcessorDescriptor, bool uploadLogsAndOutput = true)
        {
            string reason;

            TryUsingControllerMonitor(monitor => monitor.ReportAssessmentUploadBeginning());

            if (uploadLogsAndOutput)
            {
                MoveLogsAndOutputToAssessmentModelIfNeeded();
            }

            // An empty owner email falls back to the active license's owner email, or to an empty
            // string when no license is loaded.
            if (string.IsNullOrEmpty(projectData.OwnerEmail))
            {
                projectData.OwnerEmail = dependencies.LicenseManager.ActiveLicenseModel?.OwnerEmail ?? String.Empty;
            }

            // executedBy is the app type of the last execution, or empty when Execute has not
            // stored any parameters.
            string executedBy = productExecutionParametersUsed == null
                ? String.Empty
                : GetAppTypeValue(productExecutionParametersUsed.AdditionalParameters);

            var uploadResult = dependencies.Uploader.Upload(assessmentOutputPath, settings.SessionId.ToString(), codeProcessorDescriptor.Name,
                codeProcessorDescriptor.Version, projectData, out reason, dependencies.LicenseManager.ActiveLicenseModel?.GUID ?? String.Empty, executedBy);

            if (uploadResult == UploaderResult.Failed)
            {
                TryLogError("Could not upload assessment. Error: " + reason);
                TryUsingControllerMonitor(monitor => monitor.ReportAssessmentUploadResults(uploadResult, reason));
                return false;
            }

            TryLogInfo(uploadResult.ToString() + " assessment upload");

            TryUsingControllerMonitor(monitor => monitor.ReportAssessmentUploadResults(uploadResult));

            return true;
        }
        private void MoveLogsAndOutputToAssessmentModelIfNeeded()
        {
            MoveLogsToAssessmentModel();
            MoveOutputToAssessmentModelIfNeeded();
        }

        /// <summary>
        /// Copies the newest logs only when the model has no Logs folder yet, so repeated uploads
        /// do not copy them again. The source is the explicit logs path or, when that is null,
        /// OutputPath/Logs.
        /// </summary>
        private void MoveLogsToAssessmentModel()
        {
            var currentExecutionLogsPath =
                productExecutionParametersUsed.LogsPath ??
                Path.Combine(productExecutionParametersUsed.OutputPath,
                    "Logs");

            var assessmentModelLogsDirectory = Path.Combine(dependencies.AssessmentModelManager.AssessmentModelOutputPath, "Logs");

            if (!Directory.Exists(assessmentModelLogsDirectory))
            {
                Directory.CreateDirectory(assessmentModelLogsDirectory);

                CopyLastLogsToAssessmentModel(new DirectoryInfo(currentExecutionLogsPath), new DirectoryInfo(assessmentModelLogsDirectory));
            }
        }

        /// <summary>
        /// Copies one level deep: the newest file of each direct subdirectory goes to a same-named
        /// subfolder, then the newest file at the top level goes to the Logs folder itself. Deeper
        /// folders are ignored.
        /// </summary>
        private void CopyLastLogsToAssessmentModel(DirectoryInfo logPaths, DirectoryInfo assessmentModelLogsDirectory)
        {
            foreach (var logDirectory in logPaths.GetDirectories())
            {
                var codeProcessorWorkerLogDirectoryPath = Path.Combine(assessmentModelLogsDirectory.FullName, logDirectory.Name);
                CopyLastModifiedFile(logDirectory, codeProcessorWorkerLogDirectoryPath);
            }

            CopyLastModifiedFile(logPaths, assessmentModelLogsDirectory.FullName);
        }

        /// <summary>
        /// Does nothing for a directory without files. When several files share the newest write
        /// time, the first one in enumeration order is copied. The target folder is created only
        /// when there is a file to copy.
        /// </summary>
        private void CopyLastModifiedFile(DirectoryInfo sourceDirectory, string targetDirectoryPath)
        {
            var logFiles = sourceDirectory.GetFiles();
            if (logFiles.Any())
            {
                var lastUpdateTime = logFiles.Max(file => file.LastWriteTime);
                var logAddedLast = logFiles.First(file => file.LastWriteTime.Equals(lastUpdateTime));

                Directory.CreateDirectory(targetDirectoryPath);

                logAddedLast.CopyTo(Path.Combine(targetDirectoryPath, logAddedLast.Name));
            }
        }

        private void MoveOutputToAssessmentModelIfNeeded()
        {
            string assessmentModelPath = dependencies.AssessmentModelManager.AssessmentModelOutputPath;

            foreach (var codeProcessorWorker in executableCodeProcessorWorkers)
            {
                MoveOutputFromFolderIfNeeded(codeProcessorWorker.Name, assessmentModelPath);
            }
        }

        /// <summary>
        /// The parameter holds a worker name, which is also used as the folder name under Output.
        /// Output is copied only for workers listed in NamesOfProcessorsThatWillUploadOutput and
        /// only when the model has no folder for that worker yet. The second source path is made by
        /// appending "Output" to the string with no separator, so ".../Output/X" becomes
        /// ".../Output/XOutput".
        /// </summary>
        private void MoveOutputFromFolderIfNeeded(string folderPath, string assessmentModelPath)
        {
            if (settings.NamesOfProcessorsThatWillUploadOutput.Contains(folderPath))
            {
                var pathToOutput = GetPathToCodeProcessorWorkerOutput(folderPath);

                var outputDirectoryName = Path.Combine(assessmentModelPath, "Output", folderPath);
                if (!Directory.Exists(outputDirectoryName))
                {
                    if (Directory.Exists(pathToOutput))
                    {
                        FileSystemManager.CopyFilesRecursively(new DirectoryInfo(pathToOutput), new DirectoryInfo(outputDirectoryName), false);
                    }
                    else if (Directory.Exists(pathToOutput + "Output"))
                    {
                        FileSystemManager.CopyFilesRecursively(new DirectoryInfo(pathToOutput + "Output"), new DirectoryInfo(outputDirectoryName), false);
                    }
                }
            }
        }

        /// <summary>
        /// With separate paths configured, every worker except GenericScanner uses the output path
        /// itself; otherwise the path is OutputPath/Output/&lt;worker name&gt;.
        /// </summary>
        private string GetPathToCodeProcessorWorkerOutput(string codeProcessorWorkerName)
        {
            if (ExecutionParametersManager.HasSeparatePaths(productExecutionParametersUsed) &&
                codeProcessorWorkerName != "GenericScanner")
            {
                return productExecutionParametersUsed.OutputPath; // If we are in this condition it means our processors will write directly into dest path
            }

            return Path.Combine(productExecutionParametersUsed.OutputPath, "Output", codeProcessorWorkerName);
        }

        private void MoveControllerLogToOutput(ProductExecutionParameters productExecutionParameters)
        {
            var logsPath = ExecutionParametersManager.GetLogsPathForController(productExecutionParameters);

            // CreateDirectory also returns the directory when it already exists, so this works on
            // the first and on later runs.
            var outputDirectory = Directory.CreateDirectory(logsPath);

            // The name match is ordinal and case-sensitive; a file with the same name in the logs
            // folder prevents the copy.
            if (FileHasNotAlreadyBeenCopied(outputDirectory))
            {
                dependencies.ControllerLogger.CopyLogFile(logsPath);
            }
        }

        private bool FileHasNotAlreadyBeenCopied(DirectoryInfo outputLogsDirectory)
        {
            var logFileName = Path.GetFileName(dependencies.ControllerLogger.LogFilePath);
            return !(outputLogsDirectory.GetFiles().Any(fileInfo => fileInfo.Name.Equals(logFileName)));
        }

        private void ExecuteCodeProcessors(string codeProcessorProductId, ProductExecutionParameters productExecutionParameters,
            Stopwatch stopwatch, List<CodeProcessorExecutionResult> codeProcessorExecutionsResult)
        {
            dependencies.ControllerLogger.LogDebug("Starting the execution of the controller");
            // The stopwatch starts only after the request is reported, and all workers share it,
            // so each worker's reported elapsed time counts from this point rather than from its
            // own start.
            dependencies.ControllerMonitor.ReportRequestExecutionEvent(codeProcessorProductId, settings.CodeProcessorProduct.GetDescriptor());
            stopwatch.Start();

            // Online licenses are charged before any worker runs; offline licenses are charged in
            // CheckAndApplyWorkload after the loop.
            ApplyWorkloadPreemptively(codeDescriptor.Units, productExecutionParameters);

            foreach (var codeProcessorWorker in executableCodeProcessorWorkers)
            {
                // With UseSessionIdAsExecutionId every worker shares the session id as its
                // execution id; otherwise each worker gets a fresh one.
                Guid codeProcessorExecutionId = settings.UseSessionIdAsExecutionId
                    ? sessionId
                    : Guid.NewGuid();

                SetupAndExecuteWorker(productExecutionParameters, stopwatch, codeProcessorExecutionsResult,
                    codeProcessorWorker, codeProcessorExecutionId);

                // Runs after every worker, including failed ones, and can block for about 500 ms
                // per progress sub-descriptor.
                FinishAllProgressDescriptorsStatus(codeProcessorWorker);
            }

            CheckAndApplyWorkload();

            stopwatch.Stop();
            dependencies.ControllerLogger.LogInfo("Controller execution ended");
        }

        /// <summary>
        /// Online validation returns early because its workload was already handled before the run.
        /// For offline licenses the full unit count is applied once, whatever the worker results; a
        /// failure is only logged and does not change the execution status.
        /// </summary>
        private void CheckAndApplyWorkload()
        {
            if (settings.LicenseSettings.IsOnlineValidation)
            {
                return;
            }

            if (!dependencies.LicenseManager.TryApplyWorkloadToActiveLicense(codeDescriptor.Units, out var error))
            {
                dependencies.ControllerLogger.LogError("Error applying workload: " + error.Message);
            }
        }

        /// <summary>
        /// Nothing is charged unless validation is online and the additional parameters contain
        /// LICENSE_KEY; in every other case usedLinesOfCode stays 0 and no refund can happen later.
        /// </summary>
        private void ApplyWorkloadPreemptively(long workload, ProductExecutionParameters productExecutionParameters)
        {
            if (settings.LicenseSettings.IsOnlineValidation && productExecutionParameters!=null &&
                productExecutionParameters.AdditionalParameters != null &&
                productExecutionParameters.AdditionalParameters.ContainsKey("LICENSE_KEY"))
            {
                ExecuteWorkloadApplication(workload, productExecutionParameters.AdditionalParameters["LICENSE_KEY"]);
            }
        }

        /// <summary>
        /// On success the amount is remembered for a possible refund; on failure the error is
        /// reported and the workers still run.
        /// </summary>
        private void ExecuteWorkloadApplication(long workloadToApply, string licenseKey)
        {
            if (dependencies.LicenseManager.TryApplyWorkloadForOnlineLicense(workloadToApply, licenseKey, discount: true, out var error))
            {
                usedLinesOfCode = workloadToApply;
            }
            else
            {
                ReportError(new Exception($"Workload discount ({workloadToApply} LOC) failed."), error.Message);
            }
        }

        private void SetupAndExecuteWorker(ProductExecutionParameters productExecutionParameters, Stopwatch stopwatch, List<CodeProcessorExecutionResult> codeProcessorExecutionsResult,
            ICodeProcessorWorker worker, Guid codeProcessorExecutionId)
        {
            // Stays null if the failure happens before the writer is created (logs path or logger
            // setup); the finalize step below is then skipped for this worker.
            ICodeModelWriter codeModelWriter = null;
            ExecutionStatus executionStatus;
            try
            {
                string logsPath = ExecutionParametersManager.GetLogsPath(worker, productExecutionParameters);
                // The per-worker logger is disposed when this block ends, after the worker has run
                // and its result has been recorded.
                using (var codeProcessorLogger = loggerManager.CreateAndInitializeLoggerForCodeProcessor(worker, codeProcessorExecutionId.ToString(), logsPath))
                {
                    codeModelWriter = dependencies.AssessmentModelManager.AssessmentModelWriter.CreateModelWriter(worker.GetDescriptor(), codeProcessorExecutionId);
                    codeModelWriter.AddFingerprint(fingerprint);

                    ICodeModelReader codeModelReader = dependencies.AssessmentModelManager.AssessmentModelReader.CreateCodeModelReader(worker.Name);
                    var loggerCreationTimestamp = loggerManager.GetMetadataOfWorkerAssociatedToLogger(codeProcessorLogger).LoggerCreationTimestamp;

                    var executionMetadata = new ExecutionMetadata (
                        dependencies.LicenseManager.ActiveLicenseModel?.GUID ?? String.Empty,
                        sessionId.ToString(),
                        loggerCreationTimestamp);

                    WorkerExecutionParameters workerExecutionParameters = ExecutionParametersManager.CreateCodeProcessorWorkerExecutionParameters(worker, productExecutionParameters, productExecutionParameters.ExecutionMode, executionMetadata);

                    CodeProcessorExecutionResult codeProcessorExecutionResult = ExecuteCodeProcessor(worker, workerExecutionParameters, stopwatch, codeModelWriter, codeModelReader,
                        codeProcessorLogger, codeProcessorExecutionId);
                    // Both the success and the failure result carry the execution id under the
                    // same key, so callers can match results to monitor events.
                    codeProcessorExecutionResult.CustomResultDetails[ExecutionIdKey] = codeProcessorExecutionId.ToString();
                    codeProcessorExecutionsResult.Add(codeProcessorExecutionResult);
                    executionStatus = codeProcessorExecutionResult.ExecutionStatus;
                }
            }
            catch (Exception ex)
            {
                // The shared stopwatch is stopped here, before the fatal result is reported with
                // its elapsed milliseconds.
                stopwatch.Stop();
                // Used only for finalizing the writer and deciding on the refund; the monitor and
                // the result list get a separate status that carries the exception.
                executionStatus = new ExecutionStatus(FinalResult.Fatal);

                var details = $"There was an exception trying to execute the code processor worker: " + worker.Name;
                ReportError(ex, details);

                var executionReport = new ExecutionStatus(FinalResult.Fatal, ex);
                dependencies.ControllerMonitor.ReportExecutionFinishedEvent(codeProcessorExecutionId.ToString(), worker.GetDescriptor(), stopwatch.ElapsedMilliseconds, executionReport);

                var resultForErrorOnExecution = new CodeProcessorExecutionResult(worker, executionReport);

                resultForErrorOnExecution.CustomResultDetails[ExecutionIdKey] = codeProcessorExecutionId.ToString();
                codeProcessorExecutionsResult.Add(resultForErrorOnExecution);
            }

            if (codeModelWriter != null)
            {
                // The refund is checked only when a writer exists, and it requires an online
                // license, a successful preemptive discount and a non-Success status. A refund
                // failure is reported but does not stop finalization.
                if (NeedsToRestoreLinesOfCodeToLicense(executionStatus) &&
                    !dependencies.LicenseManager.TryApplyWorkloadForOnlineLicense(usedLinesOfCode, "LicenseKey", discount: false, out var error))
                {
                    ReportError(new Exception($"Workload restoration ({usedLinesOfCode} LOC) failed."), error.Message);
                }

                dependencies.AssessmentModelManager.AssessmentModelWriter.FinalizeCodeProcessorExecution(worker.GetDescriptor(), executionStatus);
            }
        }

        /// <summary>
        /// Also false for a null status; a Success status never triggers a refund.
        /// </summary>
        private bool NeedsToRestoreLinesOfCodeToLicense(ExecutionStatus executionStatus)
        {
            return usedLinesOfCode > 0 && settings.LicenseSettings.IsOnlineValidation &&
                   executionStatus != null && executionStatus.FinalResult != Contracts.CodeProcessor.FinalResult.Success;
        }

        private CodeProcessorExecutionResult ExecuteCodeProcessor(ICodeProcessorWorker codeProcessorWorker,
            WorkerExecutionParameters workerExecutionParameters, Stopwatch stopwatch,
            ICodeModelWriter codeModelWriter, ICodeModelReader codeModelReader,
            ILogger codeProcessorLogger, Guid codeProcessorExecutionId)
        {
            // The worker logs to its own logger while it runs; the controller logger is put back
            // afterwards.
            codeProcessorWorker.Logger = codeProcessorLogger;

            dependencies.ControllerLogger.LogDebug("Executing the worker: " + codeProcessorWorker.Name);
            dependencies.ControllerMonitor.ReportExecutionStartedEvent(codeProcessorExecutionId.ToString(), codeProcessorWorker.GetDescriptor());

            if (codeProcessorWorker is IIsolatedCodeProcessor isolatedCodeProcessor)
            {
                // Isolated processors need the execution id themselves, in addition to receiving
                // the writer created for that id.
                isolatedCodeProcessor.ExecutionId = codeProcessorExecutionId;
            }

            // Trial settings are added to the parameters just before the worker receives them.
            ModifyExecutionParametersIfRequired(ref workerExecutionParameters);

            CodeProcessorExecutionResult executionResult = codeProcessorWorker.Execute(workerExecutionParameters, codeModelWriter, codeModelReader);

            dependencies.ControllerLogger.LogDebug("Finished executing the worker: " + codeProcessorWorker.Name);
            // The elapsed time is the shared stopwatch's total since the controller started, not
            // this worker's duration alone.
            dependencies.ControllerMonitor.ReportExecutionFinishedEvent(codeProcessorExecutionId.ToString(), codeProcessorWorker.GetDescriptor(),
                stopwatch.ElapsedMilliseconds, executionResult.ExecutionStatus);

            // A disposed isolated processor keeps its logger; every other worker is pointed back
            // at the controller logger, so it no longer refers to the per-worker logger that the
            // caller's using block disposes next.
            if (!(codeProcessorWorker is IIsolatedCodeProcessor isolatedProcessor && isolatedProcessor.Disposed))
            {
                codeProcessorWorker.Logger = dependencies.ControllerLogger;
            }

            return executionResult;
        }

        /// <summary>
        /// Only trial mode changes anything; other modes pass the parameters through unchanged.
        /// </summary>
        private void ModifyExecutionParametersIfRequired(ref WorkerExecutionParameters executionParameters)
        {
            if (executionParameters.ExecutionMode == ExecutionMode.Trial)
            {
                // Trial mode
                executionParameters.AdditionalParameters["trialModeValue"] = "5";
                executionParameters.AdditionalParameters["TrialModeEnabled"] = "true";
            }

            if (executionParameters.ExecutionMode == ExecutionMode.Trial && dependencies.TrialModeManager.ShouldEncryptedFilesBeGenerated)
            {
                // The same Base64 key is stored under two spellings of the key name, so a worker
                // that reads either spelling finds it.
                executionParameters.AdditionalParameters["OutputEncryptionKey"] = Convert.ToBase64String(dependencies.TrialModeManager.TrialModePrivateKey);
                executionParameters.AdditionalParameters["outputEncryptionKey"] = Convert.ToBase64String(dependencies.TrialModeManager.TrialModePrivateKey);
            }
        }

        /// <summary>
        /// The result is built from the code descriptor and the error count, not from the worker
        /// results, except for the list itself. The file count adds up the file descriptors of
        /// every project. The unit count is cast to int, which in the default unchecked context
        /// keeps only the low 32 bits when it exceeds int range.
        /// </summary>
        private ControllerExecutionResult CreateControllerExecutionResult(TimeSpan executionTime, List<CodeProcessorExecutionResult> codeProcessorExecutionsResult)
        {
            var filesToAnalyze = codeDescriptor.ProjectDescriptors.Sum(x => x.FileDescriptors.Count());
            var workload = codeDescriptor.Units;
            var workloadType = codeDescriptor.UnitsType;
            var errors = errorHandler.ErrorCount;
            var allFileBytes = codeDescriptor.AllFileBytes;
            return new ControllerExecutionResult(filesToAnalyze, (int)workload, workloadType, errors, executionTime, allFileBytes,
                codeProcessorExecutionsResult);
        }
    }
}
