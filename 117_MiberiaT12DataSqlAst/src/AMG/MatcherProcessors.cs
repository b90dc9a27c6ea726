/*
 * Holds nested matchers, each of which checks whether a syntax-tree node is one particular Td node
 * type and whether that node's properties satisfy sub-matchers supplied at construction. Every
 * matcher works three ways. Match returns a single result built by folding the property results
 * together with Combine. MultiMatchCompound lazily yields every binding set reached by passing the
 * caller's bindings through the property matchers in declaration order. GenerateMatchinePattern
 * appends a textual pattern built from the node type name and the patterns of the property
 * matchers. Property matchers run left to right, so later properties see bindings made by earlier
 * ones.
 */
namespace Miberia.T12Data.Sql.Ast.AMG;

using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor
		{

			/// <summary>
			/// Succeeds on a TdExponentiate node only when its Left property satisfies
			/// LeftPropMatcher and its Right property satisfies RightPropMatcher.
			/// </summary>
			public class TdExponentiateMatcher : BaseTypeMatcher
				{
					/// <summary>
					/// Matcher applied to the node's Left operand. It is always consulted before
					/// RightPropMatcher.
					/// </summary>
					private IMatcher LeftPropMatcher;

					private IMatcher RightPropMatcher;

					public TdExponentiateMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
						{
							this.LeftPropMatcher = LeftPropMatcher;

							this.RightPropMatcher = RightPropMatcher;

						}

					/// <summary>
					/// The type test comes first, so any other node type fails without calling
					/// either property matcher. Left is tested before Right, and the first failing
					/// result is returned as is. Right is therefore never evaluated when Left
					/// fails. Successful results are folded into a starting success result through
					/// Combine.
					/// </summary>
					public override IMatchResult Match(ICompound compound)
						{
							if (compound is TdExponentiate)
								{
									var ex = (TdExponentiate)compound;
									IMatchResult res = new MatchResult(true);
									var LeftResult = this.LeftPropMatcher.MatchCompound(ex.Left);
									if (!LeftResult.Success)
										return LeftResult;
									res = res.Combine(LeftResult);
									var RightResult = this.RightPropMatcher.MatchCompound(ex.Right);
									if (!RightResult.Success)
										return RightResult;
									res = res.Combine(RightResult);
									return res;
								}
							else
								return MatchResult.Fail;
						}

					/// <summary>
					/// Enumerates results as a nested product. For each binding set the left
					/// matcher yields from currBs, the right matcher runs starting from that set,
					/// and every one of its results is yielded. For example, 2 left results with 3
					/// right results each give 6 yields. A wrong node type, or an empty enumeration
					/// on either side, yields nothing. Because this is an iterator, the property
					/// matchers run only as the caller enumerates.
					/// </summary>
					public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
						{
							var res = currBs;
							if (compound is TdExponentiate)
								{
									var ex = (TdExponentiate)compound;
									var matches1 = this.LeftPropMatcher.MultiMatchCompound(ex.Left, res, ctxt);
									foreach (var newBs1 in matches1)
										{
											// The right matcher must start from the bindings
											// produced by this left result, not from currBs. That
											// way, names bound while matching Left constrain the
											// match of Right.
											res = newBs1;
											var matches2 = this.RightPropMatcher.MultiMatchCompound(ex.Right, res, ctxt);
											foreach (var newBs2 in matches2)
												{
													res = newBs2;
													yield return res;
												}
										}
								}
						}

					/// <summary>
					/// Writes "(TdExponentiate _: ((@`_.Left` :…)&amp;(@`_.Right` :…)))". Each
					/// property pattern is spliced in where the ellipsis stands, and the two
					/// property clauses are joined by "&amp;".
					/// </summary>
					public override void GenerateMatchinePattern(StringBuilder builder)
						{
							builder.Append("(");
							builder.Append("TdExponentiate _");
							builder.Append(": (");
							builder.Append("(");
							builder.Append("@`_.Left` :");
							this.LeftPropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append("&");
							builder.Append("(");
							builder.Append("@`_.Right` :");
							this.RightPropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append(")");
							builder.Append(")");
						}


				}
			/// <summary>
			/// Succeeds on a TdExprCaseSpecific node when Expr satisfies ExprPropMatcher and then
			/// CaseSpecific satisfies CaseSpecificPropMatcher.
			/// </summary>
			public class TdExprCaseSpecificMatcher : BaseTypeMatcher
				{
					private IMatcher ExprPropMatcher;

					private IMatcher CaseSpecificPropMatcher;

					public TdExprCaseSpecificMatcher(IMatcher ExprPropMatcher, IMatcher CaseSpecificPropMatcher)
						{
							this.ExprPropMatcher = ExprPropMatcher;

							this.CaseSpecificPropMatcher = CaseSpecificPropMatcher;

						}

					/// <summary>
					/// Same short-circuit order as the other two-property matchers: a failing Expr
					/// result is returned before CaseSpecific is examined.
					/// </summary>
					public override IMatchResult Match(ICompound compound)
						{
							if (compound is TdExprCaseSpecific)
								{
									var ex = (TdExprCaseSpecific)compound;
									IMatchResult res = new MatchResult(true);
									var ExprResult = this.ExprPropMatcher.MatchCompound(ex.Expr);
									if (!ExprResult.Success)
										return ExprResult;
									res = res.Combine(ExprResult);
									var CaseSpecificResult = this.CaseSpecificPropMatcher.MatchCompound(ex.CaseSpecific);
									if (!CaseSpecificResult.Success)
										return CaseSpecificResult;
									res = res.Combine(CaseSpecificResult);
									return res;
								}
							else
								return MatchResult.Fail;
						}

					/// <summary>
					/// Yields one result for every CaseSpecific match reached from every Expr
					/// match, threading bindings from the Expr step into the CaseSpecific step.
					/// </summary>
					public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
						{
							var res = currBs;
							if (compound is TdExprCaseSpecific)
								{
									var ex = (TdExprCaseSpecific)compound;
									var matches1 = this.ExprPropMatcher.MultiMatchCompound(ex.Expr, res, ctxt);
									foreach (var newBs1 in matches1)
										{
											res = newBs1;
											var matches2 = this.CaseSpecificPropMatcher.MultiMatchCompound(ex.CaseSpecific, res, ctxt);
											foreach (var newBs2 in matches2)
												{
													res = newBs2;
													yield return res;
												}
										}
								}
						}

					/// <summary>
					/// Pattern lists the Expr clause, then "&amp;", then the CaseSpecific clause,
					/// inside the TdExprCaseSpecific type wrapper.
					/// </summary>
					public override void GenerateMatchinePattern(StringBuilder builder)
						{
							builder.Append("(");
							builder.Append("TdExprCaseSpecific _");
							builder.Append(": (");
							builder.Append("(");
							builder.Append("@`_.Expr` :");
							this.ExprPropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append("&");
							builder.Append("(");
							builder.Append("@`_.CaseSpecific` :");
							this.CaseSpecificPropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append(")");
							builder.Append(")");
						}


				}
			/// <summary>
			/// Succeeds on a TdExpr node when its single Expr property satisfies ExprPropMatcher.
			/// </summary>
			public class TdExprMatcher : BaseTypeMatcher
				{
					private IMatcher ExprPropMatcher;

					public TdExprMatcher(IMatcher ExprPropMatcher)
						{
							this.ExprPropMatcher = ExprPropMatcher;

						}

					/// <summary>
					/// With one property, a failing Expr result is returned directly. Otherwise
					/// that result is combined into the initial success.
					/// </summary>
					public override IMatchResult Match(ICompound compound)
						{
							if (compound is TdExpr)
								{
									var ex = (TdExpr)compound;
									IMatchResult res = new MatchResult(true);
									var ExprResult = this.ExprPropMatcher.MatchCompound(ex.Expr);
									if (!ExprResult.Success)
										return ExprResult;
									res = res.Combine(ExprResult);
									return res;
								}
							else
								return MatchResult.Fail;
						}

					/// <summary>
					/// Yields exactly as many results as the Expr matcher produces from currBs,
					/// each passed through unchanged.
					/// </summary>
					public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
						{
							var res = currBs;
							if (compound is TdExpr)
								{
									var ex = (TdExpr)compound;
									var matches1 = this.ExprPropMatcher.MultiMatchCompound(ex.Expr, res, ctxt);
									foreach (var newBs1 in matches1)
										{
											res = newBs1;
											yield return res;
										}
								}
						}

					/// <summary>
					/// Pattern has a single property clause, so no "&amp;" appears.
					/// </summary>
					public override void GenerateMatchinePattern(StringBuilder builder)
						{
							builder.Append("(");
							builder.Append("TdExpr _");
							builder.Append(": (");
							builder.Append("(");
							builder.Append("@`_.Expr` :");
							this.ExprPropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append(")");
							builder.Append(")");
						}


				}
			/// <summary>
			/// Succeeds on a TdNameAsterisk node when its Name property satisfies NamePropMatcher.
			/// </summary>
			public class TdNameAsteriskMatcher : BaseTypeMatcher
				{
					private IMatcher NamePropMatcher;

					public TdNameAsteriskMatcher(IMatcher NamePropMatcher)
						{
							this.NamePropMatcher = NamePropMatcher;

						}

					public override IMatchResult Match(ICompound compound)
						{
							if (compound is TdNameAsterisk)
								{
									var ex = (TdNameAsterisk)compound;
									IMatchResult res = new MatchResult(true);
									var NameResult = this.NamePropMatcher.MatchCompound(ex.Name);
									if (!NameResult.Success)
										return NameResult;
									res = res.Combine(NameResult);
									return res;
								}
							else
								return MatchResult.Fail;
						}

					/// <summary>
					/// Passes each binding set produced for Name straight through. It yields
					/// nothing for other node types.
					/// </summary>
					public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
						{
							var res = currBs;
							if (compound is TdNameAsterisk)
								{
									var ex = (TdNameAsterisk)compound;
									var matches1 = this.NamePropMatcher.MultiMatchCompound(ex.Name, res, ctxt);
									foreach (var newBs1 in matches1)
										{
											res = newBs1;
											yield return res;
										}
								}
						}

					public override void GenerateMatchinePattern(StringBuilder builder)
						{
							builder.Append("(");
							builder.Append("TdNameAsterisk _");
							builder.Append(": (");
							builder.Append("(");
							builder.Append("@`_.Name` :");
							this.NamePropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append(")");
							builder.Append(")");
						}


				}
			/// <summary>
			/// Succeeds on a TdExprWithNullTreatment node when Expr and then NullTreatment satisfy
			/// their respective matchers.
			/// </summary>
			public class TdExprWithNullTreatmentMatcher : BaseTypeMatcher
				{
					private IMatcher ExprPropMatcher;

					private IMatcher NullTreatmentPropMatcher;

					public TdExprWithNullTreatmentMatcher(IMatcher ExprPropMatcher, IMatcher NullTreatmentPropMatcher)
						{
							this.ExprPropMatcher = ExprPropMatcher;

							this.NullTreatmentPropMatcher = NullTreatmentPropMatcher;

						}

					/// <summary>
					/// Expr is checked first. A failure there is returned without evaluating
					/// NullTreatment.
					/// </summary>
					public override IMatchResult Match(ICompound compound)
						{
							if (compound is TdExprWithNullTreatment)
								{
									var ex = (TdExprWithNullTreatment)compound;
									IMatchResult res = new MatchResult(true);
									var ExprResult = this.ExprPropMatcher.MatchCompound(ex.Expr);
									if (!ExprResult.Success)
										return ExprResult;
									res = res.Combine(ExprResult);
									var NullTreatmentResult = this.NullTreatmentPropMatcher.MatchCompound(ex.NullTreatment);
									if (!NullTreatmentResult.Success)
										return NullTreatmentResult;
									res = res.Combine(NullTreatmentResult);
									return res;
								}
							else
								return MatchResult.Fail;
						}

					/// <summary>
					/// The NullTreatment matcher is re-run for each Expr result, starting from that
					/// result's bindings. The total yield count is the sum of NullTreatment results
					/// over all Expr results.
					/// </summary>
					public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
						{
							var res = currBs;
							if (compound is TdExprWithNullTreatment)
								{
									var ex = (TdExprWithNullTreatment)compound;
									var matches1 = this.ExprPropMatcher.MultiMatchCompound(ex.Expr, res, ctxt);
									foreach (var newBs1 in matches1)
										{
											res = newBs1;
											var matches2 = this.NullTreatmentPropMatcher.MultiMatchCompound(ex.NullTreatment, res, ctxt);
											foreach (var newBs2 in matches2)
												{
													res = newBs2;
													yield return res;
												}
										}
								}
						}

					public override void GenerateMatchinePattern(StringBuilder builder)
						{
							builder.Append("(");
							builder.Append("TdExprWithNullTreatment _");
							builder.Append(": (");
							builder.Append("(");
							builder.Append("@`_.Expr` :");
							this.ExprPropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append("&");
							builder.Append("(");
							builder.Append("@`_.NullTreatment` :");
							this.NullTreatmentPropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append(")");
							builder.Append(")");
						}


				}
			/// <summary>
			/// Matches a TdForCurrent node purely by type. There are no properties, so the
			/// constructor takes no sub-matchers.
			/// </summary>
			public class TdForCurrentMatcher : BaseTypeMatcher
				{
					public TdForCurrentMatcher()
						{
						}

					/// <summary>
					/// Returns a fresh success result with no bindings whenever the node is a
					/// TdForCurrent, and Fail otherwise.
					/// </summary>
					public override IMatchResult Match(ICompound compound)
						{
							if (compound is TdForCurrent)
								{
									var ex = (TdForCurrent)compound;
									IMatchResult res = new MatchResult(true);
									return res;
								}
							else
								return MatchResult.Fail;
						}

					/// <summary>
					/// On a type match, yields currBs exactly once and unchanged, since there is
					/// nothing further to bind. Otherwise it yields nothing.
					/// </summary>
					public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
						{
							var res = currBs;
							if (compound is TdForCurrent)
								{
									var ex = (TdForCurrent)compound;
									yield return res;
								}
							yield break;
						}

					/// <summary>
					/// Pattern is just "(TdForCurrent _)", with no property section.
					/// </summary>
					public override void GenerateMatchinePattern(StringBuilder builder)
						{
							builder.Append("(");
							builder.Append("TdForCurrent _");
							builder.Append(")");
						}


				}
			/// <summary>
			/// Matches a TdForeignTable node by type alone, in the same way as TdForCurrentMatcher.
			/// </summary>
			public class TdForeignTableMatcher : BaseTypeMatcher
				{
					public TdForeignTableMatcher()
						{
						}

					public override IMatchResult Match(ICompound compound)
						{
							if (compound is TdForeignTable)
								{
									var ex = (TdForeignTable)compound;
									IMatchResult res = new MatchResult(true);
									return res;
								}
							else
								return MatchResult.Fail;
						}

					/// <summary>
					/// Yields the incoming bindings once for a TdForeignTable node, and nothing for
					/// any other node.
					/// </summary>
					public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
						{
							var res = currBs;
							if (compound is TdForeignTable)
								{
									var ex = (TdForeignTable)compound;
									yield return res;
								}
							yield break;
						}

					public override void GenerateMatchinePattern(StringBuilder builder)
						{
							builder.Append("(");
							builder.Append("TdForeignTable _");
							builder.Append(")");
						}


				}
			/// <summary>
			/// Succeeds on a TdForeignTableSubquery node when ForeignTable and then SubQuery
			/// satisfy their matchers.
			/// </summary>
			public class TdForeignTableSubqueryMatcher : BaseTypeMatcher
				{
					private IMatcher ForeignTablePropMatcher;

					private IMatcher SubQueryPropMatcher;

					public TdForeignTableSubqueryMatcher(IMatcher ForeignTablePropMatcher, IMatcher SubQueryPropMatcher)
						{
							this.ForeignTablePropMatcher = ForeignTablePropMatcher;

							this.SubQueryPropMatcher = SubQueryPropMatcher;

						}

					/// <summary>
					/// ForeignTable is matched before SubQuery. The first failing property result
					/// is what the caller receives.
					/// </summary>
					public override IMatchResult Match(ICompound compound)
						{
							if (compound is TdForeignTableSubquery)
								{
									var ex = (TdForeignTableSubquery)compound;
									IMatchResult res = new MatchResult(true);
									var ForeignTableResult = this.ForeignTablePropMatcher.MatchCompound(ex.ForeignTable);
									if (!ForeignTableResult.Success)
										return ForeignTableResult;
									res = res.Combine(ForeignTableResult);
									var SubQueryResult = this.SubQueryPropMatcher.MatchCompound(ex.SubQuery);
									if (!SubQueryResult.Success)
										return SubQueryResult;
									res = res.Combine(SubQueryResult);
									return res;
								}
							else
								return MatchResult.Fail;
						}

					/// <summary>
					/// SubQuery matching starts from each binding set produced for ForeignTable, so
					/// every yield reflects both properties.
					/// </summary>
					public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
						{
							var res = currBs;
							if (compound is TdForeignTableSubquery)
								{
									var ex = (TdForeignTableSubquery)compound;
									var matches1 = this.ForeignTablePropMatcher.MultiMatchCompound(ex.ForeignTable, res, ctxt);
									foreach (var newBs1 in matches1)
										{
											res = newBs1;
											var matches2 = this.SubQueryPropMatcher.MultiMatchCompound(ex.SubQuery, res, ctxt);
											foreach (var newBs2 in matches2)
												{
													res = newBs2;
													yield return res;
												}
										}
								}
						}

					public override void GenerateMatchinePattern(StringBuilder builder)
						{
							builder.Append("(");
							builder.Append("TdForeignTableSubquery _");
							builder.Append(": (");
							builder.Append("(");
							builder.Append("@`_.ForeignTable` :");
							this.ForeignTablePropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append("&");
							builder.Append("(");
							builder.Append("@`_.SubQuery` :");
							this.SubQueryPropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append(")");
							builder.Append(")");
						}


				}
			/// <summary>
			/// Matches a TdForeignTableSubqueryOrName node whose single property holds one of two
			/// alternatives, selected by its Kind.
			/// </summary>
			public class TdForeignTableSubqueryOrNameMatcher : BaseTypeMatcher
				{
					/// <summary>
					/// Carries both the alternative it expects, as Kind, and the Matcher to apply
					/// to that alternative's value.
					/// </summary>
					private ChoiceMatcher ForeignTableSubqueryOrNamePropMatcher;

					public TdForeignTableSubqueryOrNameMatcher(ChoiceMatcher ForeignTableSubqueryOrNamePropMatcher)
						{
							this.ForeignTableSubqueryOrNamePropMatcher = ForeignTableSubqueryOrNamePropMatcher;

						}

					public override IMatchResult Match(ICompound compound)
						{
							if (compound is TdForeignTableSubqueryOrName)
								{
									var ex = (TdForeignTableSubqueryOrName)compound;
									IMatchResult res = new MatchResult(true);
									IMatchResult ForeignTableSubqueryOrNameResult = MatchResult.Fail;
									// The node's Kind must equal the matcher's Kind before any
									// value is examined. Kind 1 dispatches on Value1 and kind 2 on
									// Value2, and any other kind fails. For example, a node of
									// Kind 2 against a matcher of Kind 1 fails without the inner
									// Matcher ever being called.
									if (ex.ForeignTableSubqueryOrName.Kind == ForeignTableSubqueryOrNamePropMatcher.Kind)
										switch (ex.ForeignTableSubqueryOrName.Kind)
											{
												case 1:
													ForeignTableSubqueryOrNameResult = this.ForeignTableSubqueryOrNamePropMatcher.Matcher.MatchCompound(ex.ForeignTableSubqueryOrName.Value1);
													break;
												case 2:
													ForeignTableSubqueryOrNameResult = this.ForeignTableSubqueryOrNamePropMatcher.Matcher.MatchCompound(ex.ForeignTableSubqueryOrName.Value2);
													break;
												default:
													ForeignTableSubqueryOrNameResult = MatchResult.Fail;
													break;
											}
									else
										ForeignTableSubqueryOrNameResult = MatchResult.Fail;
									// Every failing path, whether kind mismatch, unknown kind or
									// inner failure, arrives here as a failed result and is
									// returned.
									if (!ForeignTableSubqueryOrNameResult.Success)
										return ForeignTableSubqueryOrNameResult;
									res = res.Combine(ForeignTableSubqueryOrNameResult);
									return res;
								}
							else
								return MatchResult.Fail;
						}

					/// <summary>
					/// Yields nothing when the kinds differ or the kind is neither 1 nor 2.
					/// Otherwise it yields every result the inner Matcher produces for the selected
					/// value.
					/// </summary>
					public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
						{
							var res = currBs;
							if (compound is TdForeignTableSubqueryOrName)
								{
									var ex = (TdForeignTableSubqueryOrName)compound;
									if (ex.ForeignTableSubqueryOrName.Kind == ForeignTableSubqueryOrNamePropMatcher.Kind)
										switch (ex.ForeignTableSubqueryOrName.Kind)
											{
												case 1:
													foreach (var newBs in this.ForeignTableSubqueryOrNamePropMatcher.Matcher.MultiMatchCompound(ex.ForeignTableSubqueryOrName.Value1, res, ctxt))
														{
															// res tracks the most recent binding set yielded.
															// Each inner call still starts from the bindings
															// held when the loop began.
															res = newBs;
															yield return res;
														}
													break;
												case 2:
													foreach (var newBs in this.ForeignTableSubqueryOrNamePropMatcher.Matcher.MultiMatchCompound(ex.ForeignTableSubqueryOrName.Value2, res, ctxt))
														{
															res = newBs;
															yield return res;
														}
													break;
												default:
													break;
											}
								}
						}

					/// <summary>
					/// The choice's own pattern text, produced by the ChoiceMatcher, fills the
					/// single property clause.
					/// </summary>
					public override void GenerateMatchinePattern(StringBuilder builder)
						{
							builder.Append("(");
							builder.Append("TdForeignTableSubqueryOrName _");
							builder.Append(": (");
							builder.Append("(");
							builder.Append("@`_.ForeignTableSubqueryOrName` :");
							this.ForeignTableSubqueryOrNamePropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append(")");
							builder.Append(")");
						}


				}
			/// <summary>
			/// Succeeds on a TdFromHelpTableName node when its Names sequence satisfies a sequence
			/// matcher over SqlName elements.
			/// </summary>
			public class TdFromHelpTableNameMatcher : BaseTypeMatcher
				{
					private ISeqMatcher<SqlName> NamesPropMatcher;

					public TdFromHelpTableNameMatcher(ISeqMatcher<SqlName> NamesPropMatcher)
						{
							this.NamesPropMatcher = NamesPropMatcher;

						}

					public override IMatchResult Match(ICompound compound)
						{
							if (compound is TdFromHelpTableName)
								{
									var ex = (TdFromHelpTableName)compound;
									IMatchResult res = new MatchResult(true);
									// The sequence matcher is given 0 as its leading argument, the
									// same value MultiMatchCompound passes, so both paths treat
									// Names alike.
									var NamesResult = this.NamesPropMatcher.Match(0, ex.Names);
									if (!NamesResult.Success)
										return NamesResult;
									res = res.Combine(NamesResult);
									return res;
								}
							else
								return MatchResult.Fail;
						}

					/// <summary>
					/// Every binding set the sequence matcher yields for Names, starting from
					/// currBs, is yielded in turn.
					/// </summary>
					public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
						{
							var res = currBs;
							if (compound is TdFromHelpTableName)
								{
									var ex = (TdFromHelpTableName)compound;
									var matches1 = this.NamesPropMatcher.MultiMatch(0, ex.Names, res, ctxt);
									foreach (var newBs1 in matches1)
										{
											res = newBs1;
											yield return res;
										}
								}
						}

					public override void GenerateMatchinePattern(StringBuilder builder)
						{
							builder.Append("(");
							builder.Append("TdFromHelpTableName _");
							builder.Append(": (");
							builder.Append("(");
							builder.Append("@`_.Names` :");
							this.NamesPropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append(")");
							builder.Append(")");
						}


				}
			/// <summary>
			/// Succeeds on a TdFromHelpErrorTable node when its Name property satisfies
			/// NamePropMatcher.
			/// </summary>
			public class TdFromHelpErrorTableMatcher : BaseTypeMatcher
				{
					private IMatcher NamePropMatcher;

					public TdFromHelpErrorTableMatcher(IMatcher NamePropMatcher)
						{
							this.NamePropMatcher = NamePropMatcher;

						}

					public override IMatchResult Match(ICompound compound)
						{
							if (compound is TdFromHelpErrorTable)
								{
									var ex = (TdFromHelpErrorTable)compound;
									IMatchResult res = new MatchResult(true);
									var NameResult = this.NamePropMatcher.MatchCompound(ex.Name);
									if (!NameResult.Success)
										return NameResult;
									res = res.Combine(NameResult);
									return res;
								}
							else
								return MatchResult.Fail;
						}

					/// <summary>
					/// Yields nothing for other node types. For a TdFromHelpErrorTable node, it
					/// yields each Name match unchanged.
					/// </summary>
					public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
						{
							var res = currBs;
							if (compound is TdFromHelpErrorTable)
								{
									var ex = (TdFromHelpErrorTable)compound;
									var matches1 = this.NamePropMatcher.MultiMatchCompound(ex.Name, res, ctxt);
									foreach (var newBs1 in matches1)
										{
											res = newBs1;
											yield return res;
										}
								}
						}

					public override void GenerateMatchinePattern(StringBuilder builder)
						{
							builder.Append("(");
							builder.Append("TdFromHelpErrorTable _");
							builder.Append(": (");
							builder.Append("(");
							builder.Append("@`_.Name` :");
							this.NamePropMatcher.GenerateMatchinePattern(builder);
							builder.Append(")");
							builder.Append(")");
							builder.Append(")");
						}


				}
			public partial class TdHelpColumnMatcher : BaseTypeMatcher
				{
					/// <summary>
					/// Sequence matcher for the Columns list, whose elements are
					/// TdExprOrNameAsterisk values.
					/// </summary>
					private ISeqMatcher<TdExprOrNameAsterisk> ColumnsPropMatcher;

					/// <summary>
					/// Handles the optional From property. Its Specified flag states whether the
					/// pattern expects From to be present.
					/// </summary>
					private OptionMatcher FromPropMatcher;

					public TdHelpColumnMatcher(ISeqMatcher<TdExprOrNameAsterisk> ColumnsPropMatcher, OptionMatcher FromPropMatcher)
						{
							this.ColumnsPropMatcher = ColumnsPropMatcher;

							this.FromPropMatcher = FromPropMatcher;

						}

					/// <summary>
					/// Columns is matched first as a sequence. From is then checked only if Columns
					/// succeeded.
					/// </summary>
					public override IMatchResult Match(ICompound compound)
						{
							if (compound is TdHelpColumn)
								{
									var ex = (TdHelpColumn)compound;
									IMatchResult res = new MatchResult(true);
									var ColumnsResult = this.ColumnsPropMatcher.Match(0, ex.Columns);
									if (!ColumnsResult.Success)
										return ColumnsResult;
									res = res.Combine(ColumnsResult);
									IMatchResult FromResult;
									// There are three cases. If both node and pattern have From,
									// the inner matcher judges the value. If both lack it, the
									// result is a success with no bindings. If they disagree, for
									// example the node has no From but the pattern specifies one,
									// the result is Fail.
									if (ex.From.HasValue && FromPropMatcher.Specified)
										FromResult = this.FromPropMatcher.Matcher.MatchCompound(ex.From.Value);
									else if (!ex.From.HasValue && !FromPropMatcher.Specified)
										FromResult = new MatchResult(true);
									else
										FromResult = MatchResult.Fail;
									// A failed From result, including a presence mismatch, is
									// returned in place of the combined Columns result.
									if (!FromResult.Success)
										return FromResult;
									res = res.Combine(FromResult);
									return res;
								}
							else
								return MatchResult.Fail;
						}

				}



		}
