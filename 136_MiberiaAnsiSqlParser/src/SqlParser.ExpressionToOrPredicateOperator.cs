/*
 * Parses SQL value expressions by recursive descent over a token fragment. Each rule allocates a
 * cursor, saves a position, tries a sub-rule, and on failure rolls back; on success it syncs and
 * commits. Expression parses a leading operand, applies trailing interval qualifiers through
 * PostExpression, and then keeps passing the result to LowestPrecedenceExpression. That call
 * descends through MULTISET UNION/EXCEPT, then MULTISET INTERSECT, then OR, then AND. Each binary
 * rule receives the already-parsed left operand and folds further operators onto it from left to
 * right, so rules deeper in that chain bind tighter.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Token = Zenletia.Parsers.Coco.Token;

namespace Miberia.AnsiSql.Parser;

public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
{
    /// <summary>
    /// Tries two alternatives in turn: first NotExpression, then UnaryExpression, as the leading
    /// operand. Both run the same postfix and operator loops. The second runs only after the cursor
    /// is reset to where the first began, and the method returns null when neither leading operand
    /// parses.
    /// </summary>
    protected virtual SqlExpr Expression(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        // cp records the cursor's root index at allocation, so a failed alternative can Reset back
        // to it.
        int cp = 0;
        if (s.MλAlloc(ref cursor))
        {
            cp = cursor.c.RootIndex;
            SqlExpr operand = null;
            SqlExpr expr = null;
            SqlExpr post = null;
            SqlExpr lowest = null;
            SqlExpr right = null;
            SqlExpr innerPost = null;
            // last and innerLast hold the most recent successful result of the outer and inner
            // postfix loops. They start as null because expr is still null here, and both are
            // overwritten before being read.
            SqlExpr innerLast = expr;
            SqlExpr last = expr;
            // This save point lets a failed NotExpression be rolled back, so the UnaryExpression
            // alternative starts at the same tokens.
            cursor.c.Save();
            operand = NotExpression(cursor.c.CreateFragment());
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(operand))
                cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                expr = operand;
                last = expr;
                // Applies interval qualifiers repeatedly. Each successful PostExpression wraps the
                // current expr, so an operand followed by two qualifiers becomes an interval
                // wrapped around another interval. The first failure ends the loop, and its tokens
                // are rolled back.
                while (true)
                {
                    cursor.c.Save();
                    post = PostExpression(expr, cursor.c.CreateFragment());
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(post))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    expr = post;
                    last = expr;
                }
                expr = last;
                // saved pairs the last fully parsed expression with its right operand. It advances
                // only after a complete operator step and supplies the returned value once the
                // loop ends.
                var saved = new { l = expr, r = right };
                while (true)
                {
                    cursor.c.Save();
                    // The current expression goes in as the left operand. The callee folds in
                    // operators from the MULTISET UNION/EXCEPT level downward and returns the
                    // combined tree.
                    lowest = LowestPrecedenceExpression(expr, cursor.c.CreateFragment());
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(lowest))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    right = lowest;
                    // If the callee returns the very node it was given, no operator was folded in.
                    // Calling again with the same operand would not advance, so the loop stops
                    // here.
                    if (ReferenceEquals(expr, right))
                        break;
                    expr = right;
                    innerLast = expr;
                    // After each operator step, trailing interval qualifiers are applied again,
                    // this time to the newly combined expression.
                    while (true)
                    {
                        cursor.c.Save();
                        innerPost = PostExpression(expr, cursor.c.CreateFragment());
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(innerPost))
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        expr = innerPost;
                        innerLast = expr;
                    }
                    expr = innerLast;
                    // saved advances only here, after both the operator step and its postfix
                    // qualifiers have finished.
                    saved = new { l = expr, r = right };
                }
                // The result comes from saved rather than expr, so the returned tree is the one
                // recorded at the last complete step.
                expr = saved.l;
                right = saved.r;
                // Every successful return in these rules calls SyncParent first; failure paths
                // call Reset instead.
                cursor.c.SyncParent();
                return expr;
            }
        }
        // Reached only when NotExpression failed or the fragment could not be allocated. The
        // cursor returns to cp before the UnaryExpression alternative is tried.
        cursor.c.Reset(cp);
        if (s.MλAlloc(ref cursor))
        {
            cp = cursor.c.RootIndex;
            SqlExpr operand = null;
            SqlExpr expr = null;
            SqlExpr post = null;
            SqlExpr lowest = null;
            SqlExpr right = null;
            SqlExpr innerPost = null;
            SqlExpr innerLast = expr;
            SqlExpr last = expr;
            cursor.c.Save();
            // Same pipeline as the first alternative; only the rule for the leading operand
            // differs.
            operand = UnaryExpression(cursor.c.CreateFragment());
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(operand))
                cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                expr = operand;
                last = expr;
                while (true)
                {
                    cursor.c.Save();
                    post = PostExpression(expr, cursor.c.CreateFragment());
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(post))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    expr = post;
                    last = expr;
                }
                expr = last;
                var saved = new { l = expr, r = right };
                while (true)
                {
                    cursor.c.Save();
                    lowest = LowestPrecedenceExpression(expr, cursor.c.CreateFragment());
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(lowest))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    right = lowest;
                    if (ReferenceEquals(expr, right))
                        break;
                    expr = right;
                    innerLast = expr;
                    while (true)
                    {
                        cursor.c.Save();
                        innerPost = PostExpression(expr, cursor.c.CreateFragment());
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(innerPost))
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        expr = innerPost;
                        innerLast = expr;
                    }
                    expr = innerLast;
                    saved = new { l = expr, r = right };
                }
                expr = saved.l;
                right = saved.r;
                cursor.c.SyncParent();
                return expr;
            }
        }
        // Both alternatives failed, so the cursor goes back to its starting index before null is
        // returned.
        cursor.c.Reset(cp);
        return null!;
    }
    /// <summary>
    /// Single entry point into the binary-operator chain. It delegates to MultisetUnionOrExcept,
    /// the loosest-binding level, and returns that result unchanged.
    /// </summary>
    protected virtual SqlExpr LowestPrecedenceExpression(SqlExpr l, in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int cp = 0;
        if (s.MλAlloc(ref cursor))
        {
            cp = cursor.c.RootIndex;
            SqlExpr result = null;
            SqlExpr expr = null;
            cursor.c.Save();
            result = MultisetUnionOrExcept(l, cursor.c.CreateFragment());
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
                cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                expr = result;
                cursor.c.SyncParent();
                return expr;
            }
        }
        cursor.c.Reset(cp);
        return null!;
    }
    /// <summary>
    /// Parses one interval qualifier after an expression that is already parsed and wraps expr with
    /// it via CreateValueExpressionInterval. Only the qualifier's tokens are consumed here.
    /// </summary>
    protected virtual SqlExpr PostExpression(SqlExpr expr, in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int cp = 0;
        if (s.MλAlloc(ref cursor))
        {
            cp = cursor.c.RootIndex;
            SqlIntervalQualifier result = null;
            SqlIntervalQualifier qualifier = null;
            cursor.c.Save();
            result = IntervalQualifier(cursor.c.CreateFragment());
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
                cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                qualifier = result;
                cursor.c.SyncParent();
                return CreateValueExpressionInterval(expr, qualifier);
            }
        }
        cursor.c.Reset(cp);
        return null!;
    }
    /// <summary>
    /// Parses a left-associative chain of MULTISET UNION or EXCEPT, each with an optional ALL or
    /// DISTINCT. Every right operand is a NotUnaryExpression extended by MultisetIntersect, so
    /// INTERSECT binds tighter. For example, a MULTISET UNION b MULTISET INTERSECT c becomes a
    /// UNION (b INTERSECT c).
    /// </summary>
    protected virtual SqlExpr MultisetUnionOrExcept(SqlExpr l, in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        // opbm records which fallback alternatives have been tried in the current operator
        // attempt: bit 1 for DISTINCT, bit 2 for no quantifier, bit 4 for EXCEPT. The labeled
        // jumps check these bits so that no alternative is retried for the same operator.
        uint opbm = 0;
        int cp = 0;
        SqlExpr left = null;
        Token multisetToken = null;
        Token operatorToken = null;
        Token quantifierToken = null;
        SqlExpr operand = null;
        SqlExpr right = null;
        SqlExpr intersect = null;
        SqlExpr created = null;
        // savedQuantifier keeps the quantifier's value from before ALL was tried, so the
        // no-quantifier alternative can start from it. That value is null, because the quantifier
        // is cleared whenever an operator token is taken.
        Token savedQuantifier = quantifierToken;
        if (s.MλAlloc(ref cursor))
        {
            cp = cursor.c.RootIndex;
            cursor.c.Save();
            // The left side is first extended with any INTERSECT operations, since those bind
            // tighter than UNION and EXCEPT.
            left = MultisetIntersect(l, cursor.c.CreateFragment());
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(left))
                cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                l = left;
                while (true)
                {
                    cursor.c.Save();
                    if (cursor.c.MoveNext())
                    {
                        // saved snapshots the accumulated tree and tokens, so an operator attempt
                        // that fails partway leaves them exactly as they were.
                        var saved = new { l, r = right, op = operatorToken, ms = multisetToken };
                        // The next token must be MULTISET. Otherwise no further operator follows,
                        // and the loop ends with l as the result.
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._MULTISET, this, default(RObjectType)))
                            MλFailed(cursor.c.Value);
                        else
                        {
                            MλMatched(cursor.c.Value);
                            multisetToken = cursor.c.Value;
                            if (cursor.c.MoveNext())
                            {
                                cursor.c.Save();
                                // Each new attempt starts with EXCEPT untried. UNION is tried
                                // first, and EXCEPT is reached through the fallback at L5.
                                opbm &= ~4u;
                                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._UNION, this, default(RObjectType)))
                                {
                                    MλFailed(cursor.c.Value);
                                    goto L5;
                                }
                                MλMatched(cursor.c.Value);
                                // Shared continuation for UNION and EXCEPT: the matched operator
                                // token is recorded, and the optional quantifier is tried next.
                                L0:
                                operatorToken = cursor.c.Value;
                                quantifierToken = null;
                                cursor.c.Save();
                                // With no further token there is nothing to test as a quantifier.
                                // The no-quantifier alternative is marked as used, and control
                                // goes straight to the operand.
                                if (!cursor.c.MoveNext())
                                {
                                    cursor.c.Restore();
                                    opbm |= 2;
                                    goto L2;
                                }
                                opbm &= ~2u;
                                savedQuantifier = quantifierToken;
                                opbm &= ~1u;
                                // Quantifiers are tried in the order ALL, DISTINCT, none. A failed
                                // ALL jumps to L3 to try DISTINCT.
                                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._ALL, this, default(RObjectType)))
                                {
                                    MλFailed(cursor.c.Value);
                                    goto L3;
                                }
                                MλMatched(cursor.c.Value);
                                L1:
                                quantifierToken = cursor.c.Value;
                                // Parses the right operand with NotUnaryExpression.
                                // MultisetIntersect then absorbs any INTERSECT operators that
                                // follow it, since they bind tighter.
                                L2:
                                cursor.c.Save();
                                operand = NotUnaryExpression(cursor.c.CreateFragment());
                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(operand))
                                    cursor.c.Rollback();
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    right = operand;
                                    cursor.c.Save();
                                    intersect = MultisetIntersect(right, cursor.c.CreateFragment());
                                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(intersect))
                                        cursor.c.Rollback();
                                    else
                                    {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        right = intersect;
                                        // The node is built on the accumulated left side, so
                                        // repeated operators nest to the left. A successful build
                                        // becomes the new l, and the loop looks for another
                                        // MULTISET operator.
                                        created = CreateMultisetUnionOrExcept(l, multisetToken, operatorToken, quantifierToken, right);
                                        if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(created))
                                        {
                                            l = created;
                                            cursor.c.Commit();
                                            continue;
                                        }
                                    }
                                }
                                // If the operand fails after the no-quantifier alternative was
                                // already used, every quantifier option is exhausted. Control then
                                // skips ahead to try EXCEPT.
                                if ((opbm & 2) != 0)
                                {
                                    cursor.c.Rollback();
                                    goto L4;
                                }
                                cursor.c.Restore();
                                // Reached when ALL did not match or its operand failed. DISTINCT
                                // is tried once, and a match re-enters L1 to record it as the
                                // quantifier.
                                L3:
                                if ((opbm & 1) == 0)
                                {
                                    opbm |= 1;
                                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DISTINCT, this, default(RObjectType)))
                                    {
                                        MλMatched(cursor.c.Value);
                                        goto L1;
                                    }
                                    MλFailed(cursor.c.Value);
                                }
                                // Last quantifier option: restore the position before the
                                // quantifier and parse the operand with none. For MULTISET UNION
                                // b, both ALL and DISTINCT fail on b, and this path then parses b
                                // as the operand.
                                if ((opbm & 2) == 0)
                                {
                                    opbm |= 2;
                                    cursor.c.Restore();
                                    quantifierToken = savedQuantifier;
                                    goto L2;
                                }
                                cursor.c.Rollback();
                                L4:
                                cursor.c.Restore();
                                // EXCEPT is tried once per attempt at the operator position. If it
                                // matches, control re-enters L0 with EXCEPT as the operator token.
                                L5:
                                if ((opbm & 4) == 0)
                                {
                                    opbm |= 4;
                                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._EXCEPT, this, default(RObjectType)))
                                    {
                                        MλMatched(cursor.c.Value);
                                        goto L0;
                                    }
                                    MλFailed(cursor.c.Value);
                                }
                                // Neither operator yielded a complete term, so the attempt is
                                // discarded.
                                cursor.c.Rollback();
                            }
                        }
                        // Reinstates the snapshot from before the attempt, so a partial match adds
                        // no tokens or nodes to the result.
                        l = saved.l;
                        right = saved.r;
                        operatorToken = saved.op;
                        multisetToken = saved.ms;
                    }
                    break;
                }
                // Rolls back the save from the start of the final, unsuccessful iteration. This
                // leaves the trailing tokens unconsumed for the caller.
                cursor.c.Rollback();
                cursor.c.SyncParent();
                return l;
            }
        }
        cursor.c.Reset(cp);
        return null!;
    }
    /// <summary>
    /// Same shape as MultisetUnionOrExcept, but INTERSECT is the only operator. OrExpression parses
    /// the first operand and extends each right operand, which places OR below INTERSECT in binding
    /// strength. Unlike its siblings, this rule returns the incoming l instead of null when
    /// allocation or OrExpression fails.
    /// </summary>
    protected virtual SqlExpr MultisetIntersect(SqlExpr l, in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        // Bit 1 marks DISTINCT as tried and bit 2 marks no quantifier as tried. There is no
        // operator bit, because INTERSECT is the only choice.
        uint opbm = 0;
        int cp = 0;
        SqlExpr left = null;
        Token multisetToken = null;
        Token intersectToken = null;
        Token quantifierToken = null;
        SqlExpr operand = null;
        SqlExpr right = null;
        SqlExpr orResult = null;
        SqlExpr created = null;
        Token savedQuantifier = quantifierToken;
        if (s.MλAlloc(ref cursor))
        {
            cp = cursor.c.RootIndex;
            cursor.c.Save();
            left = OrExpression(l, cursor.c.CreateFragment());
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(left))
                cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                l = left;
                while (true)
                {
                    cursor.c.Save();
                    if (cursor.c.MoveNext())
                    {
                        var saved = new { l, r = right, itsc = intersectToken, mst = multisetToken };
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._MULTISET, this, default(RObjectType)))
                            MλFailed(cursor.c.Value);
                        else
                        {
                            MλMatched(cursor.c.Value);
                            multisetToken = cursor.c.Value;
                            if (cursor.c.MoveNext())
                            {
                                // Only INTERSECT is accepted after MULTISET. Any other token, such
                                // as UNION, ends the loop and is left for MultisetUnionOrExcept to
                                // match.
                                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._INTERSECT, this, default(RObjectType)))
                                    MλFailed(cursor.c.Value);
                                else
                                {
                                    MλMatched(cursor.c.Value);
                                    intersectToken = cursor.c.Value;
                                    quantifierToken = null;
                                    cursor.c.Save();
                                    // With no token after INTERSECT, the no-quantifier alternative
                                    // is marked as used and the operand is parsed straight away.
                                    if (!cursor.c.MoveNext())
                                    {
                                        cursor.c.Restore();
                                        opbm |= 2;
                                        goto L1;
                                    }
                                    opbm &= ~2u;
                                    savedQuantifier = quantifierToken;
                                    opbm &= ~1u;
                                    // As with UNION and EXCEPT, ALL is tried first. A mismatch
                                    // jumps to L2, where DISTINCT is tried.
                                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._ALL, this, default(RObjectType)))
                                    {
                                        MλFailed(cursor.c.Value);
                                        goto L2;
                                    }
                                    MλMatched(cursor.c.Value);
                                    L0:
                                    quantifierToken = cursor.c.Value;
                                    // The right operand is a NotUnaryExpression, then OrExpression
                                    // folds in any OR or AND operators that follow it.
                                    L1:
                                    cursor.c.Save();
                                    operand = NotUnaryExpression(cursor.c.CreateFragment());
                                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(operand))
                                        cursor.c.Rollback();
                                    else
                                    {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        right = operand;
                                        cursor.c.Save();
                                        orResult = OrExpression(right, cursor.c.CreateFragment());
                                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(orResult))
                                            cursor.c.Rollback();
                                        else
                                        {
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                            right = orResult;
                                            // Builds onto the accumulated l, so a MULTISET
                                            // INTERSECT b MULTISET INTERSECT c nests as (a
                                            // INTERSECT b) INTERSECT c.
                                            created = CreateMultisetIntersect(l, multisetToken, intersectToken, quantifierToken, right);
                                            if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(created))
                                            {
                                                l = created;
                                                cursor.c.Commit();
                                                continue;
                                            }
                                        }
                                    }
                                    // Once every quantifier option has been used, control jumps
                                    // past the remaining fallbacks to reinstate the snapshot.
                                    if ((opbm & 2) != 0)
                                    {
                                        cursor.c.Rollback();
                                        goto L3;
                                    }
                                    cursor.c.Restore();
                                    L2:
                                    if ((opbm & 1) == 0)
                                    {
                                        opbm |= 1;
                                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DISTINCT, this, default(RObjectType)))
                                        {
                                            MλMatched(cursor.c.Value);
                                            goto L0;
                                        }
                                        MλFailed(cursor.c.Value);
                                    }
                                    // Last quantifier option: restore the position after INTERSECT
                                    // and parse the operand with no quantifier.
                                    if ((opbm & 2) == 0)
                                    {
                                        opbm |= 2;
                                        cursor.c.Restore();
                                        quantifierToken = savedQuantifier;
                                        goto L1;
                                    }
                                    cursor.c.Rollback();
                                }
                            }
                        }
                        // Reinstates the snapshot from before the attempt, so a partial match
                        // leaves l and the tokens unchanged.
                        L3:
                        l = saved.l;
                        right = saved.r;
                        intersectToken = saved.itsc;
                        multisetToken = saved.mst;
                    }
                    break;
                }
                // Rolls back the save from the final, unsuccessful iteration, leaving the tokens
                // that ended the loop for the caller.
                cursor.c.Rollback();
                cursor.c.SyncParent();
                return l;
            }
        }
        // In this failure path l is still the operand passed in, so callers receive it back
        // instead of null.
        cursor.c.Reset(cp);
        return l;
    }
    /// <summary>
    /// Extends l with any AND operators first, then folds each following OR term onto the left, so
    /// a OR b OR c becomes (a OR b) OR c.
    /// </summary>
    protected virtual SqlExpr OrExpression(SqlExpr l, in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int cp = 0;
        SqlExpr left = null;
        SqlExpr next = null;
        // yret always holds the last successfully combined expression. It becomes the result once
        // OrPredicateOperator fails.
        var yret = l;
        if (s.MλAlloc(ref cursor))
        {
            cp = cursor.c.RootIndex;
            cursor.c.Save();
            left = AndExpression(l, cursor.c.CreateFragment());
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(left))
                cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                l = left;
                yret = l;
                while (true)
                {
                    cursor.c.Save();
                    // Each step receives the tree built so far as its left side, which gives OR
                    // its left associativity.
                    next = OrPredicateOperator(l, cursor.c.CreateFragment());
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(next))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    l = next;
                    yret = l;
                }
                l = yret;
                cursor.c.SyncParent();
                return l;
            }
        }
        cursor.c.Reset(cp);
        return null!;
    }
    /// <summary>
    /// Parses one OR step after an existing left operand. The right side is a NotUnaryExpression
    /// extended by AndExpression, so for a OR b AND c the AND is folded into b before CreateOrExpr
    /// joins the result to a.
    /// </summary>
    protected virtual SqlExpr OrPredicateOperator(SqlExpr l, in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int cp = 0;
        Token orToken = null;
        SqlExpr operand = null;
        SqlExpr right = null;
        SqlExpr conjunction = null;
        SqlOr created = null;
        if (s.MλAlloc(ref cursor))
        {
            cp = cursor.c.RootIndex;
            // A missing token, or any token other than OR, fails the step and resets the cursor;
            // that ends OrExpression's loop.
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._OR, this, default(RObjectType)))
                    MλFailed(cursor.c.Value);
                else
                {
                    MλMatched(cursor.c.Value);
                    orToken = cursor.c.Value;
                    cursor.c.Save();
                    operand = NotUnaryExpression(cursor.c.CreateFragment());
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(operand))
                        cursor.c.Rollback();
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        right = operand;
                        cursor.c.Save();
                        conjunction = AndExpression(right, cursor.c.CreateFragment());
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(conjunction))
                            cursor.c.Rollback();
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            right = conjunction;
                            // The OR node counts only if its creation passes the failure check.
                            // Otherwise the step resets the cursor and fails as a whole.
                            created = CreateOrExpr(l, orToken, right);
                            if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(created))
                            {
                                l = created;
                                cursor.c.SyncParent();
                                return l;
                            }
                        }
                    }
                }
            }
        }
        cursor.c.Reset(cp);
        return null!;
    }
}
