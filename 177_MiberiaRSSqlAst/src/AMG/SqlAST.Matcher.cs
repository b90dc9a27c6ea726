/*
 * Holds nested matchers that check whether an AST node is one particular privilege node type and,
 * for the types that carry properties, hand each property to a sub-matcher. Each matcher has up to
 * three entry points: Match returns one combined result and stops at the first property that
 * fails, MultiMatchCompound lazily yields every alternative result and threads a binding result
 * from one property to the next, and GenerateMatchinePattern writes the matcher as pattern text.
 * Matchers for types with no properties succeed on the type test alone. Property sub-matchers are
 * passed in through constructors and kept in fields.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using NOA = Zenletia.Common.AST;

namespace Miberia.RS.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class RSExternalObjectPrivilegeMatcher : BaseTypeMatcher 
		{
			/// <summary>
			/// The type test comes first, then the TableOrSchema value is matched as an atom. A
			/// failing property result is returned as it is, and a passing one is merged into a
			/// fresh success result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				// The `is` test is false for null as well, so a null node or a node of any other
				// type gives MatchResult.Fail before any sub-matcher runs.
				if (!(compound is RSExternalObjectPrivilege))
				{
					return MatchResult.Fail;
				}
				RSExternalObjectPrivilege rsExternalObjectPrivilege = (RSExternalObjectPrivilege)compound;
				// A plain success result is the starting point that each passing property result
				// is merged into with Combine.
				IMatchResult matchResult = new MatchResult(true);
				// TableOrSchema is handed to MatchAtom, not MatchCompound, so the sub-matcher
				// treats it as a leaf value.
				IMatchResult matchResult2 = this.TableOrSchemaPropMatcher.MatchAtom(rsExternalObjectPrivilege.TableOrSchema);
				if (!matchResult2.Success)
				{
					// The sub-matcher's own failing result is returned instead of
					// MatchResult.Fail, so whatever that result carries goes back to the caller.
					return matchResult2;
				}
				matchResult = matchResult.Combine(matchResult2);

				return matchResult;
			}
			/// <summary>
			/// This is an iterator, so nothing runs until the caller enumerates it. currBs is the
			/// incoming result that the property match builds on, and each alternative from the
			/// TableOrSchema sub-matcher is yielded in the order it is produced.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult matchResult = currBs;
				if (!(compound is RSExternalObjectPrivilege))
				{
					// For a node of the wrong type the sequence is empty. That means no
					// alternatives, and no failure value is produced.
					yield break;
				}
				RSExternalObjectPrivilege rsExternalObjectPrivilege = (RSExternalObjectPrivilege)compound;
				{
					using IEnumerator<IMatchResult> enumerator = this.TableOrSchemaPropMatcher.MultiMatchAtom(rsExternalObjectPrivilege.TableOrSchema, matchResult, ctxt).GetEnumerator();
					while (enumerator.MoveNext())
					{
						IMatchResult matchResult2 = enumerator.Current;
						// There is only one property, so each yielded result is exactly the
						// alternative the sub-matcher produced from currBs.
						matchResult = matchResult2;
						yield return matchResult;
					}
					yield break;
				}

			}
			/// <summary>
			/// Writes "(RSExternalObjectPrivilege _: ((@`_.TableOrSchema` :" and then the
			/// sub-matcher's own pattern, then three ")". They close the opening "(", the "(" after
			/// the colon and the property group, so the text stays balanced.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSExternalObjectPrivilege _");
				builder.Append(": (");
				builder.Append("(");
				
				builder.Append("@`_.TableOrSchema` :");
				TableOrSchemaPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
        public partial class RSLiteralExprPrivilegeMatcher : BaseTypeMatcher 
		{
			
			/// <summary>
			/// Matches the Expression property as a sequence of SqlExpr, read from a start index.
			/// </summary>
			private ISeqMatcher<SqlExpr> ExpressionPropMatcher;
			public RSLiteralExprPrivilegeMatcher(ISeqMatcher<SqlExpr> ExpressionPropMatcher)
			{
				this.ExpressionPropMatcher = ExpressionPropMatcher;
			}
			/// <summary>
			/// Same shape as the external object matcher, except that the Expression property goes
			/// to a sequence matcher.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is RSLiteralExprPrivilege))
				{
					return MatchResult.Fail;
				}
				RSLiteralExprPrivilege rsliteralExprPrivilege = (RSLiteralExprPrivilege)compound;
				IMatchResult matchResult = new MatchResult(true);
				// Index 0 makes the sequence matcher start at the first element of Expression.
				IMatchResult matchResult2 = this.ExpressionPropMatcher.Match(0, rsliteralExprPrivilege.Expression);
				if (!matchResult2.Success)
				{
					// A failed Expression match is returned unchanged, so the caller gets the
					// sequence matcher's own failing result.
					return matchResult2;
				}
				matchResult = matchResult.Combine(matchResult2);

				return matchResult;
			}
			/// <summary>
			/// Each alternative the sequence matcher produces from index 0, starting from currBs,
			/// is yielded unchanged and lazily.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult matchResult = currBs;
				if (!(compound is RSLiteralExprPrivilege))
				{
					yield break;
				}
				RSLiteralExprPrivilege rsliteralExprPrivilege = (RSLiteralExprPrivilege)compound;
				{
					// MultiMatch gets the same start index 0 as Match, so the single and multi
					// paths read Expression from the same position.
					using (IEnumerator<IMatchResult> enumerator = this.ExpressionPropMatcher.MultiMatch(0, rsliteralExprPrivilege.Expression, matchResult, ctxt).GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							IMatchResult matchResult2 = enumerator.Current;
							matchResult = matchResult2;
							yield return matchResult;
						}
					}
				}
			}
			/// <summary>
			/// Produces "(RSLiteralExprPrivilege _: ((@`_.Expression` :" plus the sequence
			/// matcher's pattern and ")))". The closing parentheses mirror the three opened ones.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSLiteralExprPrivilege _");
				builder.Append(": (");
				builder.Append("(");
				
				builder.Append("@`_.Expression` :");
				ExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
        public partial class RSAlterDataSharePrivilegeMatcher : BaseTypeMatcher 
		{
			
		
			/// <summary>
			/// The node type has no matched properties, so no sub-matchers are needed and the
			/// constructor takes no arguments.
			/// </summary>
			public RSAlterDataSharePrivilegeMatcher()
			{
				
			}
			/// <summary>
			/// Success depends only on the node's runtime type. The result is a fresh success, and
			/// nothing from the node is bound.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is RSAlterDataSharePrivilege))
				{
					return MatchResult.Fail;
				}
				RSAlterDataSharePrivilege rsalterDataSharePrivilege = (RSAlterDataSharePrivilege)compound;
				IMatchResult matchResult = new MatchResult(true);
				return matchResult;
			}
			/// <summary>
			/// For a matching node, currBs is yielded once and unchanged, so bindings gathered so
			/// far flow through. Any other node yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult matchResult = currBs;
				if (!(compound is RSAlterDataSharePrivilege))
				{
					yield break;
				}
				RSAlterDataSharePrivilege rsalterDataSharePrivilege = (RSAlterDataSharePrivilege)compound;
				yield return matchResult;
			}
			/// <summary>
			/// With no properties, the pattern is just the type and its placeholder:
			/// "(RSAlterDataSharePrivilege _)".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSAlterDataSharePrivilege _");
				builder.Append(")");
			}
		}
        public partial class RSAlterDefaultPrivilegeMatcher : BaseTypeMatcher 
		{
			
		
			public RSAlterDefaultPrivilegeMatcher()
			{
				
			}
			/// <summary>
			/// Succeeds on the type test alone, like the other property-less matchers, and returns
			/// a fresh success result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is RSAlterDefaultPrivilege))
				{
					return MatchResult.Fail;
				}
				RSAlterDefaultPrivilege rsalterDefaultPrivilege = (RSAlterDefaultPrivilege)compound;
				IMatchResult matchResult = new MatchResult(true);
				return matchResult;
			}
			/// <summary>
			/// Passes currBs through once for a matching node and yields an empty sequence for
			/// anything else.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult matchResult = currBs;
				if (!(compound is RSAlterDefaultPrivilege))
				{
					yield break;
				}
				RSAlterDefaultPrivilege rsalterDefaultPrivilege = (RSAlterDefaultPrivilege)compound;
				yield return matchResult;
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSAlterDefaultPrivilege _");
				builder.Append(")");
			}
		}
        public partial class RSAlterTablePrivilegeMatcher : BaseTypeMatcher 
		{
			
		
			public RSAlterTablePrivilegeMatcher()
			{
				
			}
			/// <summary>
			/// Type-only check: any RSAlterTablePrivilege node matches, whatever its contents.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is RSAlterTablePrivilege))
				{
					return MatchResult.Fail;
				}
				RSAlterTablePrivilege rsalterTablePrivilege = (RSAlterTablePrivilege)compound;
				IMatchResult matchResult = new MatchResult(true);
				return matchResult;
			}
			/// <summary>
			/// Yields the incoming result unchanged once when the type matches, so a surrounding
			/// pattern keeps its bindings.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult matchResult = currBs;
				if (!(compound is RSAlterTablePrivilege))
				{
					yield break;
				}
				RSAlterTablePrivilege rsalterTablePrivilege = (RSAlterTablePrivilege)compound;
				yield return matchResult;
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSAlterTablePrivilege _");
				builder.Append(")");
			}
		}
        public partial class RSAlterUserPrivilegeMatcher : BaseTypeMatcher 
		{
			
		
			public RSAlterUserPrivilegeMatcher()
			{
				
			}
			/// <summary>
			/// Type-only check that returns a new success result for an RSAlterUserPrivilege node.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is RSAlterUserPrivilege))
				{
					return MatchResult.Fail;
				}
				RSAlterUserPrivilege rsalterUserPrivilege = (RSAlterUserPrivilege)compound;
				IMatchResult matchResult = new MatchResult(true);
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult matchResult = currBs;
				if (!(compound is RSAlterUserPrivilege))
				{
					yield break;
				}
				RSAlterUserPrivilege rsalterUserPrivilege = (RSAlterUserPrivilege)compound;
				yield return matchResult;
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSAlterUserPrivilege _");
				builder.Append(")");
			}
		}
        public partial class RSAnalyzePrivilegeMatcher : BaseTypeMatcher 
		{
			
		
			public RSAnalyzePrivilegeMatcher()
			{
				
			}
			/// <summary>
			/// Type-only check for RSAnalyzePrivilege, with no property matching.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is RSAnalyzePrivilege))
				{
					return MatchResult.Fail;
				}
				RSAnalyzePrivilege rsanalyzePrivilege = (RSAnalyzePrivilege)compound;
				IMatchResult matchResult = new MatchResult(true);
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult matchResult = currBs;
				if (!(compound is RSAnalyzePrivilege))
				{
					yield break;
				}
				RSAnalyzePrivilege rsanalyzePrivilege = (RSAnalyzePrivilege)compound;
				yield return matchResult;
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSAnalyzePrivilege _");
				builder.Append(")");
			}
		}
        public partial class RSCancelPrivilegeMatcher : BaseTypeMatcher 
		{
			
		
			public RSCancelPrivilegeMatcher()
			{
				
			}
			/// <summary>
			/// Type-only check for RSCancelPrivilege, with no property matching.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is RSCancelPrivilege))
				{
					return MatchResult.Fail;
				}
				RSCancelPrivilege rscancelPrivilege = (RSCancelPrivilege)compound;
				IMatchResult matchResult = new MatchResult(true);
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult matchResult = currBs;
				if (!(compound is RSCancelPrivilege))
				{
					yield break;
				}
				RSCancelPrivilege rscancelPrivilege = (RSCancelPrivilege)compound;
				yield return matchResult;
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSCancelPrivilege _");
				builder.Append(")");
			}
		}
        public partial class RSColumnPrivilegesMatcher : BaseTypeMatcher 
		{
			
			/// <summary>
			/// Choice matcher for AllOrSelect. Its Kind must equal the Kind stored on the node
			/// before its inner Matcher is used.
			/// </summary>
			private ChoiceMatcher AllOrSelectPropMatcher;
			/// <summary>
			/// Matcher for the ColumnList compound. It is applied only after AllOrSelect has
			/// matched.
			/// </summary>
			private IMatcher ColumnListPropMatcher;
			public RSColumnPrivilegesMatcher(ChoiceMatcher AllOrSelectPropMatcher, IMatcher ColumnListPropMatcher)
			{
				this.AllOrSelectPropMatcher = AllOrSelectPropMatcher;
				this.ColumnListPropMatcher = ColumnListPropMatcher;
			}
			/// <summary>
			/// Properties are checked in declaration order, AllOrSelect and then ColumnList. The
			/// first failure is returned as it is, and later properties are not examined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is RSColumnPrivileges))
				{
					return MatchResult.Fail;
				}
				RSColumnPrivileges rscolumnPrivileges = (RSColumnPrivileges)compound;
				IMatchResult matchResult = new MatchResult(true);
				// If the node's Kind differs from the matcher's Kind, the result is Fail. With
				// equal kinds, Kind 1 matches Value1 as a compound and Kind 2 matches Value2 as an
				// atom. Any other kind fails even when the two agree. For example, node Kind 2 and
				// matcher Kind 2 give MatchAtom(Value2), while node Kind 1 and matcher Kind 2 give
				// Fail.
				IMatchResult matchResult2 = ((rscolumnPrivileges.AllOrSelect.Kind == this.AllOrSelectPropMatcher.Kind) ? ((rscolumnPrivileges.AllOrSelect.Kind == 1) ? this.AllOrSelectPropMatcher.Matcher.MatchCompound(rscolumnPrivileges.AllOrSelect.Value1) : ((rscolumnPrivileges.AllOrSelect.Kind == 2) ? this.AllOrSelectPropMatcher.Matcher.MatchAtom(rscolumnPrivileges.AllOrSelect.Value2) : MatchResult.Fail)) : MatchResult.Fail);
				if (!matchResult2.Success)
				{
					return matchResult2;
				}
				matchResult = matchResult.Combine(matchResult2);
				// ColumnList is matched only once AllOrSelect has passed, and its result is merged
				// into the same accumulated result.
				matchResult2 = this.ColumnListPropMatcher.MatchCompound(rscolumnPrivileges.ColumnList);
				if (!matchResult2.Success)
				{
					return matchResult2;
				}
				matchResult = matchResult.Combine(matchResult2);

				return matchResult;
			}
			/// <summary>
			/// Nested enumeration: every ColumnList alternative is explored from each AllOrSelect
			/// alternative in turn, depth first. For example, 2 AllOrSelect alternatives that each
			/// allow 3 ColumnList alternatives yield 6 results, and all 3 from the first come
			/// before any from the second.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult b = currBs;
				if (!(compound is RSColumnPrivileges))
				{
					yield break;
				}
				RSColumnPrivileges rscolumnPrivileges = (RSColumnPrivileges)compound;
				// A kind mismatch ends the sequence at once, matching the Fail case in Match.
				if (rscolumnPrivileges.AllOrSelect.Kind != this.AllOrSelectPropMatcher.Kind)
				{
					yield break;
				}
				IEnumerable<IMatchResult> enumerable;
				if (rscolumnPrivileges.AllOrSelect.Kind == 1)
				{
					enumerable = this.AllOrSelectPropMatcher.Matcher.MultiMatchCompound(rscolumnPrivileges.AllOrSelect.Value1, b, ctxt);
				}
				else
				{
					// Kinds other than 1 or 2 give no alternatives, just as Match returns Fail for
					// them.
					if (rscolumnPrivileges.AllOrSelect.Kind != 2)
					{
						yield break;
					}
					enumerable = this.AllOrSelectPropMatcher.Matcher.MultiMatchAtom(rscolumnPrivileges.AllOrSelect.Value2, b, ctxt);
				}
				using (IEnumerator<IMatchResult> enumerator = enumerable.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						IMatchResult matchResult = enumerator.Current;
						b = matchResult;
						// Each outer alternative is passed as the starting result, so ColumnList
						// bindings build on the ones AllOrSelect produced.
						foreach (IMatchResult matchResult2 in this.ColumnListPropMatcher.MultiMatchCompound(rscolumnPrivileges.ColumnList, b, ctxt))
						{
							b = matchResult2;
							yield return b;
						}
					}
				}
				yield break;
			}
			/// <summary>
			/// Both property groups go inside one ": ( … )" section joined by "&amp;", giving
			/// "(RSColumnPrivileges _: ((@`_.AllOrSelect` :…)&amp;(@`_.ColumnList` :…)))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSColumnPrivileges _");
				builder.Append(": (");
				builder.Append("(");
				
				builder.Append("@`_.AllOrSelect` :");
				AllOrSelectPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				
				builder.Append("@`_.ColumnList` :");
				ColumnListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
        public partial class RSCreateDataSharePrivilegeMatcher : BaseTypeMatcher 
		{
			
		
			public RSCreateDataSharePrivilegeMatcher()
			{
				
			}
			/// <summary>
			/// Type-only check for RSCreateDataSharePrivilege. The created success result holds
			/// nothing from the node.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is RSCreateDataSharePrivilege))
				{
					return MatchResult.Fail;
				}
				RSCreateDataSharePrivilege rscreateDataSharePrivilege = (RSCreateDataSharePrivilege)compound;
				IMatchResult matchResult = new MatchResult(true);
				return matchResult;
			}
			/// <summary>
			/// Yields currBs once for a matching node. Any other type produces an empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult matchResult = currBs;
				if (!(compound is RSCreateDataSharePrivilege))
				{
					yield break;
				}
				RSCreateDataSharePrivilege rscreateDataSharePrivilege = (RSCreateDataSharePrivilege)compound;
				yield return matchResult;
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSCreateDataSharePrivilege _");
				builder.Append(")");
			}
		}
        public partial class RSCreateExternalFunctionPrivilegeMatcher : BaseTypeMatcher 
		{
			
		
			public RSCreateExternalFunctionPrivilegeMatcher()
			{
				
			}
			/// <summary>
			/// Type-only check for RSCreateExternalFunctionPrivilege.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is RSCreateExternalFunctionPrivilege))
				{
					return MatchResult.Fail;
				}
				RSCreateExternalFunctionPrivilege rscreateExternalFunctionPrivilege = (RSCreateExternalFunctionPrivilege)compound;
				IMatchResult matchResult = new MatchResult(true);
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult matchResult = currBs;
				if (!(compound is RSCreateExternalFunctionPrivilege))
				{
					yield break;
				}
				RSCreateExternalFunctionPrivilege rscreateExternalFunctionPrivilege = (RSCreateExternalFunctionPrivilege)compound;
				yield return matchResult;
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSCreateExternalFunctionPrivilege _");
				builder.Append(")");
			}
		}
        public partial class RSCreateFunctionPrivilegeMatcher : BaseTypeMatcher 
		{
			
		
			public RSCreateFunctionPrivilegeMatcher()
			{
				
			}
			/// <summary>
			/// Type-only check for RSCreateFunctionPrivilege.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is RSCreateFunctionPrivilege))
				{
					return MatchResult.Fail;
				}
				RSCreateFunctionPrivilege rscreateFunctionPrivilege = (RSCreateFunctionPrivilege)compound;
				IMatchResult matchResult = new MatchResult(true);
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult matchResult = currBs;
				if (!(compound is RSCreateFunctionPrivilege))
				{
					yield break;
				}
				RSCreateFunctionPrivilege rscreateFunctionPrivilege = (RSCreateFunctionPrivilege)compound;
				yield return matchResult;
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSCreateFunctionPrivilege _");
				builder.Append(")");
			}
		}
        public partial class RSCreateLibraryPrivilegeMatcher : BaseTypeMatcher 
		{
			
		
			public RSCreateLibraryPrivilegeMatcher()
			{
				
			}
			/// <summary>
			/// Type-only check for RSCreateLibraryPrivilege.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is RSCreateLibraryPrivilege))
				{
					return MatchResult.Fail;
				}
				RSCreateLibraryPrivilege rscreateLibraryPrivilege = (RSCreateLibraryPrivilege)compound;
				IMatchResult matchResult = new MatchResult(true);
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult matchResult = currBs;
				if (!(compound is RSCreateLibraryPrivilege))
				{
					yield break;
				}
				RSCreateLibraryPrivilege rscreateLibraryPrivilege = (RSCreateLibraryPrivilege)compound;
				yield return matchResult;
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSCreateLibraryPrivilege _");
				builder.Append(")");
			}
		}
        public partial class RSCreateModelPrivilegeMatcher : BaseTypeMatcher 
		{
			
		
			public RSCreateModelPrivilegeMatcher()
			{
				
			}
			/// <summary>
			/// Type-only check for RSCreateModelPrivilege.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is RSCreateModelPrivilege))
				{
					return MatchResult.Fail;
				}
				RSCreateModelPrivilege rscreateModelPrivilege = (RSCreateModelPrivilege)compound;
				IMatchResult matchResult = new MatchResult(true);
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult matchResult = currBs;
				if (!(compound is RSCreateModelPrivilege))
				{
					yield break;
				}
				RSCreateModelPrivilege rscreateModelPrivilege = (RSCreateModelPrivilege)compound;
				yield return matchResult;
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSCreateModelPrivilege _");
				builder.Append(")");
			}
		}
        public partial class RSCreateProcedurePrivilegeMatcher : BaseTypeMatcher 
		{
			
		
			public RSCreateProcedurePrivilegeMatcher()
			{
				
			}
			/// <summary>
			/// Type-only check for RSCreateProcedurePrivilege.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is RSCreateProcedurePrivilege))
				{
					return MatchResult.Fail;
				}
				RSCreateProcedurePrivilege rscreateProcedurePrivilege = (RSCreateProcedurePrivilege)compound;
				IMatchResult matchResult = new MatchResult(true);
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult matchResult = currBs;
				if (!(compound is RSCreateProcedurePrivilege))
				{
					yield break;
				}
				RSCreateProcedurePrivilege rscreateProcedurePrivilege = (RSCreateProcedurePrivilege)compound;
				yield return matchResult;
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSCreateProcedurePrivilege _");
				builder.Append(")");
			}
		}
        public partial class RSCreateSchemaPrivilegeMatcher : BaseTypeMatcher 
		{
			
		
			public RSCreateSchemaPrivilegeMatcher()
			{
				
			}
			/// <summary>
			/// Type-only check for RSCreateSchemaPrivilege.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is RSCreateSchemaPrivilege))
				{
					return MatchResult.Fail;
				}
				RSCreateSchemaPrivilege rscreateSchemaPrivilege = (RSCreateSchemaPrivilege)compound;
				IMatchResult matchResult = new MatchResult(true);
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult matchResult = currBs;
				if (!(compound is RSCreateSchemaPrivilege))
				{
					yield break;
				}
				RSCreateSchemaPrivilege rscreateSchemaPrivilege = (RSCreateSchemaPrivilege)compound;
				yield return matchResult;
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSCreateSchemaPrivilege _");
				builder.Append(")");
			}
		}
        public partial class RSCreateViewPrivilegeMatcher : BaseTypeMatcher 
		{
			
		
			public RSCreateViewPrivilegeMatcher()
			{
				
			}
			/// <summary>
			/// Type-only check for RSCreateViewPrivilege.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is RSCreateViewPrivilege))
				{
					return MatchResult.Fail;
				}
				RSCreateViewPrivilege rscreateViewPrivilege = (RSCreateViewPrivilege)compound;
				IMatchResult matchResult = new MatchResult(true);
				return matchResult;
			}
			/// <summary>
			/// As with the other property-less matchers, currBs flows through unchanged for a
			/// matching node.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult matchResult = currBs;
				if (!(compound is RSCreateViewPrivilege))
				{
					yield break;
				}
				RSCreateViewPrivilege rscreateViewPrivilege = (RSCreateViewPrivilege)compound;
				yield return matchResult;
			}
			/// <summary>
			/// Pattern text is "(RSCreateViewPrivilege _)", with no property section.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSCreateViewPrivilege _");
				builder.Append(")");
			}
		}
        public partial class RSDropDataSharePrivilegeMatcher : BaseTypeMatcher 
		{
			
		
			public RSDropDataSharePrivilegeMatcher()
			{
				
			}
			/// <summary>
			/// Type-only check for RSDropDataSharePrivilege. A null or differently typed node gives
			/// MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is RSDropDataSharePrivilege))
				{
					return MatchResult.Fail;
				}
				RSDropDataSharePrivilege rsdropDataSharePrivilege = (RSDropDataSharePrivilege)compound;
				IMatchResult matchResult = new MatchResult(true);
				return matchResult;
			}
		}
    }        
}
