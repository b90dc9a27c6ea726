/*
 * Extends the ANSI SQL parser with rules for a FOREIGN TABLE prefix before a parenthesised
 * subquery, the two UPDATE option forms (ELSE INSERT, or WHERE and/or ALL), and chains of JSON
 * accessors after an expression. Each rule gets a token fragment, allocates a cursor over it with
 * MλAlloc and notes its RootIndex. It then tests tokens directly or calls sub-rules on child
 * fragments made with CreateFragment. Every sub-rule call follows the same order: Save, then
 * Rollback on failure, or Sync followed by Commit on success. A successful rule calls SyncParent
 * and returns a node from a Create* factory; a failing one calls Reset(rootIndex) and returns
 * default, which callers detect with MλIsFail. Rules with optional tokens backtrack through an
 * exhausted bitmask, trying each optional token first present and then absent.
 */
namespace Miberia.T12Data.Sql.Parser
{
	using System;
	using Miberia.AnsiSql.Parser;

	public partial class TdParser: SqlParser
	{
		/// <summary>
		/// Accepts FOREIGN TABLE followed by a subquery, handing both parsed parts to
		/// CreateForeignTableSubquery; neither part is optional, so a failure in either gives
		/// default.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdForeignTableSubquery ForeignTableSubquery(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			Miberia.T12Data.Sql.Ast.TdForeignTable foreignTable;
			foreignTable = default(Miberia.T12Data.Sql.Ast.TdForeignTable);
			Miberia.AnsiSql.AST.SqlSubQuery subQuery;
			subQuery = default(Miberia.AnsiSql.AST.SqlSubQuery);
			// When MλAlloc returns false no tokens are examined and control falls through to the
			// shared failure exit.
			if (s.MλAlloc(ref cursor) == true)
			{
				// Recorded so that every failure path can Reset the cursor to where this rule
				// began.
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
				fragment = cursor.c.CreateFragment();
				foreignTable = this.ForeignTable(in fragment);
				// ForeignTable returns default on a mismatch; MλIsFail detects it, and Rollback
				// closes the Save taken above.
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Sql.Ast.TdForeignTable>(foreignTable) == true)
				{
					cursor.c.Rollback();
				}
				else
				{
					// Sync and Commit keep the tokens ForeignTable consumed, so the fresh Save and
					// fragment below make SubQuery start just after TABLE.
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					subQuery = this.SubQuery(ref fragment);
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlSubQuery>(subQuery) == true)
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						// SyncParent comes before every successful return in these rules and is
						// the last cursor call before the node is built.
						cursor.c.SyncParent();
						return CreateForeignTableSubquery(foreignTable, subQuery);
					}
				}
			}
			// Shared failure exit: reached when allocation fails or either part fails to match.
			cursor.c.Reset(rootIndex);
			return default(Miberia.T12Data.Sql.Ast.TdForeignTableSubquery);
		}
		
		/// <summary>
		/// Matches LPAR, a query expression, then RPAR, strictly in that order with no
		/// alternatives, and passes both parenthesis tokens along with the query to CreateSubQuery.
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlSubQuery SubQuery(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			Zenletia.Parsers.Coco.Token openParen;
			openParen = default(Zenletia.Parsers.Coco.Token);
			Miberia.AnsiSql.AST.ISqlQuery query;
			query = default(Miberia.AnsiSql.AST.ISqlQuery);
			Zenletia.Parsers.Coco.Token closeParen;
			closeParen = default(Zenletia.Parsers.Coco.Token);
			if (s.MλAlloc(ref cursor) == true)
			{
				rootIndex = cursor.c.RootIndex;
				// A false MoveNext means the fragment ended before any token could be tested,
				// which counts as failure.
				if (cursor.c.MoveNext() == true)
				{
					bool openMatched;
					// A null token is treated as a mismatch; the discarded read of the token
					// constant does not affect the result.
					if (cursor.c.Value is null)
					{
						_ = Miberia.AnsiSql.Parser.Tokens._LPAR;
						openMatched = false;
					}
					else
					{
						openMatched = cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
					}
					if (openMatched == false)
					{
						// Each single-token test reports its outcome through MλFailed or MλMatched
						// before the rule goes on.
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						openParen = cursor.c.Value;
						cursor.c.Save();
						Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
						fragment = cursor.c.CreateFragment();
						// The query expression is parsed on a child fragment that starts just
						// after the opening parenthesis.
						query = this.QueryExpression(ref fragment);
						if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.ISqlQuery>(query) == true)
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							// The closing parenthesis is read from this rule's own cursor after
							// the committed query, so it has to follow the query directly.
							if (cursor.c.MoveNext() == true)
							{
								bool closeMatched;
								if (cursor.c.Value is null)
								{
									_ = Miberia.AnsiSql.Parser.Tokens._RPAR;
									closeMatched = false;
								}
								else
								{
									closeMatched = cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
								}
								if (closeMatched == false)
								{
									this.MλFailed(cursor.c.Value);
								}
								else
								{
									this.MλMatched(cursor.c.Value);
									closeParen = cursor.c.Value;
									cursor.c.SyncParent();
									return CreateSubQuery(openParen, query, closeParen);
								}
							}
						}
					}
				}
			}
			cursor.c.Reset(rootIndex);
			return default(Miberia.AnsiSql.AST.SqlSubQuery);
		}
		
		/// <summary>
		/// Matches the FOREIGN token directly followed by the TABLE token; both tokens are kept for
		/// CreateForeignTable.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdForeignTable ForeignTable(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			Zenletia.Parsers.Coco.Token foreignToken;
			foreignToken = default(Zenletia.Parsers.Coco.Token);
			Zenletia.Parsers.Coco.Token tableToken;
			tableToken = default(Zenletia.Parsers.Coco.Token);
			if (s.MλAlloc(ref cursor) == true)
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext() == true)
				{
					bool foreignMatched;
					if (cursor.c.Value is null)
					{
						_ = Miberia.AnsiSql.Parser.Tokens._FOREIGN;
						foreignMatched = false;
					}
					else
					{
						foreignMatched = cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._FOREIGN, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
					}
					if (foreignMatched == false)
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						foreignToken = cursor.c.Value;
						// Reached only after FOREIGN matched; a missing or different second token
						// fails the whole rule.
						if (cursor.c.MoveNext() == true)
						{
							bool tableMatched;
							if (cursor.c.Value is null)
							{
								_ = Miberia.AnsiSql.Parser.Tokens._TABLE;
								tableMatched = false;
							}
							else
							{
								tableMatched = cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
							}
							if (tableMatched == false)
							{
								this.MλFailed(cursor.c.Value);
							}
							else
							{
								this.MλMatched(cursor.c.Value);
								tableToken = cursor.c.Value;
								cursor.c.SyncParent();
								return CreateForeignTable(foreignToken, tableToken);
							}
						}
					}
				}
			}
			cursor.c.Reset(rootIndex);
			return default(Miberia.T12Data.Sql.Ast.TdForeignTable);
		}
		
		/// <summary>
		/// Ordered choice: the ELSE INSERT form is tried first, and only if it fails is the
		/// WHERE/ALL form tried; the first success is returned unchanged.
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlUpdateOption UpdateOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			Miberia.AnsiSql.AST.SqlUpdateOption elseInsertOption;
			elseInsertOption = default(Miberia.AnsiSql.AST.SqlUpdateOption);
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
			if (s.MλAlloc(ref cursor) == true)
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				elseInsertOption = this.UpdateElseInsertOption(in fragment);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlUpdateOption>(elseInsertOption) == true)
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return elseInsertOption;
				}
			}
			// Reset to the starting index, then re-allocate from s below, so the second
			// alternative reads the same input as the first.
			cursor.c.Reset(rootIndex);
			Miberia.AnsiSql.AST.SqlUpdateOption whereOrAllOption;
			whereOrAllOption = default(Miberia.AnsiSql.AST.SqlUpdateOption);
			if (s.MλAlloc(ref cursor) == true)
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				whereOrAllOption = this.UpdateWhereOrAllOption(in fragment);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlUpdateOption>(whereOrAllOption) == true)
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return whereOrAllOption;
				}
			}
			cursor.c.Reset(rootIndex);
			return default(Miberia.AnsiSql.AST.SqlUpdateOption);
		}
		
		/// <summary>
		/// Matches ELSE followed by a complete INSERT statement parsed on a child fragment;
		/// CreateUpdateElseInsertOption receives the ELSE token and the statement.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlUpdateOption UpdateElseInsertOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			Zenletia.Parsers.Coco.Token elseToken;
			elseToken = default(Zenletia.Parsers.Coco.Token);
			Miberia.AnsiSql.AST.SqlInsertStatement insertStatement;
			insertStatement = default(Miberia.AnsiSql.AST.SqlInsertStatement);
			if (s.MλAlloc(ref cursor) == true)
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext() == true)
				{
					bool elseMatched;
					if (cursor.c.Value is null)
					{
						_ = Miberia.AnsiSql.Parser.Tokens._ELSE;
						elseMatched = false;
					}
					else
					{
						elseMatched = cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._ELSE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
					}
					if (elseMatched == false)
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						elseToken = cursor.c.Value;
						cursor.c.Save();
						Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
						fragment = cursor.c.CreateFragment();
						// The INSERT statement starts just after ELSE; if it fails, only this
						// inner Save is rolled back and the rule returns default.
						insertStatement = this.InsertStatement(ref fragment);
						if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlInsertStatement>(insertStatement) == true)
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							cursor.c.SyncParent();
							return CreateUpdateElseInsertOption(elseToken, insertStatement);
						}
					}
				}
			}
			cursor.c.Reset(rootIndex);
			return default(Miberia.AnsiSql.AST.SqlUpdateOption);
		}
		
		/// <summary>
		/// Matches an optional WHERE clause followed by an optional ALL token, but requires at
		/// least one of them. Each optional part is tried present first and then absent. For WHERE
		/// with no ALL, the ALL test fails, is undone, and the rule returns (where, null). For ALL
		/// alone, WHERE fails, is skipped, and the rule returns (null, ALL). If neither matches, it
		/// returns default.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlUpdateOption UpdateWhereOrAllOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			// Bit value 2 tracks the WHERE choice and bit value 1 the ALL choice; a set bit means
			// the skip path for that part has already been taken or no token was left.
			uint exhausted = 0u;
			int sliceStart = 0;
			int rootIndex = 0;
			Miberia.AnsiSql.AST.SqlWhereClause whereResult;
			whereResult = default(Miberia.AnsiSql.AST.SqlWhereClause);
			Miberia.AnsiSql.AST.SqlWhereClause whereClause;
			whereClause = default(Miberia.AnsiSql.AST.SqlWhereClause);
			Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token> slice;
			slice = default(Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token>);
			Zenletia.Parsers.Coco.Token allToken;
			allToken = default(Zenletia.Parsers.Coco.Token);
			// Values captured before each attempt so that backtracking can put the variable back
			// to its state before that token.
			Zenletia.Parsers.Coco.Token savedAllToken = allToken;
			Miberia.AnsiSql.AST.SqlWhereClause savedWhereClause = whereClause;
			bool backtrackAll = false;
			bool backtrackWhere = false;
			if (s.MλAlloc(ref cursor) == false)
			{
				backtrackAll = true;
			}
			else
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				// Clearing bit 2 leaves one later pass that retries with WHERE treated as absent.
				exhausted &= ~2u;
				savedWhereClause = whereClause;
				cursor.c.Save();
				Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
				fragment = cursor.c.CreateFragment();
				whereResult = this.WhereClause(ref fragment);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlWhereClause>(whereResult) == true)
				{
					cursor.c.Rollback();
					// A failed WHERE skips the ALL loop entirely and goes straight to the bit-2
					// check, which restarts without WHERE.
					backtrackWhere = true;
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					whereClause = whereResult;
				}
			}
			// Outer loop over the WHERE choice; each pass runs the inner loop over the ALL choice.
			while (true)
			{
				if (backtrackWhere == false)
				{
					// tryAll is false only when allocation failed; allFailed then starts true so
					// no result is built on that pass.
					bool tryAll = !backtrackAll;
					bool allFailed = backtrackAll;
					backtrackAll = false;
					while (true)
					{
						if (tryAll == true)
						{
							tryAll = false;
							// Slice start is one past the current index, just after the optional
							// WHERE part.
							sliceStart = cursor.c.RootIndex + 1;
							cursor.c.Save();
							if (cursor.c.MoveNext() == false)
							{
								// Running out of tokens marks ALL as exhausted without setting
								// allFailed, so a WHERE clause already matched can still be
								// returned.
								exhausted |= 1u;
							}
							else
							{
								exhausted &= ~1u;
								savedAllToken = allToken;
								bool allMatched;
								if (cursor.c.Value is null)
								{
									_ = Miberia.AnsiSql.Parser.Tokens._ALL;
									allMatched = false;
								}
								else
								{
									allMatched = cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
								}
								if (allMatched == false)
								{
									this.MλFailed(cursor.c.Value);
									// A mismatched ALL rejects this pass; the code below then
									// retries with ALL skipped.
									allFailed = true;
								}
								else
								{
									this.MλMatched(cursor.c.Value);
									allToken = cursor.c.Value;
								}
							}
						}
						if (allFailed == false)
						{
							cursor.c.CreateSlice(sliceStart, ref slice);
							// The at-least-one rule: with both parts absent the pass is rejected
							// and backtracking continues.
							if (whereClause is not null || allToken is not null)
							{
								cursor.c.SyncParent();
								return CreateUpdateWhereOrAllOption(whereClause, allToken);
							}
						}
						allFailed = false;
						// If the ALL alternative has not yet been exhausted, go back, restore
						// allToken and retry once with ALL absent.
						if ((exhausted & 1u) == 0u)
						{
							cursor.c.Restore();
							exhausted |= 1u;
							allToken = savedAllToken;
							continue;
						}
						// Both ALL choices are used up, so this Save is closed and control returns
						// to the WHERE choice.
						cursor.c.Rollback();
						break;
					}
				}
				backtrackWhere = false;
				// Retry once with WHERE treated as absent, putting whereClause back to its saved
				// null value.
				if ((exhausted & 2u) == 0u)
				{
					exhausted |= 2u;
					cursor.c.Restore();
					whereClause = savedWhereClause;
					continue;
				}
				// Every combination failed; close the outer Save and leave through the shared
				// failure exit.
				cursor.c.Rollback();
				cursor.c.Reset(rootIndex);
				return default(Miberia.AnsiSql.AST.SqlUpdateOption);
			}
		}
		
		/// <summary>
		/// Parses one or more JSON accessors after the already parsed expression left and wraps
		/// them with it via CreateJsonEntityReference; zero accessors means failure and default.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlExpr JsonEntityReference(Miberia.AnsiSql.AST.SqlExpr left, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint bound = 0u;
			int rootIndex = 0;
			Miberia.T12Data.Sql.Ast.TdJsonAccess access;
			access = default(Miberia.T12Data.Sql.Ast.TdJsonAccess);
			System.Collections.Generic.IList<Miberia.T12Data.Sql.Ast.TdJsonAccess> accesses;
			accesses = default(System.Collections.Generic.IList<Miberia.T12Data.Sql.Ast.TdJsonAccess>);
			int count = 0;
			if (s.MλAlloc(ref cursor) == true)
			{
				rootIndex = cursor.c.RootIndex;
				// Bit value 1 becomes set once at least one accessor has been collected.
				bound &= ~1u;
				count = (accesses == null ? 0 : accesses.Count);
				// Greedy loop: keeps parsing accessors until one fails, and never backtracks into
				// those already accepted.
				while (true)
				{
					cursor.c.Save();
					Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
					fragment = cursor.c.CreateFragment();
					access = this.JsonAccess(in fragment);
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Sql.Ast.TdJsonAccess>(access) == true)
					{
						// The failed attempt is rolled back and ends the loop; earlier accessors
						// stay committed.
						cursor.c.Rollback();
						break;
					}
					cursor.c.Sync();
					cursor.c.Commit();
					// AddBinding appends to accesses; accesses starts as default, so its count is
					// read with a null guard.
					Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.T12Data.Sql.Ast.TdJsonAccess, Miberia.T12Data.Sql.Ast.TdJsonAccess>(ref accesses, access);
					bound |= 1u;
					count = (accesses == null ? 0 : accesses.Count);
				}
				// With no accessor bound, this falls through to Reset and default.
				if ((bound & 1u) != 0u)
				{
					// Sets the list length to count, the size recorded right after the last
					// accessor was added.
					Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.T12Data.Sql.Ast.TdJsonAccess>(accesses, count);
					cursor.c.SyncParent();
					return CreateJsonEntityReference(left, accesses);
				}
			}
			cursor.c.Reset(rootIndex);
			return default(Miberia.AnsiSql.AST.SqlExpr);
		}
		
		/// <summary>
		/// Ordered choice among member access, wildcard access and array access, tried in that
		/// order; the first success is returned, and each retry starts from a Reset cursor
		/// re-allocated from s.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdJsonAccess JsonAccess(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			Miberia.T12Data.Sql.Ast.TdJsonAccess memberAccess;
			memberAccess = default(Miberia.T12Data.Sql.Ast.TdJsonAccess);
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
			if (s.MλAlloc(ref cursor) == true)
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				memberAccess = this.JsonObjectMemberAccess(in fragment);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Sql.Ast.TdJsonAccess>(memberAccess) == true)
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return memberAccess;
				}
			}
			// Member access failed; Reset before trying the wildcard form on the same input.
			cursor.c.Reset(rootIndex);
			Miberia.T12Data.Sql.Ast.TdJsonAccess wildcardAccess;
			wildcardAccess = default(Miberia.T12Data.Sql.Ast.TdJsonAccess);
			if (s.MλAlloc(ref cursor) == true)
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				wildcardAccess = this.JsonWildcardAccess(in fragment);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Sql.Ast.TdJsonAccess>(wildcardAccess) == true)
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return wildcardAccess;
				}
			}
			// Wildcard access failed; Reset before the last alternative, array access.
			cursor.c.Reset(rootIndex);
			Miberia.T12Data.Sql.Ast.TdJsonAccess arrayAccess;
			arrayAccess = default(Miberia.T12Data.Sql.Ast.TdJsonAccess);
			if (s.MλAlloc(ref cursor) == true)
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				arrayAccess = this.JsonArrayAccess(in fragment);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Sql.Ast.TdJsonAccess>(arrayAccess) == true)
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return arrayAccess;
				}
			}
			cursor.c.Reset(rootIndex);
			return default(Miberia.T12Data.Sql.Ast.TdJsonAccess);
		}
		
		/// <summary>
		/// Matches an optional DOT, an optional DOUBLEDOT and then an identifier, requiring at
		/// least one of the two dot tokens. For DOT IDENT, DOUBLEDOT is tried on IDENT and fails,
		/// is skipped, and the identifier matches. For DOUBLEDOT IDENT, DOT fails, is skipped, and
		/// DOUBLEDOT then IDENT match.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdJsonAccess JsonObjectMemberAccess(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint exhausted = 0u;
			int sliceStart = 0;
			int rootIndex = 0;
			Zenletia.Parsers.Coco.Token dot;
			dot = default(Zenletia.Parsers.Coco.Token);
			Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token> slice;
			slice = default(Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token>);
			Zenletia.Parsers.Coco.Token doubleDot;
			doubleDot = default(Zenletia.Parsers.Coco.Token);
			Zenletia.Parsers.Coco.Token identifier;
			identifier = default(Zenletia.Parsers.Coco.Token);
			Zenletia.Parsers.Coco.Token savedDoubleDot = doubleDot;
			Zenletia.Parsers.Coco.Token savedDot = dot;
			bool backtrackDoubleDot = false;
			bool backtrackDot = false;
			// When allocation fails, the DOUBLEDOT attempt is marked failed so the loops below
			// only unwind to the failure exit.
			if (s.MλAlloc(ref cursor) == false)
			{
				backtrackDoubleDot = true;
			}
			else
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				if (cursor.c.MoveNext() == false)
				{
					// No token left for DOT: bit value 2 is set, so there will be no later retry
					// without DOT.
					exhausted |= 2u;
				}
				else
				{
					exhausted &= ~2u;
					savedDot = dot;
					bool dotMatched;
					if (cursor.c.Value is null)
					{
						_ = Miberia.AnsiSql.Parser.Tokens._DOT;
						dotMatched = false;
					}
					else
					{
						dotMatched = cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._DOT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
					}
					if (dotMatched == false)
					{
						this.MλFailed(cursor.c.Value);
						// A mismatched DOT skips the inner loop and goes to the bit-2 check, which
						// restarts with DOT absent.
						backtrackDot = true;
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						dot = cursor.c.Value;
					}
				}
			}
			// Outer loop over the DOT choice; the inner loop covers the DOUBLEDOT choice.
			while (true)
			{
				if (backtrackDot == false)
				{
					bool tryDoubleDot = !backtrackDoubleDot;
					bool doubleDotFailed = backtrackDoubleDot;
					backtrackDoubleDot = false;
					while (true)
					{
						if (tryDoubleDot == true)
						{
							tryDoubleDot = false;
							sliceStart = cursor.c.RootIndex + 1;
							cursor.c.Save();
							if (cursor.c.MoveNext() == false)
							{
								exhausted |= 1u;
							}
							else
							{
								exhausted &= ~1u;
								savedDoubleDot = doubleDot;
								bool doubleDotMatched;
								if (cursor.c.Value is null)
								{
									_ = Miberia.AnsiSql.Parser.Tokens._DOUBLEDOT;
									doubleDotMatched = false;
								}
								else
								{
									doubleDotMatched = cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._DOUBLEDOT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
								}
								if (doubleDotMatched == false)
								{
									this.MλFailed(cursor.c.Value);
									doubleDotFailed = true;
								}
								else
								{
									this.MλMatched(cursor.c.Value);
									doubleDot = cursor.c.Value;
								}
							}
						}
						if (doubleDotFailed == false)
						{
							cursor.c.CreateSlice(sliceStart, ref slice);
							// The identifier is read only when at least one dot token was taken;
							// otherwise this pass is rejected.
							if ((dot is not null || doubleDot is not null) && cursor.c.MoveNext() == true)
							{
								bool identMatched;
								if (cursor.c.Value is null)
								{
									_ = Miberia.AnsiSql.Parser.Tokens._IDENT;
									identMatched = false;
								}
								else
								{
									identMatched = cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._IDENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
								}
								if (identMatched == false)
								{
									// An identifier mismatch is not final: the loops go on to try
									// the same input with DOUBLEDOT, and then DOT, skipped.
									this.MλFailed(cursor.c.Value);
								}
								else
								{
									this.MλMatched(cursor.c.Value);
									identifier = cursor.c.Value;
									cursor.c.SyncParent();
									return CreateJsonObjectMemberAccess(dot, doubleDot, identifier);
								}
							}
						}
						doubleDotFailed = false;
						// Retry once with DOUBLEDOT absent, putting doubleDot back to its saved
						// value.
						if ((exhausted & 1u) == 0u)
						{
							cursor.c.Restore();
							exhausted |= 1u;
							doubleDot = savedDoubleDot;
							continue;
						}
						cursor.c.Rollback();
						break;
					}
				}
				backtrackDot = false;
				// Retry once with DOT absent, putting dot back to its saved value.
				if ((exhausted & 2u) == 0u)
				{
					cursor.c.Restore();
					exhausted |= 2u;
					dot = savedDot;
					continue;
				}
				// All dot combinations failed to lead to an identifier; close the Save and return
				// default.
				cursor.c.Rollback();
				cursor.c.Reset(rootIndex);
				return default(Miberia.T12Data.Sql.Ast.TdJsonAccess);
			}
		}
		
		/// <summary>
		/// Same backtracking structure as JsonObjectMemberAccess, except the final token must be
		/// TIMES rather than an identifier; at least one of DOT or DOUBLEDOT must come before it,
		/// and all three tokens go to CreateJsonWildcardAccess.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdJsonAccess JsonWildcardAccess(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint exhausted = 0u;
			int sliceStart = 0;
			int rootIndex = 0;
			Zenletia.Parsers.Coco.Token dot;
			dot = default(Zenletia.Parsers.Coco.Token);
			Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token> slice;
			slice = default(Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token>);
			Zenletia.Parsers.Coco.Token doubleDot;
			doubleDot = default(Zenletia.Parsers.Coco.Token);
			Zenletia.Parsers.Coco.Token wildcard;
			wildcard = default(Zenletia.Parsers.Coco.Token);
			Zenletia.Parsers.Coco.Token savedDoubleDot = doubleDot;
			Zenletia.Parsers.Coco.Token savedDot = dot;
			bool backtrackDoubleDot = false;
			bool backtrackDot = false;
			if (s.MλAlloc(ref cursor) == false)
			{
				backtrackDoubleDot = true;
			}
			else
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				if (cursor.c.MoveNext() == false)
				{
					exhausted |= 2u;
				}
				else
				{
					exhausted &= ~2u;
					savedDot = dot;
					bool dotMatched;
					if (cursor.c.Value is null)
					{
						_ = Miberia.AnsiSql.Parser.Tokens._DOT;
						dotMatched = false;
					}
					else
					{
						dotMatched = cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._DOT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
					}
					if (dotMatched == false)
					{
						this.MλFailed(cursor.c.Value);
						backtrackDot = true;
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						dot = cursor.c.Value;
					}
				}
			}
			while (true)
			{
				if (backtrackDot == false)
				{
					bool tryDoubleDot = !backtrackDoubleDot;
					bool doubleDotFailed = backtrackDoubleDot;
					backtrackDoubleDot = false;
					while (true)
					{
						if (tryDoubleDot == true)
						{
							tryDoubleDot = false;
							sliceStart = cursor.c.RootIndex + 1;
							cursor.c.Save();
							if (cursor.c.MoveNext() == false)
							{
								exhausted |= 1u;
							}
							else
							{
								exhausted &= ~1u;
								savedDoubleDot = doubleDot;
								bool doubleDotMatched;
								if (cursor.c.Value is null)
								{
									_ = Miberia.AnsiSql.Parser.Tokens._DOUBLEDOT;
									doubleDotMatched = false;
								}
								else
								{
									doubleDotMatched = cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._DOUBLEDOT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
								}
								if (doubleDotMatched == false)
								{
									this.MλFailed(cursor.c.Value);
									doubleDotFailed = true;
								}
								else
								{
									this.MλMatched(cursor.c.Value);
									doubleDot = cursor.c.Value;
								}
							}
						}
						if (doubleDotFailed == false)
						{
							cursor.c.CreateSlice(sliceStart, ref slice);
							// TIMES is tested only after at least one dot token; with neither
							// present the pass is rejected.
							if ((dot is not null || doubleDot is not null) && cursor.c.MoveNext() == true)
							{
								bool timesMatched;
								if (cursor.c.Value is null)
								{
									_ = Miberia.AnsiSql.Parser.Tokens._TIMES;
									timesMatched = false;
								}
								else
								{
									timesMatched = cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._TIMES, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
								}
								if (timesMatched == false)
								{
									// A TIMES mismatch leads to retries with the optional dot
									// tokens skipped before the rule gives up.
									this.MλFailed(cursor.c.Value);
								}
								else
								{
									this.MλMatched(cursor.c.Value);
									wildcard = cursor.c.Value;
									cursor.c.SyncParent();
									return CreateJsonWildcardAccess(dot, doubleDot, wildcard);
								}
							}
						}
						doubleDotFailed = false;
						if ((exhausted & 1u) == 0u)
						{
							cursor.c.Restore();
							exhausted |= 1u;
							doubleDot = savedDoubleDot;
							continue;
						}
						cursor.c.Rollback();
						break;
					}
				}
				backtrackDot = false;
				if ((exhausted & 2u) == 0u)
				{
					cursor.c.Restore();
					exhausted |= 2u;
					dot = savedDot;
					continue;
				}
				cursor.c.Rollback();
				cursor.c.Reset(rootIndex);
				return default(Miberia.T12Data.Sql.Ast.TdJsonAccess);
			}
		}
		
		/// <summary>
		/// Matches an optional DOUBLEDOT followed by a required array step parsed on a child
		/// fragment; doubleDot is null in the result when it was skipped.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdJsonAccess JsonArrayAccess(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint exhausted = 0u;
			int rootIndex = 0;
			Zenletia.Parsers.Coco.Token doubleDot;
			doubleDot = default(Zenletia.Parsers.Coco.Token);
			Miberia.T12Data.Sql.Ast.TdJsonArrayStep arrayStep;
			arrayStep = default(Miberia.T12Data.Sql.Ast.TdJsonArrayStep);
			Zenletia.Parsers.Coco.Token savedDoubleDot = doubleDot;
			bool backtrack = false;
			if (s.MλAlloc(ref cursor) == false)
			{
				backtrack = true;
			}
			else
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				if (cursor.c.MoveNext() == false)
				{
					// No token left: bit value 1 is set, so no retry without DOUBLEDOT follows,
					// and the array step is tried from here.
					exhausted |= 1u;
				}
				else
				{
					exhausted &= ~1u;
					savedDoubleDot = doubleDot;
					bool doubleDotMatched;
					if (cursor.c.Value is null)
					{
						_ = Miberia.AnsiSql.Parser.Tokens._DOUBLEDOT;
						doubleDotMatched = false;
					}
					else
					{
						doubleDotMatched = cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._DOUBLEDOT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
					}
					if (doubleDotMatched == false)
					{
						this.MλFailed(cursor.c.Value);
						// A mismatched DOUBLEDOT skips the first array-step attempt and goes
						// straight to the retry with DOUBLEDOT absent.
						backtrack = true;
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						doubleDot = cursor.c.Value;
					}
				}
			}
			while (true)
			{
				if (backtrack == false)
				{
					cursor.c.Save();
					Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
					fragment = cursor.c.CreateFragment();
					// The array step is parsed just after DOUBLEDOT, or from the start on the
					// retry without it.
					arrayStep = this.JsonArrayStep(in fragment);
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Sql.Ast.TdJsonArrayStep>(arrayStep) == true)
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						cursor.c.SyncParent();
						return CreateJsonArrayAccess(doubleDot, arrayStep);
					}
				}
				backtrack = false;
				// The array step failed after DOUBLEDOT, so it is tried once more from the saved
				// point with doubleDot put back.
				if ((exhausted & 1u) == 0u)
				{
					cursor.c.Restore();
					exhausted |= 1u;
					doubleDot = savedDoubleDot;
					continue;
				}
				// Both choices failed; close the Save, Reset to the start and return default.
				cursor.c.Rollback();
				cursor.c.Reset(rootIndex);
				return default(Miberia.T12Data.Sql.Ast.TdJsonAccess);
			}
		}
	}
}
