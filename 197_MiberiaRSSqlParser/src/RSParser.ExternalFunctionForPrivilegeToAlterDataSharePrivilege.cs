/*
 * Parser rules that recognise privilege clauses, each matching a run of keyword tokens or
 * sub-rules from a token fragment. Every rule allocates a cursor over its fragment and records the
 * start index. It then matches tokens or nested rules in sequence, reporting each token to
 * MλMatched or MλFailed. On success it syncs the parent cursor and builds an AST node through a
 * Create… factory; on failure it resets to the start index and returns the type's default, which
 * callers detect with MatcherOps.MλIsFail. ObjectPrivileges is an ordered choice over the other
 * privilege rules and falls back to the base parser's rule.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using MCC = Miberia.AnsiSql.AST;
using MCN = Miberia.AnsiSql.Parser.Tokens;
using MCRS = Miberia.RS.Sql.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using System;

namespace Miberia.RS.Sql.Parser
{
public partial class RSParser : Miberia.Pg.Sql.Parser.PgParser
{
	#region MATCHING METHODS
	/// <summary>
	/// Matches the two-token sequence EXTERNAL FUNCTION and passes both tokens to
	/// CreateExternalFunctionForPrivilege; any other first or second token yields the default
	/// result.
	/// </summary>
	protected virtual MCRS.IRSForPrivilege ExternalFunctionForPrivilege(in Fragment<Token> s)
	{
		CursorForFragment<Token> λInput;
		int λForeignIndex=0;
		Token externTk=null;
		Token fnTk=null;
		bool λMatched=false;
		
		if (s.MλAlloc(out λInput)) {
			// The cursor's root index is kept so the failure path can rewind to where this rule
			// started.
			λForeignIndex = λInput.RootIndex;
			if (λInput.MoveNext()) {
				// A null token counts as a mismatch, and the failure is reported before the rule
				// gives up.
				if (λInput.Value is null || !(λInput.Value.MλMatch(MCN._EXTERNAL, this, default(RObjectType)))) {
					this.MλFailed(λInput.Value);
				} else {
					this.MλMatched(λInput.Value);
					externTk = λInput.Value;
					// Running out of tokens after EXTERNAL leaves λMatched false, so a lone
					// EXTERNAL also fails.
					if (λInput.MoveNext()) {
						if (λInput.Value is null || !(λInput.Value.MλMatch(MCN._FUNCTION, this, default(RObjectType)))) {
							this.MλFailed(λInput.Value);
						} else {
							this.MλMatched(λInput.Value);
							fnTk = λInput.Value;
							λMatched = true;
						}
					}
				}
			}
		}
		
		if (λMatched) {
			// Syncing the parent moves the caller's position past the two consumed tokens; it is
			// skipped on failure so the caller's position is untouched.
			λInput.SyncParent();
			return CreateExternalFunctionForPrivilege(externTk, fnTk);
		}
		// Reached on every failure, including when no cursor could be allocated, in which case the
		// start index is still 0.
		λInput.Reset(λForeignIndex);
		return default(MCRS.IRSForPrivilege);
	}
	/// <summary>
	/// Matches EXTERNAL followed by either TABLE or SCHEMA, tried in that order on the same second
	/// token. For "EXTERNAL SCHEMA", TABLE fails, λTrySchema is set, SCHEMA matches the same token,
	/// and CreateExternalObjectPrivilege receives the EXTERNAL and SCHEMA tokens.
	/// </summary>
	protected virtual MCRS.RSExternalObjectPrivilege ExternalObjectPrivilege(in Fragment<Token> s)
	{
		CursorForFragment<Token> λInput;
		UInt32 λMemo1=0U;
		int λForeignIndex=0;
		Token externTk=null;
		Token objTk=null;
		bool λTrySchema=false;
		bool λMatched=false;
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			if (λInput.MoveNext()) {
				if (λInput.Value is null || !(λInput.Value.MλMatch(MCN._EXTERNAL, this, default(RObjectType)))) {
					this.MλFailed(λInput.Value);
				} else {
					this.MλMatched(λInput.Value);
					externTk = λInput.Value;
					if (λInput.MoveNext()) {
						// The position is saved before the first alternative so a failed SCHEMA
						// attempt can roll back, and bit 0 of λMemo1 is cleared to mark the SCHEMA
						// branch as not yet tried.
						λInput.Save(); λMemo1 &= 4294967294U;
						if (λInput.Value is null || !(λInput.Value.MλMatch(MCN._TABLE, this, default(RObjectType)))) {
							this.MλFailed(λInput.Value);
							// TABLE failed on this token, so the SCHEMA alternative below is
							// tested on the same token.
							λTrySchema = true;
						} else {
							this.MλMatched(λInput.Value);
							objTk = λInput.Value;
							λMatched = true;
						}
					}
				}
			}
		} else {
			// With no cursor, neither alternative can be tried.
			λTrySchema = false;
		}
		
		if (λTrySchema) {
			// Bit 0 is set on entry, so the SCHEMA test runs at most once. No MoveNext is called,
			// so SCHEMA is compared against the token that TABLE just rejected.
			if ((λMemo1 & 1U) == 0U) {
				λMemo1 |= 1U;
				if (λInput.Value is null || !(λInput.Value.MλMatch(MCN._SCHEMA, this, default(RObjectType)))) {
					this.MλFailed(λInput.Value);
				} else {
					this.MλMatched(λInput.Value);
					objTk = λInput.Value;
					λMatched = true;
				}
			}
			// Returns to the position saved before the TABLE test when both alternatives fail.
			if (!λMatched) λInput.Rollback();
		}
		
		if (λMatched) {
			λInput.SyncParent();
			return CreateExternalObjectPrivilege(externTk, objTk);
		}
		λInput.Reset(λForeignIndex);
		return default(MCRS.RSExternalObjectPrivilege);
	}
	/// <summary>
	/// Requires AllOrSelect followed by ColumnNameList. Each sub-rule gets a fresh fragment at the
	/// current position, and the position is kept only if that sub-rule succeeds. If either fails,
	/// everything is rewound and the default result is returned.
	/// </summary>
	protected virtual MCC.ISqlObjectPrivileges ColumnPrivileges(in Fragment<Token> s)
	{
		CursorForFragment<Token> λInput;
		int λForeignIndex=0;
		Choice<MCC.SqlAllPrivileges, MCC.SqlKeyword> privilegesKeys = default(Choice<MCC.SqlAllPrivileges, MCC.SqlKeyword>);
		Choice<MCC.SqlAllPrivileges, MCC.SqlKeyword> λE;
		MCC.SqlColumnNameList columnNames = default(MCC.SqlColumnNameList);
		MCC.SqlColumnNameList λE0;
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			λInput.Save();
			// The fragment starts at the cursor's current position, so the sub-rule sees only the
			// tokens not yet consumed.
			var λFr = λInput.CreateFragment(); λE = AllOrSelect(in λFr);
			// A failed sub-rule leaves nothing consumed, because Rollback restores the position
			// saved just before it.
			if (MatcherOps.MλIsFail(λE)) λInput.Rollback();
			else {
				// Sync pulls the sub-rule's progress into this cursor, and Commit discards the
				// saved position now that it is no longer needed.
				λInput.Sync(); λInput.Commit();
				privilegesKeys = λE;
				λInput.Save();
				// ColumnNameList takes its fragment by ref, unlike AllOrSelect, which takes it
				// with in.
				λFr = λInput.CreateFragment(); λE0 = ColumnNameList(ref λFr);
				if (MatcherOps.MλIsFail(λE0)) λInput.Rollback();
				else {
					λInput.Sync(); λInput.Commit();
					columnNames = λE0;
					λInput.SyncParent();
					return CreateColumnPrivileges(privilegesKeys, columnNames);
				}
			}
		}
		
		λInput.Reset(λForeignIndex);
		return default(MCC.ISqlObjectPrivileges);
	}
	/// <summary>
	/// Ordered choice: the single keyword SELECT is tried first and turned into a keyword atom.
	/// Otherwise the AllPrivileges sub-rule is tried from the same starting point. If neither
	/// matches, the default Choice is returned.
	/// </summary>
	protected virtual Choice<MCC.SqlAllPrivileges, MCC.SqlKeyword> AllOrSelect(in Fragment<Token> s)
	{
		CursorForFragment<Token> λInput;
		int λForeignIndex=0;
		Token _Tk=null;
		MCC.SqlAllPrivileges λE;
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			if (λInput.MoveNext()) {
				if (λInput.Value is null || !(λInput.Value.MλMatch(MCN._SELECT, this, default(RObjectType)))) {
					this.MλFailed(λInput.Value);
				} else {
					this.MλMatched(λInput.Value);
					_Tk = λInput.Value;
					λInput.SyncParent();
					// The SELECT token becomes an SqlKeyword atom and is cast into the keyword
					// side of the Choice.
					return (Choice<MCC.SqlAllPrivileges, MCC.SqlKeyword>)ToAtom(_Tk,MCC.Keyword.Select);
				}
			}
		}
		// Rewinding here lets the AllPrivileges alternative start from the same token that SELECT
		// was tested against.
		λInput.Reset(λForeignIndex);
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			λInput.Save();
			// The second alternative reallocates a cursor from the original fragment instead of
			// reusing the first one.
			var λFr = λInput.CreateFragment(); λE = AllPrivileges(ref λFr);
			if (MatcherOps.MλIsFail(λE)) λInput.Rollback();
			else {
				λInput.Sync(); λInput.Commit();
				λInput.SyncParent();
				return (Choice<MCC.SqlAllPrivileges, MCC.SqlKeyword>)λE;
			}
		}
		λInput.Reset(λForeignIndex);
		
		// Both alternatives failed, so the caller's ColumnPrivileges sees a fail value and rolls
		// back.
		return default(Choice<MCC.SqlAllPrivileges, MCC.SqlKeyword>);
	}
	/// <summary>
	/// Ordered choice over twenty privilege rules, each tried from the same starting position; the
	/// first that succeeds is returned. The order therefore decides which rule wins when several
	/// could accept the same leading tokens. When all of them fail, the inherited rule gets the
	/// untouched fragment.
	/// </summary>
	protected override MCC.ISqlObjectPrivileges ObjectPrivileges(in Fragment<Token> s)
	{
		CursorForFragment<Token> λInput;
		int λForeignIndex=0;
		Fragment<Token> λFr;
		MCC.ISqlObjectPrivileges priv;
		MCRS.RSCreateModelPrivilege modelPriv;
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			// Each alternative uses the same pattern: save, match on a fresh fragment, roll back
			// on failure, or sync, commit and sync the parent on success.
			λInput.Save();
			λFr = λInput.CreateFragment(); priv = AlterDataSharePrivilege(in λFr);
			if (MatcherOps.MλIsFail(priv)) λInput.Rollback();
			else { λInput.Sync(); λInput.Commit(); λInput.SyncParent(); return priv; }
		}
		// The reset between alternatives guarantees that each later rule starts at the fragment's
		// beginning, not where a failed attempt stopped.
		λInput.Reset(λForeignIndex);
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			λInput.Save();
			λFr = λInput.CreateFragment(); priv = AlterDefaultPrivilege(in λFr);
			if (MatcherOps.MλIsFail(priv)) λInput.Rollback();
			else { λInput.Sync(); λInput.Commit(); λInput.SyncParent(); return priv; }
		}
		λInput.Reset(λForeignIndex);
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			λInput.Save();
			λFr = λInput.CreateFragment(); priv = AlterTablePrivilege(in λFr);
			if (MatcherOps.MλIsFail(priv)) λInput.Rollback();
			else { λInput.Sync(); λInput.Commit(); λInput.SyncParent(); return priv; }
		}
		λInput.Reset(λForeignIndex);
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			λInput.Save();
			λFr = λInput.CreateFragment(); priv = AlterUserPrivilege(in λFr);
			if (MatcherOps.MλIsFail(priv)) λInput.Rollback();
			else { λInput.Sync(); λInput.Commit(); λInput.SyncParent(); return priv; }
		}
		λInput.Reset(λForeignIndex);
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			λInput.Save();
			λFr = λInput.CreateFragment(); priv = AnalyzePrivilege(in λFr);
			if (MatcherOps.MλIsFail(priv)) λInput.Rollback();
			else { λInput.Sync(); λInput.Commit(); λInput.SyncParent(); return priv; }
		}
		λInput.Reset(λForeignIndex);
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			λInput.Save();
			λFr = λInput.CreateFragment(); priv = CancelPrivilege(in λFr);
			if (MatcherOps.MλIsFail(priv)) λInput.Rollback();
			else { λInput.Sync(); λInput.Commit(); λInput.SyncParent(); return priv; }
		}
		λInput.Reset(λForeignIndex);
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			λInput.Save();
			λFr = λInput.CreateFragment(); priv = CreateDataSharePrivilege(in λFr);
			if (MatcherOps.MλIsFail(priv)) λInput.Rollback();
			else { λInput.Sync(); λInput.Commit(); λInput.SyncParent(); return priv; }
		}
		λInput.Reset(λForeignIndex);
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			λInput.Save();
			// CreateExternalFunctionPrivilege is tried before CreateFunctionPrivilege, so it gets
			// the first chance at any input both could start matching.
			λFr = λInput.CreateFragment(); priv = CreateExternalFunctionPrivilege(in λFr);
			if (MatcherOps.MλIsFail(priv)) λInput.Rollback();
			else { λInput.Sync(); λInput.Commit(); λInput.SyncParent(); return priv; }
		}
		λInput.Reset(λForeignIndex);
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			λInput.Save();
			λFr = λInput.CreateFragment(); priv = CreateFunctionPrivilege(in λFr);
			if (MatcherOps.MλIsFail(priv)) λInput.Rollback();
			else { λInput.Sync(); λInput.Commit(); λInput.SyncParent(); return priv; }
		}
		λInput.Reset(λForeignIndex);
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			λInput.Save();
			λFr = λInput.CreateFragment(); priv = CreateLibraryPrivilege(in λFr);
			if (MatcherOps.MλIsFail(priv)) λInput.Rollback();
			else { λInput.Sync(); λInput.Commit(); λInput.SyncParent(); return priv; }
		}
		λInput.Reset(λForeignIndex);
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			λInput.Save();
			// This rule returns the more specific RSCreateModelPrivilege type, so it has its own
			// variable. It is returned through the ISqlObjectPrivileges result type.
			λFr = λInput.CreateFragment(); modelPriv = CreateModelPrivilege(in λFr);
			if (MatcherOps.MλIsFail(modelPriv)) λInput.Rollback();
			else { λInput.Sync(); λInput.Commit(); λInput.SyncParent(); return modelPriv; }
		}
		λInput.Reset(λForeignIndex);
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			λInput.Save();
			λFr = λInput.CreateFragment(); priv = CreateProcedurePrivilege(in λFr);
			if (MatcherOps.MλIsFail(priv)) λInput.Rollback();
			else { λInput.Sync(); λInput.Commit(); λInput.SyncParent(); return priv; }
		}
		λInput.Reset(λForeignIndex);
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			λInput.Save();
			λFr = λInput.CreateFragment(); priv = CreateSchemaPrivilege(in λFr);
			if (MatcherOps.MλIsFail(priv)) λInput.Rollback();
			else { λInput.Sync(); λInput.Commit(); λInput.SyncParent(); return priv; }
		}
		λInput.Reset(λForeignIndex);
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			λInput.Save();
			λFr = λInput.CreateFragment(); priv = CreateViewPrivilege(in λFr);
			if (MatcherOps.MλIsFail(priv)) λInput.Rollback();
			else { λInput.Sync(); λInput.Commit(); λInput.SyncParent(); return priv; }
		}
		λInput.Reset(λForeignIndex);
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			λInput.Save();
			λFr = λInput.CreateFragment(); priv = DropDataSharePrivilege(in λFr);
			if (MatcherOps.MλIsFail(priv)) λInput.Rollback();
			else { λInput.Sync(); λInput.Commit(); λInput.SyncParent(); return priv; }
		}
		λInput.Reset(λForeignIndex);
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			λInput.Save();
			λFr = λInput.CreateFragment(); priv = DropLibraryPrivilege(in λFr);
			if (MatcherOps.MλIsFail(priv)) λInput.Rollback();
			else { λInput.Sync(); λInput.Commit(); λInput.SyncParent(); return priv; }
		}
		λInput.Reset(λForeignIndex);
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			λInput.Save();
			λFr = λInput.CreateFragment(); priv = DropModelPrivilege(in λFr);
			if (MatcherOps.MλIsFail(priv)) λInput.Rollback();
			else { λInput.Sync(); λInput.Commit(); λInput.SyncParent(); return priv; }
		}
		λInput.Reset(λForeignIndex);
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			λInput.Save();
			λFr = λInput.CreateFragment(); priv = DropSchemaPrivilege(in λFr);
			if (MatcherOps.MλIsFail(priv)) λInput.Rollback();
			else { λInput.Sync(); λInput.Commit(); λInput.SyncParent(); return priv; }
		}
		λInput.Reset(λForeignIndex);
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			λInput.Save();
			λFr = λInput.CreateFragment(); priv = TruncateTablePrivilege(in λFr);
			if (MatcherOps.MλIsFail(priv)) λInput.Rollback();
			else { λInput.Sync(); λInput.Commit(); λInput.SyncParent(); return priv; }
		}
		λInput.Reset(λForeignIndex);
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			λInput.Save();
			λFr = λInput.CreateFragment(); priv = VacuumPrivilege(in λFr);
			if (MatcherOps.MλIsFail(priv)) λInput.Rollback();
			else { λInput.Sync(); λInput.Commit(); λInput.SyncParent(); return priv; }
		}
		λInput.Reset(λForeignIndex);
		
		// Only reached after every alternative above has failed and reset the cursor, so the base
		// rule parses from the original start.
		return base.ObjectPrivileges(in s);
	}
	/// <summary>
	/// Matches ALTER followed by DATASHARE and builds the node from both tokens. Any mismatch, or
	/// running out of tokens, rewinds and returns the default result.
	/// </summary>
	protected virtual MCC.ISqlObjectPrivileges AlterDataSharePrivilege(in Fragment<Token> s)
	{
		CursorForFragment<Token> λInput;
		int λForeignIndex=0;
		Token alter_Tk=null;
		Token dataShare_Tk=null;
		bool λMatched=false;
		
		if (s.MλAlloc(out λInput)) {
			λForeignIndex = λInput.RootIndex;
			if (λInput.MoveNext()) {
				if (λInput.Value is null || !(λInput.Value.MλMatch(MCN._ALTER, this, default(RObjectType)))) {
					this.MλFailed(λInput.Value);
				} else {
					this.MλMatched(λInput.Value);
					alter_Tk = λInput.Value;
					if (λInput.MoveNext()) {
						// DATASHARE is compared against this parser's own Tokens set, unlike
						// ALTER, which comes from the shared ANSI token set.
						if (λInput.Value is null || !(λInput.Value.MλMatch(Tokens._DATASHARE, this, default(RObjectType)))) {
							this.MλFailed(λInput.Value);
						} else {
							this.MλMatched(λInput.Value);
							dataShare_Tk = λInput.Value;
							λMatched = true;
						}
					}
				}
			}
		}
		
		if (λMatched) {
			λInput.SyncParent();
			// The node is built only after the parent cursor has been advanced past both tokens.
			return CreateAlterDataSharePrivilege(alter_Tk, dataShare_Tk);
		}
		λInput.Reset(λForeignIndex);
		return default(MCC.ISqlObjectPrivileges);
	}
	#endregion
}
}
