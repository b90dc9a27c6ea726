/*
 * Matches an OraIndexAttributeVisibleInvisible node through its VisibleOrInvisible atom. Match
 * combines the atom's single result into a success or returns its failure, and MultiMatchCompound
 * streams every binding the atom matcher yields from currBs. GenerateMatchinePattern nests the
 * atom's pattern under the node type name.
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
		public class OraIndexAttributeVisibleInvisibleMatcher
			: BaseTypeMatcher
		{
			/// <summary>
			/// Matcher for the VisibleOrInvisible atom, used by all three methods.
			/// </summary>
			readonly IMatcher VisibleOrInvisiblePropMatcher;

			public OraIndexAttributeVisibleInvisibleMatcher(
				IMatcher VisibleOrInvisiblePropMatcher
			)
			{
				this.VisibleOrInvisiblePropMatcher = VisibleOrInvisiblePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				// A node of any other type gives MatchResult.Fail, and the atom matcher is not
				// called.
				if (compound is OraIndexAttributeVisibleInvisible typed)
				{
					var result = new MatchResult(true);

					var VisibleOrInvisibleMatchResult = this.VisibleOrInvisiblePropMatcher.MatchAtom(typed.VisibleOrInvisible);
					if (!VisibleOrInvisibleMatchResult.Success)
					{
						// The atom's failure result is passed back as is.
						return VisibleOrInvisibleMatchResult;
					}
					// On success, the atom's result is merged into the starting success, which
					// carries no bindings of its own.
					result = result.Combine(VisibleOrInvisibleMatchResult);

					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Produces one result per binding from the VisibleOrInvisible matcher. A node of
			/// another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;

				if (compound is OraIndexAttributeVisibleInvisible typed)
				{
					foreach (var bs0 in this.VisibleOrInvisiblePropMatcher.MultiMatchAtom(typed.VisibleOrInvisible, bs, ctxt))
					{
						bs = bs0;
						yield return bs;

					}

				}
				
			}

			/// <summary>
			/// For example, with an atom pattern V this writes "(OraIndexAttributeVisibleInvisible
			/// _: ((@`_.VisibleOrInvisible` :V)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"{nameof(OraIndexAttributeVisibleInvisible)} _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append($"@`_.VisibleOrInvisible` :");
				this.VisibleOrInvisiblePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
