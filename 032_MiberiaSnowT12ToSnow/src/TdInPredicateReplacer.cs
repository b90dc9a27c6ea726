/*
 * Rewrites IN predicates, including ones with an ANY, SOME or ALL quantifier, into their target
 * form. BeforeChildren records a session-mode decoration on the node. NewNode then sends
 * quantified predicates through ReplaceQualifiedNode, which may return an IS NOT NULL check, an
 * unsupported-quantifier warning, a comparison against a quantifier function over a subquery, or a
 * rebuilt plain IN. Every other predicate, and each rebuilt plain IN, goes through
 * ReplaceSimpleNode. That method reads case sensitivities from decorations on ctx.OriginalNode and
 * applies them to the left operand, or hands the comparison to valueListComparison. When the
 * chosen rewrite keeps a case clause, the matching discarded-clause warnings are removed.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Enums;
using Miberia.Snow.Assessment.Decorations;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.T12ToSnow.Utilities.TdSessionModeHelpers;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlInPredicate, Miberia.AnsiSql.AST.SqlExpr, Miberia.Snow.T12ToSnow.T12ToSnowReplacerContext>;
using ReplacePriority = Miberia.Snow.Common.PriorityLevel;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdInPredicateReplacer : TdSingleReplaceAstDelegate<SqlInPredicate, SqlExpr, T12ToSnowReplacerContext>
    {
        private readonly TdSessionModeDecorationsHelper tdSessionModeDecorationsHelper;
        private readonly TdCaseSensitivityReplacerHelper caseSensitivityReplacerHelper;
        private readonly TdSessionModeConversionService TdSessionModeConversionService;
        public override ReplacePriority SCPriority => ReplacePriority.High;
        private const string Any = "ANY";
        private const string Some = "SOME";
        private const string All = "ALL";
        private const string CaseSpecificClause = "CASESPECIFIC";
        private const string NotCaseSpecificClause = "NOT CASESPECIFIC";
        /// <summary>
        /// Only these three upper-cased quantifiers get the value-list handling; any other
        /// quantifier text skips it and ends up as a plain IN.
        /// </summary>
        private readonly List<string> qualifiers = new List<string> { Any, Some, All };
        private readonly TdValueListComparison valueListComparison;

        [ImportingConstructor]
        public TdInPredicateReplacer([Import(AllowDefault = true)] TdSessionModeDecorationsHelper tdSessionModeDecorationsHelper, TdCaseSensitivityReplacerHelper caseSensitivityReplacerHelper, [Import(AllowDefault = true)] TdSessionModeConversionService tdSessionModeConversionService, TdValueListComparison valueListComparison)
        {
            this.tdSessionModeDecorationsHelper = tdSessionModeDecorationsHelper;
            this.caseSensitivityReplacerHelper = caseSensitivityReplacerHelper;
            TdSessionModeConversionService = tdSessionModeConversionService;
            this.valueListComparison = valueListComparison;
        }

        protected override void BeforeChildren(SqlInPredicate node, T12ToSnowReplacerContext ctx)
        {
            this.tdSessionModeDecorationsHelper.AddDecorationForInPredicate(node, ctx);
        }

        protected override SqlExpr NewNode(SqlInPredicate node, T12ToSnowReplacerContext ctx)
        {
            // Only a TdInPredicate whose QuantifierAlias holds a value counts as quantified; a
            // missing alias falls back to the simple path.
            return node.As<TdInPredicate>() is { QuantifierAlias: { HasValue: true } } tdInPredicate
                ? ReplaceQualifiedNode(tdInPredicate, ctx)
                : ReplaceSimpleNode(node, ctx);
        }

        private SqlExpr ReplaceQualifiedNode(TdInPredicate node, T12ToSnowReplacerContext ctx)
        {
            // Upper-casing lets "any", "Some" and "ALL" match the constants below.
            var qualifier = node.QuantifierAlias.Value.Text.ToUpper();

            var inPredicateValue = node.InPredicateValue;
            // A bare single value becomes a one-element parenthesized list, so the code below only
            // has to handle a parenthesized list or a subquery.
            inPredicateValue = inPredicateValue is SqlParenthesizedExpr or SqlSubQuery
                ? inPredicateValue
                : Sql.ParenthesizedExpr(new List<SqlExpr>
                    {
                        inPredicateValue
                    }
                );

            if (inPredicateValue is SqlParenthesizedExpr parenthesizedExpr && qualifiers.Contains(qualifier))
            {
                var exprs = CommonUtils.GetExpressions(parenthesizedExpr);

                // With two or more values and a NOT, an ANY or SOME quantifier yields `predicand
                // IS NOT NULL`. A NOT ALL skips both checks and becomes a NOT IN at the end.
                if (exprs.Count > 1 && node.Not.HasValue)
                {
                    if (qualifier.Equals(Any) || qualifier.Equals(Some))
                    {
                        return Sql.NullPredicate(node.RowValuePredicand, Sql.NullPredicateIsNotNull(Sql.NotKeyword()));
                    }
                }
                
                // ALL without NOT over two or more values is not rewritten: the node gets a
                // QuantifierAllNotSupported warning and is returned as it is.
                if (exprs.Count > 1 && !node.Not.HasValue && qualifier.Equals(All))
                {
                    EwiProcessor.AddEwiDecoration(node, ctx, IssueName.QuantifierAllNotSupported, default, All);
                    return node;
                }

                // The parenthesized list is rebuilt from the extracted expressions, so nested
                // grouping is flattened to one level.
                inPredicateValue = Sql.ParenthesizedExpr(exprs);
            }

            if (inPredicateValue is SqlSubQuery subQuery)
            {
                // A subquery with an unknown quantifier matches none of these branches and falls
                // through to the plain IN below.
                if (qualifier == Any)
                    return GetSubQueryEquivalent(node, subQuery, ctx, Any);
                else if (qualifier == Some)
                    return GetSubQueryEquivalent(node, subQuery, ctx, Some);
                else if (qualifier == All)
                    return GetSubQueryEquivalent(node, subQuery, ctx, All);
            }

            // NOT is carried over only when present. Sending the new predicate through
            // ReplaceSimpleNode gives quantified lists the same case handling as unquantified
            // ones.
            var inPred = Sql.InPredicate(
                    node.RowValuePredicand,
                    inPredicateValue,
                    node.Not.HasValue ? node.Not.Value : null);

            return ReplaceSimpleNode(inPred, ctx);
        }

        private SqlExpr GetSubQueryEquivalent(TdInPredicate node, SqlSubQuery subQuery, T12ToSnowReplacerContext ctx, string qualifier)
        {
            // Builds `QUALIFIER(subquery)`, for example `ANY(SELECT ...)`, reusing only the
            // subquery's query expression.
            var attachedFunction = Sql.FunctionExpr(
                    Sql.SingleNameExpr(qualifier),
                        Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(
                            Sql.SubQuery(subQuery.QueryExpression, null)) }));

            var sqlExpr = ApplyCaseSpecificationToRowValuePredicand(node, ctx);

            // NOT turns `a = ANY(...)` into `a <> ANY(...)`.
            if (node.Not.HasValue)
            {
                return Sql.NotEq(sqlExpr, attachedFunction);
            }

            return Sql.Eql(sqlExpr, attachedFunction);
        }

        private SqlExpr ReplaceSimpleNode(SqlInPredicate node, T12ToSnowReplacerContext ctx)
        {
            var leftExpressions = CommonUtils.GetExpressions(node.RowValuePredicand);

            // This covers a left side whose expression count equals the subquery's select column
            // count, such as `(a, b) IN (SELECT c, d ...)`. Only the left side gets case handling;
            // NOT and the subquery are copied as they are.
            if (IsValidRowValuePredicandAndInPredicateSubquery(leftExpressions, CommonUtils.GetSingleInnerExpr(node.InPredicateValue)))
            {
                var sqlExpr = ApplyCaseSpecificationToRowValuePredicand(node, ctx);

                return node.Copy(sqlExpr, node.Not, node.InPredicateValue, ctx);
            }

            if (leftExpressions.Count == 1)
            {
                var rightExpressions = CommonUtils.GetExpressions(node.InPredicateValue);
                // node may be the predicate rebuilt in ReplaceQualifiedNode, so the sensitivities
                // are read from the original node.
                var caseSpecifications = TdDecorations.GetCaseSensitivities((SqlInPredicate)ctx.OriginalNode, ctx.ItemInstance);

                // If the counts differ, or no value is a string, no case rewrite is done. The
                // right side is only wrapped in parentheses when needed.
                if (caseSpecifications.Count != rightExpressions.Count || AreAllCaseSensitivitiesNotString(caseSpecifications))
                {
                    var value = node.InPredicateValue is SqlParenthesizedExpr or SqlSubQuery
                        ? node.InPredicateValue
                        : Sql.ParenthesizedExpr(
                            new List<SqlExpr>() { node.InPredicateValue });

                    return node.Copy(node.RowValuePredicand, node.Not, value, ctx);
                }

                // The warning is cleared before the case-sensitive predicate is built from the
                // same left expression.
                RemovePreservedCaseClauseMarker(leftExpressions[0], caseSpecifications, ctx);

                return valueListComparison.CreateCaseSensitiveInPredicate(node, leftExpressions[0], rightExpressions, caseSpecifications, ctx);
            }

            // More than one left expression without a matching subquery is left unchanged.
            return node;
        }

        private SqlExpr ApplyCaseSpecificationToRowValuePredicand(SqlInPredicate node, T12ToSnowReplacerContext ctx)
        {
            var leftExpressions = CommonUtils.GetExpressions(node.RowValuePredicand);
            var caseSpecifications = TdDecorations.GetCaseSensitivities((SqlInPredicate) ctx.OriginalNode, ctx.ItemInstance);

            // Sensitivities pair with left expressions by position. For `(a, b)` with two
            // sensitivities, the result is a parenthesized pair of rewritten expressions; a single
            // expression comes back unwrapped. If the counts differ, the original predicand is
            // returned.
            if (leftExpressions.Count == caseSpecifications.Count)
            {
                var sqlExprList = caseSpecifications.Select((cs, i) =>
                    caseSensitivityReplacerHelper.ReplaceSingleExpr(leftExpressions[i], cs, ctx)).ToList();

                if (sqlExprList.Count != 1)
                    return Sql.ParenthesizedExpr(sqlExprList);

                return sqlExprList[0];
            }

            return node.RowValuePredicand;
        }

        /// <summary>
        /// If the value is not a subquery over a SqlSelect, the right side is null and the
        /// comparison is false.
        /// </summary>
        private bool IsValidRowValuePredicandAndInPredicateSubquery(IEnumerable<SqlExpr> leftExpressions,
            SqlExpr inPredicateValue) =>
            leftExpressions.Count() == (CommonUtils.GetSingleInnerExpr(inPredicateValue) as SqlSubQuery)?.QueryExpression
                .As<SqlSelect>()?.SelectBody.Columns.Count;

        /// <summary>
        /// An empty list also counts as all NotString, because All is true on no elements.
        /// </summary>
        private bool AreAllCaseSensitivitiesNotString(List<CaseSensitivityEnum> caseSensitivities) =>
            caseSensitivities.All(cs => cs == CaseSensitivityEnum.NotString);

        /// <summary>
        /// The marker is cleared on the predicand and, for a one-element parenthesized predicand,
        /// on its inner expression, so a marker at either level is removed.
        /// </summary>
        private static void RemovePreservedCaseClauseMarker(
            SqlExpr predicand,
            List<CaseSensitivityEnum> caseSpecifications,
            T12ToSnowReplacerContext ctx)
        {
            RemovePreservedCaseClauseMarkerFromNode(predicand, caseSpecifications, ctx);

            if (predicand is SqlParenthesizedExpr { Expr.Count: 1 } parenthesizedPredicand)
            {
                var innerPredicand = parenthesizedPredicand.Expr.First;

                if (innerPredicand != null)
                {
                    RemovePreservedCaseClauseMarkerFromNode(innerPredicand, caseSpecifications, ctx);
                }
            }
        }

        private static void RemovePreservedCaseClauseMarkerFromNode(
            SqlExpr expr,
            List<CaseSensitivityEnum> caseSpecifications,
            T12ToSnowReplacerContext ctx)
        {
            // Only discarded-clause warnings are removed, and only when every selected sensitivity
            // keeps the clause that the warning names.
            AssessmentDecorations.GetDecorationEwis(expr, ctx.ItemInstance).RemoveAll(ewi =>
                ewi.IssueName == IssueName.CaseSpecificationOverWholeRangeIsDiscarded &&
                SelectedRewritesPreserveClause(ewi.EwiDescriptionArguments, caseSpecifications));
        }

        private static bool SelectedRewritesPreserveClause(
            IReadOnlyList<object>? arguments,
            List<CaseSensitivityEnum> caseSpecifications)
        {
            // Missing arguments, a non-string first argument or no sensitivities return false.
            // This keeps All below from being true on an empty list.
            if (arguments == null ||
                arguments.Count == 0 ||
                arguments[0] is not string clause ||
                caseSpecifications.Count == 0)
            {
                return false;
            }

            return caseSpecifications.All(sensitivity => RewritePreservesClause(sensitivity, clause));
        }

        private static bool RewritePreservesClause(CaseSensitivityEnum sensitivity, string clause)
        {
            // For example, "CASESPECIFIC" with [CaseSpecific, Implicit] is kept, so the warning
            // goes. With [CaseSpecific, NotCaseSpecific] it is not kept, so the warning stays. Any
            // other clause text keeps the warning.
            return clause switch
            {
                CaseSpecificClause => sensitivity is CaseSensitivityEnum.CaseSpecific or CaseSensitivityEnum.CoercedTo or CaseSensitivityEnum.Implicit,
                NotCaseSpecificClause => sensitivity is CaseSensitivityEnum.NotCaseSpecific or CaseSensitivityEnum.NotFormatAndCaseSpecific,
                _ => false,
            };
        }
    }
}
