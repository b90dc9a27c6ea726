/*
 * Parses table option clauses of a SQL dialect from a token fragment into AST option nodes: block
 * compression mode, algorithm and level, a map with optional colocation, a data block size unit, a
 * journal modifier and a merge block ratio modifier. Each method allocates a cursor over its input
 * fragment, keeps the root index, steps through the tokens checking expected keywords, and reports
 * each token it tests to MλMatched or MλFailed. When a required token is missing, most paths reset
 * the cursor to root and return null so the caller can try another rule. Nested rules (Expression,
 * Name, MapColocation) run on a fragment created at the cursor after Save; Sync and Commit follow
 * success, Rollback follows failure.
 */
using System.Collections.Immutable;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser {
  public partial class TdParser: Miberia.AnsiSql.Parser.SqlParser {

    /// <summary>
    /// Matches BLOCKCOMPRESSION, then '=', then one mode keyword, and builds the option from those
    /// three tokens. The mode alternatives are tested in the order AUTOTEMP, DEFAULT, MANUAL,
    /// NEVER, ALWAYS, and the first match wins.
    /// </summary>
    private TdBlockCompressionOption BlockCompression(in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
      int root = 0;
      Token keyword = null; Token assign = null; Token mode;
      bool found = false;
      if ( s.MλAlloc(ref cursor) ) {
        root = cursor.RootIndex;
        if ( !cursor.MoveNext() ) { cursor.Reset(root); return null; }
        if ( cursor.Value is not null && cursor.Value.MλMatch(Tokens._BLOCKCOMPRESSION, this, default(RObjectType)) ) { this.MλMatched(cursor.Value); } else { this.MλFailed(cursor.Value); cursor.Reset(root); return null; }
        keyword = cursor.Value;
        if ( !cursor.MoveNext() ) { cursor.Reset(root); return null; }
        if ( cursor.Value is not null && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)) ) { this.MλMatched(cursor.Value); } else { this.MλFailed(cursor.Value); cursor.Reset(root); return null; }
        assign = cursor.Value;
        if ( !cursor.MoveNext() ) { cursor.Reset(root); return null; }
        // Marks the position of the mode token so that the Rollback below can undo it if no mode
        // keyword matches.
        cursor.Save();
        found = cursor.Value is not null && cursor.Value.MλMatch(Tokens._AUTOTEMP, this, default(RObjectType));
        if ( !found ) { this.MλFailed(cursor.Value); }
      }
      else { cursor.Restore(); }
      // Each alternative runs only if the earlier ones failed, and every test reads the same
      // cursor.Value without moving. For "BLOCKCOMPRESSION = NEVER", AUTOTEMP, DEFAULT and MANUAL
      // fail and go to MλFailed, NEVER matches, and ALWAYS is skipped.
      if ( !found ) {
        found = cursor.Value is not null && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType));
        if ( !found ) { this.MλFailed(cursor.Value); }
      }
      if ( !found ) {
        found = cursor.Value is not null && cursor.Value.MλMatch(Tokens._MANUAL, this, default(RObjectType));
        if ( !found ) { this.MλFailed(cursor.Value); }
      }
      if ( !found ) {
        found = cursor.Value is not null && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NEVER, this, default(RObjectType));
        if ( !found ) { this.MλFailed(cursor.Value); }
      }
      if ( !found ) {
        found = cursor.Value is not null && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALWAYS, this, default(RObjectType));
        if ( !found ) { this.MλFailed(cursor.Value); }
      }
      // No mode keyword matched, so the saved point is rolled back and the cursor returns to root
      // before null is returned.
      if ( !found ) {
        cursor.Rollback();
        cursor.Reset(root);
        return null;
      }
      // The mode token is reported as matched only here, once the chain of alternatives has picked
      // it.
      this.MλMatched(cursor.Value);
      mode = cursor.Value;
      cursor.SyncParent();
      return CreateBlockCompressionOption(keyword, assign, mode);
    }

    /// <summary>
    /// Matches BLOCKCOMPRESSIONALGORITHM '=' and then any expression parsed by Expression. The
    /// value is not checked against a list of algorithm names here.
    /// </summary>
    private TdBlockCompressionAlgorithmOption BlockCompressionAlgorithm(in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
      int root = 0;
      Fragment<Token> fragment; Token keyword; Token assign;
      SqlExpr value;
      if ( !s.MλAlloc(ref cursor) ) { cursor.Reset(root); return null; }
      root = cursor.RootIndex;
      if ( !cursor.MoveNext() ) { cursor.Reset(root); return null; }
      if ( cursor.Value is not null && cursor.Value.MλMatch(Tokens._BLOCKCOMPRESSIONALGORITHM, this, default(RObjectType)) ) { this.MλMatched(cursor.Value); } else { this.MλFailed(cursor.Value); cursor.Reset(root); return null; }
      keyword = cursor.Value;
      if ( !cursor.MoveNext() ) { cursor.Reset(root); return null; }
      if ( cursor.Value is not null && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)) ) { this.MλMatched(cursor.Value); } else { this.MλFailed(cursor.Value); cursor.Reset(root); return null; }
      assign = cursor.Value;
      // Save comes before the sub-parse so that a failing Expression can be rolled back. On
      // success, Sync moves this cursor to where the sub-fragment stopped, and Commit drops the
      // saved point.
      cursor.Save();
      fragment = cursor.CreateFragment();
      value = this.Expression(ref fragment);
      if ( MatcherOps.MλIsFail(value) ) { cursor.Rollback(); cursor.Reset(root); return null; }
      cursor.Sync();
      cursor.Commit();
      cursor.SyncParent();
      return CreateBlockCompressionAlgorithm(keyword, assign, value);
    }

    /// <summary>
    /// Same shape as BlockCompressionAlgorithm with the BLOCKCOMPRESSIONLEVEL keyword and its own
    /// factory. The level is any expression, and no range check happens here.
    /// </summary>
    private TdBlockCompressionLevelOption BlockCompressionLevel(in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
      int root = 0;
      Fragment<Token> fragment; Token keyword; Token assign;
      SqlExpr value;
      if ( !s.MλAlloc(ref cursor) ) { cursor.Reset(root); return null; }
      root = cursor.RootIndex;
      if ( !cursor.MoveNext() ) { cursor.Reset(root); return null; }
      if ( cursor.Value is not null && cursor.Value.MλMatch(Tokens._BLOCKCOMPRESSIONLEVEL, this, default(RObjectType)) ) { this.MλMatched(cursor.Value); } else { this.MλFailed(cursor.Value); cursor.Reset(root); return null; }
      keyword = cursor.Value;
      if ( !cursor.MoveNext() ) { cursor.Reset(root); return null; }
      if ( cursor.Value is not null && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)) ) { this.MλMatched(cursor.Value); } else { this.MλFailed(cursor.Value); cursor.Reset(root); return null; }
      assign = cursor.Value;
      cursor.Save();
      fragment = cursor.CreateFragment();
      value = this.Expression(ref fragment);
      if ( MatcherOps.MλIsFail(value) ) { cursor.Rollback(); cursor.Reset(root); return null; }
      cursor.Sync();
      cursor.Commit();
      cursor.SyncParent();
      return CreateBlockCompressionLevel(keyword, assign, value);
    }

    /// <summary>
    /// Matches MAP '=' and a name, then optionally a colocation clause. If the colocation clause
    /// does not parse, the option still succeeds with a null colocation.
    /// </summary>
    private TdMapOption MapOption(in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
      int root = 0;
      Fragment<Token> fragment; Token keyword = null; Token assign = null;
      SqlName name = null;
      TdMapColocation colocation = null; TdMapColocation found;
      if ( s.MλAlloc(ref cursor) ) {
        root = cursor.RootIndex;
        if ( !cursor.MoveNext() ) { cursor.Reset(root); return null; }
        if ( cursor.Value is not null && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._MAP, this, default(RObjectType)) ) { this.MλMatched(cursor.Value); } else { this.MλFailed(cursor.Value); cursor.Reset(root); return null; }
        keyword = cursor.Value;
        if ( !cursor.MoveNext() ) { cursor.Reset(root); return null; }
        if ( cursor.Value is not null && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)) ) { this.MλMatched(cursor.Value); } else { this.MλFailed(cursor.Value); cursor.Reset(root); return null; }
        assign = cursor.Value;
        cursor.Save();
        fragment = cursor.CreateFragment();
        name = this.Name(ref fragment);
        // The name is required, so a failed Name parse rolls back and resets to root instead of
        // producing a partial option.
        if ( MatcherOps.MλIsFail(name) ) { cursor.Rollback(); cursor.Reset(root); return null; }
        cursor.Sync();
        cursor.Commit();
        // The optional colocation is tried after two Save calls. If MapColocation fails, Rollback
        // and Restore return the cursor to just after the name, and colocation stays null.
        cursor.Save();
        cursor.Save();
        fragment = cursor.CreateFragment();
        found = this.MapColocation(in fragment);
        if ( MatcherOps.MλIsFail(found) ) { cursor.Rollback(); cursor.Restore(); }
        else { cursor.Sync(); cursor.Commit(); colocation = found; }
      }
      else { cursor.Restore(); }
      cursor.SyncParent();
      // The factory receives null for colocation when the clause is absent.
      return CreateMapOption(keyword, assign, name, colocation);
    }

    /// <summary>
    /// Matches COLOCATE USING and then a name, with an optional '=' between USING and the name. It
    /// first tries the form with '=' and then retries without it.
    /// </summary>
    private TdMapColocation MapColocation(in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
      int root = 0;
      Fragment<Token> fragment; Token keyword = null; Token usingToken = null; Token assign = null;
      SqlName name;
      bool tryName; bool canRetry;
      if ( s.MλAlloc(ref cursor) ) {
        root = cursor.RootIndex;
        if ( !cursor.MoveNext() ) { cursor.Reset(root); return null; }
        if ( cursor.Value is not null && cursor.Value.MλMatch(Tokens._COLOCATE, this, default(RObjectType)) ) { this.MλMatched(cursor.Value); } else { this.MλFailed(cursor.Value); cursor.Reset(root); return null; }
        keyword = cursor.Value;
        if ( !cursor.MoveNext() ) { cursor.Reset(root); return null; }
        if ( cursor.Value is not null && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._USING, this, default(RObjectType)) ) { this.MλMatched(cursor.Value); } else { this.MλFailed(cursor.Value); cursor.Reset(root); return null; }
        usingToken = cursor.Value;
        // Saves the position right after USING so that a retry can Restore to it and parse the
        // name from there.
        cursor.Save();
        // When no token follows USING, there is nothing to retry, so one name attempt runs with
        // canRetry false.
        if ( !cursor.MoveNext() ) { canRetry = false; tryName = true; }
        else {
          canRetry = true;
          // A token other than '=' sets tryName false, so the first loop pass skips straight to
          // the retry without '='.
          if ( cursor.Value is not null && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)) ) { this.MλMatched(cursor.Value); assign = cursor.Value; tryName = true; }
          else { this.MλFailed(cursor.Value); tryName = false; }
        }
      }
      else { canRetry = true; tryName = false; }
      // Runs at most two passes. For "COLOCATE USING = g1", the first pass parses g1 and returns
      // with assign set. For "COLOCATE USING g1", the first pass is skipped and the second pass
      // restores and parses g1 with assign null. If '=' matched but no name follows, the second
      // pass starts the name at the '=' token itself.
      while ( true ) {
        if ( tryName ) {
          cursor.Save();
          fragment = cursor.CreateFragment();
          name = this.Name(ref fragment);
          if ( !MatcherOps.MλIsFail(name) ) {
            cursor.Sync();
            cursor.Commit();
            cursor.SyncParent();
            return CreateMapColocation(keyword, usingToken, assign, name);
          }
          cursor.Rollback();
        }
        // canRetry is set false before the second pass, which ends the loop after that pass fails.
        if ( !canRetry ) { break; }
        cursor.Restore();
        canRetry = false;
        // Clears the '=' token so that a name found on the retry is not paired with an equals sign
        // that was undone.
        assign = null;
        tryName = true;
      }
      // Both attempts failed, so the cursor returns to root and null is returned.
      cursor.Rollback();
      cursor.Reset(root);
      return null;
    }

    /// <summary>
    /// Matches one unit keyword out of three, each in its own alternative that allocates the cursor
    /// again from s. The matched token goes into the factory argument slot for its unit (BYTES
    /// first, KBYTES second, KILOBYTES third), and the other two slots are null.
    /// </summary>
    private TdDataBlockSizeMeasure DataBlockSizeMeasure(in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
      int root = 0;
      Token unit;
      if ( s.MλAlloc(ref cursor) ) {
        root = cursor.RootIndex;
        if ( cursor.MoveNext() ) {
          if ( cursor.Value is not null && cursor.Value.MλMatch(Tokens._BYTES, this, default(RObjectType)) ) {
            this.MλMatched(cursor.Value);
            unit = cursor.Value;
            cursor.SyncParent();
            return CreateDataBlockSizeMeasure(unit, null, null);
          }
          this.MλFailed(cursor.Value);
        }
      }
      // Resetting to root before the next alternative makes it test the same first token again.
      cursor.Reset(root);
      if ( s.MλAlloc(ref cursor) ) {
        root = cursor.RootIndex;
        if ( cursor.MoveNext() ) {
          if ( cursor.Value is not null && cursor.Value.MλMatch(Tokens._KBYTES, this, default(RObjectType)) ) {
            this.MλMatched(cursor.Value);
            unit = cursor.Value;
            cursor.SyncParent();
            return CreateDataBlockSizeMeasure(null, unit, null);
          }
          this.MλFailed(cursor.Value);
        }
      }
      cursor.Reset(root);
      if ( s.MλAlloc(ref cursor) ) {
        root = cursor.RootIndex;
        if ( cursor.MoveNext() ) {
          if ( cursor.Value is not null && cursor.Value.MλMatch(Tokens._KILOBYTES, this, default(RObjectType)) ) {
            this.MλMatched(cursor.Value);
            unit = cursor.Value;
            cursor.SyncParent();
            return CreateDataBlockSizeMeasure(null, null, unit);
          }
          this.MλFailed(cursor.Value);
        }
      }
      // None of the three units matched, so null is returned with the cursor at root.
      cursor.Reset(root);
      return null;
    }

    /// <summary>
    /// Matches a single NO or DUAL token and builds a different node for each through its own
    /// factory.
    /// </summary>
    private TdTableJournalModifierOption JournalModifier(in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
      int root = 0;
      Token modifier;
      if ( s.MλAlloc(ref cursor) ) {
        root = cursor.RootIndex;
        if ( cursor.MoveNext() ) {
          if ( cursor.Value is not null && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NO, this, default(RObjectType)) ) {
            this.MλMatched(cursor.Value);
            modifier = cursor.Value;
            cursor.SyncParent();
            return CreateJournalNo(modifier);
          }
          this.MλFailed(cursor.Value);
        }
      }
      cursor.Reset(root);
      if ( s.MλAlloc(ref cursor) ) {
        root = cursor.RootIndex;
        if ( cursor.MoveNext() ) {
          if ( cursor.Value is not null && cursor.Value.MλMatch(Tokens._DUAL, this, default(RObjectType)) ) {
            this.MλMatched(cursor.Value);
            modifier = cursor.Value;
            cursor.SyncParent();
            return CreateJournalDual(modifier);
          }
          this.MλFailed(cursor.Value);
        }
      }
      // Neither modifier matched, so null is returned with the cursor at root.
      cursor.Reset(root);
      return null;
    }

    /// <summary>
    /// Matches a single NO or DEFAULT token, in that order, and builds the merge block ratio
    /// modifier through the factory for that keyword.
    /// </summary>
    private TdTableOptionMergeBlockRatioModifier TableOptionModifier(in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
      int root = 0;
      Token modifier;
      if ( s.MλAlloc(ref cursor) ) {
        root = cursor.RootIndex;
        if ( cursor.MoveNext() ) {
          if ( cursor.Value is not null && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NO, this, default(RObjectType)) ) {
            this.MλMatched(cursor.Value);
            modifier = cursor.Value;
            cursor.SyncParent();
            return CreateNoTableOptionModifier(modifier);
          }
          this.MλFailed(cursor.Value);
        }
      }
      cursor.Reset(root);
      if ( s.MλAlloc(ref cursor) ) {
        root = cursor.RootIndex;
        if ( cursor.MoveNext() ) {
          if ( cursor.Value is not null && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType)) ) {
            this.MλMatched(cursor.Value);
            modifier = cursor.Value;
            cursor.SyncParent();
            return CreateDefaultTableOptionModifier(modifier);
          }
          this.MλFailed(cursor.Value);
        }
      }
      // Neither NO nor DEFAULT matched, so null is returned and the caller can try another option.
      cursor.Reset(root);
      return null;
    }
  } // class TdParser
}
