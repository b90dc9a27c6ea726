/*
 * Recursive-descent rules that match list-partitioning clauses token by token over a
 * Fragment<Token> cursor and build AST nodes through the Create... factory methods.
 * CommonListPartition reads the PARTITION BY LIST (columns) header with an optional AUTOMATIC
 * clause. Its result is passed as cmn into CompositeListPartitions or ListPartition, which read
 * the parenthesized, comma-separated body. ListPartition hands each element to ListPartitionItem
 * through Seq. Each rule allocates its own cursor from the incoming fragment, marks points with
 * c.Save() that a later Commit, Rollback or Restore resolves, and calls SyncParent before building
 * its node. Optional parts are tracked with bits of a local fail mask, so that each part is
 * dropped and the step retried at most once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Parser
{
  public partial class OraParser : SqlParser
  {
    /// <summary>
    /// Matches PARTITION, BY, LIST, "(", a NameList and ")" in that order, passing each keyword
    /// token to MλFailed or MλMatched. Running out of tokens or a mismatch before ")" jumps to
    /// rule_failed, which resets to root and returns null. The trailing AUTOMATIC clause is
    /// optional: when AutomaticStoreIn fails, the node is still built, with a null store option.
    /// </summary>
    protected virtual OraCommonListPartition CommonListPartition(in Fragment<Token> s)
    {
      var c = new CursorForFragment<Token>();
      // Bit 1 of fail records that the optional store clause has already been given up, so the
      // fallback after the nested blocks runs only once.
      uint fail = 0u;
      int root = 0;
      Token partition = default(Token);
      Token by = default(Token);
      Token list = default(Token);
      Token lpar = default(Token);
      SqlNameList cols = default(SqlNameList);
      var cols_1 = cols;
      Token rpar = default(Token);
      OraAutomaticStoreIn storeOption = default(OraAutomaticStoreIn);
      var storeOption_1 = storeOption;
      var storeOption_2 = storeOption_1;
      if (s.MλAlloc(ref c))
      {
        {
          root = c.RootIndex;
          if (!c.MoveNext()) goto rule_failed;
          {
            if (!(c.Value != default(Token) && (c.Value).MλMatch((Miberia.AnsiSql.Parser.Tokens._PARTITION), this, default(RObjectType))))
            {
              {
                MλFailed(c.Value);
                goto rule_failed;
              }
            }
            else
            {
              MλMatched(c.Value);
              partition = c.Value;
              if (!c.MoveNext()) goto rule_failed;
              if (!(c.Value != default(Token) && (c.Value).MλMatch((Miberia.AnsiSql.Parser.Tokens._BY), this, default(RObjectType))))
              {
                {
                  MλFailed(c.Value);
                  goto rule_failed;
                }
              }
              else
              {
                MλMatched(c.Value);
                by = c.Value;
                if (!c.MoveNext()) goto rule_failed;
                if (!(c.Value != default(Token) && (c.Value).MλMatch((Tokens._LIST), this, default(RObjectType))))
                {
                  {
                    MλFailed(c.Value);
                    goto rule_failed;
                  }
                }
                else
                {
                  MλMatched(c.Value);
                  list = c.Value;
                  if (!c.MoveNext()) goto rule_failed;
                  if (!(c.Value != default(Token) && (c.Value).MλMatch((Miberia.AnsiSql.Parser.Tokens._LPAR), this, default(RObjectType))))
                  {
                    {
                      MλFailed(c.Value);
                      goto rule_failed;
                    }
                  }
                  else
                  {
                    MλMatched(c.Value);
                    lpar = c.Value;
                    c.Save();
                    {
                      var colsFragment = c.CreateFragment();
                      cols = this.NameList(ref colsFragment);
                      // A failed column list fails the whole header. The Rollback discards the
                      // save made just before NameList was called.
                      if ((cols).MλIsFail())
                      {
                        c.Rollback();
                        goto rule_failed;
                      }
                      c.Sync();
                      c.Commit();
                    }
                    cols_1 = cols;
                    if (!c.MoveNext()) goto rule_failed;
                    if (!(c.Value != default(Token) && (c.Value).MλMatch((Miberia.AnsiSql.Parser.Tokens._RPAR), this, default(RObjectType))))
                    {
                      {
                        MλFailed(c.Value);
                        goto rule_failed;
                      }
                    }
                    else
                    {
                      MλMatched(c.Value);
                      rpar = c.Value;
                      // Two saves are made here. Restore returns to the outer one, just after ")",
                      // when the optional clause is dropped. Rollback undoes the inner one when
                      // AutomaticStoreIn fails. storeOption_1 keeps the value from before the
                      // attempt for that fallback.
                      c.Save();
                      // 4294967294 is every bit except bit 1, so this re-arms the single fallback
                      // for the store clause.
                      fail = fail & 4294967294;
                      storeOption_1 = storeOption;
                      c.Save();
                      {
                        storeOption = AutomaticStoreIn(c.CreateFragment());
                        if ((storeOption).MλIsFail())
                        {
                          c.Rollback();
                        }
                        else
                        {
                          c.Sync();
                          c.Commit();
                          storeOption_2 = storeOption;
                          goto rule_output;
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
      // Reached after AutomaticStoreIn failed. The first time, bit 1 is set, the cursor goes back
      // to just after ")", and the rule succeeds without the clause. The else branch runs only if
      // the bit was already set.
      if ((fail & 1) == 0)
      {
        fail = fail | 1;
        c.Restore();
        storeOption_2 = storeOption_1;
        goto rule_output;
      }
      else
      {
        c.Rollback();
      }
    rule_failed:
      c.Reset(root);
      goto rule_fail;
    rule_output:
      c.SyncParent();
      return CreateCommonListPartition(partition, by, list, lpar, cols_1, rpar, storeOption_2);
    rule_fail: return null;
    }

    /// <summary>
    /// Requires a subpartition option, then "(", one ListPartitionDescription, any number of
    /// comma-and-description pairs, and ")". cmn is passed through to CreateCompositeListPartitions
    /// and is not read otherwise. Any missing part, including a failed SubPartitionOption, falls
    /// out of the nested blocks to Reset(root) and returns null.
    /// </summary>
    protected virtual OraCompositeListPartitions CompositeListPartitions(OraCommonListPartition cmn, in Fragment<Token> s)
    {
      var c = new CursorForFragment<Token>();
      int root = 0;
      OraSubPartitionOption subpOpt = default(OraSubPartitionOption);
      var subpOpt_1 = subpOpt;
      OraSubPartitionOption subpOpt_2 = default(OraSubPartitionOption);
      Token lpar = default(Token);
      OraListPartitionDescription h = default(OraListPartitionDescription);
      // ts and commas start out null and are grown by AddBinding as elements match.
      IList<OraListPartitionDescription> ts = default(OraListPartitionDescription[]);
      Token comma = default(Token);
      OraListPartitionDescription t = default(OraListPartitionDescription);
      IList<Token> commas = default(Token[]);
      Token rpar = default(Token);
      // Before each iteration, loopState_0 snapshots the comma count, the description count and
      // the last comma, so that a partial iteration can be trimmed off after the loop.
      u<int, int, Token> loopState_0 = default(u<int, int, Token>);
      if (s.MλAlloc(ref c))
      {
        {
          root = c.RootIndex;
          c.Save();
          {
            subpOpt = this.SubPartitionOption(c.CreateFragment());
            if ((subpOpt).MλIsFail())
            {
              c.Rollback();
            }
            else
            {
              c.Sync();
              c.Commit();
              subpOpt_2 = subpOpt;
              if (c.MoveNext())
              {
                if (!(c.Value != default(Token) && (c.Value).MλMatch((Miberia.AnsiSql.Parser.Tokens._LPAR), this, default(RObjectType))))
                {
                  {
                    MλFailed(c.Value);
                  }
                }
                else
                {
                  MλMatched(c.Value);
                  lpar = c.Value;
                  c.Save();
                  {
                    h = this.ListPartitionDescription(c.CreateFragment());
                    if ((h).MλIsFail())
                    {
                      c.Rollback();
                    }
                    else
                    {
                      c.Sync();
                      c.Commit();
                      Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref ts, h);
                      // Each iteration saves the cursor. A complete comma-and-description pair
                      // commits both its saves. A missing comma or a failed description breaks out
                      // with the iteration's save still open. Example: "(a, b, c)" runs two
                      // complete iterations; the third sees ")" instead of a comma and breaks.
                      while (true)
                      {
                        c.Save();
                        // If no token is left, the loop skips the trimming below and goes straight
                        // to the Rollback.
                        if (!c.MoveNext()) goto rule_5_iteration_exit;
                        loopState_0 = new u<int, int, Token>(commas == null ? 0 : commas.Count, ts == null ? 0 : ts.Count, comma);
                        if (!(c.Value != default(Token) && (c.Value).MλMatch((Miberia.AnsiSql.Parser.Tokens._COMMA), this, default(RObjectType))))
                        {
                          {
                            MλFailed(c.Value);
                            break;
                          }
                        }
                        else
                        {
                          MλMatched(c.Value);
                          comma = c.Value;
                          c.Save();
                          {
                            t = this.ListPartitionDescription(c.CreateFragment());
                            if ((t).MλIsFail())
                            {
                              c.Rollback();
                              break;
                            }
                            c.Sync();
                            c.Commit();
                            Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref ts, t);
                            if ((comma).MλIsFail())
                            {
                              break;
                            }
                            Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref commas, comma);
                          }
                          c.Commit();
                        }
                      }
                      // Trims ts and commas back to their sizes at the start of the broken
                      // iteration and restores comma, so nothing from that iteration reaches the
                      // node.
                      commas.SetLength(loopState_0.commas);
                      ts.SetLength(loopState_0.items);
                      comma = loopState_0.comma;
                    rule_5_iteration_exit:
                      c.Rollback();
                      if (c.MoveNext())
                      {
                        if (!(c.Value != default(Token) && (c.Value).MλMatch((Miberia.AnsiSql.Parser.Tokens._RPAR), this, default(RObjectType))))
                        {
                          {
                            MλFailed(c.Value);
                          }
                        }
                        else
                        {
                          MλMatched(c.Value);
                          rpar = c.Value;
                          goto rule_output;
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }
        c.Reset(root);
        goto rule_fail;
      rule_output:
        c.SyncParent();
        return CreateCompositeListPartitions(cmn, subpOpt_2, lpar, ts, commas, rpar);
      }
    rule_fail: return null;
    }

    /// <summary>
    /// Matches "(", then at least one ListPartitionItem separated by COMMA (bounds 1 and
    /// int.MaxValue), filling items and commas, then ")". A failed Seq jumps to rule_failed. A
    /// missing ")" falls out of the blocks into the same reset and null result.
    /// </summary>
    protected virtual OraListPartition ListPartition(OraCommonListPartition cmn, in Fragment<Token> s)
    {
      var c = new CursorForFragment<Token>();
      int root = 0;
      Token lpar = default(Token);
      IList<OraListPartitionItem> items = default(OraListPartitionItem[]);
      IList<Token> commas = default(Token[]);
      Token rpar = default(Token);
      if (s.MλAlloc(ref c))
      {
        {
          root = c.RootIndex;
          if (c.MoveNext())
          {
            if (!(c.Value != default(Token) && (c.Value).MλMatch((Miberia.AnsiSql.Parser.Tokens._LPAR), this, default(RObjectType))))
            {
              {
                MλFailed(c.Value);
              }
            }
            else
            {
              MλMatched(c.Value);
              lpar = c.Value;
              c.Save();
              {
                var itemsFragment = c.CreateFragment();
                // The lambda runs ListPartitionItem on each element's fragment. ListPartitionItem
                // only peeks at the following "," or ")" and does not consume it, which leaves the
                // separator for Seq.
                if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<OraListPartitionItem, OraParser>(this, ref itemsFragment, (p, s2) => p.ListPartitionItem(s2), (Miberia.AnsiSql.Parser.Tokens._COMMA), ref items, ref commas, false, 1, int.MaxValue)))
                {
                  c.Rollback();
                  goto rule_failed;
                }
                c.Sync();
                c.Commit();
              }
              if (c.MoveNext())
              {
                if (!(c.Value != default(Token) && (c.Value).MλMatch((Miberia.AnsiSql.Parser.Tokens._RPAR), this, default(RObjectType))))
                {
                  {
                    MλFailed(c.Value);
                  }
                }
                else
                {
                  MλMatched(c.Value);
                  rpar = c.Value;
                  goto rule_output;
                }
              }
            }
          }
        }
      rule_failed:
        c.Reset(root);
        goto rule_fail;
      rule_output:
        c.SyncParent();
        return CreateListPartition(cmn, lpar, items, commas, rpar);
      }
    rule_fail: return null;
    }

    /// <summary>
    /// Matches PARTITION, an optional name, a list values clause, an optional table partition
    /// description and optional external data props, then requires that the next token be "," or
    /// ")". Each optional part has a fail bit: 8 for the name, 4 for the description, 2 for the
    /// external props. When a later step fails, the rule backtracks to the most recently matched
    /// optional part still armed, drops it by restoring the cursor to before it, and continues from
    /// there.
    /// </summary>
    protected virtual OraListPartitionItem ListPartitionItem(in Fragment<Token> s)
    {
      var c = new CursorForFragment<Token>();
      uint fail = 0u;
      int root = 0;
      // i is set just before the external props attempt, to the index after the current root
      // position, and is used as the start of snext.
      int i = 0;
      Token partition = default(Token);
      SqlName n = default(SqlName);
      var n_1 = n;
      OraListValuesClause lst = default(OraListValuesClause);
      var lst_1 = lst;
      OraTablePartitionDescription tblp = default(OraTablePartitionDescription);
      var tblp_1 = tblp;
      Slice<Token> snext = default(Slice<Token>);
      OraExternalDataProps extp = default(OraExternalDataProps);
      var extp_1 = default(OraExternalDataProps);
      var extp_2 = extp_1;
      Token rpeek = default(Token);
      OraTablePartitionDescription tblp_2 = tblp_1;
      SqlName n_2 = n_1;
      OraListPartitionItem recovered = default(OraListPartitionItem);
      // When the fragment cannot be allocated, the rule goes straight to the recovery at the
      // end.
      if (!s.MλAlloc(ref c)) goto rule_fail;
      root = c.RootIndex;
      if (!c.MoveNext()) goto rule_failed;
      if (!(c.Value != default(Token) && (c.Value).MλMatch((Miberia.AnsiSql.Parser.Tokens._PARTITION), this, default(RObjectType))))
      {
        {
          MλFailed(c.Value);
          goto rule_failed;
        }
      }
      else
      {
        MλMatched(c.Value);
        partition = c.Value;
        // Restore returns to this outer save if the name is dropped. 4294967287 is every bit
        // except bit 8, so this arms the name fallback.
        c.Save();
        fail = fail & 4294967287;
        n_2 = n_1;
        c.Save();
        {
          var nameFragment = c.CreateFragment();
          n = Name(ref nameFragment);
          if ((n).MλIsFail())
          {
            c.Rollback();
            // A failed name goes to rule_6_loopexit, which restores to just after PARTITION,
            // leaves n_1 null and resumes at rule_2_loop_exit.
            goto rule_6_loopexit;
          }
          c.Sync();
          c.Commit();
          n_1 = n;
        }
      }
    // If ListValuesClause fails after a name was matched, rule_6_loopexit drops the name and
    // retries ListValuesClause from just after PARTITION. If the name was already dropped, bit 8
    // is set and the rule fails.
    rule_2_loop_exit:
      c.Save();
      {
        lst = this.ListValuesClause(c.CreateFragment());
        if ((lst).MλIsFail())
        {
          c.Rollback();
          goto rule_6_loopexit;
        }
        c.Sync();
        c.Commit();
        lst_1 = lst;
        c.Save();
        // 4294967291 is every bit except bit 4, which arms the fallback that drops the table
        // partition description.
        fail = fail & 4294967291;
        tblp_2 = tblp_1;
        c.Save();
        {
          tblp = this.TablePartitionDescription(c.CreateFragment());
          if ((tblp).MλIsFail())
          {
            c.Rollback();
            goto rule_9_2_loopexit;
          }
          c.Sync();
          c.Commit();
          tblp_1 = tblp;
        }
      }
    rule_2_loop_exit_1:
      i = c.RootIndex + 1;
      c.Save();
      // 4294967293 is every bit except bit 2, which arms the fallback that drops the external
      // props. Clearing it here also re-arms that fallback whenever this step is re-entered from
      // rule_9_2_loopexit.
      fail = fail & 4294967293;
      extp_2 = extp_1;
      c.Save();
      {
        extp = this.ExternalDataProps(c.CreateFragment());
        if ((extp).MλIsFail())
        {
          c.Rollback();
          goto rule_9_1_retry;
        }
        c.Sync();
        c.Commit();
        extp_1 = extp;
      }
    rule_9_1_loopexit:
      c.CreateSlice(i, ref snext);
      // Reads the token after the cursor with GetRelativeItem rather than MoveNext. If there is no
      // such token, the check counts as a failure and backtracks through rule_9_1_retry.
      if (!(c.GetRelativeItem(1, ref rpeek)))
      {
        goto rule_9_1_retry;
      }
      // Bit 1 is cleared before every lookahead, so ")" is tested once each time, and only after
      // "," did not match.
      fail = fail & 4294967294;
      if (!(rpeek != default(Token) && (rpeek).MλMatch((Miberia.AnsiSql.Parser.Tokens._COMMA), this, default(RObjectType))))
      {
        {
          MλFailed(rpeek);
        }
      }
      else
      {
        MλMatched(rpeek);
        goto rule_output;
      }
    rule_2_loop_exit_2:
      if ((fail & 1) == 0)
      {
        fail = fail | 1;
        if (!(rpeek != default(Token) && (rpeek).MλMatch((Miberia.AnsiSql.Parser.Tokens._RPAR), this, default(RObjectType))))
        {
          {
            MλFailed(rpeek);
          }
        }
        else
        {
          MλMatched(rpeek);
          goto rule_output;
        }
      }
    // A lookahead that fails first drops the external props if they had matched (bit 2 clear) and
    // re-peeks. Otherwise it rolls back to rule_9_2_loopexit, which drops a matched table
    // description and retries the external props, and then to rule_6_loopexit, which drops a
    // matched name. Example: with bits 2 and 4 already set because both optional parts failed, an
    // unexpected token after the values clause goes straight to the name fallback.
    rule_9_1_retry:
      if ((fail & 2) == 0)
      {
        fail = fail | 2;
        c.Restore();
        extp_1 = extp_2;
        goto rule_9_1_loopexit;
      }
      else
      {
        c.Rollback();
      }
    rule_9_2_loopexit:
      if ((fail & 4) == 0)
      {
        fail = fail | 4;
        c.Restore();
        tblp_1 = tblp_2;
        goto rule_2_loop_exit_1;
      }
      else
      {
        c.Rollback();
      }
    rule_6_loopexit:
      if ((fail & 8) == 0)
      {
        fail = fail | 8;
        c.Restore();
        n_1 = n_2;
        goto rule_2_loop_exit;
      }
      else
      {
        c.Rollback();
      }
    rule_failed:
      c.Reset(root);
      goto rule_fail;
    rule_output:
      c.SyncParent();
      return CreateListPartitionItem(partition, n_1, lst_1, tblp_1, extp_1);
    // Any failure ends here. The value from TryRecover, using PartitionDefinitionRecovery and
    // OraListPartitionItem.Factory, is returned unless it is itself a failure, in which case the
    // result is null.
    rule_fail:
      recovered = TryRecover<OraListPartitionItem>(s, PartitionDefinitionRecovery, OraListPartitionItem.Factory);
      if (!(recovered).MλIsFail())
      {
        return recovered;
      }
      return null;
    }

    /// <summary>
    /// Matches AUTOMATIC followed by an optional StoreIn, using the same single fallback on fail
    /// bit 1 as the store clause in CommonListPartition. A failed StoreIn still yields a node, with
    /// a null next. A missing AUTOMATIC resets and returns null, which CommonListPartition treats
    /// as an absent clause.
    /// </summary>
    protected virtual OraAutomaticStoreIn AutomaticStoreIn(in Fragment<Token> s)
    {
      var c = new CursorForFragment<Token>();
      uint fail = 0u;
      int root = 0;
      Token automatic = default(Token);
      OraStoreIn next = default(OraStoreIn);
      var next_1 = next;
      var next_2 = default(OraStoreIn);
      OraStoreIn next_3 = next_2;
      if (s.MλAlloc(ref c))
      {
        {
          root = c.RootIndex;
          if (!c.MoveNext()) goto rule_failed;
          if (!(c.Value != default(Token) && (c.Value).MλMatch((Tokens._AUTOMATIC), this, default(RObjectType))))
          {
            {
              MλFailed(c.Value);
              goto rule_failed;
            }
          }
          else
          {
            MλMatched(c.Value);
            automatic = c.Value;
            c.Save();
            fail = fail & 4294967294;
            next_3 = next_2;
            c.Save();
            {
              next = StoreIn(c.CreateFragment());
              if ((next).MλIsFail())
              {
                c.Rollback();
              }
              else
              {
                c.Sync();
                c.Commit();
                next_2 = next;
                goto rule_output;
              }
            }
          }
        }
      }
      // Reached after StoreIn failed. The first time, the cursor is restored to just after
      // AUTOMATIC, next_2 is reset to its value from before the attempt, and the rule succeeds.
      if ((fail & 1) == 0)
      {
        fail = fail | 1;
        c.Restore();
        next_2 = next_3;
        goto rule_output;
      }
      else
      {
        c.Rollback();
      }
    rule_failed:
      c.Reset(root);
      goto rule_fail;
    rule_output:
      c.SyncParent();
      return CreateAutomaticStoreIn(automatic, next_2);
    rule_fail: return null;
    }
  }
}
