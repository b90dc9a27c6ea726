/*
 * Parses a WHILE loop body, a FETCH statement, simple data type names and type-alias keywords for
 * the partial TSqlParser, each as an override. Each method allocates a cursor over the input
 * fragment and tries its alternatives in order. For every optional element, a bit in _targetState_
 * records whether the parse without that element has already been tried. When a later step fails,
 * control jumps back, restores the cursor, drops that optional value and resumes. A successful
 * match calls SyncParent and passes the collected tokens and sub-results to a Create... or
 * ToSqlTypeAlias factory; SimpleDataType relies on TypeAliasKeyword for its keyword part.
 */
#pragma warning disable
namespace Miberia.Transact.Parser
{
  using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using static Zenletia.Matchine.Runtime.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

  public partial class TSqlParser
  {
#region NonTerminalMethods
    /// <summary>
    /// Tries a block form first: BlockBegin, then BodyStatement repeatedly until one fails, then an
    /// END token. If that form fails anywhere, the cursor goes back to its entry index and a single
    /// LanguageStatement is tried instead. That statement is wrapped in a one-element list with
    /// null begin and end tokens. If both forms fail, default is returned.
    /// </summary>
    protected override SqlBaseLoopBody WhileBody(in Fragment<Token> s)
    {
      CursorForFragment<Token> _cursor = default;
      uint _targetState_ = 0;
      var _index = 0;
      Token _begin = default;
      Token _loop_begin = default;
      ISqlStatement _elem = default;
      IList<ISqlStatement> _seq = default;
      Token _end = default;
      var _seq_len = 0;

      if (s.MλAlloc(out _cursor))
      {
        _index = _cursor.RootIndex;
        _cursor.Save();
        var __cursor = _cursor.CreateFragment();
        _begin = BlockBegin(__cursor);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_begin))
        {
          _cursor.Rollback();
        }
        else
        {
          _cursor.Sync();
          _cursor.Commit();
          _loop_begin = _begin;
          // Bit 0 records whether the loop bound any statement. A block with no body statement
          // leaves it clear, so END is not checked and control falls through to the
          // single-statement form.
          _targetState_ &= ~1U;
          _seq_len = _seq?.Count ?? 0;
          while (true)
          {
            _cursor.Save();
            {
              __cursor = _cursor.CreateFragment();
              _elem = BodyStatement(__cursor, (SqlParser.EndBlockFollow + SColonFollow));
              if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_elem))
              {
                // A failed statement only ends the loop: the rollback discards what that attempt
                // consumed, and the statements already bound stay in _seq.
                _cursor.Rollback();
                break;
              }
              _cursor.Sync();
              _cursor.Commit();
            }
            AddBinding(ref _seq, _elem);
            _targetState_ |= 1U;
            // The running count is kept so that SetLength receives the number of statements
            // actually bound once the loop stops.
            _seq_len = _seq?.Count ?? 0;
          }
          if ((_targetState_ & 1U) != 0)
          {
            SetLength(_seq, _seq_len);
            if (_cursor.MoveNext())
            {
              // After at least one statement the next token must be END. Any other token, or
              // running out of tokens, abandons the block form.
              if (!(_cursor.Value?.MλMatch(SqlTokens._END_, this, default) ?? false))
              {
                MλFailed(_cursor.Value);
              }
              else
              {
                MλMatched(_cursor.Value);
                _end = _cursor.Value;
                goto _matches_;
              }
            }
          }
        }
      }
      // Returns to the index taken at entry so the single-statement form starts over from the
      // first token, ignoring whatever the block attempt consumed.
      _cursor.Reset(_index);
      goto _begin_iteration_;
    _matches_:
      _cursor.SyncParent();
      return CreateWhileBeginEndBody(_loop_begin, _seq, _end);

    _begin_iteration_:
      ISqlStatement _elem_iteration = default;
      IList<ISqlStatement> _seq_iteration = default;

      if (s.MλAlloc(out _cursor))
      {
        _index = _cursor.RootIndex;
        _cursor.Save();
        {
          var __cursor = _cursor.CreateFragment();
          _elem_iteration = LanguageStatement(ref __cursor, StatementFollow);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_elem_iteration))
          {
            _cursor.Rollback();
          }
          else
          {
            _cursor.Sync();
            _cursor.Commit();
            AddBinding(ref _seq_iteration, _elem_iteration);
            goto _matches_iteration_;
          }
        }
      }
      _cursor.Reset(_index);
      goto _end_;
    _matches_iteration_:
      _cursor.SyncParent();
      // The single-statement form has no begin or end tokens, so both arguments are null.
      var val = CreateWhileBeginEndBody(null, _seq_iteration, null);
      
      return val;

    _end_:;
      return default;
    }

    /// <summary>
    /// Parses what follows an already consumed FETCH token: an optional orientation, an optional
    /// GLOBAL, a required FetchTarget and an optional FetchStatementAction. Bits 2, 1 and 0 of
    /// _targetState_ mark that the form without the orientation, without GLOBAL or without the
    /// action has been tried. The labels below chain those retries from the innermost optional
    /// element outward.
    /// </summary>
    protected override ISqlTopLevelStatement FetchStatement(Token fetch, in Fragment<Token> s)
    {
      CursorForFragment<Token> _cursor = default;
      uint _targetState_ = 0;
      var _index = 0;
      SqlCursorFetchOrientation _orientation = default;
      SqlCursorFetchOrientation _orientation_g_opt = null;
      Token _global = default;
      SqlFetchTarget _target = default;
      SqlFetchTarget _target_g_opt = null;
      SqlFetchStatementAction _action = default;
      SqlFetchStatementAction _action_g_opt = null;
      // Each backup holds its optional value from before the attempt, so a retry without that
      // element can reset the value to null.
      SqlFetchStatementAction _action_g_opt_backup = _action_g_opt;
      var _global_backup = _global;
      var _orientation_g_opt_backup = _orientation_g_opt;

      if (!s.MλAlloc(out _cursor))
      {
        goto end_first;
      }
      _index = _cursor.RootIndex;
      _cursor.Save();
      _targetState_ &= ~(1U << 2);
      _orientation_g_opt_backup = _orientation_g_opt;
      _cursor.Save();
      var __cursor = _cursor.CreateFragment();
      // If CursorFetchOrientation fails, end_orientation sets bit 2, restores the cursor and
      // resumes at L_0 with no orientation. If it succeeds but a later element fails, the same
      // jump retries everything after it without the orientation.
      _orientation = CursorFetchOrientation(ref __cursor);
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_orientation))
      {
        _cursor.Rollback();
        goto end_orientation;
      }
      _cursor.Sync();
      _cursor.Commit();
      _orientation_g_opt = _orientation;
    L_0:
      _cursor.Save();
      // With no token left, bit 1 is set, so no retry without GLOBAL is queued for this pass.
      if (!_cursor.MoveNext())
      {
        _targetState_ |= 1U << 1;
      }
      else
      {
        _targetState_ &= ~(1U << 1);
        _global_backup = _global;
        if (!(_cursor.Value?.MλMatch(SqlTokens._GLOBAL, this, default) ?? false))
        {
          MλFailed(_cursor.Value);
          // A token other than GLOBAL leads to end_alternatives. That path restores the cursor so
          // the same token is offered to FetchTarget, with _global cleared.
          goto end_alternatives;
        }
        MλMatched(_cursor.Value);
        _global = _cursor.Value;
      }

    L_1:
      _cursor.Save();
      __cursor = _cursor.CreateFragment();
      // If FetchTarget fails after GLOBAL was taken, end_alternatives retries once from the token
      // before GLOBAL. A failure after that retry moves out to the orientation retry.
      _target = FetchTarget(ref __cursor);
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_target))
      {
        _cursor.Rollback();
        goto end_alternatives;
      }
      _cursor.Sync();
      _cursor.Commit();
      _target_g_opt = _target;
      _cursor.Save();
      _targetState_ &= ~(1U << 0);
      _action_g_opt_backup = _action_g_opt;
      _cursor.Save();
      __cursor = _cursor.CreateFragment();
      _action = FetchStatementAction(ref __cursor);
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_action))
      {
        _cursor.Rollback();
      }
      else
      {
        _cursor.Sync();
        _cursor.Commit();
        _action_g_opt = _action;
        goto _matches_;
      }

    _first_0:
      if ((_targetState_ & 1U) == 0)
      {
        _targetState_ |= 1U;
        _cursor.Restore();
        _action_g_opt = _action_g_opt_backup;
        goto _matches_;
      }
      _cursor.Rollback();

    //[alternatives]
    end_alternatives:
      if ((_targetState_ & (1U << 1)) == 0)
      {
        _cursor.Restore();
        _targetState_ |= 1U << 1;
        _global = _global_backup;
        goto L_1;
      }
      _cursor.Rollback();
    end_orientation:
      if ((_targetState_ & (1U << 2)) == 0)
      {
        _targetState_ |= 1U << 2;
        _cursor.Restore();
        _orientation_g_opt = _orientation_g_opt_backup;
        goto L_0;
      }
      _cursor.Rollback();
      // Every retry has been used, so the cursor is reset to the entry index and default is
      // returned.
      _cursor.Reset(_index);
      goto end_first;

      //[matches]
    _matches_:
      _cursor.SyncParent();
      return CreateFetchStatement(fetch, _orientation_g_opt, _global, _target_g_opt, _action_g_opt);

    end_first:;
      return default;
    }

    /// <summary>
    /// Tries two forms in order. The first is a single bracketed-identifier token plus an optional
    /// DataTypeSize, built by CreateTSqlBracketedSimpleDataType. The second is an optional
    /// "SimpleName ." schema prefix, an optional '[', a required TypeAliasKeyword, a ']' taken only
    /// after '[', and an optional DataTypeSize, built by CreateTSqlSimpleDataType.
    /// </summary>
    protected override SqlDataType SimpleDataType(in Fragment<Token> s)
    {
      CursorForFragment<Token> _cursor = default;
      uint _targetState_ = 0;
      var _index = 0;
      Token _ident = default;
      SqlDataTypeSize _size = default;
      SqlDataTypeSize _size_g_opt = null;
      var _size_g_opt_backup = _size_g_opt;
      if (s.MλAlloc(out _cursor))
      {
        _index = _cursor.RootIndex;
        if (!_cursor.MoveNext())
        {
          goto _block_0;
        }
        // A missing or non-bracketed first token abandons the first form at _block_0, where the
        // cursor is reset for the second form.
        if (!(_cursor.Value?.MλMatch(Tokens._BRACKETEDIDENT, this, default) ?? false))
        {
          MλFailed(_cursor.Value);
          goto _block_0;
        }
        MλMatched(_cursor.Value);
        _ident = _cursor.Value;
        _cursor.Save();
        _targetState_ &= ~1U;
        _size_g_opt_backup = _size_g_opt;
        _cursor.Save();
        {
          var __cursor = _cursor.CreateFragment();
          _size = DataTypeSize(ref __cursor);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_size))
          {
            _cursor.Rollback();
          }
          else
          {
            _cursor.Sync();
            _cursor.Commit();
            _size_g_opt = _size;
            goto _end_;
          }
        }
      }

    //[alternatives]
      if ((_targetState_ & 1U) == 0)
      {
        // Reached when DataTypeSize fails after the bracketed name. Bit 0 is still clear, so the
        // name is accepted without a size and the cursor is restored to just after it.
        _targetState_ |= 1U;
        _cursor.Restore();
        _size_g_opt = _size_g_opt_backup;
        goto _end_;
      }
      _cursor.Rollback();
    _block_0:
      _cursor.Reset(_index);
      goto _end_0;

      //[end]
    _end_:
      _cursor.SyncParent();
      return CreateTSqlBracketedSimpleDataType(_ident, _size_g_opt);

    _end_0:;
      // The second form shares _targetState_ with the first but uses only bit 4 (schema), bit 3
      // ('['), bit 2 (']') and bit 1 (size).
      SqlName _schema_name = null;
      SqlName _schema = null;
      Token _dot = null;
      Token _lbrack = null;
      SqlTypeAliasKeywordBase _alias = default;
      SqlTypeAliasKeywordBase _alias_g_opt = null;
      Token _rbrack = null;
      SqlDataTypeSize _type_size = default;
      SqlDataTypeSize _type_size_g_opt = null;
      var _type_size_g_opt_backup = _type_size_g_opt;
      var _rbrack_backup = _rbrack;
      var _lbrack_backup = _lbrack;
      Token _dot_backup = null;
      SqlName _schema_backup = null;

      if (!s.MλAlloc(out _cursor))
      {
        goto _first_0;
      }
      _index = _cursor.RootIndex;
      _cursor.Save();
      _targetState_ &= ~(1U << 4);
      _dot_backup = _dot;
      _schema_backup = _schema;
      _cursor.Save();
      var __cursor_0 = _cursor.CreateFragment();
      _schema_name = SimpleName(__cursor_0);
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_schema_name))
      {
        _cursor.Rollback();
        // A missing schema name, or a missing '.' after it, sends control to _end_schema. That
        // path restores the cursor, clears _schema and _dot, and retries from _loop_0 with no
        // prefix. For the input money, if SimpleName accepts money, the missing dot triggers this
        // retry and money is then read as the type keyword.
        goto _end_schema;
      }
      _cursor.Sync();
      _cursor.Commit();
      _schema = _schema_name;
      if (!_cursor.MoveNext())
      {
        goto _end_schema;
      }
      if (!(_cursor.Value?.MλMatch(SqlTokens._DOT, this, default) ?? false))
      {
        MλFailed(_cursor.Value);
        goto _end_schema;
      }
      MλMatched(_cursor.Value);
      _dot = _cursor.Value;
    //[loop]
    _loop_0:
      _cursor.Save();
      if (!_cursor.MoveNext())
      {
        // At the end of the input bit 3 is set, so no retry without '[' is queued.
        _targetState_ |= 1U << 3;
      }
      else
      {
        _targetState_ &= ~(1U << 3);
        _lbrack_backup = _lbrack;
        if (!(_cursor.Value?.MλMatch(SqlTokens._LBRACK, this, default) ?? false))
        {
          MλFailed(_cursor.Value);
          goto _end_lbrack;
        }
        MλMatched(_cursor.Value);
        _lbrack = _cursor.Value;
      }
    _matches_0:
      _cursor.Save();
      var __cursor_1 = _cursor.CreateFragment();
      // A failed keyword first retries without '[' if bit 3 is clear, then without the schema
      // prefix if bit 4 is clear. Once both retries are used, the form fails.
      _alias = TypeAliasKeyword(ref __cursor_1);
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_alias))
      {
        _cursor.Rollback();
        goto _end_lbrack;
      }
      _cursor.Sync();
      _cursor.Commit();
      _alias_g_opt = _alias;
      _cursor.Save();
      if (!_cursor.MoveNext())
      {
        _targetState_ |= 1U << 2;
      }
      else
      {
        _targetState_ &= ~(1U << 2);
        _rbrack_backup = _rbrack;
        // With no '[' the next token is never taken as ']'. The jump to _end_rbrack restores that
        // token and continues toward the size with _rbrack null.
        if (_lbrack == null)
        {
          goto _end_rbrack;
        }
        if (!(_cursor.Value?.MλMatch(SqlTokens._RBRACK, this, default) ?? false))
        {
          MλFailed(_cursor.Value);
          goto _end_rbrack;
        }
        MλMatched(_cursor.Value);
        _rbrack = _cursor.Value;
      }
    _matches_1:
      _cursor.Save();
      _targetState_ &= ~(1U << 1);
      _type_size_g_opt_backup = _type_size_g_opt;
      _cursor.Save();
      var __cursor_2 = _cursor.CreateFragment();
      // The size is optional: on failure, _first_0 restores the cursor and finishes with a null
      // size.
      _type_size = DataTypeSize(ref __cursor_2);
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_type_size))
      {
        _cursor.Rollback();
      }
      else
      {
        _cursor.Sync();
        _cursor.Commit();
        _type_size_g_opt = _type_size;
        goto _matches_2;
      }

    _first_0:
      if ((_targetState_ & (1U << 1)) == 0)
      {
        _targetState_ |= 1U << 1;
        _cursor.Restore();
        _type_size_g_opt = _type_size_g_opt_backup;
        goto _matches_2;
      }
      _cursor.Rollback();
    _end_rbrack:
      if ((_targetState_ & (1U << 2)) == 0)
      {
        _cursor.Restore();
        _targetState_ |= 1U << 2;
        _rbrack = _rbrack_backup;
        goto _matches_1;
      }
      _cursor.Rollback();
    _end_lbrack:
      if ((_targetState_ & (1U << 3)) == 0)
      {
        _cursor.Restore();
        _targetState_ |= 1U << 3;
        _lbrack = _lbrack_backup;
        goto _matches_0;
      }
      _cursor.Rollback();
    _end_schema:
      if ((_targetState_ & (1U << 4)) == 0)
      {
        _targetState_ |= 1U << 4;
        _cursor.Restore();
        _dot = _dot_backup;
        _schema = _schema_backup;
        goto _loop_0;
      }
      _cursor.Rollback();
      // All optional retries are used up, so the cursor is reset to the entry index and default is
      // returned.
      _cursor.Reset(_index);
      goto _end_1;

    _matches_2:
      _cursor.SyncParent();
      // For dbo.[xml], if SimpleName accepts dbo and no DataTypeSize follows, this receives dbo,
      // the dot, '[', the XML alias, ']' and a null size.
      return CreateTSqlSimpleDataType(_schema, _dot, _lbrack, _alias_g_opt, _rbrack, _type_size_g_opt);

    _end_1:;
      return default;
    }

    /// <summary>
    /// Reads one token and compares it with BIT, then with twelve more keywords, from CURSOR on bit
    /// 0 up to XML on bit 11. Each bit is set before its test, so the chain after _failed_1 tests
    /// each keyword at most once. Some keywords come from SqlTokens and others from the unqualified
    /// Tokens. A match goes to ToSqlTypeAlias; otherwise base.TypeAliasKeyword(s) decides.
    /// </summary>
    protected override SqlTypeAliasKeywordBase TypeAliasKeyword(in Fragment<Token> s)
    {
      CursorForFragment<Token> _cursor = default;
      uint _targetState_ = 0;
      var _index = 0;
      Token _match = default;

      if (!s.MλAlloc(out _cursor))
      {
        goto _restore_0;
      }
      _index = _cursor.RootIndex;
      //[alternatives]
      if (!_cursor.MoveNext())
      {
        goto _failed_0;
      }
      _cursor.Save();
      // Clears the twelve bits so every keyword after BIT is eligible in the chain below.
      _targetState_ &= ~(1U << 11);
      _targetState_ &= ~(1U << 10);
      _targetState_ &= ~(1U << 9);
      _targetState_ &= ~(1U << 8);
      _targetState_ &= ~(1U << 7);
      _targetState_ &= ~(1U << 6);
      _targetState_ &= ~(1U << 5);
      _targetState_ &= ~(1U << 4);
      _targetState_ &= ~(1U << 3);
      _targetState_ &= ~(1U << 2);
      _targetState_ &= ~(1U << 1);
      _targetState_ &= ~(1U << 0);
      if (!(_cursor.Value?.MλMatch(SqlTokens._BIT, this, default) ?? false))
      {
        MλFailed(_cursor.Value);
        goto _failed_1;
      }
      MλMatched(_cursor.Value);
    //[end]
    _end_0:
      _match = _cursor.Value;
      goto _matches_;

    //[alternatives]
    _failed_1:
      if ((_targetState_ & 1U) == 0)
      {
        _targetState_ |= 1U;
        if (_cursor.Value?.MλMatch(SqlTokens._CURSOR, this, default) ?? false)
        {
          MλMatched(_cursor.Value);
          goto _end_0;
        }
        else
        {
          MλFailed(_cursor.Value);
        }
      }
      if ((_targetState_ & (1U << 1)) == 0)
      {
        _targetState_ |= 1U << 1;
        if (_cursor.Value?.MλMatch(SqlTokens._GEOMETRY, this, default) ?? false)
        {
          MλMatched(_cursor.Value);
          goto _end_0;
        }
        else
        {
          MλFailed(_cursor.Value);
        }
      }
      if ((_targetState_ & (1U << 2)) == 0)
      {
        _targetState_ |= 1U << 2;
        if (_cursor.Value?.MλMatch(Tokens._HIERARCHYID, this, default) ?? false)
        {
          MλMatched(_cursor.Value);
          goto _end_0;
        }
        else
        {
          MλFailed(_cursor.Value);
        }
      }
      if ((_targetState_ & (1U << 3)) == 0)
      {
        _targetState_ |= 1U << 3;
        if (_cursor.Value?.MλMatch(Tokens._IMAGE, this, default) ?? false)
        {
          MλMatched(_cursor.Value);
          goto _end_0;
        }
        else
        {
          MλFailed(_cursor.Value);
        }
      }
      if ((_targetState_ & (1U << 4)) == 0)
      {
        _targetState_ |= 1U << 4;
        if (_cursor.Value?.MλMatch(Tokens._MONEY, this, default) ?? false)
        {
          MλMatched(_cursor.Value);
          goto _end_0;
        }
        else
        {
          MλFailed(_cursor.Value);
        }
      }
      if ((_targetState_ & (1U << 5)) == 0)
      {
        _targetState_ |= 1U << 5;
        if (_cursor.Value?.MλMatch(SqlTokens._NCHAR, this, default) ?? false)
        {
          MλMatched(_cursor.Value);
          goto _end_0;
        }
        else
        {
          MλFailed(_cursor.Value);
        }
      }
      if ((_targetState_ & (1U << 6)) == 0)
      {
        _targetState_ |= 1U << 6;
        if (_cursor.Value?.MλMatch(Tokens._NTEXT, this, default) ?? false)
        {
          MλMatched(_cursor.Value);
          goto _end_0;
        }
        else
        {
          MλFailed(_cursor.Value);
        }
      }
      if ((_targetState_ & (1U << 7)) == 0)
      {
        _targetState_ |= 1U << 7;
        if (_cursor.Value?.MλMatch(Tokens._ROWVERSION, this, default) ?? false)
        {
          MλMatched(_cursor.Value);
          goto _end_0;
        }
        else
        {
          MλFailed(_cursor.Value);
        }
      }
      if ((_targetState_ & (1U << 8)) == 0)
      {
        _targetState_ |= 1U << 8;
        if (_cursor.Value?.MλMatch(Tokens._SMALLMONEY, this, default) ?? false)
        {
          MλMatched(_cursor.Value);
          goto _end_0;
        }
        else
        {
          MλFailed(_cursor.Value);
        }
      }
      if ((_targetState_ & (1U << 9)) == 0)
      {
        _targetState_ |= 1U << 9;
        if (_cursor.Value?.MλMatch(Tokens._SQL_VARIANT, this, default) ?? false)
        {
          MλMatched(_cursor.Value);
          goto _end_0;
        }
        else
        {
          MλFailed(_cursor.Value);
        }
      }
      if ((_targetState_ & (1U << 10)) == 0)
      {
        _targetState_ |= 1U << 10;
        if (_cursor.Value?.MλMatch(SqlTokens._TEXT, this, default) ?? false)
        {
          MλMatched(_cursor.Value);
          goto _end_0;
        }
        else
        {
          MλFailed(_cursor.Value);
        }
      }
      if ((_targetState_ & (1U << 11)) == 0)
      {
        _targetState_ |= 1U << 11;
        if (_cursor.Value?.MλMatch(SqlTokens._XML, this, default) ?? false)
        {
          MλMatched(_cursor.Value);
          goto _end_0;
        }
        else
        {
          MλFailed(_cursor.Value);
        }
      }
      // The token matched no keyword, so the cursor is rolled back and reset to the entry index
      // before the base parser is asked.
      _cursor.Rollback();
    //[fail]
    _failed_0:
      _cursor.Reset(_index);
      goto end_first;
    _restore_0:
      _cursor.Restore();
      goto _failed_1;
    _matches_:
      _cursor.SyncParent();
      return ToSqlTypeAlias(_match);

    end_first:;
      return base.TypeAliasKeyword(s);
    }
#endregion
  }
}
#pragma warning restore
