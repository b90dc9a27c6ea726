/*
 * Matches TdsSkip nodes, whose two properties Equals and N are both required atoms, and writes the
 * matcher as pattern text. Match checks Equals and then N, stopping at the first failure.
 * MultiMatchCompound nests N's matches inside each of Equals' matches, so bindings flow from one
 * to the next.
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
		/// Grammar: TdsSkip
		///  Equals Atom
		///  N Atom
		/// </summary>
		public class TdsSkipMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Both sub-matchers are applied unconditionally; unlike the optional properties, there
			/// is no presence check.
			/// </summary>
			IMatcher EqualsPropMatcher;
			IMatcher NPropMatcher;

			public TdsSkipMatcher(
				IMatcher EqualsPropMatcher,
				IMatcher NPropMatcher
			)
			{
				this.EqualsPropMatcher = EqualsPropMatcher;
				this.NPropMatcher = NPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is TdsSkip)
				{
					var typedElement = (TdsSkip)compound;
					result = new MatchResult(true);
					IMatchResult tmpMatch;
					tmpMatch = EqualsPropMatcher.MatchAtom(typedElement.Equals);
					// Because the failed result is returned at once, N is never tried when Equals
					// fails.
					if (!tmpMatch.Success) return tmpMatch;
					result = result.Combine(tmpMatch);
					tmpMatch = NPropMatcher.MatchAtom(typedElement.N);
					if (!tmpMatch.Success) return tmpMatch;
					result = result.Combine(tmpMatch);
				}
				else
				{
					result = Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult localBs = currBs;
				if (compound is TdsSkip)
				{
					var typedCompound = (TdsSkip)compound;
					// For each binding set from Equals, N is matched starting from it. Two Equals
					// results that each give one N result yield two results in all.
					foreach (var item0 in EqualsPropMatcher.MultiMatchAtom(typedCompound.Equals, localBs, ctxt))
					{
						localBs = item0;
						foreach (var item1 in NPropMatcher.MultiMatchAtom(typedCompound.N, localBs, ctxt))
						{
							localBs = item1;
							yield return localBs;
						}
					}
				}
			}
			/// <summary>
			/// Writes (TdsSkip _: ((@`_.Equals` :…)&amp;(@`_.N` :…))), each part ending with its
			/// matcher's text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsSkip _")                        ;
				builder.Append(": ("                              );
				builder.Append("(");
				builder.Append("@`_.Equals` :")                          ;
				EqualsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.N` :")                               ;
				NPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")")                              ;
			}
		}
	}
}
