/*
 * Parses a parenthesised SELECT expression and a PostgreSQL-style LOCK statement with its
 * lock-mode phrases, using hand-written recursive-descent methods over token fragments. Each
 * method allocates a cursor from its input fragment, steps through tokens with MoveNext, and
 * checks each token with MλIsFail and MλMatch. It reports each outcome through MλMatched or
 * MλFailed. A nested rule runs on a fragment created after Save, and the caller then either Syncs
 * and Commits the tokens that rule consumed or Rolls them back. A rule that cannot match rewinds
 * to its root index and returns null, while a successful rule calls SyncParent before building its
 * node through a Create or Generate factory.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;

using Zenletia.Parsers.Coco;

using RT = Zenletia.Matchine.Runtime;
using Zenletia.Common.Tools.Parser;
using Token = Zenletia.Parsers.Coco.Token;

namespace Miberia.Pg.Sql.Parser
{
	public partial class PgParser
	{
		/// <summary>
		/// Matches "(" SELECT query ")" with an optional ORDER BY after the closing parenthesis.
		/// The SELECT token is consumed here and handed to Select, which parses the rest of the
		/// query from the following fragment. For example, (SELECT a FROM t) ORDER BY a yields a
		/// node with orderBy set, while (SELECT a FROM t) alone yields orderBy null.
		/// </summary>
		protected override SqlSelectExpr SelectExpr(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token leftParenthesis = null;
			Token selectToken = null;
			ISqlQuery query = null;
			ISqlSetQuery setQuery = null;
			Token rightParenthesis = null;
			SqlOrderBy parsedOrderBy = null;
			SqlOrderBy orderBy = null;
			// Holds the ORDER BY value from before the optional attempt, so that value can be put
			// back if OrderBy does not match.
			SqlOrderBy savedOrderBy = orderBy;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;

				// Running out of tokens before "(" or SELECT fails the rule, and the cursor is
				// rewound so a caller can try another alternative from the same place.
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return null;
				}
				if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cursor.c.Value) || !cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
				{
					this.MλFailed(cursor.c.Value);
					cursor.c.Reset(rootIndex);
					return null;
				}
				this.MλMatched(cursor.c.Value);
				leftParenthesis = cursor.c.Value;

				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return null;
				}
				if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cursor.c.Value) || !cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SELECT, this, default(RObjectType)))
				{
					this.MλFailed(cursor.c.Value);
					cursor.c.Reset(rootIndex);
					return null;
				}
				this.MλMatched(cursor.c.Value);
				selectToken = cursor.c.Value;

				// The save point brackets the Select call. On success, Sync moves this cursor past
				// the tokens Select consumed and Commit drops the save point. On failure, Rollback
				// discards them.
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				query = Select(selectToken, ref fragment);
				if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(query))
				{
					cursor.c.Rollback();
					cursor.c.Reset(rootIndex);
					return null;
				}
				cursor.c.Sync();
				cursor.c.Commit();

				// A query that parses but is not an ISqlSetQuery still fails the whole expression,
				// so the tokens through the query are given back by the rewind.
				setQuery = query as ISqlSetQuery;
				if (setQuery == null)
				{
					cursor.c.Reset(rootIndex);
					return null;
				}

				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return null;
				}
				if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cursor.c.Value) || !cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
				{
					this.MλFailed(cursor.c.Value);
					cursor.c.Reset(rootIndex);
					return null;
				}
				this.MλMatched(cursor.c.Value);
				rightParenthesis = cursor.c.Value;

				// Two save points are taken here. The outer one brackets the whole optional ORDER
				// BY, and the inner one brackets the OrderBy call itself.
				cursor.c.Save();
				savedOrderBy = orderBy;

				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				parsedOrderBy = OrderBy(ref fragment);
				if (!RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedOrderBy))
				{
					cursor.c.Sync();
					cursor.c.Commit();
					orderBy = parsedOrderBy;
					cursor.c.SyncParent();
					return CreateSelectExpr(leftParenthesis, setQuery, rightParenthesis, orderBy);
				}
				// Dropping the inner save point here lets the Restore below return to the outer
				// one, which leaves the cursor just after ")".
				cursor.c.Rollback();
			}

			// A missing ORDER BY is not an error. The expression is still built, with orderBy
			// restored to its saved null.
			cursor.c.Restore();
			orderBy = savedOrderBy;
			cursor.c.SyncParent();
			return CreateSelectExpr(leftParenthesis, setQuery, rightParenthesis, orderBy);
		}

		/// <summary>
		/// Matches LOCK [TABLE] [ONLY] name-list [lock mode] [NOWAIT]. TABLE and ONLY are optional
		/// words that can be given back if the name list cannot be parsed after them. The lock mode
		/// and NOWAIT are optional tails whose absence leaves null in the node.
		/// </summary>
		protected virtual PgLockTable LockTableStatement(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			// Bit 8 is set when TABLE was not taken, and bit 4 is set when ONLY was not taken. The
			// backtracking below reads these bits to decide which optional word to give back next.
			uint flags = 0u;
			int rootIndex = 0;
			Token lockToken = null;
			Token tableToken = null;
			Token onlyToken = null;
			IList<SqlName> names = null;
			IList<Token> commas = null;
			PgLockMode parsedLockMode = null;
			PgLockMode lockMode = null;
			Token nowaitToken = null;
			// Each saved* local holds a value from before an optional match, so a failed attempt
			// can put it back.
			Token savedNowait = nowaitToken;
			PgLockMode savedLockMode = lockMode;
			Token savedOnly = onlyToken;
			Token savedTable = tableToken;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;

				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return null;
				}
				if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cursor.c.Value) || !cursor.c.Value.MλMatch<RObjectType>(Tokens._LOCK, this, default(RObjectType)))
				{
					this.MλFailed(cursor.c.Value);
					cursor.c.Reset(rootIndex);
					return null;
				}
				this.MλMatched(cursor.c.Value);
				lockToken = cursor.c.Value;

				// The save point before TABLE lets a mismatch restore the cursor to just after
				// LOCK, leaving the token for the name list.
				cursor.c.Save();
				if (!cursor.c.MoveNext())
				{
					flags |= 8u;
				}
				else
				{
					flags &= ~8u;
					savedTable = tableToken;
					if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cursor.c.Value) || !cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType)))
					{
						this.MλFailed(cursor.c.Value);
						cursor.c.Restore();
						flags |= 8u;
						tableToken = savedTable;
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						tableToken = cursor.c.Value;
					}
				}

				Fragment<Token> fragment;
				bool namesParsed = false;
				// The outer loop runs again only after TABLE has been given back, so ONLY and the
				// name list are then retried from just after LOCK.
				while (!namesParsed)
				{
					// ONLY gets its own save point, and the retry logic below restores to it when
					// the name list fails after ONLY.
					cursor.c.Save();
					if (!cursor.c.MoveNext())
					{
						flags |= 4u;
					}
					else
					{
						flags &= ~4u;
						savedOnly = onlyToken;
						if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cursor.c.Value) || !cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ONLY, this, default(RObjectType)))
						{
							this.MλFailed(cursor.c.Value);
							cursor.c.Restore();
							flags |= 4u;
							onlyToken = savedOnly;
						}
						else
						{
							this.MλMatched(cursor.c.Value);
							onlyToken = cursor.c.Value;
						}
					}

					// The inner loop retries the name list without ONLY when ONLY had been
					// matched.
					while (true)
					{
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						// The name list is NameWithAsterisk elements separated by commas,
						// collected into names and commas. Seq returns a nullable bool, and a null
						// result counts as failure.
						if (!RT::FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<SqlName, PgParser>(this, ref fragment, new BaseParser.SequenceElementParser<SqlName, PgParser>((PgParser parser, Fragment<Token> elementFragment) => parser.NameWithAsterisk(in elementFragment)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref names, ref commas, false, 0, int.MaxValue)))
						{
							cursor.c.Sync();
							cursor.c.Commit();
							namesParsed = true;
							break;
						}
						cursor.c.Rollback();

						// For example, if the list fails after TABLE ONLY, the first retry gives
						// back ONLY and parses the list from the ONLY token. If that also fails,
						// TABLE is given back and the outer loop starts again after LOCK.
						if ((flags & 4u) == 0u)
						{
							cursor.c.Restore();
							flags |= 4u;
							onlyToken = savedOnly;
							continue;
						}
						// This second Rollback drops the save point taken before ONLY, since ONLY
						// has already been given up.
						cursor.c.Rollback();

						if ((flags & 8u) == 0u)
						{
							cursor.c.Restore();
							flags |= 8u;
							tableToken = savedTable;
							break;
						}
						// Both optional words are already given up and the list still fails, so
						// the whole statement fails.
						cursor.c.Rollback();
						cursor.c.Reset(rootIndex);
						return null;
					}
				}

				// The lock mode is optional. On failure, the save points are unwound and lockMode
				// keeps its saved null.
				cursor.c.Save();
				savedLockMode = lockMode;

				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				parsedLockMode = LockMode(in fragment);
				if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedLockMode))
				{
					cursor.c.Rollback();
					cursor.c.Restore();
					lockMode = savedLockMode;
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					lockMode = parsedLockMode;
				}

				// NOWAIT is optional. End of input after the lock mode returns the statement
				// without it.
				cursor.c.Save();
				if (!cursor.c.MoveNext())
				{
					cursor.c.SyncParent();
					return CreateLockTable(lockToken, tableToken, onlyToken, this.ToCommaSeq<SqlName>(names, commas), lockMode, nowaitToken);
				}
				savedNowait = nowaitToken;
				if (!RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cursor.c.Value) && cursor.c.Value.MλMatch<RObjectType>(Tokens._NOWAIT, this, default(RObjectType)))
				{
					this.MλMatched(cursor.c.Value);
					nowaitToken = cursor.c.Value;
					cursor.c.SyncParent();
					return CreateLockTable(lockToken, tableToken, onlyToken, this.ToCommaSeq<SqlName>(names, commas), lockMode, nowaitToken);
				}
				// Any other token is reported as failed, and the Restore below leaves it
				// unconsumed for the caller.
				this.MλFailed(cursor.c.Value);
			}

			cursor.c.Restore();
			nowaitToken = savedNowait;
			cursor.c.SyncParent();
			return CreateLockTable(lockToken, tableToken, onlyToken, this.ToCommaSeq<SqlName>(names, commas), lockMode, nowaitToken);
		}

		/// <summary>
		/// Tries eight lock-mode forms in a fixed order and returns the first that matches, or null
		/// if none does. Each alternative allocates a fresh cursor from s, so every attempt starts
		/// at the same first token, and Reset rewinds between attempts. Longer phrases come first
		/// because bare SHARE or EXCLUSIVE would otherwise match the first word of SHARE ROW
		/// EXCLUSIVE and return, leaving ROW EXCLUSIVE unconsumed.
		/// </summary>
		protected virtual IPgLockOptions LockModeOptions(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Fragment<Token> fragment;

			PgShareRowExclusive shareRowExclusive = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				// A sub-rule's tokens are kept only on success, through Sync and Commit. On
				// failure they are rolled back and the next alternative is tried.
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				shareRowExclusive = ShareRowExclusiveMode(in fragment);
				if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(shareRowExclusive))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return shareRowExclusive;
				}
			}
			cursor.c.Reset(rootIndex);

			PgShareUpdateExclusive shareUpdateExclusive = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				shareUpdateExclusive = ShareUpdateExclusiveMode(in fragment);
				if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(shareUpdateExclusive))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return shareUpdateExclusive;
				}
			}
			cursor.c.Reset(rootIndex);

			PgAccessExclusive accessExclusive = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				accessExclusive = AccessExclusiveMode(in fragment);
				if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(accessExclusive))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return accessExclusive;
				}
			}
			cursor.c.Reset(rootIndex);

			PgAccessShare accessShare = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				accessShare = AccessShareMode(in fragment);
				if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(accessShare))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return accessShare;
				}
			}
			cursor.c.Reset(rootIndex);

			PgRowExclusive rowExclusive = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				rowExclusive = RowExclusiveMode(in fragment);
				if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(rowExclusive))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return rowExclusive;
				}
			}
			cursor.c.Reset(rootIndex);

			PgRowShare rowShare = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				rowShare = RowShareMode(in fragment);
				if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(rowShare))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return rowShare;
				}
			}
			cursor.c.Reset(rootIndex);

			// Bare EXCLUSIVE comes after every multi-word form, because the longer forms are tried
			// first.
			Token exclusiveToken = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cursor.c.Value) || !cursor.c.Value.MλMatch<RObjectType>(Tokens._EXCLUSIVE, this, default(RObjectType)))
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						exclusiveToken = cursor.c.Value;
						cursor.c.SyncParent();
						return GenerateExclusiveMode(exclusiveToken);
					}
				}
			}
			cursor.c.Reset(rootIndex);

			// Bare SHARE is tried last, after every form that begins with SHARE, including SHARE
			// ROW EXCLUSIVE and SHARE UPDATE EXCLUSIVE.
			Token shareToken = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cursor.c.Value) || !cursor.c.Value.MλMatch<RObjectType>(Tokens._SHARE, this, default(RObjectType)))
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						shareToken = cursor.c.Value;
						cursor.c.SyncParent();
						return GenerateShareMode(shareToken);
					}
				}
			}
			// No form matched, so the cursor rewinds and null tells the caller the mode is absent.
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches SHARE UPDATE and then requires EXCLUSIVE as the third word.
		/// </summary>
		protected virtual PgShareUpdateExclusive ShareUpdateExclusiveMode(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token shareToken = null;
			Token updateToken = null;
			Token nextToken = null;
			Token exclusiveToken = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cursor.c.Value) || !cursor.c.Value.MλMatch<RObjectType>(Tokens._SHARE, this, default(RObjectType)))
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						shareToken = cursor.c.Value;

						// The next token must be UPDATE. Running out of tokens here, as in a lone
						// SHARE, falls through to the rewind.
						if (cursor.c.MoveNext())
						{
							if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cursor.c.Value) || !cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._UPDATE, this, default(RObjectType)))
							{
								this.MλFailed(cursor.c.Value);
							}
							else
							{
								this.MλMatched(cursor.c.Value);
								updateToken = cursor.c.Value;

								// When the third token is not EXCLUSIVE, the method just falls
								// through to the rewind. Unlike the first two words, that token is
								// not reported through MλFailed.
								if (cursor.c.MoveNext())
								{
									nextToken = cursor.c.Value;
									if (!RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(nextToken) && nextToken.MλMatch<RObjectType>(Tokens._EXCLUSIVE, this, default(RObjectType)))
									{
										this.MλMatched(nextToken);
										exclusiveToken = nextToken;
										cursor.c.SyncParent();
										return GenerateShareUpdateExclusive(shareToken, updateToken, exclusiveToken);
									}
								}
							}
						}
					}
				}
			}
			// Any mismatch or early end rewinds all consumed tokens. For example, SHARE UPDATE
			// followed by ROW yields null with the cursor back at SHARE.
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches SHARE ROW and then requires EXCLUSIVE as the third word, in the
		/// same way as ShareUpdateExclusiveMode.
		/// </summary>
		protected virtual PgShareRowExclusive ShareRowExclusiveMode(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token shareToken = null;
			Token rowToken = null;
			Token nextToken = null;
			Token exclusiveToken = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cursor.c.Value) || !cursor.c.Value.MλMatch<RObjectType>(Tokens._SHARE, this, default(RObjectType)))
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						shareToken = cursor.c.Value;

						if (cursor.c.MoveNext())
						{
							if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cursor.c.Value) || !cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ROW, this, default(RObjectType)))
							{
								this.MλFailed(cursor.c.Value);
							}
							else
							{
								this.MλMatched(cursor.c.Value);
								rowToken = cursor.c.Value;

								// A missing third token, as in SHARE ROW at the end of input, also
								// fails and rewinds.
								if (cursor.c.MoveNext())
								{
									nextToken = cursor.c.Value;
									if (!RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(nextToken) && nextToken.MλMatch<RObjectType>(Tokens._EXCLUSIVE, this, default(RObjectType)))
									{
										this.MλMatched(nextToken);
										exclusiveToken = nextToken;
										cursor.c.SyncParent();
										return GenerateShareRowExclusive(shareToken, rowToken, exclusiveToken);
									}
								}
							}
						}
					}
				}
			}
			// Returning null with the cursor at its root lets LockModeOptions go on to the next
			// alternative from the same token.
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches the two words ROW SHARE. RowExclusiveMode also starts with ROW, but each of them
		/// rewinds on mismatch, so both can be tried from the same position.
		/// </summary>
		protected virtual PgRowShare RowShareMode(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token rowToken = null;
			Token shareToken = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cursor.c.Value) || !cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ROW, this, default(RObjectType)))
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						rowToken = cursor.c.Value;

						// The second word must be SHARE, and an end of input after ROW fails the
						// rule.
						if (cursor.c.MoveNext())
						{
							if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cursor.c.Value) || !cursor.c.Value.MλMatch<RObjectType>(Tokens._SHARE, this, default(RObjectType)))
							{
								this.MλFailed(cursor.c.Value);
							}
							else
							{
								this.MλMatched(cursor.c.Value);
								shareToken = cursor.c.Value;
								cursor.c.SyncParent();
								return GenerateRowShare(rowToken, shareToken);
							}
						}
					}
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches the two words ROW EXCLUSIVE. The mismatch and end-of-input handling is the same
		/// as in RowShareMode.
		/// </summary>
		protected virtual PgRowExclusive RowExclusiveMode(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token rowToken = null;
			Token exclusiveToken = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cursor.c.Value) || !cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ROW, this, default(RObjectType)))
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						rowToken = cursor.c.Value;

						if (cursor.c.MoveNext())
						{
							if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cursor.c.Value) || !cursor.c.Value.MλMatch<RObjectType>(Tokens._EXCLUSIVE, this, default(RObjectType)))
							{
								this.MλFailed(cursor.c.Value);
							}
							else
							{
								this.MλMatched(cursor.c.Value);
								exclusiveToken = cursor.c.Value;
								cursor.c.SyncParent();
								return GenerateRowExclusive(rowToken, exclusiveToken);
							}
						}
					}
				}
			}
			// On failure the cursor is rewound so the ROW token stays available to RowShareMode.
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches the two words ACCESS SHARE and builds the node with CreateAccessShare rather
		/// than a Generate method. ACCESS EXCLUSIVE is handled by a separate rule that
		/// LockModeOptions tries first.
		/// </summary>
		protected virtual PgAccessShare AccessShareMode(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token accessToken = null;
			Token shareToken = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cursor.c.Value) || !cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ACCESS, this, default(RObjectType)))
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						accessToken = cursor.c.Value;

						// The second word must be SHARE. Any other token, or running out of tokens
						// after ACCESS, fails the rule.
						if (cursor.c.MoveNext())
						{
							if (RT::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cursor.c.Value) || !cursor.c.Value.MλMatch<RObjectType>(Tokens._SHARE, this, default(RObjectType)))
							{
								this.MλFailed(cursor.c.Value);
							}
							else
							{
								this.MλMatched(cursor.c.Value);
								shareToken = cursor.c.Value;
								cursor.c.SyncParent();
								return CreateAccessShare(accessToken, shareToken);
							}
						}
					}
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}
	}
}
