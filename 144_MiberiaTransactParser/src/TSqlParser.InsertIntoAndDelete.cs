/*
 * Overrides T-SQL rules for the body of INSERT and for DELETE on top of the base SQL parser. Each
 * rule tries its own T-SQL forms first and hands the fragment s to the base rule when none of them
 * fits. Every rule allocates a cursor over the fragment and calls sub-rules on fragments created
 * from that cursor. When a sub-rule succeeds the rule syncs and commits; when it fails the rule
 * rolls back. Alternatives are tried in a fixed order, and the cursor is reset to the root index
 * recorded at allocation between them. Multi-part forms keep one bit per optional element in a
 * flags word, so each element is tried present first and then, after a failure, absent.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
#pragma warning disable 1591
namespace Miberia.Transact.Parser
{
  public partial class TSqlParser: SqlParser
  {
    /// <summary>
    /// Matches an optional INTO, a required insertion target, then an optional table hint,
    /// parenthesized value expression, OUTPUT clause, insert values and DEFAULT VALUES, in that
    /// order. If the target cannot be matched either with or without INTO, the cursor is reset and
    /// base.InsertIntoBody parses s instead.
    /// </summary>
    protected override SqlInsertIntoBody InsertIntoBody(in Fragment<Token> s) {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      // One bit per optional element: 32 INTO, 16 table hint, 8 parenthesized expression, 4
      // OUTPUT, 2 values, 1 DEFAULT VALUES. A set bit means the element has already been given up
      // as absent, so a second failure that reaches its handler backs up to the handler of the
      // element before it.
      uint flags = 0u;
      int rootIndex = 0; // c.RootIndex
      Token into = null; // INTO|matched
      SqlInsertionTarget targetResult = null; // InsertionTarget
      SqlInsertionTarget target = null; // InsertionTarget
      TSqlWithTableHintClause hintResult = null; // WithTableHintClause
      TSqlWithTableHintClause hint = null; // WithTableHintClause
      SqlParenthesizedExpr parenthesizedResult = null; // ParenthesizedValueExpression
      SqlParenthesizedExpr parenthesized = null; // ParenthesizedValueExpression
      SqlOutputClause outputResult = null; // OutputClause
      SqlOutputClause output = null; // OutputClause
      SqlInsertIntoValues valuesResult = null; // InsertIntoValues
      SqlInsertIntoValues values = null; // InsertIntoValues
      SqlInsertValuesDefaultValues defaultValuesResult = null; // InsertValuesDefaultValues
      SqlInsertValuesDefaultValues defaultValues = null; // InsertValuesDefaultValues
      // These copies are taken before each element is attempted and are put back by that element's
      // handler when the element is dropped.
      SqlInsertValuesDefaultValues savedDefaultValues = defaultValues; // InsertValuesDefaultValues
      SqlInsertIntoValues savedValues = values; // InsertIntoValues
      SqlOutputClause savedOutput = output; // OutputClause
      SqlParenthesizedExpr savedParenthesized = parenthesized; // ParenthesizedValueExpression
      TSqlWithTableHintClause savedHint = hint; // WithTableHintClause
      Token savedInto = into; // INTO|matched
      Fragment<Token> fragment;
      if (!s.MλAlloc(ref c)) goto C5;
      rootIndex = c.c.RootIndex;
      c.c.Save();
      // With no token left, bit 32 is set at once, so INTO is never retried as absent and a
      // failing target goes straight to the base rule.
      if(!c.c.MoveNext()) { flags |= 32u; }
      else {
        flags &= ~32u;
        savedInto = into; // INTO|matched
        // A token other than INTO jumps to the INTO handler, which drops INTO and parses the
        // target without it.
        if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._INTO, this, default(RObjectType))) {
          this.MλMatched(c.c.Value);
          into = c.c.Value;
        }
        else { this.MλFailed(c.c.Value); goto C10; }
      }
      C0: ;
      c.c.Save();
      fragment = c.c.CreateFragment();
      targetResult = InsertionTarget(in fragment);
      // The target has no handler of its own: its failure jumps to the INTO handler, so the only
      // retry is the same target without INTO.
      if (targetResult.MλIsFail()) { c.c.Rollback(); goto C10; }
      c.c.Sync();
      c.c.Commit();
      target = targetResult;
      c.c.Save();
      flags &= ~16u;
      savedHint = hint;
      c.c.Save();
      fragment = c.c.CreateFragment();
      hintResult = WithTableHintClause(in fragment);
      // A missing hint reaches C9, which sets bit 16, restores the cursor and resumes at C1 with
      // the parenthesized expression.
      if (hintResult.MλIsFail()) { c.c.Rollback(); goto C9; }
      c.c.Sync();
      c.c.Commit();
      hint = hintResult;
      C1: ;
      c.c.Save();
      flags &= ~8u;
      savedParenthesized = parenthesized;
      c.c.Save();
      fragment = c.c.CreateFragment();
      parenthesizedResult = ParenthesizedValueExpressionValue(in fragment);
      if (parenthesizedResult.MλIsFail()) { c.c.Rollback(); goto C8; }
      c.c.Sync();
      c.c.Commit();
      parenthesized = parenthesizedResult;
      C2: ;
      c.c.Save();
      flags &= ~4u;
      savedOutput = output;
      c.c.Save();
      fragment = c.c.CreateFragment();
      outputResult = OutputClause(ref fragment);
      // Example: if OUTPUT fails here, C7 finds bit 4 clear, sets it, restores the cursor, puts
      // back the saved output and resumes at C3, so values and DEFAULT VALUES are tried where
      // OUTPUT would have started.
      if (outputResult.MλIsFail()) { c.c.Rollback(); goto C7; }
      c.c.Sync();
      c.c.Commit();
      output = outputResult;
      C3: ;
      c.c.Save();
      flags &= ~2u;
      savedValues = values;
      c.c.Save();
      fragment = c.c.CreateFragment();
      valuesResult = InsertIntoValues(in fragment);
      if (valuesResult.MλIsFail()) { c.c.Rollback(); goto C6; }
      c.c.Sync();
      c.c.Commit();
      values = valuesResult;
      C4: ;
      c.c.Save();
      flags &= ~1u;
      savedDefaultValues = defaultValues;
      c.c.Save();
      fragment = c.c.CreateFragment();
      defaultValuesResult = InsertValuesDefaultValues(ref fragment);
      // DEFAULT VALUES is the last element, so either outcome ends the rule: a match jumps to C11,
      // and a failure falls into C5, which drops it and also jumps to C11.
      if (defaultValuesResult.MλIsFail()) { c.c.Rollback(); } else {
        c.c.Sync();
        c.c.Commit();
        defaultValues = defaultValuesResult;
        goto C11;
      }
      C5: ;
      if ((flags & 1u) == 0u) {
        flags |= 1u;
        c.c.Restore();
        defaultValues = savedDefaultValues; // InsertValuesDefaultValues
        goto C11;
      }
      // Reached only with bit 1 already set; the rollback lets control fall into the values
      // handler.
      c.c.Rollback();
      C6: ;
      if ((flags & 2u) == 0u) {
        flags |= 2u;
        c.c.Restore();
        values = savedValues; // InsertIntoValues
        goto C4;
      }
      c.c.Rollback();
      C7: ;
      if ((flags & 4u) == 0u) {
        flags |= 4u;
        c.c.Restore();
        output = savedOutput; // OutputClause
        goto C3;
      }
      c.c.Rollback();
      C8: ;
      if ((flags & 8u) == 0u) {
        flags |= 8u;
        c.c.Restore();
        parenthesized = savedParenthesized; // ParenthesizedValueExpression
        goto C2;
      }
      c.c.Rollback();
      C9: ;
      if ((flags & 16u) == 0u) {
        flags |= 16u;
        c.c.Restore();
        hint = savedHint; // WithTableHintClause
        goto C1;
      }
      c.c.Rollback();
      // Example: for INTO followed by tokens the target rule rejects, the first visit here sets
      // bit 32 and restarts at C0 with into null. A second target failure lands here with the bit
      // set and falls through.
      C10: ;
      if ((flags & 32u) == 0u) {
        c.c.Restore();
        flags |= 32u;
        into = savedInto; // INTO|matched
        goto C0;
      }
      c.c.Rollback();
      // Every arrangement has failed, so the cursor is reset to the recorded root index and the
      // base rule gets s.
      c.c.Reset(rootIndex);
      goto C12;
      C11: ;
      c.c.SyncParent();
      return CreateInsertIntoBody(into, target, hint, parenthesized, values, defaultValues, output);
      C12: ;
      return base.InsertIntoBody(in s);
    }
    /// <summary>
    /// Tries three target forms in order: an at-name variable, a table-valued function call, and
    /// then the base rule's targets. The cursor is reset to the root index after each failed form
    /// and the first success wins, so input that fits both of the first two forms is taken as a
    /// variable.
    /// </summary>
    protected override SqlInsertionTarget InsertionTarget(in Fragment<Token> s) {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      int rootIndex = 0; // c.RootIndex
      SqlInsertionTarget variableResult = null; // InsertionTargetVariable
      SqlInsertionTarget variable = null; // InsertionTargetVariable
      Fragment<Token> fragment;
      if (s.MλAlloc(ref c)) {
        rootIndex = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        variableResult = InsertionTargetVariable(in fragment);
        if (variableResult.MλIsFail()) { c.c.Rollback(); } else {
          c.c.Sync();
          c.c.Commit();
          variable = variableResult;
          goto C0;
        }
      }
      c.c.Reset(rootIndex);
      goto C1;
      C0: ;
      c.c.SyncParent();
      return variable;
      C1: ;
      SqlTableValuedFunctionCall functionCallResult = null; // InsertTableValuedFunctionCall
      SqlTableValuedFunctionCall functionCall = null; // InsertTableValuedFunctionCall
      if (s.MλAlloc(ref c)) {
        rootIndex = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        functionCallResult = InsertTableValuedFunctionCall(in fragment);
        if (functionCallResult.MλIsFail()) { c.c.Rollback(); } else {
          c.c.Sync();
          c.c.Commit();
          functionCall = functionCallResult;
          goto C2;
        }
      }
      c.c.Reset(rootIndex);
      goto C3;
      C2: ;
      c.c.SyncParent();
      // The function call is wrapped by CreateInsertionTableValuedFunctionCall, while the variable
      // form returns the node from InsertionTargetVariable unchanged.
      return CreateInsertionTableValuedFunctionCall(functionCall);
      C3: ;
      return base.InsertionTarget(in s);
    }
    /// <summary>
    /// Wraps an AtNameExpr in an insertion-target node built by CreateInsertionTargetVariable;
    /// returns null rather than a node when no at-name expression is found.
    /// </summary>
    protected virtual SqlInsertionTarget InsertionTargetVariable(in Fragment<Token> s) {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      int rootIndex = 0; // c.RootIndex
      SqlExpr nameResult = null; // AtNameExpr
      SqlExpr name = null; // AtNameExpr
      if (s.MλAlloc(ref c)) {
        rootIndex = c.c.RootIndex;
        c.c.Save();
        Fragment<Token> fragment = c.c.CreateFragment();
        nameResult = AtNameExpr(in fragment);
        if (nameResult.MλIsFail()) { c.c.Rollback(); } else {
          c.c.Sync();
          c.c.Commit();
          name = nameResult;
          goto C0;
        }
      }
      c.c.Reset(rootIndex);
      goto C1;
      C0: ;
      c.c.SyncParent();
      return CreateInsertionTargetVariable(name);
      C1: ;
      return null;
    }
    /// <summary>
    /// Tries a VALUES row list, then an EXECUTE, then the base rule, resetting the cursor to the
    /// root index between attempts.
    /// </summary>
    protected override SqlInsertIntoValues InsertIntoValues(in Fragment<Token> s) {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      int rootIndex = 0; // c.RootIndex
      Token valuesToken = null; // VALUES|matched
      IList<SqlExpr> rows = null; // ParenthesizedValueExpression
      IList<Token> commas = null; // COMMA
      Fragment<Token> fragment;
      if (s.MλAlloc(ref c)) {
        rootIndex = c.c.RootIndex;
        if (c.c.MoveNext()) {
          // A missing token or any token other than VALUES skips straight to the reset before the
          // EXECUTE alternative.
          if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._VALUES, this, default(RObjectType))) {
            this.MλFailed(c.c.Value);
          } else {
            this.MλMatched(c.c.Value);
            valuesToken = c.c.Value;
            c.c.Save();
            fragment = c.c.CreateFragment();
            // Seq reads ParenthesizedValueExpression items separated by COMMA tokens, with 1 and
            // int.MaxValue as its count bounds, and fills rows and commas by reference. A failure
            // rolls back and moves on to the EXECUTE alternative.
            if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<SqlExpr, TSqlParser>(this, ref fragment, new BaseParser.SequenceElementParser<SqlExpr, TSqlParser>((p, s2) => p.ParenthesizedValueExpression(ref s2)), Tokens._COMMA, ref rows, ref commas, false, 1, int.MaxValue))) {
              c.c.Sync();
              c.c.Commit();
              goto C0;
            }
            c.c.Rollback();
          }
        }
      }
      c.c.Reset(rootIndex);
      goto C1;
      C0: ;
      c.c.SyncParent();
      // CreateInsterIntoValues receives the VALUES token together with the collected rows and
      // separators.
      return CreateInsterIntoValues(valuesToken, rows, commas);
      C1: ;
      SqlQuery queryResult = null; // Execute
      SqlExecute execute = null; // Execute
      if (s.MλAlloc(ref c)) {
        rootIndex = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        // Execute returns a general SqlQuery, and only a SqlExecute result is accepted below.
        queryResult = Execute(ref fragment);
        if (queryResult.MλIsFail()) { c.c.Rollback(); } else {
          c.c.Sync();
          c.c.Commit();
          // Any other query kind is discarded even though its parse was committed; the cursor is
          // then reset to the root index before the base rule runs.
          SqlExecute executeResult = queryResult as SqlExecute;
          if (executeResult is not null) { execute = executeResult; goto C2; }
        }
      }
      c.c.Reset(rootIndex);
      goto C3;
      C2: ;
      c.c.SyncParent();
      return CreateInsertIntoExecute(execute);
      C3: ;
      return base.InsertIntoValues(in s);
    }
    /// <summary>
    /// Accepts a parenthesized SELECT as the insert source only when it carries an ORDER BY. A
    /// parenthesized SELECT without one, or any other source, is left to base.InsertValuesSubQuery
    /// with the same column list and override clause.
    /// </summary>
    protected override SqlInsertValuesSubQuery InsertValuesSubQuery(SqlInsertColumnList cl, SqlOverrideClause oc, in Fragment<Token> s) {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      int rootIndex = 0; // c.RootIndex
      TSqlParenthesizedSelect selectResult = null; // ParenthesizedSelect
      TSqlParenthesizedSelect select = null; // ParenthesizedSelect
      if (s.MλAlloc(ref c)) {
        rootIndex = c.c.RootIndex;
        c.c.Save();
        Fragment<Token> fragment = c.c.CreateFragment();
        selectResult = ParenthesizedSelect(in fragment);
        if (selectResult.MλIsFail()) { c.c.Rollback(); } else {
          c.c.Sync();
          c.c.Commit();
          select = selectResult;
          // Without an ORDER BY this path falls through to the reset, so the parsed select is
          // dropped and re-parsed by the base rule.
          if (select.OrderBy.HasValue) { goto C0; }
        }
      }
      c.c.Reset(rootIndex);
      goto C1;
      C0: ;
      c.c.SyncParent();
      return CreateInsertValuesSubQuery(cl, oc, select, null);
      C1: ;
      return base.InsertValuesSubQuery(cl, oc, in s);
    }
    /// <summary>
    /// Tries three DELETE forms after the DELETE token, in order. The first is a bare table-valued
    /// function call. The second has optional TOP and FROM before a function-call target, plus an
    /// optional WHERE. The third is a full form built around a name. If all three fail, base.Delete
    /// parses s.
    /// </summary>
    protected override ISqlDml Delete(Token delete, in Fragment<Token> s) {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      uint flags = 0u;
      int rootIndex = 0; // c.RootIndex
      SqlTableValuedFunctionCall functionCallResult = null; // TableValuedFunctionCall
      SqlTableValuedFunctionCall functionCall = null; // TableValuedFunctionCall
      Fragment<Token> fragment;
      // First form: DELETE directly followed by a table-valued function call, with no TOP or FROM.
      if (s.MλAlloc(ref c)) {
        rootIndex = c.c.RootIndex;
        c.c.Save();
        fragment = c.c.CreateFragment();
        functionCallResult = TableValuedFunctionCall(ref fragment);
        if (functionCallResult.MλIsFail()) { c.c.Rollback(); } else {
          c.c.Sync();
          c.c.Commit();
          functionCall = functionCallResult;
          goto C0;
        }
      }
      c.c.Reset(rootIndex);
      goto C1;
      C0: ;
      c.c.SyncParent();
      return CreateDeleteTableValuedFunctionCall(delete, functionCall);
      C1: ;
      // Second form; flags is still zero here because the first form never touches it.
      TSqlTopClause topResult = null; // TopClause
      TSqlTopClause top = null; // TopClause
      Token fromToken = null; // FROM_|matched
      SqlTableValuedFunctionCall targetCallResult = null; // InsertTableValuedFunctionCall
      SqlTableValuedFunctionCall targetCall = null; // InsertTableValuedFunctionCall
      SqlWhereClause whereResult = null; // WhereClause
      SqlWhereClause where = null; // WhereClause
      SqlWhereClause savedWhere = where; // WhereClause
      Token savedFromToken = fromToken; // FROM_|matched
      TSqlTopClause savedTop = top; // TopClause
      if (!s.MλAlloc(ref c)) goto C4;
      rootIndex = c.c.RootIndex;
      c.c.Save();
      // Bits for this form: 4 TOP, 2 FROM, 1 WHERE.
      flags &= ~4u;
      savedTop = top;
      c.c.Save();
      fragment = c.c.CreateFragment();
      topResult = TopClause(in fragment);
      if (topResult.MλIsFail()) { c.c.Rollback(); goto C6; }
      c.c.Sync();
      c.c.Commit();
      top = topResult;
      C2: ;
      c.c.Save();
      // As with INTO above, having no next token sets bit 2 so FROM is not retried, and a token
      // other than FROM jumps to the FROM handler.
      if(!c.c.MoveNext()) { flags |= 2u; }
      else {
        flags &= ~2u;
        savedFromToken = fromToken; // FROM_|matched
        if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._FROM_, this, default(RObjectType))) {
          this.MλMatched(c.c.Value);
          fromToken = c.c.Value;
        }
        else { this.MλFailed(c.c.Value); goto C5; }
      }
      C3: ;
      c.c.Save();
      fragment = c.c.CreateFragment();
      targetCallResult = InsertTableValuedFunctionCall(in fragment);
      // The function-call target is required; its failure backs up through the FROM and TOP
      // handlers.
      if (targetCallResult.MλIsFail()) { c.c.Rollback(); goto C5; }
      c.c.Sync();
      c.c.Commit();
      targetCall = targetCallResult;
      c.c.Save();
      flags &= ~1u;
      savedWhere = where;
      c.c.Save();
      fragment = c.c.CreateFragment();
      whereResult = WhereClause(ref fragment);
      // WHERE is last, so its failure falls into C4, which drops it and still succeeds.
      if (whereResult.MλIsFail()) { c.c.Rollback(); } else {
        c.c.Sync();
        c.c.Commit();
        where = whereResult;
        goto C7;
      }
      C4: ;
      if ((flags & 1u) == 0u) {
        flags |= 1u;
        c.c.Restore();
        where = savedWhere; // WhereClause
        goto C7;
      }
      c.c.Rollback();
      // Together with C6, this walks the combinations for a failing target. With TOP and FROM both
      // present, FROM is dropped first and the target retried. If that also fails, TOP is dropped
      // and parsing resumes at C2, where FROM is matched again and dropped again if needed, giving
      // up to four tries.
      C5: ;
      if ((flags & 2u) == 0u) {
        c.c.Restore();
        flags |= 2u;
        fromToken = savedFromToken; // FROM_|matched
        goto C3;
      }
      c.c.Rollback();
      C6: ;
      if ((flags & 4u) == 0u) {
        flags |= 4u;
        c.c.Restore();
        top = savedTop; // TopClause
        goto C2;
      }
      c.c.Rollback();
      // No arrangement fits, so the cursor is reset and control goes to the third form. The low
      // bits set here stay in flags, but the third form uses only bits 8 to 2048.
      c.c.Reset(rootIndex);
      goto C8;
      C7: ;
      c.c.SyncParent();
      return CreateDeleteTableValuedFunctionCall(delete, top, fromToken, targetCall, where);
      C8: ;
      // Third form, in order: optional TOP (2048), optional FROM (1024), the target name (512),
      // table hint (256), OUTPUT (128), FROM clause (64), WHERE (32), OPTION (16) and USING (8).
      TSqlTopClause topClauseResult = null; // TopClause
      TSqlTopClause topClause = null; // TopClause
      Token fromKeyword = null; // FROM_|matched
      SqlName nameResult = null; // AtNameOrName
      SqlName name = null; // AtNameOrName
      TSqlWithTableHintLimitedClause tableHintResult = null; // WithTableHintLimitedClause
      TSqlWithTableHintLimitedClause tableHint = null; // WithTableHintLimitedClause
      SqlOutputClause outputResult = null; // OutputClause
      SqlOutputClause output = null; // OutputClause
      SqlFromClause fromClauseResult = null; // From
      SqlFromClause fromClause = null; // From
      SqlWhereClause whereClauseResult = null; // WhereClause
      SqlWhereClause whereClause = null; // WhereClause
      TSqlOptionClause optionResult = null; // OptionClause
      TSqlOptionClause option = null; // OptionClause
      SqlUsing usingResult = null; // Using
      SqlUsing usingClause = null; // Using
      SqlUsing savedUsing = usingClause; // Using
      TSqlOptionClause savedOption = option; // OptionClause
      SqlWhereClause savedWhereClause = whereClause; // WhereClause
      SqlFromClause savedFromClause = fromClause; // From
      SqlOutputClause savedOutput = output; // OutputClause
      TSqlWithTableHintLimitedClause savedTableHint = tableHint; // WithTableHintLimitedClause
      SqlName savedName = name; // AtNameOrName
      Token savedFromKeyword = fromKeyword; // FROM_|matched
      TSqlTopClause savedTopClause = topClause; // TopClause
      if (!s.MλAlloc(ref c)) goto C16;
      rootIndex = c.c.RootIndex;
      c.c.Save();
      flags &= ~2048u;
      savedTopClause = topClause;
      c.c.Save();
      fragment = c.c.CreateFragment();
      topClauseResult = TopClause(in fragment);
      if (topClauseResult.MλIsFail()) { c.c.Rollback(); goto C24; }
      c.c.Sync();
      c.c.Commit();
      topClause = topClauseResult;
      C9: ;
      c.c.Save();
      if(!c.c.MoveNext()) { flags |= 1024u; }
      else {
        flags &= ~1024u;
        savedFromKeyword = fromKeyword; // FROM_|matched
        if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._FROM_, this, default(RObjectType))) {
          this.MλMatched(c.c.Value);
          fromKeyword = c.c.Value;
        }
        else { this.MλFailed(c.c.Value); goto C23; }
      }
      C10: ;
      flags &= ~512u;
      savedName = name;
      c.c.Save();
      fragment = c.c.CreateFragment();
      nameResult = AtNameOrName(in fragment);
      // A failed name goes to C22, not to the FROM handler.
      if (nameResult.MλIsFail()) { c.c.Rollback(); goto C22; }
      c.c.Sync();
      c.c.Commit();
      name = nameResult;
      c.c.Save();
      flags &= ~256u;
      savedTableHint = tableHint;
      c.c.Save();
      fragment = c.c.CreateFragment();
      tableHintResult = WithTableHintLimitedClause(in fragment);
      if (tableHintResult.MλIsFail()) { c.c.Rollback(); goto C21; }
      c.c.Sync();
      c.c.Commit();
      tableHint = tableHintResult;
      C11: ;
      c.c.Save();
      flags &= ~128u;
      savedOutput = output;
      c.c.Save();
      fragment = c.c.CreateFragment();
      outputResult = OutputClause(ref fragment);
      if (outputResult.MλIsFail()) { c.c.Rollback(); goto C20; }
      c.c.Sync();
      c.c.Commit();
      output = outputResult;
      C12: ;
      c.c.Save();
      flags &= ~64u;
      savedFromClause = fromClause;
      c.c.Save();
      fragment = c.c.CreateFragment();
      fromClauseResult = From(ref fragment);
      if (fromClauseResult.MλIsFail()) { c.c.Rollback(); goto C19; }
      c.c.Sync();
      c.c.Commit();
      fromClause = fromClauseResult;
      C13: ;
      c.c.Save();
      flags &= ~32u;
      savedWhereClause = whereClause;
      c.c.Save();
      fragment = c.c.CreateFragment();
      whereClauseResult = WhereClause(ref fragment);
      if (whereClauseResult.MλIsFail()) { c.c.Rollback(); goto C18; }
      c.c.Sync();
      c.c.Commit();
      whereClause = whereClauseResult;
      C14: ;
      c.c.Save();
      flags &= ~16u;
      savedOption = option;
      c.c.Save();
      fragment = c.c.CreateFragment();
      optionResult = OptionClause(in fragment);
      if (optionResult.MλIsFail()) { c.c.Rollback(); goto C17; }
      c.c.Sync();
      c.c.Commit();
      option = optionResult;
      C15: ;
      c.c.Save();
      flags &= ~8u;
      savedUsing = usingClause;
      c.c.Save();
      fragment = c.c.CreateFragment();
      usingResult = Using(ref fragment);
      // USING is last: a match ends in C25 directly, and a failure ends there by way of C16
      // dropping it.
      if (usingResult.MλIsFail()) { c.c.Rollback(); } else {
        c.c.Sync();
        c.c.Commit();
        usingClause = usingResult;
        goto C25;
      }
      C16: ;
      if ((flags & 8u) == 0u) {
        flags |= 8u;
        c.c.Restore();
        usingClause = savedUsing; // Using
        goto C25;
      }
      c.c.Rollback();
      C17: ;
      if ((flags & 16u) == 0u) {
        flags |= 16u;
        c.c.Restore();
        option = savedOption; // OptionClause
        goto C15;
      }
      c.c.Rollback();
      C18: ;
      if ((flags & 32u) == 0u) {
        flags |= 32u;
        c.c.Restore();
        whereClause = savedWhereClause; // WhereClause
        goto C14;
      }
      c.c.Rollback();
      C19: ;
      if ((flags & 64u) == 0u) {
        flags |= 64u;
        c.c.Restore();
        fromClause = savedFromClause; // From
        goto C13;
      }
      c.c.Rollback();
      C20: ;
      if ((flags & 128u) == 0u) {
        flags |= 128u;
        c.c.Restore();
        output = savedOutput; // OutputClause
        goto C12;
      }
      c.c.Rollback();
      // With bit 512 set, the table hint was skipped along with the name, so backtracking passes
      // over the hint and name handlers and goes straight to the FROM handler.
      if ((flags & 512u) != 0u) { goto C23; }
      C21: ;
      if ((flags & 256u) == 0u) {
        flags |= 256u;
        c.c.Restore();
        tableHint = savedTableHint; // WithTableHintLimitedClause
        goto C11;
      }
      c.c.Rollback();
      // Unlike the other required parts, a failed name does not end this form at once. The first
      // visit sets bit 512, keeps name at its saved value and resumes at C11, skipping the table
      // hint and continuing with OUTPUT.
      C22: ;
      if ((flags & 512u) == 0u) {
        flags |= 512u;
        name = savedName; // AtNameOrName
        goto C11;
      }
      C23: ;
      if ((flags & 1024u) == 0u) {
        c.c.Restore();
        flags |= 1024u;
        fromKeyword = savedFromKeyword; // FROM_|matched
        goto C10;
      }
      c.c.Rollback();
      C24: ;
      if ((flags & 2048u) == 0u) {
        flags |= 2048u;
        c.c.Restore();
        topClause = savedTopClause; // TopClause
        goto C9;
      }
      c.c.Rollback();
      // All retries are used up; the cursor is reset to the root index and base.Delete gets s.
      c.c.Reset(rootIndex);
      goto C26;
      C25: ;
      c.c.SyncParent();
      // Every part except the DELETE token may be null in the built node, depending on which
      // elements were dropped.
      return CreateDelete(delete, topClause, fromKeyword, name, tableHint, output, fromClause, whereClause, option, usingClause);
      C26: ;
      return base.Delete(delete, in s);
    }
  }
}
