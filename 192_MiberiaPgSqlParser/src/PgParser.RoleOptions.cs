/*
 * Parses single role options (a flag keyword, a password, SYSID, USER with a name list, VALID
 * UNTIL) from a token fragment into an IPgRoleOption node, or returns default when nothing
 * matches. Each method allocates a cursor over the fragment it is given and records its root
 * index. It then matches tokens against Tokens entries and, on success, calls a Create… factory
 * with the matched tokens and sub-results. Failure paths Reset to the recorded index instead and
 * return default. PasswordRoleOption takes its value from NullOrLiteral, which falls back to
 * LiteralExpression. SysidRoleOption, UserNameRoleOption and ValidUntilRoleOption call Expression,
 * NameList and LiteralExpression for their trailing part.
 */
using Miberia.Pg.Sql.Ast;
using System.Collections.Immutable;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;

namespace Miberia.Pg.Sql.Parser
{
	public partial class PgParser: Miberia.AnsiSql.Parser.SqlParser
	{
		/// <summary>
		/// Matches one token against sixteen keywords, SUPERUSER first and then the paired keywords
		/// through NOBYPASSRLS, and wraps the matched token with CreateKeywordRoleOption. Every
		/// alternative tests the same current token and the cursor is advanced only once, so at
		/// most one token is consumed. Returns default when allocation fails, the fragment is empty
		/// or no keyword matches.
		/// </summary>
		protected virtual IPgRoleOption KeywordRoleOption(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			uint f = 0u;
			var l = 0;
			Token p = null;
			if (!(s.MλAlloc(ref c)))
			{
				c.c.Reset(l);
				goto L_fail_1;
			}
			// Root index used by the later Reset calls; the Reset on the allocation failure above
			// runs before this and so uses the initial 0.
			l = c.c.RootIndex;
			// An empty fragment fails here, before Save, so L_fail_0 resets without the Rollback
			// that pairs with Save.
			if (!(c.c.MoveNext()))
			{
				goto L_fail_0;
			}
			c.c.Save();
			// f holds one bit per remaining keyword, 1 for NOSUPERUSER up to 16384 for
			// NOBYPASSRLS; clearing all fifteen marks none as tried, and since f starts at 0 it
			// stays 0.
			f &= unchecked(~(uint)(16384L));
			f &= unchecked(~(uint)(8192L));
			f &= unchecked(~(uint)(4096L));
			f &= unchecked(~(uint)(2048L));
			f &= unchecked(~(uint)(1024L));
			f &= unchecked(~(uint)(512L));
			f &= unchecked(~(uint)(256L));
			f &= unchecked(~(uint)(128L));
			f &= unchecked(~(uint)(64L));
			f &= unchecked(~(uint)(32L));
			f &= unchecked(~(uint)(16L));
			f &= unchecked(~(uint)(8L));
			f &= unchecked(~(uint)(4L));
			f &= unchecked(~(uint)(2L));
			f &= unchecked(~(uint)(1L));
			// A null token value counts as a match only when the expected token is null too;
			// otherwise MλMatch decides. Every token test in these methods has this shape.
			if ((c.c.Value == null ? !(Tokens._SUPERUSER == null) : !(c.c.Value.MλMatch<RObjectType>(Tokens._SUPERUSER, this, default(RObjectType)))))
			{
				// This is reached when the first token is not SUPERUSER. The method then goes on
				// to the remaining keywords.
				this.MλFailed(c.c.Value);
				goto L_fail;
			}
			this.MλMatched(c.c.Value);
			// Shared success target: every keyword branch jumps here, so p always holds the single
			// token that matched.
			L_case_0:
			p = c.c.Value;
			goto L_succeed;
			// Each block sets its bit before testing, so each keyword is tried at most once, and a
			// match jumps back to L_case_0. Example: for NOLOGIN, SUPERUSER fails, bits 1 through
			// 512 get set as NOSUPERUSER up to LOGIN fail, then bit 1024 is set and NOLOGIN
			// matches.
			L_fail:
			if ((f & 1u) == 0u)
			{
				f = (f | 1u);
				if ((c.c.Value == null ? !(Tokens._NOSUPERUSER == null) : !(c.c.Value.MλMatch<RObjectType>(Tokens._NOSUPERUSER, this, default(RObjectType)))))
				{
					this.MλFailed(c.c.Value);
				}
				else
				{
					this.MλMatched(c.c.Value);
					goto L_case_0;
				}
			}
			if ((f & 2u) == 0u)
			{
				f = (f | 2u);
				if ((c.c.Value == null ? !(Tokens._CREATEDB == null) : !(c.c.Value.MλMatch<RObjectType>(Tokens._CREATEDB, this, default(RObjectType)))))
				{
					this.MλFailed(c.c.Value);
				}
				else
				{
					this.MλMatched(c.c.Value);
					goto L_case_0;
				}
			}
			if ((f & 4u) == 0u)
			{
				f = (f | 4u);
				if ((c.c.Value == null ? !(Tokens._NOCREATEDB == null) : !(c.c.Value.MλMatch<RObjectType>(Tokens._NOCREATEDB, this, default(RObjectType)))))
				{
					this.MλFailed(c.c.Value);
				}
				else
				{
					this.MλMatched(c.c.Value);
					goto L_case_0;
				}
			}
			if ((f & 8u) == 0u)
			{
				f = (f | 8u);
				if ((c.c.Value == null ? !(Tokens._CREATEROLE == null) : !(c.c.Value.MλMatch<RObjectType>(Tokens._CREATEROLE, this, default(RObjectType)))))
				{
					this.MλFailed(c.c.Value);
				}
				else
				{
					this.MλMatched(c.c.Value);
					goto L_case_0;
				}
			}
			if ((f & 16u) == 0u)
			{
				f = (f | 16u);
				if ((c.c.Value == null ? !(Tokens._NOCREATEROLE == null) : !(c.c.Value.MλMatch<RObjectType>(Tokens._NOCREATEROLE, this, default(RObjectType)))))
				{
					this.MλFailed(c.c.Value);
				}
				else
				{
					this.MλMatched(c.c.Value);
					goto L_case_0;
				}
			}
			if ((f & 32u) == 0u)
			{
				f = (f | 32u);
				if ((c.c.Value == null ? !(Tokens._CREATEUSER == null) : !(c.c.Value.MλMatch<RObjectType>(Tokens._CREATEUSER, this, default(RObjectType)))))
				{
					this.MλFailed(c.c.Value);
				}
				else
				{
					this.MλMatched(c.c.Value);
					goto L_case_0;
				}
			}
			if ((f & 64u) == 0u)
			{
				f = (f | 64u);
				if ((c.c.Value == null ? !(Tokens._NOCREATEUSER == null) : !(c.c.Value.MλMatch<RObjectType>(Tokens._NOCREATEUSER, this, default(RObjectType)))))
				{
					this.MλFailed(c.c.Value);
				}
				else
				{
					this.MλMatched(c.c.Value);
					goto L_case_0;
				}
			}
			if ((f & 128u) == 0u)
			{
				f = (f | 128u);
				if ((c.c.Value == null ? !(Tokens._INHERIT == null) : !(c.c.Value.MλMatch<RObjectType>(Tokens._INHERIT, this, default(RObjectType)))))
				{
					this.MλFailed(c.c.Value);
				}
				else
				{
					this.MλMatched(c.c.Value);
					goto L_case_0;
				}
			}
			if ((f & 256u) == 0u)
			{
				f = (f | 256u);
				if ((c.c.Value == null ? !(Tokens._NOINHERIT == null) : !(c.c.Value.MλMatch<RObjectType>(Tokens._NOINHERIT, this, default(RObjectType)))))
				{
					this.MλFailed(c.c.Value);
				}
				else
				{
					this.MλMatched(c.c.Value);
					goto L_case_0;
				}
			}
			if ((f & 512u) == 0u)
			{
				f = (f | 512u);
				if ((c.c.Value == null ? !(Tokens._LOGIN == null) : !(c.c.Value.MλMatch<RObjectType>(Tokens._LOGIN, this, default(RObjectType)))))
				{
					this.MλFailed(c.c.Value);
				}
				else
				{
					this.MλMatched(c.c.Value);
					goto L_case_0;
				}
			}
			if ((f & 1024u) == 0u)
			{
				f = (f | 1024u);
				if ((c.c.Value == null ? !(Tokens._NOLOGIN == null) : !(c.c.Value.MλMatch<RObjectType>(Tokens._NOLOGIN, this, default(RObjectType)))))
				{
					this.MλFailed(c.c.Value);
				}
				else
				{
					this.MλMatched(c.c.Value);
					goto L_case_0;
				}
			}
			if ((f & 2048u) == 0u)
			{
				f = (f | 2048u);
				if ((c.c.Value == null ? !(Tokens._REPLICATION == null) : !(c.c.Value.MλMatch<RObjectType>(Tokens._REPLICATION, this, default(RObjectType)))))
				{
					this.MλFailed(c.c.Value);
				}
				else
				{
					this.MλMatched(c.c.Value);
					goto L_case_0;
				}
			}
			if ((f & 4096u) == 0u)
			{
				f = (f | 4096u);
				if ((c.c.Value == null ? !(Tokens._NOREPLICATION == null) : !(c.c.Value.MλMatch<RObjectType>(Tokens._NOREPLICATION, this, default(RObjectType)))))
				{
					this.MλFailed(c.c.Value);
				}
				else
				{
					this.MλMatched(c.c.Value);
					goto L_case_0;
				}
			}
			if ((f & 8192u) == 0u)
			{
				f = (f | 8192u);
				if ((c.c.Value == null ? !(Tokens._BYPASSRLS == null) : !(c.c.Value.MλMatch<RObjectType>(Tokens._BYPASSRLS, this, default(RObjectType)))))
				{
					this.MλFailed(c.c.Value);
				}
				else
				{
					this.MλMatched(c.c.Value);
					goto L_case_0;
				}
			}
			if ((f & 16384u) == 0u)
			{
				f = (f | 16384u);
				if ((c.c.Value == null ? !(Tokens._NOBYPASSRLS == null) : !(c.c.Value.MλMatch<RObjectType>(Tokens._NOBYPASSRLS, this, default(RObjectType)))))
				{
					this.MλFailed(c.c.Value);
				}
				else
				{
					this.MλMatched(c.c.Value);
					goto L_case_0;
				}
			}
			// Reached only after all fifteen bits are set with no match; this Rollback pairs with
			// the Save taken after MoveNext, and the cursor is then reset to l.
			c.c.Rollback();
			L_fail_0:
			c.c.Reset(l);
			goto L_fail_1;
			L_succeed:
			c.c.SyncParent();
			return CreateKeywordRoleOption(p);
			L_fail_1:
			return default(IPgRoleOption);
		}
		/// <summary>
		/// Parses an optional ENCRYPTED, then PASSWORD, then NULL or a literal through
		/// NullOrLiteral, and builds the node with CreatePasswordRoleOption(p, r, u). p stays null
		/// when ENCRYPTED was not used.
		/// </summary>
		protected virtual IPgRoleOption PasswordRoleOption(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			uint f = 0u;
			var l = 0;
			Token p = null;
			Token r = null;
			var t = default(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteralExpr>);
			var u = default(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteralExpr>);
			// x_w keeps the value p had before the optional keyword (null), so the retry without
			// ENCRYPTED can put p back.
			var x_w = p;
			if (!(s.MλAlloc(ref c)))
			{
				goto L_fail_0;
			}
			l = c.c.RootIndex;
			// Marks the start so that L_fail_0 can Restore to it and rerun the rule without
			// ENCRYPTED.
			c.c.Save();
			if (!(c.c.MoveNext()))
			{
				// Bit 1 means the ENCRYPTED branch is already ruled out. With no tokens, no retry
				// is made and the PASSWORD step below fails.
				f = (f | 1u);
			}
			else
			{
				f = (f & unchecked(~(uint)(1UL)));
				x_w = p;
				if ((c.c.Value == null ? !(Tokens._ENCRYPTED == null) : !(c.c.Value.MλMatch<RObjectType>(Tokens._ENCRYPTED, this, default(RObjectType)))))
				{
					this.MλFailed(c.c.Value);
					// A first token other than ENCRYPTED is not final: L_fail_0 restores and
					// retries from L_case_5, so that token can still be PASSWORD.
					goto L_fail_0;
				}
				this.MλMatched(c.c.Value);
				p = c.c.Value;
			}
			// Example: for PASSWORD 'x', the first pass fails on ENCRYPTED and sets bit 1, and
			// this pass then matches PASSWORD on the first token. For ENCRYPTED PASSWORD 'x', the
			// first pass arrives here with p set.
			L_case_5:
			if (!(c.c.MoveNext()))
			{
				goto L_fail_0;
			}
			else if ((c.c.Value == null ? !(Tokens._PASSWORD == null) : !(c.c.Value.MλMatch<RObjectType>(Tokens._PASSWORD, this, default(RObjectType)))))
			{
				this.MλFailed(c.c.Value);
				goto L_fail_0;
			}
			this.MλMatched(c.c.Value);
			r = c.c.Value;
			c.c.Save();
			{
				var alt_0 = this;
				var frag_0 = c.c.CreateFragment();
				t = alt_0.NullOrLiteral(frag_0);
			}
			// When the value fails, the inner Save is rolled back and control goes to L_fail_0,
			// which may still make the single retry without ENCRYPTED.
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteralExpr>>(t))
			{
				c.c.Rollback();
				goto L_fail_0;
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				u = (t);
			}
			// NullOrLiteral signals failure with a default Choice, so a result that holds neither
			// alternative counts as no match.
			if (!u.HasValue1 && !u.HasValue2)
			{
				goto L_fail_0;
			}
			goto L_succeed;
			// If the ENCRYPTED path fails after matching, bit 1 is still clear and the rule
			// restarts once without it. That retry then fails at PASSWORD, because the first token
			// is ENCRYPTED, and the second arrival here rolls back and resets.
			L_fail_0:
			if ((f & 1u) == 0u)
			{
				c.c.Restore();
				f = (f | 1u);
				p = x_w;
				goto L_case_5;
			}
			c.c.Rollback();
			c.c.Reset(l);
			goto L_fail_1;
			L_succeed:
			c.c.SyncParent();
			return CreatePasswordRoleOption(p, r, u);
			L_fail_1:
			return default(IPgRoleOption);
		}
		/// <summary>
		/// Returns a Choice holding either the NULL keyword as a SqlKeyword atom or a
		/// SqlLiteralExpr; a default Choice means neither matched. NULL is tried first, so a NULL
		/// token never reaches LiteralExpression from here.
		/// </summary>
		protected virtual Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteralExpr> NullOrLiteral(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			var f = 0;
			Token l = null;
			if (s.MλAlloc(ref c))
			{
				f = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if ((c.c.Value == null ? !(global::Miberia.AnsiSql.Parser.Tokens._NULL == null) : !(c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NULL, this, default(RObjectType)))))
					{
						this.MλFailed(c.c.Value);
					}
					else
					{
						this.MλMatched(c.c.Value);
						l = c.c.Value;
						goto L_succeed;
					}
				}
				c.c.Reset(f);
				goto L_fail;
			}
			else
			{
				c.c.Reset(f);
				goto L_fail;
			}
			L_succeed:
			c.c.SyncParent();
			return this.ToAtom(l, global::Miberia.AnsiSql.AST.Keyword.Null);
			// Second alternative, reached whenever NULL did not match, including when the first
			// allocation failed; it allocates the cursor again from s and re-reads the root index
			// into f.
			L_fail:
			var r = default(Miberia.AnsiSql.AST.SqlExpr);
			var t = default(Miberia.AnsiSql.AST.SqlLiteralExpr);
			if (s.MλAlloc(ref c))
			{
				f = c.c.RootIndex;
				c.c.Save();
				{
					var alt_0 = this;
					var frag_0 = c.c.CreateFragment();
					r = alt_0.LiteralExpression(ref frag_0);
				}
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlExpr>(r))
				{
					c.c.Rollback();
					goto L_fail_0;
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					// LiteralExpression returns a SqlExpr, and only a SqlLiteralExpr is accepted;
					// any other expression type fails this alternative and resets to f.
					if ((object)r as Miberia.AnsiSql.AST.SqlLiteralExpr != null)
					{
						t = (Miberia.AnsiSql.AST.SqlLiteralExpr)(r);
					}
					else
					{
						goto L_fail_0;
					}
				}
				goto L_succeed_0;
				L_fail_0:
				c.c.Reset(f);
				goto L_fail_1;
			}
			else
			{
				c.c.Reset(f);
				return default(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteralExpr>);
			}
			L_succeed_0:
			c.c.SyncParent();
			// t converts to the returned Choice as its SqlLiteralExpr alternative.
			return t;
			L_fail_1:
			return default(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteralExpr>);
		}
		/// <summary>
		/// Parses SYSID followed by any expression from Expression and passes both to
		/// CreateSysidRoleOption. A missing token, a different keyword or a failed expression
		/// resets to the root index and returns default.
		/// </summary>
		protected virtual IPgRoleOption SysidRoleOption(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			var f = 0;
			Token l = null;
			Miberia.AnsiSql.AST.SqlExpr p = null;
			Miberia.AnsiSql.AST.SqlExpr r = null;
			if (s.MλAlloc(ref c))
			{
				f = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if ((c.c.Value == null ? !(Tokens._SYSID == null) : !(c.c.Value.MλMatch<RObjectType>(Tokens._SYSID, this, default(RObjectType)))))
					{
						this.MλFailed(c.c.Value);
						goto L_fail;
					}
					this.MλMatched(c.c.Value);
					l = c.c.Value;
					c.c.Save();
					{
						var alt_0 = this;
						var frag_0 = c.c.CreateFragment();
						p = alt_0.Expression(ref frag_0);
					}
					// No other alternative exists, so a failed expression only rolls back the
					// inner Save and falls through to L_fail.
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlExpr>(p))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						r = p;
						goto L_succeed;
					}
				}
				L_fail:
				c.c.Reset(f);
				goto L_fail_0;
			}
			else
			{
				c.c.Reset(f);
				return default(IPgRoleOption);
			}
			L_succeed:
			c.c.SyncParent();
			return CreateSysidRoleOption(l, r);
			L_fail_0:
			return default(IPgRoleOption);
		}
		/// <summary>
		/// Parses the USER keyword from the AnsiSql token set followed by a NameList, and builds
		/// the node with CreateUserNameRoleOption. Failure handling follows SysidRoleOption.
		/// </summary>
		protected virtual IPgRoleOption UserNameRoleOption(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			var f = 0;
			Token l = null;
			Miberia.AnsiSql.AST.SqlNameList p = null;
			Miberia.AnsiSql.AST.SqlNameList r = null;
			if (s.MλAlloc(ref c))
			{
				f = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if ((c.c.Value == null ? !(Miberia.AnsiSql.Parser.Tokens._USER == null) : !(c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._USER, this, default(RObjectType)))))
					{
						this.MλFailed(c.c.Value);
						goto L_fail;
					}
					this.MλMatched(c.c.Value);
					l = c.c.Value;
					c.c.Save();
					{
						var alt_0 = this;
						var frag_0 = c.c.CreateFragment();
						p = alt_0.NameList(ref frag_0);
					}
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlNameList>(p))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						r = p;
						goto L_succeed;
					}
				}
				L_fail:
				c.c.Reset(f);
				goto L_fail_0;
			}
			else
			{
				c.c.Reset(f);
				return default(IPgRoleOption);
			}
			L_succeed:
			c.c.SyncParent();
			return CreateUserNameRoleOption(l, r);
			L_fail_0:
			return default(IPgRoleOption);
		}
		/// <summary>
		/// Parses VALID UNTIL and a literal, and passes both keyword tokens and the literal to
		/// CreateValidUntilRoleOption. The trailing value must be a SqlLiteralExpr; a non-literal
		/// result from LiteralExpression fails the rule and resets to the root index.
		/// </summary>
		protected virtual IPgRoleOption ValidUntilRoleOption(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			var f = 0;
			Token l = null;
			Token p = null;
			Miberia.AnsiSql.AST.SqlExpr r = null;
			Miberia.AnsiSql.AST.SqlLiteralExpr t = null;
			if (s.MλAlloc(ref c))
			{
				f = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if ((c.c.Value == null ? !(Tokens._VALID == null) : !(c.c.Value.MλMatch<RObjectType>(Tokens._VALID, this, default(RObjectType)))))
					{
						this.MλFailed(c.c.Value);
						goto L_fail;
					}
					this.MλMatched(c.c.Value);
					l = c.c.Value;
					// Both keywords are required in order; a missing second token or one that is
					// not UNTIL resets the whole rule.
					if (!(c.c.MoveNext()))
					{
						goto L_fail;
					}
					else if ((c.c.Value == null ? !(Miberia.AnsiSql.Parser.Tokens._UNTIL == null) : !(c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._UNTIL, this, default(RObjectType)))))
					{
						this.MλFailed(c.c.Value);
						goto L_fail;
					}
					this.MλMatched(c.c.Value);
					p = c.c.Value;
					c.c.Save();
					{
						var alt_0 = this;
						var frag_0 = c.c.CreateFragment();
						r = alt_0.LiteralExpression(ref frag_0);
					}
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlExpr>(r))
					{
						c.c.Rollback();
						goto L_fail;
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						if ((object)r as Miberia.AnsiSql.AST.SqlLiteralExpr != null)
						{
							t = (Miberia.AnsiSql.AST.SqlLiteralExpr)(r);
							goto L_succeed;
						}
						else
						{
							goto L_fail;
						}
					}
				}
				L_fail:
				c.c.Reset(f);
				goto L_fail_0;
			}
			else
			{
				c.c.Reset(f);
				return default(IPgRoleOption);
			}
			L_succeed:
			c.c.SyncParent();
			return CreateValidUntilRoleOption(l, p, t);
			L_fail_0:
			return default(IPgRoleOption);
		}
	}
}
