/*
 * Recursive-descent rules of a T-SQL parser for THROW, RAISERROR with its WITH options, and IF
 * with ELSE IF and ELSE branches. Each rule binds a cursor to the token fragment it is given and
 * matches keywords one token at a time. Nested rules get a sub-fragment between Save and Commit or
 * Rollback, so a failed sub-rule leaves the cursor where it was. On success a rule calls
 * SyncParent and builds its node through a Create or To factory method. On failure it resets to
 * the root index and returns default, which callers detect with MλIsFail; optional parts use a bit
 * in a _0_choices mask so the "absent" branch is taken at most once.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

using static Zenletia.Matchine.Runtime.MatcherOps;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using static Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.Transact.Parser
{
  public partial class TSqlParser: SqlParser
  {
    /// <summary>
    /// Matches THROW and then a comma-separated list of expressions. The bounds 0 and int.MaxValue
    /// given to Seq let the list have any length, including none. Any failure ends at the reset
    /// below, and the method returns default.
    /// </summary>
    protected virtual TSqlThrowStatement ThrowStatement(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int _0_root = 0;
      Token throwKeyword = default;
      IList<SqlExpr> args = default;
      IList<Token> _1_comma = default;

      // If MλAlloc cannot bind c to the fragment, control falls through to the reset and the
      // default return.
      if (s.MλAlloc(ref c))
      {
        _0_root = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (!(c.c.Value?.MλMatch(Tokens._THROW, this) ?? false))
            this.MλFailed(c.c.Value);
          else
          {
            this.MλMatched(c.c.Value);
            throwKeyword = c.c.Value;
            // The mark after THROW lets a failing argument list be rolled back before the whole
            // rule resets.
            c.c.Save();
            { // _2_seq for #0
              var s2 = c.c.CreateFragment();
              // Expressions go to args and separators go to _1_comma as two parallel lists. For
              // example, THROW a, b, c yields three expressions and two commas.
              var __lphl_accept_10 = !Seq(this, ref s2, new SequenceElementParser<SqlExpr, TSqlParser>((p, f) => p.Expression(ref f)), SqlTokens._COMMA, ref args, ref _1_comma, false, 0, int.MaxValue).MλIsFail();

              if (__lphl_accept_10)
              {
                // Sync takes over the position the sub-fragment reached, and Commit drops the
                // mark. Every successful sub-rule below is followed by this same pair.
                c.c.Sync();
                c.c.Commit();
                goto __label_8;
              }
              c.c.Rollback();
            }
            // End of _2_seq for #0
          }
        }
      }
      // Every failure path lands here, including a missing token and a first token that is not
      // THROW.
      c.c.Reset(_0_root);
      goto end;

    __label_8:

      c.c.SyncParent();
      return CreateThrowStatement(
        throwKeyword,
        args,
        _1_comma);

    end:

      return default;
    }

    /// <summary>
    /// Matches RAISERROR, then a required argument list, then an optional WITH clause. A bare
    /// RAISERROR with no argument list fails, because a failed ArgumentList jumps to the reset.
    /// </summary>
    protected virtual ISqlTopLevelStatement RaiserrorStatement(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;

      uint _0_choices = 0U;
      int _1_root = 0;
      Token keyword = default;
      SqlArgumentList _2_argList = default;
      SqlArgumentList argList = default;
      TSqlWithRaiserrorOption _3_error = default;
      TSqlWithRaiserrorOption error = default;
      TSqlWithRaiserrorOption _4_option = error;

      if (s.MλAlloc(ref c))
      {
        _1_root = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (!(c.c.Value?.MλMatch(Tokens._RAISERROR, this) ?? false))
            this.MλFailed(c.c.Value);
          else
          {
            this.MλMatched(c.c.Value);
            keyword = c.c.Value;
            c.c.Save();
            _2_argList = ArgumentList(c.c.CreateFragment());
            if (_2_argList.MλIsFail())
            {
              c.c.Rollback();
              goto __label_3;
            }
            c.c.Sync();
            c.c.Commit();
            goto __label_0;

          __label_0:

            argList = _2_argList;
            // This outer mark is where Restore returns to when the WITH clause turns out to be
            // absent. The inner Save below belongs to the WithRaiserrorOption attempt itself.
            c.c.Save();
            // Clear bit 0 on _0_choices
            _0_choices = _0_choices & ~1U;
            // _4_option keeps the value error had before the attempt (default), so the absent
            // branch can put it back.
            _4_option = error;
            c.c.Save();
            _3_error = WithRaiserrorOption(c.c.CreateFragment());
            if (_3_error.MλIsFail())
            {
              c.c.Rollback();
              goto __label_1;
            }
            c.c.Sync();
            c.c.Commit();
            error = _3_error;
            goto __label_2;

          __label_1:

            if ((_0_choices & (1U << 0)) == 0)
            {
              // Reached when WITH parsing failed and its inner mark was already rolled back.
              // Setting bit 0 limits this fallback to one use, Restore rewinds to the outer mark,
              // and error keeps its prior value. A statement with no WITH clause therefore still
              // succeeds with a null option.
              _0_choices = _0_choices | (1U << 0);
              c.c.Restore();
              error = _4_option;
              goto __label_2;
            }
            c.c.Rollback();
            goto __label_3;

          __label_2:

            c.c.SyncParent();
            return CreateRaiserrorStatement(
              keyword,
              argList,
              error);
          }
        }
      }

    __label_3:

      c.c.Reset(_1_root);
      goto end;

    end:

      return default;
    }

    /// <summary>
    /// Matches WITH followed by one or more RAISERROR options separated by commas. If the first
    /// option fails, the rollback falls through to the reset, so WITH alone is rejected.
    /// </summary>
    protected virtual TSqlWithRaiserrorOption WithRaiserrorOption(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int _0_root = 0;
      Token withKeyword = default;

      IList<TSqlRaiserrorOptionKeyword> keywords = default;
      IList<Token> _1_comma = default;

      TSqlRaiserrorOptionKeyword _2_keyword = default;
      (int optionKeyword, int comma) backup = default;

      if (s.MλAlloc(ref c))
      {
        _0_root = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (!(c.c.Value?.MλMatch(SqlTokens._WITH, this) ?? false))
            this.MλFailed(c.c.Value);
          else
          {
            this.MλMatched(c.c.Value);
            withKeyword = c.c.Value;
            c.c.Save();
            {
              // _4_seq for #0
              var _3_keyword = RaiserrorOption(c.c.CreateFragment());
              if (_3_keyword.MλIsFail())
                c.c.Rollback();
              else
              {
                c.c.Sync();
                c.c.Commit();

                // Each loop pass tries one "comma option" pair under its own Save. A pass either
                // commits both tokens or leaves through break or __label_6.
                AddBinding(ref keywords, _3_keyword);
                while (true)
                {
                  // group for element after #0
                  c.c.Save();
                  if (!c.c.MoveNext())
                    goto __label_6;
                  // Records the list lengths before this pass adds anything, so a pass that fails
                  // halfway can be trimmed back.
                  backup = (keywords?.Count ?? 0, _1_comma?.Count ?? 0);

                  if (!(c.c.Value?.MλMatch(SqlTokens._COMMA, this) ?? false))
                  {
                    this.MλFailed(c.c.Value);
                    break;
                  }
                  this.MλMatched(c.c.Value);
                  // The comma is added before its option is known to parse. This early add is why
                  // the lengths are trimmed after the loop.
                  AddBinding(ref _1_comma, c.c.Value);
                  c.c.Save();
                  { // _5_seq for #1
                    _2_keyword = RaiserrorOption(c.c.CreateFragment());
                    if (_2_keyword.MλIsFail())
                    {
                      c.c.Rollback();
                      break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                  }
                  // End of _5_seq for #1
                  AddBinding(ref keywords, _2_keyword);
                  // A complete pair drops this pass's mark, and the loop tries the next pair.
                  c.c.Commit();
                }
                // End of group for element after #0
                SetLength(keywords, backup.optionKeyword);
                SetLength(_1_comma, backup.comma);
              // Also reached directly when no token follows the last option. Rollback rewinds this
              // pass's mark, leaving an unmatched comma and anything after it for the caller.
              __label_6:

                c.c.Rollback();

                goto __label_7;
              }
            }
            // End of _4_seq for #0
          }
        }
      }
      c.c.Reset(_0_root);
      goto end;

    __label_7:

      c.c.SyncParent();
      return CreateWithRaiserrorOption(
        withKeyword,
        keywords,
        _1_comma);

    end:

      return default;
    }

    /// <summary>
    /// Accepts exactly one token, which must be LOG, NOWAIT or SETERROR, and converts it with
    /// ToRaiserrorOptionKeyword.
    /// </summary>
    protected virtual TSqlRaiserrorOptionKeyword RaiserrorOption(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;

      uint _0_choices = 0U;
      int _1_root = 0;
      Token keyword = default;

      if (!s.MλAlloc(ref c))
        goto end;

      _1_root = c.c.RootIndex;
      if (!c.c.MoveNext())
        goto __label_5;

      // All three alternatives are tested against this same current token with no further
      // MoveNext. A LOG mismatch therefore moves on to checking the same token for NOWAIT.
      c.c.Save();

      // Clear bit 1 on _0_choices
      _0_choices = _0_choices & ~(1U << 1);
      // Clear bit 0 on _0_choices
      _0_choices = _0_choices & ~1U;
      if (!(c.c.Value?.MλMatch(SqlTokens._LOG, this) ?? false))
      {
        this.MλFailed(c.c.Value);
        goto __label_1;
      }
      this.MλMatched(c.c.Value);

    __label_0:

      keyword = c.c.Value;
      goto __label_8;

    __label_1:

      if ((_0_choices & (1U << 0)) == 0)
      {
        // Bit 0 guards the NOWAIT alternative and bit 1 guards SETERROR, so each alternative is
        // tried once before the rule gives up.
        _0_choices = _0_choices | (1U << 0);

        if (c.c.Value?.MλMatch(Tokens._NOWAIT, this) ?? false)
        {
          this.MλMatched(c.c.Value);
          goto __label_0;
        }
        else
          this.MλFailed(c.c.Value);
      }

      if ((_0_choices & (1U << 1)) == 0)
      {
        _0_choices = _0_choices | (1U << 1);

        if (c.c.Value?.MλMatch(Tokens._SETERROR, this) ?? false)
        {
          this.MλMatched(c.c.Value);
          goto __label_0;
        }
        else
          this.MλFailed(c.c.Value);
      }
      // No alternative matched, for example FOO in WITH LOG, FOO. The rule rewinds and returns
      // default, and its caller's loop stops there.
      c.c.Rollback();

    __label_5:

      c.c.Reset(_1_root);
      goto end;

    __label_8:

      c.c.SyncParent();
      return ToRaiserrorOptionKeyword(
        keyword);

    end:

      return default;
    }

    /// <summary>
    /// Matches IF, a condition, exactly one statement, any number of ELSE IF branches, and an
    /// optional ELSE. If this parse fails, it falls back to recovery.
    /// </summary>
    protected override SqlBaseIf IfStat(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;

      uint _0_choices = 0U;
      int _1_root = 0;
      Token ifKeyword = default;
      SqlExpr _2_condition = default;
      SqlExpr condition = default;
      ISqlStatement _4_tmp_1_stmt = default;
      IList<ISqlStatement> tmp_1_stmts = default;
      SqlElseIf _5_tmp_2_elseIf = default;
      IList<SqlElseIf> tmp_2_elseIfs = default;
      SqlElse _6_tmp_3_else = default;
      SqlElse tmp_3_else = default;
      SqlElse tmp_3_OPT = tmp_3_else;
      int _3_len = 0;

      if (s.MλAlloc(ref c))
      {
        _1_root = c.c.RootIndex;
        if (!c.c.MoveNext())
          goto __label_11;
        if (!(c.c.Value?.MλMatch(SqlTokens._IF_, this) ?? false))
          this.MλFailed(c.c.Value);
        else
        {
          this.MλMatched(c.c.Value);
          ifKeyword = c.c.Value;
          c.c.Save();
          {
            // _7_seq for #0
            _2_condition = Expression(c.c.CreateFragment());
            if (_2_condition.MλIsFail())
            {
              c.c.Rollback();
              goto __label_11;
            }
            c.c.Sync();
            c.c.Commit();
          }
          // End of _7_seq for #0
          condition = _2_condition;
          c.c.Save();
          {
            // _8_seq for #0
            _4_tmp_1_stmt = LanguageStatement(c.c.CreateFragment(), StatementFollow);
            if (_4_tmp_1_stmt.MλIsFail())
            {
              c.c.Rollback();
              goto __label_11;
            }
            c.c.Sync();
            c.c.Commit();
          }
          // End of _8_seq for #0
          AddBinding(ref tmp_1_stmts, _4_tmp_1_stmt);
          // _3_len tracks the ELSE IF count after the last committed branch; a null list counts as
          // 0.
          _3_len = tmp_2_elseIfs?.Count ?? 0;
          while (true)
          {
            c.c.Save();
            // ElseIf must be tried before Else because both begin with ELSE. For ELSE SELECT 1,
            // ElseIfStart fails on SELECT and rolls back, which ends the loop, and Else then
            // consumes the ELSE.
            _5_tmp_2_elseIf = ElseIf(c.c.CreateFragment());
            if (_5_tmp_2_elseIf.MλIsFail())
            {
              c.c.Rollback();
              break;
            }
            c.c.Sync();
            c.c.Commit();
            AddBinding(ref tmp_2_elseIfs, _5_tmp_2_elseIf);
            _3_len = tmp_2_elseIfs?.Count ?? 0;
          }
          // A failed ElseIf adds nothing to the list, so this trims it to the count from the last
          // successful pass.
          SetLength(tmp_2_elseIfs, _3_len);
          c.c.Save();
          // Clear bit 0 on _0_choices
          _0_choices = _0_choices & ~1U;
          // The optional ELSE follows the same pattern as the RAISERROR option: tmp_3_OPT holds
          // the prior value for the absent branch.
          tmp_3_OPT = tmp_3_else;
          c.c.Save();
          {
            // _9_seq for #1
            _6_tmp_3_else = Else(c.c.CreateFragment());
            if (_6_tmp_3_else.MλIsFail())
            {
              c.c.Rollback();
              goto __label_12;
            }
            c.c.Sync();
            c.c.Commit();

            tmp_3_else = _6_tmp_3_else;
            goto __label_9;
          }
        __label_12:

          if ((_0_choices & (1U << 0)) == 0)
          {
            // No ELSE branch. The cursor is restored to the mark before the attempt, and the
            // statement succeeds with tmp_3_else left at its prior value.
            _0_choices = _0_choices | (1U << 0);
            c.c.Restore();
            tmp_3_else = tmp_3_OPT;
            goto __label_9;
          }
          c.c.Rollback();
          goto __label_11;
        }
      }
      else
        goto __label_11;

    __label_11:

      c.c.Reset(_1_root);
      goto end;

    __label_9:

      c.c.SyncParent();
      return CreateIfStatement(
        ifKeyword,
        condition,
        tmp_1_stmts,
        tmp_2_elseIfs,
        tmp_3_else);

    end:

      SqlBaseIf _10_alt_0 = default;
      SqlBaseIf _11_alt_0 = default;

      // Only failure paths reach end, since success returns earlier. TryRecover gets the original
      // fragment and returns a recovered SqlBaseIf, or default if recovery also fails.
      _10_alt_0 = TryRecover(s, IfRecovery, SqlBaseIf.Factory);
      if (!_10_alt_0.MλIsFail())
      {
        _11_alt_0 = _10_alt_0;
        return _11_alt_0;
      }
      return default;
    }

    /// <summary>
    /// Matches ELSE immediately followed by IF as two plain tokens. If ELSE is followed by anything
    /// else, the rule resets and fails.
    /// </summary>
    protected override ISqlElseIfStart ElseIfStart(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;

      int _0_root = 0;
      Token elseKeyword = default;
      Token ifKeyword = default;

      if (s.MλAlloc(ref c))
      {
        _0_root = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (!(c.c.Value?.MλMatch(SqlTokens._ELSE, this) ?? false))
            this.MλFailed(c.c.Value);
          else
          {
            this.MλMatched(c.c.Value);
            elseKeyword = c.c.Value;
            if (c.c.MoveNext())
            {
              if (!(c.c.Value?.MλMatch(SqlTokens._IF_, this) ?? false))
                this.MλFailed(c.c.Value);
              else
              {
                this.MλMatched(c.c.Value);
                ifKeyword = c.c.Value;
                goto __label_7;
              }
            }
          }
        }
      }
      c.c.Reset(_0_root);
      goto end;

    __label_7:

      c.c.SyncParent();
      return CreateElseIfStartDefinition(
        elseKeyword,
        ifKeyword);

    end:

      return default;
    }

    /// <summary>
    /// Matches an ELSE IF start, a condition, an optional THEN and one statement, and collects the
    /// statement into tmp_0_stmts.
    /// </summary>
    protected override SqlElseIf ElseIf(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;

      uint _0_choices = 0U;
      int _1_root = 0;
      ISqlElseIfStart elseIfStart = default;
      ISqlElseIfStart _2_elseIfStart = default;
      SqlExpr expr = default;
      SqlExpr _3_expr = default;

      Token thenKeyword = default;
      Token _4_thenKeyword = thenKeyword;
      ISqlStatement _5_stmt = default;
      IList<ISqlStatement> tmp_0_stmts = default;

      if (!s.MλAlloc(ref c))
        goto end;

      _1_root = c.c.RootIndex;
      c.c.Save();
      _2_elseIfStart = ElseIfStart(c.c.CreateFragment());
      if (_2_elseIfStart.MλIsFail())
      {
        c.c.Rollback();
        goto __label_15;
      }
      c.c.Sync();
      c.c.Commit();
      elseIfStart = _2_elseIfStart;
      c.c.Save();
      _3_expr = Expression(c.c.CreateFragment());
      if (_3_expr.MλIsFail())
      {
        c.c.Rollback();
        goto __label_15;
      }
      c.c.Sync();
      c.c.Commit();
      expr = _3_expr;

      c.c.Save();
      // No token follows the condition. Bit 0 is set so THEN is treated as absent, and a later
      // statement failure ends the rule rather than retrying.
      if (!c.c.MoveNext())
      {
        // Set bit 0 on _0_choices
        _0_choices = _0_choices | 1U;
        goto __label_16;
      }

      // Clearing bit 0 here allows one retry in which this position is read as the statement start
      // instead of as THEN.
      _0_choices = _0_choices & ~1U;
      _4_thenKeyword = thenKeyword;
      // A token other than THEN jumps to __label_13. Bit 0 is still clear there, so the cursor is
      // restored and the statement is parsed from that token.
      if (!(c.c.Value?.MλMatch(SqlTokens._THEN, this) ?? false))
      {
        this.MλFailed(c.c.Value);
        goto __label_13;
      }
      this.MλMatched(c.c.Value);
      thenKeyword = c.c.Value;

    __label_16:

      c.c.Save();
      _5_stmt = LanguageStatement(c.c.CreateFragment(), StatementFollow);
      if (_5_stmt.MλIsFail())
        c.c.Rollback();
      else
      {
        c.c.Sync();
        c.c.Commit();
        AddBinding(ref tmp_0_stmts, _5_stmt);
        goto __label_14;
      }

    __label_13:

      if ((_0_choices & (1U << 0)) == 0)
      {
        // Also reached when THEN matched but the statement after it failed. The cursor is rewound
        // to before THEN, thenKeyword returns to default, and the statement is parsed once more
        // from that position. With bit 0 now set, a second failure rolls back and fails the rule.
        c.c.Restore();
        // Set bit 0 on _0_choices
        _0_choices = _0_choices | 1U;
        thenKeyword = _4_thenKeyword;
        goto __label_16;
      }
      c.c.Rollback();

    __label_15:

      c.c.Reset(_1_root);
      goto end;

    __label_14:

      c.c.SyncParent();
      return CreateElseIf(
        elseIfStart,
        expr,
        thenKeyword,
        tmp_0_stmts);

    end:

      return default;
    }

    /// <summary>
    /// Matches ELSE followed by exactly one statement. If the statement fails, the rule rewinds to
    /// its root and returns default.
    /// </summary>
    protected override SqlElse Else(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;

      int _0_root = 0;
      Token elseKeyword = default;
      ISqlStatement _1_stmt = default;
      ISqlStatement stmt = default;

      if (s.MλAlloc(ref c))
      {
        _0_root = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (!(c.c.Value?.MλMatch(SqlTokens._ELSE, this) ?? false))
            this.MλFailed(c.c.Value);
          else
          {
            this.MλMatched(c.c.Value);
            elseKeyword = c.c.Value;
            c.c.Save();
            _1_stmt = LanguageStatement(c.c.CreateFragment(), StatementFollow);
            if (_1_stmt.MλIsFail())
              c.c.Rollback();
            else
            {
              c.c.Sync();
              c.c.Commit();
              stmt = _1_stmt;
              goto __label_17;
            }
          }
        }
      }
      c.c.Reset(_0_root);
      goto end;

    __label_17:

      c.c.SyncParent();
      return CreateElse(
        elseKeyword,
        stmt);

    end:

      return default;
    }
  }
}
