/*
 * Backtracking recognisers for DB2-specific SQL constructs. Each takes a token Fragment, walks it
 * with a cursor obtained from MλAlloc, and returns an AST node from a Create… factory, or null on
 * failure. Sub-rules run on child fragments made from the same cursor: the cursor is saved before
 * each call, then synced and committed on success or rolled back on failure. Optional parts keep
 * one bit in 'alternative' and their prior value in a ρ variable, so a skip label can restore the
 * position and resume without that part. A hard failure resets the cursor to the root index taken
 * at entry, and success calls SyncParent before the node is built.
 */
namespace Miberia.DB2.Sql.Parser {
#pragma warning disable 162, 219, 1522

  using System;
  using System.Collections;


  using Zenletia.Matchine.Runtime;
  using Zenletia.Matchine.Runtime.Matcher;
  using Zenletia.Matchine.Runtime.Collections;

  using AtgToken = Zenletia.Parsers.Coco.Token;
  using Fragment = Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>;

  using Zenletia.Common.Tools.Parser;


using System.Collections.Generic;
  using space = Miberia.AnsiSql.Parser;

  using Miberia.AnsiSql.AST;

using Miberia.DB2.Sql.Ast;

  #region Db2Parser
  
  public partial class Db2Parser : space::SqlParser  {
    #region RuleMethods

    #region RuleNullKeys - 
    /// <summary>
    /// Recognises an include/exclude keyword followed by NULL and then KEYS. All three are
    /// required, so a miss at any step resets the cursor to the entry root and yields null rather
    /// than a partial node.
    /// </summary>
    protected virtual Db2NullKeys NullKeys(in Fragment fragment) {
      var s = default(CursorForFragment<AtgToken>);
      
      uint alternative=0;
      int root=0;
      SqlIncludeExcludeKeyword m=null, m2=null;
      AtgToken p=null, k=null;
      // When MλAlloc does not hand out a cursor, nothing is matched and control falls straight
      // through to the reset and the null result.
      if( fragment.MλAlloc(ref s) ) {
        root = s.c.RootIndex;
        s.c.Save();
        {
          Fragment fa = s.c.CreateFragment();
          m = IncludeExcludeKeywords(in fa);
        }
        // A failed keyword sub-rule rolls back only its own checkpoint; control then drops to the
        // common reset below.
        if( m.MλIsFail() ) { s.c.Rollback(); }
        else {
          s.c.Sync();
          s.c.Commit();
          m2 = m;
          if( s.c.MoveNext() ) {
            if( MatchToken( s.c.Value, Miberia.AnsiSql.Parser.Tokens._NULL ) ) {
              MλMatched( s.c.Value );
              p = s.c.Value;
              if( s.c.MoveNext() ) {
                if( MatchToken( s.c.Value, Miberia.AnsiSql.Parser.Tokens._KEYS ) ) {
                  MλMatched( s.c.Value );
                  k = s.c.Value;
                  goto rule;
                } else { MatchFailed( s.c.Value ); }
              }
            } else { MatchFailed( s.c.Value ); }
          }
        }
      }
      // Every unmatched branch lands here. The cursor goes back to the position recorded at entry,
      // so a caller can try another rule on the same tokens.
      s.c.Reset( root );
      goto fail;
    rule: // rule
      s.c.SyncParent();
      return CreateNullKeys( m2,p,k );
    fail: // fail
      return null;
    }
    
    #endregion

    #region RuleTypedColumn - 
    /// <summary>
    /// Parses a required Expression followed by an optional data Type. If Type does not parse, the
    /// column is still built, with a null type.
    /// </summary>
    protected virtual Db2Column TypedColumn(in Fragment fragment) {
      var s = default(CursorForFragment<AtgToken>);
      
      uint alternative=0;
      int root=0;
      SqlExpr e=null, expr=null;
      SqlDataType type=null, type2=null;
      // ρ0 snapshots type2 before the optional Type attempt so the skip path can put it back;
      // since type2 is still null here, skipping gives a null type.
      SqlDataType ρ0=type2;
      if( fragment.MλAlloc(ref s) ) {
        root = s.c.RootIndex;
        s.c.Save();
        {
          Fragment fa = s.c.CreateFragment();
          e = Expression(in fa);
        }
        // Without an expression there is no column, so the optional-type handling is bypassed and
        // the rule resets.
        if( e.MλIsFail() ) { s.c.Rollback(); goto reset; }
        s.c.Sync();
        s.c.Commit();
        expr = e;
        // This outer checkpoint marks the position just after the expression; Restore below
        // returns to it when Type fails.
        s.c.Save();
        // Bit 1 of alternative records whether the no-type fallback has been taken, and clearing
        // it allows that fallback once.
        alternative &= ~1U;
        {
          ρ0 = type2;
        }
        s.c.Save();
        {
          Fragment fa = s.c.CreateFragment();
          type = Type(in fa);
        }
        if( type.MλIsFail() ) { s.c.Rollback(); }
        else {
          s.c.Sync();
          s.c.Commit();
          type2 = type;
          goto rule;
        }
      }
      // On the first failure of Type, the fallback is marked as used, the cursor returns to just
      // after the expression, and the column is built without a type.
      if( (alternative&1) == 0 ) {
        alternative |= 1;
        s.c.Restore();
        type2 = ρ0;
        goto rule;
      }
      s.c.Rollback();
    reset: // reset
      s.c.Reset( root );
      goto fail;
    rule: // rule
      s.c.SyncParent();
      return CreateTypedColumn(expr,type2);
    fail: // fail
      return null;
    }
    
    #endregion

    #region Overrides

    #region RuleDelete - [From] [AsCorrelationName] [IncludeColumns] [UpdateSetClause] [WhereClause] {UpdateOption} [Using]

    /// <summary>
    /// Parses what follows the DELETE's initial token init: seven optional parts in fixed order —
    /// From, AsCorrelationName, IncludeColumns, UpdateSetClause, WhereClause, a repeated
    /// UpdateOption, and Using. These are then passed with init to CreateDelete.
    /// </summary>
    protected override ISqlDml Delete(AtgToken init, in Fragment fragment) {
      var s = default(CursorForFragment<AtgToken>);
      
      uint alternative=0;
      int root=0;
      SqlFromClause nameFrom=null, nameFrom1=null;
      SqlAsCorrelationName name2=null, name3=null;
      Db2IncludeColumns incCol=null, incCol2=null;
      SqlUpdateSetClause setClause=null, setClause2=null;
      SqlWhereClause whereCl=null, whereCl2=null;
      SqlUpdateOption up=null;
      IList<SqlUpdateOption> updateOptions=null;
      SqlUsing uswith=null, uswith2=null;
      // ρ0 to ρ5 snapshot each optional slot before its attempt, so that the matching skip label
      // can put the slot back when the part is dropped.
      SqlUsing ρ0=uswith2;
      int ρi0=0;
      SqlWhereClause ρ1=whereCl2;
      SqlUpdateSetClause ρ2=setClause2;
      Db2IncludeColumns ρ3=incCol2;
      SqlAsCorrelationName ρ4=name3;
      SqlFromClause ρ5=nameFrom1;
      if( !fragment.MλAlloc(ref s) ) goto skipUsing;
      root = s.c.RootIndex;
      // Each optional part takes two checkpoints: this outer one, which is restored when the part
      // is skipped, and an inner one around the sub-rule call itself.
      s.c.Save();
      // Each optional part owns one bit of alternative, from 32 for From down to 1 for Using;
      // clearing it before the attempt lets its skip label fall back once.
      alternative &= ~32U;
      {
        ρ5 = nameFrom1;
      }
      s.c.Save();
      {
        Fragment fa = s.c.CreateFragment();
        nameFrom = From(in fa);
      }
      // A failed From jumps to skipFrom, which restores the outer checkpoint, leaves nameFrom1 at
      // its snapshot, and resumes at parsed. Each later optional part that fails is skipped in the
      // same way, and parsing continues with the next one.
      if( nameFrom.MλIsFail() ) { s.c.Rollback(); goto skipFrom; }
      s.c.Sync();
      s.c.Commit();
      nameFrom1 = nameFrom;
    parsed: // parsed
      s.c.Save();
      alternative &= ~16U;
      {
        ρ4 = name3;
      }
      s.c.Save();
      {
        Fragment fa = s.c.CreateFragment();
        name2 = AsCorrelationName(in fa);
      }
      if( name2.MλIsFail() ) { s.c.Rollback(); goto skipName; }
      s.c.Sync();
      s.c.Commit();
      name3 = name2;
    parsed1: // parsed
      s.c.Save();
      alternative &= ~8U;
      {
        ρ3 = incCol2;
      }
      s.c.Save();
      {
        Fragment fa = s.c.CreateFragment();
        incCol = IncludeColumns(in fa);
      }
      if( incCol.MλIsFail() ) { s.c.Rollback(); goto skipIncludeColumns; }
      s.c.Sync();
      s.c.Commit();
      incCol2 = incCol;
    parsed2: // parsed
      s.c.Save();
      alternative &= ~4U;
      {
        ρ2 = setClause2;
      }
      s.c.Save();
      {
        Fragment fa = s.c.CreateFragment();
        setClause = UpdateSetClause(in fa);
      }
      if( setClause.MλIsFail() ) { s.c.Rollback(); goto skipSetClause; }
      s.c.Sync();
      s.c.Commit();
      setClause2 = setClause;
    parsed3: // parsed
      s.c.Save();
      alternative &= ~2U;
      {
        ρ1 = whereCl2;
      }
      s.c.Save();
      {
        Fragment fa = s.c.CreateFragment();
        whereCl = WhereClause(in fa);
      }
      if( whereCl.MλIsFail() ) { s.c.Rollback(); goto skipWhere; }
      s.c.Sync();
      s.c.Commit();
      whereCl2 = whereCl;
    parsed4: // parsed
      ρi0 = updateOptions == null? 0 : updateOptions.Count;
      while( true ) {
        s.c.Save();
        {
          Fragment fa = s.c.CreateFragment();
          up = UpdateOption(in fa);
        }
        if( up.MλIsFail() ) { s.c.Rollback(); goto parsed5; }
        s.c.Sync();
        s.c.Commit();
        MatcherOps.AddBinding(ref updateOptions, up);
        ρi0 = updateOptions == null? 0 : updateOptions.Count;
      }
    parsed5: // parsed
      MatcherOps.SetLength(updateOptions, ρi0);
      s.c.Save();
      alternative &= ~1U;
      {
        ρ0 = uswith2;
      }
      s.c.Save();
      {
        Fragment fa = s.c.CreateFragment();
        uswith = Using(in fa);
      }
      // A missing Using is tolerated: its bit is still clear on arrival at skipUsing, so the
      // cursor returns to before the attempt and the statement is built with uswith2 reset.
      if( uswith.MλIsFail() ) { s.c.Rollback(); }
      else {
        s.c.Sync();
        s.c.Commit();
        uswith2 = uswith;
        goto rule;
      }
    skipUsing: // skip Using
      if( (alternative&1) == 0 ) {
        alternative |= 1;
        s.c.Restore();
        uswith2 = ρ0;
        goto rule;
      }
      // The skip labels form a chain. When a part's bit is already set, its outer checkpoint is
      // rolled back and control falls through to the label of the part before it.
      s.c.Rollback();
    skipWhere: // skip WhereClause
      if( (alternative&2) == 0 ) {
        alternative |= 2;
        s.c.Restore();
        whereCl2 = ρ1;
        goto parsed4;
      }
      s.c.Rollback();
    skipSetClause: // skip UpdateSetClause
      if( (alternative&4) == 0 ) {
        alternative |= 4;
        s.c.Restore();
        setClause2 = ρ2;
        goto parsed3;
      }
      s.c.Rollback();
    skipIncludeColumns: // skip IncludeColumns
      if( (alternative&8) == 0 ) {
        alternative |= 8;
        s.c.Restore();
        incCol2 = ρ3;
        goto parsed2;
      }
      s.c.Rollback();
    skipName: // skip AsCorrelationName
      if( (alternative&16) == 0 ) {
        alternative |= 16;
        s.c.Restore();
        name3 = ρ4;
        goto parsed1;
      }
      s.c.Rollback();
    skipFrom: // skip From
      if( (alternative&32) == 0 ) {
        alternative |= 32;
        s.c.Restore();
        nameFrom1 = ρ5;
        goto parsed;
      }
      s.c.Rollback();
      // With every fallback used, the cursor returns to the entry root and the rule yields null.
      s.c.Reset( root );
      goto fail;
    rule: // rule
      s.c.SyncParent();
      // Slots of skipped parts hold their ρ snapshots, which are null here, and updateOptions
      // stays null when AddBinding was never called.
      return CreateDelete(init,nameFrom1,name3,incCol2,setClause2,whereCl2,updateOptions,uswith2);
    fail: // fail
      return null;
    }
    
    #endregion

    #endregion

    #region UserDefRuleExpressions

    #region RuleDateTimeExpression - 
    /// <summary>
    /// Accepts only a DateTimeValueFunction and wraps it as an expression; anything else resets the
    /// cursor and returns null.
    /// </summary>
    protected virtual SqlExpr DateTimeExpression(in Fragment fragment) {
      var s = default(CursorForFragment<AtgToken>);
      
      uint alternative=0;
      int root=0;
      SqlDateTimeValueFunction dtvf=null, dtvf2=null;
      if( fragment.MλAlloc(ref s) ) {
        root = s.c.RootIndex;
        s.c.Save();
        {
          Fragment fa = s.c.CreateFragment();
          dtvf = DateTimeValueFunction(in fa);
        }
        if( dtvf.MλIsFail() ) { s.c.Rollback(); }
        else {
          s.c.Sync();
          s.c.Commit();
          dtvf2 = dtvf;
          goto rule;
        }
      }
      s.c.Reset( root );
      goto fail;
    rule: // rule
      s.c.SyncParent();
      return CreateDateTimeExpression(dtvf2);
    fail: // fail
      return null;
    }
    
    #endregion

    #region RuleCurrentServerExpr - 
    /// <summary>
    /// Matches the two-token sequence CURRENT SERVER and builds an expression from both tokens. Any
    /// other token leaves the cursor at its entry position and returns null.
    /// </summary>
    protected virtual SqlExpr CurrentServerExpr(in Fragment fragment) {
      var s = default(CursorForFragment<AtgToken>);
      
      uint alternative=0;
      int root=0;
      AtgToken cu=null, se=null;
      if( fragment.MλAlloc(ref s) ) {
        root = s.c.RootIndex;
        if( s.c.MoveNext() ) {
          if( MatchToken( s.c.Value, Miberia.AnsiSql.Parser.Tokens._CURRENT ) ) {
            MλMatched( s.c.Value );
            cu = s.c.Value;
            if( s.c.MoveNext() ) {
              if( MatchToken( s.c.Value, Miberia.AnsiSql.Parser.Tokens._SERVER ) ) {
                MλMatched( s.c.Value );
                se = s.c.Value;
                goto rule;
              } else { MatchFailed( s.c.Value ); }
            }
          } else { MatchFailed( s.c.Value ); }
        }
      }
      s.c.Reset( root );
      goto fail;
    rule: // rule
      s.c.SyncParent();
      return CreateCurrentServerExpr(cu,se);
    fail: // fail
      return null;
    }
    
    #endregion

    #region RuleWindowSpecification - 
    /// <summary>
    /// Parses '(' then an optional Name (given PartitionValidation), optional partition, order and
    /// frame clauses, and finally ')'. Unless ')' follows, the rule backtracks through the optional
    /// parts instead of failing at once.
    /// </summary>
    protected override SqlWindowSpecification WindowSpecification(in Fragment fragment) {
      var s = default(CursorForFragment<AtgToken>);
      
      uint alternative=0;
      int root=0;
      AtgToken lp=null, rp=null;
      SqlName n=null, n2=null;
      SqlWindowPartitionClause part=null, part2=null;
      SqlOrderBy ord=null, ord2=null;
      SqlWindowFrameClause frame=null, frame2=null;
      SqlWindowFrameClause ρ0=frame2;
      SqlOrderBy ρ1=ord2;
      SqlWindowPartitionClause ρ2=part2;
      SqlName ρ3=n2;
      if( !fragment.MλAlloc(ref s) ) goto skipFrame;
      root = s.c.RootIndex;
      if( !s.c.MoveNext() ) goto reset;
      // The opening parenthesis is mandatory; without it no optional part is tried and the rule
      // resets.
      if( !MatchToken( s.c.Value, Miberia.AnsiSql.Parser.Tokens._LPAR ) ) { MatchFailed( s.c.Value ); goto reset; }
      MλMatched( s.c.Value );
      lp = s.c.Value;
      s.c.Save();
      alternative &= ~8U;
      {
        ρ3 = n2;
      }
      s.c.Save();
      {
        Fragment fa = s.c.CreateFragment();
        n = Name(in fa, PartitionValidation);
      }
      if( n.MλIsFail() ) { s.c.Rollback(); goto skipName; }
      s.c.Sync();
      s.c.Commit();
      n2 = n;
    parsed: // parsed
      s.c.Save();
      alternative &= ~4U;
      {
        ρ2 = part2;
      }
      s.c.Save();
      {
        Fragment fa = s.c.CreateFragment();
        part = WindowPartitionClause(in fa);
      }
      if( part.MλIsFail() ) { s.c.Rollback(); goto skipPartition; }
      s.c.Sync();
      s.c.Commit();
      part2 = part;
    parsed1: // parsed
      s.c.Save();
      alternative &= ~2U;
      {
        ρ1 = ord2;
      }
      s.c.Save();
      {
        Fragment fa = s.c.CreateFragment();
        ord = WindowOrderClause(in fa);
      }
      if( ord.MλIsFail() ) { s.c.Rollback(); goto skipOrder; }
      s.c.Sync();
      s.c.Commit();
      ord2 = ord;
    parsed2: // parsed
      s.c.Save();
      alternative &= ~1U;
      {
        ρ0 = frame2;
      }
      s.c.Save();
      {
        Fragment fa = s.c.CreateFragment();
        frame = WindowFrameClause(in fa);
      }
      if( frame.MλIsFail() ) { s.c.Rollback(); goto skipFrame; }
      s.c.Sync();
      s.c.Commit();
      frame2 = frame;
    parsed3: // parsed
      if( s.c.MoveNext() ) {
        if( MatchToken( s.c.Value, Miberia.AnsiSql.Parser.Tokens._RPAR ) ) {
          MλMatched( s.c.Value );
          rp = s.c.Value;
          goto rule;
        } else { MatchFailed( s.c.Value ); }
      }
    // A missing ')' after the parts lands here. With all four parts parsed, the first pass drops
    // the frame and retries ')'. If that fails, bit 1 is set, so the chain rolls back, drops the
    // order clause, resumes at parsed2, and tries the frame again, and so on back to the name.
    skipFrame: // skip WindowFrameClause
      if( (alternative&1) == 0 ) {
        alternative |= 1;
        s.c.Restore();
        frame2 = ρ0;
        goto parsed3;
      }
      s.c.Rollback();
    skipOrder: // skip WindowOrderClause
      if( (alternative&2) == 0 ) {
        alternative |= 2;
        s.c.Restore();
        ord2 = ρ1;
        goto parsed2;
      }
      s.c.Rollback();
    skipPartition: // skip WindowPartitionClause
      if( (alternative&4) == 0 ) {
        alternative |= 4;
        s.c.Restore();
        part2 = ρ2;
        goto parsed1;
      }
      s.c.Rollback();
    skipName: // skip Name
      if( (alternative&8) == 0 ) {
        alternative |= 8;
        s.c.Restore();
        n2 = ρ3;
        goto parsed;
      }
      s.c.Rollback();
    // Once the name fallback is also used up, no combination of parts is left and the cursor
    // returns to the entry root.
    reset: // reset
      s.c.Reset( root );
      goto fail;
    rule: // rule
      s.c.SyncParent();
      return CreateWindowSpecification(lp,n2,part2,ord2,frame2,rp);
    fail: // fail
      return null;
    }
    
    #endregion

    #region RulePostfixExpression - 
    /// <summary>
    /// Handles the DB2 concatenation keyword after an already parsed left operand. The right side
    /// is a whole Expression, not a single term, and the node joins left, the keyword token and
    /// that expression.
    /// </summary>
    protected override SqlExpr PostfixExpression(SqlExpr left, in Fragment fragment) {
      var s = default(CursorForFragment<AtgToken>);
      
      uint alternative=0;
      int root=0;
      AtgToken conTok=null;
      SqlExpr right=null, right2=null;
      if( fragment.MλAlloc(ref s) ) {
        root = s.c.RootIndex;
        if( s.c.MoveNext() ) {
          if( MatchToken( s.c.Value, Tokens._CONCAT_KEYWORD ) ) {
            MλMatched( s.c.Value );
            conTok = s.c.Value;
            s.c.Save();
            {
              Fragment fa = s.c.CreateFragment();
              right = Expression(in fa);
            }
            if( right.MλIsFail() ) { s.c.Rollback(); }
            else {
              s.c.Sync();
              s.c.Commit();
              right2 = right;
              goto rule;
            }
          } else { MatchFailed( s.c.Value ); }
        }
      }
      // When the keyword or the right operand is missing, the cursor is reset before the same left
      // operand and fragment go to the base rule, so the base postfix forms are still tried.
      s.c.Reset( root );
      goto fail;
    rule: // rule
      s.c.SyncParent();
      return CreateConcatExpr(left,conTok,right2);
    fail: // fail
      return base.PostfixExpression(left,in fragment);
    }
    
    #endregion

    #endregion

    #region UserDefRuleFrom

    #region RuleNestedTableExpression - 
    /// <remarks>
    /// 
    /// <pre>
    /// NestedTableExpression &lt;== "TABLE" "(" &lt;QueryExpression&gt; ")" [ AsCorrelationName ] ;
    /// </pre>
    /// 
    /// </remarks>
    protected virtual Db2NestedTableExpression NestedTableExpression(in Fragment fragment) {
      // TABLE, '(', the query and ')' are required and checked in order; a miss at any of them
      // jumps straight to reset without trying the correlation name.
      var s = default(CursorForFragment<AtgToken>);
      
      uint alternative=0;
      int root=0;
      AtgToken ta=null, lp=null, rp=null;
      ISqlQuery q=null, q2=null;
      SqlAsCorrelationName nam=null, nam2=null;
      SqlAsCorrelationName ρ0=nam2;
      if( fragment.MλAlloc(ref s) ) {
        root = s.c.RootIndex;
        if( !s.c.MoveNext() ) goto reset;
        if( !MatchToken( s.c.Value, Miberia.AnsiSql.Parser.Tokens._TABLE ) ) { MatchFailed( s.c.Value ); goto reset; }
        MλMatched( s.c.Value );
        ta = s.c.Value;
        if( !s.c.MoveNext() ) goto reset;
        if( !MatchToken( s.c.Value, Miberia.AnsiSql.Parser.Tokens._LPAR ) ) { MatchFailed( s.c.Value ); goto reset; }
        MλMatched( s.c.Value );
        lp = s.c.Value;
        s.c.Save();
        {
          Fragment fa = s.c.CreateFragment();
          q = QueryExpression(in fa);
        }
        if( q.MλIsFail() ) { s.c.Rollback(); goto reset; }
        s.c.Sync();
        s.c.Commit();
        q2 = q;
        if( !s.c.MoveNext() ) goto reset;
        if( !MatchToken( s.c.Value, Miberia.AnsiSql.Parser.Tokens._RPAR ) ) { MatchFailed( s.c.Value ); goto reset; }
        MλMatched( s.c.Value );
        rp = s.c.Value;
        s.c.Save();
        alternative &= ~1U;
        {
          ρ0 = nam2;
        }
        s.c.Save();
        {
          Fragment fa = s.c.CreateFragment();
          nam = AsCorrelationName(in fa);
        }
        if( nam.MλIsFail() ) { s.c.Rollback(); }
        else {
          s.c.Sync();
          s.c.Commit();
          nam2 = nam;
          goto rule;
        }
      }
      // The correlation name is optional: bit 1 is clear on first arrival, so the cursor returns
      // to just after ')' and the node is built with nam2 back at its null snapshot.
      if( (alternative&1) == 0 ) {
        alternative |= 1;
        s.c.Restore();
        nam2 = ρ0;
        goto rule;
      }
      s.c.Rollback();
    reset: // reset
      s.c.Reset( root );
      goto fail;
    rule: // rule
      s.c.SyncParent();
      // The parentheses and query are first bundled into a subquery node, which is then passed,
      // with the TABLE token and the correlation name, to the nested-table factory.
      return CreateNestedTableExpression(ta,CreateSubQuery(lp,q2,rp),nam2);
    fail: // fail
      return null;
    }
    
    #endregion

    #endregion
    #endregion /* RuleMethods */
  }
  #endregion /* Db2Parser */
}

namespace Miberia.DB2.Sql.Parser {
#pragma warning restore 162, 219
  
#pragma warning restore 1522
}
