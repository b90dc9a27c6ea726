using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Common;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis.DataFlowStrategy;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Instrumentation;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Enums;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.Ingestion;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using static Snowflake.SnowConvert.EtlToDbt.Utils.DtsxComponentExtensions;
using static Snowflake.SnowConvert.EtlToDbt.Utils.SsisSystemVariableMapper;
namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis
{
    /// <summary>
    /// Main runner for converting SSIS (Integration Services) packages to Snow dbt projects.
    /// This class orchestrates the conversion process of .dtsx files, managing the transition
    /// from SSIS-specific constructs to Snowflake dbt models and scripts.
    /// </summary>
    [System.ComponentModel.Composition.Export("SSIS", typeof(IScEtlToDbtRunner))]
    public class DtsxSsisScEtlToDbtRunner : BaseRunner, IScEtlToDbtRunner
    {
        /// <summary>
        /// Placeholder value used when a configuration or property is not available.
        /// Used instead of null to prevent errors in string operations and maintain consistent formatting.
        /// </summary>
        private const string NotAvailableOption = "<NOT AVAILABLE>";

        /// <summary>
        /// File name used for SQL files that contain only variable value expressions.
        /// Used consistently across SQL transformation operations for expression variables.
        /// </summary>
        private const string VariableValueSqlFileName = "VariableValue.sql";

        /// <summary>
        /// T-SQL prefixes that identify a variable value as a SQL statement.
        /// SQL server variables may contain T-SQL that needs conversion to Snowflake syntax,
        /// while most variables contain literals, expressions, or file paths.
        /// </summary>
        private static readonly string[] SqlStatementPrefixes =
        [
            "SELECT",
            "INSERT",
            "UPDATE",
            "DELETE",
            "EXEC ",
            "EXECUTE ",
            "WITH ",
            "MERGE "
        ];

        private readonly ILogger _logger;
        private readonly IDagBuilder<DtsxControlFlowExecutable, DtsxComponent> _dagBuilder;
        private readonly IFileSystemService _fileSystemService;
        private readonly IEtlEwiService _ewiService;
        private readonly ISsisConnectionManagerService _connectionManagerService;
        private readonly IEtlAssessmentReportsService _replatformReports;
        private readonly IDagProjectorService<DtsxComponent, Transformation, SsisProjectionContext> _transformationDagService;
        private readonly IEtlOrchestrationConverter<DtsxExecutable, SsisOrchestrationConversionContext> _orchestrationConverter;
        private readonly IEtlVariableDefinitionExtractionService _variableDefinitionService;
        private readonly IRelationalLandingResolver _landingResolver;
        private readonly string _etlReplatformPath;
        private readonly IEtlConversionOutputSerializer _etlConversionOutputSerializer;
        private readonly UdfManager _udfManager;
        private readonly Lazy<DtsxInstrumentationService> _dtsxInstrumentationService;
        private readonly IDataFlowOutputStrategy _dataFlowStrategy;
        private readonly ISsisProjectParameterService _projectParameterService;
        private readonly IEtlSqlProcessor _sqlProcessor;
        private readonly ISsisPackageStageNames _packageStageNames;
        private readonly ISsisFullReplaceAnalyzer _fullReplaceAnalyzer;
        /// <summary>Shared record-based recorder for executable-to-output mappings; null for single-executable runs.</summary>
        private readonly ISsisExecutableOutputTracker _executableOutputTracker;
        /// <summary>Resolves assessment EWI codes for executable-level (nested) logging records.</summary>
        private readonly IEwiInformationService _ewiInformationService;
        private readonly SsisExternalReferenceLineageEmitter _externalReferenceEmitter;
        private readonly ISfCreateProcedureEmitter _procedureEmitter;
        private readonly IPrettyPrinterService _prettyPrinterService;
        private readonly bool _consolidateDbtProjects;
        private readonly bool _materializeAsDynamicTable;
        private readonly bool _ssisToSnowflakeScripting;

        /// <summary>
        /// Initializes a new instance of the <see cref="DtsxSsisScEtlToDbtRunner"/> class.
        /// </summary>
        /// <param name="logger">Logger instance for recording conversion runtime info (not conversion details)</param>
        /// <param name="dagBuilder">Builder for creating directed acyclic graphs from package elements</param>
        /// <param name="fileSystemService">Service for file system operations</param>
        /// <param name="transformationDagService">Service for projecting SSIS components into transformations</param>
        /// <param name="migrationDataService">Data service providing ETL input path for reports</param>
        /// <param name="ewiService">Service for Errors, Warnings, and Informational (EWI) messages</param>
        /// <param name="replatformReports">Service for generating ETL replatform assessment reports</param>
        /// <param name="orchestrationConverter">Converter for SSIS orchestration constructs to Snowflake-compatible equivalents</param>
        /// <param name="variableDefinitionService">SSIS variable (and parameter) extraction used to substitute run-time @[User::] references in SQL</param>
        /// <param name="landingResolver">Per-command resolver used to promote landed staging bindings to declared landing objects.</param>
        /// <param name="etlConversionOutputSerializer">
        /// Serializer that writes the conversion output (project scaffolding, models, procedures)
        /// to disk once the package walk finishes.
        /// </param>
        /// <param name="udfManager">
        /// Per-run <see cref="UdfManager"/> instance so UDFs registered during the package walk
        /// are retrievable at serialization time.
        /// </param>
        /// <param name="executableOutputTracker">Shared recorder for executable-to-output mappings
        /// (target path plus converted SQL) harvested per run. Optional for single-executable runs.</param>
        /// <param name="ewiInformationService">Resolves assessment EWI codes and severities for executable-level logging records.</param>
        /// <param name="dataFlowStrategy">Lane-selection strategy for converting Data Flow executables into snowflake model or task targets.</param>
        /// <param name="projectParameterService">
        /// Project-level <c>Microsoft.ProjectParameter</c> extractor shared across packages in one
        /// replatform run. Optional for single-package runs.
        /// </param>
        /// <param name="sqlProcessor">
        /// EtlSqlProcessor used to substitute embedded <c>@[Scope::Name]</c> references inside SQL with placeholders.
        /// </param>
        /// <param name="externalReferenceEmitter">Emits <c>sources.yml</c> + Data Asset Guide entries in <c>Reference/</c> for <c>PackageInfo/</c> external references.</param>
        /// <param name="procedureEmitter">Snowflake procedural statement emitter implementation.</param>
        /// <param name="prettyPrinterService">Pretty printer used to format generated Snowflake scripts.</param>
        /// <param name="fullReplaceAnalyzer">Package-local analyzer that recognizes DROP-FIRST Full Replace destinations.</param>
        /// <param name="packageStageNames">Provides scoped package names and stage names for the package.</param>
        /// <param name="materializeAsDynamicTable">
        /// Feature flag. When true and Snowflake Scripting output is off, the full-replace
        /// analysis runs for the package.
        /// </param>
        [System.ComponentModel.Composition.ImportingConstructor]
        public DtsxSsisScEtlToDbtRunner(
            IMigrationDataService migrationDataService,
            ILogger logger,
            IDagBuilder<DtsxControlFlowExecutable, DtsxComponent> dagBuilder,
            IFileSystemService fileSystemService,
            IDagProjectorService<DtsxComponent, Transformation, SsisProjectionContext> transformationDagService,
            IEtlEwiService ewiService,
            [System.ComponentModel.Composition.Import("SSIS_REPORTS_SERVICE")]
            IEtlAssessmentReportsService replatformReports,
            IEtlOrchestrationConverter<DtsxExecutable, SsisOrchestrationConversionContext> orchestrationConverter,
            [System.ComponentModel.Composition.Import("SsisToDbt")]
            IEtlVariableDefinitionExtractionService variableDefinitionService,
            ISsisConnectionManagerService connectionManagerService,
            IRelationalLandingResolver landingResolver,
            IEtlConversionOutputSerializer etlConversionOutputSerializer,
            UdfManager udfManager,
            [System.ComponentModel.Composition.Import(AllowDefault = true)]
            Lazy<DtsxInstrumentationService> dtsxInstrumentationService,
            IDataFlowOutputStrategy dataFlowStrategy,
            ISsisProjectParameterService projectParameterService,
            IEtlSqlProcessor sqlProcessor,
            [System.ComponentModel.Composition.Import(AllowDefault = true)]
            ISsisExecutableOutputTracker executableOutputTracker,
            [System.ComponentModel.Composition.Import(AllowDefault = true)]
            IEwiInformationService ewiInformationService,
            SsisExternalReferenceLineageEmitter externalReferenceEmitter,
            ISfCreateProcedureEmitter procedureEmitter,
            IPrettyPrinterService prettyPrinterService,
            ISsisFullReplaceAnalyzer fullReplaceAnalyzer,
            ISsisPackageStageNames packageStageNames,
            [System.ComponentModel.Composition.Import("MaterializeAsDT", AllowDefault = true)]
            bool materializeAsDynamicTable = false)
            : base(migrationDataService.EtlInputPath, fileSystemService)
        {
            _etlReplatformPath = migrationDataService.EtlInputPath;
            _packageStageNames = packageStageNames;
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _dagBuilder = dagBuilder ?? throw new ArgumentNullException(nameof(dagBuilder));
            _fileSystemService = fileSystemService ?? throw new ArgumentNullException(nameof(fileSystemService));
            _transformationDagService = transformationDagService ?? throw new ArgumentNullException(nameof(transformationDagService));
            _ewiService = ewiService; // Optional service, can be null for basic conversions
            _replatformReports = replatformReports;
            _orchestrationConverter = orchestrationConverter;
            _variableDefinitionService = variableDefinitionService ?? throw new ArgumentNullException(nameof(variableDefinitionService));
            _connectionManagerService = connectionManagerService; // Optional service for locating connection managers
            _landingResolver = landingResolver;
            _etlConversionOutputSerializer = etlConversionOutputSerializer;
            _udfManager = udfManager ?? throw new ArgumentNullException(nameof(udfManager));
            _dtsxInstrumentationService = dtsxInstrumentationService;
            _dataFlowStrategy = dataFlowStrategy ?? throw new ArgumentNullException(nameof(dataFlowStrategy));
            _projectParameterService = projectParameterService; // Optional service for ProjectParameter extraction
            _sqlProcessor = sqlProcessor ?? throw new ArgumentNullException(nameof(sqlProcessor));
            _executableOutputTracker = executableOutputTracker; // Optional; null unless orchestrator wires it up.
            _ewiInformationService = ewiInformationService; // Optional; logging falls back to empty EWI fields without it.
            _externalReferenceEmitter = externalReferenceEmitter ?? throw new ArgumentNullException(nameof(externalReferenceEmitter));
            _procedureEmitter = procedureEmitter ?? throw new ArgumentNullException(nameof(procedureEmitter));
            _prettyPrinterService = prettyPrinterService ?? throw new ArgumentNullException(nameof(prettyPrinterService));
            _consolidateDbtProjects = migrationDataService.ConsolidateDbtProjects;
            ArgumentNullException.ThrowIfNull(fullReplaceAnalyzer);
            _fullReplaceAnalyzer = fullReplaceAnalyzer;
            _materializeAsDynamicTable = materializeAsDynamicTable;
            _ssisToSnowflakeScripting = migrationDataService.SsisToSnowflakeScripting;
        }

        /// <summary>
        /// Executes the main conversion process synchronously.
        /// This method orchestrates the complete conversion of SSIS constructs to Snow dbt models,
        /// including orchestration elements, data flow components, and reporting artifacts.
        /// </summary>
        /// <param name="source">AST source containing the parsed SSIS package</param>
        /// <param name="outputDir">Output directory where converted artifacts will be written</param>
        public void RunSync(
            AstSource source,
            string outputDir)
        {
            // The file-level assessment builder is created before the try block, so it exists for
            // every error path that registers failed executables.
            var reportsBuilderForFile = _replatformReports.CreateForFile(source.GetItemName(), EtlTechnology.Ssis);
            // A package the loader could not read (129's DtsxParser) is reported by name with its reason, and not converted.
            if (source.GetDecoration<string>(Snowflake.SnowConvert.Dtsx.Tools.SsisEtlDecorations.LoadFailureReasonKey).TryGetValue(source.Root, out var loadFailure))
            {
                _logger.LogError("The package {FileName} could not be read: {Reason}", source.GetItemName(), loadFailure);
                reportsBuilderForFile.RegisterReplatformEntry("Package", _fileSystemService.GetFileName(source.GetItemName()), "Package",
                    Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting.EtlReplatformStatus.Error, [IssueName.SSISPackageComponentDidNotTranslate],
                    additionalInfo: EtlAdditionalInfoSerializer.Serialize(new Dictionary<string, object> { ["parseError"] = loadFailure }));
                return;
            }
            try
            {
                _logger.LogInformation("Starting ETL to DBT conversion process");
                _logger.LogInformation("Processing element");
                var atLeastOneSucceeded = false;
                var item = (DtsxExecutable)source.Root;
                var packageName = _fileSystemService.GetDirectoryName(source.GetItemName());

                // Extract all variable and system variable definitions using strategy pattern
                var allDefinitions = new List<EtlVariableDefinition>(
                    _variableDefinitionService.ExtractAllDefinitions(item, source.GetItemName()));

                // Transform T-SQL in SQL server variables to Snowflake SQL
                ConvertExpressionVariableSqlValues(allDefinitions);

                // Parameters and variables share one list and are told apart only by IsParameter.
                var variableCount = allDefinitions.Count(d => !d.IsParameter);
                var parameterCount = allDefinitions.Count(d => d.IsParameter);

                _logger.LogInformation(
                    "Extracted {VariableCount} variables and {ParameterCount} parameters",
                    variableCount, parameterCount);

                // Create the conversion context with variable definitions, consolidated model names (if enabled),
                // full-replace index (when materializing as dynamic tables is enabled), and the package
                // stage names. The derived properties are computed here, before the main loop,
                // because every data flow needs them in scope.
                SsisConsolidatedModelNameRegistry? consolidatedModelNames = null;
                // The registry is created only in consolidated mode. A null registry tells
                // downstream code that data-flow names need no cross-flow de-duplication.
                if (_consolidateDbtProjects)
                {
                    consolidatedModelNames = new SsisConsolidatedModelNameRegistry();
                }
                var currentFileName = _fileSystemService.GetFileName(source.GetItemName());
                // The full-replace index is only built when dynamic-table materialization is on
                // and Snowflake Scripting output is off.
                SsisFullReplaceIndex? fullReplaceIndex = null;
                // The full-replace index is built only when dynamic-table materialization is on
                // and Snowflake Scripting output is off. A null index disables the full-replace
                // handling everywhere downstream.
                if (_materializeAsDynamicTable && !_ssisToSnowflakeScripting)
                {
                    fullReplaceIndex = _fullReplaceAnalyzer.Analyze(item, allDefinitions, source.GetItemName());
                }
                // AllDefinitions is the same list instance used by this method. Definitions
                // appended during the walk are therefore visible through the context and in the
                // final result.
                var context = new SsisOrchestrationConversionContext(
                    source.GetItemName(),
                    new MigrationPathInfo(_etlReplatformPath, outputDir),
                    reportsBuilderForFile,
                    currentFileName,
                    _fileSystemService,
                    source)
                {
                    AllDefinitions = allDefinitions,
                    ConsolidatedModelNames = consolidatedModelNames,
                    ScopedPackageName = _packageStageNames.ScopedNameOf(source.GetItemName()),
                    FullReplaceIndex = fullReplaceIndex,
                    PackageStageNames = _packageStageNames,
                };

                // Initialize dbt artifacts collection
                var dbtArtifacts = new Dictionary<string, EtlDbtProjectContents>();

                // File format scripts encountered during conversion (union'd into the output)
                var fileFormatScripts = new List<string>();

                // Snowflake SQL scripts (pre/post SQL tasks, Execute SQL tasks) encountered during conversion
                var snowflakeScripts = new Dictionary<string, ISqlStatement>();
                var ingestionSources = new List<IngestionSource>();
                var relationalObjects = new List<RelationalObject>();

                // A package with no executables still goes through orchestration conversion and
                // serialization, and ends up with empty collections.
                if (item.Executables.HasValue)
                {
                    // The parent map is built once over the whole subtree before the walk. Each
                    // executable then looks up its container with a single dictionary access
                    // instead of a rescan.
                    var parentForEachFileContainers = BuildParentForEachFileContainerMap(item.Executables.Value.Executables);

                    // Walk the full control-flow subtree (including nested containers like Sequence within ForEachLoop).
                    foreach (var executable in DtsxExecutableWalker.WalkAll(item.Executables.Value.Executables))
                    {
                        try
                        {
                            var executableRefId = executable.RefId.Value.AsString();
                            // A missing key leaves parentForEachFileContainer null, which every
                            // downstream consumer treats as "not inside a Foreach File loop".
                            parentForEachFileContainers.TryGetValue(executableRefId, out var parentForEachFileContainer);

                            // allDefinitions, context and the output collections are shared across
                            // iterations. Synthetic variables and run-value names added by one
                            // executable are therefore visible to every executable processed after
                            // it.
                            ProcessExecutable(executable, parentForEachFileContainer, item, source, outputDir,
                                reportsBuilderForFile, allDefinitions, context,
                                dbtArtifacts, fileFormatScripts, snowflakeScripts,
                                ingestionSources, relationalObjects, ref atLeastOneSucceeded);
                        }
                        catch (Exception exec_ex)
                        {
                            // These fallbacks only feed the error log and the assessment entry.
                            // Each lookup is wrapped separately, so a broken RefId does not also
                            // lose the type name.
                            var execRef = "unknown";
                            var execType = "unknown";
                            try
                            {
                                var refId = executable.RefId.Value.AsString();
                                if (refId == null)
                                {
                                    // When RefId has no value, the object name is used as the
                                    // identifier.
                                    refId = executable.ObjectName.Value.AsString() ?? "unknown";
                                }
                                execRef = refId;
                            }
                            catch (Exception)
                            {
                                // Keep the fallback value.
                            }
                            try
                            {
                                var typeName = executable.ExecutableType.Value.AsString();
                                if (typeName == null)
                                {
                                    // When ExecutableType has no value, the creation name is used
                                    // as the type.
                                    typeName = executable.CreationName.Value.AsString() ?? "unknown";
                                }
                                execType = typeName;
                            }
                            catch (Exception)
                            {
                                // Keep the fallback value.
                            }
                            _logger.LogError(exec_ex, "Error processing executable '{ExecutableRef}' in {FileName}: {Message}",
                                execRef, source.GetItemName(), exec_ex.Message);

                            // A failed executable is still reported in the assessment, marked
                            // Error, and the walk continues with the next executable. One bad task
                            // does not abort the package.
                            RegisterFailedExecutableElements(executable, execRef, execType, reportsBuilderForFile);
                        }
                    }
                }

                // Only log full-replace decisions when the index was built.
                if (fullReplaceIndex != null)
                {
                    // Unpromoted entries are sealed only after every data flow has been processed,
                    // because any data flow may still promote an entry until the walk ends.
                    // Decisions are logged after sealing so the log shows their final state.
                    fullReplaceIndex.SealUnpromoted();
                    foreach (var decision in fullReplaceIndex.Decisions.Values)
                    {
                        _logger.LogDebug(
                            "SsisFullReplaceDecision Package={Package} DataFlow={DataFlow} Destination={Destination} Code={Code} Detail={Detail}",
                            source.GetItemName(),
                            decision.DataFlowRefId,
                            decision.DestinationRefId,
                            decision.Code,
                            decision.Detail);
                    }
                }

                IEnumerable<ISnowflakeEtlOrchestrationUnit> orchestratorUnits;
                try
                {
                    // The callback runs once per task that orchestration conversion records. The
                    // target type is read from context at call time, so it reflects whether
                    // stored-procedure output was chosen for this package.
                    orchestratorUnits = _orchestrationConverter.ConvertOrchestrators(new[] { item }, context, recordTaskDetail: (executable, ctx) =>
                    {
                        RecordControlFlowTaskTargets(
                            source.GetItemName(),
                            ctx,
                            context.IsGeneratingStoredProcedure
                                ? EtlOrchestrationTargetOutput.StoredProcedure
                                : EtlOrchestrationTargetOutput.TaskGraph,
                            EtlOrchestratorTargetPath.FromSourceFile(context.FileName));
                    });

                    _externalReferenceEmitter.Emit(item, source.GetItemName(), _etlReplatformPath);

                    // Data-flow procedure units are appended after ConvertOrchestrators because
                    // they were collected during the executable walk above. They end up in the
                    // same procedure list as the orchestrator units.
                    orchestratorUnits = orchestratorUnits.Concat(context.DataFlowProcedureUnits);

                    // A reservation that no task consumed is logged as an error only. It does not
                    // stop serialization.
                    var reservedIndex = context.FullReplaceIndex;
                    if (reservedIndex != null)
                    {
                        foreach (var taskRefId in reservedIndex.UnconsumedReservedTaskRefIds())
                        {
                            _logger.LogError(
                                "Full-replace suppression was reserved but not consumed for task {TaskRefId}",
                                taskRefId);
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Error during orchestration conversion for {FileName}: {Message}",
                        source.GetItemName(), ex.Message);
                    // On orchestration failure the package is still serialized, with no
                    // orchestrator units, so the dbt artifacts and scripts from the walk are not
                    // lost.
                    orchestratorUnits = Enumerable.Empty<ISnowflakeEtlOrchestrationUnit>();
                }

                // atLeastOneSucceeded is only set by the dbt branch, so Snowflake-script output is
                // checked separately before this message is written.
                if (!atLeastOneSucceeded && snowflakeScripts.Count == 0)
                {
                    _logger.LogInformation("No dbt project or Snowflake scripts were generated for: {fileName}", source.GetItemName());
                }

                // An empty set is passed as the connection bindings for the result.
                var validConnectionManagers = new HashSet<string>();

                // Create result object
                var result = new EtlConversionResult(
                    dbtArtifacts,
                    orchestratorUnits,
                    allDefinitions,
                    validConnectionManagers,
                    _udfManager,
                    fileFormatScripts,
                    null,
                    null,
                    EtlTechnology.Ssis)
                {
                    IngestionSources = ingestionSources,
                    RelationalObjects = relationalObjects
                };

                // Serialize output to files
                var serializationSuccess = _etlConversionOutputSerializer.SerializeOutput(
                    result,
                    new EtlConversionOutputSettings(
                        outputDir,
                        source.GetItemName(),
                        _etlReplatformPath,
                        true)
                    {
                        ConsolidatedProjectPackageName = ConsolidatedProjectPackageName(
                            source.GetItemName(),
                            context.ScopedPackageName),
                    });

                // A false result only skips the success log line. It is not treated as an error
                // here.
                if (serializationSuccess)
                {
                    _logger.LogInformation("ETL to DBT conversion process completed successfully");
                }
            }
            catch (OperationCanceledException)
            {
                _logger.LogWarning("ETL to DBT conversion process was cancelled");
                // Cancellation is logged as a warning rather than an error and rethrown unchanged.
                throw;
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Error occurred during ETL to DBT conversion process: {Message}", e.Message);
                // The exception is rethrown after logging, so the caller decides whether other
                // packages continue. The instrumentation step below is also skipped.
                throw;
            }

            // Instrumentation runs only when the conversion block above finished, because both
            // catch blocks rethrow. Its own failures are caught and logged in
            // GenerateInstrumentation, so they never fail the package.
            GenerateInstrumentation(source, outputDir);
        }

        /// <summary>
        /// Processes a single DTSX executable and converts it to Snow dbt artifacts.
        /// </summary>
        /// <param name="executable">The DTSX executable to process</param>
        /// <param name="parentForEachFileContainer">Nearest parent ForEach File enumerator for this executable, if any</param>
        /// <param name="mainExecutable">The main DTSX executable (package root) containing shared resources like connection managers</param>
        /// <param name="source">AST source containing the parsed SSIS package</param>
        /// <param name="outputDir">Output directory where converted artifacts will be written</param>
        /// <param name="reportsBuilderForFile">Builder for generating replatform assessment reports</param>
        /// <param name="allDefinitions">All SSIS variable definitions extracted from the package</param>
        /// <param name="context">Conversion context for the current file being processed</param>
        /// <param name="dbtArtifacts">Collection to add generated dbt artifacts to</param>
        /// <param name="fileFormatScripts">Collection to add encountered file format scripts to</param>
        /// <param name="snowflakeScripts">Collection to add generated Snowflake SQL scripts to</param>
        /// <param name="ingestionSources">Collection to add detected ingestion sources to</param>
        /// <param name="relationalObjects">Collection for relational objects detected or referenced</param>
        /// <param name="dbtProjectGenerated">Reference to track if at least one dbt project was generated</param>
        private void ProcessExecutable(
            DtsxControlFlowExecutable executable,
            DtsxControlFlowExecutable? parentForEachFileContainer,
            DtsxExecutable mainExecutable,
            AstSource source,
            string outputDir,
            IEtlAssessmentBuilderForFile reportsBuilderForFile,
            List<EtlVariableDefinition> allDefinitions,
            SsisOrchestrationConversionContext context,
            Dictionary<string, EtlDbtProjectContents> dbtArtifacts,
            List<string> fileFormatScripts,
            Dictionary<string, ISqlStatement> snowflakeScripts,
            List<IngestionSource> ingestionSources,
            List<RelationalObject> relationalObjects,
            ref bool dbtProjectGenerated)
        {
            // Skip disabled executables
            if (executable.IsDisabled())
            {
                // Disabled executables produce no output and no assessment entry in this method.
                return;
            }

            var sqlTaskData = executable.GetSqlTaskData();

            // A null sqlTaskData makes the whole condition false. Any binding to the start-time
            // system variable marks StartTime as a run value read by the package.
            if (sqlTaskData?.ParameterBinding.Any(binding =>
                    IsStartTimeReference(binding.DtsVariableName.Value?.Value.AsString())) ?? false)
            {
                context.RunValuesRead.Add("StartTime");
            }

            // Create UDF processor context and DBT generation context for this executable
            var udfProcessorContext = new EtlUdfProcessorContext(_udfManager);
            // The UDF manager is shared across the run, while the UDF processor context and the
            // generation context are new for each executable.
            var dbtGenerationContext = new DbtProjectGenerationContext(_ewiService, _logger, _udfManager, udfProcessorContext);

            // Collect connection managers defined at the main executable level
            // Only add references to connections actually used in the Data Flow; unused connections would cause error.
            CollectConnectionManagers(mainExecutable, executable, source.GetItemName());

            // Data Flow Pipeline: handle pipeline task definitions inside Executables
            if (executable.ExecutableType?.Value?.AsString() == "Microsoft.Pipeline" && executable.ObjectData.Count > 0)
            {
                // Inspect execution order without throwing to allow granular control
                var preExecutionOrder = _dagBuilder.GetExecutionOrderResult(executable);
                // The DAG is built even when the order check reports a cycle. The cycle check is
                // only enforced after the projection context is created.
                var transformationDag = _dagBuilder.BuildDag(executable);
                var executableRefIdValue = executable.RefId?.Value?.AsString() ?? NotAvailableOption;
                var pipelineContainerBuilder = reportsBuilderForFile.CreateBuilderForPipelineElement("Data Flow", executableRefIdValue);

                // Create rich projection context for Data Flow Pipeline conversion in the SSIS Orchestration Strategy
                var projectionContext = new SsisProjectionContext(
                    executable: executable,
                    dagPipeline: transformationDag,
                    ewiService: _ewiService,
                    etlAssessmentBuilderForPipelineContainer: pipelineContainerBuilder,
                    inputFileName: source.GetItemName())
                {
                    AllDefinitions = allDefinitions,
                    TransformedSqlCache = context.TransformedSqlCache,
                    ScopedPackageName = context.ScopedPackageName,
                    PackageExecutable = mainExecutable,
                };

                // This throw is caught by the per-executable handler in RunSync. That handler logs
                // the error and registers the data flow's components as Error in the assessment.
                if (!preExecutionOrder.IsAcyclic)
                {
                    throw new InvalidOperationException("The mapping contains cycles and cannot be processed");
                }

                var transformationPipeline = _transformationDagService.ProjectDag(
                    transformationDag,
                    projectionContext);

                // Register every FF Source's land-stage sentinel path so downstream FF Destinations
                // (which can be inside OR outside the ForEachLoop, and anywhere in iteration
                // order) consult the same path. Set here, once the whole pipeline is projected,
                // so the processing order between sources and destinations does not matter.
                RegisterBoundFlatFileSourceLandPaths(transformationPipeline, context);

                // The same projected transformation list feeds ingestion-source collection,
                // relational-object collection, landing promotion and run-value detection. All
                // four therefore see the same nodes.
                var singleTaskEligibleTransformations = transformationPipeline.Nodes.Select(node => node.Element).ToList();
                // Enumerator properties are passed only when the conditions in
                // GetBoundForEachFileProperties hold. Otherwise null is passed and ingestion
                // sources are collected without loop file properties.
                var forEachFileProperties = GetBoundForEachFileProperties(parentForEachFileContainer, singleTaskEligibleTransformations);
                ingestionSources.AddRange(SsisIngestionSourceCollector.Collect(singleTaskEligibleTransformations, forEachFileProperties));

                // Use Kahn algorithm for flow ordering on the transformation pipeline
                var executionOrder = DagUtils.ApplyKahnAlgorithm(transformationPipeline);

                // Get the component name from the executable
                var rawExecutableRefId = executable.RefId?.Value?.AsString() ?? "UNKNOWN_DATAFLOW";
                // The fallback "UNKNOWN_DATAFLOW" differs from NotAvailableOption used for
                // executableRefIdValue, so the name and the assessment key can differ when RefId
                // is missing.
                var dataFlowName = SsisNameUtilities.GetComponentNameWithoutPackage(rawExecutableRefId);

                var pipelineRelationalObjects = SsisRelationalObjectCollector.Collect(
                    singleTaskEligibleTransformations,
                    new SsisRelationalObjectCollectContext(
                        PackagePath: source.GetItemName(),
                        DataFlowName: dataFlowName,
                        ExecutableDtsId: projectionContext.ExecutableDtsid,
                        ConnectionManagerService: _connectionManagerService,
                        SourceDialect: _sqlProcessor.CurrentLanguageName));
                // Relational objects are added before promotion. Promotion then acts on the same
                // objects that go into the result.
                relationalObjects.AddRange(pipelineRelationalObjects);

                // Promote parked target landing tables to their consumers' generated landing
                // object before output generation, so models and sources agree on one
                // database.schema.table for the handoff.
                RelationalLandingPromotionApplicator.Apply(
                    singleTaskEligibleTransformations,
                    pipelineRelationalObjects,
                    _landingResolver);

                // Prepare context for data flow processing strategy
                var dataFlowContext = new DataFlowProcessingContext
                {
                    TransformationDag = transformationPipeline,
                    ExecutionOrder = executionOrder,
                    DataFlowName = dataFlowName,
                    ExecutableName = executableRefIdValue,
                    DbtProjectContext = dbtGenerationContext,
                    ReportsBuilder = pipelineContainerBuilder,
                    // The package's output sits in a folder of its file's name (the serializer's UseFileNameAsSubfolder).
                    PathInfo = new MigrationPathInfo(_etlReplatformPath, outputDir, source.GetItemName(), true),
                    DbtProjectName = _consolidateDbtProjects ? dataFlowName : SsisNameUtilities.DataFlowObjectName(context.ScopedPackageName, dataFlowName),
                    DecoratedSource = source,
                    FileSystemService = _fileSystemService,
                    ProjectionContext = projectionContext,
                    Logger = _logger,
                    PackageExecutable = mainExecutable,
                    ConsolidatedModelNames = context.ConsolidatedModelNames,
                    ParentForEachFileContainer = parentForEachFileContainer,
                    FullReplaceIndex = context.FullReplaceIndex,
                };

                // Delegate to the data flow processing strategy for complete conversion
                var processingResult = _dataFlowStrategy.ProcessDataFlow(dataFlowContext);

                // Issues are read after ProcessDataFlow, so they include what the strategy
                // registered on the pipeline builder.
                var executableIssues = GroupIssuesByCode(pipelineContainerBuilder.GetCollectedIssuesWithArgs());

                if (!string.IsNullOrWhiteSpace(processingResult.ForEachContainerRefId) &&
                    !string.IsNullOrWhiteSpace(processingResult.ForEachFileStagePath))
                {
                    // The key is the container ref id, so a later data flow in the same container
                    // overwrites the stage path recorded earlier.
                    context.ForEachFileStagePaths[processingResult.ForEachContainerRefId] = processingResult.ForEachFileStagePath;
                }

                // Handle results based on target type
                if (processingResult.IsSnowflakeScript &&
                    processingResult.SnowflakeScript != null)
                {
                    // MarkFlowFolded is called only for flows emitted as Snowflake scripts. dbt
                    // flows leave the index untouched.
                    context.FullReplaceIndex?.MarkFlowFolded(executableRefIdValue);

                    // Non-modelable target: collect the Snowflake SQL script + format registrations + synthetic variables
                    snowflakeScripts.Add(dataFlowName, processingResult.SnowflakeScript);
                    context.SnowflakeScriptDataFlows.Add(dataFlowName);
                    // Flows that emit a callable procedure get their own procedure unit;
                    // other flows remain inlined into the orchestrator output.
                    string recordedTargetPath;
                    // A callable-procedure flow becomes its own procedure unit and is recorded as
                    // "<procedure name>.sql". Any other flow is inlined and recorded under the
                    // orchestrator file.
                    if (processingResult.EmitsCallableProcedure)
                    {
                        // Compose and register the callable-procedure wrapper directly,
                        // with its pretty-printed form as the unit's script.
                        var procedureName = SsisNameUtilities.FormatDataFlowProcedureName(
                            SsisNameUtilities.DataFlowObjectName(
                                context.ScopedPackageName,
                                dataFlowName));
                        IReadOnlyList<ISqlStatement>? postStatements = null;
                        // An empty post-statement list is passed as null, so the builder treats it
                        // as "no additional statements".
                        if (processingResult.SnowflakePostStatements.Count > 0)
                        {
                            postStatements = processingResult.SnowflakePostStatements;
                        }
                        var procedureAst = EtlPipelineProcedureBuilder.BuildProcedure(
                            procedureName: procedureName,
                            compositorBody: processingResult.SnowflakeScript,
                            variableCatalog: allDefinitions,
                            procedureEmitter: _procedureEmitter,
                            logger: _logger,
                            extraStatements: postStatements);
                        var procedureScript = _prettyPrinterService.PrettyPrintCode(procedureAst);
                        context.DataFlowProcedureUnits.Add(new MappingProcedureSnowflakeUnit(
                            MappingProcedureName: procedureName,
                            EtlFileName: source.GetItemName(),
                            Script: procedureScript));
                        recordedTargetPath = procedureName + ".sql";
                    }
                    else
                    {
                        // SnowflakeScriptsByDataFlow.Add throws on a duplicate data-flow name, in
                        // the same way as the snowflakeScripts.Add above.
                        context.SnowflakeScriptsByDataFlow.Add(dataFlowName, processingResult.SnowflakeScript);
                        if (processingResult.SnowflakePostStatements.Count > 0)
                        {
                            context.SnowflakePostStatementsByDataFlow.Add(dataFlowName, processingResult.SnowflakePostStatements);
                        }
                        // Add For Each container refId to the list for later interposition in procedures order
                        if (!string.IsNullOrWhiteSpace(processingResult.CollapsedForEachContainerRefId))
                        {
                            // Collapsed container ids are kept so the orchestrator can place them
                            // in procedure order. Only inlined flows register them.
                            context.CollapsedForEachFileContainers.Add(processingResult.CollapsedForEachContainerRefId);
                        }
                        recordedTargetPath = EtlOrchestratorTargetPath.FromSourceFile(context.FileName);
                    }

                    fileFormatScripts.AddRange(processingResult.FileFormatScripts);
                    // Synthetic variables are appended to the shared definition list, so later
                    // data flows and the final result include them.
                    allDefinitions.AddRange(processingResult.SyntheticVariables);

                    // A data flow emitted as a callable procedure is recorded as a procedure;
                    // otherwise it is recorded as a task.
                    var targetObjectType = processingResult.EmitsCallableProcedure
                        ? "procedure"
                        : "task";

                    RecordExecutableOutput(
                        source.GetItemName(),
                        executableRefIdValue,
                        TargetFormat.Snowflake,
                        recordedTargetPath,
                        null,
                        executableIssues,
                        targetObjectType);
                }
                else if (processingResult.IsDbtProject &&
                         processingResult.DbtArtifacts != null)
                {
                    // In consolidated mode the bare data-flow name is the key. Otherwise the key
                    // is prefixed with the scoped package name, so separate projects from
                    // different packages do not collide.
                    var dataFlowPackagePath = dataFlowName;
                    if (!_consolidateDbtProjects)
                    {
                        dataFlowPackagePath = SsisNameUtilities.DataFlowObjectName(context.ScopedPackageName, dataFlowName);
                    }
                    // Dictionary.Add throws on a duplicate key, which reports this executable as
                    // failed.
                    dbtArtifacts.Add(dataFlowPackagePath, processingResult.DbtArtifacts);

                    // Collect the names of run-time values this Data Flow reads through its variable references.
                    var dataFlowRunValues = singleTaskEligibleTransformations
                        .SelectMany(transformation => transformation.VariableReferences)
                        .Select(reference => reference.ReferencedVariable)
                        .Where(variable => GetRunValueDataType(variable) != null)
                        .Select(variable => variable.Name)
                        .ToList();

                    if (dataFlowRunValues.Count > 0)
                    {
                        context.DataFlowsReadingRunValues.Add(dataFlowName);
                        context.RunValuesRead.UnionWith(dataFlowRunValues);
                    }

                    fileFormatScripts.AddRange(processingResult.FileFormatScripts);
                    allDefinitions.AddRange(processingResult.SyntheticVariables);

                    // Only the dbt branch sets this flag. A data flow emitted as a Snowflake
                    // script does not count as a generated dbt project.
                    dbtProjectGenerated = true;

                    var resultFolderName = dataFlowPackagePath;
                    if (_consolidateDbtProjects)
                    {
                        // In consolidated mode every data flow of the package is recorded against
                        // the single shared project folder instead of its own folder.
                        resultFolderName = ConsolidatedDbtProjectNaming.ProjectFolderName(
                            ConsolidatedProjectPackageName(
                                source.GetItemName(),
                                context.ScopedPackageName));
                    }

                    RecordExecutableOutput(
                        source.GetItemName(),
                        executableRefIdValue,
                        TargetFormat.Dbt,
                        ComposeDbtProjectFolderPath(resultFolderName),
                        dataFlowName,
                        executableIssues);
                }

                // Non-pipeline executables, and pipelines with no object data, fall through and
                // produce no output in this method.
                return;
            }
        }

        private string ConsolidatedProjectPackageName(string packagePath, string? scopedPackageName)
        {
            // Without a scoped name, the package file name without its extension is used. For
            // example, "Load.dtsx" becomes "Load".
            if (scopedPackageName == null)
            {
                return _fileSystemService.GetFileNameWithoutExtension(packagePath);
            }

            return SsisNameUtilities.ObjectPackageName(scopedPackageName);
        }

        /// <summary>
        /// Maps every executable ref ID in a package to its nearest enclosing
        /// Foreach File container. The map includes both containers and leaf executables,
        /// so the parent lookup for each executable is a single dictionary access.
        /// </summary>
        private static Dictionary<string, DtsxControlFlowExecutable> BuildParentForEachFileContainerMap(
            Sequence<DtsxControlFlowExecutable> executables)
        {
            // Ordinal comparison matches the ordinal StartsWith used below, so ref ids that differ
            // only in case stay distinct keys.
            var map = new Dictionary<string, DtsxControlFlowExecutable>(StringComparer.Ordinal);
            var allExecutables = DtsxExecutableWalker.WalkAll(executables).ToList();
            var fileContainers = allExecutables
                .Where(executable => executable.ForEachEnumerator.Any(enumerator =>
                    string.Equals(enumerator.CreationName.Value.AsString(), "Microsoft.ForEachFileEnumerator", StringComparison.Ordinal)))
                .ToList();

            foreach (var executable in allExecutables)
            {
                var executableRefId = executable.RefId.Value.AsString();
                // The trailing backslash makes this an exact path-segment match. For example,
                // "Package\Loop" matches "Package\Loop\Task" but not "Package\Loop2\Task". Sorting
                // by ref id length, longest first, picks the nearest enclosing container when
                // Foreach File containers are nested. A container's own ref id never starts with
                // its own ref id plus "\\", so a container maps to an outer container, never to
                // itself.
                var parent = fileContainers
                    .Where(container => executableRefId.StartsWith(container.RefId.Value.AsString() + "\\", StringComparison.Ordinal))
                    .OrderByDescending(container => container.RefId.Value.AsString().Length)
                    .FirstOrDefault();
                // Executables with no enclosing Foreach File container get no entry. The caller's
                // TryGetValue then yields null for them.
                if (parent != null)
                {
                    map[executableRefId] = parent;
                }
            }

            return map;
        }

        /// <summary>
        /// Registers each land-bound flat-file source's stage file path in the
        /// shared <see cref="SsisOrchestrationConversionContext.BoundFlatFileSourceLandPaths"/>
        /// map, keyed by the source's normalized folder path. It runs after the whole
        /// pipeline is projected, so it does not depend on the order in which the
        /// downstream FF Destinations are processed.
        /// </summary>
        private static void RegisterBoundFlatFileSourceLandPaths(
            DagPipeline<Transformation> transformationDag,
            SsisOrchestrationConversionContext context)
        {
            foreach (var source in transformationDag.Nodes
                .Select(node => node.Element)
                .OfType<FlatFileSourceTransformation>()
                .Where(SsisFlatFileStageRead.HasBoundLandStage))
            {
                var normalizedSourceFolder = SsisForEachFileEnumeratorUtils.NormalizeFolderPath(
                    source.ConnectionString);
                // Sources whose folder path normalizes to blank are skipped, so no entry is stored
                // under an empty key.
                if (string.IsNullOrWhiteSpace(normalizedSourceFolder))
                {
                    continue;
                }

                // Sources that share a normalized folder overwrite each other, so the last one
                // processed wins.
                context.BoundFlatFileSourceLandPaths[normalizedSourceFolder] =
                    FlatFileStageHelper.BuildSsisBoundLandStageFilePath(source.LandPackageName,
                        source.ConnectionString,
                        source.ConnectionManagerName,
                        source.IsProjectLevelConnection,
                        source.ConnectionManagerDtsId,
                        source.ProjectScope);
            }
        }

        private static FileEnumeratorProperties? GetBoundForEachFileProperties(
            DtsxControlFlowExecutable? parentForEachFileContainer,
            IReadOnlyList<Transformation> transformations)
        {
            // File enumerator properties are only extracted when there is a parent Foreach File
            // container with readable options and exactly one bound flat-file source.
            if (!(parentForEachFileContainer != null
                  && FlatFileDirectCopyPlan.TryGetForEachFileOptions(parentForEachFileContainer,
                      out _, out _, out _, out _, out _)
                  && transformations.OfType<FlatFileSourceTransformation>()
                      .Count(SsisFlatFileStageRead.HasBoundLandStage) == 1
                  && !string.IsNullOrWhiteSpace(parentForEachFileContainer.RefId.Value.AsString())))
            {
                return null;
            }

            return SsisForEachFileEnumeratorContainerConfigurator.ExtractFileEnumeratorProperties(parentForEachFileContainer);
        }

        /// <summary>
        /// Registers error entries in the file-level assessment builder for an executable whose
        /// processing failed. When the executable holds a Data Flow pipeline, each of its
        /// components and paths is registered against a pipeline builder; otherwise, or when
        /// the pipeline cannot be enumerated, a single Control Flow entry is registered.
        /// </summary>
        private void RegisterFailedExecutableElements(
            DtsxControlFlowExecutable executable,
            string execRef,
            string execType,
            IEtlAssessmentBuilderForFile reportsBuilderForFile)
        {
            try
            {
                // Only the first ObjectData entry is inspected as the pipeline.
                if (executable.ObjectData.Count >= 1 &&
                    executable.ObjectData[0] is DtsxPipeline pipeline)
                {
                    var pipelineContainerBuilder = reportsBuilderForFile.CreateBuilderForPipelineElement("Data Flow", execRef);
                    foreach (var component in pipeline.Components.Components)
                    {
                        var componentRef = component.RefId.Value?.Value.AsString() ?? "unknown";
                        var componentType = "unknown";
                        try
                        {
                            // GetDescriptiveElementSubtype may throw on a malformed component.
                            // "unknown" then stands in, so the remaining components are still
                            // registered.
                            componentType = component.GetDescriptiveElementSubtype();
                        }
                        catch
                        {
                            // Fallback already set above.
                        }
                        pipelineContainerBuilder.RegisterSubtype(componentRef, componentType);
                        pipelineContainerBuilder.RegisterStatus(componentRef, Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting.EtlReplatformStatus.Error);
                        pipelineContainerBuilder.RegisterEwi(componentRef, IssueName.SSISPackageComponentDidNotTranslate);
                    }
                    if (pipeline.Paths.Value?.Paths is not null)
                    {
                        foreach (var path in pipeline.Paths.Value.Paths)
                        {
                            var pathRef = path.RefId.Value?.AsString() ?? "unknown";
                            pipelineContainerBuilder.RegisterSubtype(pathRef, "Path");
                            pipelineContainerBuilder.RegisterStatus(pathRef, Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting.EtlReplatformStatus.Error);
                        }
                    }
                    // Pending entries must be flushed before returning, or the per-component
                    // registrations above are not committed.
                    pipelineContainerBuilder.RegisterPendingEntries();
                    return;
                }
            }
            catch (Exception pipeline_ex)
            {
                // If enumeration fails, the method falls through to the single Control Flow entry,
                // so the executable is still reported.
                _logger.LogError(pipeline_ex, "Could not enumerate inner components for failed executable '{ExecRef}', registering as single entry", execRef);
            }

            // This is reached for non-pipeline executables and when pipeline enumeration threw.
            reportsBuilderForFile.RegisterReplatformEntry(
                "Control Flow",
                execRef,
                execType,
                Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting.EtlReplatformStatus.Error,
                [IssueName.SSISPackageComponentDidNotTranslate],
                "N/A",
                "");
        }

        /// <summary>
        /// Generates instrumentation artifacts for the SSIS package.
        /// </summary>
        /// <param name="source">The source file being processed</param>
        /// <param name="outputDir">Output directory for the instrumentation artifacts</param>
        private void GenerateInstrumentation(AstSource source, string outputDir)
        {
            try
            {
                _dtsxInstrumentationService.Value.DoInstrumentation(source, _etlReplatformPath, outputDir);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, $"Error occurred during instrumentation of {source.GetItemName()}");
            }
        }

        /// <summary>
        /// Collects connection managers defined at the main executable level for potential use in Data Flow references.
        /// SSIS allows connection managers to be defined either at the package level or individual executable level.
        /// This method specifically handles connections local to the Data Flow.
        /// </summary>
        /// <param name="mainExecutable">The main DTSX executable (package root) containing connection managers</param>
        /// <param name="controlFlowExecutable">The control flow executable to potentially add to connection set</param>
        /// <param name="fileName">The name of the file being processed (for scoping)</param>
        private void CollectConnectionManagers(DtsxExecutable mainExecutable, DtsxControlFlowExecutable controlFlowExecutable, string fileName)
        {
            try
            {
                var connectionManagers = mainExecutable.ConnectionManagers;

                // The warning is also logged when the executable has no DTSID, not only when the
                // package has no connection managers.
                if (connectionManagers.Count > 0 && controlFlowExecutable.DTSID.HasValue)
                {
                    foreach (var connMgr in connectionManagers)
                    {
                        if (controlFlowExecutable.DTSID.HasValue)
                        {
                            // A DTSID holder without an inner value yields an empty executable id,
                            // and the keys are still built from that empty id.
                            var executableId = controlFlowExecutable.DTSID.Value?.Value.AsString() ?? string.Empty;

                            var dtsId = connMgr.DTSID.Value.AsString();
                            var refId = connMgr.RefId.Value?.Value.AsString();

                            // Generate and add composite key for DTS ID
                            var dtsIdCompositeKey = GetDtsIdCompositeKey(executableId, connMgr);
                            // Every manager is registered under four keys: executable-scoped and
                            // package-scoped, each by DTSID and by RefId. Lookups then succeed by
                            // either identifier with or without file context. Add results are
                            // discarded, so a key that is already present is not an error.
                            _ = _connectionManagerService.TryAddConnectionManager(dtsIdCompositeKey, connMgr);

                            // Generate and add composite key for RefId (which usually maps to Name)
                            var refIdCompositeKey = GetRefIdComGetCompositeKey(executableId, connMgr);
                            _ = _connectionManagerService.TryAddConnectionManager(refIdCompositeKey, connMgr);

                            // Also add file-scoped keys that don't require package level context everytime
                            _ = _connectionManagerService.TryAddConnectionManager(
                                SsisConnectionManagerKeys.PackageScoped(fileName, executableId, dtsId), connMgr);
                            _ = _connectionManagerService.TryAddConnectionManager(
                                SsisConnectionManagerKeys.PackageScoped(fileName, executableId, refId), connMgr);
                        }
                    }
                }
                else
                {
                    _logger.LogWarning("No local connection managers found in file: {FileName}.", fileName);
                }
            }
            catch (Exception ex)
            {
                // Any failure here is logged and swallowed. The data flow is then processed with
                // whatever managers were already registered.
                _logger.LogError(ex, "Error collecting connection managers for file: {FileName}", fileName);
            }
        }

        /// <summary>
        /// Gets the executable-scoped composite key for a connection manager based on its RefId.
        /// </summary>
        /// <param name="executableId">The executable identifier owning the connection manager.</param>
        /// <param name="connectionManager">The connection manager instance</param>
        /// <returns>The composite key string</returns>
        private static string GetRefIdComGetCompositeKey(string executableId, DtsxExecutableConnectionManager connectionManager)
            => SsisConnectionManagerKeys.ExecutableScoped(executableId, connectionManager.RefId.Value?.Value.AsString());

        /// <summary>
        /// Gets the executable-scoped composite key for a connection manager based on its DTSID.
        /// </summary>
        /// <param name="executableId">The executable identifier owning the connection manager.</param>
        /// <param name="connectionManager">The connection manager instance</param>
        /// <returns>The composite key string</returns>
        private static string GetDtsIdCompositeKey(string executableId, DtsxExecutableConnectionManager connectionManager)
            => SsisConnectionManagerKeys.ExecutableScoped(executableId, connectionManager.DTSID.Value.AsString());

        /// <summary>
        /// Records one executable-to-output mapping into the shared
        /// <see cref="ISsisExecutableOutputTracker"/>.
        /// No-op when no recorder is wired in or when the executable ref is empty.
        /// </summary>
        /// <param name="packageFilePath">Source file name being converted.</param>
        /// <param name="executableRefId">SSIS executable ref id whose output is being recorded.</param>
        /// <param name="targetFormat">Output target format (dbt project or Snowflake script).</param>
        /// <param name="targetPath">Output path for the executable.</param>
        /// <param name="modelName">Relation name for dbt projects; null otherwise.</param>
        /// <param name="issues">Collected assessment issues grouped by EWI code for this executable. Null or empty when none.</param>
        /// <param name="targetObjectType">Granular tier qualifier ("procedure" or "task"), or null.</param>
        private void RecordExecutableOutput(
            string packageFilePath,
            string executableRefId,
            TargetFormat targetFormat,
            string targetPath,
            string? modelName,
            IReadOnlyList<SsisExecutableIssue>? issues = null,
            string? targetObjectType = null)
        {
            // Without a tracker, or with an empty ref id, nothing is recorded, because the tracker
            // is keyed by ref id.
            if (_executableOutputTracker is null || string.IsNullOrEmpty(executableRefId))
            {
                return;
            }
            _executableOutputTracker.Record(
                packageFilePath,
                executableRefId,
                new SsisExecutableConversionRecord(
                    targetFormat,
                    targetPath,
                    modelName,
                    issues ?? [],
                    targetObjectType));
        }

        /// <summary>
        /// Records the orchestrator target and grouped issues for every component assessed by
        /// the given control-flow assessment builder. Called for each task recorded during
        /// orchestration conversion.
        /// </summary>
        private void RecordControlFlowTaskTargets(
            string packageFilePath,
            IEtlAssessmentBuilderForPipelineContainer assessmentBuilder,
            EtlOrchestrationTargetOutput orchestrationOutput,
            string orchestratorFileName)
        {
            if (_executableOutputTracker is null || assessmentBuilder is null)
            {
                return;
            }

            // Any output other than StoredProcedure is recorded as "task".
            var targetObjectType = orchestrationOutput == EtlOrchestrationTargetOutput.StoredProcedure
                ? "procedure"
                : "task";

            var issuesByComponent = assessmentBuilder.GetCollectedIssuesByComponent();

            foreach (var executableRefId in assessmentBuilder.GetAssessedComponents())
            {
                // Components assessed with an empty id cannot be keyed in the tracker and are
                // skipped.
                if (string.IsNullOrEmpty(executableRefId))
                {
                    continue;
                }

                // A component with no collected issues is recorded with an empty issue list rather
                // than skipped.
                var executableIssues = issuesByComponent.TryGetValue(executableRefId, out var raw)
                    ? GroupIssuesByCode(raw)
                    : [];

                MergeControlFlowTargetOutput(
                    packageFilePath,
                    executableRefId,
                    orchestratorFileName,
                    executableIssues,
                    targetObjectType);
            }
        }

        /// <summary>
        /// Merges the orchestrator file path into a control-flow task executable's
        /// Snowflake output record.
        /// </summary>
        /// <param name="packageFilePath">Source file name being converted.</param>
        /// <param name="executableRefId">SSIS executable ref id.</param>
        /// <param name="targetPath">Orchestrator file path to add to the executable's output.</param>
        /// <param name="issues">Collected assessment issues grouped by EWI code for the executable.</param>
        /// <param name="targetObjectType">Granular tier qualifier ("procedure" or "task").</param>
        private void MergeControlFlowTargetOutput(
            string packageFilePath,
            string executableRefId,
            string targetPath,
            IReadOnlyList<SsisExecutableIssue> issues,
            string? targetObjectType)
        {
            if (_executableOutputTracker is null || string.IsNullOrEmpty(executableRefId))
            {
                return;
            }
            // MergeOrchestrationTarget is used here rather than Record, because the executable may
            // already hold a record from the data-flow pass.
            _executableOutputTracker.MergeOrchestrationTarget(
                packageFilePath,
                executableRefId,
                new SsisExecutableConversionRecord(
                    TargetFormat.Snowflake,
                    targetPath,
                    null,
                    issues,
                    targetObjectType));
        }

        /// <summary>
        /// Groups a component's raw EWI registration arguments by EWI code, producing one
        /// <see cref="SsisExecutableIssue"/> per distinct code carrying that code's severity
        /// and count. Issues without a code are skipped.
        /// </summary>
        private IReadOnlyList<SsisExecutableIssue> GroupIssuesByCode(
            IEnumerable<(IssueName Issue, object?[]? Args)> raw)
        {
            // Without the EWI information service no codes can be resolved, so every executable is
            // recorded with no issues.
            if (_ewiInformationService is null || raw is null)
            {
                return [];
            }
            // Issues that map to the same code collapse into one entry, and the severity comes
            // from the first issue in that group. For example, three registrations of one issue
            // plus one of another with the same code give a single entry with a count of 4.
            return [.. raw
                .GroupBy(i => _ewiInformationService.GetCode(i.Issue))
                .Where(g => !string.IsNullOrEmpty(g.Key))
                .Select(g => new SsisExecutableIssue(
                    g.Key,
                    _ewiInformationService.GetSeverity(g.First().Issue),
                    g.Count()))];
        }

        /// <summary>
        /// Turns a project name into a dbt project folder path by appending a directory
        /// separator when the name does not already end with one.
        /// </summary>
        /// <param name="executableName">Original executable / package name.</param>
        /// <returns>DBT project folder path.</returns>
        private static string ComposeDbtProjectFolderPath(string executableName)
        {
            // A name that already ends with either separator is returned unchanged, so no doubled
            // separator is added.
            if (executableName.EndsWith(Path.DirectorySeparatorChar) || executableName.EndsWith(Path.AltDirectorySeparatorChar))
            {
                return executableName; // Already directory style
            }
            // The forward-slash separator is always appended. For example, "Pkg_DF" becomes
            // "Pkg_DF/".
            return executableName + Path.AltDirectorySeparatorChar;
        }

        /// <summary>
        /// Scans expression-defined variable values and converts only those identified
        /// as T-SQL. SQL server variables often contain embedded T-SQL and require conversion to Snowflake SQL.
        /// </summary>
        private void ConvertExpressionVariableSqlValues(List<EtlVariableDefinition> allDefinitions)
        {
            foreach (var definition in allDefinitions)
            {
                // Only expression-based variables whose value is a string are considered.
                // Literal-valued variables are never rewritten.
                if (!definition.HasExpression || definition.Value is not string rawValue)
                {
                    continue;
                }

                // Leading whitespace is trimmed only for the prefix test. The untrimmed raw value
                // is what gets converted.
                var trimmed = rawValue.TrimStart();
                // This is a case-insensitive prefix test against SqlStatementPrefixes. Values that
                // match none of them, such as file paths or literals, are left as they are.
                if (!SqlStatementPrefixes.Any(prefix =>
                        trimmed.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }

                try
                {
                    var (astBuilder, conversionIssues) =
                        _sqlProcessor.TransformOutputOnlySqlQuery(rawValue, VariableValueSqlFileName);

                    // Conversion issues are only logged. The converted text still replaces the
                    // value.
                    foreach (var (issueName, _) in conversionIssues)
                    {
                        _logger.LogWarning(
                            "T-SQL conversion issue in expression variable '{Name}': {Issue}",
                            definition.Name, issueName);
                    }

                    // The value is replaced in place on the shared definition object, so every
                    // later consumer sees the Snowflake text.
                    definition.Value = SqlPlaceholderUtils.AstToString(astBuilder);
                }
                catch (Exception ex)
                {
                    // On failure the original T-SQL value is kept, and the package conversion
                    // continues.
                    _logger.LogWarning(
                        "Failed to convert T-SQL in expression variable '{Name}': {Error}",
                        definition.Name, ex.Message);
                }
            }
        }
    }
}
