/*
 * Parses T-SQL fragments for scoped option keywords, name = value option assignments, and the
 * OPEN/CLOSE MASTER KEY and OPEN SYMMETRIC KEY statements. Each method allocates a cursor from its
 * fragment, records the starting RootIndex and steps through tokens with MoveNext, testing each
 * against an expected token kind. Sub-rules run on a child fragment between Save and either
 * Rollback on failure or Sync and Commit on success. A successful method calls SyncParent and
 * builds its node with a Create... factory; a failed one resets to the recorded index and returns
 * null or an empty Choice, so the caller can try another rule from the same spot.
 */
#pragma warning disable
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

namespace Miberia.Transact.Parser
{
	public partial class TSqlParser : SqlParser
	{
		/// <summary>
		/// Reads exactly one token and accepts it if it is ON, OFF, PRIMARY, FAIL_UNSUPPORTED or
		/// WHEN_SUPPORTED, wrapping it via CreateAlterDatabaseScopedKeyword.
		/// </summary>
		protected virtual TSqlAlterDatabaseScopedKeyword AlterDatabaseScopedKeyword(in Fragment<Token> s) {
			CursorForFragment<Token> c;
			int restore128 = 0;
			Token keyword = null;
			if (s.MλAlloc(out c)) {
				restore128 = c.c.RootIndex;
				// The cursor advances only once, so all five keyword checks below test this same
				// token rather than successive ones.
				if (!c.c.MoveNext()) {
					c.c.Reset(restore128);
					return null;
				}
				// Pairs with the Rollback taken when no keyword matches.
				c.c.Save();
				// ON is tried first; once keyword is set, every later check is skipped, so the
				// first listed match wins.
				if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ON, this, default(RObjectType))) {
					MλMatched(c.c.Value);
					keyword = c.c.Value;
				}
				else {
					MλFailed(c.c.Value);
				}
			}
			else {
				c.c.Reset(restore128);
				return null;
			}
			// Each fallback runs only while no earlier keyword matched, turning this chain into an
			// ordered alternation.
			if (keyword == null) {
				if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OFF, this, default(RObjectType))) {
					MλMatched(c.c.Value);
					keyword = c.c.Value;
				}
				else {
					MλFailed(c.c.Value);
				}
			}
			if (keyword == null) {
				if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PRIMARY, this, default(RObjectType))) {
					MλMatched(c.c.Value);
					keyword = c.c.Value;
				}
				else {
					MλFailed(c.c.Value);
				}
			}
			if (keyword == null) {
				if (c.c.Value != null && c.c.Value.MλMatch(Tokens._FAIL_UNSUPPORTED, this, default(RObjectType))) {
					MλMatched(c.c.Value);
					keyword = c.c.Value;
				}
				else {
					MλFailed(c.c.Value);
				}
			}
			if (keyword == null) {
				if (c.c.Value != null && c.c.Value.MλMatch(Tokens._WHEN_SUPPORTED, this, default(RObjectType))) {
					MλMatched(c.c.Value);
					keyword = c.c.Value;
				}
				else {
					MλFailed(c.c.Value);
				}
			}
			// None of the five keywords matched: the Save above is rolled back and the cursor
			// returns to where it started before null is returned.
			if (keyword == null) {
				c.c.Rollback();
				c.c.Reset(restore128);
				return null;
			}
			c.c.SyncParent();
			return CreateAlterDatabaseScopedKeyword(keyword);
		}
		/// <summary>
		/// Parses name = value, for example name = OFF: Name consumes the name, the next token must
		/// be EQ, and SetOptionKeywordExprValue yields the OFF keyword atom, with all three handed
		/// to CreateSetOptionKeywordExpr.
		/// </summary>
		protected virtual TSqlSetOptionKeywordExpr SetOptionKeywordExpr(in Fragment<Token> s) {
			CursorForFragment<Token> c;
			int restore129 = 0;
			SqlName nameResult = null;
			SqlName name = null;
			Token eq = null;
			Choice<SqlKeyword, SqlLiteralExpr> valueResult = default(Choice<SqlKeyword, SqlLiteralExpr>);
			Choice<SqlKeyword, SqlLiteralExpr> value = default(Choice<SqlKeyword, SqlLiteralExpr>);
			if (s.MλAlloc(out c)) {
				restore129 = c.c.RootIndex;
				c.c.Save();
				// When Name fails, only the Save is rolled back; control then drops through to the
				// final Reset.
				if ((nameResult = Name(c.c.CreateFragment())).MλIsFail()) {
					c.c.Rollback();
				}
				else {
					c.c.Sync();
					c.c.Commit();
					name = nameResult;
					// The name must pass ValidateNameWithList against ListSetOptionKeywordExpr;
					// because of the short-circuit, a rejected name stops the rule before the
					// cursor advances to look for EQ.
					if (ValidateNameWithList(name, ListSetOptionKeywordExpr) && c.c.MoveNext()) {
						if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType))) {
							MλFailed(c.c.Value);
						}
						else {
							MλMatched(c.c.Value);
							eq = c.c.Value;
							c.c.Save();
							if ((valueResult = SetOptionKeywordExprValue(c.c.CreateFragment())).MλIsFail()) {
								c.c.Rollback();
							}
							else {
								c.c.Sync();
								c.c.Commit();
								value = valueResult;
								// A Choice with no Value is the value rule's failure result, so
								// this stops an empty value from reaching the factory.
								if (value.Value != null) {
									c.c.SyncParent();
									return CreateSetOptionKeywordExpr(name, eq, value);
								}
							}
						}
					}
				}
			}
			// Every failed branch in this method ends here, restoring the cursor to the index
			// taken on entry.
			c.c.Reset(restore129);
			return null;
		}
		/// <summary>
		/// Tries three alternatives in order, PRIMARY, then OFF, then a literal, and returns the
		/// first that succeeds; each alternative allocates a fresh cursor from s, so all start at
		/// the same token.
		/// </summary>
		protected virtual Choice<SqlKeyword, SqlLiteralExpr>
		 SetOptionKeywordExprValue(in Fragment<Token> s)
		{
			CursorForFragment<Token> c;
			int restore130 = 0;
			Token primary = null;
			if (s.MλAlloc(out c)) {
				restore130 = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PRIMARY, this, default(RObjectType))) {
						MλFailed(c.c.Value);
					}
					else {
						MλMatched(c.c.Value);
						primary = c.c.Value;
						c.c.SyncParent();
						// The PRIMARY token becomes a keyword atom and is cast into the keyword
						// side of the Choice.
						return (Choice<SqlKeyword, SqlLiteralExpr>)ToAtom(primary, Miberia.AnsiSql.AST.Keyword.Primary);
					}
				}
			}
			// Undoes the failed PRIMARY attempt before OFF is tried from the same starting
			// position.
			c.c.Reset(restore130);
			Token off = null;
			if (s.MλAlloc(out c)) {
				restore130 = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OFF, this, default(RObjectType))) {
						MλFailed(c.c.Value);
					}
					else {
						MλMatched(c.c.Value);
						off = c.c.Value;
						c.c.SyncParent();
						return (Choice<SqlKeyword, SqlLiteralExpr>)ToAtom(off, Miberia.AnsiSql.AST.Keyword.Off);
					}
				}
			}
			// Undoes the failed OFF attempt before the literal alternative.
			c.c.Reset(restore130);
			SqlExpr literalResult = null;
			SqlLiteralExpr literal = null;
			if (s.MλAlloc(out c)) {
				restore130 = c.c.RootIndex;
				c.c.Save();
				if ((literalResult = LiteralExpression(c.c.CreateFragment())).MλIsFail()) {
					c.c.Rollback();
				}
				else {
					c.c.Sync();
					c.c.Commit();
					// LiteralExpression returns a general SqlExpr; a successful parse whose result
					// is not a SqlLiteralExpr is still rejected, falling through to the empty
					// result.
					if (literalResult is SqlLiteralExpr literalExpr) {
						literal = literalExpr;
						c.c.SyncParent();
						return (Choice<SqlKeyword, SqlLiteralExpr>)literal;
					}
				}
			}
			c.c.Reset(restore130);
			// The default Choice signals that no alternative matched; SetOptionKeywordExpr checks
			// for it through value.Value.
			return default(Choice<SqlKeyword, SqlLiteralExpr>);
		}
		/// <summary>
		/// Matches the fixed sequence OPEN MASTER KEY DECRYPTION BY PASSWORD = and then a password
		/// expression; any mismatch or early end of input at any step drops to the Reset at the
		/// end.
		/// </summary>
		protected virtual TSqlOpenMasterKey
		 OpenMasterKey(in Fragment<Token> s)
		{
			CursorForFragment<Token> c;
			int restore131 = 0;
			Token open = null;
			Token master = null;
			Token key = null;
			Token decryption = null;
			Token by = null;
			Token password = null;
			Token eq = null;
			SqlExpr masterKeyResult = null;
			SqlExpr masterKey = null;
			if (s.MλAlloc(out c)) {
				restore131 = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OPEN, this, default(RObjectType))) {
						MλFailed(c.c.Value);
					}
					else {
						MλMatched(c.c.Value);
						open = c.c.Value;
						if (c.c.MoveNext()) {
							if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._MASTER, this, default(RObjectType))) {
								MλFailed(c.c.Value);
							}
							else {
								MλMatched(c.c.Value);
								master = c.c.Value;
								if (c.c.MoveNext()) {
									if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._KEY, this, default(RObjectType))) {
										MλFailed(c.c.Value);
									}
									else {
										MλMatched(c.c.Value);
										key = c.c.Value;
										if (c.c.MoveNext()) {
											if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._DECRYPTION, this, default(RObjectType))) {
												MλFailed(c.c.Value);
											}
											else {
												MλMatched(c.c.Value);
												decryption = c.c.Value;
												if (c.c.MoveNext()) {
													if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType))) {
														MλFailed(c.c.Value);
													}
													else {
														MλMatched(c.c.Value);
														by = c.c.Value;
														if (c.c.MoveNext()) {
															if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._PASSWORD, this, default(RObjectType))) {
																MλFailed(c.c.Value);
															}
															else {
																MλMatched(c.c.Value);
																password = c.c.Value;
																if (c.c.MoveNext()) {
																	if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType))) {
																		MλFailed(c.c.Value);
																	}
																	else {
																		MλMatched(c.c.Value);
																		eq = c.c.Value;
																		c.c.Save();
																		// The password is parsed as a sub-rule on a child
																		// fragment; only when it succeeds is the node built,
																		// with all seven keyword tokens kept for
																		// CreateOpenMasterKey.
																		if ((masterKeyResult = MasterKeyPassword(c.c.CreateFragment())).MλIsFail()) {
																			c.c.Rollback();
																		}
																		else {
																			c.c.Sync();
																			c.c.Commit();
																			masterKey = masterKeyResult;
																			c.c.SyncParent();
																			return CreateOpenMasterKey(open, master, key, decryption, by, password, eq, masterKey);
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			c.c.Reset(restore131);
			return null;
		}
		/// <summary>
		/// Accepts a password as either an N-prefixed literal or a plain literal, trying
		/// NLiteralExpr first; when it succeeds, LiteralExpression is never run.
		/// </summary>
		protected virtual SqlExpr
		 MasterKeyPassword(in Fragment<Token> s)
		{
			CursorForFragment<Token> c;
			int restore132 = 0;
			SqlNLiteralExpr nLiteralResult = null;
			SqlNLiteralExpr nLiteral = null;
			if (s.MλAlloc(out c)) {
				restore132 = c.c.RootIndex;
				c.c.Save();
				if ((nLiteralResult = NLiteralExpr(c.c.CreateFragment())).MλIsFail()) {
					c.c.Rollback();
				}
				else {
					c.c.Sync();
					c.c.Commit();
					nLiteral = nLiteralResult;
					c.c.SyncParent();
					return nLiteral;
				}
			}
			// Restores the start index so the second alternative parses the same tokens the first
			// one rejected.
			c.c.Reset(restore132);
			SqlExpr literalResult = null;
			SqlLiteralExpr literal = null;
			if (s.MλAlloc(out c)) {
				restore132 = c.c.RootIndex;
				c.c.Save();
				if ((literalResult = LiteralExpression(c.c.CreateFragment())).MλIsFail()) {
					c.c.Rollback();
				}
				else {
					c.c.Sync();
					c.c.Commit();
					// As in SetOptionKeywordExprValue, a successful LiteralExpression that is not
					// a SqlLiteralExpr is rejected, and the method returns null.
					if (literalResult is SqlLiteralExpr literalExpr) {
						literal = literalExpr;
						c.c.SyncParent();
						return literal;
					}
				}
			}
			c.c.Reset(restore132);
			return null;
		}
		/// <summary>
		/// Matches exactly the three tokens CLOSE MASTER KEY with no sub-rules, so no Save or
		/// Rollback is needed here.
		/// </summary>
		protected virtual TSqlCloseMasterKey
		 CloseMasterKey(in Fragment<Token> s)
		{
			CursorForFragment<Token> c;
			int restore134 = 0;
			Token close = null;
			Token master = null;
			Token key = null;
			if (s.MλAlloc(out c)) {
				restore134 = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CLOSE, this, default(RObjectType))) {
						MλFailed(c.c.Value);
					}
					else {
						MλMatched(c.c.Value);
						close = c.c.Value;
						if (c.c.MoveNext()) {
							if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._MASTER, this, default(RObjectType))) {
								MλFailed(c.c.Value);
							}
							else {
								MλMatched(c.c.Value);
								master = c.c.Value;
								if (c.c.MoveNext()) {
									if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._KEY, this, default(RObjectType))) {
										MλFailed(c.c.Value);
									}
									else {
										MλMatched(c.c.Value);
										key = c.c.Value;
										c.c.SyncParent();
										return CreateCloseMasterKey(close, master, key);
									}
								}
							}
						}
					}
				}
			}
			c.c.Reset(restore134);
			return null;
		}
		/// <summary>
		/// Matches OPEN SYMMETRIC KEY, a key name, DECRYPTION BY and a decryption mechanism,
		/// passing all parts to CreateOpenSymmetricKey.
		/// </summary>
		protected virtual TSqlOpenSymmetricKey
		 OpenSymmetricKey(in Fragment<Token> s)
		{
			CursorForFragment<Token> c;
			int restore144 = 0;
			Token open = null;
			Token symmetric = null;
			Token key = null;
			SqlName nameResult = null;
			SqlName symmetricKeyName = null;
			Token decryption = null;
			Token by = null;
			ITSqlDecryptionMechanism mechanismResult = null;
			ITSqlDecryptionMechanism decryptionMechanism = null;
			if (s.MλAlloc(out c)) {
				restore144 = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OPEN, this, default(RObjectType))) {
						MλFailed(c.c.Value);
					}
					else {
						MλMatched(c.c.Value);
						open = c.c.Value;
						if (c.c.MoveNext()) {
							if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SYMMETRIC, this, default(RObjectType))) {
								MλFailed(c.c.Value);
							}
							else {
								MλMatched(c.c.Value);
								symmetric = c.c.Value;
								if (c.c.MoveNext()) {
									if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._KEY, this, default(RObjectType))) {
										MλFailed(c.c.Value);
									}
									else {
										MλMatched(c.c.Value);
										key = c.c.Value;
										// After KEY the name is parsed as a sub-rule instead of a
										// single token, so the DECRYPTION check that follows
										// starts after however many tokens Name consumed.
										c.c.Save();
										if ((nameResult = Name(c.c.CreateFragment())).MλIsFail()) {
											c.c.Rollback();
										}
										else {
											c.c.Sync();
											c.c.Commit();
											symmetricKeyName = nameResult;
											if (c.c.MoveNext()) {
												if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._DECRYPTION, this, default(RObjectType))) {
													MλFailed(c.c.Value);
												}
												else {
													MλMatched(c.c.Value);
													decryption = c.c.Value;
													if (c.c.MoveNext()) {
														if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType))) {
															MλFailed(c.c.Value);
														}
														else {
															MλMatched(c.c.Value);
															by = c.c.Value;
															c.c.Save();
															// The mechanism after BY comes from
															// DecryptionMechanism; if it fails, the whole
															// statement fails and the cursor is reset below.
															if ((mechanismResult = DecryptionMechanism(c.c.CreateFragment())).MλIsFail()) {
																c.c.Rollback();
															}
															else {
																c.c.Sync();
																c.c.Commit();
																decryptionMechanism = mechanismResult;
																c.c.SyncParent();
																return CreateOpenSymmetricKey(open, symmetric, key, symmetricKeyName, decryption, by, decryptionMechanism);
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// Shared exit for every failure in OpenSymmetricKey, so a partial match such as OPEN
			// SYMMETRIC KEY with no name consumes nothing.
			c.c.Reset(restore144);
			return null;
		}
	}
}
