/*
 * Pattern matchers for several PostgreSQL AST node kinds, each nested in MatcherProcessor and
 * holding one sub-matcher per node property. Match checks a node's runtime type, runs each
 * property's sub-matcher in a fixed order, combines the successful results and stops at the first
 * failure. MultiMatchCompound does the same lazily and with backtracking: it threads a binding
 * result through nested loops, one per property, so it yields every combination of alternatives
 * that all the sub-matchers accept. An optional property is matched only when the node has a value
 * and its option matcher is specified; when both are absent the current result passes through
 * unchanged, and any other mix ends the match. GenerateMatchinePattern writes a textual pattern by
 * recursing into the same sub-matchers in the same order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;


namespace Miberia.Pg.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{

		/// <summary>
		/// Matcher For Miberia.Pg.Sql.Ast.PgPrepareStatement
		/// </summary>
		public partial class 
		PgPrepareStatementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			/// <summary>
			/// Yields every binding result under which a PgPrepareStatement matches, visiting
			/// StatementName, From, StatementVariable, DataTypes, Aas and Statement in that order.
			/// Each loop level passes the result of the level above into the next sub-matcher. For
			/// example, if StatementName yields 2 results and each later property yields exactly 1
			/// per input, two results come out. A compound of any other type yields nothing.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult>
			MultiMatchCompound(Zenletia.Common.AST.ICompound compound, 
					Zenletia.Common.Tools.Matching.IMatchResult currBs,
					Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				// prevBs carries the bindings gathered so far. Each nested loop overwrites it with
				// its own element, so when an outer loop advances, the inner state is replaced
				// rather than reused.
				var prevBs = currBs;
				
				// Match Type PgPrepareStatement
				if (compound is PgPrepareStatement)
				{
					// The is-check above guarantees that this cast cannot throw.
					var castedCompound = (PgPrepareStatement)compound;
					
					// StatementName is mandatory, so its matcher is called directly. If it yields
					// an empty sequence, the enumeration ends with no results.
					foreach (var _1 in StatementNamePropMatcher.MultiMatchCompound(
						castedCompound.StatementName,
						prevBs, ctxt))
					{
						prevBs = _1;
					
						// From is optional and is matched as an atom. resFrom is picked from three
						// cases before the loop that consumes it.
						IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resFrom;
						// When the node has a From value and the pattern specifies one, the
						// wrapped matcher is run with the current bindings.
						if (castedCompound.From.HasValue
							&& FromPropMatcher.Specified)
						{
							resFrom = FromPropMatcher.Matcher.MultiMatchAtom(
								castedCompound.From.Value,
								prevBs, ctxt);
						}
						else
						{
							// When both are absent, the property counts as a match that adds no
							// bindings, so the current result is passed on as a one-element
							// sequence.
							if (!castedCompound.From.HasValue
									&& !FromPropMatcher.Specified)
							{
								resFrom = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(prevBs);
							}
							else 
							{
								// Exactly one side present means this branch cannot match. The
								// break leaves the StatementName loop, and since nothing follows
								// that loop, the enumeration ends just as yield break would end
								// it.
								break;
							}
						}
					
						foreach (var _2 in resFrom)
						{
							// The From result becomes the starting point for StatementVariable and
							// every later property.
							prevBs = _2;
						
							// StatementVariable follows the same three-way rule as From, but is
							// matched as a compound.
							IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resStatementVariable;
							if (castedCompound.StatementVariable.HasValue
								&& StatementVariablePropMatcher.Specified)
							{
								resStatementVariable = StatementVariablePropMatcher.Matcher.MultiMatchCompound(
									castedCompound.StatementVariable.Value,
									prevBs, ctxt);
							}
							else
							{
								if (!castedCompound.StatementVariable.HasValue
										&& !StatementVariablePropMatcher.Specified)
								{
									resStatementVariable = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(prevBs);
								}
								else 
								{
									// A presence mismatch here ends the whole enumeration,
									// including results that later StatementName or From
									// alternatives might have produced.
									yield break;
								}
							}
						
							foreach (var _3 in resStatementVariable)
							{
								prevBs = _3;
							
								// resDataTypes is rebuilt for each StatementVariable result,
								// because prevBs differs from one result to the next.
								IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resDataTypes;
								if (castedCompound.DataTypes.HasValue
									&& DataTypesPropMatcher.Specified)
								{
									resDataTypes = DataTypesPropMatcher.Matcher.MultiMatchCompound(
										castedCompound.DataTypes.Value,
										prevBs, ctxt);
								}
								else
								{
									if (!castedCompound.DataTypes.HasValue
											&& !DataTypesPropMatcher.Specified)
									{
										resDataTypes = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(prevBs);
									}
									else 
									{
										yield break;
									}
								}
							
								foreach (var _4 in resDataTypes)
								{
									prevBs = _4;
								
									// Aas is the second optional property matched as an atom
									// rather than a compound.
									IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resAas;
									if (castedCompound.Aas.HasValue
										&& AasPropMatcher.Specified)
									{
										resAas = AasPropMatcher.Matcher.MultiMatchAtom(
											castedCompound.Aas.Value,
											prevBs, ctxt);
									}
									else
									{
										if (!castedCompound.Aas.HasValue
												&& !AasPropMatcher.Specified)
										{
											resAas = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(prevBs);
										}
										else 
										{
											// yield break stops the iterator outright. No further
											// DataTypes, StatementVariable, From or StatementName
											// alternatives are tried.
											yield break;
										}
									}
								
									foreach (var _5 in resAas)
									{
										prevBs = _5;
									
										// Statement is mandatory and forms the innermost level.
										// Only the results that survive it are yielded, and each
										// carries the bindings from all six properties.
										foreach (var _6 in StatementPropMatcher.MultiMatchCompound(
											castedCompound.Statement,
											prevBs, ctxt))
										{
											prevBs = _6;
										
											// Results are yielded lazily. A caller that stops
											// after the first match never runs the remaining
											// alternatives.
											yield return prevBs;
										}
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Generates pattern for this matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// Produces text of the form (PgPrepareStatement _: ((@`_.StatementName`
				// :P1)&(@`_.From` :P2)&...)). Each Pn is written into the same builder by that
				// property's own matcher.
				builder.Append("(");
				builder.Append("PgPrepareStatement _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.StatementName` :");
				StatementNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				// & joins the property clauses, which appear in the same order as in
				// MultiMatchCompound.
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.From` :");
				// FromPropMatcher is asked to write its pattern whether or not it is specified.
				// What it writes in either case is left to that matcher.
				FromPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.StatementVariable` :");
				StatementVariablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.DataTypes` :");
				DataTypesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.Aas` :");
				AasPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.Statement` :");
				StatementPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				// These two closing parentheses end the property group opened by ": (" and the
				// outer group opened first.
				builder.Append(")");
				builder.Append(")");
			}
		}


		/// <summary>
		/// Matcher For Miberia.Pg.Sql.Ast.PgFunctionCast
		/// </summary>
		public partial class 
		PgFunctionCastMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			
			/// <summary>
			/// Sub-matcher for the Type property, which is matched as an atom. It is set once, by
			/// the constructor.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher;

			/// <summary>
			/// Sub-matcher for the Expr property, which is matched as a compound.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;

            /// <summary>
            /// Constructs a matcher for Miberia.Pg.Sql.Ast.PgFunctionCast
            /// </summary>
			public 
			PgFunctionCastMatcher(
					Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher,
					Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher) 
			{
				// Stored as given, with no null check. A null matcher would throw only later, when
				// Match, MultiMatchCompound or GenerateMatchinePattern dereferences it.
				this.TypePropMatcher = TypePropMatcher;
				
				this.ExprPropMatcher = ExprPropMatcher;
				
			}

            /// <summary>
            /// Matches the compound <paramref name="compound"/> with this matcher.
            /// </summary>
            /// <param name="compound">The compound to be checked</param>
            /// <returns>The result of the match</returns>
			public override Zenletia.Common.Tools.Matching.IMatchResult 
			Match(Zenletia.Common.AST.ICompound compound)
			{
				// Match Type PgFunctionCast
				if (compound is PgFunctionCast)
				{
					var castedCompound = (PgFunctionCast)compound;
					// Starts from a successful result that holds nothing, so each property's
					// result can be folded in with Combine.
					var res = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult inRes;

					inRes = TypePropMatcher.MatchAtom(castedCompound.Type);
					// A failing property result is returned as it is rather than replaced by
					// MatchResult.Fail, so the caller sees the sub-matcher's own failure and Expr
					// is never examined.
					if (!inRes.Success) return inRes;
					res = res.Combine(inRes);

					inRes = ExprPropMatcher.MatchCompound(castedCompound.Expr);
					if (!inRes.Success) return inRes;
					// The combined result holds what both the Type and Expr matchers produced,
					// Type first.
					res = res.Combine(inRes);

					return res;
				}
				else
				{
					// A compound of any other type fails without consulting the sub-matchers.
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			/// <summary>
			/// Matches the compund against this matcher.
			/// </summary>
			/// <param name="compound">The compound to be matched</param>
			/// <param name="currBs">The matching results that make this match viable</param>
			/// <param name="ctxt">The context with all the available matches</param>
			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult>
			MultiMatchCompound(Zenletia.Common.AST.ICompound compound, 
					Zenletia.Common.Tools.Matching.IMatchResult currBs,
					Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				var prevBs = currBs;
				
				// Match Type PgFunctionCast
				if (compound is PgFunctionCast)
				{
					var castedCompound = (PgFunctionCast)compound;
					
					// Each Type alternative is tried with every Expr alternative that follows from
					// it. For example, 2 Type results with 3 Expr results each give six yielded
					// results.
					foreach (var _1 in TypePropMatcher.MultiMatchAtom(
						castedCompound.Type,
						prevBs, ctxt))
					{
						prevBs = _1;
					
						foreach (var _2 in ExprPropMatcher.MultiMatchCompound(
							castedCompound.Expr,
							prevBs, ctxt))
						{
							prevBs = _2;
						
							yield return prevBs;
						}
					}
				}
			}

			/// <summary>
			/// Generates pattern for this matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// For PgFunctionCast the output is (PgFunctionCast _: ((@`_.Type` :T)&(@`_.Expr`
				// :E))), where T and E are written by the sub-matchers.
				builder.Append("(");
				builder.Append("PgFunctionCast _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Type` :");
				TypePropMatcher.GenerateMatchinePattern(builder);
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
		/// Matcher For Miberia.Pg.Sql.Ast.PgIsDistinctFrom
		/// </summary>
		public partial class 
		PgIsDistinctFromMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			
			/// <summary>
			/// Option matcher for the Not property. Its Specified flag says whether the pattern
			/// constrains Not, and its Matcher holds the inner matcher used when it does.
			/// </summary>
			private Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher;

			/// <summary>
			/// Mandatory matcher for the Expression compound.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher;

            /// <summary>
            /// Constructs a matcher for Miberia.Pg.Sql.Ast.PgIsDistinctFrom
            /// </summary>
			public 
			PgIsDistinctFromMatcher(
					Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher,
					Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher) 
			{
				this.NotPropMatcher = NotPropMatcher;
				
				this.ExpressionPropMatcher = ExpressionPropMatcher;
				
			}

            /// <summary>
            /// Matches the compound <paramref name="compound"/> with this matcher.
            /// </summary>
            /// <param name="compound">The compound to be checked</param>
            /// <returns>The result of the match</returns>
			public override Zenletia.Common.Tools.Matching.IMatchResult 
			Match(Zenletia.Common.AST.ICompound compound)
			{
				// Match Type PgIsDistinctFrom
				if (compound is PgIsDistinctFrom)
				{
					var castedCompound = (PgIsDistinctFrom)compound;
					var res = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult inRes;

					// Not is matched as an atom only when the node has a value and the pattern
					// specifies one.
					if (castedCompound.Not.HasValue
						&& NotPropMatcher.Specified)
					{
						inRes = NotPropMatcher.Matcher.MatchAtom(castedCompound.Not.Value);
					}
					else
					{
						if (!castedCompound.Not.HasValue
								&& !NotPropMatcher.Specified)
						{
							// When both sides are absent, Not counts as a success that adds
							// nothing to res.
							inRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
						}
						else
						{
							// Here the node and the pattern disagree on whether Not is present, so
							// the match fails before Expression is examined.
							return Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
					}
					// Reached from both successful branches above. An inner Not failure is
					// returned as it is.
					if (!inRes.Success) return inRes;
					res = res.Combine(inRes);

					inRes = ExpressionPropMatcher.MatchCompound(castedCompound.Expression);
					if (!inRes.Success) return inRes;
					res = res.Combine(inRes);

					return res;
				}
				else
				{
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			/// <summary>
			/// Matches the compund against this matcher.
			/// </summary>
			/// <param name="compound">The compound to be matched</param>
			/// <param name="currBs">The matching results that make this match viable</param>
			/// <param name="ctxt">The context with all the available matches</param>
			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult>
			MultiMatchCompound(Zenletia.Common.AST.ICompound compound, 
					Zenletia.Common.Tools.Matching.IMatchResult currBs,
					Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				var prevBs = currBs;
				
				// Match Type PgIsDistinctFrom
				if (compound is PgIsDistinctFrom)
				{
					var castedCompound = (PgIsDistinctFrom)compound;
					
					IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resNot;
					// Uses the same three-way rule as Match, but produces a sequence: the inner
					// matcher's results, prevBs alone, or no results at all.
					if (castedCompound.Not.HasValue
						&& NotPropMatcher.Specified)
					{
						resNot = NotPropMatcher.Matcher.MultiMatchAtom(
							castedCompound.Not.Value,
							prevBs, ctxt);
					}
					else
					{
						if (!castedCompound.Not.HasValue
								&& !NotPropMatcher.Specified)
						{
							resNot = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(prevBs);
						}
						else 
						{
							// yield break ends the iterator before any result, which mirrors the
							// Fail returned by Match.
							yield break;
						}
					}
				
					foreach (var _1 in resNot)
					{
						prevBs = _1;
					
						// Expression is matched once for each Not result, using that result's
						// bindings.
						foreach (var _2 in ExpressionPropMatcher.MultiMatchCompound(
							castedCompound.Expression,
							prevBs, ctxt))
						{
							prevBs = _2;
						
							yield return prevBs;
						}
					}
				}
			}

			/// <summary>
			/// Generates pattern for this matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// The output is (PgIsDistinctFrom _: ((@`_.Not` :N)&(@`_.Expression` :E))). N is
				// written by the option matcher itself, not by its inner matcher.
				builder.Append("(");
				builder.Append("PgIsDistinctFrom _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Not` :");
				NotPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.Expression` :");
				ExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}


		/// <summary>
		/// Matcher For Miberia.Pg.Sql.Ast.PgLowerUpperSubscript
		/// </summary>
		public partial class 
		PgLowerUpperSubscriptMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			
			/// <summary>
			/// Matcher for the lower bound, keeping the property's own spelling. Both bounds are
			/// mandatory compounds.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher LowerSubcriptPropMatcher;

			private Zenletia.Common.Tools.Matching.IMatcher UpperSubcriptPropMatcher;

            /// <summary>
            /// Constructs a matcher for Miberia.Pg.Sql.Ast.PgLowerUpperSubscript
            /// </summary>
			public 
			PgLowerUpperSubscriptMatcher(
					Zenletia.Common.Tools.Matching.IMatcher LowerSubcriptPropMatcher,
					Zenletia.Common.Tools.Matching.IMatcher UpperSubcriptPropMatcher) 
			{
				this.LowerSubcriptPropMatcher = LowerSubcriptPropMatcher;
				
				this.UpperSubcriptPropMatcher = UpperSubcriptPropMatcher;
				
			}

            /// <summary>
            /// Matches the compound <paramref name="compound"/> with this matcher.
            /// </summary>
            /// <param name="compound">The compound to be checked</param>
            /// <returns>The result of the match</returns>
			public override Zenletia.Common.Tools.Matching.IMatchResult 
			Match(Zenletia.Common.AST.ICompound compound)
			{
				// Match Type PgLowerUpperSubscript
				if (compound is PgLowerUpperSubscript)
				{
					var castedCompound = (PgLowerUpperSubscript)compound;
					var res = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult inRes;

					// Lower is matched before Upper. If Lower fails, Upper is never consulted.
					inRes = LowerSubcriptPropMatcher.MatchCompound(castedCompound.LowerSubcript);
					if (!inRes.Success) return inRes;
					res = res.Combine(inRes);

					inRes = UpperSubcriptPropMatcher.MatchCompound(castedCompound.UpperSubcript);
					if (!inRes.Success) return inRes;
					res = res.Combine(inRes);

					return res;
				}
				else
				{
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			/// <summary>
			/// Matches the compund against this matcher.
			/// </summary>
			/// <param name="compound">The compound to be matched</param>
			/// <param name="currBs">The matching results that make this match viable</param>
			/// <param name="ctxt">The context with all the available matches</param>
			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult>
			MultiMatchCompound(Zenletia.Common.AST.ICompound compound, 
					Zenletia.Common.Tools.Matching.IMatchResult currBs,
					Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				var prevBs = currBs;
				
				// Match Type PgLowerUpperSubscript
				if (compound is PgLowerUpperSubscript)
				{
					var castedCompound = (PgLowerUpperSubscript)compound;
					
					// Every Lower alternative is paired with the Upper alternatives derived from
					// its bindings. Nothing is yielded if either side yields nothing.
					foreach (var _1 in LowerSubcriptPropMatcher.MultiMatchCompound(
						castedCompound.LowerSubcript,
						prevBs, ctxt))
					{
						prevBs = _1;
					
						foreach (var _2 in UpperSubcriptPropMatcher.MultiMatchCompound(
							castedCompound.UpperSubcript,
							prevBs, ctxt))
						{
							prevBs = _2;
						
							yield return prevBs;
						}
					}
				}
			}

			/// <summary>
			/// Generates pattern for this matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgLowerUpperSubscript _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.LowerSubcript` :");
				LowerSubcriptPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.UpperSubcript` :");
				UpperSubcriptPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}


		/// <summary>
		/// Matcher For Miberia.Pg.Sql.Ast.PgVariadicFunctionExpr
		/// </summary>
		public partial class 
		PgVariadicFunctionExprMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			
			/// <summary>
			/// The only sub-matcher. PgVariadicFunctionExpr is checked through its Array property
			/// alone.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher ArrayPropMatcher;

            /// <summary>
            /// Constructs a matcher for Miberia.Pg.Sql.Ast.PgVariadicFunctionExpr
            /// </summary>
			public 
			PgVariadicFunctionExprMatcher(
					Zenletia.Common.Tools.Matching.IMatcher ArrayPropMatcher) 
			{
				this.ArrayPropMatcher = ArrayPropMatcher;
				
			}

            /// <summary>
            /// Matches the compound <paramref name="compound"/> with this matcher.
            /// </summary>
            /// <param name="compound">The compound to be checked</param>
            /// <returns>The result of the match</returns>
			public override Zenletia.Common.Tools.Matching.IMatchResult 
			Match(Zenletia.Common.AST.ICompound compound)
			{
				// Match Type PgVariadicFunctionExpr
				if (compound is PgVariadicFunctionExpr)
				{
					var castedCompound = (PgVariadicFunctionExpr)compound;
					var res = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult inRes;

					// With a single property, the result is the successful start combined with
					// Array's result, or else Array's own failure.
					inRes = ArrayPropMatcher.MatchCompound(castedCompound.Array);
					if (!inRes.Success) return inRes;
					res = res.Combine(inRes);

					return res;
				}
				else
				{
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			/// <summary>
			/// Matches the compund against this matcher.
			/// </summary>
			/// <param name="compound">The compound to be matched</param>
			/// <param name="currBs">The matching results that make this match viable</param>
			/// <param name="ctxt">The context with all the available matches</param>
			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult>
			MultiMatchCompound(Zenletia.Common.AST.ICompound compound, 
					Zenletia.Common.Tools.Matching.IMatchResult currBs,
					Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				var prevBs = currBs;
				
				// Match Type PgVariadicFunctionExpr
				if (compound is PgVariadicFunctionExpr)
				{
					var castedCompound = (PgVariadicFunctionExpr)compound;
					
					// Each Array alternative is yielded unchanged, so this yields exactly as many
					// results as the Array matcher produces for the node.
					foreach (var _1 in ArrayPropMatcher.MultiMatchCompound(
						castedCompound.Array,
						prevBs, ctxt))
					{
						prevBs = _1;
					
						yield return prevBs;
					}
				}
			}

			/// <summary>
			/// Generates pattern for this matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgVariadicFunctionExpr _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Array` :");
				ArrayPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}


		/// <summary>
		/// Matcher For Miberia.Pg.Sql.Ast.PgForeach
		/// </summary>
		public partial class 
		PgForeachMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			
			/// <summary>
			/// FirstLabel and SliceClause are optional and come wrapped in option matchers. Target,
			/// Expression and Loop are mandatory.
			/// </summary>
			private Zenletia.Common.Tools.Matching.OptionMatcher FirstLabelPropMatcher;

			private Zenletia.Common.Tools.Matching.IMatcher TargetPropMatcher;

			private Zenletia.Common.Tools.Matching.OptionMatcher SliceClausePropMatcher;

			private Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher;

			private Zenletia.Common.Tools.Matching.IMatcher LoopPropMatcher;

            /// <summary>
            /// Constructs a matcher for Miberia.Pg.Sql.Ast.PgForeach
            /// </summary>
			public 
			PgForeachMatcher(
					Zenletia.Common.Tools.Matching.OptionMatcher FirstLabelPropMatcher,
					Zenletia.Common.Tools.Matching.IMatcher TargetPropMatcher,
					Zenletia.Common.Tools.Matching.OptionMatcher SliceClausePropMatcher,
					Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher,
					Zenletia.Common.Tools.Matching.IMatcher LoopPropMatcher) 
			{
				this.FirstLabelPropMatcher = FirstLabelPropMatcher;
				
				this.TargetPropMatcher = TargetPropMatcher;
				
				this.SliceClausePropMatcher = SliceClausePropMatcher;
				
				this.ExpressionPropMatcher = ExpressionPropMatcher;
				
				this.LoopPropMatcher = LoopPropMatcher;
				
			}

            /// <summary>
            /// Matches the compound <paramref name="compound"/> with this matcher.
            /// </summary>
            /// <param name="compound">The compound to be checked</param>
            /// <returns>The result of the match</returns>
			public override Zenletia.Common.Tools.Matching.IMatchResult 
			Match(Zenletia.Common.AST.ICompound compound)
			{
				// Match Type PgForeach
				if (compound is PgForeach)
				{
					var castedCompound = (PgForeach)compound;
					var res = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult inRes;

					// FirstLabel is matched only when both the node value and the pattern are
					// present. It passes through when both are absent and fails otherwise.
					if (castedCompound.FirstLabel.HasValue
						&& FirstLabelPropMatcher.Specified)
					{
						inRes = FirstLabelPropMatcher.Matcher.MatchCompound(castedCompound.FirstLabel.Value);
					}
					else
					{
						if (!castedCompound.FirstLabel.HasValue
								&& !FirstLabelPropMatcher.Specified)
						{
							inRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
						}
						else
						{
							return Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
					}
					if (!inRes.Success) return inRes;
					res = res.Combine(inRes);

					// Properties are checked in the order FirstLabel, Target, SliceClause,
					// Expression, Loop, and the first failure ends the match.
					inRes = TargetPropMatcher.MatchCompound(castedCompound.Target);
					if (!inRes.Success) return inRes;
					res = res.Combine(inRes);

					// SliceClause is matched as a compound when it is present on both sides.
					if (castedCompound.SliceClause.HasValue
						&& SliceClausePropMatcher.Specified)
					{
						inRes = SliceClausePropMatcher.Matcher.MatchCompound(castedCompound.SliceClause.Value);
					}
					else
					{
						if (!castedCompound.SliceClause.HasValue
								&& !SliceClausePropMatcher.Specified)
						{
							inRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
						}
						else
						{
							// A SliceClause present on only one side fails the match, even if
							// every other property would match.
							return Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
					}
					if (!inRes.Success) return inRes;
					res = res.Combine(inRes);

					inRes = ExpressionPropMatcher.MatchCompound(castedCompound.Expression);
					if (!inRes.Success) return inRes;
					res = res.Combine(inRes);

					inRes = LoopPropMatcher.MatchCompound(castedCompound.Loop);
					if (!inRes.Success) return inRes;
					res = res.Combine(inRes);

					// Reached only when all five properties succeeded.
					return res;
				}
				else
				{
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			/// <summary>
			/// Matches the compund against this matcher.
			/// </summary>
			/// <param name="compound">The compound to be matched</param>
			/// <param name="currBs">The matching results that make this match viable</param>
			/// <param name="ctxt">The context with all the available matches</param>
			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult>
			MultiMatchCompound(Zenletia.Common.AST.ICompound compound, 
					Zenletia.Common.Tools.Matching.IMatchResult currBs,
					Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				var prevBs = currBs;
				
				// Match Type PgForeach
				if (compound is PgForeach)
				{
					var castedCompound = (PgForeach)compound;
					
					IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resFirstLabel;
					// The FirstLabel sequence is built once, before any loop, from the incoming
					// currBs.
					if (castedCompound.FirstLabel.HasValue
						&& FirstLabelPropMatcher.Specified)
					{
						resFirstLabel = FirstLabelPropMatcher.Matcher.MultiMatchCompound(
							castedCompound.FirstLabel.Value,
							prevBs, ctxt);
					}
					else
					{
						if (!castedCompound.FirstLabel.HasValue
								&& !FirstLabelPropMatcher.Specified)
						{
							resFirstLabel = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(prevBs);
						}
						else 
						{
							// A FirstLabel presence mismatch ends the iterator before any other
							// property is tried.
							yield break;
						}
					}
				
					foreach (var _1 in resFirstLabel)
					{
						prevBs = _1;
					
						foreach (var _2 in TargetPropMatcher.MultiMatchCompound(
							castedCompound.Target,
							prevBs, ctxt))
						{
							prevBs = _2;
						
							IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resSliceClause;
							// The SliceClause sequence is built inside the Target loop, so it uses
							// the bindings of the current Target result.
							if (castedCompound.SliceClause.HasValue
								&& SliceClausePropMatcher.Specified)
							{
								resSliceClause = SliceClausePropMatcher.Matcher.MultiMatchCompound(
									castedCompound.SliceClause.Value,
									prevBs, ctxt);
							}
							else
							{
								if (!castedCompound.SliceClause.HasValue
										&& !SliceClausePropMatcher.Specified)
								{
									resSliceClause = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(prevBs);
								}
								else 
								{
									// yield break stops the whole iterator here, including any
									// Target alternatives not yet tried.
									yield break;
								}
							}
						
							foreach (var _3 in resSliceClause)
							{
								prevBs = _3;
							
								foreach (var _4 in ExpressionPropMatcher.MultiMatchCompound(
									castedCompound.Expression,
									prevBs, ctxt))
								{
									prevBs = _4;
								
									// Loop is the innermost level. A result is yielded only after
									// all five properties have matched along this path.
									foreach (var _5 in LoopPropMatcher.MultiMatchCompound(
										castedCompound.Loop,
										prevBs, ctxt))
									{
										prevBs = _5;
									
										yield return prevBs;
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Generates pattern for this matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// Emits five clauses joined by &, in the same order as MultiMatchCompound.
				builder.Append("(");
				builder.Append("PgForeach _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.FirstLabel` :");
				FirstLabelPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.Target` :");
				TargetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.SliceClause` :");
				SliceClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.Expression` :");
				ExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.Loop` :");
				LoopPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}


		/// <summary>
		/// Matcher For Miberia.Pg.Sql.Ast.PgSliceClause
		/// </summary>
		public partial class 
		PgSliceClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			
			/// <summary>
			/// Sub-matcher for the Number compound, the only property checked on PgSliceClause.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher NumberPropMatcher;

            /// <summary>
            /// Constructs a matcher for Miberia.Pg.Sql.Ast.PgSliceClause
            /// </summary>
			public 
			PgSliceClauseMatcher(
					Zenletia.Common.Tools.Matching.IMatcher NumberPropMatcher) 
			{
				this.NumberPropMatcher = NumberPropMatcher;
				
			}

            /// <summary>
            /// Matches the compound <paramref name="compound"/> with this matcher.
            /// </summary>
            /// <param name="compound">The compound to be checked</param>
            /// <returns>The result of the match</returns>
			public override Zenletia.Common.Tools.Matching.IMatchResult 
			Match(Zenletia.Common.AST.ICompound compound)
			{
				// Match Type PgSliceClause
				if (compound is PgSliceClause)
				{
					var castedCompound = (PgSliceClause)compound;
					var res = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult inRes;

					inRes = NumberPropMatcher.MatchCompound(castedCompound.Number);
					if (!inRes.Success) return inRes;
					res = res.Combine(inRes);

					return res;
				}
				else
				{
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			/// <summary>
			/// Matches the compund against this matcher.
			/// </summary>
			/// <param name="compound">The compound to be matched</param>
			/// <param name="currBs">The matching results that make this match viable</param>
			/// <param name="ctxt">The context with all the available matches</param>
			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult>
			MultiMatchCompound(Zenletia.Common.AST.ICompound compound, 
					Zenletia.Common.Tools.Matching.IMatchResult currBs,
					Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				var prevBs = currBs;
				
				// Match Type PgSliceClause
				if (compound is PgSliceClause)
				{
					var castedCompound = (PgSliceClause)compound;
					
					foreach (var _1 in NumberPropMatcher.MultiMatchCompound(
						castedCompound.Number,
						prevBs, ctxt))
					{
						prevBs = _1;
					
						yield return prevBs;
					}
				}
			}

			/// <summary>
			/// Generates pattern for this matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// Writes (PgSliceClause _: ((@`_.Number` :N))), where N is supplied by
				// NumberPropMatcher.
				builder.Append("(");
				builder.Append("PgSliceClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Number` :");
				NumberPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append(")");
				builder.Append(")");
			}
		}


		/// <summary>
		/// Matcher For Miberia.Pg.Sql.Ast.PgTableOrQueryFactor
		/// </summary>
		public partial class 
		PgTableOrQueryFactorMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			
			/// <summary>
			/// Holds the Only property's matcher as an OptionMatcher, the same type used above for
			/// optional properties such as Not and SliceClause.
			/// </summary>
			private Zenletia.Common.Tools.Matching.OptionMatcher OnlyPropMatcher;

			/// <summary>
			/// Mandatory matcher for the TableOrQuery property.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher TableOrQueryPropMatcher;

			/// <summary>
			/// Option matcher for the Multiply property.
			/// </summary>
			private Zenletia.Common.Tools.Matching.OptionMatcher MultiplyPropMatcher;

			/// <summary>
			/// Sequence matcher over the Options list, typed on ISqlTableFactorOption rather than
			/// on a single node.
			/// </summary>
			private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher;

            /// <summary>
            /// Constructs a matcher for Miberia.Pg.Sql.Ast.PgTableOrQueryFactor
            /// </summary>
			public 
			PgTableOrQueryFactorMatcher(
					Zenletia.Common.Tools.Matching.OptionMatcher OnlyPropMatcher,
					Zenletia.Common.Tools.Matching.IMatcher TableOrQueryPropMatcher,
					Zenletia.Common.Tools.Matching.OptionMatcher MultiplyPropMatcher,
					Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher) 
			{
				// The constructor only stores the four matchers as given and makes no checks on
				// them.
				this.OnlyPropMatcher = OnlyPropMatcher;
				
				this.TableOrQueryPropMatcher = TableOrQueryPropMatcher;
				
				this.MultiplyPropMatcher = MultiplyPropMatcher;
				
				this.OptionsPropMatcher = OptionsPropMatcher;
				
			}
		}
	}

}
