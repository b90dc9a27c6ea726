/*
 * Recursive-descent productions of the partial OraParser for PL/SQL unit clauses: SQL_MACRO with
 * an optional parenthesised kind, AUTHID rights, DEFAULT collation, accessor entries and EVALUATE
 * USING. Each method allocates a cursor over the token fragment it is given. It matches tokens
 * through MλMatch, reporting each outcome with MλMatched or MλFailed, or calls a sub-production on
 * a fragment created at the cursor. Alternatives are tracked in a local bit mask named problem: a
 * clear bit means that branch is still untried, and setting it before retrying keeps the branch
 * from running twice. Accepted paths sync the cursor to its parent and build the node through a
 * Create* factory, while failed paths reset the cursor to its root index and return null.
 */
#nullable enable
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Parser {
  public partial class OraParser : SqlParser {
			#region native productions section :: PlSqlMacroClause

		/// <summary>
		/// Parses SQL_MACRO followed by an optional SqlMacroType. If the type does not parse, the
		/// clause is still accepted with a null type, so SQL_MACRO alone succeeds. If the SQL_MACRO
		/// token is missing, the method returns null.
		/// </summary>
		protected virtual OraPlSqlMacroClause PlSqlMacroClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
			CursorForFragment<Token> c = default;
			uint problem = 0;
			var firstChildIdx = 0;
			Token firstChild = null;
			OraSqlMacroType newChild = null;
			OraSqlMacroType __acc = null;
			OraSqlMacroType __c = __acc;
			if (s.MλAlloc(ref c)) {
				firstChildIdx = c.c.RootIndex;
				if (!c.c.MoveNext()) goto allDone;
				if (!c.c.Value?.MλMatch(Tokens._SQL_MACRO, this, default(RObjectType)) ?? true) {
					MλFailed(c.c.Value);
					goto allDone;
				}
				MλMatched(c.c.Value);
				firstChild = c.c.Value;
				c.c.Save();
				// Clearing bit 0 marks the no-macro-type fallback as still available.
				problem &= unchecked((uint)1 << 0) ^ 0xFFFFFFFF;
				__c = __acc;
				c.c.Save();
				newChild = SqlMacroType(c.c.CreateFragment());
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(newChild)) {
					// Dropping the failed attempt leaves the fallback below free to restore the
					// mark saved after SQL_MACRO.
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					__acc = newChild;
					goto accepted;
				}
			}
			// The fallback runs once: bit 0 is set so it cannot repeat, and __acc reverts to __c,
			// the null snapshot taken before the attempt.
			if ((problem & unchecked((uint)1 << 0)) == 0) {
				problem |= unchecked((uint)1 << 0);
				c.c.Restore();
				__acc = __c;
				goto accepted;
			}
			c.c.Rollback();
		// Resetting to the root index undoes every token this production consumed before returning
		// null.
		allDone:
			c.c.Reset(firstChildIdx);
			goto failed;
		accepted:
			c.c.SyncParent();
			return CreatePlSqlMacroClause(firstChild, __acc);
		failed:
			return null;
		}

		#endregion native productions section :: PlSqlMacroClause
		
			#region native productions section :: SqlMacroType

		/// <summary>
		/// Parses '(' [TYPE NAMEDANNOTATION] (SCALAR | TABLE) ')'. Example "( SCALAR )": after '('
		/// the cursor is saved and TYPE fails on SCALAR. optionalFailed then restores to after '(',
		/// sets bit 1 and re-enters at afterOptional, where SCALAR and ')' match. The node is built
		/// with null second and third children.
		/// </summary>
		protected virtual OraSqlMacroType SqlMacroType(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
			CursorForFragment<Token> c = default;
			uint problem = 0;
			var firstChildIdx = 0;
			Token firstChild = null;
			Token secondChild = null;
			Token thirdChild = null;
			Token fourthChild = null;
			Token fifthChild = null;
			y<Token, Token> acc_1 = null;
			if (!s.MλAlloc(ref c)) goto restoreAlternative;
			firstChildIdx = c.c.RootIndex;
			if (!c.c.MoveNext()) goto allDone;
			if (!c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)) ?? true) {
				MλFailed(c.c.Value);
				goto allDone;
			}
			MλMatched(c.c.Value);
			firstChild = c.c.Value;
			c.c.Save();
			// Bit 1 set means the optional TYPE part counts as already tried; clear means a retry
			// without it is still allowed.
			if (!c.c.MoveNext()) {
				problem |= unchecked((uint)1 << 1);
			} else {
				problem &= unchecked((uint)1 << 1) ^ 0xFFFFFFFF;
				// Snapshots the optional children, both null at this point, so a failed optional
				// branch can put them back.
				acc_1 = new y<Token, Token>(thirdChild, secondChild);
				if (!c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._TYPE, this, default(RObjectType)) ?? true) {
					MλFailed(c.c.Value);
					goto optionalFailed;
				}
				MλMatched(c.c.Value);
				secondChild = c.c.Value;
				if (!c.c.MoveNext()) goto optionalFailed;
				if (!c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._NAMEDANNOTATION, this, default(RObjectType)) ?? true) {
					MλFailed(c.c.Value);
					goto optionalFailed;
				}
				MλMatched(c.c.Value);
				thirdChild = c.c.Value;
			}
		afterOptional:
			if (!c.c.MoveNext()) goto optionalFailed;
			c.c.Save();
			// Bit 0 records whether TABLE has been tried as the kind keyword.
			problem &= unchecked((uint)1 << 0) ^ 0xFFFFFFFF;
			if (!c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._SCALAR, this, default(RObjectType)) ?? true) {
				MλFailed(c.c.Value);
				goto nextAlternative;
			}
			MλMatched(c.c.Value);
		kindMatched:
			fourthChild = c.c.Value;
			// A kind without a closing ')' is not accepted. Control falls through to try the other
			// kind, then the path without the optional part.
			if (c.c.MoveNext()) {
				if (!c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)) ?? true) {
					MλFailed(c.c.Value);
				} else {
					MλMatched(c.c.Value);
					fifthChild = c.c.Value;
					goto accepted;
				}
			}
		restoreAlternative:
			c.c.Restore();
		nextAlternative:
			if ((problem & unchecked((uint)1 << 0)) == 0) {
				problem |= unchecked((uint)1 << 0);
				// TABLE is tested on the same token SCALAR just failed on, because the cursor was
				// not advanced.
				if (c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType)) ?? false) {
					MλMatched(c.c.Value);
					goto kindMatched;
				}
				MλFailed(c.c.Value);
			}
			c.c.Rollback();
		optionalFailed:
			if ((problem & unchecked((uint)1 << 1)) == 0) {
				c.c.Restore();
				problem |= unchecked((uint)1 << 1);
				thirdChild = acc_1.annotation;
				secondChild = acc_1.type;
				goto afterOptional;
			}
			c.c.Rollback();
		allDone:
			c.c.Reset(firstChildIdx);
			goto failed;
		accepted:
			c.c.SyncParent();
			return CreateSqlMacroType(firstChild, secondChild, thirdChild, fourthChild, fifthChild);
		failed:
			return null;
		}

		#endregion native productions section :: SqlMacroType
		
			#region native productions section :: PlDefaultCollationClause

		/// <summary>
		/// Wraps DefaultCollationClause and consumes nothing of its own: it succeeds with that node
		/// or fails when it fails.
		/// </summary>
		protected virtual OraPlDefaultCollationClause PlDefaultCollationClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
			CursorForFragment<Token> c = default;
			var firstChildIdx = 0;
			OraDefaultCollationClause newChild = null;
			OraDefaultCollationClause __acc = null;
			if (s.MλAlloc(ref c)) {
				firstChildIdx = c.c.RootIndex;
				c.c.Save();
				newChild = DefaultCollationClause(c.c.CreateFragment());
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(newChild)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					__acc = newChild;
					goto accepted;
				}
			}
			c.c.Reset(firstChildIdx);
			goto failed;
		accepted:
			c.c.SyncParent();
			return CreatePlDefaultCollationClause(__acc);
		failed:
			return null;
		}

		#endregion native productions section :: PlDefaultCollationClause
		
			#region native productions section :: PlInvokerRightsClause

		/// <summary>
		/// Parses AUTHID followed by CURRENT_USER or DEFINER and keeps both tokens. AUTHID as the
		/// last token, or any other second token, fails.
		/// </summary>
		protected virtual OraPlInvokerRightsClause PlInvokerRightsClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
			CursorForFragment<Token> c = default;
			uint problem = 0;
			var firstChildIdx = 0;
			Token firstChild = null;
			Token secondChild = null;
			if (!s.MλAlloc(ref c)) goto restoreAlternative;
			firstChildIdx = c.c.RootIndex;
			if (!c.c.MoveNext()) goto allDone;
			if (!c.c.Value?.MλMatch(Tokens._AUTHID, this, default(RObjectType)) ?? true) {
				MλFailed(c.c.Value);
				goto allDone;
			}
			MλMatched(c.c.Value);
			firstChild = c.c.Value;
			if (!c.c.MoveNext()) goto allDone;
			c.c.Save();
			problem &= unchecked((uint)1 << 0) ^ 0xFFFFFFFF;
			if (!c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._CURRENT_USER, this, default(RObjectType)) ?? true) {
				MλFailed(c.c.Value);
				goto nextAlternative;
			}
			MλMatched(c.c.Value);
		rightsMatched:
			secondChild = c.c.Value;
			goto accepted;
		nextAlternative:
			if ((problem & unchecked((uint)1 << 0)) == 0) {
				problem |= unchecked((uint)1 << 0);
				if (c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._DEFINER, this, default(RObjectType)) ?? false) {
					MλMatched(c.c.Value);
					goto rightsMatched;
				}
				MλFailed(c.c.Value);
			}
			c.c.Rollback();
		allDone:
			c.c.Reset(firstChildIdx);
			goto failed;
		restoreAlternative:
			c.c.Restore();
			goto nextAlternative;
		accepted:
			c.c.SyncParent();
			return CreatePlInvokerRightsClause(firstChild, secondChild);
		failed:
			return null;
		}

		#endregion native productions section :: PlInvokerRightsClause
		
			#region native productions section :: PlAccessor

		/// <summary>
		/// Parses an optional kind keyword (FUNCTION, PROCEDURE, PACKAGE, TYPE or TRIGGER) followed
		/// by a Name. Bits 0–3 mark the keywords after FUNCTION as tried, and bit 4 marks the
		/// keyword-less attempt. Example "PACKAGE x": FUNCTION and PROCEDURE fail, PACKAGE matches,
		/// firstChild becomes that token and Name reads the rest. For "x" alone every keyword
		/// fails, bit 4 is set, the cursor is restored to before "x" and Name parses it with
		/// firstChild null.
		/// </summary>
		protected virtual OraPlAccessor PlAccessor(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
			CursorForFragment<Token> c = default;
			uint problem = 0;
			var firstChildIdx = 0;
			Token firstChild = null;
			SqlName newChild = null;
			SqlName __acc = null;
			// __0__acc keeps firstChild's value from before any keyword, which is null, so the
			// keyword-less retry can clear a keyword already stored.
			var __0__acc = firstChild;
			if (!s.MλAlloc(ref c)) goto restoreAlternative;
			firstChildIdx = c.c.RootIndex;
			c.c.Save();
			// With no token at all only the keyword-less attempt is made. Bit 4 is set first so
			// that a failure of that attempt ends the method.
			if (!c.c.MoveNext()) {
				c.c.Restore();
				problem |= unchecked((uint)1 << 4);
				goto t_3;
			}
			problem &= unchecked((uint)1 << 4) ^ 0xFFFFFFFF;
			__0__acc = firstChild;
			problem &= unchecked((uint)1 << 3) ^ 0xFFFFFFFF;
			problem &= unchecked((uint)1 << 2) ^ 0xFFFFFFFF;
			problem &= unchecked((uint)1 << 1) ^ 0xFFFFFFFF;
			problem &= unchecked((uint)1 << 0) ^ 0xFFFFFFFF;
			if (!c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._FUNCTION, this, default(RObjectType)) ?? true) {
				MλFailed(c.c.Value);
				goto lastAlternative;
			}
			MλMatched(c.c.Value);
		t_5:
			firstChild = c.c.Value;
		t_3:
			c.c.Save();
			var fragment = c.c.CreateFragment();
			newChild = Name(ref fragment);
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(newChild)) {
				c.c.Rollback();
			} else {
				c.c.Sync();
				c.c.Commit();
				__acc = newChild;
				goto accepted;
			}
		restoreAlternative:
			if ((problem & unchecked((uint)1 << 4)) != 0) {
				c.c.Rollback();
				goto allDone;
			}
			c.c.Restore();
		lastAlternative:
			if ((problem & unchecked((uint)1 << 0)) == 0) {
				problem |= unchecked((uint)1 << 0);
				if (c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._PROCEDURE, this, default(RObjectType)) ?? false) {
					MλMatched(c.c.Value);
					goto t_5;
				}
				MλFailed(c.c.Value);
			}
			if ((problem & unchecked((uint)1 << 1)) == 0) {
				problem |= unchecked((uint)1 << 1);
				if (c.c.Value?.MλMatch(Tokens._PACKAGE, this, default(RObjectType)) ?? false) {
					MλMatched(c.c.Value);
					goto t_5;
				}
				MλFailed(c.c.Value);
			}
			if ((problem & unchecked((uint)1 << 2)) == 0) {
				problem |= unchecked((uint)1 << 2);
				if (c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._TYPE, this, default(RObjectType)) ?? false) {
					MλMatched(c.c.Value);
					goto t_5;
				}
				MλFailed(c.c.Value);
			}
			if ((problem & unchecked((uint)1 << 3)) == 0) {
				problem |= unchecked((uint)1 << 3);
				if (c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._TRIGGER, this, default(RObjectType)) ?? false) {
					MλMatched(c.c.Value);
					goto t_5;
				}
				MλFailed(c.c.Value);
			}
			// Last resort, reached after every keyword fails or after a keyword matched but Name
			// did not: it rewinds to before the first token and parses just a Name.
			if ((problem & unchecked((uint)1 << 4)) == 0) {
				problem |= unchecked((uint)1 << 4);
				c.c.Restore();
				firstChild = __0__acc;
				goto t_3;
			}
			c.c.Rollback();
		allDone:
			c.c.Reset(firstChildIdx);
			goto failed;
		accepted:
			c.c.SyncParent();
			return CreatePlAccessor(firstChild, __acc);
		failed:
			return null;
		}

		#endregion native productions section :: PlAccessor
		
			#region native productions section :: PlAccessorObject

		/// <summary>
		/// Like PlAccessor, but the keyword is required and limited to FUNCTION, PROCEDURE or
		/// PACKAGE, so a bare name or TYPE/TRIGGER fails. It builds the same OraPlAccessor node
		/// through CreatePlAccessor.
		/// </summary>
		protected virtual OraPlAccessor PlAccessorObject(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
			CursorForFragment<Token> c = default;
			uint problem = 0;
			var firstChildIdx = 0;
			Token firstChild = null;
			SqlName newChild = null;
			SqlName __acc = null;
			if (!s.MλAlloc(ref c)) goto restoreAlternative;
			firstChildIdx = c.c.RootIndex;
			if (!c.c.MoveNext()) goto allDone;
			c.c.Save();
			problem &= unchecked((uint)1 << 1) ^ 0xFFFFFFFF;
			problem &= unchecked((uint)1 << 0) ^ 0xFFFFFFFF;
			if (!c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._FUNCTION, this, default(RObjectType)) ?? true) {
				MλFailed(c.c.Value);
				goto nextAlternative;
			}
			MλMatched(c.c.Value);
		kindMatched:
			firstChild = c.c.Value;
			c.c.Save();
			var fragment = c.c.CreateFragment();
			newChild = Name(ref fragment);
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(newChild)) {
				c.c.Rollback();
			} else {
				c.c.Sync();
				c.c.Commit();
				__acc = newChild;
				goto accepted;
			}
		restoreAlternative:
			c.c.Restore();
		nextAlternative:
			if ((problem & unchecked((uint)1 << 0)) == 0) {
				problem |= unchecked((uint)1 << 0);
				if (c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._PROCEDURE, this, default(RObjectType)) ?? false) {
					MλMatched(c.c.Value);
					goto kindMatched;
				}
				MλFailed(c.c.Value);
			}
			if ((problem & unchecked((uint)1 << 1)) == 0) {
				problem |= unchecked((uint)1 << 1);
				if (c.c.Value?.MλMatch(Tokens._PACKAGE, this, default(RObjectType)) ?? false) {
					MλMatched(c.c.Value);
					goto kindMatched;
				}
				MλFailed(c.c.Value);
			}
			c.c.Rollback();
		allDone:
			c.c.Reset(firstChildIdx);
			goto failed;
		accepted:
			c.c.SyncParent();
			return CreatePlAccessor(firstChild, __acc);
		failed:
			return null;
		}

		#endregion native productions section :: PlAccessorObject
		
			#region native productions section :: DefaultCollationClause

		/// <summary>
		/// Parses DEFAULT followed by a Collation and keeps the DEFAULT token and the collation
		/// node. A missing DEFAULT or a failing Collation fails the whole clause.
		/// </summary>
		protected virtual OraDefaultCollationClause DefaultCollationClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
			CursorForFragment<Token> c = default;
			var firstChildIdx = 0;
			Token firstChild = null;
			OraCollation newChild = null;
			OraCollation __acc = null;
			if (s.MλAlloc(ref c)) {
				firstChildIdx = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (!c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType)) ?? true) {
						MλFailed(c.c.Value);
					} else {
						MλMatched(c.c.Value);
						firstChild = c.c.Value;
						c.c.Save();
						newChild = Collation(c.c.CreateFragment());
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(newChild)) {
							c.c.Rollback();
						} else {
							c.c.Sync();
							c.c.Commit();
							__acc = newChild;
							goto accepted;
						}
					}
				}
			}
			c.c.Reset(firstChildIdx);
			goto failed;
		accepted:
			c.c.SyncParent();
			return CreateDefaultCollationClause(firstChild, __acc);
		failed:
			return null;
		}

		#endregion native productions section :: DefaultCollationClause
		
			#region native productions section :: EvaluationEditionClause

		/// <summary>
		/// Parses EVALUATE USING followed by an EvaluationEditionOption, with all three parts
		/// required. Each nested if is one required step, so any miss falls through to the shared
		/// reset and null result.
		/// </summary>
		protected virtual OraEvaluationEditionClause EvaluationEditionClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
			CursorForFragment<Token> c = default;
			var firstChildIdx = 0;
			Token firstChild = null;
			Token secondChild = null;
			OraEvaluationEditionOption newChild = null;
			OraEvaluationEditionOption __acc = null;
			if (s.MλAlloc(ref c)) {
				firstChildIdx = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (!c.c.Value?.MλMatch(Tokens._EVALUATE, this, default(RObjectType)) ?? true) {
						MλFailed(c.c.Value);
					} else {
						MλMatched(c.c.Value);
						firstChild = c.c.Value;
						if (c.c.MoveNext()) {
							if (!c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._USING, this, default(RObjectType)) ?? true) {
								MλFailed(c.c.Value);
							} else {
								MλMatched(c.c.Value);
								secondChild = c.c.Value;
								c.c.Save();
								newChild = EvaluationEditionOption(c.c.CreateFragment());
								if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(newChild)) {
									c.c.Rollback();
								} else {
									c.c.Sync();
									c.c.Commit();
									__acc = newChild;
									goto accepted;
								}
							}
						}
					}
				}
			}
			c.c.Reset(firstChildIdx);
			goto failed;
		accepted:
			c.c.SyncParent();
			return CreateEvaluationEditionClause(firstChild, secondChild, __acc);
		failed:
			return null;
		}

		#endregion native productions section :: EvaluationEditionClause
		
	}
}
