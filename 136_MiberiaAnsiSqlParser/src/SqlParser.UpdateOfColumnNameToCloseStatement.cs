/*
 * Recursive-descent rules for part of the SQL grammar: the UPDATE [OF column list] clause, the
 * MOVE and CLOSE cursor statements, and cursor property declarations made of sensitivity,
 * scrollability, the CURSOR keyword and WITH/WITHOUT HOLD or RETURN options. Each rule allocates a
 * cursor over its input fragment, matches tokens with MλMatch, and hands each sub-rule a child
 * fragment. The child fragment sits between cur.Save() and either Sync/Commit on success or
 * Rollback on failure. On success a rule calls cur.SyncParent() and returns a node from a Create…
 * method; on failure it resets to its root index and returns null. Optional parts are tried first
 * and, when the rest does not follow, undone with cur.Restore() so the rule retries without them.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : Zenletia.Common.Tools.Parser.BaseParser<SqlSource>, ISqlParser
    {
        /// <summary>
        /// Parses UPDATE, optionally followed by OF and a comma-separated list of column names;
        /// "UPDATE OF a, b" gives columnNames [a, b] and one comma token. Returns null only when
        /// the first token is not UPDATE or the fragment cannot be allocated. An OF clause that
        /// cannot be completed is dropped, and UPDATE alone is returned.
        /// </summary>
        protected virtual SqlUpdateOfColumnName UpdateOfColumnName(in Fragment<Token> s)
        {
            CursorForFragment<Token> cur = default;
            int rootIndex = 0;
            Token updateToken = null;
            Token ofToken = null;
            IList<SqlName> columnNames = null;
            IList<Token> commaTokens = null;
            // savedColumnCount and savedOfToken snapshot the bindings before the optional OF
            // clause so they can be put back if that clause fails.
            int savedColumnCount = 0;
            Token savedOfToken = null;
            bool ofClauseParsed = false;
            // When the fragment cannot be allocated the whole block is skipped and updateToken
            // stays null.
            if (s.MλAlloc(ref cur))
            {
                rootIndex = cur.RootIndex;
                if (!cur.MoveNext())
                {
                    cur.Reset(rootIndex);
                    return null;
                }
                if (!(cur.Value != null && cur.Value.MλMatch(Tokens._UPDATE, this, default(RObjectType))))
                {
                    MλFailed(cur.Value);
                    cur.Reset(rootIndex);
                    return null;
                }
                MλMatched(cur.Value);
                updateToken = cur.Value;
                // Marks the position just after UPDATE; the restore near the end returns here when
                // the OF clause is absent or incomplete.
                cur.Save();
                if (!cur.MoveNext())
                {
                    cur.SyncParent();
                    // Input ends right after UPDATE, so the node is built with a null OF token and
                    // null lists.
                    return CreateUpdateOfColumnName(updateToken, ofToken, columnNames, commaTokens);
                }
                savedColumnCount = columnNames == null ? 0 : columnNames.Count;
                savedOfToken = ofToken;
                // OF is optional: a mismatch leaves ofClauseParsed false, and the restore below
                // rewinds past this token.
                if (!(cur.Value != null && cur.Value.MλMatch(Tokens._OF, this, default(RObjectType))))
                {
                    MλFailed(cur.Value);
                }
                else
                {
                    MλMatched(cur.Value);
                    ofToken = cur.Value;
                    cur.Save();
                    // A name must follow OF; for "UPDATE OF" with nothing parseable after it, this
                    // rolls back and leaves ofClauseParsed false.
                    SqlName firstName = Name(cur.CreateFragment());
                    if (FailOps.MλIsFail(firstName))
                    {
                        cur.Rollback();
                    }
                    else
                    {
                        cur.Sync();
                        cur.Commit();
                        MatcherOps.AddBinding(ref columnNames, firstName);
                        int columnCount = 0;
                        int commaCount = 0;
                        bool exhausted = false;
                        while (true)
                        {
                            // Each pass saves twice, once before the comma and once before the
                            // name, and the two commits at the end of a full pass balance those
                            // two marks.
                            cur.Save();
                            if (!cur.MoveNext())
                            {
                                exhausted = true;
                                break;
                            }
                            // columnCount and commaCount record the list sizes before this pass's
                            // comma, so a pass that stops partway can be trimmed back to them.
                            columnCount = columnNames == null ? 0 : columnNames.Count;
                            commaCount = commaTokens == null ? 0 : commaTokens.Count;
                            if (!(cur.Value != null && cur.Value.MλMatch(Tokens._COMMA, this, default(RObjectType))))
                            {
                                MλFailed(cur.Value);
                                break;
                            }
                            MλMatched(cur.Value);
                            // The comma is bound before its name is known; if the name then fails,
                            // the trim after the loop removes it, so "UPDATE OF a," ends with
                            // commaTokens cut from 1 back to 0.
                            MatcherOps.AddBinding(ref commaTokens, cur.Value);
                            cur.Save();
                            SqlName nextName = Name(cur.CreateFragment());
                            if (FailOps.MλIsFail(nextName))
                            {
                                cur.Rollback();
                                break;
                            }
                            cur.Sync();
                            cur.Commit();
                            MatcherOps.AddBinding(ref columnNames, nextName);
                            cur.Commit();
                        }
                        // When the input ran out, the pass added nothing, so no trim is needed.
                        if (!exhausted)
                        {
                            MatcherOps.SetLength(columnNames, columnCount);
                            MatcherOps.SetLength(commaTokens, commaCount);
                        }
                        // Drops the mark left by the pass that stopped, so the cursor sits after
                        // the last complete name.
                        cur.Rollback();
                        ofClauseParsed = true;
                    }
                }
            }
            // updateToken is null here only when the fragment could not be allocated.
            if (updateToken == null)
            {
                cur.Reset(rootIndex);
                return null;
            }
            if (!ofClauseParsed)
            {
                // With no complete OF clause, rewinds to just after UPDATE and puts back the
                // column-list size and OF token from before the attempt, so a stray OF is not
                // consumed.
                cur.Restore();
                MatcherOps.SetLength(columnNames, savedColumnCount);
                ofToken = savedOfToken;
            }
            cur.SyncParent();
            return CreateUpdateOfColumnName(updateToken, ofToken, columnNames, commaTokens);
        }

        /// <summary>
        /// Parses MOVE, an optional fetch orientation, then a cursor name. The orientation is tried
        /// first; if no name follows it, the rule rewinds and tries the name straight after MOVE.
        /// This makes at most two name attempts.
        /// </summary>
        protected virtual ISqlTopLevelStatement CursorMove(in Fragment<Token> s)
        {
            CursorForFragment<Token> cur = default;
            int rootIndex = 0;
            Token moveToken = null;
            SqlCursorFetchOrientation orientation = null;
            // savedOrientation holds the value from before the optional orientation so the retry
            // can put it back.
            SqlCursorFetchOrientation savedOrientation = orientation;
            bool retried = false;
            bool orientationParsed = false;
            if (s.MλAlloc(ref cur))
            {
                rootIndex = cur.RootIndex;
                if (!cur.MoveNext())
                {
                    cur.Reset(rootIndex);
                    return null;
                }
                if (!(cur.Value != null && cur.Value.MλMatch(Tokens._MOVE, this, default(RObjectType))))
                {
                    MλFailed(cur.Value);
                    cur.Reset(rootIndex);
                    return null;
                }
                MλMatched(cur.Value);
                moveToken = cur.Value;
                // The outer mark is the restore point for the retry without orientation; the inner
                // save that follows is consumed by the sub-rule's commit or rollback.
                cur.Save();
                savedOrientation = orientation;
                cur.Save();
                SqlCursorFetchOrientation parsedOrientation = CursorFetchOrientation(cur.CreateFragment());
                if (FailOps.MλIsFail(parsedOrientation))
                {
                    cur.Rollback();
                }
                else
                {
                    cur.Sync();
                    cur.Commit();
                    orientation = parsedOrientation;
                    orientationParsed = true;
                }
            }
            // No orientation parsed means the first name attempt is already the fallback, so
            // retried is set and the cursor rewinds to just after MOVE.
            if (!orientationParsed)
            {
                retried = true;
                cur.Restore();
                orientation = savedOrientation;
            }
            // Runs at most twice: once after the parsed orientation, if any, and once without it.
            while (true)
            {
                cur.Save();
                SqlName cursorName = Name(cur.CreateFragment());
                if (!FailOps.MλIsFail(cursorName))
                {
                    cur.Sync();
                    cur.Commit();
                    cur.SyncParent();
                    // The orientation passed here is null on the fallback pass.
                    return CreateCursorMove(moveToken, orientation, cursorName);
                }
                cur.Rollback();
                if (retried)
                {
                    break;
                }
                // A failed name after a parsed orientation earns one more try from just after
                // MOVE, with the orientation reset.
                retried = true;
                cur.Restore();
                orientation = savedOrientation;
            }
            // Both attempts failed: drops the mark kept after MOVE and rewinds the whole rule.
            cur.Rollback();
            cur.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses [sensitivity] [scrollability] CURSOR followed by zero or more cursor options.
        /// Both prefixes are optional and backtrack in nested loops. When CURSOR does not follow,
        /// the scrollability is dropped first, then the sensitivity, so up to four combinations are
        /// tried before the rule fails. For "INSENSITIVE CURSOR", the sensitivity is kept,
        /// scrollability fails, and CURSOR is found on the retry without it.
        /// </summary>
        protected virtual SqlCursorProperties CursorProperties(in Fragment<Token> s)
        {
            CursorForFragment<Token> cur = default;
            int rootIndex = 0;
            SqlCursorSensitivity sensitivity = null;
            SqlCursorScrollability scrollability = null;
            Token cursorToken = null;
            IList<SqlCursorOption> options = null;
            SqlCursorScrollability savedScrollability = scrollability;
            SqlCursorSensitivity savedSensitivity = sensitivity;
            bool sensitivityRetried = false;
            bool scrollabilityRetried = false;
            // skipToSensitivityBacktrack sends a failed sensitivity straight to the outer retry;
            // skipToScrollabilityBacktrack skips the scrollability attempt when the fragment could
            // not be allocated.
            bool skipToSensitivityBacktrack = false;
            bool skipToScrollabilityBacktrack = false;
            if (s.MλAlloc(ref cur))
            {
                rootIndex = cur.RootIndex;
                // Outer mark: the restore point used when the sensitivity is dropped.
                cur.Save();
                savedSensitivity = sensitivity;
                cur.Save();
                SqlCursorSensitivity parsedSensitivity = CursorSensitivity(cur.CreateFragment());
                if (FailOps.MλIsFail(parsedSensitivity))
                {
                    cur.Rollback();
                    skipToSensitivityBacktrack = true;
                }
                else
                {
                    cur.Sync();
                    cur.Commit();
                    sensitivity = parsedSensitivity;
                }
            }
            else
            {
                skipToScrollabilityBacktrack = true;
            }
            while (true)
            {
                if (!skipToSensitivityBacktrack)
                {
                    bool tryCursorKeyword = false;
                    if (!skipToScrollabilityBacktrack)
                    {
                        // Inner mark: the restore point used when the scrollability is dropped; it
                        // is set anew, along with scrollabilityRetried, on each outer pass.
                        cur.Save();
                        scrollabilityRetried = false;
                        savedScrollability = scrollability;
                        cur.Save();
                        SqlCursorScrollability parsedScrollability = CursorScrollability(cur.CreateFragment());
                        if (FailOps.MλIsFail(parsedScrollability))
                        {
                            cur.Rollback();
                        }
                        else
                        {
                            cur.Sync();
                            cur.Commit();
                            scrollability = parsedScrollability;
                            // CURSOR is tried directly only when scrollability parsed; otherwise
                            // the inner loop first rewinds and tries CURSOR with no scrollability.
                            tryCursorKeyword = true;
                        }
                    }
                    skipToScrollabilityBacktrack = false;
                    while (true)
                    {
                        // Input ending before CURSOR counts the same as a mismatch and leads to
                        // the retry below.
                        if (tryCursorKeyword && cur.MoveNext())
                        {
                            if (!(cur.Value != null && cur.Value.MλMatch(Tokens._CURSOR, this, default(RObjectType))))
                            {
                                MλFailed(cur.Value);
                            }
                            else
                            {
                                MλMatched(cur.Value);
                                cursorToken = cur.Value;
                                int optionCount = options == null ? 0 : options.Count;
                                // Options repeat until CursorOption fails, so "CURSOR WITH HOLD
                                // WITH RETURN" binds two options and "CURSOR" alone binds none.
                                while (true)
                                {
                                    cur.Save();
                                    SqlCursorOption option = CursorOption(cur.CreateFragment());
                                    if (FailOps.MλIsFail(option))
                                    {
                                        cur.Rollback();
                                        break;
                                    }
                                    cur.Sync();
                                    cur.Commit();
                                    MatcherOps.AddBinding(ref options, option);
                                    optionCount = options == null ? 0 : options.Count;
                                }
                                // Trims the list to the count of options that parsed completely.
                                MatcherOps.SetLength(options, optionCount);
                                cur.SyncParent();
                                return CreateCursorProperties(sensitivity, scrollability, cursorToken, options);
                            }
                        }
                        // A second failure in the inner loop ends it and drops the inner mark.
                        if (scrollabilityRetried)
                        {
                            cur.Rollback();
                            break;
                        }
                        scrollabilityRetried = true;
                        // Rewinds to before the scrollability, puts back its earlier value and
                        // tries CURSOR again at that position.
                        cur.Restore();
                        scrollability = savedScrollability;
                        tryCursorKeyword = true;
                    }
                }
                skipToSensitivityBacktrack = false;
                if (sensitivityRetried)
                {
                    break;
                }
                // After both inner attempts fail, rewinds to the start, clears the sensitivity and
                // runs the inner part once more; a second outer failure ends the rule.
                sensitivityRetried = true;
                cur.Restore();
                sensitivity = savedSensitivity;
            }
            cur.Rollback();
            cur.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Ordered choice between a holdability and a returnability option. Both can start with
        /// WITH or WITHOUT, so "WITH RETURN" first fails as holdability at RETURN, rolls back, and
        /// is then parsed as returnability from the same start.
        /// </summary>
        protected virtual SqlCursorOption CursorOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> cur = default;
            int rootIndex = 0;
            if (s.MλAlloc(ref cur))
            {
                rootIndex = cur.RootIndex;
                cur.Save();
                SqlCursorHoldability holdability = CursorHoldability(cur.CreateFragment());
                if (FailOps.MλIsFail(holdability))
                {
                    cur.Rollback();
                }
                else
                {
                    cur.Sync();
                    cur.Commit();
                    cur.SyncParent();
                    return holdability;
                }
            }
            // Rewinds to the rule's start before the second alternative, using the rootIndex from
            // the first allocation.
            cur.Reset(rootIndex);
            if (s.MλAlloc(ref cur))
            {
                rootIndex = cur.RootIndex;
                cur.Save();
                SqlCursorReturnability returnability = CursorReturnability(cur.CreateFragment());
                if (FailOps.MλIsFail(returnability))
                {
                    cur.Rollback();
                }
                else
                {
                    cur.Sync();
                    cur.Commit();
                    cur.SyncParent();
                    return returnability;
                }
            }
            cur.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches one keyword: SENSITIVE, INSENSITIVE or ASENSITIVE, tried in that order. The rule
        /// rewinds to the start before each alternative and returns null if none matches or the
        /// input is empty.
        /// </summary>
        protected virtual SqlCursorSensitivity CursorSensitivity(in Fragment<Token> s)
        {
            CursorForFragment<Token> cur = default;
            int rootIndex = 0;
            if (s.MλAlloc(ref cur))
            {
                rootIndex = cur.RootIndex;
                if (cur.MoveNext())
                {
                    if (!(cur.Value != null && cur.Value.MλMatch(Tokens._SENSITIVE, this, default(RObjectType))))
                    {
                        MλFailed(cur.Value);
                    }
                    else
                    {
                        MλMatched(cur.Value);
                        Token sensitiveToken = cur.Value;
                        cur.SyncParent();
                        return CreateSensitiveCursor(sensitiveToken);
                    }
                }
            }
            cur.Reset(rootIndex);
            if (s.MλAlloc(ref cur))
            {
                rootIndex = cur.RootIndex;
                if (cur.MoveNext())
                {
                    if (!(cur.Value != null && cur.Value.MλMatch(Tokens._INSENSITIVE, this, default(RObjectType))))
                    {
                        MλFailed(cur.Value);
                    }
                    else
                    {
                        MλMatched(cur.Value);
                        Token insensitiveToken = cur.Value;
                        cur.SyncParent();
                        return CreateInsensitiveCursor(insensitiveToken);
                    }
                }
            }
            cur.Reset(rootIndex);
            if (s.MλAlloc(ref cur))
            {
                rootIndex = cur.RootIndex;
                if (cur.MoveNext())
                {
                    if (!(cur.Value != null && cur.Value.MλMatch(Tokens._ASENSITIVE, this, default(RObjectType))))
                    {
                        MλFailed(cur.Value);
                    }
                    else
                    {
                        MλMatched(cur.Value);
                        Token asensitiveToken = cur.Value;
                        cur.SyncParent();
                        return CreateAsensitiveCursor(asensitiveToken);
                    }
                }
            }
            cur.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses an optional NO followed by SCROLL. "NO SCROLL" binds both tokens; for "SCROLL"
        /// the NO test fails, the loop rewinds to the start, and SCROLL matches with noToken null.
        /// </summary>
        protected virtual SqlCursorScrollability CursorScrollability(in Fragment<Token> s)
        {
            CursorForFragment<Token> cur = default;
            int rootIndex = 0;
            Token noToken = null;
            Token scrollToken = null;
            Token savedNoToken = noToken;
            bool retried = false;
            bool tryScroll = false;
            if (s.MλAlloc(ref cur))
            {
                rootIndex = cur.RootIndex;
                // This mark lets the retry go back to the first token.
                cur.Save();
                if (!cur.MoveNext())
                {
                    // Empty input: the single remaining attempt is marked as the last, and its
                    // MoveNext fails at once.
                    retried = true;
                    tryScroll = true;
                }
                else
                {
                    savedNoToken = noToken;
                    if (!(cur.Value != null && cur.Value.MλMatch(Tokens._NO, this, default(RObjectType))))
                    {
                        MλFailed(cur.Value);
                    }
                    else
                    {
                        MλMatched(cur.Value);
                        noToken = cur.Value;
                        tryScroll = true;
                    }
                }
            }
            while (true)
            {
                // On the first pass tryScroll is true only if NO matched; otherwise control falls
                // through to the rewind below.
                if (tryScroll && cur.MoveNext())
                {
                    if (!(cur.Value != null && cur.Value.MλMatch(Tokens._SCROLL, this, default(RObjectType))))
                    {
                        MλFailed(cur.Value);
                    }
                    else
                    {
                        MλMatched(cur.Value);
                        scrollToken = cur.Value;
                        cur.SyncParent();
                        return CreateCursorScroll(noToken, scrollToken);
                    }
                }
                if (retried)
                {
                    break;
                }
                // Rewinds to before NO, forgets it, and tries SCROLL at the first token; "NO"
                // without SCROLL after it fails on this pass because the first token is NO.
                cur.Restore();
                retried = true;
                noToken = savedNoToken;
                tryScroll = true;
            }
            cur.Rollback();
            cur.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches WITH HOLD or WITHOUT HOLD as two keyword pairs. A first keyword without HOLD
        /// after it drops to the next alternative, which starts again from the rule's start.
        /// </summary>
        protected virtual SqlCursorHoldability CursorHoldability(in Fragment<Token> s)
        {
            CursorForFragment<Token> cur = default;
            int rootIndex = 0;
            if (s.MλAlloc(ref cur))
            {
                rootIndex = cur.RootIndex;
                if (cur.MoveNext())
                {
                    if (!(cur.Value != null && cur.Value.MλMatch(Tokens._WITH, this, default(RObjectType))))
                    {
                        MλFailed(cur.Value);
                    }
                    else
                    {
                        MλMatched(cur.Value);
                        Token withToken = cur.Value;
                        if (cur.MoveNext())
                        {
                            if (!(cur.Value != null && cur.Value.MλMatch(Tokens._HOLD, this, default(RObjectType))))
                            {
                                MλFailed(cur.Value);
                            }
                            else
                            {
                                MλMatched(cur.Value);
                                Token holdToken = cur.Value;
                                cur.SyncParent();
                                return CreateWithHold(withToken, holdToken);
                            }
                        }
                    }
                }
            }
            cur.Reset(rootIndex);
            if (s.MλAlloc(ref cur))
            {
                rootIndex = cur.RootIndex;
                if (cur.MoveNext())
                {
                    if (!(cur.Value != null && cur.Value.MλMatch(Tokens._WITHOUT, this, default(RObjectType))))
                    {
                        MλFailed(cur.Value);
                    }
                    else
                    {
                        MλMatched(cur.Value);
                        Token withoutToken = cur.Value;
                        if (cur.MoveNext())
                        {
                            if (!(cur.Value != null && cur.Value.MλMatch(Tokens._HOLD, this, default(RObjectType))))
                            {
                                MλFailed(cur.Value);
                            }
                            else
                            {
                                MλMatched(cur.Value);
                                Token holdToken = cur.Value;
                                cur.SyncParent();
                                return CreateWithoutHold(withoutToken, holdToken);
                            }
                        }
                    }
                }
            }
            cur.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Same shape as the holdability rule but with RETURN as the second keyword, accepting WITH
        /// RETURN or WITHOUT RETURN.
        /// </summary>
        protected virtual SqlCursorReturnability CursorReturnability(in Fragment<Token> s)
        {
            CursorForFragment<Token> cur = default;
            int rootIndex = 0;
            if (s.MλAlloc(ref cur))
            {
                rootIndex = cur.RootIndex;
                if (cur.MoveNext())
                {
                    if (!(cur.Value != null && cur.Value.MλMatch(Tokens._WITH, this, default(RObjectType))))
                    {
                        MλFailed(cur.Value);
                    }
                    else
                    {
                        MλMatched(cur.Value);
                        Token withToken = cur.Value;
                        if (cur.MoveNext())
                        {
                            if (!(cur.Value != null && cur.Value.MλMatch(Tokens._RETURN, this, default(RObjectType))))
                            {
                                MλFailed(cur.Value);
                            }
                            else
                            {
                                MλMatched(cur.Value);
                                Token returnToken = cur.Value;
                                cur.SyncParent();
                                return CreateWithReturn(withToken, returnToken);
                            }
                        }
                    }
                }
            }
            cur.Reset(rootIndex);
            if (s.MλAlloc(ref cur))
            {
                rootIndex = cur.RootIndex;
                if (cur.MoveNext())
                {
                    if (!(cur.Value != null && cur.Value.MλMatch(Tokens._WITHOUT, this, default(RObjectType))))
                    {
                        MλFailed(cur.Value);
                    }
                    else
                    {
                        MλMatched(cur.Value);
                        Token withoutToken = cur.Value;
                        if (cur.MoveNext())
                        {
                            if (!(cur.Value != null && cur.Value.MλMatch(Tokens._RETURN, this, default(RObjectType))))
                            {
                                MλFailed(cur.Value);
                            }
                            else
                            {
                                MλMatched(cur.Value);
                                Token returnToken = cur.Value;
                                cur.SyncParent();
                                return CreateWithoutReturn(withoutToken, returnToken);
                            }
                        }
                    }
                }
            }
            cur.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses CLOSE followed by a value from CloseStatementValue; both are required, and a
        /// missing one rewinds the rule and returns null.
        /// </summary>
        protected virtual ISqlTopLevelStatement CloseStatement(in Fragment<Token> s)
        {
            CursorForFragment<Token> cur = default;
            int rootIndex = 0;
            if (s.MλAlloc(ref cur))
            {
                rootIndex = cur.RootIndex;
                if (cur.MoveNext())
                {
                    if (!(cur.Value != null && cur.Value.MλMatch(Tokens._CLOSE, this, default(RObjectType))))
                    {
                        MλFailed(cur.Value);
                    }
                    else
                    {
                        MλMatched(cur.Value);
                        Token closeToken = cur.Value;
                        cur.Save();
                        // The value is parsed from a child fragment; when it fails, the rollback
                        // discards that attempt and the reset below undoes the matched CLOSE.
                        SqlCloseStatementValue closeValue = CloseStatementValue(cur.CreateFragment());
                        if (FailOps.MλIsFail(closeValue))
                        {
                            cur.Rollback();
                        }
                        else
                        {
                            cur.Sync();
                            cur.Commit();
                            cur.SyncParent();
                            return CreateCloseStatement(closeToken, closeValue);
                        }
                    }
                }
            }
            cur.Reset(rootIndex);
            return null;
        }
    }
}
