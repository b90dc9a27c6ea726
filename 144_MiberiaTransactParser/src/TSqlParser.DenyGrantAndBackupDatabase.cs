using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;

namespace Miberia.Transact.Parser
{
	using ST = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

	public partial class TSqlParser : SqlParser
	{
		/// <summary>
		/// Parses DENY, a privileges body, TO, a comma-separated role list of at least one role,
		/// then zero or more statement options. When a later part fails after DENY has matched, the
		/// grammar's recovery path is tried before giving up.
		/// </summary>
		protected virtual TSqlDenyStatement DenyStatement(in Fragment<Token> s)
		{
			// Set only once DENY has matched, so input that does not start with DENY is never
			// passed to recovery.
			var breakRecovery = false;
			//"Start of (single) Production DenyStatement returning TSqlDenyStatement"
			//"Start of Simple Sequence"
			//"Start (CursorForkFragment) of choice;"
			CursorForFragment<Token> c = default;
			int root = default;
			Token __DENY = default;
			ISqlPrivilegesBody privilegesBodyₒ = default;
			ISqlPrivilegesBody privilegesBody = default;
			Token TO = default;
			ISqlDataControlRole dataControlRole = default;
			IList<ISqlDataControlRole> _dataControlRoleₛ = default;
			IList<Token> commaₛ = default;
			ISqlDataControlRole dataControlRoleₒ = default;
			ISqlDataControlStatementOption denyOptₒ = default;
			IList<ISqlDataControlStatementOption> denyOptsₒ = default;
			(int role, int commas) backupDataControlRoleₛ = default;
			if (s.MλAlloc(out c))
			{
				//"Test if input has the correct RObjectType on the current position"
				root = c.RootIndex;
				if (c.MoveNext())
				{
					if (!(c.Value?.MλMatch(Tokens._DENY, this) ?? false))
					{
						MλFailed(c.Value);
						goto L0;
					}
					MλMatched(c.Value);
					//Assign Inputs
					__DENY = c.Value;
					//"Test if couldn't fallback"
					breakRecovery = true;
					//Save
					c.Save();
					//RULE CALLING START "Attribute privilegesBody"
					Fragment<Token> _fragment;
					_fragment = c.CreateFragment();
					//"Save Attribute Result on Temporal Variable"
					privilegesBody = PrivilegesBody(ref _fragment);
					if (ST.MλIsFail(privilegesBody))
					{
						c.Rollback();
						goto L0;
					}
					c.Sync();
					c.Commit();
					//RULE CALLING END
					//"Result assignment"
					privilegesBodyₒ = privilegesBody;
					//Finished Simple Sequence
					if (c.MoveNext())
					{
						if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._TO_, this) ?? false))
						{
							MλFailed(c.Value);
							goto L0;
						}
						MλMatched(c.Value);
						//Assign Inputs
						TO = c.Value;
						//Save
						c.Save();
						//RULE CALLING START "ListOfDataControlRoles"
						_fragment = c.CreateFragment();
						//"Save Attribute Result on Temporal Variable"
						dataControlRole = DataControlRole(ref _fragment);
						if (ST.MλIsFail(dataControlRole))
						{
							c.Rollback();
							goto L0;
						}
						c.Sync();
						c.Commit();
						MatcherOps.AddBinding(ref _dataControlRoleₛ, dataControlRole);
						while (true)
						{
							// Each pass saves before looking for a comma, so a trailing comma with
							// no role after it can be rolled back.
							c.Save();
							if (!c.MoveNext())
							{
								goto L1;
							}
							//Save backup Variable
							backupDataControlRoleₛ = (role: _dataControlRoleₛ is null ? 0 : _dataControlRoleₛ.Count, commas: commaₛ is null ? 0 : commaₛ.Count);
							if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this) ?? false))
							{
								MλFailed(c.Value);
								// Leaving here skips the role call for this pass; the trim below
								// still runs.
								break;
							}
							MλMatched(c.Value);
							MatcherOps.AddBinding(ref commaₛ, c.Value);
							c.Save();
							//Call Domain DataControlRole
							_fragment = c.CreateFragment();
							dataControlRoleₒ = DataControlRole(ref _fragment);
							if (ST.MλIsFail(dataControlRoleₒ))
							{
								c.Rollback();
								break;
							}
							c.Sync();
							c.Commit();
							MatcherOps.AddBinding(ref _dataControlRoleₛ, dataControlRoleₒ);
							// This commit pairs with the save at the top of the loop; the commit
							// above pairs with the save before the role call.
							c.Commit(); //No predicate is just a commit.
						}
						// This runs only after a break, and removes a comma that was added without
						// a role after it. For example, with 2 roles and 1 comma, a pass that
						// matches "," (commas become 2) but then fails on the role is trimmed back
						// to 1 comma.
						MatcherOps.SetLength(_dataControlRoleₛ, backupDataControlRoleₛ.role);
						MatcherOps.SetLength(commaₛ, backupDataControlRoleₛ.commas);
					// Reached directly when input runs out after a complete role. The trim is not
					// needed there, because nothing was added in that pass.
					L1:;
						//Invoke Rollback
						c.Rollback();
						// Options are optional, so zero matches still leaves the statement
						// successful.
						var backupDenyOptsₒ = denyOptsₒ is null ? 0 : denyOptsₒ.Count;
						while (true)
						{
							//Save
							c.Save();
							//RULE CALLING START "DataControlStatementOption"
							_fragment = c.CreateFragment();
							//"Save Attribute Result on Temporal Variable"
							denyOptₒ = DataControlStatementOption(ref _fragment);
							if (ST.MλIsFail(denyOptₒ))
							{
								c.Rollback();
								break;
							}
							c.Sync();
							c.Commit();
							MatcherOps.AddBinding(ref denyOptsₒ, denyOptₒ);
							// The backup follows every success, so the trim below keeps exactly
							// the options matched so far.
							backupDenyOptsₒ = denyOptsₒ is null ? 0 : denyOptsₒ.Count;
						}
						MatcherOps.SetLength(denyOptsₒ, backupDenyOptsₒ);
						//Match the Sub Element "denyOpts:*"
						//Success Case
						goto L2;
					}
				}
			//Test if couldn't fallback
			L0:;
			}
			// Any failure returns the cursor to where this production started, so the caller or
			// recovery sees untouched input.
			c.Reset(root);
			goto L3;
		L2:;
			c.SyncParent();
			return CreateDenyStatement(__DENY, privilegesBodyₒ, TO, _dataControlRoleₛ, commaₛ, denyOptsₒ);
		L3:;
			TSqlDenyStatement denyStatement = default;
			TSqlDenyStatement denyStatementₒ = default;
			// Recovery is attempted only when DENY matched. If recovery also fails, the result is
			// null.
			if (breakRecovery)
			{
				denyStatement = base.TryRecover<TSqlDenyStatement>(in s, DenyStatementRecovery, TSqlDenyStatement.Factory);
				if (!ST.MλIsFail(denyStatement))
				{
					denyStatementₒ = denyStatement;
					return denyStatementₒ;
				}
			}
			return null;
		}
		/// <summary>
		/// A lone EXEC keyword forms an execute grant. Anything else is handed to the base grammar
		/// from the original position.
		/// </summary>
		protected override ISqlGrant Grant(in Fragment<Token> s)
		{
			//"Start (CursorForkFragment) of choice;"
			CursorForFragment<Token> c = default;
			int root = default;
			Token EXEC = default;
			if (s.MλAlloc(out c))
			{
				//"Test if input has the correct RObjectType on the current position"
				root = c.RootIndex;
				if (c.MoveNext())
				{
					if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._EXEC, this) ?? false))
					{
						MλFailed(c.Value);
						goto L0;
					}
					MλMatched(c.Value);
					//Assign Inputs
					EXEC = c.Value;
					//Success Case
					goto L1;
				}
			//Test if couldn't fallback
			L0:;
			}
			// Resetting to the start position is required before delegating, or the base parser
			// would begin after the consumed token.
			c.Reset(root);
			goto L2;
		L1:;
			c.SyncParent();
			return CreateExecuteGrant(EXEC);
		L2:;
			return base.Grant(in s);
		}
		/// <summary>
		/// Parses ALL with an optional PRIVILEGES after it. Bit 0b01 of errorSet records that the
		/// optional word has already been given up.
		/// </summary>
		protected override SqlAllPrivileges AllPrivileges(in Fragment<Token> s)
		{
			//"Start of (single) Production AllPrivileges returning SqlAllPrivileges"
			//"Start (CursorForkFragment) of choice;"
			CursorForFragment<Token> c = default;
			uint errorSet = 0b00;
			int root = default;
			Token ALL = default;
			Token PRIVILEGESₒ = default;
			Token PRIVILEGESₒ1 = PRIVILEGESₒ;
			if (s.MλAlloc(out c))
			{
				//"Test if input has the correct RObjectType on the current position"
				root = c.RootIndex;
				if (!c.MoveNext())
				{
					goto L0;
				}
				if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL, this) ?? false))
				{
					MλFailed(c.Value);
					goto L0;
				}
				MλMatched(c.Value);
				//Assign Inputs
				ALL = c.Value;
				// This save marks the position just after ALL, which is restored when PRIVILEGES
				// is absent.
				c.Save();
				if (!c.MoveNext())
				{
					// End of input after ALL still succeeds, with ALL alone.
					errorSet = errorSet | 0b01;
					goto L1;
				}
				else
				{
					errorSet = errorSet & ~0b01u;
					//Save the value of L-Value to the backup
					PRIVILEGESₒ1 = PRIVILEGESₒ;
					if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._PRIVILEGES, this) ?? false))
					{
						MλFailed(c.Value);
					}
					else
					{
						MλMatched(c.Value);
						//Assign Inputs
						PRIVILEGESₒ = c.Value;
						goto L1;
					}
				}
			}
			// A following token that is not PRIVILEGES lands here. The cursor goes back to just
			// after ALL and the production succeeds without PRIVILEGES, leaving that token for the
			// caller.
			if ((errorSet & 0b01) == 0b00) //Is sub-production PRIVILEGESₒ failed ?
			{
				c.Restore(); //Restore the cursor to the last commit point.
				errorSet = errorSet | 0b01; //Flags as already fixed
				PRIVILEGESₒ = PRIVILEGESₒ1; //Go back to previous state
				goto L1;
			}
			c.Rollback();
		//Test if couldn't fallback
		L0:;
			c.Reset(root);
			goto L2;
		L1:;
			c.SyncParent();
			return CreateAllPrivileges(ALL, PRIVILEGESₒ);
		L2:;
			return null;
		}

		/// <summary>
		/// Tries a parenthesized data-changing statement as a table source first, then falls back
		/// to the base grammar from the original position.
		/// </summary>
		protected override SqlFromElement FromElement(in Fragment<Token> s)
		{
			//"Start (CursorForkFragment) of choice;"
			CursorForFragment<Token> c = default;
			int root = default;
			TSqlDmlTableFactor tableFactor = default;
			TSqlDmlTableFactor tableFactorₒ = default;
			if (s.MλAlloc(out c))
			{
				//"Test if input has the correct RObjectType on the current position"
				root = c.RootIndex;
				c.Save();
				//RULE CALLING START "DmlTableFactor"
				Fragment<Token> _fragment;
				_fragment = c.CreateFragment();
				//"Save Attribute Result on Temporal Variable"
				tableFactor = DmlTableFactor(in _fragment);
				if (ST.MλIsFail(tableFactor))
				{
					c.Rollback();
					goto L0;
				}
				c.Sync();
				c.Commit();
				//RULE CALLING END
				//"Result assignment"
				tableFactorₒ = tableFactor;
				//Success Case
				goto L1;
			//Test if couldn't fallback
			L0:;
			}
			c.Reset(root);
			goto L2;
		L1:;
			c.SyncParent();
			return tableFactorₒ;
		L2:;
			return base.FromElement(in s);
		}
		/// <summary>
		/// A table source followed by its option sequence. If the option sequence reports failure,
		/// the whole production fails and returns null.
		/// </summary>
		protected virtual TSqlDmlTableFactor DmlTableFactor(in Fragment<Token> s)
		{
			//"Start of (single) Production DmlTableFactor returning TSqlDmlTableFactor"
			//"Start (CursorForkFragment) of choice;"
			CursorForFragment<Token> c = default;
			int root = default;
			TSqlDmlTableFactorSource dmlTableFactorSource = default;
			TSqlDmlTableFactorSource dmlTableFactorSourceₒ = default;
			IList<ISqlTableFactorOption> @tableFactorOption = default;
			if (s.MλAlloc(out c))
			{
				//"Test if input has the correct RObjectType on the current position"
				root = c.RootIndex;
				c.Save();
				//RULE CALLING START "DmlTableFactorSource"
				Fragment<Token> _fragment;
				_fragment = c.CreateFragment();
				//"Save Attribute Result on Temporal Variable"
				dmlTableFactorSource = DmlTableFactorSource(in _fragment);
				if (ST.MλIsFail(dmlTableFactorSource))
				{
					c.Rollback();
					goto L0;
				}
				c.Sync();
				c.Commit();
				//RULE CALLING END
				//"Result assignment"
				dmlTableFactorSourceₒ = dmlTableFactorSource;
				c.Save();
				_fragment = c.CreateFragment();
				if (!ST.MλIsFail(SeqTableFactorOption(ref _fragment, out @tableFactorOption)))
				{
					c.Sync();
					c.Commit();
					goto L1;
				}
				c.Rollback();
			//Test if couldn't fallback
			L0:;
			}
			c.Reset(root);
			goto L2;
		L1:;
			c.SyncParent();
			return CreateDmlTableFactor(dmlTableFactorSourceₒ, tableFactorOption);
		L2:;
			return null;
		}

		/// <summary>
		/// Matches "(" DML ")". A missing closing parenthesis or end of input fails the whole
		/// production.
		/// </summary>
		protected virtual TSqlDmlTableFactorSource DmlTableFactorSource(in Fragment<Token> s)
		{
			//"Start (CursorForkFragment) of choice;"
			CursorForFragment<Token> c = default;
			int root = default;
			Token lpar = default;
			ISqlDml dml = default;
			ISqlDml dmlₒ = default;
			Token rpar = default;
			if (s.MλAlloc(out c))
			{
				//"Test if input has the correct RObjectType on the current position"
				root = c.RootIndex;
				if (c.MoveNext())
				{
					if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this) ?? false))
					{
						MλFailed(c.Value);
						goto L0;
					}
					MλMatched(c.Value);
					//Assign Inputs
					lpar = c.Value;
					c.Save();
					//RULE CALLING START "DML"
					Fragment<Token> _fragment;
					_fragment = c.CreateFragment();
					//"Save Attribute Result on Temporal Variable"
					dml = Dml(ref _fragment);
					if (ST.MλIsFail(dml))
					{
						c.Rollback();
						goto L0;
					}
					c.Sync();
					c.Commit();
					//RULE CALLING END
					//"Result assignment"
					dmlₒ = dml;
					//Finished Simple Sequence
					if (c.MoveNext())
					{
						if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this) ?? false))
						{
							MλFailed(c.Value);
							goto L0;
						}
						MλMatched(c.Value);
						//Assign Inputs
						rpar = c.Value;
						//Success Case
						goto L1;
					}
				}
			//Test if couldn't fallback
			L0:;
			}
			c.Reset(root);
			goto L2;
		L1:;
			c.SyncParent();
			return CreateDmlTableFactorSource(lpar, dmlₒ, rpar);
		L2:;
			return null;
		}

		/// <summary>
		/// Parses BACKUP DATABASE|LOG name [READ_WRITE_FILEGROUPS] [, file list] [TO device] mirror
		/// clauses [WITH clause]. Each errorSet bit marks one optional or alternative part already
		/// given up: 0b10000 DATABASE/LOG, 0b01000 READ_WRITE_FILEGROUPS, 0b00100 comma file list,
		/// 0b00010 TO device, 0b00001 WITH clause. A failure label clears its part and resumes at
		/// the next step. If its bit is already set, it falls through to the label of the earlier
		/// part.
		/// </summary>
		protected virtual TSqlBackupDatabase BackupDatabase(in Fragment<Token> s)
		{
			//"Start of (single) Production BackupDatabase returning TSqlBackupDatabase"
			//"Start (CursorForkFragment) of choice;"
			CursorForFragment<Token> c = default;
			uint errorSet = 0b00000;
			int root = default;
			Token BACKUP = default;
			Token DATABASEₒ = default;
			SqlName atNmOrNm = default;
			SqlName atNmOrNmₒ = default;
			Token _READ_WRITE_FILEGROUPSₒ = default;
			Token COMMAₒ = default;
			IList<TSqlFileOrFilegroups> fileOrFilegroupₒ = default;
			IList<Token> commaPointsₒ = default;
			TSqlToBackupDevice toBackupDevice = default;
			TSqlToBackupDevice toBackupDeviceₒ = default;
			IList<TSqlMirrorToClause> mirrorTo = default;
			IList<Token> mirrorToClauseCommaPointsₒ = default;
			TSqlBackupWithClause backupWithClause = default;
			TSqlBackupWithClause backupWithClauseₒ = default;
			var backupWithClauseₒ1 = backupWithClauseₒ;
			var toBackupDeviceₒ1 = toBackupDeviceₒ;
			//Describe the start sequence of composite for: commaPoints
			(IList<Token> commaPointsₒ, IList<TSqlFileOrFilegroups> fileOrFilegroupₒ, Token COMMAₒ) backupCommaPointsₒ = default;
			var _READ_WRITE_FILEGROUPSₒ1 = _READ_WRITE_FILEGROUPSₒ;
			Fragment<Token> _fragment;
			if (!s.MλAlloc(out c))
			{
				goto L14;
			}
			//"Test if input has the correct RObjectType on the current position"
			root = c.RootIndex;
			if (!c.MoveNext())
			{
				// Input ending after BACKUP fails at once; there is no DATABASE or LOG to try.
				goto L10;
			}
			if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._BACKUP, this) ?? false))
			{
				MλFailed(c.Value);
				goto L10;
			}
			MλMatched(c.Value);
			//Assign Inputs
			BACKUP = c.Value;
			if (!c.MoveNext())
			{
				goto L10;
			}
			//start of backup
			c.Save();
			errorSet = errorSet & ~0b10000u;
			if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._DATABASE, this) ?? false))
			{
				MλFailed(c.Value);
				goto L9;
			}
			MλMatched(c.Value);
		// Both DATABASE and the LOG alternative reach this point, so DATABASEₒ holds whichever
		// keyword matched.
		L0:;
			DATABASEₒ = c.Value;
			c.Save();
			_fragment = c.CreateFragment();
			atNmOrNm = AtNameOrName(in _fragment);
			if (ST.MλIsFail(atNmOrNm))
			{
				c.Rollback();
				goto L8;
			}
			c.Sync();
			c.Commit();
			atNmOrNmₒ = atNmOrNm;
			c.Save();
			if (!c.MoveNext())
			{
				errorSet = errorSet | 0b01000;
			}
			else
			{
				errorSet = errorSet & ~0b01000u;
				_READ_WRITE_FILEGROUPSₒ1 = _READ_WRITE_FILEGROUPSₒ;
				if (!(c.Value?.MλMatch(Tokens._READ_WRITE_FILEGROUPS, this) ?? false))
				{
					MλFailed(c.Value);
					goto L7;
				}
				MλMatched(c.Value);
				_READ_WRITE_FILEGROUPSₒ = c.Value;
			}
		L1:;
			c.Save();
			if (!c.MoveNext())
			{
				errorSet = errorSet | 0b00100;
			}
			else
			{
				errorSet = errorSet & ~0b00100u;
				// Snapshot taken before the comma, so a failed file list restores all three values
				// together.
				backupCommaPointsₒ = (commaPointsₒ: commaPointsₒ, fileOrFilegroupₒ: fileOrFilegroupₒ, COMMAₒ: COMMAₒ);
				if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this) ?? false))
				{
					MλFailed(c.Value);
					goto L6;
				}
				MλMatched(c.Value);
				COMMAₒ = c.Value;
				c.Save();
				_fragment = c.CreateFragment();
				// The file list may hold zero or more entries separated by commas.
				if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(base.Seq(this, ref _fragment, new SequenceElementParser<TSqlFileOrFilegroups, TSqlParser>((p, s2) => p.FileOrFilegroups(in s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref fileOrFilegroupₒ, ref commaPointsₒ, false, 0, int.MaxValue)))
				{
					goto L12;
				}
				c.Sync();
				c.Commit();
			}
		L2:;
			c.Save();
			errorSet = errorSet & ~0b00010u;
			toBackupDeviceₒ1 = toBackupDeviceₒ;
			c.Save();
			_fragment = c.CreateFragment();
			toBackupDevice = ToBackupDevice(in _fragment);
			if (ST.MλIsFail(toBackupDevice))
			{
				c.Rollback();
				goto L5;
			}
			c.Sync();
			c.Commit();
			toBackupDeviceₒ = toBackupDevice;
		L3:;
			c.Save();
			_fragment = c.CreateFragment();
			// Mirror clauses are a comma-separated list of zero or more entries. A failure goes
			// through L11, which rolls back and then treats the TO device as absent.
			if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(base.Seq(this, ref _fragment, new SequenceElementParser<TSqlMirrorToClause, TSqlParser>((p, s2) => p.MirrorToClause(in s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref mirrorTo, ref mirrorToClauseCommaPointsₒ, false, 0, int.MaxValue)))
			{
				goto L11;
			}
			c.Sync();
			c.Commit();
			c.Save();
			errorSet = errorSet & ~0b00001u;
			backupWithClauseₒ1 = backupWithClauseₒ;
			c.Save();
			_fragment = c.CreateFragment();
			backupWithClause = BackupWithClause(in _fragment);
			if (ST.MλIsFail(backupWithClause))
			{
				c.Rollback();
			}
			else
			{
				c.Sync();
				c.Commit();
				backupWithClauseₒ = backupWithClause;
				goto L13;
			}
		L4:;
			// WITH is optional. On failure, the cursor is restored and the statement succeeds
			// without it.
			if ((errorSet & 0b00001) == 0b00) //Is sub-production backupWithClauseₒ failed ?
			{
				errorSet = errorSet | 0b00001;
				c.Restore();
				backupWithClauseₒ = backupWithClauseₒ1;
				goto L13;
			}
			c.Rollback();
		L5:;
			if ((errorSet & 0b00010) == 0b00) //Is sub-production toBackupDeviceₒ failed ?
			{
				errorSet = errorSet | 0b00010;
				c.Restore(); //Restore the cursor to the last commit point.
				toBackupDeviceₒ = toBackupDeviceₒ1; //Go back to previous state
				goto L3;
			}
			c.Rollback();
		L6:;
			if ((errorSet & 0b00100) == 0b00) //Is sub-production COMMAₒ failed ?
			{
				c.Restore();
				errorSet = errorSet | 0b00100;
				commaPointsₒ = backupCommaPointsₒ.commaPointsₒ;
				fileOrFilegroupₒ = backupCommaPointsₒ.fileOrFilegroupₒ;
				COMMAₒ = backupCommaPointsₒ.COMMAₒ;
				goto L2;
			}
			c.Rollback();
		L7:;
			if ((errorSet & 0b01000) == 0b00) //Is sub-production _READ_WRITE_FILEGROUPSₒ failed ?
			{
				c.Restore();
				errorSet = errorSet | 0b01000;
				_READ_WRITE_FILEGROUPSₒ = _READ_WRITE_FILEGROUPSₒ1;
				goto L1;
			}
			c.Rollback();
		L8:;
			c.Restore();
		L9:;
			// When DATABASE does not match, LOG is tried once in its place, and parsing resumes at
			// the name. The bit prevents a second try, which would loop.
			if ((errorSet & 0b10000) == 0b00) //Is sub-production DATABASEₒ failed ?
			{
				errorSet = errorSet | 0b10000;
				if (c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._LOG, this) ?? false)
				{
					MλMatched(c.Value);
					goto L0;
				}
				MλFailed(c.Value);
			}
			c.Rollback();
		L10:;
			// No alternative is left, so the cursor returns to the start and null is returned.
			c.Reset(root);
			goto L14;
		L11:;
			c.Rollback();
			goto L5;
		L12:;
			c.Rollback();
			goto L6;
		L13:;
			c.SyncParent();
			return CreateBackupDatabase(BACKUP, DATABASEₒ, atNmOrNmₒ, _READ_WRITE_FILEGROUPSₒ, COMMAₒ, fileOrFilegroupₒ, commaPointsₒ, toBackupDeviceₒ, mirrorTo, mirrorToClauseCommaPointsₒ, backupWithClauseₒ);
		L14:;
			return null;
		}
	}
}
