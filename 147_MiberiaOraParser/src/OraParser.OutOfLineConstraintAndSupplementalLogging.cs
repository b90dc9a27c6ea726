/*
 * Parses two kinds of SQL DDL by recursive descent over a token fragment: an out-of-line table
 * constraint with an optional state and a NOPRECHECK or PRECHECK marker, and the SUPPLEMENTAL LOG
 * properties with their GROUP and DATA ... COLUMNS sub-clauses. Each method allocates a cursor
 * from its fragment, matches keywords in order and passes sub-rules a child fragment made at the
 * current position. On success it builds the node through a Create* factory. Around each sub-rule
 * and optional part the cursor is checkpointed with Save; Sync and Commit keep a match, while
 * Rollback, Restore or Reset undo one. SupplementalLoggingProps calls SupplementalLogGrpClause and
 * SupplementalIdKeyClause, and the group clause calls ColumnNoLog for each listed column.
 */
using System.Collections;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
namespace Miberia.Ora.Parser;

public partial class OraParser : SqlParser
{
	//SqlOutOfLineConstraint = ?isInSequence TableConstraintDefinition ConstraintState? &(_COMMA | _RPAR) (_NOPRECHECK | _PRECHECK)? | TableConstraintDefinition ConstraintState? (_NOPRECHECK | _PRECHECK)?;
	protected virtual OraColumnOutOfLineConstraint OutOfLineConstraint(in Fragment<Token> s, bool isInSequence)
	{
		// Two alternatives are tried in order. The first requires isInSequence and a comma or
		// right parenthesis after the constraint. If it fails, or isInSequence is false, control
		// falls through to the plain alternative further down, which parses the definition again
		// from the start.
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		int sliceRootIndex = 0;
		SqlTableConstraintDefinition definitionResult = null;
		SqlTableConstraintDefinition definition = null;
		Slice<Token> value = default(Slice<Token>);
		OraConstraintState stateResult = null;
		OraConstraintState state = null;
		Token checkToken = null;
		// The backups hold the values restored when an optional part fails to match.
		Token checkTokenBackup = checkToken;
		OraConstraintState stateBackup = state;
		// The first alternative is entered only when isInSequence matches true; otherwise the miss
		// is recorded and control goes straight to the second alternative.
		if (MatchOps.MλMatch(isInSequence, true, this, default(RStructType)))
		{
			MatchOps.MλMatched(this, isInSequence);
			if (s.MλAlloc(out cursor))
			{
				rootIndex = cursor.c.RootIndex;
				// Checkpoint before the required definition. On failure Rollback discards it,
				// Reset returns to rootIndex, and the second alternative runs next.
				cursor.c.Save();
				definitionResult = TableConstraintDefinition(cursor.c.CreateFragment());
				if (definitionResult.MλIsFail())
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					definition = definitionResult;
					sliceRootIndex = cursor.c.RootIndex + 1;
					// Two checkpoints are taken here. ConstraintState's attempt uses the inner
					// one, and the outer one lets the loop below rewind past an already matched
					// state and retry without it.
					cursor.c.Save();
					stateBackup = state;
					cursor.c.Save();
					stateResult = ConstraintState(cursor.c.CreateFragment());
					// stateSkipped marks the state as already absent, so the retry loop makes at
					// most two passes.
					bool stateSkipped = false;
					if (stateResult.MλIsFail())
					{
						cursor.c.Rollback();
						stateSkipped = true;
						cursor.c.Restore();
						state = stateBackup;
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						state = stateResult;
					}
					// Each pass checks what follows the definition and state. Example: the state
					// parses but the next item is neither comma nor right parenthesis, so the
					// second pass rewinds to before the state, sets state to null and checks
					// again. If that also fails, the loop breaks.
					while (true)
					{
						cursor.c.CreateSlice(sliceRootIndex, out value);
						Token item = null;
						// The following item is read with GetRelativeItem at offset 1 and tested
						// against COMMA first, then RPAR; a null item counts as a mismatch.
						if (Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref cursor.c, 1, ref item))
						{
							bool isFollowed;
							if (item is null || !item.MλMatch(AnsiTokens._COMMA, this))
							{
								MλFailed(item);
								isFollowed = item is not null && item.MλMatch(AnsiTokens._RPAR, this);
								if (isFollowed)
								{
									MλMatched(item);
								}
								else
								{
									MλFailed(item);
								}
							}
							else
							{
								MλMatched(item);
								isFollowed = true;
							}
							if (isFollowed)
							{
								// Optional marker: NOPRECHECK is tried before PRECHECK. With no
								// next token, or neither keyword, Restore returns to this
								// checkpoint and checkToken keeps its earlier value.
								cursor.c.Save();
								if (!cursor.c.MoveNext())
								{
									cursor.c.Restore();
								}
								else
								{
									checkTokenBackup = checkToken;
									if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._NOPRECHECK, this))
									{
										MλMatched(cursor.c.Value);
										checkToken = cursor.c.Value;
									}
									else
									{
										MλFailed(cursor.c.Value);
										if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._PRECHECK, this))
										{
											MλMatched(cursor.c.Value);
											checkToken = cursor.c.Value;
										}
										else
										{
											MλFailed(cursor.c.Value);
											cursor.c.Restore();
											checkToken = checkTokenBackup;
										}
									}
								}
								// SyncParent is called on each success path of these methods just
								// before the Create* factory.
								cursor.c.SyncParent();
								return CreateOutOflineConstraint(definition, state, checkToken);
							}
						}
						if (stateSkipped)
						{
							break;
						}
						stateSkipped = true;
						cursor.c.Restore();
						state = stateBackup;
					}
					// Both passes failed. Drop the outer checkpoint and return to rootIndex before
					// the second alternative.
					cursor.c.Rollback();
				}
				cursor.c.Reset(rootIndex);
			}
			else
			{
				// When no cursor could be allocated, only a PRECHECK token is examined, and the
				// constraint is built with a null definition and state.
				cursor.c.Restore();
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._PRECHECK, this))
				{
					MλFailed(cursor.c.Value);
					cursor.c.Restore();
					checkToken = checkTokenBackup;
				}
				else
				{
					MλMatched(cursor.c.Value);
					checkToken = cursor.c.Value;
				}
				cursor.c.SyncParent();
				return CreateOutOflineConstraint(definition, state, checkToken);
			}
		}
		else
		{
			MatchOps.MλFailed(this, isInSequence);
		}
		// Second alternative: the definition is required and the state and marker are optional,
		// with no check on what follows. Separate locals keep values set by the first attempt out
		// of this result.
		SqlTableConstraintDefinition tableDefinitionResult = null;
		SqlTableConstraintDefinition tableDefinition = null;
		OraConstraintState constraintStateResult = null;
		OraConstraintState constraintState = null;
		Token precheckToken = null;
		Token precheckTokenBackup = precheckToken;
		OraConstraintState constraintStateBackup = constraintState;
		if (!s.MλAlloc(out cursor))
		{
			cursor.c.Restore();
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._PRECHECK, this))
			{
				MλFailed(cursor.c.Value);
				cursor.c.Restore();
				precheckToken = precheckTokenBackup;
			}
			else
			{
				MλMatched(cursor.c.Value);
				precheckToken = cursor.c.Value;
			}
			cursor.c.SyncParent();
			return CreateOutOflineConstraint(tableDefinition, constraintState, precheckToken);
		}
		rootIndex = cursor.c.RootIndex;
		cursor.c.Save();
		tableDefinitionResult = TableConstraintDefinition(cursor.c.CreateFragment());
		// Without a table constraint definition there is no constraint, so roll back, rewind to
		// rootIndex and return null.
		if (tableDefinitionResult.MλIsFail())
		{
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return null;
		}
		cursor.c.Sync();
		cursor.c.Commit();
		tableDefinition = tableDefinitionResult;
		// Outer and inner checkpoints around the optional state, as in the first alternative,
		// though here a failed state is simply skipped.
		cursor.c.Save();
		constraintStateBackup = constraintState;
		cursor.c.Save();
		constraintStateResult = ConstraintState(cursor.c.CreateFragment());
		if (constraintStateResult.MλIsFail())
		{
			cursor.c.Rollback();
			cursor.c.Restore();
			constraintState = constraintStateBackup;
		}
		else
		{
			cursor.c.Sync();
			cursor.c.Commit();
			constraintState = constraintStateResult;
		}
		// Same optional NOPRECHECK or PRECHECK marker as above; a miss restores the position and
		// keeps precheckToken null.
		cursor.c.Save();
		if (!cursor.c.MoveNext())
		{
			cursor.c.Restore();
		}
		else
		{
			precheckTokenBackup = precheckToken;
			if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._NOPRECHECK, this))
			{
				MλMatched(cursor.c.Value);
				precheckToken = cursor.c.Value;
			}
			else
			{
				MλFailed(cursor.c.Value);
				if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._PRECHECK, this))
				{
					MλMatched(cursor.c.Value);
					precheckToken = cursor.c.Value;
				}
				else
				{
					MλFailed(cursor.c.Value);
					cursor.c.Restore();
					precheckToken = precheckTokenBackup;
				}
			}
		}
		cursor.c.SyncParent();
		return CreateOutOflineConstraint(tableDefinition, constraintState, precheckToken);
	}
	//SqlSupplementalLoggingProps = _SUPPLEMENTAL _LOG SupplementalLogGrpClause? SupplementalIdKeyClause?;
	protected virtual OraSupplementalLoggingProps SupplementalLoggingProps(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		int sliceRootIndex = 0;
		Token supplementalToken = null;
		Token logToken = null;
		OraSupplementalLogGrpClause logGrpClauseResult = null;
		OraSupplementalLogGrpClause logGrpClause = null;
		Slice<Token> value = default(Slice<Token>);
		OraSupplementalIdKeyClause idKeyClauseResult = null;
		OraSupplementalIdKeyClause idKeyClause = null;
		OraSupplementalIdKeyClause idKeyClauseBackup = idKeyClause;
		OraSupplementalLogGrpClause logGrpClauseBackup = logGrpClause;
		// logGrpClauseSkipped records that the group clause is already absent, which ends the
		// outer retry loop below.
		bool logGrpClauseSkipped = false;
		// SUPPLEMENTAL then LOG are required in order. A missing token or a mismatch rewinds to
		// rootIndex and returns null.
		if (s.MλAlloc(out cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._SUPPLEMENTAL, this))
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			MλMatched(cursor.c.Value);
			supplementalToken = cursor.c.Value;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._LOG, this))
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			MλMatched(cursor.c.Value);
			logToken = cursor.c.Value;
			// The outer checkpoint lets the retry loop drop a matched group clause later; the
			// inner one covers this attempt.
			cursor.c.Save();
			logGrpClauseBackup = logGrpClause;
			cursor.c.Save();
			logGrpClauseResult = SupplementalLogGrpClause(cursor.c.CreateFragment());
			if (logGrpClauseResult.MλIsFail())
			{
				cursor.c.Rollback();
				logGrpClauseSkipped = true;
				cursor.c.Restore();
				logGrpClause = logGrpClauseBackup;
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				logGrpClause = logGrpClauseResult;
			}
		}
		else
		{
			// With no cursor, the group clause is marked skipped and left null before the loop.
			cursor.c.Restore();
			idKeyClause = idKeyClauseBackup;
			cursor.c.CreateSlice(sliceRootIndex, out value);
			cursor.c.Rollback();
			logGrpClauseSkipped = true;
			cursor.c.Restore();
			logGrpClause = logGrpClauseBackup;
		}
		// The loops try the combinations in this order: group and id-key, group only, id-key only,
		// neither. The outer loop drops the group clause and the inner loop drops the id-key
		// clause. A combination is tried only if its clauses actually parsed.
		while (true)
		{
			// sliceRootIndex is taken one past the current root index before each id-key attempt
			// and passed to CreateSlice below.
			sliceRootIndex = cursor.c.RootIndex + 1;
			cursor.c.Save();
			idKeyClauseBackup = idKeyClause;
			cursor.c.Save();
			idKeyClauseResult = SupplementalIdKeyClause(cursor.c.CreateFragment());
			bool idKeyClauseSkipped = false;
			if (idKeyClauseResult.MλIsFail())
			{
				cursor.c.Rollback();
				idKeyClauseSkipped = true;
				cursor.c.Restore();
				idKeyClause = idKeyClauseBackup;
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				idKeyClause = idKeyClauseResult;
			}
			while (true)
			{
				cursor.c.CreateSlice(sliceRootIndex, out value);
				// Accepts only when exactly one of the two clauses is present. Example: GROUP g
				// (a) followed by a DATA ... COLUMNS clause parses both, and that pair is
				// rejected. The group-only combination is then returned, with the DATA clause
				// restored and left unconsumed. With neither clause present, every combination
				// fails and null is returned.
				if ((logGrpClause is not null || idKeyClause is not null) && (logGrpClause is null || idKeyClause is null))
				{
					cursor.c.SyncParent();
					return CreateOraSupplementalLoggingProps(supplementalToken, logToken, logGrpClause, idKeyClause);
				}
				if (idKeyClauseSkipped)
				{
					break;
				}
				idKeyClauseSkipped = true;
				cursor.c.Restore();
				idKeyClause = idKeyClauseBackup;
			}
			// Discard this pass's id-key checkpoint before deciding whether to retry without the
			// group clause.
			cursor.c.Rollback();
			if (logGrpClauseSkipped)
			{
				break;
			}
			logGrpClauseSkipped = true;
			cursor.c.Restore();
			logGrpClause = logGrpClauseBackup;
		}
		// Every combination failed, so undo everything back to rootIndex and return null.
		cursor.c.Rollback();
		cursor.c.Reset(rootIndex);
		return null;
	}
	//SqlSupplementalLogGrpClause = _GROUP Name _LPAR SqlText:ColumnNoLog (_COMMA SqlText:ColumnNoLog)* _RPAR (_ALWAYS)?;
	protected virtual OraSupplementalLogGrpClause SupplementalLogGrpClause(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token groupToken = null;
		SqlName sqlName = null;
		SqlName name = null;
		Token lparToken = null;
		IList<OraColumnNoLog> groups = null;
		IList<Token> commas = null;
		Token rparToken = null;
		Token alwaysToken = null;
		Token alwaysTokenBackup = alwaysToken;
		// GROUP, a name and LPAR are required in that order; the first miss rewinds to rootIndex
		// and returns null.
		if (s.MλAlloc(out cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._GROUP, this))
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			MλMatched(cursor.c.Value);
			groupToken = cursor.c.Value;
			cursor.c.Save();
			sqlName = Name(cursor.c.CreateFragment());
			if (sqlName.MλIsFail())
			{
				cursor.c.Rollback();
				cursor.c.Reset(rootIndex);
				return null;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			name = sqlName;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._LPAR, this))
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			MλMatched(cursor.c.Value);
			lparToken = cursor.c.Value;
			cursor.c.Save();
			// Seq parses ColumnNoLog items separated by commas into groups and commas, with bounds
			// 1 and int.MaxValue. If no column parses, the whole clause fails.
			if (base.Seq<OraColumnNoLog, OraParser>(this, cursor.c.CreateFragment(), (OraParser p, Fragment<Token> s2) => p.ColumnNoLog(in s2), AnsiTokens._COMMA, ref groups, ref commas, false, 1, int.MaxValue).MλIsFail())
			{
				cursor.c.Rollback();
				cursor.c.Reset(rootIndex);
				return null;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._RPAR, this))
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			MλMatched(cursor.c.Value);
			rparToken = cursor.c.Value;
			// Checkpoint before the optional ALWAYS. Running out of tokens returns at once; any
			// other token is marked failed and undone by the Restore at the end.
			cursor.c.Save();
			if (!cursor.c.MoveNext())
			{
				cursor.c.SyncParent();
				return CreateSupplementalLogGrpClause(groupToken, name, lparToken, groups, commas, rparToken, alwaysToken);
			}
			alwaysTokenBackup = alwaysToken;
			if (cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._ALWAYS, this))
			{
				MλMatched(cursor.c.Value);
				alwaysToken = cursor.c.Value;
				cursor.c.SyncParent();
				return CreateSupplementalLogGrpClause(groupToken, name, lparToken, groups, commas, rparToken, alwaysToken);
			}
			MλFailed(cursor.c.Value);
		}
		// Reached when ALWAYS did not match, or no cursor was allocated. Restore undoes the
		// MoveNext, and the clause is built without ALWAYS.
		cursor.c.Restore();
		alwaysToken = alwaysTokenBackup;
		cursor.c.SyncParent();
		return CreateSupplementalLogGrpClause(groupToken, name, lparToken, groups, commas, rparToken, alwaysToken);
	}
	//SqlColumnNoLog = Name (_NO _LOG)?;
	protected virtual OraColumnNoLog ColumnNoLog(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		SqlName sqlName = null;
		SqlName name = null;
		Token noToken = null;
		Token logToken = null;
		x<Token, Token> noLogBackup = null;
		if (s.MλAlloc(out cursor))
		{
			// The column name is required; if it fails, rewind to rootIndex and return null.
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			sqlName = Name(cursor.c.CreateFragment());
			if (sqlName.MλIsFail())
			{
				cursor.c.Rollback();
				cursor.c.Reset(rootIndex);
				return null;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			name = sqlName;
			// Checkpoint before the optional NO LOG pair; if no token follows the name, the column
			// is returned without it.
			cursor.c.Save();
			if (!cursor.c.MoveNext())
			{
				cursor.c.SyncParent();
				return CreateColumnNoLog(name, noToken, logToken);
			}
			// The current no and log tokens are stored in noLogBackup so that a NO without a
			// following LOG can be undone.
			noLogBackup = new x<Token, Token>(logToken, noToken);
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._NO, this))
			{
				MλFailed(cursor.c.Value);
			}
			else
			{
				MλMatched(cursor.c.Value);
				noToken = cursor.c.Value;
				// LOG must follow NO directly; otherwise control falls to the Restore below.
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._LOG, this))
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						logToken = cursor.c.Value;
						cursor.c.SyncParent();
						return CreateColumnNoLog(name, noToken, logToken);
					}
				}
			}
		}
		// Fallback for a partial or absent NO LOG. Restore returns to just after the name, and
		// both tokens are reset from noLogBackup. Example: c NO x yields column c with null no and
		// log tokens, and NO is left for the caller.
		cursor.c.Restore();
		logToken = noLogBackup.log;
		noToken = noLogBackup.no;
		cursor.c.SyncParent();
		return CreateColumnNoLog(name, noToken, logToken);
	}
	//SqlSupplementalIdKeyClause = _DATA _LPAR SqlText:AllPrimaryUniqueForeignItem (_COMMA SqlText:AllPrimaryUniqueForeignItem)* _RPAR _COLUMNS;
	protected virtual OraSupplementalIdKeyClause SupplementalIdKeyClause(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token dataToken = null;
		Token lparToken = null;
		IList<OraAllPrimaryUniqueForeignItem> items = null;
		IList<Token> commas = null;
		Token rparToken = null;
		Token columnsToken = null;
		// Every part is required: DATA, LPAR, one or more comma-separated items, RPAR, then
		// COLUMNS. The first miss rewinds to rootIndex and returns null.
		if (s.MλAlloc(out cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._DATA, this))
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			MλMatched(cursor.c.Value);
			dataToken = cursor.c.Value;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._LPAR, this))
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			MλMatched(cursor.c.Value);
			lparToken = cursor.c.Value;
			cursor.c.Save();
			// Items are parsed by AllPrimaryUniqueForeignItem with the same comma-separated Seq
			// call and bounds as the group clause's column list.
			if (base.Seq<OraAllPrimaryUniqueForeignItem, OraParser>(this, cursor.c.CreateFragment(), (OraParser p, Fragment<Token> s2) => p.AllPrimaryUniqueForeignItem(in s2), AnsiTokens._COMMA, ref items, ref commas, false, 1, int.MaxValue).MλIsFail())
			{
				cursor.c.Rollback();
				cursor.c.Reset(rootIndex);
				return null;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._RPAR, this))
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			MλMatched(cursor.c.Value);
			rparToken = cursor.c.Value;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._COLUMNS, this))
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			MλMatched(cursor.c.Value);
			columnsToken = cursor.c.Value;
			cursor.c.SyncParent();
			return CreateSupplementalIdKeyClause(dataToken, lparToken, items, commas, rparToken, columnsToken);
		}
		// Without an allocated cursor nothing is parsed and null is returned.
		cursor.c.Reset(rootIndex);
		return null;
	}
}
