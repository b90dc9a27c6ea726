/*
 * Single-pass matching for a TSqlMoveToSequence node. The MoveTo elements go to a sequence matcher
 * of TSqlMoveTo items, and the optional RecoveryOption goes to an OptionMatcher. The node succeeds
 * only when both pass, and the first failing result is returned as is.
 */
#nullable disable

using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Transact.Sql.Ast.AMG {
  using AMProcessor = MatcherProcessor;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		public partial class TSqlMoveToSequenceMatcher : BaseTypeMatcher {
				/// <summary>
				/// Typed sequence matcher: it receives the whole MoveTo collection rather than one
				/// node.
				/// </summary>
				private ISeqMatcher<TSqlMoveTo> MoveToPropMatcher;
				private OptionMatcher RecoveryOptionPropMatcher;

			public TSqlMoveToSequenceMatcher(
					ISeqMatcher<TSqlMoveTo> MoveToPropMatcher,
					OptionMatcher RecoveryOptionPropMatcher) {
				this.MoveToPropMatcher = MoveToPropMatcher;
				this.RecoveryOptionPropMatcher = RecoveryOptionPropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				if(compound is TSqlMoveToSequence) {
					TSqlMoveToSequence _ = (TSqlMoveToSequence)compound;
					var res = new MatchResult(true);
					// The sequence matcher is called with 0 as its first argument together with
					// the node's MoveTo collection.
					var propres = MoveToPropMatcher.Match(0, _.MoveTo);
					if (!propres.Success)
						return propres;
					res = res.Combine(propres);
					// Both present: delegate. Both absent: succeed. Presence and Specified
					// disagree: fail.
					if (_.RecoveryOption.HasValue && RecoveryOptionPropMatcher.Specified) {
						propres = RecoveryOptionPropMatcher.Matcher.MatchCompound(_.RecoveryOption.Value);
					} else if (!_.RecoveryOption.HasValue && !RecoveryOptionPropMatcher.Specified) {
						propres = new MatchResult(true);
					} else {
						propres = MatchResult.Fail;
					}
					if(!propres.Success)
						return propres;
					res = res.Combine(propres);
					return res;
				}
				return MatchResult.Fail;
			}
        }
	}
}
