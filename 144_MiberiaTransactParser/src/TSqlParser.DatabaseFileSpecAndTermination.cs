/*
 * Recursive-descent rules of the T-SQL parser that read a parenthesized database file
 * specification, the termination clauses of a database option change (ROLLBACK AFTER n [SECONDS],
 * ROLLBACK IMMEDIATE, NO_WAIT), a user-access option keyword, and a SET option list with an
 * optional WITH termination. Each rule gets a cursor over its input fragment, records the start
 * index, and walks the tokens in order, reporting each token test through MλMatched or MλFailed. A
 * nested rule runs on a child fragment between Save and either Rollback or Sync plus Commit. On
 * success SyncParent is called before a Create factory builds the node; on a miss the cursor is
 * reset to the start and default is returned, which callers test with MλIsFail.
 * SetOptionWithTermination calls WithTermination, which calls Termination, which tries the three
 * termination rules.
 */
using System;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;

using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.Parser;

using Zenletia.Parsers.Coco;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Parser
{
	public partial class TSqlParser : Miberia.AnsiSql.Parser.SqlParser
	{
		/// <summary>
		/// Matches "( NAME = expr , FILENAME = expr )" in exactly that order, with both values
		/// parsed by Expression. The do/while(false) is only a block to break out of, and each
		/// break falls through to the reset at the end, so a partial match never leaves the cursor
		/// advanced.
		/// </summary>
		protected virtual Miberia.Transact.Sql.Ast.TSqlDatabaseFileSpec DatabaseFileSpec(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
			int p0 = default;
			Zenletia.Parsers.Coco.Token _LPAR = default;
			Zenletia.Parsers.Coco.Token _NAME = default;
			Zenletia.Parsers.Coco.Token _EQ = default;
			Miberia.AnsiSql.AST.SqlExpr rhs = default;
			Miberia.AnsiSql.AST.SqlExpr _rhs = default;
			Zenletia.Parsers.Coco.Token _COMMA = default;
			Zenletia.Parsers.Coco.Token _IDENT = default;
			Zenletia.Parsers.Coco.Token _EQ2 = default;
			Miberia.AnsiSql.AST.SqlExpr fileSpecVal  = default;
			Miberia.AnsiSql.AST.SqlExpr _fileSpecVal = default;
			Zenletia.Parsers.Coco.Token _RPAR = default;

			if ( s.MλAlloc( ref c ) )
			{
				// p0 is the start position that every failure path restores through Reset.
				p0 = c.c.RootIndex;
				do
				{
					if ( !c.c.MoveNext() )
					{
						break;
					}
					// A null current value counts as a miss, the same as a token of the wrong
					// kind.
					if ( !(( c.c.Value is not null ) && c.c.Value.MλMatch<RObjectType>( Miberia.AnsiSql.Parser.Tokens._LPAR, this, default )) )
					{
						this.MλFailed( c.c.Value );
						break;
					}
					this.MλMatched( c.c.Value );
					_LPAR = c.c.Value;
					if ( !c.c.MoveNext() )
					{
						break;
					}
					if ( !(( c.c.Value is not null ) && c.c.Value.MλMatch<RObjectType>( Miberia.AnsiSql.Parser.Tokens._NAME, this, default )) )
					{
						this.MλFailed( c.c.Value );
						break;
					}
					this.MλMatched( c.c.Value );
					_NAME = c.c.Value;
					if ( !c.c.MoveNext() )
					{
						break;
					}
					if ( !(( c.c.Value is not null ) && c.c.Value.MλMatch<RObjectType>( Miberia.AnsiSql.Parser.Tokens._EQ, this, default )) )
					{
						this.MλFailed( c.c.Value );
						break;
					}
					this.MλMatched( c.c.Value );
					_EQ = c.c.Value;
					// Save comes before a child fragment is handed to Expression, so a failed
					// expression is undone with Rollback; on success Sync and Commit move this
					// cursor past the tokens the expression consumed.
					c.c.Save();
					Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
					_rhs = Expression( ref fragment );
					if ( _rhs.MλIsFail() )
					{
						c.c.Rollback();
						break;
					}
					c.c.Sync();
					c.c.Commit();
					rhs = _rhs;
					if ( !c.c.MoveNext() )
					{
						break;
					}
					if ( !(( c.c.Value is not null ) && c.c.Value.MλMatch<RObjectType>( Miberia.AnsiSql.Parser.Tokens._COMMA, this, default )) )
					{
						this.MλFailed( c.c.Value );
						break;
					}
					this.MλMatched( c.c.Value );
					_COMMA = c.c.Value;
					if ( !c.c.MoveNext() )
					{
						break;
					}
					if ( !(( c.c.Value is not null ) && c.c.Value.MλMatch<RObjectType>( Miberia.AnsiSql.Parser.Tokens._IDENT, this, default )) )
					{
						this.MλFailed( c.c.Value );
						break;
					}
					this.MλMatched( c.c.Value );
					_IDENT = c.c.Value;
					// The second name must be an identifier spelled as the Filename keyword. Any
					// other identifier ends the rule here with no MλFailed report, because the
					// token itself already matched _IDENT.
					if ( !IsIdentWord( _IDENT, Miberia.Transact.Sql.Ast.Keyword.Filename ) ||
						!c.c.MoveNext() )
					{
						break;
					}
					if ( !(( c.c.Value is not null ) && c.c.Value.MλMatch<RObjectType>( Miberia.AnsiSql.Parser.Tokens._EQ, this, default )) )
					{
						this.MλFailed( c.c.Value );
						break;
					}
					this.MλMatched( c.c.Value );
					_EQ2 = c.c.Value;
					c.c.Save();
					fragment = c.c.CreateFragment();
					_fileSpecVal = Expression( ref fragment );
					if ( _fileSpecVal.MλIsFail() )
					{
						c.c.Rollback();
						break;
					}
					c.c.Sync();
					c.c.Commit();
					fileSpecVal = _fileSpecVal;
					if ( !c.c.MoveNext() )
					{
						break;
					}
					if ( !(( c.c.Value is not null ) && c.c.Value.MλMatch<RObjectType>( Miberia.AnsiSql.Parser.Tokens._RPAR, this, default )) )
					{
						this.MλFailed( c.c.Value );
						break;
					}
					this.MλMatched( c.c.Value );
					_RPAR = c.c.Value;
					// SyncParent runs only after the closing parenthesis, so the caller's cursor
					// moves only on a full match.
					c.c.SyncParent();
					return CreateDatabaseFileSpec(_LPAR,_NAME,_EQ,rhs,_COMMA,_IDENT,_EQ2,fileSpecVal,_RPAR);
				} while ( false );
			}
			// Every break above lands here; an allocation failure also reaches this point.
			c.c.Reset( p0 );
			return default;
		}
		/// <summary>
		/// Matches ROLLBACK AFTER followed by an integer literal and an optional SECONDS keyword.
		/// For "ROLLBACK AFTER 30" the node gets three tokens and a null _SECONDS; for "ROLLBACK
		/// AFTER 30 SECONDS" the fourth token is consumed as well.
		/// </summary>
		protected virtual Miberia.Transact.Sql.Ast.TSqlRollbackAfterValue RollbackAfterValue(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
			int p0 = default;
			Zenletia.Parsers.Coco.Token _ROLLBACK = default;
			Zenletia.Parsers.Coco.Token _AFTER = default;
			Zenletia.Parsers.Coco.Token _INTCON = default;
			Zenletia.Parsers.Coco.Token _SECONDS = default;

			if ( s.MλAlloc( ref c ) )
			{
				p0 = c.c.RootIndex;
				do
				{
					if ( !c.c.MoveNext() )
					{
						break;
					}
					if ( !(( c.c.Value is not null ) && c.c.Value.MλMatch<RObjectType>( Miberia.AnsiSql.Parser.Tokens._ROLLBACK, this, default )) )
					{
						this.MλFailed( c.c.Value );
						break;
					}
					this.MλMatched( c.c.Value );
					_ROLLBACK = c.c.Value;
					if ( !c.c.MoveNext() )
					{
						break;
					}
					if ( !(( c.c.Value is not null ) && c.c.Value.MλMatch<RObjectType>( Miberia.AnsiSql.Parser.Tokens._AFTER, this, default )) )
					{
						this.MλFailed( c.c.Value );
						break;
					}
					this.MλMatched( c.c.Value );
					_AFTER = c.c.Value;
					if ( !c.c.MoveNext() )
					{
						break;
					}
					if ( !(( c.c.Value is not null ) && c.c.Value.MλMatch<RObjectType>( Miberia.AnsiSql.Parser.Tokens._INTCON, this, default )) )
					{
						this.MλFailed( c.c.Value );
						break;
					}
					this.MλMatched( c.c.Value );
					_INTCON = c.c.Value;
					// Save marks the position after the integer, so a next token that is not
					// SECONDS is given back with Restore and left for the caller. When there is no
					// next token, nothing is restored and the rule still succeeds.
					c.c.Save();
					if ( c.c.MoveNext() )
					{
						if ( ( c.c.Value is not null ) && c.c.Value.MλMatch<RObjectType>( Miberia.AnsiSql.Parser.Tokens._SECONDS, this, default ) )
						{
							this.MλMatched( c.c.Value );
							_SECONDS = c.c.Value;
						}
						else
						{
							this.MλFailed( c.c.Value );
							c.c.Restore();
						}
					}
					c.c.SyncParent();
					return CreateRollbackAfterValue(_ROLLBACK,_AFTER,_INTCON,_SECONDS);
				} while ( false );
				// Reached only when a break leaves the loop after allocation succeeded.
				c.c.Reset( p0 );
				return default;
			}
			// Reached only when the fragment cannot be allocated; the default node is returned.
			c.c.Reset( p0 );
			return default;
		}
		/// <summary>
		/// Matches the two-token form ROLLBACK IMMEDIATE; both tokens are required and nothing
		/// follows them.
		/// </summary>
		protected virtual Miberia.Transact.Sql.Ast.TSqlRollbackImmediate RollbackImmediate(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
			int p0 = default;
			Zenletia.Parsers.Coco.Token _ROLLBACK = default;
			Zenletia.Parsers.Coco.Token _IMMEDIATE = default;

			if ( s.MλAlloc( ref c ) )
			{
				p0 = c.c.RootIndex;
				do
				{
					if ( !c.c.MoveNext() )
					{
						break;
					}
					if ( !(( c.c.Value is not null ) && c.c.Value.MλMatch<RObjectType>( Miberia.AnsiSql.Parser.Tokens._ROLLBACK, this, default )) )
					{
						this.MλFailed( c.c.Value );
						break;
					}
					this.MλMatched( c.c.Value );
					_ROLLBACK = c.c.Value;
					if ( !c.c.MoveNext() )
					{
						break;
					}
					if ( !(( c.c.Value is not null ) && c.c.Value.MλMatch<RObjectType>( Miberia.AnsiSql.Parser.Tokens._IMMEDIATE, this, default )) )
					{
						this.MλFailed( c.c.Value );
						break;
					}
					this.MλMatched( c.c.Value );
					_IMMEDIATE = c.c.Value;
					c.c.SyncParent();
					return CreateRollbackImmediate(_ROLLBACK,_IMMEDIATE);
				} while ( false );
			}
			c.c.Reset( p0 );
			return default;
		}
		/// <summary>
		/// Matches a single NO_WAIT token; any other token, or a fragment with no tokens, gives
		/// default.
		/// </summary>
		protected virtual Miberia.Transact.Sql.Ast.TSqlNoWait NoWait(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
			int p0 = default;
			Zenletia.Parsers.Coco.Token _NO_WAIT = default;

			if ( s.MλAlloc( ref c ) )
			{
				p0 = c.c.RootIndex;
				if ( c.c.MoveNext() )
				{
					if ( ( c.c.Value is not null ) && c.c.Value.MλMatch<RObjectType>( Tokens._NO_WAIT, this, default ) )
					{
						this.MλMatched( c.c.Value );
						_NO_WAIT = c.c.Value;
						c.c.SyncParent();
						return CreateNoWaitTermination(_NO_WAIT);
					}
					this.MλFailed( c.c.Value );
				}
			}
			c.c.Reset( p0 );
			return default;
		}
		/// <summary>
		/// Tries three alternatives in a fixed order and returns the first that succeeds, typed as
		/// ITSqlTermination. The order matters because RollbackAfterValue and RollbackImmediate
		/// both begin with ROLLBACK: for "ROLLBACK IMMEDIATE" the first attempt fails at the second
		/// token, is rolled back, and the second attempt parses from the same start.
		/// </summary>
		protected virtual Miberia.Transact.Sql.Ast.ITSqlTermination Termination(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
			int p0 = default;
			Fragment<Zenletia.Parsers.Coco.Token> fragment;
			Miberia.Transact.Sql.Ast.TSqlRollbackAfterValue _t = default;
			Miberia.Transact.Sql.Ast.TSqlRollbackAfterValue t = default;
			Miberia.Transact.Sql.Ast.TSqlRollbackImmediate _t2 = default;
			Miberia.Transact.Sql.Ast.TSqlRollbackImmediate t2 = default;
			Miberia.Transact.Sql.Ast.TSqlNoWait _t3 = default;
			Miberia.Transact.Sql.Ast.TSqlNoWait t3 = default;

			if ( s.MλAlloc( ref c ) )
			{
				p0 = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				_t = RollbackAfterValue( in fragment );
				if ( !_t.MλIsFail() )
				{
					c.c.Sync();
					c.c.Commit();
					t = _t;
					c.c.SyncParent();
					return t;
				}
				c.c.Rollback();
			}
			// Resetting to p0 before the next alternative allocates a fresh cursor makes each
			// attempt start at the same token.
			c.c.Reset( p0 );

			if ( s.MλAlloc( ref c ) )
			{
				p0 = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				_t2 = RollbackImmediate( in fragment );
				if ( !_t2.MλIsFail() )
				{
					c.c.Sync();
					c.c.Commit();
					t2 = _t2;
					c.c.SyncParent();
					return t2;
				}
				c.c.Rollback();
			}
			c.c.Reset( p0 );

			if ( s.MλAlloc( ref c ) )
			{
				p0 = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				_t3 = NoWait( in fragment );
				if ( !_t3.MλIsFail() )
				{
					c.c.Sync();
					c.c.Commit();
					t3 = _t3;
					c.c.SyncParent();
					return t3;
				}
				c.c.Rollback();
			}
			c.c.Reset( p0 );
			// None of the three alternatives matched.
			return default;
		}
		/// <summary>
		/// Accepts one of SINGLE_USER, RESTRICTED_USER or MULTI_USER as a single token and wraps
		/// that token in the node.
		/// </summary>
		protected virtual Miberia.Transact.Sql.Ast.TSqlDbUserAccessOption DbUserAccessOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
			int p0 = default;
			bool matched = false;
			Zenletia.Parsers.Coco.Token option = default;

			if ( s.MλAlloc( ref c ) )
			{
				p0 = c.c.RootIndex;
				if ( !c.c.MoveNext() )
				{
					c.c.Reset( p0 );
					return default;
				}
				// The cursor advances only once; the keyword tests that follow all examine this
				// same token, so for MULTI_USER two misses are reported before the match.
				c.c.Save();
				if ( ( c.c.Value is not null ) && c.c.Value.MλMatch<RObjectType>( Tokens._SINGLE_USER, this, default ) )
				{
					this.MλMatched( c.c.Value );
					matched = true;
				}
				else
				{
					this.MλFailed( c.c.Value );
				}
			}
			else
			{
				c.c.Restore();
			}
			if ( !matched )
			{
				if ( ( c.c.Value is not null ) && c.c.Value.MλMatch<RObjectType>( Tokens._RESTRICTED_USER, this, default ) )
				{
					this.MλMatched( c.c.Value );
					matched = true;
				}
				else
				{
					this.MλFailed( c.c.Value );
					if ( ( c.c.Value is not null ) && c.c.Value.MλMatch<RObjectType>( Tokens._MULTI_USER, this, default ) )
					{
						this.MλMatched( c.c.Value );
						matched = true;
					}
					else
					{
						this.MλFailed( c.c.Value );
					}
				}
			}
			// None of the three keywords matched, so the saved point is rolled back and the cursor
			// reset to the start.
			if ( !matched )
			{
				c.c.Rollback();
				c.c.Reset( p0 );
				return default;
			}
			// The matched keyword is still the current token, so option is whichever of the three
			// it was.
			option = c.c.Value;
			c.c.SyncParent();
			return CreateDbUserAccessOption(option);
		}
		/// <summary>
		/// Matches WITH followed by a required termination; WITH on its own fails and resets to the
		/// start.
		/// </summary>
		protected virtual Miberia.Transact.Sql.Ast.TSqlWithTermination WithTermination(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
			int p0 = default;
			Zenletia.Parsers.Coco.Token _WITH = default;
			Miberia.Transact.Sql.Ast.ITSqlTermination _t = default;
			Miberia.Transact.Sql.Ast.ITSqlTermination t = default;

			if ( s.MλAlloc( ref c ) )
			{
				p0 = c.c.RootIndex;
				do
				{
					if ( !c.c.MoveNext() )
					{
						break;
					}
					if ( !(( c.c.Value is not null ) && c.c.Value.MλMatch<RObjectType>( Miberia.AnsiSql.Parser.Tokens._WITH, this, default )) )
					{
						this.MλFailed( c.c.Value );
						break;
					}
					this.MλMatched( c.c.Value );
					_WITH = c.c.Value;
					c.c.Save();
					Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
					// Termination tries its alternatives on a child fragment; if all fail, the
					// Rollback below undoes the Save and the WITH match is abandoned.
					_t = Termination( in fragment );
					if ( _t.MλIsFail() )
					{
						c.c.Rollback();
						break;
					}
					c.c.Sync();
					c.c.Commit();
					t = _t;
					c.c.SyncParent();
					return CreateWithTermination(_WITH,t);
				} while ( false );
			}
			c.c.Reset( p0 );
			return default;
		}
		/// <summary>
		/// Matches SET, a comma-separated list of option specs, and an optional WITH termination
		/// clause.
		/// </summary>
		protected virtual Miberia.Transact.Sql.Ast.TSqlSetOptionSpecWithTermination SetOptionWithTermination(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
			int p0 = default;
			Zenletia.Parsers.Coco.Token _SET = default;
			System.Collections.Generic.IList<Miberia.Transact.Sql.Ast.ITSqlOptionSpec> _options = default;
			System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> _COMMAS = default;
			Miberia.Transact.Sql.Ast.TSqlWithTermination _termination = default;
			Miberia.Transact.Sql.Ast.TSqlWithTermination termination = default;

			if ( s.MλAlloc( ref c ) )
			{
				p0 = c.c.RootIndex;
				do
				{
					if ( !c.c.MoveNext() )
					{
						break;
					}
					if ( !(( c.c.Value is not null ) && c.c.Value.MλMatch<RObjectType>( Miberia.AnsiSql.Parser.Tokens._SET, this, default )) )
					{
						this.MλFailed( c.c.Value );
						break;
					}
					this.MλMatched( c.c.Value );
					_SET = c.c.Value;
					c.c.Save();
					Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
					// Seq parses OptionSpec repeatedly with COMMA between items, gathering the
					// specs into _options and the separators into _COMMAS; with the bounds 1 and
					// int.MaxValue, a SET with no option spec after it fails the whole rule. For
					// "SET a, b" the list is two specs joined by one comma.
					if ( Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail( base.Seq<Miberia.Transact.Sql.Ast.ITSqlOptionSpec, TSqlParser>( this, ref fragment, (p, s2) => p.OptionSpec(s2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref _options, ref _COMMAS, false, 1, int.MaxValue ) ) )
					{
						c.c.Rollback();
						break;
					}
					c.c.Sync();
					c.c.Commit();
					// Two Saves precede the optional clause; when WithTermination fails, both
					// Rollback and Restore are applied, so the tokens after the option list stay
					// unconsumed and termination remains null instead of failing the rule.
					c.c.Save();
					c.c.Save();
					fragment = c.c.CreateFragment();
					_termination = WithTermination( in fragment );
					if ( _termination.MλIsFail() )
					{
						c.c.Rollback();
						c.c.Restore();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						termination = _termination;
					}
					c.c.SyncParent();
					// The node is built whether or not a WITH clause was found; a null termination
					// marks its absence.
					return CreateSetOptionWithTermination(_SET,_options,_COMMAS,termination);
				} while ( false );
				// Reached only when a break leaves the loop after allocation succeeded.
				c.c.Reset( p0 );
				return default;
			}
			// Reached only when the fragment cannot be allocated; the default node is returned.
			c.c.Reset( p0 );
			return default;
		}
	}
}
