/*
 * Recursive-descent rules for pieces of T-SQL ALTER DATABASE options and the NEXT VALUE FOR
 * expression; each one matches a fixed token sequence from a fragment and builds an AST node
 * through a Create… factory. Each rule allocates a cursor from the incoming fragment with MλAlloc,
 * records its RootIndex, and walks tokens with MoveNext, reporting every checked token to
 * MλMatched or MλFailed. Sub-rules run on a fragment taken from the cursor after Save, with
 * Rollback on failure and Sync then Commit on success, and SyncParent comes before every
 * successful return. Once the cursor is allocated, a failed required step calls Reset with the
 * recorded index and returns null. AlterDatabaseOptions chooses among alternatives, while
 * NextValueForExpr, AcceleratedRecovery and AutoCreateStatistics end with an optional clause that
 * stays null when it doesn't match.
 */
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
using Zenletia.Matchine.Runtime.Matcher;
using CocoToken = Zenletia.Parsers.Coco.Token;
namespace Miberia.Transact.Parser
{
  public partial class TSqlParser: SqlParser
  {
    /// <summary>
    /// Ordered choice over four alternatives: ModifyDatabaseName, AlterDatabaseCollate,
    /// FileGroupOptions and SetOptionWithTermination. The first one that succeeds is returned, so
    /// if two of them could match the same tokens, the earlier one always wins; reordering the
    /// blocks changes which node type comes back.
    /// </summary>
    protected virtual ITSqlAlterDatabaseOptions AlterDatabaseOptions(in Fragment<CocoToken> s)
    {
      // The cursor is re-allocated from the same fragment before each alternative, so each attempt
      // starts from the fragment's position rather than from where the previous attempt stopped.
      CursorForFragment<CocoToken> c = default;
      int e = 0;
      Fragment<CocoToken> f;
      if(s.MλAlloc(ref c)) {
        e = c.c.RootIndex;
        c.c.Save();
        f = c.c.CreateFragment();
        var modifyName = ModifyDatabaseName(in f);
        // A failed sub-parse is rolled back so that the tokens it consumed aren't kept before the
        // next alternative is tried.
        if(MatcherOps.MλIsFail<TSqlModifyDatabaseName>(modifyName)) {
          c.c.Rollback();
        }
        else {
          // Sync, Commit and SyncParent in this order publish the consumed tokens to the cursor
          // and then to the parent fragment before the node is returned.
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return modifyName;
        }
      }
      // Rewinds to the root index recorded for the last allocation; if MλAlloc returned false, e
      // still holds its previous value, which is 0 for the first alternative.
      c.c.Reset(e);
      if(s.MλAlloc(ref c)) {
        e = c.c.RootIndex;
        c.c.Save();
        f = c.c.CreateFragment();
        var collate = AlterDatabaseCollate(in f);
        if(MatcherOps.MλIsFail<TSqlAlterDatabaseCollateName>(collate)) {
          c.c.Rollback();
        }
        else {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return collate;
        }
      }
      c.c.Reset(e);
      if(s.MλAlloc(ref c)) {
        e = c.c.RootIndex;
        c.c.Save();
        f = c.c.CreateFragment();
        var fileGroupOptions = FileGroupOptions(in f);
        if(MatcherOps.MλIsFail<ITSqlFileGroupOptions>(fileGroupOptions)) {
          c.c.Rollback();
        }
        else {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return fileGroupOptions;
        }
      }
      c.c.Reset(e);
      if(s.MλAlloc(ref c)) {
        e = c.c.RootIndex;
        c.c.Save();
        f = c.c.CreateFragment();
        var setOption = SetOptionWithTermination(in f);
        if(MatcherOps.MλIsFail<TSqlSetOptionSpecWithTermination>(setOption)) {
          c.c.Rollback();
        }
        else {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return setOption;
        }
      }
      c.c.Reset(e);
      // Reached only when all four alternatives fail; callers must treat null as no match.
      return null;
    }
    /// <summary>
    /// Matches OVER ( … ) where the only content accepted between the parentheses is what OrderBy
    /// parses. All four parts are required, and the OVER, left-parenthesis and right-parenthesis
    /// tokens are kept so that CreateOverClause can record them.
    /// </summary>
    protected virtual TSqlOverClause OverClause(in Fragment<CocoToken> s)
    {
      CursorForFragment<CocoToken> c = default;
      int e = 0;
      CocoToken b1 = null, b2 = null;
      if(s.MλAlloc(ref c)) {
        e = c.c.RootIndex;
        if(c.c.MoveNext()) {
          if(c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._OVER, this, default)) {
            MλFailed(c.c.Value);
          }
          else {
            MλMatched(c.c.Value);
            b1 = c.c.Value;
            if(c.c.MoveNext()) {
              if(c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default)) {
                MλFailed(c.c.Value);
              }
              else {
                MλMatched(c.c.Value);
                b2 = c.c.Value;
                c.c.Save();
                Fragment<CocoToken> a = c.c.CreateFragment();
                // OrderBy takes the fragment by ref, unlike the in-parameter rules here, so it may
                // replace the fragment value it was given.
                var orderBy = OrderBy(ref a);
                if(MatcherOps.MλIsFail<SqlOrderBy>(orderBy)) {
                  c.c.Rollback();
                }
                else {
                  c.c.Sync();
                  c.c.Commit();
                  // The closing parenthesis is read from the outer cursor after the ORDER BY
                  // tokens were committed, so it must immediately follow them.
                  if(c.c.MoveNext()) {
                    if(c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default)) {
                      MλFailed(c.c.Value);
                    }
                    else {
                      MλMatched(c.c.Value);
                      CocoToken b3 = c.c.Value;
                      c.c.SyncParent();
                      return CreateOverClause(b1, b2, orderBy, b3);
                    }
                  }
                }
              }
            }
          }
        }
      }
      // Every failed step in the nested checks falls through to here, which rewinds to the start
      // so that the caller sees no tokens consumed.
      c.c.Reset(e);
      return null;
    }
    /// <summary>
    /// Parses NEXT VALUE FOR name with an optional OVER clause, for example NEXT VALUE FOR seq OVER
    /// (ORDER BY id). The three keywords and the name are required; a missing token or a mismatch
    /// rewinds and returns null.
    /// </summary>
    protected override SqlExpr NextValueForExpr(in Fragment<CocoToken> s)
    {
      CursorForFragment<CocoToken> c = default;
      int e = 0;
      CocoToken b1 = null, b2 = null, b3 = null;
      SqlName sequenceName = null;
      TSqlOverClause over = null;
      if(s.MλAlloc(ref c)) {
        e = c.c.RootIndex;
        // MoveNext returning false means the fragment ran out of tokens; this is handled like a
        // mismatch, except that nothing is reported to MλFailed.
        if(!c.c.MoveNext()) {
          c.c.Reset(e);
          return null;
        }
        if(c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NEXT, this, default)) {
          MλFailed(c.c.Value);
          c.c.Reset(e);
          return null;
        }
        MλMatched(c.c.Value);
        b1 = c.c.Value;
        if(!c.c.MoveNext()) {
          c.c.Reset(e);
          return null;
        }
        if(c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._VALUE, this, default)) {
          MλFailed(c.c.Value);
          c.c.Reset(e);
          return null;
        }
        MλMatched(c.c.Value);
        b2 = c.c.Value;
        if(!c.c.MoveNext()) {
          c.c.Reset(e);
          return null;
        }
        if(c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FOR, this, default)) {
          MλFailed(c.c.Value);
          c.c.Reset(e);
          return null;
        }
        MλMatched(c.c.Value);
        b3 = c.c.Value;
        // The sequence name is parsed as a sub-rule; if it fails, the Save is undone by Rollback
        // and the cursor is rewound to the start, so NEXT VALUE FOR without a name yields null.
        c.c.Save();
        Fragment<CocoToken> a = c.c.CreateFragment();
        var name = Name(ref a);
        if(MatcherOps.MλIsFail<SqlName>(name)) {
          c.c.Rollback();
          c.c.Reset(e);
          return null;
        }
        c.c.Sync();
        c.c.Commit();
        sequenceName = name;
        // There are two Save calls: the inner one is paired with the Commit or the Rollback of the
        // OVER attempt, and the outer one with the Restore used when OVER is absent.
        c.c.Save();
        c.c.Save();
        a = c.c.CreateFragment();
        var overClause = OverClause(in a);
        // When OVER matches, its tokens are committed and the node is built with the clause set.
        if(!MatcherOps.MλIsFail<TSqlOverClause>(overClause)) {
          c.c.Sync();
          c.c.Commit();
          over = overClause;
          c.c.SyncParent();
          return CreateNextValueForExpr(b1, b2, b3, sequenceName, over);
        }
        c.c.Rollback();
      }
      // The OVER clause didn't match, so the expression ends after the name and is built with over
      // left null.
      c.c.Restore();
      c.c.SyncParent();
      return CreateNextValueForExpr(b1, b2, b3, sequenceName, over);
    }
    /// <summary>
    /// Parses ACCELERATED_DATABASE_RECOVERY = followed by an on/off keyword, with an optional
    /// persistent-version clause, for example ACCELERATED_DATABASE_RECOVERY = ON
    /// (PERSISTENT_VERSION_STORE_FILEGROUP = fg). The keyword, the equals sign and the on/off value
    /// are required.
    /// </summary>
    protected virtual TSqlAcceleratedRecovery AcceleratedRecovery(in Fragment<CocoToken> s)
    {
      CursorForFragment<CocoToken> c = default;
      int e = 0;
      CocoToken b1 = null, b2 = null;
      SqlOnOffKeyword onOff = null;
      TSqlPersistentVersion persistentVersion = null;
      if(s.MλAlloc(ref c)) {
        e = c.c.RootIndex;
        if(!c.c.MoveNext()) {
          c.c.Reset(e);
          return null;
        }
        if(c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._ACCELERATED_DATABASE_RECOVERY, this, default)) {
          MλFailed(c.c.Value);
          c.c.Reset(e);
          return null;
        }
        MλMatched(c.c.Value);
        b1 = c.c.Value;
        if(!c.c.MoveNext()) {
          c.c.Reset(e);
          return null;
        }
        if(c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default)) {
          MλFailed(c.c.Value);
          c.c.Reset(e);
          return null;
        }
        MλMatched(c.c.Value);
        b2 = c.c.Value;
        // The on/off value comes from OnOffKeyword; if it fails, the option as a whole fails and
        // returns null.
        c.c.Save();
        Fragment<CocoToken> f = c.c.CreateFragment();
        var keyword = OnOffKeyword(ref f);
        if(MatcherOps.MλIsFail<SqlOnOffKeyword>(keyword)) {
          c.c.Rollback();
          c.c.Reset(e);
          return null;
        }
        c.c.Sync();
        c.c.Commit();
        onOff = keyword;
        // The trailing clause is optional and uses the same double-Save pattern as
        // NextValueForExpr; a failed attempt is rolled back and the node is built with
        // persistentVersion null.
        c.c.Save();
        c.c.Save();
        f = c.c.CreateFragment();
        var version = PersistentVersion(in f);
        if(!MatcherOps.MλIsFail<TSqlPersistentVersion>(version)) {
          c.c.Sync();
          c.c.Commit();
          persistentVersion = version;
          c.c.SyncParent();
          return CreateAcceleratedRecovery(b1, b2, onOff, persistentVersion);
        }
        c.c.Rollback();
      }
      c.c.Restore();
      c.c.SyncParent();
      return CreateAcceleratedRecovery(b1, b2, onOff, persistentVersion);
    }
    /// <summary>
    /// Matches ( PERSISTENT_VERSION_STORE_FILEGROUP = name ) with all five parts required, and
    /// keeps both parentheses, the keyword and the equals token for CreatePersistentVersion.
    /// </summary>
    protected virtual TSqlPersistentVersion PersistentVersion(in Fragment<CocoToken> s)
    {
      CursorForFragment<CocoToken> c = default;
      int e = 0;
      CocoToken b1 = null, b2 = null, b3 = null;
      if(s.MλAlloc(ref c)) {
        e = c.c.RootIndex;
        if(c.c.MoveNext()) {
          if(c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default)) {
            MλFailed(c.c.Value);
          }
          else {
            MλMatched(c.c.Value);
            b1 = c.c.Value;
            if(c.c.MoveNext()) {
              if(c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._PERSISTENT_VERSION_STORE_FILEGROUP, this, default)) {
                MλFailed(c.c.Value);
              }
              else {
                MλMatched(c.c.Value);
                b2 = c.c.Value;
                if(c.c.MoveNext()) {
                  if(c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default)) {
                    MλFailed(c.c.Value);
                  }
                  else {
                    MλMatched(c.c.Value);
                    b3 = c.c.Value;
                    c.c.Save();
                    Fragment<CocoToken> a = c.c.CreateFragment();
                    // The filegroup is parsed by the general Name rule, so any form Name accepts
                    // is allowed here.
                    var name = Name(ref a);
                    if(MatcherOps.MλIsFail<SqlName>(name)) {
                      c.c.Rollback();
                    }
                    else {
                      c.c.Sync();
                      c.c.Commit();
                      if(c.c.MoveNext()) {
                        if(c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default)) {
                          MλFailed(c.c.Value);
                        }
                        else {
                          MλMatched(c.c.Value);
                          CocoToken b4 = c.c.Value;
                          c.c.SyncParent();
                          return CreatePersistentVersion(b1, b2, b3, name, b4);
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
      // Any failure in the chain rewinds to the recorded start and returns null, which
      // AcceleratedRecovery treats as the clause being absent.
      c.c.Reset(e);
      return null;
    }
    /// <summary>
    /// Parses AUTO_CREATE_STATISTICS followed directly by an on/off keyword, since no equals token
    /// is consumed between them in this rule, and then an optional ( INCREMENTAL = on/off ) part.
    /// Example: AUTO_CREATE_STATISTICS ON (INCREMENTAL = OFF) gives both on/off values, while
    /// AUTO_CREATE_STATISTICS OFF leaves incremental null.
    /// </summary>
    protected virtual TSqlAutoCreateStatistics AutoCreateStatistics(in Fragment<CocoToken> s)
    {
      CursorForFragment<CocoToken> c = default;
      int e = 0;
      CocoToken b1 = null;
      SqlOnOffKeyword onOff = null;
      TSqlIncrementalOnOff incremental = null;
      if(s.MλAlloc(ref c)) {
        e = c.c.RootIndex;
        if(!c.c.MoveNext()) {
          c.c.Reset(e);
          return null;
        }
        if(c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._AUTO_CREATE_STATISTICS, this, default)) {
          MλFailed(c.c.Value);
          c.c.Reset(e);
          return null;
        }
        MλMatched(c.c.Value);
        b1 = c.c.Value;
        // The leading on/off value is required; without it the whole option fails and the cursor
        // is rewound.
        c.c.Save();
        Fragment<CocoToken> f = c.c.CreateFragment();
        var keyword = OnOffKeyword(ref f);
        if(MatcherOps.MλIsFail<SqlOnOffKeyword>(keyword)) {
          c.c.Rollback();
          c.c.Reset(e);
          return null;
        }
        c.c.Sync();
        c.c.Commit();
        onOff = keyword;
        // The incremental part is optional; on failure its Save is rolled back and Restore returns
        // to the position after the on/off keyword.
        c.c.Save();
        c.c.Save();
        f = c.c.CreateFragment();
        var incrementalOnOff = IncrementalOnOff(in f);
        if(!MatcherOps.MλIsFail<TSqlIncrementalOnOff>(incrementalOnOff)) {
          c.c.Sync();
          c.c.Commit();
          incremental = incrementalOnOff;
          c.c.SyncParent();
          return CreateAutoCreateStatistics(b1, onOff, incremental);
        }
        c.c.Rollback();
      }
      c.c.Restore();
      c.c.SyncParent();
      return CreateAutoCreateStatistics(b1, onOff, incremental);
    }
    /// <summary>
    /// Matches ( INCREMENTAL = on/off ) with every token required, passing the two parentheses, the
    /// keyword and the equals token to CreateIncrementalOnOff together with the parsed keyword.
    /// </summary>
    protected virtual TSqlIncrementalOnOff IncrementalOnOff(in Fragment<CocoToken> s)
    {
      CursorForFragment<CocoToken> c = default;
      int e = 0;
      CocoToken b1 = null, b2 = null, b3 = null;
      if(s.MλAlloc(ref c)) {
        e = c.c.RootIndex;
        if(c.c.MoveNext()) {
          if(c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default)) {
            MλFailed(c.c.Value);
          }
          else {
            MλMatched(c.c.Value);
            b1 = c.c.Value;
            if(c.c.MoveNext()) {
              if(c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._INCREMENTAL, this, default)) {
                MλFailed(c.c.Value);
              }
              else {
                MλMatched(c.c.Value);
                b2 = c.c.Value;
                if(c.c.MoveNext()) {
                  if(c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default)) {
                    MλFailed(c.c.Value);
                  }
                  else {
                    MλMatched(c.c.Value);
                    b3 = c.c.Value;
                    c.c.Save();
                    Fragment<CocoToken> a = c.c.CreateFragment();
                    var keyword = OnOffKeyword(ref a);
                    if(MatcherOps.MλIsFail<SqlOnOffKeyword>(keyword)) {
                      c.c.Rollback();
                    }
                    else {
                      c.c.Sync();
                      c.c.Commit();
                      // The closing parenthesis must come right after the committed on/off
                      // keyword; anything else falls through to the rewind below.
                      if(c.c.MoveNext()) {
                        if(c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default)) {
                          MλFailed(c.c.Value);
                        }
                        else {
                          MλMatched(c.c.Value);
                          CocoToken b4 = c.c.Value;
                          c.c.SyncParent();
                          return CreateIncrementalOnOff(b1, b2, b3, keyword, b4);
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
      // Returning null after rewinding lets AutoCreateStatistics keep its own successful prefix
      // and treat the incremental part as missing.
      c.c.Reset(e);
      return null;
    }
  }
}
