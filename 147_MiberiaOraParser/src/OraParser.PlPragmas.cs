using Zenletia.Common.Tools.Parser;
namespace Miberia.Ora.Parser {
	using Zenletia.Matchine.Runtime;
	using Zenletia.Matchine.Runtime.Collections;
	using Zenletia.Matchine.Runtime.FailTest;
	using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
	using Zenletia.Matchine.Runtime.Matcher;
	using Zenletia.Common.Tools.Parser;
	
	
	using Zenletia.Common.AST;
	using System.Collections.Immutable;

using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;

/// <summary>
/// The Parser class.
/// </summary>
public partial class OraParser : SqlParser {
		#region Pragma Rules - predefined pragmas

/// <summary>
/// Builds a node only from a _PRAGMA token followed by a body that PlPragmaBody accepts. When
/// either part fails, the cursor is rewound and a recovery attempt is made before null is returned.
/// </summary>
protected virtual OraPlPragma PlPragma(in Fragment<Token> s) {
	CursorForFragment<Token> c = default;
	int qa_ = 0;
	Token tk = null;
	OraPlPragma v_ = null;
	OraPlPragmaExceptionInit v_b = null;
	// If MλAlloc gives no cursor, nothing is matched and control goes straight to the reset and
	// recovery below; qa_ then still holds 0.
	if (s.MλAlloc(ref c)) {
		qa_ = c.c.RootIndex;
		if (c.c.MoveNext()) {
			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._PRAGMA, this, default(RObjectType))) {
				this.MλFailed(c.c.Value);
			} else {
				this.MλMatched(c.c.Value);
				tk = c.c.Value;
				// The save point lets Rollback undo whatever a failed body consumed; on success
				// the position is committed and pushed to the parent fragment before returning.
				c.c.Save();
				v_ = PlPragmaBody(tk, c.c.CreateFragment());
				if (v_.MλIsFail()) { c.c.Rollback(); }
				else { c.c.Sync(); c.c.Commit(); c.c.SyncParent(); return v_; }
			}
		}
	}
	// Rewinds to the start of the fragment so recovery sees the same tokens the failed attempt
	// saw.
	c.c.Reset(qa_);
	v_b = base.TryRecover<OraPlPragmaExceptionInit>(in s, PlPragmaRecovery, OraPlPragmaExceptionInit.Factory);
	if (!v_b.MλIsFail()) { return v_b; }
	return null;
}

protected virtual OraPlPragma? PlPragmaBody(Token tkp, in Fragment<Token> s) {
	CursorForFragment<Token> c = default;
	var qa_ = 0;
	OraPlPragmaAutonomousTransaction? v_ = null;
	if (s.MλAlloc(ref c)) {
		qa_ = c.c.RootIndex;
		c.c.Save();
		v_ = PlPragmaAutonomousTransaction(tkp, c.c.CreateFragment());
		if (v_.MλIsFail()) { c.c.Rollback(); }
		else { c.c.Sync(); c.c.Commit(); c.c.SyncParent(); return v_; }
	}
	// Every alternative must start from the same root position, so the cursor is reset before the
	// next one is allocated.
	c.c.Reset(qa_);
	OraPlPragmaCoverage? v_b = null;
	if (s.MλAlloc(ref c)) {
		qa_ = c.c.RootIndex;
		c.c.Save();
		v_b = PlPragmaCoverage(tkp, c.c.CreateFragment());
		if (v_b.MλIsFail()) { c.c.Rollback(); }
		else { c.c.Sync(); c.c.Commit(); c.c.SyncParent(); return v_b; }
	}
	c.c.Reset(qa_);
	OraPlPragmaDeprecate? v_c = null;
	if (s.MλAlloc(ref c)) {
		qa_ = c.c.RootIndex;
		c.c.Save();
		v_c = PlPragmaDeprecate(tkp, c.c.CreateFragment());
		if (v_c.MλIsFail()) { c.c.Rollback(); }
		else { c.c.Sync(); c.c.Commit(); c.c.SyncParent(); return v_c; }
	}
	c.c.Reset(qa_);
	OraPlPragmaExceptionInit? v_d = null;
	if (s.MλAlloc(ref c)) {
		qa_ = c.c.RootIndex;
		c.c.Save();
		v_d = PlPragmaExceptionInit(tkp, c.c.CreateFragment());
		if (v_d.MλIsFail()) { c.c.Rollback(); }
		else { c.c.Sync(); c.c.Commit(); c.c.SyncParent(); return v_d; }
	}
	c.c.Reset(qa_);
	OraPlPragmaInline? v_e = null;
	if (s.MλAlloc(ref c)) {
		qa_ = c.c.RootIndex;
		c.c.Save();
		v_e = PlPragmaInline(tkp, c.c.CreateFragment());
		if (v_e.MλIsFail()) { c.c.Rollback(); }
		else { c.c.Sync(); c.c.Commit(); c.c.SyncParent(); return v_e; }
	}
	c.c.Reset(qa_);
	OraPlPragmaRestrictReferences? v_f = null;
	if (s.MλAlloc(ref c)) {
		qa_ = c.c.RootIndex;
		c.c.Save();
		v_f = PlPragmaRestrictReferences(tkp, c.c.CreateFragment());
		if (v_f.MλIsFail()) { c.c.Rollback(); }
		else { c.c.Sync(); c.c.Commit(); c.c.SyncParent(); return v_f; }
	}
	c.c.Reset(qa_);
	OraPlPragmaSeriallyReusable? v_g = null;
	if (s.MλAlloc(ref c)) {
		qa_ = c.c.RootIndex;
		c.c.Save();
		v_g = PlPragmaSeriallyReusable(tkp, c.c.CreateFragment());
		if (v_g.MλIsFail()) { c.c.Rollback(); }
		else { c.c.Sync(); c.c.Commit(); c.c.SyncParent(); return v_g; }
	}
	c.c.Reset(qa_);
	OraPlPragmaSuppressesWarning? v_h = null;
	if (s.MλAlloc(ref c)) {
		qa_ = c.c.RootIndex;
		c.c.Save();
		v_h = PlPragmaSuppressesWarning(tkp, c.c.CreateFragment());
		if (v_h.MλIsFail()) { c.c.Rollback(); }
		else { c.c.Sync(); c.c.Commit(); c.c.SyncParent(); return v_h; }
	}
	c.c.Reset(qa_);
	OraPlPragmaUdf? v_i = null;
	if (s.MλAlloc(ref c)) {
		qa_ = c.c.RootIndex;
		c.c.Save();
		v_i = PlPragmaUdf(tkp, c.c.CreateFragment());
		if (v_i.MλIsFail()) { c.c.Rollback(); }
		else { c.c.Sync(); c.c.Commit(); c.c.SyncParent(); return v_i; }
	}
	c.c.Reset(qa_);
	return null;
}

/// <summary>
/// Accepts a single _AUTONOMOUS_TRANSACTION token with no parenthesised arguments.
/// </summary>
protected virtual OraPlPragmaAutonomousTransaction? PlPragmaAutonomousTransaction(Token tkp, in Fragment<Token> s) {
	CursorForFragment<Token> c = default;
	int qa_ = 0;
	Token tk = null;
	if (s.MλAlloc(ref c)) {
		qa_ = c.c.RootIndex;
		if (c.c.MoveNext()) {
			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._AUTONOMOUS_TRANSACTION, this, default(RObjectType))) {
				this.MλFailed(c.c.Value);
			} else {
				this.MλMatched(c.c.Value);
				tk = c.c.Value;
				// Hands the consumed position back to the parent fragment before the node is
				// built.
				c.c.SyncParent();
				return CreatePlPragmaAutonomousTransaction(tkp, tk);
			}
		}
	}
	c.c.Reset(qa_);
	return null;
}

/// <summary>
/// Accepts COVERAGE ( literal ); for example COVERAGE('x') yields tk, l_par, the literal and r_par.
/// </summary>
protected virtual OraPlPragmaCoverage? PlPragmaCoverage(Token tkp, in Fragment<Token> s) {
	CursorForFragment<Token> c = default;
	int qa_ = 0;
	Token tk = null;
	Token l_par = null;
	SqlExpr? literal_ = null;
	SqlLiteralExpr? literal = null;
	Token r_par = null;
	if (s.MλAlloc(ref c)) {
		qa_ = c.c.RootIndex;
		if (c.c.MoveNext()) {
			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._COVERAGE, this, default(RObjectType))) {
				this.MλFailed(c.c.Value);
			} else {
				this.MλMatched(c.c.Value);
				tk = c.c.Value;
				if (c.c.MoveNext()) {
					if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))) {
						this.MλFailed(c.c.Value);
					} else {
						this.MλMatched(c.c.Value);
						l_par = c.c.Value;
						c.c.Save();
						literal_ = LiteralExpression(c.c.CreateFragment());
						// A failed literal leaves the cursor rolled back and the whole rule falls
						// through to the reset.
						if (literal_.MλIsFail()) { c.c.Rollback(); }
						else {
							c.c.Sync(); c.c.Commit();
							// LiteralExpression returns a general SqlExpr; any result that is not
							// a SqlLiteralExpr makes the rule fail even though tokens were
							// committed, and the reset below undoes them.
							if (literal_ is SqlLiteralExpr v_) {
								literal = v_;
								if (c.c.MoveNext()) {
									if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))) {
										this.MλFailed(c.c.Value);
									} else {
										this.MλMatched(c.c.Value);
										r_par = c.c.Value;
										c.c.SyncParent();
										return CreatePlPragmaCoverage(tkp, tk, l_par, literal, r_par);
									}
								}
							}
						}
					}
				}
			}
		}
	}
	c.c.Reset(qa_);
	return null;
}

/// <summary>
/// Accepts DEPRECATE ( name [, literal] ). Bit 1 of qa_ records whether the pass without the
/// optional part has been tried, while qa_b holds the root index.
/// </summary>
protected virtual OraPlPragmaDeprecate? PlPragmaDeprecate(Token tkp, in Fragment<Token> s) {
	CursorForFragment<Token> c = default;
	uint qa_ = 0;
	int qa_b = 0;
	Token tk = null;
	Token l_par = null;
	SqlName? name_ = null;
	SqlName? name = null;
	Token comma = null;
	SqlExpr? literal_ = null;
	SqlLiteralExpr? literal = null;
	Token r_par = null;
	SqlLiteralExpr? saved_literal = null;
	Token saved_comma = null;
	bool option_ok = false;
	if (s.MλAlloc(ref c)) {
		qa_b = c.c.RootIndex;
		if (c.c.MoveNext()) {
			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._DEPRECATE, this, default(RObjectType))) {
				this.MλFailed(c.c.Value);
			} else {
				this.MλMatched(c.c.Value);
				tk = c.c.Value;
				if (c.c.MoveNext()) {
					if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))) {
						this.MλFailed(c.c.Value);
					} else {
						this.MλMatched(c.c.Value);
						l_par = c.c.Value;
						c.c.Save();
						name_ = Name(c.c.CreateFragment());
						if (name_.MλIsFail()) { c.c.Rollback(); }
						else {
							c.c.Sync(); c.c.Commit();
							name = name_;
							// Marks the position right after the name so Restore can come back
							// here if the optional part must be dropped.
							c.c.Save();
							// With no token after the name, the pass without the optional part is
							// marked as already taken; the loop then finds no closing parenthesis
							// and gives up.
							if (!c.c.MoveNext()) {
								qa_ |= 1U;
								option_ok = true;
							} else {
								qa_ &= ~1U;
								// Keeps the values from before the optional part so they can be
								// put back if it has to be undone; on this path both are still
								// null.
								saved_literal = literal;
								saved_comma = comma;
								if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType))) {
									this.MλFailed(c.c.Value);
								} else {
									this.MλMatched(c.c.Value);
									comma = c.c.Value;
									c.c.Save();
									literal_ = LiteralExpression(c.c.CreateFragment());
									if (literal_.MλIsFail()) { c.c.Rollback(); }
									else {
										c.c.Sync(); c.c.Commit();
										if (literal_ is SqlLiteralExpr v_) {
											literal = v_;
											option_ok = true;
										}
									}
								}
							}
							// First pass: look for ')' after the optional part. If that fails, go
							// back to just after the name and look for ')' there. For
							// DEPRECATE(foo) the comma test fails, option_ok stays false, Restore
							// returns to after foo, and the second pass matches ')' with comma and
							// literal null. For DEPRECATE(foo, 'msg') the first pass succeeds.
							while (true) {
								if (option_ok && c.c.MoveNext()) {
									if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))) {
										this.MλFailed(c.c.Value);
									} else {
										this.MλMatched(c.c.Value);
										r_par = c.c.Value;
										c.c.SyncParent();
										return CreatePlPragmaDeprecate(tkp, tk, l_par, name, comma, literal, r_par);
									}
								}
								// The bit is set once the pass without the optional part has run,
								// so a second failure ends the loop.
								if ((qa_ & 1U) != 0) { break; }
								c.c.Restore();
								qa_ |= 1U;
								literal = saved_literal;
								comma = saved_comma;
								option_ok = true;
							}
							// Drops the save point taken after the name before the whole rule is
							// reset.
							c.c.Rollback();
						}
					}
				}
			}
		}
	}
	c.c.Reset(qa_b);
	return null;
}

/// <summary>
/// Accepts INLINE ( name , literal ); unlike DEPRECATE, the comma and the literal are both
/// required. Its keyword comes from the AnsiSql token set, not the Ora one.
/// </summary>
protected virtual OraPlPragmaInline? PlPragmaInline(Token tkp, in Fragment<Token> s) {
	CursorForFragment<Token> c = default;
	int qa_ = 0;
	Token tk = null;
	Token l_par = null;
	SqlName? name_ = null;
	SqlName? name = null;
	Token comma = null;
	SqlExpr? literal_ = null;
	SqlLiteralExpr? literal = null;
	Token r_par = null;
	if (s.MλAlloc(ref c)) {
		qa_ = c.c.RootIndex;
		if (c.c.MoveNext()) {
			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INLINE, this, default(RObjectType))) {
				this.MλFailed(c.c.Value);
			} else {
				this.MλMatched(c.c.Value);
				tk = c.c.Value;
				if (c.c.MoveNext()) {
					if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))) {
						this.MλFailed(c.c.Value);
					} else {
						this.MλMatched(c.c.Value);
						l_par = c.c.Value;
						c.c.Save();
						name_ = Name(c.c.CreateFragment());
						if (name_.MλIsFail()) { c.c.Rollback(); }
						else {
							c.c.Sync(); c.c.Commit();
							name = name_;
							if (c.c.MoveNext()) {
								if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType))) {
									this.MλFailed(c.c.Value);
								} else {
									this.MλMatched(c.c.Value);
									comma = c.c.Value;
									c.c.Save();
									literal_ = LiteralExpression(c.c.CreateFragment());
									if (literal_.MλIsFail()) { c.c.Rollback(); }
									else {
										c.c.Sync(); c.c.Commit();
										// As in COVERAGE, only a SqlLiteralExpr is accepted here;
										// any other expression ends the match.
										if (literal_ is SqlLiteralExpr v_) {
											literal = v_;
											if (c.c.MoveNext()) {
												if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))) {
													this.MλFailed(c.c.Value);
												} else {
													this.MλMatched(c.c.Value);
													r_par = c.c.Value;
													c.c.SyncParent();
													return CreatePlPragmaInline(tkp, tk, l_par, name, comma, literal, r_par);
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
	// Any failed step lands here and rewinds to the recorded root index, so the caller sees no
	// tokens consumed.
	c.c.Reset(qa_);
	return null;
}



		#endregion
}
}
