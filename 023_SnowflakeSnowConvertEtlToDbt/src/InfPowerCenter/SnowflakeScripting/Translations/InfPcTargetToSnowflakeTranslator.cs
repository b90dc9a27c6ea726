/*
 * Turns one target node of the mapping graph into a Snowflake Scripting INSERT plus its pre- and
 * post-write hook statements, and attaches the issue comments that belong to the target. Translate
 * drives the flow. It records lineage, then returns early for router-fed targets (no statement) or
 * targets with no incoming node (comment only). Otherwise it builds a TargetPlan and chooses
 * between a plain INSERT from the upstream CTE and an INSERT that joins several reusable
 * expression feeders. Finally it assembles the hooks, puts an optional TRUNCATE first, and layers
 * the slot and target issue comments onto the write statement in that order. The protected virtual
 * members let a subclass wrap the write, block the truncate or add issues.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using SnowflakeSql = Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Translates an Informatica PowerCenter target into a Snowflake Scripting write
/// statement: a single-feeder inline INSERT, or a multi-feeder INSERT that joins
/// reusable expression feeders, together with the pre/post SQL hooks, an optional
/// TRUNCATE for dynamically bound targets and the target-level EWIs.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class InfPcTargetToSnowflakeTranslator
    : TargetTranslatorBase,
      IEtlIrElementToSnowflakeSqlTranslator
{
    /// <summary>
    /// Indentation width of one indent unit used for the verbatim join factor lines.
    /// </summary>
    private const int PrettyPrinterIndentSize = 3;

    /// <summary>
    /// Number of indent units applied to the <c>JOIN … ON …</c> continuation lines of
    /// the verbatim join factor built by <see cref="BuildVerbatimJoinFactor"/>.
    /// </summary>
    private const int MergeFromItemIndentLevels = 3;

    /// <summary>
    /// Nine spaces (3 × 3), put in front of each JOIN line after the first line of the verbatim
    /// join text.
    /// </summary>
    private static readonly string MergeFromItemIndent =
        new string(' ', PrettyPrinterIndentSize * MergeFromItemIndentLevels);

    /// <summary>
    /// Passes the SQL value migrator, SQL processor and optional logger straight to the base class;
    /// ScriptingBody later uses the migrator through SqlValueMigrator.
    /// </summary>
    [ImportingConstructor]
    public InfPcTargetToSnowflakeTranslator(
        IInfPcSqlValueMigrator sqlValueMigrator,
        IEtlSqlProcessor sqlProcessor,
        [Import(AllowDefault = true)] ILogger? logger = null)
        : base(sqlValueMigrator, sqlProcessor, logger)
    {
    }

    /// <summary>
    /// The dbt overload is not supported by this translator.
    /// </summary>
    protected override ITranslationResult[] Translate(TargetTransformation transformation, IEtlIrToDbtContext ctx) =>
        throw new NotSupportedException(
            $"{nameof(InfPcTargetToSnowflakeTranslator)} is a Snowflake Scripting translator; "
            + "invoke it through the IEtlIrToSnowflakeContext overload.");

    /// <summary>
    /// Snowflake Scripting emission for a target transformation.
    /// </summary>
    public SnowflakeTranslationResult Translate(
        Transformation transformation,
        IEtlIrToSnowflakeContext context)
    {
        // Only TargetTransformation is handled; any other element type is a dispatch error and
        // throws rather than emitting anything.
        if (transformation is not TargetTransformation target)
        {
            throw new InvalidOperationException(
                $"{nameof(InfPcTargetToSnowflakeTranslator)} received "
                + $"{transformation.GetType().Name}; dispatch by TypeNameToApplyTo "
                + "should prevent this.");
        }

        // The context must be the target-specific variant because the mapping name, DAG pipeline,
        // variable definitions and issue services used below come only from it.
        if (context is not IInfPcEtlIrToSnowflakeContext infPcContext)
        {
            throw new InvalidOperationException(
                $"{nameof(InfPcTargetToSnowflakeTranslator)} requires an "
                + $"{nameof(IInfPcEtlIrToSnowflakeContext)}; got "
                + $"{(context?.GetType().Name ?? "null")}.");
        }

        // Lineage is recorded before the early returns, so router-fed and orphan targets are still
        // registered.
        RegisterAllTargetWritesLineage(target, infPcContext.CurrentFileName, target.Id);

        // Reads the element on the target's incoming DAG entity; null means nothing feeds the
        // target, and a router means the router emits the write itself.
        Transformation? incomingElement =
            infPcContext.GetIncomingEntity(target)?.Element;

        // Router-fed targets produce no statement here.
        if (incomingElement is InfPcRouterTransformation)
        {
            // All-null result with both flags false: the caller gets no statement, hooks or query
            // for this target.
            return new SnowflakeTranslationResult(
                null,
                null,
                false,
                null,
                null,
                null,
                null,
                null,
                false,
                null);
        }

        if (incomingElement is null)
        {
            // Emits a comment-only result and registers the no-incoming-entity issue against the
            // target id.
            return BuildOrphanTargetEwiResult(target, infPcContext);
        }

        // The plan supplies the database, schema and resolved table name, the insert columns and
        // projections, the incoming node, the four SQL slots and the dynamic-binding state used
        // below.
        TargetPlan buildPlan = BuildTargetPlan(
            target,
            infPcContext,
            infPcContext.CurrentFileName);
        SqlName qualifiedName = BuildQualifiedTargetName(buildPlan.Database,
            buildPlan.SchemaName,
            buildPlan.ResolvedTableName);

        // A TRUNCATE is built only when the plan has a dynamic-binding materialization and
        // CanTruncateTarget allows it (the default always does); otherwise this stays null.
        SqlTruncateTableStatement? dynamicTruncateStatement =
            buildPlan.DynamicBindingMaterialization is not null
            && CanTruncateTarget(target, infPcContext)
            ? BaseEtlElementTranslator.Sql.TruncateTableStatement(
                true,
                Sequence.Create<SqlName, SqlComma>(qualifiedName),
                null,
                default)
            : null;

        ISqlStatement inlineInsert;
        List<ExpressionTransformation> reusableFeeders = GetReusableFeeders(
            target,
            infPcContext);
        // The join form is used only with two or more qualifying reusable feeders; with zero or
        // one, the target reads from its single upstream CTE.
        if (reusableFeeders.Count > 1)
        {
            inlineInsert = BuildMultiReusableInsert(
                qualifiedName,
                buildPlan,
                reusableFeeders,
                target,
                infPcContext);
        }
        else
        {
            // The CTE name is looked up for the target itself, so an empty name means no upstream
            // relation was registered for it, which is fatal here.
            string upstreamCte = infPcContext.GetUpstreamCteName(transformation);
            if (string.IsNullOrEmpty(upstreamCte))
            {
                throw new InvalidOperationException(
                    $"Target '{target.Name}' has no upstream CTE; cannot build "
                    + "inline INSERT.");
            }

            // Projections reference column origins through the incoming node, so a CTE name
            // without that node is treated as an inconsistent graph and throws.
            if (buildPlan.IncomingNode?.Element is null)
            {
                throw new InvalidOperationException(
                    $"Target '{target.Name}' resolved an upstream CTE name but has "
                    + "no incoming DAG entity; cannot resolve column origin names.");
            }

            // A union whose output columns match the insert columns one-to-one is
            // inserted without an explicit column list or projections.
            bool isIdentityOnlyUnion =
                buildPlan.IncomingNode.Element is UnionTransformation union
                && union.UnionOutputColumns
                    .Select(col => col.Name)
                    .SequenceEqual(buildPlan.InsertColumns);

            // Copies the plan projections and swaps in a NULL projection for every column fed from
            // a sequence generator's CURRVAL port.
            List<SqlExpr> projections = RewriteCurrValFedProjectionsToNull(
                buildPlan, target, infPcContext);
            // For an identity union both lists are empty, so the INSERT is written without a
            // column list or explicit projections; SourceDataAlias is the alias for the upstream
            // CTE in the FROM.
            inlineInsert = BuildInsert(
                qualifiedName,
                isIdentityOnlyUnion
                    ? []
                    : buildPlan.InsertColumns.ToList(),
                isIdentityOnlyUnion
                    ? []
                    : projections,
                upstreamCte,
                SourceDataAlias,
                null);
        }

        // Each slot migrates to a scripting body string, or null when the slot is absent.
        string? preSqlValueExpression = ScriptingBody(buildPlan.PreSqlSlot);
        string? postSqlValueExpression = ScriptingBody(buildPlan.PostSqlSlot);
        string? sessionPreSqlBody = ScriptingBody(buildPlan.SessionPreSqlSlot);
        string? sessionPostSqlBody = ScriptingBody(buildPlan.SessionPostSqlSlot);

        IReadOnlyList<ISqlStatement>? preSqlHook;
        IReadOnlyList<ISqlStatement>? postSqlHook;

        // Dynamically bound targets read their hook SQL from control variables. Each key combines
        // mapping name, target name and the "_pre_sql"/"_post_sql" suffix, and a separate LET name
        // is derived from the target name and the same suffix.
        if (buildPlan.NeedsDynamicBinding)
        {
            string preSqlKey = InfPcTranslationHelpers.FormatControlVariableKey(infPcContext.MappingName, target.Name, "_pre_sql");
            string postSqlKey = InfPcTranslationHelpers.FormatControlVariableKey(infPcContext.MappingName, target.Name, "_post_sql");

            preSqlHook = InfPcTranslationHelpers.BuildDynamicHookStatements(
                preSqlKey,
                preSqlValueExpression,
                sessionPreSqlBody,
                InfPcInlineNamingConventions.DynamicHookLetName(target.Name, "_pre_sql"),
                infPcContext.VariableDefinitions);

            postSqlHook = InfPcTranslationHelpers.BuildDynamicHookStatements(
                postSqlKey,
                postSqlValueExpression,
                sessionPostSqlBody,
                InfPcInlineNamingConventions.DynamicHookLetName(target.Name, "_post_sql"),
                infPcContext.VariableDefinitions);
        }
        else
        {
            // The multi-statement flag is worked out from the session body together with the
            // session slot and the target slot; it decides how the static hook text is split into
            // statements.
            bool preSqlIsMultiStatement = InfPcTranslationHelpers.ResolveSlotMultiStatement(
                sessionPreSqlBody,
                buildPlan.SessionPreSqlSlot,
                buildPlan.PreSqlSlot);
            bool postSqlIsMultiStatement = InfPcTranslationHelpers.ResolveSlotMultiStatement(
                sessionPostSqlBody,
                buildPlan.SessionPostSqlSlot,
                buildPlan.PostSqlSlot);

            preSqlHook = InfPcTranslationHelpers.BuildHookStatements(
                preSqlValueExpression,
                sessionPreSqlBody,
                preSqlIsMultiStatement,
                infPcContext.VariableDefinitions);

            postSqlHook = InfPcTranslationHelpers.BuildHookStatements(
                postSqlValueExpression,
                sessionPostSqlBody,
                postSqlIsMultiStatement,
                infPcContext.VariableDefinitions);
        }

        // The TRUNCATE runs ahead of the pre-SQL hook statements.
        if (dynamicTruncateStatement is not null)
        {
            // The TRUNCATE is first in the combined list. When there is no pre-SQL hook, the list
            // holds only the TRUNCATE, so it still runs.
            List<ISqlStatement> preStatements = [dynamicTruncateStatement];
            if (preSqlHook is not null)
            {
                preStatements.AddRange(preSqlHook);
            }

            preSqlHook = preStatements;
        }

        // Default implementation returns the INSERT unchanged; subclasses may wrap it.
        ISqlStatement writeStatement = BuildTargetWriteStatement(inlineInsert, target, infPcContext);

        // Issues are layered in a fixed order: pre-SQL slot, post-SQL slot, then the
        // target-specific issues, each wrapping the previous result.
        writeStatement = ReportSlotEwis(writeStatement, buildPlan.PreSqlSlot, target, infPcContext);
        writeStatement = ReportSlotEwis(writeStatement, buildPlan.PostSqlSlot, target, infPcContext);
        writeStatement = ReportTargetSpecificEwis(writeStatement, target, infPcContext);

        // The write is the statement and the hooks go in the pre/post positions; both flags stay
        // false as in the other results.
        return new SnowflakeTranslationResult(
            null,
            writeStatement,
            false,
            null,
            null,
            null,
            preSqlHook,
            postSqlHook,
            false,
            null);
    }

    /// <summary>
    /// Emits the Snowflake Scripting orphan-target EWI comment result for a target
    /// without an incoming DAG entity.
    /// </summary>
    internal static SnowflakeTranslationResult BuildOrphanTargetEwiResult(
        TargetTransformation target,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // Issue arguments are passed unchanged to both the comment formatter and the assessment
        // report, so the visible comment and the report entry match.
        object[] orphanParams =
        [
            NoIncomingEntityMessage,
        ];
        string orphanComment = context.EwiService.EwiFormatter.CreateEwiComment(
            IssueName.NoIncomingEntity,
            orphanParams);
        context.AssessmentReportsServiceForContainer.RegisterEwi(
            target.Id,
            IssueName.NoIncomingEntity,
            orphanParams);

        // The comment hangs on an empty query, so the output has only the issue text and no
        // executable SQL.
        SnowflakeSql.SfEmptyQuery comment = SqlUtils.AddCommentForEwiText(
            SnowflakeSql.SfEmit.Instance.EmptyQuery(default),
            orphanComment,
            false);

        return new SnowflakeTranslationResult(
            null,
            comment,
            false,
            null,
            null,
            null,
            null,
            null,
            false,
            null);
    }

    /// <summary>
    /// Wraps the table write statement; the default returns it unchanged.
    /// </summary>
    protected virtual ISqlStatement BuildTargetWriteStatement(
        ISqlStatement tableWrite,
        TargetTransformation target,
        IInfPcEtlIrToSnowflakeContext context) => tableWrite;

    /// <summary>
    /// Whether the dynamically bound target may be truncated before the write.
    /// </summary>
    protected virtual bool CanTruncateTarget(
        TargetTransformation target,
        IInfPcEtlIrToSnowflakeContext context) => true;

    /// <summary>
    /// Additional target-specific EWIs; none by default.
    /// </summary>
    protected virtual IReadOnlyList<(IssueName, object[])> CollectTargetSpecificEwis(
        TargetTransformation target,
        IInfPcEtlIrToSnowflakeContext context) => Array.Empty<(IssueName, object[])>();

    private ISqlStatement ReportTargetSpecificEwis(
        ISqlStatement statement,
        TargetTransformation target,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // Unconnected NOT NULL columns come first, then any the subclass supplies; with neither,
        // the statement returns untouched.
        IReadOnlyList<(IssueName, object[])> ewis =
        [
            .. CollectUnconnectedNotNullEwis(target),
            .. CollectTargetSpecificEwis(target, context),
        ];
        if (ewis.Count == 0)
        {
            return statement;
        }

        // All collected issues are attached in one stacked call and registered against the target
        // id.
        return SqlUtils.AddStackedIssuesToElement(
            statement,
            ewis,
            context.EwiService,
            context.AssessmentReportsServiceForContainer,
            target.Id);
    }

    private static IReadOnlyList<(IssueName, object[])> CollectUnconnectedNotNullEwis(TargetTransformation target)
    {
        List<(IssueName, object[])> ewis = [];
        // One issue per unconnected column that is NOT NULL and has no table default; e.g. two
        // such columns give two issues, each naming its column.
        foreach (Column column in target.UnconnectedColumns.Where(c => c.IsNotNullWithoutTableDefault))
        {
            ewis.Add((IssueName.UnconnectedNotNullColumnWithoutDefault, new object[] { column.Name }));
        }

        return ewis;
    }

    private static ISqlStatement ReportSlotEwis(
        ISqlStatement statement,
        SourceIdentificationResult? slot,
        TargetTransformation target,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // A missing slot and a slot with no issues both leave the statement as it was.
        IReadOnlyList<(IssueName, object[])>? ewis = slot?.Ewis;
        if (ewis is null || ewis.Count <= 0)
        {
            return statement;
        }

        ISqlStatement result = statement;
        // Each issue wraps the result of the previous one, so the slot's issue order is kept in
        // the output.
        foreach ((IssueName issue, object[] arguments) in ewis)
        {
            result = context.AddIssueToElementForId(result, target.Id, issue, arguments);
        }

        return result;
    }

    private string? ScriptingBody(SourceIdentificationResult? slot) =>
        slot is not null ? SqlValueMigrator.MigrateToScriptingBody(slot) : null;

    private static List<SqlExpr> RewriteCurrValFedProjectionsToNull(
        TargetPlan plan,
        TargetTransformation target,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // Copies the plan projections so the plan itself is not changed; the loop stops at the
        // shorter of the column and projection lists.
        List<SqlExpr> projections = plan.Projections.ToList();
        for (int index = 0; index < plan.InsertColumns.Count && index < projections.Count; index++)
        {
            if (IsSequenceGeneratorCurrValPort(target, plan.InsertColumns[index], context))
            {
                // The NULL projection is built for that column name, so the column keeps its place
                // in the INSERT while it receives NULL instead of the CURRVAL value.
                projections[index] = InfPcTranslationHelpers.BuildBareNullColumnProjection(plan.InsertColumns[index]);
            }
        }

        return projections;
    }

    private static bool ReusableExpressionFeedsOnlyTargets(
        ExpressionTransformation reusable,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // Collects every edge leaving this exact feeder instance (reference comparison, not name).
        List<DagEdge<Transformation>> outgoingEdges = context.DagPipeline.Edges
            .Where(e => ReferenceEquals(e.From?.Element, reusable))
            .ToList();
        // A feeder with no outgoing edges does not qualify; otherwise every edge must end at a
        // target. One edge to any other node type excludes it.
        return outgoingEdges.Count > 0
            && outgoingEdges.All(e => e.To?.Element is TargetTransformation);
    }

    private static List<ExpressionTransformation> GetReusableFeeders(
        TargetTransformation target,
        IInfPcEtlIrToSnowflakeContext context)
    {
        List<ExpressionTransformation> feeders = [];
        HashSet<Transformation> seen = [];
        // Feeder order follows edge order in the pipeline, and the first feeder found becomes the
        // join master.
        foreach (DagEdge<Transformation> edge in context.DagPipeline.Edges)
        {
            if (!ReferenceEquals(edge.To?.Element, target))
            {
                continue;
            }

            // A feeder usually has one edge per port into the target; the seen set keeps it to a
            // single entry.
            if (edge.From?.Element is ExpressionTransformation expression
                && expression.IsReusable
                && ReusableExpressionFeedsOnlyTargets(expression, context)
                && seen.Add(expression))
            {
                feeders.Add(expression);
            }
        }

        return feeders;
    }

    private static ISqlStatement BuildMultiReusableInsert(
        SqlName qualifiedName,
        TargetPlan plan,
        List<ExpressionTransformation> feeders,
        TargetTransformation target,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // Aliases are unique without regard to case; e.g. three feeders all yielding "exp" become
        // "exp", "exp_2" and "exp_3".
        Dictionary<Transformation, string> aliasByFeeder = [];
        HashSet<string> usedAliases = new(StringComparer.OrdinalIgnoreCase);
        for (int index = 0; index < feeders.Count; index++)
        {
            ExpressionTransformation feeder = feeders[index];
            string baseAlias = BuildReusableMergeAlias(feeder.Name, index);
            string alias = baseAlias;
            int suffix = 2;
            while (!usedAliases.Add(alias))
            {
                alias = $"{baseAlias}_{suffix}";
                suffix++;
            }

            aliasByFeeder[feeder] = alias;
        }

        // The first feeder is the master; detail feeders join to it and columns not fed by a
        // feeder are read from it.
        string masterAlias = aliasByFeeder[feeders[0]];

        // Source fields arriving from non-feeder inputs are the keys the feeders are joined on.
        List<string> carryKeys = context.DagPipeline.Edges
            .Where(e => ReferenceEquals(e.To?.Element, target)
                && !(e.From?.Element is ExpressionTransformation expression && aliasByFeeder.ContainsKey(expression)))
            .Select(e => e.TryGetMetadata("SOURCEFIELD", out string? sourceField) ? sourceField : null)
            .Where(sf => !string.IsNullOrEmpty(sf))
            .Select(sf => sf!)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();

        List<SqlExpr> projections = [];
        foreach (string columnName in plan.InsertColumns)
        {
            // The first edge into the target whose TARGETFIELD matches the column, ignoring case,
            // decides where that column's value comes from.
            DagEdge<Transformation>? edge = context.DagPipeline.Edges.FirstOrDefault(e =>
                ReferenceEquals(e.To?.Element, target)
                && e.TryGetMetadata("TARGETFIELD", out string? targetField)
                && string.Equals(targetField, columnName, StringComparison.OrdinalIgnoreCase));

            // With no matching edge or no SOURCEFIELD, the target column name is used as the
            // source field.
            string sourceField =
                edge is not null && edge.TryGetMetadata("SOURCEFIELD", out string? field) && !string.IsNullOrEmpty(field)
                    ? field
                    : columnName;

            // A column fed by a feeder reads from that feeder's alias; any other source falls back
            // to the master alias.
            string feederAlias =
                edge?.From?.Element is ExpressionTransformation expression
                && aliasByFeeder.TryGetValue(expression, out string? alias)
                    ? alias
                    : masterAlias;

            // Ordered target columns are searched before the general column list, so an ordered
            // definition takes precedence when both share a name.
            Column? targetColumn = target.OrderedTargetColumns
                .Concat(target.Columns)
                .FirstOrDefault(c => string.Equals(c.Name, columnName, StringComparison.OrdinalIgnoreCase));

            // A known column definition gets a typed projection from the helper; without one it is
            // a bare alias.field reference.
            projections.Add(targetColumn is not null
                ? InfPcTranslationHelpers.BuildColumnProjection(
                    sourceField,
                    targetColumn,
                    Sql.SingleNameExpr(feederAlias))
                : Sql.MemberAccessExpr(
                    Sql.SingleNameExpr(feederAlias),
                    Sql.SimpleName(Sql.IdentMultipleLines(sourceField, default)),
                    default));
        }

        // The whole join is built as raw text and used as one table factor, so the FROM clause
        // prints it unchanged.
        SqlTableReference joinFactor = BuildVerbatimJoinFactor(feeders, aliasByFeeder, masterAlias, carryKeys);
        SqlFromClause fromClause = Sql.FromClause(
            true,
            Sequence.Create<SqlFromElement, SqlComma>(joinFactor),
            default);
        SqlSelect select = Sql.Select(
            Sql.SelectBody(
                null,
                Sequence.Create<SqlExpr, SqlComma>(projections.ToArray()),
                new SqlSelectBodyClause[] { fromClause }),
            null,
            null,
            null,
            default);
        // Insert column names go through identifier sanitizing, so they may differ from the raw
        // names used when matching edges.
        SqlInsertColumnList insertColumns = Sql.InsertColumnList(
            Sequence.Create<SqlExpr, SqlComma>(plan.InsertColumns
                .Select(c => (SqlExpr)Sql.SingleNameExpr(EtlNameUtilities.SanitizeIdentifier(c, true)))
                .ToArray()),
            default);
        SqlInsertValuesSubQuery values = Sql.InsertValuesSubQuery(select, insertColumns, null, null);
        SqlInsertIntoBody body = Sql.InsertIntoBody(
            Sql.InsertionTargetName(qualifiedName),
            true,
            values,
            default);
        return Sql.InsertStatement(Sql.InsertStartKeyword(default), body);
    }

    /// <summary>
    /// Builds the verbatim master-detail join factor
    /// <c>{master} AS {alias} JOIN {detail} AS {alias} ON …</c> over the reusable feeders.
    /// </summary>
    private static SqlTableReference BuildVerbatimJoinFactor(
        List<ExpressionTransformation> feeders,
        Dictionary<Transformation, string> aliasByFeeder,
        string masterAlias,
        IReadOnlyList<string> carryKeys)
    {
        StringBuilder factor = new();
        // The first line holds the master relation and alias; each later feeder adds one indented
        // JOIN line.
        factor.Append(ReusableFeederRelationName(feeders[0].Name)).Append(" AS ").Append(masterAlias);
        for (int index = 1; index < feeders.Count; index++)
        {
            string detailAlias = aliasByFeeder[feeders[index]];
            // With carry keys ["ID","REGION"], master "a" and detail "b" the condition is "b.ID =
            // a.ID AND b.REGION = a.REGION"; with no keys it is TRUE, pairing every master row
            // with every detail row.
            string joinCondition = carryKeys.Count == 0
                ? "TRUE"
                : string.Join(" AND ", carryKeys.Select(key => $"{detailAlias}.{key} = {masterAlias}.{key}"));
            factor.Append('\n')
                .Append(MergeFromItemIndent)
                .Append("JOIN ")
                .Append(ReusableFeederRelationName(feeders[index].Name))
                .Append(" AS ")
                .Append(detailAlias)
                .Append(" ON ")
                .Append(joinCondition);
        }

        // Wraps the text as a raw multi-line identifier so it reaches the output without quoting
        // or reformatting.
        return Sql.TableOrQueryFactor(
            Sql.SimpleName(Sql.IdentMultipleLinesRaw(factor.ToString(), default)),
            null);
    }

    /// <summary>
    /// Feeders are read from the temp-table-wrapping relation built from the feeder's CTE name, not
    /// from the CTE directly.
    /// </summary>
    private static string ReusableFeederRelationName(string feederName) =>
        InfPcInlineNamingConventions.TempTableWrappingCteName(InfPcInlineNamingConventions.CteName(feederName));

    private static string BuildReusableMergeAlias(string instanceName, int ordinal)
    {
        // Lower-cases the name and drops every "by"; e.g. "Cust_By_Id" becomes "cust__id", and
        // "BY" leaves an empty string, which falls back to "r" plus the ordinal, here "r0".
        string alias = instanceName.ToLowerInvariant().Replace("by", string.Empty);
        return !string.IsNullOrEmpty(alias) ? alias : $"r{ordinal}";
    }

    private static bool IsSequenceGeneratorCurrValPort(
        TargetTransformation target,
        string columnName,
        IInfPcEtlIrToSnowflakeContext context) =>
        context.DagPipeline.Edges.Any(edge =>
            ReferenceEquals(edge.To?.Element, target)
            && edge.From?.Element is InfPcSequenceGeneratorTransformation sequenceGenerator
            && edge.TryGetMetadata("TARGETFIELD", out string? targetField)
            && targetField == columnName
            && edge.TryGetMetadata("SOURCEFIELD", out string? sourceField)
            && string.Equals(sourceField, sequenceGenerator.CurrValPortName, StringComparison.OrdinalIgnoreCase));
}
