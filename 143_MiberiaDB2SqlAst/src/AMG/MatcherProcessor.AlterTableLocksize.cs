/*
 * Matches Db2AlterTableLocksize nodes whose Keyword value satisfies a sub-matcher given to the
 * constructor. Match tests the type, then combines a successful start with the keyword's atom
 * match. MultiMatchCompound passes the incoming result to the sub-matcher and yields each
 * alternative it finds. GenerateMatchinePattern writes the type and nests the keyword sub-pattern.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;

namespace Miberia.DB2.Sql.Ast.AMG
{
    public partial class MatcherProcessor
    {

		public class Db2AlterTableLocksizeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {

			/// <summary>
			/// Sub-matcher for Keyword. Keyword is handed over as an atom value through MatchAtom
			/// and MultiMatchAtom, not as a child compound.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;

			public Db2AlterTableLocksizeMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher) {
				this.KeywordPropMatcher = KeywordPropMatcher;
			}

			public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
			{
				Zenletia.Common.Tools.Matching.IMatchResult bs;
				if (compound is Db2AlterTableLocksize)
				{
					Db2AlterTableLocksize c = ((Db2AlterTableLocksize)compound);
					bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
					var br = this.KeywordPropMatcher.MatchAtom(c.Keyword);
					// A keyword mismatch returns the sub-matcher's own failed result at once.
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
				if (compound is Db2AlterTableLocksize)
				{
					Db2AlterTableLocksize c = ((Db2AlterTableLocksize)compound);
					// Each alternative for the keyword replaces br and is yielded in turn. A node
					// of another type produces no results.
					foreach (var bs2 in this.KeywordPropMatcher.MultiMatchAtom(c.Keyword, br, ctxt))
					{
						br = bs2;
						yield return br;
					}
				}
			}

			/// <summary>
			/// With a sub-pattern K, this writes (Db2AlterTableLocksize _: ((@`_.Keyword` :K))).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("Db2AlterTableLocksize _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				this.KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
