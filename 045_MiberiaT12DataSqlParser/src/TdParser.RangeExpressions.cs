/*
 * Parses partition-range clauses from token fragments: PARTITION BY with a comma-separated list of
 * partitioning levels, ADD RANGE and DROP RANGE expressions, a WITH INSERT [INTO] name or WITH
 * DELETE suffix, and the alternatives that may follow RANGE. Every rule allocates a cursor over
 * its input fragment, matches keyword tokens one at a time and hands a fresh fragment to each
 * sub-rule, so DROP calls RANGE and then ADD, and RANGE calls AbstractRangeExpression, which calls
 * the Where and Unknown rules among others. A sub-rule call is bracketed by Save, followed by
 * Rollback on failure or by Sync and Commit on success; optional parts add a second Save so that a
 * failure can also Restore. Failing rules Reset the cursor to its root index and return null, and
 * succeeding ones call SyncParent before building their node through a Create… factory.
 */
namespace Miberia.T12Data.Sql.Parser;

using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using static Miberia.AnsiSql.Parser.Tokens;
using ReferenceFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

public partial class TdParser : SqlParser
{
  /// <summary>
  /// Parses PARTITION BY, an optionally parenthesised list of partitioning levels, an optional
  /// right parenthesis and an optional WITH clause. PARTITION and BY are required, and if either is
  /// missing the rule returns null after resetting to root.
  /// </summary>
  protected virtual TdAlterPartitioningPartition? AlterPartitioningPartition(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int root = 0;
    Token? partition = null;
    Token? by = null;
    Token? leftParen = null;
    IList<TdPartitioningLevel>? levels = null;
    IList<Token>? commas = null;
    Token? rightParen = null;
    TdWithInsertDelete? withInsertDelete = null;
    Fragment<Token> fragment;
    Token? token;

    // When no cursor can be allocated, no tokens are examined, and a node is still built with
    // every part null.
    if (!s.MλAlloc(ref cursor))
    {
      cursor.c.Restore();
      cursor.c.SyncParent();
      return CreateAlterPartitioningPartition(partition, by, leftParen, levels, commas, rightParen, withInsertDelete);
    }

    // root is the cursor's starting index, and every failure path below passes it to Reset before
    // returning null.
    root = cursor.c.RootIndex;
    if (!cursor.c.MoveNext())
    {
      cursor.c.Reset(root);
      return null;
    }
    // Each keyword step has the same shape: advance, read Value, test it with MλMatch, then report
    // through MλFailed or MλMatched.
    token = cursor.c.Value;
    if (token is null || !token.MλMatch<RObjectType>(_PARTITION, this, default(RObjectType)))
    {
      MλFailed(token);
      cursor.c.Reset(root);
      return null;
    }
    MλMatched(token);
    partition = token;

    if (!cursor.c.MoveNext())
    {
      cursor.c.Reset(root);
      return null;
    }
    token = cursor.c.Value;
    if (token is null || !token.MλMatch<RObjectType>(_BY, this, default(RObjectType)))
    {
      MλFailed(token);
      cursor.c.Reset(root);
      return null;
    }
    MλMatched(token);
    by = token;

    // The left parenthesis is optional: when the levels fail after it, they are tried again without it.
    cursor.c.Save();
    // leftParenSettled becomes true once the levels are tried with no left parenthesis in front of
    // them, so a failure at that point ends the rule. tryLevels says whether the next loop pass
    // parses levels at all.
    bool leftParenSettled;
    bool tryLevels;
    // With no token left after BY, the parenthesis question is settled at once and the levels are
    // tried from here.
    if (!cursor.c.MoveNext())
    {
      leftParenSettled = true;
      tryLevels = true;
    }
    else
    {
      leftParenSettled = false;
      token = cursor.c.Value;
      tryLevels = token is not null && token.MλMatch<RObjectType>(_LPAR, this, default(RObjectType));
      if (tryLevels)
      {
        MλMatched(token);
        leftParen = token;
      }
      else
      {
        // A token other than _LPAR leaves tryLevels false, so the first loop pass skips straight
        // to Restore and retries without a parenthesis.
        MλFailed(token);
      }
    }

    // Runs at most twice. Assuming L1 and L2 parse as levels, PARTITION BY ( L1 , L2 ) parses both
    // after the parenthesis in the first pass and breaks. For PARTITION BY L1 the _LPAR test fails
    // on L1, the first pass is skipped, Restore returns to just after BY, and the second pass
    // parses L1.
    while (true)
    {
      if (tryLevels)
      {
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        // Seq parses PartitioningLevel elements separated by _COMMA tokens and fills levels and
        // commas by reference; its result is only tested for failure.
        var levelsResult = base.Seq<TdPartitioningLevel, TdParser>(
          this,
          ref fragment,
          new BaseParser.SequenceElementParser<TdPartitioningLevel, TdParser>((p, element) => p.PartitioningLevel(in element)),
          _COMMA,
          ref levels,
          ref commas,
          false,
          1,
          int.MaxValue);
        if (!NullableFail.MλIsFail<bool>(levelsResult))
          break;
        // This Rollback pairs with the Save at the top of this pass, which leaves the Save from
        // before the parenthesis for the Restore below.
        cursor.c.Rollback();
      }

      // The levels have already failed without a parenthesis, so no alternative is left.
      if (leftParenSettled)
      {
        cursor.c.Rollback();
        cursor.c.Reset(root);
        return null;
      }

      // Restore moves back to before the _LPAR attempt, and leftParen is cleared so that a
      // parenthesis taken in the failed pass does not reach the node.
      cursor.c.Restore();
      leftParenSettled = true;
      leftParen = null;
      tryLevels = true;
    }

    cursor.c.Sync();
    cursor.c.Commit();

    // The right parenthesis is looked for whether or not a left one was matched. A different token
    // is given back by Restore, while an exhausted cursor simply leaves rightParen null.
    cursor.c.Save();
    if (cursor.c.MoveNext())
    {
      token = cursor.c.Value;
      if (token is not null && token.MλMatch<RObjectType>(_RPAR, this, default(RObjectType)))
      {
        MλMatched(token);
        rightParen = token;
      }
      else
      {
        MλFailed(token);
        cursor.c.Restore();
      }
    }

    // Optional WITH clause: the double Save lets a failure Rollback the inner point and Restore
    // the outer one, so the rule can still succeed without it.
    cursor.c.Save();
    cursor.c.Save();
    fragment = cursor.c.CreateFragment();
    var withCandidate = WithInsertDelete(in fragment);
    if (ReferenceFail.MλIsFail<TdWithInsertDelete>(withCandidate))
    {
      cursor.c.Rollback();
      cursor.c.Restore();
    }
    else
    {
      cursor.c.Sync();
      cursor.c.Commit();
      withInsertDelete = withCandidate;
    }

    cursor.c.SyncParent();
    return CreateAlterPartitioningPartition(partition, by, leftParen, levels, commas, rightParen, withInsertDelete);
  }

  /// <summary>
  /// Parses ADD followed by a required RANGE expression. A missing ADD, a failed RANGE, an empty
  /// fragment or a failed allocation all end at the shared Reset(root) and null.
  /// </summary>
  protected virtual TdAddRangeExpression? AddRangeExpression(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int root = 0;
    Token? add = null;
    TdRangeExpression? range = null;

    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      if (cursor.c.MoveNext())
      {
        var token = cursor.c.Value;
        if (token is null || !token.MλMatch<RObjectType>(_ADD, this, default(RObjectType)))
        {
          MλFailed(token);
        }
        else
        {
          MλMatched(token);
          add = token;
          cursor.c.Save();
          var fragment = cursor.c.CreateFragment();
          var candidate = RangeExpression(in fragment);
          if (ReferenceFail.MλIsFail<TdRangeExpression>(candidate))
          {
            // A failed RANGE after a matched ADD falls through to the reset-and-null tail, so ADD
            // alone never yields a node.
            cursor.c.Rollback();
          }
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            range = candidate;
            cursor.c.SyncParent();
            return CreateAddRangeExpression(add, range);
          }
        }
      }
    }

    cursor.c.Reset(root);
    return null;
  }

  /// <summary>
  /// Parses DROP, a required RANGE expression and an optional ADD RANGE expression, so DROP RANGE …
  /// ADD RANGE … becomes one node holding both parts.
  /// </summary>
  protected virtual TdDropRangeExpression? DropRangeExpression(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int root = 0;
    Token? drop = null;
    TdRangeExpression? range = null;
    TdAddRangeExpression? add = null;

    // A failed allocation skips to the tail below and builds a node with every part null.
    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      if (!cursor.c.MoveNext())
      {
        cursor.c.Reset(root);
        return null;
      }
      var token = cursor.c.Value;
      if (token is null || !token.MλMatch<RObjectType>(_DROP, this, default(RObjectType)))
      {
        MλFailed(token);
        cursor.c.Reset(root);
        return null;
      }
      MλMatched(token);
      drop = token;

      cursor.c.Save();
      var fragment = cursor.c.CreateFragment();
      var rangeCandidate = RangeExpression(in fragment);
      if (ReferenceFail.MλIsFail<TdRangeExpression>(rangeCandidate))
      {
        cursor.c.Rollback();
        cursor.c.Reset(root);
        return null;
      }
      cursor.c.Sync();
      cursor.c.Commit();
      range = rangeCandidate;

      // Optional trailing ADD: on success the node is returned at once with it attached.
      cursor.c.Save();
      cursor.c.Save();
      fragment = cursor.c.CreateFragment();
      var addCandidate = AddRangeExpression(in fragment);
      if (!ReferenceFail.MλIsFail<TdAddRangeExpression>(addCandidate))
      {
        cursor.c.Sync();
        cursor.c.Commit();
        add = addCandidate;
        cursor.c.SyncParent();
        return CreateDropRangeExpression(drop, range, add);
      }
      // Rollback discards the inner Save. The shared tail then Restores to just after the range
      // and builds the node with add null.
      cursor.c.Rollback();
    }

    cursor.c.Restore();
    cursor.c.SyncParent();
    return CreateDropRangeExpression(drop, range, add);
  }

  /// <summary>
  /// Parses an optional ADD RANGE expression, then an optional DROP RANGE expression, then an
  /// optional WITH clause, and requires ADD or DROP to be present. Because DROP can absorb a
  /// following ADD itself, this rule only recognises its own ADD before DROP.
  /// </summary>
  protected virtual TdAddDropRangeExpressionWith? AddDropRangeExpressionWith(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int sliceStart = 0;
    int root = 0;
    TdAddRangeExpression? add = null;
    var slice = default(Slice<Token>);
    TdDropRangeExpression? drop = null;
    TdWithInsertDelete? withInsertDelete = null;
    Fragment<Token> fragment;

    // As in the other rules, a failed allocation still yields a node, here with add, drop and
    // withInsertDelete all null.
    if (!s.MλAlloc(ref cursor))
    {
      cursor.c.Restore();
      cursor.c.SyncParent();
      return CreateAddDropRangeExpressionWith(add, drop, withInsertDelete);
    }

    root = cursor.c.RootIndex;
    cursor.c.Save();
    cursor.c.Save();
    fragment = cursor.c.CreateFragment();
    var addCandidate = AddRangeExpression(in fragment);
    if (ReferenceFail.MλIsFail<TdAddRangeExpression>(addCandidate))
    {
      cursor.c.Rollback();
      cursor.c.Restore();
    }
    else
    {
      cursor.c.Sync();
      cursor.c.Commit();
      add = addCandidate;
    }

    sliceStart = cursor.c.RootIndex + 1;
    cursor.c.Save();
    cursor.c.Save();
    fragment = cursor.c.CreateFragment();
    var dropCandidate = DropRangeExpression(in fragment);
    if (ReferenceFail.MλIsFail<TdDropRangeExpression>(dropCandidate))
    {
      cursor.c.Rollback();
      cursor.c.Restore();
    }
    else
    {
      cursor.c.Sync();
      cursor.c.Commit();
      drop = dropCandidate;
    }

    cursor.c.CreateSlice(sliceStart, ref slice);
    // Neither ADD nor DROP matched, for example when the input starts with WITH. The two Rollbacks
    // and Reset(root) come before a null result, so a lone WITH clause is never accepted by this
    // rule.
    if (add is null && drop is null)
    {
      cursor.c.Rollback();
      cursor.c.Rollback();
      cursor.c.Reset(root);
      return null;
    }

    cursor.c.Save();
    cursor.c.Save();
    fragment = cursor.c.CreateFragment();
    // The optional WITH clause uses the same double-Save pattern as the ADD and DROP attempts.
    var withCandidate = WithInsertDelete(in fragment);
    if (ReferenceFail.MλIsFail<TdWithInsertDelete>(withCandidate))
    {
      cursor.c.Rollback();
      cursor.c.Restore();
    }
    else
    {
      cursor.c.Sync();
      cursor.c.Commit();
      withInsertDelete = withCandidate;
    }

    cursor.c.SyncParent();
    return CreateAddDropRangeExpressionWith(add, drop, withInsertDelete);
  }

  /// <summary>
  /// Tries WITH INSERT [INTO] name first. If that fails at any point, it starts again from the
  /// fragment and tries WITH DELETE; anything else gives null.
  /// </summary>
  protected virtual TdWithInsertDelete? WithInsertDelete(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int root = 0;
    Token? withToken = null;
    Token? insertToken = null;
    Token? intoToken = null;
    SqlName? name = null;
    Token? token;
    // Starts true and is cleared once a cursor is allocated. Only a matched WITH INSERT sets it
    // again, and that is what lets the name loop below run.
    bool headMatched = true;
    // intoSettled and tryName play the same roles for the optional INTO that leftParenSettled and
    // tryLevels play in AlterPartitioningPartition.
    bool intoSettled = false;
    bool tryName = false;

    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      headMatched = false;
      if (cursor.c.MoveNext())
      {
        token = cursor.c.Value;
        if (token is null || !token.MλMatch<RObjectType>(_WITH, this, default(RObjectType)))
        {
          MλFailed(token);
        }
        else
        {
          MλMatched(token);
          withToken = token;
          if (cursor.c.MoveNext())
          {
            token = cursor.c.Value;
            if (token is null || !token.MλMatch<RObjectType>(_INSERT, this, default(RObjectType)))
            {
              MλFailed(token);
            }
            else
            {
              MλMatched(token);
              insertToken = token;
              headMatched = true;
              // This Save marks the position after INSERT, so the name can be retried from there
              // without INTO.
              cursor.c.Save();
              if (!cursor.c.MoveNext())
              {
                intoSettled = true;
                tryName = true;
              }
              else
              {
                token = cursor.c.Value;
                if (token is not null && token.MλMatch<RObjectType>(_INTO, this, default(RObjectType)))
                {
                  MλMatched(token);
                  intoToken = token;
                  tryName = true;
                }
                else
                {
                  MλFailed(token);
                }
              }
            }
          }
        }
      }
    }

    if (headMatched)
    {
      // At most two passes. Assuming T parses as a name, WITH INSERT INTO T reads INTO and then T.
      // WITH INSERT T fails the _INTO test, skips the first pass, Restores to after INSERT and
      // reads T in the second pass.
      while (true)
      {
        if (tryName)
        {
          cursor.c.Save();
          var fragment = cursor.c.CreateFragment();
          var candidate = Name(in fragment);
          if (!ReferenceFail.MλIsFail<SqlName>(candidate))
          {
            cursor.c.Sync();
            cursor.c.Commit();
            name = candidate;
            cursor.c.SyncParent();
            return CreateWithInsertInto(withToken, insertToken, intoToken, name);
          }
          cursor.c.Rollback();
        }

        if (intoSettled)
        {
          cursor.c.Rollback();
          break;
        }

        // Clearing intoToken keeps an INTO from the failed pass out of the node.
        cursor.c.Restore();
        intoSettled = true;
        intoToken = null;
        tryName = true;
      }
    }

    // The reset comes before the second alternative so that it starts again from the fragment's
    // first token.
    cursor.c.Reset(root);

    Token? deleteWithToken = null;
    Token? deleteToken = null;
    // WITH DELETE alternative: both tokens are required, and this rule matches nothing after them.
    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      if (cursor.c.MoveNext())
      {
        token = cursor.c.Value;
        if (token is null || !token.MλMatch<RObjectType>(_WITH, this, default(RObjectType)))
        {
          MλFailed(token);
        }
        else
        {
          MλMatched(token);
          deleteWithToken = token;
          if (cursor.c.MoveNext())
          {
            token = cursor.c.Value;
            if (token is null || !token.MλMatch<RObjectType>(_DELETE, this, default(RObjectType)))
            {
              MλFailed(token);
            }
            else
            {
              MλMatched(token);
              deleteToken = token;
              cursor.c.SyncParent();
              return CreateWithDelete(deleteWithToken, deleteToken);
            }
          }
        }
      }
    }

    cursor.c.Reset(root);
    return null;
  }

  /// <summary>
  /// Parses RANGE followed by a required AbstractRangeExpression. RANGE alone, a failed allocation
  /// or an empty fragment give null after Reset(root).
  /// </summary>
  protected virtual TdRangeExpression? RangeExpression(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int root = 0;
    Token? range = null;
    TdAbstractRangeExpression? expression = null;

    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      if (cursor.c.MoveNext())
      {
        var token = cursor.c.Value;
        if (token is null || !token.MλMatch<RObjectType>(_RANGE, this, default(RObjectType)))
        {
          MλFailed(token);
        }
        else
        {
          MλMatched(token);
          range = token;
          cursor.c.Save();
          var fragment = cursor.c.CreateFragment();
          var candidate = AbstractRangeExpression(in fragment);
          if (ReferenceFail.MλIsFail<TdAbstractRangeExpression>(candidate))
          {
            cursor.c.Rollback();
          }
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            expression = candidate;
            cursor.c.SyncParent();
            return CreateRangeExpression(range, expression);
          }
        }
      }
    }

    cursor.c.Reset(root);
    return null;
  }

  /// <summary>
  /// Ordered choice among RangeExpressionBetween, RangeExpressionNoRange, RangeExpressionUnknown
  /// and RangeExpressionWhere, each tried with a fresh cursor from s. The first that succeeds is
  /// returned unchanged, so an earlier form wins whenever two could parse the same tokens.
  /// </summary>
  protected virtual TdAbstractRangeExpression? AbstractRangeExpression(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int root = 0;
    Fragment<Token> fragment;

    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      cursor.c.Save();
      fragment = cursor.c.CreateFragment();
      var between = RangeExpressionBetween(in fragment);
      if (ReferenceFail.MλIsFail<TdRangeExpressionBetween>(between))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        cursor.c.SyncParent();
        return between;
      }
    }

    // Reset(root) runs before each new MλAlloc so that the next alternative sees the whole
    // fragment again.
    cursor.c.Reset(root);

    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      cursor.c.Save();
      fragment = cursor.c.CreateFragment();
      var noRange = RangeExpressionNoRange(in fragment);
      if (ReferenceFail.MλIsFail<TdRangeExpressionNoRange>(noRange))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        cursor.c.SyncParent();
        return noRange;
      }
    }

    cursor.c.Reset(root);

    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      cursor.c.Save();
      fragment = cursor.c.CreateFragment();
      var unknown = RangeExpressionUnknown(in fragment);
      if (ReferenceFail.MλIsFail<TdRangeExpressionUnknown>(unknown))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        cursor.c.SyncParent();
        return unknown;
      }
    }

    cursor.c.Reset(root);

    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      cursor.c.Save();
      fragment = cursor.c.CreateFragment();
      var where = RangeExpressionWhere(in fragment);
      if (ReferenceFail.MλIsFail<TdRangeExpressionWhere>(where))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        cursor.c.SyncParent();
        return where;
      }
    }

    // All four alternatives failed.
    cursor.c.Reset(root);
    return null;
  }

  /// <summary>
  /// Wraps a clause parsed by WhereClause; no range-specific token is matched here.
  /// </summary>
  protected virtual TdRangeExpressionWhere? RangeExpressionWhere(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int root = 0;
    SqlWhereClause? whereClause = null;

    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      cursor.c.Save();
      var fragment = cursor.c.CreateFragment();
      var candidate = WhereClause(in fragment);
      if (ReferenceFail.MλIsFail<SqlWhereClause>(candidate))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        whereClause = candidate;
        cursor.c.SyncParent();
        return CreateRangeExpressionWhere(whereClause);
      }
    }

    cursor.c.Reset(root);
    return null;
  }

  /// <summary>
  /// Accepts a single _UNKNOWN token, and only the fragment's first token is examined.
  /// </summary>
  protected virtual TdRangeExpressionUnknown? RangeExpressionUnknown(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int root = 0;
    Token? unknown = null;

    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      if (cursor.c.MoveNext())
      {
        var token = cursor.c.Value;
        if (token is null || !token.MλMatch<RObjectType>(_UNKNOWN, this, default(RObjectType)))
        {
          MλFailed(token);
        }
        else
        {
          MλMatched(token);
          unknown = token;
          cursor.c.SyncParent();
          return CreateRangeExpressionUnknown(unknown);
        }
      }
    }

    cursor.c.Reset(root);
    return null;
  }
}
