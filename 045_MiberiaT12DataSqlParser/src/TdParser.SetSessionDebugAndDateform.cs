/*
 * Recognises several SET SESSION variants and their options by matching token sequences over a
 * fragment of Coco tokens. Each method returns an AST node from a Create… factory when it matches,
 * or null when it does not. Every rule allocates a cursor on its fragment, records its start from
 * RootIndex, and resets to that index on failure so the caller's position is unchanged. Sub-rules
 * such as Name, OnOffKeyword, LiteralExpression, FunctionTraceOption and DateformKeyword receive a
 * fragment created from the cursor after a Save, and their result is either rolled back or synced
 * and committed. Alternatives and optional keywords are tried through a bitmask m whose bits mark
 * which branch has already been attempted.
 */
namespace Miberia.T12Data.Sql.Parser;

public partial class TdParser : Miberia.AnsiSql.Parser.SqlParser {
  /// <summary>
  /// Matches DEBUG, then one of FUNCTION, PROCEDURE or METHOD, then a Name and an on/off keyword,
  /// e.g. DEBUG PROCEDURE p ON. It passes the DEBUG token, the kind token, the name and the on/off
  /// node to CreateSetSessionDebugFunction.
  /// </summary>
  protected Miberia.AnsiSql.AST.ISqlTopLevelStatement SetSessionDebugFunction(Miberia.AnsiSql.AST.SqlSetSessionAbstract ssOrSetSession, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
    Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> k;
    k = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
    // Bit 0x01 records that PROCEDURE has been tried and bit 0x02 that METHOD has, so each
    // alternative keyword is tested at most once before the rule gives up.
    uint m = 0u;
    int n = 0;
    Zenletia.Parsers.Coco.Token o01 = null;
    Zenletia.Parsers.Coco.Token o02 = null;
    Miberia.AnsiSql.AST.SqlName o03 = null;
    Miberia.AnsiSql.AST.SqlName o04 = null;
    Miberia.AnsiSql.AST.SqlOnOffKeyword o05 = null;
    Miberia.AnsiSql.AST.SqlOnOffKeyword o06 = null;
    {
      if (!s.MλAlloc(ref k)) {
        goto LABEL_1;
      }
      n = k.c.RootIndex;
      if (!k.c.MoveNext()) {
        goto LABEL_3;
      }
      if (!((k.c.Value is null) ? (((false))) : (k.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DEBUG, this)))) {
        this.MλFailed(k.c.Value);
        goto LABEL_3;
      }
      this.MλMatched(k.c.Value);
      o01 = k.c.Value;
      if (!k.c.MoveNext()) {
        goto LABEL_3;
      }
      // Marks the position of the kind keyword, which every alternative tests against; LABEL_1
      // restores to it when the name or on/off part fails, and Rollback drops it once no keyword
      // is left to try.
      k.c.Save();
      m &= ~0x02u;
      m &= ~0x01u;
      if (!((k.c.Value is null) ? (((false))) : (k.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FUNCTION, this)))) {
        this.MλFailed(k.c.Value);
        goto LABEL_2;
      }
      this.MλMatched(k.c.Value);
      // Shared continuation for all three kind keywords: PROCEDURE and METHOD jump back here after
      // matching, so the stored kind token is whichever one matched.
      LABEL_0:
      o02 = k.c.Value;
      k.c.Save();
      {
        // Name works on its own fragment created from the cursor; the Save just before lets a
        // failed name be rolled back, while a successful one is synced into this cursor and
        // committed.
        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> j = k.c.CreateFragment();
        o03 = Name(ref j);
      }
      // If the name fails, control falls through to LABEL_1 and the next untried kind keyword;
      // because that keyword is tested against the same token, e.g. FUNCTION, the remaining
      // alternatives also fail and the rule returns null.
      if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(o03)) {
        k.c.Rollback();
      } else {
      
        k.c.Sync();
        k.c.Commit();
        o04 = o03;
        k.c.Save();
        {
          Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> j = k.c.CreateFragment();
          o05 = OnOffKeyword(ref j);
        }
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(o05)) {
          k.c.Rollback();
        } else {
        
          k.c.Sync();
          k.c.Commit();
          o06 = o05;
          goto LABEL_4;
        }
      }
      LABEL_1:
      k.c.Restore();
      goto LABEL_2;
      // Tries PROCEDURE, then METHOD, at the saved kind position, setting a bit before each test
      // so a later return here skips it. Example: DEBUG METHOD m OFF fails FUNCTION, fails
      // PROCEDURE with bit 0x01 set, then matches METHOD with bit 0x02 set and jumps to LABEL_0.
      LABEL_2:
      if ((m & (0x01u)) == 0u) {
        m |= 0x01u;
        if ((k.c.Value is null) ? (((false))) : (k.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PROCEDURE, this))) {
          this.MλMatched(k.c.Value);
          goto LABEL_0;
        }
        this.MλFailed(k.c.Value);
      }
      if ((m & (0x02u)) == 0u) {
        m |= 0x02u;
        if ((k.c.Value is null) ? (((false))) : (k.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._METHOD, this))) {
          this.MλMatched(k.c.Value);
          goto LABEL_0;
        }
        this.MλFailed(k.c.Value);
      }
      k.c.Rollback();
      // Every failure ends here: the cursor is reset to the start index taken from RootIndex, so
      // the caller sees no tokens consumed, and null is returned.
      LABEL_3:
      k.c.Reset(n);
      goto LABEL_5;
      // SyncParent runs before the node is built, as on every success path of these rules.
      LABEL_4:
      k.c.SyncParent();
      return
      CreateSetSessionDebugFunction(
        ssOrSetSession,
        o01,
        o02,
        o04,
        o06);
      LABEL_5:
      ;
    }
    return null;
  }
  /// <summary>
  /// Two alternatives in order: SESSION with an optional VOLATILE gives
  /// CreateForSessionSetQueryBand, otherwise TRANSACTION gives CreateForTransactionSetQueryBand.
  /// The FOR token supplied by the caller goes to both factories, and null means neither
  /// alternative matched.
  /// </summary>
  protected Miberia.T12Data.Sql.Ast.TdForSetQueryBand ForSetQueryBand(Zenletia.Parsers.Coco.Token @for, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
    Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> k;
    k = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
    uint m = 0u;
    int n = 0;
    Zenletia.Parsers.Coco.Token o01 = null;
    Zenletia.Parsers.Coco.Token o02 = null;
    // o03 keeps the VOLATILE slot's empty value so it can be put back when the optional keyword is
    // abandoned.
    Zenletia.Parsers.Coco.Token o03 = o02;
    if (s.MλAlloc(ref k)) {
      n = k.c.RootIndex;
      if (!k.c.MoveNext()) {
        goto LABEL_0;
      }
      if (!((k.c.Value is null) ? (((false))) : (k.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SESSION, this)))) {
        this.MλFailed(k.c.Value);
        goto LABEL_0;
      }
      this.MλMatched(k.c.Value);
      o01 = k.c.Value;
      // Save marks the spot after SESSION so that a missing VOLATILE can return to it.
      k.c.Save();
      // With no token after SESSION the optional keyword is skipped: bit 0x01 is set and the
      // session form succeeds with a null VOLATILE token.
      if (!k.c.MoveNext()) {
        m |= 0x01u;
        goto LABEL_1;
      }
      m &= ~0x01u;
      o03 = o02;
      if (!((k.c.Value is null) ? (((false))) : (k.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._VOLATILE, this)))) {
        this.MλFailed(k.c.Value);
      }  else { this.MλMatched(k.c.Value); 
      o02 = k.c.Value; goto LABEL_1; } }
      // Reached when the token after SESSION is not VOLATILE: the first time, Restore moves back
      // to the mark after SESSION and the rule still succeeds without VOLATILE, so FOR SESSION
      // alone is accepted.
      if ((m & (0x01u)) == 0u) {
        k.c.Restore();
        m |= 0x01u;
        o02 = o03;
        // The dense line closes the session branch; then the TRANSACTION alternative allocates the
        // cursor again from the same fragment, starts over at its root index and matches a single
        // TRANSACTION token.
        goto LABEL_1;
      }k.c.Rollback();LABEL_0:k.c.Reset(n);goto LABEL_2;LABEL_1:k.c.SyncParent();return CreateForSessionSetQueryBand(@for, o01, o02);LABEL_2:Zenletia.Parsers.Coco.Token o04 = null;if (s.MλAlloc(ref k)) {n = k.c.RootIndex;if (k.c.MoveNext()) {if (!((k.c.Value is null) ? (((false))) : (k.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TRANSACTION, this)))) {this.MλFailed(k.c.Value);}else{this.MλMatched(k.c.Value);o04 = k.c.Value;goto LABEL_3;}}}k.c.Reset(n);goto LABEL_4;LABEL_3:k.c.SyncParent();return CreateForTransactionSetQueryBand(@for,o04);LABEL_4:;
      return null;
    }
    /// <summary>
    /// Matches FUNCTION TRACE followed by a FunctionTraceOption and builds the statement with
    /// CreateSetSessionFunctionTrace; any mismatch resets the cursor and yields null.
    /// </summary>
    protected Miberia.AnsiSql.AST.ISqlTopLevelStatement SetSessionFunctionTraceStatement(Miberia.AnsiSql.AST.SqlSetSessionAbstract setSession, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> k;
      k = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      int n = 0;
      Zenletia.Parsers.Coco.Token o01 = null;
      Zenletia.Parsers.Coco.Token o02 = null;
      Miberia.T12Data.Sql.Ast.TdFunctionTraceOption o03 = null;
      Miberia.T12Data.Sql.Ast.TdFunctionTraceOption o04 = null;
      {
        if (s.MλAlloc(ref k)) {
          n = k.c.RootIndex;
          if (k.c.MoveNext()) {
            if (!((k.c.Value is null) ? (((false))) : (k.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FUNCTION, this)))) {
              this.MλFailed(k.c.Value);
            }else{
            
              this.MλMatched(k.c.Value);
              o01 = k.c.Value;
              if (k.c.MoveNext()) {
                // TRACE comes from the unqualified Tokens class, whereas FUNCTION is taken from
                // the AnsiSql token set.
                if (!((k.c.Value is null) ? (((false))) : (k.c.Value.MλMatch(Tokens._TRACE, this)))) {
                  this.MλFailed(k.c.Value);
                }else{
                
                  this.MλMatched(k.c.Value);
                  o02 = k.c.Value;
                  k.c.Save();
                  {
                    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> j = k.c.CreateFragment();
                    o03 = FunctionTraceOption(in j);
                  }
                  if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(o03)) {
                    k.c.Rollback();
                  } else {
                  
                    k.c.Sync();
                    k.c.Commit();
                    o04 = o03;
                    goto LABEL_0;
                  }
                }
              }
            }
          }
        }
        k.c.Reset(n);
        goto LABEL_1;
        LABEL_0:
        k.c.SyncParent();
        return
        CreateSetSessionFunctionTrace(
          setSession,
          o01,
          o02,
          o04);
        LABEL_1:
        ;
      }
      return null;
    }
    /// <summary>
    /// Two alternatives: USING literal FOR [TRACE] TABLE name, built by
    /// CreateFunctionTraceOptionEnabled with a null TRACE token when that keyword is absent, and
    /// otherwise OFF, built by CreateFunctionTraceOptionOff.
    /// </summary>
    protected Miberia.T12Data.Sql.Ast.TdFunctionTraceOption FunctionTraceOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> k;
      k = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      uint m = 0u;
      int n = 0;
      Zenletia.Parsers.Coco.Token o01 = null;
      Miberia.AnsiSql.AST.SqlExpr o02 = null;
      Miberia.AnsiSql.AST.SqlLiteralExpr o03 = null;
      Zenletia.Parsers.Coco.Token o04 = null;
      Zenletia.Parsers.Coco.Token o05 = null;
      Zenletia.Parsers.Coco.Token o06 = null;
      Miberia.AnsiSql.AST.SqlName o07 = null;
      Miberia.AnsiSql.AST.SqlName o08 = null;
      // o09 holds the empty TRACE value that o05 is reset to whenever the optional TRACE is
      // dropped.
      Zenletia.Parsers.Coco.Token o09 = o05;
      {
        if (!s.MλAlloc(ref k)) {
          goto LABEL_1;
        }
        n = k.c.RootIndex;
        if (!k.c.MoveNext()) {
          goto LABEL_2;
        }
        if (!((k.c.Value is null) ? (((false))) : (k.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._USING, this)))) {
          this.MλFailed(k.c.Value);
          goto LABEL_2;
        }
        this.MλMatched(k.c.Value);
        o01 = k.c.Value;
        k.c.Save();
        {
          Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> j = k.c.CreateFragment();
          o02 = LiteralExpression(ref j);
        }
        // A failed literal resets to the start, which moves on to the OFF alternative.
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(o02)) {
          k.c.Rollback();
          goto LABEL_2;
        }
      
        k.c.Sync();
        k.c.Commit();
        // LiteralExpression returns a general SqlExpr; anything that is not a SqlLiteralExpr
        // rejects this alternative even though the expression was already committed, and the Reset
        // at LABEL_2 undoes it.
        if ((o02 is not Miberia.AnsiSql.AST.SqlLiteralExpr o03_cast)) {
          goto LABEL_2;
        }
        o03 = o03_cast;
        if (!k.c.MoveNext()) {
          goto LABEL_2;
        }
        if (!((k.c.Value is null) ? (((false))) : (k.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FOR, this)))) {
          this.MλFailed(k.c.Value);
          goto LABEL_2;
        }
        this.MλMatched(k.c.Value);
        o04 = k.c.Value;
        // The mark after FOR is the point the optional TRACE is undone back to.
        k.c.Save();
        if (!k.c.MoveNext()) {
          m |= 0x01u;
          goto LABEL_0;
        }
        m &= ~0x01u;
        o05 = o09;
        // When the token after FOR is not TRACE, LABEL_1 restores to the mark and retries TABLE
        // there. Example: for USING 'x' FOR TABLE t, TRACE fails on TABLE, the cursor restores,
        // bit 0x01 is set, and LABEL_0 reads TABLE again and parses t.
        if (!((k.c.Value is null) ? (((false))) : (k.c.Value.MλMatch(Tokens._TRACE, this)))) {
          this.MλFailed(k.c.Value);
          goto LABEL_1;
        }  else { this.MλMatched(k.c.Value); 
        o05 = k.c.Value; goto LABEL_0; }
        // If TABLE or the name fails after a matched TRACE, LABEL_1 retries once without TRACE;
        // that retry reads TRACE where TABLE is expected and fails, and with bit 0x01 set the
        // branch rolls back, resets and tries OFF.
        LABEL_0:if (k.c.MoveNext()) {if (!((k.c.Value is null) ? (((false))) : (k.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLE, this)))) {this.MλFailed(k.c.Value);}else{this.MλMatched(k.c.Value);o06 = k.c.Value;k.c.Save();{Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> j = k.c.CreateFragment();o07 = Name(ref j);}if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(o07)) {k.c.Rollback();}else{k.c.Sync();k.c.Commit();o08 = o07;goto LABEL_3;}}}LABEL_1:if ((m & (0x01u)) == 0u) {k.c.Restore();m |= 0x01u;o05 = o09;goto LABEL_0;}k.c.Rollback();LABEL_2:k.c.Reset(n);goto LABEL_4;LABEL_3:k.c.SyncParent();return CreateFunctionTraceOptionEnabled(o01,o03,o04,o05,o06,o08);LABEL_4:Zenletia.Parsers.Coco.Token o10 = null;if (s.MλAlloc(ref k)) {n = k.c.RootIndex;if (k.c.MoveNext()) {if (!((k.c.Value is null) ? (((false))) : (k.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OFF, this)))) {this.MλFailed(k.c.Value);}else{this.MλMatched(k.c.Value);o10 = k.c.Value;goto LABEL_5;}}}k.c.Reset(n);goto LABEL_6;LABEL_5:k.c.SyncParent();return CreateFunctionTraceOptionOff(o10);LABEL_6:;
      }
      return null;
    }
    /// <summary>
    /// Matches DATABASE followed by a Name and builds the node with CreateSetSessionDataBase; on
    /// failure the cursor is reset and null is returned.
    /// </summary>
    protected Miberia.AnsiSql.AST.ISqlTopLevelStatement SetSessionDataBase(Miberia.AnsiSql.AST.SqlSetSessionAbstract setSession, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> k;
      k = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      int n = 0;
      Zenletia.Parsers.Coco.Token o01 = null;
      Miberia.AnsiSql.AST.SqlName o02 = null;
      Miberia.AnsiSql.AST.SqlName o03 = null;
      {
        if (s.MλAlloc(ref k)) {
          n = k.c.RootIndex;
          if (k.c.MoveNext()) {
            if (!((k.c.Value is null) ? (((false))) : (k.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DATABASE, this)))) {
              this.MλFailed(k.c.Value);
            }else{
            
              this.MλMatched(k.c.Value);
              o01 = k.c.Value;
              k.c.Save();
              {
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> j = k.c.CreateFragment();
                o02 = Name(ref j);
              }
              if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(o02)) {
                k.c.Rollback();
              } else {
              
                k.c.Sync();
                k.c.Commit();
                o03 = o02;
                goto LABEL_0;
              }
            }
          }
        }
        k.c.Reset(n);
        goto LABEL_1;
        LABEL_0:
        k.c.SyncParent();
        return
        CreateSetSessionDataBase(
          setSession,
          o01,
          o03);
        LABEL_1:
        ;
      }
      return null;
    }
    /// <summary>
    /// Matches DATEFORM, an equals sign and a DateformKeyword, e.g. DATEFORM = ANSIDATE, and passes
    /// all three parts with the set-session node to CreateSetSessionDateform.
    /// </summary>
    protected Miberia.AnsiSql.AST.ISqlTopLevelStatement SetSessionDateformStatement(Miberia.AnsiSql.AST.SqlSetSessionAbstract setSession, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> k;
      k = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      int n = 0;
      Zenletia.Parsers.Coco.Token o01 = null;
      Zenletia.Parsers.Coco.Token o02 = null;
      Miberia.T12Data.Sql.Ast.TdDateformKeyword o03 = null;
      Miberia.T12Data.Sql.Ast.TdDateformKeyword o04 = null;
      {
        if (s.MλAlloc(ref k)) {
          n = k.c.RootIndex;
          if (k.c.MoveNext()) {
            if (!((k.c.Value is null) ? (((false))) : (k.c.Value.MλMatch(Tokens._DATEFORM, this)))) {
              this.MλFailed(k.c.Value);
            }else{
            
              this.MλMatched(k.c.Value);
              o01 = k.c.Value;
              if (k.c.MoveNext()) {
                if (!((k.c.Value is null) ? (((false))) : (k.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this)))) {
                  this.MλFailed(k.c.Value);
                }else{
                
                  this.MλMatched(k.c.Value);
                  o02 = k.c.Value;
                  k.c.Save();
                  {
                    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> j = k.c.CreateFragment();
                    o03 = DateformKeyword(in j);
                  }
                  if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(o03)) {
                    k.c.Rollback();
                  } else {
                  
                    k.c.Sync();
                    k.c.Commit();
                    o04 = o03;
                    goto LABEL_0;
                  }
                }
              }
            }
          }
        }
        k.c.Reset(n);
        goto LABEL_1;
        LABEL_0:
        k.c.SyncParent();
        return
        CreateSetSessionDateform(
          setSession,
          o01,
          o02,
          o04);
        LABEL_1:
        ;
      }
      return null;
    }
    /// <summary>
    /// Accepts exactly one token, ANSIDATE or INTEGERDATE, and wraps it with
    /// CreateTdDateformKeyword; any other token gives null.
    /// </summary>
    private Miberia.T12Data.Sql.Ast.TdDateformKeyword DateformKeyword(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> k;
      k = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      // Bit 0x01 marks that INTEGERDATE has been tried, so LABEL_1 tests it only once before
      // rolling back.
      uint m = 0u;
      int n = 0;
      Zenletia.Parsers.Coco.Token o01 = null;
      {
        if (!s.MλAlloc(ref k)) {
          goto LABEL_3;
        }
        n = k.c.RootIndex;
        if (!k.c.MoveNext()) {
          goto LABEL_2;
        }
        k.c.Save();
        m &= ~0x01u;
        if (!((k.c.Value is null) ? (((false))) : (k.c.Value.MλMatch(Tokens._ANSIDATE, this)))) {
          this.MλFailed(k.c.Value);
          goto LABEL_1;
        }
        this.MλMatched(k.c.Value);
        // Both keywords meet here, so o01 holds whichever of them matched.
        LABEL_0:
        o01 = k.c.Value;
        goto LABEL_4;
        LABEL_1:
        if ((m & (0x01u)) == 0u) {
          m |= 0x01u;
          if ((k.c.Value is null) ? (((false))) : (k.c.Value.MλMatch(Tokens._INTEGERDATE, this))) {
            this.MλMatched(k.c.Value);
            goto LABEL_0;
          }
          this.MλFailed(k.c.Value);
        }
        // Neither keyword matched: the mark is dropped, the cursor resets to the start index and
        // null is returned.
        k.c.Rollback();
        LABEL_2:
        k.c.Reset(n);
        goto LABEL_5;
        LABEL_3:
        k.c.Restore();
        goto LABEL_1;
        LABEL_4:
        k.c.SyncParent();
        return
        CreateTdDateformKeyword(
          o01);
        LABEL_5:
        ;
      }
      return null;
    }
  }
