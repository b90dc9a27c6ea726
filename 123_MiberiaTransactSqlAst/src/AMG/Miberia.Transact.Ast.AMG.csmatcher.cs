/*
 * Matchers that test T-SQL syntax tree nodes against patterns. Each matcher first checks the
 * node's runtime type, then matches the node's properties in a fixed order, using per-property
 * matchers supplied at construction. Match gives a single result that merges the bindings from
 * each property and stops at the first property that fails. MultiMatchCompound lazily lists every
 * combination of property matches, passing the binding state from one property matcher to the next
 * through nested loops. GenerateMatchinePattern writes a text pattern with the same property
 * order. For optional properties, whether the node has a value must agree with the OptionMatcher's
 * Specified flag.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.Transact.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class TSqlUnionJoinHintMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// The two keyword matchers are nested, so each binding from FirstKeyword seeds the
			/// SecondKeyword matcher. For example, two FirstKeyword results that each allow one
			/// SecondKeyword result yield two results in total. A node of another type yields an
			/// empty sequence.
			/// </summary>
			public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult  currBs, IMatchContext ctxt)
			{
				// bs carries the running bindings. It is reassigned at each loop level so that
				// inner matchers continue from the binding produced by the outer one, not from
				// currBs.
				var bs = currBs;
				// The as-cast gives null for a null node or for a node of another type, so no
				// results are produced in either case.
				var c = compound as global::Miberia.Transact.Sql.Ast.TSqlUnionJoinHint;
				if (c != null)
				{
					foreach (var x1 in FirstKeywordPropMatcher.MultiMatchAtom(c.FirstKeyword, bs, ctxt))
					{
						// Each outer result replaces bs before the inner matcher is enumerated, so
						// the SecondKeyword match sees what FirstKeyword bound.
						bs = x1;
						foreach (var x2 in SecondKeywordPropMatcher.MultiMatchAtom(c.SecondKeyword, bs, ctxt))
						{
							bs = x2;
							yield return bs;
						}
					}

				}
			}

			/// <summary>
			/// Writes "(TSqlUnionJoinHint _: ((@`_.FirstKeyword` :P1)&amp;(@`_.SecondKeyword`
			/// :P2)))", where P1 and P2 are whatever the property matchers append. The parentheses
			/// must stay balanced when clauses are added or removed.
			/// </summary>
			public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlUnionJoinHint _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.FirstKeyword` :");
				FirstKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// "&" joins the property clauses, and each clause sits in its own parentheses.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SecondKeyword` :");
				SecondKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// These two closers pair with the "(" in ": (" and with the very first "(".
				builder.Append(")");
				builder.Append(")");

			}

		}
		/// <summary>
		/// Matches a TSqlUseHintName node by its single compound property, Expr.
		/// </summary>
		public class TSqlUseHintNameMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Delegate for the Expr property. It is set only by the constructor.
			/// </summary>
			IMatcher ExprPropMatcher;
			public TSqlUseHintNameMatcher(IMatcher ExprPropMatcher)
			{
				this.ExprPropMatcher = ExprPropMatcher;
			}
			/// <summary>
			/// Returns MatchResult.Fail for a node of another type. Otherwise it returns a fresh
			/// success combined with Expr's result. If Expr fails, the child's own failing result
			/// is returned instead of MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				var c = compound as global::Miberia.Transact.Sql.Ast.TSqlUseHintName;
				if (c != null)
				{
					// The result starts as a success so that Combine can add bindings from each
					// property onto it.
					result = new MatchResult(true);
					IMatchResult accResult;
					accResult = ExprPropMatcher.MatchCompound(c.Expr);
					// Returning early skips Combine, so a failed property's bindings are never
					// merged.
					if (!accResult.Success) return accResult;
					result = result.Combine(accResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// For a TSqlUseHintName node, yields exactly the results of the Expr matcher, threaded
			/// from currBs. For any other node it yields nothing.
			/// </summary>
			public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult  currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				var c = compound as global::Miberia.Transact.Sql.Ast.TSqlUseHintName;
				if (c != null)
				{
					foreach (var x1 in ExprPropMatcher.MultiMatchCompound(c.Expr, bs, ctxt))
					{
						bs = x1;
						yield return bs;
					}
				}
			}

			/// <summary>
			/// Produces "(TSqlUseHintName _: ((@`_.Expr` :P)))", where P is the Expr matcher's
			/// pattern.
			/// </summary>
			public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlUseHintName _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");

			}

		}
		/// <summary>
		/// Same shape as the hint-name matcher, for the NLiteralExpr property of TSqlUsePlanN.
		/// </summary>
		public class TSqlUsePlanNMatcher : BaseTypeMatcher
		{
			IMatcher NLiteralExprPropMatcher;
			public TSqlUsePlanNMatcher(IMatcher NLiteralExprPropMatcher)
			{
				this.NLiteralExprPropMatcher = NLiteralExprPropMatcher;
			}
			/// <summary>
			/// NLiteralExpr is matched as a compound. Its failing result is passed through
			/// unchanged, and a node of the wrong type gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				var c = compound as global::Miberia.Transact.Sql.Ast.TSqlUsePlanN;
				if (c != null)
				{
					result = new MatchResult(true);
					IMatchResult accResult;
					accResult = NLiteralExprPropMatcher.MatchCompound(c.NLiteralExpr);
					if (!accResult.Success) return accResult;
					result = result.Combine(accResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Yields each NLiteralExpr result in turn. A node of another type yields an empty
			/// sequence.
			/// </summary>
			public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult  currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				var c = compound as global::Miberia.Transact.Sql.Ast.TSqlUsePlanN;
				if (c != null)
				{
					foreach (var x1 in NLiteralExprPropMatcher.MultiMatchCompound(c.NLiteralExpr, bs, ctxt))
					{
						bs = x1;
						yield return bs;
					}
				}
			}

			public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlUsePlanN _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.NLiteralExpr` :");
				NLiteralExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");

			}

		}
		/// <summary>
		/// Matches TSqlQueryHintOption by two properties. Both are matched as atoms
		/// (MatchAtom/MultiMatchAtom), not as compounds.
		/// </summary>
		public class TSqlQueryHintOptionMatcher : BaseTypeMatcher
		{
			IMatcher HintOperationPropMatcher;
			IMatcher HintActionPropMatcher;
			public TSqlQueryHintOptionMatcher(IMatcher HintOperationPropMatcher, IMatcher HintActionPropMatcher)
			{
				this.HintOperationPropMatcher = HintOperationPropMatcher;
				this.HintActionPropMatcher = HintActionPropMatcher;
			}
			/// <summary>
			/// HintOperation is checked first. If it fails, HintAction is never matched and
			/// HintOperation's failing result is returned.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				var c = compound as global::Miberia.Transact.Sql.Ast.TSqlQueryHintOption;
				if (c != null)
				{
					result = new MatchResult(true);
					IMatchResult accResult;
					accResult = HintOperationPropMatcher.MatchAtom(c.HintOperation);
					if (!accResult.Success) return accResult;
					result = result.Combine(accResult);
					accResult = HintActionPropMatcher.MatchAtom(c.HintAction);
					if (!accResult.Success) return accResult;
					result = result.Combine(accResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// HintAction matching starts from each HintOperation binding in turn. The number of
			/// results is the sum, over the outer results, of the inner results for each.
			/// </summary>
			public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult  currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				var c = compound as global::Miberia.Transact.Sql.Ast.TSqlQueryHintOption;
				if (c != null)
				{
					foreach (var x1 in HintOperationPropMatcher.MultiMatchAtom(c.HintOperation, bs, ctxt))
					{
						bs = x1;
						foreach (var x2 in HintActionPropMatcher.MultiMatchAtom(c.HintAction, bs, ctxt))
						{
							bs = x2;
							yield return bs;
						}
					}
				}
			}

			/// <summary>
			/// Both property clauses are joined by "&amp;" inside the type clause, in the same
			/// order Match uses.
			/// </summary>
			public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlQueryHintOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.HintOperation` :");
				HintOperationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.HintAction` :");
				HintActionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");

			}

		}
		/// <summary>
		/// Matches TSqlInsertBodyStatement. Top and OutputClause are optional properties checked
		/// through OptionMatcher, while IntoBody is required.
		/// </summary>
		public class TSqlInsertBodyStatementMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// OptionMatcher exposes Specified and an inner Matcher. The inner Matcher is used only
			/// when both the pattern and the node have a value.
			/// </summary>
			OptionMatcher TopPropMatcher;
			OptionMatcher OutputClausePropMatcher;
			IMatcher IntoBodyPropMatcher;
			public TSqlInsertBodyStatementMatcher(OptionMatcher TopPropMatcher, OptionMatcher OutputClausePropMatcher, IMatcher IntoBodyPropMatcher)
			{
				this.TopPropMatcher = TopPropMatcher;
				this.OutputClausePropMatcher = OutputClausePropMatcher;
				this.IntoBodyPropMatcher = IntoBodyPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				var c = compound as global::Miberia.Transact.Sql.Ast.TSqlInsertBodyStatement;
				if (c != null)
				{
					result = new MatchResult(true);
					IMatchResult accResult;
					// Outcomes for an optional property: node has a value and pattern specified
					// means the result comes from the inner matcher; neither has one means success
					// with no bindings; any mismatch means Fail. For example, a node without Top
					// against a pattern that specifies Top gives Fail.
					if (c.Top.HasValue && TopPropMatcher.Specified) accResult = TopPropMatcher.Matcher.MatchCompound(c.Top.Value);
					else if (!c.Top.HasValue && !TopPropMatcher.Specified) accResult = new MatchResult(true);
					else accResult = MatchResult.Fail;
					if (!accResult.Success) return accResult;
					result = result.Combine(accResult);
					if (c.OutputClause.HasValue && OutputClausePropMatcher.Specified) accResult = OutputClausePropMatcher.Matcher.MatchCompound(c.OutputClause.Value);
					else if (!c.OutputClause.HasValue && !OutputClausePropMatcher.Specified) accResult = new MatchResult(true);
					else accResult = MatchResult.Fail;
					if (!accResult.Success) return accResult;
					result = result.Combine(accResult);
					// IntoBody is always present in the node's shape, so it goes straight to its
					// matcher with no option check.
					accResult = IntoBodyPropMatcher.MatchCompound(c.IntoBody);
					if (!accResult.Success) return accResult;
					result = result.Combine(accResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// The optional properties become sequences. When both sides are absent, the sequence
			/// is just bs, so the following loop body runs once with the bindings unchanged.
			/// </summary>
			public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult  currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				var c = compound as global::Miberia.Transact.Sql.Ast.TSqlInsertBodyStatement;
				if (c != null)
				{
					global::System.Collections.Generic.IEnumerable<IMatchResult> o0;
					// On a mismatch, yield break ends the enumeration before anything is yielded,
					// giving an empty sequence.
					if (c.Top.HasValue && TopPropMatcher.Specified) o0 = TopPropMatcher.Matcher.MultiMatchCompound(c.Top.Value, bs, ctxt);
					else if (!c.Top.HasValue && !TopPropMatcher.Specified) o0 = MatchResult.SingleElementSequence(bs);
					else yield break;
					foreach (var x1 in o0)
					{
						bs = x1;
						global::System.Collections.Generic.IEnumerable<IMatchResult> o1;
						// This mismatch test does not depend on the bindings, so it is decided on
						// the first pass. The break then leaves the outer loop before any yield,
						// which has the same effect as yield break.
						if (c.OutputClause.HasValue && OutputClausePropMatcher.Specified) o1 = OutputClausePropMatcher.Matcher.MultiMatchCompound(c.OutputClause.Value, bs, ctxt);
						else if (!c.OutputClause.HasValue && !OutputClausePropMatcher.Specified) o1 = MatchResult.SingleElementSequence(bs);
						else break;
						foreach (var x2 in o1)
						{
							bs = x2;
							// IntoBody is the innermost level. Each result it produces is yielded
							// as one complete match of all three properties.
							foreach (var x3 in IntoBodyPropMatcher.MultiMatchCompound(c.IntoBody, bs, ctxt))
							{
								bs = x3;
								yield return bs;
							}
						}
					}
				}
			}

			/// <summary>
			/// TopPropMatcher and OutputClausePropMatcher write their own clause text, so an
			/// unspecified option still fills its place between the "&amp;" separators.
			/// </summary>
			public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlInsertBodyStatement _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Top` :");
				TopPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OutputClause` :");
				OutputClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IntoBody` :");
				IntoBodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");

			}

		}
		/// <summary>
		/// Matches TSqlInsertIntoBodyStatement by seven properties in a fixed order.
		/// InsertionTarget is required and the other six are optional.
		/// </summary>
		public class TSqlInsertIntoBodyStatementMatcher : BaseTypeMatcher
		{
			OptionMatcher IntoPropMatcher;
			IMatcher InsertionTargetPropMatcher;
			OptionMatcher WithTableHintPropMatcher;
			OptionMatcher ColumnListPropMatcher;
			OptionMatcher OutputClausePropMatcher;
			OptionMatcher DefaultValuesPropMatcher;
			OptionMatcher InsertBodyPropMatcher;
			/// <summary>
			/// The parameter order matches the order in which the properties are matched and
			/// printed. Swapping two arguments of the same type would compile but pair the wrong
			/// matcher with a property.
			/// </summary>
			public TSqlInsertIntoBodyStatementMatcher(OptionMatcher IntoPropMatcher, IMatcher InsertionTargetPropMatcher, OptionMatcher WithTableHintPropMatcher, OptionMatcher ColumnListPropMatcher, OptionMatcher OutputClausePropMatcher, OptionMatcher DefaultValuesPropMatcher, OptionMatcher InsertBodyPropMatcher)
			{
				this.IntoPropMatcher = IntoPropMatcher;
				this.InsertionTargetPropMatcher = InsertionTargetPropMatcher;
				this.WithTableHintPropMatcher = WithTableHintPropMatcher;
				this.ColumnListPropMatcher = ColumnListPropMatcher;
				this.OutputClausePropMatcher = OutputClausePropMatcher;
				this.DefaultValuesPropMatcher = DefaultValuesPropMatcher;
				this.InsertBodyPropMatcher = InsertBodyPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				var c = compound as global::Miberia.Transact.Sql.Ast.TSqlInsertIntoBodyStatement;
				if (c != null)
				{
					result = new MatchResult(true);
					IMatchResult accResult;
					// Into is an optional atom, so its inner matcher is called through MatchAtom.
					// The other optional properties use MatchCompound.
					if (c.Into.HasValue && IntoPropMatcher.Specified) accResult = IntoPropMatcher.Matcher.MatchAtom(c.Into.Value);
					else if (!c.Into.HasValue && !IntoPropMatcher.Specified) accResult = new MatchResult(true);
					else accResult = MatchResult.Fail;
					if (!accResult.Success) return accResult;
					result = result.Combine(accResult);
					// InsertionTarget has no presence check and always goes to its matcher.
					accResult = InsertionTargetPropMatcher.MatchCompound(c.InsertionTarget);
					if (!accResult.Success) return accResult;
					result = result.Combine(accResult);
					// The same presence rule as for Into applies to each remaining optional
					// property. The first property that fails stops the match.
					if (c.WithTableHint.HasValue && WithTableHintPropMatcher.Specified) accResult = WithTableHintPropMatcher.Matcher.MatchCompound(c.WithTableHint.Value);
					else if (!c.WithTableHint.HasValue && !WithTableHintPropMatcher.Specified) accResult = new MatchResult(true);
					else accResult = MatchResult.Fail;
					if (!accResult.Success) return accResult;
					result = result.Combine(accResult);
					if (c.ColumnList.HasValue && ColumnListPropMatcher.Specified) accResult = ColumnListPropMatcher.Matcher.MatchCompound(c.ColumnList.Value);
					else if (!c.ColumnList.HasValue && !ColumnListPropMatcher.Specified) accResult = new MatchResult(true);
					else accResult = MatchResult.Fail;
					if (!accResult.Success) return accResult;
					result = result.Combine(accResult);
					if (c.OutputClause.HasValue && OutputClausePropMatcher.Specified) accResult = OutputClausePropMatcher.Matcher.MatchCompound(c.OutputClause.Value);
					else if (!c.OutputClause.HasValue && !OutputClausePropMatcher.Specified) accResult = new MatchResult(true);
					else accResult = MatchResult.Fail;
					if (!accResult.Success) return accResult;
					result = result.Combine(accResult);
					if (c.DefaultValues.HasValue && DefaultValuesPropMatcher.Specified) accResult = DefaultValuesPropMatcher.Matcher.MatchCompound(c.DefaultValues.Value);
					else if (!c.DefaultValues.HasValue && !DefaultValuesPropMatcher.Specified) accResult = new MatchResult(true);
					else accResult = MatchResult.Fail;
					if (!accResult.Success) return accResult;
					result = result.Combine(accResult);
					if (c.InsertBody.HasValue && InsertBodyPropMatcher.Specified) accResult = InsertBodyPropMatcher.Matcher.MatchCompound(c.InsertBody.Value);
					else if (!c.InsertBody.HasValue && !InsertBodyPropMatcher.Specified) accResult = new MatchResult(true);
					else accResult = MatchResult.Fail;
					if (!accResult.Success) return accResult;
					result = result.Combine(accResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Seven nested loops, one per property, run in the same order as Match. Each level
			/// takes the bindings from the level above and passes them down.
			/// </summary>
			public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult  currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				var c = compound as global::Miberia.Transact.Sql.Ast.TSqlInsertIntoBodyStatement;
				if (c != null)
				{
					global::System.Collections.Generic.IEnumerable<IMatchResult> o0;
					// If the node's value and the pattern's Specified flag disagree, yield break
					// ends the enumeration. Because this test ignores the bindings, it fails on
					// the first pass, before any result is yielded.
					if (c.Into.HasValue && IntoPropMatcher.Specified) o0 = IntoPropMatcher.Matcher.MultiMatchAtom(c.Into.Value, bs, ctxt);
					else if (!c.Into.HasValue && !IntoPropMatcher.Specified) o0 = MatchResult.SingleElementSequence(bs);
					else yield break;
					foreach (var x1 in o0)
					{
						bs = x1;
						// The required property yields its own results directly. If it yields
						// none, the deeper levels never run.
						foreach (var x2 in InsertionTargetPropMatcher.MultiMatchCompound(c.InsertionTarget, bs, ctxt))
						{
							bs = x2;
							global::System.Collections.Generic.IEnumerable<IMatchResult> o1;
							// Absent on both sides gives bs as a single-element sequence, so a
							// missing hint neither removes nor adds combinations.
							if (c.WithTableHint.HasValue && WithTableHintPropMatcher.Specified) o1 = WithTableHintPropMatcher.Matcher.MultiMatchCompound(c.WithTableHint.Value, bs, ctxt);
							else if (!c.WithTableHint.HasValue && !WithTableHintPropMatcher.Specified) o1 = MatchResult.SingleElementSequence(bs);
							else yield break;
							foreach (var x3 in o1)
							{
								bs = x3;
								global::System.Collections.Generic.IEnumerable<IMatchResult> o2;
								if (c.ColumnList.HasValue && ColumnListPropMatcher.Specified) o2 = ColumnListPropMatcher.Matcher.MultiMatchCompound(c.ColumnList.Value, bs, ctxt);
								else if (!c.ColumnList.HasValue && !ColumnListPropMatcher.Specified) o2 = MatchResult.SingleElementSequence(bs);
								else yield break;
								foreach (var x4 in o2)
								{
									bs = x4;
									global::System.Collections.Generic.IEnumerable<IMatchResult> o3;
									if (c.OutputClause.HasValue && OutputClausePropMatcher.Specified) o3 = OutputClausePropMatcher.Matcher.MultiMatchCompound(c.OutputClause.Value, bs, ctxt);
									else if (!c.OutputClause.HasValue && !OutputClausePropMatcher.Specified) o3 = MatchResult.SingleElementSequence(bs);
									else yield break;
									foreach (var x5 in o3)
									{
										bs = x5;
										global::System.Collections.Generic.IEnumerable<IMatchResult> o4;
										if (c.DefaultValues.HasValue && DefaultValuesPropMatcher.Specified) o4 = DefaultValuesPropMatcher.Matcher.MultiMatchCompound(c.DefaultValues.Value, bs, ctxt);
										else if (!c.DefaultValues.HasValue && !DefaultValuesPropMatcher.Specified) o4 = MatchResult.SingleElementSequence(bs);
										else yield break;
										foreach (var x6 in o4)
										{
											bs = x6;
											global::System.Collections.Generic.IEnumerable<IMatchResult> o5;
											// InsertBody is the last optional property. Its
											// mismatch ends the enumeration in the same way as at
											// the levels above.
											if (c.InsertBody.HasValue && InsertBodyPropMatcher.Specified) o5 = InsertBodyPropMatcher.Matcher.MultiMatchCompound(c.InsertBody.Value, bs, ctxt);
											else if (!c.InsertBody.HasValue && !InsertBodyPropMatcher.Specified) o5 = MatchResult.SingleElementSequence(bs);
											else yield break;
											// Each innermost result carries bindings built up from
											// all seven properties and is yielded as one match.
											foreach (var x7 in o5)
											{
												bs = x7;
												yield return bs;
											}
										}
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes seven "@`_.Name` :" clauses joined by "&amp;", in the same order as Match.
			/// Each property matcher appends its own text after its clause.
			/// </summary>
			public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlInsertIntoBodyStatement _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Into` :");
				IntoPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.InsertionTarget` :");
				InsertionTargetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.WithTableHint` :");
				WithTableHintPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ColumnList` :");
				ColumnListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OutputClause` :");
				OutputClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DefaultValues` :");
				DefaultValuesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.InsertBody` :");
				InsertBodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");

			}

		}
		public partial class TSqlInsertIntoExecuteMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Delegate for the Execute property, set only by the constructor.
			/// </summary>
			IMatcher ExecutePropMatcher;
			public TSqlInsertIntoExecuteMatcher(IMatcher ExecutePropMatcher)
			{
				this.ExecutePropMatcher = ExecutePropMatcher;
			}
			/// <summary>
			/// Matches the Execute property as a compound. Its failing result is returned as-is,
			/// and a node of another type gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				var c = compound as global::Miberia.Transact.Sql.Ast.TSqlInsertIntoExecute;
				if (c != null)
				{
					result = new MatchResult(true);
					IMatchResult accResult;
					accResult = ExecutePropMatcher.MatchCompound(c.Execute);
					if (!accResult.Success) return accResult;
					result = result.Combine(accResult);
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
