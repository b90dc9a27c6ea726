/*
 * Extends the ANSI SQL parser with DB2 grammar rules, written as backtracking recursive descent
 * over a token cursor. Each rule allocates a cursor from its input fragment and tries its
 * alternatives in order. A sub-rule gets a child fragment created after a save point: if it fails,
 * the save point is rolled back; if it succeeds, the cursor is synced and committed. A rule calls
 * SyncParent before it returns its node. Query and AllPrivileges override base rules, and the
 * DB2-only rules return null when no alternative matches, while callers test sub-rule results with
 * FailOps.MλIsFail.
 */
namespace Miberia.DB2.Sql.Parser;

using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

public partial class Db2Parser
	: SqlParser
{
	#region Parser rules

	/// <summary>
	/// Tries two DB2 forms before the base rule: a SELECT whose result is a SqlSetQuery followed by
	/// a set-operator expression, then a VALUES clause followed by one. Only the combined
	/// set-operator result is returned. A plain SELECT, or one whose set-operator tail fails, ends
	/// at the Reset below and is left to the later alternatives and finally to base.Query.
	/// </summary>
	protected override ISqlQuery Query(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int start = 0;
		Fragment<Token> fragment;

		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			ISqlQuery selectQuery = Select(default(Token), ref fragment);
			if (FailOps.MλIsFail(selectQuery))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				if (selectQuery is SqlSetQuery setQuery)
				{
					c.c.Save();
					fragment = c.c.CreateFragment();
					// The already parsed set query is handed to SetOperatorQueryExpression so the
					// set-operator rule continues from it.
					ISqlSetQuery setOperatorQuery = SetOperatorQueryExpression(setQuery, ref fragment);
					if (FailOps.MλIsFail(setOperatorQuery))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return setOperatorQuery;
					}
				}
			}
		}
		// Rewinds to the root index so the VALUES alternative starts again from the first token,
		// however the SELECT attempt ended.
		c.c.Reset(start);

		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			Db2ValuesClause valuesClause = ValuesClause(in fragment);
			if (FailOps.MλIsFail(valuesClause))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.Save();
				fragment = c.c.CreateFragment();
				ISqlSetQuery setOperatorQuery = SetOperatorQueryExpression(valuesClause, ref fragment);
				if (FailOps.MλIsFail(setOperatorQuery))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return setOperatorQuery;
				}
			}
		}
		c.c.Reset(start);

		// Reached when neither DB2 form produced a set-operator query; the base rule is given the
		// original fragment s, not a cursor position.
		return base.Query(in s);
	}

	/// <summary>
	/// Parses CREATE, an optional mode from TablespaceOptions, TABLESPACE, a name and zero or more
	/// body options. The mode is first tried as present. If it doesn't parse, or what follows it
	/// fails, the cursor restores to just after CREATE and the rest is tried again with mode null.
	/// optionsRetried limits this to one retry.
	/// </summary>
	protected virtual Db2CreateTablespace CreateTablespace(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int start = 0;
		bool optionsRetried = false;
		bool tryRest = false;
		Token createTok = null;
		Db2CreateTablespaceMode mode = null;
		Token tablespaceTok = null;
		SqlName name = null;
		IList<Db2TablespaceBodyOption> bodyOptions = null;
		Fragment<Token> fragment;

		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				c.c.Reset(start);
				return null;
			}
			// CREATE is mandatory; a mismatch resets and returns null without entering the retry
			// loop.
			if (!(c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._CREATE, this, default(RObjectType))))
			{
				this.MλFailed(c.c.Value);
				c.c.Reset(start);
				return null;
			}
			this.MλMatched(c.c.Value);
			createTok = c.c.Value;
			// Two save points are pushed: the inner one is consumed by the TablespaceOptions
			// attempt, and the outer one marks the position right after CREATE for the Restore on
			// the retry path.
			c.c.Save();
			c.c.Save();
			fragment = c.c.CreateFragment();
			Db2CreateTablespaceMode options = TablespaceOptions(in fragment);
			if (FailOps.MλIsFail(options))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				mode = options;
				tryRest = true;
			}
		}
		else
		{
			return null;
		}

		// Example: for CREATE TABLESPACE ts, if TablespaceOptions fails on TABLESPACE, tryRest
		// stays false and the first pass goes straight to the retry, where TABLESPACE and ts are
		// matched with mode null.
		while (true)
		{
			if (tryRest && c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._TABLESPACE, this, default(RObjectType)))
				{
					this.MλMatched(c.c.Value);
					tablespaceTok = c.c.Value;
					c.c.Save();
					fragment = c.c.CreateFragment();
					SqlName parsedName = Name(ref fragment);
					if (FailOps.MλIsFail(parsedName))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						name = parsedName;
						// count starts from the current list size, 0 when the list is null, and is
						// refreshed after each added option; SetLength applies it once the loop
						// ends.
						int count = bodyOptions == null ? 0 : bodyOptions.Count;
						while (true)
						{
							c.c.Save();
							fragment = c.c.CreateFragment();
							// Options are taken greedily until the first one that fails to parse;
							// that attempt is rolled back, so its tokens stay after the statement
							// for the caller.
							Db2TablespaceBodyOption option = TablespaceBodyOption(in fragment);
							if (FailOps.MλIsFail(option))
							{
								c.c.Rollback();
								break;
							}
							c.c.Sync();
							c.c.Commit();
							MatcherOps.AddBinding<Db2TablespaceBodyOption, Db2TablespaceBodyOption>(ref bodyOptions, option);
							count = bodyOptions == null ? 0 : bodyOptions.Count;
						}
						MatcherOps.SetLength(bodyOptions, count);
						c.c.SyncParent();
						return CreateCreateTablespace(createTok, mode, tablespaceTok, name, bodyOptions);
					}
				}
				else
				{
					this.MλFailed(c.c.Value);
				}
			}

			// A second failure means neither the reading with a mode nor the one without it
			// worked, so the loop ends and the rule returns null.
			if (optionsRetried)
			{
				break;
			}
			optionsRetried = true;
			// Back to the position after CREATE; any mode parsed in the first pass is dropped.
			c.c.Restore();
			mode = null;
			tryRest = true;
		}

		c.c.Rollback();
		c.c.Reset(start);
		return null;
	}

	/// <summary>
	/// Tries each body option rule in a fixed order and returns the first one that parses,
	/// resetting the cursor to the root index between attempts. The order decides the result only
	/// where two rules could match the same tokens. CreateTablespace stops collecting options at
	/// the first call whose result MλIsFail reports as a failure.
	/// </summary>
	protected virtual Db2TablespaceBodyOption TablespaceBodyOption(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int start = 0;
		Fragment<Token> fragment;

		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			Db2InDatabasePartitionGroup partitionGroup = InDatabasePartitionGroup(in fragment);
			if (FailOps.MλIsFail(partitionGroup))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return partitionGroup;
			}
		}
		c.c.Reset(start);

		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			Db2PageSizeClause pageSize = PageSizeClause(in fragment);
			if (FailOps.MλIsFail(pageSize))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return pageSize;
			}
		}
		c.c.Reset(start);

		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			Db2ManagedBy managedBy = ManagedBy(in fragment);
			if (FailOps.MλIsFail(managedBy))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return managedBy;
			}
		}
		c.c.Reset(start);

		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			Db2ExtentSize extentSize = ExtentSize(in fragment);
			if (FailOps.MλIsFail(extentSize))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return extentSize;
			}
		}
		c.c.Reset(start);

		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			Db2PrefetchSize prefetchSize = PrefetchSize(in fragment);
			if (FailOps.MλIsFail(prefetchSize))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return prefetchSize;
			}
		}
		c.c.Reset(start);

		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			Db2BufferPool bufferPool = BufferPool(in fragment);
			if (FailOps.MλIsFail(bufferPool))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return bufferPool;
			}
		}
		c.c.Reset(start);

		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			Db2Overhead overhead = Overhead(in fragment);
			if (FailOps.MλIsFail(overhead))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return overhead;
			}
		}
		c.c.Reset(start);

		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			Db2FileSystemCaching fileSystemCaching = FileSystemCaching(in fragment);
			if (FailOps.MλIsFail(fileSystemCaching))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return fileSystemCaching;
			}
		}
		c.c.Reset(start);

		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			Db2Transferrate transferrate = Transferrate(in fragment);
			if (FailOps.MλIsFail(transferrate))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return transferrate;
			}
		}
		c.c.Reset(start);

		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			Db2DataTag dataTag = DataTag(in fragment);
			if (FailOps.MλIsFail(dataTag))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return dataTag;
			}
		}
		c.c.Reset(start);

		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			Db2DroppedTableRecovery droppedTableRecovery = DroppedTableRecovery(in fragment);
			if (FailOps.MλIsFail(droppedTableRecovery))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return droppedTableRecovery;
			}
		}
		c.c.Reset(start);

		// Reached when no alternative returned, including when allocation failed for each one.
		return null;
	}

	/// <summary>
	/// Parses DATA TAG followed by INHERIT, NONE or a literal expression, and builds the node
	/// through the CreateDataTag overload that fits the third part. Example: DATA TAG NONE is taken
	/// in the first alternative after INHERIT fails on the same token. For DATA TAG 3, both
	/// keywords fail, the cursor resets to the root index, and the second alternative reparses DATA
	/// TAG before reading 3 through LiteralExpression.
	/// </summary>
	protected virtual Db2DataTag DataTag(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int start = 0;
		Token dataTok = null;
		Token tagTok = null;
		Token inheritanceTok = null;

		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._DATA, this, default(RObjectType)))
				{
					this.MλMatched(c.c.Value);
					dataTok = c.c.Value;
					if (c.c.MoveNext())
					{
						if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._TAG, this, default(RObjectType)))
						{
							this.MλMatched(c.c.Value);
							tagTok = c.c.Value;
							if (c.c.MoveNext())
							{
								// Both keywords are tested against this one token; the save point
								// lets a mismatch on both be rolled back before the whole
								// alternative is reset.
								c.c.Save();
								if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._INHERIT, this, default(RObjectType)))
								{
									this.MλMatched(c.c.Value);
									inheritanceTok = c.c.Value;
									c.c.SyncParent();
									return CreateDataTag(dataTok, tagTok, inheritanceTok);
								}
								this.MλFailed(c.c.Value);
								if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._NONE, this, default(RObjectType)))
								{
									this.MλMatched(c.c.Value);
									inheritanceTok = c.c.Value;
									c.c.SyncParent();
									return CreateDataTag(dataTok, tagTok, inheritanceTok);
								}
								this.MλFailed(c.c.Value);
								c.c.Rollback();
							}
						}
						else
						{
							this.MλFailed(c.c.Value);
						}
					}
				}
				else
				{
					this.MλFailed(c.c.Value);
				}
			}
		}
		else
		{
			// This branch runs only when the allocation fails; there is no input, so neither
			// alternative can match.
			return null;
		}
		// Rewinds so the literal alternative reparses DATA TAG from the start.
		c.c.Reset(start);

		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._DATA, this, default(RObjectType)))
				{
					this.MλMatched(c.c.Value);
					Token literalDataTok = c.c.Value;
					if (c.c.MoveNext())
					{
						if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._TAG, this, default(RObjectType)))
						{
							this.MλMatched(c.c.Value);
							Token literalTagTok = c.c.Value;
							c.c.Save();
							Fragment<Token> fragment = c.c.CreateFragment();
							SqlExpr literal = LiteralExpression(ref fragment);
							if (FailOps.MλIsFail(literal))
							{
								c.c.Rollback();
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								c.c.SyncParent();
								return CreateDataTag(literalDataTok, literalTagTok, literal);
							}
						}
						else
						{
							this.MλFailed(c.c.Value);
						}
					}
				}
				else
				{
					this.MλFailed(c.c.Value);
				}
			}
		}
		c.c.Reset(start);

		// Reached when DATA, TAG or the third part is missing in both alternatives.
		return null;
	}

	/// <summary>
	/// Parses ALL with an optional PRIVILEGES keyword; privilegesTok stays null when it is absent.
	/// Null is returned only when ALL itself is not matched or the cursor can't be allocated.
	/// </summary>
	protected override SqlAllPrivileges AllPrivileges(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		int start = 0;
		Token allTok = null;
		Token privilegesTok = null;

		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				c.c.Reset(start);
				return null;
			}
			if (!(c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._ALL, this, default(RObjectType))))
			{
				this.MλFailed(c.c.Value);
				c.c.Reset(start);
				return null;
			}
			this.MλMatched(c.c.Value);
			allTok = c.c.Value;
			c.c.Save();
			// Input that ends right after ALL is accepted as ALL alone.
			if (!c.c.MoveNext())
			{
				c.c.SyncParent();
				return CreateAllPrivileges(allTok, privilegesTok);
			}
			if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._PRIVILEGES, this, default(RObjectType)))
			{
				this.MλMatched(c.c.Value);
				privilegesTok = c.c.Value;
				c.c.SyncParent();
				return CreateAllPrivileges(allTok, privilegesTok);
			}
			this.MλFailed(c.c.Value);
		}

		// Reached when ALL was matched but the next token is not PRIVILEGES, and also when the
		// allocation fails, which returns null. The cursor goes back to the point saved after ALL,
		// so the grant ends without PRIVILEGES and the following token is left for the caller.
		if (allTok == null)
		{
			return null;
		}
		c.c.Restore();
		c.c.SyncParent();
		return CreateAllPrivileges(allTok, privilegesTok);
	}

	#endregion
}
