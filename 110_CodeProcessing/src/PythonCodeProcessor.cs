/*
 * Exposes the Python conversion engine through the code-processor interfaces: parameter
 * validation, a code descriptor of the input, and execution. Validation is handed to
 * ExecutionPathValidator. Execute forwards to ExecuteTasks, which sets Jupyter and Pandas
 * conversion from the worker parameters, reads custom parameters from the input path, and runs a
 * TaskManager that reports through three stage progress descriptors. It then reorganizes the
 * output folders using the code model writer's path. The progress descriptors are created once in
 * the constructor and shared by every run of the instance.
 */
using Miberia.Common.AssessmentModel.Writer;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Common.Utils.Progress;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
using Snowflake.SnowConvert.SparkCommon.Reports;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer.Service;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;

namespace CodeProcessing
{
    /// <summary>
    /// PythonCodeProcessor class.
    /// </summary>
    /// <seealso cref="Miberia.Common.Contracts.CodeProcessor.ICodeProcessor" />
    public class PythonCodeProcessor : ICodeProcessor, ICodeProcessorProduct, ICodeProcessorWorker
    {
        /// <summary>
        /// Overall progress that combines the conversion, metrics and validation descriptors; it is
        /// built together with them in InitializeProgressDescriptors.
        /// </summary>
        private CompoundProgressDescriptor _progressDescriptor;
        private SingleProgressDescriptor _conversionProgressDescriptor;
        private SingleProgressDescriptor _metricsProgressDescriptor;
        private SingleProgressDescriptor _validationProgressDescriptor;

        /// <summary>
        /// Created with the other descriptors but left out of the compound descriptor, so scope
        /// validation progress is reported on its own.
        /// </summary>
        private SingleProgressDescriptor _scopeValidationProgressDescriptor;
        public IProgressDescriptor ScopeValidationProgressDescriptor => _scopeValidationProgressDescriptor;
        public ILogger Logger { get; set; }

        /// <summary>
        /// Scope validation is switched off, and ValidateScope returns a new
        /// PyScopeValidationResult without reading workerParameters.
        /// </summary>
        public bool MustValidateScope => false;

        public IScopeValidationResult ValidateScope(WorkerExecutionParameters workerParameters)
        {
            return new PyScopeValidationResult();
        }

        private readonly string _name;
        private string _outputFolder;

        /// <summary>
        /// Initializes a new instance of the <see cref="PythonCodeProcessor"/> class.
        /// </summary>
        /// <param name="name">Name.</param>
        public PythonCodeProcessor(string name = "PythonSnowConvert")
        {
            _name = name;
            IsAssessmentAutomaticallyUploaded = true;
            // Creating the descriptors here means ProgressDescriptor and
            // ScopeValidationProgressDescriptor are non-null from construction on.
            InitializeProgressDescriptors();
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name => _name;

        /// <summary>
        /// Gets the supported files extensions.
        /// </summary>
        /// <value>The supported files extensions.</value>
        public IEnumerable<string> SupportedExtensions =>
            new List<string>
            {
                ".py",
                ".sql",
                ".scala",
                ".r",
                ".R",
                ".ipynb",
                ".scl",
                // Databricks archives: the engine's ExtractDbcTask opens them and their notebooks convert.
                ".dbc",
            };

        /// <summary>
        /// Gets the progress descriptor.
        /// </summary>
        /// <value>The progress descriptor.</value>
        public IProgressDescriptor ProgressDescriptor => _progressDescriptor;

        /// <summary>
        /// Gets a value indicating whether [requires license].
        /// </summary>
        /// <value><c>true</c> if [requires license]; otherwise, <c>false</c>.</value>
        public bool RequiresLicense => true;

        /// <summary>
        /// Set to true in the constructor; callers may change it afterwards.
        /// </summary>
        public bool IsAssessmentAutomaticallyUploaded { get; set; }

        /// <summary>
        /// Returns null until SetOutputFolder has been called, since the class sets the field
        /// nowhere else.
        /// </summary>
        public string GetOutputFolder()
        {
            return _outputFolder;
        }

        public void SetOutputFolder(string outputFolder)
        {
            _outputFolder = outputFolder;
        }

        /// <summary>
        /// Validates the parameters needed to execute.
        /// </summary>
        /// <param name="parameters">Parameters.</param>
        /// <param name="error">Error.</param>
        /// <returns><c>true</c> if the parameters are valid; otherwise, <c>false</c> .</returns>
        public static bool ValidateExecutionParameters(ProductExecutionParameters parameters, ref string error)
        {
            // Null parameters return false without touching error; otherwise a new validator runs
            // all checks and passes back its error text.
            if (parameters != null)
            {
                var sparkValidation = new ExecutionPathValidator(parameters);
                if (sparkValidation.Validate(ref error))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        /// <exception cref="NotSupportedException"></exception>
        public void Cancel()
        {
            // Cancellation is not supported and any call throws, so a started run has to finish.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Executes the specified worker parameters.
        /// </summary>
        /// <param name="workerParameters">Worker parameters.</param>
        /// <param name="codeModelAnalyzerWriter">The code model analyzer writer.</param>
        /// <param name="codeModelAnalyzerReader">The code model analyzer reader.</param>
        /// <returns>The execution result</returns>
        public CodeProcessorExecutionResult Execute(
        WorkerExecutionParameters workerParameters,
        ICodeModelWriter codeModelAnalyzerWriter,
        ICodeModelReader? codeModelAnalyzerReader)
        {
            // Runs the same pipeline without usage or import calculators, passing null for all
            // three.
            return ExecuteTasks(
                    workerParameters,
                    codeModelAnalyzerWriter,
                    codeModelAnalyzerReader,
                    null,
                    null,
                    null);
        }

        /// <summary>
        /// Executes the specified worker parameters.
        /// </summary>
        /// <param name="workerParameters">Worker parameters.</param>
        /// <param name="codeModelAnalyzerWriter">The code model analyzer writer.</param>
        /// <param name="codeModelAnalyzerReader">The code model analyzer reader.</param>
        /// <param name="codeUsagesMetricsCalculator">Code Usages calculator</param>
        /// <param name="importUsagesCalculator">Import usages calculator</param>
        /// <param name="thirdPartyImportCalculator">Third party import usages calculator</param>
        /// <returns>The execution result</returns>
        public CodeProcessorExecutionResult ExecuteTasks(
        WorkerExecutionParameters workerParameters,
        ICodeModelWriter codeModelAnalyzerWriter,
        ICodeModelReader? codeModelAnalyzerReader,
        IUsagesCalculator? codeUsagesMetricsCalculator,
        ImportUsagesCalculator? importUsagesCalculator,
        ThirdPartyImportUsagesCalculator? thirdPartyImportCalculator)
        {
            // Jupyter and Pandas conversion settings are taken from workerParameters before the
            // TaskManager is built and run.
            EnableJupyterConversionManager.SetEnableJupyterConversion(workerParameters);
            EnablePandasConversionManager.SetEnablePandasConversion(workerParameters);

            // Custom parameters are read from the input path rather than from workerParameters.
            var customExecutionParameters = ExecutionParametersHelper.GetCustomExecutionParams(workerParameters.InputPath);
            var taskManager = new TaskManager(
                    workerParameters,
                    customExecutionParameters,
                    Logger,
                    codeModelAnalyzerWriter,
                    codeModelAnalyzerReader,
                    codeUsagesMetricsCalculator,
                    importUsagesCalculator,
                    thirdPartyImportCalculator
            );


            // The processor passes itself along with the three stage descriptors, so the tasks
            // report into the same descriptors that ProgressDescriptor combines.
            var result = taskManager.Execute(_conversionProgressDescriptor, _metricsProgressDescriptor, _validationProgressDescriptor, this);

            // Runs only after the tasks return, because GetPath disposes the writer. When the
            // writer is not a CodeModelWriter, the organizer receives a null path. The task result
            // is returned unchanged after reorganizing.
            var folderOrganizer = new FoldersOrganizer(GetPath(codeModelAnalyzerWriter), workerParameters, Logger);
            folderOrganizer.ReorganizeFolders(Language.Python);

            return result;
        }

        private static string? GetPath(ICodeModelWriter codeModelWriter)
        {
            // The output path is read before Dispose. Only a CodeModelWriter is disposed here;
            // other writers stay open for their owner.
            if (codeModelWriter is CodeModelWriter writer)
            {
                var path = writer.OutputPath;
                codeModelWriter.Dispose();
                return PathsHelper.NormalizeFolderPath(path);
            }
            else return null;
        }

        public bool ValidateParameters(ProductExecutionParameters parameters, ref string error)
        {
            return ValidateExecutionParameters(parameters, ref error);
        }
        private void InitializeProgressDescriptors()
        {
            _conversionProgressDescriptor = new SingleProgressDescriptor(ProgressRangeDescriptions.Conversion);
            _metricsProgressDescriptor = new SingleProgressDescriptor(ProgressRangeDescriptions.Metrics);
            _validationProgressDescriptor = new SingleProgressDescriptor(ProgressRangeDescriptions.Validation);
            _scopeValidationProgressDescriptor = new SingleProgressDescriptor(ProgressRangeDescriptions.ScopeValidation);

            // Three equal weights, so each stage moves overall progress by the same share; scope
            // validation is not included.
            var progressRanges = new[]
            {
            new SubProgressDescriptor(3.33f, _conversionProgressDescriptor),
            new SubProgressDescriptor(3.33f, _metricsProgressDescriptor),
            new SubProgressDescriptor(3.33f, _validationProgressDescriptor),

        };

            _progressDescriptor = new CompoundProgressDescriptor(ProgressRangeDescriptions.GeneralProgressDescriptor, progressRanges);
        }

        /// <summary>
        /// Gets the code descriptor.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>The CodeDescriptor.</returns>
        public CodeDescriptor GetCodeDescriptor(string path)
        {
            // Keeps only the extensions that also appear in SupportedExtensions. Intersect uses
            // the default case-sensitive string comparer, so .r and .R match separately and .PY
            // would not match. Example: a folder with .py and .txt files gives {".py"} and
            // requiresExecution true; a folder with only .txt files gives an empty set and false.
            var fileExtensions = FileSystemUtils
                .GetFileExtensions(path)
                .Intersect(SupportedExtensions)
                .ToHashSet();

            var requiresExecution = fileExtensions.Any();
            // One project with an empty name holds every file the input analyzer reports, and it
            // is built even when no supported extension was found.
            var projects = new List<ProjectDescriptor>
            {
                new ProjectDescriptor("", path, GetFileDescriptors(path))
            };
            var codeDescriptor = new CodeDescriptor(
                                    ToolNames.SPARK_TOOL_NAME,
                                    requiresExecution,
                                    fileExtensions,
                                    projects);
            return codeDescriptor;
        }

        private List<Miberia.Common.Contracts.CodeProcessor.FileDescriptor> GetFileDescriptors(string path)
        {
            var files = new List<Miberia.Common.Contracts.CodeProcessor.FileDescriptor>();
            // PyInputAnalyzer scans the given path. Each FileInformation becomes one descriptor
            // that carries its full name in both path fields, plus its line count and size.
            var inputAnalyzer = new PyInputAnalyzer(null, inputPath: path);
            var fileList = inputAnalyzer.Analyze().GetFileInformationList();
            foreach (FileInformation file in fileList)
            {
                files.Add(new Miberia.Common.Contracts.CodeProcessor.FileDescriptor(
                    file.Fullname, file.Fullname, file.LinesOfCode, file.Size));
            }
            return files;
        }
    }
}
