/*
 * Converts one PowerCenter mapping into either dbt artifacts or Snowflake Scripting procedure
 * units. Process builds the instance DAG and its execution order, then creates a projection
 * context and a definition lookup that reports duplicate transformation names and adds missing
 * source instances. It rejects cyclic mappings, projects the DAG into transformations and orders
 * them with Kahn's algorithm. It then fills the request's ingestion and relational lists, marks
 * self-references, binds inlinable union and router mapplets to instance names, and passes a
 * scripting or dbt context to the data-flow strategy chosen at construction. The outcome becomes a
 * procedure unit in the orchestration context, in which case no artifacts are returned, or a set
 * of dbt artifacts.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.DataFlowStrategy;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.Ingestion;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Conversion;

/// <summary>
/// Orchestrates the conversion of Informatica PowerCenter mappings to DBT artifacts.
/// </summary>
[Export(typeof(IInfPcMappingProcessor))]
public class InfPcMappingProcessor : IInfPcMappingProcessor
{
	private readonly IDagBuilder<IInfPcPipelineContainer, InfPcInstanceElement> dagBuilder;
	/// <summary>
	/// Projects the instance-level DAG into a DAG of Transformation nodes for the given projection
	/// context.
	/// </summary>
	private readonly IDagProjectorService<InfPcInstanceElement, Transformation, InformaticaProjectionContext> transformationDagService;
	private readonly IPowrmartLookupServiceFactory powrmartLookupFactory;
	private readonly IEtlEwiService ewiService;
	private readonly IInfPcMigrationRegistry migrationRegistry;
	private readonly IInfPcDataFlowStrategy dataFlowStrategy;
	private readonly ISfCreateProcedureEmitter procedureEmitter;
	private readonly IIssueCommentGenerator issueCommentGenerator;
	private readonly IPrettyPrinterService prettyPrinterService;
	private readonly IInfPcSelfReferenceAnalyzer selfReferenceAnalyzer;
	private readonly IInfPcArtifactPackager artifactPackager;
	private readonly IFileSystemService fileSystemService;
	private readonly Microsoft.Extensions.Logging.ILogger logger;
	private readonly IRelationalLandingResolver landingResolver;
	private readonly IInfPcMappingTransformationIssueRegistry transformationIssueRegistry;
	/// <summary>
	/// Taken from the migration data's InformaticaToSnowflakeScripting flag. It selects the
	/// scripting context, turns on fixed-width slicing of source qualifiers, builds the
	/// union-mapplet bindings and enables the placeholder-procedure path.
	/// </summary>
	private readonly bool inlineSqlModeEnabled;
	/// <summary>
	/// Passed as the first argument of every MigrationPathInfo that Process builds; it may be null.
	/// </summary>
	private readonly string etlReplatformPath;
	/// <summary>
	/// Base for the relative source path under which mapping issues are registered; when it is
	/// blank, that registration is skipped.
	/// </summary>
	private readonly string etlSourcesPath;

	/// <summary>
	/// Initializes a new instance of the <see cref="InfPcMappingProcessor"/> class.
	/// </summary>
	[ImportingConstructor]
	public InfPcMappingProcessor(
		IDagBuilder<IInfPcPipelineContainer, InfPcInstanceElement> dagBuilder,
		IDagProjectorService<InfPcInstanceElement, Transformation, InformaticaProjectionContext> transformationDagService,
		IPowrmartLookupServiceFactory powrmartLookupFactory,
		IEtlEwiService ewiService,
		IInfPcMigrationRegistry migrationRegistry,
		InfPcDataFlowStrategyFactory dataFlowStrategyFactory,
		ISfCreateProcedureEmitter procedureEmitter,
		IIssueCommentGenerator issueCommentGenerator,
		IPrettyPrinterService prettyPrinterService,
		IInfPcSelfReferenceAnalyzer selfReferenceAnalyzer,
		IInfPcArtifactPackager artifactPackager,
		IFileSystemService fileSystemService,
		IMigrationDataService migrationDataService,
		Microsoft.Extensions.Logging.ILogger logger,
		IRelationalLandingResolver landingResolver,
		IInfPcMappingTransformationIssueRegistry transformationIssueRegistry
	)
	{
		this.dagBuilder = dagBuilder;
		this.transformationDagService = transformationDagService;
		this.powrmartLookupFactory = powrmartLookupFactory;
		this.ewiService = ewiService;
		this.migrationRegistry = migrationRegistry;
		// The strategy is resolved once here, and every Process call uses the same instance.
		this.dataFlowStrategy = dataFlowStrategyFactory.Strategy;
		this.procedureEmitter = procedureEmitter;
		this.issueCommentGenerator = issueCommentGenerator;
		this.prettyPrinterService = prettyPrinterService;
		this.selfReferenceAnalyzer = selfReferenceAnalyzer;
		this.artifactPackager = artifactPackager;
		this.fileSystemService = fileSystemService;
		this.logger = logger;
		this.landingResolver = landingResolver;
		this.transformationIssueRegistry = transformationIssueRegistry;
		inlineSqlModeEnabled = migrationDataService.InformaticaToSnowflakeScripting;
		etlReplatformPath = migrationDataService.EtlInputPath;
		// For example, a null EtlInputPath with an InputPath of "/in" gives "/in".
		etlSourcesPath = migrationDataService.EtlInputPath ?? migrationDataService.InputPath;
	}

	/// <inheritdoc/>
	public IEnumerable<IDbtArtifact> Process(InfPcMappingProcessRequest request)
	{
		var mapping = request.Mapping;
		var source = request.Source;
		var folder = request.Folder;
		string mappingName = mapping.Name.GetName();
		string folderName = folder.Name.GetName();
		// Both the order and the DAG are computed from the original mapping, before any missing
		// source instances are added.
		var executionOrder = dagBuilder.GetExecutionOrderResult(mapping);
		var dag = dagBuilder.BuildDag(mapping);
		var mappingReportBuilder = request.EtlAssessmentBuilderForFile.CreateBuilderForPipelineElement(
			"Mapping",
			mappingName);

		// Stays null when the registry holds no sessions for this repository and folder pair.
		IReadOnlyDictionary<string, IReadOnlyList<InfPcRecordedSession>>? sessionsByMapping = null;
		if (migrationRegistry.TryGetSessionsByMapping(request.RepositoryName, folderName, out var registrySessions))
		{
			sessionsByMapping = registrySessions;
		}

		// The context starts out bound to the original mapping and is rebound to the prepared
		// mapping below.
		var projectionContext = new InformaticaProjectionContext(source.GetItemName(), ewiService, request.SharedFolders, mappingReportBuilder, folder, mapping, dag)
		{
			AllDefinitions = request.AllDefinitions,
			CarryColumns = request.CarryColumns,
			Source = source,
			SessionsByMapping = sessionsByMapping
		};

		var powrmartLookupService = powrmartLookupFactory.Create(projectionContext);

		// A repository can ship the same transformation name with different
		// definitions; each conflict is reported.
		var duplicateTransformationNames = powrmartLookupService.DuplicateTransformationNames;
		if (duplicateTransformationNames.Count > 0)
		{
			// For example, folder "F1" and mapping "M1" give the key "F1.M1"; each duplicate name
			// is registered as a separate issue under this key.
			var issueMappingKey = $"{folderName}.{mappingName}";
			var issueArtifactFileName = artifactPackager.ReportFileNameFor(source.GetItemName());
			foreach (var duplicateName in duplicateTransformationNames)
			{
				ewiService.RegisterPipelinePreProcessError(
					duplicateName,
					issueMappingKey,
					issueArtifactFileName,
					IssueName.MultipleDefinitionsDetected);
			}
		}

		var preparedMapping = mapping;
		// The lookup may replace preparedMapping through ref. Only the projection context is
		// rebound to the result; the DAG, the execution order and the instance loops below still
		// read the original mapping.
		powrmartLookupService.AddMissingSourceInstances(folder, ref preparedMapping);
		projectionContext.ReassignPipelineContainer(preparedMapping);

		// This check follows the duplicate reporting, so those issues are registered even for a
		// cyclic mapping that then throws here.
		if (!executionOrder.IsAcyclic)
		{
			throw new InvalidOperationException($"The mapping: {mapping.Name.Value.AsString()} contains cycles and cannot be processed");
		}

		var transformationDag = transformationDagService.ProjectDag(dag, projectionContext);

		// This topological order drives the ingestion collection, the relational collection and
		// the landing promotion that follow.
		var mappingTaskExecutionOrder = DagUtils.ApplyKahnAlgorithm(transformationDag);

		var drivingSessions = projectionContext.GetDrivingSessions(
			mapping.Name.GetName()).ToList();
		// When the request carries no IngestionSources list, the null-conditional call skips
		// Collect entirely; fixed-width slicing is requested only in inline mode.
		request.IngestionSources?.AddRange(
			InfPcIngestionSourceCollector.Collect(
				mappingTaskExecutionOrder.TopologicalOrder,
				folder.Name.GetName(),
				mapping.Name.GetName(),
				drivingSessions,
				sourceQualifiersSliceFixedWidth: inlineSqlModeEnabled));

		// Collected even when request.RelationalObjects is null, because landing promotion below
		// still needs these objects.
		var mappingRelationalObjects = InfPcRelationalObjectCollector.Collect(
			mappingTaskExecutionOrder.TopologicalOrder,
			request.RepositoryName,
			folder.Name.GetName(),
			mapping.Name.GetName());
		request.RelationalObjects?.AddRange(mappingRelationalObjects);
		RelationalLandingPromotionApplicator.Apply(
			mappingTaskExecutionOrder.TopologicalOrder, mappingRelationalObjects, landingResolver);

		// Runs after ordering because the analyzer reads both the transformation DAG and its
		// execution order.
		selfReferenceAnalyzer.AnnotateSelfReferences(transformationDag, mappingTaskExecutionOrder);

		// Non-null only on the inline path.
		IReadOnlyDictionary<string, InfPcMappletInlinePlan>? unionMappletInlineByInstanceName = null;
		// Union-mapplet bindings are built only in inline mode and only when the request supplies
		// a non-empty plan map.
		if (inlineSqlModeEnabled
			&& request.InlineUnionMappletsByDefinitionName is { Count: > 0 } inlineUnionMapplets)
		{
			// Case-insensitive keys let later lookups by instance name ignore case.
			var localBindingsByInstanceName = new Dictionary<string, InfPcMappletInlinePlan>(
				StringComparer.OrdinalIgnoreCase);

			foreach (var instance in mapping.Instances)
			{
				if (!"Mapplet".Equals(instance.GetTransformationType(), StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}

				var instanceName = instance.GetName();
				// Without a transformation name, the instance name is used as the definition key;
				// for example, an instance "MPLT_A" looks up the plan "MPLT_A".
				var definitionName = instance.TransformationName.Value?.Value.AsString() ?? instanceName;

				if (request.InlineUnionMappletsByDefinitionName.TryGetValue(definitionName, out var plan))
				{
					localBindingsByInstanceName[instanceName] = plan;
				}
			}

			// An empty binding map is left as null, so consumers see the same null for "no inline
			// unions" whether or not plans were supplied.
			if (localBindingsByInstanceName.Count > 0)
			{
				unionMappletInlineByInstanceName = localBindingsByInstanceName;
			}
		}

		IReadOnlyDictionary<string, InfPcRouterTransformation>? routerByMappletInstanceName = null;
		// Router bindings are built whatever the mode, but only the scripting context below
		// receives them.
		if (request.InlineRouterMappletsByName is { Count: > 0 } routerMapplets)
		{
			var routerBindings = new Dictionary<string, InfPcRouterTransformation>(
				StringComparer.OrdinalIgnoreCase);

			foreach (var instance in mapping.Instances)
			{
				if (!string.Equals(
					instance.TransformationType.Value?.Value.AsString(),
					"Mapplet",
					StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}

				// A null instance name becomes empty, and the check below then skips it, so no
				// empty key is ever bound.
				var instanceKey = instance.Name.Value.AsString() ?? string.Empty;
				var definitionName = instance.TransformationName.Value?.Value.AsString();
				// Unlike the union loop, an empty transformation name also falls back to the
				// instance name here.
				if (string.IsNullOrEmpty(definitionName))
				{
					definitionName = instanceKey;
				}

				if (!string.IsNullOrEmpty(instanceKey)
					&& request.InlineRouterMappletsByName.TryGetValue(definitionName, out var routerRule))
				{
					routerBindings[instanceKey] = routerRule;
				}
			}

			routerByMappletInstanceName = routerBindings.Count > 0 ? routerBindings : null;
		}

		// Inline mode gets a scripting context carrying the mapplet bindings and the definition
		// lookup. Otherwise a dbt context carries the project context, override metadata and
		// consolidated model names.
		IInfPcMappingProcessingContext context = inlineSqlModeEnabled
			? new InfPcScriptingMappingProcessingContext
			{
				Mapping = mapping,
				ExecutionOrder = mappingTaskExecutionOrder,
				TransformationDag = transformationDag,
				ReportsBuilder = mappingReportBuilder,
				PathInfo = new MigrationPathInfo(etlReplatformPath, request.OutputDir, source.GetItemName()),
				FileSystemService = fileSystemService,
				AllDefinitions = request.AllDefinitions,
				CarryColumns = request.CarryColumns,
				FolderName = folder.Name.GetName(),
				RepositoryName = request.RepositoryName,
				RouterByMappletInstanceName = routerByMappletInstanceName,
				Logger = logger,
				DefinitionLookup = powrmartLookupService,
				UnionMappletInlineByInstanceName = unionMappletInlineByInstanceName
			}
			: new InfPcDbtMappingProcessingContext
			{
				Mapping = mapping,
				ExecutionOrder = mappingTaskExecutionOrder,
				TransformationDag = transformationDag,
				DbtProjectContext = request.PipelineContext,
				ReportsBuilder = mappingReportBuilder,
				PathInfo = new MigrationPathInfo(etlReplatformPath, request.OutputDir, source.GetItemName()),
				FileSystemService = fileSystemService,
				AllDefinitions = request.AllDefinitions,
				CarryColumns = request.CarryColumns,
				OverrideMetadata = request.OverrideMetadata,
				ConsolidatedModelNames = request.ConsolidatedModelNames,
				FolderName = folder.Name.GetName(),
				RepositoryName = request.RepositoryName,
				Logger = logger
			};

		var etlResult = dataFlowStrategy.ProcessMapping(context);

		// Issues are keyed by the source path relative to the ETL base; for example, base "/in"
		// and item "/in/f/m.xml" give "f/m.xml".
		if (!string.IsNullOrWhiteSpace(etlSourcesPath))
		{
			var relativeSourcePath = Path.GetRelativePath(etlSourcesPath, source.GetItemName());
			transformationIssueRegistry.RegisterMappingIssues(relativeSourcePath, mappingReportBuilder.GetCollectedIssuesByComponent());
		}

		// These are appended before any return path, so file formats and synthetic variables are
		// kept for every outcome.
		request.FileFormatScripts.AddRange(etlResult.FileFormatScripts);
		request.SyntheticVariables.AddRange(etlResult.SyntheticVariables);

		// Pure-SQL mapping — wrap the body in a procedure and bail out before dbt artifact composition.
		if (etlResult.IsInlineScript && etlResult.InlineStatement != null)
		{
			// Wraps the inline statement in a procedure named after the mapping.
			var procedureStatement = InfPcMappingProcedureBuilder.BuildProcedure(
				mappingName,
				etlResult.InlineStatement,
				request.AllDefinitions,
				procedureEmitter,
				logger);

			var procedureSql = prettyPrinterService.PrettyPrintCode(procedureStatement);

			// Deployment preamble statements precede the procedure definition.
			if (etlResult.DeploymentPreamble.Count > 0)
			{
				// Each preamble statement is printed and given a closing semicolon where needed;
				// the statements are joined with newlines and placed ahead of the procedure text.
				var preamble = string.Join(
					Environment.NewLine,
					etlResult.DeploymentPreamble.Select(FormatPreambleStatement));
				procedureSql = preamble + Environment.NewLine + procedureSql;
			}

			// The placeholder path uses the same formatting, so the file name depends only on the
			// mapping name.
			var procedureFileName = InfPcMappingProcedureBuilder.FormatProcedureName(mappingName);
			request.OrchestrationContext.MappingProcedureUnits.Add(
				new MappingProcedureSnowflakeUnit(
					procedureFileName,
					source.GetItemName(),
					procedureSql));

			// Extra units are added after the mapping's own procedure.
			if (etlResult.ExtraScriptingUnits?.Count > 0)
			{
				foreach (var unit in etlResult.ExtraScriptingUnits)
				{
					request.OrchestrationContext.MappingProcedureUnits.Add(unit);
				}
			}

			// An empty result tells the caller that this mapping produced no dbt artifacts.
			return [];
		}

		// No graph to lower — empty body, no dbt sub-folder.
		if (inlineSqlModeEnabled && etlResult.IsEmpty)
		{
			// An empty result in inline mode still yields a placeholder procedure, so
			// orchestration has a unit for the mapping, and a no-executable-tasks issue is
			// registered.
			var placeholderStatement = InfPcMappingProcedureBuilder.BuildPlaceholderProcedure(
				mappingName,
				issueCommentGenerator,
				procedureEmitter);

			var placeholderSql = prettyPrinterService.PrettyPrintCode(placeholderStatement);
			var placeholderFileName = InfPcMappingProcedureBuilder.FormatProcedureName(mappingName);
			request.OrchestrationContext.MappingProcedureUnits.Add(
				new MappingProcedureSnowflakeUnit(
					placeholderFileName,
					source.GetItemName(),
					placeholderSql));

			ewiService.RegisterPipelinePreProcessError(
				mappingName,
				folder.Name.GetName(),
				artifactPackager.ReportFileNameFor(source.GetItemName()),
				IssueName.SsisNoExecutableTasksFound);

			return [];
		}

		// This is the dbt path, which non-inline empty results also reach; missing artifacts yield
		// an empty sequence.
		return etlResult.DbtArtifacts?.DbtArtifacts ?? [];
	}

	/// <summary>
	/// Returns the printed statement, adding a newline and ";" unless its last meaningful line
	/// already ends with a semicolon.
	/// </summary>
	private string FormatPreambleStatement(ISqlStatement statement)
	{
		var text = prettyPrinterService.PrettyPrintCode(statement).TrimEnd();
		// Line endings are normalized and each line is trimmed, then the last non-blank line not
		// starting with "--" is taken. For "CREATE STAGE s\n-- note" that line is "CREATE STAGE
		// s", so ";" is appended. A text made only of comments gives null, which also appends ";".
		var lastMeaningfulLine = text.Replace("\r\n", "\n").Replace("\r", "\n")
			.Split('\n')
			.Select(line => line.Trim())
			.LastOrDefault(line => line.Length > 0 && !line.StartsWith("--"));
		return lastMeaningfulLine?.EndsWith(';') ?? false
			? text
			: text + Environment.NewLine + ";";
	}
}

/// <summary>
/// Immutable input for <see cref="InfPcMappingProcessor.Process"/>.
/// </summary>
public sealed class InfPcMappingProcessRequest
{
	/// <summary>
	/// Required. Source AST.
	/// </summary>
	public required AstSource Source { get; init; }
	/// <summary>
	/// Required. Output directory.
	/// </summary>
	public required string OutputDir { get; init; }
	/// <summary>
	/// Required. Mapping to process.
	/// </summary>
	public required InfPcMapping Mapping { get; init; }
	/// <summary>
	/// Required. Shared folders the mapping may reference.
	/// </summary>
	public required InformaticaSharedFolderContents[] SharedFolders { get; init; }
	/// <summary>
	/// Required. Repository name.
	/// </summary>
	public required string RepositoryName { get; init; }
	/// <summary>
	/// Required. Folder whose context drives transformation imports.
	/// </summary>
	public required InfPcFolder Folder { get; init; }
	/// <summary>
	/// Required. Builder of the mapping-level assessment report.
	/// </summary>
	public required IEtlAssessmentBuilderForFile EtlAssessmentBuilderForFile { get; init; }
	/// <summary>
	/// Required. Project-level dbt generation context.
	/// </summary>
	public required DbtProjectGenerationContext PipelineContext { get; init; }
	/// <summary>
	/// Required. Repository-wide $$ declarations.
	/// </summary>
	public required IReadOnlyList<EtlVariableDefinition> AllDefinitions { get; init; }
	/// <summary>
	/// Required. Shared context for the whole pipeline run.
	/// </summary>
	public required InfPcOrchestrationConversionContext OrchestrationContext { get; init; }
	/// <summary>
	/// Required. Scripts the processor appends CREATE FILE FORMAT contents to.
	/// </summary>
	public required List<string> FileFormatScripts { get; init; }
	/// <summary>
	/// Required. Synthetic variables surfaced during processing.
	/// </summary>
	public required List<EtlVariableDefinition> SyntheticVariables { get; init; }
	/// <summary>
	/// Optional. Carry column mappings by key.
	/// </summary>
	public IReadOnlyDictionary<string, IReadOnlyList<CarryColumnMapping>>? CarryColumns { get; init; }
	/// <summary>
	/// Optional — metadata-overridden locations.
	/// </summary>
	public MappingLocationOverrideMetadata? OverrideMetadata { get; init; }
	/// <summary>
	/// Optional. null disables name rewriting.
	/// </summary>
	public InfPcConsolidatedModelNameRegistry? ConsolidatedModelNames { get; init; }
	/// <summary>
	/// Optional. Pure-SQL union mapplets inlined as standalone CTEs, keyed by definition name.
	/// </summary>
	public IReadOnlyDictionary<string, InfPcMappletInlinePlan>? InlineUnionMappletsByDefinitionName { get; init; }
	/// <summary>
	/// Optional. Pure-SQL router mapplets inlined as standalone CTEs, keyed by mapplet definition
	/// name.
	/// </summary>
	public IReadOnlyDictionary<string, InfPcRouterTransformation>? InlineRouterMappletsByName { get; init; }
	/// <summary>
	/// Internal. Ingestion sources collected by this run.
	/// </summary>
	internal List<IngestionSource>? IngestionSources { get; init; }
	/// <summary>
	/// Internal. Objects collected by this run.
	/// </summary>
	internal List<RelationalObject>? RelationalObjects { get; init; }
}
