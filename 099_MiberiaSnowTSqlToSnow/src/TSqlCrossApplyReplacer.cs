/*
 * Turns a T-SQL CROSS APPLY clause into a Snowflake join element by trying a fixed series of
 * rewrites and returning the first that fits. IsApplicable admits a clause only when its keyword
 * is CROSS, it has a right-hand table reference, and that reference is not a lowered XML-nodes
 * shred. NewNode then tries these in order: UDF inlining, derived XML shreds, LATERAL derived
 * tables, QUALIFY rewrites, plain cross joins, lateral row sources and per-row table functions.
 * Several of these checks read the right-hand side of ctx.OriginalNode through SourceRightHandSide
 * rather than the node being replaced. If none matches, a decorated LEFT OUTER JOIN is returned.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.Transact.Sql.Ast.TSqlCrossOuterApplyClause, Miberia.AnsiSql.AST.SqlJoinElement, Miberia.Snow.TSqlToSnow.TSqlToSnowContext>;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replaces T-SQL CROSS APPLY constructs with Snowflake-compatible joins.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlCrossApplyReplacer : TSqlSingleReplaceAstDelegate<TSqlCrossOuterApplyClause, SqlJoinElement, TSqlToSnowContext>
    {
        /// <inheritdoc />
        protected override bool IsApplicable(TSqlCrossOuterApplyClause node, TSqlToSnowContext context)
        {
            // The comparison ignores case, so "CROSS", "cross" and "Cross" all count as CROSS; any
            // other keyword text makes the clause inapplicable.
            var isCross = string.Equals("Cross", node.CrossOuter.Text, StringComparison.OrdinalIgnoreCase);

            // Both conditions must hold; a clause missing either the right-hand reference or the
            // CROSS keyword is not rewritten by this replacer.
            if (!(node.TableReference2.HasValue && isCross))
            {
                return false;
            }

            // A lowered XML-nodes shred is left as it is.
            return !TSqlXmlShredDecorations.IsLoweredXmlNodesShred(node.TableReference2.Value, context.ItemInstance);
        }

        /// <inheritdoc />
        protected override SqlJoinElement NewNode(TSqlCrossOuterApplyClause node, TSqlToSnowContext ctx)
        {
            // The null-forgiving access depends on the HasValue check made in IsApplicable.
            var tableReference = node.TableReference2!.Value;

            // An inlineable APPLY function in the enclosing SELECT becomes an inner join over the inlined row source.
            if (ctx.OriginalNode is TSqlCrossOuterApplyClause applyNode &&
                ctx.GetParents().FirstOfType<TSqlSelectBody>(ctx) is { } enclosingSelect &&
                TSqlUdfApplyInliner.IsInlinedApply(applyNode, enclosingSelect, ctx) &&
                ApplyValuesRowSourceHelper.TryBuildInlinedRowSource(tableReference) is { } inlinedSource)
            {
                // The inlined source is recorded against the enclosing SELECT and
                // ctx.ItemInstance. This happens only after every inlining condition above has
                // held, and just before the inner join is returned; that join has no ON condition.
                TSqlUdfApplyDecorations.RememberInlinedLateral(enclosingSelect, ctx.ItemInstance, inlinedSource);
                return Sql.NaturalQualifiedJoin(
                    partitionBy: null,
                    natural: null,
                    type: Sql.Inner(),
                    tableReference2: inlinedSource);
            }

            // This is null when the original node is not an apply clause or has no right-hand
            // reference. In that case the XML-shred and aggregate checks below do not match.
            var sourceRightHandSide = SourceRightHandSide(ctx);

            // A derived XML-nodes shred is joined as a plain CROSS JOIN.
            if (sourceRightHandSide != null &&
                TSqlXmlShredDecorations.IsDerivedXmlNodesShred(sourceRightHandSide, ctx.ItemInstance))
            {
                return Sql.CrossJoin(tableReference);
            }

            // A derived table that is safe for LATERAL becomes a LATERAL join.
            if (tableReference is SqlDerivedTableFactor lateralSafeFactor &&
                ApplyLateralSafetyHelper.IsSafeForLateral(lateralSafeFactor))
            {
                // The derived table's correlation name is carried onto the LATERAL factor, so the
                // alias stays the same after the rewrite.
                var alias = lateralSafeFactor.GetOption<SqlAsCorrelationName>();
                var lateral = Sql.LateralTableFactor(
                    lateralSafeFactor.DerivedTable,
                    lateral: true,
                    options: TableFactorOptionEmitter.CreateSequence(alias));

                // A single-row correlated aggregate source is emitted as LEFT JOIN ON TRUE.
                if (sourceRightHandSide is SqlDerivedTableFactor aggregateSourceFactor &&
                    ApplyLateralSafetyHelper.IsSingleRowCorrelatedAggregateSource(aggregateSourceFactor, ctx.ItemInstance))
                {
                    // With ON TRUE, a LEFT join keeps every outer row even when the lateral
                    // aggregate yields no row.
                    var rewriteJoinType = Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left), true);

                    return Sql.NaturalQualifiedJoin(
                        partitionBy: null,
                        natural: null,
                        type: rewriteJoinType,
                        tableReference2: lateral,
                        partitionBy2: null,
                        specification: Sql.OnCondition(Sql.LiteralExpr(SqlLiteral.True)));
                }

                return Sql.NaturalQualifiedJoin(
                    partitionBy: null,
                    natural: null,
                    type: Sql.Inner(),
                    tableReference2: lateral);
            }

            if (tableReference is SqlDerivedTableFactor qualifyFactor)
            {
                // Only derived tables are offered to the QUALIFY rewriter. A null result means it
                // made no rewrite, and the later branches are tried.
                var qualifyJoin = ApplyQualifyRewriter.TryRewrite(qualifyFactor, false, ctx.ItemInstance);

                if (qualifyJoin != null)
                {
                    return qualifyJoin;
                }
            }

            // Table-or-query factors, and VALUES row sources that the helper admits for this item
            // instance, become a plain CROSS JOIN without LATERAL.
            if (tableReference is SqlTableOrQueryFactor ||
                ApplyValuesRowSourceHelper.IsAdmittedValuesRowSource(tableReference, ctx.ItemInstance))
            {
                return Sql.CrossJoin(tableReference);
            }

            // A null result means no lateral row source could be built from this reference.
            var lateralRowSource = ApplyValuesRowSourceHelper.TryBuildLateralRowSource(tableReference, SourceRightHandSide(ctx), ctx);

            if (lateralRowSource != null)
            {
                return Sql.NaturalQualifiedJoin(
                    partitionBy: null,
                    natural: null,
                    type: Sql.Inner(),
                    tableReference2: lateralRowSource);
            }

            // Passing CrossOrOuter.Cross asks the helper to judge per-row evaluation under CROSS
            // semantics.
            if (ApplyTableFunctionHelper.IsPerRowEvaluableTableFunction(tableReference, SourceRightHandSide(ctx), ctx, CrossOrOuter.Cross))
            {
                return Sql.CrossJoin(tableReference);
            }

            // Otherwise emit an outer join over the apply source and flag it.
            var fallbackJoinType = Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left), true);
            var fallbackJoin = Sql.NaturalQualifiedJoin(
                partitionBy: null,
                natural: null,
                type: fallbackJoinType,
                tableReference2: tableReference);

            // The IssueName.CrossApplyUnsupported decoration marks this fallback join, so the
            // output shows the apply was not fully converted.
            EwiProcessor.AddEwiDecoration(fallbackJoin, ctx, IssueName.CrossApplyUnsupported);

            return fallbackJoin;
        }

        /// <summary>
        /// Gets the right-hand table reference of the original apply clause.
        /// </summary>
        private static SqlTableReference SourceRightHandSide(TSqlToSnowContext ctx)
        {
            if (ctx.OriginalNode is TSqlCrossOuterApplyClause apply && apply.TableReference2.HasValue)
            {
                return apply.TableReference2.Value;
            }

            return null;
        }
    }
}
