/*
 * Adds PostgreSQL grammar rules to the SQL parser for LIKE clause options, cursor declaration,
 * cursor direction references and OPEN statements, each overriding or adding to a SqlParser rule.
 * Every rule allocates a cursor over its token fragment. It then tests tokens with MλMatch,
 * reporting each test through MλMatched or MλFailed, or calls a sub-rule on a child fragment
 * created at the cursor, and on success calls SyncParent before returning. Backtracking pairs Save
 * with Commit or Rollback around each step, with Restore used to rewind for a retry, and optional
 * parts are handled by loops that try with the part and then once without it. Failure ends in
 * Reset to the root index, followed by null or a call to the base rule, and CursorDeclare
 * delegates to ForOrIsToken and CursorSetQueryOrName, which in turn calls CursorWithQuery.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;
using Token = Zenletia.Parsers.Coco.Token;

namespace Miberia.Pg.Sql.Parser;

public partial class PgParser : SqlParser
{
    /// <summary>
    /// Matches INCLUDING or EXCLUDING followed by one of seven kinds (COMMENTS, COMPRESSION,
    /// CONSTRAINTS, INDEXES, STATISTICS, STORAGE, ALL) and builds the option from the two tokens;
    /// anything else goes to base.LikeClauseOption after a reset. For INCLUDING INDEXES, INCLUDING
    /// matches on the first pass, three kind tests fail, INDEXES matches, and CreateLikeOption
    /// receives both tokens.
    /// </summary>
    protected override SqlTableLikeClauseOption LikeClauseOption(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        Token optionToken = null;
        Token kindToken = null;

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;

            if (cursor.c.MoveNext())
            {
                // Saved before the option keyword is consumed, so a failed INCLUDING branch can
                // Restore before EXCLUDING is tested.
                cursor.c.Save();
                // Limits the loop below to two passes: one for INCLUDING and one for EXCLUDING.
                bool excludingTried = false;

                bool matched = cursor.c.Value != null
                    && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._INCLUDING, this, default(RObjectType));

                if (matched)
                    MλMatched(cursor.c.Value);
                else
                    MλFailed(cursor.c.Value);

                // Each pass consumes the option keyword when it matched, then tries the kinds; a
                // pass that finds no kind falls through to the EXCLUDING test, and a second
                // failure ends the loop. EXCLUDING ALL fails INCLUDING, matches EXCLUDING on the
                // second pass and succeeds on the last kind tested.
                while (true)
                {
                    if (matched)
                    {
                        optionToken = cursor.c.Value;

                        if (cursor.c.MoveNext())
                        {
                            cursor.c.Save();

                            bool kindMatched = cursor.c.Value != null
                                && cursor.c.Value.MλMatch<RObjectType>(Tokens._COMMENTS, this, default(RObjectType));

                            // Kinds are tried in fixed order and the first match wins; each failed
                            // test is reported through MλFailed before the next one runs.
                            if (!kindMatched)
                            {
                                MλFailed(cursor.c.Value);
                                kindMatched = cursor.c.Value != null
                                    && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._COMPRESSION, this, default(RObjectType));
                            }

                            if (!kindMatched)
                            {
                                MλFailed(cursor.c.Value);
                                kindMatched = cursor.c.Value != null
                                    && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._CONSTRAINTS, this, default(RObjectType));
                            }

                            if (!kindMatched)
                            {
                                MλFailed(cursor.c.Value);
                                kindMatched = cursor.c.Value != null
                                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._INDEXES, this, default(RObjectType));
                            }

                            if (!kindMatched)
                            {
                                MλFailed(cursor.c.Value);
                                kindMatched = cursor.c.Value != null
                                    && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._STATISTICS, this, default(RObjectType));
                            }

                            if (!kindMatched)
                            {
                                MλFailed(cursor.c.Value);
                                kindMatched = cursor.c.Value != null
                                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._STORAGE, this, default(RObjectType));
                            }

                            if (!kindMatched)
                            {
                                MλFailed(cursor.c.Value);
                                kindMatched = cursor.c.Value != null
                                    && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ALL, this, default(RObjectType));
                            }

                            if (kindMatched)
                            {
                                MλMatched(cursor.c.Value);
                                kindToken = cursor.c.Value;
                                // SyncParent passes the consumed position up to the caller's
                                // fragment before the option node is built.
                                cursor.c.SyncParent();
                                return CreateLikeOption(optionToken, kindToken);
                            }

                            MλFailed(cursor.c.Value);
                            // Drops the save taken before the kind token so the Restore below can
                            // rewind for the EXCLUDING attempt.
                            cursor.c.Rollback();
                        }

                        cursor.c.Restore();
                    }

                    if (excludingTried)
                        break;

                    excludingTried = true;

                    matched = cursor.c.Value != null
                        && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._EXCLUDING, this, default(RObjectType));

                    if (matched)
                    {
                        MλMatched(cursor.c.Value);
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                        break;
                    }
                }

                // Reached only when neither keyword led to a kind; discards the save taken after
                // the first MoveNext.
                cursor.c.Rollback();
            }
        }

        // Rewinds to the root index captured at allocation so the base rule reads the fragment
        // from its start.
        cursor.c.Reset(rootIndex);
        return base.LikeClauseOption(in s);
    }

    /// <summary>
    /// Parses optional DECLARE, a name checked against InvalidVariablesNames, cursor properties, an
    /// optional parameter list, FOR or IS, a query or cursor name, then an optional updatability
    /// clause. Two nested retry loops give at most four attempts: with DECLARE with and without
    /// parameters, then the same two without DECLARE. When none succeeds it resets and returns
    /// null; there is no base fallback.
    /// </summary>
    protected override ISqlTopLevelStatement CursorDeclare(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        Fragment<Token> fragment;
        Token declare = null;
        SqlName name = null;
        SqlCursorProperties props = null;
        SqlParameterList fPars = null;
        SqlKeyword forOrIs = null;
        SqlCursorSetQueryOrName query = null;
        Token forToken = null;
        SqlUpdatabilityClause updatability = null;

        // When no cursor can be allocated the rule fails at once, with rootIndex still zero.
        if (!s.MλAlloc(ref cursor))
        {
            cursor.c.Reset(rootIndex);
            return null;
        }

        rootIndex = cursor.c.RootIndex;
        // The outer loop restores to this save before retrying without DECLARE.
        cursor.c.Save();

        bool withoutDeclareTried;
        bool prefixMatched;

        // With no first token there is nothing to test for DECLARE, so the loop starts directly in
        // its final, DECLARE-less pass.
        if (!cursor.c.MoveNext())
        {
            withoutDeclareTried = true;
            prefixMatched = true;
        }
        else
        {
            withoutDeclareTried = false;
            prefixMatched = cursor.c.Value != null
                && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._DECLARE, this, default(RObjectType));

            if (prefixMatched)
            {
                MλMatched(cursor.c.Value);
                declare = cursor.c.Value;
            }
            else
            {
                MλFailed(cursor.c.Value);
            }
        }

        // Outer loop: one pass using the DECLARE outcome, then one with declare cleared and
        // prefixMatched forced true, so a statement without the keyword can still parse from the
        // restored start.
        while (true)
        {
            if (prefixMatched)
            {
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Each sub-rule follows the same pattern: Save, parse a child fragment, then
                // Rollback on failure, or Sync and Commit on success so the cursor moves past what
                // the child consumed.
                name = Name(in fragment, InvalidVariablesNames);

                if (FailOps.MλIsFail<SqlName>(name))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();

                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    props = CursorProperties(in fragment);

                    if (FailOps.MλIsFail<SqlCursorProperties>(props))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();

                        // Outer save for the parameter alternative; the inner retry restores to it
                        // so FOR or IS is read where the parameter list would have begun.
                        cursor.c.Save();
                        fPars = null;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        SqlParameterList parameters = ParameterList(in fragment);

                        bool withoutParametersTried = false;
                        bool parametersMatched;

                        // A failed parameter list sets parametersMatched false, which skips the
                        // first inner pass and goes straight to the retry without parameters.
                        if (FailOps.MλIsFail<SqlParameterList>(parameters))
                        {
                            cursor.c.Rollback();
                            parametersMatched = false;
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            fPars = parameters;
                            parametersMatched = true;
                        }

                        // Inner loop: at most two passes, first with the parsed parameter list,
                        // then with fPars cleared from the restored position. If the list parsed
                        // but a later part failed, the second pass reads those same tokens as the
                        // FOR or IS part instead.
                        while (true)
                        {
                            if (parametersMatched)
                            {
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                forOrIs = ForOrIsToken(in fragment);

                                if (FailOps.MλIsFail<SqlKeyword>(forOrIs))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();

                                    cursor.c.Save();
                                    fragment = cursor.c.CreateFragment();
                                    query = CursorSetQueryOrName(in fragment);

                                    if (FailOps.MλIsFail<SqlCursorSetQueryOrName>(query))
                                    {
                                        cursor.c.Rollback();
                                    }
                                    else
                                    {
                                        cursor.c.Sync();
                                        cursor.c.Commit();

                                        // The statement is built only when GetRelativeItem yields
                                        // a token at offset 0 that does not match FOR; when it
                                        // matches FOR, or no token is obtained, control falls
                                        // through to the retry at the bottom of the inner loop.
                                        if (RuntimeOps.GetRelativeItem<Token>(ref cursor.c, 0, ref forToken))
                                        {
                                            if (forToken != null
                                                && forToken.MλMatch<RObjectType>(AnsiTokens._FOR, this, default(RObjectType)))
                                            {
                                                MλMatched(forToken);
                                            }
                                            else
                                            {
                                                MλFailed(forToken);

                                                // Two saves: the inner one is committed or rolled
                                                // back by the clause parse, and on failure Restore
                                                // returns to the outer one so a missing clause
                                                // leaves the cursor where the query ended.
                                                cursor.c.Save();
                                                cursor.c.Save();
                                                fragment = cursor.c.CreateFragment();
                                                SqlUpdatabilityClause clause = UpdatabilityClause(in fragment);

                                                if (FailOps.MλIsFail<SqlUpdatabilityClause>(clause))
                                                {
                                                    cursor.c.Rollback();
                                                    cursor.c.Restore();
                                                }
                                                else
                                                {
                                                    cursor.c.Sync();
                                                    cursor.c.Commit();
                                                    updatability = clause;
                                                }

                                                // The clause is optional, so the statement is
                                                // returned either way, with updatability left null
                                                // when the clause did not parse.
                                                cursor.c.SyncParent();
                                                return CreateCursorDeclare(
                                                    declare,
                                                    name,
                                                    props,
                                                    fPars,
                                                    forOrIs,
                                                    query,
                                                    updatability
                                                );
                                            }
                                        }
                                    }
                                }
                            }

                            // A second failed pass ends the inner loop; the Rollback after it
                            // drops the save taken before the parameter list.
                            if (withoutParametersTried)
                                break;

                            withoutParametersTried = true;
                            cursor.c.Restore();
                            fPars = null;
                            parametersMatched = true;
                        }

                        cursor.c.Rollback();
                    }
                }
            }

            // Once the DECLARE-less pass fails too, the method resets and returns null.
            if (withoutDeclareTried)
                break;

            cursor.c.Restore();
            withoutDeclareTried = true;
            declare = null;
            prefixMatched = true;
        }

        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Returns the first token as a For or Is keyword atom. Each alternative allocates a fresh
    /// cursor from s, so IS is tested against the same first token that failed FOR; null is
    /// returned after a reset when neither matches.
    /// </summary>
    protected virtual SqlKeyword ForOrIsToken(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);

        int rootIndex = 0;

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;

            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value != null
                    && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._FOR, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    Token forToken = cursor.c.Value;
                    cursor.c.SyncParent();
                    return ToAtom(forToken, Miberia.AnsiSql.AST.Keyword.For);
                }

                MλFailed(cursor.c.Value);
            }
        }

        cursor.c.Reset(rootIndex);

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;

            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value != null
                    && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._IS, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    Token isToken = cursor.c.Value;
                    cursor.c.SyncParent();
                    return ToAtom(isToken, Miberia.AnsiSql.AST.Keyword.Is);
                }

                MλFailed(cursor.c.Value);
            }
        }

        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Tries three alternatives in order, each from a fresh cursor over s: a query expression body,
    /// then CursorWithQuery, then a plain name validated with NamesValidation. The first that
    /// parses is wrapped by CreateCursorSetQueryOrName, so a name is accepted only when neither
    /// query form parses.
    /// </summary>
    protected override SqlCursorSetQueryOrName CursorSetQueryOrName(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);

        int rootIndex = 0;

        Fragment<Token> fragment;

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;

            cursor.c.Save();

            fragment = cursor.c.CreateFragment();
            ISqlSetQuery query = QueryExpressionBody(in fragment);

            if (FailOps.MλIsFail<ISqlSetQuery>(query))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();

                cursor.c.SyncParent();
                return CreateCursorSetQueryOrName((ISqlQuery)query);
            }
        }

        cursor.c.Reset(rootIndex);

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;

            cursor.c.Save();

            fragment = cursor.c.CreateFragment();
            ISqlQuery withQuery = CursorWithQuery(in fragment);

            if (FailOps.MλIsFail<ISqlQuery>(withQuery))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();

                cursor.c.SyncParent();
                return CreateCursorSetQueryOrName(withQuery);
            }
        }

        cursor.c.Reset(rootIndex);

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;

            cursor.c.Save();

            fragment = cursor.c.CreateFragment();
            SqlName name = Name(in fragment, NamesValidation);

            if (FailOps.MλIsFail<SqlName>(name))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();

                cursor.c.SyncParent();
                return CreateCursorSetQueryOrName(name);
            }
        }

        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Wraps WithClause as its own alternative for CursorSetQueryOrName: success syncs the parent
    /// and returns the child's result unchanged, and failure resets and returns null.
    /// </summary>
    protected virtual ISqlQuery CursorWithQuery(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);

        int rootIndex = 0;

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;

            cursor.c.Save();

            Fragment<Token> fragment = cursor.c.CreateFragment();
            ISqlSetQuery query = WithClause(in fragment);

            if (FailOps.MλIsFail<ISqlSetQuery>(query))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();

                cursor.c.SyncParent();
                return query;
            }
        }

        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Adds BACKWARD and FORWARD as a one-token reference built by CreatePgReference; when the
    /// first token is neither, the cursor is reset and base.Reference parses the fragment instead.
    /// </summary>
    protected override SqlReference Reference(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);

        int rootIndex = 0;

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;

            if (cursor.c.MoveNext())
            {
                cursor.c.Save();

                bool matched = cursor.c.Value != null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._BACKWARD, this, default(RObjectType));

                // FORWARD is tested only after BACKWARD fails, against the same token.
                if (!matched)
                {
                    MλFailed(cursor.c.Value);
                    matched = cursor.c.Value != null
                        && cursor.c.Value.MλMatch<RObjectType>(Tokens._FORWARD, this, default(RObjectType));
                }

                if (matched)
                {
                    MλMatched(cursor.c.Value);
                    Token direction = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreatePgReference(direction);
                }

                MλFailed(cursor.c.Value);
                cursor.c.Rollback();
            }
        }

        cursor.c.Reset(rootIndex);
        return base.Reference(in s);
    }

    /// <summary>
    /// Parses OPEN in two forms. The first needs OPEN, a name, optional scrollability and a
    /// ForQueryOrExecute part; only when every attempt at it fails does the method reset and try
    /// the second, OPEN and a name with optional bound values, which succeeds as soon as the name
    /// parses. The order matters: tried first, the second form would return after the name and
    /// never read a FOR part.
    /// </summary>
    protected override ISqlTopLevelStatement OpenStatement(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);

        int rootIndex = 0;

        Fragment<Token> fragment;

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;

            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value == null
                    || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._OPEN, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    Token open = cursor.c.Value;

                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    SqlName name = Name(in fragment);

                    if (FailOps.MλIsFail<SqlName>(name))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();

                        cursor.c.Save();
                        SqlCursorScrollability orScroll = null;

                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        SqlCursorScrollability scrollability = CursorScrollability(in fragment);

                        // Limits ForQueryOrExecute to two attempts when scrollability parsed and
                        // to one when it did not.
                        bool withoutScrollTried = false;

                        if (FailOps.MλIsFail<SqlCursorScrollability>(scrollability))
                        {
                            // With no scrollability the retry is marked done at once and Restore
                            // rewinds to the save before the optional part, so the single loop
                            // pass reads the FOR part right after the name.
                            cursor.c.Rollback();
                            withoutScrollTried = true;
                            cursor.c.Restore();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            orScroll = scrollability;
                        }

                        // Each pass parses ForQueryOrExecute; after a failure a second pass
                        // follows only if scrollability had been consumed, with orScroll cleared
                        // and the cursor restored so those tokens are reread as the FOR part.
                        while (true)
                        {
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            PgForQueryOrExecute forPart = ForQueryOrExecute(in fragment);

                            if (!FailOps.MλIsFail<PgForQueryOrExecute>(forPart))
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();

                                cursor.c.SyncParent();
                                return CreateCursorOpen(open, name, orScroll, forPart);
                            }

                            cursor.c.Rollback();

                            if (withoutScrollTried)
                                break;

                            withoutScrollTried = true;
                            cursor.c.Restore();
                            orScroll = null;
                        }

                        // Drops the save taken before the optional scrollability once every pass
                        // has failed.
                        cursor.c.Rollback();
                    }
                }
            }
        }

        // Resetting to the root index lets the second form reread OPEN from the fragment start.
        cursor.c.Reset(rootIndex);

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;

            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value == null
                    || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._OPEN, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    Token openBound = cursor.c.Value;

                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    SqlName nameExt = Name(in fragment);

                    if (FailOps.MλIsFail<SqlName>(nameExt))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();

                        cursor.c.Save();
                        // Bound values are optional: on failure the cursor is restored to just
                        // after the name and the statement is built with a null value.
                        PgCursorOpenBoundValue cursorOpenBoundValueExt = null;

                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        PgCursorOpenBoundValue cursorOpenBoundValue = CursorOpenBoundValue(in fragment);

                        if (FailOps.MλIsFail<PgCursorOpenBoundValue>(cursorOpenBoundValue))
                        {
                            cursor.c.Rollback();
                            cursor.c.Restore();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursorOpenBoundValueExt = cursorOpenBoundValue;
                        }

                        cursor.c.SyncParent();
                        return CreateCursorOpenBound(openBound, nameExt, cursorOpenBoundValueExt);
                    }
                }
            }
        }

        // Reached when OPEN or the name fails in both forms.
        cursor.c.Reset(rootIndex);
        return null;
    }
}
