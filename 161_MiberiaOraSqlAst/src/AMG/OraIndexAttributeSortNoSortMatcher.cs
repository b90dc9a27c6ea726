/*
 * Matches an OraIndexAttributeSortNoSort node through its SortNoSort atom. Match returns one
 * result built from that atom's match, and MultiMatchCompound streams every binding the atom
 * matcher produces. GenerateMatchinePattern writes the node type with the atom's pattern nested
 * inside.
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
		public class OraIndexAttributeSortNoSortMatcher
			: BaseTypeMatcher
		{
			/// <summary>
			/// Matcher for the SortNoSort atom, used by all three methods.
			/// </summary>
			readonly IMatcher SortNoSortPropMatcher;

			public OraIndexAttributeSortNoSortMatcher(
				IMatcher SortNoSortPropMatcher
			)
			{
				this.SortNoSortPropMatcher = SortNoSortPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				// Any other node type fails at once.
				if (compound is OraIndexAttributeSortNoSort typed)
				{
					var result = new MatchResult(true);

					var SortNoSortMatchResult = this.SortNoSortPropMatcher.MatchAtom(typed.SortNoSort);
					if (!SortNoSortMatchResult.Success)
					{
						// The atom's own failure result goes back to the caller unchanged.
						return SortNoSortMatchResult;
					}
					// On success, the atom's result is merged into the otherwise empty successful
					// result.
					result = result.Combine(SortNoSortMatchResult);

					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Yields each binding the SortNoSort matcher builds from currBs. A node of another
			/// type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;

				if (compound is OraIndexAttributeSortNoSort typed)
				{
					foreach (var bs0 in this.SortNoSortPropMatcher.MultiMatchAtom(typed.SortNoSort, bs, ctxt))
					{
						bs = bs0;
						yield return bs;

					}

				}
				
			}

			/// <summary>
			/// For example, with an atom pattern P this writes "(OraIndexAttributeSortNoSort _:
			/// ((@`_.SortNoSort` :P)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"{nameof(OraIndexAttributeSortNoSort)} _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append($"@`_.SortNoSort` :");
				this.SortNoSortPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
