using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;

/// <summary>
/// Context for SSIS-to-Snowflake translations.
/// </summary>
public class SsisSnowflakeScriptContext : ISsisSnowflakeScriptContext
{
    /// <summary>
    /// Used only for lineage ids and may be null.
    /// </summary>
    private readonly IDecorated? decoratedSource;
    private readonly string? currentFileName;
    // Emitted CTE identity. See CteNameRegistry for the (plain + suffix) policy.
    private readonly CteNameRegistry cteNames = new();
    private readonly List<string> fileFormatScripts = [];
    private readonly List<EtlVariableDefinition> syntheticVariables = [];

    /// <summary>
    /// Initializes a new instance of the <see cref="SsisSnowflakeScriptContext"/> class.
    /// </summary>
    /// <param name="dagPipeline">The DAG pipeline containing all transformations and edges.</param>
    /// <param name="logger">The logger for diagnostic messages during translation.</param>
    /// <param name="assessmentReportsServiceForContainer">The assessment service for tracking metrics.</param>
    /// <param name="ewiService">The EWI service for issue reporting.</param>
    /// <param name="decoratedSource">The source file for lineage ID formatting.</param>
    /// <param name="currentFileName">The current file name for lineage base name.</param>
    public SsisSnowflakeScriptContext(
        DagPipeline<Transformation> dagPipeline,
        ILogger logger,
        IEtlAssessmentBuilderForPipelineContainer assessmentReportsServiceForContainer,
        IEtlEwiService ewiService,
        IDecorated? decoratedSource = null,
        string? currentFileName = null)
    {
        DagPipeline = dagPipeline ?? throw new ArgumentNullException(nameof(dagPipeline));
        Logger = logger ?? throw new ArgumentNullException(nameof(logger));
        AssessmentReportsServiceForContainer = assessmentReportsServiceForContainer ?? throw new ArgumentNullException(nameof(assessmentReportsServiceForContainer));
        EwiService = ewiService ?? throw new ArgumentNullException(nameof(ewiService));
        this.decoratedSource = decoratedSource;
        this.currentFileName = currentFileName;
    }

    /// <summary>
    /// Gets the DAG pipeline containing all transformations and their connections.
    /// </summary>
    public DagPipeline<Transformation> DagPipeline { get; }

    /// <summary>
    /// Gets the logger for diagnostic messages during translation.
    /// </summary>
    public ILogger Logger { get; }

    /// <summary>
    /// Gets the assessment service for tracking migration metrics.
    /// </summary>
    public IEtlAssessmentBuilderForPipelineContainer AssessmentReportsServiceForContainer { get; }

    /// <summary>
    /// Gets the EWI service for issue reporting.
    /// </summary>
    public IEtlEwiService EwiService { get; }

    /// <summary>
    /// Registers a CTE name for a transformation.
    /// </summary>
    /// <param name="transformationId">The transformation ID.</param>
    /// <param name="cteName">The CTE name to register.</param>
    public void RegisterCteName(string transformationId, string cteName)
    {
        cteNames.Register(transformationId, cteName);
    }

    /// <summary>
    /// Gets the CTE name for a transformation.
    /// </summary>
    /// <param name="transformationId">The transformation ID.</param>
    /// <returns>The CTE name, or null if not found.</returns>
    public string? GetCteName(string transformationId)
    {
        return cteNames.Get(transformationId);
    }

    /// <summary>
    /// Gets the CTE name for the upstream transformation connected to this one.
    /// </summary>
    /// <param name="transformation">The current transformation.</param>
    /// <returns>The upstream CTE name, or null if no upstream transformation exists.</returns>
    public string? GetUpstreamCteName(Transformation transformation)
    {
        // Only the first incoming edge counts, so for fan-in the upstream name comes from one
        // input only.
        var incomingNode = GetIncomingEntity(transformation);
        if (incomingNode?.Element is null)
        {
            return null;
        }

        // Returns null when the upstream step exists but has not registered a CTE yet, so
        // translation order matters.
        return GetCteName(incomingNode.Element.Id);
    }

    /// <summary>
    /// Gets the incoming entity (transformation) connected to the current transformation.
    /// </summary>
    /// <param name="transformation">The current transformation.</param>
    /// <returns>The incoming entity node, or null if not found.</returns>
    public DagNode<Transformation>? GetIncomingEntity(Transformation transformation)
        => DagPipelineQueries.GetIncomingEntity(DagPipeline, transformation);

    /// <summary>
    /// Checks if an input column is connected to the transformation.
    /// </summary>
    /// <param name="transformation">The transformation.</param>
    /// <param name="inputColumn">The input column.</param>
    /// <returns>True if the column is connected.</returns>
    public bool IsInputColumnConnected(Transformation transformation, Column inputColumn)
    {
        // In DTSX, if a column is in the input collection, it's connected
        // Unlike SSIS LineageIds, we don't need to check individual column links
        // The presence of the column in the input columns means it's part of the data flow
        return DagPipeline.Edges.Any(edge => edge.To?.Element == transformation);
    }

    /// <summary>
    /// Checks if an output column is connected (used by downstream transformations).
    /// </summary>
    /// <param name="transformation">The transformation.</param>
    /// <param name="outputColumn">The output column.</param>
    /// <returns>True if the column is connected.</returns>
    public bool IsOutputColumnConnected(Transformation transformation, Column outputColumn)
    {
        // In DTSX, if a column is in the output collection, it's potentially a source for downstream
        // Unlike SSIS LineageIds, we don't check individual column links
        // The presence of the column in the output columns means it could be used downstream
        return true;
    }

    /// <summary>
    /// Gets the origin column name from the upstream transformation.
    /// </summary>
    /// <param name="fromEntity">The source (upstream) entity.</param>
    /// <param name="toEntity">The destination (downstream) entity.</param>
    /// <param name="toColumnName">The destination column name.</param>
    /// <returns>The origin column name, or null if not found.</returns>
    /// <remarks>
    /// This method is not applicable to DTSX. In DTSX, columns are referenced by their name,
    /// and connections between transformations are implicit through the data flow structure.
    /// The transformation itself contains the OriginSource field that already identifies the upstream column.
    /// </remarks>
    public string? GetOriginColumnName(Transformation fromEntity, Transformation toEntity, string toColumnName)
    {
        // For DTSX, the origin is already embedded in the column reference
        // The translator should use column.OriginSource directly
        return null;
    }

    /// <summary>
    /// Gets the source table name for a transformation.
    /// </summary>
    /// <param name="transformation">The source transformation.</param>
    /// <returns>The table name.</returns>
    public string GetSourceTableName(Transformation transformation)
    {
        // Only SSIS sources fall back from an empty TableName; the other source kinds always use
        // the step name.
        return transformation switch
        {
            SsisSourceTransformation source => string.IsNullOrEmpty(source.TableName) ? transformation.Name : source.TableName,
            SourceQualifier source => source.Name,
            Source source => source.Name,
            _ => transformation.Name
        };
    }

    /// <summary>
    /// Gets the target table name for a transformation.
    /// </summary>
    /// <param name="transformation">The target transformation.</param>
    /// <returns>The table name.</returns>
    public string GetTargetTableName(Transformation transformation)
        => DagPipelineQueries.GetTargetTableName(transformation);

    /// <summary>
    /// Generates a unique CTE name for a transformation.
    /// Subsequent calls with the same <paramref name="transformation"/> return the same
    /// name (see <see cref="CteNameRegistry.Allocate"/>); a genuine collision with another
    /// transformation appends an underscore-counter so each transformation keeps its own
    /// CTE.
    /// </summary>
    public string GenerateCteName(Transformation transformation)
    {
        // The literal "cte_" matches CteNameRegistry.CtePrefix.
        var baseName = "cte_" + SsisNameUtilities.GetFormattedSsisIdentifier(transformation.Name);
        // The same transformation always gets the same name; a clash with another transformation
        // adds a suffix such as "_2".
        return cteNames.Allocate(transformation.Id, baseName);
    }

    public SqlExpr? TranslateExpression(string expression, IEnumerable<Column> columns, IEnumerable<EtlVariableReference> variableReferences, EtlIssueReporter issueReporter)
    {
        if (string.IsNullOrWhiteSpace(expression))
        {
            return null;
        }

        try
        {
            // ToDictionary throws on duplicate column names; the catch below turns that into a
            // null result.
            var columnsLookup = columns.ToDictionary(c => c.Name);
            var expressionContext = new SsisExpressionTranslationContext(
                functionRenamings: SsisFunctionRenamings.RenamingMap,
                columnTypes: columnsLookup);

            // Any failure while building or translating the expression is logged and returns null
            // instead of throwing.
            return SsisExpressionHelper.TranslateExpressionFromString(expression, expressionContext);
        }
        catch (Exception ex)
        {
            Logger.LogWarning("Failed to translate SSIS expression '{Expression}': {Message}", expression, ex.Message);
            return null;
        }
    }

    /// <inheritdoc />
    public IReadOnlyList<string> FileFormatScripts => fileFormatScripts;

    /// <inheritdoc />
    public IReadOnlyList<EtlVariableDefinition> SyntheticVariables => syntheticVariables;

    /// <inheritdoc />
    public string? GetLineageIdForTransformation(Transformation transformation)
    {
        // With no file name there is no lineage base, so no lineage id is produced.
        if (string.IsNullOrEmpty(currentFileName))
        {
            return null;
        }
        return SsisNameUtilities.FormatLineageIdForSourceAndId(decoratedSource, currentFileName, transformation.Id);
    }

    /// <inheritdoc />
    public void AddFileFormatScript(string script)
    {
        fileFormatScripts.Add(script);
    }

    /// <inheritdoc />
    public void AddSyntheticVariable(EtlVariableDefinition variable)
    {
        syntheticVariables.Add(variable);
    }

    /// <inheritdoc />
    public T AddIssueToElementForId<T>(
        T compound,
        string elementId,
        IssueName issueName,
        params object[] args)
        where T : class, ICompound
    {
        // Reports the issue through both the EWI service and the assessment for this element id.
        return SqlUtils.AddIssueToElement(
            compound,
            issueName,
            EwiService,
            AssessmentReportsServiceForContainer,
            elementId,
            args);
    }
}
