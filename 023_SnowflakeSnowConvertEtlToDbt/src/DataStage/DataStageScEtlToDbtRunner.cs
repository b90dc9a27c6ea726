/*
 * Converts one parsed DataStage export file into Snowflake output. Sequence jobs become
 * orchestration units, and the remaining jobs that have stage links become dbt projects or
 * Snowflake Scripting procedures. RunSync reports the file's non-job elements and, when enabled,
 * allocates a consolidation scope. It then merges the file's parameter sets with the project-level
 * ones, runs ProcessSequenceJobs before ProcessParallelJobs, and hands every result to the output
 * serializer. Consolidation and shared-container state are held in fields, so they carry over
 * between RunSync calls on the same instance. A job that fails is logged and reported as not
 * converted, and the other jobs still run.
 */
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Common;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;
using Snowflake.SnowConvert.EtlToDbt.DataStage.DataFlowStrategy;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Reporting;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Services;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage
{
    /// <summary>
    /// Exported through MEF under the contract name IBM_DATASTAGE as an IScEtlToDbtRunner, so it is
    /// looked up by that name rather than by type alone.
    /// </summary>
    [Export("IBM_DATASTAGE", typeof(IScEtlToDbtRunner))]
    public class DataStageScEtlToDbtRunner : BaseRunner, IScEtlToDbtRunner
    {
        private IDagBuilder<DsxJob, StageInfo> _dagBuilder;
        private readonly IEtlEwiService _ewiService;
        private readonly ILogger _logger;
        private readonly IDagProjectorService<StageInfo, Transformation, DsxProjectorContext> _transformationDagService;
        private readonly UdfManager _udfManager;
        private readonly IEtlConversionOutputSerializer _etlConversionOutputSerializer;
        private readonly IEtlAssessmentReportsService _replatformReports;
        private readonly IEtlIrToDbtTranslator _etlIrToDbtTranslator;
        private readonly IFileSystemService _fileSystemService;
        private readonly IDsxDataFlowStrategy _dataFlowStrategy;
        private readonly IEtlOrchestrationConverter<DsxOrchestrationJobWrapper, DsxOrchestrationConversionContext> _orchestrationConverter;
        private readonly IDsxTopLevelElementReporterRegistry _topLevelElementReporters;
        private readonly IDsxVariableDefinitionExtractionService _variableDefinitionService;
        private readonly bool _consolidateDbtProjects;
        private readonly bool _toSnowflakeScripting;
        private readonly IDataStageConversionOutputRecorder _conversionOutputRecorder;
        private readonly IDsxProjectParameterSetRegistry _projectParameterSets;
        private readonly ISfCreateProcedureEmitter _procedureEmitter;
        private readonly IPrettyPrinterService _prettyPrinterService;

        /// <summary>
        /// MEF supplies every argument. The reports service is the one exported as
        /// DATASTAGE_REPORTS_SERVICE. The data-flow strategy and both migration flags are read once
        /// here, so later changes in those services are not seen by this runner.
        /// </summary>
        [ImportingConstructor]
        protected DataStageScEtlToDbtRunner(
            IMigrationDataService migrationDataService,
            IDagBuilder<DsxJob, StageInfo> dagBuilder,
            IDagProjectorService<StageInfo, Transformation, DsxProjectorContext> transformationDagService,
            IEtlEwiService ewiService,
            ILogger logger,
            IEtlConversionOutputSerializer etlConversionOutputSerializer,
            UdfManager udfManager,
            IEtlIrToDbtTranslator etlIrToDbtTranslator,
            [Import("DATASTAGE_REPORTS_SERVICE")] IEtlAssessmentReportsService replatformReports,
            DsxDataFlowStrategyFactory dataFlowStrategyFactory,
            IEtlOrchestrationConverter<DsxOrchestrationJobWrapper, DsxOrchestrationConversionContext>
                orchestrationConverter,
            IDsxTopLevelElementReporterRegistry topLevelElementReporters,
            IDsxVariableDefinitionExtractionService variableDefinitionService,
            IFileSystemService fileSystemService,
            IDataStageConversionOutputRecorder conversionOutputRecorder,
            IDsxProjectParameterSetRegistry projectParameterSets,
            ISfCreateProcedureEmitter procedureEmitter,
            IPrettyPrinterService prettyPrinterService)
            : base(migrationDataService.EtlInputPath, fileSystemService)
        {
            _conversionOutputRecorder = conversionOutputRecorder;
            _projectParameterSets = projectParameterSets;
            _procedureEmitter = procedureEmitter;
            _prettyPrinterService = prettyPrinterService;
            _etlConversionOutputSerializer = etlConversionOutputSerializer;
            _logger = logger;
            _etlIrToDbtTranslator = etlIrToDbtTranslator;
            _dagBuilder = dagBuilder;
            _transformationDagService = transformationDagService;
            _ewiService = ewiService;
            _replatformReports = replatformReports;
            _udfManager = udfManager;
            _fileSystemService = fileSystemService;
            _dataFlowStrategy = dataFlowStrategyFactory.Strategy;
            _orchestrationConverter = orchestrationConverter;
            _topLevelElementReporters = topLevelElementReporters;
            _variableDefinitionService = variableDefinitionService;
            _consolidateDbtProjects = migrationDataService.ConsolidateDbtProjects;
            _toSnowflakeScripting = migrationDataService.DataStageToSnowflakeScripting;
        }

        /// <summary>
        /// These live for the runner's lifetime, not for one RunSync call, so allocations and
        /// shared-container claims made for earlier files affect later ones.
        /// </summary>
        private readonly DataStageConsolidationState _consolidationState = new();
        private readonly DataStageSharedContainerDeclarationState _sharedContainerDeclarations = new();

        /// <summary>
        /// The source must be a DsxSource, since the cast throws otherwise. Sequence jobs are
        /// converted before the other jobs. Their collected issues are recorded only when the file
        /// has at least one sequence job.
        /// </summary>
        public void RunSync(AstSource source, string outputDir)
        {
            var dsxSource = (DsxSource)source;
            var jobs = dsxSource.Unit.TopLevelElements.OfType<DsxJob>().ToList();
            var paths = new MigrationPathInfo(EtlReplatformPath, outputDir, null, _toSnowflakeScripting);
            var reportsBuilderForFile = _replatformReports.CreateForFile(source.GetItemName(), EtlTechnology.DataStage);

            var projectId = DsxProjectIdResolver.Resolve(dsxSource);
            var characterSet = DsxCharacterSetResolver.Resolve(dsxSource);

            // Every top-level element except jobs is reported. A shared container is reported only
            // the first time its project and identifier are claimed; every other element is
            // reported once per file.
            _topLevelElementReporters.ReportAll(
                dsxSource.Unit.TopLevelElements.Where(element =>
                    element is not DsxJob && IsFirstDeclaration(element, projectId, source.GetItemName())),
                projectId, reportsBuilderForFile);

            DataStageConsolidationScope? consolidationScope = null;

            // Consolidation is skipped when targeting Snowflake Scripting. The scope then stays
            // null, and every job keeps its own identifier as its name.
            if (_consolidateDbtProjects && !_toSnowflakeScripting)
            {
                var fileName = _fileSystemService.GetFileNameWithoutExtension(source.GetItemName());
                var dataflowJobsWithNames = GetDataflowJobs(jobs)
                    .Select(job => (job, GetJobIdentifier(job)));

                consolidationScope = _consolidationState.Allocate(
                    projectId,
                    fileName,
                    source.GetItemName(),
                    dataflowJobsWithNames,
                    Path.GetDirectoryName(GetRelativeFilePath(source)));
            }

            // The file's own parameter sets are merged with the ones registered for the project.
            // Both sequence and dataflow processing then read this one snapshot.
            var parameterSetRegistry = DsxJobParameterResolver.BuildParameterSetRegistry(dsxSource.Unit.TopLevelElements);
            var projectParameterSetSnapshot =
                _projectParameterSets.GetMergedWith(source.GetItemName(), parameterSetRegistry);
            var issuesByElement = new Dictionary<string, IReadOnlyList<(IssueName, object[])>>(StringComparer.Ordinal);
            // Filled by the orchestration converter's callback inside ProcessSequenceJobs, so it
            // holds entries only after that call returns.
            var sequenceOrchestrationUnits = ProcessSequenceJobs(
                jobs, source, paths, reportsBuilderForFile, consolidationScope, projectParameterSetSnapshot,
                issuesByElement);

            if (jobs.Any(IsSequenceJob))
            {
                _conversionOutputRecorder.RecordSequenceJob(
                    GetRelativeFilePath(source), GetTaskGraphFilePath(source), issuesByElement);
            }

            var (dbtProjects, pipelineOrchestrationPlaceholders, jobVariableDefinitions, allFileFormatScripts) =
                ProcessParallelJobs(
                    jobs, source, outputDir, projectId, characterSet, reportsBuilderForFile, consolidationScope,
                    projectParameterSetSnapshot);

            string? primaryDbtProjectName = null;
            string? dbtProjectParentFolder = null;

            // A consolidated file whose project resolved to NO_PROJECT still uses the scope for
            // job names, but gets no primary project name or parent folder.
            if (consolidationScope is not null && !string.Equals(projectId, "NO_PROJECT", StringComparison.Ordinal))
            {
                primaryDbtProjectName = consolidationScope.ProjectName;
                dbtProjectParentFolder = consolidationScope.ProjectParentFolder;
            }

            // Variable definitions go in twice: flattened across all jobs and keyed by job name.
            // Sequence units come ahead of the procedure units from dataflow jobs.
            var conversionResult = new EtlConversionResult(
                dbtProjects,
                sequenceOrchestrationUnits.Concat(pipelineOrchestrationPlaceholders).ToList(),
                jobVariableDefinitions.Values.SelectMany(definitions => definitions),
                new HashSet<string>(),
                _udfManager,
                allFileFormatScripts,
                null,
                jobVariableDefinitions,
                Technology: EtlTechnology.DataStage,
                DbtProjectName: primaryDbtProjectName)
                { DbtProjectParentFolder = dbtProjectParentFolder };

            var conversionSettings = new EtlConversionOutputSettings(
                outputDir, source.GetItemName(), EtlReplatformPath, _toSnowflakeScripting);

            // A false result from the serializer is turned into an exception, so a partly written
            // output fails the whole file instead of passing silently.
            if (!_etlConversionOutputSerializer.SerializeOutput(conversionResult, conversionSettings))
            {
                throw new InvalidOperationException(
                    $"The conversion output of DataStage file '{source.GetItemName()}' was not fully written.");
            }
        }

        /// <summary>
        /// Builds parameter plans for the sequence jobs and then converts them. Each converter
        /// callback copies that builder's issues into issuesByElement, and a later component with
        /// the same key replaces the earlier entry.
        /// </summary>
        private IEnumerable<ISnowflakeEtlOrchestrationUnit> ProcessSequenceJobs(
            IEnumerable<DsxJob> jobs,
            AstSource source,
            MigrationPathInfo paths,
            IEtlAssessmentBuilderForFile reportsBuilderForFile,
            DataStageConsolidationScope? consolidationScope,
            DsxMergedParameterSetSnapshot parameterSets,
            IDictionary<string, IReadOnlyList<(IssueName, object[])>> issuesByElement)
        {
            var sequenceJobs = jobs.Where(IsSequenceJob);
            var sequenceJobWrappers = sequenceJobs.Select(job => new DsxOrchestrationJobWrapper(job));
            // The plans use the job keys of this file's dataflow jobs together with those already
            // known from other files.
            var parameterPlans = DsxSequenceParameterSetDefinitionBuilder.BuildPlans(
                jobs.Where(IsSequenceJob), CollectJobKeys(jobs, parameterSets), parameterSets.Sets);

            var orchestrationContext = new DsxOrchestrationConversionContext(
                source.GetItemName(),
                paths,
                reportsBuilderForFile,
                source.GetItemName(),
                _fileSystemService,
                source,
                consolidationScope)
            {
                ParameterPlans = parameterPlans,
                AllDefinitions = parameterPlans.SelectMany(plan => plan.Definitions).ToList()
            };

            // ToList materialises the units here, so the conversion and its callbacks have
            // finished before RunSync reads issuesByElement.
            return _orchestrationConverter.ConvertOrchestrators(
                sequenceJobWrappers,
                orchestrationContext,
                (_, builder) =>
                {
                    foreach (var entry in builder.GetCollectedIssuesByComponent())
                    {
                        issuesByElement[entry.Key] = entry.Value;
                    }
                }).ToList();
        }

        /// <summary>
        /// Starts from the keys recorded for jobs in other files, then overwrites or adds this
        /// file's dataflow jobs. A job name found in both keeps this file's keys.
        /// </summary>
        private static Dictionary<string, IReadOnlyList<string>> CollectJobKeys(
            IEnumerable<DsxJob> jobs, DsxMergedParameterSetSnapshot parameterSets)
        {
            var jobKeys = new Dictionary<string, IReadOnlyList<string>>(
                parameterSets.OtherFilesJobKeys, StringComparer.Ordinal);

            foreach (var (jobName, usedKeys) in DsxParameterSetUsageScanner.FindUsedKeysByJob(
                GetDataflowJobs(jobs), parameterSets.Sets))
            {
                jobKeys[jobName] = usedKeys;
            }

            return jobKeys;
        }

        /// <summary>
        /// Converts each dataflow job on its own and gathers four results. The results are dbt
        /// projects keyed by job name, procedure units, variable definitions per job and
        /// file-format scripts. Failures are contained per job.
        /// </summary>
        private (
            Dictionary<string, EtlDbtProjectContents> DbtProjects,
            List<ISnowflakeEtlOrchestrationUnit> PipelineOrchestrationPlaceholders,
            Dictionary<string, IEnumerable<EtlVariableDefinition>> JobVariableDefinitions,
            List<string> AllFileFormatScripts)
            ProcessParallelJobs(
                IEnumerable<DsxJob> jobs,
                AstSource source,
                string outputDir,
                string projectId,
                string characterSet,
                IEtlAssessmentBuilderForFile reportsBuilderForFile,
                DataStageConsolidationScope? consolidationScope,
                DsxMergedParameterSetSnapshot merged)
        {
            var dbtProjects = new Dictionary<string, EtlDbtProjectContents>();
            var pipelinePlaceholders = new List<ISnowflakeEtlOrchestrationUnit>();
            var jobVariableDefinitions = new Dictionary<string, IEnumerable<EtlVariableDefinition>>();
            var allFileFormatScripts = new List<string>();
            // The UDF context and the dbt generation context are shared by all jobs of the file,
            // not rebuilt per job.
            var udfProcessorContext = new EtlUdfProcessorContext(_udfManager!);
            var dbtProjectContext = new DbtProjectGenerationContext(_ewiService, _logger, _udfManager!, udfProcessorContext);
            // The reports builder must be a DsxEtlAssesmentBuilderForFile, because the cast throws
            // before any job runs otherwise.
            var dsReportsBuilderForFile = (DsxEtlAssesmentBuilderForFile)reportsBuilderForFile;
            var parameterSetRegistry = merged.Sets;
            var conflictingSetNames = merged.ConflictingNames;
            // The data-set registry is built from every job in the file, sequence jobs included,
            // so any job can look up data sets declared in another.
            var dataSetRegistry = DsxDataSetRegistry.Build(jobs, parameterSetRegistry);

            foreach (var job in GetDataflowJobs(jobs))
            {
                // Without consolidation the name is the job's Identifier. With consolidation the
                // scope picks the name, which is also the key in dbtProjects and
                // jobVariableDefinitions.
                var jobName = GetJobIdentifier(job);
                if (consolidationScope is not null)
                {
                    jobName = consolidationScope.GetJobName(job);
                }

                try
                {
                    var dag = _dagBuilder.BuildDag(job);
                    // The sorted stage DAG is used only for its IsAcyclic flag. The projector gets
                    // the unsorted dag.
                    var dagSorted = DagUtils.ApplyKahnAlgorithm(dag);
                    var category = DsxCategoryResolver.Resolve(job);
                    var builderForContainer =
                        dsReportsBuilderForFile.CreateBuilderForDataStageJob(category, job, projectId);
                    var dsxProjectorContext = new DsxProjectorContext(
                        _ewiService, builderForContainer, source, job, projectId, characterSet,
                        parameterSetRegistry, dataSetRegistry);

                    // The cycle check throws into the catch below, so a cyclic job is logged and
                    // reported as not converted.
                    if (!dagSorted.IsAcyclic)
                    {
                        throw new InvalidOperationException($"The job: {jobName} contains cycles and cannot be processed");
                    }

                    var transformationDag = _transformationDagService.ProjectDag(dag, dsxProjectorContext);
                    // Routed output links are published before the transformation DAG is sorted,
                    // so both the sort and the strategy receive the DAG after this step.
                    DsxFilterOutputRouting.PublishRoutedOutputLinks(transformationDag);
                    var transformationSorted = DagUtils.ApplyKahnAlgorithm(transformationDag);

                    var usedKeys = DsxParameterSetUsageScanner.FindUsedKeys(job, parameterSetRegistry);
                    var parameterSetVars = DsxJobParameterResolver.ExtractParameterSetVariableDefinitions(parameterSetRegistry, usedKeys, jobName);
                    var jobFullNameForIssue = DsxFullNameResolver.Resolve(job, projectId, "ROOT");

                    // Each issue found for the keys the job uses is logged as an EWI entry under
                    // the job's full name, resolved from ROOT.
                    foreach (var (issueName, setName) in
                        DsxParameterSetIssueFinder.Find(usedKeys, parameterSetRegistry, conflictingSetNames))
                    {
                        dsReportsBuilderForFile.RegisterEwiEntry(jobFullNameForIssue, issueName, setName);
                    }

                    var variableDefinitions = _variableDefinitionService
                        .ExtractDefinitions(job, jobName)
                        .Concat(parameterSetVars)
                        .ToList();
                    // Keyed by job name, so a later job with the same name keeps the earlier
                    // definitions here, while dbtProjects.Add below throws for a duplicate and
                    // sends that job to the catch block.
                    jobVariableDefinitions.TryAdd(jobName, variableDefinitions);

                    // Unlike the file-level paths in RunSync, this one carries the source item
                    // name and a false scripting flag.
                    var jobPathInfo = new MigrationPathInfo(EtlReplatformPath, outputDir, source.GetItemName(), false);
                    var processingContext = new DsxDbtJobProcessingContext(
                        job,
                        jobName,
                        transformationSorted,
                        transformationDag,
                        builderForContainer,
                        jobPathInfo,
                        _fileSystemService,
                        dbtProjectContext,
                        source,
                        _logger,
                        variableDefinitions,
                        consolidationScope?.ModelNames);

                    // The strategy decides the output kind. A result that matches neither branch
                    // below adds only its file-format scripts.
                    var processingResult = _dataFlowStrategy.ProcessJob(processingContext);

                    // Both conditions must hold. IsDbtProject with null artifacts falls through to
                    // the scripting check.
                    if (processingResult is { IsDbtProject: true, DbtArtifacts: not null })
                    {
                        // Add throws when two jobs share a name, for example two jobs without an
                        // Identifier that both become NO_NAME. The second job then goes to the
                        // catch without being recorded.
                        dbtProjects.Add(jobName, processingResult.DbtArtifacts);
                        _conversionOutputRecorder.RecordParallelJob(
                            GetRelativeFilePath(source),
                            GetDbtProjectFolderPath(source, jobName, projectId, consolidationScope),
                            GetFirstModelNameByStage(processingResult.StageModels),
                            builderForContainer.GetCollectedIssuesByComponent());
                    }
                    else if (processingResult is { IsSnowflakeScript: true, SnowflakeScriptBody: not null })
                    {
                        // The procedure is pretty-printed before it is wrapped. The unit's
                        // FileName then decides the recorded path under the source file's folder.
                        var procedureName = DsxNameUtilities.FormatJobProcedureName(jobName);
                        var statement = EtlPipelineProcedureBuilder.BuildProcedure(
                            procedureName,
                            processingResult.SnowflakeScriptBody,
                            variableDefinitions,
                            _procedureEmitter,
                            _logger);
                        var orchestrationUnit = new MappingProcedureSnowflakeUnit(
                            procedureName, source.GetItemName(), _prettyPrinterService.PrettyPrintCode(statement));
                        pipelinePlaceholders.Add(orchestrationUnit);
                        _conversionOutputRecorder.RecordParallelJobProcedure(
                            GetRelativeFilePath(source),
                            GetSourceFolderFilePath(source, orchestrationUnit.FileName),
                            builderForContainer.GetCollectedIssuesByComponent());
                    }

                    // Runs for either output kind. It is skipped when an earlier step in this job
                    // throws.
                    allFileFormatScripts.AddRange(processingResult.FileFormatScripts);
                }
                catch (Exception ex)
                {
                    // The loop then moves on to the next job. Whatever this job already added
                    // stays in place, such as its variable definitions or EWI entries.
                    _logger.LogError(ex, "Exception while processing DataStage job {JobName}: {Message}", jobName, ex.Message);
                    _ewiService.RegisterPipelineContainerNotConverted(jobName, projectId, source.GetItemName());
                }
            }

            return (dbtProjects, pipelinePlaceholders, jobVariableDefinitions, allFileFormatScripts);
        }

        /// <summary>
        /// Only the record whose Identifier is ROOT is inspected. A job with no such record is
        /// never a sequence job, so it can still be picked as a dataflow job.
        /// </summary>
        private static bool IsSequenceJob(DsxJob job)
        {
            var firstRecord = job.Content.OfType<DsxRecord>()
                .FirstOrDefault(r => r.Property("Identifier") == "ROOT");

            if (firstRecord is null)
                return false;

            return firstRecord.Property("JobType") == "2";
        }

        /// <summary>
        /// The same filter feeds the consolidation allocation, CollectJobKeys and
        /// ProcessParallelJobs, so all three see one set of jobs. It is evaluated again on each
        /// enumeration.
        /// </summary>
        private static IEnumerable<DsxJob> GetDataflowJobs(IEnumerable<DsxJob> jobs)
        {
            return jobs.Where(job => !IsSequenceJob(job) && HasDataflowStages(job));
        }

        private static bool HasDataflowStages(DsxJob job)
        {
            return job.Content.OfType<DsxRecord>().Any(HasStageLinks);
        }

        /// <summary>
        /// A record counts as soon as any one of the four properties is present. InputPins and
        /// OutputPins need only be non-null, while F9 and F10 must be non-empty.
        /// </summary>
        private static bool HasStageLinks(DsxRecord rec)
        {
            return rec.Property("InputPins") != null || rec.Property("OutputPins") != null ||
                !string.IsNullOrEmpty(rec.Property("F9")) || !string.IsNullOrEmpty(rec.Property("F10"));
        }

        /// <summary>
        /// Relative to the replatform input root. For example, root in and item in/a/b.dsx give
        /// a/b.dsx.
        /// </summary>
        private string GetRelativeFilePath(AstSource source)
        {
            return Path.GetRelativePath(EtlReplatformPath, source.GetItemName());
        }

        /// <summary>
        /// The dbt project's folder rule: with consolidation a project lives in its own
        /// folder, when the ETL project names one (otherwise at the ETL folder), else
        /// beside its ETL file, named after the job.
        /// </summary>
        private string GetDbtProjectFolderPath(AstSource source, string jobName, string projectId,
            DataStageConsolidationScope? consolidationScope)
        {
            // For a/b.dsx the ETL folder is a. Without consolidation and for job J the result
            // combines a and J.
            var etlFolder = Path.GetDirectoryName(GetRelativeFilePath(source)) ?? string.Empty;

            if (consolidationScope is null)
                return RegistryPath.Combine(etlFolder, jobName);

            if (string.Equals(projectId, "NO_PROJECT", StringComparison.Ordinal))
                return RegistryPath.Combine(etlFolder, consolidationScope.ProjectName);

            return RegistryPath.Combine(consolidationScope.ProjectParentFolder, consolidationScope.ProjectName);
        }

        /// <summary>
        /// When several models come from the same transformation id, TryAdd keeps the first one met
        /// and ignores the rest.
        /// </summary>
        private static Dictionary<string, string> GetFirstModelNameByStage(IEnumerable<DbtStageModel> stageModels)
        {
            var firstModelNameByStage = new Dictionary<string, string>(StringComparer.Ordinal);

            foreach (var stageModel in stageModels)
            {
                firstModelNameByStage.TryAdd(stageModel.TransformationId, stageModel.ModelName);
            }

            return firstModelNameByStage;
        }

        /// <summary>
        /// Outside Snowflake Scripting the task graph path is used as derived. Otherwise only its
        /// file name is kept, and it moves into the folder named after the source file.
        /// </summary>
        private string GetTaskGraphFilePath(AstSource source)
        {
            var taskGraphFilePath = EtlOrchestratorTargetPath.FromSourceFile(GetRelativeFilePath(source));
            return _toSnowflakeScripting
                ? GetSourceFolderFilePath(source, Path.GetFileName(taskGraphFilePath))
                : taskGraphFilePath;
        }

        /// <summary>
        /// Combines the source's relative directory, its file name without extension, and fileName.
        /// For a/b.dsx and x.sql the parts are a, b and x.sql.
        /// </summary>
        private string GetSourceFolderFilePath(AstSource source, string fileName)
        {
            var relativeFilePath = GetRelativeFilePath(source);
            var relativeSourceDirectory = Path.GetDirectoryName(relativeFilePath) ?? string.Empty;

            return RegistryPath.Combine(
                relativeSourceDirectory,
                Path.GetFileNameWithoutExtension(relativeFilePath),
                fileName);
        }

        /// <summary>
        /// Jobs without an Identifier all share NO_NAME, so they collide wherever job names are
        /// used as keys.
        /// </summary>
        private static string GetJobIdentifier(DsxJob job)
        {
            return job.Property("Identifier") ?? "NO_NAME";
        }

        /// <summary>
        /// Whether this occurrence is the first the input set holds of a top-level element.
        /// A shared container re-declared in another job file is only the same declaration
        /// met again when both share an ETL project and an internal name, which is what the
        /// claim registry records; any other element counts once per input file.
        /// </summary>
        private bool IsFirstDeclaration(DsxTopLevelElement element, string projectId, string sourceIdentity)
        {
            if (element is not DsxSharedContainer sharedContainer)
                return true;

            // The claim is recorded in runner-level state, so the first file processed that holds
            // the container reports it, and later files do not.
            return _sharedContainerDeclarations.TryClaim(
                projectId, sourceIdentity, sharedContainer.Property("Identifier"));
        }
    }
}
