/*
 * Matches TdsSideTitles and TdsSideTitlesParameters nodes against configured sub-matchers and
 * writes each matcher out as pattern text. The multi-match methods pass a bindings result through
 * one nested loop per property, so each result from one property's matcher becomes the start for
 * the next, and every full combination is yielded lazily. An optional property matches only when
 * its presence on the node agrees with whether its option matcher is specified. A choice property
 * matches only when its kind tag agrees.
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
		/// Grammar: TdsSideTitles
		///  Point Atom?
		///  Set Atom?
		///  OnOrOff Atom?
		///  Parameters TdsSideTitlesParameters?
		/// </summary>
		public partial class TdsSideTitlesMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Enumerates every binding set under which the node matches, as a depth-first product
			/// over Point, Set, OnOrOff and Parameters in that order. A node of another type, or
			/// any property failing its presence check, gives an empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult localBs = currBs;
				if (compound is TdsSideTitles)
				{
					var typedCompound = (TdsSideTitles)compound;
					IEnumerable<IMatchResult> iterd0;
					// Value and matcher both present delegates to the sub-matcher. Both absent
					// passes the current bindings through as a one-item sequence. A value without
					// a specified matcher, or the reverse, ends the enumeration with no results.
					if (typedCompound.Point.HasValue && PointPropMatcher.Specified)
						iterd0 = PointPropMatcher.Matcher.MultiMatchAtom(typedCompound.Point.Value, localBs, ctxt);
					else if (!typedCompound.Point.HasValue && !PointPropMatcher.Specified)
						iterd0 = SingleElementSequence(localBs);
					else
						yield break;
					foreach (var item0 in iterd0)
					{
						// localBs carries the bindings gathered so far into the next property's
						// matcher. If Point yields two results, Set is tried once from each.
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
			/// Appends (TdsSideTitles _: ((@`_.Point` :…)&amp;(@`_.Set` :…)&amp;(@`_.OnOrOff`
			/// :…)&amp;(@`_.Parameters` :…))), where each part ends with its property matcher's own
			/// text. All four parts are written whether or not the matchers are specified.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsSideTitles _")                        ;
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
		/// Grammar: TdsSideTitlesParameters
		///  Parameters Atom | TdsSkip
		/// </summary>
		public class TdsSideTitlesParametersMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// The Kind of this choice matcher names the one Parameters alternative it accepts.
			/// </summary>
			ChoiceMatcher ParametersPropMatcher;

			public TdsSideTitlesParametersMatcher(ChoiceMatcher ParametersPropMatcher)
			{
				this.ParametersPropMatcher = ParametersPropMatcher;
			}

			/// <summary>
			/// Succeeds only for a TdsSideTitlesParameters whose Parameters kind equals the choice
			/// matcher's kind. Kind 1 is checked as an atom and kind 2 as a compound; any other
			/// kind fails. A failed sub-match is returned as it is.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsSideTitlesParameters)
				{
					var typedElement = (TdsSideTitlesParameters)compound;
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
			/// Lazy counterpart of Match that yields each binding set from the selected
			/// alternative, starting from currBs. A wrong node type or a kind mismatch yields
			/// nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult localBs = currBs;
				if (compound is TdsSideTitlesParameters)
				{
					var typedElement = (TdsSideTitlesParameters)compound;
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
			/// Writes (TdsSideTitlesParameters _: ((@`_.Parameters` :…))), with the choice
			/// matcher's text inside the inner group.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(")                              ;
				builder.Append("TdsSideTitlesParameters _")                        ;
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
