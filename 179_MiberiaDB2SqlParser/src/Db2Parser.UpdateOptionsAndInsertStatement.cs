/*
 * Parses DB2-specific token sequences: update options for WAIT seconds, ORDER BY and FETCH FIRST;
 * INSERT statements with an optional trailing isolation clause; insertion targets and the source
 * after the target; and UNNEST/TABLE function references with an optional CARDINALITY clause. The
 * rules follow one cursor discipline. A rule allocates a cursor over the incoming fragment and
 * records its root index. It pushes a checkpoint with Save before giving a child fragment to a
 * sub-rule. On failure it calls Rollback; on success it calls Sync and Commit, then SyncParent
 * just before building the node. Most rules return null after Reset to the root on failure, but
 * InsertStatement and DataChangeStatement pass the whole fragment to the base SqlParser rule when
 * their leading parts fail. Optional parts are tried present first and then absent by
 * backtracking.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;

using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;

using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;

using Miberia.DB2.Sql.Ast;

using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.DB2.Sql.Parser
{
  public partial class Db2Parser : SqlParser
  {
    /// <summary>
    /// Wraps a successful WaitTimeSec parse in an update option. If WAIT or its literal is missing,
    /// the checkpoint pushed before the child fragment is rolled back, and the method resets to the
    /// root and returns null.
    /// </summary>
    protected virtual Db2UpdateWaitTimeSecOption UpdateWaitTimeSecOption( in Fragment<Token> s )
    {
      var c = new CursorForFragment<Token>();
      int root = 0;
      if( s.MλAlloc( ref c ) )
      {
        root = c.c.RootIndex;
        c.c.Save();
        var t = c.c.CreateFragment();
        Db2WaitTimeSec waitTimeSec = WaitTimeSec( in t );
        if( waitTimeSec.MλIsFail() )
          c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return CreateUpdateWaitTimeSecOption( waitTimeSec );
        }
      }
      c.c.Reset( root );
      return null;
    }

    /// <summary>
    /// Matches the WAIT keyword followed by a literal expression. LiteralExpression may return an
    /// SqlExpr that is not an SqlLiteralExpr. In that case the expression has already been
    /// committed, but the type test fails and control falls through to Reset(root) and null. Only a
    /// true literal yields a node.
    /// </summary>
    protected virtual Db2WaitTimeSec WaitTimeSec( in Fragment<Token> s )
    {
      var c = new CursorForFragment<Token>();
      int root = 0;
      Token waitToken = null;
      SqlExpr expression = null;
      if( s.MλAlloc( ref c ) )
      {
        root = c.c.RootIndex;
        if( c.c.MoveNext() )
        {
          if( c.c.Value?.MλMatch( Tokens._WAIT, this, default( RObjectType ) ) != true )
            MλFailed( c.c.Value );
          else
          {
            MλMatched( c.c.Value );
            waitToken = c.c.Value;
            c.c.Save();
            var t = c.c.CreateFragment();
            expression = LiteralExpression( ref t );
            if( expression.MλIsFail() )
              c.c.Rollback();
            else
            {
              c.c.Sync();
              c.c.Commit();
              if( expression is SqlLiteralExpr literal )
              {
                c.c.SyncParent();
                return CreateWaitTimeSec( waitToken, literal );
              }
            }
          }
        }
      }
      c.c.Reset( root );
      return null;
    }

    /// <summary>
    /// Same wrapper pattern as the WAIT option, around the inherited ORDER BY rule.
    /// </summary>
    protected virtual Db2UpdateOrderByOption UpdateOrderByOption( in Fragment<Token> s )
    {
      var c = new CursorForFragment<Token>();
      int root = 0;
      if( s.MλAlloc( ref c ) )
      {
        root = c.c.RootIndex;
        c.c.Save();
        var t = c.c.CreateFragment();
        SqlOrderBy orderBy = OrderBy( ref t );
        if( orderBy.MλIsFail() )
          c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return CreateUpdateOrderByOption( orderBy );
        }
      }
      c.c.Reset( root );
      return null;
    }

    /// <summary>
    /// Same wrapper pattern again, around the inherited FETCH FIRST rule.
    /// </summary>
    protected virtual Db2UpdateFetchOption UpdateFetchOption( in Fragment<Token> s )
    {
      var c = new CursorForFragment<Token>();
      int root = 0;
      if( s.MλAlloc( ref c ) )
      {
        root = c.c.RootIndex;
        c.c.Save();
        var t = c.c.CreateFragment();
        SqlFetchFirstClause fetchFirst = FetchFirstClause( ref t );
        if( fetchFirst.MλIsFail() )
          c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return CreateUpdateFetchOption( fetchFirst );
        }
      }
      c.c.Reset( root );
      return null;
    }

    /// <summary>
    /// Overrides the base data-change rule so an INSERT is tried first. If InsertStatement fails,
    /// the cursor is rolled back and reset, and the unchanged fragment is handed to the base rule.
    /// </summary>
    protected override SqlDataChangeStatement DataChangeStatement( in Fragment<Token> s )
    {
      var c = new CursorForFragment<Token>();
      int root = 0;
      SqlInsertStatement insert = null;
      Db2IsolationClause isolation = null;
      Fragment<Token> t;
      if( s.MλAlloc( ref c ) )
      {
        root = c.c.RootIndex;
        c.c.Save();
        t = c.c.CreateFragment();
        SqlInsertStatement parsedInsert = InsertStatement( in t );
        if( parsedInsert.MλIsFail() )
        {
          c.c.Rollback();
          c.c.Reset( root );
          return base.DataChangeStatement( in s );
        }
        c.c.Sync();
        c.c.Commit();
        insert = parsedInsert;
        // Two checkpoints are pushed for the optional isolation clause. When the clause is absent,
        // Rollback consumes one and the Restore at the exit goes back to the other, so the
        // statement ends right after the INSERT with isolation null. This clause is tried after
        // any clause InsertStatement has already taken.
        c.c.Save();
        c.c.Save();
        t = c.c.CreateFragment();
        Db2IsolationClause parsedIsolation = IsolationClause( in t );
        if( parsedIsolation.MλIsFail() )
          c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          isolation = parsedIsolation;
          c.c.SyncParent();
          return CreateDataInsertStatement( insert, isolation );
        }
      }
      // Also reached when the fragment cannot be allocated, in which case the node is built with
      // insert and isolation both still null.
      c.c.Restore();
      c.c.SyncParent();
      return CreateDataInsertStatement( insert, isolation );
    }

    /// <summary>
    /// The INSERT start and body are both required. If either fails, the cursor resets to the root
    /// and the whole fragment is passed to the base rule, so this form replaces the base result
    /// only when both parts parse.
    /// </summary>
    protected override SqlInsertStatement InsertStatement( in Fragment<Token> s )
    {
      var c = new CursorForFragment<Token>();
      int root = 0;
      SqlInsertStatementStart start = null;
      SqlInsertStatementBody body = null;
      Db2IsolationClause isolation = null;
      Fragment<Token> t;
      if( s.MλAlloc( ref c ) )
      {
        root = c.c.RootIndex;
        c.c.Save();
        t = c.c.CreateFragment();
        SqlInsertStatementStart parsedStart = InsertStatementStart( ref t );
        if( parsedStart.MλIsFail() )
        {
          c.c.Rollback();
          c.c.Reset( root );
          return base.InsertStatement( in s );
        }
        c.c.Sync();
        c.c.Commit();
        start = parsedStart;
        c.c.Save();
        t = c.c.CreateFragment();
        SqlInsertStatementBody parsedBody = InsertStatementBody( ref t );
        if( parsedBody.MλIsFail() )
        {
          c.c.Rollback();
          c.c.Reset( root );
          return base.InsertStatement( in s );
        }
        c.c.Sync();
        c.c.Commit();
        body = parsedBody;
        // Same optional isolation handling as in DataChangeStatement: success returns with the
        // clause, and absence restores to just after the body.
        c.c.Save();
        c.c.Save();
        t = c.c.CreateFragment();
        Db2IsolationClause parsedIsolation = IsolationClause( in t );
        if( parsedIsolation.MλIsFail() )
          c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          isolation = parsedIsolation;
          c.c.SyncParent();
          return CreateInsertStatement( start, body, isolation );
        }
      }
      c.c.Restore();
      c.c.SyncParent();
      return CreateInsertStatement( start, body, isolation );
    }

    /// <summary>
    /// Two alternatives in fixed order: a query-expression primary first, then a plain name. The
    /// cursor is reset and reallocated between them, so the name attempt starts at the same token.
    /// Input accepted by both becomes a query target; the name form is built with the base factory.
    /// </summary>
    protected override SqlInsertionTarget InsertionTarget( in Fragment<Token> s )
    {
      var c = new CursorForFragment<Token>();
      int root = 0;
      Fragment<Token> t;
      if( s.MλAlloc( ref c ) )
      {
        root = c.c.RootIndex;
        c.c.Save();
        t = c.c.CreateFragment();
        ISqlSetQuery query = QueryExpressionPrimary( ref t );
        if( query.MλIsFail() )
          c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return CreateInsertionTargetName( query );
        }
      }
      c.c.Reset( root );
      if( s.MλAlloc( ref c ) )
      {
        root = c.c.RootIndex;
        c.c.Save();
        t = c.c.CreateFragment();
        SqlName name = Name( ref t );
        if( name.MλIsFail() )
          c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return base.CreateInsertionTargetName( name );
        }
      }
      c.c.Reset( root );
      return null;
    }

    /// <summary>
    /// An optional column list, an optional include-columns clause, then a required statement. The
    /// nested loops try up to four combinations in order: columns plus include, columns only,
    /// include only, neither. They stop at the first combination where Statement succeeds. For
    /// example, if (a, b) parses as a column list but no statement follows in either include
    /// variant, the second outer pass restores to before the list and retries with columns null.
    /// </summary>
    protected override SqlInsertIntoValues InsertIntoValues( in Fragment<Token> s )
    {
      var c = new CursorForFragment<Token>();
      int root = 0;
      SqlInsertColumnList columns = null;
      Db2IncludeColumns includeColumns = null;
      ISqlTopLevelStatement statement = null;
      bool matched = false;
      Fragment<Token> t;
      bool allocated = s.MλAlloc( ref c );
      for( int columnsAttempt = 0; columnsAttempt < 2 && !matched; columnsAttempt++ )
      {
        // When the fragment cannot be allocated, the first pass skips both the column list and the
        // include attempt and starts at the no-include branch.
        int firstIncludeAttempt = 0;
        if( columnsAttempt == 1 )
        {
          c.c.Restore();
          columns = null;
        }
        else if( !allocated )
          firstIncludeAttempt = 1;
        else
        {
          root = c.c.RootIndex;
          // One checkpoint is for Rollback if the list fails; the other is kept for the Restore of
          // the no-columns pass.
          c.c.Save();
          c.c.Save();
          t = c.c.CreateFragment();
          SqlInsertColumnList parsedColumns = InsertColumnList( ref t );
          if( parsedColumns.MλIsFail() )
          {
            c.c.Rollback();
            continue;
          }
          c.c.Sync();
          c.c.Commit();
          columns = parsedColumns;
        }
        for( int includeAttempt = firstIncludeAttempt; includeAttempt < 2 && !matched; includeAttempt++ )
        {
          // Retries without the include clause, going back to the checkpoint saved before it.
          if( includeAttempt == 1 )
          {
            c.c.Restore();
            includeColumns = null;
          }
          else
          {
            c.c.Save();
            c.c.Save();
            t = c.c.CreateFragment();
            Db2IncludeColumns parsedInclude = IncludeColumns( in t );
            if( parsedInclude.MλIsFail() )
            {
              c.c.Rollback();
              continue;
            }
            c.c.Sync();
            c.c.Commit();
            includeColumns = parsedInclude;
          }
          c.c.Save();
          t = c.c.CreateFragment();
          ISqlTopLevelStatement parsedStatement = Statement( ref t, false );
          if( parsedStatement.MλIsFail() )
            c.c.Rollback();
          else
          {
            c.c.Sync();
            c.c.Commit();
            statement = parsedStatement;
            matched = true;
          }
        }
        // No include variant produced a statement, so this pass's remaining checkpoint is rolled
        // back before the next columns attempt.
        if( !matched )
          c.c.Rollback();
      }
      // Every tried combination failed.
      if( !matched )
      {
        c.c.Rollback();
        c.c.Reset( root );
        return null;
      }
      c.c.SyncParent();
      return CreateInsertIntoValues( columns, includeColumns, (ISqlStatement)statement );
    }

    /// <summary>
    /// The current token is tested first as UNNEST, then as TABLE. Both alternatives see the same
    /// token because the cursor advances only once, before the loop. A keyword must be followed by
    /// an argument list; if the list fails, the cursor is rolled back and restored and the next
    /// keyword is tried.
    /// </summary>
    protected override SqlExpr UnnestFunction( in Fragment<Token> s )
    {
      var c = new CursorForFragment<Token>();
      int root = 0;
      Token keyword = null;
      SqlArgumentList arguments = null;
      SqlWithOrdinality withOrdinality = null;
      Fragment<Token> t;
      // If the fragment cannot be allocated, a node is still built with keyword, arguments and
      // ordinality all null instead of returning null.
      if( !s.MλAlloc( ref c ) )
      {
        c.c.Restore();
        c.c.SyncParent();
        return CreateUnnestFunction( keyword, arguments, withOrdinality );
      }
      root = c.c.RootIndex;
      if( !c.c.MoveNext() )
      {
        c.c.Reset( root );
        return null;
      }
      c.c.Save();
      for( int alternative = 0; alternative < 2; alternative++ )
      {
        bool keywordMatched;
        if( alternative == 0 )
          keywordMatched = c.c.Value?.MλMatch( AnsiTokens._UNNEST, this, default( RObjectType ) ) == true;
        else
          keywordMatched = c.c.Value?.MλMatch( AnsiTokens._TABLE, this, default( RObjectType ) ) == true;
        if( !keywordMatched )
        {
          MλFailed( c.c.Value );
          continue;
        }
        MλMatched( c.c.Value );
        keyword = c.c.Value;
        c.c.Save();
        t = c.c.CreateFragment();
        SqlArgumentList parsedArguments = ArgumentList( ref t );
        if( parsedArguments.MλIsFail() )
        {
          c.c.Rollback();
          c.c.Restore();
          continue;
        }
        c.c.Sync();
        c.c.Commit();
        arguments = parsedArguments;
        // WITH ORDINALITY is optional. Its absence rolls back and restores to just after the
        // arguments, and withOrdinality stays null.
        c.c.Save();
        c.c.Save();
        t = c.c.CreateFragment();
        SqlWithOrdinality parsedOrdinality = WithOrdinality( ref t );
        if( parsedOrdinality.MλIsFail() )
        {
          c.c.Rollback();
          c.c.Restore();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          withOrdinality = parsedOrdinality;
        }
        c.c.SyncParent();
        return CreateUnnestFunction( keyword, arguments, withOrdinality );
      }
      // Neither keyword led to a valid argument list.
      c.c.Rollback();
      c.c.Reset( root );
      return null;
    }

    /// <summary>
    /// Parses TABLE ( table-function-expression [cardinality] ) followed by table-factor options.
    /// Everything up to the expression is required, and any failure there returns null after a
    /// reset.
    /// </summary>
    protected virtual Db2TableFunctionReference TableFunctionReference( in Fragment<Token> s )
    {
      var c = new CursorForFragment<Token>();
      int root = 0;
      Token tableToken = null;
      Token leftParen = null;
      Db2TableFunctionExpr expression = null;
      Db2CardinalityClause cardinality = null;
      Token rightParen = null;
      IList<ISqlTableFactorOption> options = null;
      // Chooses where the closing-parenthesis loop starts. 0 tries ')' after a parsed cardinality
      // clause and then again without it; 1 tries only without it.
      int firstAttempt = 1;
      Fragment<Token> t;
      if( s.MλAlloc( ref c ) )
      {
        root = c.c.RootIndex;
        if( !c.c.MoveNext() )
        {
          c.c.Reset( root );
          return null;
        }
        if( c.c.Value?.MλMatch( AnsiTokens._TABLE, this, default( RObjectType ) ) != true )
        {
          MλFailed( c.c.Value );
          c.c.Reset( root );
          return null;
        }
        MλMatched( c.c.Value );
        tableToken = c.c.Value;
        if( !c.c.MoveNext() )
        {
          c.c.Reset( root );
          return null;
        }
        if( c.c.Value?.MλMatch( AnsiTokens._LPAR, this, default( RObjectType ) ) != true )
        {
          MλFailed( c.c.Value );
          c.c.Reset( root );
          return null;
        }
        MλMatched( c.c.Value );
        leftParen = c.c.Value;
        c.c.Save();
        t = c.c.CreateFragment();
        Db2TableFunctionExpr parsedExpression = TableFunctionExpr( in t );
        if( parsedExpression.MλIsFail() )
        {
          c.c.Rollback();
          c.c.Reset( root );
          return null;
        }
        c.c.Sync();
        c.c.Commit();
        expression = parsedExpression;
        c.c.Save();
        c.c.Save();
        t = c.c.CreateFragment();
        Db2CardinalityClause parsedCardinality = CardinalityClause( in t );
        if( parsedCardinality.MλIsFail() )
          c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          cardinality = parsedCardinality;
          firstAttempt = 0;
        }
      }
      for( int attempt = firstAttempt; attempt < 2; attempt++ )
      {
        // Backtracks to before the cardinality clause and drops it. For example, if CARDINALITY
        // parsed but the next token is not ')', this pass looks for ')' right after the
        // expression.
        if( attempt == 1 )
        {
          c.c.Restore();
          cardinality = null;
        }
        if( !c.c.MoveNext() )
          continue;
        if( c.c.Value?.MλMatch( AnsiTokens._RPAR, this, default( RObjectType ) ) != true )
        {
          MλFailed( c.c.Value );
          continue;
        }
        MλMatched( c.c.Value );
        rightParen = c.c.Value;
        c.c.Save();
        t = c.c.CreateFragment();
        // SeqTableFactorOption fills options through its out parameter. If it fails, the cursor is
        // rolled back and the loop moves to the next attempt.
        if( !SeqTableFactorOption( ref t, out options ).MλIsFail() )
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return CreateTableFunctionReference( tableToken, leftParen, expression, cardinality, rightParen, options );
        }
        c.c.Rollback();
      }
      c.c.Rollback();
      c.c.Reset( root );
      return null;
    }

    /// <summary>
    /// Parses CARDINALITY, an optional MULTIPLIER keyword and a signed numeric literal.
    /// </summary>
    protected virtual Db2CardinalityClause CardinalityClause( in Fragment<Token> s )
    {
      var c = new CursorForFragment<Token>();
      int root = 0;
      Token cardinalityToken = null;
      Token multiplier = null;
      int firstAttempt = 1;
      int attempts = 2;
      Fragment<Token> t;
      if( s.MλAlloc( ref c ) )
      {
        root = c.c.RootIndex;
        if( !c.c.MoveNext() )
        {
          c.c.Reset( root );
          return null;
        }
        if( c.c.Value?.MλMatch( Tokens._CARDINALITY, this, default( RObjectType ) ) != true )
        {
          MλFailed( c.c.Value );
          c.c.Reset( root );
          return null;
        }
        MλMatched( c.c.Value );
        cardinalityToken = c.c.Value;
        // Checkpoint before the token after CARDINALITY, so the number can be reread from here if
        // that token is not MULTIPLIER.
        c.c.Save();
        if( !c.c.MoveNext() )
        {
          // No token follows CARDINALITY, so a single number attempt is made without a Restore.
          firstAttempt = 0;
          attempts = 1;
        }
        else if( c.c.Value?.MλMatch( Tokens._MULTIPLIER, this, default( RObjectType ) ) != true )
          MλFailed( c.c.Value );
        else
        {
          MλMatched( c.c.Value );
          multiplier = c.c.Value;
          firstAttempt = 0;
        }
      }
      // Example: for CARDINALITY 100, the token 100 fails the MULTIPLIER test and firstAttempt
      // stays 1. The single pass restores to just after CARDINALITY and reads 100. For CARDINALITY
      // MULTIPLIER 5, the number is tried after MULTIPLIER first, then without it.
      for( int attempt = firstAttempt; attempt < attempts; attempt++ )
      {
        if( attempt == 1 )
        {
          c.c.Restore();
          multiplier = null;
        }
        c.c.Save();
        t = c.c.CreateFragment();
        SqlSignedNumericLiteral number = SignedNumericLiteral( ref t );
        if( !number.MλIsFail() )
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return CreateCardinalityClause( cardinalityToken, multiplier, number );
        }
        c.c.Rollback();
      }
      // No number parsed in any attempt.
      c.c.Rollback();
      c.c.Reset( root );
      return null;
    }
  }
}
