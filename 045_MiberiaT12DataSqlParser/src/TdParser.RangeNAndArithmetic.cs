/*
 * Parses the RANGE_N partitioning expression and replaces the dialect's additive, concatenation,
 * multiplicative and host-parameter rules. Every rule uses the same backtracking cursor pattern:
 * it saves a position before each attempt, then commits on success or rolls back on failure. A
 * successful rule hands its position to the caller with SyncParent; a failed one resets to its
 * root index. The operator rules form a precedence chain: AddExpression handles concatenation over
 * TdAdditiveExpression (plus, minus, intersect), which sits over MultiplicativeExpression (mod,
 * times, slash). Each level folds left, passing its current result in as the next level's left
 * operand.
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
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

public partial class TdParser : SqlParser
{
    /// <summary>
    /// Matches `RANGE_N ( test-expression BETWEEN range [, range ...] [unknown-clause] )` and
    /// builds the node with CreateRangeN. The test expression is built in stages: a unary operand,
    /// then AddExpression with that operand as its left side, then any number of PostExpression
    /// suffixes. Returns null and resets the cursor if any required piece is missing.
    /// </summary>
    protected virtual TdRangeN RangeN(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        uint covers = 0;
        int rootIndex = 0;
        Token rangeToken = null;
        Token openToken = null;
        SqlExpr expression = null;
        Token betweenToken = null;
        IList<TdRangeNExpression> ranges = null;
        IList<Token> commas = null;
        TdNoRangeUnknown unknown = null;
        TdNoRangeUnknown savedUnknown = unknown;
        Token closeToken = null;
        bool tryClose = false;

        if (s.MλAlloc(out cursor))
        {
            rootIndex = cursor.c.RootIndex;
            bool headParsed = false;
            // The do/while(false) block only gives the required head a single exit: each `break`
            // abandons the match, and headParsed stays false unless every step succeeded.
            do
            {
                if (!cursor.c.MoveNext())
                {
                    break;
                }

                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._RANGE_N, this, default(RObjectType))))
                {
                    MλFailed(cursor.c.Value);
                    break;
                }

                MλMatched(cursor.c.Value);
                rangeToken = cursor.c.Value;

                if (!cursor.c.MoveNext())
                {
                    break;
                }

                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType))))
                {
                    MλFailed(cursor.c.Value);
                    break;
                }

                MλMatched(cursor.c.Value);
                openToken = cursor.c.Value;

                // Each sub-rule runs on a fragment taken from the cursor. On success, Sync then
                // Commit adopt its position; on failure, Rollback undoes the Save.
                cursor.c.Save();
                SqlExpr operand = UnaryExpression(cursor.c.CreateFragment());
                if (FailOps.MλIsFail(operand))
                {
                    cursor.c.Rollback();
                    break;
                }

                cursor.c.Sync();
                cursor.c.Commit();
                expression = operand;

                cursor.c.Save();
                // The unary operand is passed in as the left side, so a test expression such as `a
                // || b + c` folds onto it here. That keeps the expression from swallowing the
                // BETWEEN keyword.
                SqlExpr sum = AddExpression(expression, cursor.c.CreateFragment());
                if (FailOps.MλIsFail(sum))
                {
                    cursor.c.Rollback();
                    break;
                }

                cursor.c.Sync();
                cursor.c.Commit();
                expression = sum;

                // Applies postfix expression parts repeatedly, each wrapping the previous result.
                // The loop stops at the first failure, with the cursor rolled back to just after
                // the last success.
                while (true)
                {
                    cursor.c.Save();
                    SqlExpr post = PostExpression(expression, cursor.c.CreateFragment());
                    if (FailOps.MλIsFail(post))
                    {
                        cursor.c.Rollback();
                        break;
                    }

                    cursor.c.Sync();
                    cursor.c.Commit();
                    expression = post;
                }

                if (!cursor.c.MoveNext())
                {
                    break;
                }

                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._BETWEEN, this, default(RObjectType))))
                {
                    MλFailed(cursor.c.Value);
                    break;
                }

                MλMatched(cursor.c.Value);
                betweenToken = cursor.c.Value;

                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                // Parses comma-separated RangeNExpression items into `ranges` and collects the
                // separators into `commas`. The 1 and int.MaxValue arguments bound how many items
                // the list may hold.
                bool? sequenceParsed = Seq<TdRangeNExpression, TdParser>(
                    this,
                    ref fragment,
                    new BaseParser.SequenceElementParser<TdRangeNExpression, TdParser>(
                        (TdParser parser, Fragment<Token> part) => parser.RangeNExpression(in part)),
                    AnsiTokens._COMMA,
                    ref ranges,
                    ref commas,
                    false,
                    1,
                    int.MaxValue);
                if (NullableFailOps.MλIsFail<bool>(sequenceParsed))
                {
                    cursor.c.Rollback();
                    break;
                }

                cursor.c.Sync();
                // Both the bool? result and the collected list are checked. The method fails if
                // either one reports failure.
                if (FailOps.MλIsFail(ranges))
                {
                    cursor.c.Rollback();
                    break;
                }

                cursor.c.Commit();
                headParsed = true;
            }
            while (false);

            // A failed head undoes everything consumed since the fragment started, and RangeN
            // yields null.
            if (!headParsed)
            {
                cursor.c.Reset(rootIndex);
                return null;
            }

            // The outer Save marks the point before the optional unknown clause, so the retry loop
            // can Restore to it. Bit 1 of covers records whether the without-clause attempt has
            // already been used.
            cursor.c.Save();
            covers &= ~1u;
            savedUnknown = unknown;
            cursor.c.Save();
            // Attempts the optional unknown clause. If it fails, tryClose stays false, so the loop
            // below goes straight to the attempt without it.
            TdNoRangeUnknown parsedUnknown = NoRangeUnknown(cursor.c.CreateFragment());
            if (FailOps.MλIsFail(parsedUnknown))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                unknown = parsedUnknown;
                tryClose = true;
            }
        }

        // Tries to close with `)`. The first pass keeps a parsed unknown clause. If that fails,
        // the second pass restores to before the clause and drops it. For example, if the clause
        // parsed but is not followed by `)`, the second pass checks for `)` where the clause
        // began.
        while (true)
        {
            if (tryClose && cursor.c.MoveNext())
            {
                if (cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    closeToken = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateRangeN(rangeToken, openToken, expression, betweenToken, ranges, commas, unknown, closeToken);
                }

                MλFailed(cursor.c.Value);
            }

            // Once bit 1 is set, both alternatives have been tried, so no further retry happens.
            if ((covers & 1u) != 0)
            {
                break;
            }

            covers |= 1u;
            cursor.c.Restore();
            // Puts back the unknown value captured before the optional attempt, which is null in
            // the first position. A failed retry therefore never returns a half-accepted clause.
            unknown = savedUnknown;
            tryClose = true;
        }

        // Reached only when neither alternative ends in `)`. It discards the pending save and
        // returns the cursor to where RangeN started.
        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Parses one BETWEEN range item: an optional `*` token, an optional start expression, an
    /// optional AND-end part and an optional EACH size. At least one of `*` or the expression must
    /// be present, otherwise the result is null. For example, `* AND 10` sets times and andEnd but
    /// leaves expression null.
    /// </summary>
    protected virtual TdRangeNExpression RangeNExpression(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int sliceStart = 0;
        int rootIndex = 0;
        Token times = null;
        Slice<Token> slice = default(Slice<Token>);
        SqlExpr expression = null;
        TdAndEndExpression andEnd = null;
        TdEachRangeSize eachRangeSize = null;

        if (!s.MλAlloc(out cursor))
        {
            cursor.c.Reset(rootIndex);
            return null;
        }

        rootIndex = cursor.c.RootIndex;
        // The `*` is optional. On any other token, Restore returns to before it, so that token can
        // begin the expression instead.
        cursor.c.Save();
        if (cursor.c.MoveNext())
        {
            if (cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._TIMES, this, default(RObjectType)))
            {
                MλMatched(cursor.c.Value);
                times = cursor.c.Value;
            }
            else
            {
                MλFailed(cursor.c.Value);
                cursor.c.Restore();
            }
        }

        sliceStart = cursor.c.RootIndex + 1;
        cursor.c.Save();
        // Two saves per optional part: on failure, Rollback drops the inner one and Restore
        // returns to the outer mark. On success, Commit keeps the position and the part is
        // recorded.
        cursor.c.Save();
        SqlExpr parsedExpression = Expression(cursor.c.CreateFragment());
        if (FailOps.MλIsFail(parsedExpression))
        {
            cursor.c.Rollback();
            cursor.c.Restore();
        }
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            expression = parsedExpression;
        }

        cursor.c.CreateSlice(sliceStart, out slice);
        // Neither a leading `*` nor an expression means this is no range item. Both pending saves
        // are rolled back before the reset.
        if (times == null && expression == null)
        {
            cursor.c.Rollback();
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }

        cursor.c.Save();
        cursor.c.Save();
        // Optional end bound. A failure leaves andEnd null and the cursor where the end bound
        // would have begun.
        TdAndEndExpression parsedAndEnd = AndEndExpression(cursor.c.CreateFragment());
        if (FailOps.MλIsFail(parsedAndEnd))
        {
            cursor.c.Rollback();
            cursor.c.Restore();
        }
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            andEnd = parsedAndEnd;
        }

        cursor.c.Save();
        cursor.c.Save();
        // Optional EACH size, tried after the end bound whether or not that bound was present.
        TdEachRangeSize parsedSize = EachRangeSize(cursor.c.CreateFragment());
        if (FailOps.MλIsFail(parsedSize))
        {
            cursor.c.Rollback();
            cursor.c.Restore();
        }
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            eachRangeSize = parsedSize;
        }

        cursor.c.SyncParent();
        return CreateRangeNExpression(times, expression, andEnd, eachRangeSize);
    }

    /// <summary>
    /// Adds concatenation, which binds more loosely than plus and minus. It first lets
    /// TdAdditiveExpression extend the given left operand, then folds `operand || additive` terms
    /// onto it from the left. Returns null only if that first step fails.
    /// </summary>
    protected override SqlExpr AddExpression(SqlExpr l, in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        uint covers = 0;
        int rootIndex = 0;
        Token op = null;
        SqlExpr right = null;

        if (s.MλAlloc(out cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            SqlExpr first = TdAdditiveExpression(l, cursor.c.CreateFragment());
            if (FailOps.MλIsFail(first))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                l = first;
                // Each pass of this loop consumes one concatenation operator and its right-hand
                // side. The pass stops at end of input or at a token that yields no complete term.
                while (true)
                {
                    cursor.c.Save();
                    if (!cursor.c.MoveNext())
                    {
                        break;
                    }

                    // Snapshot of the fold state, so a failed attempt leaves l, right and op
                    // exactly as they were after the last full term.
                    var saved = (l, right, op);
                    covers &= ~1u;
                    // The dialect's concatenation token is tried first. Bit 1 then allows exactly
                    // one fallback to the ANSI concatenation token on the same token.
                    bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._T12CONCAT, this, default(RObjectType));
                    if (matched)
                    {
                        MλMatched(cursor.c.Value);
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }

                    bool extended = false;
                    while (true)
                    {
                        if (matched)
                        {
                            op = cursor.c.Value;
                            cursor.c.Save();
                            SqlExpr operand = UnaryExpression(cursor.c.CreateFragment());
                            if (FailOps.MλIsFail(operand))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                right = operand;
                                cursor.c.Save();
                                // The right side is a unary operand extended by the additive
                                // level. For example, with `a || b + c`, right becomes `b + c` and
                                // the result is `a || (b + c)`.
                                SqlExpr tail = TdAdditiveExpression(right, cursor.c.CreateFragment());
                                if (FailOps.MλIsFail(tail))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    right = tail;
                                    // Concatenation nodes are also built by CreateAdditiveExpr,
                                    // with the matched operator token telling them apart.
                                    SqlExpr combined = CreateAdditiveExpr(l, op, right);
                                    if (!FailOps.MλIsFail(combined))
                                    {
                                        l = combined;
                                        cursor.c.Commit();
                                        extended = true;
                                        break;
                                    }
                                }
                            }
                        }

                        if ((covers & 1u) == 0)
                        {
                            covers |= 1u;
                            matched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._CONCAT, this, default(RObjectType));
                            if (matched)
                            {
                                MλMatched(cursor.c.Value);
                                continue;
                            }

                            MλFailed(cursor.c.Value);
                        }

                        break;
                    }

                    if (extended)
                    {
                        continue;
                    }

                    // No operator alternative produced a full term, so the snapshot is reinstated
                    // and folding ends with l as the result.
                    l = saved.l;
                    right = saved.right;
                    op = saved.op;
                    break;
                }

                // Drops the save left by the last loop pass. Only the successfully folded terms
                // count as consumed.
                cursor.c.Rollback();
                cursor.c.SyncParent();
                return l;
            }
        }

        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// The plus/minus level. It extends l through MultiplicativeExpression, then folds `+`, `-` or
    /// the intersect token, each followed by a unary operand extended by the multiplicative level.
    /// For example, `a - b * c` yields `a - (b * c)`, and `a - b - c` yields `(a - b) - c`.
    /// </summary>
    private SqlExpr TdAdditiveExpression(SqlExpr l, in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        uint covers = 0;
        int rootIndex = 0;
        Token op = null;
        SqlExpr right = null;

        if (s.MλAlloc(out cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            SqlExpr first = MultiplicativeExpression(l, cursor.c.CreateFragment());
            if (FailOps.MλIsFail(first))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                l = first;
                while (true)
                {
                    cursor.c.Save();
                    if (!cursor.c.MoveNext())
                    {
                        break;
                    }

                    var saved = (l, right, op);
                    // Both alternative bits are cleared per token, so PLUS, then MINUS, then the
                    // intersect token are each tried once against the current token.
                    covers &= ~2u;
                    covers &= ~1u;
                    bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._PLUS, this, default(RObjectType));
                    if (matched)
                    {
                        MλMatched(cursor.c.Value);
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }

                    bool extended = false;
                    while (true)
                    {
                        if (matched)
                        {
                            op = cursor.c.Value;
                            cursor.c.Save();
                            SqlExpr operand = UnaryExpression(cursor.c.CreateFragment());
                            if (FailOps.MλIsFail(operand))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                right = operand;
                                cursor.c.Save();
                                // Extending the right operand through the multiplicative level is
                                // what gives `*` and `/` precedence over `+` and `-`.
                                SqlExpr tail = MultiplicativeExpression(right, cursor.c.CreateFragment());
                                if (FailOps.MλIsFail(tail))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    right = tail;
                                    SqlExpr combined = CreateAdditiveExpr(l, op, right);
                                    if (!FailOps.MλIsFail(combined))
                                    {
                                        l = combined;
                                        cursor.c.Commit();
                                        extended = true;
                                        break;
                                    }
                                }
                            }
                        }

                        if ((covers & 1u) == 0)
                        {
                            covers |= 1u;
                            matched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._MINUS, this, default(RObjectType));
                            if (matched)
                            {
                                MλMatched(cursor.c.Value);
                                continue;
                            }

                            MλFailed(cursor.c.Value);
                        }

                        if ((covers & 2u) == 0)
                        {
                            covers |= 2u;
                            matched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._P_INTERSECT, this, default(RObjectType));
                            if (matched)
                            {
                                MλMatched(cursor.c.Value);
                                continue;
                            }

                            MλFailed(cursor.c.Value);
                        }

                        break;
                    }

                    if (extended)
                    {
                        continue;
                    }

                    l = saved.l;
                    right = saved.right;
                    op = saved.op;
                    break;
                }

                cursor.c.Rollback();
                cursor.c.SyncParent();
                return l;
            }
        }

        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Folds `%`, `*` and `/` terms onto l, using only a unary operand on the right. For example,
    /// `a * b / c` yields `(a * b) / c`. With no operator, it resets the cursor and returns l
    /// unchanged, so callers treat "nothing to multiply" as success.
    /// </summary>
    protected override SqlExpr MultiplicativeExpression(SqlExpr l, in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        uint covers = 0;
        int rootIndex = 0;
        Token op = null;
        SqlExpr right = null;

        if (s.MλAlloc(out cursor))
        {
            rootIndex = cursor.c.RootIndex;
            while (true)
            {
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                {
                    // At end of input the pending Save is rolled back and folding stops.
                    cursor.c.Rollback();
                    break;
                }

                var saved = (l, right, op);
                covers &= ~2u;
                covers &= ~1u;
                // The operator order is MOD, then TIMES via bit 1, then SLASH via bit 2. Each is
                // tried once per token before the term is given up.
                bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._MOD, this, default(RObjectType));
                if (matched)
                {
                    MλMatched(cursor.c.Value);
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }

                bool extended = false;
                while (true)
                {
                    if (matched)
                    {
                        op = cursor.c.Value;
                        cursor.c.Save();
                        SqlExpr operand = UnaryExpression(cursor.c.CreateFragment());
                        if (FailOps.MλIsFail(operand))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            right = operand;
                            SqlExpr combined = CreateGeneralMultiplicativeExpression(l, op, right);
                            if (!FailOps.MλIsFail(combined))
                            {
                                l = combined;
                                // Bit 4 is never cleared inside the loop. It records that at least
                                // one operator was consumed, which decides below whether the
                                // consumed position is kept.
                                covers |= 4u;
                                cursor.c.Commit();
                                extended = true;
                                break;
                            }
                        }
                    }

                    if ((covers & 1u) == 0)
                    {
                        covers |= 1u;
                        matched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._TIMES, this, default(RObjectType));
                        if (matched)
                        {
                            MλMatched(cursor.c.Value);
                            continue;
                        }

                        MλFailed(cursor.c.Value);
                    }

                    if ((covers & 2u) == 0)
                    {
                        covers |= 2u;
                        matched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._SLASH, this, default(RObjectType));
                        if (matched)
                        {
                            MλMatched(cursor.c.Value);
                            continue;
                        }

                        MλFailed(cursor.c.Value);
                    }

                    break;
                }

                if (extended)
                {
                    continue;
                }

                // The current token starts no multiplicative term, so its save is undone and the
                // last successful fold stands.
                cursor.c.Rollback();
                l = saved.l;
                right = saved.right;
                op = saved.op;
                break;
            }

            // Only when a term was actually folded does the consumed position pass to the caller.
            if ((covers & 4u) != 0)
            {
                cursor.c.SyncParent();
                return l;
            }
        }

        // No operator was consumed: the cursor goes back to the start, and the untouched left
        // operand is returned as a successful result.
        cursor.c.Reset(rootIndex);
        return l;
    }

    /// <summary>
    /// Recognises a host parameter written as a colon followed by a signed numeric literal, such as
    /// `:1`. Any other form goes to the base parser, which receives the original fragment after the
    /// cursor has been reset.
    /// </summary>
    protected override SqlHostParameterName HostParameterName(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;

        if (s.MλAlloc(out cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._COLON, this, default(RObjectType))))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    Token colon = cursor.c.Value;
                    cursor.c.Save();
                    // The number must come directly after the colon. If it fails to parse, the
                    // colon is not kept, and the base rule is tried from the start.
                    SqlSignedNumericLiteral number = SignedNumericLiteral(cursor.c.CreateFragment());
                    if (FailOps.MλIsFail(number))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return base.CreateHostParameterName(colon, number);
                    }
                }
            }
        }

        cursor.c.Reset(rootIndex);
        return base.HostParameterName(s);
    }
}
