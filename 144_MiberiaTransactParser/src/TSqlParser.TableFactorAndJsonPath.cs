/*
 * Extends the base SQL parser with T-SQL forms: table factors in a FROM clause, the WITH
 * (PARTITIONS (...)) option of TRUNCATE TABLE, a column-with-JSON-path hint, and OPENXML or
 * general table-valued function calls. Every rule uses a pooled cursor over the incoming fragment
 * and tries alternatives in order. Each alternative saves a checkpoint, gives a fragment to a
 * sub-rule and rolls back if that sub-rule fails. On success it runs Sync, Commit and SyncParent
 * before returning. On overall failure a rule resets the cursor to its starting root index and
 * returns null or falls back to the base rule.
 */
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using System.Collections.Generic;
using System;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Transact.Parser
{
	public partial class TSqlParser : SqlParser
	{
		/// <summary>
		/// Tries, in order, the table value constructor, variable, OPENDATASOURCE, OPENROWSET bulk,
		/// CHANGETABLE and table-valued function call forms, and returns the first that does not
		/// fail. The generic call form is tried after the named forms, so those forms get the first
		/// chance at the tokens.
		/// </summary>
		protected override SqlTableFactor TableFactorElements( in Fragment<Token> s )
		{
			var loaner = default( CursorForFragment<Token> );
			int index = 0;
			if ( s.MλAlloc( ref loaner ) )
			{
				index = loaner.c.RootIndex;
				loaner.c.Save();
				var valuesConstf = loaner.c.CreateFragment();
				var TableValueConstructorTableFactor_x = TableValueConstructorTableFactor( in valuesConstf );
				if ( TableValueConstructorTableFactor_x.MλIsFail() )
				{
					loaner.c.Rollback();
				}
				else
				{
					loaner.c.Sync();
					loaner.c.Commit();
					loaner.c.SyncParent();
					return TableValueConstructorTableFactor_x;
				}
			}
			// Rewinds to the root index before the next alternative; if MλAlloc did not succeed,
			// index still holds the value from the previous attempt.
			loaner.c.Reset( index );
			if ( s.MλAlloc( ref loaner ) )
			{
				index = loaner.c.RootIndex;
				loaner.c.Save();
				var variableFactorf = loaner.c.CreateFragment();
				var VariableFactor_x = VariableFactor( in variableFactorf );
				if ( VariableFactor_x.MλIsFail() )
				{
					loaner.c.Rollback();
				}
				else
				{
					loaner.c.Sync();
					loaner.c.Commit();
					loaner.c.SyncParent();
					return VariableFactor_x;
				}
			}
			loaner.c.Reset( index );
			if ( s.MλAlloc( ref loaner ) )
			{
				index = loaner.c.RootIndex;
				loaner.c.Save();
				var openDataSourcef = loaner.c.CreateFragment();
				var OpenDataSourceTableFactor_x = OpenDataSourceTableFactor( in openDataSourcef );
				if ( OpenDataSourceTableFactor_x.MλIsFail() )
				{
					loaner.c.Rollback();
				}
				else
				{
					loaner.c.Sync();
					loaner.c.Commit();
					loaner.c.SyncParent();
					return OpenDataSourceTableFactor_x;
				}
			}
			loaner.c.Reset( index );
			if ( s.MλAlloc( ref loaner ) )
			{
				index = loaner.c.RootIndex;
				loaner.c.Save();
				var openRowsetf = loaner.c.CreateFragment();
				var OpenRowsetBulkFunctionCall_x = OpenRowsetBulkFunctionCall( in openRowsetf );
				if ( OpenRowsetBulkFunctionCall_x.MλIsFail() )
				{
					loaner.c.Rollback();
				}
				else
				{
					loaner.c.Sync();
					loaner.c.Commit();
					loaner.c.SyncParent();
					return OpenRowsetBulkFunctionCall_x;
				}
			}
			loaner.c.Reset( index );
			if ( s.MλAlloc( ref loaner ) )
			{
				index = loaner.c.RootIndex;
				loaner.c.Save();
				var changeTablef = loaner.c.CreateFragment();
				var ChangeTableFunctionCall_x = ChangeTableFunctionCall( in changeTablef );
				if ( ChangeTableFunctionCall_x.MλIsFail() )
				{
					loaner.c.Rollback();
				}
				else
				{
					loaner.c.Sync();
					loaner.c.Commit();
					loaner.c.SyncParent();
					return ChangeTableFunctionCall_x;
				}
			}
			loaner.c.Reset( index );
			if ( s.MλAlloc( ref loaner ) )
			{
				index = loaner.c.RootIndex;
				loaner.c.Save();
				var functionCallf = loaner.c.CreateFragment();
				var TableValuedFunctionCall_x = TableValuedFunctionCall( in functionCallf );
				if ( TableValuedFunctionCall_x.MλIsFail() )
				{
					loaner.c.Rollback();
				}
				else
				{
					loaner.c.Sync();
					loaner.c.Commit();
					loaner.c.SyncParent();
					return TableValuedFunctionCall_x;
				}
			}
			loaner.c.Reset( index );
			// No T-SQL form matched, so the ANSI base rule gets the untouched fragment.
			return base.TableFactorElements( in s );
		}

		/// <summary>
		/// Adds the T-SQL WITH PARTITIONS clause as a TRUNCATE TABLE option ahead of whatever the
		/// base rule accepts.
		/// </summary>
		protected override ISqlTruncateTableOption CreateTruncateTableOptions( in Fragment<Token> s )
		{
			var loaner = default( CursorForFragment<Token> );
			int index = 0;
			if ( s.MλAlloc( ref loaner ) )
			{
				index = loaner.c.RootIndex;
				loaner.c.Save();
				var partitionsClausef = loaner.c.CreateFragment();
				var WithPartitionsClause_x = WithPartitionsClause( in partitionsClausef );
				if ( WithPartitionsClause_x.MλIsFail() )
				{
					loaner.c.Rollback();
				}
				else
				{
					loaner.c.Sync();
					loaner.c.Commit();
					loaner.c.SyncParent();
					return WithPartitionsClause_x;
				}
			}
			loaner.c.Reset( index );
			return base.CreateTruncateTableOptions( in s );
		}

		/// <summary>
		/// Matches exactly WITH ( PARTITIONS ( item, item, ... ) ) and returns null after resetting
		/// the cursor if any token is missing or wrong.
		/// </summary>
		protected virtual TSqlWithPartitionsClause WithPartitionsClause( in Fragment<Token> s )
		{
			var loaner = default( CursorForFragment<Token> );
			int index = 0;
			Token _WITH = null;
			Token _LPAR = null;
			Token _PARTITIONS = null;
			Token _LPAR2 = null;
			IList<TSqlPartitionsItem> partitionsItem = null;
			IList<Token> partitionsItemSep = null;
			Token _RPAR = null;
			Token _RPAR2 = null;
			if ( s.MλAlloc( ref loaner ) )
			{
				index = loaner.c.RootIndex;
				// Each terminal step advances one token, rejects a null value, then checks the
				// expected token; a mismatch is reported through MλFailed before jumping to the
				// failure label.
				if ( !loaner.c.MoveNext() )
					goto parse_Failed;
				//Terminal
				if (loaner.c.Value == null || !loaner.c.Value.MλMatch( SqlTokens._WITH, this ) )
				{
					this.MλFailed( loaner.c.Value );
					goto parse_Failed;
				}
				this.MλMatched( loaner.c.Value );
				_WITH = loaner.c.Value;
				if ( !loaner.c.MoveNext() )
					goto parse_Failed;
				//Terminal
				if (loaner.c.Value == null || !loaner.c.Value.MλMatch( SqlTokens._LPAR, this ) )
				{
					this.MλFailed( loaner.c.Value );
					goto parse_Failed;
				}
				this.MλMatched( loaner.c.Value );
				_LPAR = loaner.c.Value;
				if ( !loaner.c.MoveNext() )
					goto parse_Failed;
				//Terminal
				if (loaner.c.Value == null || !loaner.c.Value.MλMatch( SqlTokens._PARTITIONS, this ) )
				{
					this.MλFailed( loaner.c.Value );
					goto parse_Failed;
				}
				this.MλMatched( loaner.c.Value );
				_PARTITIONS = loaner.c.Value;
				if ( !loaner.c.MoveNext() )
					goto parse_Failed;
				//Terminal
				if (loaner.c.Value == null || !loaner.c.Value.MλMatch( SqlTokens._LPAR, this ) )
				{
					this.MλFailed( loaner.c.Value );
					goto parse_Failed;
				}
				this.MλMatched( loaner.c.Value );
				_LPAR2 = loaner.c.Value;
				// The item list is parsed as a comma-separated sequence bounded by 0 and
				// int.MaxValue; items land in partitionsItem and the commas in partitionsItemSep.
				loaner.c.Save();
				var partitionsItemf = loaner.c.CreateFragment();
				if ( NullableOps.MλIsFail( Seq<TSqlPartitionsItem, TSqlParser>( this, ref partitionsItemf, ( p, s2 ) => p.PartitionsItem( in s2 ), SqlTokens._COMMA, ref partitionsItem, ref partitionsItemSep, false, 0, int.MaxValue ) ) )
				{
					loaner.c.Rollback();
					goto parse_Failed;
				}
				loaner.c.Sync();
				loaner.c.Commit();
				if ( !loaner.c.MoveNext() )
					goto parse_Failed;
				//Terminal
				if (loaner.c.Value == null || !loaner.c.Value.MλMatch( SqlTokens._RPAR, this ) )
				{
					this.MλFailed( loaner.c.Value );
					goto parse_Failed;
				}
				this.MλMatched( loaner.c.Value );
				_RPAR = loaner.c.Value;
				// The second closing parenthesis closes the outer WITH (, after the first one
				// closed PARTITIONS (.
				if ( !loaner.c.MoveNext() )
					goto parse_Failed;
				//Terminal
				if (loaner.c.Value == null || !loaner.c.Value.MλMatch( SqlTokens._RPAR, this ) )
				{
					this.MλFailed( loaner.c.Value );
					goto parse_Failed;
				}
				this.MλMatched( loaner.c.Value );
				_RPAR2 = loaner.c.Value;
				loaner.c.SyncParent();
				// All tokens and both lists are passed on, so the built node keeps the punctuation
				// as well as the items.
				return CreateWithPartitionsClause( _WITH, _LPAR, _PARTITIONS, _LPAR2, partitionsItem, partitionsItemSep, _RPAR, _RPAR2 );
			}
			parse_Failed:;
			loaner.c.Reset( index );
			return null;
		}

		/// <summary>
		/// Parses an expression, a data type, an optional JSON path literal, an optional AS and an
		/// optional JSON that may follow AS only. Uses goto labels and a bit mask to backtrack over
		/// the three optional parts, and requires at least the path or AS.
		/// </summary>
		protected virtual TSqlColumnJsonPathHint ColumnJsonPathHint( in Fragment<Token> s )
		{
			var loaner = default( CursorForFragment<Token> );
			// Bit 2 marks the path as skipped, bit 1 marks AS as skipped and bit 0 marks JSON as
			// skipped; a set bit means that option has already been given up, so the next failure
			// falls through to the outer option.
			uint pmask = 0;
			int index = default( int ), count = default( int );
			SqlExpr pExpr = null;
			SqlExpr pExprSep = null;
			SqlDataType dataType = null;
			SqlDataType dataTypeSep = null;
			SqlExpr _xpath = null;
			SqlExpr _xpathSep = null;
			Slice<Token> _tailSlice = default( Slice<Token> );
			Token asToken = null, jsonToken = null;
			// These old values are what each optional part is restored to when it is abandoned
			// during backtracking.
			Token oldJsonToken = jsonToken;
			Token oldAsToken = asToken;
			SqlExpr old_xpath = _xpathSep;
			if ( !s.MλAlloc( ref loaner ) )
				goto parse_Failed;
			index = loaner.c.RootIndex;
			loaner.c.Save();
			var pExprf = loaner.c.CreateFragment();
			pExpr = Expression( ref pExprf );
			if ( pExpr.MλIsFail() )
			{
				loaner.c.Rollback();
				goto parse_Failed;
			}
			loaner.c.Sync();
			loaner.c.Commit();
			pExprSep = pExpr;
			loaner.c.Save();
			var dataTypef = loaner.c.CreateFragment();
			dataType = Type( ref dataTypef );
			if ( dataType.MλIsFail() )
			{
				loaner.c.Rollback();
				goto parse_Failed;
			}
			loaner.c.Sync();
			loaner.c.Commit();
			dataTypeSep = dataType;
			loaner.c.Save();
			// Clears the skipped flag so the path gets one real attempt before the no-path retry.
			pmask &= ~( 1u << 2 );//Reset mask option
			old_xpath = _xpathSep;
			loaner.c.Save();
			var _xpathf = loaner.c.CreateFragment();
			// If the path fails, control goes to xpath_Failed, which marks it skipped and
			// re-enters at iseq_0 to try AS without a path.
			_xpath = JsonPathExpr( in _xpathf );
			if ( _xpath.MλIsFail() )
			{
				loaner.c.Rollback();
				goto xpath_Failed;
			}
			loaner.c.Sync();
			loaner.c.Commit();
			_xpathSep = _xpath;
			iseq_0:;
			// Records the position just after the current root, where the AS part starts;
			// CreateSlice at iseq_1 takes the slice from here.
			count = loaner.c.RootIndex + 1;
			loaner.c.Save();
			// Running out of tokens is treated as AS being absent, not as an error.
			if ( !loaner.c.MoveNext() )
				pmask |= 1u << 1;//Option should be visited and has nothing
			else
			{
				pmask &= ~( 1u << 1 );//Reset mask option
				oldAsToken = asToken;
				//Terminal
				if (loaner.c.Value == null || !loaner.c.Value.MλMatch( SqlTokens._AS, this ) )
				{
					this.MλFailed( loaner.c.Value );
					goto as_Failed;
				}
				this.MλMatched( loaner.c.Value );
				asToken = loaner.c.Value;
			}
			iseq_1:;
			loaner.c.CreateSlice( count, ref _tailSlice );
			// Neither a path nor AS was found, so the hint is rejected; for input `col INT` with
			// nothing after it, this check fails, both retries are spent and the method returns
			// null.
			if (_xpathSep == null && asToken == null )
				goto as_Failed;
			loaner.c.Save();
			// No token after the path or AS means JSON is absent and the hint is complete.
			if ( !loaner.c.MoveNext() )
			{
				pmask |= 1u << 0;//Option should be visited and has nothing
				goto fin;
			}
			pmask &= ~( 1u << 0 );//Reset mask option
			oldJsonToken = jsonToken;
			// JSON is only matched when AS is present; without AS any following token goes to
			// json_Failed.
			if (asToken != null )
			{
				//Terminal
				if (loaner.c.Value == null || !loaner.c.Value.MλMatch( SqlTokens._JSON, this ) )
				{
					this.MλFailed( loaner.c.Value );
				}
				else
				{
					this.MλMatched( loaner.c.Value );
					jsonToken = loaner.c.Value;
					goto fin;
				}
			}
			// Abandons JSON by restoring the cursor and old token, then finishes; for `col INT
			// '$.a' AS x` the x is left for the caller and jsonToken stays null.
			json_Failed:;
			if ( ( pmask & ( 1u << 0 ) ) == 0 )
			{
				loaner.c.Restore();
				pmask |= 1u << 0;
				jsonToken = oldJsonToken;
				goto fin;
			}
			loaner.c.Rollback();
			// On the first failure the cursor is restored, AS is marked skipped and parsing
			// resumes at iseq_1; once already skipped, the failure moves on to the path option.
			as_Failed:;
			if ( ( pmask & ( 1u << 1 ) ) == 0 )
			{
				loaner.c.Restore();
				pmask |= 1u << 1;
				asToken = oldAsToken;
				goto iseq_1;
			}
			loaner.c.Rollback();
			// On the first failure the path is marked skipped and the AS step is retried from
			// iseq_0; a second failure means both optional retries are used up.
			xpath_Failed:;
			if ( ( pmask & ( 1u << 2 ) ) == 0 )
			{
				pmask |= 1u << 2;
				loaner.c.Restore();
				_xpathSep = old_xpath;
				goto iseq_0;
			}
			loaner.c.Rollback();
			// Reached only when the cursor cannot be allocated, the expression or type fails, or
			// when every optional retry has been used; the cursor is reset to the start.
			parse_Failed:;
			loaner.c.Reset( index );
			return null;
			// Success exit; the cursor position is passed up to the parent fragment before the
			// node is built.
			fin:;
			loaner.c.SyncParent();
			// The path and AS token may each be null, but not both, and jsonToken can be non-null
			// only when asToken is.
			return CreateWithElementColumnJsonPath( pExprSep, dataTypeSep, _xpathSep, asToken, jsonToken );
		}

		/// <summary>
		/// Accepts a JSON path written as a plain literal or, failing that, as an N-prefixed
		/// literal; returns null after resetting if neither matches.
		/// </summary>
		protected virtual SqlExpr JsonPathExpr( in Fragment<Token> s )
		{
			var loaner = default( CursorForFragment<Token> );
			int index = 0;
			if ( s.MλAlloc( ref loaner ) )
			{
				index = loaner.c.RootIndex;
				loaner.c.Save();
				var literalExpressionf = loaner.c.CreateFragment();
				var LiteralExpression_x = LiteralExpression( ref literalExpressionf );
				if ( LiteralExpression_x.MλIsFail() )
				{
					loaner.c.Rollback();
				}
				else
				{
					loaner.c.Sync();
					loaner.c.Commit();
					// A literal result that is null but not marked as failed is not accepted; the
					// cursor is reset and the N-literal form is tried.
					if (LiteralExpression_x != null )
					{
						loaner.c.SyncParent();
						return LiteralExpression_x;
					}
				}
			}
			loaner.c.Reset( index );
			if ( s.MλAlloc( ref loaner ) )
			{
				index = loaner.c.RootIndex;
				loaner.c.Save();
				var nLiteralExprf = loaner.c.CreateFragment();
				var NLiteralExpr_x = NLiteralExpr( ref nLiteralExprf );
				if ( NLiteralExpr_x.MλIsFail() )
				{
					loaner.c.Rollback();
				}
				else
				{
					loaner.c.Sync();
					loaner.c.Commit();
					loaner.c.SyncParent();
					return NLiteralExpr_x;
				}
			}
			loaner.c.Reset( index );
			return null;
		}

		/// <summary>
		/// Tries OPENXML with its argument list, WITH table-name clause and table factor options
		/// first, then a general name plus argument list with function-call options. Unlike the
		/// other overrides, it returns null instead of calling the base rule when neither form
		/// matches.
		/// </summary>
		protected override SqlTableValuedFunctionCall TableValuedFunctionCall( in Fragment<Token> s )
		{
			var loaner = default( CursorForFragment<Token> );
			int index = 0;
			Token openXml = null;
			SqlArgumentList argumentList = null;
			TSqlOpenXmlWithTableNameClause withTableNameClause = null;
			IList<ISqlTableFactorOption> options = null;
			if ( s.MλAlloc( ref loaner ) )
			{
				index = loaner.c.RootIndex;
				if ( !loaner.c.MoveNext() )
					goto openXml_Failed;
				//Terminal
				if (loaner.c.Value == null || !loaner.c.Value.MλMatch( Tokens._OPENXML, this ) )
				{
					this.MλFailed( loaner.c.Value );
					goto openXml_Failed;
				}
				this.MλMatched( loaner.c.Value );
				openXml = loaner.c.Value;
				loaner.c.Save();
				var argumentListf = loaner.c.CreateFragment();
				var ArgumentList_x = ArgumentList( ref argumentListf );
				if ( ArgumentList_x.MλIsFail() )
				{
					loaner.c.Rollback();
					goto openXml_Failed;
				}
				loaner.c.Sync();
				loaner.c.Commit();
				argumentList = ArgumentList_x;
				loaner.c.Save();
				var withTableNameClausef = loaner.c.CreateFragment();
				var OpenXmlWithTableNameClause_x = OpenXmlWithTableNameClause( in withTableNameClausef );
				if ( OpenXmlWithTableNameClause_x.MλIsFail() )
				{
					loaner.c.Rollback();
					goto openXml_Failed;
				}
				loaner.c.Sync();
				loaner.c.Commit();
				withTableNameClause = OpenXmlWithTableNameClause_x;
				loaner.c.Save();
				var optionsf = loaner.c.CreateFragment();
				// The options sequence decides success for OPENXML; if it fails, the whole OPENXML
				// attempt is rolled back and the general call is tried.
				if ( !SeqTableFactorOption( ref optionsf, out options ).MλIsFail() )
				{
					loaner.c.Sync();
					loaner.c.Commit();
					loaner.c.SyncParent();
					return CreateOpenXmlWithTableNameCall( openXml, argumentList, withTableNameClause, options );
				}
				loaner.c.Rollback();
			}
			// Every OPENXML failure lands here, resetting to the root index so the general call
			// starts from the same token.
			openXml_Failed:;
			loaner.c.Reset( index );

			SqlName name = null;
			SqlArgumentList functionArguments = null;
			IList<ISqlTableFactorOption> functionOptions = null;
			if ( s.MλAlloc( ref loaner ) )
			{
				index = loaner.c.RootIndex;
				loaner.c.Save();
				var namef = loaner.c.CreateFragment();
				var name_x = Name( ref namef );
				if ( name_x.MλIsFail() )
				{
					loaner.c.Rollback();
					goto call_Failed;
				}
				loaner.c.Sync();
				loaner.c.Commit();
				name = name_x;
				loaner.c.Save();
				var argumentListf = loaner.c.CreateFragment();
				var ArgumentList_x = ArgumentList( ref argumentListf );
				if ( ArgumentList_x.MλIsFail() )
				{
					loaner.c.Rollback();
					goto call_Failed;
				}
				loaner.c.Sync();
				loaner.c.Commit();
				functionArguments = ArgumentList_x;
				loaner.c.Save();
				var optionsf = loaner.c.CreateFragment();
				// The general call uses its own option rule, separate from the OPENXML table
				// factor options.
				if ( !SeqTableValuedFunctionCallFactorOption( in optionsf, out functionOptions ).MλIsFail() )
				{
					loaner.c.Sync();
					loaner.c.Commit();
					loaner.c.SyncParent();
					return CreateTableValuedFunctionCall( name, functionArguments, functionOptions );
				}
				loaner.c.Rollback();
			}
			// Neither form matched; the cursor is reset and null tells the caller to try its next
			// alternative.
			call_Failed:;
			loaner.c.Reset( index );
			return null;
		}
	}
}
