/*
 * Parses the query store options of T-SQL into syntax nodes, with one grammar rule per method on
 * the partial TSqlParser. Each rule takes a token fragment and uses MλAlloc to get a cursor over
 * it. It matches tokens or sub-rules in a fixed order and, on success, builds a node through a
 * Create or To factory. On failure it resets the cursor to the root index it recorded and returns
 * null. QueryStoreOptionListElement tries four alternatives in turn: a keyword with a number, then
 * QueryStoreKeywordEqual (which calls QueryStoreKeyword), then CleanupPolicy, then
 * QueryCapturePolicy. Each sub-rule call follows the same steps: Save, CreateFragment, call the
 * sub-rule, then Rollback on failure or Sync, Commit and later SyncParent on success.
 */
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using AnyTypeFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
namespace Miberia.Transact.Parser{
public partial class TSqlParser : SqlParser
{
    #region GrammarRules za

    /// <summary>
    /// Parses one query store option: a keyword with a number, a keyword with a value,
    /// a cleanup policy or a query capture policy.
    /// </summary>
    protected virtual ITSqlQueryStoreOptionList QueryStoreOptionListElement(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>);
        // Holds the cursor's root index for the current alternative, so Reset(p) can return to the
        // token where that alternative began.
        int p = 0;
        Fragment<Token> h;
        //alternative 0
        if (s.MλAlloc(ref c))
        {
            p = c.c.RootIndex;
            c.c.Save();
            h = c.c.CreateFragment();
            // Alternatives are tried in order and the first success returns at once, so reordering
            // them changes which node type an input produces whenever more than one alternative
            // accepts it. This one takes a keyword from QueryOptionKeywordNumber followed by a
            // number.
            TSqlKeywordEqualNumber u = this.KeywordEqualNumber(in h, QueryOptionKeywordNumber);
            if (AnyTypeFail.MλIsFail<TSqlKeywordEqualNumber>(u))
            {
                // Undoes what the failed sub-rule consumed before the cursor is reset for the next
                // alternative.
                c.c.Rollback();
            }
            else
            {
                // Moves the cursor past what the sub-rule consumed and commits it; SyncParent then
                // hands that position to the caller's fragment.
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return u;
            }
        }
        // Every alternative starts again from the same token, so a partial match by one
        // alternative cannot shift the start of the next.
        c.c.Reset(p);
        //alternative 1
        if (s.MλAlloc(ref c))
        {
            p = c.c.RootIndex;
            c.c.Save();
            h = c.c.CreateFragment();
            TSqlQueryStoreKeywordEqual r = this.QueryStoreKeywordEqual(in h);
            if (AnyTypeFail.MλIsFail<TSqlQueryStoreKeywordEqual>(r))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return r;
            }
        }
        c.c.Reset(p);
        //alternative 2
        if (s.MλAlloc(ref c))
        {
            p = c.c.RootIndex;
            c.c.Save();
            h = c.c.CreateFragment();
            TSqlCleanupPolicy w = this.CleanupPolicy(in h);
            if (AnyTypeFail.MλIsFail<TSqlCleanupPolicy>(w))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return w;
            }
        }
        c.c.Reset(p);
        //alternative 3
        if (s.MλAlloc(ref c))
        {
            p = c.c.RootIndex;
            c.c.Save();
            h = c.c.CreateFragment();
            TSqlQueryCapturePolicy m = this.QueryCapturePolicy(in h);
            if (AnyTypeFail.MλIsFail<TSqlQueryCapturePolicy>(m))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return m;
            }
        }
        c.c.Reset(p);
        // Null means no alternative matched; callers check the result with MλIsFail.
        return null;
    }

    /// <summary>
    /// Parses a query store value: READ_WRITE, READ_ONLY, AUTO, OFF, ALL, CUSTOM, NONE or ON.
    /// </summary>
    protected virtual TSqlQueryStoreKeyword QueryStoreKeyword(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>);
        int e = 0;
        Token r = null;
        bool matched = false;
        if (s.MλAlloc(ref c))
        {
            e = c.c.RootIndex;
            // An empty fragment has no token to compare, so the rule fails at once without
            // reporting a miss.
            if (!c.c.MoveNext())
            {
                c.c.Reset(e);
                return null;
            }
            c.c.Save();
            // All eight candidates are tested against this one token, and each miss is reported
            // through MλFailed. For the input OFF, READ_WRITE, READ_ONLY and AUTO each fail and
            // are reported, and the fourth test matches.
            matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._READ_WRITE, this, default(RObjectType));
            if (!matched)
            {
                this.MλFailed(c.c.Value);
            }
        }
        else
        {
            c.c.Restore();
        }
        // Once matched is true, every later block is skipped, so the first keyword in this order
        // that fits the token decides the match.
        if (!matched)
        {
            matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._READ_ONLY, this, default(RObjectType));
            if (!matched)
            {
                this.MλFailed(c.c.Value);
            }
        }
        if (!matched)
        {
            matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._AUTO, this, default(RObjectType));
            if (!matched)
            {
                this.MλFailed(c.c.Value);
            }
        }
        if (!matched)
        {
            // OFF, ALL, NONE and ON are compared with the ANSI SQL token set, while the other
            // keywords use the Transact token set.
            matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._OFF, this, default(RObjectType));
            if (!matched)
            {
                this.MλFailed(c.c.Value);
            }
        }
        if (!matched)
        {
            matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType));
            if (!matched)
            {
                this.MλFailed(c.c.Value);
            }
        }
        if (!matched)
        {
            matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._CUSTOM, this, default(RObjectType));
            if (!matched)
            {
                this.MλFailed(c.c.Value);
            }
        }
        if (!matched)
        {
            matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NONE, this, default(RObjectType));
            if (!matched)
            {
                this.MλFailed(c.c.Value);
            }
        }
        if (!matched)
        {
            matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ON, this, default(RObjectType));
            if (!matched)
            {
                this.MλFailed(c.c.Value);
            }
        }
        // No keyword fit, so the consumed token is rolled back and the cursor returns to the root
        // index.
        if (!matched)
        {
            c.c.Rollback();
            c.c.Reset(e);
            return null;
        }
        this.MλMatched(c.c.Value);
        r = c.c.Value;
        c.c.SyncParent();
        // Only the single matched token is passed on; ToQueryStoreKeyword turns it into the node.
        return (ToQueryStoreKeyword(r));
    }

    /// <summary>
    /// Parses a query store option name from the known list, followed by '=' and a query store value.
    /// </summary>
    protected virtual TSqlQueryStoreKeywordEqual QueryStoreKeywordEqual(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>);
        int p = 0;
        Fragment<Token> l;
        SqlName n = null;
        SqlName v = null;
        Token r = null;
        TSqlQueryStoreKeyword t = null;
        TSqlQueryStoreKeyword u = null;
        if (s.MλAlloc(ref c))
        {
            p = c.c.RootIndex;
            c.c.Save();
            l = c.c.CreateFragment();
            // The option name is parsed as a general name first, and its allowed values are
            // checked afterwards.
            n = this.Name(ref l);
            if (AnyTypeFail.MλIsFail<SqlName>(n))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                v = n;
                // The name must be in ListQueryStoreKeyword before the next token is even read,
                // because && short-circuits the call to MoveNext. A name that parses but is not in
                // the list ends in null.
                if (this.ValidateNameWithList(v, ListQueryStoreKeyword) && c.c.MoveNext())
                {
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        r = c.c.Value;
                        c.c.Save();
                        l = c.c.CreateFragment();
                        // The value after '=' is parsed in its own fragment, so a failed value can
                        // be rolled back without losing the name and '=' already committed.
                        t = this.QueryStoreKeyword(in l);
                        if (AnyTypeFail.MλIsFail<TSqlQueryStoreKeyword>(t))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            u = t;
                            c.c.SyncParent();
                            // The factory gets the name, the '=' token and the value node, so the
                            // node keeps both the source tokens and the parsed value.
                            return (CreateQueryStoreKeywordEqual(v, r, u));
                        }
                    }
                }
            }
        }
        // Every failure path ends here. For example, a listed name followed by a token other than
        // '=' resets to the name's start and returns null.
        c.c.Reset(p);
        return null;
    }

    /// <summary>
    /// Parses CLEANUP_POLICY = ( STALE_QUERY_THRESHOLD_DAYS = literal ).
    /// </summary>
    protected virtual TSqlCleanupPolicy CleanupPolicy(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>);
        int p = 0;
        // Each token variable keeps one matched piece of CLEANUP_POLICY = (
        // STALE_QUERY_THRESHOLD_DAYS = literal ) in source order, and all of them go to
        // CreateCleanupPolicy.
        Token l = null;
        Token n = null;
        Token r = null;
        Token t = null;
        Token v = null;
        SqlExpr j = null;
        SqlLiteralExpr q = null;
        Token m = null;
        if (s.MλAlloc(ref c))
        {
            p = c.c.RootIndex;
            // Each step first needs MoveNext to supply a token, and then needs that token to
            // match. A missing token or a mismatch stops the nesting and falls through to the
            // single reset at the end.
            if (c.c.MoveNext())
            {
                if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._CLEANUP_POLICY, this, default(RObjectType))))
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    l = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType))))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            n = c.c.Value;
                            if (c.c.MoveNext())
                            {
                                if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))))
                                {
                                    this.MλFailed(c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    r = c.c.Value;
                                    if (c.c.MoveNext())
                                    {
                                        if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._STALE_QUERY_THRESHOLD_DAYS, this, default(RObjectType))))
                                        {
                                            this.MλFailed(c.c.Value);
                                        }
                                        else
                                        {
                                            this.MλMatched(c.c.Value);
                                            t = c.c.Value;
                                            if (c.c.MoveNext())
                                            {
                                                if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType))))
                                                {
                                                    this.MλFailed(c.c.Value);
                                                }
                                                else
                                                {
                                                    this.MλMatched(c.c.Value);
                                                    v = c.c.Value;
                                                    c.c.Save();
                                                    Fragment<Token> h = c.c.CreateFragment();
                                                    // The threshold is parsed as a full literal
                                                    // expression, not as a single token, so it gets its
                                                    // own fragment and the Save/Rollback steps.
                                                    j = this.LiteralExpression(ref h);
                                                    if (AnyTypeFail.MλIsFail<SqlExpr>(j))
                                                    {
                                                        c.c.Rollback();
                                                    }
                                                    else
                                                    {
                                                        c.c.Sync();
                                                        c.c.Commit();
                                                        // LiteralExpression returns the wider SqlExpr type.
                                                        // Only a result that is really a SqlLiteralExpr lets
                                                        // parsing go on, and any other result falls through
                                                        // to the reset.
                                                        SqlLiteralExpr u = j as SqlLiteralExpr;
                                                        if (u is not null)
                                                        {
                                                            q = u;
                                                            if (c.c.MoveNext())
                                                            {
                                                                if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))))
                                                                {
                                                                    this.MλFailed(c.c.Value);
                                                                }
                                                                else
                                                                {
                                                                    this.MλMatched(c.c.Value);
                                                                    m = c.c.Value;
                                                                    c.c.SyncParent();
                                                                    // All seven pieces are needed to build the node: the
                                                                    // keyword, '=', '(', the threshold keyword, '=', the
                                                                    // literal and ')'.
                                                                    return (CreateCleanupPolicy(l, n, r, t, v, q, m));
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
                }
            }
        }
        // The one failure exit for every mismatch above puts the cursor back at the start of
        // CLEANUP_POLICY.
        c.c.Reset(p);
        return null;
    }

    /// <summary>
    /// Parses QUERY_CAPTURE_POLICY = ( option [, option ...] ).
    /// </summary>
    protected virtual TSqlQueryCapturePolicy QueryCapturePolicy(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>);
        int p = 0;
        Token t0 = null;
        Token n0 = null;
        Token p0 = null;
        // q0 collects the parsed capture options in order, and r0 collects the comma tokens
        // between them. Both are filled by reference inside Seq.
        IList<TSqlQueryCapturePolicyOptionList> q0 = null;
        IList<Token> r0 = null;
        Token q = null;
        if (s.MλAlloc(ref c))
        {
            p = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._QUERY_CAPTURE_POLICY, this, default(RObjectType))))
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    t0 = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType))))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            n0 = c.c.Value;
                            if (c.c.MoveNext())
                            {
                                if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))))
                                {
                                    this.MλFailed(c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    p0 = c.c.Value;
                                    c.c.Save();
                                    Fragment<Token> s0 = c.c.CreateFragment();
                                    // Seq parses QueryCapturePolicyOptionList items separated by
                                    // commas, with a minimum of 1 and a maximum of int.MaxValue.
                                    // Empty parentheses therefore fail here, while "(a, b)" gives
                                    // two items in q0 and one comma in r0.
                                    if (NullableFail.MλIsFail<bool>(base.Seq<TSqlQueryCapturePolicyOptionList, TSqlParser>(this, ref s0, new BaseParser.SequenceElementParser<TSqlQueryCapturePolicyOptionList, TSqlParser>((TSqlParser parser, Fragment<Token> s2) => parser.QueryCapturePolicyOptionList(in s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref q0, ref r0, false, 1, int.MaxValue)))
                                    {
                                        // A failed option list returns straight away, with its own
                                        // rollback and reset, instead of falling through to the
                                        // shared exit below.
                                        c.c.Rollback();
                                        c.c.Reset(p);
                                        return null;
                                    }
                                    c.c.Sync();
                                    c.c.Commit();
                                    // The closing parenthesis must come directly after the last
                                    // option. Any other token fails the rule, even though the
                                    // options were already committed.
                                    if (c.c.MoveNext())
                                    {
                                        if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))))
                                        {
                                            this.MλFailed(c.c.Value);
                                        }
                                        else
                                        {
                                            this.MλMatched(c.c.Value);
                                            q = c.c.Value;
                                            c.c.SyncParent();
                                            // The factory gets the keyword, '=', '(', the option
                                            // list with its commas, and ')'.
                                            return (CreateQueryCapturePolicy(t0, n0, p0, q0, r0, q));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        c.c.Reset(p);
        return null;
    }

    /// <summary>
    /// Parses = OFF, optionally followed by FORCED.
    /// </summary>
    protected virtual TSqlQueryStoreOff QueryStoreOff(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>);
        int p = 0;
        Token t0 = null;
        Token n0 = null;
        Token r0 = null;
        if (s.MλAlloc(ref c))
        {
            p = c.c.RootIndex;
            // This rule starts at '=' instead of at a keyword, so the caller must already have
            // consumed the option name in front of it.
            if (!c.c.MoveNext())
            {
                c.c.Reset(p);
                return null;
            }
            if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType))))
            {
                this.MλFailed(c.c.Value);
                c.c.Reset(p);
                return null;
            }
            this.MλMatched(c.c.Value);
            t0 = c.c.Value;
            if (!c.c.MoveNext())
            {
                c.c.Reset(p);
                return null;
            }
            // After '=', only OFF is accepted, and any other value fails the whole rule.
            if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._OFF, this, default(RObjectType))))
            {
                this.MλFailed(c.c.Value);
                c.c.Reset(p);
                return null;
            }
            this.MλMatched(c.c.Value);
            n0 = c.c.Value;
            // The position after OFF is saved so that a token after it that is not FORCED can be
            // given back by Restore.
            c.c.Save();
            // At the end of input, OFF alone is a complete match, and r0 stays null to show that
            // FORCED is missing.
            if (!c.c.MoveNext())
            {
                c.c.SyncParent();
                return (CreateQueryStoreOff(t0, n0, r0));
            }
            // FORCED is consumed and kept in r0, so the node can tell OFF from OFF FORCED.
            if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._FORCED, this, default(RObjectType)))
            {
                this.MλMatched(c.c.Value);
                r0 = c.c.Value;
                c.c.SyncParent();
                return (CreateQueryStoreOff(t0, n0, r0));
            }
            // The token after OFF is not FORCED. The miss is reported, and control falls to
            // Restore, which returns that token to the caller unconsumed.
            this.MλFailed(c.c.Value);
        }
        //FORCED is optional
        c.c.Restore();
        // Reached when FORCED is absent, this returns a node with only '=' and OFF set and r0
        // null.
        c.c.SyncParent();
        return (CreateQueryStoreOff(t0, n0, r0));
    }
    #endregion
}
}
