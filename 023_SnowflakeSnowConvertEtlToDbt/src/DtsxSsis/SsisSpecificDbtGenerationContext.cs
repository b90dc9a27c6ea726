/*
 * Answers the SSIS-specific questions the dbt generator asks about one data flow: model names,
 * incoming models, model kinds, lineage ids and translated expressions. Most names start from a
 * transformation's name or id, are sanitized through SsisNameUtilities.GetFormattedSsisIdentifier,
 * and then go through an optional consolidated-name registry keyed by data flow name,
 * transformation id and model kinds. Incoming-model lookups scan DagPipeline.Edges by target id
 * and take the first match. Nodes are found by raw or sanitized id. Expression translation builds
 * a fresh SsisExpressionTranslationContext per call and routes any issues back to
 * AddIssueToElement.
 */
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

/// <summary>
/// Column connectivity and origin-column queries pass through unchanged: every column counts as
/// connected, and the target column name is returned as the origin.
/// </summary>
public class SsisSpecificDbtGenerationContext : BaseEtlIrToDbtContext, IEtlIrToDbtContext
{
    /// <summary>
    /// Used only to build lineage ids in GetLineageIdForTransformation.
    /// </summary>
    private IDecorated decoratedSource;
    private readonly string executableName;
    /// <summary>
    /// Scope key for registry lookups. It falls back to executableName when no data flow name is
    /// given.
    /// </summary>
    private readonly string dataFlowName;
    /// <summary>
    /// Optional. When null, ResolveConsolidatedModelName returns the sanitized candidate unchanged.
    /// </summary>
    private readonly SsisConsolidatedModelNameRegistry? consolidatedModelNames;

    public SsisSpecificDbtGenerationContext(
        string executableName,
        DagPipeline<Transformation> dagPipeline,
        DbtProjectGenerationContext projectGenerationContext,
        IEtlAssessmentBuilderForPipelineContainer assessmentReportsServiceForContainer,
        MigrationPathInfo paths,
        string currentItemName,
        IDecorated decoratedSource,
        IFileSystemService fileSystemService,
        IReadOnlyDictionary<string, string>? reverseCollisionCausingColumns = null,
        string? dataFlowName = null,
        SsisConsolidatedModelNameRegistry? consolidatedModelNames = null)
        : base(paths, projectGenerationContext, dagPipeline,
               assessmentReportsServiceForContainer, fileSystemService,
               currentItemName)
    {
        this.executableName = executableName;
        this.dataFlowName = dataFlowName ?? executableName;
        this.consolidatedModelNames = consolidatedModelNames;
        // The context name is the sanitized executable name. The dbt project name is derived
        // separately in GetDbtProjectName.
        this.CurrentContextName = SanitizeModelNameForDbt(executableName);
        this.Logger = projectGenerationContext.Logger;
        // Defaults to an empty read-only map so TranslateExpression always passes a non-null
        // dictionary to the expression context.
        ReverseCollisionCausingColumns = reverseCollisionCausingColumns ?? new ReadOnlyDictionary<string, string>(new Dictionary<string, string>());
        this.decoratedSource = decoratedSource;
    }

    public string CurrentFileName => paths.CurrentFileName;

    public IReadOnlyDictionary<string, string> ReverseCollisionCausingColumns { get; }

    /// <summary>
    /// Init-only, so it stays null unless the creator sets it in an object initializer.
    /// </summary>
    internal ForEachFileDbtBinding? ForEachFileBinding { get; init; }

    public IssueName IssueForExceptionOnPipelineElement => SSISMigrationIssues.SSISSQLException;

    public IssueName IssueForUnsupportedPipelineElement => SSISMigrationIssues.SSISSQLUnsupportedElement;

    public IssueName IssueNameForMultipleTargetForModel => SSISMigrationIssues.SSISMultipleTargetsForModel;

    /// <summary>
    /// No DAG check is made; the answer is true for every transformation and column.
    /// </summary>
    public bool IsInputColumnConnected(Transformation transformation, Column inputColumn)
    {
        return true;
    }

    public bool IsOutputColumnConnected(Transformation transformation, Column outputColumn)
    {
        return true;
    }

    public ILogger Logger { get; }

    /// <summary>
    /// Row count transformations are named from their id, and targets and OLE DB commands keep
    /// their sanitized name with no registry lookup. All others are resolved through the registry
    /// with the kinds they emit.
    /// </summary>
    public string GetModelName(Transformation transformation)
    {
        if (transformation is RowCountTransformation)
        {
            return SanitizeModelNameForDbt(SsisNameUtilities.GetComponentNameWithoutPackage(transformation.Id));
        }

        var candidateBaseName = SanitizeModelNameForDbt(transformation.Name);

        if (transformation is TargetTransformation or OleDbCommandTransformation)
        {
            return candidateBaseName;
        }

        return ResolveConsolidatedModelName(transformation, candidateBaseName, GetEmittedModelKinds(transformation));
    }

    /// <summary>
    /// Callers may pass a single kind or an array because of params. Without a registry the
    /// candidate comes back as given.
    /// </summary>
    public string ResolveConsolidatedModelName(
        Transformation transformation,
        string candidateBaseName,
        params ReferencedModelKind[] modelKinds)
    {
        if (consolidatedModelNames == null)
        {
            return candidateBaseName;
        }

        return consolidatedModelNames.Resolve(dataFlowName, transformation.Id, candidateBaseName, modelKinds);
    }

    /// <summary>
    /// Both overloads return the target column name, so no renaming is applied across entities.
    /// </summary>
    public string GetOriginColumnName(
        string fromEntity,
        string toEntity,
        string toColumnName)
    {
        return toColumnName;
    }

    public string GetOriginColumnName(
        Transformation fromEntity,
        Transformation toEntity,
        string toColumnName)
    {
        return toColumnName;
    }

    /// <summary>
    /// Returns the source node of the first edge that targets the transformation, or null if none
    /// does. With several incoming edges, only the first in Edges order is seen.
    /// </summary>
    public DagNode<Transformation>? GetIncomingEntity(Transformation transformation)
    {
        return DagPipeline.Edges.FirstOrDefault(edge => edge.To.Id == transformation.Id)?.From!;
    }

    /// <summary>
    /// When nothing feeds the transformation, the result is the sanitized placeholder NOT_FOUND
    /// rather than an exception. Otherwise the incoming transformation's name, not its id, is
    /// sanitized and resolved with that transformation's own model kind.
    /// </summary>
    public string GetIncomingDbtModelName(Transformation transformation)
    {
        var incoming = GetIncomingEntityRaw(transformation.Id);
        if (incoming == null)
        {
            return SanitizeModelNameForDbt("NOT_FOUND");
        }
        var candidateBaseName = SanitizeModelNameForDbt(incoming.Name);
        return ResolveConsolidatedModelName(incoming, candidateBaseName, GetReferencedModelKind(incoming));
    }

    /// <summary>
    /// Uses the id rather than the display name that GetModelName uses.
    /// </summary>
    public string FormatModelNameForTransformation(Transformation transformation)
    {
        return SanitizeModelNameForDbt(transformation.Id);
    }

    /// <summary>
    /// Matches edges by target id and returns the first source element, or null.
    /// </summary>
    private Transformation? GetIncomingEntityRaw(string transformationName)
    {
        var entities = DagPipeline.Edges.FirstOrDefault(edge => edge.To.Id == transformationName);
        return entities?.From!.Element;
    }

    /// <summary>
    /// Returns every source in edge order, so a pair joined by several edges appears several times.
    /// </summary>
    public Transformation[] GetIncomingEntities(Transformation transformation)
    {
        return DagPipeline.Edges
            .Where(edge => edge.To.Id == transformation.Id)
            .Select(edge => edge.From.Element)
            .ToArray();
    }

    public string CurrentContextName { get; }

    /// <summary>
    /// Takes the candidate name from the first incoming reference. It then looks for the upstream
    /// transformation whose edge reference, from ResolveReference or falling back to its id,
    /// sanitizes to that same candidate using an ordinal comparison.
    /// </summary>
    public string GetSourceModelName(Transformation transformation, string columnName)
    {
        var incomingReference = DbtSourceModelResolver.ResolveFirstIncomingReference(DagPipeline, transformation, "NOT_FOUND");
        var candidateBaseName = SanitizeModelNameForDbt(incomingReference);

        var incomingModels = GetIncomingEntities(transformation);
        var directIncoming = incomingModels.FirstOrDefault(incoming =>
            DagPipeline.Edges
                .Where(edge => ReferenceEquals(edge.From.Element, incoming) && ReferenceEquals(edge.To.Element, transformation))
                .Select(edge => incoming.ResolveReference(edge) ?? incoming.Id)
                .Any(name => string.Equals(SanitizeModelNameForDbt(name), candidateBaseName, StringComparison.Ordinal)));

        // A single upstream transformation is used even when no reference matched, so it still
        // gets registry resolution.
        if (directIncoming == null && incomingModels.Length == 1)
        {
            directIncoming = incomingModels[0];
        }

        // With no incoming transformation, or several and none matching, the sanitized candidate
        // is returned without a registry lookup.
        if (directIncoming == null)
        {
            return candidateBaseName;
        }

        return ResolveConsolidatedModelName(directIncoming, candidateBaseName, GetReferencedModelKind(directIncoming));
    }

    /// <summary>
    /// Picks the edge between these two exact objects. When a target column is given, the edge's
    /// SSIS_PATH_END must prefix the column's QualifiedColumnId followed by a dot. For example,
    /// path end P1.Out matches P1.Out.Col but not P1.Out2.Col. A column with a null
    /// QualifiedColumnId matches no edge and falls through to the id-based name.
    /// </summary>
    public string GetSourceModelNameForRelation(
        Transformation from,
        Transformation to,
        Column? targetColumn = null)
    {
        // Fan-out: multiple edges exist between the same physical Transformation objects.
        // Filter by SSIS_PATH_END so we pick the edge whose QualifiedColumnId namespace matches
        // the target column being generated — avoids cross-path column aliasing.
        var edge = DagPipeline.Edges.FirstOrDefault(e =>
            ReferenceEquals(e.From.Element, from) &&
            ReferenceEquals(e.To.Element, to) &&
            (targetColumn == null ||
             (targetColumn.QualifiedColumnId != null &&
              e.TryGetMetadata("SSIS_PATH_END", out var pathEnd) &&
              targetColumn.QualifiedColumnId.StartsWith(pathEnd + "."))));

        // Without a matching edge, or when ResolveReference returns null, the from
        // transformation's sanitized id is resolved instead.
        if (edge != null)
        {
            var incomingName = from.ResolveReference(edge);
            if (incomingName != null)
            {
                var candidateBaseName = SanitizeModelNameForDbt(incomingName);
                return ResolveConsolidatedModelName(from, candidateBaseName, GetReferencedModelKind(from));
            }
        }

        return ResolveConsolidatedModelName(from, SanitizeModelNameForDbt(from.Id), GetReferencedModelKind(from));
    }

    /// <summary>
    /// Returns the lineage ID for a transformation.
    /// </summary>
    public string GetLineageIdForTransformation(Transformation transformation)
    {
        return SsisNameUtilities.FormatLineageIdForSourceAndId(decoratedSource,
            CurrentFileName, transformation.Id);
    }

    /// <summary>
    /// Returns Unknown when there is no incoming edge or the incoming id has no DAG node. Otherwise
    /// the kind comes from that node's element.
    /// </summary>
    public ReferencedModelKind GetIncomingModelKind(Transformation toTransformation)
    {
        var incoming = GetIncomingEntityRaw(toTransformation.Id);
        if (incoming == null)
        {
            return ReferencedModelKind.Unknown;
        }

        var node = GetNode(incoming.Id);
        var resolvedIncoming = node?.Element;
        if (resolvedIncoming == null)
        {
            return ReferencedModelKind.Unknown;
        }

        return GetReferencedModelKind(resolvedIncoming);
    }

    /// <summary>
    /// The kind comes from the DAG node found by id, not from the passed object. Flat-file sources
    /// give FlatFileStaging; SourceQualifier, SSIS sources and Excel sources give Staging;
    /// everything else gives Intermediate. A null argument or an id with no node gives Unknown.
    /// </summary>
    public ReferencedModelKind GetReferencedModelKind(Transformation? incoming)
    {
        if (incoming != null)
        {
            var node = GetNode(incoming.Id);
            if (node != null)
            {
                if (node.Element is FlatFileSourceTransformation)
                {
                    return ReferencedModelKind.FlatFileStaging;
                }

                return node.Element switch
                {
                    SourceQualifier or SsisSourceTransformation or SsisExcelSourceTransformation
                        => ReferencedModelKind.Staging,
                    _ => ReferencedModelKind.Intermediate
                };
            }
        }

        return ReferencedModelKind.Unknown;
    }

    private ReferencedModelKind[] GetEmittedModelKinds(Transformation transformation)
    {
        // Lookup and fuzzy lookup transformations give the registry both the Intermediate and the
        // Staging kind.
        if (transformation is SsisLookupTransformation or SsisFuzzyLookupTransformation)
        {
            return [ReferencedModelKind.Intermediate, ReferencedModelKind.Staging];
        }

        return [GetReferencedModelKind(transformation)];
    }

    protected internal static string SanitizeModelNameForDbt(string componentName)
    {
        return SsisNameUtilities.GetFormattedSsisIdentifier(componentName);
    }

    public SqlExpr TranslateExpression(string expression, IEnumerable<Column>? currentColumns = null, Dictionary<string, string>? idsToQualify = null, IEnumerable<EtlVariableReference>? variableReferences = null, Dictionary<string, string>? idResolutions = null, Column? targetColumn = null)
    {
        // A null column set is rejected, while an empty one is accepted.
        if (currentColumns == null)
        {
            throw new NullReferenceException($"{nameof(currentColumns)} cannot be null when translating SSIS expressions.");
        }

        // ToDictionary keyed by Name throws ArgumentException if two columns share a name.
        var expressionContext = new SsisExpressionTranslationContext(idsToQualify,
            SsisFunctionRenamings.RenamingMap,
            currentColumns.ToDictionary(column => column.Name),
            variableReferences,
            this.ReverseCollisionCausingColumns,
            this.ProjectGenerationContext.UdfManager,
            this.ProjectGenerationContext.UdfProcessorContext)
        {
            AddEwiHandler = (compound, issue, args) => this.AddIssueToElement(compound, issue, args)
        };
        return SsisExpressionHelper.TranslateExpressionFromString(expression, expressionContext);
    }

    /// <summary>
    /// Registers the not-converted EWI against CurrentItemName in the assessment report. It then
    /// delegates to the three-argument overload with the same issue to obtain the fallback
    /// expression.
    /// </summary>
    public SqlExpr? GetDefaultExpressionForNonConvertedExpression(string expression, SqlExpr? defaultExpr = null)
    {
        AssessmentReportsServiceForContainer.RegisterEwi(CurrentItemName, SSISMigrationIssues.SSISExpressionNotConverted, [expression]);
        return GetDefaultExpressionForNonConvertedExpression(expression, SSISMigrationIssues.SSISExpressionNotConverted, defaultExpr);
    }

    internal string? DbtProjectName { get; init; }

    /// <summary>
    /// A DbtProjectName set in an object initializer takes precedence. Otherwise the executable
    /// name passes through GetComponentNameWithoutPackage.
    /// </summary>
    protected override string GetDbtProjectName()
    {
        return DbtProjectName ?? SsisNameUtilities.GetComponentNameWithoutPackage(executableName);
    }

    private DagNode<Transformation>? GetNode(string fromEntity)
    {
        // Accepts an exact id, using an invariant-culture comparison, or an id equal to a node's
        // sanitized id, so callers may pass raw or already-sanitized names. The first node in
        // Nodes order wins.
        return DagPipeline.Nodes.FirstOrDefault((node) => node.Id.Equals(fromEntity, StringComparison.InvariantCulture) || SanitizeModelNameForDbt(node.Id).Equals(fromEntity));
    }
}
