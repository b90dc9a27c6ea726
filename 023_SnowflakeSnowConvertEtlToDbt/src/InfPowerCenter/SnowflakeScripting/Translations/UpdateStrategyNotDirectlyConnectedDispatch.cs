using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;
using static Snowflake.SnowConvert.EtlToDbt.DbtGeneration.UpdateStrategyExpressionAnalyzer;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Builder for InfPC target transformations that are NOT directly connected to
/// the UpdateStrategy. The source columns written into the target are resolved
/// from the transformation upstream of the target.
/// </summary>
internal static class UpdateStrategyNotDirectlyConnectedDispatch
{
    private const string TargetAlias = "tgt";
    private const string SourceAlias = "src";

    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Dispatch entry point for the not-directly-connected case. Decides which
    /// statement family to emit based on whether the update strategy expression
    /// is driven by the control column.
    /// </summary>
    public static SnowflakeTranslationResult Build(
        TargetTransformation target,
        UpdateStrategyTransformation updateStrategy,
        SqlName qualifiedName,
        string upstreamCteName,
        IInfPcEtlIrToSnowflakeContext infPcContext)
    {
        var resolvedColumns = BuildSourceResolvedColumns(
            target,
            infPcContext);

        var operations = UpdateStrategyScriptingPlanner.AnalyzeOperations(updateStrategy.UpdateStrategyExpression);

        // A control-column expression yields MERGE plus INSERT (and DELETE if present), each
        // filtered at run time; anything else becomes a single statement for one fixed operation.
        if (UpdateStrategyScriptingPlanner.IsControlColumnDispatch(operations))
        {
            return BuildDynamicDispatch(target, qualifiedName, upstreamCteName, resolvedColumns, operations);
        }

        return BuildStaticDispatch(target, qualifiedName, upstreamCteName, resolvedColumns, operations, infPcContext);
    }

    /// <summary>
    /// Builds the multi-statement procedure body for a dynamic update strategy
    /// expression (combined or sole control-column-driven). The MERGE and the
    /// INSERT are always emitted; the DELETE only when the operations include it.
    /// Runtime gating is handled by per-statement WHERE filters on
    /// <c>etl_dml_operation__</c> (e.g., <c>WHERE etl_dml_operation__ = 'U'</c>).
    /// </summary>
    private static SnowflakeTranslationResult BuildDynamicDispatch(
        TargetTransformation target,
        SqlName qualifiedName,
        string upstreamCteName,
        IReadOnlyList<SourceResolvedColumn> columnMappings,
        UpdateStrategyOperations operations)
    {
        var updateSourceSelect = BuildControlFilteredSelect(
            columnMappings, upstreamCteName, UpdateStrategyScriptingPlanner.UpdateBuiltin(), aliasToTarget: true);

        var mergeUsing = SfEmit.Instance.MergeUsing(
            Sql.SubQuery(updateSourceSelect, true, true),
            Sql.AsCorrelationName(aas: true, Sql.SimpleName(SourceAlias)));

        var mergeStatement = BuildMerge(target, qualifiedName, mergeUsing);

        var statements = new List<ISqlStatement>();

        // The DELETE is queued before the INSERT, so it runs after the MERGE and before the
        // INSERT; rows flagged for delete are removed before rows flagged for insert are added.
        if (operations.HasFlag(UpdateStrategyOperations.Delete))
        {
            var equalsDelete = Sql.Eql(
                Sql.SingleNameExpr("etl_dml_operation__"),
                UpdateStrategyScriptingPlanner.DeleteBuiltin());
            statements.Add(BuildDelete(target, qualifiedName, upstreamCteName, equalsDelete));
        }

        var equalsInsert = Sql.Eql(
            Sql.SingleNameExpr("etl_dml_operation__"),
            UpdateStrategyScriptingPlanner.InsertBuiltin());
        // Column list and select list are built from the same columnMappings in the same order, so
        // they stay aligned position by position.
        var insertStatement = TargetTranslatorBase.BuildInsert(
            qualifiedName,
            columnMappings.Select(m => m.Target).ToList(),
            columnMappings.Select(BuildInsertSelectProjection).ToList(),
            upstreamCteName,
            alias: null,
            whereClause: equalsInsert);
        statements.Add(insertStatement);

        // The MERGE is the main statement and the DELETE and INSERT ride along in
        // alsoPerformStatements; isDynamicDispatch stays false because gating is done by the WHERE
        // filters, not at runtime.
        return new SnowflakeTranslationResult(
            Cte: null,
            FinalStatement: mergeStatement,
            PostHookStatements: statements);
    }

    /// <summary>
    /// Builds a single statement for a static update strategy literal
    /// (UPDATE, INSERT or DELETE, checked in that order). Falls back to the
    /// dbt path when none of the static operations is present.
    /// </summary>
    private static SnowflakeTranslationResult BuildStaticDispatch(
        TargetTransformation target,
        SqlName qualifiedName,
        string upstreamCteName,
        IReadOnlyList<SourceResolvedColumn> columnMappings,
        UpdateStrategyOperations operations,
        IInfPcEtlIrToSnowflakeContext infPcContext)
    {
        // Only the fixed operations decide the branch; if more than one is set, Update wins over
        // Insert, and Insert over Delete.
        var staticOperations = operations;
        ISqlStatement statement;

        if (staticOperations.HasFlag(UpdateStrategyOperations.Update))
        {
            var updateSourceSelect = BuildControlFilteredSelect(
                columnMappings, upstreamCteName, UpdateStrategyScriptingPlanner.UpdateBuiltin(), aliasToTarget: true);
            var mergeUsing = SfEmit.Instance.MergeUsing(
                Sql.SubQuery(updateSourceSelect, true, true),
                Sql.AsCorrelationName(aas: true, Sql.SimpleName(SourceAlias)));
            statement = BuildMerge(target, qualifiedName, mergeUsing);
        }
        else if (staticOperations.HasFlag(UpdateStrategyOperations.Insert))
        {
            // The fixed-insert path still filters on the control column, so only rows flagged for
            // insert are loaded.
            var equalsInsert = Sql.Eql(
                Sql.SingleNameExpr("etl_dml_operation__"),
                UpdateStrategyScriptingPlanner.InsertBuiltin());
            statement = TargetTranslatorBase.BuildInsert(
                qualifiedName,
                columnMappings.Select(m => m.Target).ToList(),
                columnMappings.Select(BuildInsertSelectProjection).ToList(),
                upstreamCteName,
                alias: null,
                whereClause: equalsInsert);
        }
        else if (staticOperations.HasFlag(UpdateStrategyOperations.Delete))
        {
            var equalsDelete = Sql.Eql(
                Sql.SingleNameExpr("etl_dml_operation__"),
                UpdateStrategyScriptingPlanner.DeleteBuiltin());
            statement = BuildDelete(target, qualifiedName, upstreamCteName, equalsDelete);
        }
        else
        {
            // No Update, Insert or Delete flag remains after masking, so this builder emits
            // nothing and leaves the target to the dbt path.
            return SnowflakeTranslationResult.FallbackToDbt();
        }

        // The issue is attached on every static path (MERGE, INSERT or DELETE), not only when
        // unconnected columns exist.
        statement = infPcContext.AddIssueToElementForId(
            statement, target.Id, IssueName.InfPC_UnconnectedColumnScdMergeFiltering);

        return new SnowflakeTranslationResult(
            Cte: null,
            FinalStatement: statement);
    }

    /// <summary>
    /// Builds <c>SELECT selectMap FROM upstreamCteName WHERE etl_dml_operation__ = controlValue</c>
    /// for the MERGE USING source.
    /// Columns sourced from non-connected InfPC ports are emitted as
    /// <c>NULL</c> projections.
    /// </summary>
    private static SqlSelect BuildControlFilteredSelect(
        IReadOnlyList<SourceResolvedColumn> columnMappings,
        string upstreamCteName,
        SqlExpr controlValue,
        bool aliasToTarget)
    {
        // aliasToTarget picks between the MERGE form, where columns are renamed to target names,
        // and the INSERT form, where bare names bind by position.
        var selectMap = columnMappings
            .Select(m => aliasToTarget ? BuildUsingProjection(m) : BuildInsertSelectProjection(m))
            .ToArray();

        return Sql.Select(Sql.SelectBody(
            null,
            selectMap,
            new SqlSelectBodyClause[]
            {
                Sql.FromClause(
                    true,
                    new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(upstreamCteName)) }),
                Sql.WhereClause(
                    Sql.Eql(
                        Sql.SingleNameExpr("etl_dml_operation__"),
                        controlValue)),
            }));
    }

    /// <summary>
    /// Resolves the source column name plus a "connected" flag for every
    /// target column. Connected target columns are resolved to the upstream
    /// source column; unconnected nullable target columns receive <c>NULL</c>.
    /// </summary>
    private static List<SourceResolvedColumn> BuildSourceResolvedColumns(
        TargetTransformation target,
        IInfPcEtlIrToSnowflakeContext ctx)
    {
        var incomingEntity = ctx.GetIncomingEntity(target);
        var mappings = new List<SourceResolvedColumn>();

        // Prefer OrderedTargetColumns so the INSERT/MERGE column list lines up
        // with the target's column binding order; fall back to Columns.
        if (target.OrderedTargetColumns.Count > 0)
        {
            foreach (var tgtCol in target.OrderedTargetColumns)
            {
                // Unconnected columns are dropped unless nullable; only nullable ones can safely
                // receive a NULL, so non-nullable unconnected columns are left out of the column
                // list entirely.
                if (target.UnconnectedColumns.Contains(tgtCol))
                {
                    if (tgtCol.IsNullable)
                    {
                        // Source stays empty for unconnected columns; every projection builder
                        // checks Connected first, so this empty name is never emitted.
                        mappings.Add(new SourceResolvedColumn(
                            tgtCol.Name,
                            string.Empty,
                            tgtCol,
                            Connected: false));
                    }

                    continue;
                }

                // Columns neither listed as unconnected nor connected to input are skipped, so the
                // column list can be shorter than OrderedTargetColumns.
                if (!ctx.IsInputColumnConnected(target, tgtCol)) continue;

                var sourceName = EtlSourceDataCteBuilder.ResolveSourceColumnName(
                    ctx, target, tgtCol, incomingEntity);
                mappings.Add(new SourceResolvedColumn(
                    tgtCol.Name, sourceName, tgtCol, Connected: true));
            }
        }
        else
        {
            // Without an ordered list there is no unconnected-column handling: only connected
            // columns are mapped and no NULL projections are produced.
            foreach (var tgtCol in target.Columns.Where(c => ctx.IsInputColumnConnected(target, c)))
            {
                var sourceName = EtlSourceDataCteBuilder.ResolveSourceColumnName(
                    ctx, target, tgtCol, incomingEntity);
                mappings.Add(new SourceResolvedColumn(
                    tgtCol.Name, sourceName, tgtCol, Connected: true));
            }
        }

        return mappings;
    }

    /// <summary>
    /// Projection emitted in the MERGE USING source: aliases each source column
    /// to the target column name. Connected columns where the source name
    /// differs from the target name use an explicit column projection;
    /// matching names emit a bare identifier.
    /// </summary>
    private static SqlExpr BuildUsingProjection(SourceResolvedColumn m)
    {
        if (!m.Connected)
        {
            // Unconnected columns still need a projection named after the target column so the
            // MERGE can refer to it through the source alias.
            return InfPcTranslationHelpers.BuildNullColumnProjection(m.Col);
        }

        // Names are compared ignoring case, so a source and target that differ only in case are
        // emitted as a bare identifier with no alias.
        if (!string.Equals(m.Source, m.Target, StringComparison.OrdinalIgnoreCase))
        {
            return InfPcTranslationHelpers.BuildColumnProjection(m.Source, m.Col);
        }
        return Sql.SingleNameExpr(Sql.IdentMultipleLines(m.Source));
    }

    /// <summary>
    /// Projection emitted in the INSERT SELECT map. The INSERT's explicit
    /// target column list binds positionally, so we emit the bare source
    /// identifier — no aliasing needed.
    /// </summary>
    private static SqlExpr BuildInsertSelectProjection(SourceResolvedColumn m)
    {
        if (!m.Connected)
        {
            // Only the column name is passed here; the INSERT binds by position, so the NULL needs
            // no target-type metadata.
            return InfPcTranslationHelpers.BuildBareNullColumnProjection(m.Col.Name);
        }

        return Sql.SingleNameExpr(Sql.IdentMultipleLines(m.Source));
    }

    /// <summary>
    /// Builds the MERGE statement for this dispatch.
    /// </summary>
    private static ISqlStatement BuildMerge(
        TargetTransformation target,
        SqlName qualifiedName,
        SqlMergeUsing usingSource)
        => InfPcMergeStatementBuilder.Build(target, qualifiedName, usingSource, null);

    /// <summary>
    /// Builds the DELETE statement:
    /// <c>DELETE FROM qualifiedName WHERE (PK_COLS) IN (SELECT PK_COLS FROM upstreamCteName WHERE etl_dml_operation__ = 'D')</c>.
    /// </summary>
    private static ISqlStatement BuildDelete(
        TargetTransformation target,
        SqlName qualifiedName,
        string upstreamCteName,
        SqlExpr controlColumnPredicate)
    {
        // The same key list forms both the tuple on the left of IN and the subquery projection, so
        // their arity always matches.
        var primaryKeyColumnNames = InfPcUpdateStrategyTranslatorBase.PrimaryKeyColumnNames(target);

        // The subquery reads the key columns by name from the upstream CTE, so that CTE must
        // expose columns with the target's key names.
        var selectAllPkCteName = Sql.Select(Sql.SelectBody(
            null,
            primaryKeyColumnNames
                .Select(pk => Sql.SingleNameExpr(pk))
                .ToArray(),
            new SqlSelectBodyClause[]
            {
                Sql.FromClause(
                    true,
                    new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(upstreamCteName)) }),
                Sql.WhereClause(controlColumnPredicate),
            }));

        var inPredicate = Sql.InPredicate(
            Sql.ParenthesizedExpr(
                primaryKeyColumnNames
                    .Select(pk => (SqlExpr)Sql.SingleNameExpr(pk))
                    .ToArray()),
            Sql.SubQuery(selectAllPkCteName, true, true));

        var deletingFrom = Sql.FromClause(
            true,
            new SqlFromElement[] { Sql.TableOrQueryFactor(qualifiedName) });

        return SfEmit.Instance.Delete(
            deletingFrom,
            where: Sql.WhereClause(inPredicate));
    }

    /// <summary>
    /// Target column metadata paired with its resolved source identity for
    /// dispatch emission.
    /// </summary>
    /// <param name="Target">The target InfPC port name.</param>
    /// <param name="Source">The resolved upstream source column name (empty when <see cref="Connected"/> is <c>false</c>).</param>
    /// <param name="Col">Original InfPC column metadata.</param>
    /// <param name="Connected">Whether the target port traces to a source column.</param>
    private readonly record struct SourceResolvedColumn(
        string Target,
        string Source,
        Column Col,
        bool Connected);
}
