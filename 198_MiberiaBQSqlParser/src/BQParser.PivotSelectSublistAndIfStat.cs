/*
 * Parses several SQL dialect rules for BQParser by backtracking over a token cursor: PIVOT/UNPIVOT
 * clauses, EXCEPT/REPLACE modifiers after a star selector, select-list items, aliases that refuse
 * PIVOT, and IF … END IF statements. Each rule allocates a cursor from its fragment and advances
 * it with MoveNext. Each sub-rule gets a child fragment from CreateFragment after a Save; the
 * cursor is rolled back if the sub-rule fails, or synced and committed if it succeeds. Optional
 * parts and alternatives are tracked by bits in a local uint l: the first time a failure label is
 * reached, the bit is set, the cursor restored and the rule retried without that part; the second
 * time, the failure propagates. A successful rule calls SyncParent and returns a node from a
 * Create* factory; most failing rules reset to the root index and return null. SelectSublist feeds
 * AsteriskSelector into ExceptReplaceOperator, which uses ExceptReplaceNameExpr, and
 * PivotUnpivotClause calls the AsCorrelationName override below.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime.Matcher;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using static Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.BQ.Sql.Ast;
namespace Miberia.BQ.Sql.Parser{
	public partial class BQParser : SqlParser{
		/*If*/
		protected virtual BQPivotUnpivotClause /*If*/ PivotUnpivotClause(in Fragment<Token> s){
			/*If*/

			/*Decl*/CursorForFragment<Token> c=default;/*!*/
			// Bits of l record which fallbacks were taken: 0b100 for trying UNPIVOT after PIVOT,
			// 0b10 for skipping the IncludeExcludeNulls part, 0b1 for skipping the alias. Each bit
			// is cleared before its choice point, so a failure label retries once and then gives
			// up.
			uint l=0u;/*!*/
			/*Dec*/int t= 0/*!*/;
			/*Dec*/Token x= null/*!*/;
			/*Dec*/SqlIncludeExcludeNulls @as= null/*!*/;
			/*Dec*/SqlIncludeExcludeNulls at= null/*!*/;
			/*Dec*/Token bq= null/*!*/;
			/*Dec*/IList<SqlExpr> br= null/*!*/;
			/*Dec*/IList<Token> bs= null/*!*/;
			/*Dec*/BQPivotingFor bt= null/*!*/;
			/*Dec*/BQPivotingFor bu= null/*!*/;
			/*Dec*/BQPivotingIn bv= null/*!*/;
			/*Dec*/BQPivotingIn bw= null/*!*/;
			/*Dec*/Token bx= null/*!*/;
			/*Dec*/SqlAsCorrelationName by= null/*!*/;
			/*Dec*/SqlAsCorrelationName bz= null/*!*/;
			/*Dec*/SqlAsCorrelationName ca=bz;/*!*/
			/*Dec*/SqlIncludeExcludeNulls cb=at;/*!*/
			if(!s.MλAlloc(out c)){
				goto /*Or*/L2;
			}
			/*Assign*/t = c.c.RootIndex;/*!*/
			if(!c.c.MoveNext()){
				goto /*0rExpr*/L5;
			}
			c.c.Save();/*!*/
			/*Unset*/l &= 0xfffffffb;/*!*/
			// PIVOT is tried first; a mismatch jumps to L4, which tests the same token against
			// UNPIVOT, so x ends up holding whichever keyword matched.
			if(!((c.c.Value != null) ? c.c.Value.MλMatch(Tokens._PIVOT, this) : false)){
				/*Or*/MλFailed(c.c.Value);
				goto /*Or*/L4;
			}
			/*Or*/MλMatched(c.c.Value);
			L0:;
			x = c.c.Value;/*!*/
			c.c.Save();/*!*/
			/*Unset*/l &= 0xfffffffd;/*!*/
			/*+unset*/
			cb = at;/*!*/
			c.c.Save();/*!*/
			// Optional part. On failure, L3 restores the cursor, puts back the earlier value of at
			// from cb and resumes at L1 without it.
			SqlIncludeExcludeNulls @as0 = this.IncludeExcludeNulls(c.c.CreateFragment()) ;
			if(@as0.MλIsFail()){
				c.c.Rollback();
				goto /*3*/L3;
			}
			c.c.Sync();/*!*/
			c.c.Commit();/*!*/
			at = @as0;/*!*/
			L1:;
			if(!c.c.MoveNext()){
				goto /*3*/L3;
			}
			if(!((c.c.Value != null) ? c.c.Value.MλMatch(Tokens._LPAR, this) : false)){
				/*Or*/MλFailed(c.c.Value);
				goto /*3*/L3;
			}
			/*Or*/MλMatched(c.c.Value);
			bq = c.c.Value;/*!*/
			c.c.Save();/*!*/
			// Reads one or more comma-separated expressions into br, with the separator tokens in
			// bs. A failure goes through L6, which rolls back before the L3 fallback.
			if(base.Seq<SqlExpr,BQParser>(this, c.c.CreateFragment(), (p,s2)=>p.ExpressionWithOptionalAsClause(s2,false),Tokens._COMMA,ref br,ref bs,false,1,int.MaxValue).MλIsFail()){
				goto L6;
			}
			c.c.Sync();/*!*/
			c.c.Commit();/*!*/
			c.c.Save();/*!*/
			// The PivotingFor and PivotingIn results must both match before the closing
			// parenthesis. Any failure lands in L3, and once the null-handling skip has been used,
			// L3 abandons the whole clause.
			BQPivotingFor bt0 = this.PivotingFor(c.c.CreateFragment()) ;
			if(bt0.MλIsFail()){
				c.c.Rollback();
				goto /*3*/L3;
			}
			c.c.Sync();/*!*/
			c.c.Commit();/*!*/
			bu = bt0;/*!*/
			c.c.Save();/*!*/
			BQPivotingIn bv0 = this.PivotingIn(c.c.CreateFragment()) ;
			if(bv0.MλIsFail()){
				c.c.Rollback();
				goto /*3*/L3;
			}
			c.c.Sync();/*!*/
			c.c.Commit();/*!*/
			bw = bv0;/*!*/
			if(!c.c.MoveNext()){
				goto /*3*/L3;
			}
			if(!((c.c.Value != null) ? c.c.Value.MλMatch(Tokens._RPAR, this) : false)){
				/*Or*/MλFailed(c.c.Value);
				goto /*3*/L3;
			}
			/*Or*/MλMatched(c.c.Value);
			bx = c.c.Value;/*!*/
			c.c.Save();/*!*/
			/*Unset*/l &= 0xfffffffe;/*!*/
			/*+unset*/
			ca = bz;/*!*/
			c.c.Save();/*!*/
			// Optional alias. On failure control falls into L2, which restores the cursor, resets
			// bz from ca and still builds the clause, with no alias.
			SqlAsCorrelationName by0 = this.AsCorrelationName(c.c.CreateFragment()) ;
			if(by0.MλIsFail()){
				c.c.Rollback();
			} else {
				c.c.Sync();/*!*/
				c.c.Commit();/*!*/
				bz = by0;/*!*/
				goto L7;
			}
			L2:;
			if((l & 0b1) == 0){
				/*Or*/l |= 0b1;
				c.c.Restore();
				bz = ca;/*!*/
				goto /*Or*/L7;
			}
			c.c.Rollback();
			L3:;
			if((l & 0b10) == 0){
				/*Or*/l |= 0b10;
				c.c.Restore();
				at = cb;/*!*/
				goto /*Or*/L1;
			}
			c.c.Rollback();
			c.c.Restore();
			L4:;
			if((l & 0b100) == 0){
				/*Or*/l |= 0b100;
				if(!((c.c.Value != null) ? c.c.Value.MλMatch(Tokens._UNPIVOT, this) : false)){
					/*Or*/MλFailed(c.c.Value);
				} else {
					/*Or*/MλMatched(c.c.Value);
					goto /*Or*/L0;
				}
			}
			c.c.Rollback();
			L5:;
			// Resetting to root index t gives back every token consumed, and null is the failure
			// result.
			c.c.Reset(t);
			/*0rExpr*/goto /*0rExpr*/L8;
			L6:;
			c.c.Rollback();
			goto /*3*/L3;
			L7:;
			c.c.SyncParent();
			// x is the PIVOT or UNPIVOT keyword, bq and bx are the parenthesis tokens, and br and
			// bs are the expression list and its commas. at and bz stay null when their optional
			// parts were skipped.
			return CreatePivotUnpivotClause(x,at,bq,br,bs,bu,bw,bx,bz);
			L8:;
			return null;
		}
		/*If*/
		protected virtual BQExceptReplaceNameExpr /*If*/ ExceptReplaceNameExpr(in Fragment<Token> s){
			/*If*/
		
	/*Decl*/CursorForFragment<Token> c=default;/*!*/
			// Bit 0 marks that REPLACE was already tried, so a second arrival at L1 fails instead
			// of looping.
			uint l=0u;/*!*/
			/*Dec*/int p= 0/*!*/;
			/*Dec*/Token t= null/*!*/;
			if(!s.MλAlloc(out c)){
				goto /*Or*/L3;
			}
			/*Assign*/p = c.c.RootIndex;/*!*/
			if(!c.c.MoveNext()){
				goto /*0rExpr*/L2;
			}
			c.c.Save();/*!*/
			/*Unset*/l &= 0xfffffffe;/*!*/
			// EXCEPT is tried first. On a mismatch, L1 tests the same current token against
			// REPLACE, and either match jumps to L0, which keeps the token in t.
			if(!((c.c.Value != null) ? c.c.Value.MλMatch(Tokens._EXCEPT, this) : false)){
				/*Or*/MλFailed(c.c.Value);
				goto /*Or*/L1;
			}
			/*Or*/MλMatched(c.c.Value);
			L0:;
			t = c.c.Value;/*!*/
			goto /*Or!*/L4;
			L1:;
			if((l & 0b1) == 0){
				/*Or*/l |= 0b1;
				if(!((c.c.Value != null) ? c.c.Value.MλMatch(Tokens._REPLACE, this) : false)){
					/*Or*/MλFailed(c.c.Value);
				} else {
					/*Or*/MλMatched(c.c.Value);
					goto /*Or*/L0;
				}
			}
			c.c.Rollback();
			L2:;
			c.c.Reset(p);
			/*0rExpr*/goto /*0rExpr*/L5;
			L3:;
			c.c.Restore();
			goto /*Or*/L1;
			L4:;
			c.c.SyncParent();
			return CreateExceptReplaceNameExpr(t);
			L5:;
			return null;
		}
		/*If*/
		protected virtual SqlExpr /*If*/ ExceptReplaceOperator(SqlExpr left,in Fragment<Token> s){
			/*If*/
		
	/*Decl*/CursorForFragment<Token> c=default;/*!*/
			/*Dec*/int l= 0/*!*/;
			/*Dec*/BQExceptReplaceNameExpr p= null/*!*/;
			/*Dec*/BQExceptReplaceNameExpr t= null/*!*/;
			/*Dec*/SqlArgumentList x= null/*!*/;
			/*Dec*/SqlArgumentList @as= null/*!*/;
			// A null left counts as a match here, just like a left that matches itself.
			if(!((left != null) ? left.MλMatch(left, this) : (left == null))){
				/*Or*/this.MλFailed(left);
			} else {
				/*Or*/this.MλMatched(left);
				if(s.MλAlloc(out c)){
					/*Assign*/l = c.c.RootIndex;/*!*/
					c.c.Save();/*!*/
					// The EXCEPT or REPLACE keyword must be followed by an argument list. If
					// either is missing, the cursor is reset to root index l and control falls to
					// L1, which hands back left unchanged.
					BQExceptReplaceNameExpr p0 = this.ExceptReplaceNameExpr(c.c.CreateFragment()) ;
					if(p0.MλIsFail()){
						c.c.Rollback();
					} else {
						c.c.Sync();/*!*/
						c.c.Commit();/*!*/
						p = p0;/*!*/
						c.c.Save();/*!*/
						SqlArgumentList x0 = this.ArgumentList(c.c.CreateFragment()) ;
						if(x0.MλIsFail()){
							c.c.Rollback();
						} else {
							c.c.Sync();/*!*/
							c.c.Commit();/*!*/
							x = x0;/*!*/
							goto L0;
						}
					}
				}
				c.c.Reset(l);
				goto /*0rExpr*/L1;
				L0:;
				t = p;/*!*/
				@as = x;/*!*/
				c.c.SyncParent();
				// The keyword node and its arguments are packaged as a function-call expression
				// and then paired with the left operand. For example, a star followed by EXCEPT
				// and the list a, b becomes left = star, with function EXCEPT(a, b).
				return CreateExceptReplaceOperator(left,CreateFunctionExpr(t, @as));
			}
			L1:;
			if(!((left != null) ? left.MλMatch(left, this) : (left == null))){
				/*Or*/this.MλFailed(left);
			} else {
				/*Or*/this.MλMatched(left);
				return left;
			}
			// Null results only when left itself fails to match.
			return null;
		}
		/*Override*/
		protected override SqlExpr SelectSublist(in Fragment<Token> s){
			/*Override*/

			/*Decl*/CursorForFragment<Token> c=default;/*!*/
			uint l=0u;/*!*/
			/*Dec*/int p= 0/*!*/;
			/*Dec*/SqlExpr t= null/*!*/;
			/*Dec*/SqlExpr x= null/*!*/;
			/*Dec*/SqlExpr @as= null/*!*/;
			/*Dec*/SqlExpr at= null/*!*/;
			/*Dec*/SqlExpr bq=at;/*!*/
			Fragment<Token> br;/*!*/
			if(s.MλAlloc(out c)){
				/*Assign*/p = c.c.RootIndex;/*!*/
				c.c.Save();/*!*/
				// First alternative: a star selector with an optional modifier.
				// ExceptReplaceOperator hands back its left operand when no modifier follows, so a
				// bare star also succeeds through the else branch.
				SqlExpr t0 = this.AsteriskSelector(br = c.c.CreateFragment()) ;
				if(t0.MλIsFail()){
					c.c.Rollback();
					goto L0;
				} else {
					c.c.Sync();/*!*/
					c.c.Commit();/*!*/
					x = t0;/*!*/
					c.c.Save();/*!*/
					/*Unset*/l &= 0xfffffffe;/*!*/
					/*+unset*/
					bq = at;/*!*/
					c.c.Save();/*!*/
					SqlExpr @as0 = this.ExceptReplaceOperator(x,br = c.c.CreateFragment()) ;
					if(@as0.MλIsFail()){
						c.c.Rollback();
					} else {
						c.c.Sync();/*!*/
						c.c.Commit();/*!*/
						at = @as0;/*!*/
						goto L1;
					}
				}
			}
			if((l & 0b1) == 0){
				/*Or*/l |= 0b1;
				c.c.Restore();
				at = bq;/*!*/
				goto /*Or*/L1;
			} else {
				c.c.Rollback();
			}
			L0:;
			// AsteriskSelector failed, so the cursor is reset to the root and L2 tries the second
			// alternative, a general expression.
			c.c.Reset(p);
			/*0rExpr*/goto /*0rExpr*/L2;
			L1:;
			c.c.SyncParent();
			return at;
			L2:;
			/*Dec*/SqlExpr bs= null/*!*/;
			/*Dec*/SqlExpr bt= null/*!*/;
			if(s.MλAlloc(out c)){
				/*Assign*/p = c.c.RootIndex;/*!*/
				c.c.Save();/*!*/
				SqlExpr bs0 = this.ExpressionWithOptionalAsClause(br = c.c.CreateFragment(),true) ;
				if(bs0.MλIsFail()){
					c.c.Rollback();
				} else {
					c.c.Sync();/*!*/
					c.c.Commit();/*!*/
					bt = bs0;/*!*/
					goto /*?getSetter*/L3;
				}
			}
			c.c.Reset(p);
			/*0rExpr*/goto /*0rExpr*/L4;
			L3:;
			c.c.SyncParent();
			return bt;
			L4:;
			// Neither alternative matched.
			return null;
		}
		/*Override*/
		protected override SqlAsCorrelationName AsCorrelationName(in Fragment<Token> s){
			/*Override*/

			/*Decl*/CursorForFragment<Token> c=default;/*!*/
			uint l=0u;/*!*/
			/*Dec*/int p= 0/*!*/;
			if(s.MλAlloc(out c)){
				/*Assign*/p = c.c.RootIndex;/*!*/
				if(c.c.MoveNext()){
					// A leading PIVOT makes the rule return null without building a name, the same
					// result as a failed match, so that keyword cannot become an alias.
					if(!((c.c.Value != null) ? c.c.Value.MλMatch(Tokens._PIVOT, this) : false)){
						/*Or*/MλFailed(c.c.Value);
					} else {
						/*Or*/MλMatched(c.c.Value);
						goto /*Or*/L0;
					}
				}
			}
			// Any other token, or no token at all, resets to the root and continues at L1 with the
			// normal alias rule.
			c.c.Reset(p);
			/*0rExpr*/goto /*0rExpr*/L1;
			L0:;
			c.c.SyncParent();
			return null;
			L1:;
			/*Dec*/Token x= null/*!*/;
			/*Dec*/SqlName @as= null/*!*/;
			/*Dec*/SqlName at= null/*!*/;
			/*Dec*/Token bq=x;/*!*/
			if(!s.MλAlloc(out c)){
				goto /*Or*/L3;
			}
			/*Assign*/p = c.c.RootIndex;/*!*/
			c.c.Save();/*!*/
			// AS is optional. With no token left, bit 0 is set so that a failed Name call will not
			// retry. A non-AS token jumps to L3, which restores the cursor, sets x back to null
			// and parses Name from the saved position.
			if(!c.c.MoveNext()){
				/*Assign*/l |= 0b1;/*!*/
			} else {
				/*Unset*/l &= 0xfffffffe;/*!*/
				/*+unset*/
				bq = x;/*!*/
				if(!((c.c.Value != null) ? c.c.Value.MλMatch(Tokens._AS, this) : false)){
					/*Or*/MλFailed(c.c.Value);
					goto /*Or*/L3;
				}
				/*Or*/MλMatched(c.c.Value);
				x = c.c.Value;/*!*/
			}
			L2:;
			c.c.Save();/*!*/
			// If Name fails after AS was consumed, L3 retries once without the AS. For example,
			// "AS t" yields x = AS and at = t, while a plain "t" yields x = null and at = t.
			SqlName @as0 = this.Name(c.c.CreateFragment(),NamesValidation) ;
			if(@as0.MλIsFail()){
				c.c.Rollback();
			} else {
				c.c.Sync();/*!*/
				c.c.Commit();/*!*/
				at = @as0;/*!*/
				goto L4;
			}
			L3:;
			if((l & 0b1) == 0){
				c.c.Restore();
				/*Or*/l |= 0b1;
				x = bq;/*!*/
				goto /*Or*/L2;
			}
			c.c.Rollback();
			c.c.Reset(p);
			/*0rExpr*/goto /*0rExpr*/L5;
			L4:;
			c.c.SyncParent();
			return CreateAsCorrelationName(x,at);
			L5:;
			return null;
		}
		/*Override*/
		protected override SqlBaseIf /*Override*/ IfStat(in Fragment<Token> s){
			/*Override*/
				/*If*/

			/*Decl*/CursorForFragment<Token> c=default;/*!*/
			// Bit 0 marks that the optional ELSE has already been skipped.
			uint l=0u;/*!*/
			/*Dec*/int p= 0/*!*/;
			/*Dec*/Token t= null/*!*/;
			/*Dec*/SqlExpr x= null/*!*/;
			/*Dec*/SqlExpr @as= null/*!*/;
			/*Dec*/Token at= null/*!*/;
			/*Dec*/ISqlStatement bq= null/*!*/;
			/*Dec*/IList<ISqlStatement> br= null/*!*/;
			/*Dec*/SqlElseIf bs= null/*!*/;
			/*Dec*/IList<SqlElseIf> bt= null/*!*/;
			/*Dec*/SqlElse bu= null/*!*/;
			/*Dec*/SqlElse bv= null/*!*/;
			/*Dec*/Token bw= null/*!*/;
			/*Dec*/Token bx= null/*!*/;
			/*Dec*/SqlElse by=bv;/*!*/
			/*Dec*/int bz= 0/*!*/;
			/*Dec*/int ca= 0/*!*/;
			if(!s.MλAlloc(out c)){
				goto /*Or*/L1;
			}
			/*Assign*/p = c.c.RootIndex;/*!*/
			if(!c.c.MoveNext()){
				goto /*Or!*/L2;
			}
			// IF, the condition Expression and THEN are required. A failure in any of them goes
			// straight to L2 and from there to recovery.
			if(!((c.c.Value != null) ? c.c.Value.MλMatch(Tokens._IF_, this) : false)){
				/*Or*/MλFailed(c.c.Value);
				goto /*Or!*/L2;
			}
			/*Or*/MλMatched(c.c.Value);
			t = c.c.Value;/*!*/
			c.c.Save();/*!*/
			SqlExpr x0 = this.Expression(c.c.CreateFragment()) ;
			if(x0.MλIsFail()){
				c.c.Rollback();
				goto /*Or!*/L2;
			}
			c.c.Sync();/*!*/
			c.c.Commit();/*!*/
			@as = x0;/*!*/
			if(!c.c.MoveNext()){
				goto /*Or!*/L2;
			}
			if(!((c.c.Value != null) ? c.c.Value.MλMatch(Tokens._THEN, this) : false)){
				/*Or*/MλFailed(c.c.Value);
				goto /*Or!*/L2;
			}
			/*Or*/MλMatched(c.c.Value);
			at = c.c.Value;/*!*/
			/*Assign*/ca = (((br == null))? 0 : br.Count);/*!*/
			while(true){
				c.c.Save();/*!*/
				ISqlStatement bq0 = this.LanguageStatement(c.c.CreateFragment(),SqlParser.SemicolonFollow) ;
				if(bq0.MλIsFail()){
					c.c.Rollback();
					break;
				}
				c.c.Sync();/*!*/
				c.c.Commit();/*!*/
				MatcherOps.AddBinding<ISqlStatement,ISqlStatement>(ref br, bq0 );
				/*Assign*/ca = (((br == null))? 0 : br.Count);/*!*/
			}
			MatcherOps.SetLength<ISqlStatement>(br, ca );
			/*Assign*/bz = (((bt == null))? 0 : bt.Count);/*!*/
			// ELSEIF branches are gathered the same way, into bt with count bz.
			while(true){
				c.c.Save();/*!*/
				SqlElseIf bs0 = this.ElseIf(c.c.CreateFragment()) ;
				if(bs0.MλIsFail()){
					c.c.Rollback();
					break;
				}
				c.c.Sync();/*!*/
				c.c.Commit();/*!*/
				MatcherOps.AddBinding<SqlElseIf,SqlElseIf>(ref bt, bs0 );
				/*Assign*/bz = (((bt == null))? 0 : bt.Count);/*!*/
			}
			MatcherOps.SetLength<SqlElseIf>(bt, bz );
			c.c.Save();/*!*/
			/*Unset*/l &= 0xfffffffe;/*!*/
			/*+unset*/
			by = bv;/*!*/
			c.c.Save();/*!*/
			// Optional ELSE. On failure, L1 restores the cursor, resets bv from by and continues
			// at L0 to look for END IF.
			SqlElse bu0 = this.Else(c.c.CreateFragment()) ;
			if(bu0.MλIsFail()){
				c.c.Rollback();
				goto /*Or*/L1;
			}
			c.c.Sync();/*!*/
			c.c.Commit();/*!*/
			bv = bu0;/*!*/
			L0:;
			// END followed by IF closes the statement. If either is missing, L1 first retries
			// without the ELSE when one was parsed, and otherwise gives up.
			if(c.c.MoveNext()){
				if(!((c.c.Value != null) ? c.c.Value.MλMatch(Tokens._END_, this) : false)){
					/*Or*/MλFailed(c.c.Value);
				} else {
					/*Or*/MλMatched(c.c.Value);
					bw = c.c.Value;/*!*/
					if(c.c.MoveNext()){
						if(!((c.c.Value != null) ? c.c.Value.MλMatch(Tokens._IF_, this) : false)){
							/*Or*/MλFailed(c.c.Value);
						} else {
							/*Or*/MλMatched(c.c.Value);
							bx = c.c.Value;/*!*/
							goto /*?getSetter*/L3;
						}
					}
				}
			}
			L1:;
			if((l & 0b1) == 0){
				/*Or*/l |= 0b1;
				c.c.Restore();
				bv = by;/*!*/
				goto /*Or*/L0;
			}
			c.c.Rollback();
			L2:;
			c.c.Reset(p);
			/*0rExpr*/goto /*0rExpr*/L4;
			L3:;
			c.c.SyncParent();
			return CreateIfStatement(t,@as,at,br,bt,bv,bw,bx);
			L4:;
			SqlIfStatement cd=null;/*!*/
			SqlIfStatement ce=null;/*!*/
			// After the normal parse fails, TryRecover gets the original fragment s with
			// IfStatRecovery and SqlIfStatement.Factory. Its result is returned unless it is a
			// failure, in which case null is returned.
			if(!(cd = base.TryRecover<SqlIfStatement>(s,IfStatRecovery,SqlIfStatement.Factory)).MλIsFail()){
				/*Assign*/ce = cd;/*!*/
				return ce;
			}
			return null;
		}
	}
}
