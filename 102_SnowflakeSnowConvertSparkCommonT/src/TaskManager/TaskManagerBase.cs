/*
 * Runs one code-processing job from start to finish. Execute first calls the subclass hooks that
 * clean the repository and prepare the run, then scans the input tree for ignored and hidden
 * entries, analyzes the input and hands the result to the subclass's RunProcess. After that,
 * whatever happened, it runs five closing steps: the subclass's AfterRunTask, report generation,
 * an execution info file, a copy of external report files and a zip of the assessment output. The
 * constructor builds the shared state: inventory storages, calculators, conversion-status data and
 * ignore sets. GetCommonContextData packs that state by reference into a string-keyed dictionary
 * for the task pipeline. A failure in the main phase or in any closing step turns the result into
 * Failed, but the remaining closing steps still run.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.TraceSource;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
using Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;
using Snowflake.SnowConvert.SparkCommon.Logging;
using Snowflake.SnowConvert.SparkCommon.Logging.FileId;
using Snowflake.SnowConvert.SparkCommon.Reports;
using Snowflake.SnowConvert.SparkCommon.Reports.InputFilesCalculator;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer.Service;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Miberia.Common.AssessmentModel.Writer;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Tasks;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Common.Utils.Progress;
using MappingDictionaries = Snowflake.SparkCommon.MappingLoader.Model.MappingDictionaries;
using Snowflake.SnowConvert.PythonSnow.Assessment;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using System.Collections.Immutable;
using Zenletia.Common.Store;
using System.IO.Abstractions;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using Snowflake.SnowConvert.SparkSnow.ConversionTool.Transformers;

#nullable disable
namespace Snowflake.SnowConvert.SparkCommon.Tasks.TaskManager;

/// <summary>
/// Abstract base for a processing run. Execute is the single entry point, and subclasses shape it
/// through the abstract hooks below. Collaborators are created once per instance and handed to
/// tasks through the context dictionary, so tasks and this class work on the same objects.
/// </summary>
[ExcludeFromCodeCoverage]
public abstract class TaskManagerBase
{
    private const string Templates = "Templates";
    /// <summary>
    /// Key looked up in AdditionalParameters. The constructor reads its value with bool.Parse,
    /// which throws FormatException for anything other than "true" or "false" (case-insensitive).
    /// </summary>
    private const string ShouldGenerateDump = "GenerateDump";
    private const string ShortDateTimeFormat = "yyyyMMdd.HHmmss";
    /// <summary>
    /// Composite format string for subclasses; {0} receives the output path when the message is
    /// formatted.
    /// </summary>
    protected const string PathLongException = "The path is too long, please shorten the specified output path '{0}'";
    protected readonly IssuesReader issuesReader;
    /// <summary>
    /// A mutable set shared by reference through the context under "filesToProcess", so every
    /// holder of that entry works on this same instance.
    /// </summary>
    protected readonly ICollection<string> filesToProcess;
    /// <summary>
    /// Every storage gets the same writer and reader and differs only by its item type's
    /// InventoryName, so all inventories go through one writer/reader pair.
    /// </summary>
    protected readonly InventoryStorage<ApiUsagesInventoryItem> sparkApiUsagesInventoryStorage;
    protected readonly InventoryStorage<ThirdPartyUsagesInventoryItem> thirdPartyUsagesInventoryStorage;
    protected readonly InventoryStorage<DbxElementsInventoryItem> dbxElementsInventoryStorage;
    protected readonly InventoryStorage<ImportUsagesInventoryItem> importUsagesInventoryStorage;
    protected readonly InventoryStorage<JoinInventoryItem> joinMetricsStorage;
    protected readonly InventoryStorage<IOFilesInventoryItem> iOFilesInventoryStorage;
    protected readonly InventoryStorage<NotebookCellsInventoryItem> notebookCellsInventoryStorage;
    protected readonly InventoryStorage<NotebookSizeInventoryItem> notebookSizeInventoryStorage;
    protected readonly InventoryStorage<FileInventoryItem> inputFilesInventoryStorage;
    protected readonly ISmaLogger customLogger;
    protected readonly AssessmentManager assessmentManager;
    protected readonly Microsoft.Extensions.Logging.LoggerFactory loggerFactory;
    protected readonly ICodeModelWriter codeModelWriter;
    protected readonly ICodeModelReader codeModelReader;
    protected readonly WorkerExecutionParameters executionParameters;
    protected readonly ICustomExecutionParams customExecutionParams;
    protected readonly IUsagesCalculator usagesCalculator;
    protected readonly IThirdPartyImportUsagesCalculator thirdPartyImportsCalculator;
    protected readonly ImportUsagesCalculator importUsagesCalculator;
    protected readonly bool shouldGenerateDump;
    protected readonly InputFilesCalculator inputFilesCalculator;
    protected readonly string templatesDirectoryPath;
    protected readonly ConversionStatusData conversionStatusData;
    protected readonly ConversionStatusLibraryData conversionStatusLibraryData;
    protected readonly ConversionStatusDbxElementsData conversionStatusDbxElementsData;
    protected readonly IMappingDictionaries mappingDictionaries;
    protected readonly IFileSystem fileSystem;
    /// <summary>
    /// Filled once in the constructor. sessionId falls back to the text of Guid.Empty when no
    /// execution metadata is supplied.
    /// </summary>
    protected string sessionId;
    protected string executionId;
    protected string licenseId;
    protected string startTimestamp;
    /// <summary>
    /// Set at the start of Execute and passed back unchanged in the returned result.
    /// </summary>
    protected ICodeProcessor executedCodeProcessorWorker;
    protected AssessmentReportSummaryInformation assessmentReportSummaryInformation;
    /// <summary>
    /// Both stay null until GetCommonContextData runs. GenerateIssuesCsvFile reads taskParams, so
    /// it must only be called after the context has been built.
    /// </summary>
    protected TaskParameters taskParams;
    protected IFileIdStorage fileIdStorage;

    /// <summary>
    /// These start empty and are replaced by LoadInputDirectories. The context dictionary stores
    /// whichever instances exist when it is built, so scanning must come first. filesToIgnore is
    /// the exception: it is one mutable set that is unioned into in place.
    /// </summary>
    protected IImmutableSet<string> directoriesToIgnore = ImmutableHashSet<string>.Empty;
    protected ISet<string> filesToIgnore = new HashSet<string>();
    protected IImmutableSet<string> hiddenDirectories = ImmutableHashSet<string>.Empty;
    protected IImmutableSet<string> hiddenFiles = ImmutableHashSet<string>.Empty;
    protected Version assemblyCodeProcessorVersion;
    /// <summary>
    /// Not assigned anywhere in this class, so it reaches the context as null unless a subclass
    /// sets it first.
    /// </summary>
    protected IEwiCatalog ewiCatalog;
    protected IImmutableSet<string> filesInHiddenDirectories = ImmutableHashSet<string>.Empty;
    protected string AssemblyCodeProcessorVersionString => FormatHelper.ProductVersion(assemblyCodeProcessorVersion == null ? "0.0.0" : $"{assemblyCodeProcessorVersion.Major}.{assemblyCodeProcessorVersion.Minor}.{assemblyCodeProcessorVersion.Build}", 3);
    private static DateTime CurrentTime => DateTime.Now;
    /// <summary>
    /// Read from the "SqlFlavor" additional parameter. When that key is absent it holds the text
    /// "SqlFlavor not provided" rather than null.
    /// </summary>
    protected readonly string SqlFlavor;

    protected TaskManagerBase(
      WorkerExecutionParameters executionParameters,
      ICustomExecutionParams customExecutionParams,
      Miberia.Common.Utils.LoggerUtils.ILogger logger,
      ICodeModelWriter codeModelWriter,
      ICodeModelReader codeModelReader,
      IUsagesCalculator usagesCalculator,
      ImportUsagesCalculator importUsagesCalculator,
      ThirdPartyImportUsagesCalculator thirdPartyImportsCalculator,
      ConversionStatusLibraryData conversionStatusLibraryData,
      ConversionStatusDbxElementsData conversionStatusDbxElementsData)
    {
      // A null logger is replaced by one named "ConversionLog" that is built from the execution
      // parameters.
      logger ??= Snowflake.SnowConvert.SparkCommon.Logging.LoggerFactory.CreateLogger("ConversionLog", executionParameters);
      Microsoft.Extensions.Logging.LogLevel logLevel = customExecutionParams.EnableDebugLogging ? Microsoft.Extensions.Logging.LogLevel.Debug : Microsoft.Extensions.Logging.LogLevel.Information;
      // DebugLogger is used while log-only-on-error is off; turning that option on switches to
      // LoggerAdapter. Either way the level is Debug when debug logging is enabled and Information
      // otherwise.
      this.customLogger = !customExecutionParams.EnableLogOnlyOnError ? new DebugLogger(logger, logLevel) : new LoggerAdapter(logger, logLevel);
      // A missing assembly, name or version leaves this null, which
      // AssemblyCodeProcessorVersionString turns into "0.0.0".
      this.assemblyCodeProcessorVersion = AssembliesHelper.GetAssembly(null)?.GetName()?.Version;
      this.customExecutionParams = customExecutionParams;
      this.executionParameters = executionParameters;
      this.sessionId = executionParameters?.ExecutionMetadata?.SessionId ?? Guid.Empty.ToString();
      // Read eagerly, so codeModelReader must be non-null and able to return a tool execution when
      // the object is constructed.
      this.executionId = codeModelReader.ReadToolExecution().ExecutionId.ToString();
      this.licenseId = executionParameters?.ExecutionMetadata?.LicenseId;
      this.startTimestamp = executionParameters?.ExecutionMetadata?.ExecutionStartTimestamp;
      this.codeModelWriter = codeModelWriter;
      this.codeModelReader = codeModelReader;
      // Must stay after customLogger and executionParameters are assigned, because
      // LoadConversionStatusData reads both.
      this.conversionStatusData = this.LoadConversionStatusData();
      this.conversionStatusLibraryData = conversionStatusLibraryData;
      this.conversionStatusDbxElementsData = conversionStatusDbxElementsData;
      this.codeModelWriter = codeModelWriter;
      this.codeModelReader = codeModelReader;
      // Null collaborators get default implementations. The import calculator's default needs
      // conversionStatusLibraryData, so it must follow that field's assignment.
      this.usagesCalculator = usagesCalculator ?? new ApiUsagesCalculator();
      this.importUsagesCalculator = importUsagesCalculator ?? new ImportUsagesCalculator(this.conversionStatusLibraryData);
      this.thirdPartyImportsCalculator = thirdPartyImportsCalculator ?? new ThirdPartyImportUsagesCalculator();
      this.issuesReader = new IssuesReader(this.codeModelReader, this.codeModelWriter);
      this.sparkApiUsagesInventoryStorage = new InventoryStorage<ApiUsagesInventoryItem>(ApiUsagesInventoryItem.InventoryName, this.codeModelWriter, this.codeModelReader);
      this.thirdPartyUsagesInventoryStorage = new InventoryStorage<ThirdPartyUsagesInventoryItem>(ThirdPartyUsagesInventoryItem.InventoryName, this.codeModelWriter, this.codeModelReader);
      this.dbxElementsInventoryStorage = new InventoryStorage<DbxElementsInventoryItem>(DbxElementsInventoryItem.InventoryName, this.codeModelWriter, this.codeModelReader);
      this.importUsagesInventoryStorage = new InventoryStorage<ImportUsagesInventoryItem>(ImportUsagesInventoryItem.InventoryName, this.codeModelWriter, this.codeModelReader);
      this.joinMetricsStorage = new InventoryStorage<JoinInventoryItem>(JoinInventoryItem.InventoryName, this.codeModelWriter, this.codeModelReader);
      this.iOFilesInventoryStorage = new InventoryStorage<IOFilesInventoryItem>(IOFilesInventoryItem.InventoryName, this.codeModelWriter, this.codeModelReader);
      this.notebookCellsInventoryStorage = new InventoryStorage<NotebookCellsInventoryItem>(NotebookCellsInventoryItem.InventoryName, this.codeModelWriter, this.codeModelReader);
      this.notebookSizeInventoryStorage = new InventoryStorage<NotebookSizeInventoryItem>(NotebookSizeInventoryItem.InventoryName, this.codeModelWriter, this.codeModelReader);
      this.inputFilesInventoryStorage = new InventoryStorage<FileInventoryItem>(FileInventoryItem.InventoryName, this.codeModelWriter, this.codeModelReader);
      this.filesToProcess = new HashSet<string>();
      this.assessmentManager = new AssessmentManager();
      this.loggerFactory = new Microsoft.Extensions.Logging.LoggerFactory();
      // executionParameters is dereferenced directly here, so despite the null-conditional reads
      // above it must be non-null and carry an AdditionalParameters dictionary. A missing key
      // means false; a value present but not boolean throws.
      this.shouldGenerateDump = this.executionParameters.AdditionalParameters.ContainsKey(ShouldGenerateDump) && bool.Parse(this.executionParameters.AdditionalParameters[ShouldGenerateDump]);
      this.inputFilesCalculator = new InputFilesCalculator();
      this.templatesDirectoryPath = Path.Combine("Reports", Templates);
      this.mappingDictionaries = new MappingDictionaries();
      this.assessmentReportSummaryInformation = new AssessmentReportSummaryInformation();
      this.fileSystem = new System.IO.Abstractions.FileSystem();
      this.SqlFlavor = this.GetValueFromAdditionalParameters("SqlFlavor");
    }

    /// <summary>
    /// Supplies the analyzer whose Analyze result becomes the input summary inside Execute.
    /// </summary>
    protected abstract InputAnalyzerBase GetInstanceOfInputAnalyze();

    /// <summary>
    /// Called first in Execute, before BeforeRunTasks. An exception here skips the whole main
    /// phase, but the closing steps still run.
    /// </summary>
    protected abstract void RepositoryCleanserMethod();

    /// <summary>
    /// Called before the try block in Execute, so an exception here escapes Execute without any
    /// closing step running. The returned dictionary is passed through unchanged as the result
    /// summary.
    /// </summary>
    protected abstract Dictionary<string, string> GetExecutionResultSummary();

    protected abstract void BeforeRunTasks();

    /// <summary>
    /// Runs as the first closing step, even when the main phase failed.
    /// </summary>
    protected abstract void AfterRunTask();

    /// <summary>
    /// Returns Failed when the main phase throws, when any closing step throws, or when the logger
    /// has recorded a critical event; otherwise it returns Success.
    /// </summary>
    public CodeProcessorExecutionResult Execute(
      SingleProgressDescriptor parsingProgressDescriptor,
      SingleProgressDescriptor processingProgressDescriptor,
      SingleProgressDescriptor writeResultsProgressDescriptor,
      ICodeProcessor executedCodeProcessorWorker)
    {
      this.executedCodeProcessorWorker = executedCodeProcessorWorker;
      FinalResult finalResult = FinalResult.Success;
      Dictionary<string, string> resultExecutionSummary = this.GetExecutionResultSummary();
      InputSummary inputSummary;
      try
      {
        this.RepositoryCleanserMethod();
        this.BeforeRunTasks();
        // Must be set before LoadInputDirectories, because LoadDirectoriesToIgnore branches on
        // DirectoryToIgnore.IsActive.
        DirectoryToIgnore.IsActive = this.customExecutionParams.EnableIgnoredDirectories;
        this.LoadInputDirectories();
        inputSummary = this.GetInstanceOfInputAnalyze().Analyze();
        // Published through InputSumarySingleton so the summary is reachable beyond this object; a
        // later run in the same process overwrites it.
        InputSumarySingleton.GetInstance().inputSummary = inputSummary;
        // The critical-error provider is added to loggerFactory only after analysis has succeeded,
        // so it is not present during cleansing, preparation or scanning.
        this.AddLoggingForExceptionManagement();
        ExecutionMetadata executionMetadata = this.executionParameters.ExecutionMetadata;
        this.RunProcess(inputSummary, parsingProgressDescriptor, processingProgressDescriptor, writeResultsProgressDescriptor, executionMetadata);
      }
      catch (Exception ex)
      {
        // Any exception from the main phase is logged as critical and marks the run Failed; it is
        // not rethrown, so the closing steps always get their turn.
        ISmaLogger customLogger = this.customLogger;
        if (customLogger != null)
          Microsoft.Extensions.Logging.LoggerExtensions.LogCritical(customLogger, "A critical error occurred while executing the CodeProcessor: {Exception}", ex);
        finalResult = FinalResult.Failed;
      }
      finally
      {
        this.customLogger?.LogInfoInLevel(0, "Start finally process:");
        // Each closing step runs inside its own guard. A failure in one is logged and makes the
        // result Failed, but the later steps still run in this order. The zip step comes last,
        // after the steps that write into the assessment model folder it packs.
        foreach ((string operationName, Action operation) in new[]       {
          ("AfterRunTask", (Action) this.AfterRunTask),
          ("GenerateAssessmentReports", (Action) this.GenerateAssessmentReports),
          ("AddExecutionInfoFile", (Action) this.AddExecutionInfoFile),
          ("CopySnowConvertReportsToAssessmentModel", (Action) this.CopySnowConvertReportsToAssessmentModel),
          ("GenerateAssessmentZipFile", (Action) this.GenerateAssessmentZipFile)
        })
          finalResult = this.ExecuteFinallyOperation(operationName, operation, finalResult);
        this.customLogger?.LogInfoInLevel(0, "Done finally process");
      }
      // The logger is disposed before its EfCritical flag is read. A true flag turns the result
      // into Failed even when every step itself succeeded.
      this.customLogger?.Dispose();
      if (this.customLogger?.EfCritical == true)
        finalResult = FinalResult.Failed;
      var executionStatus = new ExecutionStatus(finalResult, null);
      return new CodeProcessorExecutionResult(this.executedCodeProcessorWorker, executionStatus, resultExecutionSummary);
    }

    /// <summary>
    /// Returns currentResult unchanged on success, so an earlier Failed stays Failed. Any exception
    /// yields Failed, whether or not a logger exists to record it.
    /// </summary>
    private FinalResult ExecuteFinallyOperation(string operationName, Action operation, FinalResult currentResult)
    {
      try
      {
        operation();
        return currentResult;
      }
      catch (Exception ex)
      {
        ISmaLogger customLogger = this.customLogger;
        if (customLogger == null)
          return FinalResult.Failed;
        Microsoft.Extensions.Logging.LoggerExtensions.LogCritical(customLogger, "A critical error occurred during finally block operation '{Operation}': {Exception}", operationName, ex);
        return FinalResult.Failed;
      }
    }

    /// <summary>
    /// Runs as a closing step. It copies report files from the folder derived from the "Root"
    /// parameter into the assessment model output.
    /// </summary>
    private void CopySnowConvertReportsToAssessmentModel()
    {
      this.customLogger?.LogInfoInLevel(1, "Start copying SnowConvert reports to assessment model");
      // The destination is a "SnowConvertReports" folder inside the assessment model path.
      // GetAssessmentModelPath disposes the code model writer as part of reading that path.
      string destinationDirectory = Path.Combine(TaskManagerBase.GetAssessmentModelPath(this.codeModelWriter), "SnowConvertReports");
      DirectoriesHelper.CreateDirectory(destinationDirectory);
      // A missing "Root" key throws KeyNotFoundException, and a null normalized path falls back to
      // an empty string. Only .csv, .docx and .json files are copied.
      FilesHelper.CopyFilesRecursively(SnowConvertApiUtils.GetSnowConvertFolderPath(PathsHelper.NormalizeFolderPath(this.executionParameters.AdditionalParameters["Root"]) ?? string.Empty), destinationDirectory, extensionsToInclude: ((IList<string>) new List<string>()
      {
        ".csv",
        ".docx",
        ".json"
      }));
      // Every copied CSV in any subfolder is renamed to .pam, overwriting an existing file of that
      // name. For example, Reports/Summary.csv becomes Reports/Summary.pam.
      foreach (string file in Directory.GetFiles(destinationDirectory, "*.csv", SearchOption.AllDirectories))
      {
        string destFileName = Path.ChangeExtension(file, ".pam");
        File.Move(file, destFileName, true);
      }
      this.customLogger?.LogInfoInLevel(1, "Finish copying SnowConvert reports to assessment model");
    }

    /// <summary>
    /// Reads the value as a numeric code page, so "65001" gives UTF-8. Non-numeric text makes
    /// int.Parse throw FormatException.
    /// </summary>
    protected static Encoding GetEncoding(string encodingValue) => Encoding.GetEncoding(int.Parse(encodingValue));

    /// <summary>
    /// Writes a configuration banner. LogInfoInLevel gets 0 for the frame lines, 1 for section
    /// titles and 2 for entries. Null parameter objects print as empty values instead of throwing,
    /// because every read is guarded.
    /// </summary>
    protected void PrintCurrentParameters()
    {
      this.customLogger?.LogInfoInLevel(0, "-------------------------------- Configuration --------------------------------");
      this.customLogger?.LogInfoInLevel(1, "Base execution info:");
      this.customLogger?.LogInfoInLevel(2, "Engine Core Version: " + this.AssemblyCodeProcessorVersionString);
      this.customLogger?.LogInfoInLevel(2, "Execution Id: " + this.executionId);
      this.customLogger?.LogInfoInLevel(2, "Session Id: " + this.sessionId);
      this.customLogger?.LogInfoInLevel(2, "License Id: " + this.licenseId);
      this.customLogger?.LogInfoInLevel(2, "Start Timestamp: " + this.startTimestamp);
      this.customLogger?.LogInfoInLevel(1, "Execution parameters:");
      this.customLogger?.LogInfoInLevel(2, $"Execution Mode: {this.executionParameters?.ExecutionMode}");
      this.customLogger?.LogInfoInLevel(2, "Input Code Path: " + this.executionParameters?.InputPath);
      this.customLogger?.LogInfoInLevel(2, "Output Code Path: " + this.executionParameters?.OutputPath);
      this.customLogger?.LogInfoInLevel(2, "Reports Path: " + this.executionParameters?.ReportsPath);
      this.customLogger?.LogInfoInLevel(2, "Logs Path: " + this.executionParameters?.LogsPath);
      this.customLogger?.LogInfoInLevel(1, "Additional execution parameters:");
      if (this.executionParameters?.AdditionalParameters != null && this.executionParameters.AdditionalParameters.Count > 0)
      {
        foreach (KeyValuePair<string, string> additionalParameter in this.executionParameters.AdditionalParameters)
          this.customLogger?.LogInfoInLevel(2, $"{additionalParameter.Key}: {additionalParameter.Value}");
      }
      else
        this.customLogger?.LogInfoInLevel(2, "Empty additional execution parameters");
      this.customLogger?.LogInfoInLevel(1, "Custom execution parameters:");
      this.customLogger?.LogInfoInLevel(2, $"enable_debug_logging: {this.customExecutionParams?.EnableDebugLogging}");
      this.customLogger?.LogInfoInLevel(2, $"disable_conversion: {this.customExecutionParams?.DisableConversion}");
      this.customLogger?.LogInfoInLevel(2, $"use_short_file_ids: {this.customExecutionParams?.UseShortFileIds}");
      this.customLogger?.LogInfoInLevel(2, $"enable_normalize_indentation: {this.customExecutionParams?.EnableNormalizeIndentation}");
      this.customLogger?.LogInfoInLevel(2, $"py_symbol_table_timeout: {this.customExecutionParams?.PySymbolTableTimeout}");
      this.customLogger?.LogInfoInLevel(2, $"scl_symbol_table_timeout: {this.customExecutionParams?.SclSymbolTableTimeout}");
      this.customLogger?.LogInfoInLevel(2, $"scl_parser_timeout: {this.customExecutionParams?.SclParserTimeout}");
      this.customLogger?.LogInfoInLevel(2, $"enable_ignored_directories: {this.customExecutionParams?.EnableIgnoredDirectories}");
      this.customLogger?.LogInfoInLevel(2, $"enable_log_only_on_error: {this.customExecutionParams?.EnableLogOnlyOnError}");
      this.customLogger?.LogInfoInLevel(2, $"parallelize: {this.customExecutionParams?.Parallelize}");
      this.customLogger?.LogInfoInLevel(0, "-------------------------------------------------------------------------------");
    }

    protected void GenerateIssuesCsvFile()
    {
      this.customLogger?.LogInfoInLevel(2, "Start GenerateIssuesCsvFile:");
      // CONNECT mode changes both the issue selection passed to the reader and the file name
      // (Issues_Connect.csv instead of Issues.csv). Either file is written under
      // taskParams.ReportsPath.
      bool connectReport = this.executionParameters.ExecutionMode == ExecutionMode.CONNECT;
      IList<SparkSnowConvertIssue> issues = this.issuesReader.GetIssues(connectReport);
      string fileName = connectReport ? "Issues_Connect.csv" : "Issues.csv";
      string csvfilePath = Path.Combine(this.taskParams.ReportsPath, fileName);
      IssuesCsvFileGeneration.GenerateIssuesCsvFile(issues, csvfilePath, this.taskParams.InputPath);
      this.customLogger?.LogInfoInLevel(2, "Done GenerateIssuesCsvFile");
    }

    protected void LogIdFiles()
    {
      this.customLogger?.LogInfoInLevel(2, "Start LogIdFiles:");
      // Only the start and done markers are logged when there is no logger or the shared
      // FileIdStorage is not using short ids. Otherwise the storage's entries go to
      // FileIdLogHelper.
      if (this.customLogger == null || !FileIdStorage.GetInstance(false).UseShortFileIds)
      {
        this.customLogger?.LogInfoInLevel(2, "Done LogIdFiles");
      }
      else
      {
        IDictionary<string, string> storage = FileIdStorage.GetInstance(false).GetStorage();
        // The cast always holds: customLogger is also used with Microsoft.Extensions.Logging
        // extension methods, and those compile only for an ILogger.
        FileIdLogHelper.LogFileIdResume((Microsoft.Extensions.Logging.ILogger) this.customLogger, storage);
        this.customLogger?.LogInfoInLevel(2, "Done LogIdFiles");
      }
    }

    /// <summary>
    /// A missing "SqlFlavor" key, for example, returns "SqlFlavor not provided". Callers always get
    /// a non-null string but cannot tell it apart from a real value with the same text.
    /// </summary>
    protected string GetValueFromAdditionalParameters(string key)
    {
      this.executionParameters.AdditionalParameters.TryGetValue(key, out string parameter);
      return parameter ?? key + " not provided";
    }

    protected Dictionary<string, object> CreateSessionData(
      SingleProgressDescriptor parsingProgressDescriptor,
      SingleProgressDescriptor processingProgressDescriptor,
      SingleProgressDescriptor writeResultsProgressDescriptor,
      ExecutionMetadata executionMetadata)
    {
      // Building the context also creates or resets the workspace file and assigns taskParams and
      // fileIdStorage.
      return this.PopulateGeneralContextData(parsingProgressDescriptor, processingProgressDescriptor, writeResultsProgressDescriptor, executionMetadata);
    }

    protected void DeleteDotMiberiaDirectory()
    {
      // The indexer throws KeyNotFoundException when "Root" is absent.
      string root = this.executionParameters.AdditionalParameters["Root"];
      string dotMiberiaDirectory = this.fileSystem.Path.Combine(root, ".miberia");
      // Returns with nothing to do when the directory is missing. Only IOException is caught and
      // logged, so other exceptions such as UnauthorizedAccessException reach the caller.
      if (!Directory.Exists(dotMiberiaDirectory))
        return;
      try
      {
        Directory.Delete(dotMiberiaDirectory, true);
      }
      catch (IOException ex)
      {
        ISmaLogger customLogger = this.customLogger;
        if (customLogger != null)
          Microsoft.Extensions.Logging.LoggerExtensions.LogCritical(customLogger, ex, "A critical error occurred while deleting the CommonEF directory.");
      }
    }

    private void AddExecutionInfoFile()
    {
      this.customLogger?.LogInfoInLevel(1, "Start adding execution info file.");
      // In Spark, in our context we do not need packages, just one snow convert version
      string snowconvertCoreVersion = this.AssemblyCodeProcessorVersionString;
      // Both version slots receive the same string, taken from the assembly version.
      string snowconvertPackageVersion = this.AssemblyCodeProcessorVersionString;
      ExecutionInfoFile executionInfoFile = new ExecutionInfoFile(TaskManagerBase.GetAssessmentModelPath(this.codeModelWriter));
      executionInfoFile.GenerateExecutionInfoFile(this.assessmentReportSummaryInformation, snowconvertCoreVersion, snowconvertPackageVersion);
      this.customLogger?.LogInfoInLevel(1, "Done adding execution info file.");
    }

    /// <summary>
    /// Returns null when the writer is not a CodeModelWriter. Otherwise it reads OutputPath,
    /// disposes the writer, and returns the normalized folder path.
    /// </summary>
    private static string GetAssessmentModelPath(ICodeModelWriter codeModelWriter)
    {
      CodeModelWriter writer = codeModelWriter as CodeModelWriter;
      if (writer == null)
        return null;
      string path = writer.OutputPath;
      writer.Dispose();
      return PathsHelper.NormalizeFolderPath(path);
    }

    private Dictionary<string, object> PopulateGeneralContextData(
      SingleProgressDescriptor parsingProgressDescriptor,
      SingleProgressDescriptor processingProgressDescriptor,
      SingleProgressDescriptor writeResultsProgressDescriptor,
      ExecutionMetadata executionMetadata)
    {
      // The workspace file is created first, because its path is the input of every named task
      // entry in the common data.
      string workspacePath = this.CreateWorkspace();
      Dictionary<string, object> commonContextData = this.GetCommonContextData(workspacePath, parsingProgressDescriptor, processingProgressDescriptor, writeResultsProgressDescriptor, executionMetadata);
      // Subclass entries are added with Add, so a key that duplicates a common key throws
      // ArgumentException and aborts building the context.
      foreach (KeyValuePair<string, object> contextEntry in this.GetParticularContextData(workspacePath))
        commonContextData.Add(contextEntry.Key, contextEntry.Value);
      return commonContextData;
    }

    protected abstract EFTask CreateTasksSequence();

    protected abstract Dictionary<string, object> GetParticularContextData(string workspacePath);

    protected abstract void StartConversion(InputSummary inputSummary);

    protected abstract ItemMetadata GetItemMetadata();

    private Dictionary<string, object> GetCommonContextData(
      string workspacePath,
      SingleProgressDescriptor parsingProgressDescriptor,
      SingleProgressDescriptor processingProgressDescriptor,
      SingleProgressDescriptor writeResultsProgressDescriptor,
      ExecutionMetadata executionMetadata)
    {
      // Side effects: assigns taskParams and the shared FileIdStorage instance. CustomMapDirectory
      // and OutputEncryptionKey are optional and default to empty strings. Root and CommonEF are
      // required, because their indexers throw KeyNotFoundException.
      IReadOnlyDictionary<string, string> additionalParameters = (IReadOnlyDictionary<string, string>) this.executionParameters.AdditionalParameters;
      bool useShortFileIds = this.customExecutionParams.UseShortFileIds;
      ItemMetadata itemMetadata = this.GetItemMetadata();
      string directoryPath = additionalParameters.GetValueOrDefault<string, string>("CustomMapDirectory", string.Empty);
      string encryptionKey = additionalParameters.GetValueOrDefault<string, string>("OutputEncryptionKey", string.Empty);
      this.taskParams = new TaskParameters(this.executionParameters, this.customExecutionParams, this.customLogger);
      this.fileIdStorage = FileIdStorage.GetInstance(useShortFileIds);
      // The trailing separator is trimmed so GetFileName returns the last folder name. For
      // example, "/work/proj/" becomes "/work/proj", giving projectId "proj"; untrimmed,
      // GetFileName would return an empty string.
      string inputPath = this.executionParameters.InputPath.TrimEnd(Path.DirectorySeparatorChar);
      string projectId = Path.GetFileName(inputPath);
      bool directoryFlagValue = this.GetFlagValueOfAdditionalExecutionParameter("IsInputDirectory");
      string outputPath = additionalParameters["Root"];
      string repositoryDirectory = this.executionParameters.AdditionalParameters["CommonEF"];
      Dictionary<string, object> dictionary = new Dictionary<string, object>();
      // Each named pipeline task receives a one-element array holding the workspace file path.
      dictionary.Add("LoadMappingsTask.Input", (object) new string[1]
      {
        workspacePath
      });
      dictionary.Add("ConversionBeginTask.Input", (object) new string[1]
      {
        workspacePath
      });
      dictionary.Add("ConversionEndTask.Input", (object) new string[1]
      {
        workspacePath
      });
      dictionary.Add("SymbolTablePhase1Task.Input", (object) new string[1]
      {
        workspacePath
      });
      dictionary.Add("SymbolTablePhase2Task.Input", (object) new string[1]
      {
        workspacePath
      });
      dictionary.Add("SqlLiteralProcessingTask.Input", (object) new string[1]
      {
        workspacePath
      });
      dictionary.Add("TransformationsTask.Input", (object) new string[1]
      {
        workspacePath
      });
      dictionary.Add("PrettyPrinterTask.Input", (object) new string[1]
      {
        workspacePath
      });
      dictionary.Add("ParsingErrorsTask.Input", (object) new string[1]
      {
        workspacePath
      });
      // Shared objects are stored by reference, so anything done through these entries acts on the
      // same instances held in this class's fields.
      dictionary.Add("sparkApiUsagesInventoryStorage", (object) this.sparkApiUsagesInventoryStorage);
      dictionary.Add("thirdPartyUsagesInventoryStorage", (object) this.thirdPartyUsagesInventoryStorage);
      dictionary.Add("dbxElementsInventoryStorage", (object) this.dbxElementsInventoryStorage);
      dictionary.Add("filesToProcess", (object) this.filesToProcess);
      dictionary.Add("importUsagesInventoryStorage", (object) this.importUsagesInventoryStorage);
      dictionary.Add("joinMetricsStorage", (object) this.joinMetricsStorage);
      dictionary.Add("iOFilesInventoryStorage", (object) this.iOFilesInventoryStorage);
      dictionary.Add("notebookCellsInventoryStorage", (object) this.notebookCellsInventoryStorage);
      dictionary.Add("notebookSizeInventoryStorage", (object) this.notebookSizeInventoryStorage);
      dictionary.Add("issuesReader", (object) this.issuesReader);
      dictionary.Add("inputPath", (object) inputPath);
      dictionary.Add("isInputDirectory", (object) directoryFlagValue);
      dictionary.Add("outputPath", (object) this.executionParameters.OutputPath);
      dictionary.Add("rootOutputPath", (object) outputPath);
      // Path.Combine with a single argument returns that argument unchanged.
      dictionary.Add("reportPath", (object) Path.Combine(this.executionParameters.ReportsPath));
      dictionary.Add("customMapDirectoryPath", (object) directoryPath);
      dictionary.Add("outputEncryptionKey", (object) encryptionKey);
      // SymbolTable and DependenciesGraphs start as null and parsedFilesCount starts at 0 in a new
      // context.
      dictionary.Add("SymbolTable", (object) null);
      dictionary.Add("DependenciesGraphs", (object) null);
      dictionary.Add("initialTime", (object) DateTimeUtils.GetStartTime(this.startTimestamp));
      dictionary.Add("SessionTimestamp", (object) DateTimeUtils.GetStartTimeShortFormat(this.startTimestamp));
      dictionary.Add("ExecutionModeValue", (object) this.executionParameters.ExecutionMode);
      dictionary.Add("ItemMetadata", (object) itemMetadata);
      dictionary.Add("codeModelWriter", (object) this.codeModelWriter);
      dictionary.Add("parsingProgressDescriptor", (object) parsingProgressDescriptor);
      dictionary.Add("processingProgressDescriptor", (object) processingProgressDescriptor);
      dictionary.Add("writeResultsProgressDescriptor", (object) writeResultsProgressDescriptor);
      dictionary.Add("RepositoryDirectory", (object) repositoryDirectory);
      dictionary.Add("parsedFilesCount", (object) 0);
      dictionary.Add("assessmentReportSummaryInformation", (object) this.assessmentReportSummaryInformation);
      dictionary.Add("assessmentManager", (object) this.assessmentManager);
      dictionary.Add("shouldGenerateDump", (object) this.shouldGenerateDump);
      dictionary.Add("usagesCalculator", (object) this.usagesCalculator);
      dictionary.Add("importsCalculator", (object) this.importUsagesCalculator);
      dictionary.Add("thirdPartyImportsCalculator", (object) this.thirdPartyImportsCalculator);
      dictionary.Add("mappingDictionaries", (object) this.mappingDictionaries);
      dictionary.Add("sessionId", (object) this.sessionId);
      dictionary.Add("executionId", (object) this.executionId);
      dictionary.Add("conversionStatusData", (object) this.conversionStatusData);
      dictionary.Add("conversionStatusLibraryData", (object) this.conversionStatusLibraryData);
      dictionary.Add("ConversionStatusDbxElementsData", (object) this.conversionStatusDbxElementsData);
      dictionary.Add("snowConvertCoreVersion", (object) this.AssemblyCodeProcessorVersionString);
      dictionary.Add("projectId", (object) projectId);
      // A fresh empty list is created each time the context is built.
      dictionary.Add("convertedNotebookFilePaths", (object) new List<string>());
      dictionary.Add("filesInventoryStorage", (object) this.inputFilesInventoryStorage);
      dictionary.Add("taskParams", (object) this.taskParams);
      dictionary.Add("fileIdStorage", (object) this.fileIdStorage);
      // These are the ignore and hidden-entry sets current at build time; a later reassignment of
      // the fields is not seen here.
      dictionary.Add("directoriesToIgnore", (object) this.directoriesToIgnore);
      dictionary.Add("filesToIgnore", (object) this.filesToIgnore);
      dictionary.Add("hiddenDirectories", (object) this.hiddenDirectories);
      dictionary.Add("hiddenFiles", (object) this.hiddenFiles);
      dictionary.Add("filesInHiddenDirectories", (object) this.filesInHiddenDirectories);
      dictionary.Add("ewiCatalog", (object) this.ewiCatalog);
      return dictionary;
    }
    
    /// <summary>
    /// Receives the analyzed input summary and the progress descriptors from Execute. It runs
    /// inside the main try block, so an exception here marks the run Failed.
    /// </summary>
    protected abstract void RunProcess(
      InputSummary inputSummary,
      SingleProgressDescriptor parsingProgressDescriptor,
      SingleProgressDescriptor processingProgressDescriptor,
      SingleProgressDescriptor writeResultsProgressDescriptor,
      ExecutionMetadata executionMetadata);
    
    /// <summary>
    /// Enumerates all files and subdirectories under InputPath once, recursively, and hands both
    /// arrays to the ignore loader and the hidden-entry loader.
    /// </summary>
    private void LoadInputDirectories()
    {
      string inputPath = this.executionParameters.InputPath;
      IDirectoryInfo directoryInfo = this.fileSystem.DirectoryInfo.New(inputPath);
      IFileInfo[] files = directoryInfo.GetFiles("*.*", SearchOption.AllDirectories);
      IDirectoryInfo[] directories = directoryInfo.GetDirectories("*.*", SearchOption.AllDirectories);
      this.LoadDirectoriesToIgnore(files, directories);
      this.LoadHiddenDirectories(files, directories);
    }
    
    private void LoadDirectoriesToIgnore(
      IEnumerable<IFileInfo> files,
      IEnumerable<IDirectoryInfo> directories)
    {
      // When ignoring is off, only the fixed list from the parameterless GetFilesToIgnore is added
      // and directoriesToIgnore stays empty. When it is on, both are derived from the scanned
      // entries. UnionWith only accumulates, so a repeated call never removes earlier entries.
      if (!DirectoryToIgnore.IsActive)
      {
        this.filesToIgnore.UnionWith(DirectoryToIgnore.GetFilesToIgnore().ToHashSet<string>());
      }
      else
      {
        this.filesToIgnore.UnionWith(DirectoryToIgnore.GetFilesToIgnore(files).ToHashSet<string>());
        this.directoriesToIgnore = DirectoryToIgnore.GetDirectoriesToIgnore(directories).ToImmutableHashSet<string>();
      }
    }
    
    private void LoadHiddenDirectories(IEnumerable<IFileInfo> files, IEnumerable<IDirectoryInfo> directories)
    {
      // Hidden files and directories are computed first, because GetFilesInHiddenDirectories takes
      // both sets as input.
      this.hiddenFiles = DirectoryToIgnore.GetHiddenFiles(files).ToImmutableHashSet<string>();
      this.hiddenDirectories = DirectoryToIgnore.GetHiddenDirectories(directories).ToImmutableHashSet<string>();
      this.filesInHiddenDirectories = DirectoryToIgnore.GetFilesInHiddenDirectories(files, this.hiddenFiles, this.hiddenDirectories).ToImmutableHashSet<string>();
    }
    
    private void AddLoggingForExceptionManagement()
    {
      // The switch passes only Critical-level trace events to the CriticalErrorsTraceListener,
      // which is given customLogger.
      SourceSwitch sourceSwitch = new SourceSwitch("criticalSwitch", "Critical")
      {
        Level = SourceLevels.Critical
      };
      this.loggerFactory.AddProvider(new TraceSourceLoggerProvider(sourceSwitch, new CriticalErrorsTraceListener(this.customLogger)));
    }

    protected abstract IReportManager GetReportManager();

    private void GenerateAssessmentReports()
    {
      this.customLogger?.LogInfoInLevel(1, "Start AssessmentReports process");
      // No assessment mode model is passed, and reports are written under ReportsPath. The copy
      // below expects DetailedReport.docx to exist there and places it in the assessment model
      // folder.
      this.GetReportManager().GenerateReports(this.codeModelReader, (Miberia.Assessment.AssessmentMode.Interfaces.IAssessmentModeModel) null, (Microsoft.Extensions.Logging.ILogger) this.customLogger, this.executionParameters.ReportsPath);
      // Copy Report to Assessment folder
      string source = Path.Combine(this.executionParameters.ReportsPath, "DetailedReport.docx");
      string destination = Path.Combine(TaskManagerBase.GetAssessmentModelPath(this.codeModelWriter), "DetailedReport.docx");
      FilesHelper.CopyFile(source, destination);
      this.customLogger?.LogInfoInLevel(1, "Done AssessmentReports process");
    }

    private void GenerateAssessmentZipFile()
    {
      ZipFileWrapper zipFileWrapper = new ZipFileWrapper();
      this.customLogger?.LogInfoInLevel(1, "Start Generating Assessment Zip File");
      string root = this.executionParameters.AdditionalParameters["Root"];
      string executionFolderPath = TaskManagerBase.GetAssessmentModelPath(this.codeModelWriter);
      // The zip input is the parent of the assessment model folder; Root, executionId and
      // fileSystem are passed through to the generator.
      string assessmentFilesPath = this.fileSystem.Directory.GetParent(executionFolderPath)!.FullName;
      AssessmentZipFileGenerator.GenerateAssessmentZipFile(root, assessmentFilesPath, this.executionId, zipFileWrapper, this.fileSystem, this.customLogger);
      this.customLogger?.LogInfoInLevel(1, "Done Generating Assessment Zip File");
    }

    private string CreateWorkspace()
    {
      string filePath;
      // Directory input: any existing input.wsp inside the input folder is deleted and its path is
      // returned. A failed delete is only logged as a warning.
      if (this.GetFlagValueOfAdditionalExecutionParameter("IsInputDirectory"))
      {
        filePath = Path.Combine(this.executionParameters.InputPath, "input.wsp");
        if (!this.ResetWorkspaceFileList(filePath))
          this.customLogger?.LogWarning("There was an error trying to reset the workspace file list '{0}'", filePath);
      }
      else
      {
        // Single-file input: a workspace file is written next to the input and lists that file by
        // name. For example, /data/job.py gives /data/input.wsp containing the header line and
        // "job.py"; an existing workspace file is overwritten.
        FileInfo fileInfo = new FileInfo(this.executionParameters.InputPath);
        filePath = Path.Combine(fileInfo.DirectoryName, "input.wsp");
        File.WriteAllText(filePath, "##plain-list-of-relative-files\r\n" + fileInfo.Name);
      }
      return filePath;
    }

    private bool ResetWorkspaceFileList(string wsFileList)
    {
      try
      {
        // Any exception from the delete yields false instead of propagating.
        FilesHelper.DeleteFile(wsFileList);
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

    private bool GetFlagValueOfAdditionalExecutionParameter(string key)
    {
      // True only when the key exists, is non-empty and parses as true. "True" gives true, while
      // "yes" or a missing key gives false, and no exception is thrown.
      return this.executionParameters.AdditionalParameters.TryGetValue(key, out string parameter) && !string.IsNullOrEmpty(parameter) && bool.TryParse(parameter, out bool result) && result;
    }

    /// <summary>
    /// The directory comes from "ConversionStatusDirectory" and is null when that key or the
    /// dictionary is absent.
    /// </summary>
    private ConversionStatusData LoadConversionStatusData() => new Snowflake.SnowConvert.PythonSnow.Assessment.PythonConversionStatus((Microsoft.Extensions.Logging.ILogger) this.customLogger).Load(this.executionParameters?.AdditionalParameters?.GetValueOrDefault<string, string>("ConversionStatusDirectory"));

    protected IEnumerable<string> GetSparkApiFullNames(
      ConversionStatusBase conversionStatus,
      Dictionary<string, string> sparkApiFullNameCategory)
    {
      // Keeps only the most general names: after sorting, a name is dropped when it starts with a
      // name already kept. For example, "pyspark.sql.functions", "pyspark.ml" and "pyspark.sql"
      // sort to ml, sql, sql.functions, and the result is ml and sql.
      List<string> apiFullNameList = conversionStatus.GetApiFullNameList(sparkApiFullNameCategory);
      apiFullNameList.Sort();
      List<string> sparkApiFullNames = new List<string>();
      foreach (string category in apiFullNameList)
      {
        // This is a plain StartsWith test, so "a.b" also hides "a.bc", not only dotted children.
        // Each candidate is checked against every kept name.
        if (!sparkApiFullNames.Any<string>(fullName => category.StartsWith(fullName)))
          sparkApiFullNames.Add(category);
      }
      return sparkApiFullNames;
    }
}
