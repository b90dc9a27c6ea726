/*
 * Recognizes the XMLPARSE and XMLVALIDATE calls, their PRESERVE/STRIP and namespace sub-clauses,
 * and the alternatives of a DROP STATISTICS statement, and builds AST nodes through the Create*
 * factory methods. Each rule method opens a cursor over its input fragment and tests tokens one at
 * a time through AcceptToken. Nested or optional parts are handed to sub-rules on a fragment cut
 * at the current position; the rule takes over their progress on success and rolls back on
 * failure. Alternatives are tried in a fixed order and the first full match wins. On total failure
 * a method rewinds to its root index and returns null, which is the failure value that callers
 * test with MλIsFail.
 */
using System.Collections.Generic;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;

using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using ReferenceFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// Matches XMLPARSE ( kind expr PRESERVE|STRIP WHITESPACE ), where kind is DOCUMENT or
        /// CONTENT. DOCUMENT is tried first. If any later part fails, the cursor is restored to the
        /// kind token and CONTENT is tested on that same token. For example, XMLPARSE ( CONTENT doc
        /// STRIP WHITESPACE ) fails the DOCUMENT test and then succeeds on the second loop pass.
        /// Returns null when neither kind reaches the closing parenthesis.
        /// </summary>
        protected virtual TdXmlParse XmlParse(in Fragment<Token> s)
        {
            CursorForFragment<Token> cs = default(CursorForFragment<Token>);
            int rootIndex = 0;
            bool contentTried = false;
            bool kindMatched;
            Token xmlParseKeyword = null;
            Token lPar = null;
            Token kindKeyword = null;
            SqlExpr xmlExpr = null;
            TdPreserveOrStrip preserveStrip = null;
            Token whitespace = null;
            Token rPar = null;
            // When the fragment yields a cursor, the fixed head XMLPARSE ( is consumed token by
            // token. A mismatch or end of input rewinds to the root index and returns null.
            if (s.MλAlloc(ref cs))
            {
                // The root index is kept so that every failure path can rewind the cursor to where
                // this rule started.
                rootIndex = cs.c.RootIndex;
                if (!cs.c.MoveNext()
                    || !AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(Tokens._XMLPARSE, this, default(RObjectType))))
                {
                    cs.c.Reset(rootIndex);
                    return null;
                }
                xmlParseKeyword = cs.c.Value;
                if (!cs.c.MoveNext()
                    || !AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType))))
                {
                    cs.c.Reset(rootIndex);
                    return null;
                }
                lPar = cs.c.Value;
                if (!cs.c.MoveNext())
                {
                    cs.c.Reset(rootIndex);
                    return null;
                }
                // Marks the position of the kind token. Both the DOCUMENT attempt and the later
                // CONTENT attempt start from here through Restore.
                cs.c.Save();
                kindMatched = AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(Tokens._DOCUMENT, this, default(RObjectType)));
            }
            else
            {
                cs.c.Restore();
                kindMatched = false;
            }

            // Runs at most twice: once for DOCUMENT, and once more for CONTENT after contentTried
            // is set.
            while (true)
            {
                if (kindMatched)
                {
                    kindKeyword = cs.c.Value;
                    cs.c.Save();
                    // The expression is parsed on a fragment cut at the current position. On
                    // success, Sync and Commit take over its progress; on failure, Rollback
                    // discards it.
                    Fragment<Token> fragment = cs.c.CreateFragment();
                    SqlExpr expr = Expression(ref fragment);
                    if (ReferenceFail.MλIsFail<SqlExpr>(expr))
                    {
                        cs.c.Rollback();
                    }
                    else
                    {
                        cs.c.Sync();
                        cs.c.Commit();
                        xmlExpr = expr;
                        cs.c.Save();
                        fragment = cs.c.CreateFragment();
                        // The PRESERVE or STRIP option is required at this point. A failed result
                        // ends this kind attempt.
                        TdPreserveOrStrip option = PreserveOrStrip(in fragment);
                        if (ReferenceFail.MλIsFail<TdPreserveOrStrip>(option))
                        {
                            cs.c.Rollback();
                        }
                        else
                        {
                            cs.c.Sync();
                            cs.c.Commit();
                            preserveStrip = option;
                            // WHITESPACE and then ) must follow directly. If either is missing,
                            // control falls through to the Restore below with no closing node
                            // built.
                            if (cs.c.MoveNext()
                                && AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(Tokens._WHITESPACE, this, default(RObjectType))))
                            {
                                whitespace = cs.c.Value;
                                if (cs.c.MoveNext()
                                    && AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType))))
                                {
                                    rPar = cs.c.Value;
                                    // SyncParent passes the consumed span up to the caller's
                                    // fragment before the node is built.
                                    cs.c.SyncParent();
                                    return CreateXmlParse(xmlParseKeyword, lPar, kindKeyword, xmlExpr, preserveStrip, whitespace, rPar);
                                }
                            }
                        }
                    }
                    // Returns to the saved kind-token position, so the next keyword test looks at
                    // the same token again.
                    cs.c.Restore();
                }
                if (contentTried)
                {
                    break;
                }
                contentTried = true;
                // There is no MoveNext here: CONTENT is tested on the token that was just tried as
                // DOCUMENT.
                kindMatched = AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(AnsiTokens._CONTENT, this, default(RObjectType)));
            }

            // Both kinds failed, so the saved kind position is discarded and the cursor rewinds to
            // the rule's start.
            cs.c.Rollback();
            cs.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches a single PRESERVE or STRIP keyword. PRESERVE is tested first, then STRIP is
        /// tested on the same token without advancing. For input STRIP, the first test reports a
        /// failure and the second reports a match. Returns null and rewinds when neither matches.
        /// </summary>
        protected virtual TdPreserveOrStrip PreserveOrStrip(in Fragment<Token> s)
        {
            CursorForFragment<Token> cs = default(CursorForFragment<Token>);
            int rootIndex = 0;
            bool matched;
            if (s.MλAlloc(ref cs))
            {
                rootIndex = cs.c.RootIndex;
                if (!cs.c.MoveNext())
                {
                    cs.c.Reset(rootIndex);
                    return null;
                }
                cs.c.Save();
                matched = AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(AnsiTokens._PRESERVE, this, default(RObjectType)));
            }
            else
            {
                cs.c.Restore();
                matched = false;
            }

            if (!matched)
            {
                matched = AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(Tokens._STRIP, this, default(RObjectType)));
            }
            // Neither keyword matched, so the saved position is dropped and the cursor rewinds to
            // the start.
            if (!matched)
            {
                cs.c.Rollback();
                cs.c.Reset(rootIndex);
                return null;
            }

            Token keyword = cs.c.Value;
            // Passes the one consumed token up to the caller's fragment before the node is
            // created.
            cs.c.SyncParent();
            return CreatePreserveOrStrip(keyword);
        }

        /// <summary>
        /// Matches XMLVALIDATE ( kind expr ACCORDING TO XMLSCHEMA VALUE expr [namespace clause]
        /// [ELEMENT expr] ), trying kind as CONTENT, DOCUMENT and SEQUENCE in that order. The
        /// optional parts are handled by backtracking: with a namespace before without, and with
        /// ELEMENT before without, so up to four tails are tried per kind. Unlike XmlParse, a
        /// fragment that yields no cursor returns null at once.
        /// </summary>
        protected virtual TdXmlValidate XmlValidate(in Fragment<Token> s)
        {
            CursorForFragment<Token> cs = default(CursorForFragment<Token>);
            Token xmlValidateKeyword = null;
            Token lPar = null;
            Token contentKeyword = null;
            SqlExpr content = null;
            Token accordingKeyword = null;
            Token toKeyword = null;
            Token xmlSchemaKeyword = null;
            Token valueKeyword = null;
            SqlExpr schema = null;
            TdNamespaceOrNo namespaceValue = null;
            TdNamespaceOrNo namespaceBackup = null;
            Token elementKeyword = null;
            SqlExpr elementExpr = null;
            Token savedElementKeyword = null;
            SqlExpr savedElementExpr = null;
            Token rPar = null;
            bool documentTried = false;
            bool sequenceTried = false;
            if (!s.MλAlloc(ref cs))
            {
                return null;
            }
            int rootIndex = cs.c.RootIndex;
            if (!cs.c.MoveNext()
                || !AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(Tokens._XMLVALIDATE, this, default(RObjectType))))
            {
                cs.c.Reset(rootIndex);
                return null;
            }
            xmlValidateKeyword = cs.c.Value;
            if (!cs.c.MoveNext()
                || !AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType))))
            {
                cs.c.Reset(rootIndex);
                return null;
            }
            lPar = cs.c.Value;
            if (!cs.c.MoveNext())
            {
                cs.c.Reset(rootIndex);
                return null;
            }
            // Saved position of the kind token. Each kind attempt ends with a Restore back to
            // here.
            cs.c.Save();
            bool kindMatched = AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(AnsiTokens._CONTENT, this, default(RObjectType)));

            // Outer loop over the three kinds. The documentTried and sequenceTried flags stop it
            // once each kind has been tested.
            while (true)
            {
                if (kindMatched)
                {
                    contentKeyword = cs.c.Value;
                    // headParsed becomes true only when the content expression, ACCORDING TO
                    // XMLSCHEMA VALUE and the schema expression have all parsed. Only then are the
                    // optional tail clauses tried.
                    bool headParsed = false;
                    cs.c.Save();
                    Fragment<Token> fragment = cs.c.CreateFragment();
                    SqlExpr expr = Expression(ref fragment);
                    if (ReferenceFail.MλIsFail<SqlExpr>(expr))
                    {
                        cs.c.Rollback();
                    }
                    else
                    {
                        cs.c.Sync();
                        cs.c.Commit();
                        content = expr;
                        if (cs.c.MoveNext()
                            && AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(Tokens._ACCORDING, this, default(RObjectType))))
                        {
                            accordingKeyword = cs.c.Value;
                            if (cs.c.MoveNext()
                                && AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(AnsiTokens._TO_, this, default(RObjectType))))
                            {
                                toKeyword = cs.c.Value;
                                if (cs.c.MoveNext()
                                    && AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(Tokens._XMLSCHEMA, this, default(RObjectType))))
                                {
                                    xmlSchemaKeyword = cs.c.Value;
                                    if (cs.c.MoveNext()
                                        && AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(AnsiTokens._VALUE, this, default(RObjectType))))
                                    {
                                        valueKeyword = cs.c.Value;
                                        cs.c.Save();
                                        fragment = cs.c.CreateFragment();
                                        expr = Expression(ref fragment);
                                        if (ReferenceFail.MλIsFail<SqlExpr>(expr))
                                        {
                                            cs.c.Rollback();
                                        }
                                        else
                                        {
                                            cs.c.Sync();
                                            cs.c.Commit();
                                            schema = expr;
                                            headParsed = true;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (headParsed)
                    {
                        cs.c.Save();
                        bool namespaceRetried = false;
                        // namespaceBackup keeps the value from before this attempt, so that the
                        // no-namespace retry can put it back.
                        namespaceBackup = namespaceValue;
                        cs.c.Save();
                        fragment = cs.c.CreateFragment();
                        // If no namespace clause parses, atElement starts false. The first inner
                        // pass is then skipped and only the no-namespace pass runs.
                        TdNamespaceOrNo parsedNamespace = NamespaceOrNo(in fragment);
                        bool atElement;
                        if (ReferenceFail.MλIsFail<TdNamespaceOrNo>(parsedNamespace))
                        {
                            cs.c.Rollback();
                            atElement = false;
                        }
                        else
                        {
                            cs.c.Sync();
                            cs.c.Commit();
                            namespaceValue = parsedNamespace;
                            atElement = true;
                        }

                        // Runs at most twice: first with the parsed namespace clause, if there is
                        // one, then, after Restore, as if the clause were absent.
                        while (true)
                        {
                            if (atElement)
                            {
                                // Saved position before the optional ELEMENT clause. The retry
                                // without ELEMENT restores to here.
                                cs.c.Save();
                                bool elementRetried = false;
                                bool tryClose = false;
                                // At end of input nothing can follow, so both flags are set. The
                                // close test below then fails and the loop stops at once.
                                if (!cs.c.MoveNext())
                                {
                                    elementRetried = true;
                                    tryClose = true;
                                }
                                else
                                {
                                    // The element state is copied so it can be undone if the
                                    // ELEMENT branch does not lead to a closing parenthesis.
                                    savedElementExpr = elementExpr;
                                    savedElementKeyword = elementKeyword;
                                    // tryClose is set only if ELEMENT and its expression both
                                    // parse. Otherwise the first close test is skipped and the
                                    // retry without ELEMENT runs.
                                    if (AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(AnsiTokens._ELEMENT, this, default(RObjectType))))
                                    {
                                        elementKeyword = cs.c.Value;
                                        cs.c.Save();
                                        fragment = cs.c.CreateFragment();
                                        expr = Expression(ref fragment);
                                        if (ReferenceFail.MλIsFail<SqlExpr>(expr))
                                        {
                                            cs.c.Rollback();
                                        }
                                        else
                                        {
                                            cs.c.Sync();
                                            cs.c.Commit();
                                            elementExpr = expr;
                                            tryClose = true;
                                        }
                                    }
                                }

                                // At most two passes are made. The first tests for ) after ELEMENT
                                // expr; the second, after Restore, tests for ) in place of
                                // ELEMENT. For example, with input … VALUE s ) the ELEMENT test
                                // fails on ). The retry then restores and matches that ) as the
                                // closing parenthesis.
                                while (true)
                                {
                                    if (tryClose
                                        && cs.c.MoveNext()
                                        && AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType))))
                                    {
                                        rPar = cs.c.Value;
                                        cs.c.SyncParent();
                                        return CreateXmlValidate(
                                            xmlValidateKeyword,
                                            lPar,
                                            contentKeyword,
                                            content,
                                            accordingKeyword,
                                            toKeyword,
                                            xmlSchemaKeyword,
                                            valueKeyword,
                                            schema,
                                            namespaceValue,
                                            elementKeyword,
                                            elementExpr,
                                            rPar);
                                    }
                                    // The variant without ELEMENT has already been tried, so this
                                    // namespace pass gives up.
                                    if (elementRetried)
                                    {
                                        break;
                                    }
                                    elementRetried = true;
                                    // Goes back to before the ELEMENT attempt and undoes any
                                    // element values it set.
                                    cs.c.Restore();
                                    elementExpr = savedElementExpr;
                                    elementKeyword = savedElementKeyword;
                                    tryClose = true;
                                }
                                // Neither element variant closed, so the element save point is
                                // discarded.
                                cs.c.Rollback();
                            }
                            // Both the with-namespace and without-namespace passes have been
                            // tried.
                            if (namespaceRetried)
                            {
                                break;
                            }
                            namespaceRetried = true;
                            // Second namespace pass: returns to the position before the namespace
                            // clause and forgets the parsed value.
                            cs.c.Restore();
                            namespaceValue = namespaceBackup;
                            atElement = true;
                        }
                        cs.c.Rollback();
                    }
                    // Puts the cursor back on the kind token for the next kind test.
                    cs.c.Restore();
                }

                // After a failed attempt the cursor is back on the kind token, so DOCUMENT and
                // then SEQUENCE are tested on it without advancing. The loop continues only when
                // one of them matches.
                if (!documentTried)
                {
                    documentTried = true;
                    kindMatched = AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(Tokens._DOCUMENT, this, default(RObjectType)));
                    if (kindMatched)
                    {
                        continue;
                    }
                }
                if (!sequenceTried)
                {
                    sequenceTried = true;
                    kindMatched = AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(AnsiTokens._SEQUENCE, this, default(RObjectType)));
                    if (kindMatched)
                    {
                        continue;
                    }
                }
                break;
            }

            // All kinds are exhausted, so the kind save point is dropped and the cursor rewinds to
            // where this rule started.
            cs.c.Rollback();
            cs.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches either NO NAMESPACE or NAMESPACE followed by an expression. Each alternative
        /// allocates a fresh cursor from the same fragment after a Reset to the root index, so the
        /// second starts from the same token as the first. Returns null if neither matches.
        /// </summary>
        protected virtual TdNamespaceOrNo NamespaceOrNo(in Fragment<Token> s)
        {
            CursorForFragment<Token> cs = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cs))
            {
                rootIndex = cs.c.RootIndex;
                // NO must be directly followed by NAMESPACE. A lone NO fails this alternative.
                if (cs.c.MoveNext()
                    && AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(AnsiTokens._NO, this, default(RObjectType))))
                {
                    Token noKeyword = cs.c.Value;
                    if (cs.c.MoveNext()
                        && AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(Tokens._NAMESPACE, this, default(RObjectType))))
                    {
                        Token namespaceKeyword = cs.c.Value;
                        cs.c.SyncParent();
                        return CreateNoNamespace(noKeyword, namespaceKeyword);
                    }
                }
            }
            // Rewinds so the NAMESPACE expr alternative sees the same first token.
            cs.c.Reset(rootIndex);

            if (s.MλAlloc(ref cs))
            {
                rootIndex = cs.c.RootIndex;
                if (cs.c.MoveNext()
                    && AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(Tokens._NAMESPACE, this, default(RObjectType))))
                {
                    Token keyword = cs.c.Value;
                    cs.c.Save();
                    Fragment<Token> fragment = cs.c.CreateFragment();
                    // The expression after NAMESPACE is required. If it fails, the rule falls
                    // through and returns null.
                    SqlExpr sqlExpression = Expression(ref fragment);
                    if (ReferenceFail.MλIsFail<SqlExpr>(sqlExpression))
                    {
                        cs.c.Rollback();
                    }
                    else
                    {
                        cs.c.Sync();
                        cs.c.Commit();
                        cs.c.SyncParent();
                        return CreateNamespaceXml(keyword, sqlExpression);
                    }
                }
            }
            cs.c.Reset(rootIndex);

            return null;
        }

        /// <summary>
        /// Parses what follows the DROP token of a DROP STATISTICS statement. The caller has
        /// already consumed that token and passes it in to be stored in the node. Three
        /// alternatives are tried in order, each on a fresh cursor over the same fragment. They are
        /// DropStatisticsColumnAfter, then StatisticsStat with a CollectExpr list, ON and
        /// TdTemporaryOptional, then DropStatisticsWithoutCollectExpr. The first that succeeds is
        /// returned, or null if none does.
        /// </summary>
        protected SqlDataDefinitionLanguage DropStatistics(Token drop, in Fragment<Token> s)
        {
            CursorForFragment<Token> cs = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref cs))
            {
                rootIndex = cs.c.RootIndex;
                cs.c.Save();
                fragment = cs.c.CreateFragment();
                // Each alternative runs as a sub-rule on a fragment cut at the start. On success
                // its progress is taken over and passed to the caller through SyncParent.
                TdDropStatisticsIndexAtEnd withColumnAfter = DropStatisticsColumnAfter(drop, in fragment);
                if (ReferenceFail.MλIsFail<TdDropStatisticsIndexAtEnd>(withColumnAfter))
                {
                    cs.c.Rollback();
                }
                else
                {
                    cs.c.Sync();
                    cs.c.Commit();
                    cs.c.SyncParent();
                    return withColumnAfter;
                }
            }
            // Rewinds before the next alternative so it sees the same tokens.
            cs.c.Reset(rootIndex);

            if (s.MλAlloc(ref cs))
            {
                rootIndex = cs.c.RootIndex;
                cs.c.Save();
                fragment = cs.c.CreateFragment();
                // The second alternative begins with the statistics keyword part. Its failure
                // rolls back and moves on to the third alternative.
                TdStatisticsStat stat = StatisticsStat(in fragment);
                if (ReferenceFail.MλIsFail<TdStatisticsStat>(stat))
                {
                    cs.c.Rollback();
                }
                else
                {
                    cs.c.Sync();
                    cs.c.Commit();
                    cs.c.Save();
                    fragment = cs.c.CreateFragment();
                    // Seq fills cexprs and commaTokens through ref. It calls CollectExpr for each
                    // element, with COMMA as the separator. Both lists are then handed to
                    // CreateDropStatistics together with the ON keyword.
                    IList<TdCollectExpr> cexprs = null;
                    IList<Token> commaTokens = null;
                    // Seq's boolean result is checked with the nullable fail test, not the
                    // reference one used for node results.
                    if (NullableFail.MλIsFail<bool>(
                        Seq<TdCollectExpr, TdParser>(
                            this,
                            ref fragment,
                            new BaseParser.SequenceElementParser<TdCollectExpr, TdParser>(
                                (TdParser p, Fragment<Token> s2) =>
                                {
                                    return p.CollectExpr(in s2);
                                }),
                            AnsiTokens._COMMA,
                            ref cexprs,
                            ref commaTokens,
                            false,
                            0,
                            int.MaxValue)))
                    {
                        cs.c.Rollback();
                    }
                    else
                    {
                        cs.c.Sync();
                        cs.c.Commit();
                        // ON is required after the list. If it is missing, this alternative ends
                        // without a rollback, and the Reset below rewinds anyway.
                        if (cs.c.MoveNext()
                            && AcceptToken(cs.c.Value, cs.c.Value is not null && cs.c.Value.MλMatch<RObjectType>(AnsiTokens._ON, this, default(RObjectType))))
                        {
                            Token onKeyword = cs.c.Value;
                            cs.c.Save();
                            fragment = cs.c.CreateFragment();
                            // The temporary part is parsed as a sub-rule. The statement node is
                            // built only when it succeeds.
                            TdTemporary optionalTemporary = TdTemporaryOptional(in fragment);
                            if (ReferenceFail.MλIsFail<TdTemporary>(optionalTemporary))
                            {
                                cs.c.Rollback();
                            }
                            else
                            {
                                cs.c.Sync();
                                cs.c.Commit();
                                cs.c.SyncParent();
                                return CreateDropStatistics(drop, stat, cexprs, commaTokens, onKeyword, optionalTemporary);
                            }
                        }
                    }
                }
            }
            // Rewinds so the last alternative starts from the same token as the first two.
            cs.c.Reset(rootIndex);

            if (s.MλAlloc(ref cs))
            {
                rootIndex = cs.c.RootIndex;
                cs.c.Save();
                fragment = cs.c.CreateFragment();
                TdDropStatisticsIndexAtEnd withoutCollectExpr = DropStatisticsWithoutCollectExpr(drop, in fragment);
                if (ReferenceFail.MλIsFail<TdDropStatisticsIndexAtEnd>(withoutCollectExpr))
                {
                    cs.c.Rollback();
                }
                else
                {
                    cs.c.Sync();
                    cs.c.Commit();
                    cs.c.SyncParent();
                    return withoutCollectExpr;
                }
            }
            // No alternative matched, so the cursor is left at the rule's start.
            cs.c.Reset(rootIndex);

            return null;
        }

        /// <summary>
        /// Reports every keyword test to the matcher runtime, calling MλMatched on success and
        /// MλFailed otherwise. It then returns the flag unchanged so it can sit inside an if
        /// condition. The callers' predicates check for a null token first, so a null current token
        /// counts as a failure and is passed to MλFailed.
        /// </summary>
        private bool AcceptToken(Token current, bool matched)
        {
            if (matched)
            {
                MλMatched(current);
            }
            else
            {
                MλFailed(current);
            }
            return matched;
        }
    }
}
