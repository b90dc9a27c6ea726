/*
 * Sets up and drives one conversion run over Scala, notebook and SQL input. The constructor builds
 * the inventory storages, a tasks context and a scanner reader, and records customer details from
 * the additional parameters. GetParticularContextData hands those objects to the tasks through a
 * dictionary keyed by name. RunProcess composes a MEF container with shared values, runs the task
 * sequence from CreateTasksSequence in an EFProcess, deletes the .miberia directory and turns a
 * fatal SqliteException into a PathTooLongException. After the tasks, AfterRunTask fills the
 * report summary in StoreCalcsResults and then copies a few of its totals into the execution
 * result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Common.SymbolTable;
using Miberia.Common.Tasks;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Contracts.CodeProcessor;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using Snowflake.SnowConvert.SparkCommon.Assessment.ExtractSqlAssessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
using Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;
using Snowflake.SnowConvert.SparkCommon.Logging;
using Snowflake.SnowConvert.SparkCommon.Reports;
using Snowflake.SnowConvert.SparkCommon.Reports.Extensions;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer.Service;
using Snowflake.SnowConvert.SparkCommon.Tasks.DbcExtraction;
using Snowflake.SnowConvert.SparkCommon.Tasks.DbxExportedCode;
using Snowflake.SnowConvert.SparkCommon.Tasks.TaskManager;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnow.Assessment;
using Snowflake.SnowConvert.SparkSnow.Common;
using Snowflake.SnowConvert.SparkSnow.Common.Assessment;
using Miberia.Common.Utils.Progress;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks;

/// <summary>
/// Supplies the overrides TaskManagerBase asks for: the input analyzer, the task sequence, the
/// context data, the item metadata and the run itself, plus report and summary steps.
/// </summary>
[ExcludeFromCodeCoverage]
public class TaskManager : TaskManagerBase
{
    /// <summary>
    /// Its Summary dictionary is what GetExecutionResultSummary returns. AddExecutionSummaryData
    /// fills it with Add, which throws on a key already present, so that method can succeed only
    /// once per instance.
    /// </summary>
    private readonly Configuration.Models.SparkSnowExecutionResult sparkSnowExecutionResult;
    /// <summary>
    /// Supplies the excluded project files, the dependency lists and the SQL regex dictionary that
    /// GetParticularContextData passes on.
    /// </summary>
    private readonly Configuration.SparkSnowConfiguration sparkSnowConfiguration;
    /// <summary>
    /// Shared with the tasks under "sqlExtractionReportStorage" and read back in StoreCalcsResults
    /// for the count of Scala files with embedded SQL.
    /// </summary>
    private readonly SqlExtractionReportStorage sqlExtractionReportStorage;
    /// <summary>
    /// Each of these three storages is named by its item type's InventoryName and reaches the tasks
    /// only through its context-data key.
    /// </summary>
    private readonly InventoryStorage<PackagesInventoryItem> packagesInventoryStorage;
    private readonly InventoryStorage<SqlStatementsInventoryItem> sqlStatementsInventoryStorage;
    private readonly InventoryStorage<SqlEmbeddedUsageInventoryItem> sqlEmbeddedUsageInventoryStorage;
    /// <summary>
    /// Only its IssueManager is used in this class, shared as "issueManager".
    /// </summary>
    private readonly PySclTasksContext tasksContext;
    /// <summary>
    /// Wraps the base's code model writer and is shared under "genericScannerReader".
    /// </summary>
    private readonly Assessment.GenericScannerReader genericScannerReader;

    /// <summary>
    /// The base receives two values loaded from two separate ScalaConversionStatus instances, one
    /// from LoadLibrary and one from LoadDbxElements.
    /// </summary>
    public TaskManager(WorkerExecutionParameters executionParameters,
        ICustomExecutionParams customExecutionParams,
        Miberia.Common.Utils.LoggerUtils.ILogger logger,
        Miberia.Common.Contracts.AssessmentModel.ICodeModelWriter codeModelWriter,
        Miberia.Common.Contracts.AssessmentModel.ICodeModelReader codeModelReader,
        Configuration.SparkSnowConfiguration sparkSnowConfiguration,
        IUsagesCalculator? usagesCalculator = null,
        ImportUsagesCalculator? importUsagesCalculator = null,
        ThirdPartyImportUsagesCalculator? thirdPartyImportsCalculator = null)
        : base(executionParameters, customExecutionParams, logger, codeModelWriter, codeModelReader, 
        usagesCalculator, importUsagesCalculator, thirdPartyImportsCalculator, 
        new Assessment.ScalaConversionStatus().LoadLibrary(), new Assessment.ScalaConversionStatus().LoadDbxElements())

    {
        // LoggerHelper.Logger is static, so building another TaskManager in the same process
        // replaces the logger that this one set.
        LoggerHelper.Logger = customLogger;
        sparkSnowExecutionResult = new Configuration.Models.SparkSnowExecutionResult();
        // The storages use this.codeModelWriter and this.codeModelReader, the fields held by the
        // base, not the constructor parameters of the same names.
        sqlExtractionReportStorage = new SqlExtractionReportStorage(this.codeModelWriter, this.codeModelReader);
        packagesInventoryStorage = new InventoryStorage<PackagesInventoryItem>(PackagesInventoryItem.InventoryName, this.codeModelWriter, this.codeModelReader);
        sqlStatementsInventoryStorage = new InventoryStorage<SqlStatementsInventoryItem>(SqlStatementsInventoryItem.InventoryName, this.codeModelWriter, this.codeModelReader);
        // The spark.sql calls that 035's call collector lists, as 069 keeps the Python engine's.
        sqlEmbeddedUsageInventoryStorage = new InventoryStorage<SqlEmbeddedUsageInventoryItem>(SqlEmbeddedUsageInventoryItem.InventoryName, this.codeModelWriter, this.codeModelReader);
        // Registers the SQL extraction inventory here, before any task can write to it.
        sqlExtractionReportStorage.AddInventory();
        this.sparkSnowConfiguration = sparkSnowConfiguration;
        // The tasks context gets the base's writer, a null second argument, this run's logger and
        // a new issue catalog.
        tasksContext = new PySclTasksContext(this.codeModelWriter, null, customLogger, new SparkCommon.Issues.EwiCatalog());
        genericScannerReader = new Assessment.GenericScannerReader(this.codeModelWriter);
        // AssessmentReportInformationCalculator is a static instance, so resetting it keeps values
        // from an earlier run in the same process out of this report.
        AssessmentReportInformationCalculator.Reset();

        // These three owner values and the LicenseKey parameter go into the execution summary's
        // customer information.
        var ownerEmail = GetValueFromAdditionalParameters("OwnerEmail");
        var ownerCompany = GetValueFromAdditionalParameters("OwnerCompany");
        var ownerName = GetValueFromAdditionalParameters("OwnerName");
        
        // RunProcess later reads Customer.License and Customer.Email back from this summary when
        // it composes the SQL converter's parts.
        assessmentReportSummaryInformation.ExecutionSummary.SetCustomerInformation(ownerEmail, ownerCompany, ownerName, GetValueFromAdditionalParameters("LicenseKey"));
    }
    
    /// <inheritdoc />
    protected override InputAnalyzerBase GetInstanceOfInputAnalyze() { 
        // The analyzer scans the configured input path and logs through this run's logger.
        return new Common.SclInputAnalyzer(customLogger, executionParameters.InputPath); }

    /// <inheritdoc />
    protected override void RepositoryCleanserMethod()
    {
        // Like CreateTasksSequence, GetParticularContextData and RunProcess, this reads the
        // required "Root" parameter with the indexer and not with a default.
        var root = executionParameters.AdditionalParameters["Root"];
        RepositoryCleanser.CleanupEFRepo(customLogger, root);
    }

    /// <inheritdoc />
    protected override Dictionary<string, string> GetExecutionResultSummary()
    {
        // Returns the live dictionary, which stays empty until AfterRunTask has called
        // AddExecutionSummaryData.
        return sparkSnowExecutionResult.Summary;
    }

    /// <inheritdoc />
    protected override IReportManager GetReportManager()
    {
        // The report manager gets the same assessmentManager and summary object that
        // StoreCalcsResults fills, so it reports the computed values.
        return new Assessment.ReportManager(templatesDirectoryPath, assessmentManager, assessmentReportSummaryInformation);
    }

    /// <inheritdoc />
    protected override void BeforeRunTasks() { }

    /// <inheritdoc />
    protected override void AfterRunTask()
    {
        // StoreCalcsResults must run before AddExecutionSummaryData, because that method reads
        // totals from the summary object.
        LogIdFiles();
        GenerateIssuesCsvFile();
        StoreCalcsResults();
        AddExecutionSummaryData();
    }
    
    /// <inheritdoc />
    protected override EFTask CreateTasksSequence()
    {
        // Each task is a new instance built for this sequence; the file-system-based ones share
        // the base's fileSystem.
        var loadMappingsTask = new SclLoadMappingsTask();
        var extractDbcTask = new ExtractDbcTask();
        var processExportedSourceCodeTask = new ProcessExportedSourceCodeTask();
        var projectGenerationTask = new ProjectGenerationTask(fileSystem, null);
        var processingFilesTask = new ProcessingFilesTask();
        
        var conversionBeginTask = new ConversionBeginTask(fileSystem);
        var parsingErrorsTask = new ParsingErrorsTask();
        var symbolTableLoader = new SymbolTableLoaderTask(loggerFactory);
        var collectData = new CollectDataTask();
        var javaImportInventoryTask = new JavaImportInventoryTask(fileSystem);
        // The stored procedures task is built with the required Root parameter.
        var storedProceduresTask = new StoredProceduresTask(executionParameters.AdditionalParameters["Root"]);
        var copyOtherFilesTask = new CopyOtherFilesTask();
        var transformations = new TransformationsTask(fileSystem);
        var compressExtractedDbcTask = new CompressDbcTask();
        var cleanExtractedDbcTask = new CleanExtractedDbcTask();
        var cleanExportedCodeNotebooksTask = new CleanExportedCodeNotebooksTask();
        var conversionEndTask = new ConversionEndTask();

        // The tasks run in this array order: mapping loading, extraction and preparation of
        // exported code, project generation and file processing come before ConversionBeginTask,
        // and parsing errors, symbol table loading, data collection, imports and stored procedures
        // come before transformations. Compressing and cleaning up follow the transformations, and
        // ConversionEndTask comes last.
        var conversionTaskSequence = EFTask.Sequence("Spark SnowConvert", new EFTask[]
        {
            loadMappingsTask,
            extractDbcTask,
            processExportedSourceCodeTask,
            projectGenerationTask,
            processingFilesTask,
            
            conversionBeginTask,
            parsingErrorsTask,
            symbolTableLoader,
            collectData,
            javaImportInventoryTask,
            storedProceduresTask,
            copyOtherFilesTask,
            transformations,
            compressExtractedDbcTask,
            cleanExtractedDbcTask,
            cleanExportedCodeNotebooksTask,
            conversionEndTask
        });
        // RunProcess uses this sequence as the process's StartTask.
        return conversionTaskSequence;
    }

    /// <summary>
    /// The keys are matched by name, so renaming a key here needs the same change wherever that key
    /// is read.
    /// </summary>
    protected override Dictionary<string, object> GetParticularContextData(string workspacePath)
    {
        // SqlExtractionFileDirectory is optional and becomes an empty string when absent, unlike
        // Root, which is read with the indexer.
        var sqlExtractionFilePath = executionParameters.AdditionalParameters.GetValueOrDefault("SqlExtractionFileDirectory", string.Empty);
        var root = executionParameters.AdditionalParameters["Root"];
        // CollectDataTask.Input and SqlExtractionReportTask.Input each get a one-element array
        // holding the workspace path.
        return new Dictionary<string, object>
        {
            { "CollectDataTask.Input",                     new []{workspacePath} },
            { "genericScannerReader",                      genericScannerReader },
            { "SqlExtractionReportTask.Input",             new []{workspacePath} },
            { "sqlExtractionReportStorage",                sqlExtractionReportStorage },
            { "assessmentModelPath",                       fileSystem.Path.Combine(root, "AssesmentModel", "SparkSnowConvert") },
            { "sqlExtractionFileDir",                      sqlExtractionFilePath},
            { "issueManager",                              tasksContext.IssueManager },
            { "issueResources",                            Assessment.SclIssueResources.GetInstance() },
            {
                "excludedProjectFiles",
                sparkSnowConfiguration.ExcludedProjectFiles.Concat(ProjectGenerationTask.GetDefaultExcludedProjectFiles()).ToArray()
            },
            { "dependenciesToRemove",                      sparkSnowConfiguration.DependenciesToRemove},
            { "dependenciesToAdd",                         sparkSnowConfiguration.DependenciesToAdd },
            { "sqlRegExExtractionDictionary",              sparkSnowConfiguration.SqlRegExExtractionDictionary },
            { "packagesInventoryStorage", packagesInventoryStorage},
            { "sqlStatementsInventoryStorage", sqlStatementsInventoryStorage },
            { "sqlEmbeddedUsageInventoryStorage", sqlEmbeddedUsageInventoryStorage },
            { "dbcOriginFilePathHelper",                   new SparkCommon.Tasks.DbcOriginFilePath.DbcOriginFilePathHelper() },
            { "dbxExportedAliasNaming",                    new SparkCommon.Tasks.DbxExportedCode.DbxExportedAliasNamingUtils() }
        };
    }

    /// <summary>
    /// The null-conditional call means that, without a logger, the message is built but never
    /// written.
    /// </summary>
    protected override void StartConversion(InputSummary inputSummary)
    {
        var informationalMessage = GenerateStartConversionInformationalMessage(inputSummary);
        customLogger?.LogInformation(informationalMessage);
    }

    /// <summary>
    /// The flavors map file extensions to languages for the loader. Encoding entries are added only
    /// when an Encoding parameter is set to something other than "default" or "Encoding not
    /// provided", compared case-insensitively.
    /// </summary>
    protected override ItemMetadata GetItemMetadata()
    {
        // The collection initializer adds every entry to the builder; the workspace setup lists
        // two extensions for one language as a semicolon-separated string.
        var itemMetadata = new ItemMetadata.Builder
        {
            new Zenletia.Common.Store.Loader.Flavor("SparkSql", ".sql"),
            // The working copies of Databricks source notebooks (102's ProcessExportedSourceCodeTask), as 069's TaskManager sets them.
            new Zenletia.Common.Store.Loader.Flavor(SqlFlavor, ".python"),
            new Zenletia.Common.Store.Loader.Flavor(SqlFlavor, ".dbxsql"),
            new Workspace.Setup(("Scala", ".scala"), ("Jupyter", ".ipynb"), ("Databricks", ".python;.dbxsql"), ("Sql", ".sql"))
        };
        // For example, "UTF-8" adds the five Encoding entries below, while "DEFAULT" or an empty
        // value adds none.
        var encodingKeyValue = GetValueFromAdditionalParameters("Encoding");
        if (!string.IsNullOrEmpty(encodingKeyValue) 
            && !encodingKeyValue.Equals("default", StringComparison.OrdinalIgnoreCase)
            && !encodingKeyValue.Equals("Encoding not provided", StringComparison.OrdinalIgnoreCase))
        {
            // The encoding is applied only to the .scala, .py, .ipynb, .python and .sql extensions
            // listed below.
            var encoding = GetEncoding(executionParameters.AdditionalParameters["Encoding"]);
            itemMetadata.Add(new Zenletia.Common.Store.Loader.Encoding(encoding, ".scala"));
            itemMetadata.Add(new Zenletia.Common.Store.Loader.Encoding(encoding, ".py"));
            itemMetadata.Add(new Zenletia.Common.Store.Loader.Encoding(encoding, ".ipynb"));
            itemMetadata.Add(new Zenletia.Common.Store.Loader.Encoding(encoding, ".python"));
            itemMetadata.Add(new Zenletia.Common.Store.Loader.Encoding(encoding, ".sql"));
        }
        return itemMetadata;
    }

    /// <summary>
    /// Builds the MEF container, runs the task process inside it, then cleans up before any path
    /// error is thrown.
    /// </summary>
    protected override void RunProcess(InputSummary inputSummary,
        SingleProgressDescriptor parsingProgressDescriptor, SingleProgressDescriptor processingProgressDescriptor,
        SingleProgressDescriptor writeResultsProgressDescriptor, ExecutionMetadata executionMetadata)
    {

        // The session data carries the three progress descriptors and the execution metadata to
        // the tasks; the SQL converter is added to it below.
        var sessionData = CreateSessionData(parsingProgressDescriptor, processingProgressDescriptor,
            writeResultsProgressDescriptor, executionMetadata);
        // MEF discovers its parts from the assemblies in the folder where this assembly is
        // located.
        var directoryCatalog =
            new DirectoryCatalog(AssembliesHelper.GetAssemblyLocation());
        var fileTooLong = false;

        // The cast throws if SessionTimestamp is not a string.
        var currentSessionTimestamp = (string)sessionData["SessionTimestamp"];
        // The assessment manager gets its progress descriptor and logger before it is exported
        // into the container.
        assessmentManager.WriteProgressDescriptor = writeResultsProgressDescriptor;
        assessmentManager.Logger = customLogger;
        
        // The MEF container is created thread-safe because the pipeline may resolve parts from
        // several threads. It is disposed before the .miberia directory is deleted.
        using (var compositionContainer = new CompositionContainer(directoryCatalog, CompositionOptions.IsThreadSafe))
        {
            // The SQL engine's shared values, which the embedded-SQL converter (sessionData["snowConvert"] below) and its
            // loader import, as 069's TaskManager composes them; without them no SQL loader composes. Its reports go where
            // 102's TaskManagerBase and FoldersOrganizer read the SQL reports of a run.
            var snowConvertFolderPath = SparkSnowCommon.Utils.SnowConvertApiUtils.GetSnowConvertFolderPath(executionParameters.AdditionalParameters["Root"]);
            // The SQL converter's folder under Root is created before the converter's parts are
            // composed with it.
            DirectoriesHelper.CreateDirectory(snowConvertFolderPath);
            Miberia.Snow.SnowConvert.API.SnowConvertLight.ComposeParts(
                compositionContainer,
                SparkSnowCommon.Utils.SqlUtils.GetSourceLanguange(SqlFlavor),
                executionId,
                executionParameters.InputPath,
                executionParameters.OutputPath,
                snowConvertFolderPath,
                currentSessionTimestamp,
                projectName: assessmentReportSummaryInformation!.ExecutionSummary!.ProjectName,
                license: assessmentReportSummaryInformation.ExecutionSummary.Customer.License,
                appVersion: assemblyCodeProcessorVersion.ToString(),
                ownerEmail: assessmentReportSummaryInformation.ExecutionSummary.Customer.Email,
                logger: customLogger,
                codeModelWriter: codeModelWriter,
                codeModelReader: codeModelReader
            );
            // The assessment setup is built for "Scala" with the reports path and the current
            // session timestamp, then exported as AssessmentSetup.
            var currentAssessmentSetup =
                new Common.Assessment.AssessmentSetupBuilder("Scala", executionParameters.ReportsPath)
                    .BuildAssessmentSetup(codeModelWriter, codeModelReader, currentSessionTimestamp);
            // Each AddParts call exports one object under the given contract type, so imports of
            // that type receive this instance.
            compositionContainer.AddParts(new[] { currentAssessmentSetup },
                CompositionExtensions.CreateExportDefinition(typeof(AssessmentSetup)));
            
            compositionContainer.AddParts(new[] { customLogger },
                CompositionExtensions.CreateExportDefinition(typeof(Microsoft.Extensions.Logging.ILogger)));
            
            // Exported under the plain string contract, so any import of a bare string receives
            // the templates directory path.
            compositionContainer.AddParts(new[] { templatesDirectoryPath },
                CompositionExtensions.CreateExportDefinition(typeof(string)));
            
            compositionContainer.AddParts(new[] { assessmentManager },
                CompositionExtensions.CreateExportDefinition(typeof(AssessmentManager)));
            
            compositionContainer.AddParts(new[] { assessmentReportSummaryInformation },
                CompositionExtensions.CreateExportDefinition(typeof(AssessmentReportSummaryInformation)));
            
            compositionContainer.AddParts(new[] { customExecutionParams },
                CompositionExtensions.CreateExportDefinition(typeof(ICustomExecutionParams)));
            
            // The version is exported under a named contract instead of a type contract.
            compositionContainer.ComposeExportedValue("AssemblyCodeProcessorVersion", assemblyCodeProcessorVersion);
            
            // Loggers from loggerFactory will also forward their output to customLogger.
            loggerFactory.AddProvider(new CustomLoggerProvider(customLogger));
            var cts = new CancellationTokenSource();
            // The sequence is built and the start message logged before the process is created.
            EFTask task = CreateTasksSequence();
            StartConversion(inputSummary);
            // The embedded-SQL converter the collect and transformation tasks take (as 069's TaskManager sets it).
            sessionData["snowConvert"] = new Miberia.Snow.SnowConvert.API.SnowConvertLight(SparkSnowCommon.Utils.SqlUtils.GetSourceLanguange(SqlFlavor), compositionContainer);
            // The handler keeps the fatal exception, so it can be checked after Run returns.
            var conversionExceptionHandler = new ConversionExceptionHandler();
            // The process is disposed when this inner using ends, before the container.
            using (EFProcess process = new()
            {
                StartTask = task,
                SessionData = sessionData,
                LoggerFactory = loggerFactory,
                Container = compositionContainer,
                CancellationTokenSource = cts,
                ExceptionHandler = conversionExceptionHandler
            })
            {
                process.Run();
            }
            // Any SqliteException that ends the run is treated as a too-long output path. The flag
            // is only set here so the exception is thrown after the container is disposed and the
            // .miberia directory is deleted.
            if (conversionExceptionHandler.FatalException is SqliteException)
                fileTooLong = true;
        }
        
        // This runs after the outer using block has disposed the container.
        DeleteDotMiberiaDirectory();

        // The error is thrown only after the cleanup, and its message names the configured output
        // path.
        if (fileTooLong)
        {
            throw new PathTooLongException($"The path is too long, please shorten the specified output path '{executionParameters.OutputPath}'");
        }
    }

    /// <summary>
    /// Turns the stored inventories and issues into the calculators' results and writes them into
    /// the assessment summary.
    /// </summary>
    private void StoreCalcsResults()
    {
        var conversionStatus = new Assessment.ScalaConversionStatus();

        var issues = issuesReader.GetIssues();

        // The two writers are disposed before their inventories are read below, so the reads
        // follow the end of writing.
        sparkApiUsagesInventoryStorage.CodeModelWriter.Dispose();
        importUsagesInventoryStorage.CodeModelWriter.Dispose();
        var sparkApiUsagesEntries = sparkApiUsagesInventoryStorage.GetInventory();
        var importUsagesEntries = importUsagesInventoryStorage.GetInventory();
        var inputFilesEntries = inputFilesInventoryStorage.GetInventory();
        // Each conversion stamps the items with the current sessionId and executionId.
        var sparkApiItems = conversionStatus.GenerateItemsFromInventoryEntries(sparkApiUsagesEntries, sessionId, executionId);
        var importUsagesItems = conversionStatus.GenerateItemsFromImportInventoryEntries(importUsagesEntries,sessionId,executionId);
        // Materialized once because filesItems is read by several calculators below and by
        // GenerateFileTypeSummaryTable.
        var filesItems = conversionStatus
            .GenerateItemsFromInputFilesInventoryEntries(inputFilesEntries, sessionId, executionId).ToList();
        var sparkAssessmentIssueResources = Assessment.SclIssueResources.GetInstance();
        var issuesCalculator = new IssuesCalculator(issues, sparkAssessmentIssueResources); 
    
        var apiFullNames = GetSparkApiFullNames(conversionStatus, Assessment.ScalaAssessmentConstants.SparkApiFullNameCategory);
        // The issue stats are computed before they are stored, and usagesCalculator.LoadData below
        // also receives this calculator.
        issuesCalculator.ComputeIssuesStats();
        // This adds the embedded-SQL count to the static calculator before that calculator stores
        // its results two lines below.
        ComputeScalaFilesWithEmbeddedSql();
        // Passing the summary by ref lets the callee replace the object this class holds.
        issuesCalculator.StoreCalculationResults(ref assessmentReportSummaryInformation);
        AssessmentReportInformationCalculator.Instance.StoreCalcsResults(ref assessmentReportSummaryInformation);

        // The input-files calculator is loaded first because its processed-file and code-file
        // counts feed usagesCalculator.
        inputFilesCalculator.LoadData(filesItems);
        var totalProcessedFiles = inputFilesCalculator.TotalProcessedFiles;
        var codeFilesCount = inputFilesCalculator.GetCodeFilesCount();
        // The count is turned into a string because the usages calculator takes it in that form.
        var countFilesWithEmbeddedSql = sqlExtractionReportStorage.GetScalaFilesWithEmbeddedSql().ToString();
        usagesCalculator.LoadData(sparkApiItems, apiFullNames, issuesCalculator, totalProcessedFiles, codeFilesCount, filesItems);
        importUsagesCalculator.LoadData(importUsagesItems, 3);
        thirdPartyImportsCalculator.LoadData(importUsagesItems);
        usagesCalculator.StoreCalculationResults(assessmentReportSummaryInformation, totalProcessedFiles, countFilesWithEmbeddedSql);
        importUsagesCalculator.StoreCalculationResults(assessmentReportSummaryInformation);
        thirdPartyImportsCalculator.StoreCalculationResults(assessmentReportSummaryInformation);
        inputFilesCalculator.StoreCalculationResults(assessmentReportSummaryInformation);

        // The file type table is built from the same materialized filesItems.
        assessmentReportSummaryInformation.FileTypeSummaryTable = inputFilesCalculator.GenerateFileTypeSummaryTable(filesItems);
        assessmentReportSummaryInformation.ExecutionSummary.SnowConvertVersion = AssemblyCodeProcessorVersionString;
        assessmentReportSummaryInformation.ExecutionSummary.SnowparkScalaLibraryVersion = "1.7.0";
        assessmentReportSummaryInformation.ExecutionSummary.ExecutionId = executionId;
        assessmentReportSummaryInformation.ExecutionSummary.SessionId = sessionId;
        
        // The sizing calculator builds its own items from a new read of the input-files inventory.
        var sizingCalculator = new SizingCalculator(conversionStatus.GenerateItemsFromInputFilesInventoryEntries(inputFilesInventoryStorage.GetInventory(), sessionId, executionId));
        assessmentReportSummaryInformation.SizingTable = sizingCalculator.GetSizingTable();
        
        // Notebook sizing reads the input summary held by the InputSumarySingleton, so it relies
        // on that singleton holding this run's input.
        var notebookSizingCalculator = new NotebookSizingCalculator(Transformers.InputSumarySingleton.GetInstance().inputSummary.InputFileInformationDictionary.Values.ToList());
        assessmentReportSummaryInformation.NotebookStatsByLanguageTable = notebookSizingCalculator.GetStatsByLanguageTable();
        assessmentReportSummaryInformation.NotebookSizingByLanguageTable = notebookSizingCalculator.GetSizingByLanguageTable();
        // The notebook cell entries become stats items that, together with filesItems, feed the
        // parsing statistics.
        var notebookCellsEntries = notebookCellsInventoryStorage.GetInventory();
        var notebookCellsStatsInventory = conversionStatus.ToNotebookCellsInventoryItems(notebookCellsEntries, sessionId, executionId);
        var parsingStatsCalculator = new ParsingStatsCalculator(filesItems, notebookCellsStatsInventory);
        parsingStatsCalculator.StoreCalculationResults(assessmentReportSummaryInformation);
    }

    /// <summary>
    /// Builds the start-of-run message and also logs the session and execution ids.
    /// </summary>
    private string GenerateStartConversionInformationalMessage(InputSummary inputSummary)
    {
        var message = "Starting process";
        // The word is singular only for exactly one file; zero files gives "files".
        var fileWord = inputSummary.TotalFiles != 1 ? "files" : "file";
        customLogger?.LogInformation("SessionId: " + sessionId);
        customLogger?.LogInformation("ExecutionId: " + executionId);
        var humanizedSize = InputAnalyzerLogHelper.GetFormattedBytesString(inputSummary.TotalSize, false);
        // 1024 * 1024 * 1.5 = 1,572,864 bytes.
        var maxProjectSize = 1024 * 1024 * 1.5; //1.5 MB
        // With a TotalSize of zero the message stays "Starting process" with no counts. For
        // example, 3 files totalling 2,048 bytes gives "Starting process of 3 files with" the
        // formatted size "of code."
        if (inputSummary.TotalSize > 0)
        {
            message = $"{message} of {inputSummary.TotalFiles} {fileWord} with {humanizedSize} of code.";
            // More than 1000 files or more than 1,572,864 bytes, either one alone, adds the
            // big-project warning.
            if (inputSummary.TotalFiles > 1000 || inputSummary.TotalSize > maxProjectSize)
                message += " It's a big project, the process might take a while.";
        }

        return message;
    }

    /// <summary>
    /// The four values are read from the summary that StoreCalcsResults filled, so this runs after
    /// it in AfterRunTask.
    /// </summary>
    private void AddExecutionSummaryData()
    {
        sparkSnowExecutionResult.Summary.Add("TotalFiles", assessmentReportSummaryInformation.CodeFilesSummaryInfo.TotalFiles);
        sparkSnowExecutionResult.Summary.Add("ConversionTime", assessmentReportSummaryInformation.OverallSummaryInfo.ConversionTime);
        sparkSnowExecutionResult.Summary.Add("ScalaFiles", assessmentReportSummaryInformation.CodeFilesSummaryInfo.CodeFiles);
        sparkSnowExecutionResult.Summary.Add("IdentifiedUsages", assessmentReportSummaryInformation.SparkAppConversionSummaryInfo.IdentifiedUsages);
    }
    
    /// <summary>
    /// Records the number of Scala files with embedded SQL, as a string under
    /// "ScalaFilesWithEmbeddedSQL", in the static report calculator.
    /// </summary>
    private void ComputeScalaFilesWithEmbeddedSql()
    {
        var sqlExtractionReportEntries = sqlExtractionReportStorage.GetInventory();
        var filesWithEmbeddedSql = sqlExtractionReportStorage.GetScalaFilesWithEmbeddedSql().ToString();
        AssessmentReportInformationCalculator.Instance.AddValueExecutionInformation("ScalaFilesWithEmbeddedSQL", filesWithEmbeddedSql);
    }
}
