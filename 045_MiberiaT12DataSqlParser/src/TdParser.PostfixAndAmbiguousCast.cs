/*
 * Extends the base SQL parser's postfix-expression production with dialect-specific suffixes.
 * These are tried in a fixed order after an already parsed left operand: an argument list that may
 * be a cast or a call, a malformed cast argument list, a JSON entity reference, `**`
 * exponentiation, OVER windows, RETURNS STYLE and RETURNS clauses on function calls, and a
 * parenthesised case-specific phrase, before deferring to the base class. Most alternatives follow
 * one backtracking protocol on a cursor over the token fragment: allocate with MλAlloc, remember
 * RootIndex, Save, hand a child fragment to a sub-production, then either Rollback on failure or
 * Sync, Commit and SyncParent on success. Reset between alternatives rewinds the cursor so each
 * alternative starts at the same token. InvalidArguments and AmbiguousCastOrFunction are
 * sub-productions reached from PostfixExpression, and InvalidArguments also calls itself for
 * nested parentheses.
 */
using System;
using System.Collections;
using System.Collections.Generic; 
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using anyType = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using opt = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using Zenletia.Common.Tools.Parser;
using Patterns = Miberia.AnsiSql.Parser.Tokens;



namespace Miberia.T12Data.Sql.Parser
{
	using global::Zenletia.Parsers.Coco;
	
	public partial class TdParser : SqlParser
	{
		#region Production Methods

		/// <summary>
		/// <para>Parses the "PostfixExpression" production.</para> 
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlExpr PostfixExpression(Miberia.AnsiSql.AST.SqlExpr left, in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			// One cursor is reused by every alternative below. positionStart holds the root index
			// where the current alternative began, and __Tail is the child fragment handed to each
			// sub-production.
			CursorForFragment<Zenletia.Parsers.Coco.Token> bm = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int positionStart = 0;
			Fragment<Zenletia.Parsers.Coco.Token> __Tail;

			// Argument list after a name: either a cast or a function call
			if (s.MλAlloc(ref bm))
			{
				// Recording RootIndex before anything is consumed lets the Reset after this block
				// rewind to the same starting token, so the next alternative sees identical input.
				positionStart = bm.c.RootIndex;
				bm.c.Save();
				__Tail = bm.c.CreateFragment();
				// Tried first, so that a parenthesised list after the operand is claimed as a
				// cast-or-call before any other suffix; AmbiguousCastOrFunction yields null unless
				// left is a name.
				Miberia.AnsiSql.AST.SqlFunctionExpr ambiguousCall = AmbiguousCastOrFunction(left, in __Tail);
				if (anyType.MλIsFail(ambiguousCall))
				{
					bm.c.Rollback();
				}
				else
				{
					// On success the child position is synced back, the Save is committed and the
					// parent is synced, making the consumed tokens stand for the caller before
					// returning.
					bm.c.Sync();
					bm.c.Commit();
					bm.c.SyncParent();
					return ambiguousCall;
				}
			}
			// Rewinds to where this alternative started, whether the sub-production failed or no
			// cursor was allocated.
			bm.c.Reset(positionStart);

			// Invalid cast arguments are consumed without producing an expression
			if (s.MλAlloc(ref bm))
			{
				positionStart = bm.c.RootIndex;
				bm.c.Save();
				__Tail = bm.c.CreateFragment();
				// Only reached when the cast-or-call alternative did not match. The tokens of a
				// malformed cast list are consumed here, but the parsed part is not kept.
				if (anyType.MλIsFail(InvalidArguments(in __Tail)))
				{
					bm.c.Rollback();
				}
				else
				{
					bm.c.Sync();
					bm.c.Commit();
					bm.c.SyncParent();
					// Success yields null rather than an expression node, so the caller gets no
					// node for the consumed tokens.
					return null;
				}
			}
			bm.c.Reset(positionStart);

			// JSON entity reference
			if (s.MλAlloc(ref bm))
			{
				positionStart = bm.c.RootIndex;
				bm.c.Save();
				__Tail = bm.c.CreateFragment();
				// The JSON reference is parsed with left as its base, and the resulting expression
				// replaces left.
				Miberia.AnsiSql.AST.SqlExpr jsonReference = JsonEntityReference(left, in __Tail);
				if (anyType.MλIsFail(jsonReference))
				{
					bm.c.Rollback();
				}
				else
				{
					bm.c.Sync();
					bm.c.Commit();
					bm.c.SyncParent();
					return jsonReference;
				}
			}
			bm.c.Reset(positionStart);

			// Exponentiation: left ** UnaryExpression
			Zenletia.Parsers.Coco.Token firstTimes = null;
			Zenletia.Parsers.Coco.Token secondTimes = null;
			// Requires two separate _TIMES tokens back to back. A single `*` followed by anything
			// else fails at the second match, and the Reset below rewinds it, so this alternative
			// consumes nothing.
			if (s.MλAlloc(ref bm))
			{
				positionStart = bm.c.RootIndex;
				if (bm.c.MoveNext())
				{
					if (!(bm.c.Value != null && bm.c.Value.MλMatch<RObjectType>(Patterns._TIMES, this, default(RObjectType))))
					{
						this.MλFailed(bm.c.Value);
					}
					else
					{
						this.MλMatched(bm.c.Value);
						firstTimes = bm.c.Value;
						if (bm.c.MoveNext())
						{
							if (!(bm.c.Value != null && bm.c.Value.MλMatch<RObjectType>(Patterns._TIMES, this, default(RObjectType))))
							{
								this.MλFailed(bm.c.Value);
							}
							else
							{
								this.MλMatched(bm.c.Value);
								secondTimes = bm.c.Value;
								bm.c.Save();
								__Tail = bm.c.CreateFragment();
								// The right operand is limited to what UnaryExpression accepts.
								// For `x ** 2`, firstTimes and secondTimes are the two `*` tokens,
								// UnaryExpression parses `2`, and the node is built from x, both
								// tokens and 2.
								Miberia.AnsiSql.AST.SqlExpr exponent = UnaryExpression(ref __Tail);
								if (anyType.MλIsFail(exponent))
								{
									bm.c.Rollback();
								}
								else
								{
									bm.c.Sync();
									bm.c.Commit();
									bm.c.SyncParent();
									return CreateExponentiateExpression(left, firstTimes, secondTimes, exponent);
								}
							}
						}
					}
				}
			}
			bm.c.Reset(positionStart);

			// Window function: function OVER window
			if (left is Miberia.AnsiSql.AST.SqlFunctionExpr overFunction)
			{
				if (s.MλAlloc(ref bm))
				{
					positionStart = bm.c.RootIndex;
					if (bm.c.MoveNext())
					{
						if (!(bm.c.Value != null && bm.c.Value.MλMatch<RObjectType>(Patterns._OVER, this, default(RObjectType))))
						{
							this.MλFailed(bm.c.Value);
						}
						else
						{
							this.MλMatched(bm.c.Value);
							// The OVER token is kept so the window node can be built from it along
							// with the function and the window.
							Zenletia.Parsers.Coco.Token overToken = bm.c.Value;
							bm.c.Save();
							__Tail = bm.c.CreateFragment();
							Miberia.AnsiSql.AST.SqlWindowNameOrSpecification window = WindowNameOrSpec(ref __Tail);
							if (anyType.MλIsFail(window))
							{
								bm.c.Rollback();
							}
							else
							{
								bm.c.Sync();
								bm.c.Commit();
								bm.c.SyncParent();
								// The parsed window name or specification is attached to the
								// existing function expression rather than replacing it.
								return CreateWindowUDF(overFunction, overToken, window);
							}
						}
					}
				}
				bm.c.Reset(positionStart);
			}

			// Function followed by a RETURNS STYLE clause
			if (left is Miberia.AnsiSql.AST.SqlFunctionExpr styleFunction)
			{
				// Tried before the plain RETURNS alternative. A clause that ReturnsStyleClause
				// accepts is therefore built with the style set and a null returns clause.
				if (s.MλAlloc(ref bm))
				{
					positionStart = bm.c.RootIndex;
					bm.c.Save();
					__Tail = bm.c.CreateFragment();
					Miberia.T12Data.Sql.Ast.TdReturnsStyleClause returnsStyle = ReturnsStyleClause(in __Tail);
					if (anyType.MλIsFail(returnsStyle))
					{
						bm.c.Rollback();
					}
					else
					{
						bm.c.Sync();
						bm.c.Commit();
						bm.c.SyncParent();
						// CreateUDF receives the style clause and a null returns clause; the
						// RETURNS branch below passes the opposite pair.
						return CreateUDF(styleFunction, returnsStyle, null);
					}
				}
				bm.c.Reset(positionStart);
			}

			// Function followed by a RETURNS clause
			if (left is Miberia.AnsiSql.AST.SqlFunctionExpr returnsFunction)
			{
				if (s.MλAlloc(ref bm))
				{
					positionStart = bm.c.RootIndex;
					bm.c.Save();
					__Tail = bm.c.CreateFragment();
					Miberia.AnsiSql.AST.SqlReturnsClause returns = ReturnsClause(ref __Tail);
					if (anyType.MλIsFail(returns))
					{
						bm.c.Rollback();
					}
					else
					{
						bm.c.Sync();
						bm.c.Commit();
						bm.c.SyncParent();
						// Only reached when the RETURNS STYLE alternative failed and was rewound.
						return CreateUDF(returnsFunction, null, returns);
					}
				}
				bm.c.Reset(positionStart);
			}

			// ( CaseSpecificPhrase )
			if (s.MλAlloc(ref bm))
			{
				positionStart = bm.c.RootIndex;
				if (bm.c.MoveNext())
				{
					if (!(bm.c.Value != null && bm.c.Value.MλMatch<RObjectType>(Patterns._LPAR, this, default(RObjectType))))
					{
						this.MλFailed(bm.c.Value);
					}
					else
					{
						this.MλMatched(bm.c.Value);
						Zenletia.Parsers.Coco.Token CaseSpecificExpression_LPAR_1 = bm.c.Value;
						bm.c.Save();
						__Tail = bm.c.CreateFragment();
						// The phrase is parsed only after a `(` has been matched directly on the
						// cursor.
						Miberia.T12Data.Sql.Ast.TdCaseSpecificPhrase _p0 = CaseSpecificPhrase(in __Tail);
						if (anyType.MλIsFail(_p0))
						{
							bm.c.Rollback();
						}
						else
						{
							// The phrase is committed before the closing parenthesis is checked.
							// If `)` is missing, control falls out of the block and the Reset
							// below rewinds past both the `(` and the phrase.
							bm.c.Sync();
							bm.c.Commit();
							if (bm.c.MoveNext())
							{
								if (!(bm.c.Value != null && bm.c.Value.MλMatch<RObjectType>(Patterns._RPAR, this, default(RObjectType))))
								{
									this.MλFailed(bm.c.Value);
								}
								else
								{
									this.MλMatched(bm.c.Value);
									Zenletia.Parsers.Coco.Token CaseSpecificExpression_RPAR_1 = bm.c.Value;
									bm.c.SyncParent();
									return CreateExprCaseSpecific(left, CaseSpecificExpression_LPAR_1, _p0, CaseSpecificExpression_RPAR_1);
								}
							}
						}
					}
				}
			}
			bm.c.Reset(positionStart);

			// Only when every dialect alternative has failed is the base production given the
			// original fragment s and operand.
			return base.PostfixExpression(left, in s);
		}
        
		/// <summary> Invalid Arguments for Cast Operator  </summary>
		protected Zenletia.Common.AST.ICompound InvalidArguments(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> bm = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int positionStart = 0;
			Fragment<Zenletia.Parsers.Coco.Token> __Tail;

			// ( BuiltInType )
			if (s.MλAlloc(ref bm))
			{
				// First shape, `( BuiltInType )`. The type itself is returned and the parentheses
				// are dropped.
				positionStart = bm.c.RootIndex;
				if (bm.c.MoveNext())
				{
					if (!(bm.c.Value != null && bm.c.Value.MλMatch<RObjectType>(Patterns._LPAR, this, default(RObjectType))))
					{
						this.MλFailed(bm.c.Value);
					}
					else
					{
						this.MλMatched(bm.c.Value);
						bm.c.Save();
						__Tail = bm.c.CreateFragment();
						Miberia.AnsiSql.AST.SqlDataType PrimaryExpression_BuiltInType_part = BuiltInType(in __Tail);
						if (anyType.MλIsFail(PrimaryExpression_BuiltInType_part))
						{
							bm.c.Rollback();
						}
						else
						{
							bm.c.Sync();
							bm.c.Commit();
							if (bm.c.MoveNext())
							{
								if (!(bm.c.Value != null && bm.c.Value.MλMatch<RObjectType>(Patterns._RPAR, this, default(RObjectType))))
								{
									this.MλFailed(bm.c.Value);
								}
								else
								{
									this.MλMatched(bm.c.Value);
									bm.c.SyncParent();
									return PrimaryExpression_BuiltInType_part;
								}
							}
						}
					}
				}
			}
			bm.c.Reset(positionStart);

			// ( BuiltInType , CastArgumentDataAttribute { , CastArgumentDataAttribute } )
			IList<Miberia.T12Data.Sql.Ast.TdDataTypeAttribute> _dataAttribute = null;
			IList<Zenletia.Parsers.Coco.Token> separator = null;
			if (s.MλAlloc(ref bm))
			{
				positionStart = bm.c.RootIndex;
				if (bm.c.MoveNext())
				{
					if (!(bm.c.Value != null && bm.c.Value.MλMatch<RObjectType>(Patterns._LPAR, this, default(RObjectType))))
					{
						this.MλFailed(bm.c.Value);
					}
					else
					{
						this.MλMatched(bm.c.Value);
						bm.c.Save();
						__Tail = bm.c.CreateFragment();
						Miberia.AnsiSql.AST.SqlDataType typeWithAttributes = BuiltInType(in __Tail);
						if (anyType.MλIsFail(typeWithAttributes))
						{
							bm.c.Rollback();
						}
						else
						{
							bm.c.Sync();
							bm.c.Commit();
							if (bm.c.MoveNext())
							{
								if (!(bm.c.Value != null && bm.c.Value.MλMatch<RObjectType>(Patterns._COMMA, this, default(RObjectType))))
								{
									this.MλFailed(bm.c.Value);
								}
								else
								{
									this.MλMatched(bm.c.Value);
									bm.c.Save();
									__Tail = bm.c.CreateFragment();
									// Seq is called with _COMMA as the separator, a minimum of 1
									// and a maximum of int.MaxValue, so at least one attribute
									// must follow the first comma.
									if (opt.MλIsFail(base.Seq<Miberia.T12Data.Sql.Ast.TdDataTypeAttribute, TdParser>(this, ref __Tail, new BaseParser.SequenceElementParser<Miberia.T12Data.Sql.Ast.TdDataTypeAttribute, TdParser>((TdParser p, Fragment<Zenletia.Parsers.Coco.Token> s2) => {
										return p.CastArgumentDataAttribute(in s2);
									}), Patterns._COMMA, ref _dataAttribute, ref separator, false, 1, int.MaxValue)))
									{
										bm.c.Rollback();
									}
									else
									{
										bm.c.Sync();
										bm.c.Commit();
										if (bm.c.MoveNext())
										{
											if (!(bm.c.Value != null && bm.c.Value.MλMatch<RObjectType>(Patterns._RPAR, this, default(RObjectType))))
											{
												this.MλFailed(bm.c.Value);
											}
											else
											{
												this.MλMatched(bm.c.Value);
												bm.c.SyncParent();
												return typeWithAttributes;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			bm.c.Reset(positionStart);

			// ( CastArgumentDataAttribute { , CastArgumentDataAttribute } , CastArgumentByType )
			IList<Miberia.T12Data.Sql.Ast.TdDataTypeAttribute> __loopVar1268 = null;
			IList<Zenletia.Parsers.Coco.Token> CastExpression_CastArgumentDataAttribute_removeByComma_separator = null;
			int attributeCount = 0;
			int separatorCount = 0;
			if (s.MλAlloc(ref bm))
			{
				positionStart = bm.c.RootIndex;
				if (bm.c.MoveNext())
				{
					if (!(bm.c.Value != null && bm.c.Value.MλMatch<RObjectType>(Patterns._LPAR, this, default(RObjectType))))
					{
						this.MλFailed(bm.c.Value);
					}
					else
					{
						this.MλMatched(bm.c.Value);
						bm.c.Save();
						__Tail = bm.c.CreateFragment();
						Miberia.T12Data.Sql.Ast.TdDataTypeAttribute PrimaryExpression_CastArgumentDataAttribute_part1 = CastArgumentDataAttribute(in __Tail);
						if (anyType.MλIsFail(PrimaryExpression_CastArgumentDataAttribute_part1))
						{
							bm.c.Rollback();
						}
						else
						{
							bm.c.Sync();
							bm.c.Commit();
							Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref __loopVar1268, PrimaryExpression_CastArgumentDataAttribute_part1);
							// Stays true when the loop stops on a failed comma or attribute. It
							// turns false only when no token remains, in which case the counts
							// below may not have been refreshed.
							bool trimBindings = true;
							while (true)
							{
								bm.c.Save();
								if (!bm.c.MoveNext())
								{
									trimBindings = false;
									break;
								}
								// The counts are taken before this iteration's comma is added, so
								// the trim below can drop a separator bound in an iteration that
								// later failed.
								attributeCount = __loopVar1268 == null ? 0 : __loopVar1268.Count;
								separatorCount = CastExpression_CastArgumentDataAttribute_removeByComma_separator == null ? 0 : CastExpression_CastArgumentDataAttribute_removeByComma_separator.Count;
								if (!(bm.c.Value != null && bm.c.Value.MλMatch<RObjectType>(Patterns._COMMA, this, default(RObjectType))))
								{
									this.MλFailed(bm.c.Value);
									break;
								}
								this.MλMatched(bm.c.Value);
								// Example `(A1, A2, T)`. A1 is bound before the loop. Iteration
								// one binds the comma and A2. Iteration two records 2 attributes
								// and 1 separator, binds the second comma, then fails to read T as
								// an attribute, rolls back and breaks.
								Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref CastExpression_CastArgumentDataAttribute_removeByComma_separator, bm.c.Value);
								bm.c.Save();
								__Tail = bm.c.CreateFragment();
								Miberia.T12Data.Sql.Ast.TdDataTypeAttribute PrimaryExpression_CastArgumentDataAttribute_part2 = CastArgumentDataAttribute(in __Tail);
								if (anyType.MλIsFail(PrimaryExpression_CastArgumentDataAttribute_part2))
								{
									bm.c.Rollback();
									break;
								}
								bm.c.Sync();
								bm.c.Commit();
								Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref __loopVar1268, PrimaryExpression_CastArgumentDataAttribute_part2);
								// The first Commit closes the Save taken before the attribute, and
								// this one closes the Save taken at the top of the iteration.
								bm.c.Commit();
							}
							if (trimBindings)
							{
								// In the example, the separator list holding 2 commas is cut back
								// to 1, and the attribute list stays at 2.
								Zenletia.Matchine.Runtime.MatcherOps.SetLength(__loopVar1268, attributeCount);
								Zenletia.Matchine.Runtime.MatcherOps.SetLength(CastExpression_CastArgumentDataAttribute_removeByComma_separator, separatorCount);
							}
							// Undoes the Save left open by the last iteration, so the cursor
							// returns to just before the comma that preceded the failed attribute.
							bm.c.Rollback();
							// This comma is the one the loop handed back. CastArgumentByType then
							// parses T in the example.
							if (bm.c.MoveNext())
							{
								if (!(bm.c.Value != null && bm.c.Value.MλMatch<RObjectType>(Patterns._COMMA, this, default(RObjectType))))
								{
									this.MλFailed(bm.c.Value);
								}
								else
								{
									this.MλMatched(bm.c.Value);
									bm.c.Save();
									__Tail = bm.c.CreateFragment();
									Miberia.T12Data.Sql.Ast.TdCastArgumentByType PrimaryExpression_CastArgumentByType_part = CastArgumentByType(in __Tail);
									if (anyType.MλIsFail(PrimaryExpression_CastArgumentByType_part))
									{
										bm.c.Rollback();
									}
									else
									{
										bm.c.Sync();
										bm.c.Commit();
										if (bm.c.MoveNext())
										{
											if (!(bm.c.Value != null && bm.c.Value.MλMatch<RObjectType>(Patterns._RPAR, this, default(RObjectType))))
											{
												this.MλFailed(bm.c.Value);
											}
											else
											{
												this.MλMatched(bm.c.Value);
												bm.c.SyncParent();
												return PrimaryExpression_CastArgumentByType_part;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			bm.c.Reset(positionStart);

			// ( InvalidArguments )
			if (s.MλAlloc(ref bm))
			{
				positionStart = bm.c.RootIndex;
				if (bm.c.MoveNext())
				{
					if (!(bm.c.Value != null && bm.c.Value.MλMatch<RObjectType>(Patterns._LPAR, this, default(RObjectType))))
					{
						this.MλFailed(bm.c.Value);
					}
					else
					{
						this.MλMatched(bm.c.Value);
						bm.c.Save();
						__Tail = bm.c.CreateFragment();
						// Each level consumes a `(` before recursing, so recursion depth is
						// bounded by the nesting of the input.
						Zenletia.Common.AST.ICompound _p_left_1 = InvalidArguments(in __Tail);
						if (anyType.MλIsFail(_p_left_1))
						{
							bm.c.Rollback();
						}
						else
						{
							bm.c.Sync();
							bm.c.Commit();
							if (bm.c.MoveNext())
							{
								if (!(bm.c.Value != null && bm.c.Value.MλMatch<RObjectType>(Patterns._RPAR, this, default(RObjectType))))
								{
									this.MλFailed(bm.c.Value);
								}
								else
								{
									this.MλMatched(bm.c.Value);
									bm.c.SyncParent();
									return _p_left_1;
								}
							}
						}
					}
				}
			}
			bm.c.Reset(positionStart);
			// Returns null when none of the four shapes matches.
			return null;
		}
		
		/// <summary> Matches an argument list contained between <c>(</c> and <c>)</c> after a name, which may be either a cast or a function call</summary>
		protected virtual Miberia.AnsiSql.AST.SqlFunctionExpr AmbiguousCastOrFunction(Miberia.AnsiSql.AST.SqlExpr expr, in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> bm = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int positionStart = 0;
			// Kept outside the if so the argument list is still in scope when the node is created.
			Miberia.AnsiSql.AST.SqlArgumentList _p1 = null;
			if (s.MλAlloc(ref bm))
			{
				positionStart = bm.c.RootIndex;
				bm.c.Save();
				Fragment<Zenletia.Parsers.Coco.Token> __Tail = bm.c.CreateFragment();
				// The argument list is parsed before the operand's kind is checked, so it is
				// consumed whatever expr is.
				_p1 = AmbiguousCastOrFunctionArgumentList(in __Tail);
				if (anyType.MλIsFail(_p1))
				{
					bm.c.Rollback();
				}
				else
				{
					bm.c.Sync();
					bm.c.Commit();
					// Only a name operand qualifies, as in `abc(1)`. For any other operand, the
					// committed list is discarded by the Reset below and null is returned.
					if (expr is Miberia.AnsiSql.AST.SqlExprName)
					{
						bm.c.SyncParent();
						return CreateAmbiguousCastOrFunction(expr, _p1);
					}
				}
			}
			bm.c.Reset(positionStart);
			return null;
		}
		#endregion//Production Methods
	}
}
