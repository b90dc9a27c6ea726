/*
 * Structural matchers for JavaScript syntax-tree nodes. Each nested matcher accepts one concrete
 * node type and hands each of that node's properties to a child matcher given at construction, so
 * matchers nest to mirror the tree. Match returns a single result: it tests properties in a fixed
 * order, returns the first failing result, and otherwise folds each success into a combined result
 * with Combine. MultiMatchCompound lazily enumerates every way the children can match, passing
 * each partial result into the next property's matcher so later properties build on earlier ones.
 * Optional properties match only when the node's presence and the matcher's Specified flag agree,
 * choice properties only when kinds agree, and GenerateMatchinePattern writes pattern text in the
 * same property order.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Zenletia.JavaScript.AST.AMG
{
#pragma warning disable CA1515 // Consider making public types internal
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		#region Class JSBreakMatcher

		public partial class JSBreakMatcher : BaseTypeMatcher
		{
			
			/// <summary>
			/// For label and semicolon sub-patterns L and S this writes (JSBreak _: ((@`_.Label`
			/// :L)&amp;(@`_.Semicolon` :S))). The bracket appends must stay balanced because
			/// enclosing matchers embed this text inside their own clauses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSBreak _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Label` :");
				this.LabelPropMatcher.GenerateMatchinePattern(builder);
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
		#endregion //JSBreakMatcher
		
		#region Class JSCallMatcher

		public partial class JSCallMatcher : BaseTypeMatcher
		{
			private IMatcher MethodPropMatcher;
			private IMatcher ArgumentsPropMatcher;
			
			/// <summary>
			/// Stores both child matchers as given. Match and MultiMatchCompound use them in
			/// Method-then-Arguments order.
			/// </summary>
			public JSCallMatcher(IMatcher MethodPropMatcher, IMatcher ArgumentsPropMatcher)
			{
				this.MethodPropMatcher = MethodPropMatcher;
				this.ArgumentsPropMatcher = ArgumentsPropMatcher;
			}
			
			/// <summary>
			/// Any node that is not a JSCall fails at once. Method is tested before Arguments, and
			/// a failing child's own result is returned unchanged rather than merged, so the caller
			/// sees exactly the first failure. On success the result is MatchResult(true) combined
			/// with the Method result and then the Arguments result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is JSCall)
				{
					JSCall cmp = (JSCall)compound;
					// Starts from a plain success so that Combine has a neutral base to fold each
					// property result into.
					IMatchResult combined = new MatchResult(true);
					// Method is a node, so MatchCompound is used; atom-valued properties elsewhere
					// in this code go through MatchAtom.
					var propResult = this.MethodPropMatcher.MatchCompound(cmp.Method);
					// Short-circuit: Arguments is never examined once Method has failed.
					if (!propResult.Success)
						return propResult;
					combined = combined.Combine(propResult);
					propResult = this.ArgumentsPropMatcher.MatchCompound(cmp.Arguments);
					if (!propResult.Success)
						return propResult;
					combined = combined.Combine(propResult);
					return combined;
				}
				else {
					return MatchResult.Fail;
				}
			}
			
			/// <summary>
			/// Nested search: for each way Method matches, starting from the incoming result, every
			/// way Arguments matches on top of that Method result is yielded. Example: if Method
			/// gives m1 and m2, and Arguments then gives a1 after m1 but a1' and a2' after m2, the
			/// sequence is a1, a1', a2'. A non-JSCall node yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is JSCall)
				{
					JSCall cmp = (JSCall)compound;
					foreach ( var MethodMatchResult in this.MethodPropMatcher.MultiMatchCompound(cmp.Method, currentResult, ctxt) )
					{
						// Reassigning currentResult does not disturb an enumerator that is already
						// running, because each MultiMatchCompound call took its argument when it
						// began. The next Method result replaces the value on the following pass.
						currentResult = MethodMatchResult;
						foreach ( var ArgumentsMatchResult in this.ArgumentsPropMatcher.MultiMatchCompound(cmp.Arguments, currentResult, ctxt) )
						{
							currentResult = ArgumentsMatchResult;
							yield return currentResult;
						}
					}
				}
				else {
					yield break;
				}
				// Reached only after the JSCall loops are exhausted; it ends the sequence.
				yield break;
			}
					
			/// <summary>
			/// For child patterns M and A this writes (JSCall _: ((@`_.Method`
			/// :M)&amp;(@`_.Arguments` :A))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSCall _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Method` :");
				this.MethodPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Arguments` :");
				this.ArgumentsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
		}
		
		#endregion //JSCallMatcher
		
		#region Class JSClassMatcher

		public partial class JSClassMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Name is matched as an atom and Body as a node. Extends and Semicolon are optional:
			/// their OptionMatcher's Specified flag must agree with the node's HasValue before the
			/// inner Matcher is used.
			/// </summary>
			private IMatcher NamePropMatcher;
			private OptionMatcher ExtendsPropMatcher;
			private IMatcher BodyPropMatcher;
			private OptionMatcher SemicolonPropMatcher;
			
			public JSClassMatcher(IMatcher NamePropMatcher, OptionMatcher ExtendsPropMatcher, IMatcher BodyPropMatcher, OptionMatcher SemicolonPropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
				this.ExtendsPropMatcher = ExtendsPropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
				this.SemicolonPropMatcher = SemicolonPropMatcher;
			}
			
			/// <summary>
			/// Checks Name, Extends, Body and Semicolon in that order, returning the first failing
			/// result unchanged.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is JSClass)
				{
					JSClass cmp = (JSClass)compound;
					IMatchResult combined = new MatchResult(true);
					IMatchResult propResult = this.NamePropMatcher.MatchAtom(cmp.Name);
					if (!propResult.Success)
						return propResult;
					combined = combined.Combine(propResult);
					// Optional-property rule: when the value is present and the matcher is
					// specified, the inner matcher runs on the value; when both are absent, the
					// step is a trivial success; any mismatch fails. E.g. a class with no extends
					// clause, against a matcher whose Extends is specified, fails here before Body
					// is looked at.
					if (cmp.Extends.HasValue && this.ExtendsPropMatcher.Specified)
						propResult = this.ExtendsPropMatcher.Matcher.MatchCompound(cmp.Extends.Value);
					else if (!cmp.Extends.HasValue && !this.ExtendsPropMatcher.Specified)
						propResult = new MatchResult(true);
					else propResult = MatchResult.Fail;
					if (!propResult.Success)
						return propResult;
					combined = combined.Combine(propResult);
					propResult = this.BodyPropMatcher.MatchCompound(cmp.Body);
					if (!propResult.Success)
						return propResult;
					combined = combined.Combine(propResult);
					// The same presence rule applies to the optional semicolon, matched as an
					// atom.
					if (cmp.Semicolon.HasValue && this.SemicolonPropMatcher.Specified)
						propResult = this.SemicolonPropMatcher.Matcher.MatchAtom(cmp.Semicolon.Value);
					else if (!cmp.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified)
						propResult = new MatchResult(true);
					else propResult = MatchResult.Fail;
					if (!propResult.Success)
						return propResult;
					combined = combined.Combine(propResult);
					return combined;
				}
				else {
					return MatchResult.Fail;
				}
			}
			
			/// <summary>
			/// Nested search over Name, Extends, Body and Semicolon. The optional-property test
			/// becomes a branch at each level. When the value is present and specified, the inner
			/// matcher's results are iterated. When both are absent, the level is skipped and the
			/// current result passes straight on to the next property.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is JSClass)
				{
					JSClass cmp = (JSClass)compound;
					foreach ( var NameMatchResult in this.NamePropMatcher.MultiMatchAtom(cmp.Name, currentResult, ctxt) )
					{
						currentResult = NameMatchResult;
						// With Extends present and specified, every Extends result is extended by
						// every Body result and then by the Semicolon step.
						if (cmp.Extends.HasValue && this.ExtendsPropMatcher.Specified) { foreach ( var ExtendsMatchResult in this.ExtendsPropMatcher.Matcher.MultiMatchCompound(cmp.Extends.Value, currentResult, ctxt) )
							{
								currentResult = ExtendsMatchResult;
								foreach ( var BodyMatchResult in this.BodyPropMatcher.MultiMatchCompound(cmp.Body, currentResult, ctxt) )
								{
									currentResult = BodyMatchResult;
									if (cmp.Semicolon.HasValue && this.SemicolonPropMatcher.Specified) { foreach ( var SemicolonMatchResult in this.SemicolonPropMatcher.Matcher.MultiMatchAtom(cmp.Semicolon.Value, currentResult, ctxt) )
										{
											currentResult = SemicolonMatchResult;
											yield return currentResult;
										}
									}
									else if (!cmp.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified) { yield return currentResult;
									}
									else {
										// A presence mismatch depends only on the node and the
										// matcher, not on earlier results, so ending the whole
										// sequence here drops nothing a later iteration could have
										// produced.
										yield break;
									}
								}
							}
						}
						else if (!cmp.Extends.HasValue && !this.ExtendsPropMatcher.Specified) { foreach ( var BodyMatchResult in this.BodyPropMatcher.MultiMatchCompound(cmp.Body, currentResult, ctxt) )
							{
								// With Extends absent on both sides, Body is matched directly on
								// top of the Name result.
								currentResult = BodyMatchResult;
								if (cmp.Semicolon.HasValue && this.SemicolonPropMatcher.Specified) { foreach ( var SemicolonMatchResult in this.SemicolonPropMatcher.Matcher.MultiMatchAtom(cmp.Semicolon.Value, currentResult, ctxt) )
									{
										currentResult = SemicolonMatchResult;
										yield return currentResult;
									}
								}
								else if (!cmp.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified) { yield return currentResult;
								}
								else {
									yield break;
								}
							}
						}
						else {
							// An Extends mismatch means no combination can succeed, so the
							// sequence ends empty on the first Name result.
							yield break;
						}
					}
				}
				else {
					yield break;
				}
				yield break;
			}
					
			/// <summary>
			/// Emits four clauses joined by &amp;; the Extends and Semicolon clause text comes from
			/// the OptionMatcher's own GenerateMatchinePattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSClass _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				this.NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Extends` :");
				this.ExtendsPropMatcher.GenerateMatchinePattern(builder);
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
		
		#endregion //JSClassMatcher
		
		#region Class JSClassBodyMatcher

		public partial class JSClassBodyMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sequence matcher over the Members list. Matching always starts at index 0, so the
			/// pattern is applied from the first member.
			/// </summary>
			private ISeqMatcher<JSClassMember> MembersPropMatcher;
			
			public JSClassBodyMatcher(ISeqMatcher<JSClassMember> MembersPropMatcher)
			{
				this.MembersPropMatcher = MembersPropMatcher;
			}
			
			/// <summary>
			/// Members is the only property. It is matched from position 0; a failure is returned
			/// as is, and a success is combined onto a plain success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is JSClassBody)
				{
					JSClassBody cmp = (JSClassBody)compound;
					IMatchResult combined = new MatchResult(true);
					var propResult = this.MembersPropMatcher.Match(0, cmp.Members);
					if (!propResult.Success)
						return propResult;
					combined = combined.Combine(propResult);
					return combined;
				}
				else {
					return MatchResult.Fail;
				}
			}
			
			/// <summary>
			/// Yields one result for each way the sequence matcher can match Members from position
			/// 0, each built on the incoming result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is JSClassBody)
				{
					JSClassBody cmp = (JSClassBody)compound;
					foreach ( var MembersMatchResult in this.MembersPropMatcher.MultiMatch(0, cmp.Members, currentResult, ctxt) )
					{
						currentResult = MembersMatchResult;
						yield return currentResult;
					}
				}
				else {
					yield break;
				}
				yield break;
			}
					
			/// <summary>
			/// For a members pattern S this writes (JSClassBody _: ((@`_.Members` :S))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSClassBody _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Members` :");
				this.MembersPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
		}
		
		#endregion //JSClassBodyMatcher
		
		#region Class JSClassExprMatcher

		public partial class JSClassExprMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Unlike JSClassMatcher, Name is optional here too, so Name and Extends both follow
			/// the presence rule while Body is required.
			/// </summary>
			private OptionMatcher NamePropMatcher;
			private OptionMatcher ExtendsPropMatcher;
			private IMatcher BodyPropMatcher;
			
			public JSClassExprMatcher(OptionMatcher NamePropMatcher, OptionMatcher ExtendsPropMatcher, IMatcher BodyPropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
				this.ExtendsPropMatcher = ExtendsPropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
			}
			
			/// <summary>
			/// Checks Name, Extends and Body in that order. Example: a class expression with no
			/// Name matches only a matcher whose Name is unspecified; that gives a trivial success,
			/// and Extends is tested next.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is JSClassExpr)
				{
					JSClassExpr cmp = (JSClassExpr)compound;
					IMatchResult combined = new MatchResult(true);
					IMatchResult propResult;
					if (cmp.Name.HasValue && this.NamePropMatcher.Specified)
						propResult = this.NamePropMatcher.Matcher.MatchAtom(cmp.Name.Value);
					else if (!cmp.Name.HasValue && !this.NamePropMatcher.Specified)
						propResult = new MatchResult(true);
					else propResult = MatchResult.Fail;
					if (!propResult.Success)
						return propResult;
					combined = combined.Combine(propResult);
					if (cmp.Extends.HasValue && this.ExtendsPropMatcher.Specified)
						propResult = this.ExtendsPropMatcher.Matcher.MatchCompound(cmp.Extends.Value);
					else if (!cmp.Extends.HasValue && !this.ExtendsPropMatcher.Specified)
						propResult = new MatchResult(true);
					else propResult = MatchResult.Fail;
					if (!propResult.Success)
						return propResult;
					combined = combined.Combine(propResult);
					propResult = this.BodyPropMatcher.MatchCompound(cmp.Body);
					if (!propResult.Success)
						return propResult;
					combined = combined.Combine(propResult);
					return combined;
				}
				else {
					return MatchResult.Fail;
				}
			}
			
			/// <summary>
			/// The two optional properties expand into a two-level branch. For Name and then
			/// Extends, each level either iterates its inner matcher or passes the current result
			/// through, and a presence mismatch at either level ends the sequence empty. Every
			/// surviving path ends by iterating Body and yielding each Body result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is JSClassExpr)
				{
					JSClassExpr cmp = (JSClassExpr)compound;
					if (cmp.Name.HasValue && this.NamePropMatcher.Specified) { foreach ( var NameMatchResult in this.NamePropMatcher.Matcher.MultiMatchAtom(cmp.Name.Value, currentResult, ctxt) )
						{
							currentResult = NameMatchResult;
							if (cmp.Extends.HasValue && this.ExtendsPropMatcher.Specified) { foreach ( var ExtendsMatchResult in this.ExtendsPropMatcher.Matcher.MultiMatchCompound(cmp.Extends.Value, currentResult, ctxt) )
								{
									currentResult = ExtendsMatchResult;
									foreach ( var BodyMatchResult in this.BodyPropMatcher.MultiMatchCompound(cmp.Body, currentResult, ctxt) )
									{
										currentResult = BodyMatchResult;
										yield return currentResult;
									}
								}
							}
							else if (!cmp.Extends.HasValue && !this.ExtendsPropMatcher.Specified) { foreach ( var BodyMatchResult in this.BodyPropMatcher.MultiMatchCompound(cmp.Body, currentResult, ctxt) )
								{
									currentResult = BodyMatchResult;
									yield return currentResult;
								}
							}
							else {
								// An Extends mismatch does not depend on the Name result, so
								// stopping the whole sequence here loses nothing.
								yield break;
							}
						}
					}
					else if (!cmp.Name.HasValue && !this.NamePropMatcher.Specified) { if (cmp.Extends.HasValue && this.ExtendsPropMatcher.Specified) { foreach ( var ExtendsMatchResult in this.ExtendsPropMatcher.Matcher.MultiMatchCompound(cmp.Extends.Value, currentResult, ctxt) )
							{
								// With Name absent on both sides, the incoming result goes
								// straight to the Extends step.
								currentResult = ExtendsMatchResult;
								foreach ( var BodyMatchResult in this.BodyPropMatcher.MultiMatchCompound(cmp.Body, currentResult, ctxt) )
								{
									currentResult = BodyMatchResult;
									yield return currentResult;
								}
							}
						}
						else if (!cmp.Extends.HasValue && !this.ExtendsPropMatcher.Specified) { foreach ( var BodyMatchResult in this.BodyPropMatcher.MultiMatchCompound(cmp.Body, currentResult, ctxt) )
							{
								currentResult = BodyMatchResult;
								yield return currentResult;
							}
						}
						else {
							yield break;
						}
					}
					else {
						// A Name presence mismatch gives an empty sequence.
						yield break;
					}
				}
				else {
					yield break;
				}
				yield break;
			}
					
			/// <summary>
			/// Writes Name, Extends and Body clauses; the Name and Extends text comes from their
			/// OptionMatcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSClassExpr _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				this.NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Extends` :");
				this.ExtendsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Body` :");
				this.BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
		}
		
		#endregion //JSClassExprMatcher
		
		#region Class JSClassGetterOrSetterMatcher

		public partial class JSClassGetterOrSetterMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Static and Semicolon are optional atoms. Property is a two-way choice matched
			/// through ChoiceMatcher, whose Kind must equal the node's Property.Kind.
			/// </summary>
			private OptionMatcher StaticPropMatcher;
			private ChoiceMatcher PropertyPropMatcher;
			private OptionMatcher SemicolonPropMatcher;
			
			public JSClassGetterOrSetterMatcher(OptionMatcher StaticPropMatcher, ChoiceMatcher PropertyPropMatcher, OptionMatcher SemicolonPropMatcher)
			{
				this.StaticPropMatcher = StaticPropMatcher;
				this.PropertyPropMatcher = PropertyPropMatcher;
				this.SemicolonPropMatcher = SemicolonPropMatcher;
			}
			
			/// <summary>
			/// The order is Static, Property, Semicolon. The choice step succeeds only when the
			/// kinds agree and the kind is 1 or 2. Kind 1 sends Property.Value1 to the inner
			/// matcher and kind 2 sends Value2. E.g. a node of Kind 2 against a matcher of Kind 1
			/// fails without the inner matcher running; agreeing kinds other than 1 or 2 also fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is JSClassGetterOrSetter)
				{
					JSClassGetterOrSetter cmp = (JSClassGetterOrSetter)compound;
					IMatchResult combined = new MatchResult(true);
					IMatchResult propResult;
					if (cmp.Static.HasValue && this.StaticPropMatcher.Specified)
						propResult = this.StaticPropMatcher.Matcher.MatchAtom(cmp.Static.Value);
					else if (!cmp.Static.HasValue && !this.StaticPropMatcher.Specified)
						propResult = new MatchResult(true);
					else propResult = MatchResult.Fail;
					if (!propResult.Success)
						return propResult;
					combined = combined.Combine(propResult);
					// The same inner Matcher handles either alternative, so this Kind comparison
					// is what keeps a kind-1 pattern from being tried on a kind-2 value.
					if (cmp.Property.Kind == this.PropertyPropMatcher.Kind)
					{
						if (cmp.Property.Kind == 1)
							propResult = this.PropertyPropMatcher.Matcher.MatchCompound(cmp.Property.Value1);
						else if (cmp.Property.Kind == 2)
							propResult = this.PropertyPropMatcher.Matcher.MatchCompound(cmp.Property.Value2);
						else propResult = MatchResult.Fail;
					}
					else {
						propResult = MatchResult.Fail;
					}
					if (!propResult.Success)
						return propResult;
					combined = combined.Combine(propResult);
					if (cmp.Semicolon.HasValue && this.SemicolonPropMatcher.Specified)
						propResult = this.SemicolonPropMatcher.Matcher.MatchAtom(cmp.Semicolon.Value);
					else if (!cmp.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified)
						propResult = new MatchResult(true);
					else propResult = MatchResult.Fail;
					if (!propResult.Success)
						return propResult;
					combined = combined.Combine(propResult);
					return combined;
				}
				else {
					return MatchResult.Fail;
				}
			}
			
			/// <summary>
			/// Nested search over Static, Property and Semicolon. Static is either iterated or
			/// passed through, the choice selects Value1 or Value2, and each Property result is
			/// extended by the optional Semicolon step. The two choice arms are identical apart
			/// from the value they feed.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is JSClassGetterOrSetter)
				{
					JSClassGetterOrSetter cmp = (JSClassGetterOrSetter)compound;
					if (cmp.Static.HasValue && this.StaticPropMatcher.Specified) { foreach ( var StaticMatchResult in this.StaticPropMatcher.Matcher.MultiMatchAtom(cmp.Static.Value, currentResult, ctxt) )
						{
							currentResult = StaticMatchResult;
							if (cmp.Property.Kind == this.PropertyPropMatcher.Kind)
							{
								if (cmp.Property.Kind == 1) { foreach ( var PropertyMatchResult in this.PropertyPropMatcher.Matcher.MultiMatchCompound(cmp.Property.Value1, currentResult, ctxt) )
									{
										currentResult = PropertyMatchResult;
										if (cmp.Semicolon.HasValue && this.SemicolonPropMatcher.Specified) { foreach ( var SemicolonMatchResult in this.SemicolonPropMatcher.Matcher.MultiMatchAtom(cmp.Semicolon.Value, currentResult, ctxt) )
											{
												currentResult = SemicolonMatchResult;
												yield return currentResult;
											}
										}
										else if (!cmp.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified) { yield return currentResult;
										}
										else {
											// A Semicolon mismatch ignores earlier results, so
											// ending the whole enumeration here drops no result a
											// later Property result could have produced.
											yield break;
										}
									}
								}
								else if (cmp.Property.Kind == 2) { foreach ( var PropertyMatchResult in this.PropertyPropMatcher.Matcher.MultiMatchCompound(cmp.Property.Value2, currentResult, ctxt) )
									{
										currentResult = PropertyMatchResult;
										if (cmp.Semicolon.HasValue && this.SemicolonPropMatcher.Specified) { foreach ( var SemicolonMatchResult in this.SemicolonPropMatcher.Matcher.MultiMatchAtom(cmp.Semicolon.Value, currentResult, ctxt) )
											{
												currentResult = SemicolonMatchResult;
												yield return currentResult;
											}
										}
										else if (!cmp.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified) { yield return currentResult;
										}
										else {
											yield break;
										}
									}
								}
								else {
									// Agreeing kinds outside 1 and 2 yield nothing, matching the
									// single-result path.
									yield break;
								}
							}
							else {
								// When the kinds differ there is no result.
								yield break;
							}
						}
					}
					else if (!cmp.Static.HasValue && !this.StaticPropMatcher.Specified) { if (cmp.Property.Kind == this.PropertyPropMatcher.Kind)
						{
							// With Static absent on both sides, the Property choice starts from
							// the incoming result unchanged.
							if (cmp.Property.Kind == 1) { foreach ( var PropertyMatchResult in this.PropertyPropMatcher.Matcher.MultiMatchCompound(cmp.Property.Value1, currentResult, ctxt) )
								{
									currentResult = PropertyMatchResult;
									if (cmp.Semicolon.HasValue && this.SemicolonPropMatcher.Specified) { foreach ( var SemicolonMatchResult in this.SemicolonPropMatcher.Matcher.MultiMatchAtom(cmp.Semicolon.Value, currentResult, ctxt) )
										{
											currentResult = SemicolonMatchResult;
											yield return currentResult;
										}
									}
									else if (!cmp.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified) { yield return currentResult;
									}
									else {
										yield break;
									}
								}
							}
							else if (cmp.Property.Kind == 2) { foreach ( var PropertyMatchResult in this.PropertyPropMatcher.Matcher.MultiMatchCompound(cmp.Property.Value2, currentResult, ctxt) )
								{
									currentResult = PropertyMatchResult;
									if (cmp.Semicolon.HasValue && this.SemicolonPropMatcher.Specified) { foreach ( var SemicolonMatchResult in this.SemicolonPropMatcher.Matcher.MultiMatchAtom(cmp.Semicolon.Value, currentResult, ctxt) )
										{
											currentResult = SemicolonMatchResult;
											yield return currentResult;
										}
									}
									else if (!cmp.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified) { yield return currentResult;
									}
									else {
										yield break;
									}
								}
							}
							else {
								yield break;
							}
						}
						else {
							yield break;
						}
					}
					else {
						// A Static presence mismatch gives an empty sequence.
						yield break;
					}
				}
				else {
					yield break;
				}
				yield break;
			}
					
			/// <summary>
			/// Writes Static, Property and Semicolon clauses; the Property clause text comes from
			/// the ChoiceMatcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSClassGetterOrSetter _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Static` :");
				this.StaticPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Property` :");
				this.PropertyPropMatcher.GenerateMatchinePattern(builder);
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
		
		#endregion //JSClassGetterOrSetterMatcher
		
		#region Class JSCondMatcher

		public partial class JSCondMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Three required node properties, matched in Condition, Then, Else order.
			/// </summary>
			private IMatcher ConditionPropMatcher;
			private IMatcher ThenPropMatcher;
			private IMatcher ElsePropMatcher;
			
			public JSCondMatcher(IMatcher ConditionPropMatcher, IMatcher ThenPropMatcher, IMatcher ElsePropMatcher)
			{
				this.ConditionPropMatcher = ConditionPropMatcher;
				this.ThenPropMatcher = ThenPropMatcher;
				this.ElsePropMatcher = ElsePropMatcher;
			}
			
			/// <summary>
			/// Returns the result of the first of Condition, Then and Else that fails to match;
			/// otherwise all three are folded into one success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is JSCond)
				{
					JSCond cmp = (JSCond)compound;
					IMatchResult combined = new MatchResult(true);
					var propResult = this.ConditionPropMatcher.MatchCompound(cmp.Condition);
					if (!propResult.Success)
						return propResult;
					combined = combined.Combine(propResult);
					propResult = this.ThenPropMatcher.MatchCompound(cmp.Then);
					if (!propResult.Success)
						return propResult;
					combined = combined.Combine(propResult);
					propResult = this.ElsePropMatcher.MatchCompound(cmp.Else);
					if (!propResult.Success)
						return propResult;
					combined = combined.Combine(propResult);
					return combined;
				}
				else {
					return MatchResult.Fail;
				}
			}
			
			/// <summary>
			/// Three-deep nested search: each Condition result seeds the Then matcher, each Then
			/// result seeds the Else matcher, and every Else result is yielded. E.g. 2 Condition
			/// results, each followed by 1 Then result and 3 Else results, give 6 results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is JSCond)
				{
					JSCond cmp = (JSCond)compound;
					foreach ( var ConditionMatchResult in this.ConditionPropMatcher.MultiMatchCompound(cmp.Condition, currentResult, ctxt) )
					{
						currentResult = ConditionMatchResult;
						foreach ( var ThenMatchResult in this.ThenPropMatcher.MultiMatchCompound(cmp.Then, currentResult, ctxt) )
						{
							currentResult = ThenMatchResult;
							foreach ( var ElseMatchResult in this.ElsePropMatcher.MultiMatchCompound(cmp.Else, currentResult, ctxt) )
							{
								currentResult = ElseMatchResult;
								yield return currentResult;
							}
						}
					}
				}
				else {
					yield break;
				}
				yield break;
			}
					
			/// <summary>
			/// For child patterns C, T and E this writes (JSCond _: ((@`_.Condition`
			/// :C)&amp;(@`_.Then` :T)&amp;(@`_.Else` :E))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSCond _");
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
		
		#endregion //JSCondMatcher
		
		#region Class JSContinueMatcher

		public partial class JSContinueMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Label and Semicolon are both held as OptionMatcher, the type the matchers above use
			/// for properties a node may lack.
			/// </summary>
			private OptionMatcher LabelPropMatcher;
			private OptionMatcher SemicolonPropMatcher;
			
			/// <summary>
			/// Stores the two option matchers as given.
			/// </summary>
			public JSContinueMatcher(OptionMatcher LabelPropMatcher, OptionMatcher SemicolonPropMatcher)
			{
				this.LabelPropMatcher = LabelPropMatcher;
				this.SemicolonPropMatcher = SemicolonPropMatcher;
			}
			
		}
		#endregion //JSContinueMatcher
		
	}
#pragma warning restore CA1515 // Consider making public types internal
}
