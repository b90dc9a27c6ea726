/*
 * Matches TdsSkipLine nodes against four option matchers, writes the matcher as pattern text, and
 * sets up the choice matcher for TdsSkipLineParameters. An optional property matches only when the
 * node's value presence agrees with the option matcher's Specified flag. Present values go to the
 * sub-matcher, and absent ones count as a neutral success. Match returns a single result and stops
 * at the first failure. MultiMatchCompound nests one loop per property, so every combination of
 * sub-results is yielded, each starting from the previous one's bindings.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using static Zenletia.Common.Tools.Matching.MatchResult;

namespace Miberia.T12Data.Script.Ast.AMG
{
	/// <summary>
	/// Product: T12Data
	/// </summary>
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		/// <summary>
		/// Grammar: TdsSkipLine
		///  Point Atom?
		///  Set Atom?
		///  OnOrOff Atom?
		///  Parameters TdsSkipLineParameters?
		/// </summary>
		public class TdsSkipLineMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// These are the option matchers for Point, Set, OnOrOff and Parameters, in the order
			/// they are checked.
			/// </summary>
			OptionMatcher PointPropMatcher;
			OptionMatcher SetPropMatcher;
			OptionMatcher OnOrOffPropMatcher;
			OptionMatcher ParametersPropMatcher;

			public TdsSkipLineMatcher(
				OptionMatcher PointPropMatcher,
				OptionMatcher SetPropMatcher,
				OptionMatcher OnOrOffPropMatcher,
				OptionMatcher ParametersPropMatcher
			)
			{
				this.PointPropMatcher = PointPropMatcher;
				this.SetPropMatcher = SetPropMatcher;
				this.OnOrOffPropMatcher = OnOrOffPropMatcher;
				this.ParametersPropMatcher = ParametersPropMatcher;
			}

			/// <summary>
			/// Starts from a plain success and folds in each property's result with Combine. The
			/// first failure is returned at once, so later properties are not checked; if Set
			/// fails, OnOrOff and Parameters are skipped.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsSkipLine)
				{
					var typedElement = (TdsSkipLine)compound;
					result = new MatchResult(true);
					IMatchResult tmpMatch;
					// Both absent gives a success without calling the sub-matcher. A value with no
					// specified matcher, or a specified matcher with no value, fails.
					if (typedElement.Point.HasValue && PointPropMatcher.Specified)
						tmpMatch = PointPropMatcher.Matcher.MatchAtom(typedElement.Point.Value);
					else if (!typedElement.Point.HasValue && !PointPropMatcher.Specified)
						tmpMatch = new MatchResult(true);
					else
						tmpMatch = Fail;
					if (!tmpMatch.Success) return tmpMatch;
					result = result.Combine(tmpMatch);
					if (typedElement.Set.HasValue && SetPropMatcher.Specified)
						tmpMatch = SetPropMatcher.Matcher.MatchAtom(typedElement.Set.Value);
					else if (!typedElement.Set.HasValue && !SetPropMatcher.Specified)
						tmpMatch = new MatchResult(true);
					else
						tmpMatch = Fail;
					if (!tmpMatch.Success) return tmpMatch;
					result = result.Combine(tmpMatch);
					if (typedElement.OnOrOff.HasValue && OnOrOffPropMatcher.Specified)
						tmpMatch = OnOrOffPropMatcher.Matcher.MatchAtom(typedElement.OnOrOff.Value);
					else if (!typedElement.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified)
						tmpMatch = new MatchResult(true);
					else
						tmpMatch = Fail;
					if (!tmpMatch.Success) return tmpMatch;
					result = result.Combine(tmpMatch);
					// Parameters is a compound and is checked with MatchCompound.
					if (typedElement.Parameters.HasValue && ParametersPropMatcher.Specified)
						tmpMatch = ParametersPropMatcher.Matcher.MatchCompound(typedElement.Parameters.Value);
					else if (!typedElement.Parameters.HasValue && !ParametersPropMatcher.Specified)
						tmpMatch = new MatchResult(true);
					else
						tmpMatch = Fail;
					if (!tmpMatch.Success) return tmpMatch;
					result = result.Combine(tmpMatch);
				}
				else
				{
					result = Fail;
				}
				return result;
			}

			/// <summary>
			/// Enumerates the product of the four sub-matchers' results depth-first. With two Point
			/// results and one result for each other property, two binding sets are yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult localBs = currBs;
				if (compound is TdsSkipLine)
				{
					var typedCompound = (TdsSkipLine)compound;
					IEnumerable<IMatchResult> iterd0;
					if (typedCompound.Point.HasValue && PointPropMatcher.Specified)
						iterd0 = PointPropMatcher.Matcher.MultiMatchAtom(typedCompound.Point.Value, localBs, ctxt);
					else if (!typedCompound.Point.HasValue && !PointPropMatcher.Specified)
						iterd0 = SingleElementSequence(localBs);
					else
						yield break;
					foreach (var item0 in iterd0)
					{
						localBs = item0;
						IEnumerable<IMatchResult> iterd1;
						// This check does not depend on item0, so a mismatch stops the enumeration
						// on the first pass, before any result is yielded.
						if (typedCompound.Set.HasValue && SetPropMatcher.Specified)
							iterd1 = SetPropMatcher.Matcher.MultiMatchAtom(typedCompound.Set.Value, localBs, ctxt);
						else if (!typedCompound.Set.HasValue && !SetPropMatcher.Specified)
							iterd1 = SingleElementSequence(localBs);
						else
							yield break;
						foreach (var item1 in iterd1)
						{
							localBs = item1;
							IEnumerable<IMatchResult> iterd2;
							if (typedCompound.OnOrOff.HasValue && OnOrOffPropMatcher.Specified)
								iterd2 = OnOrOffPropMatcher.Matcher.MultiMatchAtom(typedCompound.OnOrOff.Value, localBs, ctxt);
							else if (!typedCompound.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified)
								iterd2 = SingleElementSequence(localBs);
							else
								yield break;
							foreach (var item2 in iterd2)
							{
								localBs = item2;
								IEnumerable<IMatchResult> iterd3;
								if (typedCompound.Parameters.HasValue && ParametersPropMatcher.Specified)
									iterd3 = ParametersPropMatcher.Matcher.MultiMatchCompound(typedCompound.Parameters.Value, localBs, ctxt);
								else if (!typedCompound.Parameters.HasValue && !ParametersPropMatcher.Specified)
									iterd3 = SingleElementSequence(localBs);
								else
									yield break;
								foreach (var item3 in iterd3)
								{
									// The caller sees the bindings as they stand after all four
									// properties have been matched.
									localBs = item3;
									yield return localBs;
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Appends the type header, then four parenthesised property parts joined by &amp;,
			/// each holding the property path and its option matcher's text. The body and the
			/// header each get a closing parenthesis.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsSkipLine _")                        ;
				builder.Append(": ("                              );
				builder.Append("(");
				builder.Append("@`_.Point` :")                           ;
				PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Set` :")                             ;
				SetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OnOrOff` :")                         ;
				OnOrOffPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Parameters` :")                      ;
				ParametersPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")")                              ;
			}
		}

		/// <summary>
		/// Grammar: TdsSkipLineParameters
		///  Parameters Atom | TdsSkip
		/// </summary>
		public partial class TdsSkipLineParametersMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// This is the choice matcher whose Kind selects which Parameters alternative is
			/// accepted.
			/// </summary>
			ChoiceMatcher ParametersPropMatcher;

			/// <summary>
			/// Only stores the choice matcher; no check is made here.
			/// </summary>
			public TdsSkipLineParametersMatcher(ChoiceMatcher ParametersPropMatcher)
			{
				this.ParametersPropMatcher = ParametersPropMatcher;
			}
		}
	}
}
