using System;
using System.Linq;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations
{
    /// <summary>
    /// Translates an Update Strategy Target transformation to a DBT mart model
    /// </summary>
    [Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
    public class InfPcUpdateStrategyTargetTranslator :
        BaseGenericTransformationTranslator<UpdateStrategyTargetTransformation>
    {
        private const string ControlColumnName = "etl_dml_operation__";

        private readonly ILogger logger;
        private readonly Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing.IEtlSqlProcessor sqlProcessor;

        [ImportingConstructor]
        public InfPcUpdateStrategyTargetTranslator(
            ILogger logger,
            Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing.IEtlSqlProcessor sqlProcessor)
        {
            // Both dependencies are required. A null in either one fails at construction time
            // instead of during translation.
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.sqlProcessor = sqlProcessor ?? throw new ArgumentNullException(nameof(sqlProcessor));
        }

        protected override ITranslationResult[] Translate(
            UpdateStrategyTargetTransformation transformation,
            IEtlIrToDbtContext ctx)
        {
            logger.LogDebug(
                "Translating Update Strategy Target transformation (non-optimized path): {TargetName}",
                transformation.Name);

            // Lineage is registered before the upstream check, so the write to the target table is
            // recorded even when no model is produced.
            RegisterTargetWriteLineage(transformation, ctx);

            // Update Strategy Target reads from the upstream Update Strategy transformation within the dbt run pipeline
            var incomingNode = ctx.GetIncomingEntity(transformation);

            if (incomingNode?.Element == null)
            {
                logger.LogWarning(
                    "Update Strategy Target {TargetName} has no preceding Update Strategy transformation. " +
                    "This should not happen as the configurator checks for this.",
                    transformation.Name);

                // Without an upstream node there is no FROM source, so this target produces no
                // artifacts.
                return [];
            }

            var upstreamModel = incomingNode.Element;

            return TranslateWithControlColumn(transformation, upstreamModel, incomingNode, ctx);
        }

        /// <summary>
        /// Translates as a classic "SELECT * FROM upstream_model" and uses dbt merge specific configurations to handle inserts, updates and deletes based on the control column value.
        /// Generates pre_hook SQL to handle DELETE operations based on the control column value
        /// </summary>
        private ITranslationResult[] TranslateWithControlColumn(
            UpdateStrategyTargetTransformation transformation,
            Transformation upstreamModel,
            DagNode<Transformation> incomingNode,
            IEtlIrToDbtContext ctx)
        {
            SqlFromClause fromClause = CreateSimpleFromClause(
                ctx.GetIncomingDbtModelName(transformation), upstreamModel, ctx);

            var columnExpressions = FillTargetColumns(transformation, incomingNode, ctx);

            // A model with no projected columns would be invalid SQL, so no artifact is produced
            // at all.
            if (columnExpressions.Count == 0)
            {
                logger.LogError(
                    "Update Strategy Target {TargetName} has no columns to select. This should not happen.",
                    transformation.Name);

                return [];
            }

            // Build WHERE clause to filter out REJECT and DELETE operations
            // We only want to insert/update operations (control column = 0 or 1)
            var rejectFilterWhereClause = GetConditionToFilterOutRejectDelete();

            // Build SELECT with FROM and WHERE clauses
            SqlSelectBody selectBody = Sql.SelectBody(
                null,
                columnExpressions.ToArray(),
                [fromClause, rejectFilterWhereClause]
            );

            SqlSelect selectNode = Sql.Select(selectBody);

            var uniqueKey = ExtractUniqueKey(transformation, ctx);
            string[] mergeUpdateColumns = ConnectedUpdateColumns(transformation, ctx);
            string preHook = BuildPreHookForDeletes(transformation, uniqueKey, upstreamModel, ctx);

            // Build DBT metadata
            var dbtMetadata = new DbtArtifactMetadata(
                // DBT properties
                Materialization: DbtModelMaterialization.Incremental,
                PreHook: preHook,
                IncrementalStrategy: "merge",
                UniqueKey: uniqueKey,
                MergeUpdateColumns: mergeUpdateColumns,
                UpdateStrategyReplay: BuildControlColumnReplayPlan(transformation, upstreamModel, incomingNode, ctx, uniqueKey)
            );

            var modelName = ctx.GetModelName(transformation);

            // Use the target table name as alias when it differs from the model name
            string targetTableAlias = !string.IsNullOrEmpty(transformation.TableName) && modelName != transformation.TableName
                ? transformation.TableName
                : null;
            bool targetAlreadyGenerated = false;

            // Only one model may own a given target table. A second writer keeps its own model
            // name instead of the table alias, and it is flagged with an issue because dbt would
            // refuse the duplicate.
            if (targetTableAlias != null && ctx.ProjectGenerationContext.TargetTableWasGenerated(targetTableAlias))
            {
                targetTableAlias = null;
                targetAlreadyGenerated = true;
            }
            else
            {
                // The first writer claims the table alias, or its model name when no alias
                // applies, so later targets for the same table are detected as duplicates.
                ctx.ProjectGenerationContext.AddGeneratedTarget(targetTableAlias ?? modelName);
            }

            if (targetAlreadyGenerated)
            {
                selectNode = ctx.AddIssueToElement(
                    selectNode,
                    ctx.IssueNameForMultipleTargetForModel,
                    transformation.TableName ?? modelName);

                logger.LogWarning(
                    "Target table {TableName} is already targeted by another model. This will cause a dbt compilation error.",
                    transformation.TableName);
            }

            // Create the mart model for DBT
            var martModel = new MartQueryForDbt(
                SqlQueryAst: selectNode,
                TransformationName: modelName,
                Transformation: transformation,
                Metadata: dbtMetadata,
                targetTableAlias
            );

            logger.LogDebug(
                "Successfully generated Update Strategy Target model for transformation: {TargetName}",
                transformation.Name);

            return [martModel];
        }

        /// <summary>
        ///  Build WHERE clause to filter out REJECT and DELETE operations
        ///  We only want to insert/update operations (control column = 0 or 1)
        /// </summary>
        private static SqlWhereClause GetConditionToFilterOutRejectDelete()
        {
            SqlAnd condition = Sql.And(
                Sql.NotEq(
                    Sql.SingleNameExpr(ControlColumnName),
                    UpdateStrategyHelper.GetRejectBuiltinExpression()
                ),
                Sql.NotEq(
                    Sql.SingleNameExpr(ControlColumnName),
                    UpdateStrategyHelper.GetDeleteBuiltinExpression()
                )
            );

            return Sql.WhereClause(condition);
        }

        private static List<SqlExpr> FillTargetColumns(UpdateStrategyTargetTransformation transformation, DagNode<Transformation> incomingNode, IEtlIrToDbtContext ctx)
        {
            // Build the list of columns to SELECT
            // For target models, we use the output columns from the target transformation
            var columnExpressions = new List<SqlExpr>();
            // The control column is never projected, and unconnected target ports are skipped so
            // the SELECT names only columns the upstream model actually supplies.
            foreach (var column in transformation.Columns.Where(
                c => c.Name != ControlColumnName && ctx.IsInputColumnConnected(transformation, c)
            ))
            {
                // Resolve the source column name (may differ from target column name due to rename mappings)
                var sourceColumnName = EtlSourceDataCteBuilder.ResolveSourceColumnName(
                    ctx, transformation, column, incomingNode);

                // Use the target column name for the select expression
                var targetColumnName = column.Name;

                // Create SQL column reference using the source name
                // If the source and target names differ, we need an alias
                var colExpr = Sql.SingleNameExpr(sourceColumnName);

                // Renamed mappings need an alias so the output column carries the target name that
                // the merge keys and update columns refer to.
                if (sourceColumnName != targetColumnName)
                {
                    var exprAlias = Sql.ExprAlias(
                        colExpr,
                        Sql.AsClause(Sql.SimpleName(Sql.IdentMultipleLines(targetColumnName)), true));
                    columnExpressions.Add(exprAlias);
                    continue;
                }

                columnExpressions.Add(colExpr);
            }

            return columnExpressions;
        }

        /// <summary>
        /// Extracts columns that should be updated during merge (all columns except control column and unique key columns)
        /// </summary>
        private string[] ExtractMergeUpdateColumns(
            UpdateStrategyTargetTransformation transformation)
        {
            var updateColumns = transformation.InputColumns
                .Where(col =>
                    col.Name != ControlColumnName
                    && !col.IsPrimaryKey
                )
                .Select(col => col.Name)
                .ToArray();

            if (updateColumns.Length == 0)
            {
                logger.LogWarning("No columns to update for target {TargetName}. All columns are either primary keys or the control column.", transformation.Name);
                // Returning null rather than an empty array leaves merge_update_columns unset in
                // the metadata. The replay plan turns that null back into an empty list.
                return null;
            }

            return updateColumns;
        }

        private string[] ConnectedUpdateColumns(UpdateStrategyTargetTransformation transformation, IEtlIrToDbtContext ctx)
        {
            var connected = ExtractMergeUpdateColumns(transformation)?
                .Where(name => transformation.Columns.Any(
                    col => col.Name == name && ctx.IsInputColumnConnected(transformation, col)))
                .ToArray();
            return connected?.Length > 0 ? connected : null;
        }

        /// <summary>
        /// Extracts unique key from target transformation
        /// Returns single string or array of strings for composite keys
        /// </summary>
        private object ExtractUniqueKey(UpdateStrategyTargetTransformation transformation, IEtlIrToDbtContext ctx)
        {
            // Look for a primary key column marked in unique key
            var keyColumns = transformation.InputColumns
                .Where(col => col.IsPrimaryKey)
                .Select(col => col.Name)
                .ToList();

            if (keyColumns.Count == 0)
            {
                logger.LogWarning(
                    "No primary key columns found for target {TargetName}. Using first column as unique_key.",
                    transformation.Name);
                // With no primary key the first input column serves as the key, which can merge
                // distinct rows that share a value in that column. If there are no input columns
                // at all, the key is null and no delete pre-hook is built.
                var firstColumn = transformation.InputColumns.FirstOrDefault();
                return firstColumn?.Name;
            }

            // If single column, return as string; otherwise return array
            return keyColumns.Count == 1 ? keyColumns[0] : keyColumns.ToArray();
        }

        private UpdateStrategyReplayPlan BuildControlColumnReplayPlan(
            UpdateStrategyTargetTransformation transformation,
            Transformation upstreamModel,
            DagNode<Transformation> incomingNode,
            IEtlIrToDbtContext ctx,
            object uniqueKey)
        {
            SqlFromClause fromClause = CreateSimpleFromClause(
                ctx.GetIncomingDbtModelName(transformation), upstreamModel, ctx);

            var columnExpressions = FillTargetColumns(transformation, incomingNode, ctx);
            // The control column is appended after the target columns because the replay source
            // needs each row's operation, while the model output never selects it.
            columnExpressions.Add(Sql.SingleNameExpr(ControlColumnName));

            // The replay plan filters out rejects only and keeps the control column, so a replay
            // still sees delete rows and can tell each operation apart, unlike the merge SELECT.
            SqlWhereClause rejectFilterWhereClause = Sql.WhereClause(Sql.NotEq(
                Sql.SingleNameExpr(ControlColumnName),
                UpdateStrategyHelper.GetRejectBuiltinExpression()
            ));

            SqlSelectBody selectBody = Sql.SelectBody(
                null,
                columnExpressions.ToArray(),
                [fromClause, rejectFilterWhereClause]
            );

            var sourceSql = DbtSqlFormatter.StripTrailingSemicolon(
                DbtSqlFormatter.FormatSqlQuery(Sql.Select(selectBody)));

            var outputColumns = transformation.Columns
                .Where(column =>
                    column.Name != ControlColumnName
                    && ctx.IsInputColumnConnected(transformation, column))
                .Select(column => column.Name)
                .ToList();

            var updateColumns = ConnectedUpdateColumns(transformation, ctx) ?? [];

            return new UpdateStrategyReplayPlan(
                UpdateStrategyReplayKind.ControlColumn,
                NormalizeKeyColumns(uniqueKey),
                outputColumns,
                updateColumns,
                sourceSql
            );
        }

        /// <summary>
        /// Converts the string-or-array key into a list for the replay plan. Null, an empty string
        /// and any other type all give an empty list.
        /// </summary>
        private static IReadOnlyList<string> NormalizeKeyColumns(object uniqueKey)
        {
            if (uniqueKey is string keyColumn && !string.IsNullOrEmpty(keyColumn))
            {
                return [keyColumn];
            }

            if (uniqueKey is string[] keyColumns)
            {
                return keyColumns;
            }

            return [];
        }

        /// <summary>
        /// Builds pre_hook SQL to handle DELETE operations in DBT merge strategy
        /// DBT merge doesn't natively support DELETE operations, so we generate pre_hook SQL
        /// to delete rows marked as DELETE before the merge executes
        /// </summary>
        private string BuildPreHookForDeletes(
            UpdateStrategyTargetTransformation transformation,
            object uniqueKey,
            Transformation updateStrategyEntity,
            IEtlIrToDbtContext ctx)
        {
            if (uniqueKey == null)
            {
                logger.LogWarning(
                    "No unique key available for target {TargetName}. Cannot generate pre_hook for deletes.",
                    transformation.Name);
                return null;
            }

            // The update strategy transformation is intermediate, so we format it accordingly
            var unFormattedUpstreamModelName = ctx.GetModelName(updateStrategyEntity);
            // The pre-hook references the upstream model by its intermediate-formatted name, so
            // this name has to match the one that model is generated under, or the ref in the hook
            // will not resolve.
            var referencedModelName = DbtModelNameFormatter.FormatModelName(unFormattedUpstreamModelName, ReferencedModelKind.Intermediate);

            // The update strategy transformation will be referenced inside the pre_hook
            ctx.ProjectGenerationContext.MarkModelAsHookReferenced(referencedModelName);

            // Handle both single key and composite key scenarios
            string[] keyColumns = uniqueKey switch
            {
                string singleKey => [singleKey],
                string[] compositeKeys => compositeKeys,
                _ => [uniqueKey.ToString()]
            };

            var keyList = string.Join(", ", keyColumns);
            var sourceKeyList = InfPcUpdateStrategyTranslatorBase.SourceKeyList(transformation, keyColumns, ctx);

            // The delete runs as a pre-hook against the existing target ({{ this }}) before the
            // merge, because the merge model's own SELECT drops delete rows. Keys are matched as a
            // tuple, so a composite key of (a, b) yields "WHERE (a, b) IN (SELECT a, b ...)". The
            // quadrupled braces survive the interpolated string as "{{ this }}" for dbt's Jinja.
            return $@"
      DELETE FROM {{{{ this }}}}
      WHERE ({keyList}) IN (
        SELECT {sourceKeyList}
        FROM {{{{ ref('{referencedModelName}') }}}}
        WHERE {ControlColumnName} = 2 /*DELETE*/
      )
    ";
        }

        /// <summary>
        /// Decorator inspired in CapturedLineageScriptTranslator, adding the
        /// INSERT INTO target DEFAULT VALUES statement to the parser and lineage engine 
        /// </summary>
        private void RegisterTargetWriteLineage(UpdateStrategyTargetTransformation target, IEtlIrToDbtContext ctx)
        {
            // Without a composed table name there is nothing to record lineage against, so it is
            // skipped.
            string fullTableName = TargetTranslatorBase.ComposeTargetFullName(target);
            if (string.IsNullOrEmpty(fullTableName))
            {
                return;
            }

            try
            {
                // Variable tokens in the table name are swapped for placeholders first, so the SQL
                // processor parses a plain identifier. The mapping is passed along so the tokens
                // can be tied back to their placeholders.
                var (substitutedSql, mapping) = SqlPlaceholderUtils.SubstituteVariableTokens(
                    $"INSERT INTO {fullTableName} DEFAULT VALUES");
                var placeholderMapping = SqlPlaceholderUtils.BuildPlaceholderMapping(mapping);

                sqlProcessor.TransformSqlQuery(
                    substitutedSql,
                    ctx.CurrentFileName,
                    implicitScope: null,
                    implicitLineageContext: ctx.GetLineageIdForTransformation(target),
                    etlVariablePlaceholderMapping: placeholderMapping);
            }
            catch (Exception ex)
            {
                logger.LogWarning(ex,
                    "Lineage capture failed for Update Strategy Target {TargetName}; continuing translation.",
                    target.Name);
            }
        }
    }
}
