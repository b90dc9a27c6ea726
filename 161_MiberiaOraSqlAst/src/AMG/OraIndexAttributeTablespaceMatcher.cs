/*
 * Matches an OraIndexAttributeTablespace node, whose TablespaceNameOrDefault property holds one of
 * two alternatives. Kind 1 is an atom in Value1 and Kind 2 is a compound in Value2. The
 * ChoiceMatcher carries the Kind the pattern expects along with one inner matcher. A node matches
 * only when its Kind equals the pattern's Kind and the inner matcher accepts the selected value.
 * Match and MultiMatchCompound apply the same Kind rules, and GenerateMatchinePattern writes the
 * choice pattern inside this node type's frame.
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
		public class OraIndexAttributeTablespaceMatcher
			: BaseTypeMatcher
		{
			/// <summary>
			/// Holds the expected Kind and the inner matcher for whichever alternative that Kind
			/// selects.
			/// </summary>
			readonly ChoiceMatcher TablespaceNameOrDefaultPropMatcher;

			public OraIndexAttributeTablespaceMatcher(
				ChoiceMatcher TablespaceNameOrDefaultPropMatcher
			)
			{
				this.TablespaceNameOrDefaultPropMatcher = TablespaceNameOrDefaultPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraIndexAttributeTablespace typed)
				{
					var result = new MatchResult(true);

					IMatchResult TablespaceNameOrDefaultMatchResult;
					// A different Kind fails without calling the inner matcher. For example, a
					// node of Kind 2 against a pattern of Kind 1 fails.
					if(typed.TablespaceNameOrDefault.Kind == this.TablespaceNameOrDefaultPropMatcher.Kind)
					{
						// Kind 1 is matched as an atom and Kind 2 as a compound. Any other Kind
						// fails even when the node and the pattern agree on it.
						if (typed.TablespaceNameOrDefault.Kind == 1)
							TablespaceNameOrDefaultMatchResult = TablespaceNameOrDefaultPropMatcher.Matcher.MatchAtom(typed.TablespaceNameOrDefault.Value1);
						else if(typed.TablespaceNameOrDefault.Kind == 2)
							TablespaceNameOrDefaultMatchResult = TablespaceNameOrDefaultPropMatcher.Matcher.MatchCompound(typed.TablespaceNameOrDefault.Value2);
						else
							TablespaceNameOrDefaultMatchResult = MatchResult.Fail;
					}
					else
						TablespaceNameOrDefaultMatchResult = MatchResult.Fail;
					if (!TablespaceNameOrDefaultMatchResult.Success)
					{
						// A failure from the chosen alternative is returned unchanged.
						return TablespaceNameOrDefaultMatchResult;
					}
					result = result.Combine(TablespaceNameOrDefaultMatchResult);

					return result;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;

				if (compound is OraIndexAttributeTablespace typed)
				{
					// A Kind mismatch skips the whole block, so the sequence ends empty.
					if (typed.TablespaceNameOrDefault.Kind == this.TablespaceNameOrDefaultPropMatcher.Kind)
					{
						IEnumerable<IMatchResult> TablespaceNameOrDefaultMatches;
						// Uses the same dispatch as Match, but through the multi-match methods,
						// which carry bs and ctxt.
						if (typed.TablespaceNameOrDefault.Kind == 1)
							TablespaceNameOrDefaultMatches = TablespaceNameOrDefaultPropMatcher.Matcher.MultiMatchAtom(typed.TablespaceNameOrDefault.Value1, bs, ctxt);
						else if(typed.TablespaceNameOrDefault.Kind == 2)
							TablespaceNameOrDefaultMatches = TablespaceNameOrDefaultPropMatcher.Matcher.MultiMatchCompound(typed.TablespaceNameOrDefault.Value2, bs, ctxt);
						else
							yield break;
						// Yields every binding the chosen alternative produces from currBs.
						foreach (var bs0 in TablespaceNameOrDefaultMatches)
						{
							bs = bs0;
							yield return bs;

						}

					}

				}
				
			}

			/// <summary>
			/// For example, with a choice pattern T this writes "(OraIndexAttributeTablespace _:
			/// ((@`_.TablespaceNameOrDefault` :T)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"{nameof(OraIndexAttributeTablespace)} _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append($"@`_.TablespaceNameOrDefault` :");
				this.TablespaceNameOrDefaultPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
