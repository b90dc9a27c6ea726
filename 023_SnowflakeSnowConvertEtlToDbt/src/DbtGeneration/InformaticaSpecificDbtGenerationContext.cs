/*
 * Answers questions about a transformation pipeline graph and turns its transformations into dbt
 * model names during Informatica PowerCenter to dbt generation. Column-level questions (is a port
 * wired, which source field feeds a target field, which node feeds which) are answered by scanning
 * the pipeline's edges and matching their TARGETFIELD and SOURCEFIELD metadata without regard to
 * case. Each model name comes from FormatModelNameFromFullName and then
 * ResolveConsolidatedModelName, which consults the optional consolidated name registry keyed by
 * CurrentContextName and the transformation Id. Expression translation goes to the PowerCenter
 * expression helper with a callback that drops any issue in the current suppression set, which
 * SuppressExpressionIssues installs and its returned scope restores.
 */
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

public class InformaticaSpecificDbtGenerationContext
    : BaseEtlIrToDbtContext, IEtlIrToDbtContext, IContextWithVariables, IInfPcDbtOverrideContext
{
    public ILogger Logger { get; }

    /// <summary>
    /// Optional registry; when it is null, ResolveConsolidatedModelName hands back the formatted
    /// candidate name unchanged.
    /// </summary>
    private readonly InfPcConsolidatedModelNameRegistry? consolidatedModelNames;

    /// <summary>
    /// Null means nothing is suppressed. The translation callback reads this field each time an
    /// issue is raised, so only issues raised while a suppression scope is open are affected.
    /// </summary>
    private IReadOnlyCollection<IssueName>? suppressedExpressionIssues;
    /// <summary>
    /// Starts empty so Variables and Parameters yield nothing, rather than throwing, until
    /// definitions are assigned.
    /// </summary>
    public IReadOnlyList<EtlVariableDefinition> AllDefinitions { get; set; } = [];

    public InformaticaSpecificDbtGenerationContext(
        string currentContextName,
        string currentItemName,
        DagPipeline<Transformation> dagPipeline,
        DbtProjectGenerationContext projectGenerationContext,
        IEtlAssessmentBuilderForPipelineContainer assessmentReportsServiceForContainer,
        MigrationPathInfo paths,
        IFileSystemService fileSystemService,
        InfPcConsolidatedModelNameRegistry? consolidatedModelNames = null)
        : base(
              paths,
              projectGenerationContext,
              dagPipeline,
              assessmentReportsServiceForContainer,
              fileSystemService,
              currentItemName)
    {
        // Used as the first key for consolidated model names and passed to every expression
        // translation.
        CurrentContextName = currentContextName;
        // Same value the base receives as its item name; it is the item the "not converted"
        // warnings are registered against.
        CurrentItemFullName = currentItemName;
        Logger = projectGenerationContext.Logger;
        this.consolidatedModelNames = consolidatedModelNames;
    }

    public string? CurrentFileName => paths.CurrentFileName;

    public IssueName IssueForExceptionOnPipelineElement => IssueName.InformaticaPowerCenterTransformationException;

    public IssueName IssueForUnsupportedPipelineElement => IssueName.InformaticaPowerCenterUnsupportedTransformationType;

    public IssueName IssueNameForMultipleTargetForModel => IssueName.InformaticaPowerCenterMultipleTargetCaseSensitiveModelName;

    public IssueName IssueNameForDuplicateTargetsUnionAll => IssueName.InformaticaPowerCenterDuplicateTargetsWithUnionAll;
    public string CurrentItemFullName { get; private set; }
    /// <summary>
    /// Maps a target table transformation name to its carry column mappings (NEW_COL, SOURCE_COL pairs).
    /// </summary>
    public IReadOnlyDictionary<string, IReadOnlyList<CarryColumnMapping>>? CarryColumns { get; set; }

    public MappingLocationOverrideMetadata? LocationOverride { get; set; }

    public string? FolderName { get; set; }

    public string? PackagePrefix { get; set; }

    public IReadOnlyDictionary<string, string>? InstanceTableNames { get; set; }

    public IReadOnlyDictionary<string, string>? LookupPackagePrefixes { get; set; }

    /// <summary>
    /// Lazy filter, so it reflects whatever list AllDefinitions holds when enumerated; each
    /// definition lands in exactly one of Variables or Parameters.
    /// </summary>
    public IEnumerable<EtlVariableDefinition> Variables => AllDefinitions.Where(d => !d.IsParameter);

    public IEnumerable<EtlVariableDefinition> Parameters => AllDefinitions.Where(d => d.IsParameter);

    public IEnumerable<ISqlStatement>? VariableStatements { get; set; }

    /// <summary>
    /// True when any edge into this transformation carries a TARGETFIELD equal to the column name,
    /// ignoring case; edges without TARGETFIELD never count.
    /// </summary>
    public bool IsInputColumnConnected(Transformation transformation, Column inputColumn)
    {
        return DagPipeline.Edges.Any(edge =>
            edge.To.Element == transformation &&
            edge.TryGetMetadata("TARGETFIELD", out string targetField) &&
            string.Equals(targetField, inputColumn.Name, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Mirror of IsInputColumnConnected for outgoing edges, matched on SOURCEFIELD instead of
    /// TARGETFIELD.
    /// </summary>
    public bool IsOutputColumnConnected(Transformation transformation, Column outputColumn)
    {
        return DagPipeline.Edges.Any(edge =>
            edge.From.Element == transformation &&
            edge.TryGetMetadata("SOURCEFIELD", out string sourceField) &&
            string.Equals(sourceField, outputColumn.Name, StringComparison.OrdinalIgnoreCase));
    }

    public string GetModelName(Transformation transformation)
    {
        // Only this entry point strips the transformation suffix; GetIncomingDbtModelName formats
        // the raw name, so the two can differ for the same transformation.
        var trimmedTransformationName = InfPcNameUtilities.RemoveTransformationSuffixIfRequired(transformation.Name);
        var candidateBaseName = FormatModelNameFromFullName(trimmedTransformationName);
        return ResolveConsolidatedModelName(transformation, candidateBaseName, GetReferencedModelKind(transformation));
    }

    /// <summary>
    /// The dbt project is named after the current item.
    /// </summary>
    protected override string GetDbtProjectName()
    {
        return CurrentItemName;
    }

    /// <summary>
    /// Gets the origin column name for a target column from the edge's SOURCEFIELD metadata.
    /// </summary>
    /// <param name="fromEntity">The source transformation entity</param>
    /// <param name="toEntity">The target transformation entity</param>
    /// <param name="toColumnName">The target column name</param>
    /// <returns>The origin column name, or null if not found</returns>
    public string? GetOriginColumnName(Transformation fromEntity, Transformation toEntity, string toColumnName)
    {
        var fromNode = GetNode(fromEntity);
        var toNode = GetNode(toEntity);
        // Null when either transformation is absent from the pipeline, when no edge between them
        // targets the column, or when that edge has no SOURCEFIELD.
        return GetOriginColumnNameFromNodes(toColumnName, fromNode, toNode);
    }

    private string? GetOriginColumnNameFromNodes(string toColumnName, DagNode<Transformation>? fromNode, DagNode<Transformation>? toNode)
    {
        if (fromNode is null || toNode is null)
        {
            Logger.LogDebug("Cannot resolve origin column name: fromNode or toNode is null for column {ColumnName}", toColumnName);
            return null;
        }
        var edge = GetEdgeWithTargetColumnName(fromNode, toNode, toColumnName);
        if (edge is not null && edge.TryGetMetadata("SOURCEFIELD", out string originColumnName))
        {
            return originColumnName;
        }

        return null;
    }

    /// <summary>
    /// Linear scan returning the first node whose Element equals the given transformation by ==;
    /// null when the transformation is not in the pipeline.
    /// </summary>
    private DagNode<Transformation>? GetNode(Transformation fromEntity)
    {
        return DagPipeline.Nodes.FirstOrDefault(node => node.Element == fromEntity);
    }

    /// <summary>
    /// Gets the first incoming transformation for a given transformation.
    /// This is a compatibility method that delegates to GetFromNodeInstance.
    /// </summary>
    /// <param name="transformation">The transformation to get incoming entities for</param>
    /// <returns>The first incoming transformation</returns>
    public DagNode<Transformation>? GetIncomingEntity(Transformation transformation)
    {
        return GetFromNodeInstance(transformation);
    }

    /// <summary>
    /// Gets the dbt model name of the first incoming transformation for a given transformation.
    /// </summary>
    /// <param name="transformation">The transformation to get the incoming source model name for</param>
    /// <returns>The dbt model name of the incoming source, or null if not available</returns>
    public string? GetIncomingDbtModelName(Transformation transformation)
    {
        // Only the first incoming edge, in edge order, is considered, so with several inputs the
        // other sources are ignored.
        var incomingNode = GetFromNodeInstance(transformation);
        if (incomingNode is null)
        {
            return null;
        }

        var sourceTransformation = incomingNode.Element;
        var candidateBaseName = FormatModelNameFromFullName(sourceTransformation.Name);
        return ResolveConsolidatedModelName(sourceTransformation, candidateBaseName, GetReferencedModelKind(sourceTransformation));
    }

    private DagNode<Transformation>? GetFromNodeInstance(Transformation transformationName)
    {
        var sourceNode = GetNode(transformationName);
        if (sourceNode is null)
        {
            Logger.LogDebug("Source node not found for transformation: {TransformationName}", transformationName);
            return null;
        }
        // Matches on node Id and returns the From node of the first edge into it, or null when
        // nothing feeds the node.
        return DagPipeline.Edges.FirstOrDefault(edge => edge.To.Id == sourceNode.Id)?.From;
    }

    private IEnumerable<DagNode<Transformation>> GetFromNodeInstances(Transformation transformationName)
    {
        var sourceNode = GetNode(transformationName);
        if (sourceNode is null)
        {
            Logger.LogDebug("Source node not found for transformation: {TransformationName}", transformationName);
            return [];
        }
        // Lazy and not deduplicated: a source linked by three column edges appears three times.
        // Nodes are compared with == here, not by Id.
        return DagPipeline.Edges
            .Where(edge => edge.To == sourceNode)
            .Select(edge => edge.From);
    }

    /// <summary>
    /// Gets all incoming transformations for a specific transformation.
    /// </summary>
    /// <param name="transformation">The transformation to get incoming entities for</param>
    /// <returns>Collection of incoming transformations, or empty if none found</returns>
    public Transformation[] GetIncomingEntities(Transformation transformation)
    {
        var sourceNode = GetNode(transformation);
        if (sourceNode is null)
        {
            Logger.LogDebug("Source node not found for incoming entities: {TransformationName}", transformation.Id);
            return [];
        }
        // Distinct collapses the per-column edges, so two sources wired through five ports yield
        // an array of two.
        return [.. DagPipeline.Edges
            .Where(edge => edge.To == sourceNode)
            .Select(edge => edge.From.Element)
            .Distinct()];
    }

    public string CurrentContextName { get; private set; }

    /// <summary>
    /// Gets the source model name for a specific edge relationship using edge metadata.
    /// </summary>
    /// <param name="from">The source transformation</param>
    /// <param name="to">The target transformation</param>
    /// <param name="targetColumn">The specific target column (used for cross-source refs like Lookup ports in Aggregator)</param>
    /// <returns>The model name of the source transformation, or null if edge not found or source column not available</returns>
    public string? GetSourceModelNameForRelation(Transformation from, Transformation to, Column? targetColumn = null)
    {
        // With no target column, the first edge between the pair is taken whatever port it
        // carries; with one, the edge's TARGETFIELD must match its name, ignoring case.
        var edge = DagPipeline.Edges.FirstOrDefault(edge =>
            edge.From.Element == from &&
            edge.To.Element == to &&
            (targetColumn == null ||
             (edge.TryGetMetadata("TARGETFIELD", out string targetFieldName) &&
              string.Equals(targetFieldName, targetColumn.Name, StringComparison.OrdinalIgnoreCase))));

        // The reference is resolved only when the chosen edge carries SOURCEFIELD;
        // ResolveReference receives the edge itself, so the name can depend on which port is
        // connected.
        if (edge?.TryGetMetadata("SOURCEFIELD", out string sourceFieldName) == true)
        {
            var fullName = from.ResolveReference(edge);
            if (fullName != null)
            {
                var candidateBaseName = FormatModelNameFromFullName(fullName);
                return ResolveConsolidatedModelName(from, candidateBaseName, GetReferencedModelKind(from));
            }
        }

        // Reached when no edge matched, the edge had no SOURCEFIELD, or ResolveReference gave
        // null; the name is then built from the source's Id, so this path still yields a model
        // name.
        var candidateBaseName2 = FormatModelNameFromFullName(from.Id);
        return ResolveConsolidatedModelName(from, candidateBaseName2, GetReferencedModelKind(from));
    }

    /// <summary>
    /// Gets the source model name for a target column from its incoming relationships.
    /// This is the non-cached version that searches through incoming edges.
    /// </summary>
    /// <param name="transformation">The target transformation</param>
    /// <param name="targetColumn">The target column name</param>
    /// <returns>The model name of the source, or null if not found</returns>
    public string? GetSourceModelName(Transformation transformation, string targetColumn)
    {
        // An empty or null column name ends the search at once, before any node lookup.
        if (string.IsNullOrEmpty(targetColumn))
        {
            Logger.LogDebug("Target column name is null or empty for transformation: {TransformationName}", transformation.Id);
            return null;
        }

        var incomingNodes = GetFromNodeInstances(transformation);
        // If the transformation is not in the pipeline this is null, but GetFromNodeInstances then
        // yields nothing, so the loop never passes the null on.
        var toNode = GetNode(transformation);

        // The first incoming node whose edge targets the column, carries SOURCEFIELD and resolves
        // to a name wins; sources failing any step are skipped, not treated as errors.
        foreach (var incomingNode in incomingNodes)
        {
            var edge = GetEdgeWithTargetColumnName(incomingNode, toNode!, targetColumn);
            if (edge?.TryGetMetadata("SOURCEFIELD", out string sourceFieldName) == true)
            {
                var fullName = incomingNode.Element.ResolveReference(edge);
                if (fullName != null)
                {
                    var candidateBaseName = FormatModelNameFromFullName(fullName);
                    return ResolveConsolidatedModelName(incomingNode.Element, candidateBaseName, GetReferencedModelKind(incomingNode.Element));
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Drops the first two dot segments only when there are more than two, then joins the rest with
    /// double underscores before sanitizing. Example: "F.M.Exp_Calc" has three parts and becomes
    /// "Exp_Calc"; "a.b.c.d" becomes "c__d"; "A.B" keeps both parts as "A__B".
    /// </summary>
    private static string FormatModelNameFromFullName(string name)
    {
        var parts = name.Split('.');
        var startIndex = parts.Length > 2 ? 2 : 0;
        var joinedName = string.Join("__", parts.Skip(startIndex));
        return InfPcNameUtilities.SanitizeForDbtModelName(joinedName);
    }

    private string ResolveConsolidatedModelName(
        Transformation transformation,
        string candidateBaseName,
        ReferencedModelKind modelKind)
    {
        if (consolidatedModelNames is null)
        {
            return candidateBaseName;
        }

        // The registry is keyed by context name and transformation Id, with the candidate name and
        // model kind passed along; its out value is discarded.
        return consolidatedModelNames.Resolve(CurrentContextName, transformation.Id, candidateBaseName, modelKind, out _);
    }

    public ReferencedModelKind GetIncomingModelKind(Transformation toTransformation)
    {
        // Takes the kind of the first incoming node only; a transformation with no input gets
        // Unknown.
        var incomingNode = GetIncomingEntity(toTransformation);
        if (incomingNode is null)
        {
            return ReferencedModelKind.Unknown;
        }
        return GetReferencedModelKind(incomingNode.Element);
    }

    public ReferencedModelKind GetReferencedModelKind(Transformation? incoming)
    {
        // A transformation not found in the pipeline is Unknown even if its type would map to
        // another kind.
        if (incoming is not null && GetNode(incoming) is not null)
        {
            var node = GetNode(incoming)!;
            // Arms are tried top to bottom, so a type matching several patterns takes the
            // earliest; any other transformation type falls through to Intermediate.
            return node.Element switch
            {
                SourceQualifier => ReferencedModelKind.Staging,
                Source or TargetTransformation => ReferencedModelKind.Unknown,
                InfPcSequenceGeneratorTransformation => ReferencedModelKind.PhantomIntermediate,
                _ => ReferencedModelKind.Intermediate
            };
        }
        return ReferencedModelKind.Unknown;
    }

    public string? GetLineageIdForTransformation(Transformation transformation)
    {
        // The transformation Id serves directly as its lineage id.
        return transformation.Id;
    }

    public IDisposable SuppressExpressionIssues(params IssueName[] issues)
    {
        // The new set replaces rather than merges with an outer set; the saved value is restored
        // on dispose, so nested scopes must be disposed innermost first, as using blocks do.
        var previous = suppressedExpressionIssues;
        suppressedExpressionIssues = issues;
        return new ExpressionIssueSuppressionScope(this, previous);
    }

    public override Column? FindReceivingColumn(IEnumerable<Column> columns, string name)
    {
        // Name matching is delegated to the FindByName extension on the column sequence.
        return columns.FindByName(name);
    }

    public SqlExpr? TranslateExpression(
        string expression,
        IEnumerable<Column>? currentColumns = null,
        Dictionary<string, string>? idsToQualify = null,
        IEnumerable<EtlVariableReference>? variableReferences = null,
        Dictionary<string, string>? idResolutions = null,
        Column? targetColumn = null)
    {
        // Issues in the suppression set return the compound expression unchanged, and all others
        // go through AddIssueToElement.
        return InformaticaPowerCenterExpressionHelper.TranslateExpressionFromString(
            expression,
            idsToQualify,
            (compound, issueName, args) =>
                suppressedExpressionIssues is not null && suppressedExpressionIssues.Contains(issueName)
                    ? compound
                    : AddIssueToElement(compound, issueName, args),
            variableReferences,
            ProjectGenerationContext.UdfManager,
            ProjectGenerationContext.UdfProcessorContext,
            CurrentContextName,
            idResolutions,
            currentColumns,
            InstanceTableNames,
            IsGeneratingMacro ? PackagePrefix : null,
            LookupPackagePrefixes,
            targetColumn);
    }

    public SqlExpr GetDefaultExpressionForNonConvertedExpression(string expression, SqlExpr? defaultExpr = null)
    {
        // Registers the warning against the current item with the source expression as its
        // argument before building the fallback expression.
        AssessmentReportsServiceForContainer.RegisterEwi(
            CurrentItemFullName,
            IssueName.InformaticaPowerCenterExpressionConversionTransformationNotFound,
            [expression]);
        // Calls the overload taking an explicit issue name, passing the same issue name registered
        // just above.
        return GetDefaultExpressionForNonConvertedExpression(
            expression,
            IssueName.InformaticaPowerCenterExpressionConversionTransformationNotFound,
            defaultExpr);
    }

    /// <summary>
    /// Gets the edge between two nodes that has the specified target column name in its metadata.
    /// </summary>
    /// <param name="fromNode">The source node</param>
    /// <param name="toNode">The target node</param>
    /// <param name="toColumnName">The target column name to search for</param>
    /// <returns>The edge with the matching target column name, or null if not found</returns>
    private DagEdge<Transformation>? GetEdgeWithTargetColumnName(DagNode<Transformation> fromNode, DagNode<Transformation> toNode, string toColumnName)
    {
        // Nodes are matched with ==, and the column against TARGETFIELD ignoring case; the first
        // matching edge is returned, so duplicate wiring of one port uses the earliest edge.
        return DagPipeline.Edges.FirstOrDefault(edge =>
            edge.From == fromNode &&
            edge.To == toNode &&
            edge.TryGetMetadata("TARGETFIELD", out string targetFieldName) &&
            string.Equals(targetFieldName, toColumnName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Disposable for <see cref="SuppressExpressionIssues"/>: restores
    /// the previous value of the field on dispose. Supports nesting.
    /// </summary>
    private sealed class ExpressionIssueSuppressionScope : IDisposable
    {
        private readonly InformaticaSpecificDbtGenerationContext owner;
        private readonly IReadOnlyCollection<IssueName>? previous;

        public ExpressionIssueSuppressionScope(
            InformaticaSpecificDbtGenerationContext owner,
            IReadOnlyCollection<IssueName>? previous)
        {
            this.owner = owner;
            this.previous = previous;
        }

        public void Dispose()
        {
            // Writes the saved set back even if it is null, which ends suppression for the
            // outermost scope.
            owner.suppressedExpressionIssues = previous;
        }
    }
}
