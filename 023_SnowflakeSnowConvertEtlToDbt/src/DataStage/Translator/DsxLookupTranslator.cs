using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;
using static Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations.BaseEtlElementTranslator;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator;

/// <summary>
/// Translates a DataStage PxLookup stage into a Snowflake model that selects from the
/// stream link and joins each reference link to it on the lookup keys.
///
/// Reference links that deduplicate join to a CTE that keeps one row per distinct key
/// combination. Reference conditions either join into the ON predicate or, when rows
/// that fail them must be dropped, into the WHERE clause. Reference links that abort on
/// a lookup failure add a QUALIFY guard so the model publishes nothing when any stream
/// row finds no reference row.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class DsxLookupTranslator : BaseGenericTransformationTranslator<DsxLookupTransformation>
{
    /// <summary>
    /// Suffix of the deduplicated reference CTE names.
    /// </summary>
    private const string DeduplicatedCteSuffix = "__deduplicated";

    /// <summary>
    /// Comment placed above the lookup-failure atomicity guard.
    /// </summary>
    private const string LookupFailureAbortNote =
        " DataStage aborts this job on the first lookup miss (LookupFail \"fail\"),"
        + " committing no rows at all, so the model publishes"
        + " nothing when any stream row finds no reference row.";

    /// <summary>
    /// Produces one intermediate model: the stream source joined to each reference link,
    /// projected to the selected columns under their output names.
    /// </summary>
    protected override ITranslationResult[] Translate(
        DsxLookupTransformation transformation, IEtlIrToDbtContext ctx)
    {
        var incoming = ctx.GetIncomingEntities(transformation);

        // The stream link takes ordinal 0 and each reference link takes its index plus one, so
        // every input of this stage resolves under its own ordinal.
        SqlTableReference from = ResolveLinkTable(
            transformation, ctx, incoming, transformation.StreamUpstreamStageId,
            transformation.StreamLinkName, 0);
        var ctes = new List<SqlWithElement>();
        var fatalReferences = new List<SqlExpr>();

        for (var referenceIndex = 0; referenceIndex < transformation.ReferenceLinks.Count;
             referenceIndex++)
        {
            var reference = transformation.ReferenceLinks[referenceIndex];
            var table = ResolveReferenceTable(
                transformation, ctx, incoming, reference, referenceIndex, ctes);

            var keyCondition = BuildKeyCondition(reference);
            var filterCondition = DsxFilterPredicate.TryParse(reference.Condition);
            if (filterCondition is not null)
            {
                // Rows whose reference row fails the condition are dropped from the output;
                // otherwise the condition becomes part of the join predicate.
                if (reference.DropWhenConditionNotMet)
                {
                    // A condition placed in WHERE removes the joined row when the reference row
                    // fails it. Under an outer join, a null-extended reference row also fails,
                    // because the comparison is unknown rather than true.
                    fatalReferences.Add(filterCondition);
                }
                else
                {
                    // A condition placed in ON only limits which reference rows match. An outer
                    // join still keeps the stream row and fills the reference columns with nulls.
                    keyCondition = Sql.And(keyCondition, filterCondition);
                }
            }

            // Joins nest left-deep, so two references give ((stream JOIN r1) JOIN r2). A later ON
            // predicate can therefore refer to any earlier link.
            from = Sql.JoinedTable(from, Sql.NaturalQualifiedJoin(
                null,
                null, MapJoinType(reference.JoinType),
                table,
                null,
                Sql.OnCondition(keyCondition)));
        }

        var clauses = new List<SqlSelectBodyClause>
        {
            Sql.FromClause(true, new SqlFromElement[] { from })
        };

        // A WHERE clause is emitted only when at least one link drops rows on a failed condition.
        // The conditions are combined with AND, so a row must pass all of them.
        var where = FoldWithAnd(fatalReferences);
        if (where is not null)
        {
            clauses.Add(Sql.WhereClause(where));
        }

        // The guard is added after WHERE, so its count covers only the rows that survived the
        // dropped-row conditions.
        var lookupFailureAbortGuard = BuildLookupFailureAbortGuard(transformation);
        if (lookupFailureAbortGuard is not null)
        {
            clauses.Add(lookupFailureAbortGuard);
        }

        var select = Sql
            .Select(Sql.SelectBody(columns: BuildProjection(transformation), selectBodyClauses: clauses.ToArray()));

        ICompound statement = select;
        // A WITH clause is emitted only when some reference link deduplicates. Otherwise the plain
        // SELECT is the statement.
        if (ctes.Count > 0)
        {
            statement = Sql.WithCte(select, null, ctes.ToArray());
        }

        // The model is materialized as a table.
        return
        [
            new IntermediateQueryForDbt(
                statement,
                ctx.GetModelName(transformation),
                transformation,
                new DbtArtifactMetadata(
                    Materialization: DbtModelMaterialization.Table))
        ];
    }

    /// <summary>
    /// The rendered projection: every selected column, qualified by its source link,
    /// under its output name.
    /// </summary>
    private static SqlExpr[] BuildProjection(DsxLookupTransformation transformation)
    {
        var expressions = new List<SqlExpr>();
        // Projected columns keep their declared order and are qualified by link name, so
        // same-named columns from different links do not clash.
        foreach (var column in transformation.ProjectedColumns)
        {
            expressions.Add(Sql.ExprAlias(
                Sql.QualifiedNameExpr(
                    Sql.SingleNameExpr(QuoteIfNeeded(column.SourceLinkName)),
                    Sql.SingleNameExpr(QuoteIfNeeded(column.SourceColumnName))),
                Sql.AsClause(Sql.SimpleName(QuoteIfNeeded(column.Name)), aas: true)));
        }

        return expressions.ToArray();
    }

    /// <summary>
    /// The join condition for one reference link: the conjunction of every key's
    /// comparison between its reference column and its stream column. Caseless keys
    /// compare the upper-cased operands.
    /// </summary>
    private static SqlExpr BuildKeyCondition(DsxLookupReferenceLink reference)
    {
        SqlExpr? condition = null;
        foreach (var key in reference.Keys)
        {
            SqlExpr referenceOperand =
                Sql.QualifiedNameExpr(
                    Sql.SingleNameExpr(QuoteIfNeeded(reference.LinkName)),
                    Sql.SingleNameExpr(QuoteIfNeeded(key.ReferenceColumn)));
            SqlExpr streamOperand =
                Sql.QualifiedNameExpr(
                    Sql.SingleNameExpr(QuoteIfNeeded(key.StreamLinkName)),
                    Sql.SingleNameExpr(QuoteIfNeeded(key.StreamColumn)));
            // Both sides are upper-cased so that, for example, 'abc' matches 'ABC'. Wrapping only
            // one side would break that match.
            if (key.Caseless)
            {
                referenceOperand = UpperOf(referenceOperand);
                streamOperand = UpperOf(streamOperand);
            }

            var comparison = Compare(key.Operator, referenceOperand, streamOperand);
            // Comparisons chain left to right. For example, keys K1 and K2 give (K1 comparison)
            // AND (K2 comparison).
            condition = condition is null
                ? comparison
                : Sql.And(condition, comparison);
        }

        // A link with no keys cannot be joined, so this fails here instead of emitting a join
        // without a predicate.
        return condition
            ?? throw new InvalidOperationException(
                $"PxLookup reference link '{reference.LinkName}' has no key comparison to join on.");
    }

    /// <summary>
    /// The atomicity guard for lookup-failure fail-fast: a QUALIFY on a COUNT_IF over the
    /// first key column of every reference link that aborts when the lookup fails, or
    /// null when no such link exists.
    /// </summary>
    private static SqlSelectBodyClause? BuildLookupFailureAbortGuard(
        DsxLookupTransformation transformation)
    {
        var disjuncts = new List<SqlExpr>();
        foreach (var reference in transformation.ReferenceLinks)
        {
            // Only links that abort on a lookup failure take part, and a link without keys has no
            // column to test, so it is skipped.
            if (!reference.AbortWhenLookupFails || reference.Keys.Count == 0)
            {
                continue;
            }

            disjuncts.Add(
                Sql.NullPredicate(
                    Sql.QualifiedNameExpr(
                        Sql.SingleNameExpr(QuoteIfNeeded(reference.LinkName)),
                        Sql.SingleNameExpr(QuoteIfNeeded(reference.Keys[0].ReferenceColumn))),
                    Sql.NullPredicateIsNotNull()));
        }

        // With no aborting link there is nothing to guard, and no QUALIFY clause is emitted.
        if (FoldWithOr(disjuncts) is not { } aborted)
        {
            return null;
        }

        // Count the missed rows over the whole result and keep rows only when none miss.
        SqlExpr abortedCount = Sql.WindowFunctionExpr(
            Sql.FunctionExpr(Sql.SingleNameExpr("COUNT_IF"), Sql.ArgumentList(new SqlArgumentBase[] { Sql.Argument(aborted) })),
            Sql.WindowNameOrSpecification(Sql.WindowSpecification()));
        return Sql.Qualify(
            Sql.Eql(abortedCount, Sql.LiteralExpr(Sql.Literal((LiteralValue)0))))
            .ApplyToComments(comments => comments.Add(Sql.LineComment(LookupFailureAbortNote)));
    }

    /// <summary>
    /// Renders a PxLookup key operator: "=" is equality, "<>" and "!=" are inequality,
    /// ">", ">=", "<" and "<=" are the range matches.
    /// </summary>
    private static SqlExpr Compare(string comparisonOperator, SqlExpr left, SqlExpr right)
    {
        // "<>" and "!=" map to distinct node kinds so the written form is kept. Any other operator
        // stops the translation.
        return comparisonOperator switch
        {
            "=" => Sql.Eql(left, right),
            "<>" => Sql.NotEq(left, right),
            "!=" => Sql.Different(left, right),
            ">" => Sql.Gt(left, right),
            ">=" => Sql.GtEq(left, right),
            "<" => Sql.Lt(left, right),
            "<=" => Sql.LtEq(left, right),
            _ => throw new InvalidOperationException(
                $"PxLookup key operator has no Snowflake form: {comparisonOperator}")
        };
    }

    /// <summary>
    /// Wraps an operand in UPPER for a caseless key comparison.
    /// </summary>
    private static SqlExpr UpperOf(SqlExpr operand)
    {
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("UPPER"),
            Sql.ArgumentList(new SqlArgumentBase[] { Sql.Argument(operand) }));
    }

    /// <summary>
    /// Maps the neutral join type onto a Snowflake join type; anything else is an
    /// inner join.
    /// </summary>
    private static SqlJoinType MapJoinType(JoinType joinType)
    {
        // Every join type other than left, right or full, including an unset one, becomes an inner
        // join, which drops stream rows that find no match.
        return joinType switch
        {
            JoinType.LeftJoin => Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left), false),
            JoinType.RightJoin => Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Right), false),
            JoinType.FullJoin => Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Full), false),
            _ => Sql.Inner()
        };
    }

    /// <summary>Folds already-lowered conditions into one conjunction, or returns null.</summary>
    private static SqlExpr? FoldWithAnd(IReadOnlyList<SqlExpr> conditions)
    {
        SqlExpr? condition = null;
        foreach (var next in conditions)
        {
            // An empty list yields null, which callers treat as "no clause". A single condition is
            // returned unwrapped.
            condition = condition is null ? next : Sql.And(condition, next);
        }

        return condition;
    }

    /// <summary>Folds already-lowered conditions into one disjunction, or returns null.</summary>
    private static SqlExpr? FoldWithOr(IReadOnlyList<SqlExpr> conditions)
    {
        SqlExpr? condition = null;
        foreach (var next in conditions)
        {
            // An empty list yields null, which callers treat as "no guard". A single condition is
            // returned unwrapped.
            condition = condition is null ? next : Sql.Or(condition, next);
        }

        return condition;
    }

    /// <summary>
    /// The table a reference link joins to. A deduplicating link joins to a CTE that keeps
    /// one row per distinct key combination, aliased by the link name; any other link
    /// joins to its upstream table directly.
    /// </summary>
    private static SqlTableFactor ResolveReferenceTable(
        DsxLookupTransformation transformation,
        IEtlIrToDbtContext ctx,
        Models.Transformation[] incoming,
        DsxLookupReferenceLink reference,
        int index,
        ICollection<SqlWithElement> deduplicatingCtes)
    {
        if (!reference.Deduplicate)
        {
            return ResolveLinkTable(
                transformation, ctx, incoming, reference.UpstreamStageId, reference.LinkName, index + 1);
        }

        // The CTE is named after the link. For example, link "Cust" gives "Cust__deduplicated",
        // and line 313 aliases it back to "Cust" so key and projection references to the link name
        // still resolve.
        var reductionName = reference.LinkName + DeduplicatedCteSuffix;
        // No alias is passed here because the alias belongs to the CTE reference the join uses,
        // not to the upstream table inside the CTE.
        var upstream = ResolveLinkTable(
            transformation, ctx, incoming, reference.UpstreamStageId, null, index + 1);
        deduplicatingCtes.Add(BuildDeduplicatingCte(reductionName, reference, upstream));
        return Sql.TableOrQueryFactor(
            Sql.SimpleName(reductionName),
            new ISqlTableFactorOption[] { Sql.AsCorrelationName(true, Sql.SimpleName(QuoteIfNeeded(reference.LinkName))) });
    }

    /// <summary>
    /// The one-row-per-distinct-key-combination reduction of a reference table under a
    /// name derived from the link: a ROW_NUMBER partitioned and ordered by the distinct
    /// reference key columns, keeping the first row of each partition.
    /// </summary>
    private static SqlWithElement BuildDeduplicatingCte(
        string cteName,
        DsxLookupReferenceLink reference,
        SqlTableFactor upstream)
    {
        var orderColumns = new List<SqlExpr>();
        // Key columns are deduplicated without regard to case. For example, keys CUST, cust and
        // REGION partition by CUST and REGION only.
        var seenKeyColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var key in reference.Keys)
        {
            if (seenKeyColumns.Add(key.ReferenceColumn))
            {
                orderColumns.Add(Sql.SingleNameExpr(QuoteIfNeeded(key.ReferenceColumn)));
            }
        }

        var rowNumber = Sql.WindowFunctionExpr(
            Sql.FunctionExpr(Sql.SingleNameExpr("ROW_NUMBER")),
            Sql.WindowNameOrSpecification(
                Sql.WindowSpecification(
                    partitionClause: Sql.WindowPartitionClause(
                        partitionReference: orderColumns.ToArray()),
                    orderByClause: Sql.OrderBy(
                        orderColumns.Select(column => Sql.OrderDirection(column)).ToArray<SqlOrderByValue>()))));
        // Only the first row of each key partition survives, so the join sees at most one
        // reference row per distinct key combination.
        var qualify = Sql.Qualify(Sql.Eql(rowNumber, Sql.LiteralExpr(Sql.Literal((LiteralValue)1))));
        var query = Sql.Select(Sql.SelectBody(
            columns: new SqlExpr[] { Sql.SingleNameExpr("*") },
            selectBodyClauses: new SqlSelectBodyClause[]
            {
                Sql.FromClause(true, new SqlFromElement[] { upstream }),
                qualify
            }));
        return Sql.CommonTableExpression(
            Sql.SimpleName(cteName), query, aas: true);
    }

    /// <summary>
    /// The table reference for the node a link name resolves to: a model or load
    /// entity table, or an intermediate transformation's producing CTE.
    /// </summary>
    private static SqlTableFactor ResolveLinkTable(
        DsxLookupTransformation transformation,
        IEtlIrToDbtContext ctx,
        Models.Transformation[] incoming,
        string upstreamStageId,
        string? aliasName,
        int ordinal)
    {
        return DsxLinkTableResolver.Resolve(
            transformation, ctx, incoming, upstreamStageId, aliasName, ordinal,
            upstream => ctx.GetReferencedModelKind(upstream));
    }

    /// <summary>
    /// Quotes a column name that Snowflake would fold away from its declared case.
    /// </summary>
    private static string QuoteIfNeeded(string name) => DsxSqlIdentifiers.QuoteIfNeeded(name);
}
