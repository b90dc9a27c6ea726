/*
 * Translates one lagger-expression transformation into a single Snowflake CTE that nests a chain
 * of inner CTEs and ends in a SELECT of the output ports. The chain starts with a source_data
 * layer over the upstream CTE. It may add local-variable staging layers, sticky lookup layers and
 * section-run layers. The variable sourceName always names the newest layer, so each layer reads
 * the one before it and the final SELECT reads the last. Each output port is lowered by the first
 * rule that fits it: a plain column, a LAG window, a running SUM, a sticky lookup window, a
 * section counter, or a translated expression. Warnings are collected while lowering and attached
 * once, deduplicated, to the finished CTE.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using System.Text.RegularExpressions;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Registers the class with MEF under this contract name, so it is found alongside the other
/// element translators.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class InfPcLaggerExpressionToSnowflakeTranslator : BaseSnowflakeElementTranslator, IEtlIrElementToSnowflakeSqlTranslator
{
    /// <summary>
    /// Each match is either a whole single-quoted literal or a whole run of identifier characters.
    /// ReplaceIdentifier therefore never rewrites a name that sits inside quotes or inside a longer
    /// identifier.
    /// </summary>
    private static readonly Regex StringOrIdentifierPattern = new(
        @"'[^']*'|[A-Za-z0-9_$]+",
        RegexOptions.Compiled);

    /// <summary>
    /// ORDER BY text used when no order keys exist. It keeps the window SQL valid, but the row
    /// order is not defined, which is why the nondeterminism warnings are raised in those cases.
    /// </summary>
    private const string NonDeterministicOrderByText = "1";

    /// <summary>
    /// Staging layers are named by appending the stage number, e.g. local_stage_0, then
    /// local_stage_1.
    /// </summary>
    private const string LocalStageCteNamePrefix = "local_stage_";

    /// <summary>
    /// Dispatch key: this translator is selected for transformations whose runtime type has this
    /// full name.
    /// </summary>
    public override string TypeNameToApplyTo => typeof(InfPcLaggerExpressionTransformation).FullName!;

    /// <summary>
    /// Requires a lagger transformation, an InfPc context and a non-empty upstream CTE name, and
    /// throws InvalidOperationException when any is missing. The result is one CTE whose body is a
    /// WITH over every layer collected in cteElements.
    /// </summary>
    public SnowflakeTranslationResult Translate(Transformation transformation, IEtlIrToSnowflakeContext context)
    {
        if (transformation is not InfPcLaggerExpressionTransformation lagger)
        {
            throw new System.InvalidOperationException(
                $"{nameof(InfPcLaggerExpressionToSnowflakeTranslator)} received {transformation.GetType().Name}; dispatch by {nameof(TypeNameToApplyTo)} should prevent this.");
        }

        if (context is not IInfPcEtlIrToSnowflakeContext infPcContext)
        {
            throw new System.InvalidOperationException(
                $"{nameof(InfPcLaggerExpressionToSnowflakeTranslator)} requires an {nameof(IInfPcEtlIrToSnowflakeContext)}; got {context?.GetType().Name ?? "null"}.");
        }

        // Without an upstream CTE name there is nothing for source_data to read, so translation
        // stops here.
        var upstreamCteName = infPcContext.GetUpstreamCteName(lagger);
        if (string.IsNullOrEmpty(upstreamCteName))
        {
            throw new System.InvalidOperationException(
                $"{nameof(InfPcLaggerExpressionTransformation)} '{lagger.Name}' has no upstream CTE; cannot build inline SQL.");
        }

        // Router-fed reads get the consumed router branch applied as a row filter (null when there is none).
        var groupCondition = InfPcRouterGroupConditionResolver.ResolveFor(lagger, infPcContext);

        // In a passive mapplet each row carries its ordinal as "__row_id".
        var isPassiveMapplet = infPcContext.IsPassiveMapplet;
        // Only a passive mapplet projects __row_id into source_data, so the staging, sticky and
        // final layers can carry it forward.
        SqlExpr[]? extraProjections = null;
        if (isPassiveMapplet)
        {
            extraProjections = [Sql.SingleNameExpr(Sql.IdentMultipleLines("__row_id"))];
        }

        // Downstream layers refer to this first layer by the name "source_data".
        var sourceDataCte = Snowflake.SnowConvert.EtlToDbt.SqlHelpers.EtlSourceDataCteBuilder.BuildSourceDataCte(
            infPcContext,
            lagger,
            upstreamCteName,
            true,
            extraProjections,
            groupCondition);

        // Explicit order keys take precedence and source-key order is the fallback. When both are
        // empty, hasOrderSpecifiers is false, every window orders by the constant, and
        // nondeterminism warnings are added.
        var orderSpecifiers = lagger.OrderSpecifiers.Count > 0
            ? lagger.OrderSpecifiers
            : lagger.SourceKeyOrderSpecifiers;
        var hasOrderSpecifiers = orderSpecifiers.Count > 0;
        // The same issue may be added once per column, because AttachDedupedEwis removes
        // duplicates at the end.
        var pendingEwis = new List<PendingEwi>();
        var cteElements = new List<SqlCommonTableExpression> { sourceDataCte };
        var sourceName = "source_data";
        // Receives the names placed by staging. It stays empty when staging did not run, and only
        // then is the LAG lowering for lagged ports enabled.
        var localUnstagedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // Local variables read across rows are staged through ordered CTEs, each carrying the previous
        // row's values so downstream outputs read them as plain columns.
        var stagedLocals = TryStageLocals(lagger, infPcContext, BuildOrderByText(orderSpecifiers), out var hasUnresolvedLocalRead);
        if (stagedLocals is { } staged)
        {
            // The final SELECT and any later layers now read the last staging layer, not
            // source_data.
            cteElements.AddRange(staged.StageCtes);
            sourceName = staged.SourceName;
            localUnstagedNames = staged.UnstagedNames;
            if (!hasOrderSpecifiers)
            {
                pendingEwis.Add(new PendingEwi(IssueName.LaggerRowOrderMayBeNondeterministic, Array.Empty<object>()));
            }
        }
        else if (hasUnresolvedLocalRead)
        {
            // Locals were read but could not be staged.
            pendingEwis.Add(new PendingEwi(IssueName.LaggerNonLaggedPortReference, Array.Empty<object>()));
        }

        var laggedColumns = lagger.LaggedColumns;
        var consumedLocalVarNames = lagger.ConsumedLocalVarNames;
        var accumulatorColumns = lagger.AccumulatorColumns;
        // Copied into a case-insensitive dictionary so lookup-seeded counters can be merged in. On
        // a name clash the lookup-seeded entry replaces the plain one.
        var sectionCounterColumns = new Dictionary<string, SectionCounterSpec>(
            lagger.SectionCounterColumns, StringComparer.OrdinalIgnoreCase);
        foreach (var (counterName, counterSpec) in lagger.LookupSeededCounterColumns)
        {
            sectionCounterColumns[counterName] = counterSpec;
        }

        var unrecognizedSelfRefVarNames = lagger.UnrecognizedSelfRefVarNames;

        // Sticky lookup caches lower to extra CTEs that are built after the projection loop, once every
        // consumer has registered its value.
        var allStickyLookups = new List<(string VarName, string Expression, StickyLookupHit Hit)>();
        // Every sticky lookup in one call gets the same order text (same order keys, same mapplet
        // flag), so keeping the last one assigned loses nothing.
        string? stickyHitsOrderByText = null;
        // Filled by BuildSectionCounterExpression for keyed counters and turned into section-run
        // layers after the loop.
        var sectionRuns = new List<(string VarName, string CounterExpression, string RunCteSql)>();

        var outputColumns = new List<SqlExpr>();
        // The checks below run in a fixed order and the first match wins. A local can therefore be
        // staged, dropped, or lowered to a window, but never more than one of these.
        foreach (var col in lagger.OutputColumns)
        {
            if (col is ColumnExpression columnExpression)
            {
                // The staged layer already computed this local under its own name, so it is
                // selected by name.
                if (columnExpression.IsLocal && localUnstagedNames.Contains(columnExpression.Name))
                {
                    // The local was staged into a CTE, so it is a plain column here.
                    outputColumns.Add(InfPcTranslationHelpers.BuildSelfAliasedColumn(columnExpression.Name));
                    continue;
                }

                // Lagged and consumed locals produce no column of their own; ports that read them
                // are lowered instead.
                if (columnExpression.IsLocal &&
                    (laggedColumns.ContainsKey(columnExpression.Name) ||
                     consumedLocalVarNames.Contains(columnExpression.Name)))
                {
                    continue;
                }

                // Lagged, accumulator and counter maps are keyed by local name. A non-local port
                // whose trimmed expression is exactly such a name is treated as reading that
                // value.
                var exprKey = columnExpression.Expression.Trim();

                // Skipped once staging ran, because the staged layers already provide the
                // previous-row values and the port is translated normally.
                if (!columnExpression.IsLocal && localUnstagedNames.Count == 0 &&
                    laggedColumns.TryGetValue(exprKey, out var lagSpec))
                {
                    // Item1 is the input column and Item2 the offset. For example, a string column
                    // NAME with offset 1 and order key ID ascending gives roughly LAG(NAME, 1, '')
                    // OVER (ORDER BY ID ASC).
                    var lagExpression = BuildLagExpression(lagger, lagSpec.Item1, lagSpec.Item2, orderSpecifiers);
                    outputColumns.Add(Alias(lagExpression, columnExpression.Name));

                    if (!hasOrderSpecifiers)
                    {
                        pendingEwis.Add(new PendingEwi(IssueName.LaggerRowOrderMayBeNondeterministic, Array.Empty<object>()));
                    }

                    continue;
                }

                if (columnExpression.IsLocal &&
                    accumulatorColumns.TryGetValue(columnExpression.Name, out var accumulatorSpec))
                {
                    // A detected accumulator lowers to a running SUM window; a sticky lookup cache lowers to
                    // a window over the sticky CTEs built after the loop.
                    SqlExpr accumulatorExpression;
                    // The column reads a window over the sticky CTEs that are built after the
                    // loop. Here the lookup is only registered with its increment text and hit
                    // kind.
                    if (accumulatorSpec.StickyLookupCache)
                    {
                        var stickyParts = BuildStickyLookupParts(lagger, accumulatorSpec, orderSpecifiers, isPassiveMapplet, infPcContext);
                        allStickyLookups.Add((columnExpression.Name, stickyParts.IncrementText, accumulatorSpec.StickyHit));
                        stickyHitsOrderByText = stickyParts.OrderByText;
                        accumulatorExpression = Verbatim(InfPcLaggerDetectionHelper.BuildStickyLookupWindowSql(columnExpression.Name, accumulatorSpec.StickyHit));
                    }
                    else
                    {
                        accumulatorExpression = BuildAccumulatorSumExpression(lagger, accumulatorSpec, orderSpecifiers, infPcContext);
                    }

                    outputColumns.Add(Alias(accumulatorExpression, columnExpression.Name));

                    // A sticky lookup in a passive mapplet orders by __row_id, so it needs no
                    // nondeterminism warning even without order keys.
                    if (!hasOrderSpecifiers && !(accumulatorSpec.StickyLookupCache && isPassiveMapplet))
                    {
                        pendingEwis.Add(new PendingEwi(IssueName.LaggerRowOrderMayBeNondeterministic, Array.Empty<object>()));
                    }

                    // Only the running SUM gets the state warning; its total covers only the rows
                    // of this query.
                    if (!accumulatorSpec.StickyLookupCache)
                    {
                        pendingEwis.Add(new PendingEwi(IssueName.LaggerAccumulatorStateNotPersisted, Array.Empty<object>()));
                    }

                    continue;
                }

                if (columnExpression.IsLocal &&
                    sectionCounterColumns.TryGetValue(columnExpression.Name, out var sectionCounterSpec))
                {
                    // Section counters use only the explicit order keys, not the source-key
                    // fallback. With source-key order alone, the counter still orders by the
                    // constant and gets its own warning.
                    var localOrderSpecifiers = lagger.OrderSpecifiers;
                    var counterExpression = BuildSectionCounterExpression(lagger, columnExpression.Name, sectionCounterSpec, localOrderSpecifiers, infPcContext, sectionRuns);
                    outputColumns.Add(Alias(counterExpression, columnExpression.Name));
                    AttachSectionCounterOrderIssues(lagger, localOrderSpecifiers.Count > 0, pendingEwis);
                    continue;
                }

                // A non-local port that just names an accumulator or counter local is selected by
                // that name and aliased to the port name.
                if (!columnExpression.IsLocal &&
                    (accumulatorColumns.ContainsKey(exprKey) ||
                     sectionCounterColumns.ContainsKey(exprKey)))
                {
                    // A pass-through of an already computed accumulator or counter column.
                    outputColumns.Add(Alias(Sql.SingleNameExpr(Sql.IdentMultipleLines(exprKey)), columnExpression.Name));
                    continue;
                }

                // Self-references that were not recognized, and carry-forward locals that were not
                // staged, are still translated as plain expressions, but they are flagged as
                // unsupported.
                if (columnExpression.IsLocal &&
                    (unrecognizedSelfRefVarNames.Contains(columnExpression.Name) ||
                     lagger.CarryForwardColumns.ContainsKey(columnExpression.Name)))
                {
                    pendingEwis.Add(new PendingEwi(IssueName.LaggerUnsupportedLocalVariable, Array.Empty<object>()));
                }

                var translatedExpression = infPcContext.TranslateExpression(
                    columnExpression.Expression, lagger.OutputColumns, lagger.VariableReferences,
                    infPcContext.IssueReporterFor(lagger.Id));

                // A failed translation still yields a NULL column, so the output keeps one column
                // per port.
                outputColumns.Add(Alias(translatedExpression ?? Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)), columnExpression.Name));
            }
            else
            {
                // Columns other than ColumnExpression pass through unchanged under their own name.
                outputColumns.Add(InfPcTranslationHelpers.BuildSelfAliasedColumn(col.Name));
            }
        }

        // __row_id goes last so the row ordinal stays available to whatever consumes this CTE.
        if (isPassiveMapplet)
        {
            outputColumns.Add(Sql.SingleNameExpr(
                Sql.IdentMultipleLines("__row_id")));
        }

        // Both sticky layers are built once, covering every sticky lookup registered in the loop.
        // The hits layer reads the current source, and the final SELECT then reads sticky_first.
        if (allStickyLookups.Count > 0 && stickyHitsOrderByText != null)
        {
            var orderByText = stickyHitsOrderByText;
            cteElements.Add(InfPcLaggerDetectionHelper.BuildStickyHitsCte(allStickyLookups, orderByText, sourceName, Alias, SelectFrom));
            cteElements.Add(InfPcLaggerDetectionHelper.BuildStickyFirstCte(allStickyLookups, Alias, SelectFrom));
            sourceName = "sticky_first";
        }

        // Section-run layers stack on top of any sticky layers, so the order of these two blocks
        // sets the order of the chain.
        if (sectionRuns.Count > 0)
        {
            cteElements.AddRange(InfPcLaggerDetectionHelper.BuildSectionRunCtes(sectionRuns, sourceName, Alias, SelectFrom));
            sourceName = "section_runs";
        }

        var fromClause = Sql.FromClause(
            true,
            new[] { Sql.TableOrQueryFactor(Sql.SimpleName(sourceName)) });

        var finalSelect = Sql.Select(
            Sql.SelectBody(
                null,
                outputColumns.ToArray(),
                new SqlSelectBodyClause[] { fromClause }));

        // All layers become the WITH list of the select, and the whole query is wrapped in one CTE
        // named by the context for this transformation.
        var withCte = Sql.WithCte(
            finalSelect,
            null,
            cteElements.ToArray(),
            null);

        var cte = Sql.CommonTableExpression(
            Sql.SimpleName(infPcContext.GenerateCteName(lagger)),
            withCte,
            null,
            null,
            true);

        // Issues are deduplicated and attached to the CTE, so each distinct warning appears once
        // per transformation.
        return SnowflakeTranslationResult.FromCte(
            ExpressionTranslatorBase.AttachDedupedEwis(cte, infPcContext, lagger.Id, pendingEwis));
    }

    /// <summary>
    /// Builds the local-variable staging CTEs for a lagger, or null when the windows should stay inline. Each
    /// local becomes a stage column; a read of a local that is assigned later in the row reads that local's
    /// previous-row value, carried by a LAG window. Carry-forward locals become a running reset group plus a
    /// FIRST_VALUE per group. Stages are emitted in dependency order as local_stage_N CTEs.
    /// </summary>
    private static (List<SqlCommonTableExpression> StageCtes, string SourceName, HashSet<string> UnstagedNames)? TryStageLocals(
        InfPcLaggerExpressionTransformation lagger,
        IInfPcEtlIrToSnowflakeContext infPcContext,
        string orderByText,
        out bool hasUnresolvedLocalRead)
    {
        // Locals come back in row evaluation order, with their expressions keyed by name; a
        // local's index is its position in that order.
        var (locals, expressions) = InfPcLaggerDetectionHelper.CollectLocalVariables(lagger);
        // Accumulators, section counters (lookup-seeded ones included) and unrecognized self-references are lowered by their own
        // windows later, so they never become stage columns. A staged expression that reads one of
        // them makes staging fail.
        var unstaged = new HashSet<string>(
            Enumerable.Concat(
                Enumerable.Concat(
                    Enumerable.Concat(lagger.AccumulatorColumns.Keys, lagger.SectionCounterColumns.Keys),
                    lagger.LookupSeededCounterColumns.Keys),
                lagger.UnrecognizedSelfRefVarNames),
            StringComparer.OrdinalIgnoreCase);
        // The out flag is set before any early return. Staging is only attempted when
        // carry-forward locals exist or some read cannot be resolved otherwise.
        hasUnresolvedLocalRead = HasUnresolvedLocalRead(lagger, locals, expressions, unstaged);
        if (lagger.CarryForwardColumns.Count == 0 && !hasUnresolvedLocalRead)
        {
            return null;
        }

        var issueReporter = infPcContext.IssueReporterFor(lagger.Id);

        // nodes maps each column to compute (locals, previous values, carry helpers) to its
        // expression, window flag and dependencies.
        var nodes = new Dictionary<string, StageNode>(StringComparer.OrdinalIgnoreCase);
        var readBeforeAssignment = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var stagedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // Scans every local as a whole word in the expression. A read of an unstaged local fails
        // the resolve. An earlier local is used as its current-row column. The local itself or a
        // later local is rewritten to its __prev_ column. Example: local at index 2 with "v_sum +
        // AMT" reads v_sum at index 2, which is not earlier, so the expression becomes
        // "__prev_v_sum + AMT" and depends on __prev_v_sum.
        bool TryResolveExpr(string column, string expression, int readerIndex)
        {
            var dependencies = new List<string>();
            for (var index = 0; index < locals.Count; index++)
            {
                var referenced = locals[index].Name;
                if (!InfPcLaggerDetectionHelper.ContainsWholeWord(expression, referenced))
                {
                    continue;
                }

                if (unstaged.Contains(referenced))
                {
                    return false;
                }

                if (index < readerIndex)
                {
                    dependencies.Add(referenced);
                }
                else
                {
                    // Assigned later in the row: the read sees the previous row's value.
                    expression = ReplaceIdentifier(expression, referenced, PreviousValueColumn(referenced));
                    dependencies.Add(PreviousValueColumn(referenced));
                    readBeforeAssignment.Add(referenced);
                }
            }

            // Translation runs on the rewritten text, so __prev_ names reach SQL as ordinary
            // columns. A null result abandons all staging.
            var translated = infPcContext.TranslateExpression(
                expression, lagger.OutputColumns, lagger.VariableReferences, issueReporter);
            if (translated == null)
            {
                return false;
            }

            nodes[column] = new StageNode(translated, false, dependencies);
            return true;
        }

        for (var index = 0; index < locals.Count; index++)
        {
            var name = locals[index].Name;
            if (unstaged.Contains(name))
            {
                // An accumulator whose window text reads a local assigned after it cannot be
                // satisfied by staging, so staging is abandoned and all windows stay inline.
                if (lagger.AccumulatorColumns.ContainsKey(name)
                    && locals.Skip(index + 1)
                        .Any(later => InfPcLaggerDetectionHelper.ContainsWholeWord(
                            WindowReadText(lagger, name, expressions[name]), later.Name)))
                {
                    return null;
                }

                continue;
            }

            stagedNames.Add(name);

            // A local without a carry-forward rule becomes a single node from its own expression.
            if (!lagger.CarryForwardColumns.TryGetValue(name, out var carry))
            {
                if (!TryResolveExpr(name, expressions[name], index))
                {
                    return null;
                }

                continue;
            }

            // Item1 is the reset condition and Item2 the carried value. Both are resolved as
            // helper columns, and a type without an initial value abandons staging.
            var initial = InitialValueSql(locals[index].DataType);
            if (initial == null || !TryResolveExpr(CarryResetColumn(name), carry.Item1, index)
                    || !TryResolveExpr(CarryValueColumn(name), carry.Item2, index))
            {
                return null;
            }

            var resetSql = EtlNameUtilities.SanitizeIdentifier(CarryResetColumn(name), true);
            var groupSql = EtlNameUtilities.SanitizeIdentifier(CarryGroupColumn(name), true);
            var valueSql = EtlNameUtilities.SanitizeIdentifier(CarryValueColumn(name), true);
            // The group column is a running total of resets. With resets 0,1,0,0,1 the groups are
            // 0,1,1,1,2. Rows in group 0 take the initial value, and each later group takes the
            // carried value from its first row.
            nodes[CarryGroupColumn(name)] = new StageNode(
                Verbatim($"SUM({resetSql}) OVER (ORDER BY {orderByText} ROWS BETWEEN UNBOUNDED PRECEDING AND CURRENT ROW)"),
                true,
                [CarryResetColumn(name)]);
            nodes[name] = new StageNode(
                Verbatim($"IFF({groupSql} = 0, {initial}, FIRST_VALUE({valueSql}) OVER (PARTITION BY {groupSql} ORDER BY {orderByText}))"),
                true,
                [CarryGroupColumn(name), CarryValueColumn(name)]);
        }

        // Locals read before their assignment need their previous-row value.
        foreach (var port in locals.Where(port => readBeforeAssignment.Contains(port.Name)))
        {
            var initial = InitialValueSql(port.DataType);
            if (initial == null)
            {
                return null;
            }

            nodes[PreviousValueColumn(port.Name)] =
                new StageNode(
                    Verbatim($"LAG({EtlNameUtilities.SanitizeIdentifier(port.Name, true)}, 1, {initial}) OVER (ORDER BY {orderByText})"),
                    true,
                    [port.Name]);
        }

        // Place assigns each node a stage by depth-first search; emissionOrder lists nodes after
        // their dependencies.
        var stages = new Dictionary<string, (int Stage, bool HasPrevious)>(StringComparer.OrdinalIgnoreCase);
        var emissionOrder = new List<string>();
        var visiting = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // A node starts at the highest stage of its dependencies. A window moves one stage further
        // when a dependency's stage already holds a window in its chain (HasPrevious), because a
        // window is never placed in the same SELECT as a window it reads. Example: a carry reset
        // column lands at stage 0; the group SUM window reads it and stays at stage 0 with
        // HasPrevious; the FIRST_VALUE window reads the group and moves to stage 1.
        bool Place(string column)
        {
            if (stages.ContainsKey(column))
            {
                return true;
            }

            // Re-entering a node that is still being visited means a dependency cycle, which fails
            // placement and abandons staging.
            if (!visiting.Add(column))
            {
                return false;
            }

            var node = nodes[column];
            if (!node.Dependencies.All(Place))
            {
                return false;
            }

            var stage = 0;
            foreach (var dependency in node.Dependencies)
            {
                var dependencyStage = stages[dependency];
                var dependencyStart = dependencyStage.Stage;
                if (node.IsWindow && dependencyStage.HasPrevious)
                {
                    dependencyStart++;
                }

                stage = Math.Max(stage, dependencyStart);
            }

            // A non-window node inherits HasPrevious only from a dependency in its own stage, so a
            // later window reading it is also pushed past that stage.
            var hasPrevious = node.IsWindow || node.Dependencies.Any(dependency =>
            {
                var placed = stages[dependency];
                return placed.Stage == stage && placed.HasPrevious;
            });
            stages[column] = (stage, hasPrevious);
            emissionOrder.Add(column);
            return true;
        }

        // All stops at the first node that cannot be placed.
        if (!nodes.Keys.All(Place))
        {
            return null;
        }

        // Each stage selects every column of the previous layer plus its own new columns, so the
        // chain begins at source_data and every earlier column stays visible.
        var stageCtes = new List<SqlCommonTableExpression>();
        var previousSourceName = "source_data";
        for (var stage = 0; stage <= stages.Values.Max(placed => placed.Stage); stage++)
        {
            var projections = new List<SqlExpr> { Sql.SingleNameExpr("*") };
            // Filtering emissionOrder keeps dependencies before their readers within one stage's
            // SELECT list.
            projections.AddRange(emissionOrder
                .Where(column => stages[column].Stage == stage)
                .Select(column => Alias(nodes[column].Expression, column)));

            var cteName = LocalStageCteNamePrefix + stage;
            stageCtes.Add(Sql.CommonTableExpression(
                Sql.SimpleName(cteName),
                SelectFrom(projections, previousSourceName),
                null,
                null,
                true));
            previousSourceName = cteName;
        }

        // The last stage name becomes the source for later layers. The third item is the set of
        // names staged here, which Translate selects as plain columns.
        return (stageCtes, previousSourceName, stagedNames);
    }

    /// <summary>
    /// Decides whether an output port still reads a local that is reachable only through a lag or a consumed
    /// link, or (for a local) a local assigned later in the row.
    /// </summary>
    private static bool HasUnresolvedLocalRead(
        InfPcLaggerExpressionTransformation lagger,
        List<ColumnExpression> locals,
        Dictionary<string, string> expressions,
        HashSet<string> unstaged)
    {
        // Locals reachable only through a lag spec or a consumed link; reading them directly needs
        // the previous-row value.
        var reachable = new HashSet<string>(
            Enumerable.Concat(lagger.LaggedColumns.Keys, lagger.ConsumedLocalVarNames),
            StringComparer.OrdinalIgnoreCase);
        // Tracks the position of the current local port; non-local ports keep the last value, but
        // only local ports use it.
        var readerIndex = 0;
        foreach (var port in lagger.OutputColumns.OfType<ColumnExpression>())
        {
            var expression = port.Expression.Trim();
            if (port.IsLocal)
            {
                readerIndex = locals.IndexOf(port);
                // Parsed as (unstaged and not an accumulator) or reachable. Such locals are
                // lowered elsewhere, so their own reads are not checked here.
                if (unstaged.Contains(port.Name) && !lagger.AccumulatorColumns.ContainsKey(port.Name)
                    || reachable.Contains(port.Name))
                {
                    continue;
                }

                // For a local, the text its window actually evaluates is checked, e.g. the
                // increment text of a first-row sticky lookup.
                expression = WindowReadText(lagger, port.Name, expressions[port.Name]);
            }

            for (var index = 0; index < locals.Count; index++)
            {
                var referenced = locals[index].Name;
                if (!string.Equals(referenced, port.Name, StringComparison.OrdinalIgnoreCase)
                    && InfPcLaggerDetectionHelper.ContainsWholeWord(expression, referenced))
                {
                    // A non-local port whose whole expression is exactly a lagged local's name is
                    // lowered to LAG directly, so it does not count as unresolved.
                    var passThrough = !port.IsLocal && lagger.LaggedColumns.ContainsKey(referenced)
                        && string.Equals(expression, referenced, StringComparison.OrdinalIgnoreCase);
                    // Unresolved means the port reads a reachable local other than by that
                    // pass-through, or a local port reads a local at a later index. A
                    // self-reference is excluded by the name check.
                    if (reachable.Contains(referenced) && !passThrough
                        || port.IsLocal && index > readerIndex)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// The text a local's window actually evaluates: a first-row sticky lookup reads its increment text,
    /// every other local its own expression.
    /// </summary>
    private static string WindowReadText(InfPcLaggerExpressionTransformation lagger, string name, string expression) =>
        lagger.AccumulatorColumns.TryGetValue(name, out var spec) && spec.StickyHit == StickyLookupHit.FirstRow
            ? spec.IncrementText
            : expression;

    /// <summary>
    /// Default value of a local for the first row, or <see langword="null"/> when the type has no known default.
    /// </summary>
    private static string? InitialValueSql(string dataType)
    {
        // date/time and bigint are answered here before the general default table is consulted.
        var normalized = dataType.Trim();
        if (string.Equals(normalized, "date/time", StringComparison.OrdinalIgnoreCase))
        {
            return "TO_TIMESTAMP_NTZ('1753-01-01 00:00:00')";
        }

        if (string.Equals(normalized, "bigint", StringComparison.OrdinalIgnoreCase))
        {
            return "0";
        }

        if (!InfPcVariableTypeDefaults.TryGetTypeDefault(normalized, out var typeDefault))
        {
            return null;
        }

        // An empty default is emitted as the quoted literal '' so the generated SQL still has a
        // value in that slot.
        return typeDefault.Length == 0 ? "''" : typeDefault;
    }

    /// <summary>
    /// Matches case-insensitively on whole tokens only. Example: replacing v_x with __prev_v_x in
    /// "v_x + v_x2 + 'v_x'" gives "__prev_v_x + v_x2 + 'v_x'".
    /// </summary>
    private static string ReplaceIdentifier(string expression, string name, string replacement) =>
        StringOrIdentifierPattern.Replace(expression, match =>
            string.Equals(match.Value, name, StringComparison.OrdinalIgnoreCase) ? replacement : match.Value);

    /// <summary>
    /// Name of the staged column that holds a local's previous-row value.
    /// </summary>
    private static string PreviousValueColumn(string name) =>
        "__prev_" + name;

    /// <summary>
    /// Helper column names for carry-forward locals: reset flag, running group number, and carried
    /// value.
    /// </summary>
    private static string CarryResetColumn(string name) => "__carry_reset_" + name;
    private static string CarryGroupColumn(string name) => "__carry_group_" + name;
    private static string CarryValueColumn(string name) => "__carry_value_" + name;

    private SqlExpr BuildLagExpression(
        InfPcLaggerExpressionTransformation lagger,
        string inputColumnName,
        int offset,
        IReadOnlyList<OrderSpecifier> orderSpecifiers)
    {
        // Order text is rebuilt for each lag column from the same order keys, so every LAG in one
        // call shares one order.
        var orderByClause = BuildOrderByText(orderSpecifiers);

        // The lag default matches the column's type.
        var emptyOrZero = IsStringColumn(lagger, inputColumnName) ? "''" : "0";

        var sanitizedColumn = EtlNameUtilities.SanitizeIdentifier(inputColumnName, true);

        return Verbatim($"LAG({sanitizedColumn}, {offset}, {emptyOrZero}) OVER (ORDER BY {orderByClause})");
    }

    /// <summary>
    /// Produces text such as "ID ASC, TS DESC" from sanitized names. A key without a direction is
    /// emitted by name alone, and an empty list yields the constant order.
    /// </summary>
    private static string BuildOrderByText(IReadOnlyList<OrderSpecifier> orderSpecifiers)
    {
        if (orderSpecifiers.Count == 0)
        {
            return NonDeterministicOrderByText;
        }

        return string.Join(", ", orderSpecifiers.Select(spec =>
        {
            var sanitized = EtlNameUtilities.SanitizeIdentifier(spec.ColumnName, true);
            return spec.Direction switch
            {
                OrderDirection.Ascending => sanitized + " ASC",
                OrderDirection.Descending => sanitized + " DESC",
                _ => sanitized
            };
        }));
    }

    /// <summary>Emits the given SQL text as is.</summary>
    private static SqlExpr Verbatim(string rawSql) => Sql.LiteralExpr(Sql.Literal(rawSql, LiteralKind.Any));

    /// <summary>
    /// Resolves a sticky-lookup register's parts: the translated increment expression and the row order for
    /// its probe (the order keys, else the passive mapplet's row id, else the constant).
    /// </summary>
    private static (string IncrementText, string? OrderByText) BuildStickyLookupParts(
        InfPcLaggerExpressionTransformation lagger,
        AccumulatorSpec spec,
        IReadOnlyList<OrderSpecifier> orderSpecifiers,
        bool isPassive,
        IInfPcEtlIrToSnowflakeContext infPcContext)
    {
        // A failed translation of the increment becomes NULL. The expression is printed to text
        // because the sticky CTE helpers build their SQL from strings.
        var issueReporter = infPcContext.IssueReporterFor(lagger.Id);

        var incrementSql = infPcContext.TranslateExpression(spec.IncrementText, lagger.OutputColumns, lagger.VariableReferences, issueReporter)
            ?? Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));

        string? orderByText;
        if (orderSpecifiers.Count > 0)
        {
            orderByText = BuildOrderByText(orderSpecifiers);
        }
        else if (isPassive)
        {
            orderByText = "__row_id";
        }
        else
        {
            orderByText = NonDeterministicOrderByText;
        }

        return (EtlExpressionSqlHelper.PrintExpr(incrementSql), orderByText);
    }

    /// <summary>
    /// Passed to the detection helpers so their layers use the same SELECT ... FROM shape as the
    /// staging layers.
    /// </summary>
    private static SqlSelect SelectFrom(List<SqlExpr> columns, string fromName)
    {
        var from = Sql.FromClause(
            true,
            new[] { Sql.TableOrQueryFactor(Sql.SimpleName(fromName)) });

        return Sql.Select(Sql.SelectBody(
            null,
            columns.ToArray(),
            new SqlSelectBodyClause[] { from }));
    }

    /// <summary>
    /// Builds the running SUM window for a detected accumulator, with the increment on the true or false
    /// branch of the condition as the lagger defines it.
    /// </summary>
    private static SqlExpr BuildAccumulatorSumExpression(
        InfPcLaggerExpressionTransformation lagger,
        AccumulatorSpec spec,
        IReadOnlyList<OrderSpecifier> orderSpecifiers,
        IInfPcEtlIrToSnowflakeContext infPcContext)
    {
        // A failed translation of the condition or of the increment becomes NULL, so the window is
        // still emitted.
        var issueReporter = infPcContext.IssueReporterFor(lagger.Id);

        var conditionSql = infPcContext.TranslateExpression(
                spec.ConditionText, lagger.OutputColumns, lagger.VariableReferences, issueReporter)
            ?? Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));

        var incrementSql = infPcContext.TranslateExpression(
                spec.IncrementText, lagger.OutputColumns, lagger.VariableReferences, issueReporter)
            ?? Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));

        // The branch that does not increment adds 0. Example: condition STATUS = 'A', increment
        // AMT on the true branch, rows (A,5),(B,3),(A,2) give running totals 5, 5, 7.
        var incrementLiteral = Sql.LiteralExpr(Sql.Literal(0));
        var trueBranch = spec.IncrementOnTrueBranch ? incrementSql : incrementLiteral;
        var falseBranch = spec.IncrementOnTrueBranch ? incrementLiteral : incrementSql;

        // IFF(<condition>, <true>, <false>)
        var windowTerm = Sql.CompositeFunction(
            Sql.SingleNameExpr("IFF"),
            Sql.ArgumentList(new SqlArgumentBase[]
            {
                Sql.Argument(conditionSql),
                Sql.Argument(trueBranch),
                Sql.Argument(falseBranch)
            }),
            null);

        var orderByColumns = BuildOrderByColumns(orderSpecifiers);

        var frameClause = Sql.WindowFrameClause(
            Sql.RowsUnit(),
            Sql.WindowFrameExtent(Sql.WindowFrameBetween(
                Sql.UnboundedPreceding(),
                Sql.WindowCurrentRow())),
            null);

        var overExpression = Sql.OverExpression(
            Sql.WindowNameOrSpecification(Sql.WindowSpecification(
                null,
                null,
                Sql.OrderBy(orderByColumns),
                frameClause)));

        // SUM(IFF(...)) OVER (ORDER BY ... ROWS BETWEEN UNBOUNDED PRECEDING AND CURRENT ROW)
        return Sql.CompositeFunction(
            Sql.SingleNameExpr("SUM"),
            Sql.ArgumentList(new SqlArgumentBase[] { Sql.Argument(windowTerm) }),
            new ISqlPostFunction[] { overExpression });
    }

    /// <summary>
    /// Builds the expression of a section counter. Without keys it is a plain counter window; with keys the
    /// section start and run SQL is registered for the section-run CTEs and the value reads from them.
    /// </summary>
    private static SqlExpr BuildSectionCounterExpression(
        InfPcLaggerExpressionTransformation lagger,
        string varName,
        SectionCounterSpec spec,
        IReadOnlyList<OrderSpecifier> orderSpecifiers,
        IInfPcEtlIrToSnowflakeContext infPcContext,
        List<(string VarName, string CounterExpression, string RunCteSql)> sectionRuns)
    {
        // The seed is translated only when seed text is present; otherwise the helpers receive
        // null.
        var issueReporter = infPcContext.IssueReporterFor(lagger.Id);

        SqlExpr? seedSql = null;
        if (!string.IsNullOrEmpty(spec.SeedText))
        {
            seedSql = infPcContext.TranslateExpression(
                    spec.SeedText, lagger.OutputColumns, lagger.VariableReferences, issueReporter)
                ?? Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
        }

        var orderByColumns = BuildOrderByColumns(orderSpecifiers);

        // Without keys there is no section boundary to detect, so the helper builds a plain
        // counter window from the order, seed and cycle length.
        if (spec.Keys.Count == 0)
        {
            return InfPcLaggerDetectionHelper.BuildSectionCounterExpression(orderByColumns, seedSql, spec.CycleLength);
        }

        // The amount is optional and stays null when the spec has none.
        string? amountSql = null;
        if (spec.AmountText != null)
        {
            var amountExpr = infPcContext.TranslateExpression(
                    spec.AmountText, lagger.OutputColumns, lagger.VariableReferences, issueReporter)
                ?? Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
            amountSql = EtlExpressionSqlHelper.PrintExpr(amountExpr);
        }

        var orderByText = BuildOrderByText(orderSpecifiers);
        // Registers the section start SQL and run SQL under the variable name. The returned value
        // expression reads the run columns that the section-run layers produce later.
        sectionRuns.Add((
            varName,
            InfPcLaggerDetectionHelper.BuildSectionStartSql(
                spec,
                name => EtlNameUtilities.SanitizeIdentifier(name, true),
                orderByText),
            InfPcLaggerDetectionHelper.BuildSectionRunSql(varName, orderByText)));

        return InfPcLaggerDetectionHelper.BuildSectionValueExpression(varName, seedSql, amountSql, orderByText);
    }

    /// <summary>
    /// Flags a section counter without a sort order, or one whose order was inferred from its source.
    /// </summary>
    private static void AttachSectionCounterOrderIssues(
        InfPcLaggerExpressionTransformation lagger,
        bool hasSortOrder,
        List<PendingEwi> pendingEwis)
    {
        // With no sort order only the nondeterminism warning is added; the inferred-source check
        // is skipped.
        if (!hasSortOrder)
        {
            pendingEwis.Add(new PendingEwi(IssueName.LaggerSectionCounterOrderMayBeNondeterministic, Array.Empty<object>()));
            return;
        }

        var inferredOrderDescription = InfPcLaggerDetectionHelper
            .DescribeInferredOrderSource(lagger.OrderSource);

        // The helper returns null when the order was not inferred, and then no warning is added.
        if (inferredOrderDescription != null)
        {
            pendingEwis.Add(new PendingEwi(IssueName.LaggerRowOrderInferredFromSource, new object[] { inferredOrderDescription }));
        }
    }

    /// <summary>
    /// AST counterpart of BuildOrderByText, with the same sanitizing and the same constant
    /// fallback, for windows built as SQL nodes rather than text.
    /// </summary>
    private static SqlOrderDirection[] BuildOrderByColumns(
        IReadOnlyList<OrderSpecifier> orderSpecifiers)
    {
        if (orderSpecifiers.Count == 0)
        {
            // ORDER BY 1 keeps the emitted SQL valid when no order is known.
            return
            [
                Sql.OrderDirection(Sql.LiteralExpr(Sql.Literal(1)), null, null)
            ];
        }

        return orderSpecifiers.Select(orderSpec =>
            {
                SqlAscDescDirection? direction = orderSpec.Direction switch
                {
                    OrderDirection.Ascending => Sql.AscDescDirection(Direction.Asc),
                    OrderDirection.Descending => Sql.AscDescDirection(Direction.Desc),
                    _ => null
                };

                return Sql.OrderDirection(
                    Sql.SingleNameExpr(EtlNameUtilities.SanitizeIdentifier(orderSpec.ColumnName, true)),
                    direction,
                    null);
            })
            .ToArray();
    }

    /// <summary>
    /// Looks up the input column case-insensitively. Any type name containing "char" or "string"
    /// counts as character data, and a missing column counts as non-character.
    /// </summary>
    private static bool IsStringColumn(
        InfPcLaggerExpressionTransformation lagger,
        string inputColumnName)
    {
        var matching = lagger.InputColumns.FirstOrDefault(c =>
            string.Equals(c.Name, inputColumnName, StringComparison.OrdinalIgnoreCase));

        var dataType = matching?.DataType ?? string.Empty;
        return dataType.Contains("char", StringComparison.OrdinalIgnoreCase)
            || dataType.Contains("string", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Dependencies name other nodes that must be placed first; Place looks each of them up in
    /// nodes.
    /// </summary>
    private sealed record StageNode(SqlExpr Expression, bool IsWindow, IReadOnlyList<string> Dependencies);

    /// <summary>
    /// Shared aliasing helper, also passed as a delegate to the sticky and section-run CTE
    /// builders.
    /// </summary>
    private static SqlExpr Alias(SqlExpr expr, string aliasName) =>
        InfPcTranslationHelpers.BuildAliasedExpression(expr, aliasName);
}
