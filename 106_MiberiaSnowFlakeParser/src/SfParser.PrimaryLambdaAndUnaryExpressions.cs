/*
 * Extends the ANSI SQL expression grammar with SnowFlake forms by overriding the primary, postfix,
 * lowest-precedence, argument and unary rules. Each override tries its own alternatives in a fixed
 * order on a local cursor taken from the incoming fragment. Only after every local alternative
 * misses does it hand the same input to the base rule, or return null where no base call follows.
 * Within an alternative the cursor is saved before each sub-rule, rolled back if that sub-rule
 * fails, and synced and committed if it succeeds; on success SyncParent runs before a Create
 * method builds the node. ArgumentRule reaches the private lambda rules, which use LambdaParam,
 * and UnaryExpression calls itself for repeated prefixes.
 */
using System.Collections.Generic;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Parsers.Coco;

using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;

using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Parser;


public partial class SfParser : SqlParser
{
    /// <summary>
    /// Parses SnowFlake-specific primary value expressions (try-cast, <see cref="Tokens._LTPERCENTIDENT"/> name replacements,
    /// bracket arrays, positional parameters and period literals) before falling back to the base rule.
    /// </summary>
    /// <param name="s">Token stream fragment.</param>
    /// <returns>Expression node or null.</returns>
    protected override SqlExpr? ValueExpressionPrimary(in Fragment<Token> s)
    {
        // c, done and reset are shared by every alternative below: each alternative allocates c
        // again from s and stores its root index in reset, so a miss can return the cursor there
        // before the next alternative starts.
        CursorForFragment<Token> c = default;
        uint done = 0;
        int reset = 0;
        SfTryCastFunction? sfCast = null;
        SfTryCastFunction? sfCastReturn = null;
        if (s.MλAlloc(ref c))
        {
            reset = c.c.RootIndex;
            {
                c.c.Save();
                var fragment = c.c.CreateFragment();

                // The try-cast rule runs on a child fragment of c, so its own cursor moves are
                // confined there until Sync and Commit accept them.
                sfCast = SfTryCastSpecification(in fragment);

                if (sfCast.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    sfCastReturn = sfCast;
                    goto L0;
                }
            }
        }
        // Reached on any miss of the first alternative; the cursor returns to reset so the
        // name-replacement test starts from the same token.
        c.c.Reset(reset);
        goto L1;
    L0:
        {
            c.c.SyncParent();
            return sfCastReturn;
        }
    L1:
        Token? identifier = null;
        if (s.MλAlloc(ref c))
        {
            reset = c.c.RootIndex;
            // This alternative reads one token directly with no child fragment, so it needs no
            // Save/Rollback pair; a mismatch is reported with MλFailed before the reset.
            if (c.c.MoveNext())
            {
                if (c.c.Value.MλMatch(Tokens._LTPERCENTIDENT, this))
                {
                    MλMatched(c.c.Value);
                    identifier = c.c.Value;
                    goto L2;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
        }
        c.c.Reset(reset);
        goto L3;
    L2:
        {
            c.c.SyncParent();
            return CreateNameReplacementExpr(identifier);
        }
    L3:
        {
            SqlLbOrLbT? expressionListParen1_38014 = null;
            SqlLbOrLbT? expressionListParen = null;
            IList<SqlExpr>? expressionListSeparated = null;
            IList<Token>? expressionListComma = null;
            SqlRbOrRbT? expressionListParen1_38016 = null;
            SqlRbOrRbT? expressionListParen2 = null;
            // Bracket array: an opening LbOrLbT, a Expression list separated by _COMMA, then a
            // closing RbOrRbT; the item list and the comma tokens from Seq both go to the array
            // builder.
            if (s.MλAlloc(ref c))
            {
                reset = c.c.RootIndex;
                {
                    c.c.Save();
                    var p = this;
                    var fragment = c.c.CreateFragment();

                    expressionListParen1_38014 = p.LbOrLbT(in fragment);

                    if (expressionListParen1_38014.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        expressionListParen = expressionListParen1_38014;
                        c.c.Save();
                        var fragment1 = c.c.CreateFragment();
                        // A failed list jumps to L5, which rolls back this Save and then resets
                        // through L4, so the whole bracket alternative is dropped rather than only
                        // the list.
                        if (base.Seq(this, in fragment1, (p, s) => p.Expression(in s), Tokens._COMMA, ref expressionListSeparated, ref expressionListComma, false, 0, int.MaxValue).MλIsFail())
                        {
                            goto  L5;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        c.c.Save();
                        var p1 = this;
                        var fragment2 = c.c.CreateFragment();

                        expressionListParen1_38016 = p1.RbOrRbT(in fragment2);

                        if (expressionListParen1_38016.MλIsFail())
                        {
                            // A missing closer rolls back only its own Save, then control falls
                            // out of the blocks into L4, which resets to the start of the
                            // alternative.
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            expressionListParen2 = expressionListParen1_38016;
                            goto L6;
                        }
                    }
                }
            }
        // L4 is the one reset point for every miss of the bracket alternative, whether reached by
        // falling through or from L5.
        L4:
            c.c.Reset(reset);
            goto L7;
        L5:
            c.c.Rollback();
            goto L4;
        L6:
            {
                c.c.SyncParent();
                return CreateBracketArrayExpression(expressionListParen, expressionListSeparated, expressionListComma, expressionListParen2);
            }
        L7:
            SqlExpr? literal1_38018 = null;
            SqlExpr? literal1_38019 = null;
            if (s.MλAlloc(ref c))
            {
                reset = c.c.RootIndex;
                {
                    c.c.Save();
                    var p = this;
                    var fragment = c.c.CreateFragment();

                    // Positional parameters are delegated whole to PositionalParameterReference;
                    // its result is returned unchanged.
                    literal1_38018 = p.PositionalParameterReference(in fragment);

                    if (literal1_38018.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        literal1_38019 = literal1_38018;
                        goto L8;
                    }
                }
            }
            c.c.Reset(reset);
            goto L9;
        L8:
            {
                c.c.SyncParent();
                return literal1_38019;
            }
        L9:
            Token? dot1_38060 = null;
            Token? lpar1_38062 = null;
            SqlDataType? elementType2_38063 = null;
            SqlDataType? elementType1_38064 = null;
            Token? rpar1_38065 = null;
            Token? stringStringtoken1_38066 = null;
            (Token? rpar, SqlDataType? elementType, Token? lpar) @switch = default;
            // Period literal: a _PERIOD, an optional _LPAR Type _RPAR group, then a _STRINGCON.
            // Bit 0 of done records that the form without the group has been tried, and @switch
            // snapshots the three group fields so they can be put back before that retry.
            if (!s.MλAlloc(ref c))
            {
                goto L12;
            }
            reset = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto L12;
            }
            if (!c.c.Value.MλMatch(Tokens._PERIOD, this))
            {
                MλFailed(c.c.Value);
                goto L12;
            }
            MλMatched(c.c.Value);
            dot1_38060 = c.c.Value;
            // Save point right after the period; Restore in L11 returns the cursor here when the
            // group is abandoned.
            c.c.Save();
            if (!c.c.MoveNext())
            {
                // With no token after the period the bit is set at once, so L11 does not retry and
                // the alternative fails after the string test.
                done |= (0b1u);
            }
            else
            {
                done &= ~(0b1u);
                // The group fields are still null here, so the snapshot puts them back to null
                // when the group is abandoned.
                @switch = (rpar1_38065,elementType1_38064,lpar1_38062);
                if (!c.c.Value.MλMatch(Tokens._LPAR, this))
                {
                    MλFailed(c.c.Value);
                    // Each miss inside the group, here and below, jumps to L11 rather than failing
                    // the alternative outright.
                    goto L11;
                }
                MλMatched(c.c.Value);
                lpar1_38062 = c.c.Value;
                c.c.Save();
                var p = this;
                var fragment = c.c.CreateFragment();

                elementType2_38063 = p.Type(in fragment);

                if (elementType2_38063.MλIsFail())
                {
                    c.c.Rollback();
                    goto L11;
                }
                c.c.Sync();
                c.c.Commit();
                elementType1_38064 = elementType2_38063;
                if (!c.c.MoveNext())
                {
                    goto  L11;
                }
                if (!c.c.Value.MλMatch(Tokens._RPAR, this))
                {
                    MλFailed(c.c.Value);
                    goto L11;
                }
                MλMatched(c.c.Value);
                rpar1_38065 = c.c.Value;
            }
        // L10 needs a _STRINGCON next. Example: for _PERIOD _LPAR Type _RPAR _STRINGCON the first
        // pass matches; for _PERIOD _STRINGCON the _LPAR test fails, L11 restores to just after
        // the period, and this second visit matches the string.
        L10:
            if (c.c.MoveNext())
            {
                if (c.c.Value.MλMatch(Tokens._STRINGCON, this))
                {
                    MλMatched(c.c.Value);
                    stringStringtoken1_38066 = c.c.Value;
                    goto L13;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
        // Allows one retry only: on the first visit with bit 0 clear it restores the cursor, sets
        // the bit and clears the group fields. A group that matched but was not followed by a
        // string is also retried here without the group; a second miss rolls back and resets.
        L11:
            if ((0b1u != (done & 0b1u)))
            {
                c.c.Restore();
                done |= (0b1u);
                rpar1_38065 = @switch.rpar;
                elementType1_38064 = @switch.elementType;
                lpar1_38062 = @switch.lpar;
                goto  L10;
            }
            c.c.Rollback();
        L12:
            c.c.Reset(reset);
            goto L14;
        L13:
            {
                c.c.SyncParent();
                // lpar, elementType and rpar are null when the literal was matched without the
                // group.
                return CreateSfPeriodLiteral(dot1_38060,lpar1_38062,elementType1_38064,rpar1_38065,stringStringtoken1_38066);
            }
        L14:
            SqlExpr? s1 = null;
            SqlExpr? lpar3_38069 = null;
            // The local cursor must yield one token before the base rule runs, but the base rule
            // is then given the original fragment s, not a child fragment of c.
            if (s.MλAlloc(ref c))
            {
                reset = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    s1 = base.ValueExpressionPrimary(in s);
                    if (!s1.MλIsFail())
                    {
                        lpar3_38069 = s1;
                        goto L15;
                    }
                }
            }
            // Reached when s yields no token or the base rule fails; the cursor resets before the
            // final null.
            c.c.Reset(reset);
            goto L16;
        L15:
            {
                // The base rule already reported its end to s; the local cursor stands only one
                // token in, so it does not report its own position.
                return lpar3_38069;
            }
        // null means neither the SnowFlake alternatives nor the base primary rule matched.
        L16:
            return null;
        }
    }

    /// <summary>
    /// Parses a _COLON followed by an _IDENT or _QUOTEDIDENTIFIER as a semi-structured access on
    /// left. Any other input, including a _COLON with no usable name after it, goes to the base
    /// postfix rule with the same left and s.
    /// </summary>
    protected override SqlExpr? PostfixExpression(SqlExpr? left, in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        uint done = 0;
        int reset = 0;
        Token? _tok = null;
        Token? identifier = null;
        if (!s.MλAlloc(ref c))
        {
            goto L5;
        }
        reset = c.c.RootIndex;
        if (!c.c.MoveNext())
        {
            goto L2;
        }
        if (!c.c.Value.MλMatch(Tokens._COLON, this))
        {
            MλFailed(c.c.Value);
            goto L2;
        }
        MλMatched(c.c.Value);
        _tok = c.c.Value;
        if (!c.c.MoveNext())
        {
            goto L2;
        }
        // Save point after the name token has been read; the Rollback before L2 undoes it when
        // neither name kind matches.
        c.c.Save();

        // Bit 0 of done marks that the _QUOTEDIDENTIFIER test has run, so L1 tries it at most
        // once.
        done &= ~(0b1u);
        if (!c.c.Value.MλMatch(Tokens._IDENT, this))
        {
            MλFailed(c.c.Value);
            goto  L1;
        }
        MλMatched(c.c.Value);
    // L0 is shared by both name kinds; identifier holds whichever token matched.
    L0:
        identifier = c.c.Value;
        goto L4;
    L1:
        if ((0b1u != (done & 0b1u)))
        {
            done |= (0b1u);
            // The same current token is tested again with no MoveNext, since either name kind must
            // stand at the one position after the colon.
            if (c.c.Value.MλMatch(Tokens._QUOTEDIDENTIFIER, this))
            {
                MλMatched(c.c.Value);
                goto  L0;
            }
            else
            {
                MλFailed(c.c.Value);
            }
        }
        // Reached when both name kinds miss; after rollback and reset the base rule sees the colon
        // again.
        c.c.Rollback();
    L2:
        c.c.Reset(reset);
        goto L5;
    L4:
        c.c.SyncParent();
        // left is the expression already parsed before the colon; the new node wraps it with the
        // colon and name tokens.
        return CreateSfSemiStructuredAccessExpression(left, _tok, identifier);
    L5:
        return base.PostfixExpression(left, in s);
    }

    /// <summary>
    /// Treats an _INTERVAL token followed by an IntervalQualifier as a suffix of the already parsed
    /// left operand l, building an interval node from both; without that pair it passes l and s to
    /// the base rule unchanged.
    /// </summary>
    protected override SqlExpr? LowestPrecedenceExpression(SqlExpr? l, in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int reset = 0;
        Token? interval1_38022 = null;
        SqlIntervalQualifier? intervalQualifier_31009 = null;
        SqlIntervalQualifier? intervalQualifier_31010 = null;
        if (s.MλAlloc(ref c))
        {
            reset = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value.MλMatch(Tokens._INTERVAL, this))
                {
                    MλMatched(c.c.Value);
                    interval1_38022 = c.c.Value;
                    c.c.Save();
                    var p = this;
                    var fragment = c.c.CreateFragment();

                    intervalQualifier_31009 = p.IntervalQualifier(in fragment);

                    // A qualifier miss rolls back to just after _INTERVAL, then the reset before
                    // L1 goes back before _INTERVAL so the base rule sees that token.
                    if (intervalQualifier_31009.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        intervalQualifier_31010 = intervalQualifier_31009;
                        goto L0;
                    }
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
        }
        c.c.Reset(reset);
        goto L1;
    L0:
        {
            c.c.SyncParent();
            return CreateSfValueExpressionInterval(l, interval1_38022,intervalQualifier_31010);
        }
    L1:
        return base.LowestPrecedenceExpression(l,in s);
    }

    /// <summary>
    /// Tries a lambda before the base argument rule, so an argument that parses as a lambda never
    /// reaches the base rule. Unlike the other overrides, every path here yields the base rule's
    /// result or a built argument, with no null of its own.
    /// </summary>
    protected override SqlArgumentBase ArgumentRule(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int reset = 0;
        SfLambdaExpression? sfCast=null, sfCast1 = null;
        if (s.MλAlloc(ref c))
        {
            reset = c.c.RootIndex;
            // This Save covers the lambda attempt; a failed lambda rolls back to it before the
            // reset and the base call.
            c.c.Save();
            {
                var fragment = c.c.CreateFragment();
                sfCast = LambdaExpression(in fragment);

                if (sfCast.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    sfCast1 = sfCast;
                    goto L0;
                }
            }
        }
        c.c.Reset(reset);
        goto L1;
    L0:
        {
            c.c.SyncParent();
            // The lambda is wrapped with null as the first builder argument.
            return CreateArgument(null,sfCast1);
        }
    L1:
        return base.ArgumentRule(in s);
    }
    
    /// <summary>
    /// Two forms, tried in order: a parenthesized, comma-separated LambdaParam list followed by
    /// _DEFERENCE and an Expression, then a single LambdaParam followed by _DEFERENCE and an
    /// Expression. Returns null when neither matches.
    /// </summary>
    private SfLambdaExpression? LambdaExpression(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int reset = 0;
        Token? parens1_36016 = null;
        IList<SqlExpr>? delimitedi_36022 = null;
        IList<Token>? delimitedo_36023 = null;
        Token? parens1_36025 = null;
        Token? punct1_36026 = null;
        SqlExpr? delimitedi_36028 = null;
        SqlExpr? delimitedi_36029 = null;
        if (s.MλAlloc(ref c))
        {
            reset = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value.MλMatch(Tokens._LPAR, this))
                {
                    MλMatched(c.c.Value);
                    parens1_36016 = c.c.Value;
                    c.c.Save();
                    var fragment2 = c.c.CreateFragment();
                    // The parameter list uses LambdaParam for items and _COMMA as separator; a
                    // failed list jumps to L3, which rolls back and resets through L2 before the
                    // single-parameter form is tried.
                    if (base.Seq(this, in fragment2, (p, s) => p.LambdaParam(in s), Tokens._COMMA, ref delimitedi_36022, ref delimitedo_36023, false, 1, int.MaxValue).MλIsFail())
                    {
                        goto  L3;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    // A missing _RPAR, _DEFERENCE or body Expression does not jump; control falls
                    // out of the nested blocks into L2.
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value.MλMatch(Tokens._RPAR, this))
                        {
                            MλMatched(c.c.Value);
                            parens1_36025 = c.c.Value;
                            if (c.c.MoveNext())
                            {
                                if (c.c.Value.MλMatch(Tokens._DEFERENCE, this))
                                {
                                    MλMatched(c.c.Value);
                                    punct1_36026 = c.c.Value;
                                    c.c.Save();
                                    var p3 = this;
                                    var fragment3 = c.c.CreateFragment();

                                    delimitedi_36028 = p3.Expression(in fragment3);

                                    if (delimitedi_36028.MλIsFail())
                                    {
                                        c.c.Rollback();
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        delimitedi_36029 = delimitedi_36028;
                                        goto L1;
                                    }
                                }
                                else
                                {
                                    MλFailed(c.c.Value);
                                }
                            }
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                        }
                    }
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
        }
    // Labels run L2, L3, L1 here: L2 is reached by falling through, and the success path jumps
    // forward over the reset to L1.
    L2:
        c.c.Reset(reset);
        goto L4;
    L3:
        c.c.Rollback();
        goto L2;
    L1:
        {
            c.c.SyncParent();
            return CreateMultiParamLambdaExpression(parens1_36016,delimitedi_36022,delimitedo_36023,parens1_36025,punct1_36026,delimitedi_36029);
        }
    L4:
        SqlExpr? delimited_36031 = null;
        SqlExpr? delimited_36032 = null;
        Token? punct_36033 = null;
        SqlExpr? delimited_36034 = null;
        SqlExpr? delimited_36035 = null;
        // The second form reuses c and reset. Because LambdaParam accepts only _IDENT, input that
        // starts with _LPAR fails here at its first token.
        if (s.MλAlloc(ref c))
        {
            reset = c.c.RootIndex;
            c.c.Save();
            var fragment = c.c.CreateFragment();

            // The parameter is parsed on a child fragment, so a miss is undone by the Rollback
            // below before the reset.
            delimited_36031 = LambdaParam(in fragment);

            if (delimited_36031.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                delimited_36032 = delimited_36031;
                if (c.c.MoveNext())
                {
                    if (c.c.Value.MλMatch(Tokens._DEFERENCE, this))
                    {
                        MλMatched(c.c.Value);
                        punct_36033 = c.c.Value;
                        c.c.Save();
                        var p = this;
                        var fragment1 = c.c.CreateFragment();

                        delimited_36034 = p.Expression(in fragment1);

                        if (delimited_36034.MλIsFail())
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            delimited_36035 = delimited_36034;
                            goto L5;
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }
        }
        c.c.Reset(reset);
        goto L6;
    L5:
        {
            c.c.SyncParent();
            // The single-parameter builder receives the parameter expression, the _DEFERENCE token
            // and the body.
            return CreateSingleParamLambdaExpression(delimited_36032,punct_36033,delimited_36035);
        }
    // null lets ArgumentRule fall back to the base argument rule.
    L6:
        return null;
    }

    /// <summary>
    /// Matches one _IDENT token and wraps it as a single-name expression; a _QUOTEDIDENTIFIER or
    /// any other token gives null.
    /// </summary>
    private SqlExpr? LambdaParam(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int reset = 0;
        Token? identifier = null;
        if (s.MλAlloc(ref c))
        {
            reset = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value.MλMatch(Tokens._IDENT, this))
                {
                    MλMatched(c.c.Value);
                    identifier = c.c.Value;
                    goto L1;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
        }
        // The reset returns the cursor before the mismatched token so the caller sees the input
        // unchanged.
        c.c.Reset(reset);
        goto L2;
    L1:
        {
            c.c.SyncParent();
            return CreateSingleNameExpr(identifier);
        }
    L2:
        return null;
    }

    /// <summary>
    /// A _DOUBLEASTERISK prefix followed by a unary operand becomes a spread expression; otherwise
    /// the base unary rule runs on s.
    /// </summary>
    protected override SqlExpr? UnaryExpression(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int reset = 0;
        Token? _tok = null;
        SqlExpr? unary1_38037 = null;
        SqlExpr? unary_29018 = null;
        if (s.MλAlloc(ref c))
        {
            reset = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value.MλMatch(Tokens._DOUBLEASTERISK, this))
                {
                    MλMatched(c.c.Value);
                    _tok = c.c.Value;
                    c.c.Save();
                    var p = this;
                    var fragment = c.c.CreateFragment();

                    // Calls this override again, so repeated prefixes nest: two _DOUBLEASTERISK
                    // tokens and then an operand give a spread of a spread.
                    unary1_38037 = p.UnaryExpression(in fragment);

                    if (unary1_38037.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        unary_29018 = unary1_38037;
                        goto L0;
                    }
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
        }
        // Reached when there is no prefix or its operand fails; the reset returns before the
        // prefix token so the base rule sees it.
        c.c.Reset(reset);
        goto L1;
    L0:
        {
            c.c.SyncParent();
            return CreateSpreadExpression(_tok,unary_29018);
        }
    // The base rule receives the original fragment s, not a child fragment of c.
    L1:
        return base.UnaryExpression(in s);
    }
}
