/*
 * Matches a TdsTptFilterInputOutput node by running one matcher on its SchemaReference compound
 * and another on its SchemaReference2 compound, and writes the same shape out as pattern text.
 * Match gives one result and checks the first reference before the second. MultiMatchCompound
 * enumerates every combined binding set. GenerateMatchinePattern joins the two sub-patterns with &
 * inside the type's own pattern.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.T12Data.Script.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	public class TdsTptFilterInputOutputMatcher : BaseTypeMatcher
	{
		private IMatcher SchemaReferencePropMatcher;

		private IMatcher SchemaReference2PropMatcher;

		public TdsTptFilterInputOutputMatcher(IMatcher SchemaReferencePropMatcher, IMatcher SchemaReference2PropMatcher)
		{
			this.SchemaReferencePropMatcher = SchemaReferencePropMatcher;
			this.SchemaReference2PropMatcher = SchemaReference2PropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is TdsTptFilterInputOutput tdsTptFilterInputOutput)
			{
				IMatchResult result = new MatchResult(success: true);

				// A failing sub-result is returned as it is rather than MatchResult.Fail, and
				// SchemaReference2 is never tried once SchemaReference has failed.
				var matchResult = SchemaReferencePropMatcher.MatchCompound(tdsTptFilterInputOutput.SchemaReference);
				if (!matchResult.Success)
				{
					return matchResult;
				}

				result = result.Combine(matchResult);

				matchResult = SchemaReference2PropMatcher.MatchCompound(tdsTptFilterInputOutput.SchemaReference2);
				if (!matchResult.Success)
				{
					return matchResult;
				}

				result = result.Combine(matchResult);

				return result;
			}

			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var result = currBs;
			if (compound is TdsTptFilterInputOutput tdsTptFilterInputOutput)
			{
				// Each SchemaReference candidate becomes the starting bindings for
				// SchemaReference2, so 2 first results with 3 second results each give 6 results;
				// a node of another type gives none.
				foreach (var item in SchemaReferencePropMatcher.MultiMatchCompound(tdsTptFilterInputOutput.SchemaReference, result, ctxt))
				{
					result = item;

					foreach (var item2 in SchemaReference2PropMatcher.MultiMatchCompound(tdsTptFilterInputOutput.SchemaReference2, result, ctxt))
					{
						result = item2;

						yield return result;
					}
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			// Output shape: (TdsTptFilterInputOutput _: ((@`_.SchemaReference`
			// :A)&(@`_.SchemaReference2` :B))), where A and B are the appended sub-patterns.
			builder.Append("(");
			builder.Append("TdsTptFilterInputOutput _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.SchemaReference` :");
			this.SchemaReferencePropMatcher.GenerateMatchinePattern(builder);

			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.SchemaReference2` :");
			this.SchemaReference2PropMatcher.GenerateMatchinePattern(builder);

			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
}
