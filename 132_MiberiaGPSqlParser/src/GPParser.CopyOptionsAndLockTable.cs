/*
 * Recursive-descent routines that extend PgParser's COPY option and LOCK statement rules with
 * extra keyword forms: ON SEGMENT, OIDS with an optional literal, IGNORE EXTERNAL PARTITIONS,
 * NEWLINE with optional AS and an expression, and LOCK ending in COORDINATOR ONLY. Each routine
 * allocates a cursor over the incoming token fragment, records its start index and matches tokens
 * in order. On success it passes the consumed position to the parent with SyncParent and builds a
 * node through a Create or Generate factory; on a miss it resets to the start so callers can try
 * another alternative. Sub-rules run on their own fragment from CreateFragment, bracketed by Save,
 * then either Sync and Commit or Rollback. The two overrides fall back to the base rules when none
 * of the added forms match.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Miberia.GP.Sql.Ast;
using Miberia.GP.Sql.KeywordMapping;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using PgTokens = Miberia.Pg.Sql.Parser.Tokens;
using FailCheck = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailCheck = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.GP.Sql.Parser;

public partial class GPParser:PgParser
{
  /// <summary>
  /// Matches the fixed two-token sequence ON SEGMENT; both tokens are required.
  /// </summary>
  protected virtual IPgCopyOption CopyOnSegmentOption(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int start = 0;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      if (cursor.c.MoveNext() && MatchCurrentToken(cursor.c.Value, AnsiTokens._ON))
      {
        Token _ON = cursor.c.Value;
        if (cursor.c.MoveNext() && MatchCurrentToken(cursor.c.Value, Tokens._SEGMENT))
        {
          Token _SEGMENT = cursor.c.Value;
          cursor.c.SyncParent();
          return CreateCopyOnSegmentOption(_ON, _SEGMENT);
        }
      }
    }
    // For input like ON ROWS, ON is consumed and SEGMENT fails, so resetting to the start index
    // leaves the caller with nothing consumed before it returns null.
    cursor.c.Reset(start);
    return null;
  }

  /// <summary>
  /// An ordered choice among four added forms: OIDS, IGNORE EXTERNAL PARTITIONS, FormatFill and
  /// ExternalTableSegmentReject. The first one that does not fail is returned, so reordering the
  /// blocks changes which form wins when two could start on the same tokens.
  /// </summary>
  protected override IPgCopyWithOption? GetCopyWithOption(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int start = 0;
    Fragment<Token> fragment;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      // Save before the sub-rule so Rollback can discard whatever tokens a failed attempt
      // consumed.
      cursor.c.Save();
      fragment = cursor.c.CreateFragment();
      GPCopyWithOids copyWithOids = CopyWithOids(in fragment);
      if (FailCheck.MλIsFail<GPCopyWithOids>(copyWithOids))
      {
        cursor.c.Rollback();
      }
      else
      {
        // Sync advances this cursor past the sub-rule's tokens, Commit drops the saved point, and
        // SyncParent hands the final position up to the owner of s.
        cursor.c.Sync();
        cursor.c.Commit();
        cursor.c.SyncParent();
        return copyWithOids;
      }
    }
    // Each alternative starts again from the same start index, so a partial match by one form
    // never shifts where the next begins.
    cursor.c.Reset(start);

    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      cursor.c.Save();
      fragment = cursor.c.CreateFragment();
      GPCopyWithIgnoreExternal copyWithIgnoreExternal = CopyWithIgnoreExternal(in fragment);
      if (FailCheck.MλIsFail<GPCopyWithIgnoreExternal>(copyWithIgnoreExternal))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        cursor.c.SyncParent();
        return copyWithIgnoreExternal;
      }
    }
    cursor.c.Reset(start);

    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      cursor.c.Save();
      fragment = cursor.c.CreateFragment();
      GPFormatFill formatFill = FormatFill(in fragment);
      if (FailCheck.MλIsFail<GPFormatFill>(formatFill))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        cursor.c.SyncParent();
        return formatFill;
      }
    }
    cursor.c.Reset(start);

    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      cursor.c.Save();
      fragment = cursor.c.CreateFragment();
      GPExternalTableSegmentReject segmentReject = ExternalTableSegmentReject(in fragment);
      if (FailCheck.MλIsFail<GPExternalTableSegmentReject>(segmentReject))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        cursor.c.SyncParent();
        return segmentReject;
      }
    }
    cursor.c.Reset(start);

    // When none of the added forms match, the input is handed unchanged to the base rule.
    return base.GetCopyWithOption(in s);
  }

  /// <summary>
  /// Parses OIDS followed by an optional literal; OIDS itself is mandatory.
  /// </summary>
  protected virtual GPCopyWithOids? CopyWithOids(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int start = 0;
    Token _OIDS = null;
    SqlLiteralExpr sqlLiteralExpr = null;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      if (!cursor.c.MoveNext() || !MatchCurrentToken(cursor.c.Value, PgTokens._OIDS))
      {
        cursor.c.Reset(start);
        return null;
      }
      _OIDS = cursor.c.Value;
      // Two saves are pushed: the inner one is consumed by Commit or Rollback around
      // LiteralExpression, and the outer one remains for the Restore below.
      cursor.c.Save();
      cursor.c.Save();
      Fragment<Token> fragment = cursor.c.CreateFragment();
      SqlExpr expression = LiteralExpression(ref fragment);
      if (FailCheck.MλIsFail<SqlExpr>(expression))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        // Only a SqlLiteralExpr is accepted; an expression of any other kind is dropped by the
        // Restore that follows.
        if (expression is SqlLiteralExpr literal)
        {
          cursor.c.SyncParent();
          return CreateCopyWithOids(_OIDS, literal);
        }
      }
    }
    // Restore returns to just after OIDS, so for OIDS followed by a non-literal the node is built
    // with a null literal and the following tokens are left for the caller.
    cursor.c.Restore();
    cursor.c.SyncParent();
    return CreateCopyWithOids(_OIDS, sqlLiteralExpr);
  }

  /// <summary>
  /// Parses NEWLINE, then an optional AS, then a required expression.
  /// </summary>
  protected virtual GPCopyNewLineOption? CopyNewLineOption(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int start = 0;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      if (cursor.c.MoveNext() && MatchCurrentToken(cursor.c.Value, Tokens._NEWLINE))
      {
        Token _NEWLINE = cursor.c.Value;
        Token tkAs = null;
        cursor.c.Save();
        // At end of input there is no AS to consider, so asSkipped starts true and only the no-AS
        // path is tried, once.
        bool asSkipped = !cursor.c.MoveNext();
        bool asReady = true;
        if (!asSkipped)
        {
          Token next = cursor.c.Value;
          // The token following NEWLINE fills the slot on the first attempt only when it is the AS
          // keyword.
          if (FailCheck.MλIsFail<Token>(next) || !MatchCurrentToken(next, AnsiTokens._AS))
            asReady = false;
          else
            tkAs = next;
        }
        // Two-pass loop. Pass one runs only if AS was found and parses the expression after it.
        // Pass two restores to just after NEWLINE and parses without AS. For NEWLINE 'x', asReady
        // is false, so pass one is skipped and pass two parses 'x'. If the expression after AS
        // fails, pass two retries with AS as the first token of the expression.
        while (true)
        {
          if (asReady)
          {
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            SqlExpr expression = Expression(ref fragment);
            if (FailCheck.MλIsFail<SqlExpr>(expression))
            {
              cursor.c.Rollback();
            }
            else
            {
              cursor.c.Sync();
              cursor.c.Commit();
              cursor.c.SyncParent();
              return CreateCopyNewLineOption(_NEWLINE, tkAs, expression);
            }
          }
          if (asSkipped)
            break;
          // Returns to the point saved right after NEWLINE, undoing the AS that was consumed.
          cursor.c.Restore();
          asSkipped = true;
          asReady = true;
          tkAs = null;
        }
        // Discards the save made after NEWLINE once both passes have failed.
        cursor.c.Rollback();
      }
    }
    cursor.c.Reset(start);
    return null;
  }

  /// <summary>
  /// Requires all three tokens IGNORE EXTERNAL PARTITIONS in order.
  /// </summary>
  protected virtual GPCopyWithIgnoreExternal? CopyWithIgnoreExternal(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int start = 0;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      if (cursor.c.MoveNext() && MatchCurrentToken(cursor.c.Value, AnsiTokens._IGNORE_))
      {
        Token _IGNORE_ = cursor.c.Value;
        if (cursor.c.MoveNext() && MatchCurrentToken(cursor.c.Value, AnsiTokens._EXTERNAL))
        {
          Token _EXTERNAL = cursor.c.Value;
          if (cursor.c.MoveNext() && MatchCurrentToken(cursor.c.Value, AnsiTokens._PARTITIONS))
          {
            Token _PARTITIONS = cursor.c.Value;
            cursor.c.SyncParent();
            return CreateCopyWithIgnoreExternal(_IGNORE_, _EXTERNAL, _PARTITIONS);
          }
        }
      }
    }
    cursor.c.Reset(start);
    return null;
  }

  /// <summary>
  /// Parses LOCK, then optional TABLE, optional ONLY, comma-separated names, optional lock mode and
  /// optional NOWAIT, then a required COORDINATOR ONLY. Each optional part uses the same two-pass
  /// loop: first with the part consumed, then restored and treated as absent. A statement without
  /// COORDINATOR ONLY is therefore rejected here and re-parsed from the start by the base rule.
  /// </summary>
  protected override PgLockTable? LockTableStatement(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int start = 0;
    IList<SqlName> name = null;
    IList<Token> commas = null;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      if (cursor.c.MoveNext() && MatchCurrentToken(cursor.c.Value, PgTokens._LOCK))
      {
        Token _LOCK = cursor.c.Value;
        Token tkTABLE = null;
        cursor.c.Save();
        bool tableSkipped = !cursor.c.MoveNext();
        // Running out of tokens counts as skipped, so that optional part gets a single pass in
        // which it is absent.
        bool tableReady = tableSkipped || MatchCurrentToken(cursor.c.Value, AnsiTokens._TABLE);
        if (!tableSkipped && tableReady)
          tkTABLE = cursor.c.Value;
        while (true)
        {
          if (tableReady)
          {
            Token tkONLY = null;
            cursor.c.Save();
            bool onlySkipped = !cursor.c.MoveNext();
            bool onlyReady = onlySkipped || MatchCurrentToken(cursor.c.Value, AnsiTokens._ONLY);
            if (!onlySkipped && onlyReady)
              tkONLY = cursor.c.Value;
            while (true)
            {
              if (onlyReady)
              {
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                // Seq parses NameWithAsterisk items separated by COMMA and fills the name and
                // commas lists through their refs.
                if (NullableFailCheck.MλIsFail<bool>(base.Seq<SqlName, GPParser>(this, ref fragment, (p, s2) => p.NameWithAsterisk(ref s2), AnsiTokens._COMMA, ref name, ref commas, false, 0, int.MaxValue)))
                {
                  cursor.c.Rollback();
                }
                else
                {
                  cursor.c.Sync();
                  cursor.c.Commit();
                  PgLockMode tkMODE = null;
                  // Two saves again: one is consumed around the LockMode attempt, and the other is
                  // kept for the Restore in the no-mode pass.
                  cursor.c.Save();
                  cursor.c.Save();
                  fragment = cursor.c.CreateFragment();
                  PgLockMode lockMode = LockMode(ref fragment);
                  bool modeSkipped = false;
                  // The lock mode is tried before its loop, unlike the single-token options. For
                  // LOCK t NOWAIT COORDINATOR ONLY, LockMode fails, so only the second pass runs
                  // and NOWAIT is read from the restored position.
                  bool modeReady = !FailCheck.MλIsFail<PgLockMode>(lockMode);
                  if (modeReady)
                  {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    tkMODE = lockMode;
                  }
                  else
                  {
                    cursor.c.Rollback();
                  }
                  while (true)
                  {
                    if (modeReady)
                    {
                      Token _NOWAIT = null;
                      cursor.c.Save();
                      bool nowaitSkipped = !cursor.c.MoveNext();
                      bool nowaitReady = nowaitSkipped || MatchCurrentToken(cursor.c.Value, PgTokens._NOWAIT);
                      if (!nowaitSkipped && nowaitReady)
                        _NOWAIT = cursor.c.Value;
                      while (true)
                      {
                        if (nowaitReady)
                        {
                          cursor.c.Save();
                          fragment = cursor.c.CreateFragment();
                          GPCoordinatorOption coordinator_only = CoordinatorOnly(in fragment);
                          if (FailCheck.MλIsFail<GPCoordinatorOption>(coordinator_only))
                          {
                            cursor.c.Rollback();
                          }
                          else
                          {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            // ToCommaSeq pairs the parsed names with their separating commas for
                            // the node.
                            return CreateLockTable(_LOCK, tkTABLE, tkONLY, ToCommaSeq<SqlName>(name, commas), tkMODE, _NOWAIT, coordinator_only);
                          }
                        }
                        // After both NOWAIT passes fail, control unwinds to the mode loop, which
                        // retries without a mode before ONLY and TABLE are retried in turn.
                        if (nowaitSkipped)
                          break;
                        cursor.c.Restore();
                        nowaitSkipped = true;
                        nowaitReady = true;
                        _NOWAIT = null;
                      }
                      cursor.c.Rollback();
                    }
                    if (modeSkipped)
                      break;
                    modeSkipped = true;
                    modeReady = true;
                    cursor.c.Restore();
                    tkMODE = null;
                  }
                  cursor.c.Rollback();
                }
              }
              if (onlySkipped)
                break;
              cursor.c.Restore();
              onlySkipped = true;
              onlyReady = true;
              tkONLY = null;
            }
            cursor.c.Rollback();
          }
          if (tableSkipped)
            break;
          cursor.c.Restore();
          tableSkipped = true;
          tableReady = true;
          tkTABLE = null;
        }
        cursor.c.Rollback();
      }
    }
    // Every combination failed, so the cursor is reset and the statement is offered to the base
    // LOCK rule.
    cursor.c.Reset(start);
    return base.LockTableStatement(in s);
  }

  /// <summary>
  /// Requires COORDINATOR followed by ONLY.
  /// </summary>
  protected virtual GPCoordinatorOption? CoordinatorOnly(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int start = 0;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      if (cursor.c.MoveNext() && MatchCurrentToken(cursor.c.Value, Tokens._COORDINATOR))
      {
        Token _COORDINATOR = cursor.c.Value;
        if (cursor.c.MoveNext() && MatchCurrentToken(cursor.c.Value, AnsiTokens._ONLY))
        {
          Token _ONLY = cursor.c.Value;
          cursor.c.SyncParent();
          return GenerateCoordinatorOnly(_COORDINATOR, _ONLY);
        }
      }
    }
    cursor.c.Reset(start);
    return null;
  }

  /// <summary>
  /// A null token counts as a miss. Every test reports its outcome through MλMatched or MλFailed,
  /// including tests inside alternatives that are later abandoned.
  /// </summary>
  private bool MatchCurrentToken(Token current, int tokenKind)
  {
    bool matched = current is not null && current.MλMatch<RObjectType>(tokenKind, this, default(RObjectType));
    if (matched)
      this.MλMatched(current);
    else
      this.MλFailed(current);
    return matched;
  }

  /// <summary>
  /// Uses an ordinal, case-insensitive comparer, so entries differing only in letter case are
  /// treated as the same string; the set starts empty.
  /// </summary>
  protected static readonly HashSet<string> SqlDataStartTokens = new(StringComparer.OrdinalIgnoreCase);

  private static HashSet<int> NamesValidationList = new()
  {
    Tokens._DISTRIBUTED,
    AnsiTokens._LIMIT,
    AnsiTokens._SET,
  };
  private static HashSet<int> InvalidName = new()
  {
    AnsiTokens._ADD,
    AnsiTokens._SET,
    PgTokens._EXCHANGE,
    AnsiTokens._ALTER,
    AnsiTokens._ATTRIBUTE,
    AnsiTokens._TRUNCATE,
    AnsiTokens._RENAME,
    Tokens._SPLIT,
    AnsiTokens._DROP,
  };

  /// <summary>
  /// Holds the shared GPKeywordMapper.Instance for use across all parser instances.
  /// </summary>
  private static GPKeywordMapper mapper = Miberia.GP.Sql.KeywordMapping.GPKeywordMapper.Instance;
}
