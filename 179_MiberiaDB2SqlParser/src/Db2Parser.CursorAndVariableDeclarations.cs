/*
 * Parses DB2-specific SQL pieces: CURRENT temporal special registers, CLIENT keywords, cursor
 * parameter lists, result-set locator variables, condition declarations and return-code
 * declarations, with a DB2 override of the declare item rule. Each rule allocates a cursor over
 * its input fragment, records the root index in r1, and steps token by token, reporting each
 * tested token through MλMatched or MλFailed. Sub-rules run on a fragment created right after
 * Save; on success the caller runs Sync then Commit, and on failure it runs Rollback. On success a
 * rule calls SyncParent and builds its node with a Create* factory. On failure most rules Reset to
 * r1 and return default, while DeclareItem falls back to the base rule. Alternatives and optional
 * clauses are tracked as bits in a ulong, so each one is tried at most once from a restored
 * position.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using NullableOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using MatchOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
namespace Miberia.DB2.Sql.Parser
{
  public partial class Db2Parser : SqlParser
  {
    /// <summary>
    /// The CURRENT and temporal tokens are passed in rather than read here. This rule only decides
    /// whether BUSINESS_TIME or SYSTEM_TIME follows, trying each from the same start, and returns
    /// default when neither matches.
    /// </summary>
    protected virtual SqlExpr SpecialRegisterWithCurrentTemporal(Token tkcurrent, Token tktemporal, in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      var r1 = 0;
      Token tkbusiness = default;
      if (s.MλAlloc(ref c))
      {
        r1 = c.c.RootIndex;
        if ((c.c.MoveNext()))
        {
          if ((c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._BUSINESS_TIME, this, default)))
          {
            MλMatched(c.c.Value);
            tkbusiness = c.c.Value;
            goto L0;
          }

          else
          {
            MλFailed(c.c.Value);
          }
        }
      }

      // Rewinding to r1 makes the SYSTEM_TIME attempt examine the same token that BUSINESS_TIME
      // just rejected.
      c.c.Reset(r1);
      goto L1;
      L0:
      c.c.SyncParent();
      // Success paths call SyncParent before building the node, while failure paths use Reset
      // instead, so the parent only advances when the whole rule matched.
      return CreateCurrentTemporalBusinessTime(tkcurrent, tktemporal, tkbusiness);
      L1:
      Token tksystem = default;
      // The same cursor variable is allocated again for the second alternative.
      if (s.MλAlloc(ref c))
      {
        r1 = c.c.RootIndex;
        if ((c.c.MoveNext()))
        {
          if ((c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SYSTEM_TIME, this, default)))
          {
            MλMatched(c.c.Value);
            tksystem = c.c.Value;
            goto L2;
          }

          else
          {
            MλFailed(c.c.Value);
          }
        }
      }

      c.c.Reset(r1);
      goto L3;
      L2:
      c.c.SyncParent();
      return CreateCurrentTemporalSystemTime(tkcurrent, tktemporal, tksystem);
      L3:
      return default;
    }

    /// <summary>
    /// Matches CLIENT followed by exactly one of ACCTNG, APPLNAME, USERID or WRKSTNNAME. Whichever
    /// second token matched is stored in tkkeyword, so the node keeps the token itself rather than
    /// which branch was taken.
    /// </summary>
    protected virtual SqlExpr ClientKeyword(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      ulong r2 = default;
      var r1 = 0;
      Token tkclient = default;
      Token tkkeyword = default;
      if (!s.MλAlloc(ref c))
      {
        goto L5;
      }

      r1 = c.c.RootIndex;
      if ((!(c.c.MoveNext())))
      {
        goto L2;
      }

      if ((c.c.Value is null || !(c.c.Value.MλMatch<RObjectType>(Tokens._CLIENT, this, default))))
      {
        MλFailed(c.c.Value);
        goto L2;
      }

      MλMatched(c.c.Value);
      tkclient = c.c.Value;
      if ((!(c.c.MoveNext())))
      {
        goto L2;
      }

      // Save marks the position of the second token. The three masks clear bits 4, 2 and 1, which
      // record whether WRKSTNNAME, USERID and APPLNAME have already been tried.
      c.c.Save();
      r2 = r2 & 18446744073709551611UL;
      r2 = r2 & 18446744073709551613UL;
      r2 = r2 & 18446744073709551614UL;
      if ((c.c.Value is null || !(c.c.Value.MλMatch<RObjectType>(Tokens._ACCTNG, this, default))))
      {
        MλFailed(c.c.Value);
        goto L1;
      }

      MλMatched(c.c.Value);
      // Shared landing point for all four alternatives, which keeps whichever token is current as
      // the keyword.
      L0:
      tkkeyword = c.c.Value;
      goto L4;
      // Each remaining alternative sets its bit before testing the same current token, so a later
      // return to L1 skips it. Example: for USERID, ACCTNG fails, then bit 1 is set and APPLNAME
      // fails, then bit 2 is set and USERID matches and jumps to L0.
      L1:
      if (((r2 & 1) == 0))
      {
        r2 = r2 | 1;
        if ((c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._APPLNAME, this, default)))
        {
          MλMatched(c.c.Value);
          goto L0;
        }

        else
        {
          MλFailed(c.c.Value);
        }
      }

      if (((r2 & 2) == 0))
      {
        r2 = r2 | 2;
        if ((c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._USERID, this, default)))
        {
          MλMatched(c.c.Value);
          goto L0;
        }

        else
        {
          MλFailed(c.c.Value);
        }
      }

      if (((r2 & 4) == 0))
      {
        r2 = r2 | 4;
        if ((c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._WRKSTNNAME, this, default)))
        {
          MλMatched(c.c.Value);
          goto L0;
        }

        else
        {
          MλFailed(c.c.Value);
        }
      }

      // When all four keywords fail, Rollback drops the saved mark before the cursor rewinds to
      // r1.
      c.c.Rollback();
      L2:
      c.c.Reset(r1);
      goto L5;
      L3:
      c.c.Restore();
      goto L1;
      L4:
      c.c.SyncParent();
      return CreateClientKeyword(tkclient, tkkeyword);
      L5:
      return default;
    }

    /// <summary>
    /// Matches "(", then one or more CursorParameterDeclaration items separated by COMMA tokens,
    /// then ")". Seq fills identifiers and commas through ref, with a minimum of 1 and no practical
    /// maximum.
    /// </summary>
    protected virtual Db2CursorParameterContainer CursorParameterContainer(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      var r1 = 0;
      Token tklpar = default;
      IList<Db2CursorParameterDeclaration> identifiers = default;
      IList<Token> commas = default;
      Token tkrpar = default;
      if (s.MλAlloc(ref c))
      {
        r1 = c.c.RootIndex;
        if ((c.c.MoveNext()))
        {
          if ((c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default)))
          {
            MλMatched(c.c.Value);
            tklpar = c.c.Value;
            c.c.Save();
            var s2f0 = c.c.CreateFragment();
            // The sequence parses its own fragment, which starts after "(". If it fails, L1 rolls
            // back the Save and L0 rewinds to r1, so an empty list "()" is rejected.
            if ((NullableOps.MλIsFail<bool>(Seq<Db2CursorParameterDeclaration, Db2Parser>(this, ref s2f0, new SequenceElementParser<Db2CursorParameterDeclaration, Db2Parser>((p, s2) => p.CursorParameterDeclaration(in s2)), AnsiTokens._COMMA, ref identifiers, ref commas, false, 1, int.MaxValue))))
            {
              goto L1;
            }

            // Sync takes over the sub-fragment's advance and Commit discards the saved mark before
            // ")" is read, so a missing ")" is handled only by the reset to r1.
            c.c.Sync();
            c.c.Commit();
            if ((c.c.MoveNext()))
            {
              if ((c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default)))
              {
                MλMatched(c.c.Value);
                tkrpar = c.c.Value;
                goto L2;
              }

              else
              {
                MλFailed(c.c.Value);
              }
            }
          }

          else
          {
            MλFailed(c.c.Value);
          }
        }
      }

      L0:
      c.c.Reset(r1);
      goto L3;
      L1:
      c.c.Rollback();
      goto L0;
      L2:
      c.c.SyncParent();
      return CreateCursorParameterContainer(tklpar, identifiers, commas, tkrpar);
      L3:
      return default;
    }

    /// <summary>
    /// Requires a Name and then a Type. If Type fails, only its own Save is rolled back, and the
    /// later Reset to r1 also undoes the name that was already committed.
    /// </summary>
    protected virtual Db2CursorParameterDeclaration CursorParameterDeclaration(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      var r1 = 0;
      SqlName identifier_1 = default;
      SqlName identifier = default;
      SqlDataType type_1 = default;
      SqlDataType type = default;
      if (s.MλAlloc(ref c))
      {
        r1 = c.c.RootIndex;
        c.c.Save();
        var s1f0 = c.c.CreateFragment();
        identifier_1 = Name(ref s1f0);
        if ((MatchOps.MλIsFail(identifier_1)))
        {
          c.c.Rollback();
        }

        else
        {
          c.c.Sync();
          c.c.Commit();
          identifier = identifier_1;
          c.c.Save();
          var s1f1 = c.c.CreateFragment();
          type_1 = Type(ref s1f1);
          if ((MatchOps.MλIsFail(type_1)))
          {
            c.c.Rollback();
          }

          else
          {
            c.c.Sync();
            c.c.Commit();
            type = type_1;
            goto L0;
          }
        }
      }

      c.c.Reset(r1);
      goto L1;
      L0:
      c.c.SyncParent();
      return CreateCursorParameterDeclaration(identifier, type);
      L1:
      return default;
    }

    /// <summary>
    /// Both RESULT_SET_LOCATOR and VARYING are required, in that order. Either one missing makes
    /// the rule rewind and return default.
    /// </summary>
    protected virtual Db2VariableDeclarationResultSet VariableDeclarationResultSet(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      var r1 = 0;
      Token tkresult_set_locator = default;
      Token tkvarying = default;
      if (s.MλAlloc(ref c))
      {
        r1 = c.c.RootIndex;
        if ((c.c.MoveNext()))
        {
          if ((c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._RESULT_SET_LOCATOR, this, default)))
          {
            MλMatched(c.c.Value);
            tkresult_set_locator = c.c.Value;
            if ((c.c.MoveNext()))
            {
              if ((c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._VARYING, this, default)))
              {
                MλMatched(c.c.Value);
                tkvarying = c.c.Value;
                goto L0;
              }

              else
              {
                MλFailed(c.c.Value);
              }
            }
          }

          else
          {
            MλFailed(c.c.Value);
          }
        }
      }

      c.c.Reset(r1);
      goto L1;
      L0:
      c.c.SyncParent();
      return CreateVariableDeclarationResultSet(tkresult_set_locator, tkvarying);
      L1:
      return default;
    }

    /// <summary>
    /// Matches DECLARE, a name, CONDITION, and an optional FOR error-state clause. A failure before
    /// or at CONDITION goes to L0 and returns default, while a failure inside the FOR clause falls
    /// back to a result without it.
    /// </summary>
    protected virtual Db2ConditionDeclaration ConditionDeclaration(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      ulong r2 = default;
      var r1 = 0;
      Token tkDeclare = default;
      SqlName identifier_1 = default;
      SqlName identifier = default;
      Token tkcond_atr = default;
      Token tkFor = default;
      SqlErrorStateCondition sqlStateCondition_1 = default;
      SqlErrorStateCondition sqlStateCondition = default;
      var t1 = default(ErrorStateSnapshot<SqlErrorStateCondition, Token>);
      if (s.MλAlloc(ref c))
      {
        r1 = c.c.RootIndex;
        if ((!(c.c.MoveNext())))
        {
          goto L0;
        }

        if ((c.c.Value is null || !(c.c.Value.MλMatch<RObjectType>(AnsiTokens._DECLARE, this, default))))
        {
          MλFailed(c.c.Value);
          goto L0;
        }

        MλMatched(c.c.Value);
        tkDeclare = c.c.Value;
        c.c.Save();
        var s1f0 = c.c.CreateFragment();
        identifier_1 = Name(ref s1f0);
        if ((MatchOps.MλIsFail(identifier_1)))
        {
          c.c.Rollback();
          goto L0;
        }

        c.c.Sync();
        c.c.Commit();
        identifier = identifier_1;
        if ((!(c.c.MoveNext())))
        {
          goto L0;
        }

        if ((c.c.Value is null || !(c.c.Value.MλMatch<RObjectType>(AnsiTokens._CONDITION, this, default))))
        {
          MλFailed(c.c.Value);
          goto L0;
        }

        MλMatched(c.c.Value);
        tkcond_atr = c.c.Value;
        // Saves the position just after CONDITION. If no token follows, bit 1 marks the optional
        // clause as settled and the rule succeeds with tkFor and the condition left null.
        c.c.Save();
        if ((!(c.c.MoveNext())))
        {
          r2 = r2 | 1;
          goto L1;
        }

        r2 = r2 & 18446744073709551614UL;
        // The snapshot holds the pre-attempt values of the condition and the FOR token, so a
        // failed FOR clause can restore them.
        t1 = new ErrorStateSnapshot<SqlErrorStateCondition, Token>(sqlStateCondition, tkFor);
        if ((c.c.Value is null || !(c.c.Value.MλMatch<RObjectType>(AnsiTokens._FOR, this, default))))
        {
          MλFailed(c.c.Value);
        }

        else
        {
          MλMatched(c.c.Value);
          tkFor = c.c.Value;
          c.c.Save();
          var s1f1 = c.c.CreateFragment();
          sqlStateCondition_1 = ErrorStateCondition(ref s1f1);
          if ((MatchOps.MλIsFail(sqlStateCondition_1)))
          {
            c.c.Rollback();
          }

          else
          {
            c.c.Sync();
            c.c.Commit();
            sqlStateCondition = sqlStateCondition_1;
            goto L1;
          }
        }
      }

      // The first failure of the optional clause restores the position after CONDITION and the
      // snapshot values, then sets bit 1 and succeeds without FOR. Example: "DECLARE c CONDITION
      // FOR" followed by a bad state yields a node with a null condition.
      if (((r2 & 1) == 0))
      {
        c.c.Restore();
        r2 = r2 | 1;
        sqlStateCondition = t1.state;
        tkFor = t1.tkFor;
        goto L1;
      }

      c.c.Rollback();
      L0:
      c.c.Reset(r1);
      goto L2;
      L1:
      c.c.SyncParent();
      return CreateConditionDeclaration(tkDeclare, identifier, tkcond_atr, tkFor, sqlStateCondition);
      L2:
      return default;
    }

    /// <summary>
    /// Tries the DB2 return-codes declaration first. On failure it rewinds and delegates the
    /// original fragment to the base SqlParser rule, so ordinary declarations still parse.
    /// </summary>
    protected override ISqlDeclarationItem DeclareItem(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      var r1 = 0;
      Db2ReturnCodesDeclaration returnCodeDeclaration_1 = default;
      Db2ReturnCodesDeclaration returnCodeDeclaration = default;
      if (s.MλAlloc(ref c))
      {
        r1 = c.c.RootIndex;
        c.c.Save();
        var s1f0 = c.c.CreateFragment();
        returnCodeDeclaration_1 = ReturnCodesDeclaration(in s1f0);
        if ((MatchOps.MλIsFail(returnCodeDeclaration_1)))
        {
          c.c.Rollback();
        }

        else
        {
          c.c.Sync();
          c.c.Commit();
          returnCodeDeclaration = returnCodeDeclaration_1;
          goto L0;
        }
      }

      c.c.Reset(r1);
      goto L1;
      L0:
      c.c.SyncParent();
      return returnCodeDeclaration;
      L1:
      return base.DeclareItem(in s);
    }

    /// <summary>
    /// Matches SQLSTATE or SQLCODE, then CHARACTER, CHAR, INT or INTEGER, then an optional size,
    /// then an optional DEFAULT with a name or numeric constant. Bits in r2 track what was tried:
    /// 32 for SQLCODE, 16/8/4 for INTEGER/INT/CHAR, 2 for the size and 1 for DEFAULT.
    /// </summary>
    protected virtual Db2ReturnCodesDeclaration ReturnCodesDeclaration(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      ulong r2 = default;
      var r1 = 0;
      Token tkSqlstate = default;
      Token tkDataType = default;
      SqlDataTypeSize charTypeSize_1 = default;
      SqlDataTypeSize charTypeSize = default;
      Token tkDefault = default;
      SqlExpr sqlExpr_1 = default;
      SqlExpr sqlExpr = default;
      var t1 = default(DefaultClauseSnapshot<SqlExpr, Token>);
      SqlDataTypeSize savedCharTypeSize = charTypeSize;
      if (!s.MλAlloc(ref c))
      {
        goto L10;
      }

      r1 = c.c.RootIndex;
      if ((!(c.c.MoveNext())))
      {
        goto L8;
      }

      c.c.Save();
      // Clears bit 32 so the SQLCODE alternative at L7 is still available if SQLSTATE fails.
      r2 = r2 & 18446744073709551583UL;
      if ((c.c.Value is null || !(c.c.Value.MλMatch<RObjectType>(AnsiTokens._SQLSTATE, this, default))))
      {
        MλFailed(c.c.Value);
        goto L7;
      }

      MλMatched(c.c.Value);
      L0:
      tkSqlstate = c.c.Value;
      if ((!(c.c.MoveNext())))
      {
        goto L6;
      }

      c.c.Save();
      // These three masks clear bits 16, 8 and 4, which reopen the INTEGER, INT and CHAR
      // alternatives for this position.
      r2 = r2 & 18446744073709551599UL;
      r2 = r2 & 18446744073709551607UL;
      r2 = r2 & 18446744073709551611UL;
      if ((c.c.Value is null || !(c.c.Value.MλMatch<RObjectType>(AnsiTokens._CHARACTER, this, default))))
      {
        MλFailed(c.c.Value);
        goto L5;
      }

      MλMatched(c.c.Value);
      L1:
      tkDataType = c.c.Value;
      c.c.Save();
      // Bit 2 marks the optional size as not yet settled, and savedCharTypeSize keeps the value to
      // put back if the size attempt fails.
      r2 = r2 & 18446744073709551613UL;
      savedCharTypeSize = charTypeSize;
      c.c.Save();
      var s1f0 = c.c.CreateFragment();
      charTypeSize_1 = DataTypeSize(ref s1f0);
      if ((MatchOps.MλIsFail(charTypeSize_1)))
      {
        c.c.Rollback();
        goto L4;
      }

      c.c.Sync();
      c.c.Commit();
      // A result that is not a failure but is null is still treated as an absent size and takes
      // the L4 fallback.
      if (charTypeSize_1 is null)
      {
        goto L4;
      }

      charTypeSize = charTypeSize_1;
      // Start of the optional DEFAULT clause. At end of input, bit 1 is set and the rule succeeds
      // without a default.
      L2:
      c.c.Save();
      if ((!(c.c.MoveNext())))
      {
        r2 |= 1;
        goto L9;
      }

      r2 &= 18446744073709551614UL;
      // Snapshot of the default expression and token before the attempt, which L3 uses to restore
      // them.
      t1 = new DefaultClauseSnapshot<SqlExpr, Token>(sqlExpr, tkDefault);
      if ((c.c.Value is null || !(c.c.Value.MλMatch<RObjectType>(AnsiTokens._DEFAULT, this, default))))
      {
        MλFailed(c.c.Value);
      }

      else
      {
        MλMatched(c.c.Value);
        tkDefault = c.c.Value;
        c.c.Save();
        var s1f1 = c.c.CreateFragment();
        sqlExpr_1 = NameOrNumericConstant(in s1f1);
        if ((MatchOps.MλIsFail(sqlExpr_1)))
        {
          c.c.Rollback();
        }

        else
        {
          c.c.Sync();
          c.c.Commit();
          sqlExpr = sqlExpr_1;
          goto L9;
        }
      }

      // The first DEFAULT failure restores the position after the type or size and the snapshot
      // values, then succeeds without a default.
      L3:
      if (((r2 & 1) == 0))
      {
        c.c.Restore();
        r2 |= 1;
        sqlExpr = t1.defaultConstant;
        tkDefault = t1.tkDefault;
        goto L9;
      }

      c.c.Rollback();
      // The size fallback restores the position after the type keyword and the previous size, then
      // continues to the DEFAULT clause.
      L4:
      if (((r2 & 2) == 0))
      {
        r2 = r2 | 2;
        c.c.Restore();
        charTypeSize = savedCharTypeSize;
        goto L2;
      }

      // Unwinds the size-level and type-level saves before the remaining type keywords are tried
      // on the same token.
      c.c.Rollback();
      c.c.Restore();
      // Example "SQLCODE INTEGER DEFAULT 0": SQLSTATE fails and L7 matches SQLCODE, then
      // CHARACTER, CHAR and INT fail and INTEGER matches. If DataTypeSize then fails on DEFAULT,
      // L4 restores the position and L2 parses DEFAULT 0.
      L5:
      if (((r2 & 4) == 0))
      {
        r2 = r2 | 4;
        if ((c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._CHAR, this, default)))
        {
          MλMatched(c.c.Value);
          goto L1;
        }

        else
        {
          MλFailed(c.c.Value);
        }
      }

      if (((r2 & 8) == 0))
      {
        r2 = r2 | 8;
        if ((c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._INT, this, default)))
        {
          MλMatched(c.c.Value);
          goto L1;
        }

        else
        {
          MλFailed(c.c.Value);
        }
      }

      if (((r2 & 16) == 0))
      {
        r2 = r2 | 16;
        if ((c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._INTEGER, this, default)))
        {
          MλMatched(c.c.Value);
          goto L1;
        }

        else
        {
          MλFailed(c.c.Value);
        }
      }

      c.c.Rollback();
      L6:
      c.c.Restore();
      // SQLCODE is the second alternative for the first token and rejoins at L0, so tkSqlstate
      // holds either keyword.
      L7:
      if (((r2 & 32) == 0))
      {
        r2 = r2 | 32;
        if ((c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SQLCODE, this, default)))
        {
          MλMatched(c.c.Value);
          goto L0;
        }

        else
        {
          MλFailed(c.c.Value);
        }
      }

      c.c.Rollback();
      // Every failed path ends here, rewinding to r1 before returning default.
      L8:
      c.c.Reset(r1);
      goto L10;
      L9:
      c.c.SyncParent();
      // tkSqlstate and tkDataType store whichever keyword matched. The size and default may be
      // null when their optional parts were skipped.
      return CreateReturnCodesDeclaration(tkSqlstate, tkDataType, charTypeSize, tkDefault, sqlExpr);
      L10:
      return default;
    }
  }
}
