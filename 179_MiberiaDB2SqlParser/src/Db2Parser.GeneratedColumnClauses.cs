/*
 * Parses the generated column clauses and CURRENT special registers of DB2 SQL, overriding some
 * rules of the ANSI SqlParser and adding new ones. Each rule allocates a cursor over the token
 * fragment it is given and matches keyword tokens in sequence. On success it calls SyncParent so
 * the caller advances past the consumed tokens, then builds an AST node through a Create method.
 * On failure it resets the cursor to the root index it started from, then either returns null or
 * defers to the base class rule. Rules with a keyword choice save the cursor at the choice point
 * and test every alternative against that one token, while GeneratedClauseValue runs whole
 * sub-rules as an ordered choice over child fragments.
 */
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Miberia.DB2.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
namespace Miberia.DB2.Sql.Parser;
public partial class Db2Parser : SqlParser
{
	/// <summary>
	/// Recognises CURRENT followed by DATE, TIME or TIMESTAMP and builds the special register from
	/// both tokens; any other input, including CURRENT followed by some other keyword, is reset and
	/// handed to the base ANSI rule, so this override adds forms without rejecting anything the
	/// base accepts.
	/// </summary>
	protected override SqlDateTimeDefaultOption DateTimeValueOption(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor;
		// Bit 1 marks the second alternative (TIME) as tried, bit 2 the third (TIMESTAMP).
		uint triedAlternatives = 0u;
		int rootIndex = 0;
		Token currentToken = null;
		Token valueToken = null;
		bool matched = false;
		bool tryAlternatives = false;
		// When allocation fails the cursor is restored and the alternatives are tried at once on
		// its current value.
		if(!s.MλAlloc(out cursor))
		{
			cursor.c.Restore();
			tryAlternatives = true;
		}
		else
		{
			// rootIndex is where any failed match resets the cursor, so on failure the caller sees
			// no tokens consumed.
			rootIndex = cursor.c.RootIndex;
			if(cursor.c.MoveNext())
			{
				// A null token is treated as a mismatch, exactly like a different keyword.
				if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._CURRENT, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					currentToken = cursor.c.Value;
					if(cursor.c.MoveNext())
					{
						// Save marks the choice point that Rollback returns to if none of DATE,
						// TIME or TIMESTAMP matches; the tried bits are cleared here so each
						// alternative gets its chance.
						cursor.c.Save();
						triedAlternatives &= ~2u;
						triedAlternatives &= ~1u;
						if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._DATE, this, default(RObjectType)))
						{
							MλFailed(cursor.c.Value);
							tryAlternatives = true;
						}
						else
						{
							MλMatched(cursor.c.Value);
							matched = true;
						}
					}
				}
			}
		}
		// The alternatives test the same token DATE was tested against, with no MoveNext. Example:
		// for CURRENT TIMESTAMP, DATE fails, TIME fails and sets bit 1, then TIMESTAMP matches and
		// sets bit 2, so valueToken becomes the TIMESTAMP token.
		if(tryAlternatives)
		{
			if((triedAlternatives & 1u) == 0u)
			{
				triedAlternatives |= 1u;
				if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._TIME, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					matched = true;
				}
			}
			// The !matched check keeps the third alternative from running after the second one
			// succeeded.
			if(!matched && (triedAlternatives & 2u) == 0u)
			{
				triedAlternatives |= 2u;
				if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._TIMESTAMP, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					matched = true;
				}
			}
			// No alternative fitted, so the cursor goes back to the saved choice point before the
			// reset below.
			if(!matched)
				cursor.c.Rollback();
		}
		if(matched)
		{
			// The cursor still sits on the keyword that matched, so this is whichever of DATE,
			// TIME or TIMESTAMP was found.
			valueToken = cursor.c.Value;
			cursor.c.SyncParent();
			return CreateDateTimeSpecialRegister(currentToken, valueToken);
		}
		// Reset undoes everything consumed, including a matched CURRENT, so the base rule starts
		// from the same first token.
		cursor.c.Reset(rootIndex);
		return base.DateTimeValueOption(in s);
	}
	/// <summary>
	/// Same choice shape as DateTimeValueOption, but for CURRENT USER, SCHEMA or MEMBER; with no
	/// base rule to fall back to, a miss resets to rootIndex and returns null, which callers must
	/// treat as no match.
	/// </summary>
	protected virtual Db2CurrentSpecialRegister CurrentSpecialRegister(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor;
		uint triedAlternatives = 0u;
		int rootIndex = 0;
		Token currentToken = null;
		Token registerToken = null;
		bool matched = false;
		bool tryAlternatives = false;
		if(!s.MλAlloc(out cursor))
		{
			cursor.c.Restore();
			tryAlternatives = true;
		}
		else
		{
			rootIndex = cursor.c.RootIndex;
			if(cursor.c.MoveNext())
			{
				if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._CURRENT, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					currentToken = cursor.c.Value;
					if(cursor.c.MoveNext())
					{
						// Choice point for USER, SCHEMA and MEMBER; all three are compared with
						// this one token.
						cursor.c.Save();
						triedAlternatives &= ~2u;
						triedAlternatives &= ~1u;
						if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._USER, this, default(RObjectType)))
						{
							MλFailed(cursor.c.Value);
							tryAlternatives = true;
						}
						else
						{
							MλMatched(cursor.c.Value);
							matched = true;
						}
					}
				}
			}
		}
		if(tryAlternatives)
		{
			if((triedAlternatives & 1u) == 0u)
			{
				triedAlternatives |= 1u;
				if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._SCHEMA, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					matched = true;
				}
			}
			if(!matched && (triedAlternatives & 2u) == 0u)
			{
				triedAlternatives |= 2u;
				if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._MEMBER, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					matched = true;
				}
			}
			if(!matched)
				cursor.c.Rollback();
		}
		if(matched)
		{
			// registerToken is the second keyword, whichever alternative matched.
			registerToken = cursor.c.Value;
			cursor.c.SyncParent();
			return CreateCurrentSpecialRegister(currentToken, registerToken);
		}
		cursor.c.Reset(rootIndex);
		return null;
	}
	/// <summary>
	/// Ordered choice over three clause rules and then the base rule, where the first success wins;
	/// each attempt allocates a fresh cursor from s, so every alternative starts at the same token
	/// once the previous one has reset.
	/// </summary>
	protected override SqlGeneratedClauseValue GeneratedClauseValue(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor;
		int rootIndex = 0;
		Fragment<Token> fragment;
		if(s.MλAlloc(out cursor))
		{
			rootIndex = cursor.c.RootIndex;
			// Save plus CreateFragment hands the child rule a fragment starting at this position;
			// Rollback undoes that saved state if the child fails.
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			Db2AsGeneratedExpressionClause expressionClause = AsGeneratedExpressionClause(in fragment);
			if(MλIsFail(expressionClause))
			{
				cursor.c.Rollback();
			}
			else
			{
				// Sync takes over the child's advanced position, Commit drops the saved point and
				// SyncParent passes the advance to the caller; skipping any of them would leave
				// the caller before the clause.
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return expressionClause;
			}
		}
		// Resetting to the start lets the next alternative see the same first token, for example
		// the AS that a failed AS ( … ) attempt had matched.
		cursor.c.Reset(rootIndex);
		if(s.MλAlloc(out cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			Db2AsRowChangeTimestampClause timestampClause = AsRowChangeTimestampClause(in fragment);
			if(MλIsFail(timestampClause))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return timestampClause;
			}
		}
		cursor.c.Reset(rootIndex);
		// AS TRANSACTION START ID also begins with AS and is reached only after
		// AsGeneratedExpressionClause reported a fail.
		if(s.MλAlloc(out cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			Db2AsRowTransactionStartIdClause transactionClause = AsRowTransactionStartIdClause(in fragment);
			if(MλIsFail(transactionClause))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return transactionClause;
			}
		}
		cursor.c.Reset(rootIndex);
		// Nothing matched, so the base ANSI rule receives the input untouched.
		return base.GeneratedClauseValue(in s);
	}
	/// <summary>
	/// Matches exactly the nine tokens FOR EACH ROW ON UPDATE AS ROW CHANGE TIMESTAMP in order and
	/// passes every one to the factory; no part is optional, so a missing, null or different token
	/// anywhere, or running out of input, ends in Reset and null.
	/// </summary>
	protected virtual Db2AsRowChangeTimestampClause AsRowChangeTimestampClause(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor;
		int rootIndex = 0;
		Token forToken = null;
		Token eachToken = null;
		Token rowToken = null;
		Token onToken = null;
		Token updateToken = null;
		Token asToken = null;
		Token changeRowToken = null;
		Token changeToken = null;
		Token timestampToken = null;
		if(s.MλAlloc(out cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if(cursor.c.MoveNext())
			{
				if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._FOR, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					forToken = cursor.c.Value;
					if(cursor.c.MoveNext())
					{
						if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._EACH, this, default(RObjectType)))
						{
							MλFailed(cursor.c.Value);
						}
						else
						{
							MλMatched(cursor.c.Value);
							eachToken = cursor.c.Value;
							if(cursor.c.MoveNext())
							{
								if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ROW, this, default(RObjectType)))
								{
									MλFailed(cursor.c.Value);
								}
								else
								{
									MλMatched(cursor.c.Value);
									rowToken = cursor.c.Value;
									if(cursor.c.MoveNext())
									{
										if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ON, this, default(RObjectType)))
										{
											MλFailed(cursor.c.Value);
										}
										else
										{
											MλMatched(cursor.c.Value);
											onToken = cursor.c.Value;
											if(cursor.c.MoveNext())
											{
												if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._UPDATE, this, default(RObjectType)))
												{
													MλFailed(cursor.c.Value);
												}
												else
												{
													MλMatched(cursor.c.Value);
													updateToken = cursor.c.Value;
													if(cursor.c.MoveNext())
													{
														if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType)))
														{
															MλFailed(cursor.c.Value);
														}
														else
														{
															MλMatched(cursor.c.Value);
															asToken = cursor.c.Value;
															if(cursor.c.MoveNext())
															{
																// This second ROW is kept apart from the first one
																// as changeRowToken.
																if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ROW, this, default(RObjectType)))
																{
																	MλFailed(cursor.c.Value);
																}
																else
																{
																	MλMatched(cursor.c.Value);
																	changeRowToken = cursor.c.Value;
																	if(cursor.c.MoveNext())
																	{
																		// CHANGE is looked up in Tokens rather than
																		// AnsiTokens.
																		if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._CHANGE, this, default(RObjectType)))
																		{
																			MλFailed(cursor.c.Value);
																		}
																		else
																		{
																			MλMatched(cursor.c.Value);
																			changeToken = cursor.c.Value;
																			if(cursor.c.MoveNext())
																			{
																				if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._TIMESTAMP, this, default(RObjectType)))
																				{
																					MλFailed(cursor.c.Value);
																				}
																				else
																				{
																					MλMatched(cursor.c.Value);
																					timestampToken = cursor.c.Value;
																					// SyncParent is reached only after the final token,
																					// so a partial match never moves the caller.
																					cursor.c.SyncParent();
																					return CreateAsRowChangeTimestampClause(forToken, eachToken, rowToken, onToken, updateToken, asToken, changeRowToken, changeToken, timestampToken);
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		cursor.c.Reset(rootIndex);
		return null;
	}
	/// <summary>
	/// Matches AS followed by a parenthesized value expression and builds the clause from the AS
	/// token and that expression.
	/// </summary>
	protected virtual Db2AsGeneratedExpressionClause AsGeneratedExpressionClause(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor;
		int rootIndex = 0;
		Token asToken = null;
		SqlExpr expression = null;
		SqlParenthesizedExpr parenthesizedExpression = null;
		if(s.MλAlloc(out cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if(cursor.c.MoveNext())
			{
				if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					asToken = cursor.c.Value;
					cursor.c.Save();
					Fragment<Token> fragment = cursor.c.CreateFragment();
					// The call goes to the base class rule directly, so any override of
					// ParenthesizedValueExpression is bypassed here.
					expression = base.ParenthesizedValueExpression(in fragment);
					if(MλIsFail(expression))
					{
						cursor.c.Rollback();
					}
					else
					{
						// The expression's tokens are committed before its type is checked.
						cursor.c.Sync();
						cursor.c.Commit();
						// Only a SqlParenthesizedExpr produces a clause; any other result falls
						// through to Reset and null.
						if(expression is SqlParenthesizedExpr parenthesized)
						{
							parenthesizedExpression = parenthesized;
							cursor.c.SyncParent();
							return CreateAsGeneratedExpressionClause(asToken, parenthesizedExpression);
						}
					}
				}
			}
		}
		cursor.c.Reset(rootIndex);
		return null;
	}
	/// <summary>
	/// Matches AS ROW followed by START, BEGIN or END_ and builds the node from all three tokens;
	/// although it overrides a base rule, a miss returns null instead of calling the base.
	/// </summary>
	protected override SqlGeneratedClauseValue GeneratedAsRow(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor;
		uint triedAlternatives = 0u;
		int rootIndex = 0;
		Token asToken = null;
		Token rowToken = null;
		Token boundaryToken = null;
		bool matched = false;
		bool tryAlternatives = false;
		if(!s.MλAlloc(out cursor))
		{
			cursor.c.Restore();
			tryAlternatives = true;
		}
		else
		{
			rootIndex = cursor.c.RootIndex;
			if(cursor.c.MoveNext())
			{
				if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					asToken = cursor.c.Value;
					if(cursor.c.MoveNext())
					{
						if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ROW, this, default(RObjectType)))
						{
							MλFailed(cursor.c.Value);
						}
						else
						{
							MλMatched(cursor.c.Value);
							rowToken = cursor.c.Value;
							if(cursor.c.MoveNext())
							{
								// Choice point after AS ROW; START, BEGIN and END_ are each
								// compared with this same token.
								cursor.c.Save();
								triedAlternatives &= ~2u;
								triedAlternatives &= ~1u;
								if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._START, this, default(RObjectType)))
								{
									MλFailed(cursor.c.Value);
									tryAlternatives = true;
								}
								else
								{
									MλMatched(cursor.c.Value);
									matched = true;
								}
							}
						}
					}
				}
			}
		}
		if(tryAlternatives)
		{
			if((triedAlternatives & 1u) == 0u)
			{
				triedAlternatives |= 1u;
				if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._BEGIN, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					matched = true;
				}
			}
			if(!matched && (triedAlternatives & 2u) == 0u)
			{
				triedAlternatives |= 2u;
				if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._END_, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					matched = true;
				}
			}
			if(!matched)
				cursor.c.Rollback();
		}
		if(matched)
		{
			// boundaryToken is whichever of START, BEGIN and END_ matched.
			boundaryToken = cursor.c.Value;
			cursor.c.SyncParent();
			return CreateGeneratedAsRow(asToken, rowToken, boundaryToken);
		}
		// A failure at AS, at ROW or in the choice resets the whole rule, so the caller consumes
		// nothing.
		cursor.c.Reset(rootIndex);
		return null;
	}
	/// <summary>
	/// Matches the four tokens AS TRANSACTION START ID in order; any mismatch, null token or end of
	/// input resets to rootIndex and returns null.
	/// </summary>
	protected virtual Db2AsRowTransactionStartIdClause AsRowTransactionStartIdClause(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor;
		int rootIndex = 0;
		Token asToken = null;
		Token transactionToken = null;
		Token startToken = null;
		Token idToken = null;
		if(s.MλAlloc(out cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if(cursor.c.MoveNext())
			{
				if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					asToken = cursor.c.Value;
					if(cursor.c.MoveNext())
					{
						if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._TRANSACTION, this, default(RObjectType)))
						{
							MλFailed(cursor.c.Value);
						}
						else
						{
							MλMatched(cursor.c.Value);
							transactionToken = cursor.c.Value;
							if(cursor.c.MoveNext())
							{
								if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._START, this, default(RObjectType)))
								{
									MλFailed(cursor.c.Value);
								}
								else
								{
									MλMatched(cursor.c.Value);
									startToken = cursor.c.Value;
									if(cursor.c.MoveNext())
									{
										// ID is looked up in Tokens rather than AnsiTokens.
										if(cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._ID, this, default(RObjectType)))
										{
											MλFailed(cursor.c.Value);
										}
										else
										{
											MλMatched(cursor.c.Value);
											idToken = cursor.c.Value;
											// The cursor's advance reaches the caller only once
											// all four tokens have matched.
											cursor.c.SyncParent();
											return CreateAsRowTransactionStartIdClause(asToken, transactionToken, startToken, idToken);
										}
									}
								}
							}
						}
					}
				}
			}
		}
		cursor.c.Reset(rootIndex);
		return null;
	}
}
