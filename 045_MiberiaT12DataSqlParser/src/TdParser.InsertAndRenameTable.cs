/*
 * Parses several statement forms from a token fragment by backtracking: each method opens a cursor
 * on its fragment with MλAlloc, tries its alternatives in a fixed order and returns the first one
 * that succeeds. Each alternative calls Save and passes a sub-fragment from CreateFragment to a
 * sub-rule, then checks the result with MλIsFail. On success it runs Sync, Commit and SyncParent
 * before returning the node. On failure it runs Rollback, then Reset(rootIndex) before the next
 * alternative. Keyword tests report their token through MλMatched or MλFailed, and a keyword-led
 * alternative passes its matched token to the sub-rule.
 */
#nullable disable
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser
{
	public partial class TdParser : SqlParser
	{
		/// <summary>
		/// Tries eight statement kinds in order: merge, insert, DELETE, create view, SELECT,
		/// update, transaction and DROP. The first that parses is returned, so merge is tried
		/// before insert and a SELECT is tried only after the create-view form fails. If all eight
		/// fail, the method returns null.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.ISqlStatement ValidQueriesForLocking(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment;
			cursorForFragment = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;

			// Each alternative opens a fresh cursor on s, so it is skipped entirely when MλAlloc
			// does not succeed.
			if (s.MλAlloc(ref cursorForFragment))
			{
				rootIndex = cursorForFragment.c.RootIndex;
				cursorForFragment.c.Save();
				fragment = cursorForFragment.c.CreateFragment();
				Miberia.T12Data.Sql.Ast.TdMergeStatement mergeStatement = MergeStatement(in fragment);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Sql.Ast.TdMergeStatement>(mergeStatement))
				{
					cursorForFragment.c.Rollback();
				}
				else
				{
					cursorForFragment.c.Sync();
					cursorForFragment.c.Commit();
					cursorForFragment.c.SyncParent();
					return mergeStatement;
				}
			}
			// Resetting to the root index discards whatever the failed alternative consumed, so
			// the next alternative starts from the same token.
			cursorForFragment.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursorForFragment))
			{
				rootIndex = cursorForFragment.c.RootIndex;
				cursorForFragment.c.Save();
				fragment = cursorForFragment.c.CreateFragment();
				Miberia.AnsiSql.AST.SqlInsertStatement insertStatement = InsertStatement(ref fragment);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlInsertStatement>(insertStatement))
				{
					cursorForFragment.c.Rollback();
				}
				else
				{
					cursorForFragment.c.Sync();
					cursorForFragment.c.Commit();
					cursorForFragment.c.SyncParent();
					return insertStatement;
				}
			}
			cursorForFragment.c.Reset(rootIndex);

			// The DELETE alternative reads one token itself and hands it to Delete, which parses
			// the rest of the statement from the following fragment.
			if (s.MλAlloc(ref cursorForFragment))
			{
				rootIndex = cursorForFragment.c.RootIndex;
				if (cursorForFragment.c.MoveNext())
				{
					// A null token counts as a mismatch, so the end of input simply fails this
					// alternative.
					bool matchRes = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DELETE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
					if (!matchRes)
					{
						MλFailed(cursorForFragment.c.Value);
					}
					else
					{
						MλMatched(cursorForFragment.c.Value);
						Zenletia.Parsers.Coco.Token deleteToken = cursorForFragment.c.Value;
						cursorForFragment.c.Save();
						fragment = cursorForFragment.c.CreateFragment();
						// If Delete fails, only the sub-fragment is rolled back here; the DELETE
						// token is dropped by the Reset that follows.
						Miberia.AnsiSql.AST.ISqlDml delete = Delete(deleteToken, ref fragment);
						if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.ISqlDml>(delete))
						{
							cursorForFragment.c.Rollback();
						}
						else
						{
							cursorForFragment.c.Sync();
							cursorForFragment.c.Commit();
							cursorForFragment.c.SyncParent();
							return delete;
						}
					}
				}
			}
			cursorForFragment.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursorForFragment))
			{
				rootIndex = cursorForFragment.c.RootIndex;
				cursorForFragment.c.Save();
				fragment = cursorForFragment.c.CreateFragment();
				// CreateView receives true as its second argument in this context.
				Miberia.AnsiSql.AST.SqlCreateView createView = CreateView(ref fragment, true);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlCreateView>(createView))
				{
					cursorForFragment.c.Rollback();
				}
				else
				{
					cursorForFragment.c.Sync();
					cursorForFragment.c.Commit();
					cursorForFragment.c.SyncParent();
					return createView;
				}
			}
			cursorForFragment.c.Reset(rootIndex);

			// SELECT follows the same keyword-then-sub-rule shape as DELETE, with an extra
			// optional step after a successful query.
			if (s.MλAlloc(ref cursorForFragment))
			{
				rootIndex = cursorForFragment.c.RootIndex;
				if (cursorForFragment.c.MoveNext())
				{
					bool matchRes2 = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SELECT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
					if (!matchRes2)
					{
						MλFailed(cursorForFragment.c.Value);
					}
					else
					{
						MλMatched(cursorForFragment.c.Value);
						Zenletia.Parsers.Coco.Token selectToken = cursorForFragment.c.Value;
						cursorForFragment.c.Save();
						fragment = cursorForFragment.c.CreateFragment();
						Miberia.AnsiSql.AST.ISqlQuery select = Select(selectToken, ref fragment);
						if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.ISqlQuery>(select))
						{
							cursorForFragment.c.Rollback();
						}
						else
						{
							cursorForFragment.c.Sync();
							cursorForFragment.c.Commit();
							// When Select yields a SqlSetQuery, a set-operator tail after it is
							// tried. Otherwise, or if the tail fails, the plain query is returned.
							if (select is Miberia.AnsiSql.AST.SqlSetQuery sqlSetQuery)
							{
								cursorForFragment.c.Save();
								fragment = cursorForFragment.c.CreateFragment();
								Miberia.AnsiSql.AST.ISqlSetQuery setQuery = SetOperatorQueryExpression(sqlSetQuery, ref fragment);
								if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.ISqlSetQuery>(setQuery))
								{
									cursorForFragment.c.Rollback();
								}
								else
								{
									cursorForFragment.c.Sync();
									cursorForFragment.c.Commit();
									cursorForFragment.c.SyncParent();
									return setQuery;
								}
							}
							// The query has already been committed above, so a failed set-operator
							// tail only rolls back the tail and still returns the plain query.
							cursorForFragment.c.SyncParent();
							return select;
						}
					}
				}
			}
			cursorForFragment.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursorForFragment))
			{
				rootIndex = cursorForFragment.c.RootIndex;
				cursorForFragment.c.Save();
				fragment = cursorForFragment.c.CreateFragment();
				Miberia.AnsiSql.AST.ISqlDml updateStatement = UpdateStatement(ref fragment);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.ISqlDml>(updateStatement))
				{
					cursorForFragment.c.Rollback();
				}
				else
				{
					cursorForFragment.c.Sync();
					cursorForFragment.c.Commit();
					cursorForFragment.c.SyncParent();
					return updateStatement;
				}
			}
			cursorForFragment.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursorForFragment))
			{
				rootIndex = cursorForFragment.c.RootIndex;
				cursorForFragment.c.Save();
				fragment = cursorForFragment.c.CreateFragment();
				Miberia.AnsiSql.AST.SqlTransaction transaction = Transaction(ref fragment);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlTransaction>(transaction))
				{
					cursorForFragment.c.Rollback();
				}
				else
				{
					cursorForFragment.c.Sync();
					cursorForFragment.c.Commit();
					cursorForFragment.c.SyncParent();
					return transaction;
				}
			}
			cursorForFragment.c.Reset(rootIndex);

			// DROP is the last alternative; its token is passed to DropTableStatement, so only a
			// DROP that the table form accepts succeeds here.
			if (s.MλAlloc(ref cursorForFragment))
			{
				rootIndex = cursorForFragment.c.RootIndex;
				if (cursorForFragment.c.MoveNext())
				{
					bool matchRes3 = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DROP, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
					if (!matchRes3)
					{
						MλFailed(cursorForFragment.c.Value);
					}
					else
					{
						MλMatched(cursorForFragment.c.Value);
						Zenletia.Parsers.Coco.Token drop = cursorForFragment.c.Value;
						cursorForFragment.c.Save();
						fragment = cursorForFragment.c.CreateFragment();
						Miberia.AnsiSql.AST.SqlDropTableStatement dropTableStatement = DropTableStatement(drop, ref fragment);
						if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlDropTableStatement>(dropTableStatement))
						{
							cursorForFragment.c.Rollback();
						}
						else
						{
							cursorForFragment.c.Sync();
							cursorForFragment.c.Commit();
							cursorForFragment.c.SyncParent();
							return dropTableStatement;
						}
					}
				}
			}
			cursorForFragment.c.Reset(rootIndex);
			// Null is the only result when no alternative matched.
			return null;
		}

		/// <summary>
		/// Parses an insert as a required start, an optional isolated-loading clause and a required
		/// body. A second attempt drops the clause, and a recovery step runs if both attempts fail.
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlInsertStatement InsertStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment;
			cursorForFragment = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			Miberia.AnsiSql.AST.SqlInsertStatementStart insertStatementStart = null;
			Miberia.T12Data.Sql.Ast.TdWithIsolatedLoading withIsolatedLoading = null;
			// Captures the initial null, so a retry can clear any clause that was parsed in the
			// first attempt.
			Miberia.T12Data.Sql.Ast.TdWithIsolatedLoading savedWithIsolatedLoading = withIsolatedLoading;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
			// Set only when the start fails, which skips the body attempts and goes straight to
			// recovery.
			bool startFailed = false;
			bool withIsolatedLoadingMatched = false;

			if (s.MλAlloc(ref cursorForFragment))
			{
				rootIndex = cursorForFragment.c.RootIndex;
				cursorForFragment.c.Save();
				fragment = cursorForFragment.c.CreateFragment();
				Miberia.AnsiSql.AST.SqlInsertStatementStart start = InsertStatementStart(ref fragment);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlInsertStatementStart>(start))
				{
					cursorForFragment.c.Rollback();
					startFailed = true;
				}
				else
				{
					cursorForFragment.c.Sync();
					cursorForFragment.c.Commit();
					insertStatementStart = start;
					// Two saves are taken: the outer one marks the position just after the start,
					// and the inner one guards the optional clause.
					cursorForFragment.c.Save();
					cursorForFragment.c.Save();
					fragment = cursorForFragment.c.CreateFragment();
					// When the clause fails, only the inner save is rolled back and the cursor
					// stays just after the start.
					Miberia.T12Data.Sql.Ast.TdWithIsolatedLoading loading = WithIsolatedLoading(in fragment);
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Sql.Ast.TdWithIsolatedLoading>(loading))
					{
						cursorForFragment.c.Rollback();
					}
					else
					{
						cursorForFragment.c.Sync();
						cursorForFragment.c.Commit();
						withIsolatedLoading = loading;
						withIsolatedLoadingMatched = true;
					}
				}
			}

			if (!startFailed)
			{
				// With a matched clause, attempt 0 parses the body after it and attempt 1 retries
				// without it. With no clause, only attempt 1 runs. Example: the start and clause
				// both match but the body fails, so attempt 1 restores to just after the start,
				// sets the clause to null and parses the body again.
				for (int attempt = withIsolatedLoadingMatched ? 0 : 1; attempt < 2; attempt++)
				{
					if (attempt == 1)
					{
						// Restore returns to the outer save taken right after the start, which
						// undoes any tokens the clause consumed.
						cursorForFragment.c.Restore();
						withIsolatedLoading = savedWithIsolatedLoading;
					}
					cursorForFragment.c.Save();
					fragment = cursorForFragment.c.CreateFragment();
					Miberia.AnsiSql.AST.SqlInsertStatementBody insertStatementBody = InsertStatementBody(ref fragment);
					if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlInsertStatementBody>(insertStatementBody))
					{
						cursorForFragment.c.Sync();
						cursorForFragment.c.Commit();
						cursorForFragment.c.SyncParent();
						return CreateInsertStatement(insertStatementStart, withIsolatedLoading, insertStatementBody);
					}
					cursorForFragment.c.Rollback();
				}
				// Discards the outer save once both body attempts have failed.
				cursorForFragment.c.Rollback();
			}

			cursorForFragment.c.Reset(rootIndex);
			// Recovery re-reads the whole input fragment s with TdInsertRecovery and builds the
			// node through the statement factory. A result that MλIsFail accepts becomes null.
			Miberia.AnsiSql.AST.SqlInsertStatement node = base.TryRecover<Miberia.AnsiSql.AST.SqlInsertStatement>(in s, TdInsertRecovery, Miberia.AnsiSql.AST.SqlInsertStatement.Factory);
			if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlInsertStatement>(node))
			{
				return node;
			}
			return null;
		}

		/// <summary>
		/// Dispatches on what follows an already-matched token, trying table, trigger, view and
		/// macro in that order. The same token is forwarded to each sub-rule, and null is returned
		/// when none of them succeeds.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.ISqlTopLevelStatement Rename(Zenletia.Parsers.Coco.Token rename, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment;
			cursorForFragment = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;

			if (s.MλAlloc(ref cursorForFragment))
			{
				rootIndex = cursorForFragment.c.RootIndex;
				cursorForFragment.c.Save();
				fragment = cursorForFragment.c.CreateFragment();
				// Table is tried first, so any input RenameTable accepts never reaches the
				// trigger, view or macro rules.
				Miberia.T12Data.Sql.Ast.TdRenameTable renameTable = RenameTable(rename, in fragment);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Sql.Ast.TdRenameTable>(renameTable))
				{
					cursorForFragment.c.Rollback();
				}
				else
				{
					cursorForFragment.c.Sync();
					cursorForFragment.c.Commit();
					cursorForFragment.c.SyncParent();
					return renameTable;
				}
			}
			cursorForFragment.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursorForFragment))
			{
				rootIndex = cursorForFragment.c.RootIndex;
				cursorForFragment.c.Save();
				fragment = cursorForFragment.c.CreateFragment();
				Miberia.AnsiSql.AST.ISqlTopLevelStatement renameTrigger = RenameTrigger(rename, in fragment);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.ISqlTopLevelStatement>(renameTrigger))
				{
					cursorForFragment.c.Rollback();
				}
				else
				{
					cursorForFragment.c.Sync();
					cursorForFragment.c.Commit();
					cursorForFragment.c.SyncParent();
					return renameTrigger;
				}
			}
			cursorForFragment.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursorForFragment))
			{
				rootIndex = cursorForFragment.c.RootIndex;
				cursorForFragment.c.Save();
				fragment = cursorForFragment.c.CreateFragment();
				Miberia.AnsiSql.AST.ISqlTopLevelStatement renameView = RenameView(rename, in fragment);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.ISqlTopLevelStatement>(renameView))
				{
					cursorForFragment.c.Rollback();
				}
				else
				{
					cursorForFragment.c.Sync();
					cursorForFragment.c.Commit();
					cursorForFragment.c.SyncParent();
					return renameView;
				}
			}
			cursorForFragment.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursorForFragment))
			{
				rootIndex = cursorForFragment.c.RootIndex;
				cursorForFragment.c.Save();
				fragment = cursorForFragment.c.CreateFragment();
				Miberia.T12Data.Sql.Ast.TdRenameMacro renameMacro = RenameMacro(rename, in fragment);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Sql.Ast.TdRenameMacro>(renameMacro))
				{
					cursorForFragment.c.Rollback();
				}
				else
				{
					cursorForFragment.c.Sync();
					cursorForFragment.c.Commit();
					cursorForFragment.c.SyncParent();
					return renameMacro;
				}
			}
			cursorForFragment.c.Reset(rootIndex);
			// Reached only after all four forms have failed and the cursor has been reset.
			return null;
		}

		/// <summary>
		/// First applies a guard against four words, then parses an optional keyword, a name and an
		/// optional column list. Example: for an AS token, then x, then a parenthesised list, the
		/// keyword is AS, the name is x and the list is filled. For a lone x, the keyword is null
		/// and the list is null.
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlAsClause AsClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment;
			cursorForFragment = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			bool checkKeywords = false;
			bool checkLeft = false;

			if (!s.MλAlloc(ref cursorForFragment))
			{
				cursorForFragment.c.Restore();
				checkKeywords = true;
			}
			else
			{
				rootIndex = cursorForFragment.c.RootIndex;
				if (cursorForFragment.c.MoveNext())
				{
					cursorForFragment.c.Save();
					checkKeywords = true;
					checkLeft = true;
				}
			}

			// If the next token is LEFT, RIGHT, SAMPLE or PARTITION, it is not taken as an alias
			// and the method returns null without consuming anything further.
			if (checkKeywords)
			{
				bool keywordMatched = false;
				if (checkLeft)
				{
					bool matchRes = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LEFT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
					if (matchRes)
					{
						MλMatched(cursorForFragment.c.Value);
						keywordMatched = true;
					}
					else
					{
						MλFailed(cursorForFragment.c.Value);
					}
				}
				if (!keywordMatched)
				{
					bool matchRes2 = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RIGHT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
					if (matchRes2)
					{
						MλMatched(cursorForFragment.c.Value);
						keywordMatched = true;
					}
					else
					{
						MλFailed(cursorForFragment.c.Value);
					}
				}
				if (!keywordMatched)
				{
					bool matchRes3 = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch(Tokens._SAMPLE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
					if (matchRes3)
					{
						MλMatched(cursorForFragment.c.Value);
						keywordMatched = true;
					}
					else
					{
						MλFailed(cursorForFragment.c.Value);
					}
				}
				if (!keywordMatched)
				{
					bool matchRes4 = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PARTITION, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
					if (matchRes4)
					{
						MλMatched(cursorForFragment.c.Value);
						keywordMatched = true;
					}
					else
					{
						MλFailed(cursorForFragment.c.Value);
					}
				}
				// Each test runs only when the previous one failed, so at most one of the four
				// words is reported as matched.
				if (keywordMatched)
				{
					cursorForFragment.c.SyncParent();
					return null;
				}
				// None of the guard words matched, so the lookahead save is undone before the
				// alias itself is parsed.
				cursorForFragment.c.Rollback();
			}
			cursorForFragment.c.Reset(rootIndex);

			Zenletia.Parsers.Coco.Token keyword = null;
			Miberia.AnsiSql.AST.SqlName name = null;
			Miberia.AnsiSql.AST.SqlColumnNameList columnNameList = null;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;

			// Without a cursor, an empty clause is built with a null keyword, name and column
			// list.
			if (!s.MλAlloc(ref cursorForFragment))
			{
				cursorForFragment.c.Restore();
				cursorForFragment.c.SyncParent();
				return CreateAsClause(keyword, name, columnNameList);
			}
			rootIndex = cursorForFragment.c.RootIndex;
			cursorForFragment.c.Save();

			// These flags keep NAMED and the no-keyword form to one attempt each, which bounds the
			// loop to three keyword choices.
			bool namedTried = false;
			bool withoutKeywordTried = false;
			bool checkNamed = false;
			// With no token left, only the no-keyword form remains, so the name is tried at the
			// saved position and no second try follows.
			if (!cursorForFragment.c.MoveNext())
			{
				cursorForFragment.c.Restore();
				withoutKeywordTried = true;
			}
			else
			{
				bool matchRes5 = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._AS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
				if (matchRes5)
				{
					MλMatched(cursorForFragment.c.Value);
					keyword = cursorForFragment.c.Value;
				}
				else
				{
					MλFailed(cursorForFragment.c.Value);
					// When the token is not AS, the same token is tested against NAMED inside the
					// loop without advancing the cursor.
					checkNamed = true;
				}
			}

			while (true)
			{
				if (checkNamed)
				{
					bool namedMatched = false;
					if (!namedTried)
					{
						namedTried = true;
						namedMatched = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch(Tokens._NAMED, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
						if (namedMatched)
						{
							MλMatched(cursorForFragment.c.Value);
							keyword = cursorForFragment.c.Value;
						}
						else
						{
							MλFailed(cursorForFragment.c.Value);
						}
					}
					// Falling back to no keyword restores the cursor to before the tested token,
					// so that token itself can be read as the name.
					if (!namedMatched)
					{
						if (withoutKeywordTried)
						{
							cursorForFragment.c.Rollback();
							break;
						}
						withoutKeywordTried = true;
						cursorForFragment.c.Restore();
						keyword = null;
					}
				}

				cursorForFragment.c.Save();
				fragment = cursorForFragment.c.CreateFragment();
				// The name is parsed after whichever keyword matched, or at the restored position
				// when there is no keyword.
				Miberia.AnsiSql.AST.SqlName parsedName = Name(ref fragment);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(parsedName))
				{
					cursorForFragment.c.Rollback();
					// A name that fails on the no-keyword path ends the loop; otherwise the
					// remaining keyword choices are tried.
					if (withoutKeywordTried)
					{
						cursorForFragment.c.Rollback();
						break;
					}
					// After a failed name, the loop goes back to the keyword choice. A second
					// NAMED test is blocked by namedTried, so the next pass uses the no-keyword
					// form.
					cursorForFragment.c.Restore();
					checkNamed = true;
					continue;
				}
				cursorForFragment.c.Sync();
				cursorForFragment.c.Commit();
				name = parsedName;

				// The outer save marks the position right after the name, so Restore can return
				// there when no column list follows and the list is left null.
				cursorForFragment.c.Save();
				cursorForFragment.c.Save();
				fragment = cursorForFragment.c.CreateFragment();
				Miberia.AnsiSql.AST.SqlColumnNameList parsedColumnNameList = ColumnNameList(ref fragment);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlColumnNameList>(parsedColumnNameList))
				{
					cursorForFragment.c.Rollback();
					cursorForFragment.c.Restore();
				}
				else
				{
					cursorForFragment.c.Sync();
					cursorForFragment.c.Commit();
					columnNameList = parsedColumnNameList;
				}
				cursorForFragment.c.SyncParent();
				// The name was committed above, so a clause with a keyword and a name but no
				// column list is still returned.
				return CreateAsClause(keyword, name, columnNameList);
			}

			// Reached only through the breaks, once every keyword choice has failed to yield a
			// name.
			cursorForFragment.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Parses TABLE, the old name, then an AS or TO token and the new name, and builds the node
		/// from r and all five parts. The keyword token is stored as toToken whichever of the two
		/// matched.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdRenameTable RenameTable(Zenletia.Parsers.Coco.Token r, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment;
			cursorForFragment = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			Zenletia.Parsers.Coco.Token tableToken = null;
			Miberia.AnsiSql.AST.SqlName tableName = null;
			Zenletia.Parsers.Coco.Token toToken = null;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
			bool checkKeyword = false;
			bool keywordMatched = false;

			if (!s.MλAlloc(ref cursorForFragment))
			{
				cursorForFragment.c.Restore();
				checkKeyword = true;
			}
			else
			{
				rootIndex = cursorForFragment.c.RootIndex;
				if (cursorForFragment.c.MoveNext())
				{
					// A non-TABLE token leaves checkKeyword false, so the method resets and
					// returns null.
					bool matchRes = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
					if (!matchRes)
					{
						MλFailed(cursorForFragment.c.Value);
					}
					else
					{
						MλMatched(cursorForFragment.c.Value);
						tableToken = cursorForFragment.c.Value;
						cursorForFragment.c.Save();
						fragment = cursorForFragment.c.CreateFragment();
						Miberia.AnsiSql.AST.SqlName parsedName = Name(ref fragment);
						if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(parsedName))
						{
							cursorForFragment.c.Rollback();
						}
						else
						{
							cursorForFragment.c.Sync();
							cursorForFragment.c.Commit();
							tableName = parsedName;
							// The save taken after the old name lets a failed new name return to
							// the keyword token and test it again as TO.
							if (cursorForFragment.c.MoveNext())
							{
								cursorForFragment.c.Save();
								// AS is tested first. Whether or not it matches, checkKeyword
								// moves control into the loop, which then tries TO on the same
								// token.
								keywordMatched = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._AS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
								if (keywordMatched)
								{
									MλMatched(cursorForFragment.c.Value);
								}
								else
								{
									MλFailed(cursorForFragment.c.Value);
								}
								checkKeyword = true;
							}
						}
					}
				}
			}

			if (checkKeyword)
			{
				bool toTried = false;
				while (true)
				{
					if (keywordMatched)
					{
						// Records the token that matched the keyword (AS or TO) before the new
						// name is parsed after it.
						toToken = cursorForFragment.c.Value;
						cursorForFragment.c.Save();
						fragment = cursorForFragment.c.CreateFragment();
						Miberia.AnsiSql.AST.SqlName newName = Name(ref fragment);
						if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(newName))
						{
							cursorForFragment.c.Sync();
							cursorForFragment.c.Commit();
							cursorForFragment.c.SyncParent();
							return CreateRenameTable(r, tableToken, tableName, toToken, newName);
						}
						cursorForFragment.c.Rollback();
						// After a failed new name, the cursor restores to the keyword save and
						// keywordMatched is cleared, so the TO test below can still run once.
						cursorForFragment.c.Restore();
						keywordMatched = false;
					}
					if (!toTried)
					{
						toTried = true;
						// Example: if an AS token matched but no valid name follows, this test
						// runs on the restored token. AS does not match TO, so the method falls
						// through to Rollback and returns null.
						keywordMatched = cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TO_, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
						if (keywordMatched)
						{
							MλMatched(cursorForFragment.c.Value);
							continue;
						}
						MλFailed(cursorForFragment.c.Value);
					}
					// Undoes the save taken after the old name before giving up.
					cursorForFragment.c.Rollback();
					break;
				}
			}

			// Every path that does not build a node ends here, including a missing TABLE token or
			// a missing old name.
			cursorForFragment.c.Reset(rootIndex);
			return null;
		}
	}
}
