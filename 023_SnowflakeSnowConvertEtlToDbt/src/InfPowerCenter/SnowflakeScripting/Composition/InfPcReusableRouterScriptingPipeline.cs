/*
 * Composes a Snowflake Scripting pipeline for a mapping that contains a reusable router. It stages
 * the source qualifier in a temp table and projects the router's input ports from it into an input
 * table. It then calls the router procedure with that table's name, captures the result as an
 * output table, and inserts each group's rows into the targets fed by that group. The router's
 * definition procedure is built by the injected builder and handed back as a separate
 * orchestration unit rather than inlined. Any failed step makes the whole composition return null.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// The same contract name is used to import the definition-procedure builder, so both parts are
/// composed together.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IInfPcScriptingPipeline))]
public class InfPcReusableRouterScriptingPipeline : IInfPcScriptingPipeline
{
    private readonly IInfPcReusableRouterDefProcedureBuilder defProcedureBuilder;

    [ImportingConstructor]
    public InfPcReusableRouterScriptingPipeline(
        [Import("InfPcToDbtAndSnowflakeScripting")]
        IInfPcReusableRouterDefProcedureBuilder defProcedureBuilder)
    {
        // Composition must supply a builder; a missing one fails at construction rather than later
        // inside TryCompose.
        ArgumentNullException.ThrowIfNull(defProcedureBuilder);
        this.defProcedureBuilder = defProcedureBuilder;
    }

    /// <summary>
    /// Fixed ranking value exposed through the interface; how it is compared against other
    /// pipelines is up to the caller.
    /// </summary>
    public int Order => 400;

    public InfPcScriptingPipelineResult? TryCompose(
        IReadOnlyList<Transformation> transformations,
        IEtlIrToSnowflakeContext context)
    {
        // Null signals that this pipeline does not apply, for example when the context is not a
        // PowerCenter context.
        if (context is not IInfPcEtlIrToSnowflakeContext pcCtx)
        {
            return null;
        }

        // A mapping whose routers are all non-reusable yields null here.
        var hasReusableRouter = transformations
            .OfType<InfPcRouterTransformation>()
            .Any(router => router.IsReusable);
        if (!hasReusableRouter)
        {
            return null;
        }

        // EmitReusableRouterPipeline fills extraUnits with the definition unit, and a null
        // statement list is passed on to CreatePipelineResult unchanged.
        var extraUnits = new List<ISnowflakeEtlOrchestrationUnit>();
        var statements = EmitReusableRouterPipeline(transformations, pcCtx, extraUnits);
        return InfPcScriptingPipelineSupport.CreatePipelineResult(statements, extraUnits.AsReadOnly());
    }

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private List<ISqlStatement>? EmitReusableRouterPipeline(
        IReadOnlyList<Transformation> nodes,
        IInfPcEtlIrToSnowflakeContext context,
        List<ISnowflakeEtlOrchestrationUnit> extraUnits)
    {
        // Only the first reusable router and the first source qualifier are used; any further ones
        // are ignored.
        var router = nodes.OfType<InfPcRouterTransformation>().FirstOrDefault(r => r.IsReusable);
        var sq = nodes.OfType<SourceQualifier>().FirstOrDefault();
        if (router is null || sq is null)
        {
            return null;
        }

        var routerName = router.Name;
        // The input, output and source-qualifier table names are all derived from instance names,
        // so the statements below refer to each other by these strings.
        var inputTableName = InfPcInlineNamingConventions.ReusableLookupInputTableName(routerName);
        var outputTableName = InfPcInlineNamingConventions.ReusableLookupOutputTableName(routerName);
        var sqTableName = InfPcInlineNamingConventions.TempTableForSourceQualifier(sq.Name);

        var sqTempStmt = InfPcReusableDefInputBuilder.BuildReusableSourceQualifierTemp(sq, sqTableName, context);
        var routerInputStmt = BuildReusableRouterInputTable(router, sqTableName, inputTableName, context);
        // Null here means the router has no input columns to project.
        if (routerInputStmt is null)
        {
            return null;
        }

        var routerCallStmt = BuildReusableRouterCall(router, inputTableName);
        var resultScanStmt = InfPcReusableDefProcSqlHelper.BuildResultScanOutputTable(outputTableName);
        var targetStmts = BuildReusableRouterTargetInserts(router, nodes, outputTableName, context);
        // With no insertable target the pipeline is abandoned. The definition unit is added only
        // after this check, so extraUnits stays empty on this path.
        if (!targetStmts.Any())
        {
            return null;
        }

        var defStmts = new List<ISqlStatement>
        {
            defProcedureBuilder.Build(router, context)
        };
        InfPcScriptingPipelineSupport.WrapNodeStatementsWithMarkers(router, context, defStmts, 0);

        // Dots are replaced so the marker works as a plain name, e.g. "shared.RTR_A" becomes
        // "shared__RTR_A". The declaration name takes precedence over the instance name.
        var defMarker = (router.DeclarationName ?? router.Name).Replace(".", "__");
        extraUnits.Add(new SnowflakeAstStatUnit(defMarker, defMarker, defStmts));

        // Each statement reads the table the one before it creates, so this order must be kept:
        // source temp, router input, call, result capture, then the inserts.
        var stmts = new List<ISqlStatement> { sqTempStmt, routerInputStmt, routerCallStmt, resultScanStmt };
        stmts.AddRange(targetStmts);
        return stmts;
    }

    /// <summary>
    /// Creates a temp table in the consumer scope with router INPUT port columns from the source qualifier.
    /// </summary>
    private static ISqlStatement? BuildReusableRouterInputTable(
        InfPcRouterTransformation router,
        string sqTableName,
        string inputTableName,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // Each router input column contributes exactly one projection, either mapped from the
        // source qualifier or a default.
        var columnProjections = new List<SqlExpr>();

        foreach (var col in router.InputColumns)
        {
            var sourceEdge = InfPcScriptingPortResolver.FindIncomingEdgeForColumn(context, router, col.Name);
            // An unconnected input port gets its configured default value, translated with no
            // column scope, or whatever fallback the projection helper builds.
            if (sourceEdge is null)
            {
                var defaultExpr = InfPcTranslationHelpers.TryBuildDefaultValueExpr(col.Name, router.InputPortDefaultValues, text =>
                    context.TranslateExpression(text, Array.Empty<Column>(), router.VariableReferences,
                        context.IssueReporterFor(router.Id)));
                columnProjections.Add(InfPcTranslationHelpers.BuildDefaultOrNullColumnProjection(col, defaultExpr));
                continue;
            }

            // The upstream port name is resolved from the edge and stripped of its instance
            // prefix. It is aliased to the router port name, so the input table's columns carry
            // the router's own port names.
            var upstreamPort = InfPcScriptingPortResolver.ResolveIncomingSourceField(sourceEdge, col.Name);
            var sourceField = InfPcScriptingPortResolver.StripInstancePrefix(upstreamPort);
            columnProjections.Add(
                Sql.ExprAlias(
                    Sql.SingleNameExpr(sourceField.SanitizeIdentifier(true)),
                    Sql.AsClause(Sql.SimpleName(col.Name), true)));
        }

        // Reached only when the router declares no input columns.
        if (!columnProjections.Any())
        {
            return null;
        }

        var selectBody = Sql.SelectBody(
            startOptions: null,
            columns: columnProjections.ToArray(),
            selectBodyClauses: new SqlSelectBodyClause[]
            {
                Sql.FromClause(true, new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(sqTableName), null) }),
            });

        var selectStmt = Sql.Select(selectBody, orderBy: null, resultOffset: null, fetchFirstClause: null);
        return InfPcSourceQualifierSqlHelper.BuildTempTableFromSelect(inputTableName, selectStmt);
    }

    /// <summary>CALL public.&lt;router&gt;('&lt;input table&gt;')</summary>
    private static ISqlStatement BuildReusableRouterCall(
        InfPcRouterTransformation router,
        string inputTableName)
    {
        // The procedure is addressed in the fixed "public" schema by the router instance name, not
        // by the declaration name used for the marker.
        var functionName = Sql.DotName(Sql.SimpleName("public"), Sql.SimpleName(router.Name));
        var args = new List<SqlArgumentBase>
        {
            Sql.Argument(Sql.LiteralExpr(Sql.Literal(inputTableName)))
        };

        return Sql.Call(
            Sql.RoutineInvocation(functionName, Sql.ArgumentList(args)));
    }

    /// <summary>
    /// Emits one INSERT per target with a temp-table source and WHERE GROUP_NAME = '&lt;group&gt;'.
    /// </summary>
    private static List<ISqlStatement> BuildReusableRouterTargetInserts(
        InfPcRouterTransformation router,
        IReadOnlyList<Transformation> nodes,
        string outputTableName,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // Only edges that leave this router and end at a target are considered; edges to other
        // transformation kinds produce no insert.
        var outgoingEdges = context.DagPipeline.Edges
            .Where(edge => edge.From?.Element == router && edge.To?.Element is TargetTransformation)
            .ToList();

        var targets = OrderReusableRouterTargets(nodes, outgoingEdges, context);

        var statements = new List<ISqlStatement>();
        foreach (var target in targets)
        {
            // Every edge in outgoingEdges ends at a connected target, so this list is normally
            // non-empty; the guard covers targets that appear only by name ordering.
            var groupEdges = outgoingEdges.Where(edge => edge.To?.Element == target).ToList();
            if (!groupEdges.Any())
            {
                continue;
            }

            // Field names compare case-insensitively. If two edges feed the same target field, the
            // later edge wins.
            var sourceFieldByTargetField = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var edge in groupEdges)
            {
                if (edge.TryGetMetadata("TARGETFIELD", out var targetField)
                    && !string.IsNullOrEmpty(targetField)
                    && edge.TryGetMetadata("SOURCEFIELD", out var sourceField)
                    && !string.IsNullOrEmpty(sourceField))
                {
                    sourceFieldByTargetField[targetField] = sourceField;
                }
            }

            // The group comes from the first source field that maps to a group output port.
            // Failing that, it falls back to the SOURCEGROUP metadata of the first edge.
            var group = sourceFieldByTargetField.Values
                .Select(sf => InfPcReusableRouterGroupResolver.FindGroupByOutputPort(router, sf))
                .FirstOrDefault(g => g is not null);

            if (group is null && groupEdges[0].TryGetMetadata("SOURCEGROUP", out var sourceGroup) &&
                !string.IsNullOrEmpty(sourceGroup))
            {
                group = InfPcReusableRouterGroupResolver.FindRouterGroup(router, sourceGroup);
            }

            // Without a resolvable group there is no GROUP_NAME filter to apply, so the target is
            // skipped.
            if (group is null)
            {
                continue;
            }

            var groupName = group.Name;
            // Explicit target column order is preferred when present, so the insert column list
            // follows it.
            var targetColumns = target.OrderedTargetColumns is { Count: > 0 }
                ? target.OrderedTargetColumns
                : target.Columns;

            var targetColumnNames = new List<string>();
            var projections = new List<SqlExpr>();
            foreach (var col in targetColumns)
            {
                // Target columns with no incoming field are left out, so the insert lists only
                // mapped columns, in target column order.
                if (!sourceFieldByTargetField.TryGetValue(col.Name, out var sourceFieldName))
                {
                    continue;
                }

                // The group's output port is mapped back to the router input port, because the
                // output table carries input-port columns tagged by group.
                var inputPort = InfPcReusableRouterGroupResolver.ResolveRouterInputPort(group, sourceFieldName);
                targetColumnNames.Add(col.Name);
                projections.Add(
                    Sql.ExprAlias(
                        Sql.SingleNameExpr(inputPort.ToUpperInvariant()),
                        Sql.AsClause(Sql.SimpleName(col.Name.SanitizeIdentifier(true)), true)));
            }

            if (!targetColumnNames.Any())
            {
                continue;
            }

            // Restricts the output table to rows the router assigned to this group.
            var whereCondition = Sql.Eql(
                Sql.SingleNameExpr("GROUP_NAME"),
                Sql.LiteralExpr(Sql.Literal(groupName)));

            var selectBody = Sql.SelectBody(
                startOptions: null,
                columns: projections.ToArray(),
                selectBodyClauses: new SqlSelectBodyClause[]
                {
                    Sql.FromClause(
                        true,
                        new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(outputTableName), null) }),
                    Sql.WhereClause(whereCondition),
                });

            // When no table name is set, the target instance name is used as the table name.
            var targetName = TargetTranslatorBase.BuildQualifiedTargetName(target.Database,
                target.SchemaName,
                target.TableName ?? target.Name);

            var insertTarget = Sql.InsertionTargetName(targetName);
            var columnList = Sql.InsertColumnList(
                    targetColumnNames
                        .Select(col => (SqlExpr)Sql.SingleNameExpr(col.SanitizeIdentifier(true)))
                        .ToArray());

            var insertValues = Sql.InsertValuesSubQuery(
                Sql.Select(selectBody, orderBy: null, resultOffset: null, fetchFirstClause: null),
                columnList);

            var insertBody = Sql.InsertIntoBody(insertTarget, true, insertValues);

            statements.Add(Sql.InsertStatement(
                Sql.InsertStartKeyword(),
                insertBody));
        }

        return statements;
    }

    private static List<TargetTransformation> OrderReusableRouterTargets(
        IReadOnlyList<Transformation> nodes,
        IReadOnlyList<DagEdge<Transformation>> outgoingEdges,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // Targets are deduplicated while keeping the order of first appearance among the edges.
        var connected = new List<TargetTransformation>();
        foreach (var edge in outgoingEdges)
        {
            if (edge.To?.Element is TargetTransformation target && !connected.Contains(target))
            {
                connected.Add(target);
            }
        }

        var orderedNames = context.OrderedTargetInstanceNames;
        // Without a configured order, edge order is returned as is.
        if (orderedNames is null || orderedNames.Count <= 0)
        {
            return connected;
        }

        // Configured names come first, and names that match no connected target drop out. For
        // example, names [T2, T4] with connected targets [T1, T2, T3] give [T2].
        var result = orderedNames
            .Select(name => connected.FirstOrDefault(t =>
                string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase)))
            .OfType<TargetTransformation>()
            .ToList();

        // Connected targets that were not named are appended in edge order, so the example above
        // ends as [T2, T1, T3].
        result.AddRange(connected.Where(t => !result.Contains(t)));
        return result;
    }
}
