/*
 * Matchers test whether a PL/SQL or SQL syntax tree node has a given node type and whether its
 * properties satisfy the sub-matchers supplied at construction. Most of these matchers offer three
 * entry points. Match gives a single yes/no result built by combining property results.
 * MultiMatchCompound lazily enumerates every way the node can match, passing each property's
 * result on as the starting point for the next property. GenerateMatchinePattern writes a textual
 * pattern that nests the sub-matchers' own patterns. Optional properties go through an
 * OptionMatcher, which only passes when the node value and the matcher agree on whether the
 * property is present.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;
	using Miberia.Ora.Sql.Ast;
	using System.Collections.Generic;
	using System.Text;
	
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		
		public partial class OraPlSqlFunctionDeclarationMatcher : BaseTypeMatcher
		{
			
			/// <summary>
			/// Yields nothing for any other node type; for a function declaration it yields one
			/// result for each way FunctionDeclarationPropMatcher matches the wrapped declaration,
			/// starting from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult runMatch = currBs;
				if (compound is OraPlSqlFunctionDeclaration)
				{
					OraPlSqlFunctionDeclaration theC = ((OraPlSqlFunctionDeclaration)(compound));
					// The inner matcher receives runMatch as its starting result, so whatever it
					// yields already includes the state matched so far.
					foreach (IMatchResult m0 in FunctionDeclarationPropMatcher.MultiMatchCompound(theC.FunctionDeclaration, runMatch, ctxt))
					{
						runMatch = m0;
						yield return runMatch;
					}
				}
			}
			
			/// <summary>
			/// Writes the type name with `_` standing for the node, followed by one `@` clause
			/// binding the property path to the sub-matcher's pattern; the three closing
			/// parentheses balance the three opened before and around it.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPlSqlFunctionDeclaration _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.FunctionDeclaration` :");
				FunctionDeclarationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public class OraPlSqlMacroClauseMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Checked against the node's optional MacroType; Specified says whether the pattern
			/// expects the property to be present at all.
			/// </summary>
			private OptionMatcher MacroTypePropMatcher;
			
			public OraPlSqlMacroClauseMatcher(OptionMatcher MacroTypePropMatcher)
			{
				this.MacroTypePropMatcher = MacroTypePropMatcher;
			}
			
			/// <summary>
			/// Returns MatchResult.Fail for other node types; otherwise starts from a successful
			/// result and combines in the optional property's outcome.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraPlSqlMacroClause)
				{
					OraPlSqlMacroClause theC = ((OraPlSqlMacroClause)(compound));
					result = new MatchResult(true);
					IMatchResult m0;
					// Present on both sides means the inner matcher decides. Absent on both sides
					// counts as a match. A value the pattern doesn't expect, or an expected value
					// that is missing, fails.
					if (((theC.MacroType.HasValue && MacroTypePropMatcher.Specified)))
					{
						m0 = MacroTypePropMatcher.Matcher.MatchCompound(theC.MacroType.Value);
					}
					else if ((!(theC.MacroType.HasValue) && !(MacroTypePropMatcher.Specified)))
					{
						m0 = new MatchResult(true);
					}
					else
					{
						m0 = MatchResult.Fail;
					}
					// A failed sub-result is returned as it is rather than combined, so the caller
					// sees the property's own failure.
					if ((!(m0.Success)))
					{
						return m0;
					}
					result = result.Combine(m0);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Lazy enumeration: the type test and property checks only run once a caller starts
			/// iterating the returned sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult runMatch = currBs;
				if (compound is OraPlSqlMacroClause)
				{
					OraPlSqlMacroClause theC = ((OraPlSqlMacroClause)(compound));
					IEnumerable<IMatchResult> tmp2;
					// When both are present, every result of the inner matcher is forwarded, so an
					// option that matches in several ways yields several results.
					if (((theC.MacroType.HasValue && MacroTypePropMatcher.Specified)))
					{
						tmp2 = MacroTypePropMatcher.Matcher.MultiMatchCompound(theC.MacroType.Value, runMatch, ctxt);
					}
					else
					{
						// With the both-present case already handled, either flag being set here
						// means exactly one side has the property, which is a mismatch, so the
						// sequence ends empty.
						if (((theC.MacroType.HasValue || MacroTypePropMatcher.Specified)))
						{
							yield break;
						}
						// Both absent: the property adds no information, so the incoming result
						// passes through once unchanged.
						tmp2 = MatchResult.SingleElementSequence(runMatch);
					}
					// runMatch is overwritten with each inner result so the value yielded carries
					// that alternative's accumulated state.
					foreach (IMatchResult m0 in tmp2)
					{
						runMatch = m0;
						yield return runMatch;
					}
				}
			}
			
			/// <summary>
			/// Same layout as the other matchers; the option matcher writes its own pattern,
			/// whatever it makes of an unspecified option.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPlSqlMacroClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.MacroType` :");
				MacroTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Has no property sub-matchers, so the node type is the only thing tested.
		/// </summary>
		public class OraPlSqlProcedureDeclarationMatcher : BaseTypeMatcher
		{
			
			public OraPlSqlProcedureDeclarationMatcher()
			{
			}
			
			/// <summary>
			/// `theC` is cast but never read; success depends only on the type test.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraPlSqlProcedureDeclaration)
				{
					OraPlSqlProcedureDeclaration theC = ((OraPlSqlProcedureDeclaration)(compound));
					result = new MatchResult(true);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Yields currBs unchanged exactly once for a procedure declaration and nothing for any
			/// other node, so it neither adds state nor multiplies alternatives.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is OraPlSqlProcedureDeclaration)
				{
					OraPlSqlProcedureDeclaration theC = ((OraPlSqlProcedureDeclaration)(compound));
					yield return result;
				}
			}
			
			/// <summary>
			/// With no properties to constrain, the pattern is just the type name and the `_`
			/// binder inside one pair of parentheses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPlSqlProcedureDeclaration _");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches an attribute access by checking its Name as a compound node and its Keyword as
		/// an atom, in that order.
		/// </summary>
		public class OraPlTypeAttributeAccessMatcher : BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			private IMatcher KeywordPropMatcher;
			
			public OraPlTypeAttributeAccessMatcher(IMatcher NamePropMatcher, IMatcher KeywordPropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			
			/// <summary>
			/// Name is tested before Keyword, so when both would fail the Name failure is the one
			/// returned.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraPlTypeAttributeAccess)
				{
					OraPlTypeAttributeAccess theC = ((OraPlTypeAttributeAccess)(compound));
					result = new MatchResult(true);
					IMatchResult m0;
					m0 = NamePropMatcher.MatchCompound(theC.Name);
					if ((!(m0.Success)))
					{
						return m0;
					}
					result = result.Combine(m0);
					// Keyword goes through MatchAtom rather than MatchCompound, so the sub-matcher
					// sees it as a leaf value.
					m0 = KeywordPropMatcher.MatchAtom(theC.Keyword);
					if ((!(m0.Success)))
					{
						return m0;
					}
					result = result.Combine(m0);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// A nested search: for each way Name matches, every way Keyword matches on top of it
			/// is yielded. Two Name results with three Keyword results each give six results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult runMatch = currBs;
				if (compound is OraPlTypeAttributeAccess)
				{
					OraPlTypeAttributeAccess theC = ((OraPlTypeAttributeAccess)(compound));
					// Enumeration is lazy, so Keyword alternatives for the first Name result are
					// yielded before the second Name result is computed.
					foreach (IMatchResult m0 in NamePropMatcher.MultiMatchCompound(theC.Name, runMatch, ctxt))
					{
						runMatch = m0;
						// The Keyword matcher starts from the Name result just produced, which
						// lets bindings made for Name affect how Keyword matches.
						foreach (IMatchResult m1 in KeywordPropMatcher.MultiMatchAtom(theC.Keyword, runMatch, ctxt))
						{
							runMatch = m1;
							yield return runMatch;
						}
					}
				}
			}
			
			/// <summary>
			/// Property clauses are joined with `&amp;`, which places both constraints in one
			/// pattern, e.g. `(OraPlTypeAttributeAccess _: ((@`_.Name` :…)&amp;(@`_.Keyword`
			/// :…)))`.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPlTypeAttributeAccess _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// In and Out are optional atoms governed by OptionMatchers; Argument is a required
		/// compound node. They are checked in that order.
		/// </summary>
		public class OraPlUsingClauseItemMatcher : BaseTypeMatcher
		{
			private OptionMatcher InPropMatcher;
			private OptionMatcher OutPropMatcher;
			private IMatcher ArgumentPropMatcher;
			
			public OraPlUsingClauseItemMatcher(OptionMatcher InPropMatcher, OptionMatcher OutPropMatcher, IMatcher ArgumentPropMatcher)
			{
				this.InPropMatcher = InPropMatcher;
				this.OutPropMatcher = OutPropMatcher;
				this.ArgumentPropMatcher = ArgumentPropMatcher;
			}
			
			/// <summary>
			/// Each property returns early on failure. Argument is therefore only matched once both
			/// optional flags agree with the pattern on presence and value.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraPlUsingClauseItem)
				{
					OraPlUsingClauseItem theC = ((OraPlUsingClauseItem)(compound));
					result = new MatchResult(true);
					IMatchResult m0;
					// In and Out are matched as atoms, unlike the compound-valued optionals in the
					// other matchers here.
					if (((theC.In.HasValue && InPropMatcher.Specified)))
					{
						m0 = InPropMatcher.Matcher.MatchAtom(theC.In.Value);
					}
					else if ((!(theC.In.HasValue) && !(InPropMatcher.Specified)))
					{
						m0 = new MatchResult(true);
					}
					else
					{
						m0 = MatchResult.Fail;
					}
					if ((!(m0.Success)))
					{
						return m0;
					}
					result = result.Combine(m0);
					if (((theC.Out.HasValue && OutPropMatcher.Specified)))
					{
						m0 = OutPropMatcher.Matcher.MatchAtom(theC.Out.Value);
					}
					else if ((!(theC.Out.HasValue) && !(OutPropMatcher.Specified)))
					{
						m0 = new MatchResult(true);
					}
					else
					{
						m0 = MatchResult.Fail;
					}
					if ((!(m0.Success)))
					{
						return m0;
					}
					result = result.Combine(m0);
					// Argument has no presence check because it isn't optional; its matcher is
					// called on the value directly.
					m0 = ArgumentPropMatcher.MatchCompound(theC.Argument);
					if ((!(m0.Success)))
					{
						return m0;
					}
					result = result.Combine(m0);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Three nested levels, In then Out then Argument, each starting from the result of the
			/// level above. The number of results is the product of the alternatives at each level.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult runMatch = currBs;
				if (compound is OraPlUsingClauseItem)
				{
					OraPlUsingClauseItem theC = ((OraPlUsingClauseItem)(compound));
					IEnumerable<IMatchResult> tmp3;
					if (((theC.In.HasValue && InPropMatcher.Specified)))
					{
						tmp3 = InPropMatcher.Matcher.MultiMatchAtom(theC.In.Value, runMatch, ctxt);
					}
					else
					{
						if (((theC.In.HasValue || InPropMatcher.Specified)))
						{
							yield break;
						}
						tmp3 = MatchResult.SingleElementSequence(runMatch);
					}
					foreach (IMatchResult m0 in tmp3)
					{
						runMatch = m0;
						IEnumerable<IMatchResult> tmp4;
						// This presence check doesn't depend on the In result, so a mismatch is
						// found on the first pass through the loop, before anything is yielded.
						if (((theC.Out.HasValue && OutPropMatcher.Specified)))
						{
							tmp4 = OutPropMatcher.Matcher.MultiMatchAtom(theC.Out.Value, runMatch, ctxt);
						}
						else if ((!(theC.Out.HasValue) && !(OutPropMatcher.Specified)))
						{
							tmp4 = MatchResult.SingleElementSequence(runMatch);
						}
						else
						{
							// Leaving the outer loop ends the method, so an Out presence mismatch
							// produces an empty sequence, just as the In case does with yield
							// break.
							break;
						}
						foreach (IMatchResult m1 in tmp4)
						{
							runMatch = m1;
							foreach (IMatchResult m2 in ArgumentPropMatcher.MultiMatchCompound(theC.Argument, runMatch, ctxt))
							{
								runMatch = m2;
								yield return runMatch;
							}
						}
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPlUsingClauseItem _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.In` :");
				InPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Out` :");
				OutPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Argument` :");
				ArgumentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Checks the variable names first, then three optional properties: DataType, NotNull and
		/// AssignExpression. All four are compound nodes.
		/// </summary>
		public class OraPlVariableDeclarationMatcher : BaseTypeMatcher
		{
			private IMatcher VariablesNamesPropMatcher;
			private OptionMatcher DataTypePropMatcher;
			private OptionMatcher NotNullPropMatcher;
			private OptionMatcher AssignExpressionPropMatcher;
			
			public OraPlVariableDeclarationMatcher(IMatcher VariablesNamesPropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher NotNullPropMatcher, OptionMatcher AssignExpressionPropMatcher)
			{
				this.VariablesNamesPropMatcher = VariablesNamesPropMatcher;
				this.DataTypePropMatcher = DataTypePropMatcher;
				this.NotNullPropMatcher = NotNullPropMatcher;
				this.AssignExpressionPropMatcher = AssignExpressionPropMatcher;
			}
			
			/// <summary>
			/// The names are checked first and returned on failure before any optional property is
			/// looked at. The optionals follow in declaration order, each with the same
			/// both-present, both-absent or fail rule.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraPlVariableDeclaration)
				{
					OraPlVariableDeclaration theC = ((OraPlVariableDeclaration)(compound));
					result = new MatchResult(true);
					IMatchResult m0;
					m0 = VariablesNamesPropMatcher.MatchCompound(theC.VariablesNames);
					if ((!(m0.Success)))
					{
						return m0;
					}
					result = result.Combine(m0);
					if (((theC.DataType.HasValue && DataTypePropMatcher.Specified)))
					{
						m0 = DataTypePropMatcher.Matcher.MatchCompound(theC.DataType.Value);
					}
					else if ((!(theC.DataType.HasValue) && !(DataTypePropMatcher.Specified)))
					{
						m0 = new MatchResult(true);
					}
					else
					{
						m0 = MatchResult.Fail;
					}
					if ((!(m0.Success)))
					{
						return m0;
					}
					result = result.Combine(m0);
					if (((theC.NotNull.HasValue && NotNullPropMatcher.Specified)))
					{
						m0 = NotNullPropMatcher.Matcher.MatchCompound(theC.NotNull.Value);
					}
					else if ((!(theC.NotNull.HasValue) && !(NotNullPropMatcher.Specified)))
					{
						m0 = new MatchResult(true);
					}
					else
					{
						m0 = MatchResult.Fail;
					}
					if ((!(m0.Success)))
					{
						return m0;
					}
					result = result.Combine(m0);
					if (((theC.AssignExpression.HasValue && AssignExpressionPropMatcher.Specified)))
					{
						m0 = AssignExpressionPropMatcher.Matcher.MatchCompound(theC.AssignExpression.Value);
					}
					else if ((!(theC.AssignExpression.HasValue) && !(AssignExpressionPropMatcher.Specified)))
					{
						m0 = new MatchResult(true);
					}
					else
					{
						m0 = MatchResult.Fail;
					}
					if ((!(m0.Success)))
					{
						return m0;
					}
					result = result.Combine(m0);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// The names matcher can yield several results; each one is threaded into DataType,
			/// then NotNull, then AssignExpression, and only full chains are yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult runMatch = currBs;
				if (compound is OraPlVariableDeclaration)
				{
					OraPlVariableDeclaration theC = ((OraPlVariableDeclaration)(compound));
					foreach (IMatchResult m0 in VariablesNamesPropMatcher.MultiMatchCompound(theC.VariablesNames, runMatch, ctxt))
					{
						IEnumerable<IMatchResult> tmp5;
						runMatch = m0;
						if (((theC.DataType.HasValue && DataTypePropMatcher.Specified)))
						{
							tmp5 = DataTypePropMatcher.Matcher.MultiMatchCompound(theC.DataType.Value, runMatch, ctxt);
						}
						else if ((!(theC.DataType.HasValue) && !(DataTypePropMatcher.Specified)))
						{
							tmp5 = MatchResult.SingleElementSequence(runMatch);
						}
						else
						{
							// The DataType presence test doesn't depend on the names result, so a
							// mismatch stops at the first names alternative and the sequence ends
							// empty.
							break;
						}
						foreach (IMatchResult m1 in tmp5)
						{
							IEnumerable<IMatchResult> tmp6;
							runMatch = m1;
							if (((theC.NotNull.HasValue && NotNullPropMatcher.Specified)))
							{
								tmp6 = NotNullPropMatcher.Matcher.MultiMatchCompound(theC.NotNull.Value, runMatch, ctxt);
							}
							else if ((!(theC.NotNull.HasValue) && !(NotNullPropMatcher.Specified)))
							{
								tmp6 = MatchResult.SingleElementSequence(runMatch);
							}
							else
							{
								// Unlike the break above, this leaves the whole iterator. The
								// effect is the same, because the NotNull condition is identical
								// for every earlier alternative.
								yield break;
							}
							foreach (IMatchResult m2 in tmp6)
							{
								IEnumerable<IMatchResult> tmp7 = default(IEnumerable<IMatchResult>);
								runMatch = m2;
								if (((theC.AssignExpression.HasValue && AssignExpressionPropMatcher.Specified)))
								{
									tmp7 = AssignExpressionPropMatcher.Matcher.MultiMatchCompound(theC.AssignExpression.Value, runMatch, ctxt);
								}
								else if ((!(theC.AssignExpression.HasValue) && !(AssignExpressionPropMatcher.Specified)))
								{
									tmp7 = MatchResult.SingleElementSequence(runMatch);
								}
								else
								{
									// Like the NotNull case, an AssignExpression presence mismatch
									// is the same for all alternatives, so ending the iterator
									// here loses no match.
									yield break;
								}
								foreach (IMatchResult m3 in tmp7)
								{
									runMatch = m3;
									yield return runMatch;
								}
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Four `@` clauses joined by `&amp;`, in the same order that Match and
			/// MultiMatchCompound test the properties.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPlVariableDeclaration _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.VariablesNames` :");
				VariablesNamesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DataType` :");
				DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.NotNull` :");
				NotNullPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.AssignExpression` :");
				AssignExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a macro type node: two optional atoms, Type and NamedAnnotation, followed by a
		/// required atom, ScalarTable.
		/// </summary>
		public class OraSqlMacroTypeMatcher : BaseTypeMatcher
		{
			private OptionMatcher TypePropMatcher;
			private OptionMatcher NamedAnnotationPropMatcher;
			private IMatcher ScalarTablePropMatcher;
			
			public OraSqlMacroTypeMatcher(OptionMatcher TypePropMatcher, OptionMatcher NamedAnnotationPropMatcher, IMatcher ScalarTablePropMatcher)
			{
				this.TypePropMatcher = TypePropMatcher;
				this.NamedAnnotationPropMatcher = NamedAnnotationPropMatcher;
				this.ScalarTablePropMatcher = ScalarTablePropMatcher;
			}
			
			/// <summary>
			/// ScalarTable is only matched after both optional atoms pass, so a failing optional
			/// returns its own result without touching ScalarTable.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraSqlMacroType)
				{
					OraSqlMacroType theC = ((OraSqlMacroType)(compound));
					result = new MatchResult(true);
					IMatchResult m0;
					if (((theC.Type.HasValue && TypePropMatcher.Specified)))
					{
						m0 = TypePropMatcher.Matcher.MatchAtom(theC.Type.Value);
					}
					else if ((!(theC.Type.HasValue) && !(TypePropMatcher.Specified)))
					{
						m0 = new MatchResult(true);
					}
					else
					{
						m0 = MatchResult.Fail;
					}
					if ((!(m0.Success)))
					{
						return m0;
					}
					result = result.Combine(m0);
					if (((theC.NamedAnnotation.HasValue && NamedAnnotationPropMatcher.Specified)))
					{
						m0 = NamedAnnotationPropMatcher.Matcher.MatchAtom(theC.NamedAnnotation.Value);
					}
					else if ((!(theC.NamedAnnotation.HasValue) && !(NamedAnnotationPropMatcher.Specified)))
					{
						m0 = new MatchResult(true);
					}
					else
					{
						m0 = MatchResult.Fail;
					}
					if ((!(m0.Success)))
					{
						return m0;
					}
					result = result.Combine(m0);
					// ScalarTable isn't optional, so it goes straight to MatchAtom with no
					// presence check.
					m0 = ScalarTablePropMatcher.MatchAtom(theC.ScalarTable);
					if ((!(m0.Success)))
					{
						return m0;
					}
					result = result.Combine(m0);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Type is resolved first, using the same presence agreement as the other optional
			/// properties. For each Type result, NamedAnnotation and then ScalarTable alternatives
			/// are enumerated on top of it.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult runMatch = currBs;
				if (compound is OraSqlMacroType)
				{
					OraSqlMacroType theC = ((OraSqlMacroType)(compound));
					IEnumerable<IMatchResult> tmp8;
					if (((theC.Type.HasValue && TypePropMatcher.Specified)))
					{
						tmp8 = TypePropMatcher.Matcher.MultiMatchAtom(theC.Type.Value, runMatch, ctxt);
					}
					else
					{
						if (((theC.Type.HasValue || TypePropMatcher.Specified)))
						{
							yield break;
						}
						tmp8 = MatchResult.SingleElementSequence(runMatch);
					}
					foreach (IMatchResult m0 in tmp8)
					{
						IEnumerable<IMatchResult> tmp9;
						runMatch = m0;
						if (((theC.NamedAnnotation.HasValue && NamedAnnotationPropMatcher.Specified)))
						{
							tmp9 = NamedAnnotationPropMatcher.Matcher.MultiMatchAtom(theC.NamedAnnotation.Value, runMatch, ctxt);
						}
						else if ((!(theC.NamedAnnotation.HasValue) && !(NamedAnnotationPropMatcher.Specified)))
						{
							tmp9 = MatchResult.SingleElementSequence(runMatch);
						}
						else
						{
							// Exits the Type loop and so the method; because NamedAnnotation's
							// presence doesn't vary between Type results, this happens before any
							// result is yielded.
							break;
						}
						foreach (IMatchResult m1 in tmp9)
						{
							runMatch = m1;
							foreach (IMatchResult m2 in ScalarTablePropMatcher.MultiMatchAtom(theC.ScalarTable, runMatch, ctxt))
							{
								runMatch = m2;
								yield return runMatch;
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Writes the Type, NamedAnnotation and ScalarTable clauses in the order the match
			/// methods check them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraSqlMacroType _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Type` :");
				TypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.NamedAnnotation` :");
				NamedAnnotationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ScalarTable` :");
				ScalarTablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public partial class OraPlCursorIterationControlMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matcher for the node's Value, tested as a compound node.
			/// </summary>
			private IMatcher ValuePropMatcher;
			
			public OraPlCursorIterationControlMatcher(IMatcher ValuePropMatcher)
			{
				this.ValuePropMatcher = ValuePropMatcher;
			}
			
			/// <summary>
			/// Fails on type for other nodes. Otherwise the result is the Value sub-matcher's
			/// result combined into an initial success, or that sub-result itself if it failed.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraPlCursorIterationControl)
				{
					OraPlCursorIterationControl theC = ((OraPlCursorIterationControl)(compound));
					result = new MatchResult(true);
					IMatchResult m0;
					// The single property decides the outcome, so a failing Value check is passed
					// back unchanged.
					m0 = ValuePropMatcher.MatchCompound(theC.Value);
					if ((!(m0.Success)))
					{
						return m0;
					}
					result = result.Combine(m0);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
		}
	}
}
