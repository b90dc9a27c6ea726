/*
 * Matches TdsSkipDouble nodes and their TdsSkipDoubleParameters child against configured
 * sub-matchers, and writes each matcher as pattern text. TdsSkipDouble has four optional
 * properties, each paired with an option matcher whose Specified flag must agree with whether the
 * node carries a value. The parameters node holds a two-way choice selected by a kind tag. Match
 * returns one result and stops at the first failing property. MultiMatchCompound enumerates every
 * binding combination by nesting one loop per property and feeding each result into the next.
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
		/// Grammar: TdsSkipDouble
		///  Point Atom?
		///  Set Atom?
		///  OnOrOff Atom?
		///  Parameters TdsSkipDoubleParameters?
		/// </summary>
		public class TdsSkipDoubleMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// There is one option matcher per optional property. Specified says whether the
			/// property must be present, and Matcher is consulted only when the node also has a
			/// value.
			/// </summary>
			OptionMatcher PointPropMatcher;
			OptionMatcher SetPropMatcher;
			OptionMatcher OnOrOffPropMatcher;
			OptionMatcher ParametersPropMatcher;

			public TdsSkipDoubleMatcher(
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
			/// Checks Point, Set, OnOrOff and Parameters in that order, combining each success into
			/// result and returning the first failure unchanged. A node of another type fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsSkipDouble)
				{
					var typedElement = (TdsSkipDouble)compound;
					result = new MatchResult(true);
					IMatchResult tmpMatch;
					// Presence must agree. Point set on the node with the option unspecified
					// fails, while both absent counts as a success without calling any matcher.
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
					// Parameters is a compound child, so it goes through MatchCompound rather than
					// MatchAtom.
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
			/// Lazy counterpart of Match. The four nested loops yield the cross product of the
			/// sub-matchers' results, and each inner loop starts from the bindings of its outer
			/// item.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult localBs = currBs;
				if (compound is TdsSkipDouble)
				{
					var typedCompound = (TdsSkipDouble)compound;
					IEnumerable<IMatchResult> iterd0;
					// An absent property paired with an unspecified option passes the current
					// bindings through as a one-item sequence. A presence mismatch ends the whole
					// enumeration with no results.
					if (typedCompound.Point.HasValue && PointPropMatcher.Specified)
						iterd0 = PointPropMatcher.Matcher.MultiMatchAtom(typedCompound.Point.Value, localBs, ctxt);
					else if (!typedCompound.Point.HasValue && !PointPropMatcher.Specified)
						iterd0 = SingleElementSequence(localBs);
					else
						yield break;
					foreach (var item0 in iterd0)
					{
						// Each level overwrites localBs so that the next property starts from the
						// bindings this item produced.
						localBs = item0;
						IEnumerable<IMatchResult> iterd1;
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
									localBs = item3;
									yield return localBs;
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Appends (TdsSkipDouble _: ((@`_.Point` :…)&amp;(@`_.Set` :…)&amp;(@`_.OnOrOff`
			/// :…)&amp;(@`_.Parameters` :…))), each part ending with its option matcher's text. All
			/// four parts are written regardless of Specified.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsSkipDouble _")                        ;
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
		/// Grammar: TdsSkipDoubleParameters
		///  Parameters Atom | TdsSkip
		/// </summary>
		public class TdsSkipDoubleParametersMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// The Kind of this choice matcher names the alternative it accepts, and its Matcher
			/// checks that alternative.
			/// </summary>
			ChoiceMatcher ParametersPropMatcher;

			public TdsSkipDoubleParametersMatcher(ChoiceMatcher ParametersPropMatcher)
			{
				this.ParametersPropMatcher = ParametersPropMatcher;
			}

			/// <summary>
			/// Fails unless the node's Parameters kind equals the expected kind. Kind 1 is matched
			/// as an atom via Value1 and kind 2 as a compound via Value2; any other kind fails even
			/// when the tags agree.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsSkipDoubleParameters)
				{
					var typedElement = (TdsSkipDoubleParameters)compound;
					result = new MatchResult(true);
					IMatchResult tmpMatch;
					if (typedElement.Parameters.Kind == ParametersPropMatcher.Kind)
					{
						if (typedElement.Parameters.Kind == 1)
							tmpMatch = ParametersPropMatcher.Matcher.MatchAtom(typedElement.Parameters.Value1);
						else if (typedElement.Parameters.Kind == 2)
							tmpMatch = ParametersPropMatcher.Matcher.MatchCompound(typedElement.Parameters.Value2);
						else
							tmpMatch = Fail;
					}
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
			/// Yields each binding set from the selected alternative, starting at currBs. A
			/// different node type or kind tag yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult localBs = currBs;
				if (compound is TdsSkipDoubleParameters)
				{
					var typedElement = (TdsSkipDoubleParameters)compound;
					if (typedElement.Parameters.Kind == ParametersPropMatcher.Kind)
					{
						IEnumerable<IMatchResult> iterd0;
						if (typedElement.Parameters.Kind == 1)
							iterd0 = ParametersPropMatcher.Matcher.MultiMatchAtom(typedElement.Parameters.Value1, localBs, ctxt);
						else
						if (typedElement.Parameters.Kind == 2)
							iterd0 = ParametersPropMatcher.Matcher.MultiMatchCompound(typedElement.Parameters.Value2, localBs, ctxt);
						else
							yield break;
						foreach (var item0 in iterd0)
						{
							localBs = item0;
							yield return localBs;
						}
					}
				}
			}
			/// <summary>
			/// Writes the type header and one Parameters group containing the choice matcher's
			/// text, then closes both parentheses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(")                              ;
				builder.Append("TdsSkipDoubleParameters _")                        ;
				builder.Append(": ("                              );
				builder.Append("(");
				builder.Append("@`_.Parameters` :")                      ;
				ParametersPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")")                              ;
				builder.Append(")")                              ;
			}
		}
	}
}
