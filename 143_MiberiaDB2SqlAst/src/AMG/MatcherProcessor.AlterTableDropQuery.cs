/*
 * Matches Db2AlterTableDropQuery nodes by their optional Materialized value. The pattern side is
 * an OptionMatcher that says whether a value is expected and, if so, how to match it. Match and
 * MultiMatchCompound apply the same presence rules: Match returns a single result, while
 * MultiMatchCompound yields every alternative found by the inner atom matcher.
 * GenerateMatchinePattern delegates the property's text to the OptionMatcher.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;

namespace Miberia.DB2.Sql.Ast.AMG
{
    public partial class MatcherProcessor
    {

		public class Db2AlterTableDropQueryMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {

			/// <summary>
			/// Specified tells whether the pattern expects a Materialized value, and Matcher
			/// matches that value when both the node and the pattern have one.
			/// </summary>
			private Zenletia.Common.Tools.Matching.OptionMatcher MaterializedPropMatcher;

			public Db2AlterTableDropQueryMatcher(Zenletia.Common.Tools.Matching.OptionMatcher MaterializedPropMatcher) {
				this.MaterializedPropMatcher = MaterializedPropMatcher;
			}

			public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
			{
				Zenletia.Common.Tools.Matching.IMatchResult bs;
				if (compound is Db2AlterTableDropQuery)
				{
					Db2AlterTableDropQuery c = ((Db2AlterTableDropQuery)compound);
					bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult br;
					// Presence must agree. If the value is present and the pattern is specified,
					// the atom matcher decides. If both are absent, the match succeeds. If exactly
					// one is present, it fails. For example, a null Materialized with Specified
					// true reaches the last branch and fails.
					if (c.Materialized.HasValue && this.MaterializedPropMatcher.Specified) {
						br = this.MaterializedPropMatcher.Matcher.MatchAtom(c.Materialized.Value);
					} else if (!c.Materialized.HasValue && !this.MaterializedPropMatcher.Specified) {
						br = new Zenletia.Common.Tools.Matching.MatchResult(true);
					} else {
						br = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					if (!br.Success)
					{
						return br;
					}
					bs = bs.Combine(br);
				}
				else
				{
					bs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
				return bs;
			}

			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> 
			MultiMatchCompound(ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
				var br = currBs;
				if (compound is Db2AlterTableDropQuery)
				{
					Db2AlterTableDropQuery c = ((Db2AlterTableDropQuery)compound);
					System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> br2;
					if (c.Materialized.HasValue && this.MaterializedPropMatcher.Specified) {
						br2 = this.MaterializedPropMatcher.Matcher.MultiMatchAtom(c.Materialized.Value, br, ctxt);
					} else if (c.Materialized.HasValue || this.MaterializedPropMatcher.Specified) {
						yield break;
					} else {
						// Both are absent, so the incoming result passes through once, unchanged.
						br2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(br);
					}
					foreach (var bs2 in br2)
					{
						br = bs2;
						yield return br;
					}
				}
			}

			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("Db2AlterTableDropQuery _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Materialized` :");
				this.MaterializedPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
