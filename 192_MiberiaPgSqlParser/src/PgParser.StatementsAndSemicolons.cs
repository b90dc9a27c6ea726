/*
 * Parses a fragment of Coco tokens into statement nodes by ordered choice with backtracking: each
 * method tries its alternatives in a fixed order and returns the first one its sub-parser accepts.
 * Every alternative opens its own cursor on the shared fragment s, marks a save point and runs one
 * sub-parser on a child fragment. On failure it rolls back and resets to its start index; on
 * success it syncs, commits and calls SyncParent so the caller continues after the consumed
 * tokens. LanguageStatement and LanguageStatementWithSemicolon are the entry rules: they fall back
 * from LabeledStat to Statement or its variants and finish the node through Semicolon or
 * StatementWithSemiColon, which both use CreateLanguageStatement. Statement lists the concrete
 * statement kinds and ends with error recovery, and DeclareStatement parses DECLARE with an
 * optional item list.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;

namespace Miberia.Pg.Sql.Parser
{
	public partial class PgParser : Miberia.AnsiSql.Parser.SqlParser
	{

	/// <summary>
	/// Tries a labeled statement first and, only if that fails, a Statement followed by an optional
	/// semicolon. The first success is returned, so input that LabeledStat accepts never reaches
	/// Statement here.
	/// </summary>
	protected override Miberia.AnsiSql.AST.ISqlStatement LanguageStatement( in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, Zenletia.Common.Tools.Parser.FollowSet follow)
	{
		{
			 // Each alternative owns a fresh cursor, and f keeps its root index so a failed
			 // attempt can be reset to where it started.
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 int  f = 0 ;
			 var  p = default (Miberia.AnsiSql.AST.SqlBaseLabeledStat) ;
			 var  l = default (Miberia.AnsiSql.AST.SqlBaseLabeledStat) ;
			 // MλAlloc ties the cursor to the fragment s; when it returns false the alternative is
			 // skipped and control reaches the next block.
			 if (s.MλAlloc(ref c))
			{
				f = c.RootIndex; c.Save();
				{
					 var  r = c.CreateFragment();
					 l = this.LabeledStat(ref r);
				}
				// A failed sub-parse is rolled back to the save point so the next alternative sees
				// the same tokens. On success, Sync and Commit keep the consumed tokens before the
				// jump to the return.
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l)) c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					p = l;
					goto l1;
				}
			}
			// Reached only when this alternative did not succeed: the cursor goes back to its
			// start index and control falls into the next block.
			c.Reset(f) ;
			goto l1eof; // else to close a empty alloc
			l1:;
			// SyncParent passes the cursor's progress back to s so the caller resumes after the
			// matched tokens.
			c.SyncParent () ;
			return p;
			l1eof:;
		}
		{
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 int  f = 0 ;
			 var  u = default (Miberia.AnsiSql.AST.ISqlStatement) ;
			 var  t = default (Miberia.AnsiSql.AST.ISqlStatement) ;
			 var  @as = default (Miberia.Pg.Sql.Ast.PgStat) ;
			 var  w = default (Miberia.Pg.Sql.Ast.PgStat) ;
			 if (s.MλAlloc(ref c))
			{
				f = c.RootIndex; c.Save();
				{
					 var  r = c.CreateFragment();
					 // Statement can return a recovery node instead of a failure, so this step
					 // also succeeds whenever Statement's error recovery produces a node.
					 t = this.Statement( in r, follow);
				}
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(t)) c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					// The statement is kept in u and handed to Semicolon, which wraps it. What
					// this alternative returns is the PgStat from Semicolon, not the bare
					// statement.
					u = t;
						// A second save point covers only the semicolon attempt, so a failure
						// there rolls back just that part.
						c.Save();
						{
							 var  r = c.CreateFragment();
							 w = this.Semicolon( in r, u);
						}
						if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(w)) c.Rollback();
						else
						{
							c.Sync();
							c.Commit();
							@as = w;
							goto l2;
						}
				}
			}
			c.Reset(f) ;
			goto l2eof; // else to close a empty alloc
			l2:;
			c.SyncParent () ;
			return @as;
			l2eof:;
		}
		// Neither alternative matched.
		return null;
	}



	/// <summary>
	/// Same shape as LanguageStatement, but with three alternatives: a labeled statement; a
	/// statement from StatementWithoutRequiredSemicolon with an optional semicolon; and last a
	/// Statement that must end in a semicolon. For example, a DECLARE without a trailing semicolon
	/// gets through the second alternative. Any other statement kind not taken by LabeledStat only
	/// gets through the third, which rejects it when the semicolon is absent.
	/// </summary>
	protected virtual Miberia.AnsiSql.AST.ISqlStatement LanguageStatementWithSemicolon( in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, Zenletia.Common.Tools.Parser.FollowSet follow)
	{
		{
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 int  f = 0 ;
			 var  p = default (Miberia.AnsiSql.AST.SqlBaseLabeledStat) ;
			 var  l = default (Miberia.AnsiSql.AST.SqlBaseLabeledStat) ;
			 if (s.MλAlloc(ref c))
			{
				f = c.RootIndex; c.Save();
				{
					 var  r = c.CreateFragment();
					 l = this.LabeledStat(ref r);
				}
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l)) c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					p = l;
					goto l1;
				}
			}
			c.Reset(f) ;
			goto l1eof; // else to close a empty alloc
			l1:;
			c.SyncParent () ;
			return p;
			l1eof:;
		}
		{
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 int  f = 0 ;
			 var  u = default (Miberia.AnsiSql.AST.SqlStat) ;
			 var  t = default (Miberia.AnsiSql.AST.SqlStat) ;
			 var  @as = default (Miberia.Pg.Sql.Ast.PgStat) ;
			 var  w = default (Miberia.Pg.Sql.Ast.PgStat) ;
			 if (s.MλAlloc(ref c))
			{
				f = c.RootIndex; c.Save();
				{
					 var  r = c.CreateFragment();
					 // StatementWithoutRequiredSemicolon only offers DeclareStatement, so this
					 // alternative exists for declarations alone.
					 t = this.StatementWithoutRequiredSemicolon( in r, follow);
				}
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(t)) c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					u = t;
						c.Save();
						{
							 var  r = c.CreateFragment();
							 // Semicolon builds its node whether or not a semicolon follows, so
							 // this alternative succeeds whenever the declaration itself parses.
							 w = this.Semicolon( in r, u);
						}
						if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(w)) c.Rollback();
						else
						{
							c.Sync();
							c.Commit();
							@as = w;
							goto l2;
						}
				}
			}
			c.Reset(f) ;
			goto l2eof; // else to close a empty alloc
			l2:;
			c.SyncParent () ;
			return @as;
			l2eof:;
		}
		{
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 int  f = 0 ;
			 var  cc = default (Miberia.Pg.Sql.Ast.PgStat) ;
			 var  by = default (Miberia.Pg.Sql.Ast.PgStat) ;
			 // Last resort: StatementWithSemiColon demands an explicit semicolon after the
			 // statement.
			 if (s.MλAlloc(ref c))
			{
				f = c.RootIndex; c.Save();
				{
					 var  r = c.CreateFragment();
					 by = this.StatementWithSemiColon( in r, follow);
				}
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(by)) c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					cc = by;
					goto l3;
				}
			}
			c.Reset(f) ;
			goto l3eof; // else to close a empty alloc
			l3:;
			c.SyncParent () ;
			return cc;
			l3eof:;
		}
		// No alternative matched.
		return null;
	}

	/// <summary>
	/// Parses Statement and then requires the next token to be a semicolon. Unlike Semicolon, a
	/// missing or different token makes the whole rule fail: the cursor is reset to its start and
	/// null is returned. On success the statement p and the semicolon token r go to
	/// CreateLanguageStatement.
	/// </summary>
	private Miberia.Pg.Sql.Ast.PgStat StatementWithSemiColon( in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, Zenletia.Common.Tools.Parser.FollowSet follow)
	{
		{
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 int  f = 0 ;
			 var  p = default (Miberia.AnsiSql.AST.ISqlStatement) ;
			 var  l = default (Miberia.AnsiSql.AST.ISqlStatement) ;
			 var  r = default (Zenletia.Parsers.Coco.Token) ;
			 if (s.MλAlloc(ref c))
			{
				f = c.RootIndex; c.Save();
				{
					 var  t = c.CreateFragment();
					 // Even when Statement ends in a recovery node, the semicolon check below
					 // still applies to it.
					 l = this.Statement( in t, follow);
				}
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l)) c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					p = l;
						// If no token remains after the statement, this block is skipped and the
						// rule fails exactly as it does for a wrong token.
						if (c.MoveNext())
					{
					// A null token counts as a mismatch; MλFailed is called with the offending
					// token before jumping out, and MλMatched is called on a match.
					if (!((c.Value != null) && c.Value.MλMatch( Miberia.AnsiSql.Parser.Tokens._SCOLON, this, default (Zenletia.Matchine.Runtime.Matcher.RObjectType))))
					{ this.MλFailed(c.Value); goto l3eof; }
					this.MλMatched(c.Value);
					r = c.Value;
					goto l4;
					// Landing here leaves r unset and falls through to the reset and the null
					// return.
					l3eof:;
					}
				}
			}
			c.Reset(f) ;
			goto l4eof; // else to close a empty alloc
			l4:;
			c.SyncParent () ;
			// The same factory that Semicolon uses, here always given a real semicolon token.
			return this.CreateLanguageStatement( p, r);
			l4eof:;
		}
		return null;
	}
	/// <summary>
	/// Attaches an optional semicolon to stat, and every path through this code ends in
	/// CreateLanguageStatement. If the next token is a semicolon it is consumed and passed as p. If
	/// the input is exhausted or the token is something else, the node is built with a null token.
	/// </summary>
	private Miberia.Pg.Sql.Ast.PgStat Semicolon( in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, Miberia.AnsiSql.AST.ISqlStatement stat)
	{
		{
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 // Bit 1u of f is set once the input has run out; it is cleared after a token was
			 // read, which sends a mismatch to the restore branch below.
			 uint  f = 0;
			 int  l = 0 ;
			 var  p = default (Zenletia.Parsers.Coco.Token) ;
			 var  r = p;
			 if (s.MλAlloc(ref c)) {
			l = c.RootIndex; c.Save();
			// End of input is not an error here: it jumps straight to building the node with p
			// still null and skips the restore.
			if (!c.MoveNext()) {f |= 1u; goto l1;} f &=  ~ 1u;
			r=p;
			// A non-semicolon token is not consumed. After MλFailed the code falls through to the
			// restore below, so the caller sees that token again.
			if (!((c.Value != null) && c.Value.MλMatch( Miberia.AnsiSql.Parser.Tokens._SCOLON, this, default (Zenletia.Matchine.Runtime.Matcher.RObjectType))))
					{ this.MλFailed(c.Value); }
			else
			{
					this.MλMatched(c.Value);
			p = c.Value;
			goto l1;
			}
			}
			if ( (f & 1u)== 0u)
				{
					// Restore returns the cursor to the mark set by Save, and p takes r, the
					// default token, so the node is built without a semicolon.
					c.Restore();
					f |= 1u;
					p = r;
				}
				else
				{
					c.Rollback();
					c.Reset(l); goto l2eof; 
				}
			l1:;
			c.SyncParent () ;
			// For a statement followed by ';', stat is that statement and p is the ';' token. For
			// the same statement at end of input, or before any other token, p is null.
			return this.CreateLanguageStatement( stat, p);
			l2eof:;
		}
		return null;
	}

	/// <summary>
	/// Ordered list of statement kinds: raise, declare, if, the Statement overload called with
	/// true, compound, while, loop, for, assign, perform, flow interruption, null, case and
	/// foreach. The first one that parses wins, so an earlier rule takes precedence over a later
	/// one on input both accept. When all of them fail, the method tries error recovery before
	/// giving up.
	/// </summary>
	protected virtual Miberia.AnsiSql.AST.ISqlStatement Statement( in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, Zenletia.Common.Tools.Parser.FollowSet follow)
	{
		{
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 int  f = 0 ;
			 var  p = default (Miberia.Pg.Sql.Ast.PgRaiseStat) ;
			 var  l = default (Miberia.Pg.Sql.Ast.PgRaiseStat) ;
			 if (s.MλAlloc(ref c))
			{
				f = c.RootIndex; c.Save();
				{
					 var  r = c.CreateFragment();
					 l = this.RaiseStat( in r);
				}
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l)) c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					p = l;
					goto l1;
				}
			}
			c.Reset(f) ;
			goto l1eof; // else to close a empty alloc
			l1:;
			c.SyncParent () ;
			return p;
			l1eof:;
		}
		{
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 int  f = 0 ;
			 var  u = default (Miberia.AnsiSql.AST.SqlDeclareStatement) ;
			 var  t = default (Miberia.AnsiSql.AST.SqlDeclareStatement) ;
			 if (s.MλAlloc(ref c))
			{
				f = c.RootIndex; c.Save();
				{
					 var  r = c.CreateFragment();
					 // DeclareStatement sits second, so a declaration reaching Statement is taken
					 // here before any of the broader alternatives after it.
					 t = this.DeclareStatement(ref r);
				}
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(t)) c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					u = t;
					goto l2;
				}
			}
			c.Reset(f) ;
			goto l2eof; // else to close a empty alloc
			l2:;
			c.SyncParent () ;
			return u;
			l2eof:;
		}
		{
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 int  f = 0 ;
			 var  @as = default (Miberia.AnsiSql.AST.SqlBaseIf) ;
			 var  w = default (Miberia.AnsiSql.AST.SqlBaseIf) ;
			 if (s.MλAlloc(ref c))
			{
				f = c.RootIndex; c.Save();
				{
					 var  r = c.CreateFragment();
					 w = this.IfStat(ref r);
				}
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(w)) c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					@as = w;
					goto l3;
				}
			}
			c.Reset(f) ;
			goto l3eof; // else to close a empty alloc
			l3:;
			c.SyncParent () ;
			return @as;
			l3eof:;
		}
		{
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 int  f = 0 ;
			 // This alternative gets an ISqlTopLevelStatement from the Statement overload that
			 // takes true. The as-cast at its return yields null when that node does not implement
			 // ISqlStatement, and that null is returned without trying the later alternatives.
			 var  cc = default (Miberia.AnsiSql.AST.ISqlTopLevelStatement) ;
			 var  by = default (Miberia.AnsiSql.AST.ISqlTopLevelStatement) ;
			 if (s.MλAlloc(ref c))
			{
				f = c.RootIndex; c.Save();
				{
					 var  r = c.CreateFragment();
					 by = this.Statement(in r, true);
				}
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(by)) c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					cc = by;
					goto l4;
				}
			}
			c.Reset(f) ;
			goto l4eof; // else to close a empty alloc
			l4:;
			c.SyncParent () ;
			return cc as Miberia.AnsiSql.AST.ISqlStatement;
			l4eof:;
		}
		{
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 int  f = 0 ;
			 var  ch = default (Miberia.AnsiSql.AST.SqlCompoundStat) ;
			 var  cl = default (Miberia.AnsiSql.AST.SqlCompoundStat) ;
			 if (s.MλAlloc(ref c))
			{
				f = c.RootIndex; c.Save();
				{
					 var  r = c.CreateFragment();
					 cl = this.CompoundStat(ref r);
				}
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cl)) c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					ch = cl;
					goto l5;
				}
			}
			c.Reset(f) ;
			goto l5eof; // else to close a empty alloc
			l5:;
			c.SyncParent () ;
			return ch;
			l5eof:;
		}
		{
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 int  f = 0 ;
			 var  cl = default (Miberia.AnsiSql.AST.SqlWhile) ;
			 var  ct = default (Miberia.AnsiSql.AST.SqlWhile) ;
			 if (s.MλAlloc(ref c))
			{
				f = c.RootIndex; c.Save();
				{
					 var  r = c.CreateFragment();
					 cl = this.While(ref r);
				}
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cl)) c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					ct = cl;
					goto l6;
				}
			}
			c.Reset(f) ;
			goto l6eof; // else to close a empty alloc
			l6:;
			c.SyncParent () ;
			return ct;
			l6eof:;
		}
		{
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 int  f = 0 ;
			 var  @do = default (Miberia.AnsiSql.AST.SqlLoop) ;
			 var  df = default (Miberia.AnsiSql.AST.SqlLoop) ;
			 if (s.MλAlloc(ref c))
			{
				f = c.RootIndex; c.Save();
				{
					 var  r = c.CreateFragment();
					 df = this.Loop(ref r);
				}
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(df)) c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					@do = df;
					goto l7;
				}
			}
			c.Reset(f) ;
			goto l7eof; // else to close a empty alloc
			l7:;
			c.SyncParent () ;
			return @do;
			l7eof:;
		}
		{
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 int  f = 0 ;
			 var  el = default (Miberia.AnsiSql.AST.SqlForStatement) ;
			 var  dt = default (Miberia.AnsiSql.AST.SqlForStatement) ;
			 if (s.MλAlloc(ref c))
			{
				f = c.RootIndex; c.Save();
				{
					 var  r = c.CreateFragment();
					 dt = this.ForStat(ref r);
				}
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dt)) c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					el = dt;
					goto l8;
				}
			}
			c.Reset(f) ;
			goto l8eof; // else to close a empty alloc
			l8:;
			c.SyncParent () ;
			return el;
			l8eof:;
		}
		{
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 int  f = 0 ;
			 var  en = default (Miberia.Pg.Sql.Ast.PgAssignStat) ;
			 var  em = default (Miberia.Pg.Sql.Ast.PgAssignStat) ;
			 if (s.MλAlloc(ref c))
			{
				f = c.RootIndex; c.Save();
				{
					 var  r = c.CreateFragment();
					 em = this.AssignStat( in r);
				}
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(em)) c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					en = em;
					goto l9;
				}
			}
			c.Reset(f) ;
			goto l9eof; // else to close a empty alloc
			l9:;
			c.SyncParent () ;
			return en;
			l9eof:;
		}
		{
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 int  f = 0 ;
			 var  ep = default (Miberia.AnsiSql.AST.SqlStat) ;
			 var  eo = default (Miberia.AnsiSql.AST.SqlStat) ;
			 if (s.MλAlloc(ref c))
			{
				f = c.RootIndex; c.Save();
				{
					 var  r = c.CreateFragment();
					 eo = this.PerformQuery( in r);
				}
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(eo)) c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					ep = eo;
					goto l10;
				}
			}
			c.Reset(f) ;
			goto l10eof; // else to close a empty alloc
			l10:;
			c.SyncParent () ;
			return ep;
			l10eof:;
		}
		{
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 int  f = 0 ;
			 var  er = default (Miberia.AnsiSql.AST.SqlFlowInterruptionStatement) ;
			 var  eq = default (Miberia.AnsiSql.AST.SqlFlowInterruptionStatement) ;
			 if (s.MλAlloc(ref c))
			{
				f = c.RootIndex; c.Save();
				{
					 var  r = c.CreateFragment();
					 eq = this.FlowInterruptionStatement(ref r);
				}
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(eq)) c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					er = eq;
					goto l11;
				}
			}
			c.Reset(f) ;
			goto l11eof; // else to close a empty alloc
			l11:;
			c.SyncParent () ;
			return er;
			l11eof:;
		}
		{
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 int  f = 0 ;
			 var  et = default (Miberia.AnsiSql.AST.SqlNullStatement) ;
			 var  es = default (Miberia.AnsiSql.AST.SqlNullStatement) ;
			 if (s.MλAlloc(ref c))
			{
				f = c.RootIndex; c.Save();
				{
					 var  r = c.CreateFragment();
					 es = this.NullStatement(ref r);
				}
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(es)) c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					et = es;
					goto l12;
				}
			}
			c.Reset(f) ;
			goto l12eof; // else to close a empty alloc
			l12:;
			c.SyncParent () ;
			return et;
			l12eof:;
		}
		{
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 int  f = 0 ;
			 var  ev = default (Miberia.AnsiSql.AST.SqlCaseStatement) ;
			 var  eu = default (Miberia.AnsiSql.AST.SqlCaseStatement) ;
			 if (s.MλAlloc(ref c))
			{
				f = c.RootIndex; c.Save();
				{
					 var  r = c.CreateFragment();
					 eu = this.CaseStatement(ref r);
				}
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(eu)) c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					ev = eu;
					goto l13;
				}
			}
			c.Reset(f) ;
			goto l13eof; // else to close a empty alloc
			l13:;
			c.SyncParent () ;
			return ev;
			l13eof:;
		}
		{
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 int  f = 0 ;
			 var  ex = default (Miberia.Pg.Sql.Ast.PgForeach) ;
			 var  ew = default (Miberia.Pg.Sql.Ast.PgForeach) ;
			 if (s.MλAlloc(ref c))
			{
				f = c.RootIndex; c.Save();
				{
					 var  r = c.CreateFragment();
					 // ForeachLoop is the last concrete alternative; once it fails, only recovery
					 // is left.
					 ew = this.ForeachLoop( in r);
				}
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ew)) c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					ex = ew;
					goto l14;
				}
			}
			c.Reset(f) ;
			goto l14eof; // else to close a empty alloc
			l14:;
			c.SyncParent () ;
			return ex;
			l14eof:;
		}
		 // Recovery is run on the whole fragment s with the StatementStart set, the caller's
		 // follow set, StandardNesting and the label "STATEMENT".
		 // SqlStatementWithTermination.Factory supplies the node it builds.
		 Miberia.AnsiSql.AST.SqlStatementWithTermination rerr0;
		rerr0 = base.TryRecover( in s, new Zenletia.Common.Tools.Parser.RecoverySetup(64, "STATEMENT", Miberia.Pg.Sql.Parser.PgParser.StatementStart, follow, Miberia.AnsiSql.Parser.SqlParser.StandardNesting, false), Miberia.AnsiSql.AST.SqlStatementWithTermination.Factory);
		// A non-failed recovery node is returned as the statement, so callers such as
		// LanguageStatement treat recovered input as a match; otherwise the method returns null.
		if ((!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(rerr0)))
		{
			{
				 Miberia.AnsiSql.AST.SqlStatementWithTermination rerr1 = rerr0;
				return rerr1 ;
			}
		}
		return null;
	}






	/// <summary>
	/// Offers only DeclareStatement, which lets LanguageStatementWithSemicolon accept a declaration
	/// whose semicolon is optional; any other input yields null.
	/// </summary>
	protected virtual Miberia.AnsiSql.AST.SqlStat StatementWithoutRequiredSemicolon( in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, Zenletia.Common.Tools.Parser.FollowSet follow)
	{
		{
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 int  f = 0 ;
			 var  p = default (Miberia.AnsiSql.AST.SqlDeclareStatement) ;
			 var  l = default (Miberia.AnsiSql.AST.SqlDeclareStatement) ;
			 if (s.MλAlloc(ref c))
			{
				f = c.RootIndex; c.Save();
				{
					 var  r = c.CreateFragment();
					 l = this.DeclareStatement(ref r);
				}
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l)) c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					p = l;
					goto l1;
				}
			}
			c.Reset(f) ;
			goto l1eof; // else to close a empty alloc
			l1:;
			c.SyncParent () ;
			return p;
			l1eof:;
		}
		return null;
	}

	/// <summary>
	/// Matches a DECLARE token and then an optional DeclarationItemList. The node comes from
	/// CreateDeclareStatement with the DECLARE token p and the body t, which stays null when no
	/// item list follows. If the first token is missing or is not DECLARE, the cursor is reset to
	/// its root index and null is returned.
	/// </summary>
	protected override Miberia.AnsiSql.AST.SqlDeclareStatement DeclareStatement( in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		{
			 Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>  c = new  Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> () ;
			 uint  f = 0;
			 int  l = 0 ;
			 var  p = default (Zenletia.Parsers.Coco.Token) ;
			 var  r = default (Miberia.AnsiSql.AST.SqlDeclareStatementBody) ;
			 var  t = default (Miberia.AnsiSql.AST.SqlDeclareStatementBody) ;
			 var  u = t;
			 if (s.MλAlloc(ref c)) {
			// Running out of input before DECLARE fails the rule at once, without calling
			// MλFailed.
			l = c.RootIndex; if (!c.MoveNext()) {goto l1eof;}
			if (!((c.Value != null) && c.Value.MλMatch( Miberia.AnsiSql.Parser.Tokens._DECLARE, this, default (Zenletia.Matchine.Runtime.Matcher.RObjectType))))
					{ this.MλFailed(c.Value); goto l1eof; }
					this.MλMatched(c.Value);
			p = c.Value;
			// This first Save marks the position just after DECLARE, and clearing bit 1u of f
			// allows one restore to that mark if the item list fails.
			c.Save(); f &=  ~ 1u;
			u=t;
				// A second save point wraps only the DeclarationItemList call, so a failed list is
				// rolled back on its own.
				c.Save();
				{
					 var  @as = c.CreateFragment();
					 r = this.DeclarationItemList(ref @as);
				}
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(r)) c.Rollback();
				else
				{
					c.Sync();
					c.Commit();
					t = r;
					goto l2;
				}
			}
			// With bit 1u clear, a missing list is accepted: Restore rewinds to just after
			// DECLARE, t is reset to the default held in u, and the statement is built without a
			// body.
			if ( (f & 1u)== 0u)
				{
					f |= 1u;
					c.Restore();
					t=u;
					goto l2;
				}
				else
				{
					c.Rollback();
				}
			// Reached on a missing or wrong first token; Reset to the root index undoes this
			// attempt before null is returned.
			l1eof:;
			c.Reset(l); goto l3eof; 
			l2:;
			c.SyncParent () ;
			// For DECLARE followed by a valid item list, p is the DECLARE token and t the parsed
			// body; for a bare DECLARE, t is null.
			return this.CreateDeclareStatement( p, t);
			l3eof:;
		}
		return null;
	}
	}
}
