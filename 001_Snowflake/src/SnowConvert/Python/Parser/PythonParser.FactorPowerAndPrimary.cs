/*
 * Parses Python's arithmetic factor layer by backtracking recursive descent. Factor tries a power
 * expression and falls back to a unary '+', '-' or '~' applied to another Factor. Power takes a
 * Primary with an optional '**' exponent, and RefactoredTerm extends an already parsed factor with
 * an operator and the Term after it. Each sub-rule runs on a fragment created after Save: a failed
 * result is rolled back, while a successful one is synced and committed, with SyncParent called
 * before the node is returned. Reset(start) goes back to the start position before the next
 * alternative or a null result. ParsePrimary is the only entry that takes a plain token sequence,
 * and it demands that a single Primary use all of it.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Python.AST;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Snowflake.SnowConvert.Python.Parser;

public partial class PythonParser : BaseParser<PySource>
{
  /// <summary>
  /// This method never fails. It first tries '/', '//' and '%' in that order, then a token picked
  /// by MatchTokenAndCondition, each followed by an optional backslash and a Term. When none of
  /// these completes, it returns CreateTerm with the factor alone and a null operator, backslash
  /// and operand.
  /// </summary>
  private PyFExpr RefactoredTerm(in Fragment<Token> s, PyFExpr factor, bool startWithNL, bool openedGroup)
  {
    var cursor = default(CursorForFragment<Token>);
    // Bit flags mark which alternatives are spent: 1 is the no-backslash retry for the current
    // operator, 2 the '//' test, 4 the '%' test, and 8 the no-backslash retry for the second
    // operator form.
    uint flags = 0u;
    int start = 0;
    Token operatorToken = null;
    Token backSlash = null;
    Token optionalBackSlash = null;
    PyFExpr termResult = null;
    PyFExpr term = null;
    // This value is copied back into optionalBackSlash when the Term is retried without the
    // backslash.
    Token savedBackSlash = optionalBackSlash;
    Fragment<Token> fragment;

    // '/', '//' or '%' followed by an optional backslash and the next term
    bool allocated = s.MλAlloc(ref cursor);
    bool moved = false;
    if (allocated)
    {
      start = cursor.c.RootIndex;
      moved = cursor.c.MoveNext();
    }
    if (!allocated || moved)
    {
      bool operatorMatched = false;
      bool backSlashMatched = false;
      bool skipOperands = false;
      if (allocated)
      {
        cursor.c.Save();
        flags &= ~4u;
        flags &= ~2u;
        // '/' is tested against the token right after the start. When it does not match,
        // skipOperands sends control straight to the '//' and '%' tests on that same token.
        operatorMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SLASH, this, default(RObjectType));
        if (operatorMatched)
        {
          this.MλMatched(cursor.c.Value);
        }
        else
        {
          this.MλFailed(cursor.c.Value);
          skipOperands = true;
        }
      }
      // Each pass tries the operands for the operator that just matched, and a '//' or '%' match
      // re-enters the loop through continue. For "a // b", the '/' test fails and '//' matches, so
      // the second pass parses the backslash and "b".
      while (true)
      {
        if (!skipOperands)
        {
          if (operatorMatched)
          {
            operatorToken = cursor.c.Value;
            cursor.c.Save();
            // This bit is cleared for each operator, so '/', '//' and '%' each get their own retry
            // without the backslash.
            flags &= ~1u;
            savedBackSlash = optionalBackSlash;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            backSlash = BackSlash(in fragment);
            if (FailOps.MλIsFail(backSlash))
            {
              cursor.c.Rollback();
            }
            else
            {
              cursor.c.Sync();
              cursor.c.Commit();
              optionalBackSlash = backSlash;
              backSlashMatched = true;
            }
          }
          while (true)
          {
            // If the backslash did not match, the first pass skips this Term attempt. The Term is
            // then tried only after the no-backslash retry restores the position.
            if (backSlashMatched)
            {
              cursor.c.Save();
              fragment = cursor.c.CreateFragment();
              termResult = Term(in fragment, openedGroup);
              if (!FailOps.MλIsFail(termResult))
              {
                cursor.c.Sync();
                cursor.c.Commit();
                term = termResult;
                cursor.c.SyncParent();
                // The node joins the factor passed in, the operator, the backslash if one was
                // kept, and the Term on its right.
                return CreateTerm(factor, operatorToken, optionalBackSlash, term);
              }
              cursor.c.Rollback();
            }
            // retry without the backslash
            if ((flags & 1u) == 0u)
            {
              flags |= 1u;
              cursor.c.Restore();
              optionalBackSlash = savedBackSlash;
              backSlashMatched = true;
              continue;
            }
            break;
          }
          // Every operand attempt for this operator failed, so the cursor returns to the operator
          // token before the next operator is tested.
          cursor.c.Rollback();
          cursor.c.Restore();
        }
        skipOperands = false;
        operatorMatched = false;
        backSlashMatched = false;
        if ((flags & 2u) == 0u)
        {
          flags |= 2u;
          operatorMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DOUBLE_SLASH, this, default(RObjectType));
          if (operatorMatched)
          {
            this.MλMatched(cursor.c.Value);
            continue;
          }
          this.MλFailed(cursor.c.Value);
        }
        if ((flags & 4u) == 0u)
        {
          flags |= 4u;
          operatorMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._PERCENTAGE, this, default(RObjectType));
          if (operatorMatched)
          {
            this.MλMatched(cursor.c.Value);
            continue;
          }
          this.MλFailed(cursor.c.Value);
        }
        cursor.c.Rollback();
        break;
      }
    }
    // The cursor goes back to the start so the second form sees the same token the operator tests
    // saw.
    cursor.c.Reset(start);

    Token conditionToken = null;
    Token matchedOperator = null;
    Token secondBackSlash = null;
    Token secondOptionalBackSlash = null;
    PyFExpr secondTermResult = null;
    PyFExpr secondTerm = null;
    Token secondSavedBackSlash = secondOptionalBackSlash;

    bool reallocated = s.MλAlloc(ref cursor);
    bool conditionMatched = false;
    if (reallocated)
    {
      start = cursor.c.RootIndex;
      if (cursor.c.MoveNext())
      {
        // The token kinds and the condition flag are passed straight through. The flag is true
        // when the expression did not begin with a newline or sits inside an opened group, and a
        // fail result means this form does not apply.
        conditionToken = MatchTokenAndCondition(ref cursor.c, new List<int>() { 53, 65 }, !startWithNL | openedGroup);
        conditionMatched = !FailOps.MλIsFail(conditionToken);
      }
    }
    // As in the first form, the Term is tried after the backslash and then once more from the
    // saved position without it, with flag 8 guarding that single retry.
    if (!reallocated || conditionMatched)
    {
      bool backSlashMatched = false;
      if (conditionMatched)
      {
        matchedOperator = conditionToken;
        cursor.c.Save();
        flags &= ~8u;
        secondSavedBackSlash = secondOptionalBackSlash;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        secondBackSlash = BackSlash(in fragment);
        if (FailOps.MλIsFail(secondBackSlash))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          secondOptionalBackSlash = secondBackSlash;
          backSlashMatched = true;
        }
      }
      while (true)
      {
        if (backSlashMatched)
        {
          cursor.c.Save();
          fragment = cursor.c.CreateFragment();
          secondTermResult = Term(in fragment, openedGroup);
          if (!FailOps.MλIsFail(secondTermResult))
          {
            cursor.c.Sync();
            cursor.c.Commit();
            secondTerm = secondTermResult;
            cursor.c.SyncParent();
            return CreateTerm(factor, matchedOperator, secondOptionalBackSlash, secondTerm);
          }
          cursor.c.Rollback();
        }
        if ((flags & 8u) == 0u)
        {
          flags |= 8u;
          cursor.c.Restore();
          secondOptionalBackSlash = secondSavedBackSlash;
          backSlashMatched = true;
          continue;
        }
        break;
      }
      cursor.c.Rollback();
    }
    cursor.c.Reset(start);

    // No operator form completed, so the factor stands alone as the term.
    return CreateTerm(factor, null, null, null);
  }

  /// <summary>
  /// The order matters here. A power expression is tried first, so a unary form is parsed only when
  /// no power expression starts at this position. The method returns null when neither matches.
  /// </summary>
  private PyFExpr Factor(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int start = 0;
    Fragment<Token> fragment;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      cursor.c.Save();
      fragment = cursor.c.CreateFragment();
      PyFExpr power = FactorPower(in fragment);
      if (FailOps.MλIsFail(power))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        cursor.c.SyncParent();
        return power;
      }
    }
    cursor.c.Reset(start);

    // A second allocation from the same input makes FactorOp start at the same token FactorPower
    // did.
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      cursor.c.Save();
      fragment = cursor.c.CreateFragment();
      PyFExpr factorOp = FactorOp(in fragment);
      if (FailOps.MλIsFail(factorOp))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        cursor.c.SyncParent();
        return factorOp;
      }
    }
    cursor.c.Reset(start);

    return null;
  }

  /// <summary>
  /// The operand is parsed by Factor, which can reach FactorOp again, so a chain of unary operators
  /// nests one node per operator. When no form matches, the start position is restored and null is
  /// returned.
  /// </summary>
  private PyFExpr FactorOp(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    uint flags = 0u;
    int start = 0;
    Token backSlashResult = null;
    Token optionalBackSlash = null;
    Token operatorToken = null;
    PyFExpr operandResult = null;
    PyFExpr operand = null;
    Token savedBackSlash = optionalBackSlash;
    Fragment<Token> fragment;

    // optional backslash, then '+', '-' or '~' and the operand
    bool allocated = s.MλAlloc(ref cursor);
    bool tryOperators = false;
    if (allocated)
    {
      start = cursor.c.RootIndex;
      cursor.c.Save();
      // Bit 4 marks the no-backslash retry. Bits 1 and 2 mark the '-' and '~' tests and are
      // cleared before each '+' test, so both passes try all three operators.
      flags &= ~4u;
      savedBackSlash = optionalBackSlash;
      cursor.c.Save();
      fragment = cursor.c.CreateFragment();
      backSlashResult = BackSlash(in fragment);
      if (FailOps.MλIsFail(backSlashResult))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        optionalBackSlash = backSlashResult;
        tryOperators = true;
      }
    }
    bool skipPlus = !allocated;
    while (true)
    {
      // On the first pass the operators are tested only if the backslash matched. Otherwise
      // control falls to the retry, which restores the position and comes back with tryOperators
      // set.
      if (skipPlus || (tryOperators && cursor.c.MoveNext()))
      {
        bool operatorMatched = false;
        if (skipPlus)
        {
          cursor.c.Restore();
          skipPlus = false;
        }
        else
        {
          cursor.c.Save();
          flags &= ~2u;
          flags &= ~1u;
          operatorMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._PLUS, this, default(RObjectType));
          if (operatorMatched)
          {
            this.MλMatched(cursor.c.Value);
          }
          else
          {
            this.MλFailed(cursor.c.Value);
          }
        }
        while (true)
        {
          if (operatorMatched)
          {
            operatorToken = cursor.c.Value;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            operandResult = Factor(in fragment);
            if (!FailOps.MλIsFail(operandResult))
            {
              cursor.c.Sync();
              cursor.c.Commit();
              operand = operandResult;
              cursor.c.SyncParent();
              return CreateFactorOp(optionalBackSlash, operatorToken, operand);
            }
            // The operand failed, so the cursor goes back to the operator token and the remaining
            // operators are tested on it.
            cursor.c.Rollback();
            cursor.c.Restore();
            operatorMatched = false;
          }
          if ((flags & 1u) == 0u)
          {
            flags |= 1u;
            operatorMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._MINUS, this, default(RObjectType));
            if (operatorMatched)
            {
              this.MλMatched(cursor.c.Value);
              continue;
            }
            this.MλFailed(cursor.c.Value);
          }
          if ((flags & 2u) == 0u)
          {
            flags |= 2u;
            operatorMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._INVERT, this, default(RObjectType));
            if (operatorMatched)
            {
              this.MλMatched(cursor.c.Value);
              continue;
            }
            this.MλFailed(cursor.c.Value);
          }
          cursor.c.Rollback();
          break;
        }
      }
      // retry without the backslash
      if ((flags & 4u) == 0u)
      {
        flags |= 4u;
        cursor.c.Restore();
        optionalBackSlash = savedBackSlash;
        tryOperators = true;
        continue;
      }
      // Both passes, with and without the backslash, found no operator followed by a valid
      // operand.
      cursor.c.Rollback();
      cursor.c.Reset(start);
      return null;
    }
  }

  /// <summary>
  /// This wrapper gives Power its own fragment and cursor. It returns the power node, or null after
  /// restoring the start position.
  /// </summary>
  private PyFExpr FactorPower(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int start = 0;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      cursor.c.Save();
      Fragment<Token> fragment = cursor.c.CreateFragment();
      PyFExpr power = Power(in fragment);
      if (FailOps.MλIsFail(power))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        cursor.c.SyncParent();
        return power;
      }
    }
    cursor.c.Reset(start);

    return null;
  }

  /// <summary>
  /// A Primary is required, and without one the rule returns null. The exponent is optional, so "a"
  /// yields CreatePower with a null exponent, while "a ** b" fills in both parts.
  /// </summary>
  private PyFExpr Power(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int start = 0;
    PyFExpr primaryResult = null;
    PyFExpr primary = null;
    PyFExpr exponentResult = null;
    PyFExpr exponent = null;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      cursor.c.Save();
      Fragment<Token> fragment = cursor.c.CreateFragment();
      primaryResult = Primary(in fragment);
      if (FailOps.MλIsFail(primaryResult))
      {
        cursor.c.Rollback();
        cursor.c.Reset(start);
        return null;
      }
      cursor.c.Sync();
      cursor.c.Commit();
      primary = primaryResult;
      cursor.c.Save();
      cursor.c.Save();
      fragment = cursor.c.CreateFragment();
      // The exponent comes from DoubleStarFactor, which parses a whole Factor, so the exponent can
      // itself be a power. "a ** b ** c" parses as a ** (b ** c), because the inner Power takes "b
      // ** c" before it returns.
      exponentResult = DoubleStarFactor(in fragment);
      if (!FailOps.MλIsFail(exponentResult))
      {
        cursor.c.Sync();
        cursor.c.Commit();
        exponent = exponentResult;
        cursor.c.SyncParent();
        return CreatePower(primary, exponent);
      }
      cursor.c.Rollback();
    }
    // the '**' part is optional
    cursor.c.Restore();
    cursor.c.SyncParent();
    return CreatePower(primary, exponent);
  }

  /// <summary>
  /// Matches exactly one '**' token at the next position, then a Factor. If either part fails, the
  /// start position is restored and null is returned, which Power treats as having no exponent.
  /// </summary>
  private PyFExpr DoubleStarFactor(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int start = 0;
    Token doubleStar = null;
    PyFExpr factorResult = null;
    PyFExpr factor = null;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      if (cursor.c.MoveNext())
      {
        bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DOUBLE_STAR, this, default(RObjectType));
        if (!matched)
        {
          this.MλFailed(cursor.c.Value);
        }
        else
        {
          this.MλMatched(cursor.c.Value);
          doubleStar = cursor.c.Value;
          cursor.c.Save();
          Fragment<Token> fragment = cursor.c.CreateFragment();
          // Parsing the exponent with Factor rather than Primary lets it take the unary '+', '-'
          // and '~' forms that FactorOp handles.
          factorResult = Factor(in fragment);
          if (FailOps.MλIsFail(factorResult))
          {
            cursor.c.Rollback();
          }
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            factor = factorResult;
            cursor.c.SyncParent();
            return CreateDoubleStarFactor(doubleStar, factor);
          }
        }
      }
    }
    cursor.c.Reset(start);

    return null;
  }

  /// <summary>
  /// Unlike the other rules, this one receives a token sequence rather than a fragment, so AllocOps
  /// builds its cursor over an enumerable. It returns null when the Primary fails or stops before
  /// the last token.
  /// </summary>
  private PyFExpr ParsePrimary(IEnumerable<Token> s)
  {
    var cursor = default(CursorForEnum<Token>);
    int start = 0;
    PyFExpr primaryResult = null;
    PyFExpr primary = null;
    if (AllocOps.MλAlloc(s, ref cursor))
    {
      start = cursor.c.RootIndex;
      cursor.c.Save();
      Fragment<Token> fragment = cursor.c.CreateFragment();
      primaryResult = Primary(in fragment);
      if (FailOps.MλIsFail(primaryResult))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        primary = primaryResult;
        // the whole input must be consumed
        if (!cursor.c.MoveNext())
        {
          cursor.c.SyncParent();
          return primary;
        }
      }
    }
    cursor.c.Reset(start);

    return null;
  }
}
