using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;

/// <summary>
/// Snowflake Scripting context implementation for InformaticaPowerCenter projects.
/// Implements IEtlIrToSnowflakeContext to provide translation
/// from InformaticaPowerCenter expressions and data transformations to Snowflake Scripting.
/// </summary>
/// <remarks>
/// <para>
/// This context manages CTE (Common Table Expression) naming, DAG traversal,
/// and provides expression translation capabilities for converting InformaticaPowerCenter
/// mappings to Snowflake equivalents.
/// </para>
/// </remarks>
public class InfPcSnowflakeScriptContext : IEtlIrToSnowflakeContext
{
    /// <summary>
    /// The CTE registry lives for the lifetime of this context, so names stay unique across every
    /// step translated through it.
    /// </summary>
    private readonly CteNameRegistry cteNames = new();
    private readonly List<string> fileFormatScripts = new();
    /// <summary>
    /// The lists are exposed read-only through FileFormatScripts and SyntheticVariables and grow
    /// only through the Add methods. Entries keep insertion order and duplicates are not filtered.
    /// </summary>
    private readonly List<EtlVariableDefinition> syntheticVariables = new();

    /// <summary>
    /// Gets or sets the mapping variables, keyed case-insensitively by name.
    /// </summary>
    public IReadOnlyDictionary<string, InfPcMappingVariableRecord> MappingVariables { get; set; } =
        new Dictionary<string, InfPcMappingVariableRecord>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Gets or sets the promoted variable names per lookup transformation. Key is the lookup
    /// transformation name, value is the ordered list of variable names.
    /// </summary>
    public IReadOnlyDictionary<string, IReadOnlyList<string>> LookupPromotedVariables { get; set; } =
        new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Initializes a new instance of the InfPcSnowflakeScriptContext class.
    /// </summary>
    /// <param name="dagPipeline">The DAG pipeline representing all the transformations in the Informatica mapping.</param>
    /// <param name="logger">The logger instance for logging information, warnings, and errors.</param>
    public InfPcSnowflakeScriptContext(
        DagPipeline<Transformation> dagPipeline,
        ILogger logger)
    {
        // The pipeline and the logger are both required, and null for either throws immediately.
        // All other properties are optional settings, and the code reads them without null checks.
        DagPipeline = dagPipeline ?? throw new ArgumentNullException(nameof(dagPipeline));
        Logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    /// <summary>
    /// Gets the DAG pipeline representing all transformations and their relationships.
    /// </summary>
    public DagPipeline<Transformation> DagPipeline { get; }

    /// <summary>
    /// Optional alternate DAG pipeline used for column projection.
    /// </summary>
    public DagPipeline<Transformation>? ColumnProjectionDagPipeline { get; set; }

    /// <summary>
    /// Gets the logger instance for recording translation information and errors.
    /// </summary>
    public ILogger Logger { get; }

    /// <summary>
    /// Gets or sets the instance-level table name overrides.
    /// </summary>
    public IReadOnlyDictionary<string, string>? InstanceTableNames { get; set; }

    /// <summary>
    /// Gets or sets the name of the current mapping being translated.
    /// </summary>
    public string MappingName { get; set; }

    /// <summary>
    /// Gets or sets the unconnected lookup transformations available within the current mapping.
    /// </summary>
    public IReadOnlyDictionary<string, InfPcUnconnectedLookup> UnconnectedLookups { get; set; }

    /// <summary>
    /// Gets or sets the unconnected normal-type stored-procedure call sites used in the
    /// current mapping.
    /// </summary>
    public IReadOnlyDictionary<string, InfPcUnconnectedNormalSpInfo> UnconnectedNormalSpCatalog { get; set; }

    /// <summary>
    /// Gets or sets the shared stored-procedure call lift session passed to the expression translator.
    /// </summary>
    public Translations.InfPcConstantSpCallLiftSession? ConstantSpCallLiftSession { get; set; }

    /// <summary>
    /// Gets or sets the accumulated bad-record predicates, forwarded to the expression
    /// translation context by <see cref="TranslateExpression"/>.
    /// </summary>
    public List<Miberia.AnsiSql.AST.SqlExpr>? RowErrorConditions { get; set; }

    /// <summary>
    /// Gets or sets whether the abort gate is active; forwarded to the expression translator.
    /// </summary>
    public bool AbortGateActive { get; set; }

    /// <summary>
    /// Registers a CTE name for a transformation.
    /// </summary>
    public void RegisterCteName(
        string transformationId,
        string cteName)
    {
        cteNames.Register(transformationId, cteName);
    }

    /// <summary>
    /// Retrieves an existing CTE name for a transformation.
    /// </summary>
    public string GetCteName(string transformationId)
    {
        return cteNames.Get(transformationId);
    }

    /// <inheritdoc />
    public string GetUpstreamCteName(Transformation transformation)
    {
        // This returns null when there is no upstream step or the node carries no element.
        var incomingNode = GetIncomingEntity(transformation);
        if (incomingNode?.Element == null)
        {
            return null;
        }

        // A name registered for the upstream step takes precedence. When none is registered, the
        // conventional name derived from the step's name is returned, but it is not registered.
        var registeredName = cteNames.Get(incomingNode.Element.Id);
        if (registeredName != null)
        {
            return registeredName;
        }

        return InfPcInlineNamingConventions.CteName(incomingNode.Element.Name);
    }

    /// <inheritdoc />
    public DagNode<Transformation> GetIncomingEntity(Transformation transformation)
    {
        // Any edge arriving straight from a sequence generator wins over every other input, so the
        // generated key column is read from that generator's CTE. When several such edges exist,
        // the first one in edge order is used.
        var sequenceGeneratorIncoming = DagPipeline.Edges
            .Where(e => e.To?.Element == transformation
                && e.From?.Element is InfPcSequenceGeneratorTransformation)
            .Select(e => e.From)
            .FirstOrDefault();
        if (sequenceGeneratorIncoming is not null)
        {
            return sequenceGeneratorIncoming;
        }

        var defaultIncoming = DagPipelineQueries.GetIncomingEntity(DagPipeline, transformation);
        if (defaultIncoming?.Element != null
            && !DescendsFromPhantomSequenceGenerator(defaultIncoming.Element))
        {
            // This applies only when the default input does not itself trace back to a sequence
            // generator. In that case, another input that does trace back to one is returned in
            // place of the default. If no input qualifies, the default input stands.
            var sequenceIncoming = DagPipeline.Edges
                .Where(e => e.To?.Element == transformation
                    && e.From?.Element != null
                    && e.From.Element != defaultIncoming.Element
                    && DescendsFromPhantomSequenceGenerator(e.From.Element))
                .Select(e => e.From)
                .FirstOrDefault();
            if (sequenceIncoming is not null)
            {
                return sequenceIncoming;
            }
        }
        return defaultIncoming;
    }

    /// <summary>
    /// Walks the upstream edges of <paramref name="element"/> breadth-first and returns
    /// true as soon as an <see cref="InfPcSequenceGeneratorTransformation"/> ancestor is
    /// found. Used by <see cref="GetIncomingEntity"/> to prefer inputs fed by a sequence generator.
    /// </summary>
    private bool DescendsFromPhantomSequenceGenerator(Transformation? element)
    {
        // The visited set lets each ancestor be enqueued at most once. Without it, a node
        // reachable through several paths would be queued repeatedly.
        var visited = new HashSet<Transformation>();
        var queue = new Queue<Transformation>();
        // The starting element is enqueued and marked visited, but it is never tested as a
        // sequence generator itself. Only its ancestors are checked.
        queue.Enqueue(element);
        visited.Add(element);
        while (queue.Count > 0)
        {
            var current = queue.Dequeue();
            // Each dequeue rescans the full edge list, so the walk costs nodes times edges. Edges
            // with a missing endpoint element are skipped.
            foreach (var edge in DagPipeline.Edges)
            {
                if (edge.To?.Element != current)
                {
                    continue;
                }
                var upstream = edge.From?.Element;
                if (upstream == null)
                {
                    continue;
                }
                if (upstream is InfPcSequenceGeneratorTransformation)
                {
                    return true;
                }
                if (visited.Add(upstream))
                {
                    queue.Enqueue(upstream);
                }
            }
        }
        return false;
    }

    /// <inheritdoc />
    public bool IsInputColumnConnected(Transformation transformation, Column inputColumn)
    {
        // Target fields are matched with exact, case-sensitive equality. Contrast this with the
        // case-insensitive source-field match in IsOutputColumnConnected, which means one name can
        // count as connected on output but not on input.
        return DagPipeline.Edges.Any(edge =>
            edge.To?.Element == transformation
            && edge.TryGetMetadata("TARGETFIELD", out string targetField)
            && targetField == inputColumn.Name);
    }

    /// <inheritdoc />
    public bool IsOutputColumnConnected(Transformation transformation, Column outputColumn)
    {
        // Source fields are compared ignoring case.
        return DagPipeline.Edges.Any(edge =>
            edge.From?.Element == transformation
            && edge.TryGetMetadata("SOURCEFIELD", out string sourceField)
            && string.Equals(sourceField, outputColumn.Name, StringComparison.OrdinalIgnoreCase));
    }

    /// <inheritdoc />
    public string GetOriginColumnName(
        Transformation fromEntity,
        Transformation toEntity,
        string toColumnName)
    {
        // The edge must join exactly these two steps and feed the given target field. If several
        // edges qualify, the first in edge order supplies the answer.
        var edge = DagPipeline.Edges.FirstOrDefault(e =>
            e.From?.Element == fromEntity &&
            e.To?.Element == toEntity &&
            e.TryGetMetadata("TARGETFIELD", out string targetField) &&
            targetField == toColumnName);

        // This returns null when no such edge exists or the edge has no SOURCEFIELD metadata.
        return edge?.TryGetMetadata("SOURCEFIELD", out string sourceField) == true
            ? sourceField
            : null;
    }

    /// <inheritdoc />
    public string GetSourceTableName(Transformation transformation)
    {
        // Sources and source qualifiers report their own name, and every other step does the same.
        // The type checks therefore do not change the result.
        if (transformation is Source source)
        {
            return source.Name;
        }

        if (transformation is SourceQualifier sq)
        {
            return sq.Name;
        }

        return transformation.Name;
    }

    /// <inheritdoc />
    public string GetTargetTableName(Transformation transformation)
        => DagPipelineQueries.GetTargetTableName(transformation);

    /// <summary>
    /// Generates a unique CTE name for a transformation.
    /// </summary>
    public string GenerateCteName(Transformation transformation)
    {
        // The conventional name is only a starting point. The registry allocates a name that is
        // unique within this context and binds it to the step's Id, so two steps with the same
        // name do not produce clashing CTEs.
        var baseCteName = InfPcInlineNamingConventions.CteName(transformation.Name);
        return cteNames.Allocate(transformation.Id, baseCteName);
    }

    /// <summary>
    /// Translates an Informatica PowerCenter expression to Snowflake Scripting syntax.
    /// </summary>
    public Miberia.AnsiSql.AST.SqlExpr TranslateExpression(
        string expression,
        IEnumerable<Column> columns,
        IEnumerable<EtlVariableReference> variableReferences,
        EtlIssueReporter issueReporter)
    {
        // A null, empty or whitespace-only expression yields null without creating a translator.
        if (string.IsNullOrWhiteSpace(expression))
        {
            return null;
        }

        try
        {
            // A new translator is built on every call, using the current values of the
            // mapping-level properties. Setting those properties after a call affects only later
            // translations.
            var expressionTranslator = new Translations.InfPcExprToScriptingExprTranslator(
                UnconnectedLookups,
                MappingName,
                LookupPromotedVariables,
                ConstantSpCallLiftSession,
                AbortGateActive);

            return DbtGeneration.ExpressionProcessing.InfPcExpressionTranslationGateway.Translate(
                expression,
                expressionTranslator,
                () => new DbtGeneration.ExpressionProcessing.InformaticaExpressionTranslator.TranslationContext(
                    functionRenamings: EtlToDbt.Constants.InformaticaFunctionMappings.FunctionMappings,
                    currentColumns: columns,
                    issueReporter: issueReporter,
                    variableReferences: variableReferences,
                    mappingName: MappingName,
                    instanceTableNames: InstanceTableNames,
                    rowErrorConditions: RowErrorConditions));
        }
        catch (Exception ex)
        {
            // Any exception is logged with only its message and turned into null. Callers must
            // treat null as meaning either an empty input or a failed translation.
            Logger.LogError(
                "Failed to translate Informatica expression '{Expression}': {Message}",
                expression,
                ex.Message);

            return null;
        }
    }

    /// <inheritdoc />
    public IReadOnlyList<string> FileFormatScripts => fileFormatScripts;

    /// <inheritdoc />
    public IReadOnlyList<EtlVariableDefinition> SyntheticVariables => syntheticVariables;

    /// <inheritdoc />
    public void AddFileFormatScript(string script) => fileFormatScripts.Add(script);

    /// <inheritdoc />
    public void AddSyntheticVariable(EtlVariableDefinition variable) => syntheticVariables.Add(variable);
}
