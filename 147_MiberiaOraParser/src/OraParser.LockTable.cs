/*
 * Parses the LOCK TABLE statement by recursive descent over a token fragment. LockTable reads LOCK
 * and TABLE, then a comma-separated list of LockTableName entries, then LockTableInMode.
 * LockTableInMode reads IN, a lock mode from LockModeClause, MODE and an optional trailing clause.
 * Each method takes its own cursor from the fragment with MλAlloc and records the root index. On
 * failure it resets to that index and returns default, which callers test with MλIsFail; on
 * success it calls SyncParent and passes the matched tokens and child nodes to a Create factory.
 */
#pragma warning disable CS8981, CS9107, CS1591, CS1570, CS1574, CS1584, CS1580, CS1723, CS1573, CS1712, CS1734, CS0162, CS0168
using Zenletia.Common.Tools;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using ___AnsiParser = Miberia.AnsiSql.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using System.Collections.Immutable;
using Ast___AnsiParser = Miberia.AnsiSql.AST;
using AST___AnsiParser = Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
namespace Miberia.Ora.Parser
{
  public partial class OraParser: SqlParser
  {
    /// <summary>
    /// Matches a lone EXCLUSIVE keyword and wraps it with CreateLockExclusiveClause; an empty
    /// fragment or any other first token yields default.
    /// </summary>
    protected Miberia.Ora.Sql.Ast.OraLockExclusiveClause LockExclusiveClause(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int idx_0 = 0;
      Token tk_0 = null;
      if(s.MλAlloc(ref c))  // immdecl: c
      {
        // One
        idx_0 = c.RootIndex; // save root index for reset at the end
        if(c.MoveNext())
        {
          if(!(c.Value is not null && c.Value.MλMatch(Tokens._EXCLUSIVE, this, default(RObjectType)))) {
            MλFailed(c.Value);
          } else {
            // do not sync (is a token)
            MλMatched(c.Value);
            tk_0 = c.Value;
            goto EndOne; // all children computed
          }
        }
      }
      // Reached when allocation, MoveNext or the keyword test fails; only a matched EXCLUSIVE
      // jumps past it to EndOne.
      c.Reset(idx_0); // nothing found: go to the fail state
      goto EndQuant;
      EndOne: ;
      c.SyncParent();
      return CreateLockExclusiveClause(tk_0);
      EndQuant: ;
      return default;
    } // protected OraLockExclusiveClause LockExclusiveClause(in Fragment<Token> s)
    /// <summary>
    /// Matches ROW followed by SHARE or EXCLUSIVE and passes both tokens to CreateLockRowClause,
    /// e.g. ROW EXCLUSIVE gives tk_0 = ROW and tk_1 = EXCLUSIVE.
    /// </summary>
    protected Miberia.Ora.Sql.Ast.OraLockRowClause LockRowClause(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      uint mλ_ChoiceSkipMask = default;
      int idx_0 = 0;
      Token tk_0 = null;
      Token tk_1 = null;
      if(!s.MλAlloc(ref c)) goto NoAlloc;  // immdecl: c
      // Choice
      idx_0 = c.RootIndex; // save root index for reset at the end
      // ROW is required: if there is no token or the first keyword is something else, the choice
      // is left and the method returns default.
      if(!c.MoveNext()) goto ExitChoice;
      if(!(c.Value is not null && c.Value.MλMatch(___AnsiParser.Tokens._ROW, this, default(RObjectType)))) {
        MλFailed(c.Value);
        goto ExitChoice;
      }
      // do not sync (is a token)
      MλMatched(c.Value);
      tk_0 = c.Value;
      // Choice
      if(!c.MoveNext()) goto ExitChoice;
      // Save point before the second keyword; it is paired with the Rollback taken when neither
      // alternative matches.
      c.Save();
      // Bit 0 of the mask records that the EXCLUSIVE alternative has been tried, so the jump to
      // ExitChoice_1 runs that test at most once.
      mλ_ChoiceSkipMask &= 4294967294; // clear the "#0" bit
      if(!(c.Value is not null && c.Value.MλMatch(Tokens._SHARE, this, default(RObjectType)))) {
        MλFailed(c.Value);
        // On a SHARE miss the cursor is not advanced again, so EXCLUSIVE is tested against the
        // same token c.Value.
        goto ExitChoice_1;
      }
      // do not sync (is a token)
      MλMatched(c.Value);
      // Both alternatives land here, so tk_1 holds whichever of SHARE or EXCLUSIVE matched.
      Choice_1_0:  // first segment of alternative case of choice
      tk_1 = c.Value;
      goto EndChoice;
      ExitChoice_1: ;
      if((mλ_ChoiceSkipMask & 1) == 0) {
        mλ_ChoiceSkipMask |= 1;
        if(!(c.Value is not null && c.Value.MλMatch(Tokens._EXCLUSIVE, this, default(RObjectType)))) {
          MλFailed(c.Value);
        } else {
          // do not sync (is a token)
          MλMatched(c.Value);
          goto Choice_1_0;
        }
      }
      // Neither SHARE nor EXCLUSIVE followed ROW (e.g. ROW MODE), so the whole clause fails even
      // though ROW matched.
      c.Rollback();
      ExitChoice: ;
      c.Reset(idx_0); // nothing found: go to the fail state
      goto EndQuant;
      NoAlloc: ;
      c.Restore();
      goto ExitChoice_1;
      EndChoice: ;
      c.SyncParent();
      return CreateLockRowClause(tk_0, tk_1);
      EndQuant: ;
      return default;
    } // protected OraLockRowClause LockRowClause(in Fragment<Token> s)
    /// <summary>
    /// Matches SHARE, then optionally ROW or UPDATE, then optionally EXCLUSIVE. That gives six
    /// forms, from SHARE alone to SHARE UPDATE EXCLUSIVE, and absent parts reach
    /// CreateLockShareClause as null.
    /// </summary>
    protected Miberia.Ora.Sql.Ast.OraLockShareClause LockShareClause(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      uint mλ_ChoiceSkipMask = default;
      int idx_0 = 0;
      Token tk_0 = null;
      Token tk_1 = null;
      Token tk_2 = null;
      // lkt_0 and lkt_1 keep the values tk_2 and tk_1 had before their optional part was tried, so
      // a skipped part can be put back to null.
      Token lkt_0 = tk_2;
      Token lkt_1 = tk_1;
      if(!s.MλAlloc(ref c)) goto ExitChoice_2;  // immdecl: c
      // Choice
      idx_0 = c.RootIndex; // save root index for reset at the end
      if(!c.MoveNext()) goto ExitChoice_2;
      if(!(c.Value is not null && c.Value.MλMatch(Tokens._SHARE, this, default(RObjectType)))) {
        MλFailed(c.Value);
        goto ExitChoice_2;
      }
      // do not sync (is a token)
      MλMatched(c.Value);
      tk_0 = c.Value;
      // Save point for the optional ROW/UPDATE part; Restore returns here when that part is
      // skipped.
      c.Save();
      // SHARE is the last token: the middle part is skipped with bit 2 set, and the EXCLUSIVE step
      // then finds no token and ends with tk_1 and tk_2 null.
      if(!c.MoveNext())
      {
        c.Restore();
        mλ_ChoiceSkipMask |= 4; // set the "#2" bit
        goto Choice_2_2;
      }
      mλ_ChoiceSkipMask &= 4294967291; // clear the "#2" bit
      lkt_1 = tk_1;
      // Bit 1 guards the UPDATE alternative and bit 2 the skipping of the whole ROW/UPDATE part,
      // so each runs at most once.
      mλ_ChoiceSkipMask &= 4294967293; // clear the "#1" bit
      if(!(c.Value is not null && c.Value.MλMatch(___AnsiParser.Tokens._ROW, this, default(RObjectType)))) {
        MλFailed(c.Value);
        goto ExitChoice_1;
      }
      // do not sync (is a token)
      MλMatched(c.Value);
      // Reached by a ROW match or by the jump after a successful UPDATE test, so tk_1 is whichever
      // of the two matched.
      Choice_2_1:  // first segment of alternative case of choice
      tk_1 = c.Value;
      // Also reached when the middle part was skipped; the EXCLUSIVE step starts from its own save
      // point.
      Choice_2_2:  // first segment of alternative case of choice
      c.Save();
      // No token after the middle part, so EXCLUSIVE is absent and the clause ends here with tk_2
      // null.
      if(!c.MoveNext())
      {
        mλ_ChoiceSkipMask |= 1; // set the "#0" bit
        goto EndChoice;
      }
      mλ_ChoiceSkipMask &= 4294967294; // clear the "#0" bit
      lkt_0 = tk_2;
      if(!(c.Value is not null && c.Value.MλMatch(Tokens._EXCLUSIVE, this, default(RObjectType)))) {
        MλFailed(c.Value);
      } else {
        // do not sync (is a token)
        MλMatched(c.Value);
        tk_2 = c.Value;
        goto EndChoice;
      }
      ExitChoice: ;
      // EXCLUSIVE did not match: Restore puts the cursor back before the token just read, so a
      // following MODE is left for the caller, and tk_2 returns to null.
      if((mλ_ChoiceSkipMask & 1) == 0) {
        c.Restore();
        mλ_ChoiceSkipMask |= 1;
        tk_2 = lkt_0;
        goto EndChoice;
      }
      c.Rollback();
      if((mλ_ChoiceSkipMask & 4) != 0)
      {
        c.Rollback();
        goto ExitChoice_2;
      }
      c.Restore();
      ExitChoice_1: ;
      if((mλ_ChoiceSkipMask & 2) == 0) {
        mλ_ChoiceSkipMask |= 2;
        // UPDATE is tested against the same token that failed the ROW test, without a further
        // MoveNext.
        if(!(c.Value is not null && c.Value.MλMatch(___AnsiParser.Tokens._UPDATE, this, default(RObjectType)))) {
          MλFailed(c.Value);
        } else {
          // do not sync (is a token)
          MλMatched(c.Value);
          goto Choice_2_1;
        }
      }
      // Neither ROW nor UPDATE matched, so the middle part is dropped, the cursor is restored to
      // just after SHARE, and parsing goes on at the EXCLUSIVE step. For SHARE MODE, ROW, UPDATE
      // and EXCLUSIVE all fail on MODE, leaving tk_0 = SHARE and the rest null.
      if((mλ_ChoiceSkipMask & 4) == 0) {
        mλ_ChoiceSkipMask |= 4;
        c.Restore();
        tk_1 = lkt_1;
        goto Choice_2_2;
      }
      c.Rollback();
      ExitChoice_2: ;
      c.Reset(idx_0); // nothing found: go to the fail state
      goto EndQuant;
      EndChoice: ;
      c.SyncParent();
      return CreateLockShareClause(tk_0, tk_1, tk_2);
      EndQuant: ;
      return default;
    } // protected OraLockShareClause LockShareClause(in Fragment<Token> s)
    /// <summary>
    /// Ordered choice over the three lock modes: tries LockExclusiveClause, then LockRowClause,
    /// then LockShareClause, each on a new fragment. It returns the first result that is not a
    /// fail, or default when none matches. Each form requires a different first keyword, so at most
    /// one can succeed on a given input.
    /// </summary>
    protected Miberia.Ora.Sql.Ast.IOraLockModeClause LockModeClause(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int idx_0 = 0;
      Miberia.Ora.Sql.Ast.OraLockExclusiveClause imm_0 = default;
      Miberia.Ora.Sql.Ast.OraLockExclusiveClause imm_1 = default;
      Fragment<Token> imm_2 = default;
      if(s.MλAlloc(ref c))  // immdecl: c
      {
        idx_0 = c.RootIndex;
        // Save and CreateFragment hand the child a fragment at the current position; a failed
        // child is undone with Rollback, a match is kept with Sync and Commit.
        c.Save();
        imm_2 = c.CreateFragment();
        imm_0 = LockExclusiveClause(imm_2);
        if(imm_0.MλIsFail()) c.Rollback();
        else
        {
          c.Sync();
          c.Commit();
          imm_1 = imm_0; // Yes transition
          goto EndOne;
        }
      }
      // The exclusive form failed: the cursor goes back to the root index before the row form is
      // tried.
      c.Reset(idx_0);
      goto YesNo;
      EndOne: ;
      c.SyncParent();
      return imm_1;
      YesNo: ;
      Miberia.Ora.Sql.Ast.OraLockRowClause imm_3 = default;
      Miberia.Ora.Sql.Ast.OraLockRowClause imm_4 = default;
      if(s.MλAlloc(ref c))  // immdecl: c
      {
        idx_0 = c.RootIndex;
        c.Save();
        imm_2 = c.CreateFragment();
        imm_3 = LockRowClause(imm_2);
        if(imm_3.MλIsFail()) c.Rollback();
        else
        {
          c.Sync();
          c.Commit();
          imm_4 = imm_3; // Yes transition
          goto EndOne_1;
        }
      }
      c.Reset(idx_0);
      goto YesNo_1;
      EndOne_1: ;
      c.SyncParent();
      return imm_4;
      YesNo_1: ;
      Miberia.Ora.Sql.Ast.OraLockShareClause imm_5 = default;
      Miberia.Ora.Sql.Ast.OraLockShareClause imm_6 = default;
      if(s.MλAlloc(ref c))  // immdecl: c
      {
        idx_0 = c.RootIndex;
        c.Save();
        imm_2 = c.CreateFragment();
        imm_5 = LockShareClause(imm_2);
        if(imm_5.MλIsFail()) c.Rollback();
        else
        {
          c.Sync();
          c.Commit();
          imm_6 = imm_5; // Yes transition
          goto EndOne_2;
        }
      }
      c.Reset(idx_0);
      goto YesNo_2;
      EndOne_2: ;
      c.SyncParent();
      return imm_6;
      // No lock mode matched; the default result makes LockTableInMode fail.
      YesNo_2: ;
      return default;
    } // protected IOraLockModeClause LockModeClause(in Fragment<Token> s)
    /// <summary>
    /// Tries PartitionExtensionClause first and ArrobaDblink second, wrapping whichever matches
    /// with CreateArrobaDblinkOrPartition. It returns default if neither does, which LockTableName
    /// treats as the suffix being absent.
    /// </summary>
    protected Miberia.Ora.Sql.Ast.OraArrobaDblinkOrPartition ArrobaDblinkOrPartition(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int idx_0 = 0;
      Miberia.Ora.Sql.Ast.OraPartitionExtensionClause imm_0 = default;
      Miberia.Ora.Sql.Ast.OraPartitionExtensionClause imm_1 = default;
      Fragment<Token> imm_2 = default;
      if(s.MλAlloc(ref c))  // immdecl: c
      {
        idx_0 = c.RootIndex;
        c.Save();
        imm_2 = c.CreateFragment();
        imm_0 = this.PartitionExtensionClause(imm_2);
        if(imm_0.MλIsFail()) c.Rollback();
        else
        {
          c.Sync();
          c.Commit();
          imm_1 = imm_0; // Yes transition
          goto EndOne;
        }
      }
      // The partition form failed: reset to the root index and try the dblink form from the same
      // start.
      c.Reset(idx_0);
      goto YesNo;
      EndOne: ;
      c.SyncParent();
      return CreateArrobaDblinkOrPartition(imm_1);
      YesNo: ;
      Miberia.Ora.Sql.Ast.OraArrobaDblink imm_3 = default;
      Miberia.Ora.Sql.Ast.OraArrobaDblink imm_4 = default;
      if(s.MλAlloc(ref c))  // immdecl: c
      {
        idx_0 = c.RootIndex;
        c.Save();
        imm_2 = c.CreateFragment();
        imm_3 = this.ArrobaDblink(imm_2);
        if(imm_3.MλIsFail()) c.Rollback();
        else
        {
          c.Sync();
          c.Commit();
          imm_4 = imm_3; // Yes transition
          goto EndOne_1;
        }
      }
      c.Reset(idx_0);
      goto YesNo_1;
      EndOne_1: ;
      c.SyncParent();
      return CreateArrobaDblinkOrPartition(imm_4);
      YesNo_1: ;
      return default;
    } // protected OraArrobaDblinkOrPartition ArrobaDblinkOrPartition(in Fragment<Token> s)
    /// <summary>
    /// Reads one table entry: a required Name followed by an optional ArrobaDblinkOrPartition
    /// suffix, passed to CreateLockTableName with a default suffix when absent. Being virtual, it
    /// can be overridden by a derived parser to change how each entry of the LOCK TABLE list is
    /// read.
    /// </summary>
    protected virtual Miberia.Ora.Sql.Ast.OraLockTableName LockTableName(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      uint mλ_OptionalSkipMask = default;
      int idx_0 = 0;
      Ast___AnsiParser.SqlName imm_0 = default;
      Ast___AnsiParser.SqlName imm_1 = default;
      Miberia.Ora.Sql.Ast.OraArrobaDblinkOrPartition imm_2 = default;
      Miberia.Ora.Sql.Ast.OraArrobaDblinkOrPartition imm_3 = default;
      Miberia.Ora.Sql.Ast.OraArrobaDblinkOrPartition lkt_0 = imm_3;
      if(s.MλAlloc(ref c))  // immdecl: c
      {
        idx_0 = c.RootIndex;
        c.Save();
        Fragment<Token> imm_4 = c.CreateFragment();
        // Name takes the fragment by ref, unlike the other child rules here, which receive it by
        // value.
        imm_0 = this.Name(ref imm_4);
        if(imm_0.MλIsFail())
        {
          c.Rollback();
          // Without a name the entry fails outright; ExitSeq skips the optional part.
          goto ExitSeq;
        }
        c.Sync();
        c.Commit();
        imm_1 = imm_0; // Yes
        // Optional
        c.Save();
        mλ_OptionalSkipMask &= 4294967294; // clear the "#0" bit
        lkt_0 = imm_3;
        c.Save();
        imm_4 = c.CreateFragment();
        imm_2 = ArrobaDblinkOrPartition(imm_4);
        if(imm_2.MλIsFail()) c.Rollback();
        else
        {
          c.Sync();
          c.Commit();
          imm_3 = imm_2; // Yes
          goto EndSeq;
        }
      }
      // Suffix missing: bit 0 makes this fallback run once, Restore returns to just after the
      // name, and imm_3 goes back to its default so the entry is built from the name alone.
      if((mλ_OptionalSkipMask & 1) == 0) {
        mλ_OptionalSkipMask |= 1;
        c.Restore();
        imm_3 = lkt_0;
        goto EndSeq;
      }
      c.Rollback();
      // EndOptional
      ExitSeq: ;
      c.Reset(idx_0);
      goto YesNo;
      EndSeq: ;
      c.SyncParent();
      return CreateLockTableName(imm_1, imm_3);
      YesNo: ;
      return default;
    } // protected virtual OraLockTableName LockTableName(in Fragment<Token> s)
    /// <summary>
    /// Matches IN, a lock mode, MODE and an optional WaitNoWaitSkipLocked clause. For IN SHARE
    /// UPDATE MODE, tk_0 = IN, imm_1 = the share clause, tk_1 = MODE and imm_3 stays null.
    /// </summary>
    protected Miberia.Ora.Sql.Ast.OraLockTableInMode LockTableInMode(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      uint mλ_OptionalSkipMask = default;
      int idx_0 = 0;
      Token tk_0 = null;
      Miberia.Ora.Sql.Ast.IOraLockModeClause imm_0 = default;
      Miberia.Ora.Sql.Ast.IOraLockModeClause imm_1 = default;
      Token tk_1 = null;
      Miberia.Ora.Sql.Ast.OraNowaitOrWaitOrSkipLocked imm_2 = default;
      Miberia.Ora.Sql.Ast.OraNowaitOrWaitOrSkipLocked imm_3 = default;
      Miberia.Ora.Sql.Ast.OraNowaitOrWaitOrSkipLocked lkt_0 = imm_3;
      if(s.MλAlloc(ref c))  // immdecl: c
      {
        idx_0 = c.RootIndex;
        // A missing IN, lock mode or MODE keyword exits through EndOne_2, which resets and returns
        // default.
        if(!c.MoveNext()) goto EndOne_2;
        if(!(c.Value is not null && c.Value.MλMatch(___AnsiParser.Tokens._IN, this, default(RObjectType)))) {
          MλFailed(c.Value);
          goto EndOne_2;
        }
        // do not sync (is a token)
        MλMatched(c.Value);
        tk_0 = c.Value;
        c.Save();
        Fragment<Token> imm_4 = c.CreateFragment();
        imm_0 = LockModeClause(imm_4);
        if(imm_0.MλIsFail())
        {
          c.Rollback();
          goto EndOne_2;
        }
        c.Sync();
        c.Commit();
        imm_1 = imm_0; // Yes
        // MODE is read straight after the mode clause. This relies on LockShareClause restoring
        // the cursor when its optional EXCLUSIVE is absent, so that MODE is still the next token.
        if(!c.MoveNext()) goto EndOne_2;
        if(!(c.Value is not null && c.Value.MλMatch(Tokens._MODE, this, default(RObjectType)))) {
          MλFailed(c.Value);
          goto EndOne_2;
        }
        // do not sync (is a token)
        MλMatched(c.Value);
        tk_1 = c.Value;
        // Optional
        c.Save();
        mλ_OptionalSkipMask &= 4294967294; // clear the "#0" bit
        lkt_0 = imm_3;
        c.Save();
        imm_4 = c.CreateFragment();
        imm_2 = this.WaitNoWaitSkipLocked(imm_4);
        if(imm_2.MλIsFail()) c.Rollback();
        else
        {
          c.Sync();
          c.Commit();
          imm_3 = imm_2; // Yes
          goto EndSeq_1;
        }
      }
      // Optional clause absent: restore to just after MODE and keep imm_3 at its default; bit 0
      // makes this run only once.
      if((mλ_OptionalSkipMask & 1) == 0) {
        mλ_OptionalSkipMask |= 1;
        c.Restore();
        imm_3 = lkt_0;
        goto EndSeq_1;
      }
      c.Rollback();
      // EndOptional
      EndOne_2: ;
      c.Reset(idx_0);
      goto YesNo;
      EndSeq_1: ;
      c.SyncParent();
      return CreateLockTableInMode(tk_0, imm_1, tk_1, imm_3);
      YesNo: ;
      return default;
    } // protected OraLockTableInMode LockTableInMode(in Fragment<Token> s)
    /// <summary>
    /// Top rule for the statement: LOCK, TABLE, one or more LockTableName entries separated by
    /// commas, then LockTableInMode. For LOCK TABLE a, b IN EXCLUSIVE MODE, imm_0 holds the two
    /// names and imm_3 the mode clause, and both are passed to CreateLockTable with the token list
    /// imm_1.
    /// </summary>
    protected Miberia.Ora.Sql.Ast.OraLockTable LockTable(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int idx_0 = 0;
      Token tk_0 = null;
      Token tk_1 = null;
      IList<Miberia.Ora.Sql.Ast.OraLockTableName> imm_0 = default;
      IList<Token> imm_1 = default;
      Miberia.Ora.Sql.Ast.OraLockTableInMode imm_2 = default;
      Miberia.Ora.Sql.Ast.OraLockTableInMode imm_3 = default;
      if(s.MλAlloc(ref c))  // immdecl: c
      {
        idx_0 = c.RootIndex;
        if(c.MoveNext())
        {
          if(!(c.Value is not null && c.Value.MλMatch(Tokens._LOCK, this, default(RObjectType)))) {
            MλFailed(c.Value);
          } else {
            // do not sync (is a token)
            MλMatched(c.Value);
            tk_0 = c.Value;
            if(c.MoveNext())
            {
              if(!(c.Value is not null && c.Value.MλMatch(___AnsiParser.Tokens._TABLE, this, default(RObjectType)))) {
                MλFailed(c.Value);
              } else {
                // do not sync (is a token)
                MλMatched(c.Value);
                tk_1 = c.Value;
                c.Save();
                Fragment<Token> imm_4 = c.CreateFragment();
                // Seq reads LockTableName entries separated by COMMA into imm_0, filling the token
                // list imm_1 as well, and requires between 1 and int.MaxValue entries. A failure
                // jumps to EndSeq_3 to roll back.
                if(this.Seq<Miberia.Ora.Sql.Ast.OraLockTableName, OraParser>(this, ref imm_4, new BaseParser.SequenceElementParser<Miberia.Ora.Sql.Ast.OraLockTableName, OraParser>((OraParser p, Fragment<Token> s) => p.LockTableName(s)), ___AnsiParser.Tokens._COMMA, ref imm_0, ref imm_1, false, 1, int.MaxValue).MλIsFail()) goto EndSeq_3;
                c.Sync();
                c.Commit();
                c.Save();
                imm_4 = c.CreateFragment();
                imm_2 = LockTableInMode(imm_4);
                // The name list must be followed by the IN ... MODE part; without it the whole
                // statement fails even though the names parsed.
                if(imm_2.MλIsFail()) c.Rollback();
                else
                {
                  c.Sync();
                  c.Commit();
                  imm_3 = imm_2; // Yes transition
                  goto EndOne;
                }
              } // if(!(c.Value ...
            } // if(c.MoveNext())
          } // if(!(c.Value ...
        } // if(c.MoveNext())
      }
      // Shared failure exit: a missing LOCK or TABLE, or a failed mode part, ends here with a
      // reset to the root index.
      EndOne_3: ;
      c.Reset(idx_0); // nothing found: go to the fail state
      goto YesNo;
      // Undoes the Save taken before the name list, then joins the shared failure exit.
      EndSeq_3: ;
      c.Rollback();
      goto EndOne_3;
      EndOne: ;
      c.SyncParent();
      return CreateLockTable(tk_0, tk_1, imm_0, imm_1, imm_3);
      YesNo: ;
      return default;
    } // protected OraLockTable LockTable(in Fragment<Token> s)
  } // public partial class OraParser: SqlParser
} // namespace Miberia.Ora.Parser
