/*
 * Parses a TPT operator definition of the form DEFINE OPERATOR name, an optional description, an
 * operator specification, an attribute list and a closing semicolon, by backtracking over a token
 * stream. Each rule receives a token fragment, allocates a child cursor from it, and on success
 * syncs the consumed tokens back to its parent; on failure it resets the cursor to the remembered
 * root index and returns null. A nested sub-rule is bracketed by Save and CreateFragment, then
 * either Sync and Commit when it succeeds or Rollback when it fails. The attribute list opens with
 * ATTR or ATTRIBUTES and holds comma-separated declarations in parentheses, each being an
 * assignment, an INTEGER declaration or a VARCHAR declaration. Every token test in these rules
 * goes through MatchTptToken, which also reports each hit or miss to the parser.
 */
namespace Miberia.T12Data.Script.Parser;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.T12Data.Script.Ast;

using SnowFlake.Common.Script.Ast;
using FailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;

/// <summary>
/// A <see cref="IScriptParser"/> for the TPT language.
/// </summary>
public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
{


  /// <summary>
  /// Requires DEFINE, OPERATOR and an operator name, then makes up to two passes over the rest. The
  /// first pass keeps a parsed description, and the second restores the cursor and drops it. Each
  /// pass needs a specification, an attribute list and a semicolon, so the description is optional
  /// and is tried greedily first.
  /// </summary>
  protected TdsTptDefineOperator DefineOperator(in Fragment<Token> s)
  {
    var next = default(CursorForFragment<Token>);
    uint whichChoice = 0;
    int rootIndex = 0;
    Token defineToken = null;
    Token operatorToken = null;
    TdsTptProducerOperatorName operatorName = null;
    TdsTptDescription description = null;
    // Holds whichever of the standard or generic specification parsed; the check further down
    // requires at least one of the two to be set.
    var specification = default(Choice<TdsTptStandardOperatorSpecification, TdsTptGenericOperatorSpecification>);
    TdsTptAttributeAssignmentList attributes = null;
    Token semicolon = null;
    // Snapshot of the description taken before the optional attempt, so the second pass can put
    // the field back to its state before that attempt.
    TdsTptDescription descriptionBefore = description;
    Fragment<Token> fragment;

    bool tryBody = s.MλAlloc(ref next);
    if (tryBody)
    {
      // Kept so that every failure exit can put the child cursor back where the rule started.
      rootIndex = next.c.RootIndex;
      if (!next.c.MoveNext() || !MatchTptToken(next.c.Value, Tokens._DEFINE))
      {
        next.c.Reset(rootIndex);
        return null;
      }
      defineToken = next.c.Value;

      if (!next.c.MoveNext() || !MatchTptToken(next.c.Value, Tokens._OPERATOR))
      {
        next.c.Reset(rootIndex);
        return null;
      }
      operatorToken = next.c.Value;

      next.c.Save();
      fragment = next.c.CreateFragment();
      // The operator name is mandatory, so a failure here ends the whole rule at once instead of
      // falling into the retry loop.
      var parsedName = ProducerOperatorName(in fragment);
      if (FailTest.MλIsFail(parsedName))
      {
        next.c.Rollback();
        next.c.Reset(rootIndex);
        return null;
      }
      next.c.Sync();
      next.c.Commit();
      operatorName = parsedName;

      // This outer save, separate from the inner one around Description, is the point the second
      // pass returns to with Restore.
      next.c.Save();
      descriptionBefore = description;
      next.c.Save();
      fragment = next.c.CreateFragment();
      var parsedDescription = Description(in fragment);
      if (FailTest.MλIsFail(parsedDescription))
      {
        next.c.Rollback();
        // With tryBody false, the first loop pass skips the body and goes straight to the retry
        // without a description.
        tryBody = false;
      }
      else
      {
        next.c.Sync();
        next.c.Commit();
        description = parsedDescription;
      }
    }

    // The loop runs at most twice: once with the description attempt in place, and once from the
    // restored position without it.
    while (true)
    {
      if (tryBody)
      {
        next.c.Save();
        fragment = next.c.CreateFragment();
        var parsedSpecification = OperatorSpecification(in fragment);
        if (FailTest.MλIsFail(parsedSpecification))
        {
          next.c.Rollback();
        }
        else
        {
          next.c.Sync();
          next.c.Commit();
          specification = parsedSpecification;
          // A specification that parses but fills neither alternative does not count, so no
          // attribute list is tried after it.
          if (specification.Value1 is not null || specification.Value2 is not null)
          {
            next.c.Save();
            fragment = next.c.CreateFragment();
            var parsedAttributes = AttrDeclarationList(in fragment);
            if (FailTest.MλIsFail(parsedAttributes))
            {
              next.c.Rollback();
            }
            else
            {
              next.c.Sync();
              next.c.Commit();
              attributes = parsedAttributes;
              // The semicolon is matched on the live cursor rather than through a fragment, and
              // SyncParent then hands every consumed token up to the caller.
              if (next.c.MoveNext() && MatchTptToken(next.c.Value, Tokens._SEMICOLON))
              {
                semicolon = next.c.Value;
                next.c.SyncParent();
                return CreateTptDefineOperator(defineToken, operatorToken, operatorName, description, specification, attributes, semicolon);
              }
            }
          }
        }
      }

      // Bit 1 of whichChoice records that the retry without a description has already been used,
      // so a second failure leaves the loop.
      if ((whichChoice & 1u) != 0)
      {
        break;
      }
      whichChoice |= 1u;
      next.c.Restore();
      // Clears any description parsed in the failed first pass so it cannot leak into a node built
      // by the second pass.
      description = descriptionBefore;
      tryBody = true;
    }

    // Both passes failed. The pending save is rolled back and the cursor reset, so the caller sees
    // no tokens consumed.
    next.c.Rollback();
    next.c.Reset(rootIndex);
    return null;
  }

  /// <summary>
  /// Accepts ATTR or ATTRIBUTES followed by a parenthesized, comma-separated list of attribute
  /// declarations and a closing parenthesis. The second keyword is tried only after the first
  /// alternative fails, from the same saved token.
  /// </summary>
  protected TdsTptAttributeAssignmentList AttrDeclarationList(in Fragment<Token> s)
  {
    var next = default(CursorForFragment<Token>);
    uint whichChoice = 0;
    int rootIndex = 0;
    Token attrToken = null;
    Token lpar = null;
    IList<TdsTptAttributeDeclarationType> declarations = null;
    IList<Token> commas = null;
    Token rpar = null;
    bool keywordMatched = false;
    bool restore = true;

    if (s.MλAlloc(ref next))
    {
      rootIndex = next.c.RootIndex;
      if (!next.c.MoveNext())
      {
        next.c.Reset(rootIndex);
        return null;
      }
      // The save sits at the keyword token, so a later Restore brings the cursor back to it before
      // the ATTRIBUTES test.
      next.c.Save();
      keywordMatched = MatchTptToken(next.c.Value, Tokens._ATTR);
      // No body attempt has run yet, so there is nothing to restore on the first pass if the token
      // is not ATTR.
      restore = false;
    }

    while (true)
    {
      if (keywordMatched)
      {
        attrToken = next.c.Value;
        if (next.c.MoveNext() && MatchTptToken(next.c.Value, Tokens._LPAR))
        {
          lpar = next.c.Value;
          next.c.Save();
          var fragment = next.c.CreateFragment();
          // Seq parses AttributeDeclaration elements separated by COMMA tokens, using the given
          // recovery and factory, and fills the declarations and commas lists through the ref
          // arguments.
          bool listParsed = !NullableFailTest.MλIsFail<bool>(Seq<TdsTptAttributeDeclarationType, TdsParser, TdsTptAttributeDeclarationType>(
            this,
            ref fragment,
            new BaseParser.SequenceElementParser<TdsTptAttributeDeclarationType, TdsParser>(static (p, s2) => p.AttributeDeclaration(in s2)),
            Tokens._COMMA,
            TptAttributeDeclarationTypeRecovery,
            TdsTptAttributeDeclarationType.Factory,
            ref declarations,
            ref commas,
            false,
            1,
            int.MaxValue));
          if (listParsed)
          {
            next.c.Sync();
            // Success is checked in two steps: the Seq result itself, then the declaration list it
            // produced.
            listParsed = !FailTest.MλIsFail(declarations);
          }

          if (!listParsed)
          {
            next.c.Rollback();
          }
          else
          {
            next.c.Commit();
            if (next.c.MoveNext() && MatchTptToken(next.c.Value, Tokens._RPAR))
            {
              rpar = next.c.Value;
              next.c.SyncParent();
              return CreateTptAttrDeclarationList(attrToken, lpar, declarations, commas, rpar);
            }
          }
        }
        // Any failure after the keyword matched leaves tokens consumed, so the cursor must be
        // restored before the other keyword is tested.
        restore = true;
      }

      if (restore)
      {
        next.c.Restore();
      }
      if ((whichChoice & 1u) != 0)
      {
        break;
      }
      whichChoice |= 1u;
      // The same keyword token is tested against ATTRIBUTES. If it fails, there is no other
      // alternative and the rule fails.
      if (!MatchTptToken(next.c.Value, Tokens._ATTRIBUTES))
      {
        break;
      }
      keywordMatched = true;
    }

    next.c.Rollback();
    next.c.Reset(rootIndex);
    return null;
  }

  /// <summary>
  /// Tries three alternatives in a fixed order: assignment, INTEGER declaration, then VARCHAR
  /// declaration. An alternative counts only if the token after it is a comma or a closing
  /// parenthesis. For example, an assignment that parses but is followed by some other token is
  /// discarded, and the INTEGER form is tried again from the root index.
  /// </summary>
  protected TdsTptAttributeDeclarationType AttributeDeclaration(in Fragment<Token> s)
  {
    var next = default(CursorForFragment<Token>);
    int rootIndex = 0;
    Fragment<Token> fragment;

    TdsTptAttributeAssignment assignment = null;
    Token assignmentFollow = null;
    bool checkClose = true;
    if (s.MλAlloc(ref next))
    {
      rootIndex = next.c.RootIndex;
      next.c.Save();
      fragment = next.c.CreateFragment();
      var parsedAssignment = AttributeAssignment(in fragment);
      if (FailTest.MλIsFail(parsedAssignment))
      {
        next.c.Rollback();
        checkClose = false;
      }
      else
      {
        next.c.Sync();
        next.c.Commit();
        assignment = parsedAssignment;
        // Peeks one token ahead without consuming it, so the enclosing list can still match the
        // comma or the closing parenthesis itself.
        if (!RuntimeOps.GetRelativeItem(ref next.c, 1, ref assignmentFollow))
        {
          checkClose = false;
        }
        else if (MatchTptToken(assignmentFollow, Tokens._COMMA))
        {
          next.c.SyncParent();
          return assignment;
        }
      }
    }
    // Reached both after a failed parse and after a follow token that is not a comma; checkClose
    // keeps a null follow token from being tested.
    if (checkClose && MatchTptToken(assignmentFollow, Tokens._RPAR))
    {
      next.c.SyncParent();
      return assignment;
    }
    // The cursor is reset before the next alternative so it starts from the same tokens.
    next.c.Reset(rootIndex);

    TdsTptIntegerAttributeDeclaration integerAttribute = null;
    Token integerFollow = null;
    checkClose = true;
    if (s.MλAlloc(ref next))
    {
      rootIndex = next.c.RootIndex;
      next.c.Save();
      fragment = next.c.CreateFragment();
      var parsedInteger = IntegerAttribute(in fragment);
      if (FailTest.MλIsFail(parsedInteger))
      {
        next.c.Rollback();
        checkClose = false;
      }
      else
      {
        next.c.Sync();
        next.c.Commit();
        integerAttribute = parsedInteger;
        if (!RuntimeOps.GetRelativeItem(ref next.c, 1, ref integerFollow))
        {
          checkClose = false;
        }
        else if (MatchTptToken(integerFollow, Tokens._COMMA))
        {
          next.c.SyncParent();
          return integerAttribute;
        }
      }
    }
    if (checkClose && MatchTptToken(integerFollow, Tokens._RPAR))
    {
      next.c.SyncParent();
      return integerAttribute;
    }
    next.c.Reset(rootIndex);

    TdsTptVarcharAttributeDeclaration varcharAttribute = null;
    Token varcharFollow = null;
    checkClose = true;
    if (s.MλAlloc(ref next))
    {
      rootIndex = next.c.RootIndex;
      next.c.Save();
      fragment = next.c.CreateFragment();
      var parsedVarchar = VarcharAttribute(in fragment);
      if (FailTest.MλIsFail(parsedVarchar))
      {
        next.c.Rollback();
        checkClose = false;
      }
      else
      {
        next.c.Sync();
        next.c.Commit();
        varcharAttribute = parsedVarchar;
        if (!RuntimeOps.GetRelativeItem(ref next.c, 1, ref varcharFollow))
        {
          checkClose = false;
        }
        else if (MatchTptToken(varcharFollow, Tokens._COMMA))
        {
          next.c.SyncParent();
          return varcharAttribute;
        }
      }
    }
    if (checkClose && MatchTptToken(varcharFollow, Tokens._RPAR))
    {
      next.c.SyncParent();
      return varcharAttribute;
    }
    next.c.Reset(rootIndex);

    // None of the three alternatives matched with a valid follow token.
    return null;
  }

  /// <summary>
  /// Parses target = value, where the value may be an expression or a quoted query. A missing
  /// equals sign or an unparsable value resets the cursor and returns null.
  /// </summary>
  protected TdsTptAttributeAssignment AttributeAssignment(in Fragment<Token> s)
  {
    var next = default(CursorForFragment<Token>);
    int rootIndex = 0;
    if (s.MλAlloc(ref next))
    {
      rootIndex = next.c.RootIndex;
      next.c.Save();
      var fragment = next.c.CreateFragment();
      var target = SingleAccess(in fragment);
      if (FailTest.MλIsFail(target))
      {
        next.c.Rollback();
      }
      else
      {
        next.c.Sync();
        next.c.Commit();
        if (next.c.MoveNext() && MatchTptToken(next.c.Value, Tokens._EQ))
        {
          var eqToken = next.c.Value;
          next.c.Save();
          fragment = next.c.CreateFragment();
          var value = ExpressionOrQuotedQuery(in fragment);
          if (FailTest.MλIsFail(value))
          {
            next.c.Rollback();
          }
          else
          {
            next.c.Sync();
            next.c.Commit();
            next.c.SyncParent();
            return CreateTptAttributeAssignment(target, eqToken, value);
          }
        }
      }
    }
    next.c.Reset(rootIndex);
    return null;
  }
  
  /// <summary>
  /// Parses INTEGER and a target, then optionally an equals sign with a primary expression. Once
  /// the keyword and target have matched, the rule never fails; a bad or missing value just yields
  /// a node whose eqToken and value are null.
  /// </summary>
  protected TdsTptIntegerAttributeDeclaration IntegerAttribute(in Fragment<Token> s)
  {
    var next = default(CursorForFragment<Token>);
    int rootIndex = 0;
    Token integerToken = null;
    TdsSingleAccess target = null;
    Token eqToken = null;
    TdsExpr value = null;
    (TdsExpr val, Token eq)? beforeValue = null;

    if (s.MλAlloc(ref next))
    {
      rootIndex = next.c.RootIndex;
      if (!next.c.MoveNext() || !MatchTptToken(next.c.Value, Tokens._INTEGER))
      {
        next.c.Reset(rootIndex);
        return null;
      }
      integerToken = next.c.Value;

      next.c.Save();
      var fragment = next.c.CreateFragment();
      var parsedTarget = SingleAccess(in fragment);
      if (FailTest.MλIsFail(parsedTarget))
      {
        next.c.Rollback();
        next.c.Reset(rootIndex);
        return null;
      }
      next.c.Sync();
      next.c.Commit();
      target = parsedTarget;

      // This save marks the position right after the target, where the optional tail begins.
      next.c.Save();
      if (!next.c.MoveNext())
      {
        next.c.SyncParent();
        // No token follows the target, so the declaration ends here without a value.
        return CreateTptIntegerAttribute(integerToken, target, eqToken, value);
      }
      // Records the empty eqToken and value so the fallback below can restore them after a partial
      // match.
      beforeValue = (value, eqToken);
      if (MatchTptToken(next.c.Value, Tokens._EQ))
      {
        eqToken = next.c.Value;
        next.c.Save();
        fragment = next.c.CreateFragment();
        var parsedValue = PrimaryExpr(in fragment);
        if (FailTest.MλIsFail(parsedValue))
        {
          next.c.Rollback();
        }
        else
        {
          next.c.Sync();
          next.c.Commit();
          value = parsedValue;
          next.c.SyncParent();
          return CreateTptIntegerAttribute(integerToken, target, eqToken, value);
        }
      }
    }

    // Fallback after a missing equals sign or an unparsable value. The cursor returns to just
    // after the target, which leaves the equals sign unconsumed, so the follow check in
    // AttributeDeclaration sees it and rejects this alternative.
    next.c.Restore();
    value = beforeValue.Value.val;
    eqToken = beforeValue.Value.eq;
    next.c.SyncParent();
    return CreateTptIntegerAttribute(integerToken, target, eqToken, value);
  }
  
  /// <summary>
  /// Mirrors IntegerAttribute for VARCHAR, with the same optional tail and the same fallback to a
  /// node without a value.
  /// </summary>
  protected TdsTptVarcharAttributeDeclaration VarcharAttribute(in Fragment<Token> s)
  {
    var next = default(CursorForFragment<Token>);
    int rootIndex = 0;
    Token varcharToken = null;
    TdsSingleAccess target = null;
    Token eqToken = null;
    TdsTptExpressionOrQuotedQuery value = null;
    (TdsTptExpressionOrQuotedQuery val, Token eq)? beforeValue = null;

    if (s.MλAlloc(ref next))
    {
      rootIndex = next.c.RootIndex;
      if (!next.c.MoveNext() || !MatchTptToken(next.c.Value, Tokens._VARCHAR))
      {
        next.c.Reset(rootIndex);
        return null;
      }
      varcharToken = next.c.Value;

      next.c.Save();
      var fragment = next.c.CreateFragment();
      var parsedTarget = SingleAccess(in fragment);
      if (FailTest.MλIsFail(parsedTarget))
      {
        next.c.Rollback();
        next.c.Reset(rootIndex);
        return null;
      }
      next.c.Sync();
      next.c.Commit();
      target = parsedTarget;

      next.c.Save();
      if (!next.c.MoveNext())
      {
        next.c.SyncParent();
        return CreateTptVarcharAttribute(varcharToken, target, eqToken, value);
      }
      beforeValue = (value, eqToken);
      if (MatchTptToken(next.c.Value, Tokens._EQ))
      {
        eqToken = next.c.Value;
        next.c.Save();
        fragment = next.c.CreateFragment();
        // Unlike the INTEGER form, the value here may be a full expression or a quoted query, not
        // only a primary expression.
        var parsedValue = ExpressionOrQuotedQuery(in fragment);
        if (FailTest.MλIsFail(parsedValue))
        {
          next.c.Rollback();
        }
        else
        {
          next.c.Sync();
          next.c.Commit();
          value = parsedValue;
          next.c.SyncParent();
          return CreateTptVarcharAttribute(varcharToken, target, eqToken, value);
        }
      }
    }

    next.c.Restore();
    value = beforeValue.Value.val;
    eqToken = beforeValue.Value.eq;
    next.c.SyncParent();
    return CreateTptVarcharAttribute(varcharToken, target, eqToken, value);
  }

  /// <summary>
  /// Returns false for a null token without trying to match it, and otherwise matches by token
  /// kind.
  /// </summary>
  private bool MatchTptToken(Token value, int expected)
  {
    bool matched = value is not null && value.MλMatch<RObjectType>(expected, this, default(RObjectType));
    if (matched)
    {
      // Each call reports its outcome to the parser, including the follow-token checks that only
      // peek ahead.
      this.MλMatched(value);
    }
    else
    {
      this.MλFailed(value);
    }
    return matched;
  }
  

}
