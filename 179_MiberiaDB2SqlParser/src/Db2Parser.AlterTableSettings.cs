/*
 * Recognizes the settings clauses of a DB2 ALTER TABLE statement over a token fragment, with each
 * clause handled by an overridable rule method on the partial Db2Parser. Each rule passes a cursor
 * by ref to MλAlloc and keeps its RootIndex as start. It then either matches fixed keywords
 * through MoveNext and MλMatch, or hands a child fragment to a sub-rule. Keyword tests report
 * through MλFailed or MλMatched. Sub-rule calls are bracketed by Save, then Rollback on failure or
 * Sync and Commit on success. A successful rule calls SyncParent and builds its node through a
 * Create factory, while most failures reset the cursor to start and return null.
 */
namespace Miberia.DB2.Sql.Parser
{
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.DB2.Sql.Ast;
    using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

    public partial class Db2Parser
    {
      /// <summary>
      /// Matches the keywords WITH, EMPTY and TABLE in sequence, advancing the cursor once before
      /// each test. The tokens are kept only to hand to CreateWithEmptyTable. A mismatch, a null
      /// value or running out of tokens at any of the three steps falls through to the shared
      /// Reset(start) exit.
      /// </summary>
      protected virtual Db2WithEmptyTable WithEmptyTable(in Fragment<Token> s)
      {
        // The cursor is passed by ref to MλAlloc, and its result decides whether any token is
        // read; start stays 0 if it returns false.
        CursorForFragment<Token> cursor = default;
        int start = 0;
        Token withToken = null;
        Token emptyToken = null;
        Token tableToken = null;
        if (s.MλAlloc(ref cursor)) {
          start = cursor.c.RootIndex;
          if (cursor.c.MoveNext()) {
            // A null value is treated like a wrong keyword, so in that case MλFailed receives
            // null.
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._WITH, this, default)) {
              MλFailed(cursor.c.Value);
            } else {
              MλMatched(cursor.c.Value);
              withToken = cursor.c.Value;
              if (cursor.c.MoveNext()) {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._EMPTY, this, default)) {
                  MλFailed(cursor.c.Value);
                } else {
                  MλMatched(cursor.c.Value);
                  emptyToken = cursor.c.Value;
                  if (cursor.c.MoveNext()) {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._TABLE, this, default)) {
                      MλFailed(cursor.c.Value);
                    } else {
                      MλMatched(cursor.c.Value);
                      tableToken = cursor.c.Value;
                      // SyncParent is reached only after all three keywords match; input such as
                      // WITH EMPTY followed by another token goes to Reset instead.
                      cursor.c.SyncParent();
                      return CreateWithEmptyTable(withToken, emptyToken, tableToken);
                    }
                  }
                }
              }
            }
          }
        }
        cursor.c.Reset(start);
        return null;
      }

      /// <summary>
      /// Consumes no tokens itself: the whole clause comes from Pctfree, run on a child fragment
      /// created after Save. A failing result is undone with Rollback and the method returns null.
      /// A success is kept with Sync and Commit before SyncParent.
      /// </summary>
      protected virtual Db2AlterTablePctfree AlterTablePctfree(in Fragment<Token> s)
      {
        CursorForFragment<Token> cursor = default;
        int start = 0;
        // If MλAlloc fails, no sub-rule runs and the method goes straight to Reset with start
        // still 0.
        if (s.MλAlloc(ref cursor)) {
          start = cursor.c.RootIndex;
          cursor.c.Save();
          Fragment<Token> fragment = cursor.c.CreateFragment();
          Db2Pctfree pctfree = Pctfree(in fragment);
          // Failure is judged by MatcherOps.MλIsFail rather than a null check, so the sub-rule's
          // own fail convention decides.
          if (MatcherOps.MλIsFail(pctfree)) {
            cursor.c.Rollback();
          } else {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return CreateAlterTablePctfree(pctfree);
          }
        }
        cursor.c.Reset(start);
        return null;
      }

      /// <summary>
      /// Matches LOCKSIZE followed by one of ROW, TABLE or BLOCKINSERT, all tested against the same
      /// token. readyForSize records that LOCKSIZE matched and a further token exists; at that
      /// point Save runs before the alternatives.
      /// </summary>
      protected virtual Db2AlterTableLocksize AlterTableLocksize(in Fragment<Token> s)
      {
        CursorForFragment<Token> cursor = default;
        int start = 0;
        Token locksizeToken = null;
        Token sizeToken = null;
        // A failed allocation does not end the method: it calls Restore and still tests the
        // alternatives against the current value, with locksizeToken left null.
        bool allocated = s.MλAlloc(ref cursor);
        bool readyForSize = false;
        if (allocated) {
          start = cursor.c.RootIndex;
          if (cursor.c.MoveNext()) {
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._LOCKSIZE, this, default)) {
              MλFailed(cursor.c.Value);
            } else {
              MλMatched(cursor.c.Value);
              locksizeToken = cursor.c.Value;
              if (cursor.c.MoveNext()) {
                cursor.c.Save();
                readyForSize = true;
              }
            }
          }
        } else {
          cursor.c.Restore();
        }
        if (readyForSize || !allocated) {
          bool matched = false;
          // ROW is tried only on the allocated path; otherwise matching starts at TABLE. For input
          // LOCKSIZE TABLE, the ROW test fails and calls MλFailed, then TABLE matches, so one
          // MλFailed call precedes MλMatched.
          if (readyForSize) {
            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ROW, this, default);
            if (!matched) {
              MλFailed(cursor.c.Value);
            }
          }
          if (!matched) {
            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._TABLE, this, default);
            if (!matched) {
              MλFailed(cursor.c.Value);
            }
          }
          if (!matched) {
            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._BLOCKINSERT, this, default);
            if (!matched) {
              MλFailed(cursor.c.Value);
            }
          }
          // Whichever alternative matched is still the current value, so sizeToken holds that
          // keyword token.
          if (matched) {
            MλMatched(cursor.c.Value);
            sizeToken = cursor.c.Value;
            cursor.c.SyncParent();
            return CreateAlterTableLocksize(locksizeToken, sizeToken);
          }
          // Reached when none of the three alternatives matched; Rollback runs before the common
          // Reset to start.
          cursor.c.Rollback();
        }
        cursor.c.Reset(start);
        return null;
      }

      /// <summary>
      /// Matches APPEND, then delegates the rest to OnOffKeyword on a child fragment. That fragment
      /// is passed by ref, so OnOffKeyword may replace it. If OnOffKeyword fails, only Rollback and
      /// the Reset to start follow, so APPEND alone never yields a node.
      /// </summary>
      protected virtual Db2AlterTableAppend AlterTableAppend(in Fragment<Token> s)
      {
        CursorForFragment<Token> cursor = default;
        int start = 0;
        Token appendToken = null;
        if (s.MλAlloc(ref cursor)) {
          start = cursor.c.RootIndex;
          if (cursor.c.MoveNext()) {
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._APPEND, this, default)) {
              MλFailed(cursor.c.Value);
            } else {
              MλMatched(cursor.c.Value);
              appendToken = cursor.c.Value;
              cursor.c.Save();
              Fragment<Token> fragment = cursor.c.CreateFragment();
              SqlOnOffKeyword onOff = OnOffKeyword(ref fragment);
              if (MatcherOps.MλIsFail(onOff)) {
                cursor.c.Rollback();
              } else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return CreateAlterTableAppend(appendToken, onOff);
              }
            }
          }
        }
        cursor.c.Reset(start);
        return null;
      }

      /// <summary>
      /// Same shape as AlterTablePctfree, with VolatileOption producing the value passed to
      /// CreateAlterTableVolatile.
      /// </summary>
      protected virtual Db2AlterTableVolatile AlterTableVolatile(in Fragment<Token> s)
      {
        CursorForFragment<Token> cursor = default;
        int start = 0;
        if (s.MλAlloc(ref cursor)) {
          start = cursor.c.RootIndex;
          cursor.c.Save();
          Fragment<Token> fragment = cursor.c.CreateFragment();
          Db2VolatileOption option = VolatileOption(in fragment);
          if (MatcherOps.MλIsFail(option)) {
            cursor.c.Rollback();
          } else {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return CreateAlterTableVolatile(option);
          }
        }
        cursor.c.Reset(start);
        return null;
      }

      /// <summary>
      /// Same shape as AlterTablePctfree, with CompressClause as the only sub-rule.
      /// </summary>
      protected virtual Db2AlterTableCompress AlterTableCompress(in Fragment<Token> s)
      {
        CursorForFragment<Token> cursor = default;
        int start = 0;
        if (s.MλAlloc(ref cursor)) {
          start = cursor.c.RootIndex;
          cursor.c.Save();
          Fragment<Token> fragment = cursor.c.CreateFragment();
          Db2CompressClause compress = CompressClause(in fragment);
          if (MatcherOps.MλIsFail(compress)) {
            cursor.c.Rollback();
          } else {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return CreateAlterTableCompress(compress);
          }
        }
        cursor.c.Reset(start);
        return null;
      }

      /// <summary>
      /// Matches ACTIVATE or DEACTIVATE followed by a ValueCompression sub-rule. The two keywords
      /// are alternatives 0 and 1 of a single loop, both tested against the same token.
      /// </summary>
      protected virtual Db2AlterTableValueCompression AlterTableValueCompression(in Fragment<Token> s)
      {
        CursorForFragment<Token> cursor = default;
        int start = 0;
        Token actionToken = null;
        Db2ValueCompression compression = null;
        int firstAlternative;
        if (s.MλAlloc(ref cursor)) {
          start = cursor.c.RootIndex;
          // With no token to read there is nothing to try, so the method resets and returns null
          // before entering the loop.
          if (!cursor.c.MoveNext()) {
            cursor.c.Reset(start);
            return null;
          }
          cursor.c.Save();
          firstAlternative = 0;
        } else {
          // When allocation fails, Restore is called and firstAlternative is 1, so only DEACTIVATE
          // is tested.
          cursor.c.Restore();
          firstAlternative = 1;
        }
        for (int alternative = firstAlternative; alternative < 2; alternative++) {
          var keyword = alternative == 0 ? Tokens._ACTIVATE : Tokens._DEACTIVATE;
          // The keyword is compared with the current value without advancing, because MoveNext
          // already ran before the loop.
          if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(keyword, this, default)) {
            MλFailed(cursor.c.Value);
            continue;
          }
          MλMatched(cursor.c.Value);
          actionToken = cursor.c.Value;
          cursor.c.Save();
          Fragment<Token> fragment = cursor.c.CreateFragment();
          Db2ValueCompression parsed = ValueCompression(in fragment);
          // When the keyword matched but ValueCompression failed, Rollback and Restore undo the
          // sub-rule attempt. The loop then moves on to the next alternative, if there is one.
          if (MatcherOps.MλIsFail(parsed)) {
            cursor.c.Rollback();
            cursor.c.Restore();
            continue;
          }
          cursor.c.Sync();
          cursor.c.Commit();
          compression = parsed;
          cursor.c.SyncParent();
          return CreateAlterTableValueCompression(actionToken, compression);
        }
        // Reached when no alternative produced a node. Rollback precedes the Reset to start, which
        // on the unallocated path is 0.
        cursor.c.Rollback();
        cursor.c.Reset(start);
        return null;
      }

      /// <summary>
      /// Matches LOG INDEX BUILD and then one option among ON, OFF and NULL. It uses the same
      /// flag-and-alternatives layout as AlterTableLocksize.
      /// </summary>
      protected virtual Db2AlterTableLogIndex AlterTableLogIndex(in Fragment<Token> s)
      {
        CursorForFragment<Token> cursor = default;
        int start = 0;
        Token logToken = null;
        Token indexToken = null;
        Token buildToken = null;
        Token optionToken = null;
        bool allocated = s.MλAlloc(ref cursor);
        bool readyForOption = false;
        if (allocated) {
          start = cursor.c.RootIndex;
          if (cursor.c.MoveNext()) {
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LOG, this, default)) {
              MλFailed(cursor.c.Value);
            } else {
              MλMatched(cursor.c.Value);
              logToken = cursor.c.Value;
              if (cursor.c.MoveNext()) {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._INDEX, this, default)) {
                  MλFailed(cursor.c.Value);
                } else {
                  MλMatched(cursor.c.Value);
                  indexToken = cursor.c.Value;
                  if (cursor.c.MoveNext()) {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._BUILD, this, default)) {
                      MλFailed(cursor.c.Value);
                    } else {
                      MλMatched(cursor.c.Value);
                      buildToken = cursor.c.Value;
                      if (cursor.c.MoveNext()) {
                        cursor.c.Save();
                        readyForOption = true;
                      }
                    }
                  }
                }
              }
            }
          }
        } else {
          // As in AlterTableLocksize, an unallocated cursor is restored and the option is still
          // tested. logToken, indexToken and buildToken all stay null, and ON is skipped.
          cursor.c.Restore();
        }
        if (readyForOption || !allocated) {
          bool matched = false;
          if (readyForOption) {
            // ON, OFF and NULL are tried in order on the same token, and each miss calls MλFailed.
            // Input ending in NULL therefore reports two failures before the match.
            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ON, this, default);
            if (!matched) {
              MλFailed(cursor.c.Value);
            }
          }
          if (!matched) {
            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._OFF, this, default);
            if (!matched) {
              MλFailed(cursor.c.Value);
            }
          }
          if (!matched) {
            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._NULL, this, default);
            if (!matched) {
              MλFailed(cursor.c.Value);
            }
          }
          if (matched) {
            MλMatched(cursor.c.Value);
            optionToken = cursor.c.Value;
            cursor.c.SyncParent();
            return CreateAlterTableLogIndex(logToken, indexToken, buildToken, optionToken);
          }
          cursor.c.Rollback();
        }
        cursor.c.Reset(start);
        return null;
      }

      /// <summary>
      /// Matches ADD PARTITION, then an optional partition name paired with a required boundary,
      /// then an optional partition property.
      /// </summary>
      protected virtual Db2AlterTableAddPartition AlterTableAddPartition(in Fragment<Token> s)
      {
        CursorForFragment<Token> cursor = default;
        int start = 0;
        Token addToken = null;
        Token partitionToken = null;
        SqlName name = null;
        Db2BoundarySpec boundary = null;
        Db2PartitionProperty property = null;
        // If MλAlloc fails, the method calls Restore and SyncParent and returns a node built from
        // all-null parts, rather than returning null.
        if (!s.MλAlloc(ref cursor)) {
          cursor.c.Restore();
          cursor.c.SyncParent();
          return CreateAlterTableAddPartition(addToken, partitionToken, name, boundary, property);
        }
        start = cursor.c.RootIndex;
        if (cursor.c.MoveNext()) {
          if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ADD, this, default)) {
            MλFailed(cursor.c.Value);
          } else {
            MλMatched(cursor.c.Value);
            addToken = cursor.c.Value;
            if (cursor.c.MoveNext()) {
              if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._PARTITION, this, default)) {
                MλFailed(cursor.c.Value);
              } else {
                MλMatched(cursor.c.Value);
                partitionToken = cursor.c.Value;
                Fragment<Token> fragment;
                cursor.c.Save();
                bool boundaryParsed = false;
                bool withName = true;
                // The loop runs at most twice. Pass one tries Name and, if that succeeds,
                // BoundarySpec. Pass two is reached when either failed; it tries BoundarySpec
                // alone. For example, if Name succeeds but BoundarySpec fails, pass two retries
                // the boundary without a name; if that also fails, boundaryParsed stays false.
                while (true) {
                  // On the second pass nameParsed starts true, which lets the boundary attempt run
                  // even though no name was parsed.
                  bool nameParsed = !withName;
                  if (withName) {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    SqlName parsedName = Name(ref fragment);
                    if (MatcherOps.MλIsFail(parsedName)) {
                      cursor.c.Rollback();
                    } else {
                      cursor.c.Sync();
                      cursor.c.Commit();
                      name = parsedName;
                      nameParsed = true;
                    }
                  }
                  if (nameParsed) {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    Db2BoundarySpec parsedBoundary = BoundarySpec(in fragment);
                    if (MatcherOps.MλIsFail(parsedBoundary)) {
                      cursor.c.Rollback();
                    } else {
                      cursor.c.Sync();
                      cursor.c.Commit();
                      boundary = parsedBoundary;
                      boundaryParsed = true;
                    }
                  }
                  if (boundaryParsed || !withName) {
                    break;
                  }
                  // Restore is called before the retry, and name is cleared so a name from the
                  // failed first pass never reaches the factory.
                  cursor.c.Restore();
                  name = null;
                  withName = false;
                }
                // The property is optional: when PartitionProperty fails, Rollback and Restore
                // undo the attempt and the node is still built with property null.
                if (boundaryParsed) {
                  // Two Save calls precede the property attempt; the failure branch then calls
                  // both Rollback and Restore.
                  cursor.c.Save();
                  cursor.c.Save();
                  fragment = cursor.c.CreateFragment();
                  Db2PartitionProperty parsedProperty = PartitionProperty(in fragment);
                  if (MatcherOps.MλIsFail(parsedProperty)) {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                  } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    property = parsedProperty;
                  }
                  cursor.c.SyncParent();
                  return CreateAlterTableAddPartition(addToken, partitionToken, name, boundary, property);
                }
                // Neither pass found a boundary, so the clause is rejected after Rollback.
                cursor.c.Rollback();
              }
            }
          }
        }
        cursor.c.Reset(start);
        return null;
      }

      /// <summary>
      /// Matches the fixed sequence BUILD MISSING INDEXES. BUILD is tested against AnsiTokens,
      /// while MISSING and INDEXES are tested against Tokens.
      /// </summary>
      protected virtual Db2BuildMissingIndexes BuildMissingIndexes(in Fragment<Token> s)
      {
        CursorForFragment<Token> cursor = default;
        int start = 0;
        Token buildToken = null;
        Token missingToken = null;
        Token indexesToken = null;
        if (s.MλAlloc(ref cursor)) {
          start = cursor.c.RootIndex;
          if (cursor.c.MoveNext()) {
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._BUILD, this, default)) {
              MλFailed(cursor.c.Value);
            } else {
              MλMatched(cursor.c.Value);
              buildToken = cursor.c.Value;
              if (cursor.c.MoveNext()) {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._MISSING, this, default)) {
                  MλFailed(cursor.c.Value);
                } else {
                  MλMatched(cursor.c.Value);
                  missingToken = cursor.c.Value;
                  if (cursor.c.MoveNext()) {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._INDEXES, this, default)) {
                      MλFailed(cursor.c.Value);
                    } else {
                      MλMatched(cursor.c.Value);
                      indexesToken = cursor.c.Value;
                      cursor.c.SyncParent();
                      return CreateBuildMissingIndexes(buildToken, missingToken, indexesToken);
                    }
                  }
                }
              }
            }
          }
        }
        // Every miss, including running out of tokens at any step, resets to start and returns
        // null.
        cursor.c.Reset(start);
        return null;
      }
    }
}
