/*
 * Builds IN predicates that respect a per-element case sensitivity. IsShorthandRightHandSide tests
 * whether a right side is a parenthesized list of at least two non-subquery items.
 * BuildInPredicate creates the IN node, decorates it and reads back one case sensitivity per list
 * element. When that information is usable, CreateCaseSensitiveInPredicate splits the list into a
 * sensitive group and an other group. It emits one IN per group, with the left side rewritten to
 * match, and joins them.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Enums;
using Miberia.Snow.T12ToSnow.Utilities.TdSessionModeHelpers;
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
    [Export]
    public class TdValueListComparison
    {
        private readonly TdSessionModeDecorationsHelper decorationsHelper;
        private readonly TdCaseSensitivityReplacerHelper caseSensitivityReplacerHelper;

        [ImportingConstructor]
        public TdValueListComparison(
            TdSessionModeDecorationsHelper decorationsHelper,
            TdCaseSensitivityReplacerHelper caseSensitivityReplacerHelper)
        {
            this.decorationsHelper = decorationsHelper;
            this.caseSensitivityReplacerHelper = caseSensitivityReplacerHelper;
        }

        /// <summary>
        /// One static emitter instance is shared by the static and instance methods.
        /// </summary>
        static readonly SqlEmit Sql = SqlEmit.Instance;

        public static bool IsShorthandRightHandSide(SqlExpr right)
        {
            if (right is SqlParenthesizedExpr RightAsParenthesized)
            {
                bool containsSubQuery = RightAsParenthesized
                    .Expr
                    .Any(expr => CommonUtils.GetSingleInnerExpr(expr) is SqlSubQuery);

                // For example, "(1, 2)" gives true, "(1)" gives false, and "(1, (SELECT x FROM
                // t))" gives false because one element is a subquery.
                return RightAsParenthesized.Expr.Count >= 2 && !containsSubQuery;
            }

            return false;
        }
            
        public SqlExpr BuildInPredicate(SqlExpr left, SqlExpr right, bool negated, T12ToSnowReplacerContext ctx)
        {
            // The NOT keyword is attached only when negated is set; otherwise the slot is null.
            var node = Sql.InPredicate(left, right, (negated) ? Sql.NotKeyword() : null);

            // Decoration runs on the new node before its case sensitivities are read from that
            // same node.
            decorationsHelper.AddDecorationForInPredicate(node, ctx);

            List<CaseSensitivityEnum> caseSpecifications = TdDecorations.GetCaseSensitivities(node, ctx.ItemInstance);

            List<SqlExpr> rightExpressions = CommonUtils.GetExpressions(node.InPredicateValue);

            /* If there is no information on case-sensitivity for the list elements,
                * don't create a condition per element.
                */
            if ((caseSpecifications.Count != rightExpressions.Count) ||
                caseSpecifications.All(caseSensitivity => caseSensitivity == CaseSensitivityEnum.Undefined))
            {
                // An empty list also lands here, since All is true on an empty sequence, so the
                // split method is never reached with zero elements from this path.
                return node;
            }
            else
            {
                return CreateCaseSensitiveInPredicate(node, left, rightExpressions, caseSpecifications, ctx);
            }
        }

        public SqlExpr CreateCaseSensitiveInPredicate(
            SqlInPredicate node,
            SqlExpr leftExpr,
            List<SqlExpr> rightExpressions,
            List<CaseSensitivityEnum> caseSpecifications,
            T12ToSnowReplacerContext ctx)
        {
            List<SqlExpr> caseSensitiveExpressions = new List<SqlExpr>();
            List<SqlExpr> caseInsensitiveExpressions = new List<SqlExpr>();

            // Elements marked Undefined fall into the insensitive group. For example,
            // ('a','b','c') with [Sensitive, Insensitive, Undefined] gives a sensitive group ('a')
            // and an insensitive group ('b','c').
            for (int i = 0; i < caseSpecifications.Count; i++)
            {
                CaseSensitivityEnum caseSpecification = caseSpecifications[i];

                // Each element is rewritten for its own sensitivity before grouping, and list
                // order is kept within each group.
                SqlExpr rightExpr = caseSensitivityReplacerHelper.ReplaceSingleExpr(
                    rightExpressions[i], caseSpecification, ctx);

                if (caseSpecification == CaseSensitivityEnum.Sensitive)
                {
                    caseSensitiveExpressions.Add(rightExpr);
                }
                else
                {
                    caseInsensitiveExpressions.Add(rightExpr);
                }
            }

            SqlExpr caseSensitiveCondition = null;
            if (caseSensitiveExpressions.Count > 0)
            {
                // Copy keeps the original NOT, so each group's predicate stays an IN or a NOT IN
                // like the source.
                caseSensitiveCondition = node.Copy(
                    caseSensitivityReplacerHelper.ReplaceSingleExpr(
                        leftExpr, CaseSensitivityEnum.Sensitive, ctx),
                    node.Not,
                    Sql.ParenthesizedExpr(caseSensitiveExpressions)
                );
            }

            SqlExpr caseInsensitiveCondition = null;
            if (caseInsensitiveExpressions.Count > 0)
            {
                caseInsensitiveCondition = node.Copy(
                    caseSensitivityReplacerHelper.ReplaceSingleExpr(
                        leftExpr, CaseSensitivityEnum.Insensitive, ctx),
                    node.Not,
                    Sql.ParenthesizedExpr(caseInsensitiveExpressions)
                );
            }

            SqlExpr result;
            if (caseInsensitiveCondition != null && caseSensitiveCondition != null)
            {
                // When both groups exist, their predicates are joined with OR, or with AND when
                // the predicate is negated.
                result = node.Not.HasValue
                    ? Sql.And(caseSensitiveCondition, caseInsensitiveCondition)
                    : Sql.Or(caseSensitiveCondition, caseInsensitiveCondition);
            }
            else
            {
                // With only one group, that group's predicate replaces the whole IN and no OR or
                // AND is built.
                result = caseSensitiveCondition ?? caseInsensitiveCondition;
            }

            // Result is null only when both lists are empty, and the unsplit node is then
            // returned.
            return result ?? node;
        }
    }
}
