/*
 * Recursive-descent rules for DB2 SQL pieces: PREPARE OUTPUT and INPUT INTO clauses, a FOR ...
 * ROWS post-argument, colon host parameters with an optional indicator, XMLCAST and TREAT casts,
 * ARRAY[...] full-selects and PREVIOUS VALUE FOR. Each rule gets a cursor from its fragment
 * through MλAlloc, keeps RootIndex as savedIndex, and tests tokens with MλMatch, reporting each
 * test to MλMatched or MλFailed. A sub-rule runs on crs.c.CreateFragment() after Save; if
 * FailOps.MλIsFail reports its result as a failure, Rollback follows, otherwise Sync then Commit.
 * A success calls SyncParent before building its node through a Create... factory, while most
 * failure paths call Reset(savedIndex) and return null. HostParameterName and IndicatorParameter
 * call each other.
 */
using System;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
namespace Miberia.DB2.Sql.Parser
{
	public partial class Db2Parser : SqlParser
	{
		/// <summary>
		/// Parses an optional OUTPUT keyword followed by a required INTO clause. The first attempt
		/// consumes OUTPUT. If INTO then fails, the loop calls Restore, clears t and tries INTO
		/// again without OUTPUT. For "OUTPUT INTO :x", t is the OUTPUT token. For "INTO :x", the
		/// OUTPUT test fails, tryInto is false, and the second pass parses INTO with t null.
		/// </summary>
		protected virtual Db2PrepareOutputClause PrepareOutputClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> crs;
			// Bit 1 records that the attempt without OUTPUT has been taken, so the loop runs at
			// most twice.
			uint _mask = 0;
			int savedIndex = 0;
			Token t = null;
			SqlInto _2_a = null;
			SqlInto _3_into = null;
			// t is still null here, so restoring from this local on the second pass leaves the
			// node with no OUTPUT token.
			Token _1_tok1_OUTPUT = t;
			bool tryInto;
			if (s.MλAlloc(out crs))
			{
				savedIndex = crs.c.RootIndex;
				crs.c.Save();
				if (!crs.c.MoveNext())
				{
					_mask |= 1;
					tryInto = true;
				}
				else
				{
					_mask &= ~1u;
					_1_tok1_OUTPUT = t;
					if (crs.c.Value?.MλMatch<RObjectType>(SqlTokens._OUTPUT, this, default) != true)
					{
						MλFailed(crs.c.Value);
						tryInto = false;
					}
					else
					{
						MλMatched(crs.c.Value);
						t = crs.c.Value;
						tryInto = true;
					}
				}
			}
			else
			{
				tryInto = false;
			}

			while (true)
			{
				if (tryInto)
				{
					crs.c.Save();
					_2_a = Into(crs.c.CreateFragment());
					if (FailOps.MλIsFail(_2_a))
					{
						crs.c.Rollback();
					}
					else
					{
						crs.c.Sync();
						crs.c.Commit();
						_3_into = _2_a;
						crs.c.SyncParent();
						return CreatePrepareOutputClause(t, _3_into);
					}
				}
				// Reached after the OUTPUT test failed or INTO failed after OUTPUT. The cursor is
				// restored to the Save taken before OUTPUT, so INTO starts at the same token.
				if ((_mask & 1) == 0)
				{
					crs.c.Restore();
					_mask |= 1;
					t = _1_tok1_OUTPUT;
					tryInto = true;
					continue;
				}
				// Both alternatives failed, so the cursor goes back to where it was on entry.
				crs.c.Rollback();
				crs.c.Reset(savedIndex);
				return null;
			}
		}

		/// <summary>
		/// INPUT is required here, unlike OUTPUT in PrepareOutputClause. There is one attempt and
		/// no retry.
		/// </summary>
		protected virtual Db2PrepareInputClause PrepareInputClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> crs;
			int savedIndex = 0;
			Token t = null;
			SqlInto _1_a = null;
			SqlInto _2_into = null;
			if (s.MλAlloc(out crs))
			{
				savedIndex = crs.c.RootIndex;
				if (crs.c.MoveNext())
				{
					if (crs.c.Value?.MλMatch<RObjectType>(SqlTokens._INPUT, this, default) != true)
					{
						MλFailed(crs.c.Value);
					}
					else
					{
						MλMatched(crs.c.Value);
						t = crs.c.Value;
						crs.c.Save();
						_1_a = Into(crs.c.CreateFragment());
						if (FailOps.MλIsFail(_1_a))
						{
							crs.c.Rollback();
						}
						else
						{
							crs.c.Sync();
							crs.c.Commit();
							_2_into = _1_a;
							crs.c.SyncParent();
							return CreatePrepareInputClause(t, _2_into);
						}
					}
				}
			}
			crs.c.Reset(savedIndex);
			return null;
		}

		/// <summary>
		/// Matches FOR &lt;expression&gt; ROWS. On a full match it calls SyncParent and returns
		/// null without building a node. On any other input it resets the cursor and passes the
		/// same fragment s to base.PostArgument.
		/// </summary>
		protected override ISqlPostArgument PostArgument(in Fragment<Token> s)
		{
			CursorForFragment<Token> crs;
			int savedIndex = 0;
			SqlExpr a = null;
			if (s.MλAlloc(out crs))
			{
				savedIndex = crs.c.RootIndex;
				if (crs.c.MoveNext())
				{
					if (crs.c.Value?.MλMatch<RObjectType>(SqlTokens._FOR, this, default) != true)
					{
						MλFailed(crs.c.Value);
					}
					else
					{
						MλMatched(crs.c.Value);
						crs.c.Save();
						a = Expression(crs.c.CreateFragment());
						if (FailOps.MλIsFail(a))
						{
							crs.c.Rollback();
						}
						else
						{
							crs.c.Sync();
							crs.c.Commit();
							if (crs.c.MoveNext())
							{
								if (crs.c.Value?.MλMatch<RObjectType>(SqlTokens._ROWS, this, default) != true)
								{
									MλFailed(crs.c.Value);
								}
								else
								{
									MλMatched(crs.c.Value);
									crs.c.SyncParent();
									return null;
								}
							}
						}
					}
				}
			}
			// Covers a missing FOR, a failed expression and a missing ROWS alike.
			crs.c.Reset(savedIndex);
			return base.PostArgument(s);
		}

		/// <summary>
		/// Parses a COLON, a qualified name and an optional indicator, as in ":HV INDICATOR :IND"
		/// or ":HV :IND". The colon and name are required, and each failure there resets the cursor
		/// and returns null.
		/// </summary>
		protected override SqlHostParameterName HostParameterName(in Fragment<Token> s)
		{
			CursorForFragment<Token> crs;
			int savedIndex = 0;
			Token t = null;
			SqlExpr _1_a = null;
			SqlExpr _3_name = null;
			Db2IndicatorParameter indicator = null;
			if (s.MλAlloc(out crs))
			{
				savedIndex = crs.c.RootIndex;
				if (!crs.c.MoveNext())
				{
					crs.c.Reset(savedIndex);
					return null;
				}
				if (crs.c.Value?.MλMatch<RObjectType>(SqlTokens._COLON, this, default) != true)
				{
					MλFailed(crs.c.Value);
					crs.c.Reset(savedIndex);
					return null;
				}
				MλMatched(crs.c.Value);
				t = crs.c.Value;
				crs.c.Save();
				_1_a = QualifiedNameExpr(crs.c.CreateFragment());
				if (FailOps.MλIsFail(_1_a))
				{
					crs.c.Rollback();
					crs.c.Reset(savedIndex);
					return null;
				}
				crs.c.Sync();
				crs.c.Commit();
				_3_name = _1_a;
				// Two Save calls are made. After a failed indicator attempt, Rollback and then
				// Restore are both called before the node is built.
				crs.c.Save();
				crs.c.Save();
				// IndicatorParameter can call back into HostParameterName. Each nested
				// HostParameterName must match a COLON first, so every level of the recursion
				// consumes input.
				var a_tempΛ73 = IndicatorParameter(crs.c.CreateFragment());
				if (FailOps.MλIsFail(a_tempΛ73))
				{
					crs.c.Rollback();
				}
				else
				{
					crs.c.Sync();
					crs.c.Commit();
					indicator = a_tempΛ73;
					crs.c.SyncParent();
					return CreateDb2HostParameterName(t, _3_name, indicator);
				}
				// The indicator is optional. The host parameter is still built, with indicator
				// left null.
				crs.c.Restore();
				crs.c.SyncParent();
				return CreateDb2HostParameterName(t, _3_name, indicator);
			}
			return null;
		}

		/// <summary>
		/// Same two-pass shape as PrepareOutputClause. The first pass consumes an INDICATOR keyword
		/// before a host parameter. If that fails, the second pass restores the cursor and parses
		/// the host parameter with t null. For "INDICATOR :IND" t holds the keyword, and for ":IND"
		/// the first test fails and the second pass succeeds.
		/// </summary>
		protected virtual Db2IndicatorParameter IndicatorParameter(in Fragment<Token> s)
		{
			CursorForFragment<Token> crs;
			// Bit 1 marks that the pass without the keyword has run, which limits the loop to two
			// passes.
			uint _mask = 0;
			int savedIndex = 0;
			Token t = null;
			SqlHostParameterName _2_a = null;
			SqlHostParameterName _3_name = null;
			Token _1_tok1_INDICATOR = t;
			bool tryName;
			if (s.MλAlloc(out crs))
			{
				savedIndex = crs.c.RootIndex;
				crs.c.Save();
				if (!crs.c.MoveNext())
				{
					_mask |= 1;
					tryName = true;
				}
				else
				{
					_mask &= ~1u;
					_1_tok1_INDICATOR = t;
					if (crs.c.Value?.MλMatch<RObjectType>(SqlTokens._INDICATOR, this, default) != true)
					{
						MλFailed(crs.c.Value);
						tryName = false;
					}
					else
					{
						MλMatched(crs.c.Value);
						t = crs.c.Value;
						tryName = true;
					}
				}
			}
			else
			{
				tryName = false;
			}

			while (true)
			{
				if (tryName)
				{
					crs.c.Save();
					_2_a = HostParameterName(crs.c.CreateFragment());
					if (FailOps.MλIsFail(_2_a))
					{
						crs.c.Rollback();
					}
					else
					{
						crs.c.Sync();
						crs.c.Commit();
						_3_name = _2_a;
						crs.c.SyncParent();
						return CreateIndicatorParameter(t, _3_name);
					}
				}
				if ((_mask & 1) == 0)
				{
					crs.c.Restore();
					_mask |= 1;
					t = _1_tok1_INDICATOR;
					tryName = true;
					continue;
				}
				crs.c.Rollback();
				crs.c.Reset(savedIndex);
				return null;
			}
		}

		/// <summary>
		/// Parses KEYWORD ( expression AS type ), where KEYWORD is XMLCAST from the DB2 Tokens set
		/// or TREAT from SqlTokens. Both keywords are tested against the same first token. Only
		/// after the XMLCAST branch fails does bit 1 allow a single TREAT test.
		/// </summary>
		protected virtual Db2FunctionCastExpr FunctionCastExpr(in Fragment<Token> s)
		{
			CursorForFragment<Token> crs;
			uint _mask = 0;
			int savedIndex = 0;
			Token t = null;
			Token _1_tok2_LPAR = null;
			SqlExpr a = null;
			SqlExpr _6_arg = null;
			Token _2_tok3_AS = null;
			SqlDataType _7_b = null;
			SqlDataType _9_type = null;
			Token _3_tok4_RPAR = null;
			bool keywordMatched;
			bool restore;
			if (s.MλAlloc(out crs))
			{
				savedIndex = crs.c.RootIndex;
				if (!crs.c.MoveNext())
				{
					crs.c.Reset(savedIndex);
					return null;
				}
				// This Save is the point that Restore returns to when a keyword matched but the
				// parenthesised body did not.
				crs.c.Save();
				_mask &= ~1u;
				restore = false;
				// XMLCAST is tested against the DB2 Tokens class, while the other tokens in this
				// rule come from SqlTokens.
				if (crs.c.Value?.MλMatch<RObjectType>(Tokens._XMLCAST, this, default) != true)
				{
					MλFailed(crs.c.Value);
					keywordMatched = false;
				}
				else
				{
					MλMatched(crs.c.Value);
					keywordMatched = true;
				}
			}
			else
			{
				keywordMatched = false;
				restore = true;
			}

			while (true)
			{
				if (keywordMatched)
				{
					// The keyword token becomes the first argument of CreateFunctionCastExpr, so
					// the node records whether it was XMLCAST or TREAT.
					t = crs.c.Value;
					if (crs.c.MoveNext())
					{
						if (crs.c.Value?.MλMatch<RObjectType>(SqlTokens._LPAR, this, default) != true)
						{
							MλFailed(crs.c.Value);
						}
						else
						{
							MλMatched(crs.c.Value);
							_1_tok2_LPAR = crs.c.Value;
							crs.c.Save();
							a = Expression(crs.c.CreateFragment());
							if (FailOps.MλIsFail(a))
							{
								crs.c.Rollback();
							}
							else
							{
								crs.c.Sync();
								crs.c.Commit();
								_6_arg = a;
								if (crs.c.MoveNext())
								{
									if (crs.c.Value?.MλMatch<RObjectType>(SqlTokens._AS, this, default) != true)
									{
										MλFailed(crs.c.Value);
									}
									else
									{
										MλMatched(crs.c.Value);
										_2_tok3_AS = crs.c.Value;
										crs.c.Save();
										_7_b = Type(crs.c.CreateFragment());
										if (FailOps.MλIsFail(_7_b))
										{
											crs.c.Rollback();
										}
										else
										{
											crs.c.Sync();
											crs.c.Commit();
											_9_type = _7_b;
											if (crs.c.MoveNext())
											{
												if (crs.c.Value?.MλMatch<RObjectType>(SqlTokens._RPAR, this, default) != true)
												{
													MλFailed(crs.c.Value);
												}
												else
												{
													MλMatched(crs.c.Value);
													_3_tok4_RPAR = crs.c.Value;
													crs.c.SyncParent();
													return CreateFunctionCastExpr(t, _1_tok2_LPAR, _6_arg, _2_tok3_AS, _9_type, _3_tok4_RPAR);
												}
											}
										}
									}
								}
							}
						}
					}
					// Any failure after a keyword matched ends up here, and the body is not
					// retried under the other keyword.
					restore = true;
				}
				if (restore)
				{
					crs.c.Restore();
				}
				// The TREAT test runs on the current token without MoveNext. When XMLCAST simply
				// did not match, that is the same first token, as in "TREAT(x AS T)".
				if ((_mask & 1) == 0)
				{
					_mask |= 1;
					if (crs.c.Value?.MλMatch<RObjectType>(SqlTokens._TREAT, this, default) == true)
					{
						MλMatched(crs.c.Value);
						keywordMatched = true;
						continue;
					}
					MλFailed(crs.c.Value);
				}
				crs.c.Rollback();
				crs.c.Reset(savedIndex);
				return null;
			}
		}

		/// <summary>
		/// Parses ARRAY [ query ] and passes all four parts to CreateArrayFullSelect. Failure at
		/// any step resets the cursor and returns null.
		/// </summary>
		protected virtual Db2ArrayFullSelect ArrayFullSelect(in Fragment<Token> s)
		{
			CursorForFragment<Token> crs;
			int savedIndex = 0;
			Token _0_tok1_ARRAY = null;
			Token _1_tok2_LBRACK = null;
			Token _2_tok3_RBRACK = null;
			ISqlStatement a = null;
			ISqlStatement _5_query = null;
			if (s.MλAlloc(out crs))
			{
				savedIndex = crs.c.RootIndex;
				if (crs.c.MoveNext())
				{
					if (crs.c.Value?.MλMatch<RObjectType>(SqlTokens._ARRAY, this, default) != true)
					{
						MλFailed(crs.c.Value);
					}
					else
					{
						MλMatched(crs.c.Value);
						_0_tok1_ARRAY = crs.c.Value;
						if (crs.c.MoveNext())
						{
							if (crs.c.Value?.MλMatch<RObjectType>(SqlTokens._LBRACK, this, default) != true)
							{
								MλFailed(crs.c.Value);
							}
							else
							{
								MλMatched(crs.c.Value);
								_1_tok2_LBRACK = crs.c.Value;
								crs.c.Save();
								a = ArrayQueryExpr(crs.c.CreateFragment());
								if (FailOps.MλIsFail(a))
								{
									crs.c.Rollback();
								}
								else
								{
									crs.c.Sync();
									crs.c.Commit();
									_5_query = a;
									if (crs.c.MoveNext())
									{
										if (crs.c.Value?.MλMatch<RObjectType>(SqlTokens._RBRACK, this, default) != true)
										{
											MλFailed(crs.c.Value);
										}
										else
										{
											MλMatched(crs.c.Value);
											_2_tok3_RBRACK = crs.c.Value;
											crs.c.SyncParent();
											return CreateArrayFullSelect(_0_tok1_ARRAY, _1_tok2_LBRACK, _5_query, _2_tok3_RBRACK);
										}
									}
								}
							}
						}
					}
				}
			}
			crs.c.Reset(savedIndex);
			return null;
		}

		/// <summary>
		/// Has two alternatives. The first is SELECT handled by Select, and its result must be an
		/// ISqlSetQuery extended through SetOperatorQueryExpression. The second is a WithClause.
		/// </summary>
		protected virtual ISqlStatement ArrayQueryExpr(in Fragment<Token> s)
		{
			CursorForFragment<Token> crs;
			int savedIndex = 0;
			Token _0_tok1_SELECT = null;
			ISqlQuery a = null;
			ISqlSetQuery c = null;
			ISqlSetQuery _5_q = null;
			if (s.MλAlloc(out crs))
			{
				savedIndex = crs.c.RootIndex;
				if (crs.c.MoveNext())
				{
					if (crs.c.Value?.MλMatch<RObjectType>(SqlTokens._SELECT, this, default) != true)
					{
						MλFailed(crs.c.Value);
					}
					else
					{
						MλMatched(crs.c.Value);
						_0_tok1_SELECT = crs.c.Value;
						crs.c.Save();
						// The SELECT token is already consumed and is handed to Select, so Select
						// parses from the token after it.
						a = Select(_0_tok1_SELECT, crs.c.CreateFragment());
						if (FailOps.MλIsFail(a))
						{
							crs.c.Rollback();
						}
						else
						{
							crs.c.Sync();
							crs.c.Commit();
							// A Select result that is not an ISqlSetQuery does not return here.
							// Control falls through to the WithClause alternative.
							if (a is ISqlSetQuery _3_sq)
							{
								crs.c.Save();
								c = SetOperatorQueryExpression(_3_sq, crs.c.CreateFragment());
								if (FailOps.MλIsFail(c))
								{
									crs.c.Rollback();
								}
								else
								{
									crs.c.Sync();
									crs.c.Commit();
									_5_q = c;
									crs.c.SyncParent();
									// The result of SetOperatorQueryExpression is returned, not
									// the plain Select result.
									return _5_q;
								}
							}
						}
					}
				}
			}
			crs.c.Reset(savedIndex);

			ISqlSetQuery _7_d = null;
			ISqlSetQuery _8_e = null;
			// MλAlloc is called again on the original fragment, so the WithClause alternative
			// starts from the same position as the first one.
			if (s.MλAlloc(out crs))
			{
				savedIndex = crs.c.RootIndex;
				crs.c.Save();
				_7_d = WithClause(crs.c.CreateFragment());
				if (FailOps.MλIsFail(_7_d))
				{
					crs.c.Rollback();
				}
				else
				{
					crs.c.Sync();
					crs.c.Commit();
					_8_e = _7_d;
					crs.c.SyncParent();
					return _8_e;
				}
			}
			crs.c.Reset(savedIndex);
			return null;
		}

		/// <summary>
		/// Parses PREVIOUS VALUE FOR name. PREVIOUS comes from the DB2 Tokens set, while VALUE and
		/// FOR come from SqlTokens. All three keyword tokens and the name are passed to
		/// CreatePreviousValueForExpr.
		/// </summary>
		protected virtual Db2PreviousValueExpr PreviousValueForExpr(in Fragment<Token> s)
		{
			CursorForFragment<Token> crs;
			int savedIndex = 0;
			Token _0_tok1_PREVIOUS = null;
			Token _1_tok2_VALUE = null;
			Token _2_tok3_FOR = null;
			SqlName a = null;
			SqlName _5_clob = null;
			if (s.MλAlloc(out crs))
			{
				savedIndex = crs.c.RootIndex;
				if (crs.c.MoveNext())
				{
					if (crs.c.Value?.MλMatch<RObjectType>(Tokens._PREVIOUS, this, default) != true)
					{
						MλFailed(crs.c.Value);
					}
					else
					{
						MλMatched(crs.c.Value);
						_0_tok1_PREVIOUS = crs.c.Value;
						if (crs.c.MoveNext())
						{
							if (crs.c.Value?.MλMatch<RObjectType>(SqlTokens._VALUE, this, default) != true)
							{
								MλFailed(crs.c.Value);
							}
							else
							{
								MλMatched(crs.c.Value);
								_1_tok2_VALUE = crs.c.Value;
								if (crs.c.MoveNext())
								{
									if (crs.c.Value?.MλMatch<RObjectType>(SqlTokens._FOR, this, default) != true)
									{
										MλFailed(crs.c.Value);
									}
									else
									{
										MλMatched(crs.c.Value);
										_2_tok3_FOR = crs.c.Value;
										crs.c.Save();
										a = Name(crs.c.CreateFragment());
										if (FailOps.MλIsFail(a))
										{
											crs.c.Rollback();
										}
										else
										{
											crs.c.Sync();
											crs.c.Commit();
											_5_clob = a;
											crs.c.SyncParent();
											return CreatePreviousValueForExpr(_0_tok1_PREVIOUS, _1_tok2_VALUE, _2_tok3_FOR, _5_clob);
										}
									}
								}
							}
						}
					}
				}
			}
			crs.c.Reset(savedIndex);
			return null;
		}
	}
}
