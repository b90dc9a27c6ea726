/*
 * Matches an SfSetSingleVariable node on its Name and its Expression, both checked as compound
 * nodes in that order. Match short-circuits on the first failing property and otherwise returns a
 * success combining both. MultiMatchCompound yields every pairing of Name and Expression
 * alternatives. GenerateMatchinePattern writes the corresponding two-part pattern.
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
		public class SfSetSingleVariableMatcher : BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			private IMatcher ExpressionPropMatcher;
			public SfSetSingleVariableMatcher (IMatcher NamePropMatcher, IMatcher ExpressionPropMatcher )
			{
				this.NamePropMatcher = NamePropMatcher;
				this.ExpressionPropMatcher = ExpressionPropMatcher;
			}
			/// <summary>
			/// Any node that is not an SfSetSingleVariable gets MatchResult.Fail. A property
			/// failure instead returns that property's own result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfSetSingleVariable)
				{
					var c = (SfSetSingleVariable)compound;
					IMatchResult mr;
					IMatchResult result;
					result = new MatchResult(true);
					// Name is checked first, so an Expression is never examined for a node whose
					// Name fails.
					mr = NamePropMatcher.MatchCompound(c.Name);
					if (!mr.Success)
					{
						return mr;
					}
					result = result.Combine(mr);
					mr = ExpressionPropMatcher.MatchCompound(c.Expression);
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
				if (compound is SfSetSingleVariable)
				{
					var c = (SfSetSingleVariable)compound;
					// The Expression stream starts from each Name alternative in turn. For
					// example, one Name result with three Expression results gives three yields.
					foreach (var m1 in NamePropMatcher.MultiMatchCompound(c.Name, result, ctxt))
					{
						result = m1;
						foreach (var m2 in ExpressionPropMatcher.MultiMatchCompound(c.Expression, result, ctxt))
						{
							result = m2;
							yield return result;
						}
					}
				}
				yield break;
			}
			/// <summary>
			/// Produces "(SfSetSingleVariable _: ((@`_.Name` :N)&amp;(@`_.Expression` :E)))", where
			/// N and E come from the property matchers.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfSetSingleVariable _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Expression` :");
				ExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
