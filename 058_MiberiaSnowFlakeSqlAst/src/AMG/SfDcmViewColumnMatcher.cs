/*
 * Matches an SfDcmViewColumn node by checking its Name property and then its Comment property with
 * the class's property matchers, which are declared outside this part of the partial class. Match
 * keeps only one outcome per property, MultiMatchCompound walks every combination of alternatives,
 * and GenerateMatchinePattern writes the equivalent pattern text.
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
		public partial class SfDcmViewColumnMatcher : BaseTypeMatcher
		{
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfDcmViewColumn)
				{
					var c = (SfDcmViewColumn)compound;
					IMatchResult mr;
					IMatchResult result;
					result = new MatchResult(true);
					// The checks stop at the first failure and return that sub-result itself, so
					// Comment is never examined when Name fails.
					mr = NamePropMatcher.MatchCompound(c.Name);
					if (!mr.Success)
					{
						return mr;
					}
					result = result.Combine(mr);
					mr = CommentPropMatcher.MatchCompound(c.Comment);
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
				if (compound is SfDcmViewColumn)
				{
					var c = (SfDcmViewColumn)compound;
					// Each Name alternative becomes the starting result for the Comment matcher.
					// For example, two Name results with three Comment results each give six
					// yields, in Name-major order.
					foreach (var m1 in NamePropMatcher.MultiMatchCompound(c.Name, result, ctxt))
					{
						result = m1;
						foreach (var m2 in CommentPropMatcher.MultiMatchCompound(c.Comment, result, ctxt))
						{
							result = m2;
							yield return result;
						}
					}
				}
				yield break;
			}
			/// <summary>
			/// Produces "(SfDcmViewColumn _: ((@`_.Name` :N)&amp;(@`_.Comment` :C)))", where N and
			/// C are the texts that the property matchers append.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfDcmViewColumn _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Comment` :");
				CommentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
