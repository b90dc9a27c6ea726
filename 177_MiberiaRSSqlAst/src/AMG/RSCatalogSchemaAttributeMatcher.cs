/*
 * Tests whether an AST node is an RSCatalogSchemaAttribute whose optional No and SchemaName
 * properties agree with the stored option matchers, and writes the same test as pattern text.
 * Match gives one yes-or-no result: it combines the success of each property check and returns the
 * first failing sub-result as is. MultiMatchCompound lazily passes a running result through the No
 * check and then the SchemaName check, and yields every result that survives both. An option check
 * succeeds when a value meets a specified matcher that accepts it, or when there is no value and
 * no matcher; any other pairing fails.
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
		public partial class RSCatalogSchemaAttributeMatcher : BaseTypeMatcher
		{
			public RSCatalogSchemaAttributeMatcher(OptionMatcher NoPropMatcher, OptionMatcher SchemaNamePropMatcher)
			{
				this.NoPropMatcher = NoPropMatcher;
				this.SchemaNamePropMatcher = SchemaNamePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				var result = MatchResult.Fail;
				if (compound is RSCatalogSchemaAttribute)
				{
					IMatchResult auxResult;
					var n = (RSCatalogSchemaAttribute)compound;
					result = new MatchResult(true);
					// Example: if No holds a value but NoPropMatcher is not Specified, the last
					// branch sets Fail, and the method returns it before SchemaName is looked at.
					if (n.No.HasValue && NoPropMatcher.Specified)
						auxResult = NoPropMatcher.Matcher.MatchAtom(n.No.Value);
					else if (!n.No.HasValue && !NoPropMatcher.Specified)
						auxResult = new MatchResult(true);
					else
						auxResult = MatchResult.Fail;
					if (auxResult.Success)
						result = result.Combine(auxResult);
					else
						return auxResult;
					if (n.SchemaName.HasValue && SchemaNamePropMatcher.Specified)
						auxResult = SchemaNamePropMatcher.Matcher.MatchCompound(n.SchemaName.Value);
					else if (!n.SchemaName.HasValue && !SchemaNamePropMatcher.Specified)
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
				if (compound is RSCatalogSchemaAttribute)
				{
					IEnumerable<IMatchResult> auxResults;
					var n = (RSCatalogSchemaAttribute)compound;
					// A presence mismatch ends the sequence with nothing yielded; the test depends
					// only on the node and the matcher, not on the running result, so no other
					// branch could fare better.
					if (n.No.HasValue && NoPropMatcher.Specified)
						auxResults = NoPropMatcher.Matcher.MultiMatchAtom(n.No.Value, matchResult, ctxt);
					else if (!n.No.HasValue && !NoPropMatcher.Specified)
						auxResults = MatchResult.SingleElementSequence(matchResult);
					else
						yield break;
					foreach (var auxMatchResult in auxResults)
					{
						IEnumerable<IMatchResult> auxResults2;
						matchResult = auxMatchResult;
						// This break leaves the loop over No results, and since no code follows
						// that loop, it ends the iteration; the SchemaName pairing is the same for
						// every No result, so the first mismatch stands for all.
						if (n.SchemaName.HasValue && SchemaNamePropMatcher.Specified)
							auxResults2 = SchemaNamePropMatcher.Matcher.MultiMatchCompound(n.SchemaName.Value, matchResult, ctxt);
						else if (!n.SchemaName.HasValue && !SchemaNamePropMatcher.Specified)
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
				// Writes (RSCatalogSchemaAttribute _: ((@`_.No` :…)&(@`_.SchemaName` :…))), with
				// each option matcher filling its own slot; the four opening and four closing
				// parentheses must stay balanced.
				builder.Append("(");
				builder.Append("RSCatalogSchemaAttribute _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.No` :");
				NoPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SchemaName` :");
				SchemaNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
