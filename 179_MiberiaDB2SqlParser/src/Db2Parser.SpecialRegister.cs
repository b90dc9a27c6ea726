/*
 * Parses a special-register expression by trying five alternatives in a fixed order and returning
 * the first that succeeds: the CurrentSpecialRegister rule, a CURRENT_SERVER token, a
 * CURRENT_TIMEZONE token, the ClientKeyword rule, and a CURRENT token followed by
 * SpecialRegisterWithCurrent. Each attempt allocates a cursor from the input fragment and records
 * its root index. On failure it resets to that index, so the next alternative starts from the same
 * position. Sub-rule calls are wrapped in Save, then either Rollback on failure or Sync, Commit
 * and SyncParent on success.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;

namespace Miberia.DB2.Sql.Parser
{
	public partial class Db2Parser : global::Miberia.AnsiSql.Parser.SqlParser
	{
		protected virtual global::Miberia.AnsiSql.AST.SqlExpr SpecialRegister(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
			int l = default(int);
			Fragment<global::Zenletia.Parsers.Coco.Token> t;
			global::Miberia.DB2.Sql.Ast.Db2CurrentSpecialRegister p = default(global::Miberia.DB2.Sql.Ast.Db2CurrentSpecialRegister);
			global::Miberia.DB2.Sql.Ast.Db2CurrentSpecialRegister r = default(global::Miberia.DB2.Sql.Ast.Db2CurrentSpecialRegister);
			if (s.MλAlloc(ref c))
			{
				l = c.c.RootIndex;
				// Save comes before the child fragment is created, so Rollback can discard
				// whatever CurrentSpecialRegister consumed if it fails.
				c.c.Save();
				t = c.c.CreateFragment();
				p = CurrentSpecialRegister(in t);
				if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(p))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					r = p;
					c.c.SyncParent();
					return r;
				}
			}
			// Rewinding to the recorded root index gives the token alternatives the same starting
			// point; if allocation failed, l keeps its earlier value.
			c.c.Reset(l);

			global::Zenletia.Parsers.Coco.Token w = default(global::Zenletia.Parsers.Coco.Token);
			if (s.MλAlloc(ref c))
			{
				l = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					// A null token counts as a failed match and is reported through MλFailed like
					// a mismatched one.
					if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._CURRENT_SERVER, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType()))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						w = c.c.Value;
						c.c.SyncParent();
						return CreateCurrentUnderscoreServer(w);
					}
				}
			}
			c.c.Reset(l);

			global::Zenletia.Parsers.Coco.Token by = default(global::Zenletia.Parsers.Coco.Token);
			if (s.MλAlloc(ref c))
			{
				l = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._CURRENT_TIMEZONE, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType()))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						by = c.c.Value;
						c.c.SyncParent();
						return CreateCurrentUnderscoreTimezone(by);
					}
				}
			}
			c.c.Reset(l);

			global::Miberia.AnsiSql.AST.SqlExpr cd = default(global::Miberia.AnsiSql.AST.SqlExpr);
			global::Miberia.AnsiSql.AST.SqlExpr ch = default(global::Miberia.AnsiSql.AST.SqlExpr);
			if (s.MλAlloc(ref c))
			{
				l = c.c.RootIndex;
				c.c.Save();
				t = c.c.CreateFragment();
				cd = ClientKeyword(in t);
				if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cd))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					ch = cd;
					c.c.SyncParent();
					return ch;
				}
			}
			c.c.Reset(l);

			global::Zenletia.Parsers.Coco.Token @do = default(global::Zenletia.Parsers.Coco.Token);
			global::Miberia.AnsiSql.AST.SqlExpr en = default(global::Miberia.AnsiSql.AST.SqlExpr);
			global::Miberia.AnsiSql.AST.SqlExpr fd = default(global::Miberia.AnsiSql.AST.SqlExpr);
			if (s.MλAlloc(ref c))
			{
				l = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value is null || !c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._CURRENT, this, new global::Zenletia.Matchine.Runtime.Matcher.RObjectType()))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						@do = c.c.Value;
						// The CURRENT token is consumed first and passed to the sub-rule; on its
						// failure, Rollback plus the Reset below give that token back too.
						c.c.Save();
						t = c.c.CreateFragment();
						en = SpecialRegisterWithCurrent(@do, in t);
						if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(en))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							fd = en;
							c.c.SyncParent();
							return fd;
						}
					}
				}
			}
			c.c.Reset(l);
			// Null means no alternative matched.
			return null;
		}
	}
}
