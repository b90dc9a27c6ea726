/*
 * Recursive-descent rules for a SQL dialect: a schema property of the form name = name, the value
 * sources of an INSERT, and a parenthesized expression sequence. Each rule allocates a cursor over
 * its input fragment, remembers the root index, and brackets sub-rule calls with Save, then
 * Rollback on failure or Sync and Commit on success. A rule that matches calls SyncParent and
 * builds its node through a Create method; one that fails resets the cursor to its root index and
 * returns null. InsertIntoValues picks among the INSERT forms by trying them in a fixed order
 * before falling back to the base class. The rules with optional parts use a skipped bitset and
 * saved positions to drop an optional part and carry on without it.
 */
using System;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;

using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;

using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;


namespace Miberia.T12Data.Sql.Parser {

public partial class TdParser: SqlParser
{
/// SchemaProperty : Name "=" Name

protected virtual /*SchemaProperty*/ TdSchemaProperty
SchemaProperty(in Fragment<Token> s)
{
  CursorForFragment<Token> cursor = default;
  int root = 0;
  SqlName name = null;
  SqlName ruleName = null;
  Token schemaEq = null;
  SqlName value = null;
  SqlName ruleVal = null;
  // MλAlloc must succeed before the cursor is used; root records where the rule began so the
  // failure path at the end can reset to it.
  if (s.MλAlloc(ref cursor))
  {
    root = cursor.c.RootIndex;
    cursor.c.Save();
    var fragment = /*Fragment<Token>*/ cursor.c.CreateFragment();
    name = /*SqlName*/ Name(ref fragment);
    // A failed first Name rolls back to its save point and falls through to the reset at the end,
    // since this rule has no alternative form.
    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(/*SqlName*/ name))
    { cursor.c.Rollback(); }
    else
    {
      cursor.c.Sync();
      cursor.c.Commit();
      ruleName = name;
      if (cursor.c.MoveNext())
      {
        // When the current token is null the test succeeds only if the expected token is also
        // null; otherwise MλMatch decides, and the outcome is reported through MλMatched or
        // MλFailed.
        if ((cursor.c.Value==null ? (Tokens._EQ==null) : cursor.c.Value.MλMatch(Tokens._EQ, this, default(RObjectType))))
        {
          this.MλMatched(cursor.c.Value);
          schemaEq = cursor.c.Value;
          cursor.c.Save();
          fragment = /*Fragment<Token>*/ cursor.c.CreateFragment();
          value = /*SqlName*/ Name(ref fragment);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(/*SqlName*/ value))
          { cursor.c.Rollback(); }
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            ruleVal = value;
            // SyncParent runs only after all three parts have matched; input such as 'a =' with no
            // second name reaches the reset below instead and yields null.
            cursor.c.SyncParent();
            return CreateSchemaProperty(ruleName, schemaEq, ruleVal);
          }
        }
        else { this.MλFailed(cursor.c.Value); }
      }
    }
  }
  // Every failing path ends here, returning the cursor to the root index so the caller sees no
  // consumed tokens.
  cursor.c.Reset(root);
  return null;
}

/// <summary>
/// The dialect's three insert forms are tried in a fixed order and the first that parses wins, so
/// input the column-list-plus-query form accepts never reaches the later forms; the base class rule
/// is the last resort.
/// </summary>
protected override /*SqlInsertIntoValues*/ SqlInsertIntoValues
InsertIntoValues(in Fragment<Token> s)
{
  CursorForFragment<Token> cursor = default;
  int root = 0;
  Fragment<Token> fragment;
  if (s.MλAlloc(ref cursor))
  {
    root = cursor.c.RootIndex;
    cursor.c.Save();
    fragment = /*Fragment<Token>*/ cursor.c.CreateFragment();
    // Each alternative allocates the cursor from s again after the previous attempt was reset to
    // its root, so every attempt starts from the same position.
    TdInsertColumnsSelect ruleA = /*TdInsertColumnsSelect*/ InsertColumnsSelect(in fragment);
    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(/*TdInsertColumnsSelect*/ ruleA))
    { cursor.c.Rollback(); }
    else
    {
      cursor.c.Sync();
      cursor.c.Commit();
      cursor.c.SyncParent();
      return ruleA;
    }
  }
  cursor.c.Reset(root);
  if (s.MλAlloc(ref cursor))
  {
    root = cursor.c.RootIndex;
    cursor.c.Save();
    fragment = /*Fragment<Token>*/ cursor.c.CreateFragment();
    TdInsertColumnsValuesSequence ruleB = /*TdInsertColumnsValuesSequence*/ InsertColumnsValuesSequence(in fragment);
    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(/*TdInsertColumnsValuesSequence*/ ruleB))
    { cursor.c.Rollback(); }
    else
    {
      cursor.c.Sync();
      cursor.c.Commit();
      cursor.c.SyncParent();
      return ruleB;
    }
  }
  cursor.c.Reset(root);
  if (s.MλAlloc(ref cursor))
  {
    root = cursor.c.RootIndex;
    cursor.c.Save();
    fragment = /*Fragment<Token>*/ cursor.c.CreateFragment();
    TdInsertValuesSequence ruleC = /*TdInsertValuesSequence*/ InsertValuesSequence(in fragment);
    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(/*TdInsertValuesSequence*/ ruleC))
    { cursor.c.Rollback(); }
    else
    {
      cursor.c.Sync();
      cursor.c.Commit();
      cursor.c.SyncParent();
      return ruleC;
    }
  }
  cursor.c.Reset(root);
  // Reached only when none of the three dialect forms matched.
  return base.InsertIntoValues(in s);
}

/// <summary>
/// An optional column list is followed by a query and an optional logging-errors clause, in two
/// alternatives: the first matches SELECT here and hands it to SelectConsume, the second hands the
/// whole query to QueryExpression. Bits of skipped record dropped optional parts: 2 and 1 for the
/// column list and logging clause of the first alternative, 8 and 4 for the second.
/// </summary>
protected virtual /*TdInsertColumnsSelect*/ TdInsertColumnsSelect
InsertColumnsSelect(in Fragment<Token> s)
{
  CursorForFragment<Token> cursor = default;
  uint skipped = 0; // completion bitset
  int root = 0;
  TdColumnNamesSequence ruleName = null;
  Token selectKeyword = null;
  SqlQuery ruleQuery = null;
  TdLoggingErrors ruleInto = null;
  // The saved copies let a retry put the optional slots back to their values from before the
  // attempt.
  TdLoggingErrors savedInto = ruleInto;
  TdColumnNamesSequence savedName = ruleName;
  bool parsed = false;
  if (!s.MλAlloc(ref cursor))
  {
    skipped |= 1u;
    cursor.c.Restore();
    ruleInto = savedInto;
    parsed = true;
  }
  else
  {
    root = cursor.c.RootIndex;
    // This outer save marks the position before the optional column list; Restore returns here
    // when the pass is retried without it, and Rollback discards it when giving up.
    cursor.c.Save();
    skipped &= ~0x2u; // unskip first
    savedName = ruleName;
    cursor.c.Save();
    var fragment = /*Fragment<Token>*/ cursor.c.CreateFragment();
    TdColumnNamesSequence columnNames = /*TdColumnNamesSequence*/ ColumnNamesSequence(in fragment);
    bool failed = FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(/*TdColumnNamesSequence*/ columnNames);
    if (failed)
    { cursor.c.Rollback(); }
    else
    {
      cursor.c.Sync();
      cursor.c.Commit();
      ruleName = columnNames;
    }
    // At most two passes run: one with the column list if it parsed, and one with bit 2 set after
    // restoring to the outer save. For input starting with SELECT, ColumnNamesSequence fails, so
    // the first pass sets bit 2 and goes straight to the keyword; a second failure breaks out.
    while (!parsed)
    {
      if (failed)
      {
        if ((skipped & 2u) != 0)
        {
          cursor.c.Rollback();
          cursor.c.Reset(root);
          break;
        }
        skipped |= 2u;
        cursor.c.Restore();
        ruleName = savedName;
      }
      // Assume failure until the whole sequence matches, so any continue below lands in the retry
      // or give-up check at the top of the loop.
      failed = true;
      // Running out of tokens counts as a failed pass.
      if (!cursor.c.MoveNext()) continue;
      if (!(cursor.c.Value==null ? (Tokens._SELECT==null) : cursor.c.Value.MλMatch(Tokens._SELECT, this, default(RObjectType))))
      {
        this.MλFailed(cursor.c.Value);
        continue;
      }
      this.MλMatched(cursor.c.Value);
      selectKeyword = cursor.c.Value;
      cursor.c.Save();
      fragment = /*Fragment<Token>*/ cursor.c.CreateFragment();
      // SelectConsume receives the already matched SELECT token and a fragment positioned after
      // it.
      SqlQuery query = /*SqlQuery*/ SelectConsume(selectKeyword /*prod_Modifier*/, ref fragment);
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(/*SqlQuery*/ query))
      {
        cursor.c.Rollback();
        continue;
      }
      cursor.c.Sync();
      cursor.c.Commit();
      ruleQuery = query;
      // Saving before the optional logging clause lets a failed LoggingErrors Restore here and
      // keep ruleInto at its prior value instead of failing the rule.
      cursor.c.Save();
      skipped &= ~0x1u; // unskip first
      savedInto = ruleInto;
      cursor.c.Save();
      fragment = /*Fragment<Token>*/ cursor.c.CreateFragment();
      TdLoggingErrors loggingErrors = /*TdLoggingErrors*/ LoggingErrors(in fragment);
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(/*TdLoggingErrors*/ loggingErrors))
      {
        cursor.c.Rollback();
        skipped |= 1u;
        cursor.c.Restore();
        ruleInto = savedInto;
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        ruleInto = loggingErrors;
      }
      parsed = true;
    }
  }
  // The node is built from whatever matched; ruleName stays null when the column list was skipped.
  if (parsed)
  {
    cursor.c.SyncParent();
    return CreateInsertColumnsSelect(ruleName, ruleQuery, ruleInto);
  }

  // Second alternative, reached only after the first broke out: same shape and retry logic with
  // bits 8 and 4, but no SELECT is matched here, and separate locals keep the first attempt's
  // partial results out of this node.
  TdColumnNamesSequence ruleName_ = null;
  ISqlQuery ruleQuery_ = null;
  TdLoggingErrors ruleInto_ = null;
  TdLoggingErrors savedInto_ = ruleInto_;
  TdColumnNamesSequence savedName_ = ruleName_;
  if (!s.MλAlloc(ref cursor))
  {
    skipped |= 4u;
    cursor.c.Restore();
    ruleInto_ = savedInto_;
    parsed = true;
  }
  else
  {
    root = cursor.c.RootIndex;
    cursor.c.Save();
    skipped &= ~0x8u; // unskip first
    savedName_ = ruleName_;
    cursor.c.Save();
    var fragment = /*Fragment<Token>*/ cursor.c.CreateFragment();
    TdColumnNamesSequence columnNames = /*TdColumnNamesSequence*/ ColumnNamesSequence(in fragment);
    bool failed = FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(/*TdColumnNamesSequence*/ columnNames);
    if (failed)
    { cursor.c.Rollback(); }
    else
    {
      cursor.c.Sync();
      cursor.c.Commit();
      ruleName_ = columnNames;
    }
    while (!parsed)
    {
      if (failed)
      {
        if ((skipped & 8u) != 0)
        {
          cursor.c.Rollback();
          cursor.c.Reset(root);
          break;
        }
        skipped |= 8u;
        cursor.c.Restore();
        ruleName_ = savedName_;
      }
      failed = true;
      cursor.c.Save();
      fragment = /*Fragment<Token>*/ cursor.c.CreateFragment();
      ISqlQuery query = /*ISqlQuery*/ QueryExpression(ref fragment);
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(/*ISqlQuery*/ query))
      {
        cursor.c.Rollback();
        continue;
      }
      cursor.c.Sync();
      cursor.c.Commit();
      ruleQuery_ = query;
      cursor.c.Save();
      skipped &= ~0x4u; // unskip first
      savedInto_ = ruleInto_;
      cursor.c.Save();
      fragment = /*Fragment<Token>*/ cursor.c.CreateFragment();
      TdLoggingErrors loggingErrors = /*TdLoggingErrors*/ LoggingErrors(in fragment);
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(/*TdLoggingErrors*/ loggingErrors))
      {
        cursor.c.Rollback();
        skipped |= 4u;
        cursor.c.Restore();
        ruleInto_ = savedInto_;
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        ruleInto_ = loggingErrors;
      }
      parsed = true;
    }
  }
  if (parsed)
  {
    cursor.c.SyncParent();
    return CreateInsertColumnsSelect(ruleName_, ruleQuery_, ruleInto_);
  }
  // Reached after the second alternative gave up, which already reset the cursor to its root.
  return null;
}

/// <summary>
/// An optional VALUES keyword is followed by ValuesExpressionSequence; the node's keyword is null
/// when VALUES was absent, and bit 1 of skipped marks that the keyword was dropped.
/// </summary>
protected virtual /*TdInsertValuesSequence*/ TdInsertValuesSequence
InsertValuesSequence(in Fragment<Token> s)
{
  CursorForFragment<Token> cursor = default;
  uint skipped = 0; // completion bitset
  int root = 0;
  Token valuesKeyword = null;
  TdExpressionSequence ruleA = null;
  TdExpressionSequence expressions = null;
  Token savedKeyword = valuesKeyword;
  bool failed = false;
  if (!s.MλAlloc(ref cursor))
  { failed = true; }
  else
  {
    root = cursor.c.RootIndex;
    // Saving before the keyword lets a retry Restore to the position just before it.
    cursor.c.Save();
    // With no token left the keyword is marked skipped up front and parsing goes straight to the
    // expression list.
    if (!cursor.c.MoveNext())
    { skipped |= 0x1u; } // autoskip
    else
    {
      skipped &= ~0x1u; // unskip first
      savedKeyword = valuesKeyword;
      if ((cursor.c.Value==null ? (Tokens._VALUES==null) : cursor.c.Value.MλMatch(Tokens._VALUES, this, default(RObjectType))))
      {
        this.MλMatched(cursor.c.Value);
        valuesKeyword = cursor.c.Value;
      }
      else
      {
        this.MλFailed(cursor.c.Value);
        failed = true;
      }
    }
  }
  // At most two passes: if VALUES did not match, or matched but the list after it failed, the
  // cursor is restored to before the keyword and the list is tried once without it. For '(1, 2)'
  // the keyword test fails, the cursor is restored, and the node gets a null keyword; a failure
  // with bit 1 already set returns null.
  while (true)
  {
    if (failed)
    {
      if ((skipped & 1u) != 0)
      {
        cursor.c.Rollback();
        cursor.c.Reset(root);
        return null;
      }
      cursor.c.Restore();
      skipped |= 1u;
      valuesKeyword = savedKeyword;
    }
    cursor.c.Save();
    var fragment = /*Fragment<Token>*/ cursor.c.CreateFragment();
    ruleA = /*TdExpressionSequence*/ ValuesExpressionSequence(in fragment);
    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(/*TdExpressionSequence*/ ruleA))
    {
      cursor.c.Rollback();
      failed = true;
      continue;
    }
    cursor.c.Sync();
    cursor.c.Commit();
    expressions = ruleA;
    cursor.c.SyncParent();
    return CreateInsertValuesSequence(valuesKeyword, expressions);
  }
}

/// <summary>
/// A strict sequence of column list, VALUES and ValuesExpressionSequence with no optional parts or
/// retries; a miss at any step falls through to the reset and null.
/// </summary>
protected virtual /*TdInsertColumnsValuesSequence*/ TdInsertColumnsValuesSequence
InsertColumnsValuesSequence(in Fragment<Token> s)
{
  CursorForFragment<Token> cursor = default;
  int root = 0;
  TdColumnNamesSequence ruleName = null;
  TdColumnNamesSequence columnNames = null;
  Token valuesKeyword = null;
  TdExpressionSequence ruleA = null;
  TdExpressionSequence expressions = null;
  if (s.MλAlloc(ref cursor))
  {
    root = cursor.c.RootIndex;
    cursor.c.Save();
    var fragment = /*Fragment<Token>*/ cursor.c.CreateFragment();
    ruleName = /*TdColumnNamesSequence*/ ColumnNamesSequence(in fragment);
    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(/*TdColumnNamesSequence*/ ruleName))
    { cursor.c.Rollback(); }
    else
    {
      cursor.c.Sync();
      cursor.c.Commit();
      columnNames = ruleName;
      if (cursor.c.MoveNext())
      {
        if ((cursor.c.Value==null ? (Tokens._VALUES==null) : cursor.c.Value.MλMatch(Tokens._VALUES, this, default(RObjectType))))
        {
          this.MλMatched(cursor.c.Value);
          valuesKeyword = cursor.c.Value;
          cursor.c.Save();
          fragment = /*Fragment<Token>*/ cursor.c.CreateFragment();
          ruleA = /*TdExpressionSequence*/ ValuesExpressionSequence(in fragment);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(/*TdExpressionSequence*/ ruleA))
          { cursor.c.Rollback(); }
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            expressions = ruleA;
            cursor.c.SyncParent();
            return CreateInsertColumnsValuesSequence(columnNames, valuesKeyword, expressions);
          }
        }
        else { this.MλFailed(cursor.c.Value); }
      }
    }
  }
  cursor.c.Reset(root);
  return null;
}

/// <summary>
/// '(' ExpressionList ')' is parsed, and the comma tokens are kept alongside the expressions, so
/// the node carries the separators as well as the values.
/// </summary>
protected virtual /*TdExpressionSequence*/ TdExpressionSequence
ExpressionSequence(in Fragment<Token> s)
{
  CursorForFragment<Token> cursor = default;
  int root = 0;
  Token lparKeyword = null;
  IList<SqlExpr> ruleExpressionList = null;
  IList<Token> ruleCommaList = null;
  Token rparKeyword = null;
  if (s.MλAlloc(ref cursor))
  {
    root = cursor.c.RootIndex;
    if (cursor.c.MoveNext())
    {
      if ((cursor.c.Value==null ? (Tokens._LPAR==null) : cursor.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType))))
      {
        this.MλMatched(cursor.c.Value);
        lparKeyword = cursor.c.Value;
        cursor.c.Save();
        var fragment = /*Fragment<Token>*/ cursor.c.CreateFragment();
        // ExpressionList reports through a nullable result and two out lists; the rule fails if
        // the result or either list is a fail value.
        if (FailTest.Nullable.MatcherOps.MλIsFail(/*nulledRule*/ ExpressionList(ref fragment, out ruleExpressionList, out ruleCommaList)))
        {
          cursor.c.Rollback();
          cursor.c.Reset(root);
          return null;
        }
        // Sync runs before the list checks, but a failed list still rolls back and resets, so
        // Commit happens only once both lists pass.
        cursor.c.Sync();
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(/*NonTerminal*/ ruleExpressionList)
          || FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(/*NonTerminal*/ ruleCommaList))
        {
          cursor.c.Rollback();
          cursor.c.Reset(root);
          return null;
        }
        cursor.c.Commit();
        // A missing or wrong closing parenthesis falls through to the reset at the end and returns
        // null.
        if (cursor.c.MoveNext())
        {
          if ((cursor.c.Value==null ? (Tokens._RPAR==null) : cursor.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType))))
          {
            this.MλMatched(cursor.c.Value);
            rparKeyword = cursor.c.Value;
            cursor.c.SyncParent();
            return CreateExpressionSequence(lparKeyword, ruleExpressionList, ruleCommaList, rparKeyword);
          }
          else { this.MλFailed(cursor.c.Value); }
        }
      }
      else { this.MλFailed(cursor.c.Value); }
    }
  }
  cursor.c.Reset(root);
  return null;
}

}; /*class TdParser*/


} // Miberia.T12Data.Sql.Parser
