/*
 * Builds tree-pattern matchers for the DsBasicExpr node kinds, with one factory method per kind.
 * Each method passes its property matchers unchanged to the matching MatcherProcessor class.
 * Properties that hold lists of expressions take an ISeqMatcher over DsBasicExprExpression: Prog's
 * Exprs, Call's Args, and the Indices of DynArrayAccess and SubstringAccess. NullPredicate's Not
 * takes an OptionMatcher, and every other property takes a plain IMatcher. The factory keeps no
 * state, so its methods can be called in any order, and each call returns a new matcher.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.Ds.DsBasicExpr.AST.AMG {
	/// <summary>
	/// Every method is virtual, so a subclass can supply its own matcher for one node kind and
	/// inherit the rest. The parameter order of each method is the order its matcher constructor
	/// takes.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class ASTMatcherFactory {
		public virtual IMatcher CreateDsBasicExprProgMatcher(ISeqMatcher<DsBasicExprExpression> ExprsPropMatcher) {
				return new MatcherProcessor.DsBasicExprProgMatcher(ExprsPropMatcher);
			}

		public virtual IMatcher CreateDsBasicExprAtVariableMatcher(IMatcher NamePropMatcher) {
				return new MatcherProcessor.DsBasicExprAtVariableMatcher(NamePropMatcher);
			}

		public virtual IMatcher CreateDsBasicExprBinaryExprMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher) {
				return new MatcherProcessor.DsBasicExprBinaryExprMatcher(LeftPropMatcher, RightPropMatcher);
			}

		public virtual IMatcher CreateDsBasicExprCallMatcher(IMatcher FunctionNamePropMatcher, ISeqMatcher<DsBasicExprExpression> ArgsPropMatcher) {
				return new MatcherProcessor.DsBasicExprCallMatcher(FunctionNamePropMatcher, ArgsPropMatcher);
			}

		public virtual IMatcher CreateDsBasicExprDynArrayAccessMatcher(IMatcher ArrayPropMatcher, ISeqMatcher<DsBasicExprExpression> IndicesPropMatcher) {
				return new MatcherProcessor.DsBasicExprDynArrayAccessMatcher(ArrayPropMatcher, IndicesPropMatcher);
			}

		public virtual IMatcher CreateDsBasicExprIdentRefMatcher(IMatcher IdPropMatcher) {
				return new MatcherProcessor.DsBasicExprIdentRefMatcher(IdPropMatcher);
			}

		/// <summary>
		/// IfExpression is the only kind here that takes three property matchers: condition,
		/// then-branch and else-branch, in that order.
		/// </summary>
		public virtual IMatcher CreateDsBasicExprIfExpressionMatcher(IMatcher ConditionPropMatcher, IMatcher ThenExprPropMatcher, IMatcher ElseExprPropMatcher) {
				return new MatcherProcessor.DsBasicExprIfExpressionMatcher(ConditionPropMatcher, ThenExprPropMatcher, ElseExprPropMatcher);
			}

		public virtual IMatcher CreateDsBasicExprKeywordBinaryExprMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher) {
				return new MatcherProcessor.DsBasicExprKeywordBinaryExprMatcher(LeftPropMatcher, RightPropMatcher);
			}

		public virtual IMatcher CreateDsBasicExprLiteralExprMatcher(IMatcher ValuePropMatcher) {
				return new MatcherProcessor.DsBasicExprLiteralExprMatcher(ValuePropMatcher);
			}

		public virtual IMatcher CreateDsBasicExprMatchExprMatcher(IMatcher LeftPropMatcher, IMatcher PatternPropMatcher) {
				return new MatcherProcessor.DsBasicExprMatchExprMatcher(LeftPropMatcher, PatternPropMatcher);
			}

		public virtual IMatcher CreateDsBasicExprNestedExprMatcher(IMatcher ExprPropMatcher) {
				return new MatcherProcessor.DsBasicExprNestedExprMatcher(ExprPropMatcher);
			}

		public virtual IMatcher CreateDsBasicExprNotMatcher(IMatcher ExprPropMatcher) {
				return new MatcherProcessor.DsBasicExprNotMatcher(ExprPropMatcher);
			}

		/// <summary>
		/// Not is the only property in this factory that takes an OptionMatcher rather than an
		/// IMatcher or a sequence matcher.
		/// </summary>
		public virtual IMatcher CreateDsBasicExprNullPredicateMatcher(IMatcher ExprPropMatcher, OptionMatcher NotPropMatcher) {
				return new MatcherProcessor.DsBasicExprNullPredicateMatcher(ExprPropMatcher, NotPropMatcher);
			}

		public virtual IMatcher CreateDsBasicExprSubstringAccessMatcher(IMatcher StrPropMatcher, ISeqMatcher<DsBasicExprExpression> IndicesPropMatcher) {
				return new MatcherProcessor.DsBasicExprSubstringAccessMatcher(StrPropMatcher, IndicesPropMatcher);
			}

		public virtual IMatcher CreateDsBasicExprUnaryExprMatcher(IMatcher ExprPropMatcher) {
				return new MatcherProcessor.DsBasicExprUnaryExprMatcher(ExprPropMatcher);
			}
	}
}
