/*
 * Turns a DataStage target stage into the write-connector model of the subclass's type `T`, or
 * into the unsupported fallback. `CreateAndConfigure` parses the stage's XML properties and reads
 * the write mode and table name. For write mode 4 with no table name and `GenerateSQL` of 0, it
 * takes the table name from the update (else insert) statement and keeps the update SQL. It then
 * validates these values, fills the common target fields and calls the subclass hooks. Subclasses
 * supply the claimed stage type, the table-action mapping and an optional final configuration
 * step.
 */
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Properties;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Base for the DataStage target-stage configurators that build a
/// <see cref="DsxWriteConnectorTargetTransformation"/>. A stage whose write mode or table name
/// cannot be handled falls back to the unsupported transformation.
/// </summary>
/// <typeparam name="T">The concrete transformation model the subclass materializes.</typeparam>
public abstract class DsxWriteConnectorStageConfiguratorBase<T> : BaseDataStageConfigurator,
    ITransformationConfigurator<StageInfo, DsxProjectorContext>
    where T : DsxWriteConnectorTargetTransformation, new()
{
    public Transformation CreateAndConfigure(StageInfo source, DsxProjectorContext context)
    {
        var definition = source.Definition;
        // `TryParse` can return null, so the reads below use `?.` and the validation at 409 sends
        // a null result to the fallback.
        var stageProperties = DsxStageXmlProperties.TryParse(definition);
        var writeMode = stageProperties?.GetInt("Usage.WriteMode");
        var tableNameSegments = DsxConnectorTableNameParser.Parse(stageProperties?.GetString("Usage.TableName"));
        string? linkedUpdateStatement = null;
        // Only write mode 4 with no `Usage.TableName` and `GenerateSQL` equal to 0 takes the table
        // from the SQL statement properties; every other case keeps the parsed `Usage.TableName`.
        if (stageProperties is not null
            && writeMode == 4
            && tableNameSegments.Count == 0
            && stageProperties.GetInt("Usage.GenerateSQL") == 0)
        {
            var linkedTableName = stageProperties.GetString("Usage.SQL.UpdateStatement.Tables.Table");
            // The insert statement's table is used only when the update statement names none.
            if (string.IsNullOrWhiteSpace(linkedTableName))
            {
                linkedTableName = stageProperties.GetString("Usage.SQL.InsertStatement.Tables.Table");
            }
            tableNameSegments = DsxConnectorTableNameParser.Parse(linkedTableName);
            var updateStatement = stageProperties.GetString("Usage.SQL.UpdateStatement");
            // A blank update statement becomes null, which skips the custom-SQL branch at 423.
            linkedUpdateStatement = string.IsNullOrWhiteSpace(updateStatement) ? null : updateStatement;
        }
        // Any failing check returns the fallback; for example, a write mode of 2 or null fails `is
        // not (0 or 4 or 6)`, and so does an empty segment list.
        if (stageProperties is null
            || writeMode is not (0 or 4 or 6)
            || tableNameSegments.Count == 0
            || DsxConnectorTableNameParser.HasMixedLiteralParameterSegment(tableNameSegments))
        {
            return CreateUnsupportedFallback(source, context, IssueName.DsxStageNotYetImplemented);
        }

        // The `new()` constraint lets the base class create the subclass's model type directly.
        var transformation = new T();
        SetupDefaultProperties(definition, transformation);
        FillColumns(definition, transformation, context);
        ApplyTableNameSegments(transformation, tableNameSegments);
        transformation.WriteMode = writeMode;
        transformation.TableActionValue = stageProperties.GetInt("Usage.TableAction");
        if (linkedUpdateStatement is not null)
        {
            transformation.CustomUpdateStatementSql = linkedUpdateStatement;
            // The dialect is set only when a custom update statement is carried, and it is
            // resolved from the subclass's stage type.
            transformation.Dialect = DsxConnectorDialects.Resolve(StageTypeName);
        }
        // Write mode 4 always yields an incremental model whatever the table action; modes 0 and 6
        // defer to the subclass's `MapTableAction`.
        transformation.DsxWrite().Materialization = writeMode == 4
            ? Dbt.DbtModelMaterialization.Incremental
            : MapTableAction(transformation.TableActionValue);
        // The hook runs last, so a subclass can overwrite any common value set above.
        ConfigureConnectorSpecifics(transformation, stageProperties);
        return transformation;
    }

    /// <summary>
    /// The `StageType` match uses `==`, so it is exact and case-sensitive; the stage also needs at
    /// least one input pin.
    /// </summary>
    public bool IsApplicable(StageInfo pipelineElement, DsxProjectorContext context)
        => pipelineElement.Definition.Property("StageType") == StageTypeName
            && pipelineElement.InputPins.Any()
            && IsWriteContextStage(pipelineElement.Definition);

    public ConfiguratorKind Kind => ConfiguratorKind.PipelineElementAndCondition;

    /// <summary>The exact <c>StageType</c> property value this configurator claims.</summary>
    protected abstract string StageTypeName { get; }

    /// <summary>
    /// Maps the observed <c>Usage.TableAction</c> property to the stage's write-lifecycle
    /// materialization.
    /// </summary>
    protected abstract Dbt.DbtModelMaterialization MapTableAction(int? tableAction);

    /// <summary>
    /// Optional hook for connector-specific configuration applied after the common target
    /// properties are set.
    /// </summary>
    protected virtual void ConfigureConnectorSpecifics(T transformation, DsxStageXmlProperties xmlProperties)
    {
    }

    /// <summary>
    /// Applies a validated DataStage table name in DataStage's native table, schema, database order.
    /// Mixed literal/parameter segments have already been rejected.
    /// </summary>
    private static void ApplyTableNameSegments(DsxWriteConnectorTargetTransformation transformation, System.Collections.Generic.IReadOnlyList<DsxTableNameSegment> segments)
    {
        // Validation guarantees at least one segment, and the last is always the table. For
        // `DB.SCH.T`, T is the table, SCH the schema and DB the database; with four or more
        // segments, the leading extras are ignored.
        var tableSegment = segments[^1];
        ApplyTableSegment(transformation, tableSegment);
        // With two segments the first is the schema; with one, only the table is set.
        if (segments.Count == 2)
        {
            ApplySchemaSegment(transformation, segments[0]);
            return;
        }
        if (segments.Count >= 3)
        {
            ApplySchemaSegment(transformation, segments[^2]);
            ApplyDatabaseSegment(transformation, segments[^3]);
        }
    }

    private static void ApplyTableSegment(DsxWriteConnectorTargetTransformation transformation, DsxTableNameSegment segment)
    {
        transformation.TableName = segment.Text;
        // The parameter flag, variable key and raw token travel together, so a parameterized table
        // keeps its original token.
        transformation.IsTableNameParameterized = segment.IsParameterized;
        transformation.DsxWrite().TableNameVarKey = segment.VarKey;
        transformation.DsxWrite().TableNameRawToken = segment.RawToken;
    }

    private static void ApplySchemaSegment(DsxWriteConnectorTargetTransformation transformation, DsxTableNameSegment segment)
    {
        // A parameterized schema records its token and variable key, and `SchemaName` stays unset.
        if (segment.IsParameterized)
        {
            transformation.SchemaIsParameterDriven = true;
            transformation.SchemaRawToken = segment.RawToken;
            transformation.DsxWrite().SchemaVarKey = segment.VarKey;
            return;
        }
        transformation.SchemaName = segment.Text;
    }

    private static void ApplyDatabaseSegment(DsxWriteConnectorTargetTransformation transformation, DsxTableNameSegment segment)
    {
        // This follows the schema rule: a parameterized database sets the parameter fields, while
        // a literal one sets `Database`.
        if (segment.IsParameterized)
        {
            transformation.DatabaseIsParameterDriven = true;
            transformation.DatabaseRawToken = segment.RawToken;
            transformation.DsxWrite().DatabaseVarKey = segment.VarKey;
            return;
        }
        transformation.Database = segment.Text;
    }

    /// <summary>
    /// A stage is handled as a write target only when the stage context classifier marks it as one.
    /// </summary>
    private static bool IsWriteContextStage(DsxRecord stage)
        => DsxStageContextClassifier.IsTarget(stage);
}
