/*
 * Matches an SfSetMultipleVariables node by running one sequence matcher over its Names list and
 * another over its Expressions list, each starting at position 0. Match checks Names first and
 * returns the first failure, or else combines both outcomes. MultiMatchCompound nests the two
 * sequence streams, Names outside. The pattern text joins both sequence patterns with "&".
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
		public class SfSetMultipleVariablesMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// The two lists have separate matchers and are checked one after the other, each
			/// against its own list.
			/// </summary>
			private ISeqMatcher<SqlName> NamesPropMatcher;
			private ISeqMatcher<SqlExpr> ExpressionsPropMatcher;
			public SfSetMultipleVariablesMatcher (ISeqMatcher<SqlName> NamesPropMatcher, ISeqMatcher<SqlExpr> ExpressionsPropMatcher )
			{
				this.NamesPropMatcher = NamesPropMatcher;
				this.ExpressionsPropMatcher = ExpressionsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfSetMultipleVariables)
				{
					var c = (SfSetMultipleVariables)compound;
					IMatchResult mr;
					IMatchResult result;
					result = new MatchResult(true);
					// Expressions is examined only after Names succeeds, and the Names failure
					// result is what the caller receives.
					mr = NamesPropMatcher.Match(0, c.Names);
					if (!mr.Success)
					{
						return mr;
					}
					result = result.Combine(mr);
					mr = ExpressionsPropMatcher.Match(0, c.Expressions);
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
				if (compound is SfSetMultipleVariables)
				{
					var c = (SfSetMultipleVariables)compound;
					// Each Names alternative seeds the Expressions enumeration. For example, two
					// Names alternatives with two Expressions alternatives each give four yields.
					foreach (var m1 in NamesPropMatcher.MultiMatch(0, c.Names, result, ctxt))
					{
						result = m1;
						foreach (var m2 in ExpressionsPropMatcher.MultiMatch(0, c.Expressions, result, ctxt))
						{
							result = m2;
							yield return result;
						}
					}
				}
				yield break;
			}
			/// <summary>
			/// Writes "(SfSetMultipleVariables _: ((@`_.Names` :A)&amp;(@`_.Expressions` :B)))",
			/// with A and B from the two sequence matchers.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfSetMultipleVariables _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Names` :");
				NamesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Expressions` :");
				ExpressionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
