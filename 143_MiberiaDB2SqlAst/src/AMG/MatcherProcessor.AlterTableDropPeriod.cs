/*
 * Matches Db2AlterTableDropPeriod nodes whose PeriodName child satisfies a sub-matcher given to
 * the constructor. Match tests the type, starts from a successful result and combines in the
 * sub-matcher's result. MultiMatchCompound yields one result for each alternative the sub-matcher
 * finds from the incoming result. GenerateMatchinePattern nests the sub-matcher's pattern under
 * the PeriodName label.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;

namespace Miberia.DB2.Sql.Ast.AMG
{
    public partial class MatcherProcessor
    {

		public class Db2AlterTableDropPeriodMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {

			/// <summary>
			/// Sub-matcher for PeriodName. Both match methods call it in its compound form, so it
			/// receives the node's child rather than an atom value.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher PeriodNamePropMatcher;

			public Db2AlterTableDropPeriodMatcher(Zenletia.Common.Tools.Matching.IMatcher PeriodNamePropMatcher) {
				this.PeriodNamePropMatcher = PeriodNamePropMatcher;
			}

			public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
			{
				Zenletia.Common.Tools.Matching.IMatchResult bs;
				if (compound is Db2AlterTableDropPeriod)
				{
					Db2AlterTableDropPeriod c = ((Db2AlterTableDropPeriod)compound);
					bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
					var br = this.PeriodNamePropMatcher.MatchCompound(c.PeriodName);
					// Stops at the first failure and returns the sub-matcher's own result rather
					// than a generic failure.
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
				if (compound is Db2AlterTableDropPeriod)
				{
					Db2AlterTableDropPeriod c = ((Db2AlterTableDropPeriod)compound);
					// Each alternative replaces br and is yielded as it arrives, so the search
					// stays lazy and stops whenever the caller stops enumerating.
					foreach (var bs2 in this.PeriodNamePropMatcher.MultiMatchCompound(c.PeriodName, br, ctxt))
					{
						br = bs2;
						yield return br;
					}
				}
			}

			/// <summary>
			/// With a sub-pattern P, this writes (Db2AlterTableDropPeriod _: ((@`_.PeriodName`
			/// :P))).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("Db2AlterTableDropPeriod _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.PeriodName` :");
				this.PeriodNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
