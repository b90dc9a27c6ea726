using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Configuration;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Properties;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Shared configurator for DataStage database connector source stages
/// (DB2ConnectorPX, ODBCConnectorPX, ...). Carries the whole source read semantic:
/// the SQL selector, a DataStage parameter embedded in the table name, the
/// connector dialect, and the outgoing-link identity the downstream
/// transformations address the source with.
/// </summary>
public abstract class DsxConnectorSourceConfiguratorBase :
    BaseDataStageConfigurator,
    ITransformationConfigurator<StageInfo, DsxProjectorContext>
{
    private readonly OdbcDialectMappingData? odbcMapping;
    private readonly ILogger? logger;

    /// <summary>The StageType string of the connector family this configurator handles.</summary>
    protected abstract string StageTypeName { get; }

    protected DsxConnectorSourceConfiguratorBase(OdbcDialectMappingData? odbcMapping = null, ILogger? logger = null)
    {
        this.odbcMapping = odbcMapping;
        this.logger = logger;
    }

    /// <inheritdoc />
    public ConfiguratorKind Kind => ConfiguratorKind.PipelineElementAndCondition;

    /// <inheritdoc />
    public virtual bool IsApplicable(StageInfo pipelineElement, DsxProjectorContext context)
    {
        // The stage type must match exactly and the stage must be classified as a source;
        // write-context stages of the same type go elsewhere.
        return pipelineElement.Definition.Property("StageType") == StageTypeName
               && IsSourceContextStage(pipelineElement.Definition);
    }

    /// <inheritdoc />
    public Models.Transformation CreateAndConfigure(StageInfo source, DsxProjectorContext context)
    {
        var properties = DsxStageXmlProperties.TryParse(source.Definition);
        // Stage XML that cannot be parsed becomes a placeholder that keeps the original stage text
        // instead of throwing.
        if (properties == null)
            return CreateUnsupportedFallback(source, context);

        var tableName = properties.GetTrimmedString("Usage.TableName");
        var selectStatement = properties.GetTrimmedString("Usage.SQL.SelectStatement");
        // Decode the DataStage code-page escapes inside the SQL text.
        if (selectStatement != null)
        {
            // The SQL is decoded before it is used by ReadDecision and SelectStatement, so both
            // see the same decoded text.
            selectStatement = DsxUnicodeEscapeUtils.Decode(selectStatement, context.CharacterSet);
        }

        var transformation = new DsxConnectorSourceTransformation
        {
            LinkName = ResolveLinkName(source),
            FullName = ResolveFullName(source, context),
            ReadDecision = DsxConnectorReadFork.Resolve(
                properties.GetTrimmedString("Usage.GenerateSQL"),
                selectStatement,
                properties.GetTrimmedString("Usage.ReadMode")),
            TableName = tableName,
            UnresolvedTableIdentityParameter = ResolveUnresolvedParameter(tableName, context.Job, context.ParameterSets),
            LimitRowsEnabled = properties.GetTrimmedString("Usage.LimitRows") == "1",
            SelectStatement = selectStatement,
            Dialect = DsxConnectorDialects.Resolve(
                source.Definition.Property("StageType"),
                properties.GetTrimmedString("Connection.DataSource"),
                odbcMapping,
                logger)
        };
        // Defaults are applied after the initializer, so Name and Id come from the stage
        // definition.
        SetupDefaultProperties(source.Definition, transformation);
        FillColumns(source.Definition, transformation, context);
        return transformation;
    }

    /// <summary>
    /// Whether a stage is classified as a source-context stage.
    /// </summary>
    protected static bool IsSourceContextStage(DsxRecord stage) => DsxStageContextClassifier.IsSource(stage);

    /// <summary>
    /// Returns the name of the first UNRESOLVED <c>#param#</c> token embedded in a table
    /// name (one with no resolvable default), or <c>null</c> when the table name is absent,
    /// has no tokens, or every token resolves.
    /// </summary>
    private static string? ResolveUnresolvedParameter(
        string? tableName, DsxJob job, IReadOnlyDictionary<string, DsxParameterSet> parameterSets)
    {
        if (tableName == null)
            return null;
        // No tokens means there is nothing to resolve, so null is returned.
        var tokens = DsxJobParameterResolver.ExtractTokenNames(tableName);
        if (tokens.Count == 0)
            return null;
        // Only the first token without a default is reported; later unresolved tokens are not.
        return tokens.FirstOrDefault(
            name => DsxJobParameterResolver.ResolveDefault(name, job, parameterSets) == null);
    }

    /// <summary>
    /// Name of the stage's first outgoing link. A source with no output pin, or whose pin
    /// has no name, falls back to the stage name, then to <c>NO_NAME</c>.
    /// </summary>
    private static string ResolveLinkName(StageInfo source)
    {
        // Only the first output pin counts; if it has no Name, the stage name is used before
        // NO_NAME.
        return source.OutputPins.FirstOrDefault()?.Property("Name")
               ?? source.Definition.Property("Name") ?? "NO_NAME";
    }

    /// <summary>
    /// The stage's derived dbt model name, resolved from the job, the project id and the
    /// stage identifier.
    /// </summary>
    private static string ResolveFullName(StageInfo source, DsxProjectorContext context)
    {
        // A stage without an Identifier resolves its model name from the literal NO_NAME.
        var identifier = source.Definition.Property("Identifier") ?? "NO_NAME";
        return DsxFullNameResolver.Resolve(context.Job, context.ProjectId, identifier);
    }
}
