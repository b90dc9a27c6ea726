/*
 * Matchers here test whether a node of the Snowflake SQL tree has a particular runtime type and
 * whether each of its properties is accepted by a sub-matcher supplied when the matcher is built.
 * Match gives one combined result and returns the first failing property result as soon as one
 * fails. MultiMatchCompound is a lazy generator that passes a running match result through one
 * nested loop per property, in declaration order, so every combination of alternatives that all
 * sub-matchers accept is yielded. GenerateMatchinePattern writes the same structure as pattern
 * text, joining properties with "&".
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System.Text;

using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
		public abstract partial class MatcherProcessor : BaseMatcherProcessor
		{
			public partial class SfQuerySyntaxMatcher : BaseTypeMatcher
			{
				/// <summary>
				/// Yields each way the whole query node can match, starting from currBs; a node of
				/// another type yields nothing. The count of results is the product of the
				/// alternatives per property: if Query gives 2 results and Qualify gives 3 for
				/// each, while the other properties are absent and unspecified, 6 results come out.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult curr = currBs;
					if (compound is SfQuerySyntax)
					{
						SfQuerySyntax SfQuerySyntax_ = (SfQuerySyntax)compound;
						
						// PROPERTY: Query, checks if the matcher requires
						// prop property
						foreach (IMatchResult Query_ in QueryPropMatcher.MultiMatchCompound(SfQuerySyntax_.Query, curr, ctxt))
						{
							// curr is reset on each outer iteration, so inner properties always
							// extend the result of the enclosing property rather than a value left
							// over from a deeper loop.
							curr = Query_;
					
							// PROPERTY: Qualify, checks if the matcher
							// requires prop property
							IEnumerable<IMatchResult> Qualify_;
							// An optional property and its matcher must agree: a present value
							// needs a specified matcher, and an absent value needs an unspecified
							// one, which passes curr through as a one-element sequence. Any
							// disagreement ends the whole enumeration; since the test does not
							// depend on curr, it fires on the first pass, before anything is
							// yielded.
							if (SfQuerySyntax_.Qualify.HasValue &&
							    QualifyPropMatcher.Specified)
								Qualify_ = QualifyPropMatcher.Matcher.MultiMatchCompound(SfQuerySyntax_.Qualify.Value, curr, ctxt);
							else if (!SfQuerySyntax_.Qualify.HasValue &&
							         !QualifyPropMatcher.Specified)
								Qualify_ = MatchResult.SingleElementSequence(curr);
							else
								yield break;
							foreach (IMatchResult Qualify_IMR in Qualify_)
							{
								curr = Qualify_IMR;
								// PROPERTY: OrderBy, checks if the matcher
								// requires prop property
								IEnumerable<IMatchResult> OrderBy_;
								// Same agreement rule as for Qualify, applied here to OrderBy and
								// then to ResultOffset, FetchFirstClause and FetchLimit in that
								// order.
								if (SfQuerySyntax_.OrderBy.HasValue &&
								    OrderByPropMatcher.Specified)
									OrderBy_ = OrderByPropMatcher.Matcher.MultiMatchCompound(SfQuerySyntax_.OrderBy.Value, curr, ctxt);
								else if (!SfQuerySyntax_.OrderBy.HasValue &&
								         !OrderByPropMatcher.Specified)
									OrderBy_ = MatchResult.SingleElementSequence(curr);
								else
									yield break;
								foreach (IMatchResult OrderBy_IMR in OrderBy_)
								{
									curr = OrderBy_IMR;
									// PROPERTY: ResultOffset, checks if the matcher
									// requires prop property
									IEnumerable<IMatchResult> ResultOffset_;
									if (SfQuerySyntax_.ResultOffset.HasValue &&
									    ResultOffsetPropMatcher.Specified)
										ResultOffset_ = ResultOffsetPropMatcher.Matcher.MultiMatchCompound(SfQuerySyntax_.ResultOffset.Value, curr, ctxt);
									else if (!SfQuerySyntax_.ResultOffset.HasValue &&
									         !ResultOffsetPropMatcher.Specified)
										ResultOffset_ = MatchResult.SingleElementSequence(curr);
									else
										yield break;
									foreach (IMatchResult ResultOffset_IMR in ResultOffset_)
									{
										curr = ResultOffset_IMR;
										// PROPERTY: FetchFirstClause, checks if the matcher
										// requires prop property
										IEnumerable<IMatchResult> FetchFirstClause_;
										if (SfQuerySyntax_.FetchFirstClause.HasValue &&
										    FetchFirstClausePropMatcher.Specified)
											FetchFirstClause_ = FetchFirstClausePropMatcher.Matcher.MultiMatchCompound(SfQuerySyntax_.FetchFirstClause.Value, curr, ctxt);
										else if (!SfQuerySyntax_.FetchFirstClause.HasValue &&
										         !FetchFirstClausePropMatcher.Specified)
											FetchFirstClause_ = MatchResult.SingleElementSequence(curr);
										else
											yield break;
										foreach (IMatchResult FetchFirstClause_IMR in FetchFirstClause_)
										{
											curr = FetchFirstClause_IMR;
											// PROPERTY: FetchLimit, checks if the matcher requires
											// prop property
											IEnumerable<IMatchResult> FetchLimit_;
											if (SfQuerySyntax_.FetchLimit.HasValue &&
											    FetchLimitPropMatcher.Specified)
												FetchLimit_ = FetchLimitPropMatcher.Matcher.MultiMatchCompound(SfQuerySyntax_.FetchLimit.Value, curr, ctxt);
											else if (!SfQuerySyntax_.FetchLimit.HasValue &&
											         !FetchLimitPropMatcher.Specified)
												FetchLimit_ = MatchResult.SingleElementSequence(curr);
											else
												yield break;
											foreach (IMatchResult FetchLimit_IMR in FetchLimit_)
											{
												curr = FetchLimit_IMR;
												// Only reached once all six properties have been
												// matched along this path, so each yielded result
												// has been extended by every property's matcher.
												yield return curr;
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
			/// Matches a select body by its three list properties, each handled by a sequence
			/// matcher rather than a single-node matcher.
			/// </summary>
			public class SfSelectBodyMatcher : BaseTypeMatcher
			{
				private ISeqMatcher<ISqlSelectBodyStartOption> StartOptionsPropMatcher;
				private ISeqMatcher<SqlExpr> ColumnsPropMatcher;
				private ISeqMatcher<SqlSelectBodyClause> SelectBodyClausesPropMatcher;
				
				/// <summary>
				/// Stores the three sequence matchers; unlike the optional properties of the query
				/// matcher, each one is always applied.
				/// </summary>
				public SfSelectBodyMatcher(ISeqMatcher<ISqlSelectBodyStartOption> StartOptionsPropMatcher, ISeqMatcher<SqlExpr> ColumnsPropMatcher, ISeqMatcher<SqlSelectBodyClause> SelectBodyClausesPropMatcher)
				{
			    	this.StartOptionsPropMatcher = StartOptionsPropMatcher;
			    	this.ColumnsPropMatcher = ColumnsPropMatcher;
			    	this.SelectBodyClausesPropMatcher = SelectBodyClausesPropMatcher;
			    }
				/// <summary>
				/// Checks the lists in the order StartOptions, Columns, SelectBodyClauses and stops
				/// at the first failure, so later lists are not examined once one fails.
				/// </summary>
				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult res;
					if (compound is SfSelectBody)
					{
						SfSelectBody SfSelectBody_ = (SfSelectBody)compound;
						// PROPERTY: StartOptions, checks if the matcher requires
						// prop property
						{
							// res starts as a success so the first Combine has something to merge
							// into; it is only assigned inside the type branch, and the else
							// branch returns before res is read.
							res = new MatchResult(true);
							IMatchResult ires;
							// Each list is matched from position 0, that is, from its first
							// element.
							ires = StartOptionsPropMatcher.Match(0, SfSelectBody_.StartOptions);
							// The failing result itself is returned, not MatchResult.Fail, so
							// whatever the sub-matcher put in it reaches the caller.
							if (!ires.Success)
								return ires;
							// Combine folds this property's result into the running one, and its
							// return value replaces res.
							res = res.Combine(ires);
						}
						// PROPERTY: Columns, checks if the matcher requires
						// prop property
						{
							IMatchResult ires;
							ires = ColumnsPropMatcher.Match(0, SfSelectBody_.Columns);
							if (!ires.Success)
								return ires;
							res = res.Combine(ires);
						}
						// PROPERTY: SelectBodyClauses, checks if the matcher
						// requires prop property
						{
							IMatchResult ires;
							ires = SelectBodyClausesPropMatcher.Match(0, SfSelectBody_.SelectBodyClauses);
							if (!ires.Success)
								return ires;
							res = res.Combine(ires);
						}
					}
					else
					{
						// A compound of any other type fails without touching the property
						// matchers.
						return MatchResult.Fail;
					}
					return res;
				}
				
				/// <summary>
				/// Lazy counterpart of Match: each alternative for StartOptions seeds the Columns
				/// search, and each Columns alternative seeds the SelectBodyClauses search, so one
				/// result is yielded per surviving combination. A compound of another type yields
				/// an empty sequence.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult curr = currBs;
					if (compound is SfSelectBody)
					{
						SfSelectBody SfSelectBody_ = (SfSelectBody)compound;
						
						// PROPERTY: StartOptions, checks if the matcher requires
						// prop property
							foreach (IMatchResult StartOptions_ in StartOptionsPropMatcher.MultiMatch(0, SfSelectBody_.StartOptions, curr, ctxt))
							{
								curr = StartOptions_;
						
								// PROPERTY: Columns, checks if the matcher
								// requires prop property
									foreach (IMatchResult Columns_ in ColumnsPropMatcher.MultiMatch(0, SfSelectBody_.Columns, curr, ctxt))
									{
										curr = Columns_;
								// PROPERTY: SelectBodyClauses, checks if the
								// matcher requires prop property
									foreach (IMatchResult SelectBodyClauses_ in SelectBodyClausesPropMatcher.MultiMatch(0, SfSelectBody_.SelectBodyClauses, curr, ctxt))
									{
										// At this point curr has been extended by all three list
										// matchers.
										curr = SelectBodyClauses_;
										yield return curr;
									}
									}
							}
					}
				}
				
				/// <summary>
				/// Writes the pattern as text; with sub-patterns A, B and C it produces
				/// (SfSelectBody _: ((@`_.StartOptions` :A)&amp;(@`_.Columns`
				/// :B)&amp;(@`_.SelectBodyClauses` :C))), each property written relative to _.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SfSelectBody _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.StartOptions` :");
					StartOptionsPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					// The "&" joins the property sub-patterns in the same order in which Match
					// checks them.
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Columns` :");
					ColumnsPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.SelectBodyClauses` :");
					SelectBodyClausesPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			/// <summary>
			/// Matches a TOP node through its single N property, which is matched as a compound.
			/// </summary>
			public class SfTopMatcher : BaseTypeMatcher
			{
				private IMatcher NPropMatcher;
				
				public SfTopMatcher(IMatcher NPropMatcher)
				{
			    	this.NPropMatcher = NPropMatcher;
			    }
				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult res;
					if (compound is SfTop)
					{
						SfTop SfTop_ = (SfTop)compound;
						// PROPERTY: N, checks if the matcher requires prop
						// property
						{
							res = new MatchResult(true);
							IMatchResult ires;
							// N goes through MatchCompound; a failed result is passed straight
							// back to the caller.
							ires = NPropMatcher.MatchCompound(SfTop_.N);
							if (!ires.Success)
								return ires;
							res = res.Combine(ires);
						}
					}
					else
					{
						return MatchResult.Fail;
					}
					return res;
				}
				
				/// <summary>
				/// Yields one result per alternative the N matcher accepts, and nothing for another
				/// type.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult curr = currBs;
					if (compound is SfTop)
					{
						SfTop SfTop_ = (SfTop)compound;
						
						// PROPERTY: N, checks if the matcher requires prop
						// property
							foreach (IMatchResult N_ in NPropMatcher.MultiMatchCompound(SfTop_.N, curr, ctxt))
							{
								curr = N_;
								yield return curr;
							}
					}
				}
				
				/// <summary>
				/// For an N sub-pattern P the output is (SfTop _: ((@`_.N` :P))).
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SfTop _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.N` :");
					NPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			/// <summary>
			/// Wraps a query for a view: the node's QuerySyntax property is handed to one compound
			/// matcher.
			/// </summary>
			public class SfViewQuerySyntaxMatcher : BaseTypeMatcher
			{
				private IMatcher QuerySyntaxPropMatcher;
				
				public SfViewQuerySyntaxMatcher(IMatcher QuerySyntaxPropMatcher)
				{
			    	this.QuerySyntaxPropMatcher = QuerySyntaxPropMatcher;
			    }
				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult res;
					if (compound is SfViewQuerySyntax)
					{
						SfViewQuerySyntax SfViewQuerySyntax_ = (SfViewQuerySyntax)compound;
						// PROPERTY: QuerySyntax, checks if the matcher requires
						// prop property
						{
							res = new MatchResult(true);
							IMatchResult ires;
							ires = QuerySyntaxPropMatcher.MatchCompound(SfViewQuerySyntax_.QuerySyntax);
							if (!ires.Success)
								return ires;
							res = res.Combine(ires);
						}
					}
					else
					{
						return MatchResult.Fail;
					}
					return res;
				}
				
				/// <summary>
				/// Passes currBs to the inner matcher and re-yields each of its results as they
				/// come.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult curr = currBs;
					if (compound is SfViewQuerySyntax)
					{
						SfViewQuerySyntax SfViewQuerySyntax_ = (SfViewQuerySyntax)compound;
						
						// PROPERTY: QuerySyntax, checks if the matcher requires
						// prop property
							foreach (IMatchResult QuerySyntax_ in QuerySyntaxPropMatcher.MultiMatchCompound(SfViewQuerySyntax_.QuerySyntax, curr, ctxt))
							{
								curr = QuerySyntax_;
								yield return curr;
							}
					}
				}
				
				/// <summary>
				/// Produces (SfViewQuerySyntax _: ((@`_.QuerySyntax` :P))) for an inner pattern P.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SfViewQuerySyntax _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.QuerySyntax` :");
					QuerySyntaxPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			/// <summary>
			/// Matches a node with no properties, so only its type is checked.
			/// </summary>
			public class SfWithManagedAccessMatcher : BaseTypeMatcher
			{
				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult res;
					if (compound is SfWithManagedAccess)
					{
						SfWithManagedAccess SfWithManagedAccess_ = (SfWithManagedAccess)compound;
						// With no property matchers, a fresh success with nothing to combine is
						// the whole result.
						res = new MatchResult(true);
					}
					else
					{
						return MatchResult.Fail;
					}
					return res;
				}
				
				/// <summary>
				/// Yields currBs exactly once when the type matches, since no property can add or
				/// remove alternatives; for another type it yields nothing.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult curr = currBs;
					if (compound is SfWithManagedAccess)
					{
						SfWithManagedAccess SfWithManagedAccess_ = (SfWithManagedAccess)compound;
						
						yield return curr;
					}
					yield break;
				}
				
				/// <summary>
				/// With no properties, the pattern is just (SfWithManagedAccess _).
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SfWithManagedAccess _");
					builder.Append(")");
				}
			}

			/// <summary>
			/// Matches a scripting block by handing its statement list to a sequence matcher.
			/// </summary>
			public class SfScriptingBlockMatcher : BaseTypeMatcher
			{
				private ISeqMatcher<ISqlStatement> StatsPropMatcher;
				
				public SfScriptingBlockMatcher(ISeqMatcher<ISqlStatement> StatsPropMatcher)
				{
			    	this.StatsPropMatcher = StatsPropMatcher;
			    }
				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult res;
					if (compound is SfScriptingBlock)
					{
						SfScriptingBlock SfScriptingBlock_ = (SfScriptingBlock)compound;
						// PROPERTY: Stats, checks if the matcher requires prop
						// property
						{
							res = new MatchResult(true);
							IMatchResult ires;
							// The statement list is matched from its first element.
							ires = StatsPropMatcher.Match(0, SfScriptingBlock_.Stats);
							if (!ires.Success)
								return ires;
							res = res.Combine(ires);
						}
					}
					else
					{
						return MatchResult.Fail;
					}
					return res;
				}
				
				/// <summary>
				/// Each alternative the sequence matcher finds for the statements is yielded as a
				/// full result.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult curr = currBs;
					if (compound is SfScriptingBlock)
					{
						SfScriptingBlock SfScriptingBlock_ = (SfScriptingBlock)compound;
						
						// PROPERTY: Stats, checks if the matcher requires prop
						// property
							foreach (IMatchResult Stats_ in StatsPropMatcher.MultiMatch(0, SfScriptingBlock_.Stats, curr, ctxt))
							{
								curr = Stats_;
								yield return curr;
							}
					}
				}
				
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SfScriptingBlock _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Stats` :");
					StatsPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			/// <summary>
			/// Matches an assignment by its Name and Expr properties, both as compounds, Name
			/// first.
			/// </summary>
			public class SfAssignStatMatcher : BaseTypeMatcher
			{
				private IMatcher NamePropMatcher;
				private IMatcher ExprPropMatcher;
				
				public SfAssignStatMatcher(IMatcher NamePropMatcher, IMatcher ExprPropMatcher)
				{
			    	this.NamePropMatcher = NamePropMatcher;
			    	this.ExprPropMatcher = ExprPropMatcher;
			    }
				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult res;
					if (compound is SfAssignStat)
					{
						SfAssignStat SfAssignStat_ = (SfAssignStat)compound;
						// PROPERTY: Name, checks if the matcher requires prop
						// property
						{
							res = new MatchResult(true);
							IMatchResult ires;
							ires = NamePropMatcher.MatchCompound(SfAssignStat_.Name);
							if (!ires.Success)
								return ires;
							res = res.Combine(ires);
						}
						// PROPERTY: Expr, checks if the matcher requires prop
						// property
						{
							IMatchResult ires;
							// Expr is only checked after Name succeeded, and the final result
							// combines both.
							ires = ExprPropMatcher.MatchCompound(SfAssignStat_.Expr);
							if (!ires.Success)
								return ires;
							res = res.Combine(ires);
						}
					}
					else
					{
						return MatchResult.Fail;
					}
					return res;
				}
				
				/// <summary>
				/// Name alternatives are explored first; for each, every Expr alternative is tried
				/// starting from that Name result, so 2 Name and 2 Expr alternatives can yield up
				/// to 4 results.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult curr = currBs;
					if (compound is SfAssignStat)
					{
						SfAssignStat SfAssignStat_ = (SfAssignStat)compound;
						
						// PROPERTY: Name, checks if the matcher requires prop
						// property
							foreach (IMatchResult Name_ in NamePropMatcher.MultiMatchCompound(SfAssignStat_.Name, curr, ctxt))
							{
								curr = Name_;
						
								// PROPERTY: Expr, checks if the matcher requires
								// prop property
									foreach (IMatchResult Expr_ in ExprPropMatcher.MultiMatchCompound(SfAssignStat_.Expr, curr, ctxt))
									{
										curr = Expr_;
										yield return curr;
									}
							}
					}
				}
				
				/// <summary>
				/// Produces (SfAssignStat _: ((@`_.Name` :N)&amp;(@`_.Expr` :E))) for sub-patterns
				/// N and E.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SfAssignStat _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Name` :");
					NamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Expr` :");
					ExprPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			/// <summary>
			/// Matches an SfAsStringBody node; unlike most properties in this class family, Body is
			/// matched through MatchAtom and MultiMatchAtom.
			/// </summary>
			public class SfAsStringBodyMatcher : BaseTypeMatcher
			{
				private IMatcher BodyPropMatcher;
				
				public SfAsStringBodyMatcher(IMatcher BodyPropMatcher)
				{
			    	this.BodyPropMatcher = BodyPropMatcher;
			    }
				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult res;
					if (compound is SfAsStringBody)
					{
						SfAsStringBody SfAsStringBody_ = (SfAsStringBody)compound;
						// PROPERTY: Body, checks if the matcher requires prop
						// property
						{
							res = new MatchResult(true);
							IMatchResult ires;
							// MatchAtom is used rather than MatchCompound, so the sub-matcher
							// receives the property value through its atom entry point.
							ires = BodyPropMatcher.MatchAtom(SfAsStringBody_.Body);
							if (!ires.Success)
								return ires;
							res = res.Combine(ires);
						}
					}
					else
					{
						return MatchResult.Fail;
					}
					return res;
				}
				
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult curr = currBs;
					if (compound is SfAsStringBody)
					{
						SfAsStringBody SfAsStringBody_ = (SfAsStringBody)compound;
						
						// PROPERTY: Body, checks if the matcher requires prop
						// property
							foreach (IMatchResult Body_ in BodyPropMatcher.MultiMatchAtom(SfAsStringBody_.Body, curr, ctxt))
							{
								curr = Body_;
								yield return curr;
							}
					}
				}
				
				/// <summary>
				/// Produces (SfAsStringBody _: ((@`_.Body` :P))) for an inner pattern P.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("SfAsStringBody _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Body` :");
					BodyPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}

			public partial class SfAtNameMatcher : BaseTypeMatcher
			{
				/// <summary>
				/// Matcher for the Name property, applied through the atom entry points.
				/// </summary>
				private IMatcher NamePropMatcher;
				
				public SfAtNameMatcher(IMatcher NamePropMatcher)
				{
			    	this.NamePropMatcher = NamePropMatcher;
			    }
				/// <summary>
				/// Same shape as the SfAsStringBody matcher: a type check, then one atom match on
				/// Name.
				/// </summary>
				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult res;
					if (compound is SfAtName)
					{
						SfAtName SfAtName_ = (SfAtName)compound;
						// PROPERTY: Name, checks if the matcher requires prop
						// property
						{
							res = new MatchResult(true);
							IMatchResult ires;
							ires = NamePropMatcher.MatchAtom(SfAtName_.Name);
							if (!ires.Success)
								return ires;
							res = res.Combine(ires);
						}
					}
					else
					{
						return MatchResult.Fail;
					}
					return res;
				}
				
				/// <summary>
				/// Re-yields each alternative MultiMatchAtom finds for Name; a compound of another
				/// type gives nothing.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					IMatchResult curr = currBs;
					if (compound is SfAtName)
					{
						SfAtName SfAtName_ = (SfAtName)compound;
						
						// PROPERTY: Name, checks if the matcher requires prop
						// property
							foreach (IMatchResult Name_ in NamePropMatcher.MultiMatchAtom(SfAtName_.Name, curr, ctxt))
							{
								curr = Name_;
								yield return curr;
							}
					}
				}
			}
		}
}
