#pragma warning disable CS0162

namespace Miberia.RS.Sql.Parser;

using Miberia.Pg.Sql.Parser;
using System;
using System.Collections;
using System.Collections.Generic;
//-//-------------------------------------
//-// my using...
//-//-------------------------------------
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.RS.Sql.Ast;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using static Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
//////////////////////////////////////////////
///////////////////////////////////////////////
//
//      RSParser
//
///////////////////////////////////////////////
public partial class RSParser : PgParser
//////////////////////////////////////////////
{
  /// <summary>
  /// Matches SCHEMA, then an optional IfNotExists clause, then one or more comma-separated names,
  /// then an optional DropBehavior. It returns the CreateDropSchema node on a match and null
  /// otherwise.
  /// </summary>
  protected virtual RSDropSchema DropSchema(Token drop, in Fragment<Token> s)
  {
    //|-------------------------------------
    //| scanner variables
    CursorForFragment<Token> c = default(CursorForFragment<Token>);
    Fragment<Token> fragment = default(Fragment<Token>);
    // Bit 0b10 records that the retry without IfNotExists has been used, and bit 0b01 records that
    // the DropBehavior fallback has been taken.
    uint u = 0u;
    // Root index of the cursor, kept so a failed parse can reset the cursor to where it started.
    int r = 0;
    //|-------------------------------------
    //| variables for binding terminals
    Token token = null;
    SqlIfNotExists sqlIfNotExists = null;
    SqlIfNotExists nasqlIfNotExists = null;
    IList<SqlName> sqlNameList = null;
    IList<Token> commaList = null;
    SqlDropBehavior behaviorOpt = null;
    //|-------------------------------------
    //| variables for handling recovery
    SqlDropBehavior naBehaviorOpt = null;
    // The re* values hold what the na* results were before each optional part was tried, so a
    // restore can put them back.
    SqlDropBehavior reBehaviorOpt = naBehaviorOpt;
    SqlIfNotExists reNasqlIfNotExists = nasqlIfNotExists;
    // The body runs at most once, because every path through it either returns or reaches the
    // break after reset.
    while (s.MλAlloc(out c))
    {
      r = c.c.RootIndex;
      //|-------------------------------------
      //| binding this factor...
      //| token.(SCHEMA)* sqlIfNotExists((COMMA sqlNameList)+ behaviorOpt)??(s)-0
      //| token.(SCHEMA)
      if (!c.c.MoveNext())
        goto reset;
      // A null token is treated as a mismatch.
      if (c.c.Value is {} && c.c.Value.MλMatch(Tokens._SCHEMA, this))
        this.MλMatched(c.c.Value);
      else 
      {
        this.MλFailed(c.c.Value);
        goto reset;
      }
      token = c.c.Value;
      // This save point, just after SCHEMA, is where recover2's Restore rewinds to.
      c.c.Save();
      u &= ~0b10u;
      reNasqlIfNotExists = nasqlIfNotExists;
      c.c.Save();
      sqlIfNotExists = IfNotExists(c.c.CreateFragment());

      //| sqlIfNotExists
      if (sqlIfNotExists.MλIsFail())
      {
        // Discards the inner save, and recover2 then decides whether to retry without the clause.
        c.c.Rollback();
        goto recover2;
      }
      else
      {
        c.c.Sync();
        c.c.Commit();
        nasqlIfNotExists = sqlIfNotExists;
      }
      //ENDOF: binding this factor

      fail1:
      //|-------------------------------------
      //| binding this factor...
      //| token.(SCHEMA) sqlIfNotExists* (COMMA sqlNameList)((COMMA sqlNameList)+ behaviorOpt)? (behaviorOpt)??(e)-1
      //| (COMMA sqlNameList)
      c.c.Save();

      //| sqlNameList
      fragment = c.c.CreateFragment();
      // Needs at least one name, with COMMA as the separator. For example, "a, b" gives
      // sqlNameList [a, b] and commaList [","].
      if (base.Seq<SqlName, RSParser>(this, ref fragment, (p, s2) => p.Name(s2), Tokens._COMMA, ref sqlNameList, ref commaList, false, 1, int.MaxValue).MλIsFail())
      {
        c.c.Rollback();
        goto recover2;
      }

      c.c.Sync();
      c.c.Commit();
      //ENDOF: binding this factor
      c.c.Save();

      // The bit is cleared here, so the first DropBehavior failure always takes the fallback
      // branch below.
      u &= ~0b01u;
      reBehaviorOpt = naBehaviorOpt;
      c.c.Save();
      //| behaviorOpt
      {
        behaviorOpt = DropBehavior(c.c.CreateFragment());
        if (behaviorOpt.MλIsFail())
          c.c.Rollback();
        else {
          c.c.Sync();
          c.c.Commit();
          //|
          //| break the switch
          naBehaviorOpt = behaviorOpt;
          goto break2;
        }
      }
      // DropBehavior is optional: this restores to the save taken before it, leaves naBehaviorOpt
      // at its earlier value and still succeeds.
      if ((u & 0b01) == 0b00)
      {
        u |= 0b01;
        c.c.Restore();
        naBehaviorOpt = reBehaviorOpt;
        goto break2;
      }
      c.c.Rollback();
      recover2:
      if ((u & 0b10) == 0b00)
      {
        u |= 0b10;
        c.c.Restore();
        nasqlIfNotExists = reNasqlIfNotExists;
        goto fail1;
      }
      c.c.Rollback();

      reset:
      c.c.Reset(r);
      break;
      break2:

      c.c.SyncParent();
      return CreateDropSchema(drop, token, nasqlIfNotExists, sqlNameList, commaList, naBehaviorOpt);
    }
    return null;
  }  
  /// <summary>
  /// Matches PROCEDURE, an optional IfNotExists clause, a dotted ProcedureName, then "(" with zero
  /// or more comma-separated parameter declarations and ")", then an optional DropBehavior.
  /// </summary>
  protected override SqlDropProcedure DropProcedure(Token drop, in Fragment<Token> s)
  {
    //|-------------------------------------
    //| scanner variables
    CursorForFragment<Token> c = default(CursorForFragment<Token>);
    Fragment<Token> fragment = default(Fragment<Token>);
    uint u = 0u;
    int r = 0;
    //|-------------------------------------
    //| variables for binding terminals
    Token token = null;
    SqlIfNotExists sqlIfNotExists = null;
    SqlIfNotExists nasqlIfNotExists = null;
    SqlName name = null;
    SqlName nama = null;
    Token lpar = null;
    IList<SqlParameterDeclarationValue> declarationValueList = null;
    IList<Token> propCommaList = null;
    Token rpar = null;
    SqlDropBehavior behaviorOpt = null;
    //|-------------------------------------
    //| variables for handling recovery
    SqlDropBehavior naBehaviorOpt = null;
    SqlDropBehavior reBehaviorOpt = naBehaviorOpt;
    SqlIfNotExists reNasqlIfNotExists = nasqlIfNotExists;
    while (s.MλAlloc(out c))
    {
      r = c.c.RootIndex;
      //|-------------------------------------
      //| binding this factor...
      //| token.(PROCEDURE)* sqlIfNotExists(name lpar (declarationValueList (propCommaList declarationValueList)*)? rpar behaviorOpt)??(s)-0
      //| token.(PROCEDURE)
      if (!c.c.MoveNext())
        goto reset;
      if (c.c.Value is {} && c.c.Value.MλMatch(Tokens._PROCEDURE, this))
        this.MλMatched(c.c.Value);
      else 
      {
        this.MλFailed(c.c.Value);
        goto reset;
      }
      token = c.c.Value;
      c.c.Save();
      u &= ~0b10u;
      reNasqlIfNotExists = nasqlIfNotExists;
      c.c.Save();
      sqlIfNotExists = IfNotExists(c.c.CreateFragment());

      //| sqlIfNotExists
      if (sqlIfNotExists.MλIsFail())
      {
        c.c.Rollback();
        goto recover2;
      }
      else
      {
        c.c.Sync();
        c.c.Commit();
        nasqlIfNotExists = sqlIfNotExists;
      }
      //ENDOF: binding this factor

      fail1:
      //|-------------------------------------
      //| binding this factor...
      //| token.(PROCEDURE) sqlIfNotExists* name lpar (declarationValueList (propCommaList declarationValueList)*)? rpar behaviorOpt?(e)-1
      //| name
      c.c.Save();
      name = ProcedureName(c.c.CreateFragment());
      // nama keeps the name once committed, and it is the value passed to CreateDropProcedure.
      if (name.MλIsFail())
      {
        c.c.Rollback();
        goto recover2;
      }
      else
      { 
        c.c.Sync();
        c.c.Commit();
        nama = name;
      }

      //| lpar
      if (!c.c.MoveNext())
        goto recover2;
      if (c.c.Value is {} && c.c.Value.MλMatch(Tokens._LPAR, this))
        this.MλMatched(c.c.Value);
      else 
      {
        this.MλFailed(c.c.Value);
        goto recover2;
      }
      lpar = c.c.Value;
      c.c.Save();
      //| (declarationValueList (propCommaList declarationValueList)*)?
      fragment = c.c.CreateFragment();
      // A minimum of zero allows "()", and ProcedureArgumentsRecovery with the Factory is passed
      // in to handle malformed arguments. Separators go to propCommaList.
      if (base.Seq<SqlParameterDeclarationValue, RSParser, SqlParameterDeclarationValue>(this, ref fragment, (p, s2) => p.ParameterDeclarationValue(s2), Tokens._COMMA, SqlParser.ProcedureArgumentsRecovery, SqlParameterDeclarationValue.Factory, ref declarationValueList, ref propCommaList, false, 0, int.MaxValue).MλIsFail())
      {
        c.c.Rollback();
        goto recover2;
      }
      c.c.Sync();
      c.c.Commit();

      //| rpar
      if (!c.c.MoveNext())
        goto recover2;
      if (c.c.Value is {} && c.c.Value.MλMatch(Tokens._RPAR, this))
        this.MλMatched(c.c.Value);
      else 
      {
        this.MλFailed(c.c.Value);
        // A missing ")" also goes to recover2, so the whole tail after PROCEDURE is parsed again
        // without IfNotExists before the rule gives up.
        goto recover2;
      }
      rpar = c.c.Value;
      c.c.Save();
      //ENDOF: binding this factor

      u &= ~0b01u;
      reBehaviorOpt = naBehaviorOpt;
      c.c.Save();
      //| behaviorOpt
      {
        behaviorOpt = DropBehavior(c.c.CreateFragment());
        if (behaviorOpt.MλIsFail())
          c.c.Rollback();
        else {
          c.c.Sync();
          c.c.Commit();
          //|
          //| break the switch
          naBehaviorOpt = behaviorOpt;
          goto break2;
        }
      }
      if ((u & 0b01) == 0b00)
      {
        u |= 0b01;
        c.c.Restore();
        naBehaviorOpt = reBehaviorOpt;
        goto break2;
      }
      c.c.Rollback();
      recover2:
      if ((u & 0b10) == 0b00)
      {
        u |= 0b10;
        c.c.Restore();
        nasqlIfNotExists = reNasqlIfNotExists;
        goto fail1;
      }
      c.c.Rollback();

      reset:
      c.c.Reset(r);
      break;
      break2:

      c.c.SyncParent();
      return CreateDropProcedure(drop, token, nasqlIfNotExists, nama, lpar, declarationValueList, propCommaList, rpar, naBehaviorOpt);
    }
    // If this rule's own grammar fails, parsing is handed to the PgParser rule with the same DROP
    // token and fragment.
    return base.DropProcedure(drop, s);
  }

  /// <summary>
  /// Wraps ProcedureNameSequence in its own cursor and turns the collected name tokens and dots
  /// into a node with CreateName. It returns null when the sequence or the cursor allocation fails.
  /// </summary>
  protected virtual SqlName ProcedureName(in Fragment<Token> s)
  {
    //------------------------------------- 
    // sequence t1=ProcedureNameToken (t2=DOT t3=ProcedureNameToken)*
    // ------------------------------------
    if (s.MλAlloc(out var c1))
    {
      var r1 = c1.c.RootIndex;
      c1.c.Save();
      //------------------------------------- 
      // acepting term "ProcedureNameToken"
      // sequence s-1
      if (ProcedureNameSequence(c1.c.CreateFragment(), out var tlist, out var rlist).MλIsFail())
      {
        goto NoMatch;
      }
      c1.c.Sync();
      c1.c.Commit();
      goto Match;
      //|-------------------------------------
      //| when backtrack use one of the previous "goto" statements
      NoMatch:
      c1.c.Rollback();
      c1.c.Reset(r1);
      goto Fail;
    Match:
      //|-------------------------------------
      c1.c.SyncParent();
      //generated node fillup code
      return CreateName(tlist, rlist);
    }
    //late fail point
    Fail:
    return default(SqlName);
  }

  /// <summary>
  /// Collects the name tokens and dot tokens of a dotted name. It returns true on a match and null
  /// when the first name token is missing; the lists stay null until something is added.
  /// </summary>
  protected virtual bool? ProcedureNameSequence(in Fragment<Token> s, out IList<Token> names, out IList<Token> dots)
  {
    names = null;
    dots = null;
    //------------------------------------- 
    // sequence t1=ProcedureNameToken (t2=DOT t3=ProcedureNameToken)*
    // ------------------------------------
    if (s.MλAlloc(out var c1))
    {
      var r1 = c1.c.RootIndex;
      Token nt1 = null;
      Token nt2 = null;
      (int names, int dots) naLenOfLists = default;
      //------------------------------------- 
      // acepting term "ProcedureNameToken"
      c1.c.Save();
      //| t1=ProcedureNameToken
      nt1 = ProcedureNameToken(c1.c.CreateFragment());
      if (nt1.MλIsFail())
      {
        c1.c.Rollback();
        goto NoMatch;
      }
      else
      {
        c1.c.Sync();
        c1.c.Commit();
        Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref names, nt1);
      }
      //|-------------------------------------
      //| loop Closure: (t2=DOT t3=ProcedureNameToken)*
      while (true)
      {
        c1.c.Save();
        if (!c1.c.MoveNext())
          goto EndOfClosure;
        // Records the list lengths before this iteration, so a half-matched "DOT name" pair can be
        // trimmed off afterwards.
        naLenOfLists = (names == null ? 0 : names.Count, dots == null ? 0 : dots.Count);
        //------------------------------------- 
        // acepting term "DOT"
        if (c1.c.Value is {} && c1.c.Value.MλMatch(Tokens._DOT, this))
          this.MλMatched(c1.c.Value);
        else 
        {
          this.MλFailed(c1.c.Value);
          break;
        }
        Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref dots, c1.c.Value);
        c1.c.Save();
        //------------------------------------- 
        // acepting term "ProcedureNameToken"
        //| t3=ProcedureNameToken
        nt2 = ProcedureNameToken(c1.c.CreateFragment());
        // If a DOT is not followed by a name, the loop stops, and that DOT is removed from dots
        // below.
        if (nt2.MλIsFail())
        {
          c1.c.Rollback();
          break;
        }
        c1.c.Sync();
        c1.c.Commit();
        Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref names, nt2);
        // The second Commit drops the save taken at the top of this iteration, once both the DOT
        // and the name have matched.
        c1.c.Commit();
      }
      // Example: with "a.b.(", the second iteration adds a dot and then fails on "(", giving names
      // [a, b] and dots [".", "."]. Trimming to the recorded (2, 1) leaves a single dot.
      Zenletia.Matchine.Runtime.MatcherOps.SetLength(names, naLenOfLists.names);
      Zenletia.Matchine.Runtime.MatcherOps.SetLength(dots, naLenOfLists.dots);
    // Running out of tokens jumps here and skips the trimming, because no partial pair was added
    // in that case.
    EndOfClosure:
      c1.c.Rollback();
      c1.c.SyncParent();
      return true;
      //|-------------------------------------
      //| when backtrack use one of the previous "goto" statements
    NoMatch:
      c1.c.Reset(r1);
    }
    //late fail point
    return default;
  }
}
