/*
 * Translates a no-group-by aggregator into one Snowflake CTE that selects scalar values without a
 * GROUP BY. Translate checks the transformation type, the context type and the upstream CTE name,
 * then resolves ordering info and orphaned passthrough columns. When ordering keys exist and the
 * result would depend on which row is picked, it hands off to the base class's last-row pick CTE.
 * Otherwise it builds a filtered source CTE, one projection per non-local output column and a
 * select body. It nests these in a wrapper CTE named by the context and tags orphaned passthroughs
 * with issues.
 */
#nullable disable

using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// NO-GROUP-BY companion to <see cref="InfPcAggregatorToSnowflakeTranslator"/>.
/// Emits a single-row SELECT (no GROUP BY) — one scalar per aggregate output —
/// instead of a full-scan GROUP BY with passthrough plus conditional MAX.
/// Delegates shared logic to base.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class InfPcAggregatorNoGroupByToSnowflakeTranslator : InfPcAggregatorToSnowflakeTranslator
{
    /// <summary>
    /// MEF builds this through the importing constructor, and both dependencies go straight to the
    /// base translator.
    /// </summary>
    [ImportingConstructor]
    public InfPcAggregatorNoGroupByToSnowflakeTranslator(
        IInfPcReusableTransformationTracker tracker,
        ISfCreateProcedureEmitter procedureEmitter)
        : base(tracker, procedureEmitter)
    {
    }

    /// <summary>
    /// The dispatcher matches on this full type name, so only AggregatorNoGroupByTransformation
    /// instances should reach Translate.
    /// </summary>
    public override string TypeNameToApplyTo => typeof(AggregatorNoGroupByTransformation).FullName!;

    public override SnowflakeTranslationResult Translate(Transformation transformation, IEtlIrToSnowflakeContext context)
    {
        if (transformation is not AggregatorNoGroupByTransformation noGroupBy)
        {
            throw new System.InvalidOperationException(
                $"InfPcAggregatorNoGroupByToSnowflakeTranslator received {transformation.GetType().Name}; dispatch by TypeNameToApplyTo should prevent this.");
        }

        // Later steps need the PowerCenter-specific context for upstream CTE lookup, CTE naming
        // and issue tagging, so any other context, including null, is rejected.
        if (context is not IInfPcEtlIrToSnowflakeContext spCtx)
        {
            throw new System.InvalidOperationException(
                $"InfPcAggregatorNoGroupByToSnowflakeTranslator requires an IInfPcEtlIrToSnowflakeContext; got {context?.GetType().Name ?? "null"}.");
        }

        var upstreamCteName = spCtx.GetUpstreamCteName(noGroupBy);
        // Both a null and an empty name are rejected, because the source CTE must read from a
        // named upstream CTE.
        if (string.IsNullOrEmpty(upstreamCteName))
        {
            throw new System.InvalidOperationException(
                $"AggregatorNoGroupByTransformation '{noGroupBy.Name}' has no upstream CTE; cannot build inline SQL.");
        }

        // The sort fields feed both the expression projections and the last-row fallback, and
        // orderHasOtherKeys gates that fallback.
        var (orderSortFields, orderSortKeys, orderHasOtherKeys) = ResolveOrderInfo(noGroupBy, spCtx);

        // Orphaned passthroughs: in OutputColumns but not output by any connected downstream transformation.
        // PC's native Aggregator silently drops them; we pick from the last row per group as a readability hint.
        var connectedOutputs = GetDownstreamConnectedOutputs(noGroupBy, spCtx);
        // If no downstream connections are found, connectedOutputs is empty and the predicate
        // accepts every column.
        var orphanedPassthroughs = AggregatorNoGroupByTranslatorBase.GetPassthroughColumnNames(
            noGroupBy,
            col => connectedOutputs.Count == 0 || connectedOutputs.Contains(col.Name),
            orderHasOtherKeys);

        // With extra ordering keys, row choice matters if orphans exist, or if a non-distinct
        // aggregator has a non-expression output and reads an input or local port outside an
        // aggregate.
        if (orderHasOtherKeys && (orphanedPassthroughs.Count > 0 ||
            (AggregatorNoGroupByTranslatorBase.IsDistinctEmulation(noGroupBy) == false &&
             noGroupBy.OutputColumns.Any(col => col is not Snowflake.SnowConvert.EtlToDbt.Models.Columns.ColumnExpression) &&
             AggregatorNoGroupByTranslatorBase.ReadsInputOnlyOrLocalPortOutsideAggregates(noGroupBy, true))))
        {
            // This early return skips the orphan issue tagging done at the end of the normal path.
            return SnowflakeTranslationResult.FromCte(BuildLastRowPickCte(noGroupBy, spCtx, upstreamCteName, orderSortFields));
        }

        // Shared WHERE from UserDefinedJoin and COLLECTION constraints, mirroring the
        // Filter translator. The source CTE = WHERE applied + cols narrowed to just
        // the columns this SELECT actually references — orphans only contribute their
        // NULL literal in the SELECT below, so they're not pulled here.
        var whereExpr = InfPcRouterGroupConditionResolver.ResolveFor(noGroupBy, spCtx);
        // The source CTE projects the connected inputs, the columns the final SELECT reads.
        var sourceCte = EtlSourceDataCteBuilder.BuildSourceDataCte(
            spCtx,
            noGroupBy,
            upstreamCteName,
            aliasWithInputColumnNames: true,
            whereCondition: whereExpr);

        // This flag picks both the projection form below and whether the body uses DISTINCT or the
        // non-empty input guard.
        var isDistinct = AggregatorNoGroupByTranslatorBase.IsDistinctEmulation(noGroupBy);
        var projections = new System.Collections.Generic.List<SqlExpr>();
        // ColumnExpression outputs go through the base builder with the order fields, and the
        // final argument is true.
        foreach (var col in NonLocalOutputColumns(noGroupBy))
        {
            if (col is Snowflake.SnowConvert.EtlToDbt.Models.Columns.ColumnExpression)
            {
                projections.Add(BuildProjectedColumn(noGroupBy, col, spCtx, orderSortFields, true));
                continue;
            }

            // An orphaned passthrough becomes a NULL projection carrying an Infa4200 issue for
            // that column.
            if (IsOrphanedPassthrough(noGroupBy, col, spCtx))
            {
                var nullExpr = Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations.InfPcTranslationHelpers.BuildNullColumnProjection(col);
                projections.Add(spCtx.AddIssueToElementForId(nullExpr, noGroupBy.Id, IssueName.Infa4200UnsupportedFeature, col.Name));
                continue;
            }

            // With no GROUP BY, MAX collapses each plain column to one value. Distinct emulation
            // leaves the column raw and relies on SELECT DISTINCT instead.
            projections.Add(isDistinct
                ? Alias(Sql.SingleNameExpr(col.Name), col.Name)
                : Alias(CustomCall("MAX", Sql.SingleNameExpr(col.Name)), col.Name));
        }

        // selectCteSql is the CTE name the final FROM reads, and ctes holds the source CTE plus
        // any locals CTE.
        var (selectCteSql, ctes) = BuildCtesWithOptionalLocals(noGroupBy, spCtx, sourceCte);

        var fromClause = Sql.FromClause(true, new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(selectCteSql)) });
        SqlSelectBody body;
        if (isDistinct)
        {
            body = Sql.SelectBody(
                Zenletia.Common.AST.Sequence.Create<ISqlSelectBodyStartOption>(Sql.SetQuantifierDistinct()),
                projections.ToArray(),
                new SqlSelectBodyClause[] { fromClause });
        }
        else
        {
            // The non-distinct body adds the base class's non-empty input guard as a clause after
            // FROM.
            body = Sql.SelectBody(
                null,
                projections.ToArray(),
                new SqlSelectBodyClause[] { fromClause, AggregatorNoGroupByTranslatorBase.CreateNonEmptyInputGuard() });
        }

        var innerSelect = Sql.Select(body);

        // The inner select and its CTEs become the body of a single CTE named by the context,
        // which is what the result returns.
        var rootWithCte = Sql.WithCte(innerSelect, null, ctes);
        var wrapperCte = Sql.CommonTableExpression(
            Sql.SimpleName(spCtx.GenerateCteName(noGroupBy)),
            rootWithCte,
            null,
            null,
            true);

        // The issue sits on the whole wrapper and lists orphan names joined by commas, for example
        // "A, B" for columns A and B.
        if (orphanedPassthroughs.Count > 0)
        {
            wrapperCte = spCtx.AddIssueToElementForId(wrapperCte, noGroupBy.Id,
                IssueName.Infa4202AggregatorOrphanedPassthroughUnspecifiedRow,
                string.Join(", ", orphanedPassthroughs));
        }

        return SnowflakeTranslationResult.FromCte(wrapperCte);
    }
}
