/*
 * Checks the command-line parameters of a conversion run and drives the code processor that
 * performs it. ParameterValidator wraps the product parameters in worker parameters whose output,
 * logs and reports folders sit under the output path. It then runs a fixed chain of checks that
 * stops at the first failure and reports it through invalidReason. Several checks also write
 * normalized or derived values back into the additional parameters, so later checks and the
 * conversion read the rewritten values. SnowCodeProcessor creates a validator in
 * ValidateParameters, and its run methods each build a logger and a disposable TaskManager that
 * does the work.
 */
using CommandLine;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Common.Utils.Progress;
using Miberia.Snow;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Configuration;
using Miberia.Snow.ConversionTool.Tasks;
using Miberia.Snow.Constants;
using Miberia.Snow.DbxToSnow;
using Miberia.Snow.DrToSnow;
using Miberia.Snow.HvToSnow;
using Miberia.Snow.ScopeValidator;
using Miberia.Snow.ScopeValidator.Results;
using Miberia.Snow.SparkToSnow;
using Miberia.Snow.T12ToSnow;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using ExtensionKind = Miberia.Snow.Assessment.FileKind;

namespace ParameterValidation
{
    /// <summary>
    /// Holds one set of worker parameters for its whole life. Every check reads and updates the
    /// same AdditionalParameters.
    /// </summary>
    public class ParameterValidator
    {
        private readonly WorkerExecutionParameters _workerExecutionParameters;
        /// <summary>
        /// The raw product output path. The worker parameters' OutputPath is this path plus the
        /// output folder name, so paths built from the two differ by that level.
        /// </summary>
        private readonly string _OutputPath;
        private readonly IFileDefinition _fileDefinition;

        public ParameterValidator(string sourceLanguage, ProductExecutionParameters productExecutionParameters)
        {
            _OutputPath = productExecutionParameters.OutputPath;
            var workerExecutionParameters = new WorkerExecutionParameters(
                productExecutionParameters.InputPath,
                Path.Combine(productExecutionParameters.OutputPath, ValidationStrings.OutputFolderName()),
                Path.Combine(productExecutionParameters.OutputPath, ValidationStrings.LogsFolderName()),
                Path.Combine(productExecutionParameters.OutputPath, ValidationStrings.ReportsFolderName()),
                productExecutionParameters.ExecutionMode,
                productExecutionParameters.AdditionalParameters);
            _workerExecutionParameters = workerExecutionParameters;

            // Decides which input file extensions count as supported in ValidateInputOutputPaths.
            // The language match ignores case, and an unknown or null language gets the plain
            // FileDefinition.
            _fileDefinition =
                string.Equals(sourceLanguage, ValidationStrings.TeradataLanguage(), StringComparison.OrdinalIgnoreCase) ?
                    new TeradataFileDefinition() :
                string.Equals(sourceLanguage, ValidationStrings.HiveLanguage(), StringComparison.OrdinalIgnoreCase) ?
                    new HiveFileDefinition() :
                string.Equals(sourceLanguage, ValidationStrings.DruidLanguage(), StringComparison.OrdinalIgnoreCase) ?
                    new DruidFileDefinition() :
                string.Equals(sourceLanguage, ValidationStrings.PySparkLanguage(), StringComparison.OrdinalIgnoreCase) ?
                    new SparkFileDefinition() :
                string.Equals(sourceLanguage, ValidationStrings.DatabricksLanguage(), StringComparison.OrdinalIgnoreCase) ?
                    new DbxFileDefinition() :
                        new FileDefinition();
        }

        /// <summary>
        /// This function is used for validate the parameters that are coming from the console. It is used as constants validations before starting the execution.
        /// </summary>
        /// <param name="invalidReason">Reason why the parameters are invalid.</param>
        /// <returns>If every validation was correct and the parameters are valid.</returns>
        public bool Validate(ref string invalidReason)
        {
            // && stops at the first false, so only the failing check sets invalidReason, and later
            // checks neither run nor apply their side effects. The order matters: conversion
            // settings are unpacked into additional parameters before anything reads them, and
            // folders are created before the file-based checks run.
            return ValidateConversionSettings(ref invalidReason) &&
                ValidateScopeDependentParameters(ref invalidReason) &&
                ValidateStoredProceduresEncoding(ref invalidReason) &&
                ValidateDefaultConversionParameters(ref invalidReason) &&
                ValidateSnowflakeRequirimentsFilePath(ref invalidReason) &&
                ValidateHybridTableConversionProperties(ref invalidReason);
        }

        /// <summary>
        /// Parses the conversion settings given as a single argument string and stores each parsed option as an additional parameter.
        /// If the settings cannot be parsed, the raw string is stored instead.
        /// </summary>
        /// <param name="invalidReason">Reason why the parameters are invalid.</param>
        /// <returns>Always true.</returns>
        private bool ValidateConversionSettings(ref string invalidReason)
        {
            // TryGetValue leaves conversionSettings null when the key is absent, and the empty
            // check treats that the same as an empty value.
            _workerExecutionParameters.AdditionalParameters.TryGetValue(ValidationStrings.ConversionSettingsParameter(), out var conversionSettings);
            if (string.IsNullOrEmpty(conversionSettings))
            {
                return true;
            }

            var arguments = conversionSettings;
            // Removes one pair of surrounding double quotes: the 6-character text "-x 1" becomes
            // -x 1 through Substring(1, 4). A lone quote character has length 1 and is kept.
            if (conversionSettings.Length >= 2 && conversionSettings.StartsWith('"') && conversionSettings.EndsWith('"'))
            {
                arguments = conversionSettings.Substring(1, conversionSettings.Length - 2);
            }

            var parser = new Parser(settings =>
            {
                settings.CaseSensitive = false;
                settings.EnableDashDash = true;
                settings.CaseInsensitiveEnumValues = true;
            });
            // Splitting on single spaces with StringSplitOptions.None keeps empty tokens, so two
            // spaces in a row give the parser an empty argument.
            var parserResult = parser.ParseArguments<ConversionPreviewOptions>(arguments.Split(' ', StringSplitOptions.None));
            // Text the parser rejects is not an error. The untouched string, quotes included, is
            // stored under its own parameter and validation continues.
            if (parserResult.Tag == ParserResultType.NotParsed)
            {
                _workerExecutionParameters.SetAdditionalParameter(ValidationStrings.UnparsedConversionSettingsParameter(), conversionSettings);
                return true;
            }

            var options = ((Parsed<ConversionPreviewOptions>)parserResult).Value;
            // Copies every public property of the parsed options whose value turns into non-empty
            // text, using the property's name as the key. A null property is skipped, while value
            // types such as a false flag or a zero still produce text and are copied.
            foreach (PropertyInfo property in typeof(ConversionPreviewOptions).GetProperties())
            {
                var value = property.GetValue(options)?.ToString();
                if (!string.IsNullOrEmpty(value))
                {
                    _workerExecutionParameters.SetAdditionalParameter(property.Name, value);
                }
            }

            return true;
        }

        /// <summary>
        /// Validates the hybrid table creation properties (conversion mode, target role,
        /// schema, and warehouse) together.
        /// </summary>
        /// <param name="invalidReason">Reason why the parameters are invalid.</param>
        /// <returns>True if the properties are valid.</returns>
        private bool ValidateHybridTableConversionProperties(ref string invalidReason)
        {
            // An empty or whitespace mode falls back to the default mode name before parsing, and
            // parsing ignores case. Any other unparsable name fails, with the name appended to the
            // message.
            var conversionModeStr = _workerExecutionParameters.GetAdditionalParameter(
                ValidationStrings.HybridTableConversionModeParameter(),
                ValidationStrings.DefaultParameterValue());
            if (string.IsNullOrWhiteSpace(conversionModeStr))
            {
                conversionModeStr = ValidationStrings.DefaultHybridTableConversionMode();
            }

            if (!Enum.TryParse<HybridTableConversionMode>(conversionModeStr, ignoreCase: true, out var conversionMode))
            {
                invalidReason = ValidationStrings.InvalidHybridTableConversionModeMessage() + conversionModeStr;
                return false;
            }

            // Collect provided properties
            var targetRole = _workerExecutionParameters.GetAdditionalParameter(ValidationStrings.HybridTableTargetRoleParameter(), ValidationStrings.DefaultParameterValue());
            var serviceAccount = _workerExecutionParameters.GetAdditionalParameter(ValidationStrings.HybridTableServiceAccountParameter(), ValidationStrings.DefaultParameterValue());
            var schema = _workerExecutionParameters.GetAdditionalParameter(ValidationStrings.HybridTablesSchemaParameter(), ValidationStrings.DefaultParameterValue());
            var warehouse = _workerExecutionParameters.GetAdditionalParameter(ValidationStrings.HybridTableWarehouseParameter(), ValidationStrings.DefaultParameterValue());
            var requiredProperties = _workerExecutionParameters.GetAdditionalParameter(ValidationStrings.AdditionalHybridTablesPropertiesParameter(), ValidationStrings.DefaultParameterValue());

            // The two groups differ. A procedural call needs at least one of role, schema,
            // warehouse or the properties file; the service account alone does not count. Any
            // other mode rejects role, service account, schema and warehouse, but not the
            // properties file.
            bool isAnyPropertyProvided =
                !string.IsNullOrWhiteSpace(targetRole) ||
                !string.IsNullOrWhiteSpace(schema) ||
                !string.IsNullOrWhiteSpace(warehouse) ||
                !string.IsNullOrWhiteSpace(requiredProperties);

            var isProceduralCall = conversionMode == HybridTableConversionMode.ProceduralCall;

            if (isProceduralCall && !isAnyPropertyProvided)
            {
                invalidReason = ValidationStrings.HybridTableConversionModePropertiesDependencyMessage();
                return false;
            }

            // Compares the text, not the parsed enum, so after an empty mode is replaced by the
            // default name this is true, and it ignores letter case.
            var preferredConversionMode = string.Equals(conversionModeStr, ValidationStrings.DefaultHybridTableConversionMode(), StringComparison.OrdinalIgnoreCase);

            bool isPropertyProvided =
                !string.IsNullOrWhiteSpace(targetRole) ||
                !string.IsNullOrWhiteSpace(serviceAccount) ||
                !string.IsNullOrWhiteSpace(schema) ||
                !string.IsNullOrWhiteSpace(warehouse);

            if (!isProceduralCall && isPropertyProvided)
            {
                invalidReason = ValidationStrings.InvalidHybridTableExtendedInputMessage();
                return false;
            }

            // Outside procedural calls, a properties file is accepted only with the default mode
            // name. For example, mode text equal to the default plus a properties path passes on
            // to the file checks below.
            if (!isProceduralCall && !string.IsNullOrWhiteSpace(requiredProperties) && !preferredConversionMode)
            {
                invalidReason = ValidationStrings.InvalidHybridTableDependingPropertiesMessage();
                return false;
            }

            // Both file checks run only after the mode rules pass, and the second is skipped if
            // the target role check fails.
            return ValidateHybridTableTargetRole(ref invalidReason) &&
                   ValidateAdditionalHybridTablesProperties(ref invalidReason);
        }

        /// <summary>
        ///  Validates if the hybrid table target role file exists.
        /// </summary>
        /// <param name="invalidReason">Reason why the parameters are invalid.</param>
        /// <returns>If the target role file exists or the value of the target role is null or empty.</returns>
        private bool ValidateHybridTableTargetRole(ref string invalidReason)
        {
            var hyTableTargetRole = _workerExecutionParameters.GetAdditionalParameter(ValidationStrings.HybridTableTargetRoleParameter(), ValidationStrings.DefaultParameterValue());
            // The target role value is treated as a file path. It passes when empty or when a file
            // exists there, with no extension check.
            if (string.IsNullOrEmpty(hyTableTargetRole) || (File.Exists(hyTableTargetRole)))
            {
                return true;
            }
            invalidReason = ValidationStrings.InvalidHybridTableTargetRoleMessage() + hyTableTargetRole;
            return false;
        }

        /// <summary>
        ///  Validates if the hybrid table properties file exists and has the expected extension.
        /// </summary>
        /// <param name="invalidReason">Reason why the parameters are invalid.</param>
        /// <returns>If the hybrid table properties file has the expected extension and it exists or the value of the hybrid table properties is null or empty.</returns>
        private bool ValidateAdditionalHybridTablesProperties(ref string invalidReason)
        {
            var additionalHyTableProps = _workerExecutionParameters.GetAdditionalParameter(ValidationStrings.AdditionalHybridTablesPropertiesParameter(), ValidationStrings.DefaultParameterValue());
            // The extension is compared with the configured one ordinally and with case, so an
            // existing file whose extension differs only in letter case is rejected.
            if (string.IsNullOrEmpty(additionalHyTableProps) || (File.Exists(additionalHyTableProps) && Path.GetExtension(additionalHyTableProps).Equals(ValidationStrings.YmlExtension())))
            {
                return true;
            }

            invalidReason = ValidationStrings.InvalidHybridTablePropertiesMessage() + additionalHyTableProps;
            return false;
        }

        /// <summary>
        /// This is the main validation method of the conversion settings.
        /// </summary>
        /// <param name="invalidReason">Reason why the parameters are invalid.</param>
        /// <returns>If all validations are correct for the conversion settings.</returns>
        private bool ValidateDefaultConversionParameters(ref string invalidReason)
        {
            // ValidateExcludeMode must run before ValidateExpression, because the latter fills an
            // empty custom schema with a default. After that, the exclude-mode check would no
            // longer see the schema as empty.
            return ValidateExcludeMode(ref invalidReason) &&
                ValidateExpression(ref invalidReason) &&
                ValidatePackageName(ref invalidReason) &&
                ValidateProjectTemplateFilePath(ref invalidReason);
        }

        /// <summary>
        /// Validates the input path and prepares the output folder structure.
        /// </summary>
        /// <param name="invalidReason">Reason why the parameters are invalid.</param>
        /// <returns>If all validations are correct.</returns>
        private bool ValidateScopeDependentParameters(ref string invalidReason)
        {
            // Folders are created only when the input path is valid.
            return
                ValidateInputOutputPaths(ref invalidReason) &&
                EnsureApplicationFolderStructure(ref invalidReason);
        }

        /// <summary>
        /// Normalizes the given path by resolving relative references (e.g., .\ and ..) and removing the trailing \ character.
        /// </summary>
        /// <param name="path">The file system path to normalize.</param>
        /// <returns>The normalized path.</returns>
        private string ConvertPathToAbsolutePattern(string path)
        {
            // GetFullPath resolves relative paths against the current working directory, and
            // TrimEnd removes every trailing backslash, so C:\in\\ becomes C:\in.
            return Path.GetFullPath(path).TrimEnd('\\');
        }

        private bool ValidateInputOutputPaths(ref string invalidReason)
        {
            // The normalized path is used only for the checks and the message; the stored
            // InputPath is left as given.
            var inputPath = ConvertPathToAbsolutePattern(_workerExecutionParameters.InputPath);
            var isDirectory = Directory.Exists(inputPath);
            if (!isDirectory)
            {
                var inputFileInfo = new FileInfo(inputPath);
                var fileExtension = _fileDefinition.GetFileExtension(inputPath);
                // A path that is not a directory must name an existing file whose extension the
                // language's file definition knows. Ignored, unsupported, or of an unsupported
                // kind all fail.
                var ignoreExist = fileExtension is FileExtensions.IgnoreExtension or FileExtensions.Unsupported ||
                    fileExtension.GetKind() is ExtensionKind.Unsupported;
                if (!inputFileInfo.Exists || ignoreExist)
                {
                    invalidReason = ValidationStrings.InvalidInputPathMessage() + inputPath;
                    return false;
                }
            }

            // Stored as the text True or False, from bool.ToString.
            _workerExecutionParameters.SetAdditionalParameter(ValidationStrings.ExecutionIsDirectoryParameter(), isDirectory.ToString());

            return true;
        }

        private bool EnsureApplicationFolderStructure(ref string invalidReason)
        {
            // String == is ordinal, so the execution mode must equal the package output mode
            // exactly, case included.
            if (_workerExecutionParameters.GetAdditionalParameter(ValidationStrings.ExecutionModeParameter(), ValidationStrings.DefaultParameterValue()) == ValidationStrings.PackageOutputMode())
            {
                // In package mode, only the folder that will hold the package file is created: the
                // input path plus the package extension, so for input C:\src\proj that folder is
                // C:\src. No other output folders are made.
                var packageFilePath = _workerExecutionParameters.InputPath + ValidationStrings.SnowPackageExtension();
                _ = EnsureFolderExists(Path.GetDirectoryName(packageFilePath), ref invalidReason);
                return true;
            }

            // Both paths are built from the raw output path and stored as additional parameters
            // before any folder exists, so they are set even when creation below fails.
            var sqlOutputPath = Path.Combine(_OutputPath, ValidationStrings.OutputSubfolderName(), ValidationStrings.SqlFolderName());
            var projectTemplateOutputPath = Path.Combine(_OutputPath, ValidationStrings.OutputSubfolderName(), ValidationStrings.ProjectTemplateFolderName());
            _workerExecutionParameters.SetAdditionalParameter(ValidationStrings.OutputSqlPathParameter(), sqlOutputPath);
            _workerExecutionParameters.SetAdditionalParameter(ValidationStrings.ProjectTemplateFolderName(), projectTemplateOutputPath);

            // Folders are created in this order, and the first failure stops the rest and leaves
            // its reason in invalidReason.
            if (!EnsureFolderExists(_workerExecutionParameters.OutputPath, ref invalidReason) ||
                !EnsureFolderExists(_workerExecutionParameters.LogsPath, ref invalidReason) ||
                !EnsureFolderExists(_workerExecutionParameters.ReportsPath, ref invalidReason) ||
                !EnsureFolderExists(sqlOutputPath, ref invalidReason) ||
                !EnsureFolderExists(projectTemplateOutputPath, ref invalidReason))
            {
                return false;
            }

            // Hides the output subfolder that contains the SQL folder, not the SQL folder itself.
            HideFolder(Path.GetDirectoryName(sqlOutputPath));
            return true;
        }

        private void HideFolder(string folderPath)
        {
            var directoryInfo = new DirectoryInfo(folderPath);
            // OR-ing keeps the existing attributes and only adds Hidden.
            directoryInfo.Attributes |= FileAttributes.Hidden;
        }

        private bool EnsureFolderExists(string path, ref string invalidReason)
        {
            if (Directory.Exists(path))
            {
                return true;
            }

            try
            {
                // CreateDirectory also creates every missing parent, so a deep path needs only one
                // call.
                Directory.CreateDirectory(path);
            }
            catch (Exception ex)
            {
                // Any exception, such as denied access or an invalid path, becomes a failure
                // message naming the path and the exception text instead of propagating.
                invalidReason = ValidationStrings.FolderNotCreatedMessage() + path + ValidationStrings.ExceptionSeparator() + ex.Message;
                return false;
            }
            return true;

        }

        private bool ValidateExpression(ref string invalidReason)
        {
            var allowedChars = new Regex(ValidationStrings.IdentifierPattern());
            var resultExpression = _workerExecutionParameters.GetAdditionalParameter(
                ValidationStrings.CustomSchemaParameter(),
                ValidationStrings.DefaultParameterValue());
            // An empty custom schema is valid and is replaced by a default: PublicSchema when
            // IsPackageMode is false, DefaultSchema when it is true.
            if (string.IsNullOrEmpty(resultExpression))
            {
                var value = !IsPackageMode() ? CommonUtils.PublicSchema : CommonUtils.DefaultSchema;
                _workerExecutionParameters.SetAdditionalParameter(
                    ValidationStrings.CustomSchemaParameter(),
                    value);
                return true;
            }

            // A given schema is accepted only when no project template is set, IsPackageMode is
            // true and the identifier pattern matches. These are checked in that order, and the
            // first failure is reported.
            if (!supportsCustomSchema())
            {
                invalidReason = ValidationStrings.InvalidSchemaLanguageMessage();
                return false;
            }

            if (!IsPackageMode())
            {
                invalidReason = ValidationStrings.InvalidSchemaPackageMessage();
                return false;
            }

            // IsMatch succeeds if the pattern matches any part of the value, so it covers the
            // whole schema only if the pattern itself is anchored.
            if (allowedChars.IsMatch(resultExpression))
            {
                return true;
            }

            invalidReason = ValidationStrings.InvalidSchemaFormatMessage() + resultExpression;
            return false;
        }

        private bool ValidateExcludeMode(ref string invalidReason)
        {
            var excludeMode = _workerExecutionParameters.GetAdditionalFlagParameter(
                ValidationStrings.DmlExcludeModeParameter(), false);
            var hasNoCustomSchema = IsCustomSchemaEmpty();
            var isPackageMode = IsPackageMode();
            // Fails only when all three hold: the flag is set, IsPackageMode is true and no custom
            // schema was given. Any other combination passes.
            if (!hasNoCustomSchema || !isPackageMode || !excludeMode)
            {
                return true;
            }

            invalidReason = ValidationStrings.InvalidExcludeModeMessage();
            return false;
        }

        private bool ValidateStoredProceduresEncoding(ref string invalidReason)
        {
            // Registering the code pages provider makes the legacy Windows code page encodings
            // available on .NET, where they are absent by default.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            var encoding = _workerExecutionParameters.GetAdditionalParameter(
                ValidationStrings.StoredProceduresEncodingParameter(),
                ValidationStrings.DefaultParameterValue());
            if (string.IsNullOrEmpty(encoding))
            {
                return true;
            }

            // This Enum.TryParse overload is case-sensitive, so the name must match a
            // SupportedEncodings member exactly.
            if (!Enum.TryParse(encoding, out SupportedEncodings supportedEncodings))
            {
                encoding = $"{ValidationStrings.InvalidStoredProceduresEncodingMessage()}{encoding}";
                invalidReason = encoding;
                return false;
            }

            // Any encoding other than NoEncoding is rewritten as the enum's integer value in text,
            // replacing the name for later readers. NoEncoding keeps the name as given.
            if (supportedEncodings != SupportedEncodings.NoEncoding)
            {
                _workerExecutionParameters.SetAdditionalParameter(
                    ValidationStrings.StoredProceduresEncodingParameter(),
                    ((int)supportedEncodings).ToString());
            }

            return true;
        }

        /// <summary>
        /// Validates if the project template file exists and has the expected extension.
        /// </summary>
        /// <param name="invalidReason">Reason why the parameters are invalid.</param>
        /// <returns>If the project template file has the expected extension and it exists or the value of the project template is null or empty.</returns>
        private bool ValidateProjectTemplateFilePath(ref string invalidReason)
        {
            var project = _workerExecutionParameters.GetAdditionalParameter(
                ValidationStrings.ProjectTemplateParameter(), ValidationStrings.DefaultParameterValue());
            // The project template must be an existing file whose extension equals
            // ValidationStrings.YmlExtension exactly, compared with case. Empty means no template.
            if (string.IsNullOrEmpty(project) || (File.Exists(project) && Path.GetExtension(project).Equals(ValidationStrings.YmlExtension())))
            {
                return true;
            }

            invalidReason = ValidationStrings.InvalidProjectTemplatePathMessage() + project;
            return false;
        }

        /// <summary>
        /// Validates if the Snowflake requirements file exists and has the expected extension.
        /// </summary>
        /// <param name="invalidReason">Reason why the parameters are invalid.</param>
        /// <returns>If the Snowflake requirements file has the expected extension and it exists or the value of the Snowflake requirements file is null or empty.</returns>
        private bool ValidateSnowflakeRequirimentsFilePath(ref string invalidReason)
        {
            var snowflakeRequirements = _workerExecutionParameters.GetAdditionalParameter(
                ValidationStrings.RequirementsFileParameter(), ValidationStrings.DefaultParameterValue());
            // Same rule as the project template: empty passes, and otherwise an existing file with
            // the exact extension is required.
            if (string.IsNullOrEmpty(snowflakeRequirements) || (File.Exists(snowflakeRequirements) && Path.GetExtension(snowflakeRequirements).Equals(ValidationStrings.YmlExtension())))
            {
                return true;
            }

            invalidReason = ValidationStrings.InvalidRequirementsPathMessage() + snowflakeRequirements;
            return false;
        }

        /// <summary>
        /// Validates that the package name, when given, is a valid identifier.
        /// </summary>
        /// <param name="invalidReason">Reason why the parameters are invalid.</param>
        /// <returns>If the package name is a valid identifier or it is null or empty.</returns>
        private bool ValidatePackageName(ref string invalidReason)
        {
            var packageName = _workerExecutionParameters.GetAdditionalParameter(ValidationStrings.PackageNameParameter(), ValidationStrings.DefaultParameterValue());

            if (string.IsNullOrEmpty(packageName))
            {
                return true;
            }

            // Uses the same identifier pattern as the custom schema check, with the same
            // partial-match behavior of IsMatch.
            var allowedChars = new Regex(ValidationStrings.IdentifierPattern());
            if (allowedChars.IsMatch(packageName))
            {
                return true;
            }

            invalidReason = ValidationStrings.InvalidPackageNameMessage() + packageName;
            return false;
        }

        private bool IsPackageMode()
        {
            return string.IsNullOrEmpty(_workerExecutionParameters.GetAdditionalParameter(
                ValidationStrings.PackageNameParameter(), ValidationStrings.DefaultParameterValue()));
        }

        private bool IsCustomSchemaEmpty()
        {
            return string.IsNullOrEmpty(_workerExecutionParameters.GetAdditionalParameter(
                ValidationStrings.CustomSchemaParameter(), ValidationStrings.DefaultParameterValue()));
        }

        /// <summary>
        /// True when no project template is set; otherwise ValidateExpression rejects a custom
        /// schema.
        /// </summary>
        private bool supportsCustomSchema()
        {
            return string.IsNullOrEmpty(_workerExecutionParameters.GetAdditionalParameter(
                ValidationStrings.ProjectTemplateParameter(), ValidationStrings.DefaultParameterValue()));
        }

    }
}

namespace ParameterValidation
{
    /// <summary>
    /// This class is used for initialize and validate and execute the conversion process.
    /// </summary>
    public partial class SnowCodeProcessor : ICodeProcessor, ICodeProcessorProduct, ICodeProcessorWorker, IDisposable
    {
        /// <summary>
        /// Computed once in the constructor from the source language. A null configuration yields
        /// only the configuration file name.
        /// </summary>
        private readonly IEnumerable<string> _supportedExtensions;
        private readonly SnowConfiguration _snowConfiguration;
        private readonly LogLevel? _logLevel;

        /// <summary>
        /// Constructor for code processor.
        /// </summary>
        /// <param name="snowConfiguration">Snow configuration.</param>
        /// <param name="name">Name of the code processor.</param>
        /// <param name="logLevel">Optional log level.</param>
        public SnowCodeProcessor(SnowConfiguration snowConfiguration, string name = "SnowConvert", LogLevel? logLevel = default)
        {
            _snowConfiguration = snowConfiguration;
            _name = name;
            // The null-conditional lets a null configuration through this step.
            // InitializeProgressDescriptors must run here, because ValidateScope, Execute and the
            // progress properties all use its descriptors.
            _supportedExtensions = GetSupportedExtensionsForCodeBase(_snowConfiguration?.SourceLanguage);
            _logLevel = logLevel;
            InitializeProgressDescriptors();
            _scopeValidationSummary = new Miberia.Snow.Common.ScopeValidationSummary();
            _dependencyGraph = new DependencyGraph();
        }

        /// <summary>
        /// Runs the conversion process in arrange only mode.
        /// </summary>
        /// <param name="workerExecutionParameters">Worker parameter settings.</param>
        /// <returns>Code processor execution result.</returns>
        public CodeProcessorExecutionResult RunArrangeOnly(WorkerExecutionParameters workerExecutionParameters)
        {
            // The logs folder is not created on this path, so Logger is null unless the folder
            // already exists.
            Logger = CreateLogger(workerExecutionParameters.LogsPath);
            // The using declaration disposes the TaskManager when the method returns, after the
            // result has been produced.
            using var taskManager = new TaskManager(workerExecutionParameters, _snowConfiguration, Logger);
            return taskManager.ExecuteArrangeOnly(referenceLoadingProgressDescriptor, this);
        }

        /// <summary>
        /// This is the main worker for the ETL conversion process when using EtlArrangeOnly mode.
        /// </summary>
        /// <param name="workerExecutionParameters">Worker parameter settings.</param>
        /// <returns>Code processor execution result.</returns>
        public CodeProcessorExecutionResult RunEtlArrangeOnly(WorkerExecutionParameters workerExecutionParameters)
        {
            // Creating the logs folder first means CreateLogger finds it and returns a logger.
            // CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(workerExecutionParameters.LogsPath);
            Logger = CreateLogger(workerExecutionParameters.LogsPath);
            using var taskManager = new TaskManager(workerExecutionParameters, _snowConfiguration, Logger);
            return taskManager.ExecuteEtlArrangeOnly(referenceLoadingProgressDescriptor, this);
        }

        public CodeProcessorExecutionResult Execute(WorkerExecutionParameters workerExecutionParameters, ICodeModelWriter codeModelWriter, ICodeModelReader codeModelReader)
        {
            // ETL arrange-only runs take the shorter path, which gets neither the code model
            // reader and writer nor the scope summary.
            var isEtlArrangeOnly = workerExecutionParameters.IsEtlArrangeOnlyMode();

            if (isEtlArrangeOnly)
            {
                return RunEtlArrangeOnly(workerExecutionParameters);
            }
            Logger = CreateLogger(workerExecutionParameters.LogsPath);
            // The scope summary filled by ValidateScope and the dependency graph are shared with
            // the TaskManager, so scope validation has to run before Execute for the summary to
            // hold its results.
            using var taskManager = new TaskManager(
                workerExecutionParameters,
                _snowConfiguration,
                Logger,
                codeModelWriter,
                codeModelReader,
                _scopeValidationSummary,
                GetDependencyGraph());
            return taskManager.Execute(
                referenceLoadingProgressDescriptor,
                filesEnumProgressDescriptor,
                conversionMappingsProgressDescriptor,
                conversionProgressDescriptor,
                utilityProgressDescriptor,
                this);
        }

        /// <summary>
        /// Gets code descriptor.
        /// </summary>
        /// <param name="path">Path to get files from.</param>
        /// <returns>Code descriptor.</returns>
        public CodeDescriptor GetCodeDescriptor(string path)
        {
            // Describes the input as a single project with an empty name rooted at path. It lists
            // every file found under that path along with the extension set from
            // GetFileTypeDictionary.
            return new CodeDescriptor(ValidationStrings.CodeDescriptorName(), true, GetFileTypeDictionary(),
                new List<ProjectDescriptor>()
                {
                        new ProjectDescriptor(
                            string.Empty,
                            path,
                            GetFiles(path))
                });
        }

        /// <summary>
        /// Validates the parameters that are needed to obtain the correct conversion.
        /// </summary>
        /// <param name="productExecutionParameters">product parameters used to conversion.</param>
        /// <param name="invalidReason">The reason of why the validations failed.</param>
        /// <returns>If the parameters are valid given the context of execution.</returns>
        public bool ValidateParameters(
            ProductExecutionParameters productExecutionParameters,
            ref string invalidReason)
        {
            // A null argument fails without setting invalidReason, so the caller's message stays
            // as it was.
            if (productExecutionParameters == null)
            {
                return false;
            }
            // A fresh validator is built on every call. A null configuration passes a null
            // language, which selects the plain FileDefinition.
            var validator = new ParameterValidator(
                _snowConfiguration?.SourceLanguage,
                productExecutionParameters);
            return validator.Validate(ref invalidReason);
        }

        public bool MustValidateScope { get; } = true;

        public bool IsAssessmentAutomaticallyUploaded { get; set; } = true;

        public IEnumerable<string> SupportedExtensions => _supportedExtensions;

        public string Name => _name;

        public bool RequiresLicense => true;

        /// <summary>
        /// The compound of the five conversion steps. Scope validation progress is reported
        /// separately by the next property.
        /// </summary>
        public IProgressDescriptor ProgressDescriptor => conversionLongProgressDescriptor;

        public IProgressDescriptor ScopeValidationProgressDescriptor => scopeValidationProgressDescriptor;
    }
}
