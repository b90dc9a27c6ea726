/*
 * Extends the SQL parser with dialect rules that each take a token fragment and return either a
 * syntax-tree node or null. Every rule allocates a cursor over its input and records the start
 * index, then tries its alternatives in order. Where a rule calls a sub-rule, it first calls Save
 * and runs the sub-rule on a child fragment; on failure it calls Rollback, and on success it calls
 * Sync and then Commit. A successful match normally calls SyncParent so the caller's fragment
 * moves past the consumed tokens, while a failed one resets to the recorded start so the caller
 * can try something else. Type feeds BuiltInType, which tries dialect types before the inherited
 * rule, and TypeAliasKeyword likewise falls back to the inherited keyword rule.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using static Miberia.AnsiSql.Parser.Tokens;
using static Miberia.T12Data.Sql.Parser.Tokens;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser
{
	///<summary>
	///<para>No summary available. See the definition of<br/>
	///	the non-terminal at that branch below for documentation.</para>
	///</summary>
	///
	public partial class TdParser: SqlParser
	{
		/// <summary>
		/// Parses an optional time literal followed by an optional TIME keyword, and succeeds when
		/// at least one of the two is present. Bit 1 of _u marks the literal as already skipped and
		/// bit 0 marks the keyword as skipped, so each optional part is retried as absent at most
		/// once before the rule gives up.
		/// </summary>
		private  TdDefaultOptionTime DefaultOptionTime (in Fragment<Token> _s)
		{ // DefaultOptionTime c<2 >
			 var _b = default( CursorForFragment<Token> );
			uint _u = 0;
			var _mark0 = 0;
			var _mark1 = 0;
			 SqlTimeLiteral _r1 = null, _r0 = null;
			Slice<Token> _e = default( Slice<Token> );
			Token _r2 = null, _xr2 = _r2;
			// _bModified keeps the result value from before the literal attempt, so skipping the
			// literal can put _r0 back to it (null here).
			SqlTimeLiteral _bModified = _r0;
			if (!_s.MλAlloc(ref _b))
			{
				goto _l2;
			}
			_mark1 = _b.c.RootIndex;
			_b.c.Save();
			_u &= 0xFFFFFFFD;
			_bModified = _r0;
			_b.c.Save();
			// The literal parses on a child fragment; a failure rolls back to the Save and jumps
			// to _l3, which retries from _l0 with the literal treated as absent.
			_r1 = TimeLiteral(_b.c.CreateFragment());
			if (_r1.MλIsFail())
			{
				_b.c.Rollback();
				goto _l3;
			}
			_b.c.Sync();
			_b.c.Commit();
			_r0 = _r1;
			// Start of the keyword part, reached either after a matched literal or after the
			// literal was skipped. _mark0 is one past the current root index and marks where the
			// keyword slice built at _l1 begins.
			_l0: // DefaultOptionTime
			_mark0 = _b.c.RootIndex + 1;
			_b.c.Save();
			// With no token left the keyword counts as absent through bit 0; the check after _l1
			// then decides whether the literal alone is enough.
			if (!_b.c.MoveNext())
			{
				_u |= 0b1U;	// Setting last item failed
			}
			else
			{
				_u &= 0xFFFFFFFE;	// Setting last item as matched
				_xr2 = _r2;
				// A token that is not TIME sends control to _l2, where the keyword is retried as
				// absent; if the literal matched, _r0 holds it, _r2 stays null, and the rule still
				// succeeds.
				if (_b.c.Value == null || !_b.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TIME, this, default( RObjectType )))
				{
					MλFailed(_b.c.Value);
					goto _l2;
				}
				MλMatched(_b.c.Value);
				_r2 = _b.c.Value;
			}
			_l1: //
			_b.c.CreateSlice((_mark0), ref _e);
			// Success needs at least one part. With neither, control falls into _l2 and _l3 with
			// both bits now set, so the cursor rolls back, resets to _mark1, and null is returned.
			if ((_r0 != null || _r2 != null))
			{
				goto _l4;
			}
			_l2:;
			// Bit 0 clear means the keyword has not yet been tried as absent: restore the saved
			// position, mark it skipped, put _r2 back, and re-check at _l1.
			if ((_u & 1) == 0)
			{
				{_b.c.Restore(); _u |= 0b1U; _r2 = _xr2; goto _l1;}		}
			_b.c.Rollback();
			_l3:;
			if ((_u & 2) == 0)
			{
				{_b.c.Restore(); _u |= 0b10U; _r0 = _bModified; goto _l0;}		}
			_b.c.Rollback();
			_b.c.Reset(( _mark1 ));
			goto _l5;
			_l4:;
			_b.c.SyncParent();
			// Either argument may be null, but not both; when the literal fails and the next token
			// is TIME, the node gets (null, that token).
			return CreateDefaultOptionTime(_r0, _r2);
			
			_l5:;
			return null; //DefaultOptionTime
		}

		/// <seealso cref="TdParser.DefaultOptionSession"/>
		private  TdDefaultOptionSession DefaultOptionSession (in Fragment<Token> _s)
		{ // DefaultOptionSession c<0 >
			 // Matches exactly one SESSION token. On a match the parent fragment advances past it
			 // and the node is built from that token; on an empty fragment or any other token the
			 // cursor resets to its start and null is returned.
			 var _b = default( CursorForFragment<Token> );
			var _mark1 = 0;
			Token _r0 = null;
			if (_s.MλAlloc(ref _b))
			{
				_mark1 = _b.c.RootIndex;
				if (_b.c.MoveNext())
				{
					if (_b.c.Value != null && _b.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SESSION, this, default( RObjectType )))
					{
						MλMatched(_b.c.Value);
						_r0 = _b.c.Value;
						goto _l0;
					}
					else
					{
						MλFailed(_b.c.Value);
					}
				}
			}
			_l1: //
			_b.c.Reset(( _mark1 ));
			goto _l2;
			_l0:;
			_b.c.SyncParent();
			return CreateDefaultOptionSession(_r0);
			
			_l2:;
			return null; //DefaultOptionSession
		}

		/// <seealso cref="TdParser.DefaultOptionDatabase"/>
		private  TdDefaultOptionDatabase DefaultOptionDatabase (in Fragment<Token> _s)
		{ // DefaultOptionDatabase c<0 >
			 // Same shape as DefaultOptionSession, with DATABASE as the only accepted token.
			 var _b = default( CursorForFragment<Token> );
			var _mark1 = 0;
			Token _r0 = null;
			if (_s.MλAlloc(ref _b))
			{
				_mark1 = _b.c.RootIndex;
				if (_b.c.MoveNext())
				{
					if (_b.c.Value != null && _b.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DATABASE, this, default( RObjectType )))
					{
						MλMatched(_b.c.Value);
						_r0 = _b.c.Value;
						goto _l0;
					}
					else
					{
						MλFailed(_b.c.Value);
					}
				}
			}
			_l1: //
			_b.c.Reset(( _mark1 ));
			goto _l2;
			_l0:;
			_b.c.SyncParent();
			return CreateDefaultOptionDatabase(_r0);
			
			_l2:;
			return null; //DefaultOptionDatabase
		}

		/// <seealso cref="TdParser.CompressConstant"/>
		private  TdCompressConstant CompressConstant (in Fragment<Token> _s)
		{ // CompressConstant c<0 >
			 // Tries the NULL keyword first, then a literal expression; the node is built with
			 // exactly one of its two arguments set.
			 var _b = default( CursorForFragment<Token> );
			var _mark1 = 0;
			 SqlExpr _r0 = null;
			 SqlLiteralExpr _xr0 = null;
			Token _r1 = null;
			if (_s.MλAlloc(ref _b))
			{
				_mark1 = _b.c.RootIndex;
				if (_b.c.MoveNext())
				{
					if (_b.c.Value != null && _b.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NULL, this, default( RObjectType )))
					{
						MλMatched(_b.c.Value);
						_r1 = _b.c.Value;
						goto _l0;
					}
					else
					{
						MλFailed(_b.c.Value);
					}
				}
			}
			// The NULL branch failed, so the cursor resets and the literal alternative starts from
			// the same first token.
			_l1: //
			_b.c.Reset(( _mark1 ));
			goto _l2;
			_l0:;
			_b.c.SyncParent();
			return CreateCompressConstant(_r1, null);
			
			_l2:;
			// The cursor is allocated again from _s, so this alternative reads from the fragment's
			// start rather than after the rejected token.
			if (_s.MλAlloc(ref _b))
			{
				_mark1 = _b.c.RootIndex;
				_b.c.Save();
				_r0 = LiteralExpression(_b.c.CreateFragment());
				if (_r0.MλIsFail())
				{
					_b.c.Rollback();
				}
				else
				{
					_b.c.Sync();
					_b.c.Commit();
					{
						// LiteralExpression returns the wider SqlExpr type, and only an
						// SqlLiteralExpr result is accepted. Any other expression falls through to
						// the reset at _l4, and the rule returns null even though the sub-parse
						// itself succeeded.
						if (_r0 is SqlLiteralExpr _xr1)
						{
							_xr0 = _xr1;
							goto _l3;
						}
					}
				}
			}
			_l4: //
			_b.c.Reset(( _mark1 ));
			goto _l5;
			_l3:;
			_b.c.SyncParent();
			return CreateCompressConstant(null, _xr0);
			
			_l5:;
			return null; //CompressConstant
		}

		/// <seealso cref="TdParser.BetweenExpr"/>
		private  SqlExpr BetweenExpr (in Fragment<Token> _s)
		{ // BetweenExpr c<0 >
			 // Parses a unary operand and then hands it to AddExpression as the left side, so the
			 // returned expression is whatever AddExpression builds on top of that operand.
			 var _b = default( CursorForFragment<Token> );
			uint _u = 0;
			var _mark1 = 0;
			 SqlExpr _r3 = null, _r4 = null, _r2 = _r4;
			IList<SqlExprAlias> _xr0 = default( IList<SqlExprAlias> );
			var _a1 = 0;
			if (!_s.MλAlloc(ref _b))
			{
				goto _l2;
			}
			_mark1 = _b.c.RootIndex;
			_b.c.Save();
			_r3 = UnaryExpression(_b.c.CreateFragment());
			if (_r3.MλIsFail())
			{
				_b.c.Rollback();
				goto _l1;
			}
			_b.c.Sync();
			_b.c.Commit();
			_r2 = _r3;
			_b.c.Save();
			// AddExpression receives the already parsed operand in _r2, and its result replaces
			// _r2. A failure in either step rolls back and resets to _mark1, and null is returned.
			_r4 = AddExpression(_r2, _b.c.CreateFragment());
			if (_r4.MλIsFail())
			{
				_b.c.Rollback();
				goto _l1;
			}
			_b.c.Sync();
			_b.c.Commit();
			_r2 = _r4;
			_u &= 0xFFFFFFFE;	// Setting last item as matched
			// _a1 is the binding count before the alias check, so SetLength at _l2 can drop
			// anything appended on a path that is abandoned.
			_a1 = ( (_xr0 != null) ? _xr0.Count : 0 );	// enlist append action is executed, so is recorded the initial size
			// A result that is not an SqlExprAlias goes to _l2. Bit 0 is still clear there, so it
			// gets set; with _xr0 still null, control passes through _l0 to _l3 and _r2 is
			// returned.
			if (!(_r2 is SqlExprAlias _xr1))
			{
				goto _l2;
			}
			// An SqlExprAlias result is appended to _xr0. If the list is non-null afterwards, _l0
			// falls into _l1, the cursor resets, and null is returned instead of the expression.
			Zenletia.Matchine.Runtime.MatcherOps.AddBinding<SqlExprAlias, SqlExprAlias>(ref _xr0, _xr1);
			_l0: /*loop body*/
			if (_xr0 == null)
			{
				goto _l3;
			}
			_l1: //
			_b.c.Reset(( _mark1 ));
			goto _l4;
			_l2:;
			Zenletia.Matchine.Runtime.MatcherOps.SetLength(_xr0, _a1);
			if ((_u & 0b1UL) != 0)
			{
				goto _l1;
			}
			else
			{
				_u |= 0b1U;
				if (_xr0 == null)
				{
					goto _l0;
				}
				else
				{
					goto _l1;
				}
			}
			_l3:;
			_b.c.SyncParent();
			return _r2;
			
			_l4:;
			return null; //BetweenExpr
		}

		/// <seealso cref="TdParser.PreType"/>
		protected  SqlDataType PreType (IEnumerable<Token> _s)
		{ // PreType
			 // Entry point for a plain token sequence rather than a fragment: it wraps _s in an
			 // enumerable cursor, runs Type on a fragment of it, and returns the type, or null
			 // after resetting.
			 var _b = default( CursorForEnum<Token> );
			var _mark1 = 0;
			 SqlDataType _r0 = null, _r1 = null;
			Fragment<Token> _e;
			if (AllocOps.MλAlloc(_s, ref _b))
			{
				_mark1 = _b.c.RootIndex;
				_b.c.Save();
				_e = _b.c.CreateFragment();
				_r0 = Type(in _e);
				if (_r0.MλIsFail())
				{
					_b.c.Rollback();
				}
				else
				{
					_b.c.Sync();
					_b.c.Commit();
					_r1 = _r0;
					_b.c.SyncParent();
					return _r1;
				}
			}
			_b.c.Reset(( _mark1 ));
			return null; //PreType
		}

		protected override SqlDataType Type (in Fragment<Token> _s)
		{ // Type c<2 >
			 // Tries BuiltInType, then UserDefinedType. Each alternative reallocates the cursor
			 // from _s, so the second starts at the same token as the first; the first success
			 // wins, and null means neither matched.
			 var _b = default( CursorForFragment<Token> );
			var _mark1 = 0;
			 Miberia.AnsiSql.AST.SqlDataType _r0 = null, _r1 = null;
			Fragment<Token> _e;
			if (_s.MλAlloc(ref _b))
			{
				_mark1 = _b.c.RootIndex;
				_b.c.Save();
				_e = _b.c.CreateFragment();
				_r0 = BuiltInType(in _e);
				if (_r0.MλIsFail())
				{
					_b.c.Rollback();
				}
				else
				{
					_b.c.Sync();
					_b.c.Commit();
					_r1 = _r0;
					goto _l0;
				}
			}
			_l1: //
			_b.c.Reset(( _mark1 ));
			goto _l2;
			_l0:;
			_b.c.SyncParent();
			return _r1;
			
			_l2:;
			SqlUserDefinedType _r2 = null, _r3 = null;
			if (_s.MλAlloc(ref _b))
			{
				_mark1 = _b.c.RootIndex;
				_b.c.Save();
				_e = _b.c.CreateFragment();
				_r2 = UserDefinedType(in _e);
				if (_r2.MλIsFail())
				{
					_b.c.Rollback();
				}
				else
				{
					_b.c.Sync();
					_b.c.Commit();
					_r3 = _r2;
					goto _l3;
				}
			}
			_l4: //
			_b.c.Reset(( _mark1 ));
			goto _l5;
			_l3:;
			_b.c.SyncParent();
			return _r3;
			
			_l5:;
			return null; //Type
		}

		/// <seealso cref="TdParser.BuiltInType"/>
		protected  SqlDataType BuiltInType (in Fragment<Token> _s)
		{ // BuiltInType c<12 >
			 // Tries PeriodType, STGeometry, JsonType, DatasetType, XmlType and LongDataType in
			 // that order, then the inherited Type rule. Because the first success returns, a
			 // dialect type that matches shadows any reading the inherited rule would give the
			 // same tokens.
			 var _b = default( CursorForFragment<Token> );
			var _mark1 = 0;
			 TdPeriodType _r0 = null, _r1 = null;
			Fragment<Token> _e;
			if (_s.MλAlloc(ref _b))
			{
				_mark1 = _b.c.RootIndex;
				_b.c.Save();
				_e = _b.c.CreateFragment();
				_r0 = PeriodType(in _e);
				if (_r0.MλIsFail())
				{
					_b.c.Rollback();
				}
				else
				{
					_b.c.Sync();
					_b.c.Commit();
					_r1 = _r0;
					goto _l0;
				}
			}
			_l1: //
			_b.c.Reset(( _mark1 ));
			goto _l2;
			_l0:;
			_b.c.SyncParent();
			return _r1;
			
			_l2:;
			 // Each following alternative repeats the same steps: reallocate from _s, record the
			 // start, run the sub-rule on a child fragment, and reset before moving on if it
			 // fails.
			 TdSTGeometry _r2 = null, _r3 = null;
			if (_s.MλAlloc(ref _b))
			{
				_mark1 = _b.c.RootIndex;
				_b.c.Save();
				_e = _b.c.CreateFragment();
				_r2 = STGeometry(in _e);
				if (_r2.MλIsFail())
				{
					_b.c.Rollback();
				}
				else
				{
					_b.c.Sync();
					_b.c.Commit();
					_r3 = _r2;
					goto _l3;
				}
			}
			_l4: //
			_b.c.Reset(( _mark1 ));
			goto _l5;
			_l3:;
			_b.c.SyncParent();
			return _r3;
			
			_l5:;
			 TdJsonType _r4 = null, _r5 = null;
			if (_s.MλAlloc(ref _b))
			{
				_mark1 = _b.c.RootIndex;
				_b.c.Save();
				_e = _b.c.CreateFragment();
				_r4 = JsonType(in _e);
				if (_r4.MλIsFail())
				{
					_b.c.Rollback();
				}
				else
				{
					_b.c.Sync();
					_b.c.Commit();
					_r5 = _r4;
					goto _l6;
				}
			}
			_l7: //
			_b.c.Reset(( _mark1 ));
			goto _l8;
			_l6:;
			_b.c.SyncParent();
			return _r5;
			
			_l8:;
			 TdDatasetType _r6 = null, _r7 = null;
			if (_s.MλAlloc(ref _b))
			{
				_mark1 = _b.c.RootIndex;
				_b.c.Save();
				_e = _b.c.CreateFragment();
				_r6 = DatasetType(in _e);
				if (_r6.MλIsFail())
				{
					_b.c.Rollback();
				}
				else
				{
					_b.c.Sync();
					_b.c.Commit();
					_r7 = _r6;
					goto _l9;
				}
			}
			_l10: //
			_b.c.Reset(( _mark1 ));
			goto _l11;
			_l9:;
			_b.c.SyncParent();
			return _r7;
			
			_l11:;
			 TdXmlType _r8 = null, _r9 = null;
			if (_s.MλAlloc(ref _b))
			{
				_mark1 = _b.c.RootIndex;
				_b.c.Save();
				_e = _b.c.CreateFragment();
				_r8 = XmlType(in _e);
				if (_r8.MλIsFail())
				{
					_b.c.Rollback();
				}
				else
				{
					_b.c.Sync();
					_b.c.Commit();
					_r9 = _r8;
					goto _l12;
				}
			}
			_l13: //
			_b.c.Reset(( _mark1 ));
			goto _l14;
			_l12:;
			_b.c.SyncParent();
			return _r9;
			
			_l14:;
			 TdLongDataType _r10 = null, _r11 = null;
			if (_s.MλAlloc(ref _b))
			{
				_mark1 = _b.c.RootIndex;
				_b.c.Save();
				_e = _b.c.CreateFragment();
				_r10 = LongDataType(in _e);
				if (_r10.MλIsFail())
				{
					_b.c.Rollback();
				}
				else
				{
					_b.c.Sync();
					_b.c.Commit();
					_r11 = _r10;
					goto _l15;
				}
			}
			_l16: //
			_b.c.Reset(( _mark1 ));
			goto _l17;
			_l15:;
			_b.c.SyncParent();
			return _r11;
			
			_l17:;
			 SqlDataType _r12 = null, _r13 = null;
			if (_s.MλAlloc(ref _b))
			{
				_mark1 = _b.c.RootIndex;
				// MoveNext here only checks that the fragment has a token; the inherited rule is
				// then given the original _s, not this cursor.
				if (_b.c.MoveNext())
				{
					// base.Type calls the SqlParser implementation directly, so it does not
					// dispatch back into the Type override above and from there into BuiltInType
					// again.
					_r12 = base.Type(in _s);
					if (!_r12.MλIsFail())
					{
						_r13 = _r12;
						goto _l18;
					}
				}
			}
			_l19: //
			_b.c.Reset(( _mark1 ));
			goto _l20;
			_l18:;
			// The base rule reported how far it read on _s itself; syncing this cursor (one token in)
			// would cut the type short.
			return _r13;
			
			_l20:;
			return null; //BuiltInType
		}

		/// <seealso cref="SqlParser.TypeAliasKeyword"/>
		protected override SqlTypeAliasKeywordBase TypeAliasKeyword (in Fragment<Token> _s)
		{ // TypeAliasKeyword c<6 >
			 // Accepts a single token that is BYTE, BYTES, GRAPHIC, NUMBER, VARBYTE or VARGRAPHIC
			 // and converts it with ToSqlTypeAlias. Otherwise it resets and defers to the
			 // inherited rule, which also receives an empty fragment.
			 var _b = default( CursorForFragment<Token> );
			uint _u = 0;
			var _mark0 = 0;
			 Token _r0 = null;
			if (!_s.MλAlloc(ref _b))
			{
				goto _l3;
			}
			_mark0 = _b.c.RootIndex;
			if (!_b.c.MoveNext())
			{
				goto _l2;
			}
			_b.c.Save();
			// Bits 0 to 4 of _u guard the five alternatives after BYTE, so each comparison runs
			// once against the same current token; the cursor is not advanced between them.
			_u &= 0xFFFFFFEF; // reseting current option as not matched yet
			_u &= 0xFFFFFFF7; // reseting current option as not matched yet
			_u &= 0xFFFFFFFB; // reseting current option as not matched yet
			_u &= 0xFFFFFFFD; // reseting current option as not matched yet
			_u &= 0xFFFFFFFE; // reseting current option as not matched yet
			// The unqualified Tokens here resolves to the Tokens class of this namespace, while
			// NUMBER further down is taken explicitly from the ANSI token set.
			if (_b.c.Value == null || !_b.c.Value.MλMatch<RObjectType>(Tokens._BYTE, this, default( RObjectType )))
			{
				MλFailed(_b.c.Value); // c<14>
				goto _l1;
			}
			MλMatched(_b.c.Value); // c<1>
			_l0: // Case 1 body
			_r0 = _b.c.Value;
			goto _l4;
			_l1: // Case 2 body
			if ((_u & 0b1UL) == 0) // match guard
			{
				_u |= 0b1U; // Setting current case execution as done
				if (_b.c.Value != null && _b.c.Value.MλMatch<RObjectType>(Tokens._BYTES, this, default( RObjectType )))
				{
					MλMatched(_b.c.Value); // c<1>
					goto _l0;
				}
				else
				{
					MλFailed(_b.c.Value); // c<14>
				}
			}
			if ((_u & 0b10UL) == 0) // match guard
			{
				_u |= 0b10U; // Setting current case execution as done
				if (_b.c.Value != null && _b.c.Value.MλMatch<RObjectType>(Tokens._GRAPHIC, this, default( RObjectType )))
				{
					MλMatched(_b.c.Value); // c<1>
					goto _l0;
				}
				else
				{
					MλFailed(_b.c.Value); // c<14>
				}
			}
			if ((_u & 0b100UL) == 0) // match guard
			{
				_u |= 0b100U; // Setting current case execution as done
				if (_b.c.Value != null && _b.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NUMBER, this, default( RObjectType )))
				{
					MλMatched(_b.c.Value); // c<1>
					goto _l0;
				}
				else
				{
					MλFailed(_b.c.Value); // c<14>
				}
			}
			if ((_u & 0b1000UL) == 0) // match guard
			{
				_u |= 0b1000U; // Setting current case execution as done
				if (_b.c.Value != null && _b.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._VARBYTE, this, default( RObjectType )))
				{
					MλMatched(_b.c.Value); // c<1>
					goto _l0;
				}
				else
				{
					MλFailed(_b.c.Value); // c<14>
				}
			}
			if ((_u & 0b10000UL) == 0) // match guard
			{
				_u |= 0b10000U; // Setting current case execution as done
				if (_b.c.Value != null && _b.c.Value.MλMatch<RObjectType>(Tokens._VARGRAPHIC, this, default( RObjectType )))
				{
					MλMatched(_b.c.Value); // c<1>
					goto _l0;
				}
				else
				{
					MλFailed(_b.c.Value); // c<14>
				}
			}
				// No keyword matched: undo the Save, reset to _mark0, and let
				// base.TypeAliasKeyword read _s from its start.
				_b.c.Rollback();
			_l2:;
			_b.c.Reset(( _mark0 ));
			goto _l5;
			_l3:;
			_b.c.Restore();
			goto _l1;
			_l4:;
			_b.c.SyncParent();
			// The parent fragment advances past the one keyword token before it is converted.
			return ToSqlTypeAlias(_r0);
			
			_l5:;
			return base.TypeAliasKeyword(in _s);
		}
	}
}
