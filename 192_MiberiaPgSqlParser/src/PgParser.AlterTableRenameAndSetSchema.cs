/*
 * Parses the ALTER TABLE actions this parser adds on top of SqlParser, by ordered backtracking
 * over a token fragment. AlterTableAction tries nineteen sub-parsers in a fixed order, returns the
 * first result that passes the fail test, and defers to the base parser only when none does. Every
 * attempt allocates a cursor from the incoming fragment and saves its position. It then hands a
 * child fragment to a sub-parser and either rolls back or commits and syncs to the parent before
 * returning. AlterTableRename and AlterTableSetSchema wrap AlterRename and SetSchema the same way.
 * AlterRename tries three RENAME forms and retries an optional COLUMN keyword by restoring a saved
 * position.
 */
using Miberia.Pg.Sql.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.Sql.Parser;

public partial class PgParser : SqlParser
{
	/// <summary>
	/// Returns the first matching action, so the order of the blocks below decides which node wins
	/// when two sub-parsers could accept the same tokens. The inherited grammar is consulted last,
	/// after all nineteen local alternatives have failed.
	/// </summary>
	protected override SqlAlterTableAction? AlterTableAction(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		// One cursor is reused by every alternative; each block re-allocates it from s, so every
		// attempt starts from the beginning of the fragment.
		var cursor = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
		// Holds the root index of the latest successful allocation; Reset uses it after each
		// failed block to return the cursor before the next alternative runs.
		var matchIndex = 0;
		//FirstMatch matching for return type
		if(s.MλAlloc(ref cursor))
		{
			// Recorded before Save so the later Reset goes back to where this attempt began, not
			// to wherever the sub-parser stopped.
			matchIndex = cursor.c.RootIndex;
			// Save marks the position that Rollback returns to if the sub-parser fails the fail
			// test.
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			var setLogged = AlterTableSetLogged(fragment);
			// The sub-parser's result is judged only by this fail test; any result that passes it
			// is returned as is, without further checks.
			if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(setLogged))
				cursor.c.Rollback();
			else
			{
				// Success needs all three calls in this order: Sync and Commit keep the tokens the
				// sub-parser consumed, and SyncParent passes the position up to the caller's
				// fragment before the node is returned.
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return setLogged;
			}
		}
		// Runs whether or not allocation succeeded, so the next alternative always starts from a
		// reset cursor.
		cursor.c.Reset(matchIndex);

		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			var clusterOnIndex = AlterTableClusterOnIndex(fragment);
			if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(clusterOnIndex))
				cursor.c.Rollback();
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return clusterOnIndex;
			}
		}
		cursor.c.Reset(matchIndex);

		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			// Rename is tried before SetSchema and the partition forms, so any RENAME input is
			// settled here before later alternatives see it.
			var rename = AlterTableRename(fragment);
			if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(rename))
				cursor.c.Rollback();
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return rename;
			}
		}
		cursor.c.Reset(matchIndex);

		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			var setTablespace = AlterTableSetTablespace(fragment);
			if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(setTablespace))
				cursor.c.Rollback();
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return setTablespace;
			}
		}
		cursor.c.Reset(matchIndex);

		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			var setSchema = AlterTableSetSchema(fragment);
			if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(setSchema))
				cursor.c.Rollback();
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return setSchema;
			}
		}
		cursor.c.Reset(matchIndex);

		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			var attachPartition = AlterTableAttachPartition(fragment);
			if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(attachPartition))
				cursor.c.Rollback();
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return attachPartition;
			}
		}
		cursor.c.Reset(matchIndex);

		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			var detachPartition = AlterTableDetachPartition(fragment);
			if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(detachPartition))
				cursor.c.Rollback();
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return detachPartition;
			}
		}
		cursor.c.Reset(matchIndex);

		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			// Unlike its neighbours, this alternative calls a method named for adding a constraint
			// rather than an AlterTable method; it is still just one more ordered choice.
			var constraintUsingIndex = AddTableConstraintUsingIndex(fragment);
			if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(constraintUsingIndex))
				cursor.c.Rollback();
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return constraintUsingIndex;
			}
		}
		cursor.c.Reset(matchIndex);

		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			var validateConstraint = AlterTableValidateConstraint(fragment);
			if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(validateConstraint))
				cursor.c.Rollback();
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return validateConstraint;
			}
		}
		cursor.c.Reset(matchIndex);

		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			var enableDisable = EnableDisableReplicaAlways(fragment);
			if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(enableDisable))
				cursor.c.Rollback();
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return enableDisable;
			}
		}
		cursor.c.Reset(matchIndex);

		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			var forceRowLevel = AlterTableForceRowLevel(fragment);
			if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(forceRowLevel))
				cursor.c.Rollback();
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return forceRowLevel;
			}
		}
		cursor.c.Reset(matchIndex);

		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			var setWithout = AlterTableSetWithout(fragment);
			if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(setWithout))
				cursor.c.Rollback();
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return setWithout;
			}
		}
		cursor.c.Reset(matchIndex);

		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			var storageParameter = AlterTableSetResetStorageParameter(fragment);
			if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(storageParameter))
				cursor.c.Rollback();
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return storageParameter;
			}
		}
		cursor.c.Reset(matchIndex);

		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			var inheritTable = AlterTableInheritTable(fragment);
			if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(inheritTable))
				cursor.c.Rollback();
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return inheritTable;
			}
		}
		cursor.c.Reset(matchIndex);

		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			var ofTypeName = AlterTableOfTypeName(fragment);
			if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ofTypeName))
				cursor.c.Rollback();
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return ofTypeName;
			}
		}
		cursor.c.Reset(matchIndex);

		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			var notOf = AlterTableNotOf(fragment);
			if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(notOf))
				cursor.c.Rollback();
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return notOf;
			}
		}
		cursor.c.Reset(matchIndex);

		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			var ownerTo = AlterTableOwnerTo(fragment);
			if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ownerTo))
				cursor.c.Rollback();
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return ownerTo;
			}
		}
		cursor.c.Reset(matchIndex);

		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			var replicaIdentity = AlterTableReplicaIdentity(fragment);
			if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(replicaIdentity))
				cursor.c.Rollback();
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return replicaIdentity;
			}
		}
		cursor.c.Reset(matchIndex);

		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			var accessMethod = AlterTableAccessMethod(fragment);
			if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(accessMethod))
				cursor.c.Rollback();
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return accessMethod;
			}
		}
		cursor.c.Reset(matchIndex);

		// Reached only after all nineteen local alternatives failed; the base parser then gets the
		// original fragment s.
		return base.AlterTableAction(s);
	}
	/// <summary>
	/// Adapts AlterRename to the SqlAlterTableAction hierarchy: the same save, commit and sync
	/// steps as above, with the matched rename wrapped by CreateAlterTableRename.
	/// </summary>
	protected virtual SqlAlterTableRename? AlterTableRename(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		var cursor = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
		var matchIndex = 0;
		//FirstMatch matching for return type
		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			var rename = AlterRename(fragment);
			if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(rename))
				cursor.c.Rollback();
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return CreateAlterTableRename(rename);
			}
		}
		cursor.c.Reset(matchIndex);
		// Returns null when AlterRename does not match, which is what makes AlterTableAction move
		// on to SetTablespace.
		return default(SqlAlterTableRename);
	}
	/// <summary>
	/// Tries three forms in order: RENAME [COLUMN] old TO new, then RENAME CONSTRAINT old TO new,
	/// then RENAME TO new. Each form resets the cursor before the next one, and null comes back
	/// only when all three fail.
	/// </summary>
	protected virtual SqlAlterRename? AlterRename(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		var cursor = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
		// Bit 1 set means the optional COLUMN keyword has been settled as absent, so a failing
		// body ends the first form instead of being retried.
		var optionAmbiguityCheck = 0u;
		var matchIndex = 0;

		// RENAME [COLUMN] Name TO Name
		Zenletia.Parsers.Coco.Token? renameToken = null;
		Zenletia.Parsers.Coco.Token? columnToken = null;
		// Snapshot of columnToken taken before COLUMN is tried, restored when the retry drops the
		// keyword.
		var savedColumnToken = columnToken;
		SqlName? oldName = null;
		Zenletia.Parsers.Coco.Token? toToken = null;
		SqlName? newName = null;
		var matchBody = false;
		// Set when the input is empty or does not start with RENAME, so the body loop is skipped
		// and the next form is tried directly.
		var failedBeforeOption = false;
		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			// An empty fragment fails here before any keyword test.
			if(!cursor.c.MoveNext())
				failedBeforeOption = true;
			else if(!(cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._RENAME, this, default(RObjectType)) ?? false))
			{
				this.MλFailed(cursor.c.Value);
				failedBeforeOption = true;
			}
			else
			{
				this.MλMatched(cursor.c.Value);
				renameToken = cursor.c.Value;
				//Interleaving Optional COLUMN
				cursor.c.Save();
				if(!cursor.c.MoveNext())
				{
					// Nothing follows RENAME, so there is no COLUMN to try: the option is marked
					// settled and the body is still attempted once.
					optionAmbiguityCheck |= 1u;
					matchBody = true;
				}
				else
				{
					// Clearing the bit leaves room for one retry without COLUMN if this path
					// fails.
					optionAmbiguityCheck &= ~1u;
					savedColumnToken = columnToken;
					// A non-COLUMN token leaves matchBody false, so the body is skipped on this
					// pass and the retry below parses from the saved position. Example: for RENAME
					// a TO b, "a" fails here, the cursor returns to just after RENAME, and Name
					// then reads "a".
					if(!(cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._COLUMN, this, default(RObjectType)) ?? false))
						this.MλFailed(cursor.c.Value);
					else
					{
						this.MλMatched(cursor.c.Value);
						columnToken = cursor.c.Value;
						matchBody = true;
					}
				}
			}
		}
		// Every outcome inside this loop either returns a node or breaks after Rollback; there is
		// at most one retry because the bit is set before continue.
		if(!failedBeforeOption)
		{
			while(true)
			{
				// Body: Name, then TO, then Name. A failure at any step falls through to the retry
				// check instead of leaving the method.
				if(matchBody)
				{
					cursor.c.Save();
					var fragment = cursor.c.CreateFragment();
					var parsedOldName = Name(fragment);
					if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedOldName))
						cursor.c.Rollback();
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						oldName = parsedOldName;
						// Running out of tokens after the old name falls through to the retry
						// check like a mismatch.
						if(cursor.c.MoveNext())
						{
							if(!(cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._TO_, this, default(RObjectType)) ?? false))
								this.MλFailed(cursor.c.Value);
							else
							{
								this.MλMatched(cursor.c.Value);
								toToken = cursor.c.Value;
								cursor.c.Save();
								fragment = cursor.c.CreateFragment();
								var parsedNewName = Name(fragment);
								if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedNewName))
									cursor.c.Rollback();
								else
								{
									cursor.c.Sync();
									cursor.c.Commit();
									newName = parsedNewName;
									cursor.c.SyncParent();
									// For RENAME COLUMN x TO y the COLUMN token is passed in the
									// second slot; on the path without COLUMN it is null.
									return CreateAlterRename(renameToken, columnToken, oldName, toToken, newName);
								}
							}
						}
					}
				}
				// First failure with COLUMN tried: restore to just after RENAME, drop the COLUMN
				// token and run the body again. Example: if RENAME COLUMN x TO fails on the last
				// name, the retry reads COLUMN itself through Name.
				if((optionAmbiguityCheck & 1u) == 0u)
				{
					cursor.c.Restore();
					optionAmbiguityCheck |= 1u;
					columnToken = savedColumnToken;
					matchBody = true;
					continue;
				}
				// Both paths have failed, so the first form is abandoned and the constraint form
				// is tried next.
				cursor.c.Rollback();
				break;
			}
		}
		// Rewinds to the first form's root index so the constraint form re-reads RENAME from the
		// start.
		cursor.c.Reset(matchIndex);

		// RENAME CONSTRAINT Name TO Name
		Zenletia.Parsers.Coco.Token? constraintRenameToken = null;
		Zenletia.Parsers.Coco.Token? constraintToken = null;
		SqlName? oldConstraintName = null;
		Zenletia.Parsers.Coco.Token? constraintToToken = null;
		SqlName? newConstraintName = null;
		// Same shape as the body above, but CONSTRAINT is required, so there is no save and
		// restore for an optional keyword.
		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			if(cursor.c.MoveNext())
			{
				if(!(cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._RENAME, this, default(RObjectType)) ?? false))
					this.MλFailed(cursor.c.Value);
				else
				{
					this.MλMatched(cursor.c.Value);
					constraintRenameToken = cursor.c.Value;
					if(cursor.c.MoveNext())
					{
						if(!(cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._CONSTRAINT, this, default(RObjectType)) ?? false))
							this.MλFailed(cursor.c.Value);
						else
						{
							this.MλMatched(cursor.c.Value);
							constraintToken = cursor.c.Value;
							cursor.c.Save();
							var fragment = cursor.c.CreateFragment();
							var parsedOldName = Name(fragment);
							if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedOldName))
								cursor.c.Rollback();
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								oldConstraintName = parsedOldName;
								if(cursor.c.MoveNext())
								{
									if(!(cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._TO_, this, default(RObjectType)) ?? false))
										this.MλFailed(cursor.c.Value);
									else
									{
										this.MλMatched(cursor.c.Value);
										constraintToToken = cursor.c.Value;
										cursor.c.Save();
										fragment = cursor.c.CreateFragment();
										var parsedNewName = Name(fragment);
										if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedNewName))
											cursor.c.Rollback();
										else
										{
											cursor.c.Sync();
											cursor.c.Commit();
											newConstraintName = parsedNewName;
											cursor.c.SyncParent();
											// CreateAlterRename receives the CONSTRAINT token in
											// the same slot the first form uses for COLUMN.
											return CreateAlterRename(constraintRenameToken, constraintToken, oldConstraintName, constraintToToken, newConstraintName);
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Rewinds so the last form can match RENAME TO Name from the beginning.
		cursor.c.Reset(matchIndex);

		// RENAME TO Name
		Zenletia.Parsers.Coco.Token? tableRenameToken = null;
		Zenletia.Parsers.Coco.Token? tableToToken = null;
		SqlName? newTableName = null;
		// Only reached when neither earlier form matched. If Name accepts the TO token, RENAME TO
		// x would already have been taken by the first form.
		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			if(cursor.c.MoveNext())
			{
				if(!(cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._RENAME, this, default(RObjectType)) ?? false))
					this.MλFailed(cursor.c.Value);
				else
				{
					this.MλMatched(cursor.c.Value);
					tableRenameToken = cursor.c.Value;
					if(cursor.c.MoveNext())
					{
						if(!(cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._TO_, this, default(RObjectType)) ?? false))
							this.MλFailed(cursor.c.Value);
						else
						{
							this.MλMatched(cursor.c.Value);
							tableToToken = cursor.c.Value;
							cursor.c.Save();
							var fragment = cursor.c.CreateFragment();
							var parsedName = Name(fragment);
							if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName))
								cursor.c.Rollback();
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								newTableName = parsedName;
								cursor.c.SyncParent();
								// No middle token and no old name here, so both are passed as null
								// and only the new name is set.
								return CreateAlterRename(tableRenameToken, null, null, tableToToken, newTableName);
							}
						}
					}
				}
			}
		}
		cursor.c.Reset(matchIndex);
		// All three forms failed; null lets AlterTableRename report its own failure.
		return null;
	}
	/// <summary>
	/// Adapts SetSchema to a table action by wrapping its result with CreateAlterTableSetSchema,
	/// using the same save, commit and sync steps as the other alternatives.
	/// </summary>
	protected virtual PgAlterTableSetSchema? AlterTableSetSchema(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		var cursor = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
		var matchIndex = 0;
		//FirstMatch matching for return type
		if(s.MλAlloc(ref cursor))
		{
			matchIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			var setSchema = SetSchema(fragment);
			if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(setSchema))
				cursor.c.Rollback();
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return CreateAlterTableSetSchema(setSchema);
			}
		}
		cursor.c.Reset(matchIndex);
		// Returns null on a failed match so AlterTableAction goes on to the partition forms.
		return default(PgAlterTableSetSchema);
	}
}
