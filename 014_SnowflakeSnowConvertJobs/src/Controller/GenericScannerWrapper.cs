/*
 * Wraps a GenericScanner that ignores "snowct" files and forwards its members. Execute first
 * records the writer's output folder when the writer is a CodeModelWriter. It then may point the
 * input at a "_Processed" sibling folder, runs the scanner, and reorganizes the output and report
 * folders. DisposeAsync later deletes the recorded folder.
 */
using System.Text.Json;
using Miberia.Common.AssessmentModel.Writer;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Common.Utils.Progress;
using Miberia.GenericScanner.Assessment;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Jobs.Controller
{
    public sealed class GenericScannerWrapper : ICodeProcessorWorker, IAsyncDisposable
    {
        private static readonly ISet<string> ExtensionsThatWillBeIgnored = new SortedSet<string>(){
            "snowct"
        };

        private readonly ICodeProcessorWorker internalWorker;
        /// <summary>
        /// Overwritten by each Execute with a CodeModelWriter, so disposal deletes only the most
        /// recent folder. Other writer types leave the earlier value in place.
        /// </summary>
        private string currentCodeModelPath;
        private bool disposed;

        public GenericScannerWrapper()
        {
            internalWorker = new Miberia.GenericScanner.Assessment.GenericScanner(ExtensionsThatWillBeIgnored);
            disposed = false;
        }

        public void Cancel()
        {
            internalWorker.Cancel();
        }

        public CodeProcessorExecutionResult Execute(
            WorkerExecutionParameters workerExecutionParameters,
            ICodeModelWriter codeModelWriter,
            ICodeModelReader codeModelReader
        )
        {
            if (codeModelWriter is CodeModelWriter codeModelWriterWithFilePath)
            {
                currentCodeModelPath = codeModelWriterWithFilePath.OutputPath;
            }
            var argumentsWithUpdatedInputPath = UpdateInputPath(workerExecutionParameters);
            var result = internalWorker.Execute(argumentsWithUpdatedInputPath, codeModelWriter, codeModelReader);
            // Runs only if the inner Execute returns without throwing, whatever the result's
            // status. The output and report paths are the caller's, unchanged.
            PostProcessing(argumentsWithUpdatedInputPath);
            return result;
        }

        public IScopeValidationResult ValidateScope(WorkerExecutionParameters workerExecutionParameters)
        {
            // Scope validation gets the original parameters, not the "_Processed" input path.
            return internalWorker.ValidateScope(workerExecutionParameters);
        }

        private static void PostProcessing(WorkerExecutionParameters workerExecutionParameters) 
        {
            FileSystemUtils.GenericScannerFolderOrganizer(workerExecutionParameters.OutputPath, workerExecutionParameters.ReportsPath);
        }

        #region proxies

        public string Name => internalWorker.Name;
        public IEnumerable<string> SupportedExtensions => internalWorker.SupportedExtensions;
        public IProgressDescriptor ProgressDescriptor => internalWorker.ProgressDescriptor;
        public IProgressDescriptor ScopeValidationProgressDescriptor => internalWorker.ScopeValidationProgressDescriptor;
        public ILogger Logger
        {
            get => internalWorker.Logger;
            set => internalWorker.Logger = value;
        }
        public bool MustValidateScope => internalWorker.MustValidateScope;

        #endregion

        public ValueTask DisposeAsync()
        {
            // A second call does nothing. If Directory.Delete throws, disposed stays false, so a
            // later call tries the deletion again.
            if (disposed)
            {
                return new ValueTask();
            }
            if (currentCodeModelPath != null && Directory.Exists(currentCodeModelPath))
            {
                Directory.Delete(currentCodeModelPath, true);
            }
            disposed = true;
            return new ValueTask();
        }

        private WorkerExecutionParameters UpdateInputPath(WorkerExecutionParameters parameters)
        {
            // The input is unchanged when "Arrange" is absent or exactly "False", and the match is
            // case-sensitive, so "false" still redirects. Example: Arrange "True" with InputPath
            // "/in/src" gives "/in/src_Processed", and every other field is copied as is.
            if (!parameters.AdditionalParameters.TryGetValue("Arrange", out var arrange) || arrange.Equals("False"))
            {
                return parameters;
            }

            return new WorkerExecutionParameters(
                parameters.InputPath + "_Processed",
                parameters.OutputPath,
                parameters.ReportsPath,
                parameters.LogsPath,
                parameters.ExecutionMode,
                parameters.AdditionalParameters,
                parameters.ExecutionMetadata);
        }
    }
}
