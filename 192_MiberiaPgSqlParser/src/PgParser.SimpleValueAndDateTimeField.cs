/*
 * Parses PostgreSQL-specific grammar on top of the base SqlParser by overriding four of its rules:
 * simple value specifications, ILIKE predicates, trigger EXECUTE FUNCTION statements and single
 * date-time fields. Every rule follows the same cursor protocol. It records the root index in f,
 * calls Save before each sub-rule, then calls Rollback if that sub-rule fails or Sync and Commit
 * if it succeeds. It calls SyncParent before returning a result, and on total failure it calls
 * Reset(f) and either returns null or defers to the base rule. Optional elements are tracked by
 * bits in f1: a set bit means the "without this element" alternative has already been tried, so
 * each retry happens at most once.
 */
namespace Miberia.Pg.Sql.Parser
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Collections.Immutable;
	using global::System.Linq;
	using global::Zenletia.Matchine.Runtime;
	using global::Zenletia.Matchine.Runtime.Collections;
	using global::Zenletia.Matchine.Runtime.Matcher;
	using global::Zenletia.Matchine.Runtime.FailTest;
	using global::Zenletia.Matchine.Runtime.FailTest.Nullable;
	using global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
	using global::Zenletia.Parsers;
	using global::Zenletia.Parsers.Coco;
	using global::Miberia.AnsiSql.AST;
	using global::Miberia.AnsiSql.Parser;
	using global::Zenletia.Common.Tools.Parser;
	using global::Zenletia.Common.AST;
	using global::Miberia.Pg.Sql.Ast;

	public partial class PgParser : SqlParser
	{
		/// <summary>
		/// Lookahead used by SimpleValueSpecification. It returns true when the next token matches
		/// IN or FROM_, and null when it matches neither or when no token remains, resetting the
		/// cursor to f in those cases.
		/// </summary>
		protected virtual bool? IsInvalidFetchVariableName(in Fragment<Token> s)
		{
			CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			if (s.MλAlloc(ref c))
			{
				int f = 0;
				uint f1 = 0u;
				{
					var r2r2λf2 = c;
					f = r2r2λf2.c.RootIndex;
					if ((!r2r2λf2.c.MoveNext()))
					{
						goto r2r2λL1;
					}
					r2r2λf2.c.Save();
					// Both alternatives test the same current token without advancing. Bit 0 makes
					// sure the FROM_ test runs at most once.
					f1 &= ~1u;
					if (r2r2λf2.c.Value.MλMatch(Tokens._IN, this))
					{
						this.MλMatched(r2r2λf2.c.Value);
						goto r2r2λL2;
					}
					else
					{
						this.MλFailed(r2r2λf2.c.Value);
					}
					if ((f1 & 1u) == 0u)
					{
						f1 |= 1u;
						if (r2r2λf2.c.Value.MλMatch(Tokens._FROM_, this))
						{
							this.MλMatched(r2r2λf2.c.Value);
							goto r2r2λL2;
						}
						else
						{
							this.MλFailed(r2r2λf2.c.Value);
						}
					}
					r2r2λf2.c.Rollback();
					r2r2λL1:
					r2r2λf2.c.Reset(f);
					goto r2r2λL6;
					r2r2λL2:
					r2r2λf2.c.SyncParent();
					return (true);
					r2r2λL6:
					;
				}
			}
			return null;
		}

		/// <summary>
		/// Blocks a simple value where the PostgreSQL lookahead matches and otherwise defers to the
		/// base grammar.
		/// </summary>
		protected override SqlSimpleValueSpecification SimpleValueSpecification(in Fragment<Token> s)
		{
			CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			int f = 0;
			if (s.MλAlloc(ref c))
			{
				f = c.c.RootIndex;
				c.c.Save();
				var p2rλh3 = this;
				var p2rp2rc3 = c.c.CreateFragment();
				// If the next token is IN or FROM_, the method returns null without calling the
				// base rule, so those keywords are not parsed as a value here. Otherwise the
				// cursor is reset to f and the base rule parses the same input.
				if ((p2rλh3.IsInvalidFetchVariableName(in p2rp2rc3).MλIsFail()))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					goto p2rL1;
				}
			}
			c.c.Reset(f);
			goto p2rL2;
			p2rL1:
			c.c.SyncParent();
			return (null);
			p2rL2:
			;
			return base.SimpleValueSpecification(in s);
		}

		/// <summary>
		/// Parses the tail of an ILIKE predicate whose left operand l has already been parsed. The
		/// shape is [NOT] ILIKE [ANY_] operand [escape], for example "NOT ILIKE 'a%' ESCAPE '!'"
		/// gives ur=NOT, ut=ILIKE, ud unset and p set.
		/// </summary>
		protected override SqlExpr ILikeExpression(SqlExpr l, in Fragment<Token> s)
		{
			CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			if (s.MλAlloc(ref c))
			{
				int f = 0;
				// Bit 2 marks that the form without NOT was tried, bit 1 the form without ANY_,
				// and bit 0 the form without an escape specifier.
				uint f1 = 0u;
				Token ur = default(Token);
				Token ut = default(Token);
				Token ud = default(Token);
				SqlExpr uf = default(SqlExpr);
				SqlExpr uh = default(SqlExpr);
				SqlExpr uj = default(SqlExpr);
				SqlExpr ul = default(SqlExpr);
				SqlEscapeSpecifier un = default(SqlEscapeSpecifier);
				SqlEscapeSpecifier p = null;
				// ue and ug keep the default token values so a skipped NOT or ANY_ can be cleared
				// when backtracking.
				var ue = ud;
				var ug = ur;
				{
					var r2r2λf3 = c;
					f = r2r2λf3.c.RootIndex;
					r2r2λf3.c.Save();
					if ((!r2r2λf3.c.MoveNext()))
					{
						// With no token left, the NOT alternative is marked as tried. Control then
						// reaches ILIKE, where MoveNext fails and the whole rule fails.
						f1 |= 1u << 2;
					}
					else
					{
						f1 &= ~(1u << 2);
						ug = ur;
						if (r2r2λf3.c.Value.MλMatch(Tokens._NOT, this))
						{
							this.MλMatched(r2r2λf3.c.Value);
							ur = r2r2λf3.c.Value;
						}
						else
						{
							this.MλFailed(r2r2λf3.c.Value);
							goto r2r2λL18;
						}
					}
					// Retry point after backtracking: parsing resumes here without NOT.
					r2r2λL16:
					if ((!r2r2λf3.c.MoveNext()))
					{
						goto r2r2λL18;
					}
					if (r2r2λf3.c.Value.MλMatch(Tokens._ILIKE, this))
					{
						this.MλMatched(r2r2λf3.c.Value);
						ut = r2r2λf3.c.Value;
					}
					else
					{
						this.MλFailed(r2r2λf3.c.Value);
						goto r2r2λL18;
					}
					r2r2λf3.c.Save();
					if ((!r2r2λf3.c.MoveNext()))
					{
						f1 |= 1u << 1;
					}
					else
					{
						f1 &= ~(1u << 1);
						ue = ud;
						if (r2r2λf3.c.Value.MλMatch(Tokens._ANY_, this))
						{
							this.MλMatched(r2r2λf3.c.Value);
							ud = r2r2λf3.c.Value;
						}
						else
						{
							this.MλFailed(r2r2λf3.c.Value);
							goto r2r2λL17;
						}
					}
					// Retry point for the operand once ANY_ has been dropped.
					r2r2λL15:
					r2r2λf3.c.Save();
					var f4 = this;
					var f4r2c3 = r2r2λf3.c.CreateFragment();
					// The operand is built in two steps. The UnaryExpression result becomes the
					// left input of AddExpression, so an additive expression such as 'a' || x is
					// taken as the pattern.
					uf = f4.UnaryExpression(ref f4r2c3);
					if (uf.MλIsFail())
					{
						r2r2λf3.c.Rollback();
						goto r2r2λL17;
					}
					r2r2λf3.c.Sync();
					r2r2λf3.c.Commit();
					uh = uf;
					r2r2λf3.c.Save();
					var h4 = this;
					var h4λp10 = uh;
					var h4r2c3 = r2r2λf3.c.CreateFragment();
					uj = h4.AddExpression(h4λp10, ref h4r2c3);
					if (uj.MλIsFail())
					{
						r2r2λf3.c.Rollback();
						goto r2r2λL17;
					}
					r2r2λf3.c.Sync();
					r2r2λf3.c.Commit();
					ul = uj;
					r2r2λf3.c.Save();
					f1 &= ~1u;
					un = p;
					r2r2λf3.c.Save();
					var l4 = this;
					var l4r2c3 = r2r2λf3.c.CreateFragment();
					var l4λp6391 = l4.EscapeSpecifier(ref l4r2c3);
					if (l4λp6391.MλIsFail())
					{
						r2r2λf3.c.Rollback();
					}
					else
					{
						r2r2λf3.c.Sync();
						r2r2λf3.c.Commit();
						p = l4λp6391;
						goto r2r2λL14;
					}
					// The escape specifier is optional. If EscapeSpecifier fails, the saved
					// position is restored and p keeps its earlier value, which is null on the
					// first pass.
					if ((f1 & 1u) == 0u)
					{
						f1 |= 1u;
						r2r2λf3.c.Restore();
						p = un;
						goto r2r2λL14;
					}
					r2r2λf3.c.Rollback();
					r2r2λL17:
					if ((f1 & (1u << 1)) == 0u)
					{
						r2r2λf3.c.Restore();
						f1 |= 1u << 1;
						ud = ue;
						goto r2r2λL15;
					}
					r2r2λf3.c.Rollback();
					r2r2λL18:
					if ((f1 & (1u << 2)) == 0u)
					{
						r2r2λf3.c.Restore();
						f1 |= 1u << 2;
						ur = ug;
						goto r2r2λL16;
					}
					r2r2λf3.c.Rollback();
					r2r2λf3.c.Reset(f);
					goto r2r2λL19;
					r2r2λL14:
					r2r2λf3.c.SyncParent();
					return CreateILikeExpression(l, ur, ut, ud, ul, p);
					r2r2λL19:
					;
				}
			}
			return null;
		}

		/// <summary>
		/// Accepts EXECUTE FUNCTION followed by an expression, building a trigger execute-function
		/// node. Any other input goes to the base rule.
		/// </summary>
		protected override SqlTriggeredStatement TriggeredStatement(in Fragment<Token> s)
		{
			CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			int f = 0;
			Token ua = default(Token);
			Token uc = default(Token);
			SqlExpr ue = default(SqlExpr);
			SqlExpr ug = default(SqlExpr);
			if (s.MλAlloc(ref c))
			{
				var f2r2λf3 = c;
				f = f2r2λf3.c.RootIndex;
				if ((!f2r2λf3.c.MoveNext()))
				{
					goto f2r2λL20;
				}
				if (f2r2λf3.c.Value.MλMatch(Tokens._EXECUTE, this))
				{
					this.MλMatched(f2r2λf3.c.Value);
					ua = f2r2λf3.c.Value;
				}
				else
				{
					this.MλFailed(f2r2λf3.c.Value);
					goto f2r2λL20;
				}
				if ((!f2r2λf3.c.MoveNext()))
				{
					goto f2r2λL20;
				}
				if (f2r2λf3.c.Value.MλMatch(Tokens._FUNCTION, this))
				{
					this.MλMatched(f2r2λf3.c.Value);
					uc = f2r2λf3.c.Value;
				}
				else
				{
					this.MλFailed(f2r2λf3.c.Value);
					goto f2r2λL20;
				}
				f2r2λf3.c.Save();
				var i2 = this;
				var i2r2c3 = f2r2λf3.c.CreateFragment();
				ue = i2.Expression(ref i2r2c3);
				if (ue.MλIsFail())
				{
					f2r2λf3.c.Rollback();
					goto f2r2λL20;
				}
				f2r2λf3.c.Sync();
				f2r2λf3.c.Commit();
				ug = ue;
				goto f2r2λL22;
			}
			f2r2λL20:
			c.c.Reset(f);
			goto f2r2λL21;
			f2r2λL22:
			c.c.SyncParent();
			return CreateTriggerExecuteFunction(ua, uc, ug);
			f2r2λL21:
			;
			return base.TriggeredStatement(in s);
		}

		/// <summary>
		/// Parses an optional DateTimeKeyword followed by an optional DataTypeSize and requires at
		/// least one of them. It returns null when neither is present.
		/// </summary>
		protected override SqlSingleDateTimeField SingleDateTimeField(in Fragment<Token> s)
		{
			CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			if (s.MλAlloc(ref c))
			{
				int f = 0;
				uint f1 = 0u;
				{
					var h2r2λf3 = c;
					f = h2r2λf3.c.RootIndex;
					h2r2λf3.c.Save();
					// Only bits 1 and 2 drive backtracking here: bit 2 marks the no-keyword
					// alternative and bit 1 the no-size alternative.
					f1 &= ~1u;
					SqlDateTimeKeyword t = default(SqlDateTimeKeyword);
					var uo = t;
					h2r2λf3.c.Save();
					var h2 = this;
					var h2r2c3 = h2r2λf3.c.CreateFragment();
					var h2λp7345 = h2.DateTimeKeyword(ref h2r2c3);
					if (h2λp7345.MλIsFail())
					{
						h2r2λf3.c.Rollback();
						goto h2r2λL23;
					}
					h2r2λf3.c.Sync();
					h2r2λf3.c.Commit();
					t = h2λp7345;
					r2r2λL25:
					int s5λf1f1 = h2r2λf3.c.RootIndex + 1;
					Slice<Token> te = default(Slice<Token>);
					SqlDataTypeSize ue = default(SqlDataTypeSize);
					h2r2λf3.c.Save();
					f1 &= ~(1u << 1);
					var uk = ue;
					h2r2λf3.c.Save();
					var h2λf6 = this;
					var h2λf6r2c3 = h2r2λf3.c.CreateFragment();
					var h2λf6λp347345 = h2λf6.DataTypeSize(ref h2λf6r2c3);
					if (h2λf6λp347345.MλIsFail())
					{
						h2r2λf3.c.Rollback();
						goto h2r2λL24;
					}
					h2r2λf3.c.Sync();
					h2r2λf3.c.Commit();
					ue = h2λf6λp347345;
					r2r2λL27:
					h2r2λf3.c.CreateSlice(s5λf1f1, ref te);
					// A keyword alone, a size alone, or both succeed. When both are null, control
					// falls into the backtracking steps below.
					if (t is not null || ue is not null)
					{
						goto h2r2λL26;
					}
					// First retry: go on without a size. If that alternative was already taken,
					// try next without the keyword.
					h2r2λL24:
					if ((f1 & (1u << 1)) == 0u)
					{
						h2r2λf3.c.Restore();
						f1 |= 1u << 1;
						ue = uk;
						goto r2r2λL27;
					}
					h2r2λf3.c.Rollback();
					// Second retry: drop the keyword and parse the size again from the restored
					// position. When both alternatives are exhausted, the cursor returns to f and
					// the method returns null.
					h2r2λL23:
					if ((f1 & (1u << 2)) == 0u)
					{
						h2r2λf3.c.Restore();
						f1 |= 1u << 2;
						t = uo;
						goto r2r2λL25;
					}
					h2r2λf3.c.Rollback();
					h2r2λf3.c.Reset(f);
					goto r2r2λL28;
					h2r2λL26:
					h2r2λf3.c.SyncParent();
					return base.CreateSingleDateTimeField(t, ue);
					r2r2λL28:
					;
				}
			}
			return null;
		}
	}
}
