/*
 * Parses small pieces of copy and unload option syntax for RSParser, each rule taking a token
 * fragment and returning an AST node or null. Every rule allocates a cursor over its fragment,
 * remembers the root index, and tries its alternatives in order. On success it calls SyncParent
 * and builds the node through a Create factory. On failure it rolls back and resets to the
 * remembered index before returning null. Accept reports each single-token test as matched or
 * failed, UnloadQueryLiteral falls back on UnloadOptionLiteral, and CopyOption nests IamRole,
 * CopyFormat and a name-value form.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using Miberia.RS.Sql.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using PgTokens = Miberia.Pg.Sql.Parser.Tokens;
namespace Miberia.RS.Sql.Parser
{
	public partial class RSParser : PgParser
	{
		/// <summary>
		/// Every single-token test goes through here, so each tried alternative is reported, not
		/// just the winning one. The flag is passed back unchanged so the call can sit inside a
		/// condition.
		/// </summary>
		private bool Accept(Token token, bool matched)
		{
			if(matched)
				this.MλMatched(token);
			else
				this.MλFailed(token);
			return matched;
		}
		/// <summary>
		/// Tries an IAM role clause, then a copy format, then a name with optional AS and optional
		/// literal. The first two alternatives return as soon as they match.
		/// </summary>
		protected virtual IRSCopyOption CopyOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> c=default(CursorForFragment<Token>);
			// Holds the root index at allocation. Reset(p) rewinds to it between alternatives, so
			// each alternative starts at the same token.
			var p = 0;
			Fragment<Token> fragment;
			if(s.MλAlloc(ref c))
			{
				p=c.c.RootIndex;
				c.c.Save();
				fragment=c.c.CreateFragment();
				RSIamRoleClause t=this.IamRole(in fragment);
				if(MatcherOps.MλIsFail(t))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return t;
				}
			}
			c.c.Reset(p);
			if(s.MλAlloc(ref c))
			{
				p=c.c.RootIndex;
				c.c.Save();
				fragment=c.c.CreateFragment();
				RSCopyFormat at=this.CopyFormat(in fragment);
				if(MatcherOps.MλIsFail(at))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return at;
				}
			}
			c.c.Reset(p);
			// ct, cu and cw stay null for any part that is absent, and CreateCopyOption receives
			// them as they are.
			SqlName ct=null;
			Token cu=null;
			SqlLiteral cw=null;
			if(s.MλAlloc(ref c))
			{
				p=c.c.RootIndex;
				c.c.Save();
				fragment=c.c.CreateFragment();
				SqlName ch=this.CopyOptionName(in fragment);
				if(MatcherOps.MλIsFail(ch))
				{
					c.c.Rollback();
					c.c.Reset(p);
					// Without a name no option is built, so the cursor is rewound and null is
					// returned.
					return null;
				}
				c.c.Sync();
				c.c.Commit();
				ct=ch;
				c.c.Save();
				// AS is optional. The Save before advancing lets Restore give back a token that is
				// not AS, so the literal rule can read it.
				if(c.c.MoveNext())
				{
					if(Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._AS,this,default(RObjectType))))
						cu=c.c.Value;
					else
						c.c.Restore();
				}
				// Two saves are taken here. On a missing literal, Rollback and then Restore undo
				// them, so the cursor goes back to where it stood after the name or AS.
				c.c.Save();
				c.c.Save();
				fragment=c.c.CreateFragment();
				SqlLiteral cv=this.CopyOptionLiteral(in fragment);
				if(MatcherOps.MλIsFail(cv))
				{
					c.c.Rollback();
					c.c.Restore();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					cw=cv;
				}
			}
			else
			{
				c.c.Restore();
			}
			c.c.SyncParent();
			return CreateCopyOption(ct,cu,cw);
		}
		/// <summary>
		/// Reads exactly one token and accepts it if it is any of eighteen keywords drawn from the
		/// RS, Pg and ANSI token sets.
		/// </summary>
		protected virtual RSUnloadOptionKeyword UnloadOptionKeyword(in Fragment<Token> s)
		{
			CursorForFragment<Token> c=default(CursorForFragment<Token>);
			var p = 0;
			bool first;
			if(s.MλAlloc(ref c))
			{
				p=c.c.RootIndex;
				// An empty fragment yields null with nothing consumed.
				if(!c.c.MoveNext())
				{
					c.c.Reset(p);
					return null;
				}
				c.c.Save();
				first=Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(Tokens._ADDQUOTES,this,default(RObjectType)));
			}
			else
			{
				c.c.Restore();
				first=false;
			}
			// The OR chain stops at the first match, but the tests before it still report
			// failures. For a GZIP token, the nine keywords ahead of it are reported failed and
			// then GZIP is reported matched.
			if(first
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(Tokens._ALLOWOVERWRITE,this,default(RObjectType)))
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(Tokens._BZIP2,this,default(RObjectType)))
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(Tokens._CLEANPATH,this,default(RObjectType)))
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(PgTokens._DELIMITER,this,default(RObjectType)))
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(PgTokens._ENCRYPTED,this,default(RObjectType)))
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._ESCAPE,this,default(RObjectType)))
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(PgTokens._EXTENSION,this,default(RObjectType)))
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(Tokens._FIXEDWIDTH,this,default(RObjectType)))
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(PgTokens._GZIP,this,default(RObjectType)))
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(PgTokens._HEADER,this,default(RObjectType)))
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._MANIFEST,this,default(RObjectType)))
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(Tokens._MAXFILESIZE,this,default(RObjectType)))
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._NULL,this,default(RObjectType)))
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._PARALLEL,this,default(RObjectType)))
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(Tokens._REGION,this,default(RObjectType)))
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(Tokens._ROWGROUPSIZE,this,default(RObjectType)))
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(Tokens._ZSTD,this,default(RObjectType))))
			{
				// Value is still the token read by MoveNext, and it becomes the source of the
				// returned node.
				Token t=c.c.Value;
				c.c.SyncParent();
				return CreateUnloadOptionKeyword(t);
			}
			// When no keyword matched, the save is dropped and the cursor rewound, so the token
			// read by MoveNext is not consumed.
			c.c.Rollback();
			c.c.Reset(p);
			return null;
		}
		/// <summary>
		/// Follows the same one-token pattern as UnloadOptionKeyword, limited to ON, OFF, TRUE and
		/// FALSE.
		/// </summary>
		protected virtual RSOnOffOrTrueFalseKeyword OnOffOrTrueFalseKeyword(in Fragment<Token> s)
		{
			CursorForFragment<Token> c=default(CursorForFragment<Token>);
			var p = 0;
			bool first;
			if(s.MλAlloc(ref c))
			{
				p=c.c.RootIndex;
				if(!c.c.MoveNext())
				{
					c.c.Reset(p);
					return null;
				}
				c.c.Save();
				first=Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._ON,this,default(RObjectType)));
			}
			else
			{
				c.c.Restore();
				first=false;
			}
			if(first
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._OFF,this,default(RObjectType)))
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._TRUE,this,default(RObjectType)))
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._FALSE,this,default(RObjectType))))
			{
				Token t=c.c.Value;
				c.c.SyncParent();
				return CreateOnOffOrTrueFalseKeyword(t);
			}
			c.c.Rollback();
			c.c.Reset(p);
			return null;
		}
		/// <summary>
		/// Reads a one-token size unit (GB, KB, MB or TB), built by CreateDataUnit.
		/// </summary>
		protected virtual RSDataUnitKeyword DataUnitKeyword(in Fragment<Token> s)
		{
			CursorForFragment<Token> c=default(CursorForFragment<Token>);
			var p = 0;
			bool first;
			if(s.MλAlloc(ref c))
			{
				p=c.c.RootIndex;
				if(!c.c.MoveNext())
				{
					c.c.Reset(p);
					return null;
				}
				c.c.Save();
				first=Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(Tokens._GB,this,default(RObjectType)));
			}
			else
			{
				c.c.Restore();
				first=false;
			}
			if(first
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(Tokens._KB,this,default(RObjectType)))
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(Tokens._MB,this,default(RObjectType)))
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(Tokens._TB,this,default(RObjectType))))
			{
				Token t=c.c.Value;
				c.c.SyncParent();
				return CreateDataUnit(t);
			}
			c.c.Rollback();
			c.c.Reset(p);
			return null;
		}
		/// <summary>
		/// Reads a one-token literal (an integer, real or string constant) and turns it into a node
		/// with CreateLiteral.
		/// </summary>
		protected virtual SqlLiteral UnloadOptionLiteral(in Fragment<Token> s)
		{
			CursorForFragment<Token> c=default(CursorForFragment<Token>);
			var p = 0;
			bool first;
			if(s.MλAlloc(ref c))
			{
				p=c.c.RootIndex;
				if(!c.c.MoveNext())
				{
					c.c.Reset(p);
					return null;
				}
				c.c.Save();
				first=Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._INTCON,this,default(RObjectType)));
			}
			else
			{
				c.c.Restore();
				first=false;
			}
			if(first
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._REALCON,this,default(RObjectType)))
				|| Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._STRINGCON,this,default(RObjectType))))
			{
				Token t=c.c.Value;
				c.c.SyncParent();
				return this.CreateLiteral(t);
			}
			c.c.Rollback();
			c.c.Reset(p);
			return null;
		}
		/// <summary>
		/// Prefers a dollar-quoted string, built by CreateUnloadQueryDollarLiteral, and otherwise
		/// falls back on any UnloadOptionLiteral.
		/// </summary>
		protected virtual SqlLiteral UnloadQueryLiteral(in Fragment<Token> s)
		{
			CursorForFragment<Token> c=default(CursorForFragment<Token>);
			var p = 0;
			if(s.MλAlloc(ref c))
			{
				p=c.c.RootIndex;
				if(c.c.MoveNext())
				{
					if(Accept(c.c.Value, c.c.Value!=null && c.c.Value.MλMatch<RObjectType>(PgTokens._DOLLARSTRING,this,default(RObjectType))))
					{
						Token t=c.c.Value;
						c.c.SyncParent();
						return CreateUnloadQueryDollarLiteral(t);
					}
				}
			}
			// The dollar-string attempt takes no Save, so this Reset to the root index is what
			// gives back a non-matching token before the fallback.
			c.c.Reset(p);
			if(s.MλAlloc(ref c))
			{
				p=c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment=c.c.CreateFragment();
				// The fallback runs in a child fragment. A failure there is rolled back, and the
				// method rewinds and returns null.
				SqlLiteral x=this.UnloadOptionLiteral(in fragment);
				if(MatcherOps.MλIsFail(x))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return x;
				}
			}
			c.c.Reset(p);
			return null;
		}
	}
}
