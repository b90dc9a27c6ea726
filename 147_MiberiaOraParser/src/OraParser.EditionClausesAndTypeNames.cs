/*
 * Parses edition clauses and type names with backtracking recursive-descent rules over a token
 * fragment. Each rule opens a cursor on its fragment and matches keyword tokens in sequence. It
 * hands sub-fragments to nested rules, and on failure it rewinds to where it started and returns
 * null, which callers here test with MλIsFail. Alternatives run in a fixed order and the first
 * match wins, so reordering them changes which node a given input produces. Every keyword test
 * goes through ReportMatch, so the parser records both hits and misses. UnusableEditionsClause
 * combines UnusableBefore and UnusableBeginningWith, which reuse the edition-option rules, and
 * Type tries its own type rules, then the base rule, then user-defined types.
 */
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser {

  public partial class OraParser : Miberia.AnsiSql.Parser.SqlParser {

    /// <summary>
    /// Reports one token test to MλMatched or MλFailed and returns the result unchanged, so it can
    /// sit inside an &amp;&amp; chain without altering control flow. A null token is reported as a
    /// failure because the null check is part of the matched argument.
    /// </summary>
    private bool ReportMatch(Zenletia.Parsers.Coco.Token token, bool matched) {
      if (matched) {
        this.MλMatched(token);
      }
      else {
        this.MλFailed(token);
      }
      return matched;
    }

    /// <summary>
    /// Accepts three forms, in this order: CURRENT EDITION, NULL EDITION, or EDITION followed by a
    /// name. Each form starts from a freshly allocated cursor. A partial match, such as CURRENT
    /// followed by something else, is undone by resetting to matchstart before the next form is
    /// tried. Returns null when no form matches.
    /// </summary>
    protected virtual OraEvaluationEditionOption EvaluationEditionOption(in Fragment<Zenletia.Parsers.Coco.Token> s) {
      CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      int matchstart = 0;
      Zenletia.Parsers.Coco.Token currentTok = null;
      Zenletia.Parsers.Coco.Token editionTok = null;
      if (s.MλAlloc(ref c)) {
        matchstart = c.c.RootIndex;
        if (c.c.MoveNext() && this.ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CURRENT, this, default(RObjectType)))) {
          currentTok = c.c.Value;
          if (c.c.MoveNext() && this.ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._EDITION, this, default(RObjectType)))) {
            editionTok = c.c.Value;
            c.c.SyncParent();
            return CreateCurrentEdition(currentTok, editionTok);
          }
        }
      }
      // For "NULL EDITION" the CURRENT test fails on NULL, and this reset puts the cursor back so
      // the second form reads NULL again from the same start.
      c.c.Reset(matchstart);
      Zenletia.Parsers.Coco.Token nullTok = null;
      Zenletia.Parsers.Coco.Token nullEditionTok = null;
      if (s.MλAlloc(ref c)) {
        matchstart = c.c.RootIndex;
        if (c.c.MoveNext() && this.ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NULL, this, default(RObjectType)))) {
          nullTok = c.c.Value;
          if (c.c.MoveNext() && this.ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._EDITION, this, default(RObjectType)))) {
            nullEditionTok = c.c.Value;
            c.c.SyncParent();
            return CreateNullEdition(nullTok, nullEditionTok);
          }
        }
      }
      c.c.Reset(matchstart);
      Zenletia.Parsers.Coco.Token namedTok = null;
      SqlName name = null;
      if (s.MλAlloc(ref c)) {
        matchstart = c.c.RootIndex;
        if (c.c.MoveNext() && this.ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._EDITION, this, default(RObjectType)))) {
          namedTok = c.c.Value;
          // The name is parsed on a fragment that begins after EDITION. This checkpoint lets a
          // failed name parse roll back, and on success Sync and Commit adopt the progress the
          // Name rule made.
          c.c.Save();
          Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
          SqlName parsedName = this.Name(in fragment);
          if (MatcherOps.MλIsFail<SqlName>(parsedName)) {
            c.c.Rollback();
          }
          else {
            c.c.Sync();
            c.c.Commit();
            name = parsedName;
            c.c.SyncParent();
            return CreateNamedEdition(namedTok, name);
          }
        }
      }
      // Reached only after all three forms failed, so the caller gets null and sees no consumed
      // tokens.
      c.c.Reset(matchstart);
      return null;
    }

    /// <summary>
    /// Requires an UNUSABLE BEFORE part followed by an UNUSABLE BEGINNING WITH part. Each part is
    /// attempted; on failure the rule retries with that part skipped and restores the value saved
    /// before the attempt. The BeginningSkipped and BeforeSkipped bits make each skip happen once.
    /// The node is created only when both parts are non-null. Example: "UNUSABLE BEFORE CURRENT
    /// EDITION UNUSABLE BEGINNING WITH NULL EDITION" fills both parts on the first pass and returns
    /// at once.
    /// </summary>
    protected virtual OraUnusableEditionsClause UnusableEditionsClause(in Fragment<Zenletia.Parsers.Coco.Token> s) {
      const uint BeginningSkipped = 1u;
      const uint BeforeSkipped = 2u;
      CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      uint flags = 0u;
      int restoreIndex = 0;
      int matchstart = 0;
      OraUnusableBefore before = null;
      Slice<Zenletia.Parsers.Coco.Token> rest = default(Slice<Zenletia.Parsers.Coco.Token>);
      OraUnusableBeginningWith beginning = null;
      OraUnusableBeginningWith savedBeginning = beginning;
      OraUnusableBefore savedBefore = before;
      Fragment<Zenletia.Parsers.Coco.Token> fragment;
      bool parseBeginning = false;
      bool retryBefore = false;
      if (s.MλAlloc(ref c)) {
        matchstart = c.c.RootIndex;
        // Two checkpoints per part. The inner one is resolved by the Rollback or Commit right
        // after the sub-rule. The outer one is what Restore returns to when the part is skipped,
        // and what the final Rollback releases.
        c.c.Save();
        flags &= ~BeforeSkipped;
        savedBefore = before;
        c.c.Save();
        fragment = c.c.CreateFragment();
        OraUnusableBefore parsedBefore = this.UnusableBefore(in fragment);
        if (MatcherOps.MλIsFail<OraUnusableBefore>(parsedBefore)) {
          c.c.Rollback();
          // With no before part parsed, the inner loop is bypassed and control goes straight to
          // the skip-before step.
          retryBefore = true;
        }
        else {
          c.c.Sync();
          c.c.Commit();
          before = parsedBefore;
          parseBeginning = true;
        }
      }
      while (true) {
        if (!retryBefore) {
          bool check = false;
          if (parseBeginning) {
            // RootIndex+1 marks where the beginning part starts; it feeds the slice taken once a
            // candidate combination is reached.
            restoreIndex = c.c.RootIndex + 1;
            c.c.Save();
            flags &= ~BeginningSkipped;
            savedBeginning = beginning;
            c.c.Save();
            fragment = c.c.CreateFragment();
            OraUnusableBeginningWith parsedBeginning = this.UnusableBeginningWith(in fragment);
            if (MatcherOps.MλIsFail<OraUnusableBeginningWith>(parsedBeginning)) {
              c.c.Rollback();
            }
            else {
              c.c.Sync();
              c.c.Commit();
              beginning = parsedBeginning;
              check = true;
            }
          }
          while (true) {
            if (check) {
              c.c.CreateSlice(restoreIndex, ref rest);
              // Trace with "UNUSABLE BEFORE CURRENT EDITION" alone: the beginning part fails, the
              // skip restores beginning to null, and this guard fails. The before part is then
              // skipped and the beginning rule runs from the start, where BEFORE does not match
              // BEGINNING, so the method returns null.
              if (before is not null && beginning is not null) {
                c.c.SyncParent();
                return CreateUnusableEditionsClause(before, beginning);
              }
            }
            // On the first pass this retries with the beginning part skipped. Once that bit is
            // set, the outer checkpoint is rolled back and the inner loop exits to try skipping
            // the before part.
            if ((flags & BeginningSkipped) == 0u) {
              flags |= BeginningSkipped;
              c.c.Restore();
              beginning = savedBeginning;
              check = true;
            }
            else {
              c.c.Rollback();
              break;
            }
          }
        }
        retryBefore = false;
        // Same skip step for the before part. After it has been used once, the cursor is rolled
        // back and reset to matchstart, and null is returned.
        if ((flags & BeforeSkipped) == 0u) {
          flags |= BeforeSkipped;
          c.c.Restore();
          before = savedBefore;
          parseBeginning = true;
        }
        else {
          c.c.Rollback();
          c.c.Reset(matchstart);
          return null;
        }
      }
    }

    /// <summary>
    /// Matches UNUSABLE BEFORE followed by an option from UnusableBeforeOption and passes all three
    /// into the node. If the option fails, the whole rule fails even though both keywords matched,
    /// and the reset undoes them.
    /// </summary>
    protected virtual OraUnusableBefore UnusableBefore(in Fragment<Zenletia.Parsers.Coco.Token> s) {
      CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      int matchstart = 0;
      Zenletia.Parsers.Coco.Token unusable = null;
      Zenletia.Parsers.Coco.Token _before = null;
      OraEvaluationEditionOption when = null;
      if (s.MλAlloc(ref c)) {
        matchstart = c.c.RootIndex;
        if (c.c.MoveNext() && this.ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._UNUSABLE, this, default(RObjectType)))) {
          unusable = c.c.Value;
          if (c.c.MoveNext() && this.ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._BEFORE, this, default(RObjectType)))) {
            _before = c.c.Value;
            c.c.Save();
            Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
            OraEvaluationEditionOption option = this.UnusableBeforeOption(in fragment);
            if (MatcherOps.MλIsFail<OraEvaluationEditionOption>(option)) {
              c.c.Rollback();
            }
            else {
              c.c.Sync();
              c.c.Commit();
              when = option;
              c.c.SyncParent();
              return CreateUnusableBefore(unusable, _before, when);
            }
          }
        }
      }
      c.c.Reset(matchstart);
      return null;
    }

    /// <summary>
    /// Same as EvaluationEditionOption without the NULL EDITION form: CURRENT EDITION first, then
    /// EDITION with a name. "UNUSABLE BEFORE NULL EDITION" is therefore rejected by UnusableBefore.
    /// </summary>
    protected virtual OraEvaluationEditionOption UnusableBeforeOption(in Fragment<Zenletia.Parsers.Coco.Token> s) {
      CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      int matchstart = 0;
      Zenletia.Parsers.Coco.Token currentTok = null;
      Zenletia.Parsers.Coco.Token editionTok = null;
      if (s.MλAlloc(ref c)) {
        matchstart = c.c.RootIndex;
        if (c.c.MoveNext() && this.ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CURRENT, this, default(RObjectType)))) {
          currentTok = c.c.Value;
          if (c.c.MoveNext() && this.ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._EDITION, this, default(RObjectType)))) {
            editionTok = c.c.Value;
            c.c.SyncParent();
            return CreateCurrentEdition(currentTok, editionTok);
          }
        }
      }
      c.c.Reset(matchstart);
      Zenletia.Parsers.Coco.Token namedTok = null;
      SqlName name = null;
      if (s.MλAlloc(ref c)) {
        matchstart = c.c.RootIndex;
        if (c.c.MoveNext() && this.ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._EDITION, this, default(RObjectType)))) {
          namedTok = c.c.Value;
          c.c.Save();
          Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
          SqlName parsedName = this.Name(in fragment);
          if (MatcherOps.MλIsFail<SqlName>(parsedName)) {
            c.c.Rollback();
          }
          else {
            c.c.Sync();
            c.c.Commit();
            name = parsedName;
            c.c.SyncParent();
            return CreateNamedEdition(namedTok, name);
          }
        }
      }
      c.c.Reset(matchstart);
      return null;
    }

    /// <summary>
    /// Matches UNUSABLE BEGINNING WITH followed by the full EvaluationEditionOption, so NULL
    /// EDITION is accepted here, unlike after UNUSABLE BEFORE. All four parts go into the node; a
    /// failed option resets and returns null.
    /// </summary>
    protected virtual OraUnusableBeginningWith UnusableBeginningWith(in Fragment<Zenletia.Parsers.Coco.Token> s) {
      CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      int matchstart = 0;
      Zenletia.Parsers.Coco.Token unusable = null;
      Zenletia.Parsers.Coco.Token beginning = null;
      Zenletia.Parsers.Coco.Token with = null;
      OraEvaluationEditionOption option = null;
      if (s.MλAlloc(ref c)) {
        matchstart = c.c.RootIndex;
        if (c.c.MoveNext() && this.ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._UNUSABLE, this, default(RObjectType)))) {
          unusable = c.c.Value;
          if (c.c.MoveNext() && this.ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._BEGINNING, this, default(RObjectType)))) {
            beginning = c.c.Value;
            if (c.c.MoveNext() && this.ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType)))) {
              with = c.c.Value;
              c.c.Save();
              Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
              OraEvaluationEditionOption parsedOption = this.EvaluationEditionOption(in fragment);
              if (MatcherOps.MλIsFail<OraEvaluationEditionOption>(parsedOption)) {
                c.c.Rollback();
              }
              else {
                c.c.Sync();
                c.c.Commit();
                option = parsedOption;
                c.c.SyncParent();
                return CreateUnusableBeginningWith(unusable, beginning, with, option);
              }
            }
          }
        }
      }
      c.c.Reset(matchstart);
      return null;
    }

    /// <summary>
    /// Tries LongRawType, StringType, UriType, base.Type and UserDefinedType in that order and
    /// returns the first success. The first three are tried before the base rule, so they win on
    /// input both accept. UserDefinedType runs only after the base rule has failed.
    /// </summary>
    protected override SqlDataType Type(in Fragment<Zenletia.Parsers.Coco.Token> s) {
      CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      int matchstart = 0;
      Fragment<Zenletia.Parsers.Coco.Token> fragment;
      if (s.MλAlloc(ref c)) {
        matchstart = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        OraLongRawType longRawType = this.LongRawType(in fragment);
        if (MatcherOps.MλIsFail<OraLongRawType>(longRawType)) {
          c.c.Rollback();
        }
        else {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return longRawType;
        }
      }
      c.c.Reset(matchstart);
      if (s.MλAlloc(ref c)) {
        matchstart = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        OraStringType stringType = this.StringType(in fragment);
        if (MatcherOps.MλIsFail<OraStringType>(stringType)) {
          c.c.Rollback();
        }
        else {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return stringType;
        }
      }
      c.c.Reset(matchstart);
      if (s.MλAlloc(ref c)) {
        matchstart = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        OraUriType uriType = this.UriType(in fragment);
        if (MatcherOps.MλIsFail<OraUriType>(uriType)) {
          c.c.Rollback();
        }
        else {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return uriType;
        }
      }
      c.c.Reset(matchstart);
      if (s.MλAlloc(ref c)) {
        matchstart = c.c.RootIndex;
        // The base form requires at least one token before delegating. base.Type is given the
        // caller's fragment s, not a sub-fragment, so it parses from the same start as every other
        // form.
        if (c.c.MoveNext()) {
          SqlDataType baseType = base.Type(in s);
          if (!MatcherOps.MλIsFail<SqlDataType>(baseType)) {
            // The base rule parsed the same fragment and recorded how far it got; the guard cursor
            // here only stepped over the first token, so it must not report its own position.
            return baseType;
          }
        }
      }
      // After a base failure this reset hands UserDefinedType the whole fragment.
      c.c.Reset(matchstart);
      if (s.MλAlloc(ref c)) {
        matchstart = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        SqlUserDefinedType userDefinedType = this.UserDefinedType(in fragment);
        if (MatcherOps.MλIsFail<SqlUserDefinedType>(userDefinedType)) {
          c.c.Rollback();
        }
        else {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return userDefinedType;
        }
      }
      c.c.Reset(matchstart);
      return null;
    }

    /// <summary>
    /// Matches an optional SYS. prefix followed by URITYPE, HTTPURITYPE, DBURITYPE or XDBURITYPE.
    /// It first tries with the prefix; if no keyword follows, it restores to the start, drops the
    /// prefix and reads again. PrefixSkipped makes that retry happen once. Example: "SYS .
    /// XDBURITYPE" parses the prefix, then misses URITYPE, HTTPURITYPE and DBURITYPE and matches
    /// XDBURITYPE, giving a node with both the prefix and the token.
    /// </summary>
    protected virtual OraUriType UriType(in Fragment<Zenletia.Parsers.Coco.Token> s) {
      const uint HttpTried = 1u;
      const uint DbTried = 2u;
      const uint XdbTried = 4u;
      const uint PrefixSkipped = 8u;
      CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      uint flags = 0u;
      int matchstart = 0;
      OraSysPrefix prefix = null;
      Zenletia.Parsers.Coco.Token value = null;
      OraSysPrefix savedPrefix = prefix;
      bool readToken = false;
      bool tryAlternatives = false;
      if (s.MλAlloc(ref c)) {
        matchstart = c.c.RootIndex;
        c.c.Save();
        // The saved prefix and the cleared PrefixSkipped bit let the retry path restore the state
        // from before the prefix attempt.
        flags &= ~PrefixSkipped;
        savedPrefix = prefix;
        c.c.Save();
        Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
        OraSysPrefix parsedPrefix = this.SysPrefix(in fragment);
        if (MatcherOps.MλIsFail<OraSysPrefix>(parsedPrefix)) {
          c.c.Rollback();
        }
        else {
          c.c.Sync();
          c.c.Commit();
          prefix = parsedPrefix;
          readToken = true;
        }
      }
      else {
        c.c.Restore();
        tryAlternatives = true;
      }
      while (true) {
        bool matched = false;
        // A token is read only here. The three tried bits are cleared on each read so every
        // keyword is tested against this new token, with URITYPE tested first.
        if (readToken && c.c.MoveNext()) {
          c.c.Save();
          flags &= ~XdbTried;
          flags &= ~DbTried;
          flags &= ~HttpTried;
          matched = this.ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._URITYPE, this, default(RObjectType)));
          tryAlternatives = !matched;
        }
        // These tests look at the same token the URITYPE test read, with no MoveNext. Each bit
        // keeps a keyword from being tested twice for one read.
        if (tryAlternatives) {
          if ((flags & HttpTried) == 0u) {
            flags |= HttpTried;
            matched = this.ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._HTTPURITYPE, this, default(RObjectType)));
          }
          if (!matched && (flags & DbTried) == 0u) {
            flags |= DbTried;
            matched = this.ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._DBURITYPE, this, default(RObjectType)));
          }
          if (!matched && (flags & XdbTried) == 0u) {
            flags |= XdbTried;
            matched = this.ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._XDBURITYPE, this, default(RObjectType)));
          }
          if (!matched) {
            c.c.Rollback();
          }
        }
        if (matched) {
          value = c.c.Value;
          c.c.SyncParent();
          return CreateUriType(prefix, value);
        }
        // Retry without the prefix. For "DBURITYPE" alone, SysPrefix fails, this path restores,
        // reads DBURITYPE, misses URITYPE and HTTPURITYPE, and matches DBURITYPE with a null
        // prefix. For "SYS . FOO" the retry reads SYS as the keyword, fails, and the rule returns
        // null.
        if ((flags & PrefixSkipped) == 0u) {
          flags |= PrefixSkipped;
          c.c.Restore();
          prefix = savedPrefix;
          readToken = true;
          tryAlternatives = false;
        }
        else {
          c.c.Rollback();
          c.c.Reset(matchstart);
          return null;
        }
      }
    }

    /// <summary>
    /// Matches SYS followed by a dot and keeps both tokens in the node. Without the dot it resets
    /// and returns null, so UriType falls back to its path without a prefix.
    /// </summary>
    protected virtual OraSysPrefix SysPrefix(in Fragment<Zenletia.Parsers.Coco.Token> s) {
      CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      int matchstart = 0;
      Zenletia.Parsers.Coco.Token sys = null;
      Zenletia.Parsers.Coco.Token dot = null;
      if (s.MλAlloc(ref c)) {
        matchstart = c.c.RootIndex;
        if (c.c.MoveNext() && this.ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._SYS, this, default(RObjectType)))) {
          sys = c.c.Value;
          if (c.c.MoveNext() && this.ReportMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DOT, this, default(RObjectType)))) {
            dot = c.c.Value;
            c.c.SyncParent();
            return CreateSysPrefix(sys, dot);
          }
        }
      }
      c.c.Reset(matchstart);
      return null;
    }
  }
}
