using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable;
using Miberia.Snow.Issues;
using SnowFlake.Common.Script.Ast;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Translates an Informatica PowerCenter Router transformation to a Snowflake Scripting
/// set of INSERTs: one <c>INSERT INTO [db.][schema.]target SELECT expr AS column FROM
/// {input_tmp} WHERE condition</c> per group, emitted in <c>Groups[]</c> order followed by
/// the <c>DefaultGroup</c>. The router's upstream rows are staged once into a temporary table.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class InfPcRouterToSnowflakeTranslator : InfPcRouterTranslatorBase, IEtlIrElementToSnowflakeSqlTranslator
{
    public SnowflakeTranslationResult Translate(Transformation transformation, IEtlIrToSnowflakeContext context)
    {
        if (transformation is not InfPcRouterTransformation router)
        {
            throw new InvalidOperationException(
                $"{nameof(InfPcRouterToSnowflakeTranslator)} received {transformation.GetType().Name}; dispatch by TypeNameToApplyTo should prevent this.");
        }

        if (context is not IInfPcEtlIrToSnowflakeContext infPcContext)
        {
            throw new InvalidOperationException(
                $"{nameof(InfPcRouterToSnowflakeTranslator)} requires an {nameof(IInfPcEtlIrToSnowflakeContext)}; got {context?.GetType().Name ?? "null"}.");
        }

        // The staging table reads from the router's own upstream CTE.
        var linearNodeName = infPcContext.GetUpstreamCteName(router);
        // Without an upstream CTE there is nothing to stage, and every group INSERT reads from the
        // staging table.
        if (string.IsNullOrEmpty(linearNodeName))
        {
            throw new InvalidOperationException(
                $"Router '{router.Name}' has no upstream CTE; cannot build inline INSERTs.");
        }

        // Edges leaving the router; each carries the router group it comes from as metadata.
        var outgoingEdges = infPcContext.DagPipeline.Edges
            .Where(edge => ReferenceEquals(edge.From?.Element, router))
            .ToList();

        var childStatements = new List<ISqlStatement>();
        var tempTableName = InfPcInlineNamingConventions.TempTableForCteNode(router.Name);
        var registeredGroups = new HashSet<Group>();
        // Placeholder tables for groups whose condition is entirely commented out; they are emitted
        // ahead of the group INSERTs.
        var commentOnlyPlaceholderStatements = new List<ISqlStatement>();

        foreach (var group in router.Groups)
        {
            // Comment-only groups are never added to registeredGroups. They are also skipped when
            // the default condition is built, so their rows still reach the default group.
            if (InformaticaPowerCenterExpressionHelper.IsEntirelyCommentedOut(group.Expression))
            {
                // A group whose condition is entirely commented out gets its own tmp table with every
                // output column NULL; its targets are loaded from that table without a WHERE clause.
                var placeholderName = InfPcInlineNamingConventions.TempTableForCteNode($"{router.Name}_{group.Name}");
                commentOnlyPlaceholderStatements.Add(
                    BuildCommentOnlyGroupPlaceholder(router, group, placeholderName, tempTableName, infPcContext));
                // This registers the placeholder under the router id and group name, so that later
                // lookups of this group resolve to the placeholder table instead of the staging
                // table.
                infPcContext.RegisterCommentOnlyRouterGroup(router.Id, group.Name, placeholderName);

                // The placeholder INSERT gets a null condition, so every row of the placeholder
                // table is loaded. The last argument makes it read output port names, because
                // those are the placeholder table's column names.
                var placeholderInsert = TryBuildGroupInsert(router, group, null, outgoingEdges, placeholderName,
                    infPcContext, true);
                if (placeholderInsert != null)
                {
                    childStatements.Add(placeholderInsert);
                }

                continue;
            }
            var conditionStatement = TranslateGroupCondition(
                group, router, infPcContext, infPcContext.IssueReporterFor(router.Id));
            var groupInsert = TryBuildGroupInsert(router, group, conditionStatement, outgoingEdges, tempTableName,
                infPcContext);
            if (groupInsert == null)
            {
                continue;
            }

            registeredGroups.Add(group);
            childStatements.Add(groupInsert);
        }

        if (router.DefaultGroup != null)
        {
            // The default condition is built after the group loop because it needs
            // registeredGroups. Groups that produced no INSERT still contribute their negated
            // condition, but their translation issues are reported as comments instead of on the
            // router.
            var defaultCondition = BuildDefaultGroupCondition(router, infPcContext, registeredGroups);
            var defaultGroupInsert = TryBuildGroupInsert(router, router.DefaultGroup, defaultCondition, outgoingEdges,
                tempTableName, infPcContext);
            if (defaultGroupInsert != null)
            {
                childStatements.Add(defaultGroupInsert);
            }
        }

        // The comment-only placeholders come ahead of the group INSERTs.
        var validChildStatements = new List<ISqlStatement>();
        // The placeholder tables must come before every INSERT. A comment-only group's INSERT
        // reads its placeholder table by name, so that table has to exist before the INSERT runs.
        validChildStatements.AddRange(commentOnlyPlaceholderStatements);
        validChildStatements.AddRange(childStatements);

        // Only when there is neither a statement nor an outgoing edge is nothing emitted. A router
        // whose edges all go to non-target consumers still gets its staging table, because those
        // consumers read the output ports projected into it.
        if (validChildStatements.Count == 0 && outgoingEdges.Count == 0)
        {
            // Nothing to emit: no group statements and no outgoing edges.
            return new SnowflakeTranslationResult(
                null, null, false, null, null, null, null, null, false, null);
        }

        // Stage the router's input rows once into a single-SELECT tmp table read by the group INSERTs.
        var linearInputTempTableStatement = BuildInputGroupTempTable(
            router, tempTableName, linearNodeName, outgoingEdges, infPcContext);

        // Every edge may lead to a consumer that is not a target, to an update-strategy target, or
        // to a group with no mapped column. In that case the staging table is the whole result.
        if (validChildStatements.Count == 0)
        {
            return SnowflakeTranslationResult.FromTempTableStatement(linearInputTempTableStatement, tempTableName);
        }

        // The first statement is the main statement; the staging table is passed alongside it and the
        // remaining statements follow it.
        return new SnowflakeTranslationResult(
            null,
            validChildStatements[0],
            false,
            null,
            linearInputTempTableStatement,
            tempTableName,
            null,
            validChildStatements.Count > 1
                ? validChildStatements.Skip(1).ToList()
                : null,
            false,
            null);
    }

    /// <summary>
    /// The single-SELECT <c>CREATE TEMPORARY TABLE</c> that stages the upstream CTE rows for this
    /// router, filtered by the router's resolved condition and extended with the projections from
    /// <see cref="BuildTempTableAdditionalColumns"/>.
    /// </summary>
    private ISqlStatement BuildInputGroupTempTable(
        InfPcRouterTransformation router,
        string tempTableName,
        string upstreamCteName,
        IReadOnlyList<DagEdge<Transformation>> outgoingEdges,
        IInfPcEtlIrToSnowflakeContext ctx)
    {
        var unsuppliedOutputProjections = BuildTempTableAdditionalColumns(router, outgoingEdges, ctx);

        // Filter condition resolved for the router, applied to the staging query.
        var defaultCondition = InfPcRouterGroupConditionResolver.ResolveFor(router, ctx);

        var sourceDataCte = EtlSourceDataCteBuilder.BuildSourceDataCte(
            ctx,
            router,
            upstreamCteName,
            true,
            unsuppliedOutputProjections,
            defaultCondition);

        // The staging table can only be built from a query body.
        if (sourceDataCte.Query is not ISqlQuery sourceSelect)
        {
            throw new InvalidOperationException(
                $"Router '{router.Name}' source-data CTE produced a non-query body " +
                $"({sourceDataCte.Query?.GetType().Name ?? "null"}); cannot materialize tmp_cte_rtrtrans.");
        }

        return InfPcSourceQualifierSqlHelper.BuildTempTableFromSelect(tempTableName, sourceSelect);
    }

    /// <summary>
    /// Additional projections for the staging table: every unconnected input column with its port
    /// default value (or NULL), and every router output port read by a non-target consumer that is
    /// not already an input column, aliased to the output port name.
    /// </summary>
    private List<SqlExpr> BuildTempTableAdditionalColumns(
        InfPcRouterTransformation router,
        IReadOnlyList<DagEdge<Transformation>> outgoingEdges,
        IInfPcEtlIrToSnowflakeContext ctx)
    {
        var projections = new List<SqlExpr>();
        // The set starts with the input column names, so an output port whose name matches an
        // input column (case-insensitive) is not projected a second time. Add also removes
        // duplicates when several edges read the same port.
        var emittedOutputNames = new HashSet<string>(
            router.InputColumns.Select(col => col.Name),
            StringComparer.OrdinalIgnoreCase);

        // Unconnected input columns get their port default value, or NULL when there is none.
        foreach (var column in router.InputColumns.Where(column =>
                     !ctx.IsInputColumnConnected(router, column)))
        {
            var defaultValueExpr = InfPcTranslationHelpers.TryBuildDefaultValueExpr(
                column.Name,
                router.InputPortDefaultValues,
                text => ctx.TranslateExpression(
                    text,
                    Array.Empty<Column>(),
                    router.VariableReferences,
                    ctx.IssueReporterFor(router.Id)));

            projections.Add(InfPcTranslationHelpers.BuildDefaultOrNullColumnProjection(column, defaultValueExpr));
        }

        // Output ports read by non-target consumers are exposed once under their own name.
        foreach (var edge in outgoingEdges)
        {
            var consumer = edge.To?.Element;
            // Targets read through TryBuildGroupInsert, which resolves ports itself. Only
            // non-target consumers need the port exposed as a column of the staging table.
            if (consumer is null or TargetTransformation)
            {
                continue;
            }

            // Edges without a SOURCEGROUP or SOURCEFIELD cannot be tied to a port, so no
            // projection is built for them.
            if (!edge.TryGetMetadata("SOURCEGROUP", out var groupKey) ||
                string.IsNullOrEmpty(groupKey))
            {
                continue;
            }

            if (!edge.TryGetMetadata("SOURCEFIELD", out var outputColumn) ||
                string.IsNullOrEmpty(outputColumn))
            {
                continue;
            }

            var group = router.Groups.FirstOrDefault(g => string.Equals(g.Name, groupKey, StringComparison.OrdinalIgnoreCase));
            // Edges whose SOURCEGROUP names no group in Groups are skipped. The default group is
            // not in Groups, so its ports are never projected here.
            if (group is null || !emittedOutputNames.Add(outputColumn))
            {
                continue;
            }

            var inputPortName = ResolveInputPort(group, outputColumn);
            // The projection is the input port column aliased to the output port name. For
            // example, if group G1's port AMT_OUT has the reference AMT, the projection is AMT AS
            // AMT_OUT.
            projections.Add(BaseEtlElementTranslator.Sql.ExprAlias(
                BaseEtlElementTranslator.Sql.SingleNameExpr(BaseEtlElementTranslator.Sql.IdentMultipleLines(inputPortName)),
                BaseEtlElementTranslator.Sql.AsClause(BaseEtlElementTranslator.Sql.SimpleName(BaseEtlElementTranslator.Sql.IdentMultipleLines(outputColumn)), true)));
        }

        return projections;
    }

    /// <summary>
    /// Builds a temporary table, read from <paramref name="sourceTableName"/>, that projects every
    /// column of a group whose condition is entirely commented out as NULL, and attaches an issue
    /// naming the group to the router.
    /// </summary>
    private ISqlStatement BuildCommentOnlyGroupPlaceholder(
        InfPcRouterTransformation router,
        Group group,
        string placeholderName,
        string sourceTableName,
        IInfPcEtlIrToSnowflakeContext ctx)
    {
        // Every projected column is NULL: the group carries no usable expressions.
        var projections = new List<SqlExpr>();
        foreach (var column in group.Columns)
        {
            projections.Add(InfPcTranslationHelpers.BuildBareNullColumnProjection(column.Name));
        }

        // A group without columns still needs one projection to keep the SELECT valid.
        if (projections.Count == 0)
        {
            // A group with no columns still gets one NULL column named unresolved_port, so that
            // the CREATE TABLE ... AS SELECT has at least one projection.
            projections.Add(InfPcTranslationHelpers.BuildBareNullColumnProjection("unresolved_port"));
        }

        var fromClause = BaseEtlElementTranslator.Sql.FromClause(true, new[]
        {
            BaseEtlElementTranslator.Sql.TableOrQueryFactor(BaseEtlElementTranslator.Sql.SimpleName(sourceTableName)),
        });

        var selectBody = BaseEtlElementTranslator.Sql.SelectBody(null, projections.ToArray(), new[] { fromClause });
        var placeholderSelect = BaseEtlElementTranslator.Sql.Select(selectBody, null, null, null);

        ISqlStatement placeholderStatement = InfPcSourceQualifierSqlHelper.BuildTempTableFromSelect(
            placeholderName,
            placeholderSelect);

        return ctx.AddIssueToElementForId(placeholderStatement, router.Id, IssueName.RouterCommentOnlyGroupPlaceholder,
            group.Name);
    }

    /// <summary>
    /// Translates a group's condition (<c>Group.Expression</c>) to Snowflake, throwing if it
    /// cannot be translated.
    /// </summary>
    private SqlExpr TranslateGroupCondition(Group group, InfPcRouterTransformation router,
        IInfPcEtlIrToSnowflakeContext ctx, EtlIssueReporter issueReporter)
    {
        return ctx.TranslateExpression(
                   group.Expression,
                   RouterTranslator<InfPcRouterTransformation>.GetConditionColumns(group),
                   router.VariableReferences,
                   issueReporter)
               ?? throw new InvalidOperationException(
                   $"Router group '{group.Name}' condition '{group.Expression}' could not be translated to Snowflake.");
    }

    /// <summary>
    /// Composes the default group condition as <c>NOT COALESCE(cond1, FALSE) AND ... AND
    /// NOT COALESCE(condN, FALSE)</c> over every group whose condition is not entirely commented out,
    /// or <c>TRUE</c> when there is no such group.
    /// </summary>
    private SqlExpr BuildDefaultGroupCondition(
        InfPcRouterTransformation router, IInfPcEtlIrToSnowflakeContext ctx, IReadOnlyCollection<Group> connectedGroups)
    {
        // Groups that produced no INSERT report translation problems as comments.
        SqlExpr? combined = null;
        foreach (var group in router.Groups)
        {
            if (InformaticaPowerCenterExpressionHelper.IsEntirelyCommentedOut(group.Expression))
            {
                // A commented-out condition contributes nothing to the default group's condition.
                continue;
            }
            // A group that already produced an INSERT reported its issues when its condition was
            // first translated. Passing null here keeps those issues from being reported twice.
            // Other groups report through the comment reporter.
            var issueReporter = connectedGroups.Contains(group)
                ? null
                : ctx.IssueCommentReporterFor();
            var predicate = TranslateGroupCondition(group, router, ctx,
                issueReporter);
            // COALESCE(cond, FALSE) treats a NULL condition as not matched. Without it, NOT NULL
            // stays NULL and the default group would drop rows that no group matched. For example,
            // with cond1 = a > 5 and a NULL, NOT COALESCE(NULL, FALSE) is TRUE, so the row reaches
            // the default group.
            var negated = BaseEtlElementTranslator.Sql.FunctionExpr(
                BaseEtlElementTranslator.Sql.SingleNameExpr("COALESCE"),
                BaseEtlElementTranslator.Sql.ArgumentList(new[]
                {
                    BaseEtlElementTranslator.Sql.Argument(predicate),
                    BaseEtlElementTranslator.Sql.Argument(BaseEtlElementTranslator.Sql.LiteralExpr(BaseEtlElementTranslator.Sql.Literal("FALSE", LiteralKind.Boolean))),
                }));
            var notExpr = BaseEtlElementTranslator.Sql.Not(negated);
            combined = combined is null ? notExpr : BaseEtlElementTranslator.Sql.And(combined, notExpr);
        }

        // When every group is commented out, or the router has no groups, TRUE sends all staged
        // rows to the default group.
        return combined ?? BaseEtlElementTranslator.Sql.LiteralExpr(BaseEtlElementTranslator.Sql.Literal("TRUE", LiteralKind.Boolean));
    }

    /// <summary>
    /// Builds one <c>INSERT INTO [db.][schema.]target SELECT &lt;col list&gt; FROM &lt;tempTableName&gt;
    /// WHERE condition</c> for <paramref name="group"/>, or <c>null</c> when the group feeds no target,
    /// feeds an update-strategy target or maps no target column. Throws when the group feeds more than
    /// one target.
    /// </summary>
    private ISqlStatement? TryBuildGroupInsert(
        InfPcRouterTransformation router,
        Group group,
        SqlExpr? conditionExpr,
        IReadOnlyList<DagEdge<Transformation>> outgoingEdges,
        string tempTableName,
        IInfPcEtlIrToSnowflakeContext ctx,
        bool readPlaceholderOutputPorts = false)
    {
        // Edges from this group into a target.
        var groupEdges = outgoingEdges
            .Where(edge =>
                edge.TryGetMetadata("SOURCEGROUP", out var groupKey) &&
                string.Equals(groupKey, group.Name, StringComparison.OrdinalIgnoreCase) &&
                edge.To?.Element is TargetTransformation)
            .ToList();
        if (groupEdges.Count == 0)
        {
            return null;
        }

        // Every edge in groupEdges already points to a TargetTransformation. This pattern only
        // binds the first one as target.
        if (groupEdges[0].To?.Element is not TargetTransformation target)
        {
            return null;
        }

        // Update-strategy targets produce no INSERT here, and the group gets no statement from
        // this method.
        if (target is OptimizedUpdateStrategyTargetTransformation or UpdateStrategyTargetTransformation)
        {
            return null;
        }

        var distinctTargets = groupEdges
            .Select(edge => edge.To?.Element)
            .Distinct()
            .Count();
        // Every edge must point to the same target. The INSERT uses the first edge's target and
        // takes column mappings from all edges, so a second target's columns would be written into
        // the first.
        if (distinctTargets > 1)
        {
            throw new InvalidOperationException(
                $"Router group '{group.Name}' fans out to {distinctTargets} distinct targets; the Snowflake Scripting Router renderer " +
                $"assumes one target per group.");
        }

        // Build target-column-by-target-column mapping from edge metadata.
        var columnPortMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var edge in groupEdges)
        {
            if (!edge.TryGetMetadata("TARGETFIELD", out var targetColumn) ||
                string.IsNullOrEmpty(targetColumn)) continue;
            if (!edge.TryGetMetadata("SOURCEFIELD", out var sourceField) ||
                string.IsNullOrEmpty(sourceField)) continue;

            // If two edges map the same target column, the later edge wins.
            columnPortMap[targetColumn] = sourceField;
        }

        // Walk the target's columns in declared order, preferring OrderedTargetColumns when populated.
        var orderedTargetColumns = (target.OrderedTargetColumns?.Count ?? 0) > 0
            ? target.OrderedTargetColumns!
            : target.Columns;
        var insertColumnNames = new List<string>();
        var selectExprs = new List<SqlExpr>();
        foreach (var targetColumn in orderedTargetColumns)
        {
            // Target columns with no mapped port are left out of both the column list and the
            // SELECT, so the target applies its own defaults to them.
            if (!columnPortMap.TryGetValue(targetColumn.Name, out var sourcePortName))
            {
                continue;
            }

            // A placeholder table exposes the output port names directly.
            var sqlReadPortName = readPlaceholderOutputPorts
                ? sourcePortName
                : ResolveInputPort(group, sourcePortName);

            insertColumnNames.Add(targetColumn.Name);
            selectExprs.Add(InfPcTranslationHelpers.BuildColumnProjection(
                sqlReadPortName, targetColumn, null));
        }

        // A group whose edges map no target column yields no INSERT. The default group's condition
        // still treats such a group as a regular group.
        if (insertColumnNames.Count == 0)
        {
            return null;
        }

        // TableName is preferred over the transformation name as the physical table. The name is
        // then qualified with the database and schema when they are set.
        var target_name = !string.IsNullOrEmpty(target.TableName) ? target.TableName : target.Name;

        return TargetTranslatorBase.BuildInsert(
            TargetTranslatorBase.BuildQualifiedTargetName(target.Database, target.SchemaName,
                target_name),
            insertColumnNames,
            selectExprs,
            tempTableName,
            null,
            conditionExpr);
    }

    /// <summary>
    /// Returns the table column reference of the column in <paramref name="group"/> whose name matches
    /// <paramref name="routerOutputPort"/> (case-insensitive), or that column's name when it has no
    /// reference, or <paramref name="routerOutputPort"/> itself when the group has no such column.
    /// </summary>
    private static string ResolveInputPort(Group group, string routerOutputPort)
    {
        var column = group.Columns.FirstOrDefault(column =>
            string.Equals(column.Name, routerOutputPort, StringComparison.OrdinalIgnoreCase));
        if (column is null)
        {
            return routerOutputPort;
        }

        // The table column reference is preferred because the staging table holds input column
        // names, not output port names. When no column matches, the port name is returned
        // unchanged, which covers placeholder tables and projected output ports.
        return !string.IsNullOrEmpty(column.TableColumnReference)
            ? column.TableColumnReference!
            : column.Name;
    }
}
