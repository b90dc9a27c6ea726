/*
 * Recognises T-SQL identifiers and dotted multi-part names in a token stream by trying ordered
 * alternatives with backtracking. GetIdents walks a fragment as an optional leading DOT or
 * DOUBLEDOT, then a name, then any number of separator-plus-name parts. It calls TokenIdent once
 * per name part, and TokenIdent tries the single-identifier forms in a fixed order. Every attempt
 * works through a cursor whose Save, Commit, Restore and Rollback calls must pair up. The caller's
 * names and dots lists are appended to as parts match and are truncated back to recorded counts
 * whenever an alternative is abandoned.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Returns true once a name sequence is matched and null when none is; no path here returns
        /// false. The names and dots lists may start null and are created on first binding. For
        /// `a.b`, names gains [a, b] and dots gains [.]. The forbidden kinds are passed through to
        /// each TokenIdent call.
        /// </summary>
        protected virtual bool? GetIdents(in Fragment<Token> s, ref IList<Token> names, ref IList<Token> dots, HashSet<int> forbidden)
        {
            CursorForFragment<Token> cursor = default;
            // Bits record which alternatives have already been tried, so each is attempted at most
            // once. 16 is the no-leading-separator form (also set on empty input), 8 is the
            // leading DOUBLEDOT, 4 is a DOUBLEDOT separator within a part, 2 is a plain name right
            // after a dot, and 1 is the adjacent DOUBLEDOT merge.
            uint flags = 0u;
            int rootIndex = 0;
            Token dot = null;
            Token nextDot = null;
            // Holds the separator from before the current part, so an abandoned part can put `dot`
            // back.
            Token savedDot = null;
            (int dots, int names) counts = default;
            (Token dot, Token nextDot) pair = default;
            // List lengths taken before an attempt; SetLength cuts the lists back to these on
            // backtrack, discarding bindings from the failed branch.
            int namesCount = 0;
            int dotsCount = 0;
            bool bindDot = false;
            bool tryNames;
            bool undoNames;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                // A fragment with no tokens can only take the no-leading-separator form, so that
                // alternative is marked as the last one to try.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Restore();
                    flags |= 16u;
                    tryNames = true;
                }
                else
                {
                    dotsCount = dots?.Count ?? 0;
                    // A leading DOT is tried first, and only if it is present; otherwise control
                    // goes straight to the DOUBLEDOT and plain alternatives.
                    bindDot = tryNames = MatchKind(cursor.c.Value, AnsiTokens._DOT);
                }
                undoNames = false;
            }
            else
            {
                tryNames = false;
                undoNames = true;
            }

            // The alternatives for the first name are tried in order: leading DOT, leading
            // DOUBLEDOT, then no leading separator, which restores the cursor to the first token.
            while (true)
            {
                if (tryNames)
                {
                    if (bindDot)
                    {
                        // The leading separator is bound to dots before the name is parsed, so it
                        // sits ahead of any later separators.
                        MatcherOps.AddBinding(ref dots, cursor.c.Value);
                    }
                    namesCount = names?.Count ?? 0;
                    cursor.c.Save();
                    // TokenIdent sees only the tokens from the cursor onward, and its success is
                    // folded back by Sync and Commit.
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    Token name = TokenIdent(in fragment, forbidden);
                    if (!FailOps.MλIsFail(name))
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        MatcherOps.AddBinding(ref names, name);
                        // Each pass consumes one separator and one name; the loop stops at end of
                        // input or at the first part that cannot be completed.
                        while (true)
                        {
                            cursor.c.Save();
                            if (!cursor.c.MoveNext())
                            {
                                break;
                            }
                            savedDot = dot;
                            flags &= ~4u;
                            bool nextPart = false;
                            // A part is tried only when the token is a DOT; otherwise the
                            // DOUBLEDOT check below decides.
                            bool atDot = MatchKind(cursor.c.Value, AnsiTokens._DOT);
                            while (true)
                            {
                                if (atDot)
                                {
                                    dot = cursor.c.Value;
                                    cursor.c.Save();
                                    bool combine = false;
                                    bool tryName = false;
                                    bool retryDoubleDot = false;
                                    // A dot at the very end leaves only the plain-name branch, so
                                    // bit 2 is set to make it the last alternative.
                                    if (!cursor.c.MoveNext())
                                    {
                                        cursor.c.Restore();
                                        flags |= 2u;
                                        tryName = true;
                                    }
                                    else
                                    {
                                        flags &= ~2u;
                                        pair = (dot, nextDot);
                                        // Two separators count as one only when the second begins
                                        // exactly where the first ends and at least one of them is
                                        // a DOT. For example, a dot ending at 5 followed by a
                                        // token at 5 qualifies, while a gap of one position does
                                        // not.
                                        if (dot.Pos2 == cursor.c.Value.pos
                                            && (dot.kind == AnsiTokens._DOT || cursor.c.Value.kind == AnsiTokens._DOT))
                                        {
                                            flags &= ~1u;
                                            combine = MatchKind(cursor.c.Value, AnsiTokens._DOT);
                                            retryDoubleDot = !combine;
                                        }
                                    }

                                    // Tries, in order, merging with an adjacent DOT, merging with
                                    // an adjacent DOUBLEDOT, and then a name directly after the
                                    // single dot.
                                    while (true)
                                    {
                                        if (combine)
                                        {
                                            combine = false;
                                            nextDot = cursor.c.Value;
                                            // A failed merge does not end the part; it falls
                                            // through to the DOUBLEDOT merge attempt.
                                            Token combined = CombineDots(dot, nextDot);
                                            if (FailOps.MλIsFail(combined))
                                            {
                                                retryDoubleDot = true;
                                            }
                                            else
                                            {
                                                dot = combined;
                                                tryName = true;
                                            }
                                        }
                                        if (tryName)
                                        {
                                            tryName = false;
                                            // Counts are captured so that a name that matched but
                                            // whose separator is a failure marker can be removed
                                            // again.
                                            counts = (dots?.Count ?? 0, names?.Count ?? 0);
                                            cursor.c.Save();
                                            Fragment<Token> nextFragment = cursor.c.CreateFragment();
                                            Token nextName = TokenIdent(in nextFragment, forbidden);
                                            if (FailOps.MλIsFail(nextName))
                                            {
                                                cursor.c.Rollback();
                                            }
                                            else
                                            {
                                                cursor.c.Sync();
                                                cursor.c.Commit();
                                                MatcherOps.AddBinding(ref names, nextName);
                                                // The part is kept only when both the name and the
                                                // separator are real tokens; then the outer part
                                                // loop continues.
                                                if (!FailOps.MλIsFail(dot))
                                                {
                                                    MatcherOps.AddBinding(ref dots, dot);
                                                    cursor.c.Commit();
                                                    nextPart = true;
                                                    break;
                                                }
                                            }
                                            // Any bindings from this branch are dropped; if the
                                            // plain-name branch has already been used, the part is
                                            // abandoned.
                                            MatcherOps.SetLength(dots, counts.dots);
                                            MatcherOps.SetLength(names, counts.names);
                                            if ((flags & 2u) != 0u)
                                            {
                                                cursor.c.Rollback();
                                                break;
                                            }
                                            cursor.c.Restore();
                                            retryDoubleDot = true;
                                        }
                                        // The DOUBLEDOT merge is attempted once per adjacent pair,
                                        // guarded by bit 1, and reuses the combine path above.
                                        if (retryDoubleDot)
                                        {
                                            retryDoubleDot = false;
                                            if ((flags & 1u) == 0u)
                                            {
                                                flags |= 1u;
                                                if (MatchKind(cursor.c.Value, AnsiTokens._DOUBLEDOT))
                                                {
                                                    combine = true;
                                                    continue;
                                                }
                                            }
                                        }
                                        // This is the last alternative: go back to just after the
                                        // original dot, restore the saved dot pair, and parse a
                                        // name without any merging.
                                        if ((flags & 2u) == 0u)
                                        {
                                            flags |= 2u;
                                            cursor.c.Restore();
                                            dot = pair.dot;
                                            nextDot = pair.nextDot;
                                            tryName = true;
                                            continue;
                                        }
                                        cursor.c.Rollback();
                                        break;
                                    }

                                    if (nextPart)
                                    {
                                        break;
                                    }
                                }
                                // If the separator was not a usable DOT, a DOUBLEDOT token is
                                // tried once as the separator itself.
                                if ((flags & 4u) == 0u)
                                {
                                    flags |= 4u;
                                    if (MatchKind(cursor.c.Value, AnsiTokens._DOUBLEDOT))
                                    {
                                        atDot = true;
                                        continue;
                                    }
                                }
                                // The part failed, so the separator seen before it is restored and
                                // matching stops with the names already bound.
                                dot = savedDot;
                                break;
                            }

                            if (!nextPart)
                            {
                                break;
                            }
                        }
                        // Undoes the Save made before the unmatched lookahead so that no trailing
                        // token is consumed, then reports what was matched to the parent.
                        cursor.c.Rollback();
                        cursor.c.SyncParent();
                        return true;
                    }
                    cursor.c.Rollback();
                    undoNames = true;
                }
                // The first name failed under the current leading form, so its bindings are cut
                // and the cursor is restored, unless the plain form was already the final try.
                if (undoNames)
                {
                    MatcherOps.SetLength(names, namesCount);
                    if ((flags & 16u) != 0u)
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Restore();
                }
                // A DOUBLEDOT is tried as the leading separator once, and it is also bound into
                // dots.
                if ((flags & 8u) == 0u)
                {
                    flags |= 8u;
                    if (MatchKind(cursor.c.Value, AnsiTokens._DOUBLEDOT))
                    {
                        bindDot = true;
                        tryNames = true;
                        continue;
                    }
                }
                // The plain form removes any leading separator bound by earlier tries and restarts
                // name parsing at the first token.
                if ((flags & 16u) == 0u)
                {
                    flags |= 16u;
                    cursor.c.Restore();
                    MatcherOps.SetLength(dots, dotsCount);
                    bindDot = false;
                    tryNames = true;
                    continue;
                }
                cursor.c.Rollback();
                break;
            }

            // Returns the cursor to where this call began so that a failed match consumes nothing.
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Tries the identifier forms as an ordered choice; each form gets a fresh cursor and is
        /// reset to rootIndex on failure. It returns the matched token, a token built from several
        /// tokens, or null.
        /// </summary>
        protected virtual Token TokenIdent(in Fragment<Token> s, HashSet<int> forbidden)
        {
            CursorForFragment<Token> cursor = default;
            uint flags = 0u;
            int rootIndex = 0;
            Token firstColon = null;
            Token secondColon = null;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // An IDENT followed by two COLON tokens is returned alone. The colons are only
                // peeked at by relative index and are not consumed, so for `x::` only `x` is
                // taken.
                if (cursor.c.MoveNext()
                    && MatchKind(cursor.c.Value, AnsiTokens._IDENT)
                    && MatcherOps.GetRelativeItem(ref cursor.c, 1, ref firstColon)
                    && MatchKind(firstColon, AnsiTokens._COLON)
                    && MatcherOps.GetRelativeItem(ref cursor.c, 2, ref secondColon)
                    && MatchKind(secondColon, AnsiTokens._COLON)
                    && (forbidden == null || !forbidden.Contains(cursor.c.Value.kind)))
                {
                    Token ident = cursor.c.Value;
                    cursor.c.SyncParent();
                    return ident;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // An IDENT followed by a single COLON ends the search with null after syncing the
                // parent, so the later forms are never tried. This form does not check the
                // forbidden set.
                if (cursor.c.MoveNext()
                    && MatchKind(cursor.c.Value, AnsiTokens._IDENT)
                    && cursor.c.MoveNext()
                    && MatchKind(cursor.c.Value, AnsiTokens._COLON))
                {
                    cursor.c.SyncParent();
                    return null;
                }
            }
            cursor.c.Reset(rootIndex);

            Token combinedToken = null;
            Token atIdent = null;
            (Token combinedToken, Token atIdent) saved = default;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // This form is an IDENT that is immediately followed by adjacent ATIDENT tokens,
                // each one folded into the running token through CombineIdentAtName.
                if (cursor.c.MoveNext()
                    && MatchKind(cursor.c.Value, AnsiTokens._IDENT)
                    && (forbidden == null || !forbidden.Contains(cursor.c.Value.kind)))
                {
                    combinedToken = cursor.c.Value;
                    flags &= ~1u;
                    bool endOfInput = false;
                    while (true)
                    {
                        cursor.c.Save();
                        if (!cursor.c.MoveNext())
                        {
                            endOfInput = true;
                            break;
                        }
                        // Snapshot taken before this token's checks, so leaving the loop on a
                        // mismatch or a failed combine discards the partial assignment.
                        saved = (combinedToken, atIdent);
                        // The next token must start exactly at the end of the combined token. For
                        // example, a token ending at 3 and an ATIDENT at 3 are joined, but one at
                        // 4 stops the loop.
                        if (combinedToken.Pos2 != cursor.c.Value.pos
                            || !MatchKind(cursor.c.Value, Tokens._ATIDENT))
                        {
                            break;
                        }
                        atIdent = cursor.c.Value;
                        Token combined = CombineIdentAtName(combinedToken, atIdent);
                        if (FailOps.MλIsFail(combined))
                        {
                            break;
                        }
                        combinedToken = combined;
                        flags |= 1u;
                        cursor.c.Commit();
                    }
                    cursor.c.Rollback();
                    if (!endOfInput)
                    {
                        combinedToken = saved.combinedToken;
                        atIdent = saved.atIdent;
                    }
                    // This form counts only if at least one combination happened; a bare IDENT is
                    // left for the later plain-identifier form.
                    if ((flags & 1u) != 0u)
                    {
                        cursor.c.SyncParent();
                        return combinedToken;
                    }
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // A GO token with no vertical spacing before it is accepted as an identifier.
                if (cursor.c.MoveNext()
                    && MatchKind(cursor.c.Value, Tokens._GO)
                    && cursor.c.Value.VSpacing == 0)
                {
                    Token go = cursor.c.Value;
                    cursor.c.SyncParent();
                    return go;
                }
            }
            cursor.c.Reset(rootIndex);

            IList<Token> ls = null;
            int closeCount = 0;
            int contentCount = 0;
            int openCount = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // A bracketed name is one or more LBRACKs, then at least one content token, then
                // one or more RBRACKs. The counts of opening and closing brackets are not
                // compared.
                if (cursor.c.MoveNext()
                    && MatchKind(cursor.c.Value, AnsiTokens._LBRACK))
                {
                    MatcherOps.AddBinding(ref ls, cursor.c.Value);
                    while (true)
                    {
                        cursor.c.Save();
                        if (!cursor.c.MoveNext())
                        {
                            break;
                        }
                        openCount = ls?.Count ?? 0;
                        if (!MatchKind(cursor.c.Value, AnsiTokens._LBRACK))
                        {
                            MatcherOps.SetLength(ls, openCount);
                            break;
                        }
                        MatcherOps.AddBinding(ref ls, cursor.c.Value);
                        cursor.c.Commit();
                    }
                    // Undoes the lookahead that ended the opening run, so the cursor sits at the
                    // first content token.
                    cursor.c.Rollback();

                    flags &= ~4u;
                    while (true)
                    {
                        cursor.c.Save();
                        if (!cursor.c.MoveNext())
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        contentCount = ls?.Count ?? 0;
                        // Content continues until a token of kind RBRACK is reached; an
                        // ESCAPEDRBRACKET token is treated as content.
                        if (cursor.c.Value.kind != Tokens._ESCAPEDRBRACKET
                            && cursor.c.Value.kind == AnsiTokens._RBRACK)
                        {
                            cursor.c.Rollback();
                            MatcherOps.SetLength(ls, contentCount);
                            break;
                        }
                        MatcherOps.AddBinding(ref ls, cursor.c.Value);
                        flags |= 4u;
                        cursor.c.Commit();
                    }

                    // Bit 4 is set only when some content was bound, so `[]` is left to the last
                    // form.
                    if ((flags & 4u) != 0u)
                    {
                        flags &= ~2u;
                        while (true)
                        {
                            cursor.c.Save();
                            if (!cursor.c.MoveNext())
                            {
                                cursor.c.Rollback();
                                break;
                            }
                            closeCount = ls?.Count ?? 0;
                            if (!MatchKind(cursor.c.Value, AnsiTokens._RBRACK))
                            {
                                cursor.c.Rollback();
                                MatcherOps.SetLength(ls, closeCount);
                                break;
                            }
                            MatcherOps.AddBinding(ref ls, cursor.c.Value);
                            flags |= 2u;
                            cursor.c.Commit();
                        }

                        // All bracket and content tokens collected in ls are handed to
                        // GetBracketToken to build the result.
                        if ((flags & 2u) != 0u)
                        {
                            cursor.c.SyncParent();
                            return GetBracketToken(ls);
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);

            bool run = true;
            bool candidate = false;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    cursor.c.Save();
                    flags &= ~8u;
                    // A plain IDENT is the first candidate; if it is not IDENT or is forbidden,
                    // the same token is then tested as a DOLLARIDENT, guarded by bit 8.
                    candidate = MatchKind(cursor.c.Value, AnsiTokens._IDENT);
                }
                else
                {
                    run = false;
                }
            }
            else
            {
                cursor.c.Restore();
            }
            if (run)
            {
                while (true)
                {
                    if (candidate)
                    {
                        // Both IDENT and DOLLARIDENT candidates are rejected when their kind is in
                        // the forbidden set.
                        if (forbidden == null || !forbidden.Contains(cursor.c.Value.kind))
                        {
                            Token ident = cursor.c.Value;
                            cursor.c.SyncParent();
                            return ident;
                        }
                        cursor.c.Restore();
                    }
                    if ((flags & 8u) == 0u)
                    {
                        flags |= 8u;
                        if (MatchKind(cursor.c.Value, AnsiTokens._DOLLARIDENT))
                        {
                            candidate = true;
                            continue;
                        }
                    }
                    cursor.c.Rollback();
                    break;
                }
            }
            cursor.c.Reset(rootIndex);

            IList<Token> lss = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // An empty bracket pair `[]` is matched as exactly two tokens and built through
                // GetBracketToken.
                if (cursor.c.MoveNext()
                    && MatchKind(cursor.c.Value, AnsiTokens._LBRACK))
                {
                    MatcherOps.AddBinding(ref lss, cursor.c.Value);
                    if (cursor.c.MoveNext()
                        && MatchKind(cursor.c.Value, AnsiTokens._RBRACK))
                    {
                        MatcherOps.AddBinding(ref lss, cursor.c.Value);
                        cursor.c.SyncParent();
                        return GetBracketToken(lss);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            // No form matched and the cursor has been reset, so nothing is consumed.
            return null;
        }

        /// <summary>
        /// Tests a token's kind and reports the result to the parser through MλMatched or MλFailed.
        /// A null token is reported as failed and yields false.
        /// </summary>
        private bool MatchKind(Token token, int kind)
        {
            bool matched = token is not null
                && token.MλMatch<RObjectType>(kind, this, default(RObjectType));
            if (matched)
            {
                MλMatched(token);
            }
            else
            {
                MλFailed(token);
            }
            return matched;
        }
    }
}
