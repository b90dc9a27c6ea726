/*
 * Recognizes token sequences for PostgreSQL ALTER TABLE actions: VALIDATE with a constraint name;
 * CONSTRAINT with an optional IfNotExists part, a name and an optional drop behavior; DISABLE or
 * ENABLE with an optional REPLICA or ALWAYS before TRIGGER, RULE or ROW LEVEL SECURITY; and FORCE
 * ROW LEVEL SECURITY with an optional leading NO. Every rule allocates a cursor over the fragment
 * it is given, matches keywords one token at a time and hands child fragments to sub-rules. A
 * sub-rule's tokens are kept with Sync and Commit or dropped with Rollback. Each match calls
 * SyncParent before returning its node, while a mismatch resets the cursor to the fragment's root
 * index and returns null or default. EnableDisableReplicaAlways passes its keyword tokens to
 * AlterTableTriggerRule, which relies on AlterTableEnableDisableTriggerValue, NameAllUserKeyword
 * and RowLevelSecurity; AlterTableForceRowLevel also reuses RowLevelSecurity.
 */
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;

using Zenletia.Common.Tools.Parser;

using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;


namespace Miberia.Pg.Sql.Parser
{
	public partial class PgParser : SqlParser
	{


		/// <summary>
		/// Both VALIDATE and a constraint name are required, and the node keeps the VALIDATE token
		/// alongside the parsed name.
		/// </summary>
		protected virtual PgAlterTableValidateConstraint AlterTableValidateConstraint(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int _λindex_0 = 0;
			Token tk = null;
			SqlConstraintNameDefinition _λv0 = null, _λv_0 = null;

				if (s.MλAlloc(ref c)) {
					_λindex_0 = c.c.RootIndex; // Initialize fragment #0
					if (c.c.MoveNext()) {
						// A null token value counts as a mismatch, so MλMatch is never called on
						// it and the code falls through to the reset below.
						if (!((c.c.Value is null)?false:c.c.Value.MλMatch<RObjectType>(Tokens._VALIDATE, this, default(RObjectType)))) MλFailed(c.c.Value); else { MλMatched(c.c.Value);
						tk = c.c.Value;

						// ConstraintNameDefinition
						c.c.Save(); _λv0 = this.ConstraintNameDefinition(c.c.CreateFragment()); if (FailOps.MλIsFail(_λv0)) c.c.Rollback(); else { c.c.Sync(); c.c.Commit(); _λv_0 = _λv0;
							c.c.SyncParent();
							return CreateAlterTableValidateConstraint(tk, _λv_0); } }
					}
				}

				// Returns the cursor to the root index recorded when this rule started, then
				// reports failure.
				c.c.Reset(_λindex_0);
				return null;
		}

		/// <summary>
		/// Name is tried at most twice. The first try follows a matched IfNotExists. If that try
		/// fails, a second one starts from the token right after CONSTRAINT with the IfNotExists
		/// part dropped. Bit 0x2 of the mask records that the second try has been made. Example:
		/// when IfNotExists fails, the first loop pass skips Name, sets the bit, restores and
		/// parses the name with the IfNotExists part null.
		/// </summary>
		protected override SqlDropTableConstraintDefinition DropTableConstraintDefinition(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			uint _λfailed_0 = 0;
			int _λindex_0 = 0;
			Token tk = null;
			SqlIfNotExists _λv0 = null, _λv1 = null, _λv_1 = null;
			SqlName _λv2 = null, _λv3 = null;
			SqlDropBehavior _λv4 = null, _λv5 = null, _λv_5 = null;

				if (!s.MλAlloc(ref c)) {
					// No fragment: the optional drop behavior is covered
					c.c.Restore();
					_λv5 = _λv_5;
					c.c.SyncParent();
					// With no cursor, the node is built from a token and parts that are all still
					// null.
					return CreateDropTableConstraintDefinition(tk, _λv1, _λv3, _λv5);
				}

				_λindex_0 = c.c.RootIndex; // Initialize fragment #0
				if (c.c.MoveNext()) {
					if (!((c.c.Value is null)?false:c.c.Value.MλMatch<RObjectType>(SqlTokens._CONSTRAINT, this, default(RObjectType)))) MλFailed(c.c.Value); else { MλMatched(c.c.Value);
					tk = c.c.Value;
					// The position saved here, just after CONSTRAINT, is what the retry without
					// IfNotExists restores to. _λv_1 keeps the value from before IfNotExists so it
					// can be put back.
					c.c.Save(); _λfailed_0 = _λfailed_0 & 0xFFFFFFFD; _λv_1 = _λv1;

					// IfNotExists
					c.c.Save(); _λv0 = this.IfNotExists(c.c.CreateFragment());
					bool tryName = !FailOps.MλIsFail(_λv0);
					if (!tryName) c.c.Rollback(); else { c.c.Sync(); c.c.Commit(); _λv1 = _λv0; }

					for(;;) {
						if (tryName) {
							// Name
							c.c.Save(); _λv2 = this.Name(c.c.CreateFragment()); if (FailOps.MλIsFail(_λv2)) c.c.Rollback(); else { c.c.Sync(); c.c.Commit(); _λv3 = _λv2;
							c.c.Save(); _λv_5 = _λv5;

							// DropBehavior
							c.c.Save(); _λv4 = this.DropBehavior(c.c.CreateFragment());
							// A failing drop behavior does not fail the rule; the node is built
							// with that part null, since _λv_5 was copied from the still-null
							// _λv5.
							if (FailOps.MλIsFail(_λv4)) {
								c.c.Rollback();
								c.c.Restore();
								_λv5 = _λv_5; // Cover error of the optional drop behavior
							}
							else { c.c.Sync(); c.c.Commit(); _λv5 = _λv4; }

							c.c.SyncParent();
							return CreateDropTableConstraintDefinition(tk, _λv1, _λv3, _λv5); }
						}

						// Once the retry without IfNotExists has also failed, the loop stops and
						// the rule returns null.
						if ((_λfailed_0 & 0x00000002)!=0)
						{
							c.c.Rollback();
							break;
						}
						_λfailed_0 = _λfailed_0 | 0x00000002;
						c.c.Restore();
						_λv1 = _λv_1;
						tryName = true; // Cover error of the optional IfNotExists
					} }
				}

				c.c.Reset(_λindex_0);
				return null;
		}

		/// <summary>
		/// Tries DISABLE first and ENABLE second. For each keyword it tries REPLICA, then ALWAYS,
		/// then no modifier, passing the keyword and modifier tokens to AlterTableTriggerRule. In
		/// the mask, bit 0x4 marks ENABLE as tried and bit 0x1 marks ALWAYS as tried. Bit 0x2 marks
		/// that the no-modifier attempt was made or that no token follows the keyword.
		/// </summary>
		protected virtual SqlAlterTableAction EnableDisableReplicaAlways(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			uint _λfailed_0 = 0;
			int _λindex_0 = 0;
			Token tk = null, tk2 = null, tk2Saved = tk2;
			SqlAlterTableAction _λv0 = null;
			SqlAlterTableAction _λv_0 = null;
			bool keyword = false, fallback = false;

				if (s.MλAlloc(ref c)) {
					_λindex_0 = c.c.RootIndex; // Initialize fragment #0
					// An empty fragment fails at once.
					if (!c.c.MoveNext()) {
						c.c.Reset(_λindex_0);
						return null;
					}
					c.c.Save(); _λfailed_0 = _λfailed_0 & 0xFFFFFFFB;
					keyword = (c.c.Value is null)?false:c.c.Value.MλMatch<RObjectType>(SqlTokens._DISABLE, this, default(RObjectType));
					if (keyword) MλMatched(c.c.Value); else MλFailed(c.c.Value);
				}
				else
					fallback = true;

				for(;;) {
					if (keyword || fallback) {
						bool tryRule;
						if (fallback) {
							fallback = false;
							c.c.Restore();
							tryRule = false;
						}
						else {
							// tk keeps the DISABLE or ENABLE token that every node built below
							// receives.
							tk = c.c.Value; c.c.Save();
							// If the keyword is the last token, only the no-modifier attempt
							// remains, so bit 0x2 is set up front and the loop stops when that
							// attempt fails.
							if (!c.c.MoveNext()) { c.c.Restore(); _λfailed_0 = _λfailed_0 | 0x00000002; tryRule = true; }
							else {
								// Clearing bits 0x2 and 0x1 gives the ENABLE pass the same
								// modifier attempts the DISABLE pass had.
								_λfailed_0 = _λfailed_0 & 0xFFFFFFFD;
								tk2Saved = tk2;
								_λfailed_0 = _λfailed_0 & 0xFFFFFFFE;
								tryRule = (c.c.Value is null)?false:c.c.Value.MλMatch<RObjectType>(Tokens._REPLICA, this, default(RObjectType));
								if (tryRule) { MλMatched(c.c.Value); tk2 = c.c.Value; } else MλFailed(c.c.Value);
							}
						}

						for(;;) {
							if (tryRule) {
								// AlterTableTriggerRule
								c.c.Save(); _λv0 = this.AlterTableTriggerRule(tk, tk2, c.c.CreateFragment());
								if (!FailOps.MλIsFail(_λv0)) {
									c.c.Sync(); c.c.Commit(); _λv_0 = _λv0;
									c.c.SyncParent();
									return _λv_0;
								}
								c.c.Rollback();
								if ((_λfailed_0 & 0x00000002)!=0) { c.c.Rollback(); break; }
								c.c.Restore();
							}

							// Example: for ENABLE ALWAYS TRIGGER t, DISABLE fails and ENABLE
							// matches. REPLICA then fails on ALWAYS, and this branch matches
							// ALWAYS and passes it as tk2 to the rule call.
							if ((_λfailed_0 & 0x00000001)==0) {
								_λfailed_0 = _λfailed_0 | 0x00000001;
								if (!((c.c.Value is null)?false:c.c.Value.MλMatch<RObjectType>(SqlTokens._ALWAYS, this, default(RObjectType)))) MλFailed(c.c.Value); else { MλMatched(c.c.Value);
									tk2 = c.c.Value;
									tryRule = true;
									continue; }
							}

							if ((_λfailed_0 & 0x00000002)==0) {
								_λfailed_0 = _λfailed_0 | 0x00000002;
								c.c.Restore();
								tk2 = tk2Saved;
								tryRule = true; // Cover selection without REPLICA or ALWAYS
								continue;
							}
							c.c.Rollback();
							break;
						}
						c.c.Restore();
					}

					// The current token is tested against ENABLE only after every DISABLE attempt
					// has failed, and bit 0x4 keeps this from happening twice.
					if ((_λfailed_0 & 0x00000004)==0) {
						_λfailed_0 = _λfailed_0 | 0x00000004;
						keyword = (c.c.Value is null)?false:c.c.Value.MλMatch<RObjectType>(SqlTokens._ENABLE, this, default(RObjectType));
						if (keyword) { MλMatched(c.c.Value); continue; }
						MλFailed(c.c.Value);
					}
					c.c.Rollback();
					break;
				}

				c.c.Reset(_λindex_0);
				return null;
		}

		/// <summary>
		/// Tries three alternatives in order: TRIGGER with an optional trigger value, RULE with a
		/// name, then ROW LEVEL SECURITY. The row-level node receives only tk, so a REPLICA or
		/// ALWAYS token in tk2 is not kept there.
		/// </summary>
		protected virtual SqlAlterTableAction AlterTableTriggerRule(Token tk, Token tk2, in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int _λindex_0 = 0;
			Token tk4 = null;
			PgAlterTableEnableDisableTriggerValue _λv0 = null, _λv1 = null, _λv_1 = _λv1;
			Token tk3 = null;
			SqlName _λv2 = null;
			SqlName _λv3 = null;
			PgRowLevelSecurity _λv4 = null;
			PgRowLevelSecurity _λv5 = null;

				if (s.MλAlloc(ref c)) {
					_λindex_0 = c.c.RootIndex; // Initialize fragment #0
					if (c.c.MoveNext()) {
						if (!((c.c.Value is null)?false:c.c.Value.MλMatch<RObjectType>(SqlTokens._TRIGGER, this, default(RObjectType)))) MλFailed(c.c.Value); else { MλMatched(c.c.Value);
						tk4 = c.c.Value; c.c.Save(); _λv_1 = _λv1;

						// AlterTableEnableDisableTriggerValue
						c.c.Save(); _λv0 = this.AlterTableEnableDisableTriggerValue(c.c.CreateFragment());
						// A missing or unparsable trigger value does not fail the rule; the node
						// gets a null value instead.
						if (FailOps.MλIsFail(_λv0)) {
							c.c.Rollback();
							c.c.Restore();
							_λv1 = _λv_1; // Cover error of the optional trigger value
						}
						else { c.c.Sync(); c.c.Commit(); _λv1 = _λv0; }

						c.c.SyncParent();
						return CreateAlterTableEnableDisableTrigger(tk, tk2, tk4, _λv1); }
					}
					c.c.Reset(_λindex_0);
				}
				else
				{
					// With no cursor, a trigger node is returned whose TRIGGER token and value are
					// both null.
					c.c.Restore();
					_λv1 = _λv_1;
					c.c.SyncParent();
					return CreateAlterTableEnableDisableTrigger(tk, tk2, tk4, _λv1);
				}

				// The RULE alternative needs both the keyword and a name; any mismatch resets the
				// cursor before the row-level attempt.
				if (s.MλAlloc(ref c)) {
					_λindex_0 = c.c.RootIndex; // Initialize fragment #0
					if (c.c.MoveNext()) {
						if (!((c.c.Value is null)?false:c.c.Value.MλMatch<RObjectType>(Tokens._RULE, this, default(RObjectType)))) MλFailed(c.c.Value); else { MλMatched(c.c.Value);
						tk3 = c.c.Value;

						// Name
						c.c.Save(); _λv2 = this.Name(c.c.CreateFragment()); if (FailOps.MλIsFail(_λv2)) c.c.Rollback(); else { c.c.Sync(); c.c.Commit(); _λv3 = _λv2;
							c.c.SyncParent();
							return CreateAlterTableEnableDisableRule(tk, tk2, tk3, _λv3); } }
					}
				}

				c.c.Reset(_λindex_0);

				// This is the last alternative, and its failure makes the whole rule return null.
				if (s.MλAlloc(ref c)) {
					_λindex_0 = c.c.RootIndex; // Initialize fragment #0

					// RowLevelSecurity
					c.c.Save(); _λv4 = this.RowLevelSecurity(c.c.CreateFragment()); if (FailOps.MλIsFail(_λv4)) c.c.Rollback(); else { c.c.Sync(); c.c.Commit(); _λv5 = _λv4;
						c.c.SyncParent();
						return CreateAlterTableEnableDisableRowLevel(tk, _λv5); }
				}

				c.c.Reset(_λindex_0);
				return null;
		}

		/// <summary>
		/// Succeeds only when NameAllUserKeyword returns a choice with Value1 or Value2 set, so a
		/// choice holding neither counts as a failure.
		/// </summary>
		protected virtual PgAlterTableEnableDisableTriggerValue AlterTableEnableDisableTriggerValue(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int _λindex_0 = 0;
			Choice<SqlName, PgAllUserKeyword> _λv0 = default(Choice<SqlName, PgAllUserKeyword>);
			Choice<SqlName, PgAllUserKeyword> _λv_0 = default(Choice<SqlName, PgAllUserKeyword>);

				if (s.MλAlloc(ref c)) {
					_λindex_0 = c.c.RootIndex; // Initialize fragment #0

					// NameAllUserKeyword
					c.c.Save(); _λv0 = this.NameAllUserKeyword(c.c.CreateFragment()); if (FailOps.MλIsFail(_λv0)) c.c.Rollback(); else { c.c.Sync(); c.c.Commit(); _λv_0 = _λv0;
					if (_λv_0.Value1 is not null || _λv_0.Value2 is not null) {
						c.c.SyncParent();
						return CreateAlterTableEnableDisableTriggerValue(_λv_0); } }
				}

				c.c.Reset(_λindex_0);
				return null;
		}

		/// <summary>
		/// ALL and USER are checked before Name is tried. A token that matches either keyword
		/// becomes a PgAllUserKeyword and is never offered to Name. When every attempt fails, the
		/// result is default.
		/// </summary>
		protected virtual Choice<SqlName, PgAllUserKeyword> NameAllUserKeyword(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int _λindex_0 = 0;
			Token tk = null;
			SqlName _λv1 = null, _λv_1 = null;
			bool matched = false, moved = true;

			if (s.MλAlloc(ref c)) {
				_λindex_0 = c.c.RootIndex; // Initialize fragment #0
				moved = c.c.MoveNext();
				if (moved) {
					c.c.Save();
					matched = (c.c.Value is null)?false:c.c.Value.MλMatch<RObjectType>(SqlTokens._ALL, this, default(RObjectType));
					if (matched) MλMatched(c.c.Value); else MλFailed(c.c.Value);
				}
			}
			else
				c.c.Restore();

			if (moved) {
				if (!matched) {
					// USER is tested without moving the cursor, so it competes with ALL for the
					// same token.
					matched = (c.c.Value is null)?false:c.c.Value.MλMatch<RObjectType>(SqlTokens._USER, this, default(RObjectType));
					if (matched) MλMatched(c.c.Value); else MλFailed(c.c.Value);
				}
				if (matched) {
					tk = c.c.Value;
					c.c.SyncParent();
					return (Choice<SqlName, PgAllUserKeyword>)CreateAllUserKeyword(tk);
				}
				c.c.Rollback();
			}

			c.c.Reset(_λindex_0);

			if (s.MλAlloc(ref c)) {
				_λindex_0 = c.c.RootIndex; // Initialize fragment #0

				// Name
				c.c.Save(); _λv1 = this.Name(c.c.CreateFragment()); if (FailOps.MλIsFail(_λv1)) c.c.Rollback(); else { c.c.Sync(); c.c.Commit(); _λv_1 = _λv1;
					c.c.SyncParent();
					return (Choice<SqlName, PgAllUserKeyword>)_λv_1; }
			}

			c.c.Reset(_λindex_0);
			return default;
		}

		/// <summary>
		/// ROW, LEVEL and SECURITY must all appear in this order; a missing or different token at
		/// any step resets the cursor and returns null.
		/// </summary>
		protected virtual PgRowLevelSecurity RowLevelSecurity(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int _λindex_0 = 0;
			Token tk = null, tk2 = null, tk3 = null;

				if (s.MλAlloc(ref c)) {
					_λindex_0 = c.c.RootIndex; // Initialize fragment #0
					if (c.c.MoveNext()) {
						if (!((c.c.Value is null)?false:c.c.Value.MλMatch<RObjectType>(SqlTokens._ROW, this, default(RObjectType)))) MλFailed(c.c.Value); else { MλMatched(c.c.Value);
						tk = c.c.Value;
						if (c.c.MoveNext()) {
							if (!((c.c.Value is null)?false:c.c.Value.MλMatch<RObjectType>(SqlTokens._LEVEL, this, default(RObjectType)))) MλFailed(c.c.Value); else { MλMatched(c.c.Value);
							tk2 = c.c.Value;
							if (c.c.MoveNext()) {
								if (!((c.c.Value is null)?false:c.c.Value.MλMatch<RObjectType>(SqlTokens._SECURITY, this, default(RObjectType)))) MλFailed(c.c.Value); else { MλMatched(c.c.Value);
								tk3 = c.c.Value;
								c.c.SyncParent();
								return CreateRowLevelSecurity(tk, tk2, tk3); } } } } } }
				}

				c.c.Reset(_λindex_0);
				return null;
		}

		/// <summary>
		/// Parses FORCE ROW LEVEL SECURITY with an optional leading NO, where bit 0x1 marks that
		/// the attempt without NO has been made. Example: for FORCE ROW LEVEL SECURITY, the first
		/// token fails NO. The loop then restores to the start, clears tk and matches FORCE on the
		/// retry, giving a node with a null NO token. For NO FORCE ROW LEVEL SECURITY, the first
		/// pass succeeds with tk holding NO.
		/// </summary>
		protected virtual PgAlterTableForceRowLevel AlterTableForceRowLevel(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			uint _λfailed_0 = 0;
			int _λindex_0 = 0;
			Token tk = null, _λv_0 = tk;
			Token tk2 = null;
			PgRowLevelSecurity _λv1 = null;
			PgRowLevelSecurity _λv_1 = null;
			bool tryForce = false;

				if (s.MλAlloc(ref c)) {
					_λindex_0 = c.c.RootIndex; // Initialize fragment #0
					c.c.Save();

					// With an empty fragment the bit is set at once, so the loop's MoveNext fails
					// and the loop stops without a retry.
					if (!c.c.MoveNext()) { _λfailed_0 = _λfailed_0 | 0x00000001; tryForce = true; }
					else {
						_λfailed_0 = _λfailed_0 & 0xFFFFFFFE;
						_λv_0 = tk;
						tryForce = (c.c.Value is null)?false:c.c.Value.MλMatch<RObjectType>(SqlTokens._NO, this, default(RObjectType));
						if (tryForce) { MλMatched(c.c.Value); tk = c.c.Value; } else MλFailed(c.c.Value);
					}
				}

				for(;;) {
					if (tryForce && c.c.MoveNext()) {
						if (!((c.c.Value is null)?false:c.c.Value.MλMatch<RObjectType>(SqlTokens._FORCE, this, default(RObjectType)))) MλFailed(c.c.Value); else { MλMatched(c.c.Value);
						tk2 = c.c.Value;

						// RowLevelSecurity
						c.c.Save(); _λv1 = this.RowLevelSecurity(c.c.CreateFragment()); if (FailOps.MλIsFail(_λv1)) c.c.Rollback(); else { c.c.Sync(); c.c.Commit(); _λv_1 = _λv1;
							c.c.SyncParent();
							return CreateAlterTableForceRowLevel(tk, tk2, _λv_1); } }
					}

					// Once the attempt without NO has failed, no alternative remains.
					if ((_λfailed_0 & 0x00000001)!=0) break;
					c.c.Restore();
					_λfailed_0 = _λfailed_0 | 0x00000001;
					tk = _λv_0; // Cover selection without NO
					tryForce = true;
				}

				c.c.Rollback();
				c.c.Reset(_λindex_0);
				return null;
		}
	}
}
