/*
 * Holds type-specific matchers for four JavaScript AST node kinds: void expressions, while loops,
 * with statements and yield statements. Each matcher first checks the node's runtime type and then
 * hands each property to a child matcher in a fixed order. Match gives one result and stops at the
 * first property that fails. MultiMatchCompound enumerates every combination of property matches
 * as nested lazy loops, seeding each property's matcher with the result produced by the previous
 * one. GenerateMatchinePattern writes a textual pattern: the type name, then each property's
 * sub-pattern, joined with "&".
 */
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;

namespace Zenletia.JavaScript.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class JSVoidExprMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Starts from a successful result and combines in the Expr property's result. A node
			/// of any other type gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is JSVoidExpr)
				{
					var castedCompound = (JSVoidExpr)compound;
					matchResult = new MatchResult(true);
					var propMatchResult = ExprPropMatcher.MatchCompound(castedCompound.Expr);
					// A failing property result is returned as it is rather than being replaced by
					// MatchResult.Fail, so the caller sees the child matcher's own failure.
					if (!propMatchResult.Success) return propMatchResult;
					matchResult = matchResult.Combine(propMatchResult);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}
				return matchResult;
			}
			/// <summary>
			/// Lazily yields each result the Expr matcher produces, with the incoming currBs as the
			/// starting state. A node of another type produces an empty sequence rather than a
			/// failure value.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if (compound is JSVoidExpr)
				{
					var castedCompound = (JSVoidExpr)compound;
					foreach (var ExprMatchResult in ExprPropMatcher.MultiMatchCompound(castedCompound.Expr, currentResult, ctxt))
					{
						currentResult = ExprMatchResult;
						yield return currentResult;
					}
				}
				else
				{
					yield break;
				}
			}
			/// <summary>
			/// Writes "(JSVoidExpr _: ((@`_.Expr` :", then the Expr sub-pattern, then three closing
			/// parentheses. These close the three groups opened before it, so the output stays
			/// balanced whatever the sub-pattern writes.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"JSVoidExpr _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");
			}
		}
		/// <summary>
		/// Matches JSWhile nodes by delegating their Expr and Body properties to the two matchers
		/// passed in the constructor.
		/// </summary>
		public class JSWhileMatcher : BaseTypeMatcher
		{
			IMatcher ExprPropMatcher;
			IMatcher BodyPropMatcher;
			public JSWhileMatcher(IMatcher ExprPropMatcher, IMatcher BodyPropMatcher)
			{
				this.ExprPropMatcher = ExprPropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is JSWhile)
				{
					var castedCompound = (JSWhile)compound;
					matchResult = new MatchResult(true);
					var propMatchResult = ExprPropMatcher.MatchCompound(castedCompound.Expr);
					if (!propMatchResult.Success) return propMatchResult;
					matchResult = matchResult.Combine(propMatchResult);
					// Body is checked only after Expr has succeeded. When both would fail, the
					// Expr failure is the one returned.
					propMatchResult = BodyPropMatcher.MatchCompound(castedCompound.Body);
					if (!propMatchResult.Success) return propMatchResult;
					matchResult = matchResult.Combine(propMatchResult);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if (compound is JSWhile)
				{
					var castedCompound = (JSWhile)compound;
					// Each Expr result seeds a fresh Body enumeration, so bindings collected on
					// Expr carry into Body. If Expr yields 2 results and Body yields 3 for each,
					// the caller receives 6 results. Each Body matcher call takes the Expr result
					// at the moment it starts, so reassigning currentResult inside the inner loop
					// does not affect it.
					foreach (var ExprMatchResult in ExprPropMatcher.MultiMatchCompound(castedCompound.Expr, currentResult, ctxt))
					{
						currentResult = ExprMatchResult;
						foreach (var BodyMatchResult in BodyPropMatcher.MultiMatchCompound(castedCompound.Body, currentResult, ctxt))
						{
							currentResult = BodyMatchResult;
							yield return currentResult;
						}
					}
				}
				else
				{
					yield break;
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"JSWhile _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				// "&" requires both property sub-patterns to hold for the node.
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.Body` :");
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");
			}
		}
		/// <summary>
		/// Has the same shape as JSWhileMatcher but for JSWith nodes, again matching Expr first and
		/// then Body.
		/// </summary>
		public class JSWithMatcher : BaseTypeMatcher
		{
			IMatcher ExprPropMatcher;
			IMatcher BodyPropMatcher;
			public JSWithMatcher(IMatcher ExprPropMatcher, IMatcher BodyPropMatcher)
			{
				this.ExprPropMatcher = ExprPropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is JSWith)
				{
					var castedCompound = (JSWith)compound;
					matchResult = new MatchResult(true);
					var propMatchResult = ExprPropMatcher.MatchCompound(castedCompound.Expr);
					if (!propMatchResult.Success) return propMatchResult;
					matchResult = matchResult.Combine(propMatchResult);
					propMatchResult = BodyPropMatcher.MatchCompound(castedCompound.Body);
					if (!propMatchResult.Success) return propMatchResult;
					matchResult = matchResult.Combine(propMatchResult);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if (compound is JSWith)
				{
					var castedCompound = (JSWith)compound;
					foreach (var ExprMatchResult in ExprPropMatcher.MultiMatchCompound(castedCompound.Expr, currentResult, ctxt))
					{
						currentResult = ExprMatchResult;
						foreach (var BodyMatchResult in BodyPropMatcher.MultiMatchCompound(castedCompound.Body, currentResult, ctxt))
						{
							currentResult = BodyMatchResult;
							yield return currentResult;
						}
					}
				}
				else
				{
					yield break;
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"JSWith _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.Body` :");
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");
			}
		}
		/// <summary>
		/// YieldValue is always matched by a plain matcher. Semicolon is optional on the node and
		/// is paired with an OptionMatcher that may or may not specify a matcher.
		/// </summary>
		public class JSYieldStatMatcher : BaseTypeMatcher
		{
			IMatcher YieldValuePropMatcher;
			OptionMatcher SemicolonPropMatcher;
			public JSYieldStatMatcher(IMatcher YieldValuePropMatcher, OptionMatcher SemicolonPropMatcher)
			{
				this.YieldValuePropMatcher = YieldValuePropMatcher;
				this.SemicolonPropMatcher = SemicolonPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is JSYieldStat)
				{
					var castedCompound = (JSYieldStat)compound;
					matchResult = new MatchResult(true);
					var propMatchResult = YieldValuePropMatcher.MatchCompound(castedCompound.YieldValue);
					if (!propMatchResult.Success) return propMatchResult;
					matchResult = matchResult.Combine(propMatchResult);
					// Semicolon follows a presence rule. If the node has a semicolon and the
					// option is specified, the atom is matched. If neither has one, the result is
					// success. Any mismatch, such as a semicolon with an unspecified option,
					// fails.
					if (castedCompound.Semicolon.HasValue && SemicolonPropMatcher.Specified) propMatchResult = SemicolonPropMatcher.Matcher.MatchAtom(castedCompound.Semicolon.Value);
					else if (!castedCompound.Semicolon.HasValue && !SemicolonPropMatcher.Specified) propMatchResult = new MatchResult(true);
					else propMatchResult = MatchResult.Fail;
					if (!propMatchResult.Success) return propMatchResult;
					matchResult = matchResult.Combine(propMatchResult);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if (compound is JSYieldStat)
				{
					var castedCompound = (JSYieldStat)compound;
					foreach (var YieldValueMatchResult in YieldValuePropMatcher.MultiMatchCompound(castedCompound.YieldValue, currentResult, ctxt))
					{
						currentResult = YieldValueMatchResult;
						IEnumerable<IMatchResult> SemicolonpropMatchResult;
						// This uses the same presence rule as Match. On a match, the semicolon
						// atom is matched against the current YieldValue result; when both are
						// absent, that result passes through as a one-element sequence.
						if (castedCompound.Semicolon.HasValue && SemicolonPropMatcher.Specified) SemicolonpropMatchResult = SemicolonPropMatcher.Matcher.MultiMatchAtom(castedCompound.Semicolon.Value, currentResult, ctxt);
						else if (!castedCompound.Semicolon.HasValue && !SemicolonPropMatcher.Specified) SemicolonpropMatchResult = MatchResult.SingleElementSequence(currentResult);
						else yield break;
						foreach (var SemicolonMatchResult in SemicolonpropMatchResult)
						{
							currentResult = SemicolonMatchResult;
							yield return currentResult;
						}
					}
				}
				else
				{
					yield break;
				}
			}
			/// <summary>
			/// Writes the same layout as the other matchers, with YieldValue and Semicolon
			/// sub-patterns joined by "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"JSYieldStat _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.YieldValue` :");
				YieldValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.Semicolon` :");
				// The OptionMatcher writes its own sub-pattern, which covers both the specified
				// and the unspecified case.
				SemicolonPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");
			}
		}
	}
}
