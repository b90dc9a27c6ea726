namespace Miberia.Common.Controller.Utilities
{
    using System.IO;
    using Contracts.CodeProcessor;

    /// <summary>
    /// Builds the per-worker output, reports and log folder layout for a run.
    /// </summary>
    internal static class ExecutionParametersManager
    {
        private const string LogsDirectoryName = "Logs";
        private const string OutputDirectoryName = "Output";
        private const string ReportsDirectoryName = "Reports";
        private const string ControllerDirectoryName = "GenericInfrastructureController";

        /// <summary>
        /// Gets the path where the logs must be saved depending on the different configurations done by the user.
        /// </summary>
        public static string GetLogsPath(ICodeProcessorWorker codeProcessorWorker, ProductExecutionParameters productExecutionParameters)
        {
            // User defined a log path and so we assume that he wants to split outputs, reports and logs
            if (productExecutionParameters.LogsPath != null)
            {
                return Path.Combine(productExecutionParameters.LogsPath, codeProcessorWorker.Name);
            }
            // In this case we'll generate logs in the default directory defined.
            return Path.Combine(productExecutionParameters.OutputPath, LogsDirectoryName, codeProcessorWorker.Name);
        }

        /// <summary>
        /// Gets the path where the logs must be saved for the controller
        /// </summary>
        public static string GetLogsPathForController(ProductExecutionParameters productExecutionParameters)
        {
            if (productExecutionParameters.LogsPath != null)
            {
                return Path.Combine(productExecutionParameters.LogsPath, ControllerDirectoryName);
            }
            return Path.Combine(productExecutionParameters.OutputPath, LogsDirectoryName, ControllerDirectoryName);
        }

        /// <summary>
        /// Determines if the user defined reports and log path spaces so we can defined the output directory properly.
        /// </summary>
        /// <returns>true if the reports or logs paths are not null.</returns>
        public static bool HasSeparatePaths(ProductExecutionParameters productExecutionParameters)
        {
            return productExecutionParameters.ReportsPath != null || productExecutionParameters.LogsPath != null;
        }

        /// <summary>
        /// Creates the parameters to execute the CodeProcessorWorker.
        /// </summary>
        public static WorkerExecutionParameters CreateCodeProcessorWorkerExecutionParameters(ICodeProcessorWorker codeProcessorWorker, ProductExecutionParameters productExecutionParameters,
            ExecutionMode executionMode, ExecutionMetadata executionMetadata)
        {
            var logOutputDirectory = GetLogsPath(codeProcessorWorker, productExecutionParameters);
            // GenericScanner always gets its own subfolder under Output; other workers write
            // straight to OutputPath when separate reports or logs paths are set.
            var outputDirectory = !HasSeparatePaths(productExecutionParameters) || codeProcessorWorker.Name == "GenericScanner"
                ? Path.Combine(productExecutionParameters.OutputPath, OutputDirectoryName, codeProcessorWorker.Name)
                : productExecutionParameters.OutputPath;

            // Reports default to OutputPath/Reports/<worker> unless a reports path is given.
            var reportsDirectory = productExecutionParameters.ReportsPath == null
                ? Path.Combine(productExecutionParameters.OutputPath, ReportsDirectoryName, codeProcessorWorker.Name)
                : Path.Combine(productExecutionParameters.ReportsPath, codeProcessorWorker.Name);

            // OutputPath is created along with the worker folders so every returned path exists.
            TouchOutputDirectories(productExecutionParameters.OutputPath, outputDirectory, reportsDirectory, logOutputDirectory);
            return new WorkerExecutionParameters(productExecutionParameters.InputPath, outputDirectory, reportsDirectory, logOutputDirectory, executionMode, productExecutionParameters.AdditionalParameters, executionMetadata);
        }

        private static void TouchOutputDirectories(params string[] paths)
        {
            foreach (var path in paths)
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
        }
    }
}
