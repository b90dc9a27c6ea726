/*
 * Matchers for JavaScript syntax-tree node kinds. Each one holds one sub-matcher per node property
 * and tests a node against them in up to three ways. Match is a single all-or-nothing check: it
 * tests the node's type, then each property in a fixed order, stops at the first failure and
 * combines the successful results. MultiMatchCompound lists every way the node can match by
 * nesting one loop per property. Each loop passes the running match result on to the next property
 * and yields one result per complete combination. GenerateMatchinePattern writes the same
 * structure as pattern text, and optional properties use an OptionMatcher whose Specified flag
 * must agree with whether the node has that value.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Zenletia.JavaScript.AST.AMG { 
	public abstract partial class MatcherProcessor : BaseMatcherProcessor 
	{
		public partial class JSIfMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Backtracking search over Condition, then Then, then Else. Every Condition result
			/// starts the Then matcher, and every Then result starts the Else step, so the number
			/// of yields is the product of each level's alternatives. For example, two Condition
			/// results, each giving one Then result and one Else result, yield two results. A node
			/// of another type yields nothing.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// Starts from the caller's bindings and is overwritten at each level. A nested
				// call has already received the value that was current when it was started, so
				// later overwrites do not reach enumerations that are already running.
				IMatchResult currentResult = currBs;
				if(compound is JSIf) {
					var c = ((JSIf)compound);
					foreach( var ConditionMatchResult in this.ConditionPropMatcher.MultiMatchCompound(c.Condition, currentResult, ctxt)){
						currentResult = ConditionMatchResult;
					foreach( var ThenMatchResult in this.ThenPropMatcher.MultiMatchCompound(c.Then, currentResult, ctxt)){
						currentResult = ThenMatchResult;
						IEnumerable<IMatchResult> ElsepropMatchResult;
						// If the node has an Else and the pattern specifies one, matching is
						// delegated. If both are absent, the current result passes through as the
						// only alternative, and any other mix ends the whole enumeration. The
						// mismatch test depends only on the node and the matcher, so it fires on
						// the first Then result, before anything has been yielded.
						if (c.Else.HasValue && this.ElsePropMatcher.Specified)
							ElsepropMatchResult = ElsePropMatcher.Matcher.MultiMatchCompound(c.Else.Value, currentResult, ctxt);
						else if (!c.Else.HasValue && !this.ElsePropMatcher.Specified)
							ElsepropMatchResult = (new[] { currentResult, });
						else
							yield break;
					foreach( var ElseMatchResult in ElsepropMatchResult){
						currentResult = ElseMatchResult;
						yield return currentResult;
					}
					}
					}
				}
			}

			/// <summary>
			/// With sub-patterns C, T and E the output is (JSIf _: ((@`_.Condition`
			/// :C)&amp;(@`_.Then` :T)&amp;(@`_.Else` :E))). The Else clause is written whether or
			/// not the option matcher is Specified; its text comes from OptionMatcher.
			/// </summary>
			public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSIf _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Condition` :");
				this.ConditionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Then` :");
				this.ThenPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Else` :");
				this.ElsePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class JSElseMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matcher applied to the Stat compound of a JSElse node.
			/// </summary>
			private IMatcher StatPropMatcher;

			public JSElseMatcher(IMatcher StatPropMatcher)
			{
				this.StatPropMatcher = StatPropMatcher;
			}

			/// <summary>
			/// A node of another type gets MatchResult.Fail. Otherwise a failing Stat result is
			/// returned unchanged, so the caller sees the property's own failure rather than a
			/// generic one.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is JSElse) {
					var c = ((JSElse)compound);
					// Success seed that each property's result is combined into in turn.
					IMatchResult l_ = new MatchResult(true);
					IMatchResult tmpResult_ = StatPropMatcher.MatchCompound(c.Stat);
					if (!tmpResult_.Success) {
						return tmpResult_;
					}
					l_ = l_.Combine(tmpResult_);
					return l_;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Yields one result per way the Stat matcher can match, each built on currBs. Nothing
			/// is yielded for other node types or when Stat has no alternatives.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is JSElse) {
					var c = ((JSElse)compound);
					foreach( var StatMatchResult in this.StatPropMatcher.MultiMatchCompound(c.Stat, currentResult, ctxt)){
						currentResult = StatMatchResult;
						yield return currentResult;
					}
				}
			}

			/// <summary>
			/// For a Stat pattern S this writes (JSElse _: ((@`_.Stat` :S))). The three closing
			/// parentheses close the property clause, the property group and the node group, in
			/// that order.
			/// </summary>
			public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSElse _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Stat` :");
				this.StatPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class JSLabeledStatMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Label is an atom, so it goes through MatchAtom and MultiMatchAtom, while Stat goes
			/// through the compound methods.
			/// </summary>
			private IMatcher LabelPropMatcher;
			private IMatcher StatPropMatcher;

			public JSLabeledStatMatcher(IMatcher LabelPropMatcher, IMatcher StatPropMatcher)
			{
				this.LabelPropMatcher = LabelPropMatcher;
				this.StatPropMatcher = StatPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				// Label is tested before Stat. If the label fails, Stat is never examined and the
				// label's failure result is what the caller receives.
				if (compound is JSLabeledStat) {
					var c = ((JSLabeledStat)compound);
					IMatchResult l_ = new MatchResult(true);
					IMatchResult tmpResult_ = LabelPropMatcher.MatchAtom(c.Label);
					if (!tmpResult_.Success) {
						return tmpResult_;
					}
					l_ = l_.Combine(tmpResult_);
					tmpResult_ = StatPropMatcher.MatchCompound(c.Stat);
					if (!tmpResult_.Success) {
						return tmpResult_;
					}
					l_ = l_.Combine(tmpResult_);
					return l_;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Every Label alternative is extended by every Stat alternative started from it. If
			/// either matcher yields nothing, so does this method.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is JSLabeledStat) {
					var c = ((JSLabeledStat)compound);
					foreach( var LabelMatchResult in this.LabelPropMatcher.MultiMatchAtom(c.Label, currentResult, ctxt)){
						currentResult = LabelMatchResult;
					foreach( var StatMatchResult in this.StatPropMatcher.MultiMatchCompound(c.Stat, currentResult, ctxt)){
						currentResult = StatMatchResult;
						yield return currentResult;
					}
					}
				}
			}

			/// <summary>
			/// Two clauses joined by '&amp;': (JSLabeledStat _: ((@`_.Label` :L)&amp;(@`_.Stat`
			/// :S))).
			/// </summary>
			public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSLabeledStat _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Label` :");
				this.LabelPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Stat` :");
				this.StatPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class JSMethodMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Static, Async and Semicolon are optional properties. Each OptionMatcher carries a
			/// Specified flag and, when specified, the inner Matcher used on the atom value.
			/// </summary>
			private OptionMatcher StaticPropMatcher;
			private OptionMatcher AsyncPropMatcher;
			private IMatcher NamePropMatcher;
			private IMatcher ParamsPropMatcher;
			private IMatcher BodyPropMatcher;
			private OptionMatcher SemicolonPropMatcher;

			/// <summary>
			/// Sub-matchers are stored as given. Matching and pattern output both use the property
			/// order Static, Async, Name, Params, Body, Semicolon.
			/// </summary>
			public JSMethodMatcher(OptionMatcher StaticPropMatcher, OptionMatcher AsyncPropMatcher, IMatcher NamePropMatcher, IMatcher ParamsPropMatcher, IMatcher BodyPropMatcher, OptionMatcher SemicolonPropMatcher)
			{
				this.StaticPropMatcher = StaticPropMatcher;
				this.AsyncPropMatcher = AsyncPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.ParamsPropMatcher = ParamsPropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
				this.SemicolonPropMatcher = SemicolonPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is JSMethod) {
					var c = ((JSMethod)compound);
					IMatchResult l_ = new MatchResult(true);
					// Optional-atom rule: whether the node has the value must equal Specified.
					// Present and specified delegates to the inner matcher, and absent and
					// unspecified is a bare success. For example, a node marked Static against a
					// pattern without Static gets MatchResult.Fail here, and the match stops.
					IMatchResult tmpResult_ = c.Static.HasValue && this.StaticPropMatcher.Specified
						? this.StaticPropMatcher.Matcher.MatchAtom(c.Static.Value)
						: !c.Static.HasValue && !this.StaticPropMatcher.Specified
						? new MatchResult(true)
						: MatchResult.Fail;
					if (!tmpResult_.Success) {
						return tmpResult_;
					}
					l_ = l_.Combine(tmpResult_);
					tmpResult_ = c.Async.HasValue && this.AsyncPropMatcher.Specified
						? this.AsyncPropMatcher.Matcher.MatchAtom(c.Async.Value)
						: !c.Async.HasValue && !this.AsyncPropMatcher.Specified
						? new MatchResult(true)
						: MatchResult.Fail;
					if (!tmpResult_.Success) {
						return tmpResult_;
					}
					l_ = l_.Combine(tmpResult_);
					// Name is a required atom; Params and Body below are required compounds.
					tmpResult_ = this.NamePropMatcher.MatchAtom(c.Name);
					if (!tmpResult_.Success) {
						return tmpResult_;
					}
					l_ = l_.Combine(tmpResult_);
					tmpResult_ = ParamsPropMatcher.MatchCompound(c.Params);
					if (!tmpResult_.Success) {
						return tmpResult_;
					}
					l_ = l_.Combine(tmpResult_);
					tmpResult_ = BodyPropMatcher.MatchCompound(c.Body);
					if (!tmpResult_.Success) {
						return tmpResult_;
					}
					l_ = l_.Combine(tmpResult_);
					// Semicolon follows the same presence rule as Static and Async but is checked
					// last. A method that matches in every other respect still fails if only its
					// Semicolon presence differs.
					tmpResult_ = c.Semicolon.HasValue && this.SemicolonPropMatcher.Specified
						? this.SemicolonPropMatcher.Matcher.MatchAtom(c.Semicolon.Value)
						: !c.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified
						? new MatchResult(true)
						: MatchResult.Fail;
					if (!tmpResult_.Success) {
						return tmpResult_;
					}
					l_ = l_.Combine(tmpResult_);
					// The accumulated result holds every property's contribution, combined in
					// order from Static to Semicolon.
					return l_;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Six nested levels, one per property, in the same order as Match. Optional levels
			/// delegate, contribute one pass-through alternative, or end the enumeration. The
			/// Static check runs before any loop, so a Static mismatch yields nothing at all. Async
			/// and Semicolon mismatches are caught on their first pass, which also comes before any
			/// yield.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is JSMethod) {
					var c = ((JSMethod)compound);
					IEnumerable<IMatchResult> StaticpropMatchResult;
					if (c.Static.HasValue && this.StaticPropMatcher.Specified)
						StaticpropMatchResult = StaticPropMatcher.Matcher.MultiMatchAtom(c.Static.Value, currentResult, ctxt);
					else if (!c.Static.HasValue && !this.StaticPropMatcher.Specified)
						StaticpropMatchResult = (new[] { currentResult, });
					else
						yield break;
					foreach( var StaticMatchResult in StaticpropMatchResult){
						currentResult = StaticMatchResult;
						IEnumerable<IMatchResult> AsyncpropMatchResult;
						if (c.Async.HasValue && this.AsyncPropMatcher.Specified)
							AsyncpropMatchResult = AsyncPropMatcher.Matcher.MultiMatchAtom(c.Async.Value, currentResult, ctxt);
						else if (!c.Async.HasValue && !this.AsyncPropMatcher.Specified)
							AsyncpropMatchResult = (new[] { currentResult, });
						else
							yield break;
					foreach( var AsyncMatchResult in AsyncpropMatchResult){
						currentResult = AsyncMatchResult;
					// Name is reached only after both optional modifiers have produced an
					// alternative. Each later call is started from the result of the loop that
					// encloses it.
					foreach( var NameMatchResult in this.NamePropMatcher.MultiMatchAtom(c.Name, currentResult, ctxt)){
						currentResult = NameMatchResult;
					foreach( var ParamsMatchResult in this.ParamsPropMatcher.MultiMatchCompound(c.Params, currentResult, ctxt)){
						currentResult = ParamsMatchResult;
					foreach( var BodyMatchResult in this.BodyPropMatcher.MultiMatchCompound(c.Body, currentResult, ctxt)){
						currentResult = BodyMatchResult;
						IEnumerable<IMatchResult> SemicolonpropMatchResult;
						if (c.Semicolon.HasValue && this.SemicolonPropMatcher.Specified)
							SemicolonpropMatchResult = SemicolonPropMatcher.Matcher.MultiMatchAtom(c.Semicolon.Value, currentResult, ctxt);
						else if (!c.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified)
							SemicolonpropMatchResult = (new[] { currentResult, });
						else
							yield break;
					foreach( var SemicolonMatchResult in SemicolonpropMatchResult){
						currentResult = SemicolonMatchResult;
						yield return currentResult;
					}
					}
					}
					}
					}
					}
				}
			}

			/// <summary>
			/// Writes all six clauses in matching order, including the three optional ones.
			/// </summary>
			public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSMethod _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Static` :");
				this.StaticPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Async` :");
				this.AsyncPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				this.NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Params` :");
				this.ParamsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Body` :");
				this.BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Semicolon` :");
				this.SemicolonPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class JSNameValuePropertyAssignmentMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// PropertyName is matched as an atom and Value as a compound.
			/// </summary>
			private IMatcher PropertyNamePropMatcher;
			private IMatcher ValuePropMatcher;

			public JSNameValuePropertyAssignmentMatcher(IMatcher PropertyNamePropMatcher, IMatcher ValuePropMatcher)
			{
				this.PropertyNamePropMatcher = PropertyNamePropMatcher;
				this.ValuePropMatcher = ValuePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				// A wrong PropertyName returns its own failure without Value being tested, so a
				// test of the returned result sees only the first failing property.
				if (compound is JSNameValuePropertyAssignment) {
					var c = ((JSNameValuePropertyAssignment)compound);
					IMatchResult l_ = new MatchResult(true);
					IMatchResult tmpResult_ = PropertyNamePropMatcher.MatchAtom(c.PropertyName);
					if (!tmpResult_.Success) {
						return tmpResult_;
					}
					l_ = l_.Combine(tmpResult_);
					tmpResult_ = ValuePropMatcher.MatchCompound(c.Value);
					if (!tmpResult_.Success) {
						return tmpResult_;
					}
					l_ = l_.Combine(tmpResult_);
					return l_;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Every Value alternative is started from the PropertyName alternative that encloses
			/// it. With two name results and three value results per name, six results are yielded.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is JSNameValuePropertyAssignment) {
					var c = ((JSNameValuePropertyAssignment)compound);
					foreach( var PropertyNameMatchResult in this.PropertyNamePropMatcher.MultiMatchAtom(c.PropertyName, currentResult, ctxt)){
						currentResult = PropertyNameMatchResult;
					foreach( var ValueMatchResult in this.ValuePropMatcher.MultiMatchCompound(c.Value, currentResult, ctxt)){
						currentResult = ValueMatchResult;
						yield return currentResult;
					}
					}
				}
			}

			/// <summary>
			/// Produces (JSNameValuePropertyAssignment _: ((@`_.PropertyName` :N)&amp;(@`_.Value`
			/// :V))).
			/// </summary>
			public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSNameValuePropertyAssignment _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.PropertyName` :");
				this.PropertyNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				this.ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class JSNestedMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matcher for the single Expr compound inside a JSNested node.
			/// </summary>
			private IMatcher ExprPropMatcher;

			public JSNestedMatcher(IMatcher ExprPropMatcher)
			{
				this.ExprPropMatcher = ExprPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				// With only one property, the result is the Expr result combined into a success
				// seed, or Expr's own failure.
				if (compound is JSNested) {
					var c = ((JSNested)compound);
					IMatchResult l_ = new MatchResult(true);
					IMatchResult tmpResult_ = ExprPropMatcher.MatchCompound(c.Expr);
					if (!tmpResult_.Success) {
						return tmpResult_;
					}
					l_ = l_.Combine(tmpResult_);
					return l_;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Passes through each Expr alternative built on currBs; other node types yield
			/// nothing.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is JSNested) {
					var c = ((JSNested)compound);
					foreach( var ExprMatchResult in this.ExprPropMatcher.MultiMatchCompound(c.Expr, currentResult, ctxt)){
						currentResult = ExprMatchResult;
						yield return currentResult;
					}
				}
			}

			public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSNested _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				this.ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class JSNewObjectMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// NewExpression is required and matched as a compound.
			/// </summary>
			private IMatcher NewExpressionPropMatcher;
			/// <summary>
			/// Args is optional and, unlike JSMethod's optional atoms, is matched as a compound
			/// through the option's inner Matcher.
			/// </summary>
			private OptionMatcher ArgsPropMatcher;

			public JSNewObjectMatcher(IMatcher NewExpressionPropMatcher, OptionMatcher ArgsPropMatcher)
			{
				this.NewExpressionPropMatcher = NewExpressionPropMatcher;
				this.ArgsPropMatcher = ArgsPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is JSNewObject) {
					var c = ((JSNewObject)compound);
					IMatchResult l_ = new MatchResult(true);
					IMatchResult tmpResult_ = NewExpressionPropMatcher.MatchCompound(c.NewExpression);
					if (!tmpResult_.Success) {
						return tmpResult_;
					}
					l_ = l_.Combine(tmpResult_);
					// Presence of Args must agree with Specified. For example, a node without Args
					// passes against an unspecified option but fails against a specified one.
					tmpResult_ = c.Args.HasValue && this.ArgsPropMatcher.Specified
						? this.ArgsPropMatcher.Matcher.MatchCompound(c.Args.Value)
						: !c.Args.HasValue && !this.ArgsPropMatcher.Specified
						? new MatchResult(true)
						: MatchResult.Fail;
					if (!tmpResult_.Success) {
						return tmpResult_;
					}
					l_ = l_.Combine(tmpResult_);
					return l_;
				}
				return MatchResult.Fail;
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is JSNewObject) {
					var c = ((JSNewObject)compound);
					foreach( var NewExpressionMatchResult in this.NewExpressionPropMatcher.MultiMatchCompound(c.NewExpression, currentResult, ctxt)){
						currentResult = NewExpressionMatchResult;
						IEnumerable<IMatchResult> ArgspropMatchResult;
						// This check runs only after NewExpression has produced an alternative. If
						// NewExpression yields nothing, Args is never examined; otherwise a
						// mismatch ends the enumeration before any result is yielded.
						if (c.Args.HasValue && this.ArgsPropMatcher.Specified)
							ArgspropMatchResult = ArgsPropMatcher.Matcher.MultiMatchCompound(c.Args.Value, currentResult, ctxt);
						else if (!c.Args.HasValue && !this.ArgsPropMatcher.Specified)
							ArgspropMatchResult = (new[] { currentResult, });
						else
							yield break;
					foreach( var ArgsMatchResult in ArgspropMatchResult){
						currentResult = ArgsMatchResult;
						yield return currentResult;
					}
					}
				}
			}

			/// <summary>
			/// Writes (JSNewObject _: ((@`_.NewExpression` :X)&amp;(@`_.Args` :A))), with A written
			/// by the option matcher whether or not it is Specified.
			/// </summary>
			public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSNewObject _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.NewExpression` :");
				this.NewExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Args` :");
				this.ArgsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class JSObjectLiteralMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Properties is a sequence of JSPropertyAssignment nodes, matched as a whole by a
			/// sequence matcher rather than element by element.
			/// </summary>
			private ISeqMatcher<JSPropertyAssignment> PropertiesPropMatcher;

			public JSObjectLiteralMatcher(ISeqMatcher<JSPropertyAssignment> PropertiesPropMatcher)
			{
				this.PropertiesPropMatcher = PropertiesPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is JSObjectLiteral) {
					var c = ((JSObjectLiteral)compound);
					IMatchResult l_ = new MatchResult(true);
					// The whole Properties collection goes to the sequence matcher with a leading
					// 0. As there is no other property, that result alone decides the match.
					IMatchResult tmpResult_ = PropertiesPropMatcher.Match(0, c.Properties);
					if (!tmpResult_.Success) {
						return tmpResult_;
					}
					l_ = l_.Combine(tmpResult_);
					return l_;
				}
				return MatchResult.Fail;
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if(compound is JSObjectLiteral) {
					var c = ((JSObjectLiteral)compound);
					// Each alternative the sequence matcher produces for the properties, started
					// from currBs, is passed straight through.
					foreach( var PropertiesMatchResult in this.PropertiesPropMatcher.MultiMatch(0, c.Properties, currentResult, ctxt)){
						currentResult = PropertiesMatchResult;
						yield return currentResult;
					}
				}
			}

			/// <summary>
			/// Writes (JSObjectLiteral _: ((@`_.Properties` :Q))), with Q written by the sequence
			/// matcher.
			/// </summary>
			public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSObjectLiteral _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Properties` :");
				this.PropertiesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class JSParamMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matcher for the Name property of a JSParam node, supplied through the constructor.
			/// </summary>
			private IMatcher NamePropMatcher;

			public JSParamMatcher(IMatcher NamePropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
			}
		}
	}
}
