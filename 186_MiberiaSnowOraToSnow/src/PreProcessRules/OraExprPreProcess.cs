/*
 * Walks each SqlExpr node in the preprocess pass and records facts about it in context state and
 * decorations before calling base.Visit. It first narrows ctx.CanBeTransformedToJsFunction, which
 * stays true only inside a function body and only while no OraPlSqlPercentBoolean or
 * OraPlSqlPercentNumeric node is met. Then, while a select is open on ctx.CurrentSelect, it
 * gathers outer-join data. SqlExprOuterJoin nodes mark themselves, their parent and the
 * outer-joined table. Predicates over such children add table links to one JoinTablesData stored
 * on the select at the top of the stack. Each node that passes the early exit then has its parent
 * decorated through SelectOuterJoinTransformationUtils.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraExprPreProcess : BaseSearchAstDelegate<SqlExpr, OraPreprocessContext>
    {
        private readonly OraConversionService ConversionFlagsService;
        /// <summary>
        /// Matched by exact runtime type through GetType, so subclasses of these predicates count
        /// as join conditions only if they are SqlEvaluationOperation.
        /// </summary>
        private static readonly ISet<Type> ConditionalExpressions = new HashSet<Type>()
        {
            typeof(SqlLikeExpression), typeof(SqlNullPredicate), typeof(SqlInPredicate)
        };

        [ImportingConstructor]
        public OraExprPreProcess([Import(AllowDefault = true)] 
            OraConversionService conversionFlagsService)
        {
            ConversionFlagsService = conversionFlagsService;
        }
        
        protected override void Visit(SqlExpr node, OraPreprocessContext ctx)
        {
            CheckExprHasJSEquivalent(node, ctx);
            CheckOuterJoinInformation(node, ctx);
            base.Visit(node, ctx);
        }

        private void CheckExprHasJSEquivalent(SqlExpr node, OraPreprocessContext ctx)
        {
            bool conditionForTimestampDiffFunction =
                !(node is OraPlSqlPercentBoolean) && !(node is OraPlSqlPercentNumeric);

            // & binds tighter than &&, so this reads (level > 0) && (flag & condition). The flag
            // turns false outside a function or on a percent node, and once false it stays false
            // for later nodes until a function definition sets it true again.
            ctx.CanBeTransformedToJsFunction = 
                (ctx.FunctionEmbedmentLevel > 0) && 
                ctx.CanBeTransformedToJsFunction & conditionForTimestampDiffFunction;
        }

        private void CheckOuterJoinInformation(SqlExpr node, OraPreprocessContext ctx)
        {
            // Outer-join data is stored on ctx.CurrentSelect.Peek(), so nothing is tracked without
            // an open select; bare SqlExprName nodes are skipped entirely, including the parent
            // decoration below.
            if (ctx.CurrentSelect.Count == 0 || node is SqlExprName)
            {
                return;
            }

            if (node is SqlExprOuterJoin exprOuterJoin)
            {
                ProcessExprOuterJoin(exprOuterJoin, ctx);
            }
            else if (SelectOuterJoinTransformationUtils.ChildIsOuterJoin(node, ctx.ItemInstance))
            {
                // Only nodes with an outer-join child reach here: evaluation operations and the
                // listed predicate types become join conditions, BETWEEN gets its own check, and
                // other nodes are only decorated below.
                if (IsJoinCondition(node))
                {
                    ProcessJoinCondition(node, ctx);
                }
                else if (node is SqlBetweenPredicate betweenPredicate)
                {
                    ProcessBetweenPredicate(betweenPredicate, ctx);
                }
            }

            // Also reached for SqlExprOuterJoin nodes, so their parents are decorated as well.
            SelectOuterJoinTransformationUtils.DecorateParentNode(node, ctx);
        }

        private void ProcessExprOuterJoin(SqlExprOuterJoin exprOuterJoin, OraPreprocessContext ctx)
        {
            // Reuses the join data already attached to the current select, so several outer-join
            // expressions in one select accumulate into one JoinTablesData; the ANSI flag is read
            // only when that instance is first created.
            var outerJoinData = SelectOuterJoinTransformationUtils.GetOuterJoinData(ctx) ??
                                new JoinTablesData(ShouldConvertOuterJoinsToAnsiSyntax(ctx));

            if (!outerJoinData.HasOuterJoin)
            {
                outerJoinData.HasOuterJoin = true;
            }

            // Written back on every call, which also attaches a newly created instance to the
            // select.
            OraDecorations.SetOuterJoinExprDecoration(ctx.CurrentSelect.Peek(), ctx.ItemInstance, outerJoinData);
            OraDecorations.SetIsOuterJoin(exprOuterJoin, ctx.ItemInstance);
            // A parent that is an AND stays unmarked, so only the predicate directly holding the
            // expression is tagged, not the whole conjunction.
            if (ctx.Parent is not SqlAnd)
            {
                OraDecorations.SetIsOuterJoin(ctx.Parent, ctx.ItemInstance);
            }

            switch (exprOuterJoin.Expression)
            {
                case SqlMemberAccessExpr memberAccessExpr:
                {
                    // For a qualified column such as T.COL, the name without its last part, T, is
                    // taken with double quotes removed according to case sensitivity and kept as
                    // the outer-joined table.
                    string tableName = NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(memberAccessExpr.NameSkipLast());
                    OraDecorations.SetOutJoinedTable(exprOuterJoin, ctx.ItemInstance, tableName);
                    break;
                }
                case SqlSingleNameExpr singleNameExpr:
                    // An unqualified column names no table, so both it and its parent are flagged;
                    // ProcessJoinCondition then adds no table link for that parent.
                    OraDecorations.SetHasColumnUnknownExpressionColumn(singleNameExpr, ctx.ItemInstance);
                    OraDecorations.SetHasColumnUnknownExpressionColumn(ctx.Parent, ctx.ItemInstance);
                    break;
            }
        }

        private bool ShouldConvertOuterJoinsToAnsiSyntax(OraPreprocessContext ctx)
        {
            return ConversionFlagsService.OuterJoinsToOnlyAnsiSyntax || 
                   Assessment.Decorations.AssessmentDecorations.IsOuterJoinsToOnlyAnsiSyntax(ctx.ItemInstance);
        }

        private bool IsJoinCondition(SqlExpr node)
        {
            var valueCondition = node is SqlEvaluationOperation;
            // SqlAnd is rejected first, so an AND is never taken as a single join condition even
            // when it would match otherwise.
            return node is not SqlAnd && (valueCondition || ConditionalExpressions.Contains(node.GetType()));
        }

        private void ProcessJoinCondition(ICompound node, OraPreprocessContext ctx)
        {
            var outerJoinData = SelectOuterJoinTransformationUtils.GetOuterJoinData(ctx) ??
                                new JoinTablesData(ShouldConvertOuterJoinsToAnsiSyntax(ctx));
            var tableNamesUsedList = OraDecorations.GetTableNamesUsed(node, ctx.ItemInstance) ?? 
                                     new HashSet<string>();
            
            string outerJoinedTable = OraDecorations.GetOuterJoinedTable(node, ctx.ItemInstance);
            bool hasColumnUnknownExpressionColumn =
                OraDecorations.GetHasColumnUnknownExpressionColumn(node, ctx.ItemInstance);

            // A link from the outer-joined table to the node's used table names is recorded only
            // when the condition names its outer-joined table and has no unqualified outer-joined
            // column.
            if (ctx.CurrentSelect.Count > 0 && !string.IsNullOrEmpty(outerJoinedTable) && !hasColumnUnknownExpressionColumn)
            {
                outerJoinData.AddOuterJoinedTableToOtherTable(outerJoinedTable, tableNamesUsedList);
            }

            // Peek relies on CheckOuterJoinInformation having returned early when no select is
            // open.
            OraDecorations.SetOuterJoinExprDecoration(ctx.CurrentSelect.Peek(), ctx.ItemInstance, outerJoinData);
        }

        private void ProcessBetweenPredicate(SqlBetweenPredicate node, OraPreprocessContext ctx)
        {
            var joinPredicatePredicate = node.BetweenPredicatePart2;
            var betweenPredicateIsPartOfOuterJoin = OraDecorations.GetIsOuterJoin(node.BetweenPredicatePart2, ctx.ItemInstance);
            bool isInvalidBetweenOuterJoin = false;
            // If the BETWEEN interval itself carries the outer join, its bounds are checked
            // against each other; otherwise the predicate is handled as a join condition and is
            // invalid when the interval uses more than one table.
            if (betweenPredicateIsPartOfOuterJoin)
            {
                isInvalidBetweenOuterJoin = IsInvalidBetweenOuterJoinedInterval(ctx, joinPredicatePredicate);
            }
            else
            {
                ProcessJoinCondition(node, ctx);
                var tableNamesUsedList2 =
                    OraDecorations.GetTableNamesUsed(joinPredicatePredicate, ctx.ItemInstance) ??
                    new HashSet<string>();
                isInvalidBetweenOuterJoin = tableNamesUsedList2.Count > 1;
            }

            if (isInvalidBetweenOuterJoin)
            {
                OraDecorations.SetInvalidBetweenOuterJoin(node, ctx.ItemInstance);
            }
        }
        
        private bool IsInvalidBetweenOuterJoinedInterval(OraPreprocessContext ctx, SqlBetweenPredicatePart2 betweenInterval)
        {
            var tableNamesUsedList1 = OraDecorations.GetTableNamesUsed(betweenInterval.Expr, ctx.ItemInstance) ?? new HashSet<string>();
            var tableNamesUsedList2 = OraDecorations.GetTableNamesUsed(betweenInterval.Expr2, ctx.ItemInstance) ?? new HashSet<string>();
            var leftSideOuterJoin = OraDecorations.GetOuterJoinedTable(betweenInterval.Expr, ctx.ItemInstance);
            var rightSideOuterJoin = OraDecorations.GetOuterJoinedTable(betweenInterval.Expr2, ctx.ItemInstance);

            var noLeftIsOuterJoinedWithoutTableNames = string.IsNullOrEmpty(leftSideOuterJoin) && tableNamesUsedList1.Count == 0;
            var noRightIsOuterJoinedWithoutTableNames = string.IsNullOrEmpty(rightSideOuterJoin) && tableNamesUsedList2.Count == 0;
            
            // Example: the lower bound has outer-joined table A, and the upper bound has none but
            // uses {B}. A differs from null and neither side is empty, so the interval is invalid.
            // With a literal 10 as the upper bound, that side has no table and no outer join, so
            // the interval is valid.
            return !string.Equals(leftSideOuterJoin, rightSideOuterJoin) &&
                    !noLeftIsOuterJoinedWithoutTableNames && !noRightIsOuterJoinedWithoutTableNames;
        }
    }
}
