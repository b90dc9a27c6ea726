using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
using static Miberia.AnsiSql.AST.AMG.MatcherProcessor;

namespace Miberia.AnsiSql.AST.AMG
{
    public partial class ASTMatcherFactory
    {
        /// <summary>
        /// Creates a texts matcher that compares a <see cref="SqlLegacyNotEqToken"/>
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="LeftProp"/></param>
        /// <param name="AliasPropMatcher">Matcher for <see cref="AliasProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="RightProp"/></param>
        /// <returns>a texts matcher that compares a <see cref="SqlLegacyNotEqToken"/></returns>
        public virtual IMatcher CreateSqlLegacyNotEqMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
        {
               // Every method in this factory is virtual, so a subclass can swap in a different
               // matcher for one construct while all other constructs keep the default.
               return new SqlLegacyNotEqMatcher( LeftPropMatcher,  AliasPropMatcher,  RightPropMatcher);
        }
        /// <summary>
        /// Creates a texts matcher that compares a <see cref="SqlLtToken"/>
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="LeftProp"/></param>
        /// <param name="AliasPropMatcher">Matcher for <see cref="AliasProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="RightProp"/></param>
        /// <returns>a texts matcher that compares a <see cref="SqlLtToken"/></returns>
        public virtual IMatcher CreateSqlLtMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
        {
               // The alias is optional and sits between the two operands, as it does in the other
               // comparison matchers.
               return new SqlLtMatcher( LeftPropMatcher,  AliasPropMatcher,  RightPropMatcher);
        }
        /// <summary>
        /// Creates a texts matcher that compares a <see cref="SqlLtEqToken"/>
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="LeftProp"/></param>
        /// <param name="AliasPropMatcher">Matcher for <see cref="AliasProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="RightProp"/></param>
        /// <returns>a texts matcher that compares a <see cref="SqlLtEqToken"/></returns>
        public virtual IMatcher CreateSqlLtEqMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
        {
               // This has the same three-part shape as the other comparisons, and the arguments
               // are passed positionally.
               return new SqlLtEqMatcher( LeftPropMatcher,  AliasPropMatcher,  RightPropMatcher);
        }
        /// <summary>
        /// Creates a texts matcher that compares a <see cref="SqlNotEqToken"/>
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="LeftProp"/></param>
        /// <param name="AliasPropMatcher">Matcher for <see cref="AliasProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="RightProp"/></param>
        /// <returns>a texts matcher that compares a <see cref="SqlNotEqToken"/></returns>
        public virtual IMatcher CreateSqlNotEqMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
        {
               // This has the same shape as the legacy not-equal matcher but builds a matcher for
               // a different node type, so the two spellings are matched separately.
               return new SqlNotEqMatcher( LeftPropMatcher,  AliasPropMatcher,  RightPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlBitwiseNot"/> nodes.
        /// </summary>
        /// <param name="ExprPropMatcher">Matcher for <see cref="SqlBitwiseNot.ExprProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlBitwiseNot"/> nodes.</returns>
        public virtual IMatcher CreateSqlBitwiseNotMatcher(IMatcher ExprPropMatcher)
        {
               // Unary operators take a single operand matcher.
               return new SqlBitwiseNotMatcher( ExprPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlExists"/> nodes.
        /// </summary>
        /// <param name="ExprPropMatcher">Matcher for <see cref="SqlExists.ExprProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlExists"/> nodes.</returns>
        public virtual IMatcher CreateSqlExistsMatcher(IMatcher ExprPropMatcher)
        {
               // A single operand, like the other unary forms.
               return new SqlExistsMatcher( ExprPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlNegate"/> nodes.
        /// </summary>
        /// <param name="ExprPropMatcher">Matcher for <see cref="SqlNegate.ExprProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlNegate"/> nodes.</returns>
        public virtual IMatcher CreateSqlNegateMatcher(IMatcher ExprPropMatcher)
        {
               // A single operand, like the other unary forms.
               return new SqlNegateMatcher( ExprPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlNot"/> nodes.
        /// </summary>
        /// <param name="ExprPropMatcher">Matcher for <see cref="SqlNot.ExprProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlNot"/> nodes.</returns>
        public virtual IMatcher CreateSqlNotMatcher(IMatcher ExprPropMatcher)
        {
               // A single operand, like the other unary forms.
               return new SqlNotMatcher( ExprPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlPositive"/> nodes.
        /// </summary>
        /// <param name="ExprPropMatcher">Matcher for <see cref="SqlPositive.ExprProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlPositive"/> nodes.</returns>
        public virtual IMatcher CreateSqlPositiveMatcher(IMatcher ExprPropMatcher)
        {
               // A single operand, like the other unary forms.
               return new SqlPositiveMatcher( ExprPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlPrior"/> nodes.
        /// </summary>
        /// <param name="ExprPropMatcher">Matcher for <see cref="SqlPrior.ExprProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlPrior"/> nodes.</returns>
        public virtual IMatcher CreateSqlPriorMatcher(IMatcher ExprPropMatcher)
        {
               // A single operand, like the other unary forms.
               return new SqlPriorMatcher( ExprPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlBetweenPredicate"/> nodes.
        /// </summary>
        /// <param name="LeftExprPropMatcher">Matcher for <see cref="SqlBetweenPredicate.LeftExprProp"/></param>
        /// <param name="BetweenPredicatePart2PropMatcher">Matcher for <see cref="SqlBetweenPredicate.BetweenPredicatePart2Prop"/></param>
        /// <returns>a matcher that compares <see cref="SqlBetweenPredicate"/> nodes.</returns>
        public virtual IMatcher CreateSqlBetweenPredicateMatcher(IMatcher LeftExprPropMatcher, IMatcher BetweenPredicatePart2PropMatcher)
        {
               // BETWEEN is split into the left operand and a second-half node that holds NOT and
               // both bounds.
               return new SqlBetweenPredicateMatcher( LeftExprPropMatcher,  BetweenPredicatePart2PropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlBetweenPredicatePart2"/> nodes.
        /// </summary>
        /// <param name="NotPropMatcher">Matcher for <see cref="SqlBetweenPredicatePart2.NotProp"/></param>
        /// <param name="ExprPropMatcher">Matcher for <see cref="SqlBetweenPredicatePart2.ExprProp"/></param>
        /// <param name="Expr2PropMatcher">Matcher for <see cref="SqlBetweenPredicatePart2.Expr2Prop"/></param>
        /// <returns>a matcher that compares <see cref="SqlBetweenPredicatePart2"/> nodes.</returns>
        public virtual IMatcher CreateSqlBetweenPredicatePart2Matcher(OptionMatcher NotPropMatcher, IMatcher ExprPropMatcher, IMatcher Expr2PropMatcher)
        {
               // The NOT keyword belongs to the second half of BETWEEN, not to the whole
               // predicate, so a pattern for NOT BETWEEN must put it here.
               return new SqlBetweenPredicatePart2Matcher( NotPropMatcher,  ExprPropMatcher,  Expr2PropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlDistinctExpression"/> nodes.
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="SqlDistinctExpression.LeftProp"/></param>
        /// <param name="NotPropMatcher">Matcher for <see cref="SqlDistinctExpression.NotProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="SqlDistinctExpression.RightProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlDistinctExpression"/> nodes.</returns>
        public virtual IMatcher CreateSqlDistinctExpressionMatcher(IMatcher LeftPropMatcher, OptionMatcher NotPropMatcher, IMatcher RightPropMatcher)
        {
               // IS [NOT] DISTINCT FROM: both sides are mandatory and NOT is optional.
               return new SqlDistinctExpressionMatcher( LeftPropMatcher,  NotPropMatcher,  RightPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlEscapeSpecifier"/> nodes.
        /// </summary>
        /// <param name="CharacterValueExpressionPropMatcher">Matcher for <see cref="SqlEscapeSpecifier.CharacterValueExpressionProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlEscapeSpecifier"/> nodes.</returns>
        public virtual IMatcher CreateSqlEscapeSpecifierMatcher(IMatcher CharacterValueExpressionPropMatcher)
        {
               // Only the character expression after ESCAPE is matched.
               return new SqlEscapeSpecifierMatcher( CharacterValueExpressionPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlExistsPredicate"/> nodes.
        /// </summary>
        /// <param name="TableSubQueryPropMatcher">Matcher for <see cref="SqlExistsPredicate.TableSubQueryProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlExistsPredicate"/> nodes.</returns>
        public virtual IMatcher CreateSqlExistsPredicateMatcher(IMatcher TableSubQueryPropMatcher)
        {
               // The subquery is the only part.
               return new SqlExistsPredicateMatcher( TableSubQueryPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlILikeExpression"/> nodes.
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="SqlILikeExpression.LeftProp"/></param>
        /// <param name="NotPropMatcher">Matcher for <see cref="SqlILikeExpression.NotProp"/></param>
        /// <param name="AliasPropMatcher">Matcher for <see cref="SqlILikeExpression.AliasProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="SqlILikeExpression.RightProp"/></param>
        /// <param name="EscapeSpecifierPropMatcher">Matcher for <see cref="SqlILikeExpression.EscapeSpecifierProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlILikeExpression"/> nodes.</returns>
        public virtual IMatcher CreateSqlILikeExpressionMatcher(IMatcher LeftPropMatcher, OptionMatcher NotPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher, OptionMatcher EscapeSpecifierPropMatcher)
        {
               // ILIKE has one more optional part than LIKE, the alias, between NOT and the right
               // operand; keep this argument order when overriding, because the constructor takes
               // the parts positionally.
               return new SqlILikeExpressionMatcher( LeftPropMatcher,  NotPropMatcher,  AliasPropMatcher,  RightPropMatcher,  EscapeSpecifierPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlInPredicate"/> nodes.
        /// </summary>
        /// <param name="RowValuePredicandPropMatcher">Matcher for <see cref="SqlInPredicate.RowValuePredicandProp"/></param>
        /// <param name="NotPropMatcher">Matcher for <see cref="SqlInPredicate.NotProp"/></param>
        /// <param name="InPredicateValuePropMatcher">Matcher for <see cref="SqlInPredicate.InPredicateValueProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlInPredicate"/> nodes.</returns>
        public virtual IMatcher CreateSqlInPredicateMatcher(IMatcher RowValuePredicandPropMatcher, OptionMatcher NotPropMatcher, IMatcher InPredicateValuePropMatcher)
        {
               // The predicand and the value list are mandatory and NOT is optional.
               return new SqlInPredicateMatcher( RowValuePredicandPropMatcher,  NotPropMatcher,  InPredicateValuePropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlLikeExpression"/> nodes.
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="SqlLikeExpression.LeftProp"/></param>
        /// <param name="NotPropMatcher">Matcher for <see cref="SqlLikeExpression.NotProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="SqlLikeExpression.RightProp"/></param>
        /// <param name="EscapeSpecifierPropMatcher">Matcher for <see cref="SqlLikeExpression.EscapeSpecifierProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlLikeExpression"/> nodes.</returns>
        public virtual IMatcher CreateSqlLikeExpressionMatcher(IMatcher LeftPropMatcher, OptionMatcher NotPropMatcher, IMatcher RightPropMatcher, OptionMatcher EscapeSpecifierPropMatcher)
        {
               // NOT and the escape specifier are optional parts, while both operands are always
               // present.
               return new SqlLikeExpressionMatcher( LeftPropMatcher,  NotPropMatcher,  RightPropMatcher,  EscapeSpecifierPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlLikeRegexExpression"/> nodes.
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="SqlLikeRegexExpression.LeftProp"/></param>
        /// <param name="NotPropMatcher">Matcher for <see cref="SqlLikeRegexExpression.NotProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="SqlLikeRegexExpression.RightProp"/></param>
        /// <param name="RegexFlagPropMatcher">Matcher for <see cref="SqlLikeRegexExpression.RegexFlagProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlLikeRegexExpression"/> nodes.</returns>
        public virtual IMatcher CreateSqlLikeRegexExpressionMatcher(IMatcher LeftPropMatcher, OptionMatcher NotPropMatcher, IMatcher RightPropMatcher, OptionMatcher RegexFlagPropMatcher)
        {
               // The regex flag takes the place of the escape specifier that LIKE has and is
               // optional.
               return new SqlLikeRegexExpressionMatcher( LeftPropMatcher,  NotPropMatcher,  RightPropMatcher,  RegexFlagPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlMatchExpression"/> nodes.
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="SqlMatchExpression.LeftProp"/></param>
        /// <param name="UniquePropMatcher">Matcher for <see cref="SqlMatchExpression.UniqueProp"/></param>
        /// <param name="MatchOptionPropMatcher">Matcher for <see cref="SqlMatchExpression.MatchOptionProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="SqlMatchExpression.RightProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlMatchExpression"/> nodes.</returns>
        public virtual IMatcher CreateSqlMatchExpressionMatcher(IMatcher LeftPropMatcher, OptionMatcher UniquePropMatcher, OptionMatcher MatchOptionPropMatcher, IMatcher RightPropMatcher)
        {
               // UNIQUE and the match option are two independent optional parts between the
               // operands.
               return new SqlMatchExpressionMatcher( LeftPropMatcher,  UniquePropMatcher,  MatchOptionPropMatcher,  RightPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlMemberExpression"/> nodes.
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="SqlMemberExpression.LeftProp"/></param>
        /// <param name="NotPropMatcher">Matcher for <see cref="SqlMemberExpression.NotProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="SqlMemberExpression.RightProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlMemberExpression"/> nodes.</returns>
        public virtual IMatcher CreateSqlMemberExpressionMatcher(IMatcher LeftPropMatcher, OptionMatcher NotPropMatcher, IMatcher RightPropMatcher)
        {
               // NOT is optional; both sides are mandatory.
               return new SqlMemberExpressionMatcher( LeftPropMatcher,  NotPropMatcher,  RightPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlMultisetExcept"/> nodes.
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="SqlMultisetExcept.LeftProp"/></param>
        /// <param name="AllOrDistinctPropMatcher">Matcher for <see cref="SqlMultisetExcept.AllOrDistinctProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="SqlMultisetExcept.RightProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlMultisetExcept"/> nodes.</returns>
        public virtual IMatcher CreateSqlMultisetExceptMatcher(IMatcher LeftPropMatcher, OptionMatcher AllOrDistinctPropMatcher, IMatcher RightPropMatcher)
        {
               // ALL or DISTINCT is optional and sits between the operands.
               return new SqlMultisetExceptMatcher( LeftPropMatcher,  AllOrDistinctPropMatcher,  RightPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlMultisetIntersect"/> nodes.
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="SqlMultisetIntersect.LeftProp"/></param>
        /// <param name="AllOrDistinctPropMatcher">Matcher for <see cref="SqlMultisetIntersect.AllOrDistinctProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="SqlMultisetIntersect.RightProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlMultisetIntersect"/> nodes.</returns>
        public virtual IMatcher CreateSqlMultisetIntersectMatcher(IMatcher LeftPropMatcher, OptionMatcher AllOrDistinctPropMatcher, IMatcher RightPropMatcher)
        {
               // Same shape as the multiset EXCEPT matcher.
               return new SqlMultisetIntersectMatcher( LeftPropMatcher,  AllOrDistinctPropMatcher,  RightPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlMultisetUnion"/> nodes.
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="SqlMultisetUnion.LeftProp"/></param>
        /// <param name="AllOrDistinctPropMatcher">Matcher for <see cref="SqlMultisetUnion.AllOrDistinctProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="SqlMultisetUnion.RightProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlMultisetUnion"/> nodes.</returns>
        public virtual IMatcher CreateSqlMultisetUnionMatcher(IMatcher LeftPropMatcher, OptionMatcher AllOrDistinctPropMatcher, IMatcher RightPropMatcher)
        {
               // Same shape as the multiset EXCEPT matcher.
               return new SqlMultisetUnionMatcher( LeftPropMatcher,  AllOrDistinctPropMatcher,  RightPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlNormalizedExpression"/> nodes.
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="SqlNormalizedExpression.LeftProp"/></param>
        /// <param name="NotPropMatcher">Matcher for <see cref="SqlNormalizedExpression.NotProp"/></param>
        /// <param name="NormalFormPropMatcher">Matcher for <see cref="SqlNormalizedExpression.NormalFormProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlNormalizedExpression"/> nodes.</returns>
        public virtual IMatcher CreateSqlNormalizedExpressionMatcher(IMatcher LeftPropMatcher, OptionMatcher NotPropMatcher, OptionMatcher NormalFormPropMatcher)
        {
               // Both the NOT and the normal form are optional; only the tested expression is
               // mandatory.
               return new SqlNormalizedExpressionMatcher( LeftPropMatcher,  NotPropMatcher,  NormalFormPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlNullPredicate"/> nodes.
        /// </summary>
        /// <param name="RowValuePredicandPropMatcher">Matcher for <see cref="SqlNullPredicate.RowValuePredicandProp"/></param>
        /// <param name="NullPredicateOptionPropMatcher">Matcher for <see cref="SqlNullPredicate.NullPredicateOptionProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlNullPredicate"/> nodes.</returns>
        public virtual IMatcher CreateSqlNullPredicateMatcher(IMatcher RowValuePredicandPropMatcher, IMatcher NullPredicateOptionPropMatcher)
        {
               // The IS [NOT] NULL tail is its own node, matched by a plain matcher built with the
               // method below.
               return new SqlNullPredicateMatcher( RowValuePredicandPropMatcher,  NullPredicateOptionPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlNullPredicateIsNotNull"/> nodes.
        /// </summary>
        /// <param name="NotPropMatcher">Matcher for <see cref="SqlNullPredicateIsNotNull.NotProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlNullPredicateIsNotNull"/> nodes.</returns>
        public virtual IMatcher CreateSqlNullPredicateIsNotNullMatcher(OptionMatcher NotPropMatcher)
        {
               // The only part is the optional NOT, so one matcher covers both IS NULL and IS NOT
               // NULL depending on what the option matcher accepts.
               return new SqlNullPredicateIsNotNullMatcher( NotPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlOverlapsExpression"/> nodes.
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="SqlOverlapsExpression.LeftProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="SqlOverlapsExpression.RightProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlOverlapsExpression"/> nodes.</returns>
        public virtual IMatcher CreateSqlOverlapsExpressionMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
               // A plain binary form with no optional parts.
               return new SqlOverlapsExpressionMatcher( LeftPropMatcher,  RightPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlPeriodContainsExpression"/> nodes.
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="SqlPeriodContainsExpression.LeftProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="SqlPeriodContainsExpression.RightProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlPeriodContainsExpression"/> nodes.</returns>
        public virtual IMatcher CreateSqlPeriodContainsExpressionMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
               // A binary period form with no optional parts.
               return new SqlPeriodContainsExpressionMatcher( LeftPropMatcher,  RightPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlPeriodEqualsExpression"/> nodes.
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="SqlPeriodEqualsExpression.LeftProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="SqlPeriodEqualsExpression.RightProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlPeriodEqualsExpression"/> nodes.</returns>
        public virtual IMatcher CreateSqlPeriodEqualsExpressionMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
               // A binary period form with no optional parts.
               return new SqlPeriodEqualsExpressionMatcher( LeftPropMatcher,  RightPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlPeriodImPrecedesExpression"/> nodes.
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="SqlPeriodImPrecedesExpression.LeftProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="SqlPeriodImPrecedesExpression.RightProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlPeriodImPrecedesExpression"/> nodes.</returns>
        public virtual IMatcher CreateSqlPeriodImPrecedesExpressionMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
               // A binary period form with no optional parts.
               return new SqlPeriodImPrecedesExpressionMatcher( LeftPropMatcher,  RightPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlPeriodImSucceedsExpression"/> nodes.
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="SqlPeriodImSucceedsExpression.LeftProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="SqlPeriodImSucceedsExpression.RightProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlPeriodImSucceedsExpression"/> nodes.</returns>
        public virtual IMatcher CreateSqlPeriodImSucceedsExpressionMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
               // A binary period form with no optional parts.
               return new SqlPeriodImSucceedsExpressionMatcher( LeftPropMatcher,  RightPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlPeriodPrecedesExpression"/> nodes.
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="SqlPeriodPrecedesExpression.LeftProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="SqlPeriodPrecedesExpression.RightProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlPeriodPrecedesExpression"/> nodes.</returns>
        public virtual IMatcher CreateSqlPeriodPrecedesExpressionMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
               // A binary period form with no optional parts.
               return new SqlPeriodPrecedesExpressionMatcher( LeftPropMatcher,  RightPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlPeriodSucceedsExpression"/> nodes.
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="SqlPeriodSucceedsExpression.LeftProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="SqlPeriodSucceedsExpression.RightProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlPeriodSucceedsExpression"/> nodes.</returns>
        public virtual IMatcher CreateSqlPeriodSucceedsExpressionMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
               // A binary period form with no optional parts.
               return new SqlPeriodSucceedsExpressionMatcher( LeftPropMatcher,  RightPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlRegexFlag"/> nodes.
        /// </summary>
        /// <param name="OptionFlagPropMatcher">Matcher for <see cref="SqlRegexFlag.OptionFlagProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlRegexFlag"/> nodes.</returns>
        public virtual IMatcher CreateSqlRegexFlagMatcher(IMatcher OptionFlagPropMatcher)
        {
               // The flag is the only part.
               return new SqlRegexFlagMatcher( OptionFlagPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlRlike"/> nodes.
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="SqlRlike.LeftProp"/></param>
        /// <param name="NotPropMatcher">Matcher for <see cref="SqlRlike.NotProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="SqlRlike.RightProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlRlike"/> nodes.</returns>
        public virtual IMatcher CreateSqlRlikeMatcher(IMatcher LeftPropMatcher, OptionMatcher NotPropMatcher, IMatcher RightPropMatcher)
        {
               // NOT is optional; both operands are mandatory.
               return new SqlRlikeMatcher( LeftPropMatcher,  NotPropMatcher,  RightPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlSetExpression"/> nodes.
        /// </summary>
        /// <param name="ExprPropMatcher">Matcher for <see cref="SqlSetExpression.ExprProp"/></param>
        /// <param name="NotPropMatcher">Matcher for <see cref="SqlSetExpression.NotProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlSetExpression"/> nodes.</returns>
        public virtual IMatcher CreateSqlSetExpressionMatcher(IMatcher ExprPropMatcher, OptionMatcher NotPropMatcher)
        {
               // NOT follows the expression in the argument order.
               return new SqlSetExpressionMatcher( ExprPropMatcher,  NotPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlSimilarExpression"/> nodes.
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="SqlSimilarExpression.LeftProp"/></param>
        /// <param name="NotPropMatcher">Matcher for <see cref="SqlSimilarExpression.NotProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="SqlSimilarExpression.RightProp"/></param>
        /// <param name="EscapeSpecifierPropMatcher">Matcher for <see cref="SqlSimilarExpression.EscapeSpecifierProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlSimilarExpression"/> nodes.</returns>
        public virtual IMatcher CreateSqlSimilarExpressionMatcher(IMatcher LeftPropMatcher, OptionMatcher NotPropMatcher, IMatcher RightPropMatcher, OptionMatcher EscapeSpecifierPropMatcher)
        {
               // SIMILAR has the same shape as LIKE: two mandatory operands with optional NOT and
               // escape parts.
               return new SqlSimilarExpressionMatcher( LeftPropMatcher,  NotPropMatcher,  RightPropMatcher,  EscapeSpecifierPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlSubmultisetExpression"/> nodes.
        /// </summary>
        /// <param name="LeftPropMatcher">Matcher for <see cref="SqlSubmultisetExpression.LeftProp"/></param>
        /// <param name="NotPropMatcher">Matcher for <see cref="SqlSubmultisetExpression.NotProp"/></param>
        /// <param name="RightPropMatcher">Matcher for <see cref="SqlSubmultisetExpression.RightProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlSubmultisetExpression"/> nodes.</returns>
        public virtual IMatcher CreateSqlSubmultisetExpressionMatcher(IMatcher LeftPropMatcher, OptionMatcher NotPropMatcher, IMatcher RightPropMatcher)
        {
               // NOT is optional; both sides are mandatory.
               return new SqlSubmultisetExpressionMatcher( LeftPropMatcher,  NotPropMatcher,  RightPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlTypeExpression"/> nodes.
        /// </summary>
        /// <param name="ExprPropMatcher">Matcher for <see cref="SqlTypeExpression.ExprProp"/></param>
        /// <param name="NotPropMatcher">Matcher for <see cref="SqlTypeExpression.NotProp"/></param>
        /// <param name="TypeListPropMatcher">Matcher for <see cref="SqlTypeExpression.TypeListProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlTypeExpression"/> nodes.</returns>
        public virtual IMatcher CreateSqlTypeExpressionMatcher(IMatcher ExprPropMatcher, OptionMatcher NotPropMatcher, IMatcher TypeListPropMatcher)
        {
               // The type list is a node of its own, built with the method below.
               return new SqlTypeExpressionMatcher( ExprPropMatcher,  NotPropMatcher,  TypeListPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlTypeList"/> nodes.
        /// </summary>
        /// <param name="TypeListPropMatcher">Matcher for <see cref="SqlTypeList.TypeListProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlTypeList"/> nodes.</returns>
        public virtual IMatcher CreateSqlTypeListMatcher(ISeqMatcher<SqlTypeListItem> TypeListPropMatcher)
        {
               // Type list items are matched as an ordered sequence.
               return new SqlTypeListMatcher( TypeListPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlTypeListItem"/> nodes.
        /// </summary>
        /// <param name="OnlyPropMatcher">Matcher for <see cref="SqlTypeListItem.OnlyProp"/></param>
        /// <param name="UserDefinedTypeNamePropMatcher">Matcher for <see cref="SqlTypeListItem.UserDefinedTypeNameProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlTypeListItem"/> nodes.</returns>
        public virtual IMatcher CreateSqlTypeListItemMatcher(OptionMatcher OnlyPropMatcher, IMatcher UserDefinedTypeNamePropMatcher)
        {
               // ONLY is optional for each item, and the type name is mandatory.
               return new SqlTypeListItemMatcher( OnlyPropMatcher,  UserDefinedTypeNamePropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlUniquePredicate"/> nodes.
        /// </summary>
        /// <param name="TableSubqueryPropMatcher">Matcher for <see cref="SqlUniquePredicate.TableSubqueryProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlUniquePredicate"/> nodes.</returns>
        public virtual IMatcher CreateSqlUniquePredicateMatcher(IMatcher TableSubqueryPropMatcher)
        {
               // The subquery is the only part.
               return new SqlUniquePredicateMatcher( TableSubqueryPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlConditionHandlerValue"/> nodes.
        /// </summary>
        /// <param name="ConditionValuePropMatcher">Matcher for <see cref="SqlConditionHandlerValue.ConditionValueProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlConditionHandlerValue"/> nodes.</returns>
        public virtual IMatcher CreateSqlConditionHandlerValueMatcher(IMatcher ConditionValuePropMatcher)
        {
               // The condition value is the only part.
               return new SqlConditionHandlerValueMatcher( ConditionValuePropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlContinueOrExitWithHandler"/> nodes.
        /// </summary>
        /// <param name="ContinueOrExitPropMatcher">Matcher for <see cref="SqlContinueOrExitWithHandler.ContinueOrExitProp"/></param>
        /// <param name="HandlerPropMatcher">Matcher for <see cref="SqlContinueOrExitWithHandler.HandlerProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlContinueOrExitWithHandler"/> nodes.</returns>
        public virtual IMatcher CreateSqlContinueOrExitWithHandlerMatcher(IMatcher ContinueOrExitPropMatcher, OptionMatcher HandlerPropMatcher)
        {
               // The handler is optional, while CONTINUE or EXIT is mandatory.
               return new SqlContinueOrExitWithHandlerMatcher( ContinueOrExitPropMatcher,  HandlerPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlErrorStateCondition"/> nodes.
        /// </summary>
        /// <param name="SqlStatePropMatcher">Matcher for <see cref="SqlErrorStateCondition.SqlStateProp"/></param>
        /// <param name="ValuePropMatcher">Matcher for <see cref="SqlErrorStateCondition.ValueProp"/></param>
        /// <param name="StateCodePropMatcher">Matcher for <see cref="SqlErrorStateCondition.StateCodeProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlErrorStateCondition"/> nodes.</returns>
        public virtual IMatcher CreateSqlErrorStateConditionMatcher(OptionMatcher SqlStatePropMatcher, OptionMatcher ValuePropMatcher, IMatcher StateCodePropMatcher)
        {
               // Only the state code is mandatory; SQLSTATE and VALUE are optional keyword parts.
               return new SqlErrorStateConditionMatcher( SqlStatePropMatcher,  ValuePropMatcher,  StateCodePropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlExceptionHandler"/> nodes.
        /// </summary>
        /// <param name="WhenPropMatcher">Matcher for <see cref="SqlExceptionHandler.WhenProp"/></param>
        /// <param name="ConditionPropMatcher">Matcher for <see cref="SqlExceptionHandler.ConditionProp"/></param>
        /// <param name="ThenPropMatcher">Matcher for <see cref="SqlExceptionHandler.ThenProp"/></param>
        /// <param name="StatementsPropMatcher">Matcher for <see cref="SqlExceptionHandler.StatementsProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlExceptionHandler"/> nodes.</returns>
        public virtual IMatcher CreateSqlExceptionHandlerMatcher(OptionMatcher WhenPropMatcher, ISeqMatcher<SqlExceptionCondition> ConditionPropMatcher, OptionMatcher ThenPropMatcher, ISeqMatcher<ISqlStatement> StatementsPropMatcher)
        {
               // Conditions and statements are each matched as ordered sequences, and WHEN and
               // THEN are optional keyword parts; the arguments go to the constructor in the same
               // order as the node's parts.
               return new SqlExceptionHandlerMatcher( WhenPropMatcher,  ConditionPropMatcher,  ThenPropMatcher,  StatementsPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlExceptionHandlerSection"/> nodes.
        /// </summary>
        /// <param name="DeclareOrExceptionPropMatcher">Matcher for <see cref="SqlExceptionHandlerSection.DeclareOrExceptionProp"/></param>
        /// <param name="ExceptionActionHandlerPropMatcher">Matcher for <see cref="SqlExceptionHandlerSection.ExceptionActionHandlerProp"/></param>
        /// <param name="ForPropMatcher">Matcher for <see cref="SqlExceptionHandlerSection.ForProp"/></param>
        /// <param name="ExceptionHandlersPropMatcher">Matcher for <see cref="SqlExceptionHandlerSection.ExceptionHandlersProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlExceptionHandlerSection"/> nodes.</returns>
        public virtual IMatcher CreateSqlExceptionHandlerSectionMatcher(IMatcher DeclareOrExceptionPropMatcher, OptionMatcher ExceptionActionHandlerPropMatcher, OptionMatcher ForPropMatcher, ISeqMatcher<SqlExceptionHandler> ExceptionHandlersPropMatcher)
        {
               // The handler list is a sequence matcher of SqlExceptionHandler, while the
               // DECLARE-or-EXCEPTION keyword, the action handler and FOR are single parts; only
               // the keyword part is mandatory, the other two are optional.
               return new SqlExceptionHandlerSectionMatcher( DeclareOrExceptionPropMatcher,  ExceptionActionHandlerPropMatcher,  ForPropMatcher,  ExceptionHandlersPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlExceptionNotFound"/> nodes.
        /// </summary>
        /// <returns>a matcher that compares <see cref="SqlExceptionNotFound"/> nodes.</returns>
        public virtual IMatcher CreateSqlExceptionNotFoundMatcher()
        {
               // This node has no parts, so its matcher takes no arguments.
               return new SqlExceptionNotFoundMatcher();
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlExceptionOrSequence"/> nodes.
        /// </summary>
        /// <param name="ExceptionPropMatcher">Matcher for <see cref="SqlExceptionOrSequence.ExceptionProp"/></param>
        /// <param name="AdditionalExceptionsPropMatcher">Matcher for <see cref="SqlExceptionOrSequence.AdditionalExceptionsProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlExceptionOrSequence"/> nodes.</returns>
        public virtual IMatcher CreateSqlExceptionOrSequenceMatcher(IMatcher ExceptionPropMatcher, ISeqMatcher<SqlOrException> AdditionalExceptionsPropMatcher)
        {
               // The first exception is matched by a plain matcher and the ones after it by a
               // sequence matcher of SqlOrException, so a pattern for "A OR B OR C" puts A in
               // ExceptionPropMatcher and B and C, in that order, in
               // AdditionalExceptionsPropMatcher.
               return new SqlExceptionOrSequenceMatcher( ExceptionPropMatcher,  AdditionalExceptionsPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlOrException"/> nodes.
        /// </summary>
        /// <param name="ExceptionPropMatcher">Matcher for <see cref="SqlOrException.ExceptionProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlOrException"/> nodes.</returns>
        public virtual IMatcher CreateSqlOrExceptionMatcher(IMatcher ExceptionPropMatcher)
        {
               // Used for each element of the additional-exceptions sequence above.
               return new SqlOrExceptionMatcher( ExceptionPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlScalarSubqueryUnionScalarSubquery"/> nodes.
        /// </summary>
        /// <param name="Subquery1PropMatcher">Matcher for <see cref="SqlScalarSubqueryUnionScalarSubquery.Subquery1Prop"/></param>
        /// <param name="Subquery2PropMatcher">Matcher for <see cref="SqlScalarSubqueryUnionScalarSubquery.Subquery2Prop"/></param>
        /// <returns>a matcher that compares <see cref="SqlScalarSubqueryUnionScalarSubquery"/> nodes.</returns>
        public virtual IMatcher CreateSqlScalarSubqueryUnionScalarSubqueryMatcher(IMatcher Subquery1PropMatcher, IMatcher Subquery2PropMatcher)
        {
               // Both subqueries are mandatory and kept in source order.
               return new SqlScalarSubqueryUnionScalarSubqueryMatcher( Subquery1PropMatcher,  Subquery2PropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlRaise"/> nodes.
        /// </summary>
        /// <param name="OptionsPropMatcher">Matcher for <see cref="SqlRaise.OptionsProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlRaise"/> nodes.</returns>
        public virtual IMatcher CreateSqlRaiseMatcher(ISeqMatcher<ISqlRaiseOption> OptionsPropMatcher)
        {
               // Raise options are matched as an ordered sequence.
               return new SqlRaiseMatcher( OptionsPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlAbsoluteReference"/> nodes.
        /// </summary>
        /// <returns>a matcher that compares <see cref="SqlAbsoluteReference"/> nodes.</returns>
        public virtual IMatcher CreateSqlAbsoluteReferenceMatcher()
        {
               // There are no parts to match.
               return new SqlAbsoluteReferenceMatcher();
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlRelativeReference"/> nodes.
        /// </summary>
        /// <returns>a matcher that compares <see cref="SqlRelativeReference"/> nodes.</returns>
        public virtual IMatcher CreateSqlRelativeReferenceMatcher()
        {
               // There are no parts to match.
               return new SqlRelativeReferenceMatcher();
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlRowValueConstructorPredicandBooleanPredicand"/> nodes.
        /// </summary>
        /// <param name="BooleanPredicandPropMatcher">Matcher for <see cref="SqlRowValueConstructorPredicandBooleanPredicand.BooleanPredicandProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlRowValueConstructorPredicandBooleanPredicand"/> nodes.</returns>
        public virtual IMatcher CreateSqlRowValueConstructorPredicandBooleanPredicandMatcher(IMatcher BooleanPredicandPropMatcher)
        {
               // A single wrapped part.
               return new SqlRowValueConstructorPredicandBooleanPredicandMatcher( BooleanPredicandPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlRowValueConstructorPredicandExplicitRowValueConstructor"/> nodes.
        /// </summary>
        /// <param name="ExplicitRowValueConstructorPropMatcher">Matcher for <see cref="SqlRowValueConstructorPredicandExplicitRowValueConstructor.ExplicitRowValueConstructorProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlRowValueConstructorPredicandExplicitRowValueConstructor"/> nodes.</returns>
        public virtual IMatcher CreateSqlRowValueConstructorPredicandExplicitRowValueConstructorMatcher(IMatcher ExplicitRowValueConstructorPropMatcher)
        {
               // A single wrapped part.
               return new SqlRowValueConstructorPredicandExplicitRowValueConstructorMatcher( ExplicitRowValueConstructorPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlRowValueConstructorPredicandValueExpression"/> nodes.
        /// </summary>
        /// <param name="CommonValueExpressionPropMatcher">Matcher for <see cref="SqlRowValueConstructorPredicandValueExpression.CommonValueExpressionProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlRowValueConstructorPredicandValueExpression"/> nodes.</returns>
        public virtual IMatcher CreateSqlRowValueConstructorPredicandValueExpressionMatcher(IMatcher CommonValueExpressionPropMatcher)
        {
               // A single wrapped part.
               return new SqlRowValueConstructorPredicandValueExpressionMatcher( CommonValueExpressionPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlRowValuePredicandName"/> nodes.
        /// </summary>
        /// <param name="NamePropMatcher">Matcher for <see cref="SqlRowValuePredicandName.NameProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlRowValuePredicandName"/> nodes.</returns>
        public virtual IMatcher CreateSqlRowValuePredicandNameMatcher(IMatcher NamePropMatcher)
        {
               // A single wrapped part.
               return new SqlRowValuePredicandNameMatcher( NamePropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlRowValueExpressionSpecialCase"/> nodes.
        /// </summary>
        /// <param name="RowValueSpecialCasePropMatcher">Matcher for <see cref="SqlRowValueExpressionSpecialCase.RowValueSpecialCaseProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlRowValueExpressionSpecialCase"/> nodes.</returns>
        public virtual IMatcher CreateSqlRowValueExpressionSpecialCaseMatcher(IMatcher RowValueSpecialCasePropMatcher)
        {
               // This wraps a SqlRowValueSpecialCase, whose matcher is built further below.
               return new SqlRowValueExpressionSpecialCaseMatcher( RowValueSpecialCasePropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlRowValuePredicandSpecialCase"/> nodes.
        /// </summary>
        /// <param name="RowValueSpecialCasePropMatcher">Matcher for <see cref="SqlRowValuePredicandSpecialCase.RowValueSpecialCaseProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlRowValuePredicandSpecialCase"/> nodes.</returns>
        public virtual IMatcher CreateSqlRowValuePredicandSpecialCaseMatcher(IMatcher RowValueSpecialCasePropMatcher)
        {
               // This wraps the same special-case node as the row value expression form.
               return new SqlRowValuePredicandSpecialCaseMatcher( RowValueSpecialCasePropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlRowValueSpecialCase"/> nodes.
        /// </summary>
        /// <param name="NonParenthesizedValueExpressionPrimaryPropMatcher">Matcher for <see cref="SqlRowValueSpecialCase.NonParenthesizedValueExpressionPrimaryProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlRowValueSpecialCase"/> nodes.</returns>
        public virtual IMatcher CreateSqlRowValueSpecialCaseMatcher(IMatcher NonParenthesizedValueExpressionPrimaryPropMatcher)
        {
               // A single wrapped part.
               return new SqlRowValueSpecialCaseMatcher( NonParenthesizedValueExpressionPrimaryPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlExcept"/> nodes.
        /// </summary>
        /// <param name="QuantifierPropMatcher">Matcher for <see cref="SqlExcept.QuantifierProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlExcept"/> nodes.</returns>
        public virtual IMatcher CreateSqlExceptMatcher(OptionMatcher QuantifierPropMatcher)
        {
               // Set operators carry only their optional quantifier; the operand queries are not
               // part of this node.
               return new SqlExceptMatcher( QuantifierPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlIntersect"/> nodes.
        /// </summary>
        /// <param name="QuantifierPropMatcher">Matcher for <see cref="SqlIntersect.QuantifierProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlIntersect"/> nodes.</returns>
        public virtual IMatcher CreateSqlIntersectMatcher(OptionMatcher QuantifierPropMatcher)
        {
               // Only the optional quantifier is matched.
               return new SqlIntersectMatcher( QuantifierPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlMinusSet"/> nodes.
        /// </summary>
        /// <param name="QuantifierPropMatcher">Matcher for <see cref="SqlMinusSet.QuantifierProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlMinusSet"/> nodes.</returns>
        public virtual IMatcher CreateSqlMinusSetMatcher(OptionMatcher QuantifierPropMatcher)
        {
               // Only the optional quantifier is matched.
               return new SqlMinusSetMatcher( QuantifierPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlUnion"/> nodes.
        /// </summary>
        /// <param name="QuantifierPropMatcher">Matcher for <see cref="SqlUnion.QuantifierProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlUnion"/> nodes.</returns>
        public virtual IMatcher CreateSqlUnionMatcher(OptionMatcher QuantifierPropMatcher)
        {
               // Only the optional quantifier is matched.
               return new SqlUnionMatcher( QuantifierPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlLimitClause"/> nodes.
        /// </summary>
        /// <param name="OffsetWithinPropMatcher">Matcher for <see cref="SqlLimitClause.OffsetWithinProp"/></param>
        /// <param name="LimitValuePropMatcher">Matcher for <see cref="SqlLimitClause.LimitValueProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlLimitClause"/> nodes.</returns>
        public virtual IMatcher CreateSqlLimitClauseMatcher(OptionMatcher OffsetWithinPropMatcher, IMatcher LimitValuePropMatcher)
        {
               // The offset part is optional and comes before the limit value, matching the order
               // of the node's parts.
               return new SqlLimitClauseMatcher( OffsetWithinPropMatcher,  LimitValuePropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlNestedQuery"/> nodes.
        /// </summary>
        /// <param name="SelectPropMatcher">Matcher for <see cref="SqlNestedQuery.SelectProp"/></param>
        /// <param name="OrderByPropMatcher">Matcher for <see cref="SqlNestedQuery.OrderByProp"/></param>
        /// <param name="ResultOffsetPropMatcher">Matcher for <see cref="SqlNestedQuery.ResultOffsetProp"/></param>
        /// <param name="FetchFirstClausePropMatcher">Matcher for <see cref="SqlNestedQuery.FetchFirstClauseProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlNestedQuery"/> nodes.</returns>
        public virtual IMatcher CreateSqlNestedQueryMatcher(IMatcher SelectPropMatcher, OptionMatcher OrderByPropMatcher, OptionMatcher ResultOffsetPropMatcher, OptionMatcher FetchFirstClausePropMatcher)
        {
               // This has the same shape as the SqlSelect matcher, with the selected query in
               // place of the body and three optional trailing clauses.
               return new SqlNestedQueryMatcher( SelectPropMatcher,  OrderByPropMatcher,  ResultOffsetPropMatcher,  FetchFirstClausePropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlOffsetWithinLimitClause"/> nodes.
        /// </summary>
        /// <param name="OffsetValuePropMatcher">Matcher for <see cref="SqlOffsetWithinLimitClause.OffsetValueProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlOffsetWithinLimitClause"/> nodes.</returns>
        public virtual IMatcher CreateSqlOffsetWithinLimitClauseMatcher(IMatcher OffsetValuePropMatcher)
        {
               // The offset value is the only part.
               return new SqlOffsetWithinLimitClauseMatcher( OffsetValuePropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlOrderBy"/> nodes.
        /// </summary>
        /// <param name="ColumnsPropMatcher">Matcher for <see cref="SqlOrderBy.ColumnsProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlOrderBy"/> nodes.</returns>
        public virtual IMatcher CreateSqlOrderByMatcher(ISeqMatcher<SqlOrderByValue> ColumnsPropMatcher)
        {
               // ORDER BY columns are matched as an ordered sequence.
               return new SqlOrderByMatcher( ColumnsPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlOrderDirection"/> nodes.
        /// </summary>
        /// <param name="ExprPropMatcher">Matcher for <see cref="SqlOrderDirection.ExprProp"/></param>
        /// <param name="DirecPropMatcher">Matcher for <see cref="SqlOrderDirection.DirecProp"/></param>
        /// <param name="NullsDirecPropMatcher">Matcher for <see cref="SqlOrderDirection.NullsDirecProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlOrderDirection"/> nodes.</returns>
        public virtual IMatcher CreateSqlOrderDirectionMatcher(IMatcher ExprPropMatcher, OptionMatcher DirecPropMatcher, OptionMatcher NullsDirecPropMatcher)
        {
               // The sort direction and the NULLS direction are both optional.
               return new SqlOrderDirectionMatcher( ExprPropMatcher,  DirecPropMatcher,  NullsDirecPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlQualify"/> nodes.
        /// </summary>
        /// <param name="BooleanExpressionPropMatcher">Matcher for <see cref="SqlQualify.BooleanExpressionProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlQualify"/> nodes.</returns>
        public virtual IMatcher CreateSqlQualifyMatcher(IMatcher BooleanExpressionPropMatcher)
        {
               // The boolean expression is the only part.
               return new SqlQualifyMatcher( BooleanExpressionPropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlSelect"/> nodes.
        /// </summary>
        /// <param name="SelectBodyPropMatcher">Matcher for <see cref="SqlSelect.SelectBodyProp"/></param>
        /// <param name="OrderByPropMatcher">Matcher for <see cref="SqlSelect.OrderByProp"/></param>
        /// <param name="ResultOffsetPropMatcher">Matcher for <see cref="SqlSelect.ResultOffsetProp"/></param>
        /// <param name="FetchFirstClausePropMatcher">Matcher for <see cref="SqlSelect.FetchFirstClauseProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlSelect"/> nodes.</returns>
        public virtual IMatcher CreateSqlSelectMatcher(IMatcher SelectBodyPropMatcher, OptionMatcher OrderByPropMatcher, OptionMatcher ResultOffsetPropMatcher, OptionMatcher FetchFirstClausePropMatcher)
        {
               // Only the body is mandatory here; ORDER BY, result offset and FETCH FIRST are
               // optional parts, passed in the same order as SqlNestedQuery uses.
               return new SqlSelectMatcher( SelectBodyPropMatcher,  OrderByPropMatcher,  ResultOffsetPropMatcher,  FetchFirstClausePropMatcher);
        }
        /// <summary>
        /// Creates a matcher that compares <see cref="SqlSelectBody"/> nodes.
        /// </summary>
        /// <param name="StartOptionsPropMatcher">Matcher for <see cref="SqlSelectBody.StartOptionsProp"/></param>
        /// <param name="ColumnsPropMatcher">Matcher for <see cref="SqlSelectBody.ColumnsProp"/></param>
        /// <param name="SelectBodyClausesPropMatcher">Matcher for <see cref="SqlSelectBody.SelectBodyClausesProp"/></param>
        /// <returns>a matcher that compares <see cref="SqlSelectBody"/> nodes.</returns>
        public virtual IMatcher CreateSqlSelectBodyMatcher(ISeqMatcher<ISqlSelectBodyStartOption> StartOptionsPropMatcher, ISeqMatcher<SqlExpr> ColumnsPropMatcher, ISeqMatcher<SqlSelectBodyClause> SelectBodyClausesPropMatcher)
        {
               // All three parts of a select body are sequences: start options, the column
               // expressions and the body clauses, each matched in order.
               return new SqlSelectBodyMatcher( StartOptionsPropMatcher,  ColumnsPropMatcher,  SelectBodyClausesPropMatcher);
        }
    }
}
