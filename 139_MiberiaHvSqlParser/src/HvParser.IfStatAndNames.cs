/*
 * Implements recursive-descent rules for IF statements and for dotted name sequences, each working
 * on a cursor allocated from the incoming token fragment. Every rule follows the same backtracking
 * pattern. It saves a checkpoint and runs a sub-rule on a child fragment, then rolls back on
 * failure or syncs and commits on success. When the whole rule fails, it resets to the root index
 * recorded at entry and returns default. IfStat tries a THEN…END IF form, then a form without THEN
 * and END IF, then a recovery fallback, while Name builds on NameSeq, which collects names and the
 * dots between them.
 */
using System.Collections.Generic;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using VitalType = System.UInt32;
using SpineType = System.Int32;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using AnsiSqlTokens = Miberia.AnsiSql.Parser.Tokens;
using AnyTypeFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

namespace Miberia.Hv.Sql.Parser {
	public partial class HvParser : SqlParser
	{
		/// <summary>
		/// Returns the first form that parses: the THEN/END IF form, then the form without THEN and
		/// END IF, then a recovered SqlIfStatement, and default when all fail. Bits 1 and 2 of l
		/// record whether each form has already retried its tail without the optional ELSE.
		/// </summary>
		protected override SqlBaseIf IfStat(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			VitalType l = 0u;
			SpineType p = 0;
			/* IF expr THEN statements elseifs [else] END IF */
			{
				// Locals for the THEN…END IF form; savedElse keeps the else clause as it was
				// before ELSE was tried, so a retry without ELSE can put it back.
				Token ifToken = default;
				SqlExpr conditionResult = default;
				SqlExpr condition = default;
				Token thenToken = default;
				ISqlStatement statement = default;
				IList<ISqlStatement> statements = default;
				SqlElseIf elseIf = default;
				IList<SqlElseIf> elseIfs = default;
				SqlElse elseResult = default;
				SqlElse elseClause = default;
				Token endToken = default;
				Token endIfToken = default;
				SqlElse savedElse = elseClause;
				int elseIfCount = 0;
				int statementCount = 0;
				bool optional = false;
				bool tryEnd = false;
				// p records the root index so that any failure of this form can reset the cursor
				// there before the next form is tried.
				if (s.MλAlloc(ref c)) {
					p = c.c.RootIndex;
					if (c.c.MoveNext( )) {
						if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._IF_, this, default)) {
							MλMatched(c.c.Value);
							ifToken = c.c.Value;
							/* save */ c.c.Save( );
							// The condition is parsed on a child fragment under a checkpoint; a
							// failed expression rolls back and leaves optional false, so the whole
							// form fails.
							conditionResult = Expression(c.c.CreateFragment( ));
							if (AnyTypeFailTest.MλIsFail(conditionResult)) {
								c.c.Rollback( );
							} else {
								c.c.Sync( );
								c.c.Commit( );
								condition = conditionResult;
								if (c.c.MoveNext( )) {
									if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._THEN, this, default)) {
										MλMatched(c.c.Value);
										thenToken = c.c.Value;
										// Zero or more statements: each is parsed under its own
										// checkpoint, and the first failure rolls back only that
										// attempt and ends the loop. If none match, statements
										// stays default.
										statementCount = statements?.Count ?? 0;
										while (true) {
											/* save */ c.c.Save( );
											statement = LanguageStatement(c.c.CreateFragment( ), SemicolonFollow);
											if (AnyTypeFailTest.MλIsFail(statement)) {
												c.c.Rollback( );
												break;
											}
											c.c.Sync( );
											c.c.Commit( );
											MatcherOps.AddBinding(ref statements, statement);
											statementCount = statements?.Count ?? 0;
										}
										// Trims the list to the count taken after the last
										// successful statement.
										MatcherOps.SetLength(statements, statementCount);
										// ELSEIF branches are collected the same way, and there
										// may be none.
										elseIfCount = elseIfs?.Count ?? 0;
										while (true) {
											/* save */ c.c.Save( );
											elseIf = ElseIf(c.c.CreateFragment( ));
											if (AnyTypeFailTest.MλIsFail(elseIf)) {
												c.c.Rollback( );
												break;
											}
											c.c.Sync( );
											c.c.Commit( );
											MatcherOps.AddBinding(ref elseIfs, elseIf);
											elseIfCount = elseIfs?.Count ?? 0;
										}
										MatcherOps.SetLength(elseIfs, elseIfCount);
										/* trim alternative */ c.c.Save( );
										// The checkpoint saved just above marks the position
										// before ELSE; clearing bit 1 allows exactly one retry of
										// END IF from that position.
										l &= ~1u;
										savedElse = elseClause;
										/* save */ c.c.Save( );
										// When ELSE parses, tryEnd lets the loop below try END IF
										// right after it; when it fails, tryEnd stays false, so
										// the first pass skips straight to the retry without ELSE.
										elseResult = Else(c.c.CreateFragment( ));
										if (AnyTypeFailTest.MλIsFail(elseResult)) {
											c.c.Rollback( );
										} else {
											c.c.Sync( );
											c.c.Commit( );
											elseClause = elseResult;
											tryEnd = true;
										}
										// optional is set whether or not ELSE matched, since ELSE
										// may be absent.
										optional = true;
									} else {
										MλFailed(c.c.Value);
									}
								}
							}
						} else {
							MλFailed(c.c.Value);
						}
					}
				} else {
					optional = false;
				}
				if (optional) {
					while (true) {
						// END must be followed by IF; only then is the statement built and the
						// cursor synced to the parent fragment.
						if (tryEnd && c.c.MoveNext( )) {
							if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._END_, this, default)) {
								MλMatched(c.c.Value);
								endToken = c.c.Value;
								if (c.c.MoveNext( )) {
									if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._IF_, this, default)) {
										MλMatched(c.c.Value);
										endIfToken = c.c.Value;
										/* sync to parent */ c.c.SyncParent();
										return CreateIfStatement(ifToken, condition, thenToken, statements, elseIfs, elseClause, endToken, endIfToken);
									} else {
										MλFailed(c.c.Value);
									}
								}
							} else {
								MλFailed(c.c.Value);
							}
						}
						// First failure: restore to the position before ELSE, drop the else clause
						// and look for END IF again. Example: if ELSE parsed but no END IF
						// followed it, the second pass looks for END IF where ELSE began.
						if ((l & 1u) == 0u) {
							l |= 1u;
							/* recovery without the optional else: restore */ c.c.Restore( );
							elseClause = savedElse;
							tryEnd = true;
							continue;
						}
						// Second failure: the form is abandoned, and the reset below returns the
						// cursor to p for the next form.
						c.c.Rollback( );
						break;
					}
				}
				/* sync fail: jump */ c.c.Reset( p);
			}
			/* IF expr statements elseifs [else] */
			{
				// Locals for the form with no THEN and no END IF; a match ends after the ELSEIF
				// branches or the optional ELSE.
				Token ifToken = default;
				SqlExpr conditionResult = default;
				SqlExpr condition = default;
				ISqlStatement statement = default;
				IList<ISqlStatement> statements = default;
				SqlElseIf elseIf = default;
				IList<SqlElseIf> elseIfs = default;
				SqlElse elseResult = default;
				SqlElse elseClause = default;
				SqlElse savedElse = elseClause;
				int elseIfCount = 0;
				int statementCount = 0;
				bool optional = false;
				if (s.MλAlloc(ref c)) {
					p = c.c.RootIndex;
					if (c.c.MoveNext( )) {
						if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._IF_, this, default)) {
							MλMatched(c.c.Value);
							ifToken = c.c.Value;
							/* save */ c.c.Save( );
							conditionResult = Expression(c.c.CreateFragment( ));
							if (AnyTypeFailTest.MλIsFail(conditionResult)) {
								c.c.Rollback( );
							} else {
								c.c.Sync( );
								c.c.Commit( );
								condition = conditionResult;
								// Statements follow the condition directly and are gathered
								// exactly as in the first form.
								statementCount = statements?.Count ?? 0;
								while (true) {
									/* save */ c.c.Save( );
									statement = LanguageStatement(c.c.CreateFragment( ), SemicolonFollow);
									if (AnyTypeFailTest.MλIsFail(statement)) {
										c.c.Rollback( );
										break;
									}
									c.c.Sync( );
									c.c.Commit( );
									MatcherOps.AddBinding(ref statements, statement);
									statementCount = statements?.Count ?? 0;
								}
								MatcherOps.SetLength(statements, statementCount);
								elseIfCount = elseIfs?.Count ?? 0;
								while (true) {
									/* save */ c.c.Save( );
									elseIf = ElseIf(c.c.CreateFragment( ));
									if (AnyTypeFailTest.MλIsFail(elseIf)) {
										c.c.Rollback( );
										break;
									}
									c.c.Sync( );
									c.c.Commit( );
									MatcherOps.AddBinding(ref elseIfs, elseIf);
									elseIfCount = elseIfs?.Count ?? 0;
								}
								MatcherOps.SetLength(elseIfs, elseIfCount);
								/* trim alternative */ c.c.Save( );
								// Bit 2 is cleared just before ELSE is tried, so when ELSE fails
								// the check below passes and the statement is still built without
								// an else clause.
								l &= ~2u;
								savedElse = elseClause;
								/* save */ c.c.Save( );
								// A successful ELSE returns at once, with the cursor synced past
								// it.
								elseResult = Else(c.c.CreateFragment( ));
								if (AnyTypeFailTest.MλIsFail(elseResult)) {
									c.c.Rollback( );
									optional = true;
								} else {
									c.c.Sync( );
									c.c.Commit( );
									elseClause = elseResult;
									/* sync to parent */ c.c.SyncParent();
									return CreateIfStatement(ifToken, condition, statements, elseIfs, elseClause);
								}
							}
						} else {
							MλFailed(c.c.Value);
						}
					}
				} else {
					optional = false;
				}
				if (optional) {
					if ((l & 2u) == 0u) {
						l |= 2u;
						/* recovery without the optional else: restore */ c.c.Restore( );
						// Restores to the position before ELSE and returns with the else clause
						// set back to its value before the attempt, which is default here.
						elseClause = savedElse;
						/* sync to parent */ c.c.SyncParent();
						return CreateIfStatement(ifToken, condition, statements, elseIfs, elseClause);
					}
					c.c.Rollback( );
				}
				/* sync fail: jump */ c.c.Reset( p);
			}
			// Both forms failed: the base class tries IfStatRecovery and builds the result through
			// SqlIfStatement.Factory; a failed recovery yields default.
			SqlIfStatement recovered = base.TryRecover<SqlIfStatement>(s, IfStatRecovery, SqlIfStatement.Factory);
			if (!AnyTypeFailTest.MλIsFail(recovered)) {
				return recovered;
			}
			return default;
		}
		/// <returns>null in the case of failure</returns>
		protected override bool? 		NameSeq(in Fragment<Token> s, out IList<Token> names, out IList<Token> dots, HashSet<SpineType> forbidden)
		{
			// Parses name (. name)* into names and dots. Returns true on success, and default when
			// the first name fails or its kind is in forbidden; a null forbidden set excludes
			// nothing.
			names = default;
			dots = default;
			CursorForFragment<Token> c = default;
			SpineType p = 0;
			Token first = default;
			Token next = default;
			(int names, int dots) r = default;

			if (s.MλAlloc(ref c)) {
				p = c.c.RootIndex;
				/* save */ c.c.Save( );
				first = TokenName(c.c.CreateFragment( ));
				if (AnyTypeFailTest.MλIsFail(first)) {
					c.c.Rollback( );
				} else {
					c.c.Sync( );
					c.c.Commit( );
					// The first name is checked before binding, so a forbidden first name leaves
					// names default.
					if ((forbidden == null || forbidden.Contains(first.kind) == false)) {
						/* bind */ MatcherOps.AddBinding(ref names, first);
						bool truncate = true;
						while (true) {
							/* save */ c.c.Save( );
							// Running out of tokens ends the loop before any dot is bound, so no
							// trimming is needed.
							if (!c.c.MoveNext( )) {
								truncate = false;
								break;
							}
							// Counts are taken before a dot is bound, so trimming to them drops a
							// dot with no name after it. Example: for a.b. followed by a non-name,
							// r is (2,1) when the last dot is bound, giving names [a,b] and dots
							// [.].
							r = (names?.Count ?? 0, dots?.Count ?? 0);
							if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._DOT, this, default))) {
								MλFailed(c.c.Value);
								break;
							}
							MλMatched(c.c.Value);
							/* bind */ MatcherOps.AddBinding(ref dots, c.c.Value);
							/* save */ c.c.Save( );
							next = TokenName(c.c.CreateFragment( ));
							if (AnyTypeFailTest.MλIsFail(next)) {
								c.c.Rollback( );
								break;
							}
							c.c.Sync( );
							c.c.Commit( );
							// A forbidden name after a dot ends the sequence; the trim below also
							// removes that dot.
							if ((forbidden != null && forbidden.Contains(next.kind))) {
								break;
							}
							/* bind */ MatcherOps.AddBinding(ref names, next);
							/* collapse binding */ c.c.Commit( );
						}
						if (truncate) {
							MatcherOps.SetLength(names, r.names);
							MatcherOps.SetLength(dots, r.dots);
						}
						// Rolls back to the checkpoint saved at the start of the last loop pass,
						// so only the kept names count as consumed before syncing to the parent.
						c.c.Rollback( );
						/* sync to parent */ c.c.SyncParent();
						return true;
					}
				}
			}
			c.c.Reset( p);
			return default;
		}
		/// <summary>
		/// Matches one token as a name by trying the listed token kinds in a fixed order; the first
		/// kind that matches wins, and each kind that does not is reported through MλFailed.
		/// </summary>
		protected virtual Token 		TokenName(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			SpineType p = 0;
			Token t = default;
			bool matched = false;
			if (s.MλAlloc(ref c)) {
				p = c.c.RootIndex;
				// No token left: reset to the root and fail.
				if (!c.c.MoveNext( )) {
					/* sync fail: jump */ c.c.Reset( p);
					return default;
				}
				/* save */ c.c.Save( );
				if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._HVNAMEREPLACEMENT, this, default)) {
					/* match (terminal) */ MλMatched(c.c.Value);
					matched = true;
				} else {
					MλFailed(c.c.Value);
				}
			} else {
				// When the fragment cannot be allocated there is no token to check, so the
				// call fails.
				return default;
			}
			if (!matched) {
				if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._IDENT, this, default)) {
					/* match (terminal) */ MλMatched(c.c.Value);
					matched = true;
				} else {
					MλFailed(c.c.Value);
				}
			}
			if (!matched) {
				if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._NUMBERIDENT, this, default)) {
					/* match (terminal) */ MλMatched(c.c.Value);
					matched = true;
				} else {
					MλFailed(c.c.Value);
				}
			}
			if (!matched) {
				if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._QUOTEDIDENTIFIER, this, default)) {
					/* match (terminal) */ MλMatched(c.c.Value);
					matched = true;
				} else {
					MλFailed(c.c.Value);
				}
			}
			if (!matched) {
				if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._BTICKIDENT, this, default)) {
					/* match (terminal) */ MλMatched(c.c.Value);
					matched = true;
				} else {
					MλFailed(c.c.Value);
				}
			}
			if (!matched) {
				if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._ATIDENT, this, default)) {
					/* match (terminal) */ MλMatched(c.c.Value);
					matched = true;
				} else {
					MλFailed(c.c.Value);
				}
			}
			if (!matched) {
				if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._NAMEREPLACEMENT, this, default)) {
					/* match (terminal) */ MλMatched(c.c.Value);
					matched = true;
				} else {
					MλFailed(c.c.Value);
				}
			}
			if (!matched) {
				if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._DOLLARIDENT, this, default)) {
					/* match (terminal) */ MλMatched(c.c.Value);
					matched = true;
				} else {
					MλFailed(c.c.Value);
				}
			}
			// On a match the token itself is returned; otherwise the checkpoint is rolled back and
			// the cursor reset.
			if (matched) {
				t = c.c.Value;
				/* sync to parent */ c.c.SyncParent();
				return t;
			}
			c.c.Rollback( );
			/* sync fail: jump */ c.c.Reset( p);
			return default;
		}
		/// <summary>
		/// Uses ReservedFunctionNames as the forbidden set for every name in the sequence.
		/// </summary>
		protected virtual SqlName 		Name(in Fragment<Token> s, bool allowNameWithDashes)
		{	return Name(s, ReservedFunctionNames, allowNameWithDashes);	}
		/// <returns>null in the case of failure</returns>
		protected virtual SqlName 		Name(in Fragment<Token> s, HashSet<SpineType> forbidden, bool allowNameWithDashes)
		{
			CursorForFragment<Token> c = default;
			SpineType p = 0;
			IList<Token> names = default;
			IList<Token> dots = default;
			if (s.MλAlloc(ref c)) {
				p = c.c.RootIndex;
				/* save */ c.c.Save( );
				// NameSeq reports failure as null; any non-null result yields a name built from
				// the collected names and dots.
				if (!NullableFailTest.MλIsFail(NameSeq(c.c.CreateFragment( ), out names, out dots, forbidden, allowNameWithDashes))) {
					c.c.Sync( );
					c.c.Commit( );
					/* sync to parent */ c.c.SyncParent();
					return CreateName(names, dots);
				}
				c.c.Rollback( );
			}
			c.c.Reset( p);
			return default;
		}

		/// <summary>
		/// Same as the five-argument overload with no forbidden kinds.
		/// </summary>
		protected bool? NameSeq(in Fragment<Token> s, out IList<Token> names, out IList<Token> dots, bool allowNameWithDashes)
		{
			return NameSeq(s, out names, out dots, null, allowNameWithDashes);
		}

		/// <returns>null in the case of failure</returns>
		protected virtual bool? NameSeq(in Fragment<Token> s, out IList<Token> names, out IList<Token> dots, HashSet<SpineType> forbidden, bool allowNameWithDashes)
		{
			names = default;
			dots = default;
			CursorForFragment<Token> c = default;
			SpineType p = 0;
			Token first = default;
			Token next = default;
			(int names, int dots) r = default;

			// With dashes allowed, every part is first parsed with DashableTokenName, with the
			// same dot handling, trimming and forbidden checks as the TokenName version above.
			if(allowNameWithDashes)
			{
				if (s.MλAlloc(ref c)) {
					p = c.c.RootIndex;
					/* save */ c.c.Save( );
					first = DashableTokenName(c.c.CreateFragment( ));
					if (AnyTypeFailTest.MλIsFail(first)) {
						c.c.Rollback( );
					} else {
						c.c.Sync( );
						c.c.Commit( );
						if ((forbidden == null || forbidden.Contains(first.kind) == false)) {
							/* bind */ MatcherOps.AddBinding(ref names, first);
							bool truncate = true;
							while (true) {
								/* save */ c.c.Save( );
								if (!c.c.MoveNext( )) {
									truncate = false;
									break;
								}
								r = (names?.Count ?? 0, dots?.Count ?? 0);
								if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiSqlTokens._DOT, this, default))) {
									MλFailed(c.c.Value);
									break;
								}
								MλMatched(c.c.Value);
								/* bind */ MatcherOps.AddBinding(ref dots, c.c.Value);
								/* save */ c.c.Save( );
								next = DashableTokenName(c.c.CreateFragment( ));
								if (AnyTypeFailTest.MλIsFail(next)) {
									c.c.Rollback( );
									break;
								}
								c.c.Sync( );
								c.c.Commit( );
								if ((forbidden != null && forbidden.Contains(next.kind))) {
									break;
								}
								/* bind */ MatcherOps.AddBinding(ref names, next);
								/* collapse binding */ c.c.Commit( );
							}
							if (truncate) {
								MatcherOps.SetLength(names, r.names);
								MatcherOps.SetLength(dots, r.dots);
							}
							c.c.Rollback( );
							/* sync to parent */ c.c.SyncParent();
							return true;
						}
					}
				}
				// If the dash-capable parse fails, the cursor is reset before parsing falls
				// through to the TokenName-based sequence.
				c.c.Reset( p);
			}

			// Without dashes, or after the dash-capable attempt fails, the TokenName-based NameSeq
			// on the same fragment decides the result.
			return NameSeq(s, out names, out dots, forbidden);
		}
	}
}
