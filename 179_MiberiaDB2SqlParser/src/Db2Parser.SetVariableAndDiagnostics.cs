/*
 * Parses DB2 SQL pieces: SET assignment elements and their right-hand values, error-state
 * conditions, variable attribute chains, and diagnostics items, each turned into an AST node by a
 * Create… factory. Every rule follows one backtracking protocol: it allocates a cursor over its
 * input fragment, records the root index, saves positions before each child rule or token test,
 * and hands child rules a fragment created at the current position. A child that succeeds is kept
 * with Sync and Commit; a failed child is undone with Rollback, and Restore rewinds to the last
 * save so another alternative can start at the same token. On success a rule calls SyncParent so
 * the caller's cursor advances past what was consumed. On failure it calls Reset(root) and returns
 * null, leaving the caller's position unchanged.
 */
using System;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;

using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;


namespace Miberia.DB2.Sql.Parser
{
	public partial class Db2Parser : SqlParser
	{
		/// <summary>
		/// Parses "target EQ value". The target comes from UnaryExpression and is kept only if it
		/// implements ISqlSetTarget, and the value comes from SetVariableElementRightExpr. Any
		/// missing part makes the whole element fail with null.
		/// </summary>
		protected virtual ISqlSetBody SetVariableElement(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor;
			cursor = default(CursorForFragment<Token>);
			int root;
			root = 0;
			ISqlSetTarget target;
			target = null;
			Token equalsToken;
			equalsToken = null;
			// When allocation fails, control drops to the shared failure path, where root is still
			// 0.
			if (s.MλAlloc(ref cursor))
			{
				root = cursor.c.RootIndex;
				// Saving before the child fragment lets Rollback undo whatever UnaryExpression
				// consumed if it fails.
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				SqlExpr expression = UnaryExpression(in fragment);
				if (FailOps.MλIsFail(expression))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					// An expression that parses but is not a set target leaves target null, so the
					// rule fails without ever testing for EQ.
					target = expression as ISqlSetTarget;
					if (target != null && cursor.c.MoveNext())
					{
						bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType));
						if (!matched)
						{
							MλFailed(cursor.c.Value);
						}
						else
						{
							MλMatched(cursor.c.Value);
							equalsToken = cursor.c.Value;
							cursor.c.Save();
							fragment = cursor.c.CreateFragment();
							// The value rule runs on a fresh fragment saved just after the EQ
							// token, so a failed value rolls back to that point.
							ISqlVariableValue value = SetVariableElementRightExpr(in fragment);
							if (FailOps.MλIsFail(value))
							{
								cursor.c.Rollback();
							}
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								// Only the success path propagates the position to the caller;
								// every other path ends in Reset(root).
								cursor.c.SyncParent();
								return CreateSetVariableElement(target, equalsToken, value);
							}
						}
					}
				}
			}
			cursor.c.Reset(root);
			return null;
		}
		/// <summary>
		/// Ordered choice between a cursor value constructor and a general expression. The
		/// constructor is tried first, so input that both could parse yields the constructor node.
		/// </summary>
		protected virtual ISqlVariableValue SetVariableElementRightExpr(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor;
			cursor = default(CursorForFragment<Token>);
			int root;
			root = 0;
			Fragment<Token> fragment;
			if (s.MλAlloc(ref cursor))
			{
				root = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Db2CursorValueConstructor constructor = CursorValueConstructor(in fragment);
				if (FailOps.MλIsFail(constructor))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return constructor;
				}
			}
			// Resetting to root before the second allocation makes Expression start from the same
			// token the constructor attempt started from.
			cursor.c.Reset(root);
			if (s.MλAlloc(ref cursor))
			{
				root = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				SqlExpr expression = Expression(in fragment);
				if (FailOps.MλIsFail(expression))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return expression;
				}
			}
			cursor.c.Reset(root);
			return null;
		}
		/// <summary>
		/// Tries two shapes in order. The first is "[SQLSTATE] [VALUE | LIKE] expression
		/// parenthesized-expression", which succeeds only when the trailing part is an
		/// SqlParenthesizedExpr. If that fails, the second is "[SQLSTATE] [VALUE | LIKE] expression
		/// [ESCAPE expression]". Each optional slot is explored by backtracking: the keyword slot
		/// tries VALUE, then LIKE, then nothing, and the SQLSTATE slot tries the token, then
		/// nothing.
		/// </summary>
		protected override SqlErrorStateCondition ErrorStateCondition(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor;
			cursor = default(CursorForFragment<Token>);
			int root;
			root = 0;
			Fragment<Token> fragment;
			bool matched;

			Token sqlstateToken = null;
			Token keywordToken = null;
			SqlExpr conditionExpr = null;
			// These snapshots restore the token fields when an optional slot is retried as
			// omitted.
			Token savedSqlstate = sqlstateToken;
			Token savedKeyword = keywordToken;
			bool sqlstateSkipped = false;
			bool keywordSkipped = false;
			bool likeTried = false;
			bool allocated = s.MλAlloc(ref cursor);
			// With a failed allocation tryKeyword is false and resumeAfterFailure is true, so the
			// loop enters the fallback branch without any keyword attempt.
			bool tryKeyword = allocated;
			bool resumeAfterFailure = !allocated;
			if (allocated)
			{
				root = cursor.c.RootIndex;
				cursor.c.Save();
				// With no token left the SQLSTATE slot counts as already omitted, so no
				// SQLSTATE-less retry is made later.
				if (!cursor.c.MoveNext())
				{
					sqlstateSkipped = true;
				}
				else
				{
					savedSqlstate = sqlstateToken;
					matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._SQLSTATE, this, default(RObjectType));
					if (matched)
					{
						MλMatched(cursor.c.Value);
						sqlstateToken = cursor.c.Value;
					}
					else
					{
						MλFailed(cursor.c.Value);
						// The keyword attempt is skipped, and the outer loop moves straight to the
						// retry with SQLSTATE omitted, which starts from the saved position.
						tryKeyword = false;
					}
				}
			}
			// Runs at most twice: once with the SQLSTATE token as matched, and once with it
			// omitted after Restore.
			while (true)
			{
				if (tryKeyword || resumeAfterFailure)
				{
					bool parse = false;
					if (tryKeyword)
					{
						// This save marks the start of the keyword slot, so each keyword
						// alternative rewinds here.
						cursor.c.Save();
						if (!cursor.c.MoveNext())
						{
							cursor.c.Restore();
							keywordSkipped = true;
							parse = true;
						}
						else
						{
							keywordSkipped = false;
							savedKeyword = keywordToken;
							likeTried = false;
							matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._VALUE, this, default(RObjectType));
							if (matched)
							{
								MλMatched(cursor.c.Value);
								keywordToken = cursor.c.Value;
								parse = true;
							}
							else
							{
								// parse stays false, so the inner loop next tests LIKE against
								// this same token.
								MλFailed(cursor.c.Value);
							}
						}
					}
					// Each pass parses the expression pair using the current keyword choice.
					// Failure moves on to LIKE, then to no keyword, and gives up once the
					// no-keyword form has failed.
					while (true)
					{
						if (parse || resumeAfterFailure)
						{
							if (parse)
							{
								cursor.c.Save();
								fragment = cursor.c.CreateFragment();
								SqlExpr expression = Expression(in fragment);
								if (FailOps.MλIsFail(expression))
								{
									cursor.c.Rollback();
								}
								else
								{
									cursor.c.Sync();
									cursor.c.Commit();
									conditionExpr = expression;
									cursor.c.Save();
									fragment = cursor.c.CreateFragment();
									// A parenthesized value expression must directly follow the
									// condition expression for this first shape to succeed.
									SqlExpr parenthesized = base.ParenthesizedValueExpression(in fragment);
									if (FailOps.MλIsFail(parenthesized))
									{
										cursor.c.Rollback();
									}
									else
									{
										cursor.c.Sync();
										cursor.c.Commit();
										// If the parenthesized rule yields some other expression
										// type, nothing is returned here and the next keyword
										// alternative is tried.
										SqlParenthesizedExpr condition = parenthesized as SqlParenthesizedExpr;
										if (condition != null)
										{
											cursor.c.SyncParent();
											return CreateErrorStateWithParenthesizedCondition(sqlstateToken, keywordToken, conditionExpr, condition);
										}
									}
								}
							}
							resumeAfterFailure = false;
							// The no-keyword form has failed, so no keyword alternative remains;
							// this Rollback drops the keyword-slot save before the SQLSTATE retry.
							if (keywordSkipped)
							{
								cursor.c.Rollback();
								break;
							}
							cursor.c.Restore();
						}
						if (!likeTried)
						{
							likeTried = true;
							matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LIKE, this, default(RObjectType));
							if (matched)
							{
								MλMatched(cursor.c.Value);
								keywordToken = cursor.c.Value;
								parse = true;
								continue;
							}
							MλFailed(cursor.c.Value);
						}
						// Last keyword alternative: rewind to the slot start, restore the earlier
						// keyword value, and parse with no keyword.
						if (!keywordSkipped)
						{
							keywordSkipped = true;
							cursor.c.Restore();
							keywordToken = savedKeyword;
							parse = true;
							continue;
						}
						cursor.c.Rollback();
						break;
					}
				}
				// Retry the whole keyword phase with the SQLSTATE token treated as absent.
				if (!sqlstateSkipped)
				{
					cursor.c.Restore();
					sqlstateSkipped = true;
					sqlstateToken = savedSqlstate;
					tryKeyword = true;
					continue;
				}
				// Both SQLSTATE choices are exhausted, so the cursor returns to root before the
				// second shape is tried.
				cursor.c.Rollback();
				cursor.c.Reset(root);
				break;
			}

			// Second shape, reached only when the first returned nothing. For input "SQLSTATE LIKE
			// p ESCAPE e", SQLSTATE and LIKE match, p becomes pattern, ESCAPE matches, and e
			// becomes escapeExpr, giving patternParsed true.
			Token patternSqlstate = null;
			Token patternKeyword = null;
			SqlExpr pattern = null;
			Token escapeToken = null;
			SqlExpr escapeExpr = null;
			// Holds the escape fields as they were before the ESCAPE test, so a failed escape
			// clause can be undone.
			Tuple<SqlExpr, Token> escapeSnapshot = null;
			Token savedPatternKeyword = patternKeyword;
			Token savedPatternSqlstate = patternSqlstate;
			bool patternSqlstateSkipped = false;
			bool patternKeywordSkipped = false;
			bool patternLikeTried = false;
			bool patternParsed = false;
			// Set when the pattern parsed but the optional escape clause did not, meaning the
			// pattern alone should be accepted.
			bool escapeFallback = false;
			if (!s.MλAlloc(ref cursor))
			{
				escapeFallback = true;
			}
			else
			{
				root = cursor.c.RootIndex;
				cursor.c.Save();
				bool tryPatternKeyword = true;
				if (!cursor.c.MoveNext())
				{
					patternSqlstateSkipped = true;
				}
				else
				{
					savedPatternSqlstate = patternSqlstate;
					matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._SQLSTATE, this, default(RObjectType));
					if (matched)
					{
						MλMatched(cursor.c.Value);
						patternSqlstate = cursor.c.Value;
					}
					else
					{
						MλFailed(cursor.c.Value);
						tryPatternKeyword = false;
					}
				}
				while (true)
				{
					if (tryPatternKeyword)
					{
						cursor.c.Save();
						bool parse = false;
						if (!cursor.c.MoveNext())
						{
							cursor.c.Restore();
							patternKeywordSkipped = true;
							parse = true;
						}
						else
						{
							patternKeywordSkipped = false;
							savedPatternKeyword = patternKeyword;
							patternLikeTried = false;
							matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._VALUE, this, default(RObjectType));
							if (matched)
							{
								MλMatched(cursor.c.Value);
								patternKeyword = cursor.c.Value;
								parse = true;
							}
							else
							{
								MλFailed(cursor.c.Value);
							}
						}
						while (true)
						{
							if (parse)
							{
								cursor.c.Save();
								fragment = cursor.c.CreateFragment();
								SqlExpr expression = Expression(in fragment);
								if (!FailOps.MλIsFail(expression))
								{
									cursor.c.Sync();
									cursor.c.Commit();
									pattern = expression;
									cursor.c.Save();
									// A token after the pattern is only a candidate escape clause.
									// When no token follows, the pattern is accepted as complete.
									if (cursor.c.MoveNext())
									{
										escapeSnapshot = Tuple.Create(escapeExpr, escapeToken);
										matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ESCAPE, this, default(RObjectType));
										if (matched)
										{
											MλMatched(cursor.c.Value);
											escapeToken = cursor.c.Value;
											cursor.c.Save();
											fragment = cursor.c.CreateFragment();
											SqlExpr escape = Expression(in fragment);
											// An ESCAPE keyword without a valid expression after
											// it still falls back to the pattern without an
											// escape.
											if (FailOps.MλIsFail(escape))
											{
												cursor.c.Rollback();
												escapeFallback = true;
											}
											else
											{
												cursor.c.Sync();
												cursor.c.Commit();
												escapeExpr = escape;
												patternParsed = true;
											}
										}
										else
										{
											MλFailed(cursor.c.Value);
											escapeFallback = true;
										}
									}
									else
									{
										patternParsed = true;
									}
									break;
								}
								// The first Rollback discards the save made before Expression.
								// With the keyword already omitted, the second discards the
								// keyword-slot save.
								cursor.c.Rollback();
								if (patternKeywordSkipped)
								{
									cursor.c.Rollback();
									break;
								}
								cursor.c.Restore();
							}
							if (!patternLikeTried)
							{
								patternLikeTried = true;
								matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LIKE, this, default(RObjectType));
								if (matched)
								{
									MλMatched(cursor.c.Value);
									patternKeyword = cursor.c.Value;
									parse = true;
									continue;
								}
								MλFailed(cursor.c.Value);
							}
							if (!patternKeywordSkipped)
							{
								patternKeywordSkipped = true;
								cursor.c.Restore();
								patternKeyword = savedPatternKeyword;
								parse = true;
								continue;
							}
							cursor.c.Rollback();
							break;
						}
						// Stops the outer loop once a pattern is found, so the SQLSTATE-less retry
						// cannot override a successful parse.
						if (patternParsed || escapeFallback)
						{
							break;
						}
					}
					if (!patternSqlstateSkipped)
					{
						cursor.c.Restore();
						patternSqlstateSkipped = true;
						patternSqlstate = savedPatternSqlstate;
						tryPatternKeyword = true;
						continue;
					}
					cursor.c.Rollback();
					cursor.c.Reset(root);
					break;
				}
			}
			// Rewinds to the save made just after the pattern and restores the pre-ESCAPE escape
			// fields. This yields a pattern-only condition whenever the escape clause fails.
			if (escapeFallback && escapeSnapshot != null)
			{
				cursor.c.Restore();
				escapeExpr = escapeSnapshot.Item1;
				escapeToken = escapeSnapshot.Item2;
				patternParsed = true;
			}
			if (patternParsed)
			{
				cursor.c.SyncParent();
				return CreateErrorStateWithEscapeCondition(patternSqlstate, patternKeyword, pattern, escapeToken, escapeExpr);
			}
			// Neither shape matched.
			return null;
		}
		/// <summary>
		/// Parses a variable name (IDENT, or else QUOTEDIDENTIFIER) followed by one or more
		/// AttributeAccess items. A name with no accesses makes the rule fail.
		/// </summary>
		protected virtual Db2VariableAttribute VariableAttribute(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor;
			cursor = default(CursorForFragment<Token>);
			int root;
			root = 0;
			Token nameToken;
			nameToken = null;
			IList<Db2AttributeAccess> accesses;
			accesses = null;
			int count;
			count = 0;
			bool matched;
			bool quotedTried = false;
			bool nameMatched = false;
			bool restore = false;
			if (s.MλAlloc(ref cursor))
			{
				root = cursor.c.RootIndex;
				// With no token at all the rule fails immediately, before any save is made.
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(root);
					return null;
				}
				cursor.c.Save();
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._IDENT, this, default(RObjectType));
				if (matched)
				{
					MλMatched(cursor.c.Value);
					nameMatched = true;
				}
				else
				{
					MλFailed(cursor.c.Value);
				}
			}
			else
			{
				restore = true;
			}
			while (true)
			{
				if (nameMatched)
				{
					nameToken = cursor.c.Value;
					bool anyAccess = false;
					// count tracks the list length after each accepted access so SetLength can
					// trim the list to exactly the accesses parsed.
					count = accesses == null ? 0 : accesses.Count;
					while (true)
					{
						cursor.c.Save();
						Fragment<Token> fragment = cursor.c.CreateFragment();
						Db2AttributeAccess access = AttributeAccess(in fragment);
						// The first failing access ends the repetition; its partial consumption is
						// rolled back.
						if (FailOps.MλIsFail(access))
						{
							cursor.c.Rollback();
							break;
						}
						cursor.c.Sync();
						cursor.c.Commit();
						// AddBinding creates the list when accesses is still null.
						RuntimeOps.AddBinding<Db2AttributeAccess, Db2AttributeAccess>(ref accesses, access);
						anyAccess = true;
						count = accesses == null ? 0 : accesses.Count;
					}
					if (anyAccess)
					{
						RuntimeOps.SetLength<Db2AttributeAccess>(accesses, count);
						cursor.c.SyncParent();
						return CreateVariableAttribute(nameToken, accesses);
					}
					// An IDENT name without any access rewinds and retries the same token as
					// QUOTEDIDENTIFIER.
					restore = true;
				}
				if (restore)
				{
					cursor.c.Restore();
					restore = false;
				}
				if (!quotedTried)
				{
					quotedTried = true;
					matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._QUOTEDIDENTIFIER, this, default(RObjectType));
					if (matched)
					{
						MλMatched(cursor.c.Value);
						nameMatched = true;
						continue;
					}
					MλFailed(cursor.c.Value);
				}
				// Both name forms are exhausted, so the save made before the name is discarded.
				cursor.c.Rollback();
				break;
			}
			cursor.c.Reset(root);
			return null;
		}
		/// <summary>
		/// Parses one access step: a _DOUBLEDOT token followed by a name that is IDENT or, failing
		/// that, QUOTEDIDENTIFIER. The step fails when either token is missing.
		/// </summary>
		protected virtual Db2AttributeAccess AttributeAccess(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor;
			cursor = default(CursorForFragment<Token>);
			int root;
			root = 0;
			Token dotToken;
			dotToken = null;
			Token nameToken;
			nameToken = null;
			bool matched;
			bool tryQuoted = false;
			bool nameMatched = false;
			if (s.MλAlloc(ref cursor))
			{
				root = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._DOUBLEDOT, this, default(RObjectType));
					if (!matched)
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						dotToken = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							cursor.c.Save();
							matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._IDENT, this, default(RObjectType));
							if (matched)
							{
								MλMatched(cursor.c.Value);
								nameMatched = true;
							}
							else
							{
								MλFailed(cursor.c.Value);
								// The same token is retested as QUOTEDIDENTIFIER below.
								tryQuoted = true;
							}
						}
					}
				}
			}
			else
			{
				cursor.c.Restore();
				tryQuoted = true;
			}
			if (tryQuoted)
			{
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._QUOTEDIDENTIFIER, this, default(RObjectType));
				if (matched)
				{
					MλMatched(cursor.c.Value);
					nameMatched = true;
				}
				else
				{
					MλFailed(cursor.c.Value);
					// Discards the save made before the name test, and the shared Reset(root) then
					// undoes the dot.
					cursor.c.Rollback();
				}
			}
			if (nameMatched)
			{
				// The name token is taken from the current cursor value, whichever of the two
				// forms matched.
				nameToken = cursor.c.Value;
				cursor.c.SyncParent();
				return CreateAttributeAccess(dotToken, nameToken);
			}
			cursor.c.Reset(root);
			return null;
		}
		/// <summary>
		/// Ordered choice among DB2 statement information, DB2 condition information, and the
		/// inherited rule. The DB2 forms take precedence over the base grammar.
		/// </summary>
		protected override SqlDiagnosticsInformation DiagnosticsInformation(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor;
			cursor = default(CursorForFragment<Token>);
			int root;
			root = 0;
			Fragment<Token> fragment;
			if (s.MλAlloc(ref cursor))
			{
				root = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Db2StatementInformation statementInformation = StatementInformation(in fragment);
				if (FailOps.MλIsFail(statementInformation))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return statementInformation;
				}
			}
			cursor.c.Reset(root);
			if (s.MλAlloc(ref cursor))
			{
				root = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Db2ConditionInformation conditionInformation = ConditionInformation(in fragment);
				if (FailOps.MλIsFail(conditionInformation))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return conditionInformation;
				}
			}
			cursor.c.Reset(root);
			// The base rule receives the original fragment, so it starts from the same token as
			// the DB2 attempts.
			return base.DiagnosticsInformation(in s);
		}
		/// <summary>
		/// Parses "name EQ item", where item is one of DB2_RETURN_STATUS, DB2_SQL_NESTING_LEVEL or
		/// ROW_COUNT, tested in that order on the same token.
		/// </summary>
		protected virtual Db2StatementInformation StatementInformation(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor;
			cursor = default(CursorForFragment<Token>);
			int root;
			root = 0;
			SqlName name;
			name = null;
			Token equalsToken;
			equalsToken = null;
			Token itemToken;
			itemToken = null;
			bool matched;
			bool tryAlternatives = false;
			bool itemMatched = false;
			if (s.MλAlloc(ref cursor))
			{
				root = cursor.c.RootIndex;
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				SqlName parsedName = Name(in fragment);
				if (FailOps.MλIsFail(parsedName))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					name = parsedName;
					if (cursor.c.MoveNext())
					{
						matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType));
						// Without EQ, itemMatched stays false and the rule resets and fails.
						if (!matched)
						{
							MλFailed(cursor.c.Value);
						}
						else
						{
							MλMatched(cursor.c.Value);
							equalsToken = cursor.c.Value;
							if (cursor.c.MoveNext())
							{
								cursor.c.Save();
								matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DB2_RETURN_STATUS, this, default(RObjectType));
								if (matched)
								{
									MλMatched(cursor.c.Value);
									itemMatched = true;
								}
								else
								{
									MλFailed(cursor.c.Value);
									tryAlternatives = true;
								}
							}
						}
					}
				}
			}
			else
			{
				cursor.c.Restore();
				tryAlternatives = true;
			}
			// Entered only after DB2_RETURN_STATUS failed on the token following EQ; the remaining
			// two item tokens are checked against that token.
			if (tryAlternatives)
			{
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DB2_SQL_NESTING_LEVEL, this, default(RObjectType));
				if (matched)
				{
					MλMatched(cursor.c.Value);
					itemMatched = true;
				}
				else
				{
					MλFailed(cursor.c.Value);
					matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ROW_COUNT, this, default(RObjectType));
					if (matched)
					{
						MλMatched(cursor.c.Value);
						itemMatched = true;
					}
					else
					{
						MλFailed(cursor.c.Value);
						// No item token matched, so the save before the item test is discarded.
						cursor.c.Rollback();
					}
				}
			}
			if (itemMatched)
			{
				// The item token is read from the cursor value, whichever of the three
				// alternatives matched.
				itemToken = cursor.c.Value;
				cursor.c.SyncParent();
				return CreateStatementInformation(name, equalsToken, itemToken);
			}
			cursor.c.Reset(root);
			return null;
		}
	}
}
