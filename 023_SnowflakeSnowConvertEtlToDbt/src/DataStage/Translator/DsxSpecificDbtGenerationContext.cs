/*
 * Serves one DataStage job's dbt generation: it answers questions about the job's dag, such as
 * which transformations feed a node, what model name and kind a source resolves to, and how an
 * expression translates to SQL. A model name is built in two steps. First a base name is taken
 * from the edge's resolved reference, the transformation Id, or a staging name for connector
 * sources. Then that base name goes through ResolveConsolidatedModelName, keyed by job name and
 * transformation Id. The staging-name resolver, expression translation and consolidation registry
 * are passed in, so one instance of each can be shared across every job of a project.
 */
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator;

/// <summary>
/// Implements DataStage-specific DBT generation context for handling DSX projects.
/// Maps Link references from expressions back to their source models.
/// </summary>
public class DsxSpecificDbtGenerationContext : BaseEtlIrToDbtContext, IEtlIrToDbtContext, IEtlIrContext, IContextWithVariables
{
    /// <summary>
    /// Falls back to the current item name. It serves as the dbt project name, as the job key in
    /// the consolidation registry, and for the variable visibility check.
    /// </summary>
    private readonly string jobName;

    // Resolves staging model names for connector sources; shared across every
    // job in the project.
    private readonly DsxStagingModelNames? stagingModelNames;

    // Shared across every model of the project so the same DataStage function or
    // literal always resolves to the same identifier.
    private readonly DsxExpressionTranslation expressionTranslation;

    /// <summary>
    /// Project-wide record of which source models were consolidated into a single
    /// model, and that model's name.
    /// </summary>
    private readonly DataStageConsolidatedModelNameRegistry? consolidatedModelNames;

    public DsxSpecificDbtGenerationContext(
	    MigrationPathInfo paths,
	    DbtProjectGenerationContext projectGenerationContext,
	    DagPipeline<Transformation> dagPipeline,
	    IEtlAssessmentBuilderForPipelineContainer assessmentReportsServiceForContainer,
	    IFileSystemService fileSystemService,
	    string currentItemName,
	    string? jobName = null,
	    IReadOnlyList<EtlVariableDefinition>? allDefinitions = null,
	    DsxStagingModelNames? stagingModelNames = null,
	    DsxExpressionTranslation? expressionTranslation = null,
	    DataStageConsolidatedModelNameRegistry? consolidatedModelNames = null)
		: base(paths, projectGenerationContext, dagPipeline, assessmentReportsServiceForContainer, fileSystemService, currentItemName)
	{
		Logger = projectGenerationContext.Logger;
		this.jobName = jobName ?? currentItemName;
		// Defaulting to an empty list lets Variables, Parameters and IsVariableDeclaredForJob
		// enumerate without a null check.
		AllDefinitions = allDefinitions ?? [];
		this.stagingModelNames = stagingModelNames;
		// Without a shared translation, this context gets its own, so identifiers stay consistent
		// only within this context's models.
		this.expressionTranslation = expressionTranslation ?? new DsxExpressionTranslation();
		this.consolidatedModelNames = consolidatedModelNames;
	}

	internal DsxExpressionTranslation ExpressionTranslation => expressionTranslation;

	public IReadOnlyList<EtlVariableDefinition> AllDefinitions { get; set; }
	/// <summary>
	/// Variables and Parameters split AllDefinitions by IsParameter. They are re-filtered on each
	/// enumeration, so reassigning AllDefinitions is seen immediately.
	/// </summary>
	public IEnumerable<EtlVariableDefinition> Variables => AllDefinitions.Where(d => !d.IsParameter);
	public IEnumerable<EtlVariableDefinition> Parameters => AllDefinitions.Where(d => d.IsParameter);

	public IEnumerable<ISqlStatement>? VariableStatements { get; set; }

	public bool IsVariableDeclaredForJob(string key)
	{
		// A key counts only if a definition visible to this job has exactly that
		// ConstantReference. The translator receives this method to decide which variable
		// references are declared.
		return AllDefinitions.Any(d => d.IsProjectVarVisibleTo(jobName) && d.ConstantReference == key);
	}

	protected override string GetDbtProjectName()
	{
		return jobName;
	}

	public ILogger Logger { get; }
	public string CurrentContextName => CurrentItemName;
	public string CurrentFileName => paths.CurrentFileName;
	public IssueName IssueForExceptionOnPipelineElement => IssueName.UnknownDataStageTransformation;
	public IssueName IssueForUnsupportedPipelineElement => IssueName.UnsupportedDataStageTransformation;
	public IssueName IssueNameForMultipleTargetForModel => IssueName.DataStageLookupMultipleIncomingEntities;
	public string GetOriginColumnName(Transformation fromEntity, Transformation toEntity, string toColumnName)
	{
		// The target column name is returned unchanged for any pair of entities.
		return toColumnName;
	}

	/// <summary>
	/// Resolves the node at the far end of the first edge feeding the given transformation.
	/// </summary>
	public DagNode<Transformation>? GetIncomingEntity(Transformation transformation)
	{
		var sourceNode = GetNode(transformation);
		if (sourceNode == null)
		{
			return null;
		}
		// When several edges feed the node, only the first in Edges order is used. The result is
		// null when no edge reaches it.
		return DagPipeline.Edges.FirstOrDefault(edge => edge.To == sourceNode)?.From;
	}

	public string? GetIncomingDbtModelName(Transformation transformation)
	{
		return GetSourceModelName(transformation, null);
	}

	public Transformation[] GetIncomingEntities(Transformation transformation)
	{
		var sourceNode = GetNode(transformation);
		if (sourceNode == null)
		{
			{
				// A transformation missing from the dag yields an empty array and a debug log, not
				// an exception.
				Logger.LogDebug("Source node not found for incoming entities: {TransformationName}", transformation.Id);
				return [];
			}
		}

		// Distinct collapses parallel edges from the same source into one entity.
		return DagPipeline.Edges
								.Where(edge => edge.To == sourceNode)
								.Select(edge => edge.From.Element)
								.Distinct()
		.ToArray();
	}

	/// <summary>
	/// Looks a transformation up in the dag by reference identity.
	/// </summary>
	private DagNode<Transformation>? GetNode(Transformation? fromEntity)
	{
		return DagPipeline.Nodes.FirstOrDefault(node => node.Element == fromEntity);
	}

	public string GetSourceModelName(Transformation transformation, string? columnName)
	{
		// "NOT_FOUND" is the fallback base name when no incoming reference resolves. In that case
		// the name usually matches no edge below.
		var incomingModelName = DbtSourceModelResolver.ResolveFirstIncomingReference(DagPipeline, transformation, "NOT_FOUND");
		var candidateBaseName = this.SanitizeModelNameForDbt(incomingModelName);
		var incomingEntities = GetIncomingEntities(transformation);
		// Picks the incoming entity whose edge name (resolved reference, else Id) equals the base
		// name ordinally. Example: T is fed by A via "lnkA" and B via "lnkB", and the resolver
		// gives "lnkB". B is chosen, so B's Id and kind drive consolidation.
		var sourceTransformation = incomingEntities.FirstOrDefault(incoming =>
			DagPipeline.Edges
				.Where(edge => edge.From.Element == incoming && edge.To.Element == transformation)
				.Select(edge => incoming.ResolveReference(edge) ?? incoming.Id)
				.Any(name => string.Equals(
					SanitizeModelNameForDbt(name),
					candidateBaseName,
					StringComparison.Ordinal)));
		// With no name match, a single incoming entity is still taken as the source. With several,
		// none is guessed.
		if (sourceTransformation == null && incomingEntities.Length == 1)
		{
			sourceTransformation = incomingEntities[0];
		}

		// Without a source transformation, the base name is returned without consulting the
		// consolidation registry.
		return sourceTransformation == null
			? candidateBaseName
			: ResolveConsolidatedModelName(sourceTransformation, candidateBaseName, GetReferencedModelKind(sourceTransformation));
	}

	public string GetSourceModelNameForRelation(
		Transformation from,
		Transformation to,
		Column? targetColumn = null)
	{
		// Only the first edge between the pair is considered. Its resolved reference takes
		// precedence over the source's Id.
		var edge = DagPipeline.Edges.FirstOrDefault(edge => edge.From.Element == from && edge.To.Element == to);
		if (edge != null)
		{
			var resolved = from.ResolveReference(edge);
			if (resolved != null)
			{
				return ResolveConsolidatedModelName(from, SanitizeModelNameForDbt(resolved), GetReferencedModelKind(from));
			}
		}

		return ResolveConsolidatedModelName(from, SanitizeModelNameForDbt(from.Id), GetReferencedModelKind(from));
	}

	private string SanitizeModelNameForDbt(string fromId)
	{
		// Names pass through unchanged, so the ordinal comparisons in GetSourceModelName compare
		// raw reference names.
		return fromId;
	}

	public ReferencedModelKind GetIncomingModelKind(Transformation toTransformation)
	{
		// Matches edges by Id rather than by instance and takes the first. With no incoming edge
		// the argument is null, which GetReferencedModelKind reports as Intermediate.
		var edge = DagPipeline.Edges.FirstOrDefault(edge => edge.To.Id == toTransformation.Id);
        return GetReferencedModelKind(edge?.From.Element);
	}

	/// <summary>
	/// Only the three DataStage source and target types get special kinds. Every other
	/// transformation, and null, is Intermediate.
	/// </summary>
	public ReferencedModelKind GetReferencedModelKind(Transformation? incoming)
	{
		if (incoming is DsxConnectorSourceTransformation)
		{
			return ReferencedModelKind.Staging;
		}

		if (incoming is DsxWriteConnectorTargetTransformation)
		{
			// A write connector has no materialized output of its own.
			return ReferencedModelKind.Unknown;
		}

		if (incoming is DsxSequentialFileSource)
		{
			// A flat-file read has no connector staging model; it is the flat-file
			// staging node.
			return ReferencedModelKind.FlatFileStaging;
		}

		return ReferencedModelKind.Intermediate;
	}

	public SqlExpr TranslateExpression(
		string expression,
		IEnumerable<Column>? currentColumns = null,
		Dictionary<string, string>? idsToQualify = null,
		IEnumerable<EtlVariableReference>? variableReferences = null)
		=> TranslateExpression(expression, currentColumns, idsToQualify, variableReferences, null, null);

	public SqlExpr TranslateExpression(
		string expression,
		IEnumerable<Column>? currentColumns = null,
		Dictionary<string, string>? idsToQualify = null,
		IEnumerable<EtlVariableReference>? variableReferences = null,
		Dictionary<string, string>? idResolutions = null,
		Column? targetColumn = null)
	{
		// The callbacks tie translation back to this context. Issues are attached to the offending
		// element. Untranslatable text is replaced through
		// GetDefaultExpressionForNonConvertedExpression. Variable keys are checked by
		// IsVariableDeclaredForJob.
		return expressionTranslation.Translate(
			expression,
			currentColumns,
			idsToQualify,
			targetColumn,
			(compound, issueName, args) => this.AddIssueToElement(compound, issueName, args),
			failedText => GetDefaultExpressionForNonConvertedExpression(failedText),
			IsVariableDeclaredForJob);
	}

	public string GetModelName(Transformation transformation)
	{
		// Non-connector models are named by Name, whereas relations to them are named from the
		// edge reference or Id.
		var candidateName = transformation.Name;
		if (transformation is DsxConnectorSourceTransformation source)
		{
			// A connector source takes its name from the project-wide staging resolver when that
			// resolver yields one. Otherwise the source name is sanitized locally.
			candidateName = stagingModelNames?.Resolve(source)
				?? DsxStagingModelNames.Sanitize(source.Name);
		}
		return ResolveConsolidatedModelName(transformation, candidateName, GetReferencedModelKind(transformation));
	}

	public string ResolveConsolidatedModelName(
		Transformation transformation,
		string candidateBaseName,
		ReferencedModelKind modelKind)
	{
		// Without a registry, no consolidation is applied and the candidate stands.
		if (consolidatedModelNames == null)
		{
			return candidateBaseName;
		}

		// The key includes the job name, so equal transformation Ids in different jobs resolve
		// independently.
		return consolidatedModelNames.Resolve(jobName, transformation.Id, candidateBaseName, modelKind);
	}

	public SqlExpr GetDefaultExpressionForNonConvertedExpression(string expression, SqlExpr? defaultExpr = null)
	{
		// The raw expression is registered in the container's assessment report first. The same
		// issue name is then passed to the issue-taking overload.
		AssessmentReportsServiceForContainer.RegisterEwi(CurrentContextName, IssueName.DataStageExpressiTransformationUnknownFunction, expression);

		return GetDefaultExpressionForNonConvertedExpression(expression, IssueName.DataStageExpressiTransformationUnknownFunction, defaultExpr);
	}

	public bool IsInputColumnConnected(Transformation transformation, Column inputColumn)
	{
		// Every input column is treated as connected, whatever the arguments.
		return true;
	}

	public bool IsOutputColumnConnected(Transformation transformation, Column outputColumn)
	{
		// Output columns are likewise always reported as connected.
		return true;
	}

	public string GetLineageIdForTransformation(Transformation transformation)
	{
		// The transformation Id doubles as its lineage id.
		return transformation.Id;
	}
}
