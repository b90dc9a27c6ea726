/*
 * Recursive-descent rules of the DB2 SQL parser for a table function call, a parenthesised typed
 * column list and several index and tablespace options: CLOSE, COPY, GBPCACHE, FREEPAGE, optional
 * NOT PARTITIONED, IN tablespace and SPECIFICATION ONLY. Each rule allocates a cursor over its
 * fragment, matches tokens in order and hands the matched tokens and sub-results to a Create
 * factory. On failure it resets the cursor to the root index recorded at entry and returns null,
 * so a failed rule consumes nothing. Sub-rules such as Name, Expression and TypedColumn run on a
 * fragment created from the cursor. Each Save before an attempt is paired with Rollback on failure
 * or Sync and Commit on success, and in the rules that have a second alternative, bit 0 of l marks
 * that it was already tried.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using A = Miberia.DB2.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime.Collections;
using M=Zenletia.Matchine.Runtime.MatcherOps;
using F=Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;

namespace Miberia.DB2.Sql.Parser
{
public partial class Db2Parser : SqlParser {
  partial void InitStat2();
  partial void InitProcessing2();
 	protected virtual A.Db2TableFunctionExpr TableFunctionExpr(in Fragment<Token> s) {
 		var c=default(CursorForFragment<Token>);
 		var l=0u;
 		var p=0;
 		var r=null as SqlName;
 		var t=null as SqlName;
 		var w=null as Token;
 		var @as=null as SqlExpr;
 		var by=null as IList<SqlExpr>;
 		var cd=null as IList<Token>;
 		var ch=null as SqlExpr;
 		var @do=null as Token;
 		var @__en__=null as u<int,int>;
 		var @__fd__=0;
 		if(!(s.MλAlloc(ref c))) goto @__fail2__;
 		p=c.c.RootIndex;
 		c.c.Save();
 		if(F.MλIsFail(r=Name(c.c.CreateFragment()))) {
 			c.c.Rollback();
 			goto @__fail__;
 		}
 		c.c.Sync();
 		c.c.Commit();
 		t=r;
 		if(!(c.c.MoveNext())) goto @__fail__;
 		if((c.c.Value?.MλMatch<RObjectType>(Tokens.@_LPAR,this,default))!=true) {
 			MλFailed(c.c.Value);
 			goto @__fail__;
 		}
 		MλMatched(c.c.Value);
 		w=c.c.Value;
 		c.c.Save();
 		// Clearing bit 0 arms the single retry at @__fail2__, which tries the closing parenthesis
 		// with no arguments.
 		l&=4294967294u;
 		// This is the argument count before the first argument. Because by is still null here the
 		// value is 0, and the retry truncates by back to it.
 		@__fd__=(by==null)? 0 :by.Count;
 		c.c.Save();
 		if(F.MλIsFail(@as=Expression(c.c.CreateFragment()))) {
 			c.c.Rollback();
 			goto @__fail2__;
 		}
 		c.c.Sync();
 		c.c.Commit();
 		M.AddBinding(ref by,@as);
 		while(true) {
 			c.c.Save();
 			if(!(c.c.MoveNext())) goto @__end0__;
 			// Both list lengths are snapshotted before this comma, so a comma with no valid
 			// expression after it can be removed again.
 			@__en__=new u<int,int>(by==null? 0 :by.Count, cd==null? 0 :cd.Count);
 			if((c.c.Value?.MλMatch<RObjectType>(Tokens.@_COMMA,this,default))!=true) {
 				MλFailed(c.c.Value);
 				break;
 			}
 			MλMatched(c.c.Value);
 			M.AddBinding(ref cd,c.c.Value);
 			c.c.Save();
 			// If the expression fails, Rollback undoes the Save just above. The break then leaves
 			// the loop-head Save to the Rollback after the loop, which rewinds the cursor to
 			// before the unmatched comma.
 			if(F.MλIsFail(ch=Expression(c.c.CreateFragment()))) {
 				c.c.Rollback();
 				break;
 			}
 			c.c.Sync();
 			c.c.Commit();
 			M.AddBinding(ref by,ch);
 			// This second Commit pairs with the Save at the top of this iteration.
 			c.c.Commit();
 		}
 		// These lines run only after a break and trim both lists to the snapshot taken before the
 		// failed comma or expression. When input ends, the goto skips them, since nothing was
 		// added in that iteration.
 		M.SetLength(by,@__en__.expr);
 		M.SetLength(cd,@__en__.c);
 		@__end0__:
 		c.c.Rollback();
 		@__opt0__:
 		if(c.c.MoveNext()) {
 			if((c.c.Value?.MλMatch<RObjectType>(Tokens.@_RPAR,this,default))!=true) {
 				MλFailed(c.c.Value);
 			} else {
 				MλMatched(c.c.Value);
 				@do=c.c.Value;
 				goto @__ok__;
 			}
 		}
@__fail2__:
 		if((l&1u)==0u) {
 			l|=1u;
 			c.c.Restore();
 			M.SetLength(by,@__fd__);
 			goto @__opt0__;
 		}
 		c.c.Rollback();
@__fail__:
 		c.c.Reset(p);
 		goto @__fail00__;
 		@__ok__:
 		c.c.SyncParent();
 		return CreateTableFunctionExpr(t,w,by,cd,@do);
 		@__fail00__:
 		return null;
 	}
 	/// <summary>
 	/// Parses ( column, column, ... ) with at least one TypedColumn: t holds the columns, by the
 	/// commas and cd the closing parenthesis. Unlike TableFunctionExpr there is no empty-list
 	/// retry, so () fails.
 	/// </summary>
 	protected virtual A.Db2ColumnList ColumnList(in Fragment<Token> s) {
 		var c=default(CursorForFragment<Token>);
 		var l=0;
 		var p=null as Token;
 		var r=null as A.Db2Column;
 		var t=null as IList<A.Db2Column>;
 		var w=null as Token;
 		var @as=null as A.Db2Column;
 		var by=null as IList<Token>;
 		var cd=null as Token;
 		var @__ch__=null as v<int,int,Token>;
 		if(!(s.MλAlloc(ref c))) goto @__fail__;
 		l=c.c.RootIndex;
 		if(!(c.c.MoveNext())) goto @__fail__;
 		if((c.c.Value?.MλMatch<RObjectType>(Tokens.@_LPAR,this,default))!=true) {
 			MλFailed(c.c.Value);
 			goto @__fail__;
 		}
 		MλMatched(c.c.Value);
 		p=c.c.Value;
 		c.c.Save();
 		if(F.MλIsFail(r=TypedColumn(c.c.CreateFragment()))) {
 			c.c.Rollback();
 			goto @__fail__;
 		}
 		c.c.Sync();
 		c.c.Commit();
 		M.AddBinding(ref t,r);
 		while(true) {
 			c.c.Save();
 			if(!(c.c.MoveNext())) goto @__end0__;
 			// Snapshots the comma count, the column count and the last accepted comma. These are
 			// restored after the loop when a comma, or the column after it, does not match.
 			@__ch__=new v<int,int,Token>(by==null? 0 :by.Count, t==null? 0 :t.Count,w);
 			if((c.c.Value?.MλMatch<RObjectType>(Tokens.@_COMMA,this,default))!=true) {
 				MλFailed(c.c.Value);
 				break;
 			}
 			MλMatched(c.c.Value);
 			w=c.c.Value;
 			c.c.Save();
 			if(F.MλIsFail(@as=TypedColumn(c.c.CreateFragment()))) {
 				c.c.Rollback();
 				break;
 			}
 			c.c.Sync();
 			c.c.Commit();
 			M.AddBinding(ref t,@as);
 			if(F.MλIsFail(w))break;
 			M.AddBinding(ref by,w);
 			c.c.Commit();
 		}
 		M.SetLength(by,@__ch__.commas);
 		M.SetLength(t,@__ch__.typedCols);
 		// w goes back to the comma held before the failed iteration. It is not passed to
 		// CreateColumList.
 		w=@__ch__.comma;
 		@__end0__:
 		c.c.Rollback();
 		// After the loop's Rollback the next token must be ), so a trailing comma such as (a INT,)
 		// makes the whole rule fail.
 		if(c.c.MoveNext()) {
 			if((c.c.Value?.MλMatch<RObjectType>(Tokens.@_RPAR,this,default))!=true) {
 				MλFailed(c.c.Value);
 			} else {
 				MλMatched(c.c.Value);
 				cd=c.c.Value;
 				goto @__ok__;
 			}
 		}
@__fail__:
 		c.c.Reset(l);
 		goto @__fail00__;
 		@__ok__:
 		c.c.SyncParent();
 		return CreateColumList(p,t,by,cd);
 		@__fail00__:
 		return null;
 	}
 	/// <summary>
 	/// Parses CLOSE followed by YES or NO and passes both tokens to CreateCloseYesNo.
 	/// </summary>
 	protected virtual A.Db2CloseYesNo CloseYesNo(in Fragment<Token> s) {
 		var c=default(CursorForFragment<Token>);
 		var l=0u;
 		var p=0;
 		var r=null as Token;
 		var t=null as Token;
 		if(!(s.MλAlloc(ref c))) goto @__fail__;
 		p=c.c.RootIndex;
 		if(!(c.c.MoveNext())) goto @__fail2__;
 		if((c.c.Value?.MλMatch<RObjectType>(Tokens.@_CLOSE,this,default))!=true) {
 			MλFailed(c.c.Value);
 			goto @__fail2__;
 		}
 		MλMatched(c.c.Value);
 		r=c.c.Value;
 		if(!(c.c.MoveNext())) goto @__fail2__;
 		c.c.Save();
 		l&=4294967294u;
 		// YES and NO are tested against the same token. On a YES mismatch, @__fail15__ sets bit 0
 		// and tests NO without advancing, and @__ok15__ stores whichever keyword matched.
 		if((c.c.Value?.MλMatch<RObjectType>(Tokens.@_YES,this,default))!=true) {
 			MλFailed(c.c.Value);
 			goto @__fail15__;
 		}
 		MλMatched(c.c.Value);
 		@__ok15__:
 		t=c.c.Value;
 		goto @__ok__;
 		@__fail15__:
 		if((l&1u)==0u) {
 			l|=1u;
 			if((c.c.Value?.MλMatch<RObjectType>(Tokens.@_NO,this,default))==true) {
 				MλMatched(c.c.Value);
 				goto @__ok15__;
 			}
 			MλFailed(c.c.Value);
 		}
 		// Neither keyword matched, so the Save is dropped and the cursor is reset to the entry
 		// position.
 		c.c.Rollback();
@__fail2__:
 		c.c.Reset(p);
 		goto @__fail00__;
 		@__fail__:
 		c.c.Restore();
 		goto @__fail15__;
 		@__ok__:
 		c.c.SyncParent();
 		return CreateCloseYesNo(r,t);
 		@__fail00__:
 		return null;
 	}
 	/// <summary>
 	/// Same shape as CloseYesNo with the COPY_ token: the keyword, then YES or NO tested on one
 	/// token.
 	/// </summary>
 	protected virtual A.Db2CopyYesNo CopyYesNo(in Fragment<Token> s) {
 		var c=default(CursorForFragment<Token>);
 		var l=0u;
 		var p=0;
 		var r=null as Token;
 		var t=null as Token;
 		if(!(s.MλAlloc(ref c))) goto @__fail__;
 		p=c.c.RootIndex;
 		if(!(c.c.MoveNext())) goto @__fail2__;
 		if((c.c.Value?.MλMatch<RObjectType>(Tokens.@_COPY_,this,default))!=true) {
 			MλFailed(c.c.Value);
 			goto @__fail2__;
 		}
 		MλMatched(c.c.Value);
 		r=c.c.Value;
 		if(!(c.c.MoveNext())) goto @__fail2__;
 		c.c.Save();
 		l&=4294967294u;
 		if((c.c.Value?.MλMatch<RObjectType>(Tokens.@_YES,this,default))!=true) {
 			MλFailed(c.c.Value);
 			goto @__fail15__;
 		}
 		MλMatched(c.c.Value);
 		@__ok15__:
 		t=c.c.Value;
 		goto @__ok__;
 		@__fail15__:
 		if((l&1u)==0u) {
 			l|=1u;
 			if((c.c.Value?.MλMatch<RObjectType>(Tokens.@_NO,this,default))==true) {
 				MλMatched(c.c.Value);
 				goto @__ok15__;
 			}
 			MλFailed(c.c.Value);
 		}
 		c.c.Rollback();
@__fail2__:
 		c.c.Reset(p);
 		goto @__fail00__;
 		@__fail__:
 		c.c.Restore();
 		goto @__fail15__;
 		@__ok__:
 		c.c.SyncParent();
 		return CreateCopyYesNo(r,t);
 		@__fail00__:
 		return null;
 	}
 	/// <summary>
 	/// Same shape as CloseYesNo: GBPCACHE, then ALL, with CHANGED tried on the same token only
 	/// after ALL fails.
 	/// </summary>
 	protected virtual A.Db2Gbpcache Gbpcache(in Fragment<Token> s) {
 		var c=default(CursorForFragment<Token>);
 		var l=0u;
 		var p=0;
 		var r=null as Token;
 		var t=null as Token;
 		if(!(s.MλAlloc(ref c))) goto @__fail__;
 		p=c.c.RootIndex;
 		if(!(c.c.MoveNext())) goto @__fail2__;
 		if((c.c.Value?.MλMatch<RObjectType>(Tokens.@_GBPCACHE,this,default))!=true) {
 			MλFailed(c.c.Value);
 			goto @__fail2__;
 		}
 		MλMatched(c.c.Value);
 		r=c.c.Value;
 		if(!(c.c.MoveNext())) goto @__fail2__;
 		c.c.Save();
 		l&=4294967294u;
 		if((c.c.Value?.MλMatch<RObjectType>(Tokens.@_ALL,this,default))!=true) {
 			MλFailed(c.c.Value);
 			goto @__fail15__;
 		}
 		MλMatched(c.c.Value);
 		@__ok15__:
 		t=c.c.Value;
 		goto @__ok__;
 		@__fail15__:
 		if((l&1u)==0u) {
 			l|=1u;
 			if((c.c.Value?.MλMatch<RObjectType>(Tokens.@_CHANGED,this,default))==true) {
 				MλMatched(c.c.Value);
 				goto @__ok15__;
 			}
 			MλFailed(c.c.Value);
 		}
 		c.c.Rollback();
@__fail2__:
 		c.c.Reset(p);
 		goto @__fail00__;
 		@__fail__:
 		c.c.Restore();
 		goto @__fail15__;
 		@__ok__:
 		c.c.SyncParent();
 		return CreateGbpcache(r,t);
 		@__fail00__:
 		return null;
 	}
 	/// <summary>
 	/// Parses FREEPAGE followed by a literal expression. If the literal fails, the Save is rolled
 	/// back and the cursor reset, so the keyword is not consumed either.
 	/// </summary>
 	protected virtual A.Db2FreePage FreePage(in Fragment<Token> s) {
 		var c=default(CursorForFragment<Token>);
 		var l=0;
 		var p=null as Token;
 		var r=null as SqlExpr;
 		var t=null as SqlExpr;
 		if(!(s.MλAlloc(ref c))) goto @__fail__;
 		l=c.c.RootIndex;
 		if(!(c.c.MoveNext())) goto @__fail__;
 		if((c.c.Value?.MλMatch<RObjectType>(Tokens.@_FREEPAGE,this,default))!=true) {
 			MλFailed(c.c.Value);
 			goto @__fail__;
 		}
 		MλMatched(c.c.Value);
 		p=c.c.Value;
 		c.c.Save();
 		// Unlike the other sub-rule calls, the failure branch leaves the Rollback to @__fail2__.
 		if(F.MλIsFail(r=LiteralExpression(c.c.CreateFragment()))) {
 			goto @__fail2__;
 		}
 		c.c.Sync();
 		c.c.Commit();
 		t=r;
 		goto @__ok__;
 		@__fail2__:
 		c.c.Rollback();
 		@__fail__:
 		c.c.Reset(l);
 		goto @__fail00__;
 		@__ok__:
 		c.c.SyncParent();
 		return CreateFreePage(p,t);
 		@__fail00__:
 		return null;
 	}
 	protected virtual A.Db2Partitioned Partitioned(in Fragment<Token> s) {
 		var c=default(CursorForFragment<Token>);
 		var l=0u;
 		var p=0;
 		var r=null as Token;
 		var t=null as Token;
 		// w keeps r's prior value, null, so the retry can clear a NOT token already stored in r.
 		var w=r;
 		if(!(s.MλAlloc(ref c))) goto @__fail2__;
 		p=c.c.RootIndex;
 		c.c.Save();
 		// With no token at all, the NOT step is skipped with bit 0 set. The PARTITIONED read then
 		// fails and no retry follows.
 		if(!(c.c.MoveNext())) {
 			l|=1u;
 			goto @__first0__;
 		}
 		l&=4294967294u;
 		w=r;
 		if((c.c.Value?.MλMatch<RObjectType>(Tokens.@_NOT,this,default))!=true) {
 			MλFailed(c.c.Value);
 			goto @__fail2__;
 		}
 		MλMatched(c.c.Value);
 		r=c.c.Value;
 		@__first0__:
 		if(c.c.MoveNext()) {
 			if((c.c.Value?.MλMatch<RObjectType>(Tokens.@_PARTITIONED,this,default))!=true) {
 				MλFailed(c.c.Value);
 			} else {
 				MλMatched(c.c.Value);
 				t=c.c.Value;
 				goto @__ok__;
 			}
 		}
 		@__fail2__:
 		if((l&1u)==0u) {
 			c.c.Restore();
 			l|=1u;
 			r=w;
 			goto @__first0__;
 		}
 		c.c.Rollback();
 		c.c.Reset(p);
 		goto @__fail00__;
 		@__ok__:
 		c.c.SyncParent();
 		return CreatePartitioned(r,t);
 		@__fail00__:
 		return null;
 	}
 	/// <summary>
 	/// Parses IN followed by a name and returns the IN token with the name. A missing or invalid
 	/// name rolls back, resets and fails the rule.
 	/// </summary>
 	protected virtual A.Db2InTablespace InTablespace(in Fragment<Token> s) {
 		var c=default(CursorForFragment<Token>);
 		var l=0;
 		var p=null as Token;
 		var r=null as SqlName;
 		var t=null as SqlName;
 		if(!(s.MλAlloc(ref c))) goto @__fail__;
 		l=c.c.RootIndex;
 		if(!(c.c.MoveNext())) goto @__fail__;
 		if((c.c.Value?.MλMatch<RObjectType>(Tokens.@_IN,this,default))!=true) {
 			MλFailed(c.c.Value);
 			goto @__fail__;
 		}
 		MλMatched(c.c.Value);
 		p=c.c.Value;
 		c.c.Save();
 		if(F.MλIsFail(r=Name(c.c.CreateFragment()))) {
 			goto @__fail2__;
 		}
 		c.c.Sync();
 		c.c.Commit();
 		t=r;
 		goto @__ok__;
 		@__fail2__:
 		c.c.Rollback();
 		@__fail__:
 		c.c.Reset(l);
 		goto @__fail00__;
 		@__ok__:
 		c.c.SyncParent();
 		return CreateInTablespace(p,t);
 		@__fail00__:
 		return null;
 	}
 	/// <summary>
 	/// Matches the keywords SPECIFICATION and ONLY in sequence with no alternatives. A mismatch on
 	/// either resets the cursor and returns null.
 	/// </summary>
 	protected virtual A.Db2SpecificationOnly SpecificationOnly(in Fragment<Token> s) {
 		var c=default(CursorForFragment<Token>);
 		var l=0;
 		var p=null as Token;
 		var r=null as Token;
 		if(!(s.MλAlloc(ref c))) goto @__fail2__;
 		l=c.c.RootIndex;
 		if(!(c.c.MoveNext())) goto @__fail2__;
 		if((c.c.Value?.MλMatch<RObjectType>(Tokens.@_SPECIFICATION,this,default))!=true) {
 			MλFailed(c.c.Value);
 			goto @__fail2__;
 		}
 		MλMatched(c.c.Value);
 		p=c.c.Value;
 		if(!(c.c.MoveNext())) goto @__fail2__;
 		if((c.c.Value?.MλMatch<RObjectType>(Tokens.@_ONLY,this,default))!=true) {
 			MλFailed(c.c.Value);
 			goto @__fail2__;
 		}
 		MλMatched(c.c.Value);
 		r=c.c.Value;
 		goto @__ok__;
 		@__fail2__:
 		c.c.Reset(l);
 		goto @__fail00__;
 		@__ok__:
 		c.c.SyncParent();
 		return CreateSpecificationOnly(p,r);
 		@__fail00__:
 		return null;
 	}
}}
