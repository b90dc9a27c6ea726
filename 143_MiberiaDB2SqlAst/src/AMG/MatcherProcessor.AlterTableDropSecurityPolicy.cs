/*
 * Matches Db2AlterTableDropSecurityPolicy nodes purely by type, since the matcher has no
 * sub-matchers and its constructor takes no arguments. Match succeeds or fails on the type test
 * alone.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;

namespace Miberia.DB2.Sql.Ast.AMG
{
    public partial class MatcherProcessor
    {

		public class Db2AlterTableDropSecurityPolicyMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {

			public Db2AlterTableDropSecurityPolicyMatcher() {
			}

			public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
			{
				Zenletia.Common.Tools.Matching.IMatchResult bs;
				if (compound is Db2AlterTableDropSecurityPolicy)
				{
					Db2AlterTableDropSecurityPolicy c = ((Db2AlterTableDropSecurityPolicy)compound);
					bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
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
				if (compound is Db2AlterTableDropSecurityPolicy)
				{
					Db2AlterTableDropSecurityPolicy c = ((Db2AlterTableDropSecurityPolicy)compound);
					// A matching node yields the incoming result exactly once, unchanged. A
					// non-matching node yields an empty sequence rather than a failure result.
					yield return br;
				}
			}

			/// <summary>
			/// Produces (Db2AlterTableDropSecurityPolicy _), the type test with nothing nested.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("Db2AlterTableDropSecurityPolicy _");
				builder.Append(")");
			}
		}
	}
}
