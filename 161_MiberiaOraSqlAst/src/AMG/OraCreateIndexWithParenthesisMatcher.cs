/*
 * Matches an OraCreateIndexWithParenthesis node by passing its one child, the CreateIndex
 * compound, to an injected matcher. Match returns that child's result, MultiMatchCompound streams
 * the child's bindings, and GenerateMatchinePattern wraps the child's pattern text in this node
 * type's frame.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
	partial class MatcherProcessor
	{
		public class OraCreateIndexWithParenthesisMatcher
			: BaseTypeMatcher
		{
			/// <summary>
			/// Matcher for the CreateIndex child. Because the child is a compound, it is called
			/// through MatchCompound and MultiMatchCompound rather than the atom methods.
			/// </summary>
			readonly IMatcher CreateIndexPropMatcher;

			public OraCreateIndexWithParenthesisMatcher(
				IMatcher CreateIndexPropMatcher
			)
			{
				this.CreateIndexPropMatcher = CreateIndexPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				// A node of any other type fails before the child is looked at.
				if (compound is OraCreateIndexWithParenthesis typed)
				{
					var result = new MatchResult(true);

					var CreateIndexMatchResult = this.CreateIndexPropMatcher.MatchCompound(typed.CreateIndex);
					if (!CreateIndexMatchResult.Success)
					{
						// A failure from the child is returned unchanged, so it carries the child
						// matcher's own result.
						return CreateIndexMatchResult;
					}
					result = result.Combine(CreateIndexMatchResult);

					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Produces one result for each binding the child matcher derives from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;

				if (compound is OraCreateIndexWithParenthesis typed)
				{
					foreach (var bs0 in this.CreateIndexPropMatcher.MultiMatchCompound(typed.CreateIndex, bs, ctxt))
					{
						bs = bs0;
						yield return bs;

					}

				}
				
			}

			/// <summary>
			/// For example, with a child pattern C this writes "(OraCreateIndexWithParenthesis _:
			/// ((@`_.CreateIndex` :C)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"{nameof(OraCreateIndexWithParenthesis)} _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append($"@`_.CreateIndex` :");
				this.CreateIndexPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
