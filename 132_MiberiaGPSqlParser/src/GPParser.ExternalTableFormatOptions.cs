/*
 * Parses a format-option list of the kind the names describe for an external table, as a
 * backtracking grammar over a token stream. ExternalTableFormatOptionList matches an _LPAR token,
 * then an optional FormatOptionList, then an _RPAR token. FormatOptionList collects one or more
 * FormatOptions, and each FormatOptions call is an ordered choice over six forms, each parsed by
 * its own method. Every rule opens its own cursor on the fragment it is given and records the root
 * index; on any failure it resets to that root and returns null. Sub-rules run between a Save and
 * either a Rollback or a Sync plus Commit, so a failed attempt is undone before the next one
 * starts.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.GP.Sql.Ast;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using System.Collections.Generic;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using PgTokens = Miberia.Pg.Sql.Parser.Tokens;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.GP.Sql.Parser
{
    public partial class GPParser : PgParser
    {
        /// <summary>
        /// Matches _LPAR, then an optional option list, then _RPAR. If the option list fails, or it
        /// succeeds but no _RPAR follows it, the method restores to just after _LPAR and tries
        /// _RPAR alone once, giving a node with null options. Returns null if _LPAR is missing, or
        /// if no _RPAR can be matched on either attempt.
        /// </summary>
        protected virtual GPExternalTableFormatOptionList ExternalTableFormatOptionList(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            // Bit 0 records that the no-options fallback has already been tried, which caps the
            // loop below at two passes.
            uint state = 0u;
            int root = 0;
            Token openParen = null;
            GPFormatOptionsList parsedOptions = null;
            GPFormatOptionsList options = null;
            Token closeParen = null;
            // This is the value options falls back to. It is re-read from options just before the
            // option list is tried, while options is still null, so the fallback passes null to
            // CreateFormatOptionList.
            GPFormatOptionsList noOptions = options;
            // True when the next loop pass should test for _RPAR; false sends the pass straight to
            // the fallback.
            bool parseClose;

            if (!s.MλAlloc(ref cursor))
            {
                parseClose = false;
            }
            else
            {
                // Root index captured here so that every failing exit can reset the cursor to
                // where this rule began.
                root = cursor.c.RootIndex;
                // Empty input has no token to test against _LPAR, so the rule fails at once.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }
                // A null current value counts as no match. Either way, the token is reported
                // through MλMatched or MλFailed before the method goes on.
                bool matched = cursor.c.Value != null
                    && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType));
                if (!matched)
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                MλMatched(cursor.c.Value);
                openParen = cursor.c.Value;
                // First save point, taken right after _LPAR; the fallback's Restore returns here.
                cursor.c.Save();
                state &= ~1u;
                noOptions = options;
                // Second save point, owned by the option-list attempt. It is rolled back on
                // failure or committed on success, and the first save point stays in place for the
                // fallback.
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                parsedOptions = FormatOptionList(in fragment);
                // A failed option list does not fail the rule. Setting parseClose to false makes
                // the loop skip the _RPAR test and go to the fallback.
                if (parsedOptions.MλIsFail())
                {
                    cursor.c.Rollback();
                    parseClose = false;
                }
                else
                {
                    // Sync takes the position the sub-rule reached, and Commit drops the save
                    // point made for this attempt.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    options = parsedOptions;
                    parseClose = true;
                }
            }

            // At most two passes: the first with whatever options were parsed, the second after
            // Restore with none. Example: when the option list fails, pass one skips the _RPAR
            // test and sets bit 0, and pass two restores to after _LPAR and tests _RPAR there.
            while (true)
            {
                if (parseClose && cursor.c.MoveNext())
                {
                    bool matched = cursor.c.Value != null
                        && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType));
                    if (matched)
                    {
                        MλMatched(cursor.c.Value);
                        closeParen = cursor.c.Value;
                        // SyncParent appears only on success paths, after the rule's last token
                        // has been consumed.
                        cursor.c.SyncParent();
                        // The node gets the _LPAR token, the options (null after the fallback) and
                        // the _RPAR token.
                        return CreateFormatOptionList(openParen, options, closeParen);
                    }
                    MλFailed(cursor.c.Value);
                }
                // The fallback has already run, so both alternatives have failed.
                if ((state & 1u) != 0u)
                {
                    break;
                }
                state |= 1u;
                // Returns to the save point right after _LPAR, giving back the tokens taken by the
                // option list and by a mismatched _RPAR test.
                cursor.c.Restore();
                // Drops any options parsed on the first pass, so the fallback result carries null
                // options.
                options = noOptions;
                parseClose = true;
            }
            // Failing exit: undoes the outstanding save point and resets to the root before
            // returning null.
            cursor.c.Rollback();
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Collects one or more FormatOptions in sequence, with no separator token matched between
        /// them, and stops at the first option that fails. If no option matches, the rule returns
        /// null; otherwise the collected list goes to CreateFormatOptionsList.
        /// </summary>
        protected virtual GPFormatOptionsList FormatOptionList(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint state = 0u;
            int root = 0;
            GPExternalTableFormatOption option = null;
            IList<GPExternalTableFormatOption> options = null;
            // Length of the list after the last successful option; it is passed to SetLength
            // before the list is returned.
            int count = 0;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                // Bit 0 turns on after the first successful option and is what lets the rule
                // succeed; nothing inside the loop clears it.
                state &= ~1u;
                count = options == null ? 0 : options.Count;
                while (true)
                {
                    // Each option is tried from a fresh save point, so the final failed attempt is
                    // rolled back and the cursor stays just past the last option that parsed.
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    option = FormatOptions(in fragment);
                    if (option.MλIsFail())
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // AddBinding takes options by ref, so the list may be created by the first
                    // add; count is read afterwards and treats a null list as 0.
                    RuntimeOps.AddBinding<GPExternalTableFormatOption, GPExternalTableFormatOption>(ref options, option);
                    state |= 1u;
                    count = options == null ? 0 : options.Count;
                }
                // Example: three options parse and the fourth attempt fails, so bit 0 is set,
                // count is 3 and the three-item list is returned. If the very first attempt fails,
                // bit 0 is clear and control falls through to Reset and null.
                if ((state & 1u) != 0u)
                {
                    RuntimeOps.SetLength<GPExternalTableFormatOption>(options, count);
                    cursor.c.SyncParent();
                    return CreateFormatOptionsList(options);
                }
            }
            // Reached when no cursor could be opened or no option parsed.
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Ordered choice over six option forms: HEADER, a keyword with optional AS and a literal,
        /// FILL MISSING FIELDS, FORCE NOT NULL, FORCE QUOTE, and a general expression. Each
        /// alternative opens a fresh cursor on the same input s, and the first success is returned
        /// without trying the later ones. Reordering the branches changes which node wins when
        /// several forms match the same tokens.
        /// </summary>
        protected virtual GPExternalTableFormatOption FormatOptions(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int root = 0;
            Fragment<Token> fragment;

            GPFormatHeader header = null;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                header = FormatHeader(in fragment);
                if (header.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return header;
                }
            }
            // Resets to this alternative's root before the next alternative reallocates from s.
            cursor.c.Reset(root);

            GPFormatOptionsWithLiteral withLiteral = null;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                withLiteral = FormatOptionWithLiteral(in fragment);
                if (withLiteral.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return withLiteral;
                }
            }
            cursor.c.Reset(root);

            GPFormatFill fill = null;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                fill = FormatFill(in fragment);
                if (fill.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return fill;
                }
            }
            cursor.c.Reset(root);

            // FORCE NOT NULL and FORCE QUOTE both begin with FORCE. Each branch restarts from s,
            // so a FORCE consumed by a failed branch here does not block the FORCE QUOTE branch.
            GPFormatForceNotNull forceNotNull = null;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                forceNotNull = FormatForceNotNull(in fragment);
                if (forceNotNull.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return forceNotNull;
                }
            }
            cursor.c.Reset(root);

            GPFormatForceQuote forceQuote = null;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                forceQuote = FormatForceQuote(in fragment);
                if (forceQuote.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return forceQuote;
                }
            }
            cursor.c.Reset(root);

            // The general expression comes last, so input accepted by any keyword form above is
            // returned as that form before Expression is tried.
            GPFormatFormatter formatter = null;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                formatter = FormatFormatter(in fragment);
                if (formatter.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return formatter;
                }
            }
            cursor.c.Reset(root);
            // None of the six forms matched; the null return is what ends the collecting loop in
            // FormatOptionList.
            return null;
        }

        /// <summary>
        /// Matches the single HEADER token and wraps it with CreateFormatHeader; an empty fragment
        /// or any other token fails with null.
        /// </summary>
        protected virtual GPFormatHeader FormatHeader(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int root = 0;
            Token headerToken = null;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool matched = cursor.c.Value != null
                        && cursor.c.Value.MλMatch<RObjectType>(PgTokens._HEADER, this, default(RObjectType));
                    if (!matched)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        headerToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateFormatHeader(headerToken);
                    }
                }
            }
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Parses a keyword from FormatOptionsKeywords, then an optional AS, then a literal
        /// expression. If AS is present, it first tries the literal after AS. If that fails, or the
        /// token after the keyword is not AS, it restores to just after the keyword and tries the
        /// literal with asToken null. Example: keyword then literal with no AS: the AS test fails,
        /// pass one skips the literal, and pass two restores and parses the literal, giving a node
        /// whose AS token is null.
        /// </summary>
        protected virtual GPFormatOptionsWithLiteral FormatOptionWithLiteral(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            // Bit 0 means the no-AS attempt is under way or no retry is possible, which limits the
            // loop to two passes.
            uint state = 0u;
            int root = 0;
            Token parsedKeyword = null;
            Token keyword = null;
            Token asToken = null;
            SqlExpr parsedLiteral = null;
            SqlExpr literal = null;
            // Null at this point; on the fallback asToken is reset to it, so the result has no AS
            // token.
            Token noAsToken = asToken;
            Fragment<Token> fragment;
            bool parseLiteral;

            if (!s.MλAlloc(ref cursor))
            {
                parseLiteral = false;
            }
            else
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                parsedKeyword = FormatOptionsKeywords(in fragment);
                // Without a recognised keyword nothing else in this rule can match, so it fails at
                // once.
                if (parsedKeyword.MλIsFail())
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(root);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                keyword = parsedKeyword;
                // Save point right after the keyword; the Restore in the loop comes back here to
                // retry without AS.
                cursor.c.Save();
                // No token after the keyword: bit 0 is set so no retry happens, but the literal is
                // still tried once from here before the rule gives up.
                if (!cursor.c.MoveNext())
                {
                    state |= 1u;
                    parseLiteral = true;
                }
                else
                {
                    state &= ~1u;
                    noAsToken = asToken;
                    bool matched = cursor.c.Value != null
                        && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType));
                    // Not AS: parseLiteral is false, so the first pass goes straight to the retry,
                    // which parses the literal starting from the token just tested.
                    if (!matched)
                    {
                        MλFailed(cursor.c.Value);
                        parseLiteral = false;
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        asToken = cursor.c.Value;
                        parseLiteral = true;
                    }
                }
            }

            while (true)
            {
                // LiteralExpression takes its fragment by ref, unlike this class's own rules,
                // which take in parameters.
                if (parseLiteral)
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    parsedLiteral = LiteralExpression(ref fragment);
                    if (parsedLiteral.MλIsFail())
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        literal = parsedLiteral;
                        cursor.c.SyncParent();
                        return CreateFormatOptionWithLiteral(keyword, asToken, literal);
                    }
                }
                // The second pass is done, or no retry was allowed, so the rule gives up.
                if ((state & 1u) != 0u)
                {
                    break;
                }
                // Back to just after the keyword; an AS consumed on the first pass is discarded
                // here along with asToken.
                cursor.c.Restore();
                state |= 1u;
                asToken = noAsToken;
                parseLiteral = true;
            }
            // Undoes the save point taken after the keyword and resets to the root before
            // returning null.
            cursor.c.Rollback();
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Matches FILL, MISSING and FIELDS in that order. The first missing or mismatched token
        /// ends the match, and the rule resets to its root and returns null. FILL and MISSING are
        /// checked against the unqualified Tokens class, FIELDS against PgTokens.
        /// </summary>
        protected virtual GPFormatFill FormatFill(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int root = 0;
            Token fillToken = null;
            Token missingToken = null;
            Token fieldsToken = null;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool fillMatched = cursor.c.Value != null
                        && cursor.c.Value.MλMatch<RObjectType>(Tokens._FILL, this, default(RObjectType));
                    if (!fillMatched)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        fillToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool missingMatched = cursor.c.Value != null
                                && cursor.c.Value.MλMatch<RObjectType>(Tokens._MISSING, this, default(RObjectType));
                            if (!missingMatched)
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                missingToken = cursor.c.Value;
                                if (cursor.c.MoveNext())
                                {
                                    bool fieldsMatched = cursor.c.Value != null
                                        && cursor.c.Value.MλMatch<RObjectType>(PgTokens._FIELDS, this, default(RObjectType));
                                    if (!fieldsMatched)
                                    {
                                        MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(cursor.c.Value);
                                        fieldsToken = cursor.c.Value;
                                        cursor.c.SyncParent();
                                        return CreateFormatFill(fillToken, missingToken, fieldsToken);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Matches FORCE, then a NotNullClause, then a NameList, with no optional parts, and passes
        /// all three to CreateFormatForceNotNull. A failure in either sub-rule falls through to
        /// Reset and null.
        /// </summary>
        protected virtual GPFormatForceNotNull FormatForceNotNull(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int root = 0;
            Token forceToken = null;
            SqlNotNullClause parsedNotNull = null;
            SqlNotNullClause notNull = null;
            SqlNameList parsedNames = null;
            SqlNameList names = null;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool matched = cursor.c.Value != null
                        && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._FORCE, this, default(RObjectType));
                    if (!matched)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        forceToken = cursor.c.Value;
                        // Save before the sub-rule so its partial progress can be rolled back if
                        // it fails.
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        parsedNotNull = NotNullClause(ref fragment);
                        if (parsedNotNull.MλIsFail())
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            notNull = parsedNotNull;
                            // The name list gets its own save point, opened after the first one is
                            // committed, so each sub-rule is undone separately.
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            parsedNames = NameList(ref fragment);
                            if (parsedNames.MλIsFail())
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                names = parsedNames;
                                cursor.c.SyncParent();
                                return CreateFormatForceNotNull(forceToken, notNull, names);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Matches FORCE and QUOTE, then whatever NamesOrAsterisk accepts; any mismatch resets to
        /// the root and returns null.
        /// </summary>
        protected virtual GPFormatForceQuote FormatForceQuote(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int root = 0;
            Token forceToken = null;
            Token quoteToken = null;
            GPFormatNamesOrAsterisk parsedColumns = null;
            GPFormatNamesOrAsterisk columns = null;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool forceMatched = cursor.c.Value != null
                        && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._FORCE, this, default(RObjectType));
                    if (!forceMatched)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        forceToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool quoteMatched = cursor.c.Value != null
                                && cursor.c.Value.MλMatch<RObjectType>(PgTokens._QUOTE, this, default(RObjectType));
                            if (!quoteMatched)
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                quoteToken = cursor.c.Value;
                                cursor.c.Save();
                                Fragment<Token> fragment = cursor.c.CreateFragment();
                                parsedColumns = NamesOrAsterisk(in fragment);
                                if (parsedColumns.MλIsFail())
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    columns = parsedColumns;
                                    cursor.c.SyncParent();
                                    return CreateFormatForceQuote(forceToken, quoteToken, columns);
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Ordered choice: a name list is tried first and the _TIMES form second, each from a fresh
        /// cursor on s. The node returned is the one built by the branch that matched.
        /// </summary>
        protected virtual GPFormatNamesOrAsterisk NamesOrAsterisk(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int root = 0;
            Fragment<Token> fragment;

            GPFormatNames names = null;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                names = FormatForceNames(in fragment);
                if (names.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return names;
                }
            }
            // Resets before the second branch reallocates from s.
            cursor.c.Reset(root);

            GPFormatAsterisk asterisk = null;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                asterisk = FormatForceAsterisk(in fragment);
                if (asterisk.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return asterisk;
                }
            }
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Matches one _TIMES token and wraps it with CreateFormatForceAsterisk; anything else
        /// fails with null.
        /// </summary>
        protected virtual GPFormatAsterisk FormatForceAsterisk(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int root = 0;
            Token asteriskToken = null;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool matched = cursor.c.Value != null
                        && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._TIMES, this, default(RObjectType));
                    if (!matched)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        asteriskToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateFormatForceAsterisk(asteriskToken);
                    }
                }
            }
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Wraps a NameList via CreateFormatForceNames; returns null when NameList fails or no
        /// cursor can be opened.
        /// </summary>
        protected virtual GPFormatNames FormatForceNames(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int root = 0;
            SqlNameList parsedNames = null;
            SqlNameList names = null;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                parsedNames = NameList(ref fragment);
                if (parsedNames.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    names = parsedNames;
                    cursor.c.SyncParent();
                    return CreateFormatForceNames(names);
                }
            }
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Accepts any Expression as an option and wraps it with CreateFormatFormatter. As the last
        /// alternative in FormatOptions, it runs only after every keyword form has failed.
        /// </summary>
        protected virtual GPFormatFormatter FormatFormatter(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int root = 0;
            SqlExpr parsedExpression = null;
            SqlExpr expression = null;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                parsedExpression = Expression(ref fragment);
                if (parsedExpression.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    expression = parsedExpression;
                    cursor.c.SyncParent();
                    return CreateFormatFormatter(expression);
                }
            }
            // Failing exit shared by a failed Expression and a cursor that could not be opened.
            cursor.c.Reset(root);
            return null;
        }
    }
}
