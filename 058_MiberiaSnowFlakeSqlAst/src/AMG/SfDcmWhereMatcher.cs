/*
 * Matches an SfDcmWhere node by handing its Expr child to one injected matcher that treats the
 * child as a compound node. Match gives a single outcome and MultiMatchCompound streams each
 * alternative the child matcher finds. The pattern writer wraps the child's pattern in the node's
 * type label.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public class SfDcmWhereMatcher : BaseTypeMatcher
		{
			private IMatcher ExprPropMatcher;
			public SfDcmWhereMatcher (IMatcher ExprPropMatcher )
			{
				this.ExprPropMatcher = ExprPropMatcher;
			}
			/// <summary>
			/// The node succeeds exactly when Expr succeeds. On failure the child's own result is
			/// returned, not MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfDcmWhere)
				{
					var c = (SfDcmWhere)compound;
					IMatchResult mr;
					IMatchResult result;
					result = new MatchResult(true);
					mr = ExprPropMatcher.MatchCompound(c.Expr);
					if (!mr.Success)
					{
						return mr;
					}
					result = result.Combine(mr);
					return result;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult result = currBs;
				if (compound is SfDcmWhere)
				{
					var c = (SfDcmWhere)compound;
					// Yields nothing when Expr has no match, and yields one result per Expr
					// alternative otherwise.
					foreach (var m1 in ExprPropMatcher.MultiMatchCompound(c.Expr, result, ctxt))
					{
						result = m1;
						yield return result;
					}
				}
				yield break;
			}
			/// <summary>
			/// Example output: "(SfDcmWhere _: ((@`_.Expr` :E)))", with E written by
			/// ExprPropMatcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfDcmWhere _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
