/*
 * Tests whether an AST node is an RSManagedByClause whose optional Set and Equals properties agree
 * with the stored option matchers, and writes the matching pattern text. For each property, a
 * present value needs a specified matcher that accepts it, and an absent value needs an
 * unspecified matcher; any other pairing fails. Match checks Set and then Equals, and returns the
 * first failing result. MultiMatchCompound feeds each Set result into the Equals check and yields
 * the results that remain.
 */
using System.Text;
using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor
	{
		public class RSManagedByClauseMatcher : BaseTypeMatcher
		{
			private OptionMatcher SetPropMatcher;
			private OptionMatcher EqualsPropMatcher;

			public RSManagedByClauseMatcher(OptionMatcher SetPropMatcher, OptionMatcher EqualsPropMatcher)
			{
				this.SetPropMatcher = SetPropMatcher;
				this.EqualsPropMatcher = EqualsPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				var result = MatchResult.Fail;
				if (compound is RSManagedByClause)
				{
					IMatchResult auxResult;
					var n = (RSManagedByClause)compound;
					result = new MatchResult(true);
					// Example: a node with Set present and Equals absent matches only when
					// SetPropMatcher is specified and accepts the value and EqualsPropMatcher is
					// unspecified.
					if (n.Set.HasValue && SetPropMatcher.Specified)
						auxResult = SetPropMatcher.Matcher.MatchAtom(n.Set.Value);
					else if (!n.Set.HasValue && !SetPropMatcher.Specified)
						auxResult = new MatchResult(true);
					else
						auxResult = MatchResult.Fail;
					if (auxResult.Success)
						result = result.Combine(auxResult);
					else
						return auxResult;
					// n.Equals here is the node's own property, tested with HasValue, and not the
					// inherited Equals method.
					if (n.Equals.HasValue && EqualsPropMatcher.Specified)
						auxResult = EqualsPropMatcher.Matcher.MatchAtom(n.Equals.Value);
					else if (!n.Equals.HasValue && !EqualsPropMatcher.Specified)
						auxResult = new MatchResult(true);
					else
						auxResult = MatchResult.Fail;
					if (auxResult.Success)
						result = result.Combine(auxResult);
					else
						return auxResult;
				}
				else
					result = MatchResult.Fail;
				return result;

			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var matchResult = currBs;
				if (compound is RSManagedByClause)
				{
					IEnumerable<IMatchResult> auxResults;
					var n = (RSManagedByClause)compound;
					// A Set mismatch ends the sequence at once with nothing yielded.
					if (n.Set.HasValue && SetPropMatcher.Specified)
						auxResults = SetPropMatcher.Matcher.MultiMatchAtom(n.Set.Value, matchResult, ctxt);
					else if (!n.Set.HasValue && !SetPropMatcher.Specified)
						auxResults = MatchResult.SingleElementSequence(matchResult);
					else
						yield break;
					foreach (var auxMatchResult in auxResults)
					{
						IEnumerable<IMatchResult> auxResults2;
						matchResult = auxMatchResult;
						// An Equals mismatch breaks out of the Set loop, which also ends the
						// iteration; the mismatch does not depend on the Set result, so no later
						// Set result could pass.
						if (n.Equals.HasValue && EqualsPropMatcher.Specified)
							auxResults2 = EqualsPropMatcher.Matcher.MultiMatchAtom(n.Equals.Value, matchResult, ctxt);
						else if (!n.Equals.HasValue && !EqualsPropMatcher.Specified)
							auxResults2 = MatchResult.SingleElementSequence(matchResult);
						else
							break;
						foreach (var auxMatchResult2 in auxResults2)
						{
							matchResult = auxMatchResult2;
							yield return matchResult;
						}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSManagedByClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Set` :");
				SetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Equals` :");
				EqualsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
