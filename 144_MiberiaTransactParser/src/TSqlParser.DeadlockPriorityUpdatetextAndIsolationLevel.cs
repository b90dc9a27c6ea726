/*
 * Parses pieces of T-SQL statements from a token fragment by ordered, backtracking descent. It
 * covers SET DEADLOCK_PRIORITY with a LOW/NORMAL/HIGH keyword or an expression, and UPDATETEXT
 * with optional BULK, a column pointer, two expression-or-NULL values, optional WITH LOG and an
 * optional trailing value. It also accepts a SNAPSHOT isolation level ahead of the inherited
 * levels. Each rule opens a cursor on its fragment and hands sub-rules a fragment created at the
 * cursor. After a sub-rule succeeds it calls Sync and Commit; after it fails it calls Rollback. A
 * failing rule resets to the root index it recorded and returns null or an empty Choice; a
 * succeeding one calls SyncParent and passes what it matched to a Create factory.
 */
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Miberia.Transact.Sql.Ast;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.Parser;
namespace Miberia.Transact.Parser{
	public partial class TSqlParser:SqlParser{
		/// <summary>
		/// Needs SET, DEADLOCK_PRIORITY and a value with one side of its Choice set; anything
		/// missing resets to root index e and returns null, leaving the tokens for other rules.
		/// </summary>
		protected virtual TSqlSetDeadlockPriority SetDeadlockPriority(in Fragment<Zenletia.Parsers.Coco.Token> s){
			var c=default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			var e=0;
			Zenletia.Parsers.Coco.Token l=null;
			Zenletia.Parsers.Coco.Token n=null;
			var p=default(Choice<SqlExpr, TSqlLowNormalHighKeyword>);
			var r=default(Choice<SqlExpr, TSqlLowNormalHighKeyword>);
			if( s.MλAlloc(ref c) ){
				e=c.c.RootIndex;
				if( c.c.MoveNext() ){
					if( !(c.c.Value
					.MλMatch(
					Miberia.AnsiSql.Parser.Tokens._SET
					, this,
					default(RObjectType)) )
					) {
						this.MλFailed( c.c.Value );
						goto l2;
					}
					
					this.MλMatched( c.c.Value );
					l=c.c.Value;
					if( c.c.MoveNext() ){
						if( !(c.c.Value
						.MλMatch(
						Tokens._DEADLOCK_PRIORITY
						, this,
						default(RObjectType)) )
						) {
							this.MλFailed( c.c.Value );
							goto l3;
						}
						
						this.MλMatched( c.c.Value );
						n=c.c.Value;
						// Saved so that a failed value parse can Rollback; control then falls
						// through to the reset and null.
						c.c.Save();
						var v41=this.DeadlockPriorityValue(c.c.CreateFragment(  ))
						;
						if( (v41).MλIsFail() ){
							c.c.Rollback();
						}
						else{
							c.c.Sync();
							c.c.Commit();
							p=v41;
							r=p;
							// DeadlockPriorityValue signals no match with an empty Choice rather
							// than a fail result, so both sides are checked here.
							if( r.HasValue1
							|| r.HasValue2
							) {
								goto l0;
							}
							
						}
					}
				}
			}
			l3:
			l2:
			c.c.Reset(e);
			goto l1;
			l0:
			c.c.SyncParent();
			return CreateSetDeadlockPriority( l , n , r );
			l1:
			return null;
			
		}

		/// <summary>
		/// Tries the keywords LOW, NORMAL and HIGH against one token, then falls back to a whole
		/// Expression. For HIGH: LOW fails, bit 0 lets NORMAL be tried and it fails, then bit 1
		/// lets HIGH be tried and it matches and jumps to l0. For -5 no keyword matches, so the
		/// cursor rolls back and resets, and Expression parses it.
		/// </summary>
		protected virtual Choice<SqlExpr, TSqlLowNormalHighKeyword> DeadlockPriorityValue(in Fragment<Zenletia.Parsers.Coco.Token> s){
			var c=default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			var e=0U;
			var l=0;
			Zenletia.Parsers.Coco.Token n=null;
			if( !s.MλAlloc(ref c) ){
				goto l3;
			}
			
			l=c.c.RootIndex;
			if( !c.c.MoveNext() ){
				goto l2;
			}
			
			c.c.Save();
			// Bits of e mark which alternative at l1 has already been tried, bit 0 for NORMAL and
			// bit 1 for HIGH. Clearing them lets each be tried once.
			e&=~(1U << 1);
			e&=~(1U << 0);
			if( !(c.c.Value
			.MλMatch(
			Tokens._LOW
			, this,
			default(RObjectType)) )
			) {
				this.MλFailed( c.c.Value );
				goto l1;
			}
			
			this.MλMatched( c.c.Value );
			// Shared success point for all three keywords; the token just matched becomes n.
			l0:
			n=c.c.Value;
			goto l4;
			l1:
			if( (e & (1U << 0)) == 0U ) {
				e|=(1U << 0);
				if( c.c.Value
				.MλMatch(
				Tokens._NORMAL
				, this,
				default(RObjectType)) 
				) {
					this.MλMatched( c.c.Value );
					goto l0;
				}
				else{
					this.MλFailed( c.c.Value );
				}
				
			}
			
			if( (e & (1U << 1)) == 0U ) {
				e|=(1U << 1);
				if( c.c.Value
				.MλMatch(
				Tokens._HIGH
				, this,
				default(RObjectType)) 
				) {
					this.MλMatched( c.c.Value );
					goto l0;
				}
				else{
					this.MλFailed( c.c.Value );
				}
				
			}
			
			// No keyword matched, so the Save is undone and the cursor is reset before the
			// expression branch at l7.
			c.c.Rollback();
			l2:
			c.c.Reset(l);
			goto l7;
			l3:
			c.c.Restore();
			goto l1;
			l4:
			c.c.SyncParent();
			// Keywords win over an expression reading of the same token because they are tried
			// first.
			return (Choice<SqlExpr, TSqlLowNormalHighKeyword>)ToLowNormalHighKeyword( n );
			l7:
			SqlExpr r=null;
			SqlExpr t=null;
			// Opens the cursor on the same fragment again for the expression alternative.
			if( s.MλAlloc(ref c) ){
				l=c.c.RootIndex;
				c.c.Save();
				var v43=this.Expression(c.c.CreateFragment(  ))
				;
				if( (v43).MλIsFail() ){
					c.c.Rollback();
				}
				else{
					c.c.Sync();
					c.c.Commit();
					r=v43;
					t=r;
					goto l5;
				}
				
			}
			
			c.c.Reset(l);
			goto l6;
			l5:
			c.c.SyncParent();
			return (Choice<SqlExpr, TSqlLowNormalHighKeyword>)t;
			l6:
			return default(Choice<SqlExpr, TSqlLowNormalHighKeyword>);
			
		}

		/// <summary>
		/// Parses UPDATETEXT [BULK] column-pointer value value [WITH LOG] [trailing value]. Bits of
		/// e record that the branch without an optional part has been taken: bit 2 for BULK, bit 1
		/// for WITH LOG and bit 0 for the trailing value.
		/// </summary>
		protected virtual TSqlUpdatetext Updatetext(in Fragment<Zenletia.Parsers.Coco.Token> s){
			var c=default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			var e=0U;
			var l=0;
			Zenletia.Parsers.Coco.Token n=null;
			Zenletia.Parsers.Coco.Token p=null;
			TSqlColumnPointer r=null;
			TSqlColumnPointer t=null;
			var v=default(Choice<SqlKeyword, SqlExpr>);
			var ag=default(Choice<SqlKeyword, SqlExpr>);
			var al=default(Choice<SqlKeyword, SqlExpr>);
			var @as=default(Choice<SqlKeyword, SqlExpr>);
			TSqlWithLog bc=null;
			TSqlWithLog bt=null;
			TSqlExprOrColumnPointer by=null;
			TSqlExprOrColumnPointer ch=null;
			// ci, cl and cm hold the slot values from before each attempt, so a retry without that
			// part can put them back.
			var ci=ch;
			var cl=bt;
			var cm=p;
			if( !s.MλAlloc(ref c) ){
				goto l2;
			}
			
			l=c.c.RootIndex;
			if( !c.c.MoveNext() ){
				goto l8;
			}
			
			if( !(c.c.Value
			.MλMatch(
			Tokens._UPDATETEXT
			, this,
			default(RObjectType)) )
			) {
				this.MλFailed( c.c.Value );
				goto l8;
			}
			
			this.MλMatched( c.c.Value );
			n=c.c.Value;
			c.c.Save();
			// With no token after UPDATETEXT, bit 2 is set at once, so there is no retry without
			// BULK and a later failure ends the rule.
			if( !c.c.MoveNext(  ) ){
				e|=(1U << 2);
			}
			else{
				e&=~((1U << 2));
				cm=p;
				if( !(c.c.Value
				.MλMatch(
				Tokens._BULK
				, this,
				default(RObjectType)) )
				) {
					this.MλFailed( c.c.Value );
					goto l9;
				}
				
				this.MλMatched( c.c.Value );
				p=c.c.Value;
			}
			
			// Target of the retry without BULK. If BULK matched but the column pointer or a value
			// then fails, l9 restores and returns here with p reset, which offers that token to
			// ColumnPointer instead.
			l0:
			c.c.Save();
			var d4=this.ColumnPointer(c.c.CreateFragment(  ))
			;
			if( (d4).MλIsFail() ){
				c.c.Rollback();
				goto l9;
			}
			
			c.c.Sync();
			c.c.Commit();
			r=d4;
			t=r;
			c.c.Save();
			var h4=this.ExprOrNull(c.c.CreateFragment(  ))
			;
			if( (h4).MλIsFail() ){
				c.c.Rollback();
				goto l9;
			}
			
			c.c.Sync();
			c.c.Commit();
			v=h4;
			ag=v;
			// An empty Choice means neither NULL nor an expression matched, so it fails like a
			// fail result; the same holds for the second value.
			if( !ag.HasValue1
			&& !ag.HasValue2
			) {
				goto l9;
			}
			
			c.c.Save();
			var k4=this.ExprOrNull(c.c.CreateFragment(  ))
			;
			if( (k4).MλIsFail() ){
				c.c.Rollback();
				goto l9;
			}
			
			c.c.Sync();
			c.c.Commit();
			al=k4;
			@as=al;
			if( !@as.HasValue1
			&& !@as.HasValue2
			) {
				goto l9;
			}
			
			// The outer Save marks the start of the optional WITH LOG group; the inner one belongs
			// to the WithLog call.
			c.c.Save();
			e&=~((1U << 1));
			cl=bt;
			c.c.Save();
			var n4=this.WithLog(c.c.CreateFragment(  ))
			;
			if( (n4).MλIsFail() ){
				c.c.Rollback();
				// With WITH LOG missing, l7 sets bit 1, restores, leaves bt null and goes on to
				// the trailing value.
				goto l7;
			}
			
			c.c.Sync();
			c.c.Commit();
			bc=n4;
			bt=bc;
			l1:
			c.c.Save();
			e&=~((1U << 0));
			ci=ch;
			c.c.Save();
			var q4=this.ExprOrColumnPointer(c.c.CreateFragment(  ))
			;
			// The trailing value is optional. On failure, l2 sets bit 0, restores and succeeds
			// with ch null, so once both values parse the rule succeeds.
			if( (q4).MλIsFail() ){
				c.c.Rollback();
			}
			else{
				c.c.Sync();
				c.c.Commit();
				by=q4;
				ch=by;
				goto l5;
			}
			
			l2:
			if( (e & (1U << 0)) == 0U ) {
				e|=(1U << 0);
				c.c.Restore();
				ch=ci;
				goto l5;
			}
			
			c.c.Rollback();
			l7:
			if( (e & (1U << 1)) == 0U ) {
				e|=(1U << 1);
				c.c.Restore();
				bt=cl;
				goto l1;
			}
			
			c.c.Rollback();
			// Reached only when a mandatory part failed. One pass without BULK is allowed; after
			// that the rule resets to l and returns null.
			l9:
			if( (e & (1U << 2)) == 0U ) {
				c.c.Restore();
				e|=(1U << 2);
				p=cm;
				goto l0;
			}
			
			c.c.Rollback();
			l8:
			c.c.Reset(l);
			goto l10;
			l5:
			c.c.SyncParent();
			// p is null without BULK, bt is null without WITH LOG and ch is null without a
			// trailing value.
			return CreateUpdatetext( n , p , t , ag , @as , bt , ch );
			l10:
			return null;
			
		}

		/// <summary>
		/// Wraps ChoiceExprOrColumnPointer in a node; a fail result or an empty Choice resets and
		/// yields null.
		/// </summary>
		protected virtual TSqlExprOrColumnPointer ExprOrColumnPointer(in Fragment<Zenletia.Parsers.Coco.Token> s){
			var c=default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			var e=0;
			var l=default(Choice<SqlExpr, TSqlColumnPointer>);
			var n=default(Choice<SqlExpr, TSqlColumnPointer>);
			if( s.MλAlloc(ref c) ){
				e=c.c.RootIndex;
				c.c.Save();
				var p43=this.ChoiceExprOrColumnPointer(c.c.CreateFragment(  ))
				;
				if( (p43).MλIsFail() ){
					c.c.Rollback();
				}
				else{
					c.c.Sync();
					c.c.Commit();
					l=p43;
					n=l;
					if( n.HasValue1
					|| n.HasValue2
					) {
						goto l0;
					}
					
				}
			}
			
			c.c.Reset(e);
			goto l1;
			l0:
			c.c.SyncParent();
			return CreateExprOrColumnPointer( n );
			l1:
			return null;
			
		}

		/// <summary>
		/// ColumnPointer is tried before Expression, so input that both could parse becomes a
		/// column pointer.
		/// </summary>
		protected virtual Choice<SqlExpr, TSqlColumnPointer> ChoiceExprOrColumnPointer(in Fragment<Zenletia.Parsers.Coco.Token> s){
			var c=default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			var e=0;
			TSqlColumnPointer l=null;
			TSqlColumnPointer n=null;
			if( s.MλAlloc(ref c) ){
				e=c.c.RootIndex;
				c.c.Save();
				var v21=this.ColumnPointer(c.c.CreateFragment(  ))
				;
				if( (v21).MλIsFail() ){
					c.c.Rollback();
				}
				else{
					c.c.Sync();
					c.c.Commit();
					l=v21;
					n=l;
					goto l0;
				}
				
			}
			
			c.c.Reset(e);
			goto l1;
			l0:
			c.c.SyncParent();
			return (Choice<SqlExpr, TSqlColumnPointer>)n;
			l1:
			SqlExpr r=null;
			SqlExpr t=null;
			if( s.MλAlloc(ref c) ){
				e=c.c.RootIndex;
				c.c.Save();
				var aa1=this.Expression(c.c.CreateFragment(  ))
				;
				if( (aa1).MλIsFail() ){
					c.c.Rollback();
				}
				else{
					c.c.Sync();
					c.c.Commit();
					r=aa1;
					t=r;
					goto l2;
				}
				
			}
			
			c.c.Reset(e);
			goto l3;
			l2:
			c.c.SyncParent();
			return (Choice<SqlExpr, TSqlColumnPointer>)t;
			l3:
			return default(Choice<SqlExpr, TSqlColumnPointer>);
		}

		/// <summary>
		/// NULL is checked first, so a lone NULL gives a keyword node in the first side even if
		/// Expression could accept it. An expression fills the second side, and an empty Choice
		/// means neither matched.
		/// </summary>
		protected virtual Choice<SqlKeyword, SqlExpr> ExprOrNull(in Fragment<Zenletia.Parsers.Coco.Token> s){
			var c=default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			var e=0;
			SqlKeyword l=null;
			SqlKeyword n=null;
			if( s.MλAlloc(ref c) ){
				e=c.c.RootIndex;
				c.c.Save();
				var p21=this.NullKeyword(c.c.CreateFragment(  ))
				;
				if( (p21).MλIsFail() ){
					c.c.Rollback();
				}
				else{
					c.c.Sync();
					c.c.Commit();
					l=p21;
					n=l;
					goto l0;
				}
				
			}
			
			c.c.Reset(e);
			goto l1;
			l0:
			c.c.SyncParent();
			return (Choice<SqlKeyword, SqlExpr>)n;
			l1:
			SqlExpr r=null;
			SqlExpr t=null;
			if( s.MλAlloc(ref c) ){
				e=c.c.RootIndex;
				c.c.Save();
				var aa1=this.Expression(c.c.CreateFragment(  ))
				;
				if( (aa1).MλIsFail() ){
					c.c.Rollback();
				}
				else{
					c.c.Sync();
					c.c.Commit();
					r=aa1;
					t=r;
					goto l2;
				}
				
			}
			
			c.c.Reset(e);
			goto l3;
			l2:
			c.c.SyncParent();
			return (Choice<SqlKeyword, SqlExpr>)t;
			l3:
			return default(Choice<SqlKeyword, SqlExpr>);
		}

		/// <summary>
		/// Needs a Name followed by AtNameOrName. If either fails, the cursor returns to e and null
		/// comes back, which lets Updatetext backtrack.
		/// </summary>
		protected virtual TSqlColumnPointer ColumnPointer(in Fragment<Zenletia.Parsers.Coco.Token> s){
			var c=default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			var e=0;
			SqlName l=null;
			SqlName n=null;
			SqlName p=null;
			SqlName r=null;
			if( s.MλAlloc(ref c) ){
				e=c.c.RootIndex;
				c.c.Save();
				var t43=this.Name(c.c.CreateFragment(  ))
				;
				if( (t43).MλIsFail() ){
					c.c.Rollback();
				}
				else{
					c.c.Sync();
					c.c.Commit();
					l=t43;
					n=l;
					c.c.Save();
					var v43=this.AtNameOrName(c.c.CreateFragment(  ))
					;
					if( (v43).MλIsFail() ){
						c.c.Rollback();
					}
					else{
						c.c.Sync();
						c.c.Commit();
						p=v43;
						r=p;
						goto l0;
					}
					
				}
			}
			
			c.c.Reset(e);
			goto l1;
			l0:
			c.c.SyncParent();
			return CreateColumnPointer( n , r );
			l1:
			return null;
		}

		/// <summary>
		/// Matches exactly one NULL token; any other token, or none, resets and returns null.
		/// </summary>
		protected virtual SqlKeyword NullKeyword(in Fragment<Zenletia.Parsers.Coco.Token> s){
			var c=default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			var e=0;
			Zenletia.Parsers.Coco.Token l=null;
			if( s.MλAlloc(ref c) ){
				e=c.c.RootIndex;
				if( c.c.MoveNext() ){
					if( !(c.c.Value
					.MλMatch(
					Miberia.AnsiSql.Parser.Tokens._NULL
					, this,
					default(RObjectType)) )
					) {
						this.MλFailed( c.c.Value );
						goto l1;
					}
					
					this.MλMatched( c.c.Value );
					l=c.c.Value;
					goto l0;
				}
				
			}
			
			l1:
			c.c.Reset(e);
			goto l2;
			l0:
			c.c.SyncParent();
			return CreateNullKeyword( l );
			l2:
			return null;
		}

		/// <summary>
		/// WITH and LOG must both follow, in that order. WITH alone resets and returns null, which
		/// Updatetext treats as no WITH LOG.
		/// </summary>
		protected virtual TSqlWithLog WithLog(in Fragment<Zenletia.Parsers.Coco.Token> s){
			var c=default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			var e=0;
			Zenletia.Parsers.Coco.Token l=null;
			Zenletia.Parsers.Coco.Token n=null;
			if( s.MλAlloc(ref c) ){
				e=c.c.RootIndex;
				if( c.c.MoveNext() ){
					if( !(c.c.Value
					.MλMatch(
					Miberia.AnsiSql.Parser.Tokens._WITH
					, this,
					default(RObjectType)) )
					) {
						this.MλFailed( c.c.Value );
						goto l2;
					}
					
					this.MλMatched( c.c.Value );
					l=c.c.Value;
					if( c.c.MoveNext() ){
						if( !(c.c.Value
						.MλMatch(
						Miberia.AnsiSql.Parser.Tokens._LOG
						, this,
						default(RObjectType)) )
						) {
							this.MλFailed( c.c.Value );
							goto l3;
						}
						
						this.MλMatched( c.c.Value );
						n=c.c.Value;
						goto l0;
					}
					
				}
				
			}
			
			l3:
			l2:
			c.c.Reset(e);
			goto l1;
			l0:
			c.c.SyncParent();
			return CreateWithLog( l , n );
			l1:
			return null;
		}

		/// <summary>
		/// Adds SNAPSHOT in front of the inherited levels. When the first token is not SNAPSHOT,
		/// the cursor is reset and the same fragment is passed to the base parser.
		/// </summary>
		protected override SqlIsolationLevel IsolationLevel(in Fragment<Zenletia.Parsers.Coco.Token> s){
			var c=default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			var e=0;
			Zenletia.Parsers.Coco.Token l=null;
			if( s.MλAlloc(ref c) ){
				e=c.c.RootIndex;
				if( c.c.MoveNext() ){
					if( !(c.c.Value
					.MλMatch(
					Tokens._SNAPSHOT
					, this,
					default(RObjectType)) )
					) {
						this.MλFailed( c.c.Value );
						goto l1;
					}
					
					this.MλMatched( c.c.Value );
					l=c.c.Value;
					goto l0;
				}
				
			}
			
			l1:
			c.c.Reset(e);
			goto l2;
			l0:
			c.c.SyncParent();
			return CreateSnapshotIsolationLevel( l );
			l2:
			return base.IsolationLevel(in s);
		}

	}

}
