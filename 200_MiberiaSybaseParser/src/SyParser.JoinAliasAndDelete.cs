/*
 * Sybase-specific overrides and additions to the T-SQL parser rules: OVER as a postfix argument,
 * KEY JOIN, identifier and label recognition, a WITH table-option list, and DELETE with an
 * optional FROM before its target. Every method follows the same cursor protocol. It allocates a
 * cursor over the fragment, records RootIndex as start, and tries its Sybase alternatives in a
 * fixed order. On success it calls SyncParent before returning; otherwise it calls Reset(start)
 * and falls back to the base rule or returns null. Sub-rules run on child fragments made with
 * CreateFragment, bracketed by Save and either Sync/Commit or Rollback.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Sybase.Sql.Ast;
using Miberia.Transact.Parser;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using TransactTokens = Miberia.Transact.Parser.Tokens;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.Sybase.Parser
{
    public partial class SyParser : TSqlParser
    {
        /// <summary>
        /// Tries an OVER expression first on a child fragment. Only when OverExpression reports
        /// failure does the cursor go back to start and the T-SQL base rule run. An argument
        /// written as an OVER expression is therefore returned as the SqlOverExpression itself.
        /// </summary>
        protected override ISqlPostArgument PostArgument(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                // Save marks the point that Rollback returns to if the sub-parse fails. On
                // success, Sync, Commit and SyncParent run in that order, the same sequence every
                // sub-parse in this file uses before returning a result.
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                SqlOverExpression over = OverExpression(in fragment);
                if (FailOps.MλIsFail(over))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return over;
                }
            }
            // Reached on every failure, including when MλAlloc returns false. Rewinding to start
            // means the base rule begins on the same token this method first looked at.
            cursor.c.Reset(start);
            return base.PostArgument(in s);
        }

        /// <summary>
        /// Recognises a single KEY token as a join type and builds it with CreateKeyJoin. Only KEY
        /// is read here; any token after it stays unread by this method. Any other first token
        /// falls back to the base join types.
        /// </summary>
        protected override SqlJoinType JoinType(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token key = cursor.c.Value;
                    if (key is not null && key.MλMatch<RObjectType>(AnsiTokens._KEY, this, default(RObjectType)))
                    {
                        MλMatched(key);
                        cursor.c.SyncParent();
                        return CreateKeyJoin(key);
                    }
                    MλFailed(key);
                }
            }
            cursor.c.Reset(start);
            return base.JoinType(in s);
        }

        /// <summary>
        /// Consumes KEY followed by JOIN and returns null after SyncParent, instead of rewinding,
        /// so these two words never reach the base correlation-name rule. Every other input rewinds
        /// to start and is left to the base rule.
        /// </summary>
        protected override SqlAsCorrelationName AsCorrelationName(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token key = cursor.c.Value;
                    if (key is not null && key.MλMatch<RObjectType>(AnsiTokens._KEY, this, default(RObjectType)))
                    {
                        MλMatched(key);
                        if (cursor.c.MoveNext())
                        {
                            Token join = cursor.c.Value;
                            if (join is not null && join.MλMatch<RObjectType>(AnsiTokens._JOIN, this, default(RObjectType)))
                            {
                                // "KEY JOIN" is never a correlation name
                                MλMatched(join);
                                cursor.c.SyncParent();
                                return null;
                            }
                            MλFailed(join);
                        }
                    }
                    else
                    {
                        MλFailed(key);
                    }
                }
            }
            // Also reached when KEY is followed by something other than JOIN, or by nothing. The
            // KEY token is then un-read, so the base rule sees it.
            cursor.c.Reset(start);
            return base.AsCorrelationName(in s);
        }

        /// <summary>
        /// Tries six alternatives, each after Reset(start) so all begin on the same first token:
        /// identifier before '::', label, GO, bracketed name, plain/dollar/backtick identifier,
        /// empty brackets. The order matters. The '::' test must precede the label test, or 'x::'
        /// would be caught as a label. The label test must precede the plain test, or 'x:' would
        /// come back as an identifier. forbidden lists token kinds that may not be returned as
        /// names; null allows all kinds. The result is null both for a label and when nothing
        /// matched.
        /// </summary>
        protected override Token TokenIdent(in Fragment<Token> s, HashSet<int> forbidden)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            Token firstColon = null;
            Token secondColon = null;

            // identifier followed by "::"
            bool allocated = s.MλAlloc(ref cursor);
            if (allocated)
                start = cursor.c.RootIndex;
            if (!allocated || cursor.c.MoveNext())
            {
                bool matched = false;
                bool restore = !allocated;
                bool backtickTried = false;
                if (allocated)
                {
                    // Save records the position of the first token so that Restore can return to
                    // it for the backtick attempt on that same token.
                    cursor.c.Save();
                    Token ident = cursor.c.Value;
                    matched = ident is not null && ident.MλMatch<RObjectType>(AnsiTokens._IDENT, this, default(RObjectType));
                    if (matched)
                        MλMatched(ident);
                    else
                        MλFailed(ident);
                }
                // At most two passes: one with the IDENT result, then one with BTICKIDENT on the
                // same token. backtickTried stops a third.
                while (true)
                {
                    if (matched)
                    {
                        // The colons are read at relative offsets 1 and 2 from the identifier. If
                        // there is no token at offset 1, or it is not a colon, the loop ends at
                        // once without trying the backtick form.
                        if (!RuntimeOps.GetRelativeItem<Token>(ref cursor.c, 1, ref firstColon))
                            break;
                        if (firstColon is null || !firstColon.MλMatch<RObjectType>(AnsiTokens._COLON, this, default(RObjectType)))
                        {
                            MλFailed(firstColon);
                            break;
                        }
                        MλMatched(firstColon);
                        if (RuntimeOps.GetRelativeItem<Token>(ref cursor.c, 2, ref secondColon))
                        {
                            if (secondColon is null || !secondColon.MλMatch<RObjectType>(AnsiTokens._COLON, this, default(RObjectType)))
                            {
                                MλFailed(secondColon);
                            }
                            else
                            {
                                MλMatched(secondColon);
                                // The token returned is the one at the cursor, checked against
                                // forbidden. A forbidden kind is not returned here; the cursor is
                                // restored and the backtick form is tried instead.
                                if (forbidden == null || !forbidden.Contains(cursor.c.Value.kind))
                                {
                                    Token name = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return name;
                                }
                            }
                        }
                        // Reached when offset 2 holds no token or no colon, or when the name's
                        // kind is forbidden.
                        restore = true;
                    }
                    if (restore)
                    {
                        cursor.c.Restore();
                        restore = false;
                    }
                    if (backtickTried)
                        break;
                    backtickTried = true;
                    Token backtick = cursor.c.Value;
                    matched = backtick is not null && backtick.MλMatch<RObjectType>(AnsiTokens._BTICKIDENT, this, default(RObjectType));
                    if (!matched)
                    {
                        MλFailed(backtick);
                        break;
                    }
                    MλMatched(backtick);
                }
                // Rollback drops the Save taken before the identifier. The Reset that follows
                // rewinds so the label alternative starts on the same first token.
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);

            // identifier followed by ":" is a label, not an identifier
            allocated = s.MλAlloc(ref cursor);
            if (allocated)
                start = cursor.c.RootIndex;
            if (!allocated || cursor.c.MoveNext())
            {
                bool matched = false;
                bool restore = !allocated;
                bool backtickTried = false;
                if (allocated)
                {
                    cursor.c.Save();
                    Token ident = cursor.c.Value;
                    matched = ident is not null && ident.MλMatch<RObjectType>(AnsiTokens._IDENT, this, default(RObjectType));
                    if (matched)
                        MλMatched(ident);
                    else
                        MλFailed(ident);
                }
                while (true)
                {
                    if (matched)
                    {
                        // Unlike the '::' case, the colon is read with MoveNext. On a match, both
                        // the identifier and the colon are consumed, and SyncParent moves the
                        // caller past 'name:' even though null is returned.
                        if (cursor.c.MoveNext())
                        {
                            Token colon = cursor.c.Value;
                            if (colon is not null && colon.MλMatch<RObjectType>(AnsiTokens._COLON, this, default(RObjectType)))
                            {
                                MλMatched(colon);
                                cursor.c.SyncParent();
                                return null;
                            }
                            MλFailed(colon);
                        }
                        restore = true;
                    }
                    if (restore)
                    {
                        cursor.c.Restore();
                        restore = false;
                    }
                    if (backtickTried)
                        break;
                    backtickTried = true;
                    Token backtick = cursor.c.Value;
                    matched = backtick is not null && backtick.MλMatch<RObjectType>(AnsiTokens._BTICKIDENT, this, default(RObjectType));
                    if (!matched)
                    {
                        MλFailed(backtick);
                        break;
                    }
                    MλMatched(backtick);
                }
                // Reached when neither the IDENT nor the backtick form is followed by a colon. The
                // Save is dropped and the next alternative starts from start again.
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);

            // GO written without leading spacing
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token go = cursor.c.Value;
                    if (go is not null && go.MλMatch<RObjectType>(TransactTokens._GO, this, default(RObjectType)))
                    {
                        MλMatched(go);
                        // A GO with nonzero VSpacing is not returned and falls through to the
                        // reset below. Only the zero case turns GO into a name token.
                        if (go.VSpacing == 0)
                        {
                            cursor.c.SyncParent();
                            return go;
                        }
                    }
                    else
                    {
                        MλFailed(go);
                    }
                }
            }
            cursor.c.Reset(start);

            // bracketed identifier: one or more "[", the body, one or more "]"
            IList<Token> bracketTokens = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token open = cursor.c.Value;
                    if (open is not null && open.MλMatch<RObjectType>(AnsiTokens._LBRACK, this, default(RObjectType)))
                    {
                        MλMatched(open);
                        RuntimeOps.AddBinding<Token, Token>(ref bracketTokens, open);

                        // openCount is taken before each attempt. When a token is read but is not
                        // '[', SetLength trims the list back to the tokens kept. When the input
                        // runs out, more is false and the list is left as it is.
                        int openCount = 0;
                        bool more = true;
                        while (true)
                        {
                            cursor.c.Save();
                            if (!cursor.c.MoveNext())
                            {
                                more = false;
                                break;
                            }
                            openCount = bracketTokens == null ? 0 : bracketTokens.Count;
                            Token nested = cursor.c.Value;
                            if (nested is null || !nested.MλMatch<RObjectType>(AnsiTokens._LBRACK, this, default(RObjectType)))
                            {
                                MλFailed(nested);
                                break;
                            }
                            MλMatched(nested);
                            RuntimeOps.AddBinding<Token, Token>(ref bracketTokens, nested);
                            cursor.c.Commit();
                        }
                        if (more)
                            RuntimeOps.SetLength<Token>(bracketTokens, openCount);
                        // Undoes the Save before the token that failed as '[', so the body loop
                        // starts on that token. In [[a]], that token is 'a'.
                        cursor.c.Rollback();

                        int bodyCount = 0;
                        bool bodyRead = false;
                        more = true;
                        while (true)
                        {
                            cursor.c.Save();
                            if (!cursor.c.MoveNext())
                            {
                                more = false;
                                break;
                            }
                            bodyCount = bracketTokens == null ? 0 : bracketTokens.Count;
                            Token body = cursor.c.Value;
                            // The body runs up to the first token of kind _RBRACK that is not
                            // _ESCAPEDRBRACKET. Every token before it is added without a match
                            // check, whatever its kind. The stopping ']' is not added; Rollback
                            // puts the cursor back before it for the closing loop.
                            if (body.kind != TransactTokens._ESCAPEDRBRACKET && body.kind == AnsiTokens._RBRACK)
                                break;
                            RuntimeOps.AddBinding<Token, Token>(ref bracketTokens, body);
                            bodyRead = true;
                            cursor.c.Commit();
                        }
                        cursor.c.Rollback();
                        if (more)
                            RuntimeOps.SetLength<Token>(bracketTokens, bodyCount);

                        // An empty body, as in [], fails here. It is left to the empty-brackets
                        // alternative at the end, which runs after plain identifiers.
                        if (bodyRead)
                        {
                            int closeCount = 0;
                            bool closed = false;
                            more = true;
                            // Consumes every consecutive ']' and adds each to the list. Their
                            // number is not compared with the number of '[' read, so one or more
                            // closing brackets end the name regardless of how many opened it.
                            while (true)
                            {
                                cursor.c.Save();
                                if (!cursor.c.MoveNext())
                                {
                                    more = false;
                                    break;
                                }
                                closeCount = bracketTokens == null ? 0 : bracketTokens.Count;
                                Token close = cursor.c.Value;
                                if (close is null || !close.MλMatch<RObjectType>(AnsiTokens._RBRACK, this, default(RObjectType)))
                                {
                                    MλFailed(close);
                                    break;
                                }
                                MλMatched(close);
                                RuntimeOps.AddBinding<Token, Token>(ref bracketTokens, close);
                                closed = true;
                                cursor.c.Commit();
                            }
                            cursor.c.Rollback();
                            if (more)
                                RuntimeOps.SetLength<Token>(bracketTokens, closeCount);
                            // A name needs at least one ']'. If the input ends inside the body, no
                            // closing bracket is found and the method rewinds to start.
                            if (closed)
                            {
                                cursor.c.SyncParent();
                                return GetBracketToken(bracketTokens);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(open);
                    }
                }
            }
            cursor.c.Reset(start);

            // plain, dollar or backtick identifier that is not forbidden
            allocated = s.MλAlloc(ref cursor);
            if (allocated)
                start = cursor.c.RootIndex;
            if (!allocated || cursor.c.MoveNext())
            {
                bool matched = false;
                bool restore = !allocated;
                bool dollarTried = false;
                bool backtickTried = false;
                if (allocated)
                {
                    cursor.c.Save();
                    Token ident = cursor.c.Value;
                    matched = ident is not null && ident.MλMatch<RObjectType>(AnsiTokens._IDENT, this, default(RObjectType));
                    if (matched)
                        MλMatched(ident);
                    else
                        MλFailed(ident);
                }
                // Tries IDENT, then DOLLARIDENT, then BTICKIDENT on the same token, restoring to
                // the Save point between tries. The first form whose kind is not in forbidden is
                // returned. continue after a match goes back to the forbidden check, and a match
                // with a forbidden kind moves on to the next form.
                while (true)
                {
                    if (matched)
                    {
                        if (forbidden == null || !forbidden.Contains(cursor.c.Value.kind))
                        {
                            Token name = cursor.c.Value;
                            cursor.c.SyncParent();
                            return name;
                        }
                        restore = true;
                    }
                    if (restore)
                    {
                        cursor.c.Restore();
                        restore = false;
                    }
                    if (!dollarTried)
                    {
                        dollarTried = true;
                        Token dollar = cursor.c.Value;
                        matched = dollar is not null && dollar.MλMatch<RObjectType>(AnsiTokens._DOLLARIDENT, this, default(RObjectType));
                        if (matched)
                        {
                            MλMatched(dollar);
                            continue;
                        }
                        MλFailed(dollar);
                    }
                    if (!backtickTried)
                    {
                        backtickTried = true;
                        Token backtick = cursor.c.Value;
                        matched = backtick is not null && backtick.MλMatch<RObjectType>(AnsiTokens._BTICKIDENT, this, default(RObjectType));
                        if (matched)
                        {
                            MλMatched(backtick);
                            continue;
                        }
                        MλFailed(backtick);
                    }
                    // Reached once all three forms have failed or been forbidden. The cursor is
                    // then rolled back and reset for the last alternative.
                    break;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);

            // empty brackets "[]"
            IList<Token> emptyBrackets = null;
            // Accepts only '[' directly followed by ']'. Both tokens go to GetBracketToken, just
            // as for a bracketed name with a body.
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token open = cursor.c.Value;
                    if (open is not null && open.MλMatch<RObjectType>(AnsiTokens._LBRACK, this, default(RObjectType)))
                    {
                        MλMatched(open);
                        RuntimeOps.AddBinding<Token, Token>(ref emptyBrackets, open);
                        if (cursor.c.MoveNext())
                        {
                            Token close = cursor.c.Value;
                            if (close is not null && close.MλMatch<RObjectType>(AnsiTokens._RBRACK, this, default(RObjectType)))
                            {
                                MλMatched(close);
                                RuntimeOps.AddBinding<Token, Token>(ref emptyBrackets, close);
                                cursor.c.SyncParent();
                                return GetBracketToken(emptyBrackets);
                            }
                            MλFailed(close);
                        }
                    }
                    else
                    {
                        MλFailed(open);
                    }
                }
            }
            cursor.c.Reset(start);
            // The label alternative also returns null, but only after advancing the caller's
            // cursor. This null is returned with the cursor rewound to start.
            return null;
        }

        /// <summary>
        /// Parses WITH followed by a comma-separated list of NameExprValue items through base.Seq,
        /// which fills values and commas by reference. The result is built by CreateWithTableOption
        /// from the WITH token and both lists. If no list parses, the WITH token is also un-read
        /// and null is returned, so WITH alone is not accepted.
        /// </summary>
        protected virtual SyWithTableOption WithTableOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            Token with = null;
            IList<SqlNameExprValue> values = null;
            IList<Token> commas = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token withToken = cursor.c.Value;
                    if (withToken is not null && withToken.MλMatch<RObjectType>(AnsiTokens._WITH, this, default(RObjectType)))
                    {
                        MλMatched(withToken);
                        with = withToken;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        // _COMMA is passed as the separator token. Only a non-failing Seq result
                        // leads to the Sync/Commit/SyncParent success path.
                        if (!NullableFailOps.MλIsFail<bool>(base.Seq<SqlNameExprValue, SyParser>(this, ref fragment, (p, s2) => p.NameExprValue(s2), AnsiTokens._COMMA, ref values, ref commas, false, 1, int.MaxValue)))
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateWithTableOption(with, values, commas);
                        }
                        cursor.c.Rollback();
                    }
                    else
                    {
                        MλFailed(withToken);
                    }
                }
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Parses what follows the DELETE keyword, which arrives already read as delete: [FROM]
        /// target [correlation], then optional FROM, WHERE and USING clauses. The target part is
        /// tried first with a leading FROM and then again without it. Only when both passes fail
        /// does the method rewind and defer to base.Delete. For DELETE t FROM t JOIN u ON ..., the
        /// first pass sees t instead of FROM, the second reads t as the target, and From then
        /// parses the FROM clause that follows.
        /// </summary>
        protected override ISqlDml Delete(Token delete, in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            Token from = null;
            SqlName name = null;
            SqlAsCorrelationName correlation = null;
            SqlFromClause fromClause = null;
            SqlWhereClause whereClause = null;
            SqlUsing usingClause = null;

            // When MλAlloc fails, a statement is built at once with every part null except delete.
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateDelete(delete, from, name, correlation, fromClause, whereClause, usingClause);
            }

            start = cursor.c.RootIndex;
            cursor.c.Save();

            // [FROM] name [correlation], retried without FROM when it fails
            bool withoutFrom;
            bool matched;
            // With no next token, the FROM pass is skipped and the loop starts directly in its
            // no-FROM pass.
            if (!cursor.c.MoveNext())
            {
                withoutFrom = true;
                matched = true;
            }
            else
            {
                withoutFrom = false;
                Token fromKeyword = cursor.c.Value;
                matched = fromKeyword is not null && fromKeyword.MλMatch<RObjectType>(AnsiTokens._FROM_, this, default(RObjectType));
                if (matched)
                {
                    MλMatched(fromKeyword);
                    from = fromKeyword;
                }
                else
                {
                    MλFailed(fromKeyword);
                }
            }
            // Two passes at most: the first with from set, the second after Restore with from
            // cleared. The loop breaks only when AtNameOrName and AsCorrelationName both succeed.
            // A failure in either sends the FROM pass to the retry and the no-FROM pass to
            // base.Delete.
            while (true)
            {
                if (matched)
                {
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    // AtNameOrName reads the target on a child fragment. A name kept from a FROM
                    // pass that later failed is overwritten if the retry succeeds.
                    SqlName parsedName = AtNameOrName(in fragment);
                    if (FailOps.MλIsFail(parsedName))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        name = parsedName;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        SqlAsCorrelationName parsedCorrelation = AsCorrelationName(in fragment);
                        if (FailOps.MλIsFail(parsedCorrelation))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            correlation = parsedCorrelation;
                            break;
                        }
                    }
                }
                if (withoutFrom)
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(start);
                    return base.Delete(delete, in s);
                }
                // Restore returns to the Save taken before the FROM token, so the retry reads the
                // target from the first token after DELETE.
                cursor.c.Restore();
                withoutFrom = true;
                from = null;
                matched = true;
            }

            // optional FROM clause
            cursor.c.Save();
            cursor.c.Save();
            Fragment<Token> clause = cursor.c.CreateFragment();
            // From parses a full FROM clause, as in the join example above. It is separate from
            // the optional FROM keyword stored in from.
            SqlFromClause parsedFrom = From(in clause);
            if (FailOps.MλIsFail(parsedFrom))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                fromClause = parsedFrom;
            }

            // optional WHERE clause
            cursor.c.Save();
            cursor.c.Save();
            clause = cursor.c.CreateFragment();
            SqlWhereClause parsedWhere = WhereClause(in clause);
            if (FailOps.MλIsFail(parsedWhere))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                whereClause = parsedWhere;
            }

            // optional USING clause
            cursor.c.Save();
            cursor.c.Save();
            clause = cursor.c.CreateFragment();
            SqlUsing parsedUsing = Using(in clause);
            if (FailOps.MλIsFail(parsedUsing))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                usingClause = parsedUsing;
            }

            // The statement is built from whatever parts were found. from holds only the keyword
            // token, while fromClause holds the parsed clause; either may be null independently.
            cursor.c.SyncParent();
            return CreateDelete(delete, from, name, correlation, fromClause, whereClause, usingClause);
        }
    }
}
