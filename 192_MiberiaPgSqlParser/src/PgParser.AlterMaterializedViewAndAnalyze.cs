/*
 * Parses Pg-dialect ALTER MATERIALIZED VIEW and ANALYZE statements by recursive descent over token
 * fragments, building AST nodes through the Create* factory methods. Each rule allocates a cursor
 * from its input fragment, records its starting index, matches keywords one token at a time, and
 * passes sub-fragments to other rules. A sub-rule's result is kept with Sync and Commit or dropped
 * with Rollback, and a successful rule calls SyncParent before returning its node. When a required
 * part fails, a rule resets to its start and returns null (ViewOptions instead delegates to the
 * base parser), so a caller can try another alternative at the same position. Optional parts are
 * handled by saving a position and, if the rest fails or the part is absent, restoring it and
 * continuing without that part.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Parsers.Coco;
using Token = Zenletia.Parsers.Coco.Token;
using MatchOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;

namespace Miberia.Pg.Sql.Parser {
  public partial class PgParser: SqlParser {
    /// <summary>
    /// Matches ALTER MATERIALIZED VIEW ALL IN TABLESPACE, an optional IfNotExists, a required Name,
    /// an optional OwnedByName and a required AlterViewSetTablespace action. It returns null if the
    /// keywords, the name or the action cannot be matched under any choice of the two optional
    /// parts.
    /// </summary>
    protected virtual PgAlterViewTablespaceStatement AlterMaterializedViewTablespaceStatement(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      // Bit 2 is set once the parse has been retried without IfNotExists, and bit 1 once it has
      // been retried without OwnedByName. Each retry runs at most once per setting, which is what
      // ends both while loops.
      uint alt = 0;
      int start = 0;
      Token alterKeyword = null;
      Token materializedKeyword = null;
      Token viewKeyword = null;
      Token allKeyword = null;
      Token inKeyword = null;
      Token tablespaceKeyword = null;
      SqlIfNotExists ifNotExists = null;
      SqlName viewName = null;
      PgOwnedByName ownedByName = null;
      IList<ISqlAlterStatementAction> actions = null;
      int actionCount = 0;
      // These hold the values to put back when an optional part is dropped during a retry.
      PgOwnedByName savedOwnedByName = ownedByName;
      SqlIfNotExists savedIfNotExists = ifNotExists;
      Fragment<Token> fragment;
      // A failed allocation skips all matching and takes the resumeAfterActions path below.
      bool allocated = s.MλAlloc(ref c);
      bool tryName = false;
      if (allocated) {
        bool keywordsMatched = false;
        // Every failure path rewinds to this index so the caller sees no tokens consumed.
        start = c.c.RootIndex;
        if (c.c.MoveNext()) {
          // The six keywords must appear in this exact order. Running out of tokens or any
          // mismatch leaves keywordsMatched false.
          if (!((c.c.Value != null) && c.c.Value.MλMatch(Tokens._ALTER, this, default(RObjectType)))) {
            MλFailed(c.c.Value);
          } else {
            MλMatched(c.c.Value);
            alterKeyword = c.c.Value;
            if (c.c.MoveNext()) {
              if (!((c.c.Value != null) && c.c.Value.MλMatch(Tokens._MATERIALIZED, this, default(RObjectType)))) {
                MλFailed(c.c.Value);
              } else {
                MλMatched(c.c.Value);
                materializedKeyword = c.c.Value;
                if (c.c.MoveNext()) {
                  if (!((c.c.Value != null) && c.c.Value.MλMatch(Tokens._VIEW, this, default(RObjectType)))) {
                    MλFailed(c.c.Value);
                  } else {
                    MλMatched(c.c.Value);
                    viewKeyword = c.c.Value;
                    if (c.c.MoveNext()) {
                      if (!((c.c.Value != null) && c.c.Value.MλMatch(Tokens._ALL, this, default(RObjectType)))) {
                        MλFailed(c.c.Value);
                      } else {
                        MλMatched(c.c.Value);
                        allKeyword = c.c.Value;
                        if (c.c.MoveNext()) {
                          if (!((c.c.Value != null) && c.c.Value.MλMatch(Tokens._IN, this, default(RObjectType)))) {
                            MλFailed(c.c.Value);
                          } else {
                            MλMatched(c.c.Value);
                            inKeyword = c.c.Value;
                            if (c.c.MoveNext()) {
                              if (!((c.c.Value != null) && c.c.Value.MλMatch(Tokens._TABLESPACE, this, default(RObjectType)))) {
                                MλFailed(c.c.Value);
                              } else {
                                MλMatched(c.c.Value);
                                tablespaceKeyword = c.c.Value;
                                keywordsMatched = true;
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
          }
        }
        if (!keywordsMatched) {
          c.c.Reset(start);
          return null;
        }
        // The first Save is the point Restore returns to when retrying without IfNotExists. The
        // second brackets this attempt and is closed by either Rollback or Commit.
        c.c.Save();
        alt &= ~2u;
        savedIfNotExists = ifNotExists;
        c.c.Save();
        fragment = c.c.CreateFragment();
        // If IfNotExists fails, tryName stays false. The first loop pass then goes straight to the
        // bit 2 fallback, which restores the position and tries the name without it.
        SqlIfNotExists ifNotExistsMatch = IfNotExists(ref fragment);
        if (FailOps.MλIsFail(ifNotExistsMatch)) {
          c.c.Rollback();
        } else {
          c.c.Sync();
          c.c.Commit();
          ifNotExists = ifNotExistsMatch;
          tryName = true;
        }
      }
      // This is true only when no cursor was allocated. It makes the loops skip the name and
      // action attempts.
      bool resumeAfterActions = !allocated;
      // Worked path for ALTER MATERIALIZED VIEW ALL IN TABLESPACE x SET TABLESPACE y: IfNotExists
      // fails, so bit 2 is set and the position is restored. Name matches x, OwnedByName fails, so
      // bit 1 is set and the position is restored. The action then matches and the statement is
      // returned.
      while (true) {
        if (tryName || resumeAfterActions) {
          bool tryActions = false;
          bool nameMatched = resumeAfterActions;
          if (!resumeAfterActions) {
            // Name is required; when it fails, nameMatched stays false and only the outer fallback
            // can continue.
            c.c.Save();
            fragment = c.c.CreateFragment();
            SqlName nameMatch = Name(ref fragment);
            if (FailOps.MλIsFail(nameMatch)) {
              c.c.Rollback();
            } else {
              c.c.Sync();
              c.c.Commit();
              viewName = nameMatch;
              nameMatched = true;
              c.c.Save();
              // Clearing bit 1 gives each newly matched name its own retry without OwnedByName.
              alt &= ~1u;
              savedOwnedByName = ownedByName;
              // Uses the same two-Save pattern as IfNotExists: the outer Save is for the later
              // Restore and the inner one is for this attempt.
              c.c.Save();
              fragment = c.c.CreateFragment();
              PgOwnedByName ownedByNameMatch = OwnedByName(in fragment);
              if (FailOps.MλIsFail(ownedByNameMatch)) {
                c.c.Rollback();
              } else {
                c.c.Sync();
                c.c.Commit();
                ownedByName = ownedByNameMatch;
                tryActions = true;
              }
            }
          }
          if (nameMatched) {
            while (true) {
              if (tryActions || resumeAfterActions) {
                if (!resumeAfterActions) {
                  // Records the list length before the attempt, so SetLength can trim anything a
                  // failed attempt added.
                  actionCount = actions?.Count ?? 0;
                  c.c.Save();
                  fragment = c.c.CreateFragment();
                  // Exactly one action is taken, and a success returns the finished statement
                  // immediately.
                  ISqlAlterStatementAction action = AlterViewSetTablespace(in fragment);
                  if (!FailOps.MλIsFail(action)) {
                    c.c.Sync();
                    c.c.Commit();
                    MatchOps.AddBinding(ref actions, action);
                    c.c.SyncParent();
                    return CreateAlterMaterializedViewTablespaceStatement(alterKeyword, materializedKeyword, viewKeyword, allKeyword, inKeyword, tablespaceKeyword, ifNotExists, viewName, ownedByName, actions);
                  }
                  c.c.Rollback();
                }
                resumeAfterActions = false;
                MatchOps.SetLength(actions, actionCount);
              }
              // The action failed after OwnedByName matched, so restore to just after the name,
              // clear OwnedByName and try the action once more.
              if ((alt & 1u) == 0u) {
                alt |= 1u;
                c.c.Restore();
                ownedByName = savedOwnedByName;
                tryActions = true;
                continue;
              }
              // Both the with and without OwnedByName variants failed. Control then drops to the
              // outer loop, which may still retry without IfNotExists.
              c.c.Rollback();
              break;
            }
          }
        }
        // Runs at most once: it restores to just after the keywords, drops IfNotExists and
        // reparses the name.
        if ((alt & 2u) == 0u) {
          alt |= 2u;
          c.c.Restore();
          ifNotExists = savedIfNotExists;
          tryName = true;
          continue;
        }
        c.c.Rollback();
        break;
      }
      // Every alternative is exhausted, so rewind to the start index and report no match.
      c.c.Reset(start);
      return null;
    }
    /// <summary>
    /// Ordered choice among ten action rules, returning the first one that matches, as is. Before
    /// each attempt the cursor is reset to the same start index. When input satisfies several
    /// alternatives, the earlier one wins, so reordering them can change the node produced. Returns
    /// null when none match.
    /// </summary>
    protected virtual ISqlAlterStatementAction AlterMaterializedAction(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      int start = 0;
      Fragment<Token> fragment;
      if (s.MλAlloc(ref c)) {
        start = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        SqlAlterRename rename = AlterRename(in fragment);
        if (FailOps.MλIsFail(rename)) {
          c.c.Rollback();
        } else {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return rename;
        }
      }
      c.c.Reset(start);
      // Each alternative allocates a fresh cursor from the original fragment, so no alternative
      // depends on tokens consumed by a failed one.
      if (s.MλAlloc(ref c)) {
        start = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        PgAlterTableClusterOnIndex clusterOnIndex = AlterTableClusterOnIndex(in fragment);
        if (FailOps.MλIsFail(clusterOnIndex)) {
          c.c.Rollback();
        } else {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return clusterOnIndex;
        }
      }
      c.c.Reset(start);
      if (s.MλAlloc(ref c)) {
        start = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        SqlAlterColumnDefinition columnDefinition = AlterColumnDefinition(ref fragment);
        if (FailOps.MλIsFail(columnDefinition)) {
          c.c.Rollback();
        } else {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return columnDefinition;
        }
      }
      c.c.Reset(start);
      if (s.MλAlloc(ref c)) {
        start = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        PgAlterTableOwnerTo ownerTo = AlterTableOwnerTo(in fragment);
        if (FailOps.MλIsFail(ownerTo)) {
          c.c.Rollback();
        } else {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return ownerTo;
        }
      }
      c.c.Reset(start);
      if (s.MλAlloc(ref c)) {
        start = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        PgAlterTableSetSchema setSchema = AlterTableSetSchema(in fragment);
        if (FailOps.MλIsFail(setSchema)) {
          c.c.Rollback();
        } else {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return setSchema;
        }
      }
      c.c.Reset(start);
      if (s.MλAlloc(ref c)) {
        start = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        PgAlterTableSetTablespace setTablespace = AlterTableSetTablespace(in fragment);
        if (FailOps.MλIsFail(setTablespace)) {
          c.c.Rollback();
        } else {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return setTablespace;
        }
      }
      c.c.Reset(start);
      if (s.MλAlloc(ref c)) {
        start = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        PgAlterTableSetWithout setWithout = AlterTableSetWithout(in fragment);
        if (FailOps.MλIsFail(setWithout)) {
          c.c.Rollback();
        } else {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return setWithout;
        }
      }
      c.c.Reset(start);
      if (s.MλAlloc(ref c)) {
        start = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        PgDependsOnExtension dependsOnExtension = DependsOnExtension(in fragment);
        if (FailOps.MλIsFail(dependsOnExtension)) {
          c.c.Rollback();
        } else {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return dependsOnExtension;
        }
      }
      c.c.Reset(start);
      if (s.MλAlloc(ref c)) {
        start = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        PgSetResetExpression setReset = SetResetExpression(in fragment);
        if (FailOps.MλIsFail(setReset)) {
          c.c.Rollback();
        } else {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return setReset;
        }
      }
      c.c.Reset(start);
      if (s.MλAlloc(ref c)) {
        start = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        PgRenameToOption renameTo = RenameToOption(in fragment);
        if (FailOps.MλIsFail(renameTo)) {
          c.c.Rollback();
        } else {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return renameTo;
        }
      }
      // No alternative matched.
      c.c.Reset(start);
      return null;
    }
    /// <summary>
    /// Matches SET TABLESPACE followed by a required tablespace name and an optional NoWait. It
    /// returns null only when SET, TABLESPACE or the name is missing.
    /// </summary>
    protected virtual ISqlAlterStatementAction AlterViewSetTablespace(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      int start = 0;
      Token setKeyword = null;
      Token tablespaceKeyword = null;
      SqlName tablespaceName = null;
      PgNoWait noWait = null;
      PgNoWait savedNoWait = noWait;
      Fragment<Token> fragment;
      if (s.MλAlloc(ref c)) {
        bool nameMatched = false;
        start = c.c.RootIndex;
        if (c.c.MoveNext()) {
          if (!((c.c.Value != null) && c.c.Value.MλMatch(Tokens._SET, this, default(RObjectType)))) {
            MλFailed(c.c.Value);
          } else {
            MλMatched(c.c.Value);
            setKeyword = c.c.Value;
            if (c.c.MoveNext()) {
              if (!((c.c.Value != null) && c.c.Value.MλMatch(Tokens._TABLESPACE, this, default(RObjectType)))) {
                MλFailed(c.c.Value);
              } else {
                MλMatched(c.c.Value);
                tablespaceKeyword = c.c.Value;
                // The name is parsed in its own sub-fragment; on failure Rollback undoes whatever
                // that rule consumed.
                c.c.Save();
                fragment = c.c.CreateFragment();
                SqlName nameMatch = Name(ref fragment);
                if (FailOps.MλIsFail(nameMatch)) {
                  c.c.Rollback();
                } else {
                  c.c.Sync();
                  c.c.Commit();
                  tablespaceName = nameMatch;
                  nameMatched = true;
                }
              }
            }
          }
        }
        if (!nameMatched) {
          c.c.Reset(start);
          return null;
        }
        // The outer Save is the point Restore returns to if NoWait is absent. The inner one
        // brackets the NoWait attempt.
        c.c.Save();
        savedNoWait = noWait;
        c.c.Save();
        fragment = c.c.CreateFragment();
        PgNoWait noWaitMatch = NoWait(in fragment);
        if (!FailOps.MλIsFail(noWaitMatch)) {
          c.c.Sync();
          c.c.Commit();
          noWait = noWaitMatch;
          c.c.SyncParent();
          // Returns with NoWait included when it matched.
          return CreateAlterViewSetTablespace(setKeyword, tablespaceKeyword, tablespaceName, noWait);
        }
        c.c.Rollback();
      }
      // NoWait is absent. The cursor returns to just after the name and noWait reverts to its
      // saved value, null here, so the node is built without it.
      c.c.Restore();
      noWait = savedNoWait;
      c.c.SyncParent();
      return CreateAlterViewSetTablespace(setKeyword, tablespaceKeyword, tablespaceName, noWait);
    }
    /// <summary>
    /// Overrides the base view-option rule by trying DataFillingOption first. If that fails, it
    /// rewinds and hands the original fragment and the enableRecovery flag to the base
    /// implementation. The flag is only passed on and is not used here.
    /// </summary>
    protected override ISqlViewOption ViewOptions(in Fragment<Token> s, bool enableRecovery) {
      CursorForFragment<Token> c = default;
      int start = 0;
      if (s.MλAlloc(ref c)) {
        start = c.c.RootIndex;
        c.c.Save();
        Fragment<Token> fragment = c.c.CreateFragment();
        SqlDataFillingOption option = DataFillingOption(ref fragment);
        if (FailOps.MλIsFail(option)) {
          c.c.Rollback();
        } else {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return option;
        }
      }
      c.c.Reset(start);
      return base.ViewOptions(s, enableRecovery);
    }
    /// <summary>
    /// Matches SET followed by CommentOnAccess and then With. All three are required, so any
    /// failure rewinds to the start and returns null; there is no partial result.
    /// </summary>
    protected virtual PgAlterTableAccessMethod AlterTableAccessMethod(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      int start = 0;
      Token setKeyword = null;
      PgCommentOnAccess commentOnAccess = null;
      PgWithClause withClause = null;
      Fragment<Token> fragment;
      if (s.MλAlloc(ref c)) {
        start = c.c.RootIndex;
        if (c.c.MoveNext()) {
          if (!((c.c.Value != null) && c.c.Value.MλMatch(Tokens._SET, this, default(RObjectType)))) {
            MλFailed(c.c.Value);
          } else {
            MλMatched(c.c.Value);
            setKeyword = c.c.Value;
            c.c.Save();
            fragment = c.c.CreateFragment();
            PgCommentOnAccess commentOnAccessMatch = CommentOnAccess(in fragment);
            if (FailOps.MλIsFail(commentOnAccessMatch)) {
              c.c.Rollback();
            } else {
              c.c.Sync();
              c.c.Commit();
              commentOnAccess = commentOnAccessMatch;
              c.c.Save();
              fragment = c.c.CreateFragment();
              PgWithClause withClauseMatch = With(in fragment);
              if (FailOps.MλIsFail(withClauseMatch)) {
                c.c.Rollback();
              } else {
                c.c.Sync();
                c.c.Commit();
                withClause = withClauseMatch;
                c.c.SyncParent();
                return CreateAlterTableAccessMethod(setKeyword, commentOnAccess, withClause);
              }
            }
          }
        }
      }
      c.c.Reset(start);
      return null;
    }
    /// <summary>
    /// Matches ANALYZE or ANALYSE, then zero or more AnalyzeOption entries, then at most one
    /// AnalyzeTableColumn. Returns null only when there is no token or the first token is neither
    /// keyword.
    /// </summary>
    protected virtual PgAnalyzeStatement AnalyzeStatement(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      int start = 0;
      Token analyzeKeyword = null;
      IList<IPgAnalyzeOption> options = null;
      IList<IPgAnalyzeTableColumn> columns = null;
      int columnCount = 0;
      int optionCount = 0;
      Fragment<Token> fragment;
      if (s.MλAlloc(ref c)) {
        start = c.c.RootIndex;
        // An empty fragment cannot hold the keyword.
        if (!c.c.MoveNext()) {
          c.c.Reset(start);
          return null;
        }
        // This Save pairs with the Rollback taken when neither spelling matches.
        c.c.Save();
        bool keywordMatched = (c.c.Value != null) && c.c.Value.MλMatch(Tokens._ANALYZE, this, default(RObjectType));
        if (!keywordMatched) {
          MλFailed(c.c.Value);
          // The second spelling is tested against the same token, since there is no MoveNext
          // between the two checks.
          keywordMatched = (c.c.Value != null) && c.c.Value.MλMatch(Tokens._ANALYSE, this, default(RObjectType));
          if (!keywordMatched) {
            MλFailed(c.c.Value);
            c.c.Rollback();
            c.c.Reset(start);
            return null;
          }
        }
        MλMatched(c.c.Value);
        analyzeKeyword = c.c.Value;
        optionCount = options?.Count ?? 0;
        // Greedy loop: each option is attempted under its own Save, and the first failure is
        // rolled back and ends the loop. Example: with two options followed by a non-option token,
        // the third attempt fails, is rolled back, and optionCount stays 2.
        while (true) {
          c.c.Save();
          fragment = c.c.CreateFragment();
          IPgAnalyzeOption option = AnalyzeOption(in fragment);
          if (FailOps.MλIsFail(option)) {
            c.c.Rollback();
            break;
          }
          c.c.Sync();
          c.c.Commit();
          MatchOps.AddBinding(ref options, option);
          optionCount = options?.Count ?? 0;
        }
        // Trims options to the count of committed entries, so nothing from the failed final
        // attempt remains.
        MatchOps.SetLength(options, optionCount);
        // The outer Save is the point restored if no column follows. columnCount records the
        // length the list is trimmed back to.
        c.c.Save();
        columnCount = columns?.Count ?? 0;
        c.c.Save();
        fragment = c.c.CreateFragment();
        // Only one column entry is attempted, and on success the statement is returned at once.
        IPgAnalyzeTableColumn column = AnalyzeTableColumn(in fragment);
        if (!FailOps.MλIsFail(column)) {
          c.c.Sync();
          c.c.Commit();
          MatchOps.AddBinding(ref columns, column);
          c.c.SyncParent();
          return CreateAnalyzeStatement(analyzeKeyword, options, columns);
        }
        c.c.Rollback();
      }
      // No column followed the options. The cursor is restored to just after them, columns is cut
      // back to columnCount, and the statement is still built from the keyword and options.
      c.c.Restore();
      MatchOps.SetLength(columns, columnCount);
      c.c.SyncParent();
      return CreateAnalyzeStatement(analyzeKeyword, options, columns);
    }
  }
}
