/*
 * Matches short token sequences and builds AST nodes for them through the Create* factories:
 * SUBMULTISET tails, IS [NOT] A SET, IS [NOT] OF type lists, AT time zone, on/off keywords, type
 * lists and keyword-led subqueries. Each rule allocates a cursor over its fragment and records the
 * root index. It reads tokens with MoveNext and MλMatch, and hands nested parts to other rules
 * through CreateFragment. An optional token gets a save point and a bit in _state_, so a later
 * failure can rewind and retry once without that token. On success a rule calls SyncParent and
 * returns the factory node; on failure it resets to the root index and returns the default node.
 */
using System;
using Zenletia.Parsers;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Collections;
using Matchine = Zenletia.Matchine.Runtime;
using FailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Parser
{
	public partial class SqlParser
	{
		/// <summary>
		/// Matches [NOT] SUBMULTISET [OF] followed by a unary expression; l is not inspected here
		/// and goes to the factory as is.
		/// </summary>
		protected virtual AnsiSql.AST.SqlExpr SubmultisetExpression(AnsiSql.AST.SqlExpr l, in Fragment<Token> s)
		{
			Matchine.CursorForFragment<Token> _cursor_;
			// Bit 2 set means the NOT branch can no longer be retried, bit 1 the same for OF; a
			// clear bit at a failure label triggers a Restore and a retry without that token.
			var _state_ = 0u;
			var _root_ = default( int );
			var _forced_e_ = default( Token );
			var _forced_f_ = default( Token );
			var _forced_i_ = default( Token );
			var _out_expr_ = default( AnsiSql.AST.SqlExpr );
			var _result_ = default( AnsiSql.AST.SqlExpr );
			var _result_node_ = default( AnsiSql.AST.SqlExpr );
			// Values that a binding falls back to when its optional token is abandoned; they start
			// as default tokens, so a skipped NOT or OF reaches the factory as a default Token.
			Token _default_e_ = _forced_e_;
			Token _default_i_ = _forced_i_;

			if( ! s.MλAlloc( out _cursor_ ) ) 
			{
				goto __5_exit__;
			}
			
			_root_ = _cursor_.RootIndex;
			// Save point before the optional NOT, so __6_exit__ can Restore here and reread the
			// same token as SUBMULTISET.
			_cursor_.Save();
			if( ! _cursor_.MoveNext() )
			{
				_state_ |= 2u;
			}
			else
			{
				 _state_ &= ~2u;
			
				 _default_e_ = _forced_e_;
				// Trace "SUBMULTISET OF x": the first token is not NOT, so control jumps to
				// __6_exit__, which restores, sets bit 2 and resumes at __3_exit__, where that
				// same token matches SUBMULTISET.
				if( !(  _cursor_.Value  != null && _cursor_.Value.MλMatch( Tokens._NOT, this ) ) )
				{
					MλFailed( _cursor_.Value );
					goto __6_exit__;
				}
				else
			
				{
					MλMatched( _cursor_.Value );
			
					_forced_e_/* [bind(e)] */ = _cursor_.Value;		
				}
			}
			// Entry point for the pass without NOT.
			__3_exit__:;
			if( ! _cursor_.MoveNext() )
			{
				goto __6_exit__;
			}
			if( !(  _cursor_.Value  != null && _cursor_.Value.MλMatch( Tokens._SUBMULTISET, this ) ) )
			{
				MλFailed( _cursor_.Value );
				goto __6_exit__;
			}
			else
			
			{
				MλMatched( _cursor_.Value );
			
				_forced_f_/* [bind(f)] */ = _cursor_.Value;		
			}
			// Save point for the optional OF; the else branch clears bit 1, which reopens the OF
			// retry on the no-NOT pass as well.
			_cursor_.Save();
			if( ! _cursor_.MoveNext() )
			{
				_state_ |= 1u;
			}
			else
			{
				 _state_ &= ~1u;
			
				 _default_i_ = _forced_i_;
				if( !(  _cursor_.Value  != null && _cursor_.Value.MλMatch( Tokens._OF, this ) ) )
				{
					MλFailed( _cursor_.Value );
					goto __5_exit__;
				}
				else
			
				{
					MλMatched( _cursor_.Value );
			
					_forced_i_/* [bind(i)] */ = _cursor_.Value;		
				}
			}
			__4_exit__:;
			_cursor_.Save();
			// The rest of the fragment goes to UnaryExpression; if it fails, the labels below
			// first retry with OF handed to the operand rule, then without NOT, before the rule
			// gives up.
			_out_expr_ = /* [bind(n)] */ this.UnaryExpression( _cursor_.CreateFragment() /* type-child */ );
			if( FailTest.MatcherOps.MλIsFail( _out_expr_ ) )
			{
				_cursor_.Rollback();
			}
			else
			{
				// Sync and Commit take the place of the Rollback used on failure, and the operand
				// is stored before jumping to the success exit.
				_cursor_.Sync();
				_cursor_.Commit();
			
				_result_ = _out_expr_;
				goto __8_exit__;
			}
			__5_exit__:;
			// OF branch still open: rewind to before OF, clear its binding and parse the operand
			// starting at that token.
			if( ( _state_ & ( 1u ) ) == 0u )
			{
				_cursor_.Restore();
				_state_ |= 1u;
				_forced_i_/* [bind(i)] */ = _default_i_;
				goto __4_exit__;
			}
			_cursor_.Rollback();
			__6_exit__:;
			// Same retry for NOT; resetting _forced_e_ drops a NOT matched on the failed pass.
			if( ( _state_ & ( 2u ) ) == 0u )
			{
				_cursor_.Restore();
				_state_ |= 2u;
				_forced_e_/* [bind(e)] */ = _default_e_;
				goto __3_exit__;
			}
			_cursor_.Rollback();
			// Both options used up: return the cursor to the root index captured at entry, then
			// yield the default node.
			_cursor_.Reset( _root_ );
			goto __9_exit__;
		__8_exit__:;
			_cursor_.SyncParent();
			// The factory receives l, the NOT and OF tokens (default when skipped), the
			// SUBMULTISET token and the operand.
			return CreateSubmultisetExpression( /* [bind(l)] */ l, /* [bind(e)] */ _forced_e_, /* [bind(f)] */ _forced_f_, /* [bind(i)] */ _forced_i_, /* [bind(n)] */ _result_ );
		__9_exit__:;
			;
			return _result_node_;
		}
		
		/// <summary>
		/// Matches IS [NOT] A SET; all four parts are single tokens and no child rule is called.
		/// </summary>
		protected virtual AnsiSql.AST.SqlExpr SetExpression(AnsiSql.AST.SqlExpr l, in Fragment<Token> s)
		{
			Matchine.CursorForFragment<Token> _cursor_;
			var _state_ = 0u;
			var _root_ = default( int );
			var _forced_e_ = default( Token );
			var _forced_f_ = default( Token );
			var _forced_i_ = default( Token );
			var _forced_j_ = default( Token );
			var _result_node_ = default( AnsiSql.AST.SqlExpr );
			Token _default_f_ = _forced_f_;

			if( ! s.MλAlloc( out _cursor_ ) ) 
			{
				goto __4_exit__;
			}
			
			_root_ = _cursor_.RootIndex;
			if( ! _cursor_.MoveNext() )
			{
				goto __5_exit__;
			}
			// IS is required and is read before any save point, so a mismatch goes straight to
			// __5_exit__ and skips the Rollback.
			if( !(  _cursor_.Value  != null && _cursor_.Value.MλMatch( Tokens._IS, this ) ) )
			{
				MλFailed( _cursor_.Value );
				goto __5_exit__;
			}
			else
			
			{
				MλMatched( _cursor_.Value );
			
				_forced_e_/* [bind(e)] */ = _cursor_.Value;		
			}
			_cursor_.Save();
			if( ! _cursor_.MoveNext() )
			{
				_state_ |= 1u;
			}
			else
			{
				 _state_ &= ~1u;
			
				 _default_f_ = _forced_f_;
				// For "IS A SET" the token after IS is A, not NOT, so control reaches __4_exit__.
				// It rewinds to just after IS, sets bit 1 and resumes at __2_exit__, where A and
				// then SET match.
				if( !(  _cursor_.Value  != null && _cursor_.Value.MλMatch( Tokens._NOT, this ) ) )
				{
					MλFailed( _cursor_.Value );
					goto __4_exit__;
				}
				else
			
				{
					MλMatched( _cursor_.Value );
			
					_forced_f_/* [bind(f)] */ = _cursor_.Value;		
				}
			}
			__2_exit__:;
			if( ! _cursor_.MoveNext() )
			{
				goto __4_exit__;
			}
			if( !(  _cursor_.Value  != null && _cursor_.Value.MλMatch( Tokens._A, this ) ) )
			{
				MλFailed( _cursor_.Value );
				goto __4_exit__;
			}
			else
			
			{
				MλMatched( _cursor_.Value );
			
				_forced_i_/* [bind(i)] */ = _cursor_.Value;		
			}
			if( ! _cursor_.MoveNext() )
			{
				goto __4_exit__;
			}
			if( !(  _cursor_.Value  != null && _cursor_.Value.MλMatch( Tokens._SET, this ) ) )
			{
				MλFailed( _cursor_.Value );
				goto __4_exit__;
			}
			else
			
			{
				MλMatched( _cursor_.Value );
			
				_forced_j_/* [bind(j)] */ = _cursor_.Value;		
			}
			goto __13_exit__;
		// A failure after NOT was matched, as in "IS NOT B", also lands here and retries without
		// NOT. That pass fails on NOT versus A, and with bit 1 now set it falls through to
		// Rollback and Reset.
		__4_exit__:;
			if( ( _state_ & ( 1u ) ) == 0u )
			{
				_cursor_.Restore();
				_state_ |= 1u;
				_forced_f_/* [bind(f)] */ = _default_f_;
				goto __2_exit__;
			}
			_cursor_.Rollback();
		__5_exit__:;
			_cursor_.Reset( _root_ );
			goto __14_exit__;
		__13_exit__:;
			_cursor_.SyncParent();
			return CreateSetExpression( /* [bind(l)] */ l, /* [bind(e)] */ _forced_e_, /* [bind(f)] */ _forced_f_, /* [bind(i)] */ _forced_i_, /* [bind(j)] */ _forced_j_ );
		__14_exit__:;
			;
			return _result_node_;
		}
		
		/// <summary>
		/// Same IS [NOT] prefix as SetExpression, followed by OF and a parenthesized list parsed by
		/// TypeList.
		/// </summary>
		protected virtual AnsiSql.AST.SqlExpr TypeExpression(AnsiSql.AST.SqlExpr l, in Fragment<Token> s)
		{
			Matchine.CursorForFragment<Token> _cursor_;
			var _state_ = 0u;
			var _root_ = default( int );
			var _forced_e_ = default( Token );
			var _forced_f_ = default( Token );
			var _forced_i_ = default( Token );
			var _out_typelist_ = default( AnsiSql.AST.SqlTypeList );
			var _result_ = default( AnsiSql.AST.SqlTypeList );
			var _result_node_ = default( AnsiSql.AST.SqlExpr );
			Token _default_f_ = _forced_f_;

			if( ! s.MλAlloc( out _cursor_ ) ) 
			{
				goto __4_exit__;
			}
			
			_root_ = _cursor_.RootIndex;
			if( ! _cursor_.MoveNext() )
			{
				goto __5_exit__;
			}
			if( !(  _cursor_.Value  != null && _cursor_.Value.MλMatch( Tokens._IS, this ) ) )
			{
				MλFailed( _cursor_.Value );
				goto __5_exit__;
			}
			else
			
			{
				MλMatched( _cursor_.Value );
			
				_forced_e_/* [bind(e)] */ = _cursor_.Value;		
			}
			_cursor_.Save();
			if( ! _cursor_.MoveNext() )
			{
				_state_ |= 1u;
			}
			else
			{
				 _state_ &= ~1u;
			
				 _default_f_ = _forced_f_;
				if( !(  _cursor_.Value  != null && _cursor_.Value.MλMatch( Tokens._NOT, this ) ) )
				{
					MλFailed( _cursor_.Value );
					goto __4_exit__;
				}
				else
			
				{
					MλMatched( _cursor_.Value );
			
					_forced_f_/* [bind(f)] */ = _cursor_.Value;		
				}
			}
			__2_exit__:;
			if( ! _cursor_.MoveNext() )
			{
				goto __4_exit__;
			}
			// A missing OF fails this pass; if NOT was consumed, __4_exit__ retries with the token
			// after IS compared against OF.
			if( !(  _cursor_.Value  != null && _cursor_.Value.MλMatch( Tokens._OF, this ) ) )
			{
				MλFailed( _cursor_.Value );
				goto __4_exit__;
			}
			else
			
			{
				MλMatched( _cursor_.Value );
			
				_forced_i_/* [bind(i)] */ = _cursor_.Value;		
			}
			_cursor_.Save();
			// TypeList gets the fragment after OF; when it fails control reaches __4_exit__, and
			// if NOT was matched the OF-list tail is retried with NOT undone.
			_out_typelist_ = /* [bind(j)] */ this.TypeList( _cursor_.CreateFragment() /* type-child */ );
			if( FailTest.MatcherOps.MλIsFail( _out_typelist_ ) )
			{
				_cursor_.Rollback();
			}
			else
			{
				_cursor_.Sync();
				_cursor_.Commit();
			
				_result_ = _out_typelist_;
				goto __12_exit__;
			}
		__4_exit__:;
			if( ( _state_ & ( 1u ) ) == 0u )
			{
				_cursor_.Restore();
				_state_ |= 1u;
				_forced_f_/* [bind(f)] */ = _default_f_;
				goto __2_exit__;
			}
			_cursor_.Rollback();
		__5_exit__:;
			_cursor_.Reset( _root_ );
			goto __13_exit__;
		__12_exit__:;
			_cursor_.SyncParent();
			return CreateTypeExpression( /* [bind(l)] */ l, /* [bind(e)] */ _forced_e_, /* [bind(f)] */ _forced_f_, /* [bind(i)] */ _forced_i_, /* [bind(j)] */ _result_ );
		__13_exit__:;
			;
			return _result_node_;
		}
		
		/// <summary>
		/// Matches AT followed by a time zone specifier; CreateAtTimeZone pairs the AT token with
		/// the specifier, and CreateDateTimeFactor attaches that pair to l.
		/// </summary>
		protected virtual AnsiSql.AST.SqlExpr DatetimeFactorExpression(AnsiSql.AST.SqlExpr l, in Fragment<Token> s)
		{
			Matchine.CursorForFragment<Token> _cursor_;
			var _root_ = default( int );
			var _forced_d_ = default( Token );
			var _out_timezone_ = default( AnsiSql.AST.SqlTimeZoneSpecifier );
			var _result_ = default( AnsiSql.AST.SqlTimeZoneSpecifier );
			var _result_node_ = default( AnsiSql.AST.SqlExpr );

			if( ! s.MλAlloc( out _cursor_ ) ) 
			{
				goto __0_exit__;
			}
			
			_root_ = _cursor_.RootIndex;
			if( ! _cursor_.MoveNext() )
			{
				goto __0_exit__;
			}
			if( !(  _cursor_.Value  != null && _cursor_.Value.MλMatch( Tokens._AT, this ) ) )
			{
				MλFailed( _cursor_.Value );
				goto __0_exit__;
			}
			else
			
			{
				MλMatched( _cursor_.Value );
			
				_forced_d_/* [bind(d)] */ = _cursor_.Value;		
			}
			_cursor_.Save();
			// No alternative exists after AT, so a failing TimezoneSpecifier makes the whole rule
			// fail.
			_out_timezone_ = /* [bind(timezone)] */ this.TimezoneSpecifier( _cursor_.CreateFragment() /* type-child */ );
			if( FailTest.MatcherOps.MλIsFail( _out_timezone_ ) )
			{
				_cursor_.Rollback();
			}
			else
			{
				_cursor_.Sync();
				_cursor_.Commit();
			
				_result_ = _out_timezone_;
				goto __5_exit__;
			}
		__0_exit__:;
			_cursor_.Reset( _root_ );
			goto __6_exit__;
		__5_exit__:;
			_cursor_.SyncParent();
			return CreateDateTimeFactor( /* [bind(l)] */ l, CreateAtTimeZone( /* [bind(d)] */ _forced_d_, /* [bind(timezone)] */ _result_ ) );
		__6_exit__:;
			;
			return _result_node_;
		}
		
		/// <summary>
		/// Reads no token itself: the whole fragment goes to OnOffKeyword and the keyword node is
		/// wrapped by CreateOnOffExpr.
		/// </summary>
		protected virtual AnsiSql.AST.SqlExpr OnOffExpr(in Fragment<Token> s)
		{
			Matchine.CursorForFragment<Token> _cursor_;
			var _root_ = default( int );
			var _out_keyword_ = default( AnsiSql.AST.SqlOnOffKeyword );
			var _result_ = default( AnsiSql.AST.SqlOnOffKeyword );
			var _result_node_ = default( AnsiSql.AST.SqlExpr );

			if( ! s.MλAlloc( out _cursor_ ) ) 
			{
				goto __1_exit__;
			}
			
			_root_ = _cursor_.RootIndex;
			_cursor_.Save();
			_out_keyword_ = /* [bind(keyword)] */ this.OnOffKeyword( _cursor_.CreateFragment() /* type-child */ );
			if( FailTest.MatcherOps.MλIsFail( _out_keyword_ ) )
			{
				_cursor_.Rollback();
			}
			else
			{
				_cursor_.Sync();
				_cursor_.Commit();
			
				_result_ = _out_keyword_;
				goto __3_exit__;
			}
		__1_exit__:;
			_cursor_.Reset( _root_ );
			goto __4_exit__;
		__3_exit__:;
			_cursor_.SyncParent();
			return CreateOnOffExpr( /* [bind(keyword)] */ _result_ );
		__4_exit__:;
			;
			return _result_node_;
		}
		
		/// <summary>
		/// Tries two alternatives in order: a single LOCAL token, or a TimeZone followed by an
		/// Expression. Input whose first token matches LOCAL returns at once and never reaches the
		/// second form.
		/// </summary>
		protected virtual AnsiSql.AST.SqlTimeZoneSpecifier TimezoneSpecifier(in Fragment<Token> s)
		{
			Matchine.CursorForFragment<Token> _cursor_;
			var _root_ = default( int );
			var _forced_d_ = default( Token );
			var _forced_tz_ = default( AnsiSql.AST.SqlTimeZone );
			var _out_tz_ = default( AnsiSql.AST.SqlTimeZone );
			var _out_interval_ = default( AnsiSql.AST.SqlExpr );
			var _result_ = default( AnsiSql.AST.SqlExpr );
			var _result_node_ = default( AnsiSql.AST.SqlTimeZoneSpecifier );

			if( ! s.MλAlloc( out _cursor_ ) ) 
			{
				goto __0_exit__;
			}
			
			_root_ = _cursor_.RootIndex;
			if( ! _cursor_.MoveNext() )
			{
				goto __0_exit__;
			}
			if( !(  _cursor_.Value  != null && _cursor_.Value.MλMatch( Tokens._LOCAL, this ) ) )
			{
				MλFailed( _cursor_.Value );
				goto __0_exit__;
			}
			else
			
			{
				MλMatched( _cursor_.Value );
			
				_forced_d_/* [bind(d)] */ = _cursor_.Value;		
			}
			goto __3_exit__;
		__0_exit__:;
			// LOCAL failed: reset to the root, then __1_exit__ allocates a new cursor from s so
			// the second alternative starts at the same first token.
			_cursor_.Reset( _root_ );
			goto __1_exit__;
		__3_exit__:;
			_cursor_.SyncParent();
			return CreateLocalTimeZoneSpecifier( /* [bind(d)] */ _forced_d_ );
		__1_exit__:;
			if( ! s.MλAlloc( out _cursor_ ) ) 
			{
				goto __8_exit__;
			}
			
			_root_ = _cursor_.RootIndex;
			_cursor_.Save();
			_out_tz_ = /* [bind(tz)] */ this.TimeZone( _cursor_.CreateFragment() /* type-child */ );
			if( FailTest.MatcherOps.MλIsFail( _out_tz_ ) )
			{
				_cursor_.Rollback();
			}
			else
			{
				_cursor_.Sync();
				_cursor_.Commit();
			
				// The TimeZone node is kept in _forced_tz_ before the Expression attempt, since
				// _result_ holds only the interval.
				_forced_tz_/* [bind(tz)] */ = _out_tz_;
			
				_cursor_.Save();
				_out_interval_ = /* [bind(interval)] */ this.Expression( _cursor_.CreateFragment() /* type-child */ );
				// If Expression fails after TimeZone succeeded, the rollback falls through to
				// __8_exit__ and the rule fails; there is no form without the expression.
				if( FailTest.MatcherOps.MλIsFail( _out_interval_ ) )
				{
					_cursor_.Rollback();
				}
				else
				{
					_cursor_.Sync();
					_cursor_.Commit();
				
					_result_ = _out_interval_;
					goto __6_exit__;
				}
			}
			__8_exit__:;
			_cursor_.Reset( _root_ );
			goto __9_exit__;
		__6_exit__:;
			_cursor_.SyncParent();
			return CreateIntervalTimeZoneSpecifier( /* [bind(tz)] */ _forced_tz_, /* [bind(interval)] */ _result_ );
		__9_exit__:;
			;
			return _result_node_;
		}
			
		/// <summary>
		/// Parses "(" item ("," item)* ")" with items and commas collected into separate lists by
		/// AddBinding. A failing first TypeListItem jumps straight to __0_exit__, so "()" fails and
		/// at least one item is required.
		/// </summary>
		protected AnsiSql.AST.SqlTypeList TypeList(in Fragment<Token> s)
		{
			Matchine.CursorForFragment<Token> _cursor_;
			var _root_ = default( int );
			var _forced_a_ = default( Token );
			var _forced_item_ = default( AnsiSql.AST.SqlTypeListItem );
			var _forced_items_ = default( System.Collections.Generic.IList<AnsiSql.AST.SqlTypeListItem> );
			var _forced_comma_ = default( Token );
			var _forced_nitem_ = default( AnsiSql.AST.SqlTypeListItem );
			var _forced_commas_ = default( System.Collections.Generic.IList<Token> );
			var _forced_b_ = default( Token );
			var _result_node_ = default( AnsiSql.AST.SqlTypeList );
			var _checkpoint_ = default( __comma__<int,int,Token> );

			if( ! s.MλAlloc( out _cursor_ ) ) 
			{
				goto __0_exit__;
			}
			
			_root_ = _cursor_.RootIndex;
			if( ! _cursor_.MoveNext() )
			{
				goto __0_exit__;
			}
			if( !(  _cursor_.Value  != null && _cursor_.Value.MλMatch( Tokens._LPAR, this ) ) )
			{
				MλFailed( _cursor_.Value );
				goto __0_exit__;
			}
			else
			
			{
				MλMatched( _cursor_.Value );
			
				_forced_a_/* [bind(a)] */ = _cursor_.Value;		
			}
			_cursor_.Save();
			_forced_item_/* [bind(item)] */ = /* [bind(item)] */ this.TypeListItem( _cursor_.CreateFragment() /* type-child */ );
			if( FailTest.MatcherOps.MλIsFail( _forced_item_ /* [bind(item)] */ ) )
			{
				_cursor_.Rollback();
			}
			else
			{
				_cursor_.Sync();
				_cursor_.Commit();
			
				Matchine.MatcherOps.AddBinding( /* [bind(items)] */ ref _forced_items_, /* [bind(item)] */ _forced_item_ );
				__loop_items__:
				_cursor_.Save();
				if( ! _cursor_.MoveNext() )
				{
					// End of input right after an item skips the trimming; the RPAR read that
					// follows then fails as well.
					goto __end_items__;
				}
			
				// Records the comma count, the item count and the last comma before this
				// iteration. Trace "(a, b)": iteration 1 records (0,1), matches "," and b, giving
				// two items and one comma. Iteration 2 records (1,2), finds ")" instead of a
				// comma, trims to those same counts, and rewinds so RPAR reads ")".
				_checkpoint_/* [bind(clp_items_commas)] */ = new __comma__<int,int,Token>(  ( _forced_commas_ /* [bind(commas)] */ == null ? 0 : _forced_commas_ /* bound(commas) */ .Count) ,  ( _forced_items_ /* [bind(items)] */ == null ? 0 : _forced_items_ /* bound(items) */ .Count) , /* [bind(comma)] */ _forced_comma_ );
				if( !(  _cursor_.Value  != null && _cursor_.Value.MλMatch( Tokens._COMMA, this ) ) )
				{
					MλFailed( _cursor_.Value );
					goto __exit_loop_items__;
				}
				else
			
				{
					MλMatched( _cursor_.Value );
			
					_forced_comma_/* [bind(comma)] */ = _cursor_.Value;		
				}
				_cursor_.Save();
				_forced_nitem_/* [bind(nitem)] */ = /* [bind(nitem)] */ this.TypeListItem( _cursor_.CreateFragment() /* type-child */ );
				// A comma with no valid item after it, as in "(a,)", falls through to
				// __exit_loop_items__. The rollback there un-reads the comma, so RPAR meets ","
				// and the whole list fails.
				if( FailTest.MatcherOps.MλIsFail( _forced_nitem_ /* [bind(nitem)] */ ) )
				{
					_cursor_.Rollback();
				}
				else
				{
					_cursor_.Sync();
					_cursor_.Commit();
				
					Matchine.MatcherOps.AddBinding( /* [bind(items)] */ ref _forced_items_, /* [bind(nitem)] */ _forced_nitem_ );
					// The item has already been appended at this point; leaving through
					// __exit_loop_items__ trims it again using the checkpoint counts.
					if( FailTest.MatcherOps.MλIsFail( /* [bind(comma)] */ _forced_comma_ ) )
					{
						goto __exit_loop_items__;
					}
					Matchine.MatcherOps.AddBinding( /* [bind(commas)] */ ref _forced_commas_, /* [bind(comma)] */ _forced_comma_ );
					_cursor_.Commit();
					goto __loop_items__;
				}
			
				__exit_loop_items__:
				Matchine.MatcherOps.SetLength( /* [bind(commas)] */ _forced_commas_ , _checkpoint_/* [bind(clp_items_commas)] */ .commas );
				Matchine.MatcherOps.SetLength( /* [bind(items)] */ _forced_items_ , _checkpoint_/* [bind(clp_items_commas)] */ .tli );
				/* [bind(comma)] */ _forced_comma_ = _checkpoint_/* [bind(clp_items_commas)] */ .comma;
			
				__end_items__:
				_cursor_.Rollback();
				if( ! _cursor_.MoveNext() )
				{
					goto __0_exit__;
				}
				if( !(  _cursor_.Value  != null && _cursor_.Value.MλMatch( Tokens._RPAR, this ) ) )
				{
					MλFailed( _cursor_.Value );
					goto __0_exit__;
				}
				else
			
				{
					MλMatched( _cursor_.Value );
			
					_forced_b_/* [bind(b)] */ = _cursor_.Value;		
				}
				goto __20_exit__;
			}
		__0_exit__:;
			_cursor_.Reset( _root_ );
			goto __21_exit__;
		__20_exit__:;
			_cursor_.SyncParent();
			// Trailing commas never reach the factory, so the commas list holds one entry fewer
			// than items, or stays at its default when there is a single item.
			return CreateTypeList( /* [bind(a)] */ _forced_a_, /* [bind(items)] */ _forced_items_, /* [bind(commas)] */ _forced_commas_, /* [bind(b)] */ _forced_b_ );
		__21_exit__:;
			;
			return _result_node_;
		}
			
		/// <summary>
		/// Optional ONLY followed by a Name. If the first token is not ONLY, or Name fails after
		/// ONLY, the rule rewinds once and parses Name from the first token with the ONLY binding
		/// reset.
		/// </summary>
		protected AnsiSql.AST.SqlTypeListItem TypeListItem(in Fragment<Token> s)
		{
			Matchine.CursorForFragment<Token> _cursor_;
			var _state_ = 0u;
			var _root_ = default( int );
			var _forced_d_ = default( Token );
			var _out_name_ = default( AnsiSql.AST.SqlName );
			var _result_ = default( AnsiSql.AST.SqlName );
			var _result_node_ = default( AnsiSql.AST.SqlTypeListItem );
			Token _default_d_ = _forced_d_;

			if( ! s.MλAlloc( out _cursor_ ) ) 
			{
				goto __0_exit__;
			}
			
			_root_ = _cursor_.RootIndex;
			_cursor_.Save();
			if( ! _cursor_.MoveNext() )
			{
				_state_ |= 1u;
			}
			else
			{
				 _state_ &= ~1u;
			
				 _default_d_ = _forced_d_;
				if( !(  _cursor_.Value  != null && _cursor_.Value.MλMatch( Tokens._ONLY, this ) ) )
				{
					MλFailed( _cursor_.Value );
					goto __0_exit__;
				}
				else
			
				{
					MλMatched( _cursor_.Value );
			
					_forced_d_/* [bind(d)] */ = _cursor_.Value;		
				}
			}
			__1_exit__:;
			_cursor_.Save();
			_out_name_/* [bind(name)] */ = /* [bind(name)] */ this.Name( _cursor_.CreateFragment() /* type-child */ );
			if( FailTest.MatcherOps.MλIsFail( _out_name_ /* [bind(name)] */ ) )
			{
				_cursor_.Rollback();
			}
			else
			{
				_cursor_.Sync();
				_cursor_.Commit();
			
				_result_ = _out_name_;
				goto __3_exit__;
			}
			__0_exit__:;
			if( ( _state_ & ( 1u ) ) == 0u )
			{
				_cursor_.Restore();
				_state_ |= 1u;
				_forced_d_/* [bind(d)] */ = _default_d_;
				goto __1_exit__;
			}
			_cursor_.Rollback();
			_cursor_.Reset( _root_ );
			goto __4_exit__;
		__3_exit__:;
			_cursor_.SyncParent();
			return CreateTypeListItem( /* [bind(d)] */ _forced_d_, /* [bind(name)] */ _result_ );
		__4_exit__:;
			;
			return _result_node_;
		}
		
		/// <summary>
		/// Matches one of TABLE, MULTISET, LATERAL or ARRAY followed by a SubQuery. All four tests
		/// read the same token, since MoveNext runs once; bits 1, 2 and 4 mark MULTISET, LATERAL
		/// and ARRAY as tried, so each is tested at most once.
		/// </summary>
		protected virtual AnsiSql.AST.SqlExpr ExprByQuery(in Fragment<Token> s)
		{
			Matchine.CursorForFragment<Token> _cursor_;
			var _state_ = 0u;
			var _root_ = default( int );
			var _forced_forkeyword_ = default( Token );
			var _out_query_ = default( AnsiSql.AST.SqlSubQuery );
			var _result_ = default( AnsiSql.AST.SqlSubQuery );
			var _result_node_ = default( AnsiSql.AST.SqlExpr );

			if( ! s.MλAlloc( out _cursor_ ) ) 
			{
				goto __1_exit__;
			}
			
			_root_ = _cursor_.RootIndex;
			if( ! _cursor_.MoveNext() )
			{
				// Empty fragment: there is no token to test, so the rule resets and fails.
				goto __3_exit__;
			}
			_cursor_.Save();
			// All alternative bits start cleared, so every keyword after TABLE gets exactly one
			// test.
			_state_ &= ~4u;
			_state_ &= ~2u;
			_state_ &= ~1u;
			if( !(  _cursor_.Value  != null && _cursor_.Value.MλMatch( Tokens._TABLE, this ) ) )
			{
				MλFailed( _cursor_.Value );
				goto __2_exit__;
			}
			else
			
			{
				MλMatched( _cursor_.Value );
			}
		// Shared continuation for all four keywords: binds whichever keyword matched, then parses
		// the subquery.
		__merge_1__:
			_forced_forkeyword_/* [bind(forkeyword)] */ = _cursor_.Value;		
			_cursor_.Save();
			_out_query_/* [bind(query)] */ = /* [bind(query)] */ this.SubQuery( _cursor_.CreateFragment() /* type-child */ );
			if( FailTest.MatcherOps.MλIsFail( _out_query_ /* [bind(query)] */ ) )
			{
				_cursor_.Rollback();
			}
			else
			{
				_cursor_.Sync();
				_cursor_.Commit();
			
				_result_ = _out_query_;
				goto __12_exit__;
			}
		// SubQuery failed after a keyword: restore to the saved position and go on with any
		// keyword test not yet tried.
		__1_exit__:;
			_cursor_.Restore();
		__2_exit__:;
			if( ( _state_ & ( 1u ) ) == 0u )
			{
				_state_ |= 1u;
				if( !(  _cursor_.Value  != null && _cursor_.Value.MλMatch( Tokens._MULTISET, this ) ) )
				{
					MλFailed( _cursor_.Value );
				}
				else
			
				{
					MλMatched( _cursor_.Value );
			
					goto __merge_1__;
				}
			}
			if( ( _state_ & ( 2u ) ) == 0u )
			{
				_state_ |= 2u;
				if( !(  _cursor_.Value  != null && _cursor_.Value.MλMatch( Tokens._LATERAL, this ) ) )
				{
					MλFailed( _cursor_.Value );
				}
				else
			
				{
					MλMatched( _cursor_.Value );
			
					goto __merge_1__;
				}
			}
			if( ( _state_ & ( 4u ) ) == 0u )
			{
				_state_ |= 4u;
				if( !(  _cursor_.Value  != null && _cursor_.Value.MλMatch( Tokens._ARRAY, this ) ) )
				{
					MλFailed( _cursor_.Value );
				}
				else
			
				{
					MλMatched( _cursor_.Value );
			
					goto __merge_1__;
				}
			}
			// No alternative led to a subquery: drop the save point, reset to the root and return
			// the default node.
			_cursor_.Rollback();
		__3_exit__:;
			_cursor_.Reset( _root_ );
			goto __13_exit__;
		__12_exit__:;
			_cursor_.SyncParent();
			// The factory receives the matched keyword token and the subquery node.
			return CreateExprByQuery( /* [bind(forkeyword)] */ _forced_forkeyword_, /* [bind(query)] */ _result_ );
		__13_exit__:;
			;
			return _result_node_;
		}
	}
}
