/*
 * Turns a T-SQL OUTER APPLY clause into a left outer join node, and is registered for both the
 * TSql and Sy pipelines. IsApplicable accepts only OUTER applies that have a right-hand source
 * which is not a lowered XML nodes shred. NewNode then tries its cases in order, and the first
 * match wins. The XML shred, string split and per-row function checks look at the original
 * right-hand source from ctx.OriginalNode. The join itself is built from the current node's right
 * table, which may differ from that source.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    // Converts OUTER APPLY into a LEFT OUTER join. Depending on the right-hand source, the join
    // is built over a LATERAL derived table, a rewritten derived table, the base table reference
    // or a per-row evaluable table function, all ON TRUE. Other sources keep the join without a
    // condition and carry an EWI.
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlOuterApplyReplacer : TSqlSingleReplaceAstDelegate<TSqlCrossOuterApplyClause,
        SqlJoinElement, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        protected override bool IsApplicable(TSqlCrossOuterApplyClause node,
            TSqlToSnowContext context)
        {
            // The keyword text is compared case-insensitively with the enum name, so "outer" and
            // "OUTER" both match, and CROSS APPLY returns false.
            var isOuter = string.Equals(CrossOrOuter.Outer.ToString(), node.CrossOuter.Text,
                StringComparison.OrdinalIgnoreCase);
            return isOuter &&
                   node.TableReference2.HasValue &&
                   !TSqlXmlShredDecorations.IsLoweredXmlNodesShred(node.TableReference2.Value,
                       context.ItemInstance);
        }

        protected override SqlJoinElement NewNode(TSqlCrossOuterApplyClause node,
            TSqlToSnowContext ctx)
        {
            // If the original apply is the join of its nearest SqlJoinedTable and has at least one
            // ranked key, the clause is returned unchanged.
            if (ctx.OriginalNode is TSqlCrossOuterApplyClause originalApply &&
                IsLeftToRankedJoin(originalApply, ctx))
            {
                return node;
            }

            var rightTable = node.TableReference2.Value;
            var outerJoinType = Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left),
                true);

            var sourceRightHandSide = SourceRightHandSide(ctx);
            if (sourceRightHandSide != null &&
                TSqlXmlShredDecorations.IsDerivedXmlNodesShred(sourceRightHandSide,
                    ctx.ItemInstance))
            {
                return Sql.NaturalQualifiedJoin(null, null, outerJoinType, rightTable, null,
                    Sql.OnCondition(Sql.LiteralExpr(SqlLiteral.True)));
            }

            // This is checked before the derived-table cases, and a lowered string split source
            // yields a cross join instead of a left join.
            if (sourceRightHandSide is SqlTableValuedFunctionCall remoteOrXmlColumnProvider &&
                TSqlOuterApplyStringSplitDecorations.IsLoweredOuterApplyStringSplit(
                    remoteOrXmlColumnProvider, ctx.ItemInstance))
            {
                return Sql.CrossJoin(rightTable);
            }

            // A derived table that is safe for LATERAL is wrapped with its correlation name kept.
            // An unsafe one goes to the qualify rewriter, and a null result from that falls
            // through to the later cases.
            if (rightTable is SqlDerivedTableFactor derivedSource &&
                ApplyLateralSafetyHelper.IsSafeForLateral(derivedSource))
            {
                var lateralSource = Sql.LateralTableFactor(derivedSource.DerivedTable,
                    true,
                    TableFactorOptionEmitter.CreateSequence(derivedSource.GetOption<SqlAsCorrelationName>()));
                return Sql.NaturalQualifiedJoin(null, null, outerJoinType, lateralSource, null,
                    Sql.OnCondition(Sql.LiteralExpr(SqlLiteral.True)));
            }

            if (rightTable is SqlDerivedTableFactor derivedWrapper)
            {
                var rewritten = ApplyQualifyRewriter.TryRewrite(derivedWrapper, true,
                    ctx.ItemInstance);
                if (rewritten != null) return rewritten;
            }

            if (rightTable is SqlTableOrQueryFactor)
            {
                return Sql.NaturalQualifiedJoin(null, null, outerJoinType, rightTable, null,
                    Sql.OnCondition(Sql.LiteralExpr(SqlLiteral.True)));
            }

            if (ApplyTableFunctionHelper.IsPerRowEvaluableTableFunction(
                    rightTable,
                    sourceRightHandSide,
                    ctx,
                    CrossOrOuter.Outer))
            {
                return Sql.NaturalQualifiedJoin(null, null, outerJoinType, rightTable, null,
                    Sql.OnCondition(Sql.LiteralExpr(SqlLiteral.True)));
            }

            // This is the fallback: the join has no ON condition, and the ApplyOperatorConverted
            // EWI marks it.
            var result = Sql.NaturalQualifiedJoin(null, null, outerJoinType, rightTable, null,
                null);
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.ApplyOperatorConverted);
            return result;
        }

        private static bool IsLeftToRankedJoin(TSqlCrossOuterApplyClause node,
            TSqlToSnowContext context)
        {
            var parents = context.GetParents();
            var join = parents.FirstOfType<SqlJoinedTable>(context);
            if (join == null || !ReferenceEquals(join.Join, node))
            {
                return false;
            }

            var ancestors = ApplyOuterOrderRankedJoinBuilder.Ancestors(parents);
            // ownerIndex is the join's one-based position among the ancestors. For example, with
            // two ancestors before the join it is 3. If the join is absent, it is the ancestor
            // count plus one.
            var ownerIndex = ancestors.TakeWhile(parent => !ReferenceEquals(parent, join)).Count() + 1;
            return ApplyOuterOrderRankedJoinBuilder.RankedKeyCount(join, ancestors, ownerIndex,
                context.ItemInstance) > 0;
        }

        /// <summary>
        /// Yields the original apply's right-hand reference, or null when the original node is not
        /// an apply or has no right-hand side.
        /// </summary>
        private static SqlTableReference SourceRightHandSide(TSqlToSnowContext ctx)
            => ctx.OriginalNode is TSqlCrossOuterApplyClause originalApply &&
               originalApply.TableReference2.HasValue
                ? originalApply.TableReference2.Value
                : null;
    }
}
