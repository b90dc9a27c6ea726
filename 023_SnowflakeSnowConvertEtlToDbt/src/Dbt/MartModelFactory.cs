using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Static factory that creates <see cref="DbtMartModel"/> instances
/// from mart query artifacts, building both the SQL content (via the
/// visitor pipeline) and the incremental config block.
/// </summary>
public static class MartModelFactory
{
    /// <summary>
    /// Builds a mart model and its incremental config. The ingestion landing takes precedence over
    /// the schema pin, and the pin over metadata, for schema, database and table name.
    /// </summary>
    public static DbtMartModel CreateModel(
        IMartQueryForDbt query,
        InstanceLocationOverride? locationOverride = null,
        IEtlIrToDbtContext? ctx = null)
    {
        var identity = query.Transformation?.IngestionLanding;
        // A real ingestion landing or an absolute target schema takes precedence
        // over the instance-level location override.
        if (identity is not null || query.Metadata.TargetSchemaIsAbsolute)
        {
            // Discarding the override here ensures it cannot compete with the landing or absolute
            // schema in the constructed model.
            locationOverride = null;
        }

        var pin = ResolveSchemaPin(query, ctx);

        var dbtIncrementalStrategy = query.Metadata.IncrementalStrategy;
        var dbtUniqueKey = query.Metadata.UniqueKey;
        var updateColumns = query.Metadata.MergeUpdateColumns;

        // The ingestion landing schema wins, then the resolved pin, then the
        // metadata target schema.
        var targetSchema = identity?.Schema ?? pin.Schema ?? query.Metadata.TargetSchema;

        // The metadata target schema becomes the schema variable's default only
        // when the pin does not supply its own schema variable.
        var schemaVar = pin.SchemaVar ?? query.Metadata.SchemaVar;
        // Example: pin with no schema var, metadata SchemaVar "v" and TargetSchema "s" gives var
        // "v" with default "s"; a pin schema var gives no default.
        var acrossVars = pin.SchemaVar is null && query.Metadata.SchemaVar is not null
            ? query.Metadata.TargetSchema
            : null;

        var acrossDatabase = identity?.Database ?? pin.Database ?? query.Metadata.TargetDatabase;
        var acrossDbVar = query.Metadata.DatabaseVar;
        // The database default is set only alongside a database variable, mirroring the schema
        // default.
        var acrossDbDefault = query.Metadata.DatabaseVar is not null ? query.Metadata.TargetDatabase : null;
        var incremental = new DbtIncrementalConfig(
            IncrementalStrategy: dbtIncrementalStrategy,
            UniqueKey: dbtUniqueKey,
            MergeUpdateColumns: updateColumns,
            TargetSchema: targetSchema,
            TargetSchemaVar: schemaVar,
            TargetDatabase: acrossDatabase,
            SchemaIsAbsolute: identity is not null || pin.IsAbsolute || query.Metadata.TargetSchemaIsAbsolute,
            AliasVar: query.Metadata.AliasVar,
            SchemaVarDefault: acrossVars,
            TargetDatabaseVar: acrossDbVar,
            DatabaseVarDefault: acrossDbDefault,
            MergeUpdateLegs: query.Metadata.MergeUpdateLegs,
            MergeUpdateLegInsertsUnmatched: query.Metadata.MergeUpdateLegInsertsUnmatched);

        // Raw-contents bypass: same pattern as IntermediateModelFactory /
        // StagingModelFactory. When the artifact carries an explicit rendered
        // body, use it verbatim and skip the visitor pipeline.
        if (query is MartQueryForDbt { RawContentsOverride: { } rawOverride })
        {
            // The raw override path passes no pre/post hooks, unlike the formatted path below.
            return new DbtMartModel(
                query.TransformationName,
                query.Metadata.Tags,
                identity?.Table ?? query.Alias,
                query.Metadata.Materialization,
                DbtSqlFormatter.StripTrailingSemicolon(rawOverride),
                incremental,
                null,
                null,
                locationOverride,
                query.Metadata.TargetColumnNames,
                updateStrategyReplay: query.Metadata.UpdateStrategyReplay);
        }

        // The formatter gets no logger here.
        var sqlContent = DbtSqlFormatter.StripTrailingSemicolon(
            DbtSqlFormatter.FormatSqlQuery(query.SqlQueryAst, null));

        // Prepend config() preamble if present.
        if (query is MartQueryForDbt { JinjaConfigPreamble: { } configPreamble })
        {
            sqlContent = configPreamble + "\n" + sqlContent;
        }

        return new DbtMartModel(
            query.TransformationName,
            query.Metadata.Tags,
            // A real ingestion landing governs the physical name; otherwise the
            // logical alias is kept.
            identity?.Table ?? query.Alias,
            query.Metadata.Materialization,
            sqlContent,
            incremental,
            query.Metadata.PreHook,
            query.Metadata.PostHook,
            locationOverride,
            query.Metadata.TargetColumnNames,
            updateStrategyReplay: query.Metadata.UpdateStrategyReplay);
    }

    /// <summary>
    /// Resolves the instance-level target schema pin from the transformation;
    /// none when the generation context is unavailable.
    /// </summary>
    private static DbtTargetSchemaPin ResolveSchemaPin(
        IMartQueryForDbt query,
        IEtlIrToDbtContext? ctx) =>
        ctx is null
            ? DbtTargetSchemaPin.None
            : DbtTargetSchemaPin.Resolve(query.Transformation, ctx);
}
