/*
 * Runs one Python conversion and assessment pass on top of TaskManagerBase, overriding its hooks
 * and building the inventory storages, calculators and task context in the constructor.
 * BeforeRunTasks can normalize indentation in .py files. RunProcess composes a MEF container with
 * the run's shared values and executes the task chain built by CreateTasksSequence, while
 * GetParticularContextData hands storages and calculators to those tasks under string keys.
 * AfterRunTask reads the inventories back, converts them to items, feeds the calculators and
 * writes their tables into assessmentReportSummaryInformation, then copies a few totals into
 * pythonSnowExecutionResult. Each calculation step goes through SafeExecute, so a failure is
 * logged and replaced by a fallback value instead of ending the pass.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.Snow.SnowConvert.API;
using Snowflake.SnowConvert.PythonSnow.Assessment;
using Snowflake.SnowConvert.PythonSnow.Assessment.PackageVersion;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.PythonSnow.Common.AssessmentMode;
using Snowflake.SnowConvert.PythonSnow.Configuration.Models;
using Snowflake.SnowConvert.PythonSnow.Reports;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.SqlElementsInfo;
using Snowflake.SnowConvert.SparkCommon.Assessment.SqlFunctionsInfo;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.OriginFilePath;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
using Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;
using Snowflake.SnowConvert.SparkCommon.Issues;
using Snowflake.SnowConvert.SparkCommon.Reports;
using Snowflake.SnowConvert.SparkCommon.Reports.Extensions;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer.Service;
using Snowflake.SnowConvert.SparkCommon.Tasks.DbcExtraction;
using Snowflake.SnowConvert.SparkCommon.Tasks.DbcOriginFilePath;
using Snowflake.SnowConvert.SparkCommon.Tasks.DbxExportedCode;
using Snowflake.SnowConvert.SparkCommon.Tasks.TaskManager;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnow.ConversionTool.Transformers;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using SnowflakeLogger = Snowflake.SnowConvert.SparkCommon.Contracts.Logging.ISmaLogger;
using SqlFlavor = Snowflake.SnowConvert.SparkCommon.Contracts.Enums.SqlFlavor;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Utils.LoggerUtils;
using Microsoft.Extensions.Logging;
using System.ComponentModel.Composition;
using Miberia.Common.Tasks;
using Miberia.Common.Utils.Progress;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.ArtifactDependencyInventory;
using Snowflake.SnowConvert.SparkCommon.Assessment.ArtifactsDependencyInventory;
using Snowflake.SnowConvert.SparkCommon.Reports.Calculators;

// NOTE TaskManager also must inherit from TaskManagerBase
namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

/// <summary>
/// Python-specific task manager whose fields are created once per instance and shared two ways:
/// handed to the running tasks through GetParticularContextData, then read back by the calculation
/// steps in AfterRunTask.
/// </summary>
[ExcludeFromCodeCoverage]
public class TaskManager : TaskManagerBase
{
    /// <summary>
    /// Handed to the tasks under the key "pandasUsagesInventoryStorage"; after the run its writer
    /// is disposed and its entries are read back in TryGetAllInventoryEntries.
    /// </summary>
    private readonly InventoryStorage<PandasUsagesInventoryItem> pandasUsagesInventoryStorage;
    /// <summary>
    /// Fed the pandas items in TryLoadPandasUsagesCalculatorData and asked for results in
    /// TryStorePandasUsagesCalculatorResults; the constructor supplies an ApiUsagesCalculator when
    /// null is passed.
    /// </summary>
    private readonly IUsagesCalculator pandasUsagesCalculator;
    /// <summary>
    /// Shared with the tasks as "sqlElementsInventoryStorage"; its writer is disposed and its
    /// entries read back during StoreCalcsResults, like the pandas storage.
    /// </summary>
    private readonly InventoryStorage<SqlElementsInventoryItem> sqlElementsInventoryStorage;
    /// <summary>
    /// Receives AddInventory in the constructor and reaches the tasks as
    /// "packageVersionsInventoryStorage"; it is not among the storages read back afterwards.
    /// </summary>
    private readonly PackageVersionsInventoryStorage packageVersionsInventoryStorage;
    /// <summary>
    /// Its Summary dictionary is what GetExecutionResultSummary returns and what
    /// AddExecutionSummaryData fills; the same object also goes to the tasks as
    /// "pythonSnowExecutionResult".
    /// </summary>
    private readonly PythonSnowExecutionResult pythonSnowExecutionResult;
    private readonly SqlElementsInfoData sqlElementsInfoData;
    private readonly SqlFunctionsInfo sqlFunctionsInfo;
    private readonly SqlElementsCalculator sqlElementsCalculator;
    /// <summary>
    /// Built with ewiCatalog; its IssueManager is the object tasks receive under "issueManager".
    /// </summary>
    private readonly PySclTasksContext tasksContext;
    private readonly GenericScannerReader genericScannerReader;
    private readonly InventoryStorage<PackagesInventoryItem> packagesInventoryStorage;
    /// <summary>
    /// Its raw entries are only counted, by distinct FileId, to get FilesWithEmbeddedSql; no item
    /// list is generated from them.
    /// </summary>
    private readonly InventoryStorage<SqlEmbeddedUsageInventoryItem> sqlEmbeddedUsageInventoryStorage;
    private readonly InventoryStorage<SqlStatementsInventoryItem> sqlStatementsInventoryStorage;
    private readonly DbxExportedAliasNamingUtils dbxExportedAliasNaming;
    /// <summary>
    /// Collects (operation, exception) pairs from SafeExecute calls marked Critical; cleared at the
    /// start of each StoreCalcsResults and only counted by ValidateCriticalErrors.
    /// </summary>
    private readonly List<(string operation, Exception exception)> criticalErrors = new();
    private readonly IOriginFilePathHelper dbcOriginFilePathHelper;

    /// <summary>
    /// The optional calculators go straight to the base; only pandasUsagesCalculator gets a local
    /// default. The base also receives library and DBX element data, each loaded from its own
    /// PythonConversionStatus instance.
    /// </summary>
    public TaskManager
    (
        WorkerExecutionParameters executionParameters,
        ICustomExecutionParams customExecutionParams,
        Miberia.Common.Utils.LoggerUtils.ILogger logger,
        ICodeModelWriter codeModelWriter,
        ICodeModelReader codeModelReader,
        IUsagesCalculator usagesCalculator = null,
        ImportUsagesCalculator importUsagesCalculator = null,
        ThirdPartyImportUsagesCalculator thirdPartyImportsCalculator = null,
        IUsagesCalculator pandasUsagesCalculator = null
    ) : base
    (
        executionParameters,
        customExecutionParams,
        logger,
        codeModelWriter,
        codeModelReader,
        usagesCalculator,
        importUsagesCalculator,
        thirdPartyImportsCalculator,
        new PythonConversionStatus().LoadLibrary(),
        new PythonConversionStatus().LoadDbxElements()
    )
    {
        // Assigned first because tasksContext takes it a few lines below, and
        // GetParticularContextData and the issues calculations both build SmaIssues from it.
        ewiCatalog = new EwiCatalog();
        // Every InventoryStorage is bound to the base's writer and reader, so entries written
        // through it during the run are read back through the same storage by TryGetInventory.
        pandasUsagesInventoryStorage = new InventoryStorage<PandasUsagesInventoryItem>(PandasUsagesInventoryItem.InventoryName, this.codeModelWriter, this.codeModelReader);
        sqlElementsInventoryStorage = new InventoryStorage<SqlElementsInventoryItem>(SqlElementsInventoryItem.InventoryName, this.codeModelWriter, this.codeModelReader);
        sqlEmbeddedUsageInventoryStorage = new InventoryStorage<SqlEmbeddedUsageInventoryItem>(SqlEmbeddedUsageInventoryItem.InventoryName, this.codeModelWriter, this.codeModelReader);
        sqlStatementsInventoryStorage = new InventoryStorage<SqlStatementsInventoryItem>(SqlStatementsInventoryItem.InventoryName, this.codeModelWriter, this.codeModelReader);
        packageVersionsInventoryStorage = new PackageVersionsInventoryStorage(this.codeModelWriter, this.codeModelReader);
        pythonSnowExecutionResult = new PythonSnowExecutionResult();
        this.pandasUsagesCalculator = pandasUsagesCalculator ?? new ApiUsagesCalculator();
        sqlElementsCalculator = new SqlElementsCalculator();
        // Loaded once and handed unchanged to every task under the key "sqlElementsInfoData".
        sqlElementsInfoData = new PythonSqlElementsInfo(customLogger).Load(string.Empty);
        sqlFunctionsInfo = new SqlFunctionsInfo().LoadFunctionsInfo();
        tasksContext = new PySclTasksContext(this.codeModelWriter, null, customLogger, ewiCatalog);
        genericScannerReader = new(this.codeModelWriter);
        // Called right after construction of the package-version storage, before
        // GetParticularContextData can hand it to any task.
        packageVersionsInventoryStorage.AddInventory();
        // Resets the shared AssessmentReportInformationCalculator; ProcessIssuesCalculations later
        // stores from its Instance into the summary of this run.
        AssessmentReportInformationCalculator.Reset();
        dbxExportedAliasNaming = new DbxExportedAliasNamingUtils();
        // Runs after the base constructor, so assessmentReportSummaryInformation,
        // executionParameters and SqlFlavor from the base are already usable.
        SetExecutionSummaryInformation();
        packagesInventoryStorage = new InventoryStorage<PackagesInventoryItem>(PackagesInventoryItem.InventoryName, this.codeModelWriter, this.codeModelReader);
        dbcOriginFilePathHelper = new DbcOriginFilePathHelper();
    }

    /// <summary>
    /// Sets the execution summary information like customer details, license key,
    /// project name, and execution mode and SQL flavor from the execution parameters.
    /// </summary>
    private void SetExecutionSummaryInformation()
    {
        // All five values use GetValueFromAdditionalParameters rather than the dictionary indexer
        // that Root uses elsewhere.
        var customerEmail = GetValueFromAdditionalParameters("OwnerEmail");
        var customerCompany = GetValueFromAdditionalParameters("OwnerCompany");
        var customerName = GetValueFromAdditionalParameters("OwnerName");
        var licenseKey = GetValueFromAdditionalParameters("LicenseKey");
        var projectName = GetValueFromAdditionalParameters("ProjectName");

        var executionSummary = assessmentReportSummaryInformation.ExecutionSummary;
        executionSummary.SetCustomerInformation(customerEmail, customerCompany, customerName, licenseKey);
        executionSummary.ProjectName = projectName;
        // Stored as the enum's name, for example ExecutionMode.CONNECT becomes "CONNECT".
        executionSummary.ExecutionMode = executionParameters.ExecutionMode.ToString();
        executionSummary.SqlFlavor = SqlFlavor;
    }

    /// <inheritdoc />
    protected override InputAnalyzerBase GetInstanceOfInputAnalyze()
    {
        return new PyInputAnalyzer(customLogger, executionParameters.InputPath);
    }

    /// <inheritdoc />
    protected override void RepositoryCleanserMethod()
    {
        // Root is read with the indexer, as in CreateTasksSequence, GetParticularContextData,
        // RunProcess and GenerateArtifactDependencyInventory, so every one of these depends on
        // that key being set.
        var root = executionParameters.AdditionalParameters["Root"];
        RepositoryCleanser.CleanupEFRepo(customLogger, root);
    }

    /// <inheritdoc />
    protected override Dictionary<string, string> GetExecutionResultSummary()
    {
        // Returns the live dictionary rather than a snapshot; its four totals appear only once
        // AddExecutionSummaryData has run in AfterRunTask.
        return pythonSnowExecutionResult.Summary;
    }

    /// <inheritdoc />
    protected override IReportManager GetReportManager()
    {
        // Gets the same assessmentManager and summary object that RunProcess exports into the
        // composition container, so the report reads what the parts and calculators wrote.
        return new ReportManager(templatesDirectoryPath, assessmentManager, assessmentReportSummaryInformation);
    }

    /// <summary>
    /// Check files into the working directory and process each one of them
    /// </summary>
    protected override void BeforeRunTasks()
    {
        // The parameters are logged before any input file can be rewritten by ProcessingFiles.
        PrintCurrentParameters();

        // TrimEnd strips every trailing separator, so with '/' as separator "/work/in//" becomes
        // "/work/in" before enumeration.
        ProcessingFiles(executionParameters.InputPath.TrimEnd(Path.DirectorySeparatorChar));
    }

    /// <summary>
    /// Runs the reporting steps after the conversion tasks finished
    /// </summary>
    protected override void AfterRunTask()
    {
        // The steps run in a fixed order; AddExecutionSummaryData reads fields of
        // assessmentReportSummaryInformation after StoreCalcsResults has had the calculators write
        // their results into it.
        customLogger?.LogInfoInLevel(level: 1, "Start AfterRunTask process:");

        LogIdFiles();

        GenerateIssuesCsvFile();

        StoreCalcsResults();

        AddExecutionSummaryData();

        customLogger?.LogInfoInLevel(level: 1, "Done AfterRunTask process");
    }

    /// <summary>
    /// Builds a new set of task objects on each call; RunProcess calls it once per run. The
    /// Parallelize flag is read once and passed to every task here that takes it.
    /// </summary>
    protected override EFTask CreateTasksSequence()
    {
        var parallelize = customExecutionParams.Parallelize;
        var loadMappingsTask = new PySclLoadMappingsTask();
        var extractDbcTask = new ExtractDbcTask();
        var processExportedSourceCodeTask = new ProcessExportedSourceCodeTask();
        var copyNotebookProjectFilesTask = new ProjectGenerationTask(fileSystem, null);
        var preconversionTask = new ProcessingFilesTask();
        var conversionBeginTask = new ConversionBeginTask(fileSystem, parallelize);
        var parsingErrorsTask = new ParsingErrorsTask(fileSystem, parallelize);
        var symbolTableLoaderTask = new SymbolTableLoaderTask();
        var sqlLiteralProcessingTask = new SqlLiteralProcessingTask(parallelize);
        var preCollectionTask = new PreCollectionTask(parallelize);
        var collectDataTask = new CollectDataTask(parallelize);
        var javaImportInventoryTask = new JavaImportInventoryTask(fileSystem);
        var packageVersionTask = new PackageVersionTask();
        // This task gets Root by direct indexing, so a run without that key fails while the
        // sequence is being built.
        var storedProceduresTask = new StoredProceduresTask(executionParameters.AdditionalParameters["Root"]);
        var copyOtherFilesTask = new CopyOtherFilesTask();
        var transformationsTask = new TransformationsTask(fileSystem, parallelize);
        var compressDbcTask = new CompressDbcTask();
        var cleanExtractDbcTask = new CleanExtractedDbcTask();
        var cleanExportedCodeNotebooksTask = new CleanExportedCodeNotebooksTask();
        var conversionEndTask = new ConversionEndTask();

        // The tasks are listed in the order the sequence holds them: extraction and exported-code
        // handling come before file preprocessing, the symbol table loads before SQL literal
        // processing and data collection, and compression and cleanup follow the transformations.
        return EFTask.Sequence
        (
            "PythonConversionTask",
            loadMappingsTask,
            extractDbcTask,
            processExportedSourceCodeTask,
            copyNotebookProjectFilesTask,
            preconversionTask,
            conversionBeginTask,
            parsingErrorsTask,
            symbolTableLoaderTask,
            sqlLiteralProcessingTask,
            preCollectionTask,
            collectDataTask,
            javaImportInventoryTask,
            packageVersionTask,
            storedProceduresTask,
            copyOtherFilesTask,
            transformationsTask,
            compressDbcTask, //create a compressed version of dbc exported .dbks
            cleanExtractDbcTask, //cleanup of extracted content
            cleanExportedCodeNotebooksTask,
            conversionEndTask
        );
    }

    /// <summary>
    /// Gives the tasks their shared objects under string keys; Dictionary.Add throws on a repeated
    /// key, so each key must appear once, and a task reading an entry must use the exact same
    /// string.
    /// </summary>
    protected override Dictionary<string, object> GetParticularContextData(string workspacePath)
    {
        var root = executionParameters.AdditionalParameters["Root"];
        var context = new Dictionary<string, object>();
        // These keys are built from nameof, so renaming PreCollectionTask or CollectDataTask
        // changes the key; each input is a one-element array holding workspacePath.
        context.Add($"{nameof(PreCollectionTask)}.Input", new[] { workspacePath });
        context.Add($"{nameof(CollectDataTask)}.Input", new[] { workspacePath });
        context.Add("pandasUsagesInventoryStorage", pandasUsagesInventoryStorage);
        context.Add("sqlElementsInventoryStorage", sqlElementsInventoryStorage);
        context.Add("sqlEmbeddedUsageInventoryStorage", sqlEmbeddedUsageInventoryStorage);
        // The notebook SQL cells' inventory (111's Databricks SQL collectors), as the Scala engine's TaskManager hands it on.
        context.Add("sqlStatementsInventoryStorage", sqlStatementsInventoryStorage);
        context.Add("packageVersionsInventoryStorage", packageVersionsInventoryStorage);
        context.Add("genericScannerReader", genericScannerReader);
        context.Add("pythonSnowExecutionResult", pythonSnowExecutionResult);
        context.Add("pandasCalculator", pandasUsagesCalculator);
        context.Add("sqlCalculator", sqlElementsCalculator);
        context.Add("sqlElementsInfoData", sqlElementsInfoData);
        context.Add("sqlFunctionsInfo", sqlFunctionsInfo);
        // Tasks share the IssueManager of tasksContext instead of a new one.
        context.Add("issueManager", tasksContext.IssueManager);
        context.Add("issueResources", SmaIssues.GetInstance(ewiCatalog));
        context.Add("dbxExportedAliasNaming", dbxExportedAliasNaming);
        context.Add("dbcOriginFilePathHelper", dbcOriginFilePathHelper);
        context.Add("packagesInventoryStorage", packagesInventoryStorage);
        context.Add("SqlExtractionReportTask.Input", new[] { workspacePath });
        // Built with fileSystem.Path for platform separators, e.g. Root "/r" gives
        // "/r/AssessmentModel/PythonSnowConvert".
        context.Add("assessmentModelPath", fileSystem.Path.Combine(root, "AssessmentModel", "PythonSnowConvert"));
        // Evaluated when the context is built, from the input summary singleton at that moment.
        context.Add("hasScalaSourceCodeFiles", HasScalaSourceCodeFiles());
        return context;
    }

    /// <inheritdoc />
    protected override void StartConversion(InputSummary inputSummary)
    {
        // Only a count of exactly 1 uses the singular: 1 gives "file", while 0 or 5 give "files".
        var filesText = inputSummary.TotalFiles != 1 ? "files" : "file";
        // A negative TotalSize selects the message without counts or size; any other value reports
        // both.
        var logMessage = inputSummary.TotalSize < 0
            ? "[SMA] Starting the parsing process, this might take a while..."
            : $"[SMA] Starting the parsing process of {inputSummary.TotalFiles} {filesText} with {InputAnalyzerLogHelper.GetFormattedBytesString(inputSummary.TotalSize)} of code, this might take a while...";
        customLogger?.LogInformation(logMessage);
    }

    protected override ItemMetadata GetItemMetadata()
    {
        // The .hql and .sql flavors use the source language mapped from SqlFlavor, while the
        // notebook and script extensions use SqlFlavor itself; the Setup entry groups extensions
        // by name, several per group separated by ';'.
        var sqlSourceLanguage = SqlUtils.GetSourceLanguange(SqlFlavor);
        //Different SQL Extensions used by the DBX notebooks
        ItemMetadata.Builder itemMetadataBuilder = new ItemMetadata.Builder
        {
            new global::Zenletia.Common.Store.Loader.Flavor(sqlSourceLanguage, ".hql"),
            new global::Zenletia.Common.Store.Loader.Flavor(sqlSourceLanguage, ".sql"),
            new global::Zenletia.Common.Store.Loader.Flavor(SqlFlavor, ".python"),
            new global::Zenletia.Common.Store.Loader.Flavor(SqlFlavor, ".ipynb"),
            new global::Zenletia.Common.Store.Loader.Flavor(SqlFlavor, ".scala"),
            new global::Zenletia.Common.Store.Loader.Flavor(SqlFlavor, ".dbxsql"),
            new Miberia.Common.Tasks.Workspace.Setup
            (
                ("Python", ".py"),
                ("Jupyter", ".ipynb"),
                ("Databricks", ".python;.dbxsql"),
                ("Scala", ".scala"),
                (nameof(Miberia.T12Data.WorkspaceSetup.SqlFiles), ".sql;.hql")
            )
        };

        // The encoding is applied only when the parameter is non-empty and is neither "default"
        // nor "Encoding not provided", both compared ignoring case.
        var encoding = GetValueFromAdditionalParameters("Encoding");

        if (!string.IsNullOrEmpty(encoding) &&
            !encoding.Equals("default", StringComparison.OrdinalIgnoreCase) &&
            !encoding.Equals("Encoding not provided", StringComparison.OrdinalIgnoreCase))
        {
            // Reads the parameter again through the indexer and converts it with GetEncoding; the
            // encoding is registered for six extensions, .dbxsql not among them.
            var userEncoding = GetEncoding(executionParameters.AdditionalParameters["Encoding"]);
            itemMetadataBuilder.Add(new global::Zenletia.Common.Store.Loader.Encoding(userEncoding, ".py"));
            itemMetadataBuilder.Add(new global::Zenletia.Common.Store.Loader.Encoding(userEncoding, ".scala"));
            itemMetadataBuilder.Add(new global::Zenletia.Common.Store.Loader.Encoding(userEncoding, ".ipynb"));
            itemMetadataBuilder.Add(new global::Zenletia.Common.Store.Loader.Encoding(userEncoding, ".python"));
            itemMetadataBuilder.Add(new global::Zenletia.Common.Store.Loader.Encoding(userEncoding, ".sql"));
            itemMetadataBuilder.Add(new global::Zenletia.Common.Store.Loader.Encoding(userEncoding, ".hql"));
        }

        // The builder is returned where an ItemMetadata is declared, relying on a conversion from
        // ItemMetadata.Builder.
        return itemMetadataBuilder;
    }

    /// <inheritdoc />
    protected override void RunProcess(
        InputSummary inputSummary,
        SingleProgressDescriptor parsingProgressDescriptor,
        SingleProgressDescriptor processingProgressDescriptor,
        SingleProgressDescriptor writeResultsProgressDescriptor,
        ExecutionMetadata executionMetadata
    )
    {
        // Session data comes first because the timestamp read a few lines below is taken from it.
        var sessionData = CreateSessionData
        (
            parsingProgressDescriptor,
            processingProgressDescriptor,
            writeResultsProgressDescriptor,
            executionMetadata
        );
        // Catalogs every part found in the folder of the executing assembly, so parts are
        // discovered from the files deployed next to it.
        var catalog = new System.ComponentModel.Composition.Hosting.DirectoryCatalog(fileSystem.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
        var compositionWasSuccessful = false;
        // The manager gets its progress descriptor and logger before it is exported into the
        // container further down.
        assessmentManager.WriteProgressDescriptor = writeResultsProgressDescriptor;
        assessmentManager.Logger = customLogger;
        // DisableSilentRejection makes composition fail loudly when an import can't be satisfied,
        // rather than dropping the part; the items tasks compose from several files at once (as 006's container is, thread-safe).
        using var container = new System.ComponentModel.Composition.Hosting.CompositionContainer(
            catalog,
            System.ComponentModel.Composition.Hosting.CompositionOptions.DisableSilentRejection | System.ComponentModel.Composition.Hosting.CompositionOptions.IsThreadSafe
        );
        // The custom logger is exported under the Microsoft.Extensions.Logging ILogger contract,
        // so parts importing that interface receive it.
        container.AddParts<ISmaLogger>([customLogger], typeof(Microsoft.Extensions.Logging.ILogger).CreateExportDefinition());
        container.AddParts<ICustomExecutionParams>([customExecutionParams], typeof(ICustomExecutionParams).CreateExportDefinition());
        // A direct cast, so a non-string value under "SessionTimestamp" throws
        // InvalidCastException.
        var timestamp = (string)sessionData["SessionTimestamp"];
        // Both the flavor and the source language below come from this one raw parameter text.
        var sqlFlavorParameter = GetValueFromAdditionalParameters("SqlFlavor");
        var sqlFlavor = SqlUtils.GetFlavorOrDefault(sqlFlavorParameter);
        var sqlSourceLanguage = SqlUtils.GetSourceLanguange(sqlFlavorParameter);
        var root = executionParameters.AdditionalParameters["Root"];
        // The folder is created before ComposeParts receives its path.
        var snowConvertFolderPath = SnowConvertApiUtils.GetSnowConvertFolderPath(root);
        DirectoriesHelper.CreateDirectory(snowConvertFolderPath);
        // Project name, license and email come from the execution summary filled by
        // SetExecutionSummaryInformation during construction.
        SnowConvertLight.ComposeParts(
            container,
            sqlSourceLanguage,
            executionId,
            executionParameters.InputPath,
            executionParameters.OutputPath,
            snowConvertFolderPath,
            timestamp,
            projectName: assessmentReportSummaryInformation!.ExecutionSummary!.ProjectName,
            license: assessmentReportSummaryInformation.ExecutionSummary.Customer.License,
            appVersion: assemblyCodeProcessorVersion.ToString(),
            ownerEmail: assessmentReportSummaryInformation.ExecutionSummary.Customer.Email,
            logger: customLogger,
            codeModelWriter: codeModelWriter,
            codeModelReader: codeModelReader
        );
        // The symbol-table provider and the EWI ticket setting the assessment parts import, as 120's TaskManager composes them.
        AttributedModelServices.ComposeExportedValue<Miberia.Snow.Assessment.ISymbolTableProvider>(container, new Miberia.Snow.Common.SymbolTableProvider(container));
        // GetValueOrDefault means a missing "EwiTicketCreation" key is exported as null rather
        // than throwing.
        AttributedModelServices.ComposeExportedValue(container, "EwiTicketCreation", executionParameters.AdditionalParameters.GetValueOrDefault("EwiTicketCreation"));
        // The setup names the language "Python" and carries the reports path to parts importing
        // IExtendedAssessmentSetup.
        var extendedAssessmentSetup = new SmaAssessmentSetup("Python", executionParameters.ReportsPath);
        container.AddParts<SmaAssessmentSetup>([extendedAssessmentSetup], typeof(Miberia.Snow.Assessment.AssessmentMode.IExtendedAssessmentSetup).CreateExportDefinition());
        // The templates path is exported under the plain string type contract.
        container.AddParts<string>([templatesDirectoryPath], typeof(string).CreateExportDefinition());
        container.AddParts<AssessmentManager>([assessmentManager], typeof(AssessmentManager).CreateExportDefinition());
        container.AddParts<AssessmentReportSummaryInformation>([assessmentReportSummaryInformation], typeof(AssessmentReportSummaryInformation).CreateExportDefinition());
        AttributedModelServices.ComposeExportedValue(container, "SqlFlavor", sqlFlavor);
        AttributedModelServices.ComposeExportedValue(container, "AssemblyCodeProcessorVersion", assemblyCodeProcessorVersion);
        // True only when the execution mode is CONNECT; every other mode exports false.
        AttributedModelServices.ComposeExportedValue(container, "IsSnowparkConnectEnabled", executionParameters.ExecutionMode == ExecutionMode.CONNECT);
        // A time-ordered version 7 GUID has 16 bytes, which base64-encode to 24 characters ending
        // in "==".
        var migrationId = Convert.ToBase64String(System.Guid.CreateVersion7().ToByteArray());
        AttributedModelServices.ComposeExportedValue(container, "MigrationId", migrationId);
        // Routes messages from loggers created by this factory to customLogger; the factory is
        // then handed to the process.
        loggerFactory.AddProvider(new SparkCommon.Logging.CustomLoggerProvider(customLogger));
        var tokenSource = new CancellationTokenSource();
        var task = CreateTasksSequence();
        StartConversion(inputSummary);
        customLogger?.LogInformation("[SMA] Current Sql Source language: " + sqlSourceLanguage);
        // The SnowConvertLight stored here wraps the same container just composed, so tasks
        // reading "snowConvert" reach the same exported values.
        sessionData["snowConvert"] = new SnowConvertLight(sqlSourceLanguage, container);
        // The handler records a fatal exception from the run instead of this method catching one;
        // it is inspected right after Run.
        var exceptionHandler = new ConversionExceptionHandler();
        using (var process = new EFProcess
        {
            StartTask = task,
            SessionData = sessionData,
            LoggerFactory = loggerFactory,
            Container = container,
            CancellationTokenSource = tokenSource,
            ExceptionHandler = exceptionHandler
        })
        {
            process.Run();
        }

        // Only a recorded SqliteException sets the flag; any other fatal exception, or none,
        // leaves it false and the method returns normally.
        if (exceptionHandler.FatalException is Microsoft.Data.Sqlite.SqliteException)
            compositionWasSuccessful = true;

        // The container is declared with using var, so it stays undisposed until RunProcess
        // returns and is still usable by this load.
        SafeExecute(
            "Load SnowConvert Summary",
            () => sqlElementsCalculator.LoadSnowConvertModelAndSummary(container)
        );

        DeleteDotMiberiaDirectory();


        // Throwing comes last, so the SnowConvert summary is loaded and the .miberia directory
        // deleted before the run is reported as failed.
        if (compositionWasSuccessful)
            throw new System.IO.PathTooLongException(
                $"The path is too long, please shorten the specified output path '{executionParameters.OutputPath}'");
    }
    
    /// <summary>
    /// Calculates and stores the results of various assessment metrics and inventories.
    /// </summary>
    private void StoreCalcsResults()
    {
        // Runs five phases in order; the context from the first carries inventories, items, counts
        // and the issues calculator into the other four.
        customLogger?.LogInfoInLevel(level: 2, "Start calculation results process");

        // Clearing first keeps the warning count limited to failures from this pass.
        criticalErrors.Clear();

        var context = PrepareCalculationContext();

        LoadCalculatorsData(context);
        StoreCalculatorResults(context);
        GenerateAssessmentTables(context);
        FinalizeCalculations(context);

        // Critical failures end in one warning; they do not throw or stop the report.
        ValidateCriticalErrors();

        customLogger?.LogInfoInLevel(level: 2, "Done calculation results process");
    }

    private CalculationContext PrepareCalculationContext()
    {
        // The listed writers are disposed before any inventory is read back through the storages.
        TryDisposeCodeModelWriters();

        // One PythonConversionStatus serves both item generation and the later calculators that
        // take it from the context.
        var conversionStatus = new PythonConversionStatus();

        var inventoryEntries = TryGetAllInventoryEntries();
        // Each inventory is generated on its own, so one failure leaves that list empty while the
        // others proceed.
        var inventoryItems = TryGenerateAllInventoryItems(inventoryEntries, conversionStatus);

        // Calculate summary metrics
        var (totalFiles, codeFiles) = TryGetFileCounts(inventoryItems.InputFiles);
        // Uses raw entries because no item list is generated for the embedded SQL inventory.
        var filesWithEmbeddedSql = TryGetFilesWithEmbeddedSql(inventoryEntries.SqlEmbedded);

        // Process issues
        var issuesList = TryGetIssues();
        // Built during preparation because the pandas and Spark load steps later take this
        // calculator from the context.
        var issuesCalculator = TryProcessIssuesCalculations(issuesList);

        return new CalculationContext
        {
            ConversionStatus = conversionStatus,
            InventoryEntries = inventoryEntries,
            InventoryItems = inventoryItems,
            IssuesCalculator = issuesCalculator,
            TotalFiles = totalFiles,
            CodeFiles = codeFiles,
            FilesWithEmbeddedSql = filesWithEmbeddedSql
        };
    }

    /// <summary>
    /// Both usage calculators that receive the issues calculator and file counts run here, after
    /// PrepareCalculationContext has set those values.
    /// </summary>
    private void LoadCalculatorsData(CalculationContext context)
    {
        TryLoadImportUsagesCalculatorData(context);
        TryLoadThirdPartyUsagesCalculatorData(context);
        TryLoadPandasUsagesCalculatorData(context);
        TryLoadSqlElementsCalculatorData(context);
        TryLoadSparkUsagesCalculatorData(context);
    }

    /// <summary>
    /// The input files store relies on inputFilesCalculator having been loaded in GetFileCounts
    /// during preparation.
    /// </summary>
    private void StoreCalculatorResults(CalculationContext context)
    {
        TryStoreImportUsagesCalculatorResults();
        TryStoreThirdPartyUsagesCalculatorResults();
        TryStorePandasUsagesCalculatorResults(context);
        TryStoreSqlElementsCalculatorResults();
        TryStoreSparkUsagesCalculatorResults(context);
        TryStoreInputFilesCalculatorResults();
    }

    /// <summary>
    /// Each table is built and assigned independently; a failing table leaves its summary property
    /// as it was and the rest still run.
    /// </summary>
    private void GenerateAssessmentTables(CalculationContext context)
    {
        TryGeneratePandasTables(context);
        TryGenerateDbxElementsTables(context);
        TryGenerateFileTypeSummaryTable(context);
        TryGenerateSizingTables(context);
        TryGenerateNotebookSizingTables();
        TryGenerateSqlUsagesByTypeTables(context);
        TryGenerateParsingStatsTables(context);
    }

    /// <summary>
    /// The artifact dependency inventory runs last, after the SQL elements calculator was loaded,
    /// because it reads that calculator's object references.
    /// </summary>
    private void FinalizeCalculations(CalculationContext context)
    {
        TrySetExecutionSummaryMetadata();
        TryStoreScosCalculation(context);
        TryGenerateArtifactDependencyInventory(context);
    }

    private void TryDisposeCodeModelWriters()
    {
        // Pairs each storage's name with its writer so a failed disposal is logged under the
        // storage it belongs to.
        var writers = new[]
        {
            (iOFilesInventoryStorage.InventoryName, iOFilesInventoryStorage.CodeModelWriter),
            (sqlElementsInventoryStorage.InventoryName, sqlElementsInventoryStorage.CodeModelWriter),
            (importUsagesInventoryStorage.InventoryName, importUsagesInventoryStorage.CodeModelWriter),
            (pandasUsagesInventoryStorage.InventoryName, pandasUsagesInventoryStorage.CodeModelWriter),
            (sparkApiUsagesInventoryStorage.InventoryName, sparkApiUsagesInventoryStorage.CodeModelWriter)
        };

        // Each disposal has its own SafeExecute, so one throwing writer does not stop the rest,
        // and a null writer is skipped by the null-conditional call.
        foreach ((var name, ICodeModelWriter writer) in writers)
        {
            SafeExecute(
                $"Dispose {name} code model writer",
                () => writer?.Dispose());
        }
    }

    /// <summary>
    /// Each storage is read through TryGetInventory, so a failed read yields an empty sequence for
    /// that inventory only.
    /// </summary>
    private InventoryEntries TryGetAllInventoryEntries()
    {
        return new InventoryEntries
        {
            SparkApiUsages = TryGetInventory(sparkApiUsagesInventoryStorage),
            ImportUsages = TryGetInventory(importUsagesInventoryStorage),
            PandasUsages = TryGetInventory(pandasUsagesInventoryStorage),
            DbxElements = TryGetInventory(dbxElementsInventoryStorage),
            InputFiles = TryGetInventory(inputFilesInventoryStorage),
            SqlElements = TryGetInventory(sqlElementsInventoryStorage),
            SqlEmbedded = TryGetInventory(sqlEmbeddedUsageInventoryStorage),
            IoUsages = TryGetInventory(iOFilesInventoryStorage),
            NotebookCells = TryGetInventory(notebookCellsInventoryStorage)
        };
    }

    /// <summary>
    /// Catches any exception, logs it and returns an empty array; unlike SafeExecute, such a
    /// failure is never added to criticalErrors.
    /// </summary>
    private IEnumerable<InventoryEntry> TryGetInventory<TInventoryItem>(IInventoryStorage<TInventoryItem> inventoryStorage)
        where TInventoryItem : class, IInventoryItem
    {
        try
        {
            customLogger?.LogInfoInLevel(level: 3, $"Getting inventory: " + inventoryStorage.InventoryName);
            return inventoryStorage.GetInventory();
        }
        catch (Exception ex)
        {
            customLogger?.LogErrorInLevel(level: 3, $"Failed to get inventory: {inventoryStorage.InventoryName}. Exception: {ex}");
            return Array.Empty<InventoryEntry>();
        }
    }

    /// <summary>
    /// Pandas, Spark and DBX entries all pass through the same API usage generator; the other
    /// inventories each have their own conversion method.
    /// </summary>
    private InventoryItems TryGenerateAllInventoryItems
        (InventoryEntries inventories, PythonConversionStatus conversionStatus)
    {
        return new InventoryItems
        {
            SparkApiUsages = GenerateApiUsages(inventories.SparkApiUsages, conversionStatus),
            ImportUsages = GenerateImportUsages(inventories.ImportUsages, conversionStatus),
            PandasUsages = GenerateApiUsages(inventories.PandasUsages, conversionStatus),
            DbxElements = GenerateApiUsages(inventories.DbxElements, conversionStatus),
            InputFiles = GenerateInputFiles(inventories.InputFiles, conversionStatus),
            SqlElements = GenerateSqlElements(inventories.SqlElements, conversionStatus),
            IoUsages = GenerateIoFiles(inventories.IoUsages, conversionStatus),
            NotebookCells = GenerateNotebookCells(inventories.NotebookCells, conversionStatus)
        };
    }

    /// <summary>
    /// Shared by the Spark, pandas and DBX inventories, so all three log under the same "ApiUsages"
    /// label.
    /// </summary>
    private IEnumerable<ApiUsagesInventoryItem> GenerateApiUsages
        (IEnumerable<InventoryEntry> entries, PythonConversionStatus conversionStatus)
    {
        return TryGenerateInventory("ApiUsages",
            () => conversionStatus.GenerateItemsFromInventoryEntries(entries, sessionId, executionId));
    }

    private IEnumerable<ImportUsagesInventoryItem> GenerateImportUsages
        (IEnumerable<InventoryEntry> entries, PythonConversionStatus conversionStatus)
    {
        return TryGenerateInventory(nameof(InventoryItems.ImportUsages),
            () => conversionStatus.GenerateItemsFromImportInventoryEntries(entries, sessionId, executionId));
    }

    private IEnumerable<FileInventoryItem> GenerateInputFiles
        (IEnumerable<InventoryEntry> entries, PythonConversionStatus conversionStatus)
    {
        return TryGenerateInventory(nameof(InventoryItems.InputFiles),
            () => conversionStatus.GenerateItemsFromInputFilesInventoryEntries(entries, sessionId, executionId));
    }

    private IEnumerable<SqlElementsInventoryItem> GenerateSqlElements
        (IEnumerable<InventoryEntry> entries, PythonConversionStatus conversionStatus)
    {
        return TryGenerateInventory(nameof(InventoryItems.SqlElements),
            () => conversionStatus.GenerateSqlElementsItemsFromInventoryEntries(entries, sessionId, executionId));
    }

    private IEnumerable<IOFilesInventoryItem> GenerateIoFiles
        (IEnumerable<InventoryEntry> entries, PythonConversionStatus conversionStatus)
    {
        return TryGenerateInventory(nameof(InventoryItems.IoUsages),
            () => conversionStatus.GenerateItemsFromIOFilesInventoryEntries(entries, sessionId, executionId));
    }

    private IEnumerable<NotebookCellsInventoryItem> GenerateNotebookCells
        (IEnumerable<InventoryEntry> entries, PythonConversionStatus conversionStatus)
    {
        return TryGenerateInventory(nameof(InventoryItems.NotebookCells),
            () => conversionStatus.ToNotebookCellsInventoryItems(entries, sessionId, executionId));
    }

    /// <summary>
    /// On failure the collection expression gives an empty sequence, so later steps receive an
    /// empty list rather than null.
    /// </summary>
    private IEnumerable<T> TryGenerateInventory<T>(string inventoryName, Func<IEnumerable<T>> generateFunc)
    {
        try
        {
            customLogger?.LogInfoInLevel(3, "Generating items for inventory: " + inventoryName);
            return generateFunc();
        }
        catch (Exception ex)
        {
            customLogger?.LogErrorInLevel(3, $"Failed to generate inventory: {inventoryName}. Exception: {ex}");
            return [];
        }
    }

    /// <summary>
    /// Marked Critical; a failure yields an empty issues collection and counts toward the final
    /// warning.
    /// </summary>
    private ICollection<SparkSnowConvertIssue> TryGetIssues()
    {
        return SafeExecute(
            "Get issues from notifications",
            () => issuesReader.GetIssues(false),
            [],
            severity: ErrorSeverity.Critical);
    }

    /// <summary>
    /// The fallback is an IssuesCalculator over an empty list, so the load steps that take it still
    /// get a usable object.
    /// </summary>
    private IssuesCalculator TryProcessIssuesCalculations(ICollection<SparkSnowConvertIssue> issuesList)
    {
        return SafeExecute(
            "Process issues calculations",
            () => ProcessIssuesCalculations(issuesList),
            new IssuesCalculator([], SmaIssues.GetInstance(ewiCatalog)),
            severity: ErrorSeverity.Critical);
    }

    /// <summary>
    /// Stats are computed before they are stored, and the issues results are written before the
    /// assessment summary calculator stores its own.
    /// </summary>
    private IssuesCalculator ProcessIssuesCalculations(ICollection<SparkSnowConvertIssue> issuesList)
    {
        customLogger?.LogInfoInLevel(3, "Getting EWI Catalog");
        var smaIssues = SmaIssues.GetInstance(ewiCatalog);

        var issuesCalculator = new IssuesCalculator(issuesList, smaIssues);

        customLogger?.LogInfoInLevel(3, "Processing issues stats");
        issuesCalculator.ComputeIssuesStats();
        // Passed by ref, so the calculator can replace the summary object itself, not only change
        // its fields.
        issuesCalculator.StoreCalculationResults(ref assessmentReportSummaryInformation!);

        customLogger?.LogInfoInLevel(3, "Processing assessment summary information");
        AssessmentReportInformationCalculator.Instance.StoreCalcsResults(ref assessmentReportSummaryInformation!);

        return issuesCalculator;
    }

    /// <summary>
    /// Falls back to (0, 0), so the later calculators receive zero file counts when counting fails.
    /// </summary>
    private (int totalFiles, int codeFiles) TryGetFileCounts(IEnumerable<FileInventoryItem> inputFiles)
    {
        return SafeExecute(
            "Get file counts",
            () => GetFileCounts(inputFiles),
            (0, 0),
            severity: ErrorSeverity.Critical
        );
    }

    /// <summary>
    /// LoadData also prepares inputFilesCalculator for the later file type table and the input
    /// files store step.
    /// </summary>
    private (int totalFiles, int codeFiles) GetFileCounts(IEnumerable<FileInventoryItem> inputFiles)
    {
        inputFilesCalculator.LoadData(inputFiles);
        var totalFiles = inputFilesCalculator.TotalProcessedFiles;
        var codeFiles = inputFilesCalculator.GetCodeFilesCount();

        return (totalFiles, codeFiles);
    }

    /// <summary>
    /// Recoverable with a fallback of 0, so a failure here is logged but not counted as critical.
    /// </summary>
    private int TryGetFilesWithEmbeddedSql(IEnumerable<InventoryEntry> sqlEmbeddedInventory)
    {
        return SafeExecute(
            "Get total files with embedded SQL",
            () => GetTotalFilesWithEmbeddedSql(sqlEmbeddedInventory),
            0);
    }

    /// <summary>
    /// This is the only load step passing an extra value of 2 to LoadData alongside the import
    /// items.
    /// </summary>
    private void TryLoadImportUsagesCalculatorData(CalculationContext context)
    {
        SafeExecute(
            "Load import usages calculator data",
            () => importUsagesCalculator.LoadData(context.InventoryItems.ImportUsages, 2));
    }

    /// <summary>
    /// Uses the same import items as the previous step, read by the third-party calculator.
    /// </summary>
    private void TryLoadThirdPartyUsagesCalculatorData(CalculationContext context)
    {
        SafeExecute(
            "Load third party usages calculator data",
            () => thirdPartyImportsCalculator.LoadData(context.InventoryItems.ImportUsages));
    }

    /// <summary>
    /// The pandas name list is fetched inside the lambda, so a failing lookup is caught by
    /// SafeExecute as well.
    /// </summary>
    private void TryLoadPandasUsagesCalculatorData(CalculationContext context)
    {
        SafeExecute(
            "Load Pandas usages calculator data",
            () =>
            {
                var pandasFullNames = context.ConversionStatus.GetApiFullNameList("pandas");
                pandasUsagesCalculator.LoadData(
                    context.InventoryItems.PandasUsages,
                    pandasFullNames,
                    context.IssuesCalculator,
                    context.TotalFiles,
                    context.CodeFiles
                );
            });
    }

    private void TryLoadSqlElementsCalculatorData(CalculationContext context)
    {
        SafeExecute(
            "Load SQL elements calculator data",
            () => sqlElementsCalculator.LoadData(context.InventoryItems.SqlElements, 0));
    }

    /// <summary>
    /// Marked Critical; the Spark name list comes from the base helper using
    /// PythonAssessmentConstants.SparkApiFullNameCategory.
    /// </summary>
    private void TryLoadSparkUsagesCalculatorData(CalculationContext context)
    {
        SafeExecute(
            "Load Spark usages calculator data",
            () =>
            {
                var sparkFullNames = GetSparkApiFullNames(context.ConversionStatus, PythonAssessmentConstants.SparkApiFullNameCategory);

                usagesCalculator.LoadData(
                    context.InventoryItems.SparkApiUsages,
                    sparkFullNames,
                    context.IssuesCalculator,
                    context.TotalFiles,
                    context.CodeFiles,
                    context.InventoryItems.InputFiles
                );
            },
            severity: ErrorSeverity.Critical);
    }

    private void TryStoreImportUsagesCalculatorResults()
    {
        SafeExecute(
            "Store import usages calculator results",
            () => importUsagesCalculator.StoreCalculationResults(assessmentReportSummaryInformation));
    }

    private void TryStoreThirdPartyUsagesCalculatorResults()
    {
        SafeExecute(
            "Store third party usages calculator results",
            () => thirdPartyImportsCalculator.StoreCalculationResults(assessmentReportSummaryInformation));
    }

    private void TryStorePandasUsagesCalculatorResults(CalculationContext context)
    {
        SafeExecute(
            "Store Pandas usages calculator results",
            () => pandasUsagesCalculator.StorePandasCalculationResults
            (
                assessmentReportSummaryInformation,
                context.InventoryItems.PandasUsages,
                context.TotalFiles
            ));
    }

    private void TryStoreSqlElementsCalculatorResults()
    {
        SafeExecute(
            "Store SQL elements calculator results",
            () => sqlElementsCalculator.StoreCalculationResults(assessmentReportSummaryInformation));
    }

    /// <summary>
    /// Marked Critical; the embedded SQL count is passed as text, so 3 files becomes "3".
    /// </summary>
    private void TryStoreSparkUsagesCalculatorResults(
        CalculationContext context)
    {
        SafeExecute(
            "Store Spark usages calculator results",
            () => usagesCalculator.StoreCalculationResults(
                assessmentReportSummaryInformation,
                context.TotalFiles,
                context.FilesWithEmbeddedSql.ToString()),
                severity: ErrorSeverity.Critical);
    }

    private void TryStoreInputFilesCalculatorResults()
    {
        SafeExecute(
            "Store input files calculator results",
            () => inputFilesCalculator.StoreCalculationResults(assessmentReportSummaryInformation));
    }

    private void TryGeneratePandasTables(CalculationContext context)
    {
        SafeExecute(
            "Generate Pandas tables",
            () => GeneratePandasTables(context));
    }

    /// <summary>
    /// The local PandasUsagesCalculator shadows the field of the same name; these tables come from
    /// a new instance, not the calculator loaded earlier.
    /// </summary>
    private void GeneratePandasTables(CalculationContext context)
    {
        var pandasApiNames = context.ConversionStatus.GetApiFullNameList("pandas");

        var pandasUsagesCalculator = new PandasUsagesCalculator(
            context.InventoryItems.PandasUsages,
            context.InventoryItems.InputFiles,
            pandasApiNames,
            fileSystem,
            customLogger);

        assessmentReportSummaryInformation.FilesWithPandasUsagesTable =
            pandasUsagesCalculator.GenerateFilesWithPandasUsageTable();

        assessmentReportSummaryInformation.PandasApiUsageSummaryTable =
            pandasUsagesCalculator.GeneratePandasApiUsageSummaryTable();
    }

    private void TryGenerateDbxElementsTables(CalculationContext context)
    {
        SafeExecute(
            "Generate DBX elements tables",
            () => GenerateDbxElementsTables(context));
    }

    private void GenerateDbxElementsTables(CalculationContext context)
    {
        var dbxCalculator = new NotebooksDbxElementsCalculator(context.InventoryItems.DbxElements, context.InventoryItems.InputFiles);
        assessmentReportSummaryInformation.NotebookDbxElementsTable = dbxCalculator.GenerateNotebookDbxElementsTable();
    }

    private void TryGenerateFileTypeSummaryTable(CalculationContext context)
    {
        SafeExecute(
            "Generate file type summary table",
            () =>
            {
                // Uses the inputFilesCalculator loaded during preparation, with the input file
                // items from the context.
                var fileTypeSummaryTable = inputFilesCalculator.GenerateFileTypeSummaryTable(context.InventoryItems.InputFiles);
                assessmentReportSummaryInformation.FileTypeSummaryTable = fileTypeSummaryTable;
            });
    }

    private void TryGenerateSizingTables(CalculationContext context)
    {
        SafeExecute(
            "Generate sizing table",
            () => GenerateSizingTables(context));
    }

    private void GenerateSizingTables(CalculationContext context)
    {
        var fileSizingTable = new SizingCalculator(context.InventoryItems.InputFiles);
        assessmentReportSummaryInformation.SizingTable = fileSizingTable.GetSizingTable();
    }

    private void TryGenerateNotebookSizingTables()
    {
        SafeExecute(
            "Generate notebook sizing tables",
            GenerateNotebookSizingTables
        );
    }

    /// <summary>
    /// Reads file information from InputSumarySingleton, not from the calculation context.
    /// </summary>
    private void GenerateNotebookSizingTables()
    {
        var filesInfo = InputSumarySingleton.GetInstance().inputSummary.GetFileInformationList();
        var notebookSizingCalculator = new NotebookSizingCalculator(filesInfo);

        assessmentReportSummaryInformation.NotebookStatsByLanguageTable = notebookSizingCalculator.GetStatsByLanguageTable();
        assessmentReportSummaryInformation.NotebookSizingByLanguageTable = notebookSizingCalculator.GetSizingByLanguageTable();
    }

    private void TryGenerateSqlUsagesByTypeTables(CalculationContext context)
    {
        SafeExecute(
            "Generate SQL usages by file type table",
            () => GenerateSqlUsagesByTypeTables(context)
        );
    }

    private void GenerateSqlUsagesByTypeTables(CalculationContext context)
    {
        var sqlUsagesByFileTypeCalculator = new SqlUsagesByFileTypeCalculator(
            context.InventoryItems.InputFiles,
            context.InventoryItems.NotebookCells);

        assessmentReportSummaryInformation.SqlUsagesByFileTypeTable = sqlUsagesByFileTypeCalculator.SqlUsagesByFileTypeTable;
    }

    /// <summary>
    /// A new ParsingStatsCalculator combines input file and notebook cell items and writes straight
    /// into the summary.
    /// </summary>
    private void TryGenerateParsingStatsTables(CalculationContext context)
    {
        SafeExecute(
            "Process parsing calculation",
            () => new ParsingStatsCalculator
                (context.InventoryItems.InputFiles, context.InventoryItems.NotebookCells)
                .StoreCalculationResults(assessmentReportSummaryInformation));
    }

    private void TrySetExecutionSummaryMetadata()
    {
        SafeExecute(
            "Set execution summary metadata",
            SetExecutionSummaryMetadata,
            severity: ErrorSeverity.Critical);
    }

    /// <summary>
    /// Marked Critical by its caller; fills version text through FormatHelper.ProductVersion and
    /// copies executionId and sessionId from the base.
    /// </summary>
    private void SetExecutionSummaryMetadata()
    {
        var executionSummary = assessmentReportSummaryInformation.ExecutionSummary;
        executionSummary.SnowConvertVersion = AssemblyCodeProcessorVersionString;
        executionSummary.SnowparkPythonLibraryVersion = FormatHelper.ProductVersion("1.41.0", 3);
        executionSummary.SnowparkPandasLibraryVersion = FormatHelper.ProductVersion("1.41.0", 3);
        executionSummary.SnowparkScalaLibraryVersion = FormatHelper.ProductVersion("1.17.0", 3);
        executionSummary.ExecutionId = executionId;
        executionSummary.SessionId = sessionId;
    }

    private void TryStoreScosCalculation(CalculationContext context)
    {
        SafeExecute(
            "Store Snowpark Connect calculations",
            () => StoreScosCalculationResults(
                context.InventoryItems.SparkApiUsages,
                assessmentReportSummaryInformation)
        );
    }

    private void TryGenerateArtifactDependencyInventory(CalculationContext context)
    {
        SafeExecute(
            "Generate artifact dependency inventory",
            () => GenerateArtifactDependencyInventory
                (
                    context.InventoryItems.ImportUsages,
                    context.InventoryItems.InputFiles,
                    context.InventoryItems.IoUsages
                )
        );
    }

    /// <summary>
    /// Uses the base conversionStatusData rather than the PythonConversionStatus held in the
    /// context.
    /// </summary>
    private void StoreScosCalculationResults(IEnumerable<ApiUsagesInventoryItem> apiUsagesInventoryItems, AssessmentReportSummaryInformation reportSummaryInformation)
    {
        customLogger?.LogInfoInLevel(level: 3, "Storing Snowpark Connect statistics");
        new ScosStatsCalculator(apiUsagesInventoryItems, conversionStatusData).StoreCalculationResults(reportSummaryInformation);
    }

    private void GenerateArtifactDependencyInventory
    (
        IEnumerable<ImportUsagesInventoryItem> importUsagesData,
        IEnumerable<FileInventoryItem> inputFilesData,
        IEnumerable<IOFilesInventoryItem> ioUsagesData
    )
    {
        customLogger?.LogInfoInLevel(level: 2, "Start artifact dependency inventory process.");

        // Also yields dependencyGraph through an out parameter, which WriteInventory takes
        // together with the rows.
        var artifactDependencyInventoryRows = ArtifactDependencyInventory.CalculateInventory(
            importUsagesInventory: importUsagesData,
            inputFilesInventory: inputFilesData,
            ioInventory: ioUsagesData,
            missingObjectReferences: sqlElementsCalculator.MissingObjectReferences,
            objectReferences: sqlElementsCalculator.ObjectReferences,
            sqlFlavor: SqlFlavor,
            executionId: executionId,
            out DependencyGraph dependencyGraph,
            logger: customLogger);

        customLogger?.LogInfoInLevel(level: 3, "Start writing the artifact dependency inventory file.");

        var root = executionParameters.AdditionalParameters["Root"];
        // With Root "/r" the file lands at
        // "/r/Reports/PythonSnowConvert/ArtifactDependencyInventory.csv".
        var reportPath = fileSystem.Path.Combine(root, "Reports", "PythonSnowConvert", "ArtifactDependencyInventory.csv");

        ArtifactDependencyInventory.WriteInventory(reportPath, artifactDependencyInventoryRows, dependencyGraph);

        customLogger?.LogInfoInLevel(level: 3, "Done writing the artifact dependency inventory file.");

        customLogger?.LogInfoInLevel(level: 2, "Done artifact dependency inventory process.");
    }

    /// <summary>
    /// Logs the step name, runs it and returns its value; on an exception HandleOperationError
    /// handles it by severity and the fallback, default(T) unless given, is returned.
    /// </summary>
    private T SafeExecute<T>(
        string operationName,
        Func<T> operation,
        T fallbackValue = default,
        ErrorSeverity severity = ErrorSeverity.Recoverable)
    {
        try
        {
            customLogger?.LogInfoInLevel(level: 3, operationName);
            return operation();
        }
        catch (Exception ex)
        {
            HandleOperationError(operationName, ex, severity);
            return fallbackValue;
        }
    }

    /// <summary>
    /// Same as the generic overload but for steps with no result; a caught exception leaves nothing
    /// behind except the log entry and any critical record.
    /// </summary>
    private void SafeExecute(
        string operationName,
        Action operation,
        ErrorSeverity severity = ErrorSeverity.Recoverable)
    {
        try
        {
            customLogger?.LogInfoInLevel(level: 3, operationName);
            operation();
        }
        catch (Exception ex)
        {
            HandleOperationError(operationName, ex, severity);
        }
    }

    /// <summary>
    /// Recoverable only logs, Critical logs and records the pair, Fatal throws; a value outside the
    /// three named ones is logged without a prefix.
    /// </summary>
    private void HandleOperationError(string operationName, Exception exception, ErrorSeverity severity)
    {
        var errorMessage = $"Failed to {operationName}: {exception}";

        switch (severity)
        {
            case ErrorSeverity.Recoverable:
                customLogger?.LogErrorInLevel(level: 3, "[Recoverable] " + errorMessage);
                break;

            case ErrorSeverity.Critical:
                customLogger?.LogErrorInLevel(level: 3, "[Critical] " + errorMessage);
                criticalErrors.Add((operationName, exception));
                break;

            case ErrorSeverity.Fatal:
                customLogger?.LogErrorInLevel(level: 3, "[Fatal] " + errorMessage);
                // Thrown inside SafeExecute's catch block, so it leaves SafeExecute and ends the
                // calculation pass.
                throw new InvalidOperationException($"Fatal calculation error in {operationName}", exception);
            default:
                customLogger?.LogErrorInLevel(level: 3, errorMessage);
                break;
        }
    }

    /// <summary>
    /// A run with no critical failures logs nothing here.
    /// </summary>
    private void ValidateCriticalErrors()
    {
        if (criticalErrors.Count == 0)
            return;

        customLogger?.LogWarningInLevel(level: 2,
            $"[WARNING] Calculation process completed with {criticalErrors.Count} critical error(s). The assessment report may be incomplete.");
    }

    /// <summary>
    /// Add information that must be populated after each execution
    /// </summary>
    private void AddExecutionSummaryData()
    {
        // Dictionary.Add throws on an existing key, so running this a second time on the same
        // result object fails at the first key.
        customLogger?.LogInfoInLevel(level: 2, "Start adding execution summary data process");
        pythonSnowExecutionResult.Summary.Add("TotalFiles", assessmentReportSummaryInformation.CodeFilesSummaryInfo.TotalFiles);
        pythonSnowExecutionResult.Summary.Add("ConversionTime", assessmentReportSummaryInformation.OverallSummaryInfo.ConversionTime);
        pythonSnowExecutionResult.Summary.Add("PythonFiles", assessmentReportSummaryInformation.CodeFilesSummaryInfo.CodeFiles);
        pythonSnowExecutionResult.Summary.Add("IdentifiedUsages", assessmentReportSummaryInformation.SparkAppConversionSummaryInfo.IdentifiedUsages);
        customLogger?.LogInfoInLevel(level: 2, "Done adding execution summary data process");
    }

    /// <summary>
    /// Processing the files in the input path
    /// </summary>
    /// <param name="inputPath">project input path</param>
    private void ProcessingFiles(string inputPath)
    {
        // Enumerates every .py file under the input path, subfolders included, lazily as the loop
        // advances.
        var files = Directory.EnumerateFiles(inputPath, "*.py", SearchOption.AllDirectories);

        // Files are visited even when normalization is off; only the flag decides whether
        // IndentationManager changes a file.
        foreach (var filePath in files)
        {
            //Looking for trailing whitespaces and normalize indentation
            if(customExecutionParams.EnableNormalizeIndentation)
                IndentationManager.NormalizeIndentation(filePath, 8);
        }
    }

    /// <summary>
    /// Counts only non-notebook files not in filesToIgnore whose extension is exactly ".scala",
    /// compared case-sensitively, so ".SCALA" does not match.
    /// </summary>
    private bool HasScalaSourceCodeFiles()
    {
        return InputSumarySingleton.GetInstance().inputSummary
            .GetFileInformationList()
            .Where(file => !filesToIgnore.Contains(file.Fullname))
            .Any(file => file.Extension.Equals(".scala") && !file.IsNotebook);
    }

    /// <summary>
    /// Each file counts once however many entries it has: entries with FileIds 1, 1 and 2 give 2.
    /// </summary>
    private int GetTotalFilesWithEmbeddedSql(IEnumerable<InventoryEntry> items)
    {
        return items.DistinctBy(x => x.FileId).Count();
    }

    /// <summary>
    /// Raw entries per inventory; every property defaults to an empty sequence, so an unset
    /// property reads as empty rather than null.
    /// </summary>
    private record InventoryEntries
    {
        public IEnumerable<InventoryEntry> SparkApiUsages { get; init; } = [];
        public IEnumerable<InventoryEntry> ImportUsages { get; init; } = [];
        public IEnumerable<InventoryEntry> PandasUsages { get; init; } = [];
        public IEnumerable<InventoryEntry> DbxElements { get; init; } = [];
        public IEnumerable<InventoryEntry> InputFiles { get; init; } = [];
        public IEnumerable<InventoryEntry> SqlElements { get; init; } = [];
        public IEnumerable<InventoryEntry> SqlEmbedded { get; init; } = [];
        public IEnumerable<InventoryEntry> IoUsages { get; init; } = [];
        public IEnumerable<InventoryEntry> NotebookCells { get; init; } = [];
    }

    /// <summary>
    /// Typed items built from InventoryEntries; the embedded SQL entries have no counterpart here.
    /// </summary>
    private record InventoryItems
    {
        public IEnumerable<ApiUsagesInventoryItem> SparkApiUsages { get; init; } = [];
        public IEnumerable<ImportUsagesInventoryItem> ImportUsages { get; init; } = [];
        public IEnumerable<ApiUsagesInventoryItem> PandasUsages { get; init; } = [];
        public IEnumerable<ApiUsagesInventoryItem> DbxElements { get; init; } = [];
        public IEnumerable<FileInventoryItem> InputFiles { get; init; } = [];
        public IEnumerable<SqlElementsInventoryItem> SqlElements { get; init; } = [];
        public IEnumerable<IOFilesInventoryItem> IoUsages { get; init; } = [];
        public IEnumerable<NotebookCellsInventoryItem> NotebookCells { get; init; } = [];
    }

    /// <summary>
    /// Carries the prepared data between calculation phases; its properties have no defaults, so
    /// all are set by PrepareCalculationContext.
    /// </summary>
    private record CalculationContext
    {
        public PythonConversionStatus ConversionStatus { get; init; }
        public InventoryEntries InventoryEntries { get; init; }
        public InventoryItems InventoryItems { get; init; }
        public IssuesCalculator IssuesCalculator { get; init; }
        public int TotalFiles { get; init; }
        public int CodeFiles { get; init; }
        public int FilesWithEmbeddedSql { get; init; }
    }

    /// <summary>
    /// Chooses how HandleOperationError treats a failed step; SafeExecute uses Recoverable unless
    /// told otherwise.
    /// </summary>
    private enum ErrorSeverity
    {
        Recoverable,
        Critical,
        Fatal
    }
}
