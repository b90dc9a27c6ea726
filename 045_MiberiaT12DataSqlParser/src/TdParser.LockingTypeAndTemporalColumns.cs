#pragma warning disable 162, 219, 414
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using unit = System.ValueTuple;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using
IndexOf =
int;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading.Tasks.Sources;

namespace Miberia.T12Data.Sql.Parser {
    using System;

  public partial class TdParser : SqlParser {
    /// <summary>
    /// Tries seven keyword forms in a fixed order: ACCESS, READ [OVERRIDE], WRITE, SHARE, EXCL,
    /// EXCLUSIVE and LOAD COMMITTED. The first form that matches returns its node. For example, the
    /// tokens READ OVERRIDE reach the second form and give CreateTdLockingReadType(READ, OVERRIDE),
    /// while ACCESS returns at the first form without testing the rest.
    /// </summary>
    private TdLockingType LockingType(in Fragment<Token> s) {
      CursorForFragment<Token> b = default;
      uint state1 = 0;
      IndexOf index1 = 0;
      Token /*?*/ s1 = default;
      if (s.MλAlloc(ref b)) {
        index1 = b.c.RootIndex;
        if (b.c.MoveNext()) {
          // The test fails if the token constant is null or the current value is null, so either
          // case counts as a miss and not a crash.
          if (!((object)Miberia.AnsiSql.Parser.Tokens._ACCESS is null
            ? false
            : b.c.Value is { } && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ACCESS, this, default))) {
            MλFailed(b.c.Value);
          } else {
            MλMatched(b.c.Value);
            s1 = b.c.Value;
            goto s2;
          }
        }
      }

      // Rewinds to the index recorded when the cursor was allocated, so the next alternative tests
      // the same first token again instead of the one after it.
      b.c.Reset(index1);
        goto s3;
        s2:
      b.c.SyncParent();
      return CreateTdLockingAccessType(
        s1);
      s3:
      ;
      // vtos4 holds the value of s3 from before the optional OVERRIDE attempt, so a failed attempt
      // can put s3 back.
      Token /*?*/ s2 = default;
      Token /*?*/ s3 = default;
      Token /*?*/ vtos4 = s3;
      if (s.MλAlloc(ref b)) {
        index1 = b.c.RootIndex;
        if (!b.c.MoveNext()) {
          goto s5;
        }

        if (!((object)Miberia.AnsiSql.Parser.Tokens._READ is null
          ? false
          : b.c.Value is { } && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._READ, this, default))) {
          MλFailed(b.c.Value);
          goto s5;
        }

        MλMatched(b.c.Value);
        s2 = b.c.Value;
        // Marks the position just after READ, so a missing OVERRIDE can be undone by Restore
        // without losing the READ match.
        b.c.Save();
        // If READ is the last token, bit 0 of state1 is set and the rule succeeds at once with s3
        // still default, meaning no OVERRIDE.
        if (!b.c.MoveNext()) {
          state1 |= 1;
          goto s4;
        }

        // Clearing bit 0 records that an OVERRIDE was actually attempted. The check below uses it
        // to decide between restoring and succeeding.
        state1 = state1 & ~1U;
        vtos4 = s3;
        if (!((object)Tokens._OVERRIDE is null
          ? false
          : b.c.Value is { } && b.c.Value.MλMatch(Tokens._OVERRIDE, this,
            default))) {
          MλFailed(b.c.Value);
        } else {
          MλMatched(b.c.Value);
          s3 = b.c.Value;
          goto s4;
        }
      }

      // Reached when the token after READ is not OVERRIDE. Restore returns to the point saved
      // after READ, s3 gets its earlier value back and the rule still succeeds. For example, READ
      // WRITE yields a read type with no OVERRIDE token, and WRITE is not taken.
      if ((state1 & 1U) == 0) {
        b.c.Restore();
        state1 = state1 | 1U;
        s3 = vtos4;
        goto s4;
      }

      b.c.Rollback();
      s5:
      b.c.Reset(index1);
        goto s6;
        s4:
      b.c.SyncParent();
      return CreateTdLockingReadType(
        s2, s3);
      s6:
      ;
      Token /*?*/ s4 = default;
      if (s.MλAlloc(ref b)) {
        index1 = b.c.RootIndex;
        if (b.c.MoveNext()) {
          if (!((object)Miberia.AnsiSql.Parser.Tokens._WRITE is null
            ? false
            : b.c.Value is { } && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WRITE, this, default))) {
            MλFailed(b.c.Value);
          } else {
            MλMatched(b.c.Value);
            s4 = b.c.Value;
            goto s7;
          }
        }
      }

      b.c.Reset(index1);
        goto s8;
        s7:
      b.c.SyncParent();
      return CreateTdLockingWriteType(
        s4);
      s8:
      ;
      Token /*?*/ s5 = default;
      if (s.MλAlloc(ref b)) {
        index1 = b.c.RootIndex;
        if (b.c.MoveNext()) {
          if (!((object)Tokens._SHARE is null
            ? false
            : b.c.Value is { } && b.c.Value.MλMatch(Tokens._SHARE, this, default))) {
            MλFailed(b.c.Value);
          } else {
            MλMatched(b.c.Value);
            s5 = b.c.Value;
            goto s9;
          }
        }
      }

      b.c.Reset(index1);
        goto s10;
        s9:
      b.c.SyncParent();
      return CreateTdLockingShareType(
        s5);
      s10:
      ;
      Token /*?*/ s6 = default;
      if (s.MλAlloc(ref b)) {
        index1 = b.c.RootIndex;
        if (b.c.MoveNext()) {
          if (!((object)Tokens._EXCL is null
            ? false
            : b.c.Value is { } && b.c.Value.MλMatch(Tokens._EXCL, this, default))) {
            MλFailed(b.c.Value);
          } else {
            MλMatched(b.c.Value);
            s6 = b.c.Value;
            goto s11;
          }
        }
      }

      b.c.Reset(index1);
        goto s12;
        s11:
      b.c.SyncParent();
      return CreateTdLockingExclType(
        s6);
      s12:
      ;
      Token /*?*/ s7 = default;
      if (s.MλAlloc(ref b)) {
        index1 = b.c.RootIndex;
        if (b.c.MoveNext()) {
          if (!((object)Tokens._EXCLUSIVE is null
            ? false
            : b.c.Value is { } && b.c.Value.MλMatch(Tokens._EXCLUSIVE, this,
              default))) {
            MλFailed(b.c.Value);
          } else {
            MλMatched(b.c.Value);
            s7 = b.c.Value;
            goto s13;
          }
        }
      }

      b.c.Reset(index1);
        goto s14;
        s13:
      b.c.SyncParent();
      return CreateTdLockingExclusiveType(
        s7);
      s14:
      ;
      // Both LOAD and COMMITTED must match. LOAD followed by any other token, or by nothing, falls
      // to the Reset below and then to the no-match result.
      Token /*?*/ s8 = default;
      Token /*?*/ s9 = default;
      if (s.MλAlloc(ref b)) {
        index1 = b.c.RootIndex;
        if (b.c.MoveNext()) {
          if (!((object)Tokens._LOAD is null
            ? false
            : b.c.Value is { } && b.c.Value.MλMatch(Tokens._LOAD, this, default))) {
            MλFailed(b.c.Value);
          } else {
            MλMatched(b.c.Value);
            s8 = b.c.Value;
            if (b.c.MoveNext()) {
              if (!((object)Miberia.AnsiSql.Parser.Tokens._COMMITTED is null
                ? false
                : b.c.Value is { } && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMITTED, this,
                  default))) {
                MλFailed(b.c.Value);
              } else {
                MλMatched(b.c.Value);
                s9 = b.c.Value;
                goto s15;
              }
            }
          }
        }
      }

      b.c.Reset(index1);
        goto s16;
        s15:
      b.c.SyncParent();
      return CreateTdLockingLoadCommittedType(
        s8, s9);
      s16:
      ;
      // No keyword form matched, so `default` tells the caller that this rule did not apply.
      return default/*?*/;
    }

    /// <summary>
    /// Reads one token: SET gives CreateSet and MULTISET gives CreateMultiset. Any other token
    /// rewinds the cursor and returns `default`.
    /// </summary>
    private TdCreateSetOption /*?*/ CreateOptions(in Fragment<Token> s) {
      CursorForFragment<Token> b = default;
      IndexOf index1 = 0;
      Token /*?*/ s1 = default;
      if (s.MλAlloc(ref b)) {
        index1 = b.c.RootIndex;
        if (b.c.MoveNext()) {
          if (!((object)Miberia.AnsiSql.Parser.Tokens._SET is null
            ? false
            : b.c.Value is { } && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SET, this, default))) {
            MλFailed(b.c.Value);
          } else {
            MλMatched(b.c.Value);
            s1 = b.c.Value;
            goto s2;
          }
        }
      }

      b.c.Reset(index1);
        goto s3;
        s2:
      b.c.SyncParent();
      return CreateSet(
        s1);
      s3:
      ;
      Token /*?*/ s2 = default;
      if (s.MλAlloc(ref b)) {
        index1 = b.c.RootIndex;
        if (b.c.MoveNext()) {
          if (!((object)Miberia.AnsiSql.Parser.Tokens._MULTISET is null
            ? false
            : b.c.Value is { } && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._MULTISET, this,
              default))) {
            MλFailed(b.c.Value);
          } else {
            MλMatched(b.c.Value);
            s2 = b.c.Value;
            goto s4;
          }
        }
      }

      b.c.Reset(index1);
        goto s5;
        s4:
      b.c.SyncParent();
      return CreateMultiset(
        s2);
      s5:
      ;
      return default/*?*/;
    }

    /// <summary>
    /// Ordered choice over seven sub-rules: temporal column, normalize option, derived period
    /// column, table period definition, column definition, dollar-named column definition and table
    /// constraint. The first sub-rule whose result passes MλIsFail is returned, so the order
    /// decides which rule wins when several could parse the same tokens. Putting a broader rule
    /// earlier would hide the ones after it.
    /// </summary>
    protected override ISqlTableElement /*?*/
    TableElement(
    in Fragment<Token> s) {
      CursorForFragment<Token> b = default;
      IndexOf index1 = 0;
      TdTemporalColumn /*?*/
      s1 = default;
      TdTemporalColumn /*?*/
      s2 = default;
      if (s.MλAlloc(ref b)) {
        index1 = b.c.RootIndex;
        // Each attempt saves the cursor and hands the sub-rule a fragment made from it. A failed
        // result is rolled back. A success is synced and committed before the shared
        // SyncParent-and-return exit.
        b.c.Save();
        var z = this;
        var z1 = b.c.CreateFragment();
        s1 = z.TemporalColumn(z1);
        if (MλIsFail<TdTemporalColumn /*?*/>(s1)) {
          b.c.Rollback();
        } else {
          b.c.Sync();
          b.c.Commit();
          s2 = s1;
          goto s3;
        }
      }

      b.c.Reset(index1);
        goto s4;
        s3:
      b.c.SyncParent();
      return s2;
      s4:
      ;
      TdNormalizeOption /*?*/
      s3 = default;
      TdNormalizeOption /*?*/
      s4 = default;
      if (s.MλAlloc(ref b)) {
        index1 = b.c.RootIndex;
        b.c.Save();
        var z2 = this;
        var z3 = b.c.CreateFragment();
        s3 = z2.NormalizeOption(z3);
        if (MλIsFail<TdNormalizeOption /*?*/>(s3)) {
          b.c.Rollback();
        } else {
          b.c.Sync();
          b.c.Commit();
          s4 = s3;
          goto s5;
        }
      }

      b.c.Reset(index1);
        goto s6;
        s5:
      b.c.SyncParent();
      return s4;
      s6:
      ;
      TdDerivedPeriodColumn /*?*/
      s5 = default;
      TdDerivedPeriodColumn /*?*/
      s6 = default;
      if (s.MλAlloc(ref b)) {
        index1 = b.c.RootIndex;
        b.c.Save();
        var z4 = this;
        var z5 = b.c.CreateFragment();
        s5 = z4.DerivedPeriodColumn(z5);
        if (MλIsFail<TdDerivedPeriodColumn /*?*/>(s5)) {
          b.c.Rollback();
        } else {
          b.c.Sync();
          b.c.Commit();
          s6 = s5;
          goto s7;
        }
      }

      // After a failed sub-rule the cursor is reset to the element's start, so the next sub-rule
      // begins at the same token.
      b.c.Reset(index1);
        goto s8;
        s7:
      b.c.SyncParent();
      return s6;
      s8:
      ;
      SqlTablePeriodDefinition /*?*/
      s7 = default;
      SqlTablePeriodDefinition /*?*/
      s8 = default;
      if (s.MλAlloc(ref b)) {
        index1 = b.c.RootIndex;
        b.c.Save();
        var z6 = this;
        var z7 = b.c.CreateFragment();
        s7 = z6.TablePeriodDefinition(in z7);
        if (MλIsFail<SqlTablePeriodDefinition /*?*/>(s7)) {
          b.c.Rollback();
        } else {
          b.c.Sync();
          b.c.Commit();
          s8 = s7;
          goto s9;
        }
      }

      b.c.Reset(index1);
        goto s10;
        s9:
      b.c.SyncParent();
      return s8;
      s10:
      ;
      SqlColumnDefinition /*?*/
      s9 = default;
      SqlColumnDefinition /*?*/
      s10 = default;
      if (s.MλAlloc(ref b)) {
        index1 = b.c.RootIndex;
        b.c.Save();
        var z8 = this;
        var z9 = b.c.CreateFragment();
        s9 = z8.ColumnDefinition(in z9, true);
        if (MλIsFail<SqlColumnDefinition /*?*/>(s9)) {
          b.c.Rollback();
        } else {
          b.c.Sync();
          b.c.Commit();
          s10 = s9;
          goto s11;
        }
      }

      b.c.Reset(index1);
        goto s12;
        s11:
      b.c.SyncParent();
      return s10;
      s12:
      ;
      SqlColumnDefinition /*?*/
      s11 = default;
      SqlColumnDefinition /*?*/
      s12 = default;
      if (s.MλAlloc(ref b)) {
        index1 = b.c.RootIndex;
        b.c.Save();
        var z10 = this;
        var z11 = b.c.CreateFragment();
        s11 = z10.DollarNamedColumnDefinition(in z11);
        if (MλIsFail<SqlColumnDefinition /*?*/>(s11)) {
          b.c.Rollback();
        } else {
          b.c.Sync();
          b.c.Commit();
          s12 = s11;
          goto s13;
        }
      }

      b.c.Reset(index1);
        goto s14;
        s13:
      b.c.SyncParent();
      return s12;
      s14:
      ;
      SqlTableConstraintDefinition /*?*/
      s13 = default;
      SqlTableConstraintDefinition /*?*/
      s14 = default;
      if (s.MλAlloc(ref b)) {
        index1 = b.c.RootIndex;
        b.c.Save();
        var z12 = this;
        var z13 = b.c.CreateFragment();
        s13 = z12.TableConstraintDefinition(in z13);
        if (MλIsFail<SqlTableConstraintDefinition /*?*/>(s13)) {
          b.c.Rollback();
        } else {
          b.c.Sync();
          b.c.Commit();
          s14 = s13;
          goto s15;
        }
      }

      b.c.Reset(index1);
        goto s16;
        s15:
      b.c.SyncParent();
      return s14;
      s16:
      ;
      // Every sub-rule failed, so no table element starts here.
      return default/*?*/;
    }

    /// <summary>
    /// Matches PERIOD FOR, a name, a parenthesized value expression and an optional tail of AS
    /// followed by a system, valid or transaction time. A failure in any required part jumps to
    /// s11, which resets the cursor and returns `default`.
    /// </summary>
    protected virtual TdDerivedPeriodColumn DerivedPeriodColumn(
    in Fragment<Token> s) {
      CursorForFragment<Token> b = default;
      uint state1 = 0;
      IndexOf index1 = 0;
      Token /*?*/ s1 = default;
      Token /*?*/ s2 = default;
      SqlName s3 = default;
      SqlName s4 = default;
      SqlExpr s5 = default;
      SqlExpr s6 = default;
      Token /*?*/ s7 = default;
      TdValidOrTransactionTime /*?*/
      s8 = default;
      TdValidOrTransactionTime /*?*/
      s9 = default;
      (TdValidOrTransactionTime /*?*/ vot,
        Token /*?*/ tkas) vtos10 = (s9, s7);
      if (s.MλAlloc(ref b)) {
        index1 = b.c.RootIndex;
        if (!b.c.MoveNext()) {
          goto s11;
        } else if (((object)Miberia.AnsiSql.Parser.Tokens._PERIOD is null
            ? false
            : b.c.Value is { } && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PERIOD, this,
              default))) {
          goto s12;
        } else {
          MλFailed(b.c.Value);
          goto s11;
        }
        s12:
        MλMatched(b.c.Value);
        s1 = b.c.Value;
        if (!b.c.MoveNext()) {
          goto s11;
        } else if (((object)Miberia.AnsiSql.Parser.Tokens._FOR is null
            ? false
            : b.c.Value is { } && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FOR, this, default))) {
          goto s13;
        } else {
          MλFailed(b.c.Value);
          goto s11;
        }
        s13:
        MλMatched(b.c.Value);
        s2 = b.c.Value;
        // The sub-rule works on a fragment from the saved cursor. If it fails, Rollback undoes the
        // Save before the whole rule gives up at s11.
        b.c.Save();
        var z =
        this;
        var z1 =
        b.c.CreateFragment();
        s3 = z.Name(z1);
        if (MλIsFail<SqlName>(s3)) {
          goto s14;
        } else {
          goto s15;
        }
        s14:
        b.c.Rollback();
        goto s11;
        s15:
        b.c.Sync();
        b.c.Commit();
        s4 = s3;
        b.c.Save();
        var z3 =
        b.c.CreateFragment();
        // Because of `base.`, this call always runs SqlParser's ParenthesizedValueExpression. Any
        // override in TdParser or a subclass is skipped at this point.
        s5 = base.ParenthesizedValueExpression(z3);
        if (MλIsFail<SqlExpr>(s5)) {
          goto s16;
        } else {
          goto s17;
        }
        s16:
        b.c.Rollback();
        goto s11;
        s17:
        b.c.Sync();
        b.c.Commit();
        s6 = s5;
        // Saves the position before the optional AS tail, so Restore can return here if the tail
        // does not fully match.
        b.c.Save();
        // If the expression was the last token, the rule succeeds without the tail and s7 and s9
        // stay default.
        if (!b.c.MoveNext()) {
          state1 |= 1;
          goto s18;
        }

        state1 = state1 & ~1U;
        // Snapshots s9 and s7 before the tail is tried, because s7 is set to the AS token before
        // it is known whether the time clause after it will match.
        vtos10 = (s9, s7);
        if (!((object)Miberia.AnsiSql.Parser.Tokens._AS is null
          ? false
          : b.c.Value is { } && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._AS, this, default))) {
          MλFailed(b.c.Value);
        } else {
          MλMatched(b.c.Value);
          s7 = b.c.Value;
          b.c.Save();
          var z4 =
          this;
          var z5 =
          b.c.CreateFragment();
          s8 = z4.SystemValidOrTransactionTime(z5);
          if (MλIsFail<TdValidOrTransactionTime /*?*/>(s8)) {
            // AS matched but no time clause followed. The inner Save is rolled back, and control
            // falls through to the restore step below with bit 0 still clear.
            b.c.Rollback();
          } else {
            b.c.Sync();
            b.c.Commit();
            s9 = s8;
            goto s18;
          }
        }
      }

      // The tail was only partly matched. Restore rewinds to before AS, and s9 and s7 are reset
      // from vtos10. For example, PERIOD FOR p (a, b) AS x, where x is not accepted, yields a
      // derived period column with no AS token and no time value, and AS is left unread.
      if ((state1 & 1U) == 0) {
        b.c.Restore();
        state1 = state1 | 1U;
        s9 = vtos10.vot;
        s7 = vtos10.tkas;
        goto s18;
      }

      b.c.Rollback();
      s11:
      b.c.Reset(index1);
        goto s21;
        s18:
      b.c.SyncParent();
      // The factory gets the PERIOD and FOR tokens, the name, the expression, and then the AS
      // token and time value, which are default when the tail is absent.
      return CreateDerivedPeriodColumn(
        s1, s2, s4, s6, s7, s9);
      s21:
      ;
      return default(TdDerivedPeriodColumn);
    }

    /// <summary>
    /// First tests for a single SYSTEMTIME token and builds it with CreateSystemTime. Only if that
    /// fails does it defer to ValidOrTransactionTime. A token that matches SYSTEMTIME therefore
    /// never reaches the second rule.
    /// </summary>
    protected virtual TdValidOrTransactionTime /*?*/
    SystemValidOrTransactionTime(
    in Fragment<Token> s) {
      CursorForFragment<Token> b = default;
      IndexOf index1 = 0;
      Token /*?*/ s1 = default;
      TdValidOrTransactionTime /*?*/
      s2 = default;
      TdValidOrTransactionTime /*?*/
      s3 = default;
      if (s.MλAlloc(ref b)) {
        index1 = b.c.RootIndex;
        if (b.c.MoveNext()) {
          if (!((object)Tokens._SYSTEMTIME is null
            ? false
            : b.c.Value is { } && b.c.Value.MλMatch(Tokens._SYSTEMTIME, this,
              default))) {
            MλFailed(b.c.Value);
          } else {
            MλMatched(b.c.Value);
            s1 = b.c.Value;
            goto s2;
          }
        }
      }

      b.c.Reset(index1);
        goto s3;
        s2:
      b.c.SyncParent();
      return CreateSystemTime(
        s1);
      s3:
      ;
      TdValidOrTransactionTime /*?*/
      s4 = default;
      TdValidOrTransactionTime /*?*/
      s5 = default;
      // The cursor was reset after the SYSTEMTIME miss, so ValidOrTransactionTime starts from the
      // rule's first token.
      if (s.MλAlloc(ref b)) {
        index1 = b.c.RootIndex;
        b.c.Save();
        var z = this;
        var z1 = b.c.CreateFragment();
        s4 = z.ValidOrTransactionTime(z1);
        if (MλIsFail<TdValidOrTransactionTime /*?*/>(s4)) {
          b.c.Rollback();
        } else {
          b.c.Sync();
          b.c.Commit();
          s5 = s4;
          goto s6;
        }
      }

      b.c.Reset(index1);
        goto s7;
        s6:
      b.c.SyncParent();
      return s5;
      s7:
      ;
      return default/*?*/;
    }

    /// <summary>
    /// Matches a name, a period type, a not-null attribute, AS and a valid or transaction time, in
    /// that order and all required. Any failure jumps to the shared s6 exit, which resets the
    /// cursor and returns `default`.
    /// </summary>
    protected virtual TdTemporalColumn /*?*/
    TemporalColumn(
    in Fragment<Token> s) {
      CursorForFragment<Token> b = default;
      IndexOf index1 = 0;
      SqlName s1 = default;
      SqlName s2 = default;
      TdPeriodType /*?*/
      s3 = default;
      TdPeriodType /*?*/
      s4 = default;
      TdNotNullAttribute /*?*/
      s5 = default;
      TdNotNullAttribute /*?*/
      s6 = default;
      Token /*?*/ s7 = default;
      TdValidOrTransactionTime /*?*/
      s8 = default;
      TdValidOrTransactionTime /*?*/
      s9 = default;
      if (s.MλAlloc(ref b)) {
        index1 = b.c.RootIndex;
        b.c.Save();
        var z = this;
        var z1 = b.c.CreateFragment();
        s1 = z.Name(z1);
        if (MλIsFail<SqlName>(s1)) {
          b.c.Rollback();
        } else {
          b.c.Sync();
          b.c.Commit();
          s2 = s1;
          // Each sub-rule call saves the cursor first and rolls it back on failure, so a partial
          // match of a sub-rule never advances the outer cursor before the whole column is
          // rejected.
          b.c.Save();
          var z2 =
          b.c.CreateFragment();
          s3 = PeriodType(z2);
          if (MλIsFail<TdPeriodType /*?*/>(s3)) {
            goto s4;
          } else {
            goto s5;
          }
          s4:
          b.c.Rollback();
          goto s6;
          s5:
          b.c.Sync();
          b.c.Commit();
          s4 = s3;
          b.c.Save();
          var z3 =
          this;
          var z4 =
          b.c.CreateFragment();
          // NotNull is required here. If it fails, the whole temporal column fails, and
          // TableElement then moves on to its other alternatives.
          s5 = z3.NotNull(z4);
          if (MλIsFail<TdNotNullAttribute /*?*/>(s5)) {
            goto s7;
          } else {
            goto s8;
          }
          s7:
          b.c.Rollback();
          goto s6;
          s8:
          b.c.Sync();
          b.c.Commit();
          s6 = s5;
          // Running out of tokens before AS counts as a failure, the same as a token that is not
          // AS.
          if (!b.c.MoveNext()) {
            goto s6;
          } else if (((object)Miberia.AnsiSql.Parser.Tokens._AS is null
              ? false
              : b.c.Value is { } && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._AS, this, default))) {
            goto s9;
          } else {
            MλFailed(b.c.Value);
            goto s6;
          }
          s9:
          MλMatched(b.c.Value);
          s7 = b.c.Value;
          b.c.Save();
          var z5 =
          this;
          var z6 =
          b.c.CreateFragment();
          s8 = z5.ValidOrTransactionTime(z6);
          if (MλIsFail<TdValidOrTransactionTime /*?*/>(s8)) {
            goto s10;
          } else {
            goto s11;
          }
          s10:
          b.c.Rollback();
          goto s6;
          s11:
          b.c.Sync();
          b.c.Commit();
          s9 = s8;
          goto s12;
        }
      }

      // Shared failure exit for every required step. It is reached by fall-through when the cursor
      // cannot be allocated or Name fails, and by goto from the later steps.
      s6:
      b.c.Reset(index1);
        goto s13;
      s12:
      b.c.SyncParent();
      // The factory receives the name, the period type, the not-null attribute, the AS token and
      // the time value. None of them can be default on this path.
      return CreateTemporalColumn(
        s2, s4, s6, s7, s9);
      s13:
      ;
      return default/*?*/;
    }
  }
}
#pragma warning restore 162, 219, 414
