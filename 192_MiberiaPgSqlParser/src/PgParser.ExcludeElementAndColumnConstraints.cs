/*
 * Parses PostgreSQL-specific parts of table definitions from token fragments: tablespace clauses,
 * exclusion-constraint elements, NULLS FIRST/LAST, CHECK constraints with NO INHERIT, generated
 * STORED columns and [NOT] DEFERRABLE. Each rule opens a cursor over its fragment, records the
 * root index and tries its parts in order. Each sub-rule call is bracketed by Save, then Rollback
 * on failure or Sync and Commit on success. A whole-rule failure resets to the root index and
 * returns null or a default. On success a rule calls SyncParent before passing the captured tokens
 * and nodes to a Create factory, and the ColumnConstraint and GeneratedClauseValue overrides fall
 * back to the base SqlParser rule.
 */
using Miberia.Pg.Sql.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.Parser;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Zenletia.Common.AST;
namespace Miberia.Pg.Sql.Parser
{
	public partial class PgParser : SqlParser
	{
		/// <summary>
		/// Matches the keyword TABLESPACE followed by a Name; both are required, so a failed name
		/// resets the cursor and yields null.
		/// </summary>
		protected virtual PgTableSpace TableSpace(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			if (s.MλAlloc(ref c))
			{
				int f = c.c.RootIndex;
				Token l = null;
				SqlName p;
				SqlName r = null;
				// Each keyword test first checks that there is a current token, then reports
				// MλMatched or MλFailed for it; the token is kept in l only when it matched.
				if (c.c.MoveNext() && ((c.c.Value == null) ? false : (!(c.c.Value.MλMatch<RObjectType>(Tokens._TABLESPACE, this, default(RObjectType))) ? MλFailed(c.c.Value) : MλMatched(c.c.Value)) != false ? ((l = c.c.Value) != null) : false))
				{
					c.c.Save();
					p = Name(c.c.CreateFragment());
					if (MatcherOps.MλIsFail<SqlName>(p))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						r = p;
						goto _12;
					}
				}
				// Any failure returns the cursor to the root index recorded at entry before null
				// is returned.
				c.c.Reset(f);
				goto _21;
			_12:
				c.c.SyncParent();
				return CreateTableSpace(l, r);
			_21:;
			}
			return null;
		}
		/// <summary>
		/// Matches an exclusion element: a required ExcludeElementOption, then an optional name, an
		/// optional Direction and an optional NullsClause, in that order. Each optional part is
		/// first tried as present and, on failure, retried once as absent after Restore. Bits in f
		/// mark which retry is already used: 8 for the name, 2 for the direction and 1 for the
		/// nulls clause.
		/// </summary>
		protected virtual PgExcludeElement ExcludeElement(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			if (s.MλAlloc(ref c))
			{
				uint f = 0;
				int l = c.c.RootIndex;
				Choice<SqlName, SqlExpr> r = default(Choice<SqlName, SqlExpr>);
				SqlName u = null;
				Miberia.AnsiSql.AST.SqlDirection bi = null;
				PgNullsClause cf = null;
				c.c.Save();
				Choice<SqlName, SqlExpr> p = ExcludeElementOption(c.c.CreateFragment());
				if (MatcherOps.MλIsFail<Choice<SqlName, SqlExpr>>(p))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					r = p;
					// ExcludeElementOption signals failure with a default Choice whose two values
					// are null, so that case counts as no match.
					if (!((r.Value1 == null && r.Value2 == null)))
					{
						c.c.Save();
						// 4294967287 is every bit but 8, so this clears the name-retry flag before
						// the name is tried.
						f &= 4294967287;
						u = null;
						c.c.Save();
						SqlName t = Name(c.c.CreateFragment());
						if (MatcherOps.MλIsFail<SqlName>(t))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							u = t;
							Token w = null;
							// The name is kept only when GetRelativeItem yields an item at offset
							// 0 and that token is not WITH. A WITH there, no item, or a failed
							// Name all fall through to the retry below.
							if (Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref c.c, 0, ref w))
							{
								f &= 4294967291;
								if (!((w == null) ? false : (!(w.MλMatch<RObjectType>(Tokens._WITH, this, default(RObjectType))) ? MλFailed(w) : MλMatched(w)) != false))
								{
									goto _15;
								}
							}
						}
					_16:;
						// A second arrival here means parsing already failed with the name left
						// out, so the whole element fails.
						if ((f & 8) != 0)
						{
							c.c.Rollback();
							goto _21;
						}
						f |= 8;
						c.c.Restore();
						u = null;
					// From here the direction is tried. For example, with a name followed by ASC,
					// bi receives the Direction and parsing goes on to the nulls clause.
					_15:;
						c.c.Save();
						f &= 4294967293;
						bi = null;
						c.c.Save();
						Miberia.AnsiSql.AST.SqlDirection @as = Direction(c.c.CreateFragment());
						if (MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlDirection>(@as))
						{
							c.c.Rollback();
							goto _17;
						}
						c.c.Sync();
						c.c.Commit();
						bi = @as;
					_18:;
						c.c.Save();
						f &= 4294967294;
						cf = null;
						c.c.Save();
						PgNullsClause cc = NullsClause(c.c.CreateFragment());
						if (MatcherOps.MλIsFail<PgNullsClause>(cc))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							cf = cc;
							goto _20;
						}
						// A missing nulls clause is allowed: the first failure restores the saved
						// state and finishes with cf null.
						if ((f & 1) == 0)
						{
							f |= 1;
							c.c.Restore();
							cf = null;
							goto _20;
						}
						c.c.Rollback();
					_17:;
						// A failed Direction is retried once as absent, jumping back to try the
						// nulls clause with bi null.
						if ((f & 2) == 0)
						{
							f |= 2;
							c.c.Restore();
							bi = null;
							goto _18;
						}
						c.c.Rollback();
						goto _16;
					}
				}
			_21:;
				c.c.Reset(l);
				goto _22;
			_20:
				c.c.SyncParent();
				return CreateExcludeElement(r, u, bi, cf);
			_22:;
			}
			return null;
		}
		/// <summary>
		/// Tries a full Expression first and, only if that fails, a plain Name, allocating the
		/// cursor again from the same fragment for the second try. When neither matches, the
		/// default Choice is returned, which ExcludeElement reads as failure.
		/// </summary>
		protected virtual Choice<SqlName, SqlExpr> ExcludeElementOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			if (s.MλAlloc(ref c))
			{
				int f = c.c.RootIndex;
				SqlExpr p = null;
				c.c.Save();
				SqlExpr l = Expression(c.c.CreateFragment());
				if (MatcherOps.MλIsFail<SqlExpr>(l))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					p = l;
					goto _7;
				}
				c.c.Reset(f);
				goto _8;
			_7:;
				c.c.SyncParent();
				return ((Choice<SqlName, SqlExpr>)p);
			_8:;
				SqlName t = null;
				if (s.MλAlloc(ref c))
				{
					f = c.c.RootIndex;
					c.c.Save();
					SqlName r = Name(c.c.CreateFragment());
					if (MatcherOps.MλIsFail<SqlName>(r))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						t = r;
						goto _5;
					}
				}
				c.c.Reset(f);
				goto _6;
			_5:;
				c.c.SyncParent();
				return ((Choice<SqlName, SqlExpr>)t);
			_6:
				return default(Choice<SqlName, SqlExpr>);
			}
			return default(Choice<SqlName, SqlExpr>);
		}
		/// <summary>
		/// Matches NULLS followed by FIRST or LAST and returns both tokens. NULLS alone, or NULLS
		/// followed by any other token, resets and returns null.
		/// </summary>
		protected virtual PgNullsClause NullsClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			if (s.MλAlloc(ref c))
			{
				uint f = 0;
				int l = c.c.RootIndex;
				Token p = null;
				Token r = null;
				if (c.c.MoveNext() && ((c.c.Value == null) ? false : (!(c.c.Value.MλMatch<RObjectType>(Tokens._NULLS, this, default(RObjectType))) ? MλFailed(c.c.Value) : MλMatched(c.c.Value)) != false ? ((p = c.c.Value) != null ? c.c.MoveNext() : false) : false))
				{
					c.c.Save();
					f &= 4294967294;
					// FIRST is tested first, and only if it fails is bit 1 set and LAST tested on
					// the same token. So NULLS LAST reaches the second test, while NULLS FIRST
					// never does.
					if (((c.c.Value == null) ? false : (!(c.c.Value.MλMatch<RObjectType>(Tokens._FIRST, this, default(RObjectType))) ? MλFailed(c.c.Value) : MλMatched(c.c.Value)) != false) || ((f & 1) == 0 && (f |= 1) > 0 && ((c.c.Value == null) ? false : (!(c.c.Value.MλMatch<RObjectType>(Tokens._LAST, this, default(RObjectType))) ? MλFailed(c.c.Value) : MλMatched(c.c.Value)) != false)))
					{
						r = c.c.Value;
						goto _5;
					}
					c.c.Rollback();
				}
				c.c.Reset(l);
				goto _6;
			_5:
				c.c.SyncParent();
				return CreateNullsClaue(p, r);
			_6:;
			}
			return null;
		}
		/// <summary>
		/// Matches CHECK, a CheckBody and an optional NoInheritOption, passing the caller's
		/// constraint name definition straight into the created node.
		/// </summary>
		protected override SqlCheckColumnConstraint CheckColumnConstraint(SqlConstraintNameDefinition ndef, in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			if (s.MλAlloc(ref c))
			{
				uint f = 0;
				int l = c.c.RootIndex;
				Token p = null;
				SqlCheckBody t = null;
				PgNoInheritOption w = null;
				if (!(c.c.MoveNext()))
				{
				}
				else if (!(((c.c.Value == null) ? false : (!(c.c.Value.MλMatch<RObjectType>(Tokens._CHECK, this, default(RObjectType))) ? MλFailed(c.c.Value) : MλMatched(c.c.Value)) != false)))
				{
				}
				else
				{
					p = c.c.Value;
					c.c.Save();
					SqlCheckBody r = CheckBody(c.c.CreateFragment());
					if (MatcherOps.MλIsFail<SqlCheckBody>(r))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						t = r;
						c.c.Save();
						f &= 4294967294;
						w = null;
						c.c.Save();
						PgNoInheritOption @do = NoInheritOption(c.c.CreateFragment());
						if (MatcherOps.MλIsFail<PgNoInheritOption>(@do))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							w = @do;
							goto _11;
						}
						// NO INHERIT is optional: when it fails, the state saved before it is
						// restored and the constraint is built with w null.
						if ((f & 1) == 0)
						{
							f |= 1;
							c.c.Restore();
							w = null;
							goto _11;
						}
						c.c.Rollback();
					}
				}
				c.c.Reset(l);
				goto _13;
			_11:
				c.c.SyncParent();
				return CreateCheckColumnConstraint(ndef, p, t, w);
			_13:;
			}
			return null;
		}
		/// <summary>
		/// Matches the two tokens NO INHERIT in sequence, and both tokens go to
		/// CreateNoInheritOption.
		/// </summary>
		protected virtual PgNoInheritOption NoInheritOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			if (s.MλAlloc(ref c))
			{
				int f = c.c.RootIndex;
				Token l = null;
				Token p = null;
				if (c.c.MoveNext() && ((c.c.Value == null) ? false : (!(c.c.Value.MλMatch<RObjectType>(Tokens._NO, this, default(RObjectType))) ? MλFailed(c.c.Value) : MλMatched(c.c.Value)) != false ? ((l = c.c.Value) != null ? (c.c.MoveNext()) : false) : false))
				{
					if ((c.c.Value == null) ? false : (!(c.c.Value.MλMatch<RObjectType>(Tokens._INHERIT, this, default(RObjectType))) ? MλFailed(c.c.Value) : MλMatched(c.c.Value)) != false ? ((p = c.c.Value) != null) : false)
					{
						goto _4;
					}
				}
				c.c.Reset(f);
				goto _6;
			_4:
				c.c.SyncParent();
				return CreateNoInheritOption(l, p);
			_6:;
			}
			return null;
		}
		/// <summary>
		/// Tries a generated column constraint, first with a leading constraint name definition and
		/// then without one. If both attempts fail, or the cursor cannot be allocated, the base
		/// SqlParser rule parses the fragment instead.
		/// </summary>
		protected override SqlColumnConstraint ColumnConstraint(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			if (s.MλAlloc(ref c))
			{
				uint f = 0;
				int l = c.c.RootIndex;
				PgColumnConstraintGenerated t = null;
				c.c.Save();
				f &= 4294967294;
				SqlConstraintNameDefinition u = null;
				c.c.Save();
				SqlConstraintNameDefinition p = ConstraintNameDefinition(c.c.CreateFragment());
				if (MatcherOps.MλIsFail<SqlConstraintNameDefinition>(p))
				{
					c.c.Rollback();
					goto _8;
				}
				c.c.Sync();
				c.c.Commit();
				u = p;
			_7:;
				c.c.Save();
				PgColumnConstraintGenerated r = GeneratedColumnConstraint(u, c.c.CreateFragment());
				if (MatcherOps.MλIsFail<PgColumnConstraintGenerated>(r))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					t = r;
					goto _6;
				}
			// Reached when the name definition fails or when the generated constraint fails after
			// a name. The retry restores, drops the name and tries GeneratedColumnConstraint again
			// at _7.
			_8:;
				if ((f & 1) == 0)
				{
					f |= 1;
					c.c.Restore();
					u = default(SqlConstraintNameDefinition);
					goto _7;
				}
				c.c.Rollback();
				c.c.Reset(l);
				goto _9;
			_6:
				c.c.SyncParent();
				return t;
			_9:;
			}
			return base.ColumnConstraint(in s);
		}
		/// <summary>
		/// Wraps a successful GeneratedClause in a generated-column node together with the caller's
		/// name definition; otherwise returns null.
		/// </summary>
		protected virtual PgColumnConstraintGenerated GeneratedColumnConstraint(SqlConstraintNameDefinition ndef, in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			if (s.MλAlloc(ref c))
			{
				int f = c.c.RootIndex;
				SqlGeneratedClause p = null;
				c.c.Save();
				SqlGeneratedClause l = GeneratedClause(c.c.CreateFragment());
				if (MatcherOps.MλIsFail<SqlGeneratedClause>(l))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					p = l;
					goto _3;
				}
				c.c.Reset(f);
				goto _4;
			_3:
				c.c.SyncParent();
				return CreateGeneratedColumnConstraint(ndef, p);
			_4:;
			}
			return null;
		}
		/// <summary>
		/// Matches AS, a parenthesized value expression and STORED. The expression must come back
		/// as a SqlParenthesizedExpr; any other SqlExpr makes the rule fail even though
		/// ParenthesizedValueExpression succeeded.
		/// </summary>
		protected virtual PgGeneratedAsStored GeneratedAsStored(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			if (s.MλAlloc(ref c))
			{
				int f = c.c.RootIndex;
				Token l = null;
				SqlExpr p;
				SqlParenthesizedExpr r = null;
				Token u = null;
				if (c.c.MoveNext() && ((c.c.Value == null) ? false : (!(c.c.Value.MλMatch<RObjectType>(Tokens._AS, this, default(RObjectType))) ? MλFailed(c.c.Value) : MλMatched(c.c.Value)) != false ? ((l = c.c.Value) != null) : false))
				{
					c.c.Save();
					p = base.ParenthesizedValueExpression(c.c.CreateFragment());
					if (MatcherOps.MλIsFail<SqlExpr>(p))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						SqlParenthesizedExpr t;
						if ((t = p as SqlParenthesizedExpr) != null)
						{
							r = t;
							if (c.c.MoveNext() && ((c.c.Value == null) ? false : (!(c.c.Value.MλMatch<RObjectType>(Tokens._STORED, this, default(RObjectType))) ? MλFailed(c.c.Value) : MλMatched(c.c.Value)) != false ? ((u = c.c.Value) != null) : false))
							{
								goto _10;
							}
						}
					}
				}
				c.c.Reset(f);
				goto _12;
			_10:
				c.c.SyncParent();
				return CreateGeneratedAsStored(l, r, u);
			_12:;
			}
			return null;
		}
		/// <summary>
		/// Prefers the AS (expr) STORED form and otherwise defers to the base rule for the same
		/// fragment.
		/// </summary>
		protected override SqlGeneratedClauseValue GeneratedClauseValue(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			if (s.MλAlloc(ref c))
			{
				int f = c.c.RootIndex;
				PgGeneratedAsStored p = null;
				c.c.Save();
				PgGeneratedAsStored l = GeneratedAsStored(c.c.CreateFragment());
				if (MatcherOps.MλIsFail<PgGeneratedAsStored>(l))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					p = l;
					goto _4;
				}
				c.c.Reset(f);
				goto _6;
			_4:
				c.c.SyncParent();
				return p;
			_6:;
			}
			return base.GeneratedClauseValue(in s);
		}
		/// <summary>
		/// Matches DEFERRABLE with an optional leading NOT. The first pass expects NOT then
		/// DEFERRABLE. If NOT is missing, or DEFERRABLE does not follow it, bit 1 is set, the state
		/// is restored and a second pass looks for DEFERRABLE as the first token.
		/// </summary>
		protected virtual PgColumnConstraintDeferrable DeferrableColumnConstraint(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			if (s.MλAlloc(ref c))
			{
				uint f = 0;
				int l = c.c.RootIndex;
				Token p = null;
				Token r = null;
				c.c.Save();
				if (!(c.c.MoveNext()))
				{
					// With no tokens at all, the NOT-present pass is marked as used, so the next
					// failure ends the rule.
					f |= 1;
				}
				else
				{
					f &= 4294967294;
					p = null;
					if (!((c.c.Value == null) ? false : (!(c.c.Value.MλMatch<RObjectType>(Tokens._NOT, this, default(RObjectType))) ? MλFailed(c.c.Value) : MλMatched(c.c.Value)) != false))
					{
						goto _9;
					}
					p = c.c.Value;
				}
			_3:;
				if (c.c.MoveNext())
				{
					if ((c.c.Value == null) ? false : (!(c.c.Value.MλMatch<RObjectType>(Tokens._DEFERRABLE, this, default(RObjectType))) ? MλFailed(c.c.Value) : MλMatched(c.c.Value)) != false ? ((r = c.c.Value) != null) : false)
					{
						goto _4;
					}
				}
			_9:;
				// For NOT followed by some other token, the first pass fails at that token. The
				// retry then reads NOT where DEFERRABLE is wanted, so the second arrival here
				// rolls back and returns null.
				if ((f & 1) == 0)
				{
					c.c.Restore();
					f |= 1;
					p = default(Token);
					goto _3;
				}
				c.c.Rollback();
				c.c.Reset(l);
				goto _6;
			_4:
				c.c.SyncParent();
				return CreateDeferrableColumnConstraint(p, r);
			_6:;
			}
			return null;
		}
	}
}
