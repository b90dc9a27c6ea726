/*
 * Matches Db2AlterTableVolatile nodes whose Value child satisfies a sub-matcher given to the
 * constructor. Match returns the single combined result. MultiMatchCompound yields each
 * alternative the sub-matcher finds from the incoming result. GenerateMatchinePattern nests the
 * sub-matcher's pattern under the Value label.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;

namespace Miberia.DB2.Sql.Ast.AMG
{
    public partial class MatcherProcessor
    {

		public class Db2AlterTableVolatileMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {

			/// <summary>
			/// Sub-matcher for Value, called in its compound form on the node's child.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;

			public Db2AlterTableVolatileMatcher(Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher) {
				this.ValuePropMatcher = ValuePropMatcher;
			}

			public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
			{
				Zenletia.Common.Tools.Matching.IMatchResult bs;
				if (compound is Db2AlterTableVolatile)
				{
					Db2AlterTableVolatile c = ((Db2AlterTableVolatile)compound);
					bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
					var br = this.ValuePropMatcher.MatchCompound(c.Value);
					// Returns the sub-matcher's failed result itself, so the caller sees its
					// details rather than the generic MatchResult.Fail.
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
				if (compound is Db2AlterTableVolatile)
				{
					Db2AlterTableVolatile c = ((Db2AlterTableVolatile)compound);
					// Each alternative from the Value matcher, starting from currBs, is yielded as
					// it arrives. A node of another type gives an empty sequence.
					foreach (var bs2 in this.ValuePropMatcher.MultiMatchCompound(c.Value, br, ctxt))
					{
						br = bs2;
						yield return br;
					}
				}
			}

			/// <summary>
			/// With a sub-pattern V, this writes (Db2AlterTableVolatile _: ((@`_.Value` :V))).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("Db2AlterTableVolatile _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				this.ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
