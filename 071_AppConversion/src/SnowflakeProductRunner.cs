using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnow.Common;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
using Miberia.Common.AssessmentModel.Writer;
using static Snowflake.SnowConvert.SparkSnowCommon.SharedConstants;

namespace App.Conversion
{
    /// <summary>
    /// Validates that the parameters required for the workers are found within the
    /// ProductExecutionParameters.  This is done to prevent that the code processor 
    /// crashes in the middle of the execution because a file cannot be found.
    /// Input folder cannot be a File so this must be a folder that exists
    /// Output folder must exists
    /// Source folder for scala libraries must exist
    /// Source folder for extensions must exist
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SnowflakeProductRunner
    {
        /// <summary>
        /// Worker parameters point the output, logs and reports under fixed subfolders of the given
        /// output path; _outputPath keeps the root for the settings and assessment folders.
        /// </summary>
        private readonly WorkerExecutionParameters _parameters;
        private readonly string _outputPath;

        public SnowflakeProductRunner(ProductExecutionParameters parameters)
        {
            _outputPath = parameters.OutputPath;
            _parameters = new WorkerExecutionParameters(
                parameters.InputPath,
                Path.Combine(parameters.OutputPath, Resources.PathParameters.MainOutputFolder),
                Path.Combine(parameters.OutputPath, CodeProcessorConstants.LogsOutputFolder),
                Path.Combine(parameters.OutputPath, Resources.PathParameters.MainReportsFolder),
                parameters.ExecutionMode,
                parameters.AdditionalParameters);
        }

        /// <summary>
        /// Executes all the validation rules returning a false for the first one
        /// </summary>
        /// <param name="validationMessage">Variable that would be filled with the failed validation message</param>
        /// <returns></returns>
        public bool Validate(ref string validationMessage)
        {
            // Rules run in order and short-circuit, so validationMessage holds the first failure.
            // Input and output folders are handled before the optional extension and Scala paths.
            return
                ValidateInputPathParameter(ref validationMessage) &&
                ValidatePathParameters(ref validationMessage) &&
                ValidateExtensionPathParameter(ref validationMessage) &&
                ValidateScalaSourcePathParameter(ref validationMessage);
        }

        /// <summary>
        /// Resolves to an absolute path and drops trailing backslashes, so "C:\in\" becomes "C:\in"
        /// before the existence checks.
        /// </summary>
        private string GetFullPath(string path) => Path.GetFullPath(path).TrimEnd('\\');

        /// <summary>
        /// Validate that the input path maps to an existing  file or folder
        /// </summary>
        /// <param name="validationMessage">Variable that would be filled with the failed validation message</param>
        /// <returns></returns>
        private bool ValidateInputPathParameter(ref string validationMessage)
        {
            var fullPath = GetFullPath(_parameters.InputPath);
            var existsAsADirectory = Directory.Exists(fullPath);
            // A path that is not a directory is accepted only as an existing file whose extension
            // the Scala extension table fully supports.
            if (!existsAsADirectory)
            {
                var file = new FileInfo(fullPath);
                var fileExtensions = new SclFileNameExtensions();
                var isSupportedScalaExtension = fileExtensions.IsFullSupportedExtension(file.Extension);
                if (!file.Exists || !isSupportedScalaExtension)
                {
                    // The same message is used for a missing file and for an unsupported
                    // extension.
                    validationMessage = Resources.ParameterValidator.InputPathNonExistent + fullPath;
                    return false;
                }
            }
            // Stores "True" for a folder input and "False" for a single-file input, under
            // IsPathFileParamName.
            _parameters.AdditionalParameters[IsPathFileParamName] = existsAsADirectory.ToString();
            return true;
        }

        /// <summary>
        /// Validate that the folders defined as part of the execution parameters exist,
        /// if not creates them
        /// </summary>
        /// <param name="validationMessage">Variable that would be filled with the failed validation message</param>
        /// <returns></returns>
        bool ValidatePathParameters(ref string validationMessage)
        {
            var assessmentFolderPath = Path.Combine(_outputPath, CodeProcessorConstants.LogsOutputFolder);
            var encryptionKeyPath = Path.Combine(_outputPath, Resources.PathParameters.MainSettingsFolder, Resources.PathParameters.EncryptionVectorFilename);
            // These entries are written before any directory check, so they stay set even when
            // validation fails below.
            _parameters.AdditionalParameters[Resources.PathParameters.EncryptionVectorFilename] = encryptionKeyPath;
            _parameters.AdditionalParameters[EwiMappingPathParamName] = _outputPath;

            // Each TouchDirectory creates the folder when it is missing; the chain stops at the
            // first failure and keeps its message.
            return DirectoriesHelper.TouchDirectory(_parameters.OutputPath, ref validationMessage)
                && DirectoriesHelper.TouchDirectory(_parameters.LogsPath, ref validationMessage)
                && DirectoriesHelper.TouchDirectory(_parameters.ReportsPath, ref validationMessage)
                && DirectoriesHelper.TouchDirectory(assessmentFolderPath, ref validationMessage)
                && DirectoriesHelper.TouchDirectory(Path.GetDirectoryName(encryptionKeyPath), ref validationMessage);
        }

        /// <summary>
        /// Ensures that the extension path maps to an existing folder
        /// </summary>
        /// <param name="validationMessage">Variable that would be filled with the failed validation message</param>
        /// <returns></returns>
        private bool ValidateExtensionPathParameter(ref string validationMessage)
        {
            // The extensions path is optional; with no entry the check passes.
            if (_parameters.AdditionalParameters.ContainsKey(PackageExtensionsPathName))
            {
                var fullPath = GetFullPath(_parameters.AdditionalParameters[PackageExtensionsPathName]);
                if (!Directory.Exists(fullPath))
                {
                    validationMessage = Resources.ParameterValidator.ExtensionsPathNonExistent + fullPath;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Ensures the the provided scala source path maps to an existing folder
        /// </summary>
        /// <param name="validationMessage">Variable that would be filled with the failed validation message</param>
        /// <returns></returns>
        private bool ValidateScalaSourcePathParameter(ref string validationMessage)
        {
            // The Scala source path is optional too. A missing folder reports the extensions-path
            // message.
            if (_parameters.AdditionalParameters.ContainsKey(ScalaPathsParamName))
            {
                var fullPath = GetFullPath(_parameters.AdditionalParameters[ScalaPathsParamName]);
                if (!Directory.Exists(fullPath))
                {
                    validationMessage = Resources.ParameterValidator.ExtensionsPathNonExistent + fullPath;
                    return false;
                }
            }
            return true;
        }
    }
}
