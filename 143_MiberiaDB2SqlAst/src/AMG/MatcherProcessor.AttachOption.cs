/*
 * Matches Db2AttachOption nodes whose Value holds one of two alternatives, selected by a numeric
 * Kind. The pattern side is a ChoiceMatcher whose Kind must equal the node's Kind before its
 * Matcher is applied to the chosen alternative. Match turns a kind mismatch into a failure result,
 * while MultiMatchCompound yields nothing in that case. GenerateMatchinePattern delegates the
 * property's text to the ChoiceMatcher.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;

namespace Miberia.DB2.Sql.Ast.AMG
{
    public partial class MatcherProcessor
    {

		public class Db2AttachOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {

			/// <summary>
			/// Kind names the alternative the pattern expects, and Matcher is applied to that
			/// alternative of the node's Value.
			/// </summary>
			private Zenletia.Common.Tools.Matching.ChoiceMatcher ValuePropMatcher;

			public Db2AttachOptionMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher ValuePropMatcher) {
				this.ValuePropMatcher = ValuePropMatcher;
			}

			public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
			{
				Zenletia.Common.Tools.Matching.IMatchResult bs;
				if (compound is Db2AttachOption)
				{
					Db2AttachOption c = ((Db2AttachOption)compound);
					bs = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult br;
					// The node's Kind must equal the pattern's Kind. Kind 1 then matches Value1
					// and Kind 2 matches Value2. For example, node Kind 2 with pattern Kind 1
					// fails, and equal kinds other than 1 or 2 fail as well.
					if (c.Value.Kind == ValuePropMatcher.Kind) {
						if (c.Value.Kind == 1) {
							br = this.ValuePropMatcher.Matcher.MatchCompound(c.Value.Value1);
						} else if (c.Value.Kind == 2) {
							br = this.ValuePropMatcher.Matcher.MatchCompound(c.Value.Value2);
						} else {
							br = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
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
				if (compound is Db2AttachOption)
				{
					Db2AttachOption c = ((Db2AttachOption)compound);
					// Uses the same selection as Match, but a kind mismatch or an unhandled kind
					// yields no results instead of a failure result.
					if (c.Value.Kind == ValuePropMatcher.Kind) {
						if (c.Value.Kind == 1) {
							{
								foreach (var bs2 in this.ValuePropMatcher.Matcher.MultiMatchCompound(c.Value.Value1, br, ctxt))
								{
									br = bs2;
									yield return br;
								}
							}
						} else if (c.Value.Kind == 2) {
							{
								foreach (var bs2 in this.ValuePropMatcher.Matcher.MultiMatchCompound(c.Value.Value2, br, ctxt))
								{
									br = bs2;
									yield return br;
								}
							}
						} else {
						}
					} else {
					}
				}
			}

			/// <summary>
			/// With a choice pattern C, this writes (Db2AttachOption _: ((@`_.Value` :C))).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("Db2AttachOption _");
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
