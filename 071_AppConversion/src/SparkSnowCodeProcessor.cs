/*
 * Exposes the Spark converter to a host through three interfaces: it validates product parameters,
 * describes the code in an input folder, and runs a conversion. Validation goes through
 * SnowflakeProductRunner, whose checks also create output folders and add entries to the
 * additional parameters. Conversion hands the progress descriptors built by Initialize to a
 * TaskManager, then moves the written output around with FoldersOrganizer. Code description keeps
 * the input's file extensions that appear in SupportedExtensions and lists the files that
 * SclInputAnalyzer finds. Scope validation is switched off and cancellation is not supported.
 */
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Snowflake.SnowConvert.SparkSnow.Common;
using Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Common.Utils.Progress;
using Snowflake.SnowConvert.SparkSnow.Configuration;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Reports;
using Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Miberia.Common.Utils;
using Miberia.Common.AssessmentModel.Writer;
using Snowflake.SnowConvert.SparkCommon.Contracts;

namespace App.Conversion
{
    using System.Linq;
    using System.Collections.Generic;

    public class SparkSnowCodeProcessor : ICodeProcessor, ICodeProcessorProduct, ICodeProcessorWorker
    {
        /// <summary>
        /// The analysis progress descriptor<see cref="CompoundProgressDescriptor"/>.
        /// </summary>
        private CompoundProgressDescriptor _progressDescriptor;

        /// <summary>
        /// Files enumeration<see cref="SingleProgressDescriptor"/>.
        /// </summary>
        private SingleProgressDescriptor _filesDescriptor;

        /// <summary>
        /// Code entry gathering<see cref="SingleProgressDescriptor"/>.
        /// </summary>
        private SingleProgressDescriptor _entryGatheringProgressDescriptor;

        /// <summary>
        /// Code processing<see cref="SingleProgressDescriptor"/>.
        /// </summary>
        private SingleProgressDescriptor _processFileProgressDescriptor;

        /// <summary>
        /// Output solution creation<see cref="SingleProgressDescriptor"/>.
        /// </summary>
        private SingleProgressDescriptor _outputSolutionCreationDescriptor;

        /// <summary>
        /// Python scope validation process descriptor<see cref="SingleProgressDescriptor"/>.
        /// NOT APPLY
        /// </summary>
        private readonly IProgressDescriptor _scopeValidationProgressDescriptor;

        /// <summary>
        /// Specific SparkSnow configuration
        /// </summary>
        private readonly SparkSnowConfiguration _sparkSnowConfiguration;

        /// <summary>
        /// Logger instance
        /// </summary>
        private ILogger _logger;

        private readonly string _name;

        /// <summary>
        /// Defaults to "SparkSnowConvert" and becomes the name of the CodeDescriptor built by
        /// GetCodeDescriptor.
        /// </summary>
        public string Name => _name;

        private bool _assessmentAutomaticallyUploadFlag;

        public SparkSnowCodeProcessor(SparkSnowConfiguration configuration, string name = "SparkSnowConvert")
        {
            _name = name;
            // Automatic assessment upload is on by default; callers can turn it off through the
            // property setter.
            IsAssessmentAutomaticallyUploaded = true;
            _sparkSnowConfiguration = configuration;
            // Initialize must run here because ProgressDescriptor and ExecuteConversion read the
            // descriptors it creates, and they would be null without it.
            Initialize();
        }

        public IProgressDescriptor ProgressDescriptor => _progressDescriptor;

        public IProgressDescriptor ScopeValidationProgressDescriptor => _scopeValidationProgressDescriptor;

        public ILogger Logger { get => _logger; set => _logger = value; }

        public bool MustValidateScope => false;

        public bool RequiresLicense => true;

        /// <summary>
        /// A new list is built on every access; GetCodeDescriptor matches against it with
        /// Intersect, which uses default string equality, so extensions must match exactly.
        /// </summary>
        public IEnumerable<string> SupportedExtensions => new List<string>()
        {
            SparkConstants.PythonFileExtension,
            SparkConstants.JupyterNotebookExt,
            SparkConstants.ScalaFileExtExt,
            SparkConstants.Sbt,
            SparkConstants.JarExt,
            SparkConstants.ClassExt,
            SparkConstants.DbcExt
        };

        public bool IsAssessmentAutomaticallyUploaded { get => _assessmentAutomaticallyUploadFlag; set => _assessmentAutomaticallyUploadFlag = value; }

        /// <summary>
        /// Implementation of the parameter validations
        /// </summary>
        /// <param name="processParameters">
        /// The processParameters<see cref="ProductExecutionParameters"/>
        /// </param>
        /// <param name="validationMessage">
        /// The validationMessage<see cref="string"/>
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>
        /// </returns>
        public static bool ValidateProductParameters(ProductExecutionParameters processParameters, ref string validationMessage)
        {
            // A null parameters object returns false and leaves validationMessage unchanged.
            // Otherwise the runner's checks run in order and stop at the first failure, which sets
            // the message. Folders the checks create stay on disk even when a later check fails.
            if (processParameters is not null && new SnowflakeProductRunner(processParameters).Validate(ref validationMessage))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The plain worker entry point passes null for both usage calculators.
        /// </summary>
        public CodeProcessorExecutionResult Execute(
            WorkerExecutionParameters parameters,
            ICodeModelWriter codeWriter,
            ICodeModelReader codeReader
        ) => ExecuteConversion(parameters, codeWriter, codeReader, null, null);

        public CodeProcessorExecutionResult ExecuteConversion(
            WorkerExecutionParameters parameters,
            ICodeModelWriter codeWriter,
            ICodeModelReader codeReader,
            IUsagesCalculator sparkUsageCalculator,
            ImportUsagesCalculator importUsagesCalculator = null
        )
        {
            // The Jupyter switch and the custom execution parameters, which come from the input
            // path, are set up before the TaskManager is built, because the TaskManager receives
            // customExecParams.
            EnableJupyterConversionManager.SetEnableJupyterConversion(parameters);
            var customExecParams = ExecutionParametersHelper.GetCustomExecutionParams(parameters.InputPath);
#pragma warning disable CA2000
            var result = new TaskManager(
                parameters,
                customExecParams,
                Logger,
                codeWriter,
                codeReader,
                _sparkSnowConfiguration,
                sparkUsageCalculator,
                importUsagesCalculator
            ).Execute(
                   _entryGatheringProgressDescriptor,
                   _processFileProgressDescriptor,
                   _outputSolutionCreationDescriptor,
                   this
               );
            // GetOutputFolder disposes a CodeModelWriter before returning its path, so the folders
            // are reorganized only once the writer is closed. For any other writer type the
            // organizer receives a null folder.
            var foldersOrganizer = new FoldersOrganizer(GetOutputFolder(codeWriter), parameters, Logger);
            foldersOrganizer.ReorganizeFolders(Language.Sql);
            return result;
#pragma warning restore CA2000
        }


        /// <summary>
        /// Extract output folder from ICodeWriter
        /// </summary>
        /// <param name="codeWriter"><see cref="ICodeModelWriter"/>Where the conversion its happening/></param>
        /// <returns><see cref="string"/> of the output folder</returns>
        private static string GetOutputFolder(ICodeModelWriter codeWriter)
        {
            if (codeWriter is CodeModelWriter ccodeWriter)
            {
                var output = ccodeWriter.OutputPath;
                codeWriter?.Dispose();
                return PathsHelper.NormalizeFolderPath(output);
            }

            return null;
        }

        /// <summary>
        /// Initialize the progress descriptors
        /// </summary>
        private void Initialize()
        {
            _entryGatheringProgressDescriptor = new SingleProgressDescriptor(Resources.CodeProcessor.LocatingCodeEntryPoints);
            _processFileProgressDescriptor = new SingleProgressDescriptor(Resources.CodeProcessor.ConvertingSparkCode);
            _outputSolutionCreationDescriptor = new SingleProgressDescriptor(Resources.CodeProcessor.CreatingOutputSolution);
            _filesDescriptor = new SingleProgressDescriptor(Resources.CodeProcessor.AnalyzingFiles);


            // The three equal weights of 3.33 make each phase count for about a third of the
            // compound progress; for example, finishing entry gathering alone brings the total to
            // roughly 33 percent.
            var descriptor = new SubProgressDescriptor[]
            {
                new(3.33f, _entryGatheringProgressDescriptor),
                new(3.33f, _processFileProgressDescriptor),
                new(3.33f, _outputSolutionCreationDescriptor),
            };

            _progressDescriptor = new CompoundProgressDescriptor(Resources.CodeProcessor.SparkCustomCode, descriptor);
        }

        /// <summary>
        /// Cancellation is not supported: any call throws NotSupportedException.
        /// </summary>
        public void Cancel() => throw new System.NotSupportedException();

        public bool ValidateParameters(ProductExecutionParameters processParameters, ref string validationMessage)
        {
            // Instance wrapper around the static check, needed for the ICodeProcessor contract.
            return ValidateProductParameters(processParameters, ref validationMessage);
        }

        public CodeDescriptor GetCodeDescriptor(string inputDirectoryPath)
        {
            // Intersect gives the distinct extensions found both in the input and in
            // SupportedExtensions; for example, if the input holds extensions A, A and B and only
            // A is supported, the result is {A}.
            var codeExtensionsInInput = FileSystemUtils
                .GetFileExtensions(inputDirectoryPath)
                .Intersect(SupportedExtensions);

            // hasCode is false when no supported extension is present; the descriptor still
            // contains the project and its file list.
            var hasCode = codeExtensionsInInput.Any();

            // A single project with an empty name covers the whole input directory.
            var codeDescriptor = new CodeDescriptor(
                Name,
                hasCode,
                codeExtensionsInInput.ToHashSet(),
                new List<ProjectDescriptor>
                {
                    new(string.Empty, inputDirectoryPath, GetFilesDescriptor(inputDirectoryPath))
                });

            return codeDescriptor;
        }

        private List<FileDescriptor> GetFilesDescriptor(string inputFolder)
        {
            var fileDescriptors = new List<FileDescriptor>();
            // The analyzer is built with null as its first argument, scans the input folder, and
            // returns the file information used below.
            var inputAnalyzer = new SclInputAnalyzer(null, inputFolder);
            var analyzerResult = inputAnalyzer.Analyze();
            analyzerResult.GetFileInformationList().ToList()
                .ForEach(fileInformation =>
                {
                    // The full name fills both the first and second arguments; line count and size
                    // are copied as reported by the analyzer.
                    fileDescriptors.Add(new FileDescriptor(
                        fileInformation.Fullname,
                        fileInformation.Fullname,
                        fileInformation.LinesOfCode,
                        fileInformation.Size));
                });

            return fileDescriptors;
        }

        /// <summary>
        /// Returns a new result without reading the parameters, in line with MustValidateScope
        /// being false.
        /// </summary>
        public IScopeValidationResult ValidateScope(WorkerExecutionParameters parameters) => new SparkScopeValidationResult();
    }
}
