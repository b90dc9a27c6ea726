/*
 * Matches Db2AlterTablePctfree nodes whose Pctfree child satisfies a sub-matcher passed to the
 * constructor. Match tests the type, then combines a successful start with the child's compound
 * match. MultiMatchCompound starts the child search from the incoming result and yields each
 * alternative. GenerateMatchinePattern writes the type and the nested Pctfree sub-pattern.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;

namespace Miberia.DB2.Sql.Ast.AMG
{
    public partial class MatcherProcessor
    {

		public class Db2AlterTablePctfreeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {

			/// <summary>
			/// Sub-matcher for Pctfree. It is called with MatchCompound and MultiMatchCompound, so
			/// it receives a child node rather than an atom.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher PctfreePropMatcher;

			public Db2AlterTablePctfreeMatcher(Zenletia.Common.Tools.Matching.IMatcher PctfreePropMatcher) {
				this.PctfreePropMatcher = PctfreePropMatcher;
			}

			public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
			{
				Zenletia.Common.Tools.Matching.IMatchResult bs;
				if (compound is Db2AlterTablePctfree)
				{
					Db2AlterTablePctfree c = ((Db2AlterTablePctfree)compound);
					bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
					var br = this.PctfreePropMatcher.MatchCompound(c.Pctfree);
					// Returns the child's failed result directly, skipping the combine step.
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
				if (compound is Db2AlterTablePctfree)
				{
					Db2AlterTablePctfree c = ((Db2AlterTablePctfree)compound);
					// Alternatives from the child matcher are yielded one by one. A node of
					// another type yields none.
					foreach (var bs2 in this.PctfreePropMatcher.MultiMatchCompound(c.Pctfree, br, ctxt))
					{
						br = bs2;
						yield return br;
					}
				}
			}

			/// <summary>
			/// With a sub-pattern P, this writes (Db2AlterTablePctfree _: ((@`_.Pctfree` :P))).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("Db2AlterTablePctfree _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Pctfree` :");
				this.PctfreePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
