/*
 * Matchers that test syntax-tree nodes of six option and argument node types against patterns
 * built from per-property sub-matchers. Each matcher first checks the runtime type of the
 * compound, then hands each property to its sub-matcher in declaration order. Match returns one
 * combined result or the first failing one, while MultiMatchCompound lazily enumerates binding
 * results, threading each result from one property into the next. Optional properties pass only
 * when the node's value and the OptionMatcher agree on presence, and choice properties only when
 * their Kind equals the ChoiceMatcher's Kind. GenerateMatchinePattern renders the same structure
 * as text, delegating each property's part to its sub-matcher.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Ora.Script.Ast.AMG
{
	public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
		public partial class OrasShowErrorOptionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Enumerates bindings for an OrasShowErrorOption by matching ErrorArgument, then, for
			/// each result of that, matching ArgumentName; any other compound type yields nothing.
			/// Each yielded value carries the bindings of both properties, so two ErrorArgument
			/// results times three ArgumentName results give up to six matches.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				if(compound is OrasShowErrorOption)
				{
					var curr = (OrasShowErrorOption)compound;
					
					IEnumerable<IMatchResult> _subMatch_;
					// Presence must agree: a value with a specified sub-matcher is delegated, no
					// value with an unspecified sub-matcher passes currBs on unchanged, and a
					// mismatch in either direction means the node cannot match, so the iterator
					// ends with no results.
					if (curr.ErrorArgument.HasValue && ErrorArgumentPropMatcher.Specified)
					{
						_subMatch_ = ErrorArgumentPropMatcher.Matcher.MultiMatchCompound(curr.ErrorArgument.Value, currBs, ctxt);
					}
					else if(!curr.ErrorArgument.HasValue && !ErrorArgumentPropMatcher.Specified)
					{
						_subMatch_ = MatchResult.SingleElementSequence(currBs);
					}
					else
					{
						yield break;
					}
					
					foreach(var _result_0_ in _subMatch_)
					{
						// The result of the first property becomes the starting bindings for the
						// second, so ArgumentName is matched under whatever ErrorArgument bound.
						currBs = _result_0_;
						
						IEnumerable<IMatchResult> _subMatch_1;
						if (curr.ArgumentName.HasValue && ArgumentNamePropMatcher.Specified)
						{
							_subMatch_1 = ArgumentNamePropMatcher.Matcher.MultiMatchCompound(curr.ArgumentName.Value, currBs, ctxt);
						}
						else if(!curr.ArgumentName.HasValue && !ArgumentNamePropMatcher.Specified)
						{
							_subMatch_1 = MatchResult.SingleElementSequence(currBs);
						}
						else
						{
							// This presence test does not depend on the loop variable, so if it
							// fails it fails on the first pass; break leaves the outer loop and
							// the iterator ends empty, the same outcome as the yield break above.
							break;
						}
						
						foreach(var _result_2_ in _subMatch_1)
						{
							currBs = _result_2_;
							
							yield return currBs;
						}
					}
				}
			}
			
			/// <summary>
			/// Appends a textual form of this pattern, for example (OrasShowErrorOption _:
			/// ((@`_.ErrorArgument` :E)&amp;(@`_.ArgumentName` :A))) where E and A are what the two
			/// sub-matchers append; every parenthesis opened here is closed here.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OrasShowErrorOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ErrorArgument` :");
				ErrorArgumentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ArgumentName` :");
				ArgumentNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public partial class OrasShowParameterOptionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matches the required ParameterKind atom; unlike ParameterName it has no presence
			/// check because it is not wrapped in an OptionMatcher.
			/// </summary>
			private IMatcher ParameterKindPropMatcher;
			private OptionMatcher ParameterNamePropMatcher;
			
			public OrasShowParameterOptionMatcher (
				IMatcher ParameterKindPropMatcher,
				OptionMatcher ParameterNamePropMatcher)
			{
				this.ParameterKindPropMatcher = ParameterKindPropMatcher;
				this.ParameterNamePropMatcher = ParameterNamePropMatcher;
			}
			
			/// <summary>
			/// Checks a node once, without a match context. The result starts as a success and
			/// absorbs each property's result through Combine; the first failing partial result is
			/// returned as is, so later properties are not examined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is OrasShowParameterOption)
				{
					var curr = (OrasShowParameterOption)compound;
					
					result = new MatchResult(true);
					var partialMatch = ParameterKindPropMatcher.MatchAtom(curr.ParameterKind);
					if(!partialMatch.Success)
						return partialMatch;
						
					result = result.Combine(partialMatch);
					
					// Both present delegates to the sub-matcher, both absent succeeds, and a value
					// without a specified sub-matcher, or the reverse, fails.
					if (curr.ParameterName.HasValue && ParameterNamePropMatcher.Specified)
					{
						partialMatch = ParameterNamePropMatcher.Matcher.MatchCompound(curr.ParameterName.Value);
					}
					else if(!curr.ParameterName.HasValue && !ParameterNamePropMatcher.Specified)
					{
						partialMatch = new MatchResult(true);
					}
					else
					{
						partialMatch = MatchResult.Fail;
					}
					if(!partialMatch.Success)
						return partialMatch;
						
					result = result.Combine(partialMatch);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Nests the ParameterName enumeration inside each ParameterKind result, so every
			/// yielded result holds bindings for both properties, with ParameterKind bound first.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				if(compound is OrasShowParameterOption)
				{
					var curr = (OrasShowParameterOption)compound;
					
					foreach(var currBs_0 in ParameterKindPropMatcher.MultiMatchAtom(curr.ParameterKind, currBs, ctxt))
					{
						IEnumerable<IMatchResult> _subMatch_;
						currBs = currBs_0;
						
						if (curr.ParameterName.HasValue && ParameterNamePropMatcher.Specified)
						{
							_subMatch_ = ParameterNamePropMatcher.Matcher.MultiMatchCompound(curr.ParameterName.Value, currBs, ctxt);
						}
						else if(!curr.ParameterName.HasValue && !ParameterNamePropMatcher.Specified)
						{
							_subMatch_ = MatchResult.SingleElementSequence(currBs);
						}
						else
						{
							// A presence mismatch ends the outer loop as well, so nothing is
							// yielded even if ParameterKind produced several results.
							break;
						}
						
						foreach(var _result_1_ in _subMatch_)
						{
							currBs = _result_1_;
							
							yield return currBs;
						}
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OrasShowParameterOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ParameterKind` :");
				ParameterKindPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// The & joins the two property parts, mirroring that both must match.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ParameterName` :");
				ParameterNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public partial class OrasShowRecyclebinOptionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sub-matcher for the optional OriginalName compound, with Specified recording whether
			/// a value is expected.
			/// </summary>
			private OptionMatcher OriginalNamePropMatcher;
			
			public OrasShowRecyclebinOptionMatcher (OptionMatcher OriginalNamePropMatcher)
			{
				this.OriginalNamePropMatcher = OriginalNamePropMatcher;
			}
			
			/// <summary>
			/// With a single optional property, Match fails when OriginalName is set but no
			/// sub-matcher is specified, or the reverse, and otherwise returns the sub-matcher's
			/// result combined into a success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is OrasShowRecyclebinOption)
				{
					var curr = (OrasShowRecyclebinOption)compound;
					
					result = new MatchResult(true);
					IMatchResult partialMatch;
					if (curr.OriginalName.HasValue && OriginalNamePropMatcher.Specified)
					{
						partialMatch = OriginalNamePropMatcher.Matcher.MatchCompound(curr.OriginalName.Value);
					}
					else if(!curr.OriginalName.HasValue && !OriginalNamePropMatcher.Specified)
					{
						partialMatch = new MatchResult(true);
					}
					else
					{
						partialMatch = MatchResult.Fail;
					}
					if(!partialMatch.Success)
						return partialMatch;
						
					result = result.Combine(partialMatch);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Yields one result per OriginalName binding, or currBs as is when both the value and
			/// the sub-matcher are absent.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				if(compound is OrasShowRecyclebinOption)
				{
					var curr = (OrasShowRecyclebinOption)compound;
					
					IEnumerable<IMatchResult> _subMatch_;
					if (curr.OriginalName.HasValue && OriginalNamePropMatcher.Specified)
					{
						_subMatch_ = OriginalNamePropMatcher.Matcher.MultiMatchCompound(curr.OriginalName.Value, currBs, ctxt);
					}
					else if(!curr.OriginalName.HasValue && !OriginalNamePropMatcher.Specified)
					{
						_subMatch_ = MatchResult.SingleElementSequence(currBs);
					}
					else
					{
						yield break;
					}
					
					foreach(var _result_0_ in _subMatch_)
					{
						currBs = _result_0_;
						
						yield return currBs;
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OrasShowRecyclebinOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.OriginalName` :");
				OriginalNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public partial class OrasShowSingleOptionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Holds the expected Kind and the sub-matcher used for whichever alternative that Kind
			/// names.
			/// </summary>
			private ChoiceMatcher ShowOptionPropMatcher;
			
			public OrasShowSingleOptionMatcher (ChoiceMatcher ShowOptionPropMatcher)
			{
				this.ShowOptionPropMatcher = ShowOptionPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is OrasShowSingleOption)
				{
					var curr = (OrasShowSingleOption)compound;
					
					result = new MatchResult(true);
					IMatchResult partialMatch;
					// The node's ShowOption and the ChoiceMatcher must hold the same alternative;
					// for example a node of Kind 2 against a matcher of Kind 1 fails before any
					// sub-matcher runs.
					if(curr.ShowOption.Kind == ShowOptionPropMatcher.Kind)
					{
						// Kind 1 holds an atom in Value1 and Kind 2 a compound in Value2, so each
						// goes to the matching atom or compound method; any other Kind fails even
						// when both sides agree on it.
						if(curr.ShowOption.Kind == 1)
						{
							partialMatch = ShowOptionPropMatcher.Matcher.MatchAtom(curr.ShowOption.Value1);
						}
						else if(curr.ShowOption.Kind == 2)
						{
							partialMatch = ShowOptionPropMatcher.Matcher.MatchCompound(curr.ShowOption.Value2);
						}
						else
						{
							partialMatch = MatchResult.Fail;
						}
					}
					else
					{
						partialMatch = MatchResult.Fail;
					}
					if(!partialMatch.Success)
						return partialMatch;
						
					result = result.Combine(partialMatch);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				if(compound is OrasShowSingleOption)
				{
					var curr = (OrasShowSingleOption)compound;
					// When the kinds differ, nothing is yielded.
					if(curr.ShowOption.Kind == ShowOptionPropMatcher.Kind)
					{
						IEnumerable<IMatchResult> _subMatch_;
						if(curr.ShowOption.Kind == 1)
						{
							_subMatch_ = ShowOptionPropMatcher.Matcher.MultiMatchAtom(curr.ShowOption.Value1, currBs, ctxt);
						}
						else if(curr.ShowOption.Kind == 2)
						{
							_subMatch_ = ShowOptionPropMatcher.Matcher.MultiMatchCompound(curr.ShowOption.Value2, currBs, ctxt);
						}
						else
						{
							// An agreed Kind other than 1 or 2 yields no matches.
							yield break;
						}
						
						foreach(var _result_0_ in _subMatch_)
						{
							currBs = _result_0_;
							
							yield return currBs;
						}
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OrasShowSingleOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ShowOption` :");
				ShowOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public partial class OrasSingleNameErrorArgumentMatcher : BaseTypeMatcher
		{
			private IMatcher ObjectPropMatcher;
			
			public OrasSingleNameErrorArgumentMatcher (IMatcher ObjectPropMatcher)
			{
				this.ObjectPropMatcher = ObjectPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is OrasSingleNameErrorArgument)
				{
					var curr = (OrasSingleNameErrorArgument)compound;
					
					result = new MatchResult(true);
					// Object is a required atom, so its sub-matcher's result alone decides the
					// match.
					var partialMatch = ObjectPropMatcher.MatchAtom(curr.Object);
					if(!partialMatch.Success)
						return partialMatch;
						
					result = result.Combine(partialMatch);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				if(compound is OrasSingleNameErrorArgument)
				{
					var curr = (OrasSingleNameErrorArgument)compound;
					
					// Each binding produced for Object is passed straight out as a full match of
					// the node.
					foreach(var currBs_0 in ObjectPropMatcher.MultiMatchAtom(curr.Object, currBs, ctxt))
					{
						currBs = currBs_0;
						
						yield return currBs;
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OrasSingleNameErrorArgument _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Object` :");
				ObjectPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public partial class OrasTypeBodyOptionMatcher : BaseTypeMatcher
		{
			private OptionMatcher BodyPropMatcher;
			
			public OrasTypeBodyOptionMatcher (OptionMatcher BodyPropMatcher)
			{
				this.BodyPropMatcher = BodyPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is OrasTypeBodyOption)
				{
					var curr = (OrasTypeBodyOption)compound;
					
					result = new MatchResult(true);
					IMatchResult partialMatch;
					// Body is an optional atom, so the specified case uses MatchAtom rather than
					// the MatchCompound used by the other OptionMatcher properties here.
					if (curr.Body.HasValue && BodyPropMatcher.Specified)
					{
						partialMatch = BodyPropMatcher.Matcher.MatchAtom(curr.Body.Value);
					}
					else if(!curr.Body.HasValue && !BodyPropMatcher.Specified)
					{
						partialMatch = new MatchResult(true);
					}
					else
					{
						partialMatch = MatchResult.Fail;
					}
					if(!partialMatch.Success)
						return partialMatch;
						
					result = result.Combine(partialMatch);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				if(compound is OrasTypeBodyOption)
				{
					var curr = (OrasTypeBodyOption)compound;
					
					IEnumerable<IMatchResult> _subMatch_;
					if (curr.Body.HasValue && BodyPropMatcher.Specified)
					{
						// Uses MultiMatchAtom for the same reason as Match: Body's value is an
						// atom.
						_subMatch_ = BodyPropMatcher.Matcher.MultiMatchAtom(curr.Body.Value, currBs, ctxt);
					}
					else if(!curr.Body.HasValue && !BodyPropMatcher.Specified)
					{
						_subMatch_ = MatchResult.SingleElementSequence(currBs);
					}
					else
					{
						yield break;
					}
					
					foreach(var _result_0_ in _subMatch_)
					{
						currBs = _result_0_;
						
						yield return currBs;
					}
				}
			}
			
			/// <summary>
			/// With a sub-pattern B this appends (OrasTypeBodyOption _: ((@`_.Body` :B))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OrasTypeBodyOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Body` :");
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
