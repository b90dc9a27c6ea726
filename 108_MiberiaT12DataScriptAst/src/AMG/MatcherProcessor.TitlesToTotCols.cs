/*
 * Nested matchers test parsed script nodes against a pattern, one class per node type. Each class
 * checks that the node has the expected type, then checks its properties in a fixed order and ends
 * at the first property that fails. For an optional property, both the node value and the matcher
 * must be present, or both absent. Match returns one combined result. MultiMatchCompound yields
 * every binding set that the property matchers produce, each threaded from the previous stage.
 * GenerateMatchinePattern writes the same structure as pattern text.
 */
namespace Miberia.T12Data.Script.Ast.AMG
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;
	using SnowFlake.Common.Script.Ast;
	using Miberia.T12Data.Script.Ast.AMG;
	using System.Collections.Generic;
	using System.Text;
	
	
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		
		/// <summary>
		/// Matches a TdsTitles node on its three optional atom properties, Point, Set and OnOrOff,
		/// checked in that order.
		/// </summary>
		public class TdsTitlesMatcher : BaseTypeMatcher
		{
			
			/// <summary>
			/// Each OptionMatcher carries a Specified flag, which says whether the pattern
			/// constrains the property, and the Matcher that is used when it does; all three
			/// methods below read both.
			/// </summary>
			private OptionMatcher PointPropMatcher;
			private OptionMatcher SetPropMatcher;
			private OptionMatcher OnOrOffPropMatcher;
			
			/// <summary>
			/// Stores the three property matchers as given, with no checks; Match,
			/// MultiMatchCompound and GenerateMatchinePattern all read them later.
			/// </summary>
			public TdsTitlesMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher OnOrOffPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
				this.SetPropMatcher = SetPropMatcher;
				this.OnOrOffPropMatcher = OnOrOffPropMatcher;
			}

			/// <summary>
			/// Returns a single result. It starts from a success, folds each passing property
			/// result into it with Combine, and returns the first failing property result as is, so
			/// earlier successes are dropped on failure.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				// Any other compound type fails at once, before any property matcher is consulted.
				if (compound is TdsTitles)
				{
					TdsTitles expression = ((TdsTitles)(compound));
					result = new MatchResult(true);
					IMatchResult propResult;
					// Three cases: value present and matcher specified delegates to MatchAtom;
					// both absent counts as success; a mismatch fails. For example, a node with no
					// Point against a pattern that specifies Point fails here, and so does a node
					// with a Point against a pattern without one.
					if (expression.Point.HasValue && this.PointPropMatcher.Specified)
					{
						propResult = this.PointPropMatcher.Matcher.MatchAtom(expression.Point.Value);
					}
					else if ((!expression.Point.HasValue && !this.PointPropMatcher.Specified))
					{
						propResult = new MatchResult(true);
					}
					else
					{
						propResult = MatchResult.Fail;
					}

					// Stops at the first failing property, so Set and OnOrOff are never evaluated
					// when Point fails.
					if (!propResult.Success)
					{
						return propResult;
					}

					// Combine merges the property's result, presumably including any captures,
					// into the running result, which is what Match returns when all three
					// properties pass.
					result = result.Combine(propResult);
					IMatchResult propResult0;
					if (expression.Set.HasValue && this.SetPropMatcher.Specified)
					{
						propResult0 = this.SetPropMatcher.Matcher.MatchAtom(expression.Set.Value);
					}
					else if ((!expression.Set.HasValue && !this.SetPropMatcher.Specified))
					{
						propResult0 = new MatchResult(true);
					}
					else
					{
						propResult0 = MatchResult.Fail;
					}

					if (!propResult0.Success)
					{
						return propResult0;
					}

					result = result.Combine(propResult0);
					IMatchResult propResult1;
					if (expression.OnOrOff.HasValue && this.OnOrOffPropMatcher.Specified)
					{
						propResult1 = this.OnOrOffPropMatcher.Matcher.MatchAtom(expression.OnOrOff.Value);
					}
					else if ((!expression.OnOrOff.HasValue && !this.OnOrOffPropMatcher.Specified))
					{
						propResult1 = new MatchResult(true);
					}
					else
					{
						propResult1 = MatchResult.Fail;
					}

					if (!propResult1.Success)
					{
						return propResult1;
					}

					result = result.Combine(propResult1);
				}
				else
				{
					// A compound of any other type produces a plain failure.
					result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}

				return result;
			}

			/// <summary>
			/// Lazily yields every binding set under which the node matches. It starts from currBs
			/// and feeds each result of one property stage into the next as its starting bindings,
			/// so the output is the cross product of all the alternatives the property matchers
			/// offer.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is TdsTitles)
				{
					TdsTitles expression = ((TdsTitles)(compound));
					IEnumerable<IMatchResult> enumerable;
					if (expression.Point.HasValue && this.PointPropMatcher.Specified)
					{
						enumerable = this.PointPropMatcher.Matcher.MultiMatchAtom(expression.Point.Value, bs, ctxt);
					}
					else if ((!expression.Point.HasValue && !this.PointPropMatcher.Specified))
					{
						// When both the value and the matcher are absent, the incoming bindings
						// pass through unchanged as a one-element sequence, so that stage neither
						// adds nor removes alternatives.
						enumerable = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						// A presence mismatch on Point means no binding set can satisfy the node,
						// so the sequence is empty.
						yield break;
					}

					// Nothing below runs until the caller enumerates, and an empty Point sequence
					// yields nothing overall.
					foreach (IMatchResult matchResult in enumerable)
					{
						IEnumerable<IMatchResult> enumerable0;
						bs = matchResult;
						// Presence of Set does not depend on the bindings, so this check gives the
						// same answer on every outer iteration.
						if (expression.Set.HasValue && this.SetPropMatcher.Specified)
						{
							enumerable0 = this.SetPropMatcher.Matcher.MultiMatchAtom(expression.Set.Value, bs, ctxt);
						}
						else if ((!expression.Set.HasValue && !this.SetPropMatcher.Specified))
						{
							enumerable0 = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							// The break leaves the outer loop, and no code follows it, so a Set
							// mismatch also ends the sequence with nothing yielded.
							break;
						}

						foreach (IMatchResult MatchResult0 in enumerable0)
						{
							IEnumerable<IMatchResult> enumerable1;
							bs = MatchResult0;
							if (expression.OnOrOff.HasValue && this.OnOrOffPropMatcher.Specified)
							{
								enumerable1 = this.OnOrOffPropMatcher.Matcher.MultiMatchAtom(expression.OnOrOff.Value, bs, ctxt);
							}
							else if ((!expression.OnOrOff.HasValue && !this.OnOrOffPropMatcher.Specified))
							{
								enumerable1 = MatchResult.SingleElementSequence(bs);
							}
							else
							{
								// A presence mismatch on OnOrOff ends the whole sequence,
								// including any outer alternatives not yet tried.
								yield break;
							}

							foreach (IMatchResult MatchResult1 in enumerable1)
							{
								bs = MatchResult1;
								// Each yielded value has passed all three stages, carrying the
								// bindings accumulated from Point through OnOrOff.
								yield return bs; 
							}
						}
						
					}
					
				}
				
			}

			/// <summary>
			/// Writes the node pattern, joining property clauses with "&amp;". With P, S and O
			/// standing for what the three option matchers append, the output is "(TdsTitles _:
			/// ((@`_.Point` :P)&amp;(@`_.Set` :S)&amp;(@`_.OnOrOff` :O)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTitles _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Set` :");
				SetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OnOrOff` :");
				OnOrOffPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Same scheme as TdsTitlesMatcher, adding a fourth optional property, Parameters, which is
		/// matched as a compound rather than an atom.
		/// </summary>
		public class TdsTitleDashesMatcher : BaseTypeMatcher
		{
			
			private OptionMatcher PointPropMatcher;
			private OptionMatcher SetPropMatcher;
			private OptionMatcher OnOrOffPropMatcher;
			/// <summary>
			/// Unlike the other three, this matcher is applied through MatchCompound and
			/// MultiMatchCompound, because Parameters holds a compound node.
			/// </summary>
			private OptionMatcher ParametersPropMatcher;
			
			public TdsTitleDashesMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher OnOrOffPropMatcher, OptionMatcher ParametersPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
				this.SetPropMatcher = SetPropMatcher;
				this.OnOrOffPropMatcher = OnOrOffPropMatcher;
				this.ParametersPropMatcher = ParametersPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsTitleDashes)
				{
					TdsTitleDashes expression = ((TdsTitleDashes)(compound));
					result = new MatchResult(true);
					IMatchResult propResult;
					if (expression.Point.HasValue && this.PointPropMatcher.Specified)
					{
						propResult = this.PointPropMatcher.Matcher.MatchAtom(expression.Point.Value);
					}
					else if ((!expression.Point.HasValue && !this.PointPropMatcher.Specified))
					{
						propResult = new MatchResult(true);
					}
					else
					{
						propResult = MatchResult.Fail;
					}

					if (!propResult.Success)
					{
						return propResult;
					}

					result = result.Combine(propResult);
					IMatchResult propResult0;
					if (expression.Set.HasValue && this.SetPropMatcher.Specified)
					{
						propResult0 = this.SetPropMatcher.Matcher.MatchAtom(expression.Set.Value);
					}
					else if ((!expression.Set.HasValue && !this.SetPropMatcher.Specified))
					{
						propResult0 = new MatchResult(true);
					}
					else
					{
						propResult0 = MatchResult.Fail;
					}

					if (!propResult0.Success)
					{
						return propResult0;
					}

					result = result.Combine(propResult0);
					IMatchResult propResult1;
					if (expression.OnOrOff.HasValue && this.OnOrOffPropMatcher.Specified)
					{
						propResult1 = this.OnOrOffPropMatcher.Matcher.MatchAtom(expression.OnOrOff.Value);
					}
					else if ((!expression.OnOrOff.HasValue && !this.OnOrOffPropMatcher.Specified))
					{
						propResult1 = new MatchResult(true);
					}
					else
					{
						propResult1 = MatchResult.Fail;
					}

					if (!propResult1.Success)
					{
						return propResult1;
					}

					result = result.Combine(propResult1);
					IMatchResult propResult2;
					// Parameters is checked last, so it runs only after Point, Set and OnOrOff
					// have all passed.
					if (expression.Parameters.HasValue && this.ParametersPropMatcher.Specified)
					{
						// Delegating with MatchCompound lets the nested node be matched by its own
						// type matcher, for example TdsTitleDashesParametersMatcher.
						propResult2 = this.ParametersPropMatcher.Matcher.MatchCompound(expression.Parameters.Value);
					}
					else if ((!expression.Parameters.HasValue && !this.ParametersPropMatcher.Specified))
					{
						propResult2 = new MatchResult(true);
					}
					else
					{
						propResult2 = MatchResult.Fail;
					}

					if (!propResult2.Success)
					{
						return propResult2;
					}

					result = result.Combine(propResult2);
				}
				else
				{
					result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}

				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is TdsTitleDashes)
				{
					TdsTitleDashes expression = ((TdsTitleDashes)(compound));
					IEnumerable<IMatchResult> enumerable;
					if (expression.Point.HasValue && this.PointPropMatcher.Specified)
					{
						enumerable = this.PointPropMatcher.Matcher.MultiMatchAtom(expression.Point.Value, bs, ctxt);
					}
					else if ((!expression.Point.HasValue && !this.PointPropMatcher.Specified))
					{
						enumerable = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						yield break;
					}

					foreach (IMatchResult matchResult in enumerable)
					{
						IEnumerable<IMatchResult> enumerable0;
						bs = matchResult;
						if (expression.Set.HasValue && this.SetPropMatcher.Specified)
						{
							enumerable0 = this.SetPropMatcher.Matcher.MultiMatchAtom(expression.Set.Value, bs, ctxt);
						}
						else if ((!expression.Set.HasValue && !this.SetPropMatcher.Specified))
						{
							enumerable0 = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							// Leaving the outer loop here ends the iterator, because nothing
							// follows that loop.
							break;
						}

						foreach (IMatchResult MatchResult0 in enumerable0)
						{
							IEnumerable<IMatchResult> enumerable1;
							// Declared per binding set from the Set stage, and filled in for each
							// OnOrOff alternative.
							IEnumerable<IMatchResult> enumerable2;
							bs = MatchResult0;
							if (expression.OnOrOff.HasValue && this.OnOrOffPropMatcher.Specified)
							{
								enumerable1 = this.OnOrOffPropMatcher.Matcher.MultiMatchAtom(expression.OnOrOff.Value, bs, ctxt);
							}
							else if ((!expression.OnOrOff.HasValue && !this.OnOrOffPropMatcher.Specified))
							{
								enumerable1 = MatchResult.SingleElementSequence(bs);
							}
							else
							{
								yield break;
							}

							foreach (IMatchResult MatchResult1 in enumerable1)
							{
								bs = MatchResult1;
								if (expression.Parameters.HasValue && this.ParametersPropMatcher.Specified)
								{
									// The nested compound matcher receives the bindings built up
									// from the three atom stages, so captures made there stay
									// visible to it.
									enumerable2 = this.ParametersPropMatcher.Matcher.MultiMatchCompound(expression.Parameters.Value, bs, ctxt);
								}
								else if ((!expression.Parameters.HasValue && !this.ParametersPropMatcher.Specified))
								{
									enumerable2 = MatchResult.SingleElementSequence(bs);
								}
								else
								{
									// A Parameters presence mismatch ends the whole sequence at
									// once.
									yield break;
								}

								foreach (IMatchResult MatchResult2 in enumerable2)
								{
									bs = MatchResult2;
									yield return bs; 
								}
							}
							
						}
						
					}
					
				}
				
			}

			/// <summary>
			/// Same layout as for TdsTitles, with a fourth clause "(@`_.Parameters` :...)" added
			/// before the closing parentheses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTitleDashes _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Set` :");
				SetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OnOrOff` :");
				OnOrOffPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Parameters` :");
				ParametersPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a TdsTmsmmsg node on two optional atom properties, Point and then OnOrOff.
		/// </summary>
		public class TdsTmsmmsgMatcher : BaseTypeMatcher
		{
			
			private OptionMatcher PointPropMatcher;
			private OptionMatcher OnOrOffPropMatcher;
			
			public TdsTmsmmsgMatcher(OptionMatcher PointPropMatcher, OptionMatcher OnOrOffPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
				this.OnOrOffPropMatcher = OnOrOffPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsTmsmmsg)
				{
					TdsTmsmmsg expression = ((TdsTmsmmsg)(compound));
					result = new MatchResult(true);
					IMatchResult propResult;
					// Same present/absent rule as in the other matchers: both present delegates to
					// MatchAtom, both absent passes, and a mismatch fails.
					if (expression.Point.HasValue && this.PointPropMatcher.Specified)
					{
						propResult = this.PointPropMatcher.Matcher.MatchAtom(expression.Point.Value);
					}
					else if ((!expression.Point.HasValue && !this.PointPropMatcher.Specified))
					{
						propResult = new MatchResult(true);
					}
					else
					{
						propResult = MatchResult.Fail;
					}

					if (!propResult.Success)
					{
						return propResult;
					}

					result = result.Combine(propResult);
					IMatchResult propResult0;
					if (expression.OnOrOff.HasValue && this.OnOrOffPropMatcher.Specified)
					{
						propResult0 = this.OnOrOffPropMatcher.Matcher.MatchAtom(expression.OnOrOff.Value);
					}
					else if ((!expression.OnOrOff.HasValue && !this.OnOrOffPropMatcher.Specified))
					{
						propResult0 = new MatchResult(true);
					}
					else
					{
						propResult0 = MatchResult.Fail;
					}

					if (!propResult0.Success)
					{
						return propResult0;
					}

					// The result is returned only after both properties have passed, combined from
					// the initial success.
					result = result.Combine(propResult0);
				}
				else
				{
					result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}

				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is TdsTmsmmsg)
				{
					TdsTmsmmsg expression = ((TdsTmsmmsg)(compound));
					IEnumerable<IMatchResult> enumerable;
					if (expression.Point.HasValue && this.PointPropMatcher.Specified)
					{
						enumerable = this.PointPropMatcher.Matcher.MultiMatchAtom(expression.Point.Value, bs, ctxt);
					}
					else if ((!expression.Point.HasValue && !this.PointPropMatcher.Specified))
					{
						enumerable = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						yield break;
					}

					foreach (IMatchResult matchResult in enumerable)
					{
						IEnumerable<IMatchResult> enumerable0;
						bs = matchResult;
						if (expression.OnOrOff.HasValue && this.OnOrOffPropMatcher.Specified)
						{
							// Receives the bindings produced by the Point stage for this
							// alternative.
							enumerable0 = this.OnOrOffPropMatcher.Matcher.MultiMatchAtom(expression.OnOrOff.Value, bs, ctxt);
						}
						else if ((!expression.OnOrOff.HasValue && !this.OnOrOffPropMatcher.Specified))
						{
							enumerable0 = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							// An OnOrOff presence mismatch exits the outer loop, which ends the
							// sequence because no code follows.
							break;
						}

						foreach (IMatchResult MatchResult0 in enumerable0)
						{
							bs = MatchResult0;
							yield return bs; 
						}
					}
					
				}
				
			}

			/// <summary>
			/// With P and O standing for the option matchers' output, this writes "(TdsTmsmmsg _:
			/// ((@`_.Point` :P)&amp;(@`_.OnOrOff` :O)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTmsmmsg _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OnOrOff` :");
				OnOrOffPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a TdsTimemsg node on three optional atom properties, in the order Point, Set,
		/// TimemsgParameter.
		/// </summary>
		public class TdsTimemsgMatcher : BaseTypeMatcher
		{
			
			private OptionMatcher PointPropMatcher;
			private OptionMatcher SetPropMatcher;
			private OptionMatcher TimemsgParameterPropMatcher;
			
			public TdsTimemsgMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher TimemsgParameterPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
				this.SetPropMatcher = SetPropMatcher;
				this.TimemsgParameterPropMatcher = TimemsgParameterPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsTimemsg)
				{
					TdsTimemsg expression = ((TdsTimemsg)(compound));
					result = new MatchResult(true);
					IMatchResult propResult;
					if (expression.Point.HasValue && this.PointPropMatcher.Specified)
					{
						propResult = this.PointPropMatcher.Matcher.MatchAtom(expression.Point.Value);
					}
					else if ((!expression.Point.HasValue && !this.PointPropMatcher.Specified))
					{
						propResult = new MatchResult(true);
					}
					else
					{
						propResult = MatchResult.Fail;
					}

					if (!propResult.Success)
					{
						return propResult;
					}

					result = result.Combine(propResult);
					IMatchResult propResult0;
					if (expression.Set.HasValue && this.SetPropMatcher.Specified)
					{
						propResult0 = this.SetPropMatcher.Matcher.MatchAtom(expression.Set.Value);
					}
					else if ((!expression.Set.HasValue && !this.SetPropMatcher.Specified))
					{
						propResult0 = new MatchResult(true);
					}
					else
					{
						propResult0 = MatchResult.Fail;
					}

					if (!propResult0.Success)
					{
						return propResult0;
					}

					result = result.Combine(propResult0);
					IMatchResult propResult1;
					// TimemsgParameter is checked last and only after Point and Set have passed,
					// and it follows the same both-or-neither rule.
					if (expression.TimemsgParameter.HasValue && this.TimemsgParameterPropMatcher.Specified)
					{
						propResult1 = this.TimemsgParameterPropMatcher.Matcher.MatchAtom(expression.TimemsgParameter.Value);
					}
					else if ((!expression.TimemsgParameter.HasValue && !this.TimemsgParameterPropMatcher.Specified))
					{
						propResult1 = new MatchResult(true);
					}
					else
					{
						propResult1 = MatchResult.Fail;
					}

					if (!propResult1.Success)
					{
						return propResult1;
					}

					result = result.Combine(propResult1);
				}
				else
				{
					result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}

				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is TdsTimemsg)
				{
					TdsTimemsg expression = ((TdsTimemsg)(compound));
					IEnumerable<IMatchResult> enumerable;
					if (expression.Point.HasValue && this.PointPropMatcher.Specified)
					{
						enumerable = this.PointPropMatcher.Matcher.MultiMatchAtom(expression.Point.Value, bs, ctxt);
					}
					else if ((!expression.Point.HasValue && !this.PointPropMatcher.Specified))
					{
						enumerable = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						yield break;
					}

					foreach (IMatchResult matchResult in enumerable)
					{
						IEnumerable<IMatchResult> enumerable0;
						bs = matchResult;
						if (expression.Set.HasValue && this.SetPropMatcher.Specified)
						{
							enumerable0 = this.SetPropMatcher.Matcher.MultiMatchAtom(expression.Set.Value, bs, ctxt);
						}
						else if ((!expression.Set.HasValue && !this.SetPropMatcher.Specified))
						{
							enumerable0 = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							// A Set presence mismatch breaks out of the Point loop, so the
							// sequence ends with no further results.
							break;
						}

						foreach (IMatchResult MatchResult0 in enumerable0)
						{
							IEnumerable<IMatchResult> enumerable1;
							bs = MatchResult0;
							if (expression.TimemsgParameter.HasValue && this.TimemsgParameterPropMatcher.Specified)
							{
								enumerable1 = this.TimemsgParameterPropMatcher.Matcher.MultiMatchAtom(expression.TimemsgParameter.Value, bs, ctxt);
							}
							else if ((!expression.TimemsgParameter.HasValue && !this.TimemsgParameterPropMatcher.Specified))
							{
								enumerable1 = MatchResult.SingleElementSequence(bs);
							}
							else
							{
								// A TimemsgParameter mismatch stops enumeration entirely, so
								// remaining Point and Set alternatives are not tried.
								yield break;
							}

							foreach (IMatchResult MatchResult1 in enumerable1)
							{
								bs = MatchResult1;
								yield return bs; 
							}
						}
						
					}
					
				}
				
			}

			/// <summary>
			/// Emits three clauses, Point, Set and TimemsgParameter, in the same order the match
			/// methods check them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTimemsg _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Set` :");
				SetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TimemsgParameter` :");
				TimemsgParameterPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a TdsTitleDashesParameters node whose single Parameters property is a choice:
		/// either an atom (Value1) or a compound (Value2).
		/// </summary>
		public class TdsTitleDashesParametersMatcher : BaseTypeMatcher
		{
			
			/// <summary>
			/// The ChoiceMatcher's Kind records which alternative the pattern expects, and its
			/// Matcher is applied to that alternative.
			/// </summary>
			private ChoiceMatcher ParametersPropMatcher;
			
			public TdsTitleDashesParametersMatcher(ChoiceMatcher ParametersPropMatcher)
			{
				this.ParametersPropMatcher = ParametersPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsTitleDashesParameters)
				{
					TdsTitleDashesParameters expression = ((TdsTitleDashesParameters)(compound));
					result = new MatchResult(true);
					IMatchResult propResult;
					// The node's choice kind must equal the kind the pattern expects; for example,
					// a Value1 atom against a matcher whose Kind is Value2 fails without calling
					// any matcher.
					if ((expression.Parameters.Kind == ParametersPropMatcher.Kind))
					{
						// Value1 is matched as an atom and Value2 as a compound, following the
						// member each kind fills.
						if ((expression.Parameters.Kind == ChoiceKind.Value1))
						{
							propResult = this.ParametersPropMatcher.Matcher.MatchAtom(expression.Parameters.Value1);
						}
						else if ((expression.Parameters.Kind == ChoiceKind.Value2))
						{
							propResult = this.ParametersPropMatcher.Matcher.MatchCompound(expression.Parameters.Value2);
						}
						else
						{
							// A kind that is neither Value1 nor Value2 fails, even when it equals
							// the matcher's kind.
							propResult = MatchResult.Fail;
						}

					}
					else
					{
						propResult = MatchResult.Fail;
					}

					if (!propResult.Success)
					{
						return propResult;
					}

					result = result.Combine(propResult);
				}
				else
				{
					result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}

				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is TdsTitleDashesParameters)
				{
					TdsTitleDashesParameters expression = ((TdsTitleDashesParameters)(compound));
					// When the kinds differ, the iterator body is skipped and the sequence is
					// empty.
					if ((expression.Parameters.Kind == ParametersPropMatcher.Kind))
					{
						IEnumerable<IMatchResult> enumerable;
						if ((expression.Parameters.Kind == ChoiceKind.Value1))
						{
							enumerable = this.ParametersPropMatcher.Matcher.MultiMatchAtom(expression.Parameters.Value1, bs, ctxt);
						}
						else if ((expression.Parameters.Kind == ChoiceKind.Value2))
						{
							enumerable = this.ParametersPropMatcher.Matcher.MultiMatchCompound(expression.Parameters.Value2, bs, ctxt);
						}
						else
						{
							// Any kind other than Value1 or Value2 yields no bindings.
							yield break;
						}

						// Each binding set from the chosen alternative passes straight through,
						// since there is no further property to combine.
						foreach (IMatchResult MatchResult in enumerable)
						{
							bs = MatchResult;
							yield return bs; 
						}
						
					}
					
				}
				
			}

			/// <summary>
			/// Writes one clause for Parameters, "(TdsTitleDashesParameters _: ((@`_.Parameters`
			/// :C)))", where C is the choice matcher's own output.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTitleDashesParameters _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Parameters` :");
				ParametersPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public partial class TdsTdpMatcher : BaseTypeMatcher
		{
			
			/// <summary>
			/// Writes the TdsTdp pattern with clauses for Point, Set and Tdpid in that order, each
			/// prefixed by its property path, in the same form the other matchers use.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTdp _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Set` :");
				SetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Tdpid` :");
				TdpidPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public partial class TdsTotColsMatcher : BaseTypeMatcher
		{
			
			/// <summary>
			/// Equals is held as an OptionMatcher, whose Specified flag can mark it as
			/// unconstrained, while N is held as a plain IMatcher.
			/// </summary>
			private OptionMatcher EqualsPropMatcher;
			private IMatcher NPropMatcher;
			
			/// <summary>
			/// Stores both matchers as given, without checking them.
			/// </summary>
			public TdsTotColsMatcher(OptionMatcher EqualsPropMatcher, IMatcher NPropMatcher)
			{
				this.EqualsPropMatcher = EqualsPropMatcher;
				this.NPropMatcher = NPropMatcher;
			}
		}
	}
}
