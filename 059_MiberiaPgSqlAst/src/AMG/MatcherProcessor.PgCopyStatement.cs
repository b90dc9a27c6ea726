/*
 * Adds multi-result matching and pattern text to the PgCopyStatement matcher, covering its
 * optional Binary atom, its TargetOrSource compound and its CopyOptions sequence.
 */
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST.AMG;

namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {

	public partial class PgCopyStatementMatcher : BaseTypeMatcher {
		/// <summary>
		/// Nests Binary, TargetOrSource and CopyOptions in that order, and yields only the
		/// combinations that pass all three, each extending currBs. Any other node type yields
		/// nothing.
		/// </summary>
		public override IEnumerable< IMatchResult > MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is PgCopyStatement) {
				PgCopyStatement c = (PgCopyStatement) compound;
			
				IEnumerable<IMatchResult> seq35 = default(IEnumerable<IMatchResult>);
				if (c.Binary.HasValue && BinaryPropMatcher.Specified) {
					seq35 = BinaryPropMatcher.Matcher.MultiMatchAtom(c.Binary.Value, bs, ctxt);
				} else if (!c.Binary.HasValue && !BinaryPropMatcher.Specified) {
					seq35 = MatchResult.SingleElementSequence(bs);
				} else {
					// A Binary flag on only one side, node or pattern, ends the sequence with no
					// results.
					yield break;
				}
			
				foreach (IMatchResult bs1 in seq35) {
					bs = bs1;
				
					foreach (IMatchResult bs2 in TargetOrSourcePropMatcher.MultiMatchCompound(c.TargetOrSource, bs, ctxt)) {
						bs = bs2;
					
						// CopyOptions is matched as a sequence starting at index 0.
						foreach (IMatchResult bs3 in CopyOptionsPropMatcher.MultiMatch(0, c.CopyOptions, bs, ctxt)) {
							bs = bs3;
							yield return bs;
						}
					
					}
				
				}
			
			}
		
		}
	
		/// <summary>
		/// Writes the PgCopyStatement type bound to _ followed by three &amp;-joined terms, with
		/// each property's sub-pattern after its colon.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("PgCopyStatement _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Binary` :" );
			BinaryPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&" );
			builder.Append("(");
			builder.Append("@`_.TargetOrSource` :" );
			TargetOrSourcePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&" );
			builder.Append("(");
			builder.Append("@`_.CopyOptions` :" );
			CopyOptionsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}	
	}		
    }
}
