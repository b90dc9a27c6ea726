/*
 * Parses several Oracle table-maintenance clauses from a token fragment into AST nodes: RENAME TO,
 * SHRINK SPACE, MOVE, MOVE PARTITION with its options, INCLUDING ROWS filters, and UPDATE or
 * INVALIDATE GLOBAL INDEXES. Each method allocates a cursor over its fragment with MλAlloc, steps
 * with MoveNext and tests keywords with MλMatch, reporting each hit to MλMatched and each miss to
 * MλFailed. Sub-rules get a child fragment from CreateFragment after a Save. On failure the cursor
 * is rolled back; on success Sync and Commit keep what the sub-rule read. A method that gives up
 * calls Reset(root) and returns null, while a successful one calls SyncParent before building its
 * node through the matching Create method.
 */
#nullable enable
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser;

public partial class OraParser : SqlParser
{
	#region Misc
	/// <summary>
	/// RENAME, TO and a name are all required, in that order; any missing piece falls through to
	/// the Reset(root) at the end, and the caller gets null.
	/// </summary>
	protected virtual OraRenameTable? RenameTable(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default;
		int root = 0;
		Token? renameToken = null, toToken = null;
		if (s.MλAlloc(ref c))
		{
			// The root index is kept so that every failure path can rewind the cursor to where
			// this rule started.
			root = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._RENAME, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					renameToken = c.c.Value;
					if (c.c.MoveNext())
					{
						if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._TO_, this, default(RObjectType)))
						{
							MλMatched(c.c.Value);
							toToken = c.c.Value;
							// The Save brackets the name sub-rule, so the Rollback below can undo
							// a name parse that failed partway.
							c.c.Save();
							Fragment<Token> fragment = c.c.CreateFragment();
							SqlName? name = Name(ref fragment);
							if (FailOps.MλIsFail(name)) c.c.Rollback();
							else
							{
								c.c.Sync();
								c.c.Commit();
								c.c.SyncParent();
								return CreateRenameTable(renameToken, toToken, name);
							}
						}
						else MλFailed(c.c.Value);
					}
				}
				else MλFailed(c.c.Value);
			}
		}
		c.c.Reset(root);
		return null;
	}

	/// <summary>
	/// SHRINK SPACE is mandatory, and COMPACT and CASCADE are optional and checked only in that
	/// order. For example, with SHRINK SPACE CASCADE the COMPACT test fails, Restore rewinds, and
	/// CASCADE then matches, leaving compactToken null.
	/// </summary>
	protected virtual OraShrinkClause? ShrinkClause(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default;
		Token? shrinkToken = null, spaceToken = null, compactToken = null, cascadeToken = null;
		if (s.MλAlloc(ref c))
		{
			int root = c.c.RootIndex;
			bool headMatched = false;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._SHRINK, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					shrinkToken = c.c.Value;
					if (c.c.MoveNext())
					{
						if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._SPACE, this, default(RObjectType)))
						{
							MλMatched(c.c.Value);
							spaceToken = c.c.Value;
							headMatched = true;
						}
						else MλFailed(c.c.Value);
					}
				}
				else MλFailed(c.c.Value);
			}
			// Without both head keywords the method returns null, rather than a clause with null
			// tokens.
			if (!headMatched)
			{
				c.c.Reset(root);
				return null;
			}
			// Restore in the else branch rewinds to this Save, so a token that is not COMPACT is
			// still there for the CASCADE test.
			c.c.Save();
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._COMPACT, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					compactToken = c.c.Value;
				}
				else
				{
					MλFailed(c.c.Value);
					c.c.Restore();
				}
			}
			c.c.Save();
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._CASCADE, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					cascadeToken = c.c.Value;
				}
				else
				{
					MλFailed(c.c.Value);
					c.c.Restore();
				}
			}
		}
		else c.c.Restore();
		// SyncParent hands the cursor position back to the caller's fragment before the node is
		// built.
		c.c.SyncParent();
		return CreateShrinkClause(shrinkToken, spaceToken, compactToken, cascadeToken);
	}

	/// <summary>
	/// MOVE is mandatory. ONLINE, segment attributes, compression and parallel are each optional,
	/// tried once in that fixed order, and any that does not parse stays null in the result.
	/// </summary>
	protected virtual OraMoveTableClause? MoveTableClause(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default;
		Token? moveToken = null, onlineToken = null;
		OraSegmentAttributesClause? segmentAttributes = null;
		OraTableCompression? compression = null;
		OraParallelClause? parallel = null;
		if (s.MλAlloc(ref c))
		{
			int root = c.c.RootIndex;
			bool moveMatched = false;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._MOVE, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					moveToken = c.c.Value;
					moveMatched = true;
				}
				else MλFailed(c.c.Value);
			}
			// A missing MOVE yields null, so a caller can try another alternative from the same
			// start.
			if (!moveMatched)
			{
				c.c.Reset(root);
				return null;
			}
			c.c.Save();
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._ONLINE, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					onlineToken = c.c.Value;
				}
				else
				{
					MλFailed(c.c.Value);
					c.c.Restore();
				}
			}
			// Two Saves precede each optional sub-rule. On failure both Rollback and Restore run,
			// so the next optional piece is tried from where this one began.
			c.c.Save();
			c.c.Save();
			Fragment<Token> fragment = c.c.CreateFragment();
			OraSegmentAttributesClause? parsedSegmentAttributes = SegmentAttributeClause(in fragment);
			if (FailOps.MλIsFail(parsedSegmentAttributes))
			{
				c.c.Rollback();
				c.c.Restore();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				segmentAttributes = parsedSegmentAttributes;
			}
			// Same bracketing as above, for the compression clause.
			c.c.Save();
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraTableCompression? parsedCompression = TableCompression(in fragment);
			if (FailOps.MλIsFail(parsedCompression))
			{
				c.c.Rollback();
				c.c.Restore();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				compression = parsedCompression;
			}
			// Same bracketing again, for the parallel clause, which is the last optional piece.
			c.c.Save();
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraParallelClause? parsedParallel = ParallelClause(in fragment);
			if (FailOps.MλIsFail(parsedParallel))
			{
				c.c.Rollback();
				c.c.Restore();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				parallel = parsedParallel;
			}
		}
		else c.c.Restore();
		c.c.SyncParent();
		return CreateMoveTableClause(moveToken, onlineToken, segmentAttributes, compression, parallel);
	}

	/// <summary>
	/// MOVE PARTITION and a name form the required head. Zero or more partition options follow,
	/// then an optional ONLINE.
	/// </summary>
	protected virtual OraMoveTablePartitionClause? MoveTablePartitionClause(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default;
		Token? moveToken = null, partitionToken = null, onlineToken = null;
		SqlName? name = null;
		IList<SqlClause>? options = null;
		if (s.MλAlloc(ref c))
		{
			int root = c.c.RootIndex;
			bool headMatched = false;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._MOVE, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					moveToken = c.c.Value;
					if (c.c.MoveNext())
					{
						if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._PARTITION, this, default(RObjectType)))
						{
							MλMatched(c.c.Value);
							partitionToken = c.c.Value;
							c.c.Save();
							Fragment<Token> fragment = c.c.CreateFragment();
							SqlName? parsedName = Name(ref fragment);
							if (FailOps.MλIsFail(parsedName)) c.c.Rollback();
							else
							{
								c.c.Sync();
								c.c.Commit();
								name = parsedName;
								headMatched = true;
							}
						}
						else MλFailed(c.c.Value);
					}
				}
				else MλFailed(c.c.Value);
			}
			// If MOVE, PARTITION or the name is missing, nothing is built and null is returned.
			if (!headMatched)
			{
				c.c.Reset(root);
				return null;
			}
			// options is still null at this point, so count starts at 0.
			int count = options == null ? 0 : options.Count;
			// Options are read until the first one that fails to parse. For example, two
			// successful options give count 2, and the third attempt is rolled back before the
			// loop exits.
			while (true)
			{
				c.c.Save();
				Fragment<Token> optionFragment = c.c.CreateFragment();
				SqlClause? option = MoveTablePartitionOption(in optionFragment);
				if (FailOps.MλIsFail(option))
				{
					c.c.Rollback();
					break;
				}
				c.c.Sync();
				c.c.Commit();
				// AddBinding creates the list on first use, and count is refreshed from it after
				// every add.
				BindingOps.AddBinding<SqlClause, SqlClause>(ref options, option);
				count = options == null ? 0 : options.Count;
			}
			// The list is trimmed to the number of options actually bound.
			BindingOps.SetLength<SqlClause>(options, count);
			// ONLINE is checked only after the option loop, so it must come after all options.
			c.c.Save();
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._ONLINE, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					onlineToken = c.c.Value;
				}
				else
				{
					MλFailed(c.c.Value);
					c.c.Restore();
				}
			}
		}
		else c.c.Restore();
		c.c.SyncParent();
		return CreateMoveTablePartitionClause(moveToken, partitionToken, name, options, onlineToken);
	}

	/// <summary>
	/// Tries the alternatives in order and returns the first that parses: segment attribute,
	/// compression, filter condition, index clause, parallel. An earlier match claims its tokens
	/// even if a later alternative could also start there.
	/// </summary>
	protected virtual SqlClause? MoveTablePartitionOption(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default;
		int root = 0;
		Fragment<Token> fragment;
		if (s.MλAlloc(ref c))
		{
			root = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			SqlClause? segmentAttribute = SegmentAttributeItem(in fragment);
			if (FailOps.MλIsFail(segmentAttribute)) c.c.Rollback();
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return segmentAttribute;
			}
		}
		// Reset(root) returns the cursor to the rule's start, so each alternative reads the same
		// tokens.
		c.c.Reset(root);
		if (s.MλAlloc(ref c))
		{
			root = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraTableCompression? compression = TableCompression(in fragment);
			if (FailOps.MλIsFail(compression)) c.c.Rollback();
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return compression;
			}
		}
		c.c.Reset(root);
		if (s.MλAlloc(ref c))
		{
			root = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraPartitionFilterCondition? filterCondition = PartitionFilterCondition(in fragment);
			if (FailOps.MλIsFail(filterCondition)) c.c.Rollback();
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return filterCondition;
			}
		}
		c.c.Reset(root);
		if (s.MλAlloc(ref c))
		{
			root = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraUpdateIndexClause? updateIndex = UpdateIndexClause(in fragment);
			if (FailOps.MλIsFail(updateIndex)) c.c.Rollback();
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return updateIndex;
			}
		}
		c.c.Reset(root);
		if (s.MλAlloc(ref c))
		{
			root = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			OraParallelClause? parallel = ParallelClause(in fragment);
			if (FailOps.MλIsFail(parallel)) c.c.Rollback();
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return parallel;
			}
		}
		// No alternative matched, so null tells the caller's loop to stop.
		c.c.Reset(root);
		return null;
	}

	/// <summary>
	/// INCLUDING, ROWS and a where clause are all required; a miss anywhere resets to root and
	/// returns null.
	/// </summary>
	protected virtual OraPartitionFilterCondition? PartitionFilterCondition(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default;
		int root = 0;
		Token? includingToken = null, rowsToken = null;
		if (s.MλAlloc(ref c))
		{
			root = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._INCLUDING, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					includingToken = c.c.Value;
					if (c.c.MoveNext())
					{
						if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._ROWS, this, default(RObjectType)))
						{
							MλMatched(c.c.Value);
							rowsToken = c.c.Value;
							c.c.Save();
							Fragment<Token> fragment = c.c.CreateFragment();
							// The where clause is parsed in a child fragment, and its failure
							// rolls back only that attempt.
							SqlWhereClause? where = WhereClause(ref fragment);
							if (FailOps.MλIsFail(where)) c.c.Rollback();
							else
							{
								c.c.Sync();
								c.c.Commit();
								c.c.SyncParent();
								return CreatePartitionFilterCondition(includingToken, rowsToken, where);
							}
						}
						else MλFailed(c.c.Value);
					}
				}
				else MλFailed(c.c.Value);
			}
		}
		c.c.Reset(root);
		return null;
	}

	/// <summary>
	/// Accepts UPDATE [GLOBAL] INDEXES first, and otherwise INVALIDATE GLOBAL INDEXES, where GLOBAL
	/// is required.
	/// </summary>
	protected virtual OraUpdateIndexClause? UpdateIndexClause(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default;
		int root = 0;
		Token? updateToken = null, globalToken = null, indexesToken = null;
		// reachedOptional marks that UPDATE was seen, tryIndexes allows the INDEXES test, and
		// canRetry allows one rewind to just after UPDATE.
		bool reachedOptional = true, tryIndexes = false, canRetry = true;
		if (s.MλAlloc(ref c))
		{
			root = c.c.RootIndex;
			reachedOptional = false;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._UPDATE, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					updateToken = c.c.Value;
					reachedOptional = true;
					// This Save marks the position just after UPDATE, the point that Restore in
					// the loop returns to.
					c.c.Save();
					// No token follows UPDATE, so a retry has nothing to read and is disabled.
					if (!c.c.MoveNext())
					{
						canRetry = false;
						tryIndexes = true;
					}
					else if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._GLOBAL, this, default(RObjectType)))
					{
						MλMatched(c.c.Value);
						globalToken = c.c.Value;
						tryIndexes = true;
					}
					else MλFailed(c.c.Value);
				}
				else MλFailed(c.c.Value);
			}
		}
		// Trace for UPDATE INDEXES: the GLOBAL test fails, the first pass skips INDEXES, and
		// Restore rewinds. The second pass then reads INDEXES and returns with globalToken null.
		if (reachedOptional)
		{
			while (true)
			{
				if (tryIndexes && c.c.MoveNext())
				{
					if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._INDEXES, this, default(RObjectType)))
					{
						MλMatched(c.c.Value);
						indexesToken = c.c.Value;
						c.c.SyncParent();
						return CreateUpdateIndexClause(updateToken, null, globalToken, indexesToken);
					}
					MλFailed(c.c.Value);
				}
				if (!canRetry)
				{
					// Both passes failed, so the Save made after UPDATE is rolled back before the
					// second alternative is tried.
					c.c.Rollback();
					break;
				}
				// The retry reads the token right after UPDATE as INDEXES and drops any GLOBAL
				// match from the first pass.
				c.c.Restore();
				canRetry = false;
				globalToken = null;
				tryIndexes = true;
			}
		}
		// The UPDATE form did not complete, so the INVALIDATE form starts again from the rule's
		// root.
		c.c.Reset(root);
		Token? invalidateToken = null, invalidateGlobalToken = null, invalidateIndexesToken = null;
		if (s.MλAlloc(ref c))
		{
			root = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._INVALIDATE, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					invalidateToken = c.c.Value;
					if (c.c.MoveNext())
					{
						if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._GLOBAL, this, default(RObjectType)))
						{
							MλMatched(c.c.Value);
							invalidateGlobalToken = c.c.Value;
							if (c.c.MoveNext())
							{
								if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._INDEXES, this, default(RObjectType)))
								{
									MλMatched(c.c.Value);
									invalidateIndexesToken = c.c.Value;
									c.c.SyncParent();
									// A null update token and a non-null invalidate token mark
									// which form the node was built from.
									return CreateUpdateIndexClause(null, invalidateToken, invalidateGlobalToken, invalidateIndexesToken);
								}
								MλFailed(c.c.Value);
							}
						}
						else MλFailed(c.c.Value);
					}
				}
				else MλFailed(c.c.Value);
			}
		}
		c.c.Reset(root);
		return null;
	}

	#endregion
}
