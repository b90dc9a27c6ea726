/*
 * Parses T-SQL constructs from a token fragment with backtracking cursors: merge hints made of
 * limited table hints plus an optional INDEX clause, TRY/CATCH blocks, and BEGIN...END compound
 * statements. Each rule allocates a cursor over its input fragment, records a start index, and
 * tries sub-rules on child fragments created from that cursor. Each attempt calls Save first, then
 * Sync and Commit on success or Rollback on failure. A rule that succeeds calls SyncParent before
 * building its node through a Create method, and most failure paths reset the cursor to the
 * recorded start and return null. TryCatchStatement and TryCatchBodyStatement fall back to
 * TryRecover with recovery sets when the normal parse fails.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;

using Zenletia.Common.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;
using FailAny = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using FailNullable = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.Transact.Parser
{
    using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
  public partial class TSqlParser : Miberia.AnsiSql.Parser.SqlParser
  {
    /// <summary>
    /// Matches comma-separated limited table hints, then an optional INDEX ( expr, ... ) clause
    /// that may be preceded by a comma. For HOLDLOCK INDEX(1) with no comma, the comma check fails
    /// and parseIndex stays false. The loop's first pass then restores to the save point and tries
    /// INDEX directly, with comma left null.
    /// </summary>
    protected virtual TSqlMergeHint MergeHint(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      int start = 0;
      int mark = 0;
      IList<TSqlTableHintLimited> hints = null;
      IList<Token> hintCommas = null;
      Slice<Token> slice = default(Slice<Token>);
      Token comma = null;
      Token savedComma = null;
      Token idx = null;
      Token lpar = null;
      IList<SqlExpr> exprs = null;
      IList<Token> commas2 = null;
      Token rpar = null;
      // commaRetried marks that the INDEX clause has already been tried without a leading comma,
      // which is what ends the loop on the next failure.
      bool commaRetried = false;
      // parseIndex says whether the INDEX clause is attempted on the current loop pass.
      bool parseIndex = false;

      if (s.MλAlloc(ref c))
      {
        // start is the position the cursor is reset to when neither hints nor an INDEX clause were
        // found.
        start = c.c.RootIndex;
        c.c.Save();
        // The hint sequence passes 0 as its lower count bound. A failure here rejects the sequence
        // itself, which resets to start and returns null before any INDEX attempt.
        Fragment<Token> s1 = c.c.CreateFragment();
        // seq
        if (FailNullable.MλIsFail<bool>(Seq<TSqlTableHintLimited, TSqlParser>(this, ref s1, new BaseParser.SequenceElementParser<TSqlTableHintLimited, TSqlParser> ((TSqlParser p, Fragment<Token> i)=> p.TableHintLimited(in i)), AnsiTokens._COMMA, ref hints, ref hintCommas, false, 0, int.MaxValue)))
        {
          c.c.Rollback();
          c.c.Reset(start);
          return null;
        }
        c.c.Sync();
        c.c.Commit();
        // mark is the index just past the current root position and is the start of the slice
        // created before the node is built.
        mark = c.c.RootIndex + 1;

        // This save point lets the loop return to just before the optional comma if INDEX fails
        // after it.
        c.c.Save();
        // At the end of input, commaRetried is set at once, so only one INDEX attempt is made.
        if (!c.c.MoveNext())
        {
          commaRetried = true;
          parseIndex = true;
        }
        else
        {
          // savedComma holds comma's value before the match, which is null here, so a retry clears
          // the comma.
          savedComma = comma;
          var match = c.c.Value;
          // A token other than a comma leaves parseIndex false, so the first loop pass goes
          // straight to the retry without a comma.
          if  (match == null || !match.MλMatch(AnsiTokens._COMMA, this, default(RObjectType)))
          {
            MλFailed(match);
          }
          else
          {
            MλMatched(match);
            comma = match;
            parseIndex = true;
          }
        }
      }

      // The loop makes at most two INDEX attempts: one after a matched comma and one from the
      // restored position without it. It breaks on full success or on the second failure.
      while (true)
      {
        if (parseIndex)
        {
          // Every step runs only while ok holds, so the first mismatch among INDEX, LPAR, the
          // expressions and RPAR skips the rest of this pass.
          bool ok = c.c.MoveNext();
          if (ok)
          {
            var match = c.c.Value;
            ok = match != null && match.MλMatch(AnsiTokens._INDEX, this, default(RObjectType));
            if (ok) { MλMatched(match); idx = match; }
            else { MλFailed(match); }
          }
          if (ok) ok = c.c.MoveNext();
          if (ok)
          {
            var match = c.c.Value;
            ok = match != null && match.MλMatch(AnsiTokens._LPAR, this, default(RObjectType));
            if (ok) { MλMatched(match); lpar = match; }
            else { MλFailed(match); }
          }
          if (ok)
          {
            c.c.Save();
            // The expression sequence passes 1 as its lower count bound, so an empty INDEX() list
            // fails this pass.
            Fragment<Token> s2 = c.c.CreateFragment();
            // seq
            ok = !FailNullable.MλIsFail<bool>(Seq<SqlExpr, TSqlParser>(this, ref s2, new BaseParser.SequenceElementParser<SqlExpr, TSqlParser> ((TSqlParser p, Fragment<Token> i)=> p.Expression(ref i)), AnsiTokens._COMMA, ref exprs, ref commas2, false, 1, int.MaxValue));
            if (ok) { c.c.Sync(); c.c.Commit(); }
            else { c.c.Rollback(); }
          }
          if (ok) ok = c.c.MoveNext();
          if (ok)
          {
            var match = c.c.Value;
            ok = match != null && match.MλMatch(AnsiTokens._RPAR, this, default(RObjectType));
            if (ok) { MλMatched(match); rpar = match; }
            else { MλFailed(match); }
          }
          // Only a complete INDEX ( ... ) clause ends the loop successfully.
          if (ok) break;
        }

        // On the first failure the cursor goes back to the save point taken before the optional
        // comma. The comma is dropped and INDEX is tried at that position.
        if (!commaRetried)
        {
          c.c.Restore();
          commaRetried = true;
          comma = savedComma;
          parseIndex = true;
          continue;
        }

        // On the second failure the index fields are cleared, so a partial match such as INDEX (
        // without RPAR never reaches the node.
        c.c.Rollback();
        rpar = null;
        commas2 = null;
        exprs = null;
        lpar = null;
        idx = null;
        break;
      }

      c.c.CreateSlice(mark, ref slice);
      // A node is built when hints were bound or INDEX matched. With neither, the cursor goes back
      // to start.
      if (hints != null || idx != null)
      {
        c.c.SyncParent();
        return CreateMergeHint(hints, hintCommas, comma, idx, lpar, exprs, commas2, rpar);
      }

      c.c.Reset(start);
      return null;
    }
    
    /// <summary>
    /// Parses one limited table hint: an optional leading comma followed by a name. For A the
    /// result holds a null comma and name A, and for , B it holds the comma and B.
    /// </summary>
    protected virtual TSqlTableHintLimited TableHintLimited(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      int mark = 0;

      // A table hint never starts with INDEX.
      if (s.MλAlloc(ref c))
      {
        mark = c.c.RootIndex;
        // Input that starts with INDEX is refused, so the INDEX clause of MergeHint is not read as
        // a hint.
        if (c.c.MoveNext())
        {
          var match = c.c.Value;
          if  (match == null || !match.MλMatch(AnsiTokens._INDEX, this, default(RObjectType)))
          {
            MλFailed(match);
          }
          else
          {
            MλMatched(match);
            // On INDEX the method returns null here, and the comma-and-name attempt below never
            // runs.
            c.c.SyncParent();
            return null;
          }
        }
      }
      // Rewinds to the start so the second allocation reads the first token again.
      c.c.Reset(mark);

      Token comma = null;
      Token savedComma = comma;
      SqlName table = null;
      bool commaRetried = false;
      bool parseName = false;

      if (s.MλAlloc(ref c))
      {
        mark = c.c.RootIndex;
        c.c.Save();
        // At the end of input commaRetried is already set, so the name is tried only once.
        if (!c.c.MoveNext())
        {
          commaRetried = true;
          parseName = true;
        }
        else
        {
          savedComma = comma;
          var match = c.c.Value;
          // A first token that is not a comma leaves parseName false, and the loop goes straight
          // to restoring and retrying without a comma.
          if  (match == null || !match.MλMatch(AnsiTokens._COMMA, this, default(RObjectType)))
          {
            MλFailed(match);
          }
          else
          {
            MλMatched(match);
            comma = match;
            parseName = true;
          }
        }
      }

      // At most two name attempts are made: one after a matched comma, then one from the restored
      // position with comma cleared.
      while (true)
      {
        if (parseName)
        {
          c.c.Save();

          TSqlParser localThis = this;
          Fragment<Token> s1 = c.c.CreateFragment();
          table = localThis.Name(ref s1);
          if (!FailAny.MλIsFail<SqlName>(table))
          {
            c.c.Sync();
            c.c.Commit();
            c.c.SyncParent();
            return CreateTableHintLimited(comma, table);
          }
          c.c.Rollback();
        }

        // Stops after the attempt made without a comma has also failed.
        if (commaRetried) break;

        c.c.Restore();
        commaRetried = true;
        comma = savedComma;
        parseName = true;
      }

      c.c.Rollback();
      c.c.Reset(mark);
      return null;
    }

    
    /// <summary>
    /// BEGIN TRY ... END TRY BEGIN CATCH ... END CATCH.
    /// When the block does not parse, error recovery is tried.
    /// </summary>
    protected TSqlTryCatchStatement TryCatchStatement(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      int mark = 0;
      Token beginTry = null;
      Token tryKeyword = null;
      IList<ISqlStatement> tryStatements = null;
      Token endTry = null;
      Token endTryKeyword = null;
      Token beginCatch = null;
      Token catchKeyword = null;
      IList<ISqlStatement> catchStatements = null;
      Token endCatch = null;
      Token endCatchKeyword = null;

      // ok chains every step, so the first missing keyword or failed MoveNext skips all later
      // steps and leads to recovery.
      bool ok = s.MλAlloc(ref c);
      if (ok)
      {
        mark = c.c.RootIndex;
        ok = c.c.MoveNext();
      }
      if (ok)
      {
        var match = c.c.Value;
        ok = match != null && match.MλMatch(AnsiTokens._BEGIN, this, default(RObjectType));
        if (ok) { MλMatched(match); beginTry = match; }
        else { MλFailed(match); }
      }
      if (ok) ok = c.c.MoveNext();
      if (ok)
      {
        var match = c.c.Value;
        ok = match != null && match.MλMatch(Tokens._TRY, this, default(RObjectType));
        if (ok) { MλMatched(match); tryKeyword = match; }
        else { MλFailed(match); }
      }
      if (ok)
      {
        // Statements are collected until TryCatchBodyStatement fails. Zero statements are accepted
        // and leave tryStatements null. count follows the list length after each added statement
        // and is passed to SetLength after the loop.
        int count = tryStatements == null ? 0 : tryStatements.Count;
        // while
        while (true) {
        c.c.Save();

        TSqlParser localThis = this;
        Fragment<Token> s1 = c.c.CreateFragment();
        // Each inner statement receives EndBlockFollow plus SColonFollow as its follow set.
        ISqlStatement innerItem = localThis.TryCatchBodyStatement(in s1,  EndBlockFollow  + SColonFollow );
        if (FailAny.MλIsFail<ISqlStatement>(innerItem))
        {
          c.c.Rollback();
          break;
        }

        c.c.Sync();
        c.c.Commit();
        MatcherOps.AddBinding(ref tryStatements, innerItem);
        count = tryStatements == null ? 0 : tryStatements.Count;}

        MatcherOps.SetLength(tryStatements, count);
        // After the list, the next token must be END; BEGIN TRY END TRY with no statements still
        // gets this far.
        ok = c.c.MoveNext();
      }
      if (ok)
      {
        var match = c.c.Value;
        ok = match != null && match.MλMatch(AnsiTokens._END_, this, default(RObjectType));
        if (ok) { MλMatched(match); endTry = match; }
        else { MλFailed(match); }
      }
      if (ok) ok = c.c.MoveNext();
      if (ok)
      {
        var match = c.c.Value;
        ok = match != null && match.MλMatch(Tokens._TRY, this, default(RObjectType));
        if (ok) { MλMatched(match); endTryKeyword = match; }
        else { MλFailed(match); }
      }
      // BEGIN CATCH must come directly after END TRY, with no tokens between.
      if (ok) ok = c.c.MoveNext();
      if (ok)
      {
        var match = c.c.Value;
        ok = match != null && match.MλMatch(AnsiTokens._BEGIN, this, default(RObjectType));
        if (ok) { MλMatched(match); beginCatch = match; }
        else { MλFailed(match); }
      }
      if (ok) ok = c.c.MoveNext();
      if (ok)
      {
        var match = c.c.Value;
        ok = match != null && match.MλMatch(Tokens._CATCH, this, default(RObjectType));
        if (ok) { MλMatched(match); catchKeyword = match; }
        else { MλFailed(match); }
      }
      if (ok)
      {
        // The CATCH list follows the same rules as the TRY list: zero or more statements, with a
        // null list when empty.
        int count = catchStatements == null ? 0 : catchStatements.Count;
        // while
        while (true) {
        c.c.Save();

        TSqlParser localThis = this;
        Fragment<Token> s1 = c.c.CreateFragment();
        ISqlStatement innerItem = localThis.TryCatchBodyStatement(in s1,  EndBlockFollow  + SColonFollow );
        if (FailAny.MλIsFail<ISqlStatement>(innerItem))
        {
          c.c.Rollback();
          break;
        }

        c.c.Sync();
        c.c.Commit();
        MatcherOps.AddBinding(ref catchStatements, innerItem);
        count = catchStatements == null ? 0 : catchStatements.Count;}

        MatcherOps.SetLength(catchStatements, count);
        ok = c.c.MoveNext();
      }
      if (ok)
      {
        var match = c.c.Value;
        ok = match != null && match.MλMatch(AnsiTokens._END_, this, default(RObjectType));
        if (ok) { MλMatched(match); endCatch = match; }
        else { MλFailed(match); }
      }
      if (ok) ok = c.c.MoveNext();
      if (ok)
      {
        var match = c.c.Value;
        ok = match != null && match.MλMatch(Tokens._CATCH, this, default(RObjectType));
        if (ok) { MλMatched(match); endCatchKeyword = match; }
        else { MλFailed(match); }
      }

      if (ok)
      {
        c.c.SyncParent();
        return CreateTryCatchStatement(beginTry, tryKeyword, tryStatements, endTry, endTryKeyword, beginCatch, catchKeyword, catchStatements, endCatch, endCatchKeyword);
      }

      // Recovery starts from a copy of the original fragment s after the cursor is reset, not from
      // where the failed parse stopped.
      c.c.Reset(mark);
      Fragment<Token> s2 = s;
      // A recovered node is built through TSqlTryCatchStatement.Factory. If recovery also fails,
      // the method returns null.
      TSqlTryCatchStatement recovered = TryRecover<TSqlTryCatchStatement>(in s2, TryCatchStatRecovery, TSqlTryCatchStatement.Factory);
      if (!FailAny.MλIsFail<TSqlTryCatchStatement>(recovered))
      {
        return recovered;
      }

      return null;
    }

    /// <summary>
    /// A statement inside a TRY or CATCH block. When it does not parse,
    /// the block recovery and then the statement recovery are tried.
    /// </summary>
    protected virtual ISqlStatement TryCatchBodyStatement(
    in Fragment<Token> s,  FollowSet follow )
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      int mark = 0;

      if (s.MλAlloc(ref c))
      {
        mark = c.c.RootIndex;
        c.c.Save();

        TSqlParser localThis = this;
        Fragment<Token> s1 = c.c.CreateFragment();
        // A normally parsed statement is returned as is, and only a failure leads to the recovery
        // sets.
        ISqlStatement stat = localThis.LanguageStatement(ref s1, follow);
        if (FailAny.MλIsFail<ISqlStatement>(stat))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return stat;
        }
      }
      c.c.Reset(mark);

      // Each recovery gets its own copy of s, so the statement-level attempt starts fresh after a
      // failed block-level one. Block recovery is tried first, and its result is returned whenever
      // it succeeds.
      Fragment<Token> s2 = s;
      SqlStatementWithTermination tryCatchBody = TryRecover<SqlStatementWithTermination>(in s2, TryCatchBodyBlockRecovery, SqlStatementWithTermination.Factory);
      if (!FailAny.MλIsFail<SqlStatementWithTermination>(tryCatchBody))
      {
        return tryCatchBody;
      }

      Fragment<Token> s3 = s;
      SqlStatementWithTermination tryCatchStatementBody = TryRecover<SqlStatementWithTermination>(in s3, TryCatchBodyStatementRecovery, SqlStatementWithTermination.Factory);
      if (!FailAny.MλIsFail<SqlStatementWithTermination>(tryCatchStatementBody))
      {
        return tryCatchStatementBody;
      }

      return null;
    }

    // BEGIN, one or more body statements, then END.
    protected override SqlCompoundStat CompoundStat(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      int mark = 0;

      if (s.MλAlloc(ref c))
      {
        mark = c.c.RootIndex;
        c.c.Save();

        Fragment<Token> s1 = c.c.CreateFragment();
        // Without a matched block opening, the method rolls back and falls through to the reset
        // below.
        Token begin = BlockBegin(in s1);
        if (FailAny.MλIsFail<Token>(begin))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          IList<ISqlStatement> boxedStatements = null;
          bool anyStatement = false;
          // opt follows the statement list length and is handed to SetLength once the loop ends.
          int opt = boxedStatements == null ? 0 : boxedStatements.Count;

          // while
          while (true) {
          c.c.Save();

          TSqlParser localThis = this;
          Fragment<Token> s2 = c.c.CreateFragment();
          // Statements are read until BodyStatement fails, each with EndBlockFollow plus
          // SColonFollow as the follow set.
          ISqlStatement innerItem = localThis.BodyStatement(in s2,  EndBlockFollow  + SColonFollow);
          if (FailAny.MλIsFail<ISqlStatement>(innerItem))
          {
            c.c.Rollback();
            break;
          }

          c.c.Sync();
          c.c.Commit();
          MatcherOps.AddBinding(ref boxedStatements, innerItem);
          anyStatement = true;
          opt = boxedStatements == null ? 0 : boxedStatements.Count;}

          // Without at least one statement no END is looked for, so an empty BEGIN END block fails
          // and the cursor is reset.
          if (anyStatement)
          {
            MatcherOps.SetLength(boxedStatements, opt);
            // END is required through EXPECT with EndExpect. If it fails, the method falls through
            // to the reset at the end.
            Token end = EXPECT(ref c.c, EndExpect);
            if (!FailAny.MλIsFail<Token>(end))
            {
              c.c.SyncParent();
              // The compound statement is built with no exception handler section and no name.
              return CreateCompoundStat(begin, boxedStatements, default(SqlExceptionHandlerSection), end, default(SqlName));
            }
          }
        }
      }

      c.c.Reset(mark);
      return null;
    }
  }
}
