/*
 * Matches Db2AlterTableDropForeignKey nodes by checking the node type and then handing the node's
 * ConstraintName child to ConstraintNamePropMatcher. Match returns a single result.
 * MultiMatchCompound threads an incoming result through every alternative that the sub-matcher
 * yields. GenerateMatchinePattern writes the textual pattern with the sub-matcher's own pattern
 * nested inside it.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;

namespace Miberia.DB2.Sql.Ast.AMG
{
    public partial class MatcherProcessor
    {

		public partial class Db2AlterTableDropForeignKeyMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {

			public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
			{
				Zenletia.Common.Tools.Matching.IMatchResult bs;
				if (compound is Db2AlterTableDropForeignKey)
				{
					Db2AlterTableDropForeignKey c = ((Db2AlterTableDropForeignKey)compound);
					bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
					var br = this.ConstraintNamePropMatcher.MatchCompound(c.ConstraintName);
					// A failed sub-result is returned as it stands rather than being replaced with
					// MatchResult.Fail, so the caller sees what the property matcher reported.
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
				if (compound is Db2AlterTableDropForeignKey)
				{
					Db2AlterTableDropForeignKey c = ((Db2AlterTableDropForeignKey)compound);
					// A node of another type yields an empty sequence. Otherwise, each alternative
					// from the property matcher, started from currBs, is passed on in the order it
					// arrives.
					foreach (var bs2 in this.ConstraintNamePropMatcher.MultiMatchCompound(c.ConstraintName, br, ctxt))
					{
						br = bs2;
						yield return br;
					}
				}
			}

			/// <summary>
			/// With a sub-pattern P, this writes (Db2AlterTableDropForeignKey _:
			/// ((@`_.ConstraintName` :P))).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("Db2AlterTableDropForeignKey _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ConstraintName` :");
				this.ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
