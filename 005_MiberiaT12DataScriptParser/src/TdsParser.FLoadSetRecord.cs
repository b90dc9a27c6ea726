/*
 * Parses a SET RECORD statement from a token fragment by backtracking descent. Each method
 * allocates a cursor over its fragment and matches tokens in turn, or runs a sub-rule on a child
 * fragment. On success it calls MλSyncParent and builds an AST node through a Create… method. On
 * failure it resets the cursor to its start index and returns null. FLoadSetRecord needs SET,
 * RECORD and a format keyword, then takes an optional DELIMITER-or-string slot, an optional string
 * and an optional record option, which FLSetRecordOption picks from four rules. Optional parts are
 * tracked by bits in a local ops word, so each fallback is tried at most once before the code
 * unwinds to an earlier part.
 */
using System;
using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Script.Ast;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;


namespace Miberia.T12Data.Script.Parser
{
public partial class TdsParser
{

/// <summary>
/// Matches SET RECORD, the keyword, [DELIMITER | STRINGCON], [STRINGCON] and [option], and returns
/// CreateFLSetRecord's node, or null when SET, RECORD or the keyword is missing. In ops, bit 8
/// marks the first optional slot as skipped, bit 4 that STRINGCON was tried in place of DELIMITER,
/// bit 2 that the second string was skipped, and bit 1 that the option was skipped.
/// </summary>
protected Miberia.T12Data.Script.Ast.TdsFLSetRecord FLoadSetRecord(in Fragment<Token> s)
{
  CursorForFragment<Token> cursor;
  cursor = default;
  uint ops;
  ops = 0U;
  Int32 index0;
  index0 = 0;
  Token anon0;
  anon0 = default(Token);
  Token val0;
  val0 = default(Token);
  Token anon1;
  anon1 = default(Token);
  Token anon2;
  anon2 = default(Token);
  Token anon3;
  anon3 = default(Token);
  TdsFLSetRecordOption maybevar1;
  maybevar1 = default(TdsFLSetRecordOption);
  TdsFLSetRecordOption rec0;
  rec0 = default(TdsFLSetRecordOption);
  // rest0, anon5 and anon6 keep the value each optional slot had before it was tried, so a
  // fallback can put the slot back as if nothing had matched.
  TdsFLSetRecordOption rest0;
  rest0 = rec0;
  Token anon5;
  anon5 = anon3;
  Token anon6;
  anon6 = anon2;
  if (!(s.MλAlloc(ref cursor)))
  {
    goto l0;
  }
  // The start index is kept so every hard failure can return the cursor to where this rule began.
  index0 = cursor.RootIndex;
  if (!(cursor.MλMoveNext()))
  {
    goto l3;
  }
  // Each token test reports the current token through MλFailed or MλMatched before branching,
  // including when Value is null.
  if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._SET, this, default(RObjectType)))
  {
    MλFailed(cursor.Value);
    goto l3;
  }
  MλMatched(cursor.Value);
  anon0 = cursor.Value;
  if (!(cursor.MλMoveNext()))
  {
    goto l3;
  }
  if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._RECORD, this, default(RObjectType)))
  {
    MλFailed(cursor.Value);
    goto l3;
  }
  MλMatched(cursor.Value);
  val0 = cursor.Value;
  // The keyword is required: a fail result from the child rule rolls back the saved state and
  // fails the whole statement.
  cursor.MλSaveState();
  Fragment<Token> fragment;
  fragment = cursor.CreateFragment();
  Token maybevar0;
  maybevar0 = FLoadSetRecordKeyword(in fragment);
  if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(maybevar0))
  {
    cursor.MλRollback();
    goto l3;
  }
  cursor.MλSync();
  cursor.MλCommit();
  anon1 = maybevar0;
  // The cursor is rewound to this saved state when neither DELIMITER nor a string fits the next
  // token, or when input has already run out here.
  cursor.MλSaveState();
  if (!(cursor.MλMoveNext()))
  {
    cursor.MλRestoreState();
    ops |= 8U;
    goto l2;
  }
  // 4294967287 is 0xFFFFFFF7 and 4294967291 is 0xFFFFFFFB, so these clear bits 8 and 4 and make
  // both fallbacks for this slot available again.
  ops &= 4294967287U;
  anon5 = anon3;
  ops &= 4294967291U;
  if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._DELIMITER, this, default(RObjectType)))
  {
    MλFailed(cursor.Value);
    goto l4;
  }
  MλMatched(cursor.Value);
  // Both alternatives land here, so anon3 holds whichever token matched. For SET RECORD FORMATTED
  // followed by one STRINGCON token, that token fills this slot, not anon2.
  l1:;
  anon3 = cursor.Value;
  l2:;
  // Second optional string. At end of input bit 2 is set and the slot is left empty.
  cursor.MλSaveState();
  if (!(cursor.MλMoveNext()))
  {
    ops |= 2U;
    goto l6;
  }
  ops &= 4294967293U;
  anon6 = anon2;
  if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._STRINGCON, this, default(RObjectType)))
  {
    MλFailed(cursor.Value);
    goto l5;
  }
  else
  {
    MλMatched(cursor.Value);
  }
  anon2 = cursor.Value;
  l6:;
  cursor.MλSaveState();
  ops &= 4294967294U;
  // rest0 remembers rec0, so if FLSetRecordOption fails, the code at l0 can restore both the
  // cursor and rec0 and still succeed.
  rest0 = rec0;
  cursor.MλSaveState();
  fragment = cursor.CreateFragment();
  maybevar1 = FLSetRecordOption(in fragment);
  if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(maybevar1))
  {
    cursor.MλRollback();
  }
  else
  {
    cursor.MλSync();
    cursor.MλCommit();
    rec0 = maybevar1;
    goto l7;
  }
  // After a failed option, the first visit skips the option (bit 1) and finishes the rule. Once
  // bit 1 is set, control unwinds to l5 to revisit the second string.
  l0:;
  if ((ops & 1U) == 0U)
  {
    ops |= 1U;
    cursor.MλRestoreState();
    rec0 = rest0;
    goto l7;
  }
  cursor.MλRollback();
  // On its first visit, l5 skips the second string (bit 2) and resumes at l6. Later visits unwind
  // further: they fail the statement if the first slot was already skipped (bit 8), and otherwise
  // retry that slot at l4.
  l5:;
  if ((ops & 2U) == 0U)
  {
    cursor.MλRestoreState();
    ops |= 2U;
    anon2 = anon6;
    goto l6;
  }
  cursor.MλRollback();
  if ((ops & 8U) != 0U)
  {
    cursor.MλRollback();
    goto l3;
  }
  cursor.MλRestoreState();
  // After a DELIMITER mismatch, the same token is tried once as STRINGCON (bit 4). If that also
  // fails, bit 8 is set, the cursor is restored and anon3 gets its old value back, so parsing goes
  // on at l2 with the slot empty.
  l4:;
  if ((ops & 4U) == 0U)
  {
    ops |= 4U;
    if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._STRINGCON, this, default(RObjectType)))
    {
      MλFailed(cursor.Value);
    }
    else
    {
      MλMatched(cursor.Value);
      goto l1;
    }
  }
  if ((ops & 8U) == 0U)
  {
    ops |= 8U;
    cursor.MλRestoreState();
    anon3 = anon5;
    goto l2;
  }
  cursor.MλRollback();
  // Hard failure: the cursor goes back to the rule's start index and null is returned.
  l3:;
  cursor.MλReset(index0);
  goto l8;
  l7:;
  cursor.MλSyncParent();
  // anon0, val0 and anon1 are always set here. anon3, anon2 and rec0 stay null when their optional
  // part was skipped.
  return CreateFLSetRecord(anon0, val0, anon1, anon3, anon2, rec0);
  l8:;
  return null;
}

/// <summary>
/// Tries the display-errors, NOSTOP, TRIM and QUOTE option rules in that fixed order and returns
/// the first that succeeds, or null when all four fail. Each attempt calls MλAlloc again, and each
/// failure resets the cursor to index0, so every alternative starts from the same token.
/// </summary>
protected Miberia.T12Data.Script.Ast.TdsFLSetRecordOption FLSetRecordOption(in Fragment<Token> s)
{
  CursorForFragment<Token> cursor;
  cursor = default;
  Int32 index0;
  index0 = 0;
  TdsFLDisplayErrorsSetRecordOption maybevar0;
  maybevar0 = default(TdsFLDisplayErrorsSetRecordOption);
  TdsFLDisplayErrorsSetRecordOption rec0;
  rec0 = default(TdsFLDisplayErrorsSetRecordOption);
  Fragment<Token> fragment;
  if (s.MλAlloc(ref cursor))
  {
    index0 = cursor.RootIndex;
    // Sub-rule call: save state and parse a child fragment. On a fail result roll back; otherwise
    // sync and commit, then sync the parent.
    cursor.MλSaveState();
    fragment = cursor.CreateFragment();
    maybevar0 = FLoadDisplayErrorsSetRecordOption(in fragment);
    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(maybevar0))
    {
      cursor.MλRollback();
    }
    else
    {
      cursor.MλSync();
      cursor.MλCommit();
      rec0 = maybevar0;
      goto l0;
    }
  }
  cursor.MλReset(index0);
  goto l1;
  l0:;
  cursor.MλSyncParent();
  return rec0;
  l1:;
  TdsFLNoStopSetRecordOption maybevar1;
  maybevar1 = default(TdsFLNoStopSetRecordOption);
  TdsFLNoStopSetRecordOption rec1;
  rec1 = default(TdsFLNoStopSetRecordOption);
  if (s.MλAlloc(ref cursor))
  {
    index0 = cursor.RootIndex;
    cursor.MλSaveState();
    fragment = cursor.CreateFragment();
    maybevar1 = FLoadNoStopSetRecordOption(in fragment);
    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(maybevar1))
    {
      cursor.MλRollback();
    }
    else
    {
      cursor.MλSync();
      cursor.MλCommit();
      rec1 = maybevar1;
      goto l2;
    }
  }
  cursor.MλReset(index0);
  goto l3;
  l2:;
  cursor.MλSyncParent();
  return rec1;
  l3:;
  TdsFLTrimSetRecordOption maybevar2;
  maybevar2 = default(TdsFLTrimSetRecordOption);
  TdsFLTrimSetRecordOption rec2;
  rec2 = default(TdsFLTrimSetRecordOption);
  if (s.MλAlloc(ref cursor))
  {
    index0 = cursor.RootIndex;
    cursor.MλSaveState();
    fragment = cursor.CreateFragment();
    maybevar2 = FLoadTrimSetRecordOption(in fragment);
    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(maybevar2))
    {
      cursor.MλRollback();
    }
    else
    {
      cursor.MλSync();
      cursor.MλCommit();
      rec2 = maybevar2;
      goto l4;
    }
  }
  cursor.MλReset(index0);
  goto l5;
  l4:;
  cursor.MλSyncParent();
  return rec2;
  l5:;
  TdsFLQuoteSetRecordOption maybevar3;
  maybevar3 = default(TdsFLQuoteSetRecordOption);
  TdsFLQuoteSetRecordOption rec3;
  rec3 = default(TdsFLQuoteSetRecordOption);
  if (s.MλAlloc(ref cursor))
  {
    index0 = cursor.RootIndex;
    cursor.MλSaveState();
    fragment = cursor.CreateFragment();
    maybevar3 = FLoadQuoteSetRecordOption(in fragment);
    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(maybevar3))
    {
      cursor.MλRollback();
    }
    else
    {
      cursor.MλSync();
      cursor.MλCommit();
      rec3 = maybevar3;
      goto l6;
    }
  }
  cursor.MλReset(index0);
  goto l7;
  l6:;
  cursor.MλSyncParent();
  return rec3;
  l7:;
  return null;
}

/// <summary>
/// Needs all three tokens DISPLAY, ERRORS and STRINGCON. A missing or mismatched token resets the
/// cursor and returns null, so DISPLAY ERRORS without a string yields nothing.
/// </summary>
protected Miberia.T12Data.Script.Ast.TdsFLDisplayErrorsSetRecordOption FLoadDisplayErrorsSetRecordOption(in Fragment<Token> s)
{
  CursorForFragment<Token> cursor;
  cursor = default;
  Int32 index0;
  index0 = 0;
  Token anon0;
  anon0 = default(Token);
  Token val0;
  val0 = default(Token);
  Token val1;
  val1 = default(Token);
  if (!(s.MλAlloc(ref cursor)))
  {
    goto l1;
  }
  index0 = cursor.RootIndex;
  if (!(cursor.MλMoveNext()))
  {
    goto l0;
  }
  if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._DISPLAY, this, default(RObjectType)))
  {
    MλFailed(cursor.Value);
  }
  else
  {
    MλMatched(cursor.Value);
    val0 = cursor.Value;
    if (!(cursor.MλMoveNext()))
    {
      goto l0;
    }
    if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._ERRORS, this, default(RObjectType)))
    {
      MλFailed(cursor.Value);
    }
    else
    {
      MλMatched(cursor.Value);
      anon0 = cursor.Value;
      if (!(cursor.MλMoveNext()))
      {
        goto l0;
      }
      if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._STRINGCON, this, default(RObjectType)))
      {
        MλFailed(cursor.Value);
      }
      else
      {
        MλMatched(cursor.Value);
        val1 = cursor.Value;
        cursor.MλSaveState();
        goto l2;
      }
    }
  }
  l0:;
  cursor.MλReset(index0);
  goto l3;
  l1:;
  cursor.MλRollback();
  goto l0;
  l2:;
  cursor.MλSyncParent();
  return CreateFLDisplayErrorsSetRecordOption(val0, anon0, val1);
  l3:;
  return null;
}

/// <summary>
/// Matches the single NOSTOP token, which is the node's only content.
/// </summary>
protected Miberia.T12Data.Script.Ast.TdsFLNoStopSetRecordOption FLoadNoStopSetRecordOption(in Fragment<Token> s)
{
  CursorForFragment<Token> cursor;
  cursor = default;
  Int32 index0;
  index0 = 0;
  Token anon0;
  anon0 = default(Token);
  if (s.MλAlloc(ref cursor))
  {
    index0 = cursor.RootIndex;
    if (cursor.MλMoveNext())
    {
      if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._NOSTOP, this, default(RObjectType)))
      {
        MλFailed(cursor.Value);
      }
      else
      {
        MλMatched(cursor.Value);
        anon0 = cursor.Value;
        goto l0;
      }
    }
  }
  cursor.MλReset(index0);
  goto l1;
  l0:;
  cursor.MλSyncParent();
  return CreateFLNoStopSetRecordOption(anon0);
  l1:;
  return null;
}

/// <summary>
/// Matches TRIM, then an optional NONE, an optional keyword and an optional STRINGCON; only TRIM is
/// required. In ops, bit 4 marks NONE as skipped, bit 2 the keyword and bit 1 the string. For TRIM
/// followed by a string, NONE fails at the string and is skipped. If the keyword rule rejects the
/// string, the keyword is skipped too and the string fills anon2.
/// </summary>
protected Miberia.T12Data.Script.Ast.TdsFLTrimSetRecordOption FLoadTrimSetRecordOption(in Fragment<Token> s)
{
  CursorForFragment<Token> cursor;
  cursor = default;
  uint ops;
  ops = 0U;
  Int32 index0;
  index0 = 0;
  Token anon0;
  anon0 = default(Token);
  Token val0;
  val0 = default(Token);
  Token anon1;
  anon1 = default(Token);
  Token anon2;
  anon2 = default(Token);
  Token anon5;
  anon5 = anon2;
  Token anon6;
  anon6 = anon1;
  Token anon7;
  anon7 = val0;
  if (!(s.MλAlloc(ref cursor)))
  {
    goto l2;
  }
  index0 = cursor.RootIndex;
  if (!(cursor.MλMoveNext()))
  {
    goto l5;
  }
  if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._TRIM, this, default(RObjectType)))
  {
    MλFailed(cursor.Value);
    goto l5;
  }
  MλMatched(cursor.Value);
  anon0 = cursor.Value;
  cursor.MλSaveState();
  // When input ends right after TRIM, NONE is marked skipped at once without restoring state.
  if (!(cursor.MλMoveNext()))
  {
    ops |= 4U;
    goto l7;
  }
  ops &= 4294967291U;
  anon7 = val0;
  if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._NONE, this, default(RObjectType)))
  {
    MλFailed(cursor.Value);
    goto l4;
  }
  else
  {
    MλMatched(cursor.Value);
  }
  val0 = cursor.Value;
  l7:;
  cursor.MλSaveState();
  ops &= 4294967293U;
  anon6 = anon1;
  cursor.MλSaveState();
  Fragment<Token> fragment;
  fragment = cursor.CreateFragment();
  Token maybevar0;
  maybevar0 = FLoadTrimSetRecordKeyword(in fragment);
  if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(maybevar0))
  {
    cursor.MλRollback();
    goto l3;
  }
  cursor.MλSync();
  cursor.MλCommit();
  anon1 = maybevar0;
  l1:;
  cursor.MλSaveState();
  if (!(cursor.MλMoveNext()))
  {
    ops |= 1U;
    goto l8;
  }
  ops &= 4294967294U;
  anon5 = anon2;
  if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._STRINGCON, this, default(RObjectType)))
  {
    MλFailed(cursor.Value);
  }
  else
  {
    MλMatched(cursor.Value);
    anon2 = cursor.Value;
    goto l8;
  }
  l2:;
  // A token after the keyword that is not a string is not consumed: the state saved at l1 is
  // restored, anon2 gets its prior value back and the rule still succeeds.
  if ((ops & 1U) == 0U)
  {
    cursor.MλRestoreState();
    ops |= 1U;
    anon2 = anon5;
    goto l8;
  }
  cursor.MλRollback();
  // On a keyword failure, the first visit restores the cursor, puts anon1 back and continues at l1
  // with no keyword. A later visit unwinds to l4.
  l3:;
  if ((ops & 2U) == 0U)
  {
    ops |= 2U;
    cursor.MλRestoreState();
    anon1 = anon6;
    goto l1;
  }
  cursor.MλRollback();
  // On a NONE failure, the first visit restores the cursor and val0 and goes on at l7. A later
  // visit unwinds to the hard failure at l5.
  l4:;
  if ((ops & 4U) == 0U)
  {
    cursor.MλRestoreState();
    ops |= 4U;
    val0 = anon7;
    goto l7;
  }
  cursor.MλRollback();
  l5:;
  cursor.MλReset(index0);
  goto l9;
  l8:;
  cursor.MλSyncParent();
  return CreateFLTrimSetRecordOption(anon0, val0, anon1, anon2);
  l9:;
  return null;
}

/// <summary>
/// Same shape as the trim option, with QUOTE required, NO as the optional second token and
/// FLoadQuoteSetRecordKeyword for the keyword. The ops bits mean the same as there.
/// </summary>
protected Miberia.T12Data.Script.Ast.TdsFLQuoteSetRecordOption FLoadQuoteSetRecordOption(in Fragment<Token> s)
{
  CursorForFragment<Token> cursor;
  cursor = default;
  uint ops;
  ops = 0U;
  Int32 index0;
  index0 = 0;
  Token anon0;
  anon0 = default(Token);
  Token val0;
  val0 = default(Token);
  Token anon1;
  anon1 = default(Token);
  Token anon2;
  anon2 = default(Token);
  Token anon5;
  anon5 = anon2;
  Token anon6;
  anon6 = anon1;
  Token anon7;
  anon7 = val0;
  if (!(s.MλAlloc(ref cursor)))
  {
    goto l2;
  }
  index0 = cursor.RootIndex;
  if (!(cursor.MλMoveNext()))
  {
    goto l5;
  }
  if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._QUOTE, this, default(RObjectType)))
  {
    MλFailed(cursor.Value);
    goto l5;
  }
  MλMatched(cursor.Value);
  anon0 = cursor.Value;
  cursor.MλSaveState();
  if (!(cursor.MλMoveNext()))
  {
    ops |= 4U;
    goto l7;
  }
  ops &= 4294967291U;
  anon7 = val0;
  if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._NO, this, default(RObjectType)))
  {
    MλFailed(cursor.Value);
    goto l4;
  }
  else
  {
    MλMatched(cursor.Value);
  }
  val0 = cursor.Value;
  l7:;
  cursor.MλSaveState();
  ops &= 4294967293U;
  anon6 = anon1;
  cursor.MλSaveState();
  Fragment<Token> fragment;
  fragment = cursor.CreateFragment();
  Token maybevar0;
  maybevar0 = FLoadQuoteSetRecordKeyword(in fragment);
  if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(maybevar0))
  {
    cursor.MλRollback();
    goto l3;
  }
  cursor.MλSync();
  cursor.MλCommit();
  anon1 = maybevar0;
  l1:;
  cursor.MλSaveState();
  if (!(cursor.MλMoveNext()))
  {
    ops |= 1U;
    goto l8;
  }
  ops &= 4294967294U;
  anon5 = anon2;
  if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._STRINGCON, this, default(RObjectType)))
  {
    MλFailed(cursor.Value);
  }
  else
  {
    MλMatched(cursor.Value);
    anon2 = cursor.Value;
    goto l8;
  }
  l2:;
  if ((ops & 1U) == 0U)
  {
    cursor.MλRestoreState();
    ops |= 1U;
    anon2 = anon5;
    goto l8;
  }
  cursor.MλRollback();
  l3:;
  if ((ops & 2U) == 0U)
  {
    ops |= 2U;
    cursor.MλRestoreState();
    anon1 = anon6;
    goto l1;
  }
  cursor.MλRollback();
  l4:;
  if ((ops & 4U) == 0U)
  {
    cursor.MλRestoreState();
    ops |= 4U;
    val0 = anon7;
    goto l7;
  }
  cursor.MλRollback();
  l5:;
  cursor.MλReset(index0);
  goto l9;
  l8:;
  cursor.MλSyncParent();
  return CreateFLQuoteSetRecordOption(anon0, val0, anon1, anon2);
  l9:;
  return null;
}

/// <summary>
/// Returns the next token when it matches FORMATTED, UNFORMATTED, BINARY, TEXT or VARTEXT, or null
/// if it matches none of them or input is exhausted. The five are tested in that order against one
/// token without advancing, and each ops bit lets one alternative run once.
/// </summary>
protected Token FLoadSetRecordKeyword(in Fragment<Token> s)
{
  CursorForFragment<Token> cursor;
  cursor = default;
  uint ops;
  ops = 0U;
  Int32 index0;
  index0 = 0;
  Token val0;
  val0 = default(Token);
  if (!(s.MλAlloc(ref cursor)))
  {
    goto l3;
  }
  index0 = cursor.RootIndex;
  if (!(cursor.MλMoveNext()))
  {
    goto l2;
  }
  cursor.MλSaveState();
  // ops is still zero here, so these masks clear bits that are already clear.
  ops &= 4294967287U;
  ops &= 4294967291U;
  ops &= 4294967293U;
  ops &= 4294967294U;
  if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._FORMATTED, this, default(RObjectType)))
  {
    MλFailed(cursor.Value);
  }
  else
  {
    MλMatched(cursor.Value);
    goto l0;
  }
  l1:;
  if ((ops & 1U) == 0U)
  {
    ops |= 1U;
    if (cursor.Value is not null && cursor.Value.MλMatch<RObjectType>(Tokens._UNFORMATTED, this, default(RObjectType)))
    {
      MλMatched(cursor.Value);
      goto l0;
    }
    MλFailed(cursor.Value);
  }
  if ((ops & 2U) == 0U)
  {
    ops |= 2U;
    if (cursor.Value is not null && cursor.Value.MλMatch<RObjectType>(Tokens._BINARY, this, default(RObjectType)))
    {
      MλMatched(cursor.Value);
      goto l0;
    }
    MλFailed(cursor.Value);
  }
  if ((ops & 4U) == 0U)
  {
    ops |= 4U;
    if (cursor.Value is not null && cursor.Value.MλMatch<RObjectType>(Tokens._TEXT, this, default(RObjectType)))
    {
      MλMatched(cursor.Value);
      goto l0;
    }
    MλFailed(cursor.Value);
  }
  if ((ops & 8U) == 0U)
  {
    ops |= 8U;
    if (cursor.Value is not null && cursor.Value.MλMatch<RObjectType>(Tokens._VARTEXT, this, default(RObjectType)))
    {
      MλMatched(cursor.Value);
      goto l0;
    }
    MλFailed(cursor.Value);
  }
  // All five alternatives were rejected, so the cursor is reset to its start before null is
  // returned.
  cursor.MλRollback();
  l2:;
  cursor.MλReset(index0);
  goto l4;
  l3:;
  cursor.MλRestoreState();
  goto l1;
  l0:;
  // The matched token itself is the result, and FLoadSetRecord stores it as anon1.
  val0 = cursor.Value;
  cursor.MλSyncParent();
  return val0;
  l4:;
  return null;
}
}
}
