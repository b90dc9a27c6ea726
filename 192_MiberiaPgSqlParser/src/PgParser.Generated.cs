/*
 * Parses several PostgreSQL grammar pieces from a token fragment: a prefix NOT expression, the
 * NOWAIT and SKIP LOCKED wait options, and the TRUNCATE statement with its table names. Each
 * method allocates a cursor over its fragment and records the starting root index. On failure it
 * resets the cursor to that index and returns null, so the caller can try another alternative at
 * the same place. Sub-rules run on a new fragment taken from the cursor inside a Save; a success
 * is followed by Sync and Commit, a failure by Rollback. Optional tokens are handled by
 * backtracking guarded by bit flags, so each optional part is retried as absent at most once.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.Pg.Sql.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using AnyFailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
namespace Miberia.Pg.Sql.Parser
{
	public partial class PgParser : Miberia.AnsiSql.Parser.SqlParser
	{
		/// <summary>
		/// Tries two alternatives on the same input. The first is a leading NOT followed by a
		/// predicate, which builds a not-expression. It is refused when the token after NOT is
		/// BETWEEN, LIKE, IN, SIMILAR, LIKE_REGEX, MEMBER, SUBMULTISET, NULL or DEFERRABLE. The
		/// second rewinds to the start and hands the whole input to PredicateValues with l as its
		/// left operand, then returns that result. Returns null when neither fits.
		/// </summary>
		protected override SqlExpr NotExpression(SqlExpr l, in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			uint f = 0;
			int p = 0;
			Token r = default;
			Token t = default;

			SqlExpr o = default;
			if (s.MλAlloc(ref c))
			{
				p = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					bool ct;
					if (c.c.Value is Token)
					{
						ct = c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NOT, this, default);
					}
					else
					{
						ct = false;
					}
					if (!ct)
					{
						this.MλFailed(c.c.Value);
					}
					else
					{
						this.MλMatched(c.c.Value);
						// Fetches the token one position after NOT into r for the keyword checks.
						// If there is no such token, control falls through to L0 and the first
						// alternative is given up.
						if (MatcherOps.GetRelativeItem(ref c.c, 1, ref r))
						{
							f &= ~1u;
							f &= ~2u;
							f &= ~4u;
							f &= ~8u;
							f &= ~16u;
							f &= ~32u;
							f &= ~64u;
							f &= ~128u;
							f &= ~256u;
							bool dt;
							if (r is Token)
							{
								dt = r.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._BETWEEN, this, default);
							}
							else
							{
								dt = false;
							}
							// A BETWEEN match skips the goto and falls through the enclosing
							// blocks to L0, rejecting this alternative just as a failed NOT does.
							if (!dt)
							{
								this.MλFailed(r);
								goto L1;
							}
							this.MλMatched(r);
						}
					}
				}
			}
		// Shared exit for a rejected first alternative: rewind to the start and try the plain
		// predicate at L2.
		L0:
			c.c.Reset(p);
			goto L2;
		// Each bit of f marks one keyword as checked. Because f is zero here, each keyword is
		// tested exactly once, in this order, and any match jumps to L0. Example: for NOT IN, the
		// LIKE test fails and sets bit 1, then IN sets bit 2, matches, and the alternative is
		// rejected.
		L1:
			if ((f & 1) == 0)
			{
				f |= 1;
				bool eo;
				if (r is Token)
				{
					eo = r.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LIKE, this, default);
				}
				else
				{
					eo = false;
				}
				if (eo)
				{
					this.MλMatched(r);
					goto L0;
				}
				else
				{
					this.MλFailed(r);
				}
			}
			if ((f & 2) == 0)
			{
				f |= 2;
				bool es;
				if (r is Token)
				{
					es = r.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._IN, this, default);
				}
				else
				{
					es = false;
				}
				if (es)
				{
					this.MλMatched(r);
					goto L0;
				}
				else
				{
					this.MλFailed(r);
				}
			}
			if ((f & 4) == 0)
			{
				f |= 4;
				bool ew;
				if (r is Token)
				{
					ew = r.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SIMILAR, this, default);
				}
				else
				{
					ew = false;
				}
				if (ew)
				{
					this.MλMatched(r);
					goto L0;
				}
				else
				{
					this.MλFailed(r);
				}
			}
			if ((f & 8) == 0)
			{
				f |= 8;
				bool fa;
				if (r is Token)
				{
					fa = r.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LIKE_REGEX, this, default);
				}
				else
				{
					fa = false;
				}
				if (fa)
				{
					this.MλMatched(r);
					goto L0;
				}
				else
				{
					this.MλFailed(r);
				}
			}
			if ((f & 16) == 0)
			{
				f |= 16;
				bool fe;
				if (r is Token)
				{
					fe = r.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._MEMBER, this, default);
				}
				else
				{
					fe = false;
				}
				if (fe)
				{
					this.MλMatched(r);
					goto L0;
				}
				else
				{
					this.MλFailed(r);
				}
			}
			if ((f & 32) == 0)
			{
				f |= 32;
				bool fi;
				if (r is Token)
				{
					fi = r.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SUBMULTISET, this, default);
				}
				else
				{
					fi = false;
				}
				if (fi)
				{
					this.MλMatched(r);
					goto L0;
				}
				else
				{
					this.MλFailed(r);
				}
			}
			if ((f & 64) == 0)
			{
				f |= 64;
				bool fm;
				if (r is Token)
				{
					fm = r.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NULL, this, default);
				}
				else
				{
					fm = false;
				}
				if (fm)
				{
					this.MλMatched(r);
					goto L0;
				}
				else
				{
					this.MλFailed(r);
				}
			}
			if ((f & 128) == 0)
			{
				f |= 128;
				bool fq;
				if (r is Token)
				{
					fq = r.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DEFERRABLE, this, default);
				}
				else
				{
					fq = false;
				}
				if (fq)
				{
					this.MλMatched(r);
					goto L0;
				}
				else
				{
					this.MλFailed(r);
				}
			}
			// The cursor's current value is taken as the NOT token that CreateNotExpression
			// receives.
			t = c.c.Value;
			c.c.Save();
			PgParser fr = this;
			SqlExpr fs = l;
			// The predicate is parsed in a fragment created at the cursor, with l as its left
			// operand. If it fails, the cursor rolls back and the first alternative is rejected.
			Fragment<Token> @as = c.c.CreateFragment();
			o = fr.PredicateValues(fs, ref @as);
			if (AnyFailOps.MλIsFail<SqlExpr>(o))
			{
				c.c.Rollback();
				goto L0;
			}
			c.c.Sync();
			c.c.Commit();
			l = o;
			c.c.SyncParent();
			return CreateNotExpression(t, l);
		// Second alternative, without NOT: a successful PredicateValues result replaces l and is
		// returned.
		L2:

			SqlExpr by = default;
			if (s.MλAlloc(ref c))
			{
				p = c.c.RootIndex;
				c.c.Save();
				PgParser ft = this;
				SqlExpr fu = l;
				@as = c.c.CreateFragment();
				by = ft.PredicateValues(fu, ref @as);
				if (AnyFailOps.MλIsFail<SqlExpr>(by))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					l = by;
					goto L3;
				}
			}
			c.c.Reset(p);
			goto L4;
		L3:
			c.c.SyncParent();
			return l;

		L4:
			return null;
		}

		/// <summary>
		/// Returns a NOWAIT option when NoWait succeeds. Otherwise it starts again from the same
		/// index, expects SKIP then LOCKED, and builds a skip-locked option from both tokens.
		/// </summary>
		protected virtual PgWaitOption WaitingOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int f = 0;
			PgNoWait l = default;
			PgNoWait p = default;
			if (s.MλAlloc(ref c))
			{
				f = c.c.RootIndex;
				c.c.Save();
				PgParser @as = this;
				var r = c.c.CreateFragment();
				l = @as.NoWait(r);
				if (AnyFailOps.MλIsFail<PgNoWait>(l))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					p = l;
					goto L0;
				}
			}
			c.c.Reset(f);
			goto L1;
		L0:
			c.c.SyncParent();
			return p;

		L1:
			Token t = default;
			Token u = default;
			if (s.MλAlloc(ref c))
			{
				f = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					bool cl;
					if (c.c.Value is Token)
					{
						cl = c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SKIP, this, default);
					}
					else
					{
						cl = false;
					}
					if (!cl)
					{
						this.MλFailed(c.c.Value);
						goto L2;
					}
					this.MλMatched(c.c.Value);
					t = c.c.Value;
					// If the input ends right after SKIP, control falls through to L2 and the
					// method fails. SKIP followed by any token other than LOCKED fails the same
					// way.
					if (c.c.MoveNext())
					{
						bool @do;
						if (c.c.Value is Token)
						{
							@do = c.c.Value.MλMatch<RObjectType>(Tokens._LOCKED, this, default);
						}
						else
						{
							@do = false;
						}
						if (!@do)
						{
							this.MλFailed(c.c.Value);
							goto L2;
						}
						this.MλMatched(c.c.Value);
						u = c.c.Value;
						goto L3;
					}
				}
			}
		L2:
			c.c.Reset(f);
			goto L4;
		L3:
			c.c.SyncParent();
			return CreateSkipLocked(t, u);

		L4:
			return null;
		}

		/// <summary>
		/// Matches a single NOWAIT token and wraps it with CreateNowait. Any other token, or a
		/// fragment with no token, resets the cursor and returns null.
		/// </summary>
		protected virtual PgNoWait NoWait(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int f = 0;
			Token l = default;
			if (s.MλAlloc(ref c))
			{
				f = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					bool w;
					if (c.c.Value is Token)
					{
						w = c.c.Value.MλMatch<RObjectType>(Tokens._NOWAIT, this, default);
					}
					else
					{
						w = false;
					}
					if (!w)
					{
						this.MλFailed(c.c.Value);
						goto L0;
					}
					this.MλMatched(c.c.Value);
					l = c.c.Value;
					goto L1;
				}
			}
		L0:
			c.c.Reset(f);
			goto L2;
		L1:
			c.c.SyncParent();
			return CreateNowait(l);

		L2:
			return null;
		}

		/// <summary>
		/// Accepts TRUNCATE [TABLE] [ONLY] [(] name {, name} [)] followed by zero or more options.
		/// Bits 8, 4, 2 and 1 of l mark TABLE, ONLY, '(' and ')' as already tried absent. A later
		/// failure jumps to the label of the nearest earlier optional, which restores the saved
		/// position and reruns from there without that token if its bit is still clear.
		/// </summary>
		protected override SqlTruncateTableStatement TruncateTableStatement(in Fragment<Token> s)
		{
			bool c = false;
			CursorForFragment<Token> f = default;
			uint l = 0;
			int r = 0; int t = 0;
			Token u = default;
			Token w = default;
			Token @as = default;
			Token by = default;

			IList<SqlName> cc = default;
			IList<Token> ch = default;

			Slice<Token> cl = default;
			Token ct = default;

			ISqlTruncateTableOption db = default;

			IList<ISqlTruncateTableOption> df = default;
			int @do = 0;
			// Prior values of the optional tokens, written back when a backtrack drops that token.
			var et = ct;
			var el = by;
			var em = @as;
			var en = w;
			if (!(s.MλAlloc(ref f)))
			{
				goto L8;
			}
			t = f.c.RootIndex;
			if (!(f.c.MoveNext()))
			{
				goto L8;
			}
			bool eu;
			if (f.c.Value is Token)
			{
				eu = f.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TRUNCATE, this, default);
			}
			else
			{
				eu = false;
			}
			if (!eu)
			{
				this.MλFailed(f.c.Value);
				goto L8;
			}
			this.MλMatched(f.c.Value);
			u = f.c.Value;
			var ev = 1;
			// c records that TRUNCATE was seen. Only then does the failure path attempt recovery.
			c = (ev != 0);
			if ((ev == 0))
			{
				goto L8;
			}
			f.c.Save();
			if (!f.c.MoveNext())
			{
				// End of input: mark TABLE as absent and continue without it.
				l |= 8;
			}
			else
			{
				l &= ~8u;
				en = w;
				bool ez;
				if (f.c.Value is Token)
				{
					ez = f.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default);
				}
				else
				{
					ez = false;
				}
				// Example: for TRUNCATE foo, foo is not TABLE, so L7 restores, sets bit 8 and
				// resumes at L0. ONLY and '(' then fail the same way, and foo is finally parsed as
				// the first name.
				if (!ez)
				{
					this.MλFailed(f.c.Value);
					goto L7;
				}
				this.MλMatched(f.c.Value);
				w = f.c.Value;
			}
		L0:
			f.c.Save();
			if (!f.c.MoveNext())
			{
				l |= 4;
			}
			else
			{
				l &= ~4u;
				em = @as;
				bool fd;
				if (f.c.Value is Token)
				{
					fd = f.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ONLY, this, default);
				}
				else
				{
					fd = false;
				}
				if (!fd)
				{
					this.MλFailed(f.c.Value);
					goto L6;
				}
				this.MλMatched(f.c.Value);
				@as = f.c.Value;
			}
		L1:
			f.c.Save();
			if (!f.c.MoveNext())
			{
				l |= 2;
			}
			else
			{
				l &= ~2u;
				el = by;
				bool fh;
				if (f.c.Value is Token)
				{
					fh = f.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default);
				}
				else
				{
					fh = false;
				}
				if (!fh)
				{
					this.MλFailed(f.c.Value);
					goto L5;
				}
				this.MλMatched(f.c.Value);
				by = f.c.Value;
			}
		L2:
			f.c.Save();
			Fragment<Token> eo = f.c.CreateFragment();
			// Requires at least one TruncateTableName, with names collected in cc and comma tokens
			// in ch. On failure, L9 rolls back and enters the chain at the '(' choice.
			if (NullableFailOps.MλIsFail<bool>(Seq<SqlName, PgParser>(this, ref eo, (p, s2) => p.TruncateTableName(s2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref cc, ref ch, false, 1, int.MaxValue)))
			{
				goto L9;
			}
			f.c.Sync();
			f.c.Commit();
			// r is one past the root index after the name list; CreateSlice starts there.
			r = (f.c.RootIndex + 1);
			f.c.Save();
			if (!f.c.MoveNext())
			{
				l |= 1;
			}
			else
			{
				l &= ~1u;
				et = ct;
				bool fo;
				if (f.c.Value is Token)
				{
					fo = f.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default);
				}
				else
				{
					fo = false;
				}
				if (!fo)
				{
					this.MλFailed(f.c.Value);
					goto L4;
				}
				this.MλMatched(f.c.Value);
				ct = f.c.Value;
			}
		L3:
			f.c.CreateSlice(r, ref cl);
			// Parentheses must pair: both present or both absent. Example: for TRUNCATE t ) the
			// ')' matches with no '(', so control reaches L4, which drops ')' and reruns this
			// check with ct null.
			if ((by == null && ct == null) || (by != null && ct != null))
			{
				// @do keeps the count of options parsed so far. Each success appends to df and
				// updates @do, and the loop ends at the first option that fails. SetLength then
				// trims df back to @do.
				@do = (df is null ? 0 : df.Count);
			L10:
				f.c.Save();
				PgParser fq = this;
				eo = f.c.CreateFragment();
				db = fq.CreateTruncateTableOptions(ref eo);
				if (AnyFailOps.MλIsFail<ISqlTruncateTableOption>(db))
				{
					f.c.Rollback();
					goto L11;
				}
				f.c.Sync();
				f.c.Commit();
				MatcherOps.AddBinding(ref df, db);
				@do = (df is null ? 0 : df.Count);
				goto L10;
			L11:
				MatcherOps.SetLength(df, @do);
				goto L12;

			}
		// Backtrack chain: each label undoes one optional token if its bit is clear. Otherwise it
		// rolls back and falls through to the earlier optional, ending at L8.
		L4:
			if ((l & 1) == 0)
			{
				f.c.Restore();
				l |= 1;
				ct = et;
				goto L3;
			}
			else
			{
				f.c.Rollback();
			}
		L5:
			if ((l & 2) == 0)
			{
				f.c.Restore();
				l |= 2;
				by = el;
				goto L2;
			}
			else
			{
				f.c.Rollback();
			}
		L6:
			if ((l & 4) == 0)
			{
				f.c.Restore();
				l |= 4;
				@as = em;
				goto L1;
			}
			else
			{
				f.c.Rollback();
			}
		L7:
			if ((l & 8) == 0)
			{
				f.c.Restore();
				l |= 8;
				w = en;
				goto L0;
			}
			{
				f.c.Rollback();
			}
		// Full failure: rewind to the index where the fragment started.
		L8:
			f.c.Reset(t);
			goto L13;
		L9:
			f.c.Rollback();
			goto L5;
		L12:
			f.c.SyncParent();
			return CreateTruncateTableStatement(u, w, @as, by, cc, ch, ct, df);

		L13:
			PgTruncateTableStatement ep = default;
			PgTruncateTableStatement eq = default;
			if (c)
			{
				// Recovery runs only after TRUNCATE has matched. Its result is returned if it is
				// not a failure; otherwise the method returns null.
				ep = TryRecover<PgTruncateTableStatement>(in s, TruncateTableStatementRecovery, PgTruncateTableStatement.Factory);
				if (!AnyFailOps.MλIsFail<PgTruncateTableStatement>(ep))
				{
					eq = ep;
					return eq;
				}
			}
			return null;
		}

		/// <summary>
		/// Parses one table name for TRUNCATE by delegating to NameWithAsterisk in its own
		/// fragment. Resets and returns null when that fails.
		/// </summary>
		protected virtual SqlName TruncateTableName(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int f = 0;
			SqlName l = default;
			SqlName p = default;
			if (s.MλAlloc(ref c))
			{
				f = c.c.RootIndex;
				c.c.Save();
				PgParser t = this;
				var r = c.c.CreateFragment();
				l = t.NameWithAsterisk(r);
				if (AnyFailOps.MλIsFail<SqlName>(l))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					p = l;
					goto L0;
				}
			}
			c.c.Reset(f);
			goto L1;
		L0:
			c.c.SyncParent();
			return p;

		L1:
			return null;
		}

		/// <summary>
		/// Parses a Name optionally followed by the TIMES token and builds the result with
		/// CreateNameWithAsterisk. The second argument is null when that token is absent, so the
		/// method fails only when Name fails.
		/// </summary>
		protected virtual SqlName NameWithAsterisk(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			uint f = 0;
			int l = 0;
			SqlName p = default;
			SqlName r = p;
			Token t = default;
			Token u = t;
			if (s.MλAlloc(ref c))
			{
				l = c.c.RootIndex;
				c.c.Save();
				PgParser by = this;
				var w = c.c.CreateFragment();
				p = by.Name(ref w);
				if (AnyFailOps.MλIsFail<SqlName>(p))
				{
					c.c.Rollback();
					goto L0;
				}
				c.c.Sync();
				c.c.Commit();
				r = p;
				c.c.Save();
				// No token after the name: mark the asterisk as absent and finish with the name
				// alone.
				if (!c.c.MoveNext())
				{
					f |= 1;
					goto L1;
				}
				else
				{
					f &= ~1u;
					u = t;
					bool ct;
					if (c.c.Value is Token)
					{
						ct = c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TIMES, this, default);
					}
					else
					{
						ct = false;
					}
					if (!ct)
					{
						this.MλFailed(c.c.Value);
					}
					else
					{
						this.MλMatched(c.c.Value);
						t = c.c.Value;
						goto L1;
					}
				}
			}
			// A token other than TIMES after the name: restore, mark the asterisk as tried absent,
			// and finish with the name alone.
			if ((f & 1) == 0)
			{
				c.c.Restore();
				f |= 1;
				t = u;
				goto L1;
			}
			c.c.Rollback();
		L0:
			c.c.Reset(l);
			goto L2;
		L1:
			c.c.SyncParent();
			return CreateNameWithAsterisk(r, t);

		L2:
			return null;
		}
	}

}
