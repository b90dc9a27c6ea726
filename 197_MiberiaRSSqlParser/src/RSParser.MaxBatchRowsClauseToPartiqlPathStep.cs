/*
 * Parses several clauses of an SQL dialect on top of PgParser: batch-size routine characteristics,
 * a SAGEMAKER literal clause, a QUOTA schema option, an AT alias, and the UNPIVOT table form with
 * its path steps. Every rule follows one pattern. It takes a cursor from its fragment with
 * MλAlloc, remembers RootIndex, and matches tokens with MλMatch, reporting each to MλMatched or
 * MλFailed. Each sub-rule runs on a fragment created after Save, followed by Rollback on failure
 * or by Sync and Commit on success. A failing rule calls Reset(rootIndex) and returns null, while
 * a success calls SyncParent and passes the captured tokens and nodes to a Create* factory.
 * Optional parts use an alt bit mask that records which alternatives have been tried, so each is
 * attempted once.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.RS.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using System.Linq;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using RObjectType =  Zenletia.Matchine.Runtime.Matcher.RObjectType;


namespace  Miberia.RS.Sql.Parser
{
  public partial class RSParser : PgParser
  {
  	/// <summary>
  	/// Matches MAX_BATCH_ROWS followed by a literal expression. The value must be an
  	/// SqlLiteralExpr, so an expression that parses but has another SqlExpr type still makes the
  	/// whole rule fail.
  	/// </summary>
  	protected virtual ISqlRoutineCharacteristic MaxBatchRowsClause(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token _MAX_BATCH_ROWS = default(Token);
		SqlExpr literal = default(SqlExpr);
		SqlLiteralExpr c1 = default(SqlLiteralExpr);
		
		if ( s.MλAlloc( ref c ) )
		{
			rootIndex = c.c.RootIndex;
			
			if ( c.c.MoveNext( ) )
			{
				if ( !( c.c.Value.MλMatch<RObjectType>( Tokens._MAX_BATCH_ROWS, this, new RObjectType(  ) ) ) )
				{
					this.MλFailed( c.c.Value );
				}
				else
				{
					this.MλMatched( c.c.Value );
				  _MAX_BATCH_ROWS = c.c.Value;
				
				c.c.Save( );
				literal = this.LiteralExpression( c.c.CreateFragment( ) );
				if ( ( literal ).MλIsFail(  ) )
				{
					c.c.Rollback( );
				}
				else
				{
					c.c.Sync( );
					c.c.Commit( );
					 // The as-cast yields null for a non-literal result; even though that
					 // expression was committed, control then falls through to Reset(rootIndex),
					 // and the rule returns null.
					 c1 = literal as SqlLiteralExpr;
					if ( c1 is not null )
					
						{				
							goto LAB_0;
						}
				}
				}
			}
		}
		c.c.Reset( rootIndex );
		goto LAB_1;
	LAB_0:;
	    
		c.c.SyncParent();
		return CreateMaxBatchRowsClause( _MAX_BATCH_ROWS, c1 );
	LAB_1:;
		return null;
	}
	/// <summary>
	/// Matches MAX_BATCH_SIZE, a value that must be an SqlLiteralExpr, and an optional unit, KB or
	/// MB. The unit token is kept in _KB whichever keyword matched and stays default when absent.
	/// Example: for MAX_BATCH_SIZE 64 MB the KB test fails on MB, bit 1 is set, the MB test
	/// succeeds, and the factory receives the MAX_BATCH_SIZE token, the literal 64 and the MB
	/// token.
	/// </summary>
	protected virtual ISqlRoutineCharacteristic MaxBatchSizeClause(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		// alt bits: value 1 means MB has been tried, value 2 means the no-unit alternative has
		// been taken.
		uint alt = 0U;
		int rootIndex = 0;
		Token _MAX_BATCH_SIZE = default(Token);
		SqlExpr literal = default(SqlExpr);
		SqlLiteralExpr c1 = default(SqlLiteralExpr);
		Token _KB = default(Token);
	// _KB3 keeps the unit value from before the optional part so the no-unit path can put it back.
	Token _KB3 = _KB;
		
		if ( !( s.MλAlloc( ref c ) ) )
		{
			goto LAB_3;
		}
		rootIndex = c.c.RootIndex;
		
		if ( !( c.c.MoveNext( ) ) )
		{
			goto LAB_2;
		}
		if ( !( c.c.Value.MλMatch<RObjectType>( Tokens._MAX_BATCH_SIZE, this, new RObjectType(  ) ) ) )
		{
			this.MλFailed( c.c.Value );
			goto LAB_2;
		}
		this.MλMatched( c.c.Value );
	  _MAX_BATCH_SIZE = c.c.Value;
	
		c.c.Save( );
		literal = this.LiteralExpression( c.c.CreateFragment( ) );
		if ( ( literal ).MλIsFail(  ) )
		{
			c.c.Rollback( );
			goto LAB_2;
		}
		c.c.Sync( );
		c.c.Commit( );
		 c1 = literal as SqlLiteralExpr;
		if ( c1 is null )
		{
			goto LAB_2;
		}
		// This Save, before the optional unit, is paired with Restore on the no-unit paths, so a
		// following token that is not KB or MB is not taken into this clause.
		c.c.Save( );
		// With no token after the literal the unit is omitted: bit 2 is set and the clause
		// succeeds with _KB still default.
		if ( !( c.c.MoveNext( ) ) )
		{
			c.c.Restore( );
		alt |= 2U;
			goto LAB_4;
		}
		// 4294967293U is ~2U and 4294967294U is ~1U; both alternative bits are cleared before the
		// units are tried in the order KB, MB, none.
		alt &= 4294967293U;
	_KB3 = _KB;					
		alt &= 4294967294U;
		if ( !( c.c.Value.MλMatch<RObjectType>( Tokens._KB, this, new RObjectType(  ) ) ) )
		{
			this.MλFailed( c.c.Value );
			goto LAB_1;
		}
		this.MλMatched( c.c.Value );
	LAB_0:;
	    _KB = c.c.Value;					
		goto LAB_4;
	LAB_1:;
	    // Reached when KB did not match; MB is tried once, and a match jumps back to store that
	    // token in _KB.
	    if ( ( alt& 1) == 0)
	    {
	    alt |= 1U;
	    if ( c.c.Value.MλMatch<RObjectType>( Tokens._MB, this, new RObjectType(  ) ) )
	    {
	    this.MλMatched( c.c.Value );
	    goto LAB_0;
	    }
	    this.MλFailed( c.c.Value );
	    }
	    // When neither unit matched, the clause still succeeds without a unit, and _KB is restored
	    // from _KB3.
	    if ( ( alt& 2) == 0)
	    {
	    alt |= 2U;
	    c.c.Restore( );
	    _KB = _KB3;	
	    goto LAB_4;
	    }
	    c.c.Rollback( );
	LAB_2:;
		c.c.Reset( rootIndex );
		goto LAB_5;
	LAB_3:;
		if ( ( alt& 2) == 0)
		{
		c.c.Restore( );
			goto LAB_1;
		}
		c.c.Rollback( );
		goto LAB_2;
	LAB_4:;
	    
		c.c.SyncParent();
		return CreateMaxBatchSizeClause( _MAX_BATCH_SIZE, c1, _KB );
	LAB_5:;
		return null;
	}
	/// <summary>
	/// Matches SAGEMAKER followed by a literal; unlike the batch rules there is no narrowing cast,
	/// so any successful Literal result is accepted.
	/// </summary>
	protected virtual ISqlRoutineCharacteristic SageMakerClause(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token _SAGEMAKER = default(Token);
		SqlLiteral literal = default(SqlLiteral);
		SqlLiteral c2 = default(SqlLiteral);
		
		if ( s.MλAlloc( ref c ) )
		{
			rootIndex = c.c.RootIndex;
			
			if ( c.c.MoveNext( ) )
			{
				if ( !( c.c.Value.MλMatch<RObjectType>( Tokens._SAGEMAKER, this, new RObjectType(  ) ) ) )
				{
					this.MλFailed( c.c.Value );
				}
				else
				{
					this.MλMatched( c.c.Value );
				  _SAGEMAKER = c.c.Value;
				
				c.c.Save( );
				literal = this.Literal( c.c.CreateFragment( ) );
				if ( ( literal ).MλIsFail(  ) )
				{
					c.c.Rollback( );
				}
				else
				{
					c.c.Sync( );
					c.c.Commit( );
				     c2= literal;
					
						{				
							goto LAB_0;
						}
				}
				}
			}
		}
		c.c.Reset( rootIndex );
		goto LAB_1;
	LAB_0:;
	    
		c.c.SyncParent();
		return CreateSageMakerClause( _SAGEMAKER, c2 );
	LAB_1:;
		return null;
	}
	/// <summary>
	/// Tries a QUOTA clause first; only when it fails is the same fragment s handed to the PgParser
	/// base rule, so QUOTA is checked before anything the base grammar accepts.
	/// </summary>
	protected override ISqlCreateSchemaOption CreateSchemaOption(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		RSQuotaClause quotaClause = default(RSQuotaClause);
		RSQuotaClause c1 = default(RSQuotaClause);
		
		if ( s.MλAlloc( ref c ) )
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			quotaClause = this.QuotaClause( c.c.CreateFragment() );
			if ( ( quotaClause ).MλIsFail(  ) )
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
			     c1 = quotaClause;
				goto LAB_0;
			}
		}
		c.c.Reset( rootIndex );
		goto LAB_1;
	LAB_0:;
		c.c.SyncParent();
		return c1;
	LAB_1:;
		return base.CreateSchemaOption( s );
	}
	/// <summary>
	/// Matches QUOTA followed by a required quota option (UNLIMITED or a size); both parts must
	/// succeed or the rule returns null.
	/// </summary>
	protected virtual RSQuotaClause QuotaClause(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token _QUOTA = default(Token);
		IRSQuotaClauseOption quotaClauseOption = default(IRSQuotaClauseOption);
		IRSQuotaClauseOption c2 = default(IRSQuotaClauseOption);
		
		if ( s.MλAlloc( ref c ) )
		{
			rootIndex = c.c.RootIndex;
			
			if ( c.c.MoveNext( ) )
			{
				if ( !( c.c.Value.MλMatch<RObjectType>( Tokens._QUOTA, this, new RObjectType(  ) ) ) )
				{
					this.MλFailed( c.c.Value );
				}
				else
				{
					this.MλMatched( c.c.Value );
				  _QUOTA = c.c.Value;
				
				c.c.Save( );
				quotaClauseOption = this.QuotaClauseOption( c.c.CreateFragment( ) );
				if ( ( quotaClauseOption ).MλIsFail(  ) )
				{
					c.c.Rollback( );
				}
				else
				{
					c.c.Sync( );
					c.c.Commit( );
				     c2= quotaClauseOption;
					
						{				
							goto LAB_0;
						}
				}
				}
			}
		}
		c.c.Reset( rootIndex );
		goto LAB_1;
	LAB_0:;
	    
		c.c.SyncParent();
		return CreateQuotaClause( _QUOTA, c2 );
	LAB_1:;
		return null;
	}
	/// <summary>
	/// Two alternatives in order: the UNLIMITED keyword alone, otherwise a signed numeric literal
	/// with an optional MB, GB or TB unit. Example: for 50 GB, UNLIMITED fails on 50 and the cursor
	/// is reset; then 50 is parsed, MB fails, bit 1 is set, and GB matches, so
	/// CreateQuotaSizeOption receives 50 and the GB token.
	/// </summary>
	protected virtual IRSQuotaClauseOption QuotaClauseOption(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		// alt bits: 1 means GB has been tried, 2 means TB has been tried, 4 means the no-unit
		// alternative has been taken.
		uint alt = 0U;
		int rootIndex = 0;
		Token _UNLIMITED = default(Token);
		SqlSignedNumericLiteral size = default(SqlSignedNumericLiteral);
		SqlSignedNumericLiteral c1 = default(SqlSignedNumericLiteral);
		Token _TB = default(Token);
	Token _TB5 = _TB;
		
		if ( s.MλAlloc( ref c ) )
		{
			rootIndex = c.c.RootIndex;
			
			if ( c.c.MoveNext( ) )
			{
				if ( !( c.c.Value.MλMatch<RObjectType>( Tokens._UNLIMITED, this, new RObjectType(  ) ) ) )
				{
					this.MλFailed( c.c.Value );
				}
				else
				{
					this.MλMatched( c.c.Value );
				  _UNLIMITED = c.c.Value;
				goto LAB_0;
				}
			}
		}
		// The UNLIMITED attempt failed; after the reset, control moves on to the size alternative
		// with a new cursor from the same fragment.
		c.c.Reset( rootIndex );
		goto LAB_1;
	LAB_0:;
	    
		c.c.SyncParent();
		return CreateUnlimitedQuotaOption( _UNLIMITED );
	LAB_1:;
		
		if ( !( s.MλAlloc( ref c ) ) )
		{
			goto LAB_5;
		}
		rootIndex = c.c.RootIndex;
		c.c.Save();
		size = this.SignedNumericLiteral( c.c.CreateFragment() );
		if ( ( size ).MλIsFail(  ) )
		{
			c.c.Rollback();
			goto LAB_4;
		}
		c.c.Sync();
		c.c.Commit();
	     c1= size;
		c.c.Save( );
		// With no token after the number, bit 4 is set and the size succeeds without a unit,
		// leaving _TB default.
		if ( !( c.c.MoveNext( ) ) )
		{
			c.c.Restore( );
		alt |= 4U;
			goto LAB_6;
		}
		// The masks 4294967291U, 4294967293U and 4294967294U are ~4U, ~2U and ~1U, clearing all
		// three bits before the units are tried in the order MB, GB, TB, none.
		alt &= 4294967291U;
	_TB5 = _TB;					
		alt &= 4294967293U;
		alt &= 4294967294U;
		if ( !( c.c.Value.MλMatch<RObjectType>( Tokens._MB, this, new RObjectType(  ) ) ) )
		{
			this.MλFailed( c.c.Value );
			goto LAB_3;
		}
		this.MλMatched( c.c.Value );
	LAB_2:;
	    // _TB receives whichever unit token matched, not only TB.
	    _TB = c.c.Value;					
		goto LAB_6;
	LAB_3:;
	    if ( ( alt& 1) == 0)
	    {
	    alt |= 1U;
	    if ( c.c.Value.MλMatch<RObjectType>( Tokens._GB, this, new RObjectType(  ) ) )
	    {
	    this.MλMatched( c.c.Value );
	    goto LAB_2;
	    }
	    this.MλFailed( c.c.Value );
	    }
	    if ( ( alt& 2) == 0)
	    {
	    alt |= 2U;
	    if ( c.c.Value.MλMatch<RObjectType>( Tokens._TB, this, new RObjectType(  ) ) )
	    {
	    this.MλMatched( c.c.Value );
	    goto LAB_2;
	    }
	    this.MλFailed( c.c.Value );
	    }
	    // No unit keyword matched, so the number stands alone, and _TB is restored from _TB5.
	    if ( ( alt& 4) == 0)
	    {
	    alt |= 4U;
	    c.c.Restore( );
	    _TB = _TB5;	
	    goto LAB_6;
	    }
	    c.c.Rollback( );
	LAB_4:;
		c.c.Reset( rootIndex );
		goto LAB_7;
	LAB_5:;
		if ( ( alt& 4) != 0)
		{
		c.c.Rollback( );
			goto LAB_4;
		}
		c.c.Restore( );
		goto LAB_3;
	LAB_6:;
	    
		c.c.SyncParent();
		return CreateQuotaSizeOption( c1, _TB );
	LAB_7:;
		return null;
	}
	/// <summary>
	/// Matches AT followed by a name; it is optional in the first UNPIVOT form and required in the
	/// second.
	/// </summary>
	protected virtual RSAtAttributeAlias AtAttributeAlias(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token _AT = default(Token);
		SqlName name = default(SqlName);
		SqlName c1 = default(SqlName);
		
		if ( s.MλAlloc( ref c ) )
		{
			rootIndex = c.c.RootIndex;
			
			if ( c.c.MoveNext( ) )
			{
				if ( !( c.c.Value.MλMatch<RObjectType>( Tokens._AT, this, new RObjectType(  ) ) ) )
				{
					this.MλFailed( c.c.Value );
				}
				else
				{
					this.MλMatched( c.c.Value );
				  _AT = c.c.Value;
				
				c.c.Save( );
				name = this.Name( c.c.CreateFragment( ) );
				if ( ( name ).MλIsFail(  ) )
				{
					c.c.Rollback( );
				}
				else
				{
					c.c.Sync( );
					c.c.Commit( );
				     c1= name;
					
						{				
							goto LAB_0;
						}
				}
				}
			}
		}
		c.c.Reset( rootIndex );
		goto LAB_1;
	LAB_0:;
	    
		c.c.SyncParent();
		return CreateAtAttributeAlias( _AT, c1 );
	LAB_1:;
		return null;
	}
	/// <summary>
	/// Parses UNPIVOT in one of two forms, chosen by peeking at the first token of s. When that
	/// token is UNPIVOT, the rule reads UNPIVOT, an expression, an AS clause, an optional AT alias
	/// and table-factor options, and the factory receives the UNPIVOT token. Otherwise, unless the
	/// token is a left parenthesis, it reads a qualified name with any path steps, an AS clause, a
	/// required AT alias and options, and passes a null UNPIVOT token. A left parenthesis, or
	/// failure of both forms, returns null.
	/// </summary>
	protected virtual RSUnpivotObjectClause UnpivotObjectClause(in Fragment<Token> s)
	{
		Token _UNPIVOT__1 = s.First( );
		CursorForFragment<Token> c1 = default(CursorForFragment<Token>);
		// Bit 1 of alt records that the attempt without the AT alias has been made.
		uint alt = 0U;
		int rootIndex = 0;
		Token _UNPIVOT__2 = default(Token);
		SqlExpr _EXPRESSION_1 = default(SqlExpr);
		SqlExpr _EXPRESSION_2 = default(SqlExpr);
		SqlAsClause _AS_CLAUSE_1 = default(SqlAsClause);
		SqlAsClause _AS_CLAUSE_2 = default(SqlAsClause);
		RSAtAttributeAlias alias = default(RSAtAttributeAlias);
		RSAtAttributeAlias _ALIAS_1 = default(RSAtAttributeAlias);
		IList<ISqlTableFactorOption> options = default(IList<ISqlTableFactorOption>);
		RSAtAttributeAlias _ALIAS = _ALIAS_1;
		
		if ( !( _UNPIVOT__1.MλMatch<RObjectType>( Tokens._UNPIVOT, this, new RObjectType(  ) ) ) )
		{
			this.MλFailed( _UNPIVOT__1 );
		}
		else
		{
			this.MλMatched( _UNPIVOT__1 );
			
			if ( !( s.MλAlloc( ref c1 ) ) )
			{
				goto LAB_1;
			}
			rootIndex = c1.c.RootIndex;
			
			if ( !( c1.c.MoveNext( ) ) )
			{
				goto LAB_2;
			}
			if ( !( c1.c.Value.MλMatch<RObjectType>( Tokens._UNPIVOT, this, new RObjectType(  ) ) ) )
			{
				this.MλFailed( c1.c.Value );
				goto LAB_2;
			}
			this.MλMatched( c1.c.Value );
		  _UNPIVOT__2 = c1.c.Value;
		
			c1.c.Save( );
			SqlExpr expression = this.Expression( c1.c.CreateFragment( ) );
			if ( ( expression ).MλIsFail(  ) )
			{
				c1.c.Rollback( );
				goto LAB_2;
			}
			c1.c.Sync( );
			c1.c.Commit( );
		     _EXPRESSION_1= expression;
		
			c1.c.Save( );
			SqlAsClause asClause = this.AsClause( c1.c.CreateFragment( ) );
			if ( ( asClause ).MλIsFail(  ) )
			{
				c1.c.Rollback( );
				goto LAB_2;
			}
			c1.c.Sync( );
			c1.c.Commit( );
		     _AS_CLAUSE_1= asClause;
		
			// This Save, before the optional alias, is what the Restore on the retry path goes
			// back to, so the options can be parsed as though no alias were there.
			c1.c.Save( );
			alt &= 4294967294U;
			_ALIAS = _ALIAS_1;					
			c1.c.Save( );
			RSAtAttributeAlias atAttributeAlias = this.AtAttributeAlias( c1.c.CreateFragment( ) );
			// A missing alias is not a failure: control jumps to the retry path, which clears
			// _ALIAS_1 and continues with the options.
			if ( ( atAttributeAlias ).MλIsFail(  ) )
			{
				c1.c.Rollback( );
				goto LAB_1;
			}
			c1.c.Sync( );
			c1.c.Commit( );
		     _ALIAS_1= atAttributeAlias;
		
		LAB_0:;
		    c1.c.Save( );
			if ( !( ( this.SeqTableFactorOption( c1.c.CreateFragment( ),out options) ).MλIsFail(  ) ))
			{
				c1.c.Sync( );
				c1.c.Commit( );
				goto LAB_3;
			}
			// The options failed. If an alias had been parsed, the retry drops it and parses the
			// options again from before the alias; a second failure abandons this form.
			c1.c.Rollback( );
		LAB_1:;
		    if ( ( alt& 1) == 0)
		    {
		    alt |= 1U;
		    c1.c.Restore( );
		    // _ALIAS holds the default value saved before the alias attempt, so this discards any
		    // alias taken on the failed path.
		    _ALIAS_1 = _ALIAS;
		    goto LAB_0;
		    }
		    c1.c.Rollback( );
		LAB_2:;
			c1.c.Reset( rootIndex );
			goto LAB_4;
		LAB_3:;
		    
			c1.c.SyncParent();
			return CreateUnpivotObjectClause( _UNPIVOT__2, _EXPRESSION_1, _AS_CLAUSE_1, _ALIAS_1, options );
		}
	LAB_4:;
		// _LPAR is the same first token, read again under another name to test for a left
		// parenthesis.
		Token _LPAR = _UNPIVOT__1;
		
		if ( _LPAR.kind != Tokens._LPAR )
		{
			
			if ( s.MλAlloc( ref c1 ) )
			{
				rootIndex = c1.c.RootIndex;
				c1.c.Save();
				SqlExpr expression = this.QualifiedNameExpr( c1.c.CreateFragment() );
				if ( ( expression ).MλIsFail(  ) )
				{
					c1.c.Rollback();
				}
				else
				{
					c1.c.Sync();
					c1.c.Commit();
					if ( ( expression ) is not null )
					{
						// Each PartiqlPathStep receives the expression built so far as its left
						// operand, and its result replaces _EXPRESSION_2, so the steps chain left
						// to right until one fails; that failed step is rolled back. Example: with
						// two steps, the second receives the first step's result as left.
						_EXPRESSION_2 = expression;
						SqlExpr partiqlPathStep;
					LAB_5:;
					    c1.c.Save( );
						if ( !( ( ( partiqlPathStep = this.PartiqlPathStep( _EXPRESSION_2, c1.c.CreateFragment( ) ) ).MλIsFail(  ) ) ))
							{
								c1.c.Sync( );
								c1.c.Commit( );
								_EXPRESSION_2 = partiqlPathStep;
								goto LAB_5;
							}
						c1.c.Rollback( );
					
						// Unlike the first form, the AS clause and the AT alias are both required
						// here; failure of either resets the cursor and returns null.
						c1.c.Save();
						SqlAsClause asClause1 = this.AsClause( c1.c.CreateFragment() );
						if ( ( asClause1 ).MλIsFail(  ) )
						{
							c1.c.Rollback();
						}
						else
						{
							c1.c.Sync();
							c1.c.Commit();
						     _AS_CLAUSE_2= asClause1;
						
							c1.c.Save();
							RSAtAttributeAlias atAttributeAlias = this.AtAttributeAlias( c1.c.CreateFragment() );
							if ( ( atAttributeAlias ).MλIsFail(  ) )
							{
								c1.c.Rollback();
							}
							else
							{
								c1.c.Sync();
								c1.c.Commit();
							     alias= atAttributeAlias;
							
								c1.c.Save();
								if ( !( ( this.SeqTableFactorOption( c1.c.CreateFragment( ) ,out options) ).MλIsFail(  ) ))
								{
									c1.c.Sync( );
									c1.c.Commit( );
								    goto LAB_6;
								}
								c1.c.Rollback( );
							}
						}
					}
				}
			}
			c1.c.Reset( rootIndex );
			goto LAB_7;
		LAB_6:;
		    
			c1.c.SyncParent();
			// The second form passes null for the UNPIVOT token, since none was consumed.
			return CreateUnpivotObjectClause( null, _EXPRESSION_2, _AS_CLAUSE_2, alias, options );
		}
	LAB_7:;
		return null;
	}
	/// <summary>
	/// Parses one path step applied to left. An array access is tried first, then a qualified
	/// expression, each receiving left. The first success is returned; a failed result ends the
	/// chaining loop in UnpivotObjectClause.
	/// </summary>
	protected virtual SqlExpr PartiqlPathStep(SqlExpr left,in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		SqlExpr arrayAccess = default(SqlExpr);
		SqlExpr c2 = default(SqlExpr);
		
		if ( s.MλAlloc( ref c ) )
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			arrayAccess = this.ArrayAccess( left, c.c.CreateFragment() );
			if ( ( arrayAccess ).MλIsFail(  ) )
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
			     c2= arrayAccess;
				goto LAB_0;
			}
		}
		// ArrayAccess failed, so the cursor is reset and a second cursor is taken from the same
		// fragment for the qualified-expression attempt.
		c.c.Reset( rootIndex );
		goto LAB_1;
	LAB_0:;
	    
		c.c.SyncParent();
		return c2;
	LAB_1:;
		SqlExpr expression1 = default(SqlExpr);
		SqlExpr expression2 = default(SqlExpr);
		
		if ( s.MλAlloc( ref c ) )
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			expression1 = this.QualifiedExpression( left, c.c.CreateFragment() );
			if ( ( expression1 ).MλIsFail(  ) )
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
			     expression2= expression1;
				goto LAB_2;
			}
		}
		c.c.Reset( rootIndex );
		goto LAB_3;
	LAB_2:;
	    
		c.c.SyncParent();
		return expression2;
	LAB_3:;
		return null;
	}
  }
}
