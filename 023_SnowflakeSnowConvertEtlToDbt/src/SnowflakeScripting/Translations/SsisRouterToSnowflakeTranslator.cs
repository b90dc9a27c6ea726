/*
 * Turns a conditional-split transformation into one of two outputs: a temporary routing table
 * followed by one INSERT per routed target, or a single CTE. If any step fails, it returns the
 * shared unsupported stub instead. Translate runs its checks in a fixed order (upstream CTE, then
 * label validity, then direct-target ownership), so only splits with valid labels reach either
 * builder. The direct path picks the payload columns, chooses a routing column name that avoids
 * them, builds the temporary table from the plan's arms, and then builds the inserts. The static
 * helpers build the SELECT, CTE and literal AST nodes through one shared SqlEmit instance.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

/// <summary>
/// Translates an SSIS ConditionalSplit into Snowflake Scripting SQL.
///
/// When the split's outputs bind directly to target components, the upstream
/// rows are copied into a temporary table with an extra routing column that a
/// CASE expression over the split conditions fills with the output label:
///   SELECT
///     payload_column...,
///     CASE WHEN condition THEN 'output_name' ... ELSE 'default_name' END AS routing_column
///   FROM upstream_cte;
///
/// Each routed target then receives one INSERT that selects its payload
/// columns from the temporary table:
///   INSERT INTO target (payload_column...)
///   SELECT payload_column...
///   FROM tmp_table
///   WHERE routing_column = 'output_name';
///
/// Otherwise the split yields a single CTE filtered by its first condition,
/// or a pass-through CTE when only the default output exists. Empty or
/// duplicate labels, untranslatable expressions and downstream target routing
/// that cannot be owned safely produce an unsupported stub.
/// </summary>
[Export(typeof(IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>))]
public class SsisRouterToSnowflakeTranslator
    : SsisRouterTranslatorBase,
        IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>
{
    /// <summary>
    /// One shared emitter used by every helper below to build AST nodes.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Returns the first result that applies. Each rejection returns the unsupported stub instead
    /// of throwing, and all except the type mismatch also log a warning.
    /// </summary>
    public SnowflakeTranslationResult Translate(
        Models.Transformation transformation,
        ISsisSnowflakeScriptContext context
    )
    {
        // A transformation that is not a router is stubbed without any log entry.
        if (transformation is not SsisRouterTransformation routerTransformation)
        {
            return SsisUnsupportedSqlHelper.Generate(transformation, context);
        }

        var upstreamCteName = context.GetUpstreamCteName(transformation);
        if (string.IsNullOrEmpty(upstreamCteName))
        {
            context.Logger.LogWarning(
                "Conditional Split {Name} has no upstream CTE; emitting unsupported stub",
                transformation.Name
            );
            return SsisUnsupportedSqlHelper.Generate(transformation, context);
        }

        // Runs before either path, so the CASE labels and the per-target WHERE filters can rely on
        // labels being non-empty and distinct.
        if (!HasDistinctOutputLabels(routerTransformation))
        {
            context.Logger.LogWarning(
                "Conditional Split {Name} has empty or duplicate output labels; emitting unsupported stub",
                routerTransformation.Name
            );
            return SsisUnsupportedSqlHelper.Generate(
                routerTransformation,
                context
            );
        }

        // Ownership is tested before the fan-out check below, so a split that owns its targets
        // never reaches that rejection.
        if (
            OwnsDirectTargetWrites(
                routerTransformation,
                context.DagPipeline
            )
        )
        {
            return TranslateDirectTargetRouting(
                routerTransformation,
                upstreamCteName,
                context
            );
        }

        // The single-CTE path keeps only the first condition's rows, so a split that fans out or
        // feeds a target directly is rejected here rather than translated partially.
        if (
            HasMultipleOutgoingPaths(routerTransformation, context.DagPipeline)
            || HasDirectTargetPath(routerTransformation, context.DagPipeline)
        )
        {
            context.Logger.LogWarning(
                "Conditional Split {Name} has downstream target routing that cannot be owned safely; emitting unsupported stub",
                routerTransformation.Name
            );
            return SsisUnsupportedSqlHelper.Generate(
                routerTransformation,
                context
            );
        }

        return TranslateSingleOutputPipeline(
            routerTransformation,
            upstreamCteName,
            context
        );
    }

    /// <summary>
    /// Builds a two-step result: the temporary table statement must run before the inserts that
    /// read from it, so its name travels in the result with them.
    /// </summary>
    private SnowflakeTranslationResult TranslateDirectTargetRouting(
        SsisRouterTransformation router,
        string upstreamCteName,
        ISsisSnowflakeScriptContext context
    )
    {
        // The plan supplies the condition arms, the default label and the routed targets used
        // below.
        var plan = BuildRoutingPlan(router, context.DagPipeline);
        var payloadColumns = GetPayloadColumns(router);
        // An INSERT is built from a target's payload columns, so if the router or any target has
        // none, the whole split is rejected.
        if (
            payloadColumns.Count == 0
            || plan.Targets.Any(target =>
                GetPayloadColumns(target.Target).Count == 0
            )
        )
        {
            context.Logger.LogWarning(
                "Conditional Split {Name} or one of its targets has no payload columns; emitting unsupported stub",
                router.Name
            );
            return SsisUnsupportedSqlHelper.Generate(router, context);
        }

        // If no payload column already has the base routing name, that name is used unchanged;
        // otherwise base_1, then base_2 and so on are tried until one is free.
        var routingColumnName = CreateRoutingColumnName(payloadColumns);
        // The name is built from the generated CTE name with a tmp_ prefix and sanitized, because
        // it is emitted as a bare identifier.
        var tempTableName = EtlNameUtilities.SanitizeIdentifier(
            "tmp_" + context.GenerateCteName(router)
        );

        var routingTableStatement = BuildRoutingTempTable(
            router,
            plan,
            payloadColumns,
            routingColumnName,
            upstreamCteName,
            tempTableName,
            context
        );
        // A null result means one arm had a blank expression or an expression the context could
        // not translate.
        if (routingTableStatement is null)
        {
            context.Logger.LogWarning(
                "Conditional Split {Name} contains an expression that could not be translated; emitting unsupported stub",
                router.Name
            );
            return SsisUnsupportedSqlHelper.Generate(router, context);
        }

        // Each target gets an INSERT that reads the temporary table filtered to its own label, in
        // the order of plan.Targets.
        var targetInsertStatements = plan.Targets
            .Select(target =>
                BuildTargetInsert(target, tempTableName, routingColumnName)
            )
            .ToList();
        // Guards the use of element 0 below when the plan has no targets.
        if (targetInsertStatements.Count == 0)
        {
            context.Logger.LogWarning(
                "Conditional Split {Name} has no routed target statements; emitting unsupported stub",
                router.Name
            );
            return SsisUnsupportedSqlHelper.Generate(router, context);
        }

        // The first insert fills the primary statement slot; any further inserts go in the
        // additional slot, which stays null when there is only one target.
        IReadOnlyList<ISqlStatement>? additionalTargetStatements = null;
        if (targetInsertStatements.Count > 1)
        {
            additionalTargetStatements = targetInsertStatements
                .Skip(1)
                .ToList();
        }

        // The routing table statement and its name are passed alongside the first insert, so both
        // parts of the routing reach the caller together.
        return new SnowflakeTranslationResult(
            null,
            targetInsertStatements[0],
            false,
            null,
            routingTableStatement,
            tempTableName,
            null,
            additionalTargetStatements,
            false,
            null
        );
    }

    /// <summary>
    /// Returns null at the first blank or untranslatable arm, so a partial CASE is never emitted.
    /// </summary>
    private ISqlStatement? BuildRoutingTempTable(
        SsisRouterTransformation router,
        ConditionalSplitRoutingPlan plan,
        IReadOnlyList<Column> payloadColumns,
        string routingColumnName,
        string upstreamCteName,
        string tempTableName,
        ISsisSnowflakeScriptContext context
    )
    {
        var routingCaseOptions = new List<SqlCaseOption>();
        foreach (var arm in plan.Arms)
        {
            if (string.IsNullOrWhiteSpace(arm.Expression))
            {
                return null;
            }

            // Conditions are translated against the same payload columns that the SELECT below
            // copies, using the router's variable references.
            var condition = context.TranslateExpression(
                arm.Expression!,
                payloadColumns,
                variableReferences: router.VariableReferences
            );
            if (condition is null)
            {
                return null;
            }

            // The WHEN branches follow the order of plan.Arms, so when several conditions match a
            // row, the earliest arm's label wins.
            routingCaseOptions.Add(
                Sql.CaseWhen(condition, BuildStringLiteral(arm.Label))
            );
        }

        SqlExpr routingExpression;
        // With no arms, every row gets the default label as a plain literal instead of a CASE with
        // only an ELSE branch.
        if (routingCaseOptions.Count > 0)
        {
            routingCaseOptions.Add(
                Sql.CaseElse(BuildStringLiteral(plan.DefaultLabel))
            );
            routingExpression = Sql.CaseExpr(
                null,
                routingCaseOptions.ToArray()
            );
        }
        else
        {
            routingExpression = BuildStringLiteral(plan.DefaultLabel);
        }

        // Payload columns come first and the routing column last, so each target insert can select
        // payload columns by the same sanitized names.
        var selectExpressions = CreateColumnExpressions(payloadColumns)
            .ToList();
        selectExpressions.Add(
            Sql.ExprAlias(
                routingExpression,
                Sql.AsClause(Sql.SimpleName(routingColumnName))
            )
        );

        var selectStatement = CreateSimpleSelect(
            selectExpressions,
            CreateCteReference(upstreamCteName)
        );
        return SnowflakeScriptingSqlHelper.BuildTemporaryTableFromSelect(
            tempTableName,
            selectStatement
        );
    }

    /// <summary>
    /// Selects the target's own payload columns rather than the router's. The label is escaped the
    /// same way as in the CASE, so the equality matches the stored value.
    /// </summary>
    private static ISqlStatement BuildTargetInsert(
        RoutedTarget routedTarget,
        string tempTableName,
        string routingColumnName
    )
    {
        var target = routedTarget.Target;
        var columns = GetPayloadColumns(target);
        var sqlColumnNames = columns.Select(column => column.Name).ToList();
        var sqlColumns = CreateColumnExpressions(columns).ToList();
        var routingPredicate = Sql.Eql(
            Sql.SingleNameExpr(routingColumnName),
            BuildStringLiteral(routedTarget.Label)
        );

        // The table name is schema-qualified when a schema is set, the temporary table is the row
        // source, and the label equality is the filter.
        return TargetTranslatorBase.BuildInsert(
            CreateQualifiedTableName(target),
            sqlColumnNames,
            sqlColumns,
            tempTableName,
            null,
            routingPredicate
        );
    }

    /// <summary>
    /// Emits one CTE holding only the rows that match the first group's condition; later groups and
    /// the default output are not represented.
    /// </summary>
    private SnowflakeTranslationResult TranslateSingleOutputPipeline(
        SsisRouterTransformation routerTransformation,
        string upstreamCteName,
        ISsisSnowflakeScriptContext context
    )
    {
        // With no groups, only the default output exists, so rows pass through unfiltered.
        var group = routerTransformation.Groups.FirstOrDefault();
        if (group is null)
        {
            context.Logger.LogInformation(
                "Conditional Split {Name} uses default output only, generating pass-through CTE",
                routerTransformation.Name
            );
            return GeneratePassThroughCte(
                routerTransformation,
                upstreamCteName,
                context
            );
        }

        var condition = group.Expression;

        // A blank condition is rejected rather than emitting an empty WHERE.
        if (string.IsNullOrWhiteSpace(condition))
        {
            context.Logger.LogWarning(
                "Conditional Split {Name} has empty filter condition; emitting unsupported stub",
                routerTransformation.Name
            );
            return SsisUnsupportedSqlHelper.Generate(
                routerTransformation,
                context
            );
        }

        var sqlCondition = context.TranslateExpression(
            condition,
            GetPayloadColumns(routerTransformation),
            variableReferences: routerTransformation.VariableReferences
        );
        if (sqlCondition is null)
        {
            context.Logger.LogWarning(
                "Failed to translate condition '{Condition}' in Conditional Split {Name}; emitting unsupported stub",
                condition,
                routerTransformation.Name
            );
            return SsisUnsupportedSqlHelper.Generate(
                routerTransformation,
                context
            );
        }

        var cteName = context.GenerateCteName(routerTransformation);
        var tableRef = CreateCteReference(upstreamCteName);
        // Falls back to SELECT * when the router has no input, output or generic columns.
        var columns = new[]
        {
            (SqlExpr)Sql.SingleNameExpr("*")
        };
        var routingOutputColumns = GetPayloadColumns(routerTransformation);
        if (routingOutputColumns.Count > 0)
        {
            columns = CreateColumnExpressions(routingOutputColumns)
                .ToArray<SqlExpr>();
        }
        var selectClause = CreateSelectWithWhere(columns, tableRef, sqlCondition);
        var cteStatement = CreateCte(cteName, selectClause);

        return SnowflakeTranslationResult.FromCte(cteStatement);
    }

    /// <summary>
    /// Doubles single quotes, so the label it's becomes 'it''s' and cannot end the literal early.
    /// </summary>
    private static SqlExpr BuildStringLiteral(string value)
    {
        var escaped = value.Replace("'", "''", System.StringComparison.Ordinal);
        return Sql.LiteralExpr(
            Sql.Literal("'" + escaped + "'", LiteralKind.String)
        );
    }

    /// <summary>
    /// Uses the first non-empty list in the order input columns, output columns, generic columns.
    /// The result can still be empty, and callers check for that.
    /// </summary>
    private static IReadOnlyList<Column> GetPayloadColumns(
        Models.Transformation transformation
    ) =>
        transformation.InputColumns.Count > 0
            ? transformation.InputColumns
            : transformation.OutputColumns.Count > 0
                ? transformation.OutputColumns
                : transformation.Columns;

    private static string CreateRoutingColumnName(
        IReadOnlyList<Column> payloadColumns
    )
    {
        // The comparison ignores case, so a payload column that differs from the base name only in
        // letter case still forces a suffix.
        var existingNames = payloadColumns
            .Select(column => column.Name)
            .ToHashSet(System.StringComparer.OrdinalIgnoreCase);
        var routingColumnName = RoutingColumnName;
        var suffix = 1;
        while (existingNames.Contains(routingColumnName))
        {
            routingColumnName = $"{RoutingColumnName}_{suffix++}";
        }

        return routingColumnName;
    }

    private static SqlName CreateQualifiedTableName(
        TargetTransformation target
    )
    {
        // Uses TableName when it is set, otherwise the transformation name, giving schema.table
        // when SchemaName is non-blank and a bare table otherwise.
        var tableName = EtlNameUtilities.SanitizeIdentifier(
            target.TableName ?? target.Name
        );
        return string.IsNullOrWhiteSpace(target.SchemaName)
            ? Sql.SimpleName(tableName)
            : Sql.DotName(
                Sql.SimpleName(
                    EtlNameUtilities.SanitizeIdentifier(target.SchemaName)
                ),
                Sql.SimpleName(tableName)
            );
    }

    private static SqlTableFactor CreateCteReference(string cteName) =>
        Sql.TableOrQueryFactor(Sql.SimpleName(cteName), null);

    private static SqlSelect CreateSimpleSelect(
        IEnumerable<SqlExpr> columns,
        SqlTableFactor fromSource
    )
    {
        var fromClause = Sql.FromClause(
            true,
            new SqlFromElement[] { fromSource }
        );
        return Sql.Select(
            Sql.SelectBody(null, columns.ToArray(), new[] { fromClause })
        );
    }

    private static SqlCommonTableExpression CreateCte(
        string cteName,
        SqlSelect selectStatement
    ) =>
        Sql.CommonTableExpression(
            Sql.SimpleName(cteName),
            selectStatement,
            null,
            null,
            true
        );

    /// <summary>
    /// Each name is sanitized before it becomes an identifier, so emitted names may differ from the
    /// raw column names.
    /// </summary>
    private static IEnumerable<SqlExpr> CreateColumnExpressions(
        IEnumerable<Column> columns
    ) =>
        columns.Select(
            column =>
                (SqlExpr)
                    Sql.SingleNameExpr(
                        Sql.IdentMultipleLines(
                            EtlNameUtilities.SanitizeIdentifier(column.Name)
                        )
                    )
        );

    /// <summary>
    /// Unlike GetPayloadColumns, this reads only OutputColumns and otherwise falls back to SELECT
    /// *.
    /// </summary>
    private static SnowflakeTranslationResult GeneratePassThroughCte(
        Models.Transformation transformation,
        string upstreamCteName,
        ISsisSnowflakeScriptContext context
    )
    {
        var cteName = context.GenerateCteName(transformation);
        var tableRef = CreateCteReference(upstreamCteName);

        var columns =
            transformation.OutputColumns.Count > 0
                ? CreateColumnExpressions(transformation.OutputColumns)
                : new[] { (SqlExpr)Sql.SingleNameExpr("*") };

        var selectClause = CreateSimpleSelect(columns, tableRef);
        var cteStatement = CreateCte(cteName, selectClause);

        return SnowflakeTranslationResult.FromCte(cteStatement);
    }

    private static SqlSelect CreateSelectWithWhere(
        IEnumerable<SqlExpr> columns,
        SqlTableFactor tableRef,
        SqlExpr whereCondition
    )
    {
        // FROM is placed before WHERE in the clause array, matching SQL clause order.
        var whereClause = Sql.WhereClause(whereCondition);
        var fromClause = Sql.FromClause(
            true,
            new SqlFromElement[] { tableRef }
        );

        var selectBody = Sql.SelectBody(
            null,
            columns.ToArray(),
            new SqlSelectBodyClause[] { fromClause, whereClause }
        );

        return Sql.Select(selectBody);
    }
}
