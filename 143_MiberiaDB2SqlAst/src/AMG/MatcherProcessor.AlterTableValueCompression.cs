/*
 * Matches Db2AlterTableValueCompression nodes on two properties: Keyword, matched as an atom, and
 * Value, matched as a child compound. Both sub-matchers are given to the constructor. Match checks
 * them in that order and stops at the first failure. MultiMatchCompound nests the two searches so
 * that each keyword alternative seeds the value search. GenerateMatchinePattern joins the two
 * property patterns with an ampersand.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;

namespace Miberia.DB2.Sql.Ast.AMG
{
    public partial class MatcherProcessor
    {

		public class Db2AlterTableValueCompressionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {

			private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;

			private Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;

			public Db2AlterTableValueCompressionMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher) {
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.ValuePropMatcher = ValuePropMatcher;
			}

			public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
			{
				Zenletia.Common.Tools.Matching.IMatchResult bs;
				if (compound is Db2AlterTableValueCompression)
				{
					Db2AlterTableValueCompression c = ((Db2AlterTableValueCompression)compound);
					bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
					// Keyword is checked first. If it fails, Value is never matched and the
					// keyword's result is returned.
					var br = this.KeywordPropMatcher.MatchAtom(c.Keyword);
					if (!br.Success)
					{
						return br;
					}
					bs = bs.Combine(br);
					// Reached only after Keyword has succeeded. A Value failure is returned on its
					// own, so what Keyword added to bs is not returned.
					br = this.ValuePropMatcher.MatchCompound(c.Value);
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
				if (compound is Db2AlterTableValueCompression)
				{
					Db2AlterTableValueCompression c = ((Db2AlterTableValueCompression)compound);
					foreach (var bs2 in this.KeywordPropMatcher.MultiMatchAtom(c.Keyword, br, ctxt))
					{
						br = bs2;
						// Each Keyword alternative becomes the starting result for matching Value,
						// so the results form a cross product. For example, two keyword
						// alternatives, each with three value alternatives, yield six results, and
						// a keyword alternative with no value match yields none.
						foreach (var bs3 in this.ValuePropMatcher.MultiMatchCompound(c.Value, br, ctxt))
						{
							br = bs3;
							yield return br;
						}
					}
				}
			}

			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("Db2AlterTableValueCompression _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				this.KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// The two property parts are joined by &, giving (Db2AlterTableValueCompression _:
				// ((@`_.Keyword` :K)&(@`_.Value` :V))).
				builder.Append("&");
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
