/*
 * Matches an OraColumnClausesActionSequence node by handing its Items list to an injected sequence
 * matcher for OraColumnClausesActionSequenceItem. Match gives one combined result or the sequence
 * matcher's failure. MultiMatchCompound yields every alternative the sequence matcher produces,
 * starting from the caller's current result.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System.Collections.Generic;

namespace Miberia.Ora.Sql.Ast.AMG
{
	partial class MatcherProcessor
	{
		public partial class OraColumnClausesActionSequenceMatcher : BaseTypeMatcher
		{
			ISeqMatcher<OraColumnClausesActionSequenceItem> ItemsPropMatcher;
			
			public OraColumnClausesActionSequenceMatcher(ISeqMatcher<OraColumnClausesActionSequenceItem> ItemsPropMatcher)
			{
				this.ItemsPropMatcher = ItemsPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraColumnClausesActionSequence)
				{
					OraColumnClausesActionSequence node = (OraColumnClausesActionSequence)compound;
					result = new MatchResult(true);
					IMatchResult 
					partialMatch = ItemsPropMatcher.Match(
					0,
					node.Items
					);
					// The sequence matcher's own failure result is passed back, not
					// MatchResult.Fail.
					if (!partialMatch.Success)
						return partialMatch;
					result = result.Combine(partialMatch);
				}
				else
					result = MatchResult.Fail;
				return result;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound
			(
				ICompound compound,
				IMatchResult currBs,
				IMatchContext ctxt
			)
			{
				IMatchResult currPath = currBs;
				// For any other node type, nothing is yielded.
				if (compound is OraColumnClausesActionSequence)
				{
					OraColumnClausesActionSequence node = (OraColumnClausesActionSequence)compound;
					foreach (IMatchResult xresult in ItemsPropMatcher.MultiMatch
					(
					0,
					node.Items,
					currPath,
					ctxt
					))
					{
						currPath = xresult;
						yield return currPath;
					}
				}
			}
		}
	}
}
