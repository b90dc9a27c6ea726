/*
 * Extends the base SQL parser with T12-specific grammar rules: a range predicate [IS] [NOT] IN ( a
 * TO b ), N-prefixed string literals, aliases written as string literals, a [SYSTEM] TIMECOLUMN
 * generated-column value and a RETURN statement. Each rule opens a cursor over the fragment it
 * receives, matches tokens or calls sub-rules on child fragments, and on success calls SyncParent
 * and builds its node through a Create method. On failure a rule resets the cursor to the index it
 * started from, and then either returns null or, in the overrides of
 * ExpressionWithOptionalAsClause and GeneratedClauseValue, hands the same fragment to the base
 * rule. Optional keywords are handled by backtracking. The rule first tries to consume the
 * keyword. If anything later fails, it rewinds and tries again without the keyword, using a bit in
 * mBits0 to record that the skip has been tried.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Sql.Parser;

/// <summary>
/// T12Data SQL Parser - extends SqlParser with T12 specific grammar
/// </summary>
public partial class TdParser : SqlParser
{
    /// <summary>
    /// Parses [IS] [NOT] IN ( PrimaryExpression TO PrimaryExpression ) after the already parsed
    /// left operand l. Up to four attempts are made in this order: IS and NOT, IS only, NOT only,
    /// and neither. Example: for NOT IN (1 TO 5) the first token is not IS, so control goes to
    /// LM30, which skips IS and resumes at LM33. NOT then matches and the rest follows, giving
    /// CreateInRange(l, null, NOT, IN, (, 1, TO, 5, )).
    /// </summary>
    protected virtual SqlPredicate InRange(SqlExpr l, in Fragment<Token> s)
    {
        CursorForFragment<Token> cur = default;
        // Bit 0x2 records that the IS-less path has been taken or tried, and bit 0x1 does the same
        // for NOT. Once a bit is set, a failure no longer retries that keyword.
        var mBits0 = 0x00000000u;
        // Holds the cursor's RootIndex at entry, so that a complete failure can Reset to it.
        int mChoice0 = 0;
        Token x4 = null;
        Token x5 = null;
        Token x6 = null;
        Token x7 = null;
        SqlExpr x8 = null;
        SqlExpr _x1 = null;
        Token x9 = null;
        SqlExpr x10 = null;
        SqlExpr _x2 = null;
        Token x11 = null;
        // Keep the values x5 and x4 had before their keyword was tried (null), so that a retry
        // without the keyword puts them back.
        Token tx0 = x5;
        Token tx1 = x4;
        if (!s.MλAlloc(ref cur))
            goto LM34;
        mChoice0 = cur.c.RootIndex;
        cur.c.Save();
        // With no token left, the IS-skipping path counts as taken at once, so no retry is made
        // for IS.
        if (!cur.c.MoveNext())
        {
            mBits0 |= 0x00000002;
        }
        else
        {
            mBits0 &= 0xfffffffd;
            tx1 = x4;
            // Because of the null-conditional, a missing Value counts as a match only if
            // Tokens._IS is also null. Any other token jumps to LM30 to retry without IS.
            if (!cur.c.Value?.MλMatch<RObjectType>(Tokens._IS, this, default(RObjectType)) ?? !(Tokens._IS == null))
            {
                MλFailed(cur.c.Value);
                goto LM30;
            }
            MλMatched(cur.c.Value);
            x4 = cur.c.Value;
        }
    // Resume point for the attempt without IS. A fresh Save lets the NOT attempt be rewound on its
    // own.
    LM33:
        cur.c.Save();
        if (!cur.c.MoveNext())
        {
            mBits0 |= 0x00000001;
        }
        else
        {
            mBits0 &= 0xfffffffe;
            tx0 = x5;
            if (!cur.c.Value?.MλMatch<RObjectType>(Tokens._NOT, this, default(RObjectType)) ?? !(Tokens._NOT == null))
            {
                MλFailed(cur.c.Value);
                goto LM34;
            }
            MλMatched(cur.c.Value);
            x5 = cur.c.Value;
        }
    // IN and ( are required. A mismatch here goes to LM34, which tries the remaining keyword
    // combinations.
    LM32:
        if (cur.c.MoveNext())
        {
            if (!cur.c.Value?.MλMatch<RObjectType>(Tokens._IN, this, default(RObjectType)) ?? !(Tokens._IN == null))
            {
                MλFailed(cur.c.Value);
                goto LM34;
            }
            MλMatched(cur.c.Value);
            x6 = cur.c.Value;
            if (cur.c.MoveNext())
            {
                if (!cur.c.Value?.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType)) ?? !(Tokens._LPAR == null))
                {
                    MλFailed(cur.c.Value);
                    goto LM34;
                }
                MλMatched(cur.c.Value);
                x7 = cur.c.Value;
                cur.c.Save();
                Fragment<Token> _s2 = cur.c.CreateFragment();
                // The lower bound is parsed on a child fragment. Sync and Commit keep its tokens
                // consumed, while Rollback discards them and control falls through to LM34.
                _x1 = PrimaryExpression(_s2);
                if (MatcherOps.MλIsFail(_x1))
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    x8 = _x1;
                    if (cur.c.MoveNext())
                    {
                        // Mismatches from here on do not jump. They fall out of the nested blocks
                        // into LM34, which has the same effect.
                        if (!cur.c.Value?.MλMatch<RObjectType>(Tokens._TO_, this, default(RObjectType)) ?? !(Tokens._TO_ == null))
                        {
                            MλFailed(cur.c.Value);
                        }
                        else
                        {
                            MλMatched(cur.c.Value);
                            x9 = cur.c.Value;
                            cur.c.Save();
                            Fragment<Token> _s3 = cur.c.CreateFragment();
                            _x2 = PrimaryExpression(_s3);
                            if (MatcherOps.MλIsFail(_x2))
                            {
                                cur.c.Rollback();
                            }
                            else
                            {
                                cur.c.Sync();
                                cur.c.Commit();
                                x10 = _x2;
                                if (cur.c.MoveNext())
                                {
                                    if (!cur.c.Value?.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType)) ?? !(Tokens._RPAR == null))
                                    {
                                        MλFailed(cur.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(cur.c.Value);
                                        x11 = cur.c.Value;
                                        goto LM35;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    // If NOT has not yet been skipped, this handler rewinds to before it, marks it skipped, resets
    // x5 and resumes at LM32 with IS unchanged.
    LM34:
        if (0x00000000 == (mBits0 & 0x00000001))
        {
            cur.c.Restore();
            mBits0 |= 0x00000001;
            x5 = tx0;
            goto LM32;
        }
        // Both NOT variants have failed, so the NOT save point is dropped before the IS handler
        // decides.
        cur.c.Rollback();
    // Same retry for IS: rewind, mark skipped, reset x4 and resume at LM33. There NOT is attempted
    // again, because its bit is cleared when a token is present.
    LM30:
        if (0x00000000 == (mBits0 & 0x00000002))
        {
            cur.c.Restore();
            mBits0 |= 0x00000002;
            x4 = tx1;
            goto LM33;
        }
        // Every combination has failed, so the cursor goes back to its starting index and the rule
        // returns null.
        cur.c.Rollback();
        cur.c.Reset(mChoice0);
        goto LM31;
    LM35:
        cur.c.SyncParent();
        return CreateInRange(l, x4, x5, x6, x7, x8, x9, x10, x11);
    LM31:
        return null;
    }

    /// <summary>
    /// Matches exactly one STRINGN token and wraps it with CreateLiteralNExpr. Any other token, or
    /// end of input, resets the cursor and returns null.
    /// </summary>
    protected virtual TdLiteralNExpr LiteralNExpr(in Fragment<Token> s)
    {
        CursorForFragment<Token> cur = default;
        int mChoice0 = 0;
        Token x0 = null;
        if (s.MλAlloc(ref cur))
        {
            mChoice0 = cur.c.RootIndex;
            if (cur.c.MoveNext())
            {
                if (!cur.c.Value?.MλMatch<RObjectType>(Tokens._STRINGN, this, default(RObjectType)) ?? !(Tokens._STRINGN == null))
                {
                    MλFailed(cur.c.Value);
                }
                else
                {
                    MλMatched(cur.c.Value);
                    x0 = cur.c.Value;
                    goto LM37;
                }
            }
        }
        cur.c.Reset(mChoice0);
        return null;
    LM37:
        cur.c.SyncParent();
        return CreateLiteralNExpr(x0);
    }

    /// <summary>
    /// Tries the T12 form first: an Expression followed by CheckAsClause. Only when this chain
    /// fails does the cursor reset and the base version run on the same fragment.
    /// insideSelectColumnList is passed only to the base version.
    /// </summary>
    protected override SqlExpr ExpressionWithOptionalAsClause(in Fragment<Token> s, bool insideSelectColumnList)
    {
        CursorForFragment<Token> cur = default;
        int mChoice0 = 0;
        SqlExpr _x0 = null;
        SqlExpr x0 = null;
        SqlExpr _x1 = null;
        if (s.MλAlloc(ref cur))
        {
            mChoice0 = cur.c.RootIndex;
            cur.c.Save();
            Fragment<Token> _s1 = cur.c.CreateFragment();
            _x0 = Expression(_s1);
            if (MatcherOps.MλIsFail(_x0))
            {
                cur.c.Rollback();
            }
            else
            {
                cur.c.Sync();
                cur.c.Commit();
                x0 = _x0;
                cur.c.Save();
                // The parsed expression goes into CheckAsClause as the node that an alias, if
                // present, is attached to.
                SqlExpr _l = x0;
                Fragment<Token> _s2 = cur.c.CreateFragment();
                _x1 = CheckAsClause(_l, in _s2);
                if (MatcherOps.MλIsFail(_x1))
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    // x0 now holds either the aliased wrapper or the original expression,
                    // depending on what CheckAsClause found.
                    x0 = _x1;
                    goto LM38;
                }
            }
        }
        cur.c.Reset(mChoice0);
        return base.ExpressionWithOptionalAsClause(in s, insideSelectColumnList);
    LM38:
        cur.c.SyncParent();
        return x0;
    }

    /// <summary>
    /// Attaches an optional alias to expr. The standard AsClause is tried first and wrapped by
    /// CreateExprAlias, so AsLiteral only sees input that this path does not accept. If neither
    /// alternative matches, expr itself is returned, which makes the alias optional for the caller.
    /// </summary>
    protected virtual SqlExpr CheckAsClause(SqlExpr expr, in Fragment<Token> s)
    {
        CursorForFragment<Token> cur = default;
        int mChoice0 = 0;
        SqlAsClause _x0 = null;
        SqlAsClause x0 = null;
        SqlExprAlias _x1 = null;
        if (s.MλAlloc(ref cur))
        {
            mChoice0 = cur.c.RootIndex;
            cur.c.Save();
            Fragment<Token> _s1 = cur.c.CreateFragment();
            _x0 = AsClause(_s1);
            if (MatcherOps.MλIsFail(_x0))
            {
                cur.c.Rollback();
            }
            else
            {
                cur.c.Sync();
                cur.c.Commit();
                x0 = _x0;
                // If CreateExprAlias fails, control also falls through to the Reset and the
                // AsLiteral attempt.
                _x1 = CreateExprAlias(expr, x0);
                if (!MatcherOps.MλIsFail(_x1))
                {
                    expr = _x1;
                    goto LM40;
                }
            }
        }
        cur.c.Reset(mChoice0);
        TdAsLiteral _x2 = null;
        TdAsLiteral x1 = null;
        TdExprAsLiteral _x3 = null;
        // The second alternative allocates the cursor again on the same fragment s, so it starts
        // from the same first token as the first.
        if (s.MλAlloc(ref cur))
        {
            mChoice0 = cur.c.RootIndex;
            cur.c.Save();
            Fragment<Token> _s1 = cur.c.CreateFragment();
            _x2 = AsLiteral(_s1);
            if (MatcherOps.MλIsFail(_x2))
            {
                cur.c.Rollback();
            }
            else
            {
                cur.c.Sync();
                cur.c.Commit();
                x1 = _x2;
                // CreateExprAsLiteral pairs the original expression with the parsed string alias.
                _x3 = CreateExprAsLiteral(expr, x1);
                if (!MatcherOps.MλIsFail(_x3))
                {
                    expr = _x3;
                    goto LM41;
                }
            }
        }
        cur.c.Reset(mChoice0);
        // Reached when no alias form matched. The unchanged expression is returned and the cursor
        // is back at its start index.
        return expr;
    LM40:
        cur.c.SyncParent();
        return expr;
    LM41:
        cur.c.SyncParent();
        return expr;
    }

    /// <summary>
    /// Has two alternatives, each with an optional AS: an N-string matched through LiteralNExpr, or
    /// a plain STRINGCON turned into a literal expression. Example: a lone string constant fails
    /// the first alternative in both the with-AS and without-AS attempts. The second alternative
    /// first fails on AS, then retries without it, and returns CreateAsLiteral(null, literal).
    /// </summary>
    protected virtual TdAsLiteral AsLiteral(in Fragment<Token> s)
    {
        CursorForFragment<Token> cur = default;
        // Bit 0x1 belongs to the first alternative and bit 0x2 to the second, so the two
        // alternatives share one mask without interfering.
        var mBits0 = 0x00000000u;
        int mChoice0 = 0;
        Token x0 = null;
        TdLiteralNExpr _x0 = null;
        TdLiteralNExpr x1 = null;
        Token tx0 = x0;
        if (!s.MλAlloc(ref cur))
            goto LM46;
        mChoice0 = cur.c.RootIndex;
        cur.c.Save();
        if (!cur.c.MoveNext())
        {
            mBits0 |= 0x00000001;
        }
        else
        {
            mBits0 &= 0xfffffffe;
            tx0 = x0;
            if (!cur.c.Value?.MλMatch<RObjectType>(Tokens._AS, this, default(RObjectType)) ?? !(Tokens._AS == null))
            {
                MλFailed(cur.c.Value);
                goto LM46;
            }
            MλMatched(cur.c.Value);
            x0 = cur.c.Value;
        }
    // Resume point after AS is matched or skipped. The N-string must follow directly.
    LM44:
        cur.c.Save();
        Fragment<Token> _s1 = cur.c.CreateFragment();
        _x0 = LiteralNExpr(_s1);
        if (MatcherOps.MλIsFail(_x0))
        {
            cur.c.Rollback();
        }
        else
        {
            cur.c.Sync();
            cur.c.Commit();
            x1 = _x0;
            goto LM47;
        }
    LM46:
        if (0x00000000 == (mBits0 & 0x00000001))
        {
            cur.c.Restore();
            mBits0 |= 0x00000001;
            x0 = tx0;
            goto LM44;
        }
        // The first alternative is exhausted, so the cursor is reset and the second alternative
        // starts over from the fragment's first token.
        cur.c.Rollback();
        cur.c.Reset(mChoice0);
        Token x2 = null;
        Token x3 = null;
        SqlLiteralExpr _x2 = null;
        SqlLiteralExpr x4 = null;
        Token tx1 = x2;
        if (!s.MλAlloc(ref cur))
            goto LM51;
        mChoice0 = cur.c.RootIndex;
        cur.c.Save();
        if (!cur.c.MoveNext())
        {
            mBits0 |= 0x00000002;
        }
        else
        {
            mBits0 &= 0xfffffffd;
            tx1 = x2;
            if (!cur.c.Value?.MλMatch<RObjectType>(Tokens._AS, this, default(RObjectType)) ?? !(Tokens._AS == null))
            {
                MλFailed(cur.c.Value);
                goto LM51;
            }
            MλMatched(cur.c.Value);
            x2 = cur.c.Value;
        }
    LM49:
        if (cur.c.MoveNext())
        {
            if (!cur.c.Value?.MλMatch<RObjectType>(Tokens._STRINGCON, this, default(RObjectType)) ?? !(Tokens._STRINGCON == null))
            {
                MλFailed(cur.c.Value);
            }
            else
            {
                MλMatched(cur.c.Value);
                x3 = cur.c.Value;
                // The string token is turned into a literal and then into a literal expression. If
                // that creation fails, the AS-less retry at LM51 still runs.
                _x2 = CreateLiteralExpression(CreateLiteral(x3));
                if (!MatcherOps.MλIsFail(_x2))
                {
                    x4 = _x2;
                    goto LM52;
                }
            }
        }
    LM51:
        if (0x00000000 == (mBits0 & 0x00000002))
        {
            cur.c.Restore();
            mBits0 |= 0x00000002;
            x2 = tx1;
            goto LM49;
        }
        // Both alternatives have failed, so the save point is dropped, the cursor is reset and
        // null is returned.
        cur.c.Rollback();
        cur.c.Reset(mChoice0);
        return null;
    LM47:
        cur.c.SyncParent();
        // Each result pairs the optional AS token, which is null when skipped, with the literal
        // node of its alternative.
        return CreateAsLiteral(x0, x1);
    LM52:
        cur.c.SyncParent();
        return CreateAsLiteral(x2, x4);
    }

    /// <summary>
    /// Reuses LiteralNExpr and repackages the N-string as a name node through CreateLiteralNName.
    /// Returns null when the first token is not STRINGN.
    /// </summary>
    protected virtual SqlExprName TdLiteralN(in Fragment<Token> s)
    {
        CursorForFragment<Token> cur = default;
        int mChoice0 = 0;
        TdLiteralNExpr _x0 = null;
        TdLiteralNExpr x0 = null;
        if (s.MλAlloc(ref cur))
        {
            mChoice0 = cur.c.RootIndex;
            cur.c.Save();
            Fragment<Token> _s1 = cur.c.CreateFragment();
            _x0 = LiteralNExpr(_s1);
            if (MatcherOps.MλIsFail(_x0))
            {
                cur.c.Rollback();
            }
            else
            {
                cur.c.Sync();
                cur.c.Commit();
                x0 = _x0;
                goto LM54;
            }
        }
        cur.c.Reset(mChoice0);
        return null;
    LM54:
        cur.c.SyncParent();
        return CreateLiteralNName(x0);
    }

    /// <summary>
    /// Tries the T12 [SYSTEM] TIMECOLUMN form first. If it fails, the cursor is reset and the base
    /// grammar parses the generated clause value from the same fragment.
    /// </summary>
    protected override SqlGeneratedClauseValue GeneratedClauseValue(in Fragment<Token> s)
    {
        CursorForFragment<Token> cur = default;
        int mChoice0 = 0;
        SqlGeneratedClauseValue _x0 = null;
        SqlGeneratedClauseValue x0 = null;
        if (s.MλAlloc(ref cur))
        {
            mChoice0 = cur.c.RootIndex;
            cur.c.Save();
            Fragment<Token> _s1 = cur.c.CreateFragment();
            _x0 = GeneratedAsTimeColumn(_s1);
            if (MatcherOps.MλIsFail(_x0))
            {
                cur.c.Rollback();
            }
            else
            {
                cur.c.Sync();
                cur.c.Commit();
                x0 = _x0;
                goto LM56;
            }
        }
        cur.c.Reset(mChoice0);
        return base.GeneratedClauseValue(in s);
    LM56:
        cur.c.SyncParent();
        return x0;
    }

    /// <summary>
    /// Matches [SYSTEM] TIMECOLUMN with the same skip-and-retry scheme as InRange. TIMECOLUMN alone
    /// succeeds on the second attempt, with x0 null. At end of input, SYSTEM is marked skipped, so
    /// no retry is made.
    /// </summary>
    protected virtual SqlGeneratedClauseValue GeneratedAsTimeColumn(in Fragment<Token> s)
    {
        CursorForFragment<Token> cur = default;
        var mBits0 = 0x00000000u;
        int mChoice0 = 0;
        Token x0 = null;
        Token x1 = null;
        Token tx0 = x0;
        if (!s.MλAlloc(ref cur))
            goto LM58;
        mChoice0 = cur.c.RootIndex;
        cur.c.Save();
        if (!cur.c.MoveNext())
        {
            mBits0 |= 0x00000001;
        }
        else
        {
            mBits0 &= 0xfffffffe;
            tx0 = x0;
            if (!cur.c.Value?.MλMatch<RObjectType>(Tokens._SYSTEM, this, default(RObjectType)) ?? !(Tokens._SYSTEM == null))
            {
                MλFailed(cur.c.Value);
                goto LM58;
            }
            MλMatched(cur.c.Value);
            x0 = cur.c.Value;
        }
    LM59:
        if (cur.c.MoveNext())
        {
            if (!cur.c.Value?.MλMatch<RObjectType>(Tokens._TIMECOLUMN, this, default(RObjectType)) ?? !(Tokens._TIMECOLUMN == null))
            {
                MλFailed(cur.c.Value);
            }
            else
            {
                MλMatched(cur.c.Value);
                x1 = cur.c.Value;
                goto LM60;
            }
        }
    // The handler is entered from a non-SYSTEM first token or a TIMECOLUMN mismatch. Only one
    // retry is possible before the rule gives up.
    LM58:
        if (0x00000000 == (mBits0 & 0x00000001))
        {
            cur.c.Restore();
            mBits0 |= 0x00000001;
            x0 = tx0;
            goto LM59;
        }
        cur.c.Rollback();
        cur.c.Reset(mChoice0);
        return null;
    LM60:
        cur.c.SyncParent();
        return CreateGeneratedAsTimeColumn(x0, x1);
    }

    /// <summary>
    /// Parses RETURN followed by a ReturnValue on a child fragment. Unlike the other overrides
    /// here, a failure returns null instead of falling back to the base rule.
    /// </summary>
    protected override SqlReturnStatement ReturnStatement(in Fragment<Token> s)
    {
        CursorForFragment<Token> cur = default;
        int mChoice0 = 0;
        Token x0 = null;
        ISqlReturnValue _x0 = null;
        ISqlReturnValue x1 = null;
        if (s.MλAlloc(ref cur))
        {
            mChoice0 = cur.c.RootIndex;
            if (cur.c.MoveNext())
            {
                if (!cur.c.Value?.MλMatch<RObjectType>(Tokens._RETURN, this, default(RObjectType)) ?? !(Tokens._RETURN == null))
                {
                    MλFailed(cur.c.Value);
                }
                else
                {
                    MλMatched(cur.c.Value);
                    x0 = cur.c.Value;
                    cur.c.Save();
                    Fragment<Token> _s1 = cur.c.CreateFragment();
                    // If ReturnValue fails, its tokens are rolled back, and the RETURN token
                    // already matched is abandoned by the Reset below.
                    _x0 = ReturnValue(_s1);
                    if (MatcherOps.MλIsFail(_x0))
                    {
                        cur.c.Rollback();
                    }
                    else
                    {
                        cur.c.Sync();
                        cur.c.Commit();
                        x1 = _x0;
                        goto LM62;
                    }
                }
            }
        }
        cur.c.Reset(mChoice0);
        return null;
    LM62:
        cur.c.SyncParent();
        return CreateReturnStatement(x0, x1);
    }
}
