/*
 * Parses lock request prefixes into syntax nodes by backtracking through token fragments.
 * LockingTransaction reads one or more Locking clauses and then the statement they govern. Each
 * Locking clause calls LockOrLocking, LockingConfig, an optional LockingPreposition and a required
 * LockingType in turn, then takes an optional MODE or comma token and an optional NOWAIT. Every
 * rule allocates a cursor over its fragment and returns null on a mismatch after resetting to the
 * cursor's root index. Every sub-rule call follows the same protocol: Save, CreateFragment, call,
 * then Rollback if MλIsFail reports failure, or Sync and Commit if it does not.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.AST;
using Miberia.T12Data.Sql.Ast;
using FailTestOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.T12Data.Sql.Parser;

public partial class TdParser : SqlParser
{
	/// <summary>
	/// Accepts EACH followed by a literal, and is tried independently of the locking rules below.
	/// </summary>
	private TdEachRangeSize EachRangeSize(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		CursorForFragment<Zenletia.Parsers.Coco.Token> it = default;
		int rootIndex = 0;
		if (s.MλAlloc(ref it))
		{
			rootIndex = it.c.RootIndex;
			if (it.c.MoveNext())
			{
				bool matched = it.c.Value is not null && it.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EACH, this, default(RObjectType));
				if (!matched)
				{
					MλFailed(it.c.Value);
				}
				else
				{
					MλMatched(it.c.Value);
					Zenletia.Parsers.Coco.Token eachToken = it.c.Value;
					it.c.Save();
					Fragment<Zenletia.Parsers.Coco.Token> parameter = it.c.CreateFragment();
					// Any expression LiteralExpression returns is committed, but only a
					// SqlLiteralExpr yields a node. Any other non-failing result falls through to
					// the reset at the end and returns null.
					SqlExpr expression = LiteralExpression(parameter);
					if (FailTestOps.MλIsFail(expression))
					{
						it.c.Rollback();
					}
					else
					{
						it.c.Sync();
						it.c.Commit();
						if (expression is SqlLiteralExpr literal)
						{
							it.c.SyncParent();
							return CreateEachRangeSize(eachToken, literal);
						}
					}
				}
			}
		}
		// Every path that did not return a node arrives here, so the cursor goes back to where
		// this rule started before reporting null.
		it.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// A transaction needs at least one Locking clause followed by a statement. If either part is
	/// missing, nothing is consumed and null is returned.
	/// </summary>
	private TdLockingTransaction LockingTransaction(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		CursorForFragment<Zenletia.Parsers.Coco.Token> it = default;
		int rootIndex = 0;
		if (s.MλAlloc(ref it))
		{
			rootIndex = it.c.RootIndex;
			bool anyLocking = false;
			IList<TdLocking> lockings = null;
			int lockingCount = 0;
			Fragment<Zenletia.Parsers.Coco.Token> parameter;
			// Greedily consumes Locking clauses until one fails. Only the failing attempt is
			// rolled back, so the earlier clauses stay consumed. For example, "LOCKING ROW FOR
			// ACCESS LOCKING TABLE t FOR READ SELECT ..." collects two clauses before Locking
			// fails on SELECT.
			while (true)
			{
				it.c.Save();
				parameter = it.c.CreateFragment();
				TdLocking locking = Locking(parameter);
				if (FailTestOps.MλIsFail(locking))
				{
					it.c.Rollback();
					break;
				}
				it.c.Sync();
				it.c.Commit();
				BindingOps.AddBinding<TdLocking, TdLocking>(ref lockings, locking);
				anyLocking = true;
				lockingCount = lockings?.Count ?? 0;
			}
			// With zero clauses the statement is never tried, so plain statements are left to
			// other rules.
			if (anyLocking)
			{
				// The list is trimmed to the count recorded after the last successful AddBinding.
				BindingOps.SetLength(lockings, lockingCount);
				it.c.Save();
				parameter = it.c.CreateFragment();
				ISqlTopLevelStatement statement = this.Statement(parameter, true);
				if (FailTestOps.MλIsFail(statement))
				{
					it.c.Rollback();
				}
				else
				{
					it.c.Sync();
					it.c.Commit();
					it.c.SyncParent();
					// The statement result is cast from ISqlTopLevelStatement so the node can hold
					// it as an ISqlStatement.
					return CreateLockingTransaction(lockings, (ISqlStatement)statement);
				}
			}
		}
		it.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// The keyword and target are mandatory, and failing either aborts the whole clause. The
	/// preposition is tried speculatively, and MODE/comma and NOWAIT are each optional single
	/// tokens.
	/// </summary>
	private TdLocking Locking(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		CursorForFragment<Zenletia.Parsers.Coco.Token> it = default;
		TdLockOrLocking lockOrLocking = null;
		TdLockingConfig config = null;
		TdLockingPreposition preposition = null;
		TdLockingType lockingType = null;
		Zenletia.Parsers.Coco.Token modeToken = null;
		Zenletia.Parsers.Coco.Token nowaitToken = null;
		if (s.MλAlloc(ref it))
		{
			int rootIndex = it.c.RootIndex;
			it.c.Save();
			Fragment<Zenletia.Parsers.Coco.Token> parameter = it.c.CreateFragment();
			TdLockOrLocking parsedLock = LockOrLocking(parameter);
			if (FailTestOps.MλIsFail(parsedLock))
			{
				it.c.Rollback();
				it.c.Reset(rootIndex);
				return null;
			}
			it.c.Sync();
			it.c.Commit();
			lockOrLocking = parsedLock;
			it.c.Save();
			parameter = it.c.CreateFragment();
			TdLockingConfig parsedConfig = LockingConfig(parameter);
			if (FailTestOps.MλIsFail(parsedConfig))
			{
				it.c.Rollback();
				it.c.Reset(rootIndex);
				return null;
			}
			it.c.Sync();
			it.c.Commit();
			config = parsedConfig;
			// This outer checkpoint marks the position before any preposition, so the loop below
			// can return here and retry the lock type without one.
			it.c.Save();
			bool prepositionSkipped = false;
			// tryType is cleared when no preposition parsed, so the loop's first pass skips
			// straight to the retry path. That path then tries the type from this same position.
			bool tryType = true;
			it.c.Save();
			parameter = it.c.CreateFragment();
			TdLockingPreposition parsedPreposition = LockingPreposition(parameter);
			if (FailTestOps.MλIsFail(parsedPreposition))
			{
				it.c.Rollback();
				tryType = false;
			}
			else
			{
				it.c.Sync();
				it.c.Commit();
				preposition = parsedPreposition;
			}
			// At most two passes are made. The first tries the type after a parsed preposition. If
			// that fails, or no preposition was found, the second restores to the outer checkpoint
			// and tries the type with the preposition discarded. So when "IN" starts a token run
			// that LockingType can read itself, the IN token is not consumed as a preposition.
			while (true)
			{
				if (tryType)
				{
					it.c.Save();
					parameter = it.c.CreateFragment();
					TdLockingType parsedType = LockingType(parameter);
					if (!FailTestOps.MλIsFail(parsedType))
					{
						it.c.Sync();
						it.c.Commit();
						lockingType = parsedType;
						break;
					}
					it.c.Rollback();
				}
				// Reached only after the type failed with no preposition in front. No further
				// alternative exists, so the clause fails as a whole.
				if (prepositionSkipped)
				{
					it.c.Rollback();
					it.c.Reset(rootIndex);
					return null;
				}
				prepositionSkipped = true;
				// Drops any preposition already parsed so that the retried type starts at the
				// token where the preposition would have been.
				it.c.Restore();
				preposition = null;
				tryType = true;
			}
			// An optional single token is read here. Either MODE or a comma fills modeToken, and
			// the two are not distinguished in the node.
			it.c.Save();
			if (it.c.MoveNext())
			{
				bool modeMatched = it.c.Value is not null && it.c.Value.MλMatch(Tokens._MODE, this, default(RObjectType));
				if (modeMatched)
				{
					MλMatched(it.c.Value);
					modeToken = it.c.Value;
				}
				else
				{
					MλFailed(it.c.Value);
					bool commaMatched = it.c.Value is not null && it.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType));
					if (commaMatched)
					{
						MλMatched(it.c.Value);
						modeToken = it.c.Value;
					}
					else
					{
						MλFailed(it.c.Value);
						// Neither token matched, so the position goes back to the checkpoint and
						// modeToken stays null.
						it.c.Restore();
					}
				}
			}
			else
			{
				it.c.Restore();
			}
			// NOWAIT is likewise optional, and a mismatch or end of input leaves nowaitToken null.
			it.c.Save();
			if (it.c.MoveNext())
			{
				bool nowaitMatched = it.c.Value is not null && it.c.Value.MλMatch(Tokens._NOWAIT, this, default(RObjectType));
				if (nowaitMatched)
				{
					MλMatched(it.c.Value);
					nowaitToken = it.c.Value;
				}
				else
				{
					MλFailed(it.c.Value);
					it.c.Restore();
				}
			}
		}
		else
		{
			// A fragment that yields no cursor produces no node.
			it.c.Restore();
			return null;
		}
		it.c.SyncParent();
		return CreateLocking(lockOrLocking, config, preposition, lockingType, modeToken, nowaitToken);
	}

	/// <summary>
	/// Ordered choice: LOCK is tried first. Only if it does not match is the cursor reset and
	/// LOCKING tried on a fresh allocation, and each keyword builds its own node kind.
	/// </summary>
	private TdLockOrLocking LockOrLocking(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		CursorForFragment<Zenletia.Parsers.Coco.Token> it = default;
		int rootIndex = 0;
		if (s.MλAlloc(ref it))
		{
			rootIndex = it.c.RootIndex;
			if (it.c.MoveNext())
			{
				bool matched = it.c.Value is not null && it.c.Value.MλMatch(Tokens._LOCK, this, default(RObjectType));
				if (!matched)
				{
					MλFailed(it.c.Value);
				}
				else
				{
					MλMatched(it.c.Value);
					Zenletia.Parsers.Coco.Token lockToken = it.c.Value;
					it.c.SyncParent();
					return CreateLockKeyword(lockToken);
				}
			}
		}
		it.c.Reset(rootIndex);
		if (s.MλAlloc(ref it))
		{
			rootIndex = it.c.RootIndex;
			if (it.c.MoveNext())
			{
				bool matched = it.c.Value is not null && it.c.Value.MλMatch(Tokens._LOCKING, this, default(RObjectType));
				if (!matched)
				{
					MλFailed(it.c.Value);
				}
				else
				{
					MλMatched(it.c.Value);
					Zenletia.Parsers.Coco.Token lockingToken = it.c.Value;
					it.c.SyncParent();
					return CreateLockingKeyword(lockingToken);
				}
			}
		}
		it.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// The lock target is tried in a fixed order: ROW, DATABASE name, TABLE name, VIEW name, then a
	/// bare name. Because the keyword alternatives come first, "TABLE orders" yields a table
	/// config. A lone "orders" fails the four keyword tests on its first token and reaches the
	/// bare-name branch. If a keyword matches but no name follows, that alternative rolls back and
	/// the next one is tried from the root index.
	/// </summary>
	private TdLockingConfig LockingConfig(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		CursorForFragment<Zenletia.Parsers.Coco.Token> it = default;
		int rootIndex = 0;
		Fragment<Zenletia.Parsers.Coco.Token> parameter;
		if (s.MλAlloc(ref it))
		{
			rootIndex = it.c.RootIndex;
			if (it.c.MoveNext())
			{
				bool matched = it.c.Value is not null && it.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ROW, this, default(RObjectType));
				if (!matched)
				{
					MλFailed(it.c.Value);
				}
				else
				{
					MλMatched(it.c.Value);
					Zenletia.Parsers.Coco.Token rowToken = it.c.Value;
					it.c.SyncParent();
					return CreateTdLockingRowConfig(rowToken);
				}
			}
		}
		it.c.Reset(rootIndex);
		if (s.MλAlloc(ref it))
		{
			rootIndex = it.c.RootIndex;
			if (it.c.MoveNext())
			{
				bool matched = it.c.Value is not null && it.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DATABASE, this, default(RObjectType));
				if (!matched)
				{
					MλFailed(it.c.Value);
				}
				else
				{
					MλMatched(it.c.Value);
					Zenletia.Parsers.Coco.Token databaseToken = it.c.Value;
					it.c.Save();
					parameter = it.c.CreateFragment();
					SqlName databaseName = Name(parameter);
					if (FailTestOps.MλIsFail(databaseName))
					{
						it.c.Rollback();
					}
					else
					{
						it.c.Sync();
						it.c.Commit();
						it.c.SyncParent();
						return CreateTdLockingDbConfig(databaseToken, databaseName);
					}
				}
			}
		}
		it.c.Reset(rootIndex);
		if (s.MλAlloc(ref it))
		{
			rootIndex = it.c.RootIndex;
			if (it.c.MoveNext())
			{
				bool matched = it.c.Value is not null && it.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType));
				if (!matched)
				{
					MλFailed(it.c.Value);
				}
				else
				{
					MλMatched(it.c.Value);
					Zenletia.Parsers.Coco.Token tableToken = it.c.Value;
					it.c.Save();
					parameter = it.c.CreateFragment();
					SqlName tableName = Name(parameter);
					if (FailTestOps.MλIsFail(tableName))
					{
						it.c.Rollback();
					}
					else
					{
						it.c.Sync();
						it.c.Commit();
						it.c.SyncParent();
						return CreateTdLockingTableConfig(tableToken, tableName);
					}
				}
			}
		}
		it.c.Reset(rootIndex);
		if (s.MλAlloc(ref it))
		{
			rootIndex = it.c.RootIndex;
			if (it.c.MoveNext())
			{
				bool matched = it.c.Value is not null && it.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._VIEW, this, default(RObjectType));
				if (!matched)
				{
					MλFailed(it.c.Value);
				}
				else
				{
					MλMatched(it.c.Value);
					Zenletia.Parsers.Coco.Token viewToken = it.c.Value;
					it.c.Save();
					parameter = it.c.CreateFragment();
					SqlName viewName = Name(parameter);
					if (FailTestOps.MλIsFail(viewName))
					{
						it.c.Rollback();
					}
					else
					{
						it.c.Sync();
						it.c.Commit();
						it.c.SyncParent();
						return CreateTdLockingViewConfig(viewToken, viewName);
					}
				}
			}
		}
		it.c.Reset(rootIndex);
		// The fallback takes any name with no leading keyword, building a simple config.
		if (s.MλAlloc(ref it))
		{
			rootIndex = it.c.RootIndex;
			it.c.Save();
			parameter = it.c.CreateFragment();
			SqlName name = Name(parameter);
			if (FailTestOps.MλIsFail(name))
			{
				it.c.Rollback();
			}
			else
			{
				it.c.Sync();
				it.c.Commit();
				it.c.SyncParent();
				return CreateTdLockingSimpleConfig(name);
			}
		}
		it.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Recognizes FOR or IN as a single-token preposition, trying FOR first and resetting before
	/// trying IN.
	/// </summary>
	private TdLockingPreposition LockingPreposition(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		CursorForFragment<Zenletia.Parsers.Coco.Token> it = default;
		int rootIndex = 0;
		if (s.MλAlloc(ref it))
		{
			rootIndex = it.c.RootIndex;
			if (it.c.MoveNext())
			{
				bool matched = it.c.Value is not null && it.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FOR, this, default(RObjectType));
				if (!matched)
				{
					MλFailed(it.c.Value);
				}
				else
				{
					MλMatched(it.c.Value);
					Zenletia.Parsers.Coco.Token forToken = it.c.Value;
					it.c.SyncParent();
					return CreateLockingForPreposition(forToken);
				}
			}
		}
		it.c.Reset(rootIndex);
		if (s.MλAlloc(ref it))
		{
			rootIndex = it.c.RootIndex;
			if (it.c.MoveNext())
			{
				bool matched = it.c.Value is not null && it.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IN, this, default(RObjectType));
				if (!matched)
				{
					MλFailed(it.c.Value);
				}
				else
				{
					MλMatched(it.c.Value);
					Zenletia.Parsers.Coco.Token inToken = it.c.Value;
					it.c.SyncParent();
					return CreateLockingInPreposition(inToken);
				}
			}
		}
		it.c.Reset(rootIndex);
		return null;
	}
}
