/*
 * Parses several T-SQL fragments by trying ordered alternatives: a CONTAINS column spec, its
 * LANGUAGE suffix, `::` and call suffixes after an expression, the TOP clause, and the GROUP and
 * JOIN/UNION hints. Each rule allocates a cursor on its fragment, records the start from
 * RootIndex, and steps with MoveNext, matching token kinds or calling sub-rules between Save and
 * Commit or Rollback. A matching alternative calls SyncParent and passes its tokens and
 * sub-results to a Create method. A failing one calls Reset with the recorded start, so the next
 * alternative reads the same tokens. QueryHint delegates to GroupHint, and PostfixExpression falls
 * back to the base class.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using static Miberia.AnsiSql.Parser.Tokens;
using Token = Zenletia.Parsers.Coco.Token;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser
    {
        /// <summary>
        /// Tries four forms in this order and returns the first that matches, or null: `*`,
        /// PROPERTY(name, literal), a parenthesized comma-separated name list, then a bare name.
        /// One cursor is reused by all four. Because the bare name comes last, input starting with
        /// `*`, PROPERTY or `(` is first offered to the longer forms.
        /// </summary>
        protected virtual ITSqlContainsColumnSpec ContainsColumnSpec(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var cp = 0;
            {
                Token token = null;
                if (s.MλAlloc(ref c))
                {
                    // The start is taken after allocation and before the first MoveNext, so
                    // Reset(cp) puts the next alternative back on the first token.
                    cp = c.c.RootIndex;
                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value != null && c.c.Value.MλMatch(_TIMES, this)))
                            this.MλFailed(c.c.Value);
                        else
                        {
                            MλMatched(c.c.Value);
                            token = c.c.Value;
                        }
                    }
                }
                // token is assigned only when `*` matched, so non-null is the success test.
                if (token != null)
                {
                    c.c.SyncParent();
                    return CreateContainsAllColumns(token);
                }
                c.c.Reset(cp);
            }
            {
                Token token = null;
                Token token2 = null;
                SqlName name = null;
                SqlName columnName = null;
                Token token3 = null;
                SqlExpr value = null;
                SqlLiteralExpr literal = null;
                Token token4 = null;
                if (s.MλAlloc(ref c))
                {
                    cp = c.c.RootIndex;
                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._PROPERTY, this)))
                            this.MλFailed(c.c.Value);
                        else
                        {
                            MλMatched(c.c.Value);
                            token = c.c.Value;
                            if (c.c.MoveNext())
                            {
                                if (!(c.c.Value != null && c.c.Value.MλMatch(_LPAR, this)))
                                    this.MλFailed(c.c.Value);
                                else
                                {
                                    MλMatched(c.c.Value);
                                    token2 = c.c.Value;
                                    // Save before the sub-rule lets Rollback undo whatever Name
                                    // consumed on failure; Sync and Commit keep its tokens on
                                    // success.
                                    c.c.Save();
                                    {
                                        var p = this;
                                        var o = c.c.CreateFragment();
                                        name = p.Name(o);
                                    }
                                    if (MatcherOps.MλIsFail(name))
                                        c.c.Rollback();
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        columnName = name;
                                        if (c.c.MoveNext())
                                        {
                                            if (!(c.c.Value != null && c.c.Value.MλMatch(_COMMA, this)))
                                                this.MλFailed(c.c.Value);
                                            else
                                            {
                                                MλMatched(c.c.Value);
                                                token3 = c.c.Value;
                                                c.c.Save();
                                                {
                                                    var p = this;
                                                    var o = c.c.CreateFragment();
                                                    value = p.LiteralExpression(o);
                                                }
                                                if (MatcherOps.MλIsFail(value))
                                                    c.c.Rollback();
                                                else
                                                {
                                                    c.c.Sync();
                                                    c.c.Commit();
                                                    // A LiteralExpression result that is not a
                                                    // SqlLiteralExpr leaves literal null, so the closing
                                                    // parenthesis is never read and this alternative
                                                    // fails as a whole. For PROPERTY(Title, 'x') the
                                                    // parts are token=PROPERTY, columnName=Title,
                                                    // literal='x', token4=).
                                                    literal = value as SqlLiteralExpr;
                                                    if (literal != null)
                                                    {
                                                        if (c.c.MoveNext())
                                                        {
                                                            if (!(c.c.Value != null && c.c.Value.MλMatch(_RPAR, this)))
                                                                this.MλFailed(c.c.Value);
                                                            else
                                                            {
                                                                MλMatched(c.c.Value);
                                                                token4 = c.c.Value;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Only token4 is checked because it is assigned last, after every earlier step of
                // PROPERTY ( name , literal ) matched.
                if (token4 != null)
                {
                    c.c.SyncParent();
                    return CreateContainsProperty(token, token2, columnName, token3, literal, token4);
                }
                c.c.Reset(cp);
            }
            {
                Token token = null;
                IList<SqlName> names = null;
                IList<Token> separators = null;
                Token token2 = null;
                if (s.MλAlloc(ref c))
                {
                    cp = c.c.RootIndex;
                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value != null && c.c.Value.MλMatch(_LPAR, this)))
                            this.MλFailed(c.c.Value);
                        else
                        {
                            MλMatched(c.c.Value);
                            token = c.c.Value;
                            c.c.Save();
                            var o = c.c.CreateFragment();
                            // Seq reads one or more names separated by commas (minimum 1, maximum
                            // int.MaxValue) and fills names and separators through the ref
                            // arguments. For (a, b), names holds a and b and separators holds the
                            // single comma.
                            if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq(this, o, new SequenceElementParser<SqlName, TSqlParser>(((TSqlParser parser, Zenletia.Matchine.Runtime.Collections.Fragment<Token> s2) =>
                            {
                                return parser.Name(s2);
                            })), _COMMA, ref names, ref separators, false, 1, int.MaxValue)))
                                c.c.Rollback();
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                if (c.c.MoveNext())
                                {
                                    if (!(c.c.Value != null && c.c.Value.MλMatch(_RPAR, this)))
                                        this.MλFailed(c.c.Value);
                                    else
                                    {
                                        MλMatched(c.c.Value);
                                        token2 = c.c.Value;
                                    }
                                }
                            }
                        }
                    }
                }
                // token2 is the closing parenthesis; an opening parenthesis and names without it
                // do not match, and the bare-name form is tried next.
                if (token2 != null)
                {
                    c.c.SyncParent();
                    return CreateContainsColumnList(token, names, separators, token2);
                }
                c.c.Reset(cp);
            }
            {
                SqlName columnName = null;
                SqlName column = null;
                if (s.MλAlloc(ref c))
                {
                    cp = c.c.RootIndex;
                    // This form has no leading token, so Save comes straight after the start is
                    // recorded.
                    c.c.Save();
                    {
                        var p = this;
                        var o = c.c.CreateFragment();
                        columnName = p.Name(o);
                    }
                    if (MatcherOps.MλIsFail(columnName))
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        column = columnName;
                    }
                }
                if (column != null)
                {
                    c.c.SyncParent();
                    return CreateContainsColumn(column);
                }
                c.c.Reset(cp);
            }
            // null means none of the four forms matched and the cursor is back at the start.
            return null;
        }
        /// <summary>
        /// Matches a comma, LANGUAGE and an expression, passing all three to
        /// CreateContainsLanguage, or returns null after resetting. The comma belongs to this rule:
        /// `, LANGUAGE 1033` matches, `LANGUAGE 1033` alone does not.
        /// </summary>
        protected virtual TSqlContainsLanguage ContainsLanguage(in Fragment<Token> s)
        {
            {
                var c = default(CursorForFragment<Token>);
                var cp = 0;
                Token comma = null;
                Token token = null;
                SqlExpr name = null;
                SqlExpr code = null;
                if (s.MλAlloc(ref c))
                {
                    cp = c.c.RootIndex;
                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value != null && c.c.Value.MλMatch(_COMMA, this)))
                            this.MλFailed(c.c.Value);
                        else
                        {
                            MλMatched(c.c.Value);
                            comma = c.c.Value;
                            if (c.c.MoveNext())
                            {
                                if (!(c.c.Value != null && c.c.Value.MλMatch(_LANGUAGE, this)))
                                    this.MλFailed(c.c.Value);
                                else
                                {
                                    MλMatched(c.c.Value);
                                    token = c.c.Value;
                                    c.c.Save();
                                    {
                                        var p = this;
                                        var o = c.c.CreateFragment();
                                        // The language value is parsed as any Expression, not only
                                        // a literal.
                                        name = p.Expression(o);
                                    }
                                    if (MatcherOps.MλIsFail(name))
                                        c.c.Rollback();
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        code = name;
                                    }
                                }
                            }
                        }
                    }
                }
                // code is set only after the expression was committed, so non-null means all three
                // parts matched.
                if (code != null)
                {
                    c.c.SyncParent();
                    return CreateContainsLanguage(comma, token, code);
                }
                c.c.Reset(cp);
            }
            return null;
        }
        /// <summary>
        /// Calls the base class ArgumentList non-virtually, bypassing any override, so
        /// PostfixExpression can reach that implementation through a method on this parser.
        /// </summary>
        protected virtual SqlArgumentList BaseArgumentList(in Fragment<Token> s)
        {
            return base.ArgumentList(s);
        }
        /// <summary>
        /// Handles a suffix after an already parsed left expression. First `:: Expression` becomes
        /// a scope resolution. Then, only when IsInvocableCallee(left) holds, an argument list
        /// becomes a function call. Otherwise the base implementation handles the suffix. Example:
        /// left x followed by ::y returns CreateScopeResolution(x, ::, y).
        /// </summary>
        protected override SqlExpr PostfixExpression(SqlExpr left, in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var cp = 0;
            {
                Token token = null;
                SqlExpr value = null;
                SqlExpr ret = null;
                if (s.MλAlloc(ref c))
                {
                    cp = c.c.RootIndex;
                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value != null && c.c.Value.MλMatch(_DOUBLECOLON, this)))
                            this.MλFailed(c.c.Value);
                        else
                        {
                            MλMatched(c.c.Value);
                            token = c.c.Value;
                            c.c.Save();
                            {
                                var p = this;
                                var o = c.c.CreateFragment();
                                // The right side is a full Expression, so everything the
                                // expression rule accepts after `::` goes into ret.
                                value = p.Expression(o);
                            }
                            if (MatcherOps.MλIsFail(value))
                                c.c.Rollback();
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                ret = value;
                            }
                        }
                    }
                }
                if (ret != null)
                {
                    c.c.SyncParent();
                    return CreateScopeResolution(left, token, ret);
                }
                c.c.Reset(cp);
            }
            // The call form is attempted only for callees that IsInvocableCallee accepts; for
            // others the tokens go straight to the base rule.
            if (IsInvocableCallee(left))
            {
                SqlArgumentList list = null;
                SqlArgumentList ret = null;
                if (s.MλAlloc(ref c))
                {
                    // cp is overwritten for this alternative while the cursor c from the first
                    // alternative is reused.
                    cp = c.c.RootIndex;
                    c.c.Save();
                    {
                        var p = this;
                        var o = c.c.CreateFragment();
                        list = p.BaseArgumentList(o);
                    }
                    if (MatcherOps.MλIsFail(list))
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        ret = list;
                    }
                }
                if (ret != null)
                {
                    c.c.SyncParent();
                    return CreateFunctionExpr(left, ret);
                }
                c.c.Reset(cp);
            }
            // Reached when neither suffix matched; after the Reset calls the base rule sees the
            // original tokens.
            return base.PostfixExpression(left, s);
        }
        /// <summary>
        /// Parses TOP and a primary value expression, then an optional PERCENT and an optional WITH
        /// TIES part. TOP and the count are required; a missing PERCENT leaves token2 null and a
        /// missing WITH TIES leaves ret null, and both cases still build a clause. Example: TOP 10
        /// PERCENT WITH TIES gives token=TOP, count=10, token2=PERCENT, ret=the WithTies result;
        /// TOP (5) gives token2 and ret null.
        /// </summary>
        protected virtual TSqlTopClause TopClause(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var p = 0;
            Token token = null;
            SqlExpr value = null;
            SqlExpr count = null;
            Token token2 = null;
            SqlWithTies ties = null;
            SqlWithTies ret = null;
            var stack = ret;
            Token percent = token2;
            // Every return before the count is committed resets to p, so the caller can try other
            // rules on the same tokens.
            if (!s.MλAlloc(ref c))
            {
                return null;
            }
            else
            {
                p = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(p);
                    return null;
                }
                if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._TOP, this)))
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(p);
                    return null;
                }
                MλMatched(c.c.Value);
                token = c.c.Value;
                c.c.Save();
                {
                    var p2 = this;
                    var o = c.c.CreateFragment();
                    value = p2.ValueExpressionPrimary(o);
                }
                // A failed count is the last point at which the rule returns null; past it a
                // clause is always created.
                if (MatcherOps.MλIsFail(value))
                {
                    c.c.Rollback();
                    c.c.Reset(p);
                    return null;
                }
                c.c.Sync();
                c.c.Commit();
                count = value;
                // Save before peeking: when the next token is not PERCENT, Restore rewinds past it
                // so WithTies starts on that same token.
                c.c.Save();
                if (c.c.MoveNext())
                {
                    percent = token2;
                    if (!(c.c.Value != null && c.c.Value.MλMatch(_PERCENT, this)))
                    {
                        this.MλFailed(c.c.Value);
                        c.c.Restore();
                        // percent was copied from token2 while it was still null, so token2 stays
                        // null when PERCENT is absent.
                        token2 = percent;
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        token2 = c.c.Value;
                    }
                }
                c.c.Save();
                stack = ret;
                c.c.Save();
                {
                    var p2 = this;
                    var o = c.c.CreateFragment();
                    ties = p2.WithTies(o);
                }
                // A failed WithTies is rolled back and restored, and ret is set from stack, which
                // holds ret's null value from before the attempt, so the clause is built without
                // WITH TIES.
                if (MatcherOps.MλIsFail(ties))
                {
                    c.c.Rollback();
                    c.c.Restore();
                    ret = stack;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    ret = ties;
                }
            }
            // Reached whether or not PERCENT and WITH TIES matched. Only the failed allocation,
            // missing TOP and missing count paths return null.
            c.c.SyncParent();
            return CreateTopClause(token, count, token2, ret);
        }
        /// <summary>
        /// Only the GroupHint form is tried; its result is returned unchanged, or null with the
        /// cursor reset to the start.
        /// </summary>
        protected virtual TSqlQueryHint QueryHint(in Fragment<Token> s)
        {
            {
                var c = default(CursorForFragment<Token>);
                var cp = 0;
                TSqlGroupHint hint = null;
                TSqlGroupHint ret = null;
                if (s.MλAlloc(ref c))
                {
                    cp = c.c.RootIndex;
                    c.c.Save();
                    {
                        var p = this;
                        var o = c.c.CreateFragment();
                        hint = p.GroupHint(in o);
                    }
                    if (MatcherOps.MλIsFail(hint))
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        ret = hint;
                    }
                }
                if (ret != null)
                {
                    c.c.SyncParent();
                    return ret;
                }
                c.c.Reset(cp);
            }
            return null;
        }
        /// <summary>
        /// Accepts HASH or ORDER followed by GROUP and passes both tokens to CreateGroupHint;
        /// anything else returns null with the cursor reset. HASH is checked right after the first
        /// MoveNext, and ORDER inside the loop once HASH has failed. Example: ORDER GROUP fails
        /// HASH, matches ORDER on the first pass, then GROUP, and breaks with token=ORDER,
        /// token2=GROUP.
        /// </summary>
        protected virtual TSqlGroupHint GroupHint(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var p = 0;
            Token token = null;
            Token token2 = null;
            var orderTried = false;
            var leading = false;
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
            }
            else
            {
                p = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(p);
                    return null;
                }
                // Save on the first token so that Restore can return to it after a failed GROUP
                // check, letting ORDER be tested on the same token.
                c.c.Save();
                if (!(c.c.Value != null && c.c.Value.MλMatch(_HASH, this)))
                    this.MλFailed(c.c.Value);
                else
                {
                    MλMatched(c.c.Value);
                    leading = true;
                }
            }
            // At most two passes: orderTried lets ORDER be tried once, and a failed second token
            // then falls through to the null return.
            while (true)
            {
                if (leading)
                {
                    leading = false;
                    // token is the prefix just matched (HASH or ORDER), read before MoveNext
                    // advances to look for GROUP.
                    token = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value != null && c.c.Value.MλMatch(_GROUP, this)))
                            this.MλFailed(c.c.Value);
                        else
                        {
                            MλMatched(c.c.Value);
                            token2 = c.c.Value;
                            break;
                        }
                    }
                    c.c.Restore();
                }
                if (!orderTried)
                {
                    orderTried = true;
                    if (c.c.Value != null && c.c.Value.MλMatch(_ORDER, this))
                    {
                        MλMatched(c.c.Value);
                        leading = true;
                        continue;
                    }
                    this.MλFailed(c.c.Value);
                }
                // Neither prefix was followed by GROUP; Rollback and Reset(p) return the cursor to
                // the start, so the caller sees these tokens unconsumed.
                c.c.Rollback();
                c.c.Reset(p);
                return null;
            }
            c.c.SyncParent();
            return CreateGroupHint(token, token2);
        }
        /// <summary>
        /// Accepts a CONCAT, LOOP, HASH or MERGE prefix followed by JOIN or UNION, passing the
        /// prefix as token and the second keyword as token2 to CreateUnionJoinHint; otherwise
        /// returns null after resetting. CONCAT is checked right after the first MoveNext, and the
        /// others in the loop in the order LOOP, HASH, MERGE. Example: MERGE UNION fails CONCAT,
        /// LOOP and HASH, matches MERGE, finds UNION instead of JOIN, and breaks with token=MERGE,
        /// token2=UNION.
        /// </summary>
        protected virtual TSqlUnionJoinHint UnionJoinHint(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var p = 0;
            Token token = null;
            Token token2 = null;
            var unionTried = false;
            var loopTried = false;
            var hashTried = false;
            var mergeTried = false;
            var leading = false;
            // second marks that a prefix matched but JOIN did not follow, so UNION is tried next
            // on the same token.
            var second = false;
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                second = true;
            }
            else
            {
                p = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(p);
                    return null;
                }
                c.c.Save();
                if (!(c.c.Value != null && c.c.Value.MλMatch(_CONCAT, this)))
                    this.MλFailed(c.c.Value);
                else
                {
                    MλMatched(c.c.Value);
                    leading = true;
                }
            }
            while (true)
            {
                if (leading)
                {
                    leading = false;
                    token = c.c.Value;
                    if (!c.c.MoveNext())
                        c.c.Restore();
                    else
                    {
                        c.c.Save();
                        // unionTried is cleared for each prefix, so UNION can be checked after
                        // every prefix whose next token is not JOIN.
                        unionTried = false;
                        if (!(c.c.Value != null && c.c.Value.MλMatch(_JOIN, this)))
                        {
                            this.MλFailed(c.c.Value);
                            second = true;
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            token2 = c.c.Value;
                            break;
                        }
                    }
                }
                if (second)
                {
                    second = false;
                    if (!unionTried)
                    {
                        unionTried = true;
                        if (c.c.Value != null && c.c.Value.MλMatch(_UNION, this))
                        {
                            MλMatched(c.c.Value);
                            token2 = c.c.Value;
                            break;
                        }
                        this.MλFailed(c.c.Value);
                    }
                    // Neither JOIN nor UNION followed, so Rollback and Restore bring the cursor
                    // back to the first token, which the LOOP, HASH and MERGE checks below read.
                    // Example: LOOP GROUP returns to LOOP, then HASH and MERGE fail on it and null
                    // is returned.
                    c.c.Rollback();
                    c.c.Restore();
                }
                // Each flag lets its keyword be tried once, so the loop cannot repeat forever and
                // ends with a break or the null return.
                if (!loopTried)
                {
                    loopTried = true;
                    if (c.c.Value != null && c.c.Value.MλMatch(_LOOP, this))
                    {
                        MλMatched(c.c.Value);
                        leading = true;
                        continue;
                    }
                    this.MλFailed(c.c.Value);
                }
                if (!hashTried)
                {
                    hashTried = true;
                    if (c.c.Value != null && c.c.Value.MλMatch(_HASH, this))
                    {
                        MλMatched(c.c.Value);
                        leading = true;
                        continue;
                    }
                    this.MλFailed(c.c.Value);
                }
                if (!mergeTried)
                {
                    mergeTried = true;
                    if (c.c.Value != null && c.c.Value.MλMatch(_MERGE, this))
                    {
                        MλMatched(c.c.Value);
                        leading = true;
                        continue;
                    }
                    this.MλFailed(c.c.Value);
                }
                // No prefix led to JOIN or UNION; the cursor is reset to the start before
                // returning null.
                c.c.Rollback();
                c.c.Reset(p);
                return null;
            }
            // Reached only through a break, after token2 has been set to the JOIN or UNION token.
            c.c.SyncParent();
            return CreateUnionJoinHint(token, token2);
        }
    }
}
