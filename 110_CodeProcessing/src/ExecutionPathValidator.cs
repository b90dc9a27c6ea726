/*
 * Checks and prepares the paths a conversion run needs before it starts. The constructor derives
 * output, reports and logs folders under the product output path and wraps them, with the input
 * path, in worker parameters. Validate then runs four checks in a fixed order and stops at the
 * first failure. The checks share those worker parameters: the ones that pass write the input
 * kind, the references folder, the root output path and the SQL flavor into its
 * AdditionalParameters, and missing output folders are created on disk.
 */
using Miberia.Common.Contracts.CodeProcessor;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;

namespace CodeProcessing
{
    /// <summary>
    /// Represents the Product Execution Parameters Validator.
    /// </summary>
    public class ExecutionPathValidator
    {
        /// <summary>
        /// Worker parameters built once in the constructor; every check reads its paths from here,
        /// and the checks that pass write their results into its AdditionalParameters.
        /// </summary>
        private readonly WorkerExecutionParameters _pythonSnowParameters;
        /// <summary>
        /// The product output path as given, kept apart because the worker paths are subfolders of
        /// it, and the references and assessment folders are derived from this root instead.
        /// </summary>
        private readonly string _rootReferencesPath;

        /// <summary>
        /// This constructor keeps the root output path of the provided product parameters
        /// and builds the worker parameters from them.
        /// The worker parameters are used into the build of the paths of the output destination.
        /// </summary>
        /// <param name="parameters">Product Execution Parameters</param>
        public ExecutionPathValidator(
            ProductExecutionParameters parameters
        )
        {
            _rootReferencesPath = parameters.OutputPath;
            // Example: an OutputPath of /work/out gives worker output, reports and logs paths of
            // /work/out joined with the OUTPUT_FOLDER, REPORTS_FOLDER and LOGS_FOLDER names; the
            // input path, execution mode and additional parameters are passed as given.
            var workerParameters = new WorkerExecutionParameters(
                    inputPath: parameters.InputPath,
                    outputPath: Path.Combine(parameters.OutputPath, ToolNames.OUTPUT_FOLDER),
                    reportsPath: Path.Combine(parameters.OutputPath, ToolNames.REPORTS_FOLDER),
                    logsPath: Path.Combine(parameters.OutputPath, ToolNames.LOGS_FOLDER),
                    parameters.ExecutionMode,
                    parameters.AdditionalParameters);
            _pythonSnowParameters = workerParameters;
        }

        /// <summary>
        /// Executes all validations.
        /// </summary>
        /// <param name="error">Validation error</param>
        /// <returns><c>true</c> if all validations pass; otherwise, <c>false</c>.</returns>
        public bool Validate(ref string error)
        {
            // The && chain short-circuits, so a failing input check leaves error as that check set
            // it and no folders are created. Error is only assigned on failure. ValidateSqlFlavor
            // cannot fail, but it runs only when all three path checks pass.
            return ValidateInputPath(ref error) &&
        ValidateDirectoryPaths(ref error) &&
        ValidateConfigPath(ref error) &&
        ValidateSqlFlavor();
        }

        private bool ValidateInputPath(ref string error)
        {
            var normalizeInputFullPath = PathsHelper.NormalizePath(_pythonSnowParameters.InputPath);
            var isInputValidDirectory = Directory.Exists(normalizeInputFullPath);

            // The input may be a directory or a single file; a file must exist and have an
            // extension that PySclFileNameExtensions fully supports, or the error names the
            // normalized path.
            if (!isInputValidDirectory)
            {
                var fileInputInformation = new FileInfo(normalizeInputFullPath);
                var pythonSnowFileNameExtensions = new PySclFileNameExtensions();
                if (!fileInputInformation.Exists || !
                    pythonSnowFileNameExtensions.IsFullSupportedExtension(fileInputInformation.Extension))
                {
                    error = ErrorMessage.InvalidInputError + normalizeInputFullPath;
                    return false;
                }
            }

            // Stored as bool.ToString(), so later readers see "True" or "False"; a valid single
            // file records "False".
            _pythonSnowParameters.AdditionalParameters[AdditionalParametersNames.INPUT_IS_DIRECTORY] = isInputValidDirectory.ToString();
            return true;
        }

        private bool ValidateDirectoryPaths(ref string error)
        {
            var assessmentFilesPath = Path.Combine(_rootReferencesPath, ToolNames.LOGS_FOLDER);
            var sparkReferencesFolderPath = Path.Combine(_rootReferencesPath, ToolNames.REFERENCES_FOLDER, ToolNames.PYTHON_SNOW_REFERENCES_FOLDER);
            // Both entries are recorded before any folder is created, so they are present in
            // AdditionalParameters even if a later creation fails.
            _pythonSnowParameters.AdditionalParameters[AdditionalParametersNames.PYTHON_SNOW_REFERENCES_FOLDER] = sparkReferencesFolderPath;
            _pythonSnowParameters.AdditionalParameters[AdditionalParametersNames.ORIGINAL_OUTPUT_PATH] = _rootReferencesPath;

            // Each folder is created if missing, in this order; the first one that cannot be
            // created sets error and skips the rest.
            return ValidateDirectory(_pythonSnowParameters.OutputPath, ref error) &&
                   ValidateDirectory(_pythonSnowParameters.LogsPath, ref error) &&
                   ValidateDirectory(_pythonSnowParameters.ReportsPath, ref error) &&
                   ValidateDirectory(assessmentFilesPath, ref error) &&
                   ValidateDirectory(sparkReferencesFolderPath, ref error);
        }

        private bool ValidateConfigPath(ref string error)
        {
            // The config path is optional and passes when CONFIG_PATH is absent; when given it
            // must already exist as a directory, and unlike the output folders it is never created
            // here.
            if (_pythonSnowParameters.AdditionalParameters.ContainsKey(AdditionalParametersNames.CONFIG_PATH))
            {
                var normalizeConfigDestinationPath = PathsHelper.NormalizePath(_pythonSnowParameters.AdditionalParameters[AdditionalParametersNames.CONFIG_PATH]);
                if (!Directory.Exists(normalizeConfigDestinationPath))
                {
                    error = ErrorMessage.InvalidConfigError + normalizeConfigDestinationPath;
                    return false;
                }
            }

            return true;
        }

        private bool ValidateSqlFlavor()
        {
            string sqlFlavor;
            // When SQL_FLAVOR is absent, TryGetValue leaves sqlFlavor null and GetFlavorOrDefault
            // receives null; in either case the entry is overwritten with the flavor's string
            // form, so it is present afterwards.
            _pythonSnowParameters.AdditionalParameters.TryGetValue(AdditionalParametersNames.SQL_FLAVOR, out sqlFlavor);
            var flavor = SqlUtils.GetFlavorOrDefault(sqlFlavor).ToString();
            _pythonSnowParameters.AdditionalParameters[AdditionalParametersNames.SQL_FLAVOR] = flavor;
            return true;
        }

        private bool ValidateDirectory(string folderPath, ref string error)
        {
            // An existing folder passes untouched; CreateDirectory also makes missing parent
            // folders, e.g. it creates out and then out/Output when neither exists yet.
            if (!Directory.Exists(folderPath))
            {
                try
                {
                    Directory.CreateDirectory(folderPath);
                }
                catch (Exception e)
                {
                    {
                        // Any exception from creation, such as an access or IO error, becomes an
                        // error text of folder path plus exception message, and the check returns
                        // false instead of throwing.
                        error = ErrorMessage.CannotCreateFolder + folderPath + ErrorMessage.ExceptionError + e.Message;
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
