/*
 * Runs one conversion job in one of three modes: Execute does a full conversion,
 * ExecuteArrangeOnly reorganizes tagged SQL input into "<input>_Processed", and
 * ExecuteEtlArrangeOnly runs only the ETL arrange orchestrator. Each mode points the logger field
 * at its own timestamped log file and re-points customLogger to it. Each mode then builds a MEF
 * CompositionContainer from the assemblies beside the executing one and runs preprocess or arrange
 * steps. Those steps can replace executionParameters, so later steps read the rewritten input
 * folder. Every step writes into the shared snowExecutionResult summary, which is returned in the
 * CodeProcessorExecutionResult. In Execute, any exception is caught and turned into an Error
 * result carrying truncated crash diagnostics.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO.Abstractions;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Zenletia.Common.Tools;
using Zenletia.VPlatform.Services.Transform;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.TraceSource;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Tasks;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Common.Utils.Progress;
using Miberia.Snow.Arrange;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Assessment.AssessmentMode.Model.Exceptions;
using Miberia.Snow.Assessment.Db;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Dbt;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Configuration;
using Miberia.Snow.ConversionTool.Interfaces;
using Miberia.Snow.ConversionTool.Tasks.Builders;
using Miberia.Snow.Issues;
using Miberia.Snow.ProcessExtensibilityTasks;
using Miberia.Snow.SSISInventory;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using ILogger = Miberia.Common.Utils.LoggerUtils.ILogger;

namespace Miberia.Snow.ConversionTool.Tasks
{
    /// <summary>
    /// Keeps per-run state across calls on one instance: executionParameters is swapped whenever
    /// preprocessing or arranging produces a new input folder, logger is replaced and cleared by
    /// the arrange-only modes, and process holds the last EFProcess so Dispose can release it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class TaskManager : ISnowTaskManager, IDisposable
    {
        /// <summary>
        /// These three summary keys are written only by the arrange-only path, and only when the
        /// arrangers report at least one database-less object: the total count, a fixed default
        /// database name, and the per-database counts serialized as JSON.
        /// </summary>
        private const string DatabaseLessObjectCountKey = "EngineSqlServerArrangeDatabaseLessObjectsCount";
        private const string DatabaseLessObjectDefaultDatabaseKey = "EngineSqlServerArrangeDatabaseLessObjectsDefaultDatabase";
        private const string DatabaseLessObjectsByDatabaseKey = "EngineSqlServerArrangeDatabaseLessObjectsByDatabase";
        /// <summary>
        /// Matches a single line carrying an opening tag whose name starts with "sc-", an
        /// optionally qualified object name, and a closing tag, for example
        /// "&lt;sc-table&gt;db1.dbo.t1&lt;/sc-table&gt;"; matching ignores case, and only IsMatch
        /// is used here, so the named groups are never read in this class.
        /// </summary>
        private const string ScTagPattern = @"<sc-(?<object_type>.*)>(?<full_name>(?:(?:(?<database>.*)\.)?(?<schema>.*)\.)?(?<name>.*))\<.sc-.*\>";
        private static readonly Regex ScTagRegex = new(ScTagPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Logged by both tag checks and stored under the "ArrangeError" summary key when
        /// ExecuteArrangeOnly rejects its input.
        /// </summary>
        private const string ArrangeError = "The input files do not contain the expected SnowConvert extraction tags (sc-tags) to perform the code arrange. \nPlease ensure the input was extracted using the official SnowConvert extraction scripts.";
        /// <summary>
        /// Formatted with the output path and thrown at the end of RunProcess when the conversion
        /// process ended on a fatal SqliteException.
        /// </summary>
        private const string PathLongException = "The path is too long, please shorten the specified output path '{0}'";
        /// <summary>
        /// Fallback session id used when the execution parameters or their metadata carry none; it
        /// then appears in the crash summary as-is.
        /// </summary>
        private const string NOTAVAILABLE = "Not available";
        private const string IssueResourcesFile = "IssueResources.json";
        private const string ObjectSizeResourcesFile = "ObjectSizeResources.json";
        /// <summary>
        /// Read only by the second constructor; with the first constructor conversionRateMode stays
        /// null.
        /// </summary>
        private const string ConversionRateModeParameterName = "ConversionRateMode";
        private const string UtcDateFormat = "O";
        private const string TruncationSuffix = "...(truncated)";
        /// <summary>
        /// Cap for most crash summary values; the full exception description and the serialized
        /// crash message use the larger cap below, and both caps get the truncation suffix appended
        /// on top.
        /// </summary>
        private const int DefaultSummaryMaxLength = 4000;
        private const int CrashSummaryMaxLength = 12000;
        /// <summary>
        /// Summary keys filled by AddCrashDiagnosticsToSummary; a key whose value is null or blank
        /// is left out of the summary.
        /// </summary>
        private const string CrashExceptionTypeSummaryKey = "CrashExceptionType";
        private const string CrashExceptionMessageSummaryKey = "CrashExceptionMessage";
        private const string CrashInnerExceptionTypeSummaryKey = "CrashInnerExceptionType";
        private const string CrashInnerExceptionMessageSummaryKey = "CrashInnerExceptionMessage";
        private const string CrashStackTraceSummaryKey = "CrashStackTrace";
        private const string CrashExceptionToStringSummaryKey = "CrashExceptionToString";
        private const string CrashSessionIdSummaryKey = "CrashSessionId";
        private const string CrashInputPathSummaryKey = "CrashInputPath";
        private const string CrashOutputPathSummaryKey = "CrashOutputPath";
        private const string CrashLogsPathSummaryKey = "CrashLogsPath";
        private const string CrashInputPathLengthSummaryKey = "CrashInputPathLength";
        private const string CrashOutputPathLengthSummaryKey = "CrashOutputPathLength";
        private const string CrashLogsPathLengthSummaryKey = "CrashLogsPathLength";
        private const string CrashOccurredAtUtcSummaryKey = "CrashOccurredAtUtc";
        /// <summary>
        /// Both constructors overwrite this initial value with the language resolved from the
        /// parameters and configuration.
        /// </summary>
        private readonly SourceLanguage sourceLanguage = SourceLanguage.NONE;
        /// <summary>
        /// Receives a critical-only trace provider in Execute and a custom provider in RunProcess,
        /// and is then handed to the EFProcess as its LoggerFactory.
        /// </summary>
        private readonly LoggerFactory loggerFactory = new();
        /// <summary>
        /// Comes from the execution metadata or falls back to NOTAVAILABLE; it is passed to
        /// ContainerConfigurationBuilder and to the crash summary.
        /// </summary>
        private string sessionId;
        private readonly string conversionRateMode;
        private readonly SnowConfiguration snowConfiguration;
        private readonly SnowExecutionResult snowExecutionResult;
        /// <summary>
        /// Parts imported from the container hold this adapter, not the raw logger, so re-pointing
        /// its Logger property after logger is replaced keeps their output in the current log file.
        /// </summary>
        private readonly LoggerAdapter customLogger;
        private readonly ICodeModelWriter codeModelWriter;
        private readonly ICodeModelReader codeModelReader;
        private readonly IScopeValidationSummary scopeValidationSummary;
        private readonly IDependencyGraph dependencyGraph;
        private readonly IExceptionsInventory exceptionsInventory;
        /// <summary>
        /// Empty until RunProcess fills it from the container, so a crash before that point adds no
        /// calculated summary entries.
        /// </summary>
        private IReadOnlyList<ICalculatedSummaryContributor> calculatedSummaryContributors = Array.Empty<ICalculatedSummaryContributor>();
        /// <summary>
        /// Set from the SessionDataBuilder result in RunProcess and passed on to
        /// ContainerConfigurationBuilder.
        /// </summary>
        private HashSet<string> whereFilteredAbsolutePaths;
        /// <summary>
        /// Replaced, not mutated, when preprocess tasks or the ETL arrange orchestrator produce new
        /// parameters; the helper accessors always read whatever object is current.
        /// </summary>
        private WorkerExecutionParameters executionParameters;
        private ILogger logger;
        private EFProcess process;
        /// <summary>
        /// False until RunProcess reads the Dbt flag, so the arrange-only path always drops
        /// DbtPreProcessTask and always runs the sc-tag check.
        /// </summary>
        private bool isDbtMode;

        /// <summary>
        /// Lighter constructor: only logging, configuration, language, session id and the result
        /// container are set; codeModelWriter, codeModelReader, scopeValidationSummary,
        /// dependencyGraph, exceptionsInventory and conversionRateMode all stay null.
        /// </summary>
        public TaskManager(WorkerExecutionParameters executionParameters, SnowConfiguration snowConfig, ILogger logger)
        {
            // Built before the language is resolved because GetSourceLanguageFromParams logs
            // through this adapter.
            customLogger = new LoggerAdapter(logger);
            snowConfiguration = snowConfig;
            this.executionParameters = executionParameters;
            sourceLanguage = GetSourceLanguageFromParams(snowConfiguration, this.executionParameters, customLogger);
            sessionId = executionParameters?.ExecutionMetadata?.SessionId ?? NOTAVAILABLE;
            snowExecutionResult = new SnowExecutionResult();
            this.logger = logger;
        }
        /// <summary>
        /// Full constructor used when RunProcess will export the code-model reader and writer, the
        /// scope summary and the dependency graph into the container.
        /// </summary>
        public TaskManager(WorkerExecutionParameters executionParameters, SnowConfiguration snowConfig, ILogger logger, ICodeModelWriter codeModelWriter, ICodeModelReader codeModelReader, IScopeValidationSummary scopeValidationSummary, IDependencyGraph dependencyGraph)
        {
            customLogger = new LoggerAdapter(logger);
            snowConfiguration = snowConfig;
            this.executionParameters = executionParameters;
            sourceLanguage = GetSourceLanguageFromParams(snowConfiguration, this.executionParameters, customLogger);
            sessionId = executionParameters?.ExecutionMetadata?.SessionId ?? NOTAVAILABLE;
            snowExecutionResult = new SnowExecutionResult();
            this.logger = logger;
            this.codeModelWriter = codeModelWriter;
            this.codeModelReader = codeModelReader;
            // Must follow the assignment of this.executionParameters, since the helper reads the
            // field, not the constructor argument.
            conversionRateMode = GetValueFromAdditionalParameters(ConversionRateModeParameterName);
            // The inventory is built over the input path as given at construction, before any
            // preprocessing swaps executionParameters for a processed folder.
            exceptionsInventory = new ExceptionsInventory(this.executionParameters.InputPath, customLogger);
            this.scopeValidationSummary = scopeValidationSummary;
            this.dependencyGraph = dependencyGraph;
        }

        /// <summary>
        /// Arrange-only entry point. The output folder is derived from the input; for example,
        /// "C:\in\" is trimmed and becomes "C:\in_Processed", and its Reports subfolder receives an
        /// ArrangeLog file named with the local time.
        /// </summary>
        public CodeProcessorExecutionResult ExecuteArrangeOnly(
            SingleProgressDescriptor preprocessingProgressDescriptor,
            ICodeProcessor executedCodeProcessorWorker)
        {
            var outputPath = Path.TrimEndingDirectorySeparator(executionParameters.InputPath) + "_Processed";
            var reportsPath = Path.Combine(outputPath, "Reports");
            Directory.CreateDirectory(reportsPath);
            var logPath = Path.Combine(reportsPath, $"ArrangeLog.{DateTime.Now:yyyyMMdd.HHmmss}") + ".log";
            // Replaces whatever logger the constructor received; only the new file logger is
            // disposed in the finally block.
            logger = new Logger(logPath, true);
            customLogger.Logger = logger;

            try
            {
                // ETL sources are not sc-tagged, so they skip the check; every other language
                // needs every non-script SQL file to carry a tag, a stricter rule than the
                // any-file check that ExecuteExtendedPreProcessTasks applies later.
                switch (sourceLanguage)
                {
                    case SourceLanguage.Etl:
                    case SourceLanguage.Cp4DEtl:
                        break;
                    default:
                        if (!ValidateAllInputFilesHaveScTags())
                        {
                            customLogger.LogError(ArrangeError);
                            snowExecutionResult.Add("ArrangeError", ArrangeError);
                            return new CodeProcessorExecutionResult(
                                executedCodeProcessorWorker,
                                new ExecutionStatus(FinalResult.Error, null),
                                snowExecutionResult.Summary);
                        }
                        break;
                }
                // Clears leftover EF repository data under the processed folder before the arrange
                // writes into it.
                RepositoryCleanser.CleanupEFRepo(customLogger, outputPath);
                ExecuteArrangeOnly(preprocessingProgressDescriptor);
                return new CodeProcessorExecutionResult(
                    executedCodeProcessorWorker,
                    new ExecutionStatus(FinalResult.Success),
                    snowExecutionResult.Summary);
            }
            finally
            {
                ((IDisposable)logger)?.Dispose();
                // Clearing the field lets a later Execute on the same instance build a fresh
                // ConversionLog through its ??= assignment instead of reusing this disposed
                // logger.
                logger = null;
            }
        }

        /// <summary>
        /// Arrange-only pipeline: compose a container that holds only the logger part, run the
        /// preprocess arrangers into the processed folder, record database-less object counts, then
        /// run the ETL arrange orchestrator over the result.
        /// </summary>
        private void ExecuteArrangeOnly(SingleProgressDescriptor preprocessingProgressDescriptor)
        {
            customLogger.LogInformation("========================================");
            customLogger.LogInformation("Starting Arrange-Only Mode");
            customLogger.LogInformation("========================================");
            customLogger.LogInformation($"Input Path: {executionParameters.InputPath}");
            customLogger.LogInformation($"Output Path: {executionParameters.InputPath}_Processed");
            customLogger.LogInformation($"Source Language: {sourceLanguage}");
            customLogger.LogInformation("========================================");

            var catalog = MefCatalogFilter.CreateFilteredCatalog(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
            using var container = new CompositionContainer(catalog, CompositionOptions.IsThreadSafe);
            container.AddParts<LoggerAdapter>([customLogger], CompositionExtensions.CreateExportDefinition(typeof(Microsoft.Extensions.Logging.ILogger), null));

            // Runs before the preprocess tasks, so an ETL source folder detected inside the input
            // is already registered when the orchestrator reads the parameters.
            ResolveEtlReplatformPathFromInputIfNeeded();
            // Despite its name, this flag only says whether the language is Cp4DEtl; it decides
            // whether TSqlCodeArranger instances assign a default database to objects without one.
            var executedTask = sourceLanguage == SourceLanguage.Cp4DEtl;
            var databaseLessObjectCounts = ExecuteExtendedPreProcessTasks(container, preprocessingProgressDescriptor, out _, assignDefaultDatabaseToDatabaseLessObjects: executedTask);
            // An empty result means the tag check failed, no tasks ran, or no arranger counted
            // anything; for example, counts {"DB1":5,"X":1} store a total of 6 and the serialized
            // per-database map.
            if (databaseLessObjectCounts.Count > 0)
            {
                snowExecutionResult.Add(DatabaseLessObjectCountKey, JsonSerializer.Serialize(databaseLessObjectCounts.Values.Sum()));
                snowExecutionResult.Add(DatabaseLessObjectDefaultDatabaseKey, "defaultdb");
                snowExecutionResult.Add(DatabaseLessObjectsByDatabaseKey, JsonSerializer.Serialize(databaseLessObjectCounts));
            }

            // Orchestrate returns replacement parameters, so the completion message below logs the
            // orchestrator's input path, not necessarily the original one.
            var etlArrangeOrchestrator = new EtlArrangeOrchestrator(customLogger, snowExecutionResult, executionParameters, new FileSystemService());
            executionParameters = etlArrangeOrchestrator.Orchestrate();

            customLogger.LogInformation("========================================");
            customLogger.LogInformation("Arrange-Only Mode Completed Successfully");
            customLogger.LogInformation($"Arranged code available at: {executionParameters.InputPath}");
            customLogger.LogInformation("========================================");
        }

        /// <summary>
        /// Any-file rule used before preprocessing: a missing input folder fails, a folder with no
        /// .sql files passes, and otherwise a single script file or a single tagged file is enough
        /// to pass.
        /// </summary>
        private bool ValidateInputHasScTags()
        {
            var inputPath = executionParameters.InputPath;
            if (!Directory.Exists(inputPath))
            {
                return false;
            }
            var sqlFiles = Directory.EnumerateFiles(inputPath, "*.sql", SearchOption.AllDirectories);
            if (!sqlFiles.Any())
            {
                return true;
            }
            // Lazy evaluation to preserve Any() short-circuit: stop reading other
            // files as soon as one tagged file is found.
            return sqlFiles.AsParallel().Any(file =>
                ScriptFileNaming.IsScriptFile(file) || FileContainsScTag(file));
        }

        /// <summary>
        /// All-file rule used by ExecuteArrangeOnly: a missing folder fails, no .sql files passes,
        /// and otherwise every .sql file that is not a script file must contain a tag.
        /// </summary>
        private bool ValidateAllInputFilesHaveScTags()
        {
            var inputPath = executionParameters.InputPath;
            if (!Directory.Exists(inputPath))
            {
                return false;
            }
            var sqlFiles = Directory.EnumerateFiles(inputPath, "*.sql", SearchOption.AllDirectories);
            // Files are scanned in parallel without ordering, so the logged file names below can
            // come out in any order; a file that throws IOException while being read counts as
            // untagged.
            var untaggedFiles = sqlFiles.AsParallel().Where(file =>
                !ScriptFileNaming.IsScriptFile(file) && !FileContainsScTag(file)).ToList();
            if (untaggedFiles.Count == 0)
            {
                return true;
            }
            foreach (var file in untaggedFiles)
                customLogger.LogError($"'{Path.GetRelativePath(inputPath, file)}' does not contain the required sc-tags.");
            return false;
        }

        /// <summary>
        /// Reads lazily line by line and stops at the first matching line; because the regex runs
        /// on one line at a time, a tag split across lines is not found.
        /// </summary>
        private static bool FileContainsScTag(string filePath)
        {
            try
            {
                foreach (var line in File.ReadLines(filePath))
                {
                    if (ScTagRegex.IsMatch(line))
                    {
                        return true;
                    }
                }
            }
            catch (IOException)
            {
                // Unreadable file will be caught by parsing; treat as no tag here
                // so that the existing error paths handle it.
            }
            return false;
        }

        /// <summary>
        /// Full conversion entry point: prepares logging, optionally clears the EF repository, logs
        /// the parameters, runs the process, then merges calculated summary entries; any exception
        /// becomes an Error result instead of escaping.
        /// </summary>
        public CodeProcessorExecutionResult Execute(
            SingleProgressDescriptor preprocessingProgressDescriptor,
            SingleProgressDescriptor parsingProgressDescriptor,
            SingleProgressDescriptor processingProgressDescriptor,
            SingleProgressDescriptor writeResultsProgressDescriptor,
            SingleProgressDescriptor postProcessProgressDescriptor,
            ICodeProcessor executedCodeProcessorWorker)
        {
            try
            {
                // The path is only used when no logger exists yet; a logger passed to the
                // constructor is kept, and this file is then never created.
                var logPath = Path.Combine(executionParameters.LogsPath, $"ConversionLog.{DateTime.Now:yyyyMMdd.HHmmss}") + ".log";
                logger ??= new Logger(logPath, true);
                customLogger.Logger = logger;
                // Adds the critical-only trace provider before RunProcess, which later hands the
                // same loggerFactory to the EFProcess.
                AddLoggingForExceptionManagement();

                // A non-blank ResumeRepository value keeps the existing EF repository under the
                // output path so the run can continue from it; without it the repository is
                // cleared first.
                if (string.IsNullOrWhiteSpace(GetValueFromAdditionalParameters("ResumeRepository")))
                {
                    RepositoryCleanser.CleanupEFRepo(customLogger, executionParameters.OutputPath);
                }

                logger.LogInfo("Conversion Engine process being executed with the following parameters:");

                // Parameters are logged sorted by key, with connection strings and the encryption
                // key replaced by FormatLoggedParameterValue.
                foreach (var param in executionParameters.AdditionalParameters.OrderBy(key => key.Key))
                {
                    logger.LogInfo($"\t{param.Key} : {FormatLoggedParameterValue(param.Key, param.Value)}");
                }

                // RunProcess can return early after an ETL parameter-file error, leaving that key
                // in the summary for FinalResultOf to classify.
                RunProcess(preprocessingProgressDescriptor, parsingProgressDescriptor, processingProgressDescriptor, writeResultsProgressDescriptor, postProcessProgressDescriptor, executionParameters.ExecutionMetadata);
                PopulateCalculatedSummary(snowExecutionResult.Summary);

                logger.Dispose();
            }
            catch (Exception exception)
            {
                // Also catches the PathTooLongException raised at the end of RunProcess after a
                // fatal SqliteException.
                customLogger?.LogCritical(CrashExceptionText.DescriptionOf(exception));
                AddCrashDiagnosticsToSummary(exception);
                // Only the message text survives in this new exception, so no original exception
                // type or inner object is carried into the result.
                var crashException = CreateSerializableCrashException(exception);
                // Calculated entries are merged even on failure, so contributors gathered before
                // the crash still add to the summary.
                PopulateCalculatedSummary(snowExecutionResult.Summary);
                ((IDisposable)logger)?.Dispose();
                return new CodeProcessorExecutionResult(
                    executedCodeProcessorWorker,
                    new ExecutionStatus(FinalResult.Error, crashException),
                    snowExecutionResult.Summary);
            }

            return new CodeProcessorExecutionResult(
                executedCodeProcessorWorker,
                new ExecutionStatus(FinalResultOf(snowExecutionResult.Summary)), 
                snowExecutionResult.Summary);
        }

        /// <summary>
        /// Classifies the execution summary, reporting a failed ETL arrange as
        /// <see cref="FinalResult.WithIssues"/> rather than a conversion error.
        /// </summary>
        public static FinalResult FinalResultOf(IReadOnlyDictionary<string, string> summary)
        {
            // Only these three keys are checked; a summary holding none of them maps to Success,
            // whatever other keys it contains.
            if (summary.ContainsKey("RegistryValidationError")
                || summary.ContainsKey("RegistryWriteError")
                || summary.ContainsKey("EngineEtlArrangeParameterFileError"))
            {
                return FinalResult.WithIssues;
            }

            return FinalResult.Success;
        }

        /// <summary>
        /// Releases the EFProcess kept from the last RunProcess and the code-model writer given to
        /// the full constructor.
        /// </summary>
        public void Dispose()
        {
            process?.Dispose();
            ((IDisposable)codeModelWriter)?.Dispose();
        }

        /// <summary>
        /// Overwrites any earlier values under the crash keys; missing or blank values such as a
        /// null inner exception type or empty stack trace leave their keys out.
        /// </summary>
        private void AddCrashDiagnosticsToSummary(Exception exception)
        {
            SetSummaryValue(CrashExceptionTypeSummaryKey, exception.GetType().FullName);
            SetSummaryValue(CrashExceptionMessageSummaryKey, CrashExceptionText.MessageOf(exception));
            SetSummaryValue(CrashInnerExceptionTypeSummaryKey, exception.InnerException?.GetType().FullName);
            if (exception.InnerException is not null)
            {
                SetSummaryValue(
                    CrashInnerExceptionMessageSummaryKey,
                    CrashExceptionText.MessageOf(exception.InnerException));
            }
            SetSummaryValue(CrashStackTraceSummaryKey, exception.StackTrace);
            SetSummaryValue(
                CrashExceptionToStringSummaryKey,
                CrashExceptionText.DescriptionOf(exception),
                CrashSummaryMaxLength);
            SetSummaryValue(CrashSessionIdSummaryKey, sessionId);
            SetSummaryValue(CrashInputPathSummaryKey, executionParameters?.InputPath);
            SetSummaryValue(CrashOutputPathSummaryKey, executionParameters?.OutputPath);
            SetSummaryValue(CrashLogsPathSummaryKey, executionParameters?.LogsPath);
            // Path lengths are stored as decimal strings, for example "259", next to the paths
            // themselves.
            SetSummaryValue(CrashInputPathLengthSummaryKey, executionParameters?.InputPath?.Length.ToString());
            SetSummaryValue(CrashOutputPathLengthSummaryKey, executionParameters?.OutputPath?.Length.ToString());
            SetSummaryValue(CrashLogsPathLengthSummaryKey, executionParameters?.LogsPath?.Length.ToString());
            // The "O" round-trip format yields an ISO 8601 UTC timestamp ending in "Z".
            SetSummaryValue(CrashOccurredAtUtcSummaryKey, DateTime.UtcNow.ToString(UtcDateFormat));
        }

        /// <summary>
        /// Wraps the built text in a plain Exception so the execution status carries a message
        /// rather than the original exception object.
        /// </summary>
        internal static Exception CreateSerializableCrashException(Exception exception)
        {
            return new Exception(BuildSerializableCrashMessage(exception));
        }

        /// <summary>
        /// Produces text such as "[System.IO.IOException] message |
        /// Inner=[System.UnauthorizedAccessException] inner message", followed on a new line by the
        /// stack trace when one exists.
        /// </summary>
        internal static string BuildSerializableCrashMessage(Exception exception)
        {
            var messageBuilder = new StringBuilder();
            messageBuilder.Append(
                $"[{exception.GetType().FullName}] {CrashExceptionText.MessageOf(exception)}");

            if (exception.InnerException is not null)
            {
                messageBuilder.Append(
                    $" | Inner=[{exception.InnerException.GetType().FullName}] {CrashExceptionText.MessageOf(exception.InnerException)}");
            }

            if (!string.IsNullOrWhiteSpace(exception.StackTrace))
            {
                messageBuilder.AppendLine();
                messageBuilder.Append(exception.StackTrace);
            }

            // Capped at 12000 characters plus the truncation suffix, matching the cap on the full
            // exception description.
            return TruncateIfNeeded(messageBuilder.ToString(), CrashSummaryMaxLength);
        }

        /// <summary>
        /// Null or blank values are skipped, leaving any earlier entry under the key intact;
        /// otherwise the value is truncated and overwrites the key through the indexer.
        /// </summary>
        private void SetSummaryValue(string key, string value, int maxLength = DefaultSummaryMaxLength)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return;
            }

            snowExecutionResult.Summary[key] = TruncateIfNeeded(value, maxLength);
        }

        /// <summary>
        /// Each contributor merges into the shared summary in turn; one that throws is logged as a
        /// warning and skipped, so the remaining contributors still run.
        /// </summary>
        private void PopulateCalculatedSummary(Dictionary<string, string> summary)
        {
            foreach (var contributor in calculatedSummaryContributors)
            {
                try
                {
                    contributor.TryMergeIntoSummary(summary, logger);
                }
                catch (Exception exception)
                {
                    logger?.LogWarning($"Summary contributor '{contributor.GetType().Name}' failed. {exception.Message}");
                }
            }
        }

        /// <summary>
        /// A 4001-character value with a 4000 cap becomes its first 4000 characters plus
        /// "...(truncated)", 4014 characters in total; values at or under the cap are returned
        /// unchanged.
        /// </summary>
        private static string TruncateIfNeeded(string value, int maxLength)
        {
            if (value.Length <= maxLength)
            {
                return value;
            }

            return $"{value[..maxLength]}{TruncationSuffix}";
        }

        /// <summary>
        /// Parsing ignores case; null, empty or unrecognized text yields SourceLanguage.Unknown
        /// instead of throwing.
        /// </summary>
        private static SourceLanguage GetSourceLanguageFromString(string? langString)
        {
            return Enum.TryParse<SourceLanguage>(langString, true, out var result) ? result : SourceLanguage.Unknown;
        }

        /// <summary>
        /// Drives the full conversion inside one container: preprocess and arrange, session data,
        /// container exports, optional Dbt tokenization and repointing, the EFProcess run, then
        /// post-processing; cleanup and the SQLite path error follow after the container is
        /// disposed.
        /// </summary>
        private void RunProcess(SingleProgressDescriptor preprocessingProgressDescriptor, SingleProgressDescriptor parsingProgressDescriptor, SingleProgressDescriptor processingProgressDescriptor, SingleProgressDescriptor writeResultsProgressDescriptor, SingleProgressDescriptor postProcessProgressDescriptor, ExecutionMetadata executionMetadata)
        {
            var catalog = MefCatalogFilter.CreateFilteredCatalog(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
            // These are static settings, so they apply process-wide to every later conversion, not
            // just to this instance.
            EwiProcessor.DisableEWIsGeneration = executionParameters.GetAdditionalFlagParameter("DisableEWIsGeneration", false);
            TransformToJsEmitter.GenerateStoredProcedureTags = executionParameters.GetAdditionalFlagParameter("GenerateStoredProcedureTags", false);
            // Logs through logger, which Execute has already set before calling this method.
            CheckPreviewParameters();

            // Recorded inside the using block but acted on after it, so the exception is thrown
            // only once the container has been disposed.
            var sqliteExceptionOccurred = false;
            using (var container = new CompositionContainer(catalog, CompositionOptions.IsThreadSafe))
            {
                // Captured before the other exports and later passed to TaskSequenceBuilder.Build.
                var transformationVisitors = container.Export();
                AssessmentConfigurationProvider.Export(sourceLanguage.ToString(), container, customLogger);
                DynamicTablesGeneratorProvider.Export(sourceLanguage.ToString(), container, customLogger);
                AddMiscellaneousPartsToContainer(container);
                ResolveEtlReplatformPathFromInputIfNeeded();

                var preProcessExecuted = false;
                var runEtlArrange = GetFlagValueOfAdditionalExecutionParameter("Arrange");
                isDbtMode = GetFlagValueOfAdditionalExecutionParameter("Dbt");
                // Exported before the preprocess tasks are resolved so that parts importing
                // "DbtPreprocessing" see the flag.
                container.ComposeExportedValue("DbtPreprocessing", isDbtMode);

                // The Arrange and Dbt modes run preprocessing and delete any earlier "_Processed"
                // output first; the arrange-only path keeps that output instead.
                if (runEtlArrange || isDbtMode)
                {
                    ExecuteExtendedPreProcessTasks(container, preprocessingProgressDescriptor, out preProcessExecuted, deletePreviousOutput: true);
                }

                // EtlArrange alone runs the orchestrator without the preprocess tasks, while
                // Arrange runs both steps.
                var runEtlArranger = runEtlArrange || GetFlagValueOfAdditionalExecutionParameter("EtlArrange");
                if (runEtlArranger)
                {
                    var etlArrangeOrchestrator = new EtlArrangeOrchestrator(customLogger, snowExecutionResult, executionParameters, new FileSystemService());
                    executionParameters = etlArrangeOrchestrator.Orchestrate();
                    // Returning here skips the process run, post-processing and .miberia cleanup;
                    // Execute then sees the key and reports WithIssues instead of Error.
                    if (snowExecutionResult.Summary.ContainsKey("EngineEtlArrangeParameterFileError"))
                    {
                        customLogger?.LogError("ETL arrange could not resolve Informatica parameter references. Conversion will not continue.");
                        return;
                    }
                }

                // Kept in the field so Execute can merge their entries after RunProcess returns or
                // throws.
                var sourceCalculatedSummaryContributors = container.GetExportedValues<ICalculatedSummaryContributor>().ToList();
                calculatedSummaryContributors = sourceCalculatedSummaryContributors;
                var printDelegatesVisited = GetFlagValueOfAdditionalExecutionParameter("PrintDelegatesVisited");
                var executedText = preProcessExecuted ? "preprocessed " : string.Empty;
                customLogger?.LogInformation($"Starting to analyze the {executedText}input path '{executionParameters.InputPath}'...");
                (var dictionary, whereFilteredAbsolutePaths, var arrangedPath, var preProcessTempPath) = new SessionDataBuilder(executionParameters, snowConfiguration, sourceLanguage, codeModelWriter, snowExecutionResult, customLogger)
                    .Build(parsingProgressDescriptor, processingProgressDescriptor, writeResultsProgressDescriptor, executionMetadata);
                var symbolTableProvider = new SymbolTableProvider(container);
                var parseAndAssess = GetFlagValueOfAdditionalExecutionParameter("ParseAndAssess");
                var resume = GetValueFromAdditionalParameters("ResumeRepository");
                var saveCheckpointAfterSymbols = GetFlagValueOfAdditionalExecutionParameter("SaveCheckpointAfterSymbols");
                var saveCheckpointAfterLineage = GetFlagValueOfAdditionalExecutionParameter("SaveCheckpointAfterLineage");
                // The postgres value is exported only when non-blank, while ResumeRepository and
                // CommonEF are always exported, with an empty string standing in for a missing
                // value.
                var postgres = GetValueFromAdditionalParameters("SNOWCONVERT_EF_POSTGRES");
                var commonEF = GetValueFromAdditionalParameters("CommonEF");
                var reSync = GetFlagValueOfAdditionalExecutionParameter("ReSync");
                var midwayReSync = GetFlagValueOfAdditionalExecutionParameter("MidwayReSync");
                var midwayMapping = GetFlagValueOfAdditionalExecutionParameter("MidwayMapping");
                // The dictionary becomes the EFProcess SessionData, so entries added here and the
                // TaskProvider added below are what the tasks see.
                dictionary["symbolTableProvider"] = symbolTableProvider;
                var targetSymbolTableProvider = new TargetSymbolTableProvider(container);
                container.ComposeExportedValue(targetSymbolTableProvider);
                container.ComposeExportedValue<ITargetSymbolTableProvider>(targetSymbolTableProvider);
                // Relies on SessionDataBuilder having stored the timestamp as a string; a missing
                // entry or another type throws here.
                var sessionTimestamp = (string)dictionary["SessionTimestamp"];
                container.ComposeExportedValue("PrintDelegatesVisited", printDelegatesVisited);
                container.ComposeExportedValue<ISymbolTableProvider>(symbolTableProvider);
                container.ComposeExportedValue("ParseAndAssess", parseAndAssess);
                container.ComposeExportedValue("ResumeRepository", resume ?? string.Empty);
                container.ComposeExportedValue("SaveCheckpointAfterSymbols", saveCheckpointAfterSymbols);
                container.ComposeExportedValue("SaveCheckpointAfterLineage", saveCheckpointAfterLineage);
                if (!string.IsNullOrWhiteSpace(postgres))
                    container.ComposeExportedValue("SNOWCONVERT_EF_POSTGRES", postgres);
                container.ComposeExportedValue("CommonEF", commonEF ?? string.Empty);
                container.ComposeExportedValue("SessionTimestamp", sessionTimestamp);
                container.ComposeExportedValue<ISnowExecutionResult>(snowExecutionResult);
                container.ComposeExportedValue<ISingleProgressDescriptor>("Parsing", parsingProgressDescriptor);
                container.ComposeExportedValue<ISingleProgressDescriptor>("Conversion", processingProgressDescriptor);
                container.ComposeExportedValue<ISingleProgressDescriptor>("Writer", writeResultsProgressDescriptor);
                // Counts files of every extension under the current, possibly processed, input
                // path; the value is capped just above the SQLite disk threshold.
                var inputFileCount = CountInputFiles(executionParameters.InputPath);
                customLogger?.LogInformation("[Store] inputFileCount={Count}", inputFileCount);
                container.ComposeExportedValue("InputFileCount", inputFileCount);
                container.ComposeExportedValue(snowConfiguration);
                container.ComposeExportedValue(exceptionsInventory);
                container.ComposeExportedValue(scopeValidationSummary);

                // Runs after the values above are exported, so the builder's configuration can
                // depend on them.
                new ContainerConfigurationBuilder(executionParameters, snowConfiguration, sourceLanguage, conversionRateMode, sessionId, whereFilteredAbsolutePaths, exceptionsInventory, customLogger, logger)
                    .Configure(container);

                // Exports the current InputPath, which after preprocessing or arranging is the
                // processed folder, not the original input.
                AddAssessmentPartsToContainer(container);
                loggerFactory.AddProvider(new CustomLoggerProvider(logger));

                // Resolved in every run; only in Dbt mode does it receive staged models and
                // unsupported EWIs.
                var dbtModelRegistry = container.GetExportedValue<IDbtModelRegistry>();
                if (isDbtMode)
                {
                    var projectRoots = DbtProjectDetector.FindProjectRoots(executionParameters.InputPath);
                    if (projectRoots.Count == 0)
                    {
                        // The run continues after this warning, and tokenization below is called
                        // with the empty root list.
                        customLogger?.LogWarning("--dbt flag is set but no dbt_project.yml was found under the input path. Skipping dbt Jinja tokenization.");
                    }

                    var preprocessTask = new DbtPreProcessTask(dbtPreprocessing: true) { Logger = customLogger };
                    // An empty WorkingDirectory parameter falls back to the output path.
                    var workingDirectory = executionParameters.GetAdditionalParameter("WorkingDirectory", "");
                    if (string.IsNullOrEmpty(workingDirectory))
                        workingDirectory = executionParameters.OutputPath;
                    preprocessTask.TokenizeProjectsInPlace(executionParameters.InputPath, projectRoots, workingDirectory);
                    foreach (var stagedPath in preprocessTask.StagedModelPaths)
                        dbtModelRegistry.Register(stagedPath);
                    foreach (var ewi in preprocessTask.UnsupportedEwis)
                        dbtModelRegistry.AddUnsupportedEwi(ewi);
                }

                var cancellationTokenSource = new CancellationTokenSource();
                var taskProvider = new SnowConvertTaskProvider(container, sourceLanguage);
                // Any of the three resync flags switches the sequence into its resync form, and a
                // non-blank ResumeRepository value selects resume.
                var startTask = new TaskSequenceBuilder(sourceLanguage, exceptionsInventory, customLogger, ConversionParameterHelpers.IsDynamicSqlAnalysisEnabled(executionParameters), arrangedPath, preProcessTempPath, isDbtMode).Build(transformationVisitors, parseAndAssess, reSync || midwayReSync || midwayMapping, !string.IsNullOrWhiteSpace(resume));
                var exceptionHandler = new ConversionExceptionHandler();
                dictionary.Add("TaskProvider", taskProvider);
                var inputRepointing = GetValueFromAdditionalParameters("InputRepointing");
                var connectionMappingsFilePath = GetValueFromAdditionalParameters("ConnectionMappingsFilePath");
                if (!string.IsNullOrEmpty(connectionMappingsFilePath)) container.ComposeExportedValue("ConnectionMappingsFilePath", connectionMappingsFilePath);

                // Repointing runs only when InputRepointing is set; the connection mappings file
                // was exported above so parts resolved here can import it.
                if (!string.IsNullOrEmpty(inputRepointing))
                {
                    // Builds the inventory under Reports\ssis_inventory and extracts SQL from the
                    // packages into the input path; a failure is logged and the handler interfaces
                    // stay unexported.
                    try
                    {
                        var etlAndReporting = container.GetExport<IEtlAndBiRepointingCalculator>().Value;
                        var handler = new SSISInventoryHandler(inputRepointing, etlAndReporting, connectionMappingsFilePath);
                        handler.GenerateInventory(inputRepointing, Path.Combine(executionParameters.ReportsPath, "ssis_inventory"));
                        handler.ExtractSqlFiles(executionParameters.InputPath);
                        container.ComposeExportedValue<ISSISInventoryHandler>(handler);
                        container.ComposeExportedValue<IEtlAndBiRepointingHandler>(handler);
                        customLogger?.LogInformation("SSIS inventory processing completed successfully");
                    }
                    catch (Exception exception)
                    {
                        customLogger?.LogError($"Error processing SSIS inventory: {exception.Message}");
                    }

                    // Separate try so Power BI repointing still runs when the SSIS step failed;
                    // its errors are logged, never rethrown.
                    try
                    {
                        container.ComposeExportedValue<string>("InputRepointing", inputRepointing);
                        container.GetExportedValue<IPowerBiRepointingOrchestrator>().PreprocessRepointing();
                    }
                    catch (Exception exception)
                    {
                        customLogger?.LogError($"Error processing Power BI repointing: {exception.Message}");
                    }
                }

                // Stored in the field so Dispose can reach it; the same container, dictionary and
                // logger factory built above drive the run.
                process = new()
                {
                    StartTask = startTask,
                    SessionData = dictionary,
                    LoggerFactory = loggerFactory,
                    Container = container,
                    CancellationTokenSource = cancellationTokenSource,
                    ExceptionHandler = exceptionHandler,
                };

                try
                {
                    // Any exception from Run, ReflectionTypeLoadException included, leaves this
                    // method after the finally block and skips post-processing; Execute's catch
                    // reports it.
                    process.Run();
                }
                catch (ReflectionTypeLoadException)
                {
                    throw;
                }
                finally
                {
                    process?.Dispose();
                }

                // Post-process tasks run after the main process, on the files it wrote to the
                // output or artifacts folder.
                ExecuteExtendedPostProcessTasks(container, postProcessProgressDescriptor);
                // The handler records the fatal exception instead of letting it escape Run; only a
                // SqliteException is later turned into the path error.
                if (exceptionHandler.FatalException is SqliteException)
                {
                    sqliteExceptionOccurred = true;
                }
            }

            // The .miberia directory is kept whenever a checkpoint was asked for, so a later run
            // can resume from it.
            if (!GetFlagValueOfAdditionalExecutionParameter("SaveCheckpointAfterSymbols") && !GetFlagValueOfAdditionalExecutionParameter("SaveCheckpointAfterLineage"))
            {
                // Skipped when either checkpoint flag is set, so a later run can resume from the
                // saved data.
                DeleteDotMiberiaDirectory();
            }
            if (sqliteExceptionOccurred)
            {
                // Thrown only after the container is disposed and .miberia is cleaned up; Execute
                // turns it into an Error result.
                throw new PathTooLongException(string.Format(PathLongException, executionParameters.OutputPath));
            }
        }

        /// <summary>
        /// A non-empty InvalidPreviewFlags value only produces a warning; the run continues
        /// normally.
        /// </summary>
        private void CheckPreviewParameters()
        {
            if (executionParameters.AdditionalParameters.TryGetValue("InvalidPreviewFlags", out var previewParameters)
                && !string.IsNullOrEmpty(previewParameters))
            {
                logger.LogWarning($"Your provided preview flags are misspelled or invalid \"{previewParameters}\". All the provided flags will be ignored. Please verify your provided flags.");
            }
        }

        /// <summary>
        /// Runs the preprocess tasks exported for the current language into
        /// "&lt;input&gt;_Processed" and points executionParameters at their final folder; it
        /// returns per-database counts of database-less objects, merged without regard to case.
        /// </summary>
        private IReadOnlyDictionary<string, int> ExecuteExtendedPreProcessTasks(CompositionContainer container, SingleProgressDescriptor preprocessingProgressDescriptor, out bool executedTask, bool assignDefaultDatabaseToDatabaseLessObjects = false, bool deletePreviousOutput = false)
        {
            var sourceLangText = sourceLanguage.ToString();
            // Tasks are exported under the language name, so only tasks registered for this
            // language are picked up.
            var preProcessTasks = container.GetExportedValues<IPreProcessTask>(sourceLangText).ToList();

            if (!isDbtMode)
            {
                preProcessTasks = preProcessTasks.Where(task => task is not DbtPreProcessTask).ToList();
            }

            // Set before the tasks run, so every arranger in this run shares the same setting.
            foreach (var arranger in preProcessTasks.OfType<TSqlCodeArranger>())
            {
                arranger.AssignDefaultDatabaseToDatabaseLessObjects = assignDefaultDatabaseToDatabaseLessObjects;
            }

            // In --Dbt mode the source files are dbt models with Jinja templating rather than
            // sc-tagged extracts, so the sc-tag validation is skipped.
            if (!isDbtMode)
            {
                switch (sourceLanguage)
                {
                    case SourceLanguage.Etl:
                    case SourceLanguage.Cp4DEtl:
                        break;
                    default:
                        // This check runs before the empty-task check, so untagged input logs the
                        // arrange errors even when no preprocess task exists.
                        if (!ValidateInputHasScTags())
                        {
                            customLogger.LogError(ArrangeError);
                            customLogger.LogError("Arrange was not performed. Please add the required tags to the code.");
                            executedTask = false;
                            return new Dictionary<string, int>();
                        }
                        break;
                }
            }

            // No progress state is reported when there is nothing to run.
            if (!preProcessTasks.Any())
            {
                executedTask = false;
                customLogger?.LogInformation("No additional preprocess tasks were found");
                return new Dictionary<string, int>();
            }

            preprocessingProgressDescriptor.UpdateState(ProgressStatus.Started);
            executedTask = true;
            // For example, "C:\src\" and "C:\src" both give "C:\src_Processed", because the
            // trailing separator is trimmed first.
            var processedPath = Path.TrimEndingDirectorySeparator(executionParameters.InputPath) + "_Processed";

            if (deletePreviousOutput)
            {
                DeletePreviousPreProcessOutput(processedPath);
            }

            // If the earlier delete failed, the existing folder and any leftover files are reused
            // here.
            Directory.CreateDirectory(processedPath);
            var preProcessTaskExecutor = new PreProcessTaskExecutor(customLogger, preProcessTasks);
            var parentDirectory = executionParameters.InputPath;
            preProcessTaskExecutor.ExecuteTasks(parentDirectory, processedPath);
            // Later steps read the new InputPath, the processed folder produced by the last task,
            // while every other parameter is carried over from the current object.
            executionParameters = new WorkerExecutionParameters(
                preProcessTaskExecutor.FinalProcessedFolder,
                executionParameters.OutputPath,
                executionParameters.ReportsPath,
                executionParameters.LogsPath,
                executionParameters.ExecutionMode,
                executionParameters.AdditionalParameters,
                executionParameters.ExecutionMetadata);
            preprocessingProgressDescriptor.UpdateState(ProgressStatus.Completed);
            // Counts are grouped without regard to case; for example, {"DB1":3} and
            // {"db1":2,"X":1} give {"DB1":5,"X":1}, keeping the first key's casing.
            return preProcessTasks
                .OfType<TSqlCodeArranger>()
                .SelectMany(task => task.DatabaseLessObjectCounts)
                .GroupBy(count => count.Key, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(group => group.Key, group => group.Sum(count => count.Value), StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Runs the post-process tasks exported for the current language in ascending Order; a
        /// failing task is logged and the next one still runs.
        /// </summary>
        private void ExecuteExtendedPostProcessTasks(CompositionContainer container, SingleProgressDescriptor progressDescriptor)
        {
            var sourceLangText = sourceLanguage.ToString();

            var postProcessTasks = container.GetExportedValues<IPostProcessTask>(sourceLangText);

            if (!postProcessTasks.Any())
            {
                return;
            }

            progressDescriptor.UpdateState(ProgressStatus.Started);
            customLogger?.LogInformation("Post-processing Code: STARTED");

            var orderedPostProcessTasks = postProcessTasks.OrderBy(t => t.Order);

            // The SQL file list is read once here, before any task runs, so files created by one
            // task are not added for the tasks after it.
            var workingFilePaths = GetPostProcessTasksWorkingFilePaths(container);

            foreach (var task in orderedPostProcessTasks)
            {
                try
                {
                    customLogger?.LogInformation($"Executing post-process task: '{task.TaskName}'");

                    task.Execute(workingFilePaths);
                }
                catch (Exception ex)
                {
                    customLogger?.LogError($"Post-process task '{task.TaskName}' failed: {ex.Message}");
                }
            }

            customLogger?.LogInformation("Post-processing Code: COMPLETED");

            progressDescriptor.UpdateState(ProgressStatus.Completed);
        }

        /// <summary>
        /// Uses ArtifactsPath when set, otherwise the output path, and lists its .sql files
        /// recursively; a missing folder contributes no files.
        /// </summary>
        private IEnumerable<string> GetPostProcessTasksWorkingFilePaths(CompositionContainer container)
        {
            var artifactsPath = GetValueFromAdditionalParameters("ArtifactsPath");
            var onlyFoldersContainingArtifacts = string.IsNullOrEmpty(artifactsPath) ? executionParameters.OutputPath : artifactsPath;
            var outputFilePathProducer = container.GetExportedValue<IOutputFilePathProducer>();
            var allArtifactsPath = Directory.Exists(onlyFoldersContainingArtifacts) ?
                Directory.GetFiles(onlyFoldersContainingArtifacts, "*.sql", SearchOption.AllDirectories) : [];

            // Union drops duplicates with ordinal, case-sensitive string comparison, so a copied
            // file already found on disk appears only once.
            var postProcessTasksWorkingFilePaths = allArtifactsPath.Union(outputFilePathProducer.FilesCopiedToOutput);

            return postProcessTasksWorkingFilePaths;         
        }

        /// <summary>
        /// Exports the reader and writer passed to the full constructor, marks the container as
        /// running in assessment mode, and exports the input path current at this point under the
        /// string contract.
        /// </summary>
        private void AddAssessmentPartsToContainer(CompositionContainer container)
        {
            container.AddParts<ICodeModelReader>([codeModelReader], CompositionExtensions.CreateExportDefinition(typeof(ICodeModelReader), null));
            container.AddParts<ICodeModelWriter>([codeModelWriter], CompositionExtensions.CreateExportDefinition(typeof(ICodeModelWriter), null));
            container.ComposeExportedValue("AssessmentMode", true);
            container.AddParts<string>([executionParameters.InputPath], CompositionExtensions.CreateExportDefinition(typeof(string), null));
        }

        /// <summary>
        /// Exports the logger adapter under the Microsoft.Extensions.Logging ILogger contract, plus
        /// the dependency graph from the constructor.
        /// </summary>
        private void AddMiscellaneousPartsToContainer(CompositionContainer container)
        {
            container.AddParts<LoggerAdapter>([customLogger], CompositionExtensions.CreateExportDefinition(typeof(Microsoft.Extensions.Logging.ILogger), null));
            container.AddParts<IDependencyGraph>([dependencyGraph], CompositionExtensions.CreateExportDefinition(typeof(IDependencyGraph), null));
        }

        private void DeleteDotMiberiaDirectory()
        {
            // .miberia sits next to the output folder, e.g. "C:\out\run" gives
            // "C:\out\.miberia".
            var outputParentPath = Path.GetDirectoryName(Path.TrimEndingDirectorySeparator(executionParameters.OutputPath)) ?? string.Empty;
            // For a root-level output, GetDirectoryName returns null, so the fallback makes the
            // path ".miberia" relative to the current directory.
            var miberiaDirectoryPath = Path.Combine(outputParentPath, ".miberia");

            if (!Directory.Exists(miberiaDirectoryPath))
            {
                return;
            }

            try
            {
                // Deletes recursively; an IOException is logged as critical, and any other
                // exception propagates to Execute.
                Directory.Delete(miberiaDirectoryPath, true);
            }
            catch (IOException exception)
            {
                customLogger?.LogCritical(exception);
            }
        }

        /// <summary>
        /// Instance wrapper that logs through customLogger.
        /// </summary>
        private void DeletePreviousPreProcessOutput(string processedPath)
        {
            DeletePreviousPreProcessOutput(processedPath, customLogger);
        }

        /// <summary>
        /// Does nothing when the folder is absent; IO and access errors become a warning, so the
        /// caller continues with whatever is left in the folder.
        /// </summary>
        internal static void DeletePreviousPreProcessOutput(string processedPath, Microsoft.Extensions.Logging.ILogger logger)
        {
            if (!Directory.Exists(processedPath))
            {
                return;
            }

            try
            {
                Directory.Delete(processedPath, true);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                logger?.LogWarning(
                    "Could not delete the previous preprocess output '{ProcessedPath}': {Message}",
                    processedPath,
                    ex.Message);
            }
        }

        /// <summary>
        /// The SourceLanguage parameter wins only when it is DatabricksEtl, which is also written
        /// back into the configuration; otherwise a non-blank configured language replaces the
        /// parameter's value.
        /// </summary>
        private SourceLanguage GetSourceLanguageFromParams(SnowConfiguration snowConfig, WorkerExecutionParameters executionParameters, LoggerAdapter customLogger)
        {
            var parsedSourceLanguage = GetSourceLanguageFromString(executionParameters.GetAdditionalParameter("SourceLanguage", ""));

            if (parsedSourceLanguage == SourceLanguage.DatabricksEtl && snowConfig is not null)
            {
                snowConfig.SourceLanguage = parsedSourceLanguage.ToString();
            }
            else if (snowConfig is not null && !string.IsNullOrWhiteSpace(snowConfig.SourceLanguage))
            {
                parsedSourceLanguage = GetSourceLanguageFromString(snowConfig.SourceLanguage);
            }
            customLogger.LogInformation($"SourceLanguage set to {parsedSourceLanguage} based on the appsettings configuration.");
            return parsedSourceLanguage;
        }

        private void AddLoggingForExceptionManagement()
        {
            // The switch passes only Critical messages, so only loggers from loggerFactory that
            // log at critical level reach CriticalErrorsTraceListener.
            var sourceSwitch = new System.Diagnostics.SourceSwitch("criticalSwitch", "Critical")
            {
                Level = System.Diagnostics.SourceLevels.Critical
            };
            loggerFactory.AddProvider(new TraceSourceLoggerProvider(sourceSwitch, new CriticalErrorsTraceListener(customLogger)));
        }

        /// <summary>
        /// Returns the path to the replatform input .etlwsp file if EtlReplatformSourcesPath is set and the folder exists.
        /// </summary>
        private string GetEtlReplatformPathIfExists(bool resetWspFileIfExits = false)
        {
            var replatformSourcesPath = GetValueFromAdditionalParameters("EtlReplatformSourcesPath");
            if (string.IsNullOrEmpty(replatformSourcesPath))
            {
                return null;
            }

            if (!Path.Exists(replatformSourcesPath))
            {
                customLogger?.LogWarning("Path for ETL replatform files does not exist: '{0}'", replatformSourcesPath);
                return null;
            }

            // The workspace file sits inside the sources folder; Path.Exists also accepts a file
            // path, in which case the combined path lies beneath that file.
            var wspPath = Path.GetFullPath(Path.Combine(replatformSourcesPath, "etl_input.etlwsp"));
            // With reset requested, any old workspace file is deleted and a new file list is
            // written from the sources folder.
            if (resetWspFileIfExits)
            {
                if (File.Exists(wspPath))
                {
                    File.Delete(wspPath);
                }

                var relevantFileNameCollector = new RelevantEtlFileNameCollector(customLogger, null, RelevantEtlFileNameCollector.IncludesCp4dFlows(sourceLanguage));
                relevantFileNameCollector.CreateReplatformFileList(replatformSourcesPath, wspPath);
            }

            return wspPath;
        }

        /// <summary>
        /// When no 'EtlReplatformSourcesPath' additional parameter is given and ETL sources are found
        /// inside the main input path, the main input path is used as the ETL replatform sources path.
        /// </summary>
        private void ResolveEtlReplatformPathFromInputIfNeeded()
        {
            // An explicit parameter always wins; once auto-detection has set the parameter, later
            // calls on this instance also return here.
            if (!string.IsNullOrEmpty(GetValueFromAdditionalParameters("EtlReplatformSourcesPath")))
            {
                return;
            }

            var inputPath = executionParameters.InputPath;
            if (string.IsNullOrEmpty(inputPath) || !Path.Exists(inputPath))
            {
                return;
            }

            try
            {
                // Cp4D flows are included only for the languages that IncludesCp4dFlows accepts.
                var collector = new RelevantEtlFileNameCollector(customLogger, null, RelevantEtlFileNameCollector.IncludesCp4dFlows(sourceLanguage));
                if (!collector.HasAnyEtlFile(inputPath))
                {
                    return;
                }

                customLogger?.LogInformation(
                    "ETL sources auto-detected inside input path '{InputPath}'. Running ETL replatform without --EtlReplatformSourcesPath.",
                    inputPath);
                // Mutates the current parameters' additional parameters, so every later reader of
                // EtlReplatformSourcesPath sees the input path.
                executionParameters.SetAdditionalParameter("EtlReplatformSourcesPath", inputPath);
            }
            catch (Exception exception)
            {
                // Any detection failure is downgraded to a warning, and the run continues without
                // ETL replatform.
                customLogger?.LogWarning(exception,
                    "Error while auto-detecting ETL sources in input path '{InputPath}'. ETL replatform will not be auto-enabled.",
                    inputPath);
            }
        }

        /// <summary>
        /// Reads the target language parameter, with an empty default, and compares its parsed
        /// value to the expected one.
        /// </summary>
        private bool CompareTargetLanguage(string key, Constants.TargetLanguages expected) =>
            ConversionParameterHelpers.GetTargetLanguage(executionParameters.GetAdditionalParameter(key, "")) == expected;

        /// <summary>
        /// Both helpers read the current executionParameters, so after preprocessing they see the
        /// replacement object.
        /// </summary>
        private bool GetFlagValueOfAdditionalExecutionParameter(string key) =>
            executionParameters.GetAdditionalFlagParameter(key);

        private string GetValueFromAdditionalParameters(string key) =>
            executionParameters.GetAdditionalParameter(key, "");

        /// <summary>
        /// Null and empty values are logged as an empty string; the three sensitive keys, matched
        /// without regard to case, are replaced by "&lt;redacted&gt;", and all other values are
        /// logged unchanged.
        /// </summary>
        public static string FormatLoggedParameterValue(string key, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value ?? string.Empty;
            }

            if (string.Equals(key, "SNOWCONVERT_EF_POSTGRES", StringComparison.OrdinalIgnoreCase)
                || string.Equals(key, "AssessmentDatabaseConnection", StringComparison.OrdinalIgnoreCase)
                || string.Equals(key, "OutputEncryptionKey", StringComparison.OrdinalIgnoreCase))
            {
                return "<redacted>";
            }

            return value;
        }

        /// <summary>
        /// Returns 0 for a null, empty or missing path and when enumeration hits an IO or access
        /// error; otherwise the count stops at DiskThresholdFileCount + 1.
        /// </summary>
        private static int CountInputFiles(string? inputPath)
        {
            if (string.IsNullOrEmpty(inputPath) || !Directory.Exists(inputPath))
                return 0;
            try
            {
                // Counting stops once the disk threshold has been passed; callers only
                // need to know whether the input reaches it.
                return Directory
                    .EnumerateFiles(inputPath, "*", SearchOption.AllDirectories)
                    .Take(SqliteAssessmentDb.DiskThresholdFileCount + 1)
                    .Count();
            }
            catch (IOException) { return 0; }
            catch (UnauthorizedAccessException) { return 0; }
        }

        /// <summary>
        /// ETL arrange-only entry point: writes EtlArrangeOnlyLog into the logs folder, creating it
        /// first, and reports WithIssues when the parameter-file error key was recorded.
        /// </summary>
        public CodeProcessorExecutionResult ExecuteEtlArrangeOnly(
            SingleProgressDescriptor preprocessingProgressDescriptor,
            ICodeProcessor executedCodeProcessorWorker)
        {
            Directory.CreateDirectory(executionParameters.LogsPath);
            var logPath = Path.Combine(executionParameters.LogsPath, $"EtlArrangeOnlyLog.{DateTime.Now:yyyyMMdd.HHmmss}") + ".log";
            logger = new Logger(logPath, flushAfterWrite: true);
            customLogger.Logger = logger;

            try
            {
                RunEtlArrangeOnly(preprocessingProgressDescriptor);
                var runStatus = snowExecutionResult.Summary.ContainsKey("EngineEtlArrangeParameterFileError")
                    ? new ExecutionStatus(FinalResult.WithIssues)
                    : new ExecutionStatus(FinalResult.Success);
                return new CodeProcessorExecutionResult(
                    executedCodeProcessorWorker,
                    runStatus,
                    snowExecutionResult.Summary);
            }
            finally
            {
                ((IDisposable)logger)?.Dispose();
                // Cleared for the same reason as in ExecuteArrangeOnly, so a later Execute creates
                // its own log.
                logger = null;
            }
        }

        /// <summary>
        /// Runs the auto-detection and the orchestrator without preprocess tasks or tag checks; the
        /// orchestrator's returned parameters replace the current ones.
        /// </summary>
        private void RunEtlArrangeOnly(SingleProgressDescriptor preprocessingProgressDescriptor)
        {
            customLogger.LogInformation("========================================");
            customLogger.LogInformation("Starting ETL Arrange-Only Mode");
            customLogger.LogInformation("========================================");
            customLogger.LogInformation($"Input Path: {executionParameters.InputPath}");
            customLogger.LogInformation($"Source Language: {sourceLanguage}");
            customLogger.LogInformation("========================================");

            var catalog = MefCatalogFilter.CreateFilteredCatalog(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
            using var container = new CompositionContainer(catalog, CompositionOptions.IsThreadSafe);
            container.AddParts<LoggerAdapter>([customLogger], CompositionExtensions.CreateExportDefinition(typeof(Microsoft.Extensions.Logging.ILogger), null));

            ResolveEtlReplatformPathFromInputIfNeeded();

            var etlArrangeOrchestrator = new EtlArrangeOrchestrator(customLogger, snowExecutionResult, executionParameters, new FileSystemService());
            executionParameters = etlArrangeOrchestrator.Orchestrate();

            // Progress is marked completed before the error check, so a parameter-file failure
            // still shows this step as completed.
            preprocessingProgressDescriptor.UpdateState(ProgressStatus.Completed);

            if (snowExecutionResult.Summary.ContainsKey("EngineEtlArrangeParameterFileError"))
            {
                customLogger.LogError("ETL Arrange-Only Mode failed because Informatica parameter references could not be resolved.");
                return;
            }

            customLogger.LogInformation("========================================");
            customLogger.LogInformation("ETL Arrange-Only Mode Completed Successfully");
            customLogger.LogInformation("========================================");
        }
    }
}
