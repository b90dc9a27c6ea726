using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations
{
    /// <summary>
    /// Translates a vertical <c>PxPivot</c> stage into a single dbt query. An inner query adds one
    /// <c>ROW_NUMBER() OVER (PARTITION BY groupKey ORDER BY rowOrderKey)</c> column used for the
    /// pivot position computation. The outer SELECT is built from the stage's mapping: each
    /// pass-through output is referenced by name, and each pivot-value output becomes
    /// <c>MAX(IFF(rn = position, baseValue, NULL)) AS outputName</c>. The shared
    /// <c>BaseEtlElementTranslator.AssembleRowNumberWindow</c> helper handles the
    /// <c>ROW_NUMBER() OVER (PARTITION BY ... ORDER BY ...)</c> emission.
    /// </summary>
    [Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
    public class DsxPxPivotVerticalTranslator : BaseGenericTransformationTranslator<DsxPxPivotVerticalTransformation>
    {
        private const string RowNumberAlias = "rn";
        private const string InnerAlias = "src";

        protected override ITranslationResult[] Translate(DsxPxPivotVerticalTransformation transformation, IEtlIrToDbtContext ctx)
        {
            var sortKeys = HarvestSortKeys(transformation, ctx);

            // When the upstream has no sort key the ROW_NUMBER window uses the constant literal 1
            // as its ORDER BY key, and the expression is tagged with an ordering-fallback issue.
            var rowNumberOver = BuildRowNumberOver(sortKeys, transformation.GroupColumns);
            // The issue is attached to the window expression itself, so it marks the generated
            // code where row order is not determined by any upstream sort.
            if (sortKeys.Count == 0)
            {
                rowNumberOver = ctx.AddIssueToElement(rowNumberOver,
                    EtlIssues.PxPivotStageOrderingFallbackApplied);
            }
            // The inner query keeps every upstream column and adds the row number under the alias
            // that the outer pivot conditions reference, so the two uses of RowNumberAlias must
            // stay the same.
            var innerSelector = new SqlExpr[]
            {
                BaseEtlElementTranslator.Sql.SingleNameExpr((SqlIdent)"*"),
                BaseEtlElementTranslator.Sql.ExprAlias(
                    rowNumberOver,
                    BaseEtlElementTranslator.Sql.AsClause(BaseEtlElementTranslator.Sql.SimpleName((SqlIdent)RowNumberAlias), true))
            };

            var fromClause = CreateFromClause(transformation, ctx);
            // With no incoming entities the inner SELECT is emitted without a FROM clause.
            var innerBodyClauses = fromClause == null
                ? null
                : new SqlSelectBodyClause[] { fromClause };
            var innerBody = BaseEtlElementTranslator.Sql.SelectBody(null, innerSelector, innerBodyClauses);
            var innerSelect = BaseEtlElementTranslator.Sql.Select(innerBody, null, null, null);

            // The windowed query is wrapped as a derived table because the outer query compares
            // the row number and aggregates over it, and a window result cannot be used inside an
            // aggregate in the same SELECT.
            var innerSourceFactor = BaseEtlElementTranslator.Sql.DerivedTableFactor(
                BaseEtlElementTranslator.Sql.SubQuery(innerSelect, true, true),
                new ISqlTableFactorOption[]
                {
                    BaseEtlElementTranslator.Sql.AsCorrelationName(true, BaseEtlElementTranslator.Sql.SimpleName((SqlIdent)InnerAlias))
                }
            );

            var innerFromElement = BaseEtlElementTranslator.Sql.FromClause(true, new SqlFromElement[] { innerSourceFactor });

            // Outer column list: pass-through columns are plain identifiers, and pivot-slot columns
            // become MAX(IFF(rn = position, base, NULL)) aggregates with an AS alias for the output name.
            var outerSelector = transformation.MappedOutputColumns
                .Select(BuildOuterColumn)
                .ToArray();

            // The GROUP BY uses the same columns as the PARTITION BY, so each output row
            // corresponds to one window partition.
            var outerBodyClauses = new List<SqlSelectBodyClause> { innerFromElement };
            // With no group columns the whole input is one partition, and the MAX aggregates
            // collapse it to a single row even though no GROUP BY is emitted.
            var groupBy = BuildGroupBy(transformation.GroupColumns);
            if (groupBy != null)
            {
                outerBodyClauses.Add(groupBy);
            }

            var outerBody = BaseEtlElementTranslator.Sql.SelectBody(null, outerSelector, outerBodyClauses.ToArray());
            var outerSelect = BaseEtlElementTranslator.Sql.Select(outerBody, null, null, null);

            var modelKeyForDbt = ctx.GetModelName(transformation);
            var intermediateQuery = new IntermediateQueryForDbt(
                outerSelect,
                modelKeyForDbt,
                transformation,
                new DbtArtifactMetadata(
                    null, null, null, null, null, null, null, null, null, null, null, null,
                    false, null, null, null, true));

            return new ITranslationResult[]
            {
                intermediateQuery
            };
        }

        /// <summary>
        /// Picks up the sort keys from the upstream transformation when it is a
        /// <see cref="Snowflake.SnowConvert.EtlToDbt.DataStage.DsxSortTransformation"/>. Returns an
        /// empty sequence when the upstream is missing, of a different type, or carries no keys.
        /// </summary>
        private static IReadOnlyList<OrderSpecifier> HarvestSortKeys(DsxPxPivotVerticalTransformation transformation, IEtlIrToDbtContext ctx)
        {
            // Only the first incoming edge is considered.
            var incomingEntities = ctx.GetIncomingEntities(transformation);
            // A sort stage is recognised only when it is the first incoming entity. A sort stage
            // reached through any other edge, or one with a null or empty key list, leads to the
            // fallback ordering.
            if (incomingEntities.FirstOrDefault() is Snowflake.SnowConvert.EtlToDbt.DataStage.DsxSortTransformation sortUpstream
                && sortUpstream.SortKeys is { Count: > 0 })
            {
                return sortUpstream.SortKeys;
            }
            return Array.Empty<OrderSpecifier>();
        }

        /// <summary>
        /// Builds <c>ROW_NUMBER() OVER (PARTITION BY groupKey ORDER BY rowOrderKey)</c> using the
        /// shared partition+order window helper.
        /// </summary>
        private static SqlExpr BuildRowNumberOver(IReadOnlyList<OrderSpecifier> sortKeys, IReadOnlyList<string> groupColumns)
        {
            var partitionByExpressions = groupColumns
                .Select(column => (SqlExpr)BaseEtlElementTranslator.Sql.SingleNameExpr((SqlIdent)column))
                .ToList();

            var orderBy = BuildOrderBy(sortKeys);

            return BaseEtlElementTranslator.AssembleRowNumberWindow(partitionByExpressions, orderBy);
        }

        /// <summary>
        /// Builds the ORDER BY for the ROW_NUMBER window from the harvested sort keys. When the
        /// upstream provided no keys the constant literal <c>1</c> is used as a single
        /// key so the window stays syntactically valid even on the fallback path.
        /// </summary>
        private static SqlOrderBy BuildOrderBy(IReadOnlyList<OrderSpecifier> sortKeys)
        {
            if (sortKeys.Count == 0)
            {
                // Ordering by a constant keeps the window valid SQL, but the numbering inside each
                // group is then arbitrary and may differ between runs.
                return BaseEtlElementTranslator.Sql.OrderBy(
                    new SqlOrderByValue[]
                    {
                        BaseEtlElementTranslator.Sql.OrderDirection(
                            BaseEtlElementTranslator.Sql.LiteralExpr(
                                BaseEtlElementTranslator.Sql.Literal(1)),
                            null,
                            null)
                    });
            }

            SqlOrderByValue[] orderByValues = sortKeys
                .Select(key => BaseEtlElementTranslator.Sql.OrderDirection(
                    BaseEtlElementTranslator.Sql.SingleNameExpr((SqlIdent)key.ColumnName),
                    ToSqlDirection(key.Direction),
                    null))
                .ToArray();

            return BaseEtlElementTranslator.Sql.OrderBy(orderByValues);
        }

        /// <summary>
        /// Maps the harvested <see cref="OrderDirection"/> to the optional SQL direction node.
        /// </summary>
        private static SqlDirection? ToSqlDirection(OrderDirection? direction)
        {
            // An unset or unrecognised direction produces no ASC or DESC keyword, which leaves the
            // SQL default direction in place.
            return direction switch
            {
                OrderDirection.Ascending => BaseEtlElementTranslator.Sql.AscDescDirection(Direction.Asc),
                OrderDirection.Descending => BaseEtlElementTranslator.Sql.AscDescDirection(Direction.Desc),
                _ => null
            };
        }

        /// <summary>
        /// Emits the outer SELECT expression for one mapped column. Pivot-slot columns become the
        /// <c>MAX(IFF(rn = position, baseValue, NULL)) AS outputName</c> aggregate;
        /// other columns pass through as plain identifiers, aliased when the projection renamed
        /// the source column.
        /// </summary>
        private static SqlExpr BuildOuterColumn(DsxPxPivotVerticalOutputColumn mapped)
        {
            // Only columns with a base value name and a position become pivot slots; a column
            // flagged as a pivot value but missing either falls through and is emitted as a
            // pass-through column.
            if (mapped.IsPivotValue && mapped.BaseValueName is not null && mapped.PositionIndex.HasValue)
            {
                // The slot number is compared directly with the ROW_NUMBER value, which starts at
                // 1, so position 1 takes the first row of each group. For example, with three rows
                // in a group, position 2 picks the second row and position 4 yields NULL.
                var condition = BaseEtlElementTranslator.Sql.Eql(
                    BaseEtlElementTranslator.Sql.SingleNameExpr((SqlIdent)RowNumberAlias),
                    BaseEtlElementTranslator.Sql.LiteralExpr(
                        BaseEtlElementTranslator.Sql.Literal(mapped.PositionIndex.Value)));
                var nullLiteral = BaseEtlElementTranslator.Sql.LiteralExpr(
                    SqlEmitExt.Literal(BaseEtlElementTranslator.Sql, "NULL", LiteralKind.Null));

                var iffExpression = Call(
                    "IFF",
                    condition,
                    BaseEtlElementTranslator.Sql.SingleNameExpr((SqlIdent)mapped.BaseValueName),
                    nullLiteral);

                // MAX collapses each group to one value. Within a group only the row whose number
                // equals the position contributes a non-null value, so MAX returns that value or
                // NULL when the group has fewer rows.
                var maxExpression = Call("MAX", iffExpression);

                return BaseEtlElementTranslator.Sql.ExprAlias(
                    maxExpression,
                    BaseEtlElementTranslator.Sql.AsClause(BaseEtlElementTranslator.Sql.SimpleName((SqlIdent)mapped.OutputName), true));
            }

            // A missing pass-through source name means the output keeps the upstream column name,
            // and then no alias is needed.
            var sourceName = mapped.PassThroughSourceName ?? mapped.OutputName;
            if (sourceName == mapped.OutputName)
            {
                return BaseEtlElementTranslator.Sql.SingleNameExpr((SqlIdent)sourceName);
            }

            return BaseEtlElementTranslator.Sql.ExprAlias(
                BaseEtlElementTranslator.Sql.SingleNameExpr((SqlIdent)sourceName),
                BaseEtlElementTranslator.Sql.AsClause(BaseEtlElementTranslator.Sql.SimpleName((SqlIdent)mapped.OutputName), true));
        }

        /// <summary>
        /// Builds the outer GROUP BY from the configured group-by columns. Returns null when no
        /// group columns are configured which leaves the outer query as a straight projection
        /// over the windowed derived table.
        /// </summary>
        private static SqlGroupBy? BuildGroupBy(IReadOnlyList<string> groupColumns)
        {
            // An empty list returns null so that no empty GROUP BY clause is emitted.
            if (groupColumns.Count == 0)
            {
                return null;
            }

            var groupingElements = groupColumns
                .Select(column => (SqlGroupingElement)BaseEtlElementTranslator.Sql.GroupingExpr(
                    BaseEtlElementTranslator.Sql.SingleNameExpr((SqlIdent)column)))
                .ToList();

            return BaseEtlElementTranslator.Sql.GroupBy(groupingElements, null);
        }

        /// <summary>
        /// Emits the FROM clause sourced from the transformation's incoming edges: sources become
        /// source calls and every other upstream becomes a dbt table reference.
        /// </summary>
        private static SqlFromClause? CreateFromClause(DsxPxPivotVerticalTransformation transformation, IEtlIrToDbtContext ctx)
        {
            var incomingEntities = ctx.GetIncomingEntities(transformation);
            var fromElements = new List<SqlFromElement>();
            // Every incoming entity becomes its own FROM element, while only the first one
            // supplies the sort keys.
            foreach (var incoming in incomingEntities)
            {
                if (incoming is Source source)
                {
                    fromElements.Add(BaseEtlElementTranslator.CreateSourceCall(source.Name));
                    continue;
                }

                var model = ctx.GetSourceModelNameForRelation(incoming, transformation);
                // The model kind is looked up for the transformation rather than for each incoming
                // entity, so all non-source inputs share one kind.
                fromElements.Add(BaseEtlElementTranslator.CreateTableRef(model, ctx.GetIncomingModelKind(transformation), ctx));
            }

            if (fromElements.Count == 0)
            {
                return null;
            }

            return BaseEtlElementTranslator.Sql.FromClause(
                true,
                fromElements.ToArray()
            );
        }

        private static SqlExpr Call(string functionName, params SqlExpr[] arguments)
        {
            return BaseEtlElementTranslator.Sql.FunctionExpr(
                BaseEtlElementTranslator.Sql.SingleNameExpr((SqlIdent)functionName),
                BaseEtlElementTranslator.Sql.ArgumentList(
                    arguments.Select(argument => (SqlArgumentBase)BaseEtlElementTranslator.Sql.Argument(argument)).ToArray()
                )
            );
        }
    }
}
