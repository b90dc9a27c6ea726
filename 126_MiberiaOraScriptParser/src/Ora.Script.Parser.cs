/*
 * Backtracking recursive-descent rules that turn fragments of the token stream into AST nodes for
 * prompt, archive-log, attribute and btitle commands and their options. Each rule allocates a
 * cursor over its input fragment, notes the start index in p0, tries its alternatives between Save
 * and Rollback or Commit, and on success calls SyncParent and builds the node through a Create*
 * factory. On failure it resets the cursor to p0 and returns null, so the caller can try another
 * rule on the same tokens. Sub-rules such as LiteralExpr, AttributeOption and TitleOption receive
 * a fresh fragment from the current cursor position. A local bit mask m0 records which fallback
 * alternatives a rule has already tried, so its retry loops end.
 */
using System.Collections.Generic;

using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;

using SnowFlake.Common.Script.Ast;
using Miberia.Ora.Script.Ast;

namespace Miberia.Ora.Script.Parser
{
    public partial class
    ScriptParser
    :
    BaseParser<OrasSource>,
    IScriptParser
    {
        /// <summary>
        /// Parses a prompt clause: the _PROMPT keyword, or else its _PRO short form, followed by
        /// one literal expression; returns the clause built from the keyword token and the literal,
        /// or null.
        /// </summary>
        protected OrasAcceptPromptClause PromptClause
        (
        in Fragment<Token> s
        )
        {
            #pragma warning disable CS0219
            CursorForFragment<
                Token
                > c = default(CursorForFragment<
                Token
                >);
            uint m0 = 0u;
            int p0 = 0;
            Token id1 = default(
                Token                                                             );
            // Variable declarations.
            // Literal expression.
            OrasLiteralExpr  
                litId1 =
                default(OrasLiteralExpr);
            #pragma warning restore CS0219
            OrasLiteralExpr  
                litId1T = default;
            bool keyword = false;
            // A failed allocation skips the keyword check, so keyword stays false and the loop
            // below goes straight to the _PRO fallback.
            if (s.MλAlloc(ref c))
            {
                p0 = c.c.RootIndex;
                // With no first token nothing can match, so the rule resets to its start index and
                // fails at once.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(p0);
                    return null;
                }
                c.c.Save();
                // Bit 0 of m0 records that the _PRO fallback has been tried; it is cleared here so
                // that fallback gets exactly one chance.
                m0&=0xFFFFFFFEu;
                keyword = c.c.Value?.MλMatch<RObjectType>(Tokens._PROMPT, this, default(RObjectType)) == true;
                if (keyword)
                {
                    this.MλMatched(c.c.Value);
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }
            else
            {
                c.c.Restore();
            }
            // Runs at most twice: once for the keyword found first, and once more after a _PRO
            // match sends control back through continue.
            while (true)
            {
                if (keyword)
                {
                    // The keyword token is captured before the literal attempt, because the cursor
                    // moves past it once the literal is parsed.
                    id1=c.c.Value;
                    c.c.Save();
                    Fragment<Token> cFrag = c.c.CreateFragment();
                    litId1 = LiteralExpr(in cFrag);
                    // On a good literal, Sync and Commit keep the consumed tokens, and SyncParent
                    // hands the new position back to the caller's cursor before the node is built.
                    if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(litId1))
                    {
                        c.c.Sync();
                        c.c.Commit();
                        litId1T = litId1;
                        c.c.SyncParent();
                        return
                         CreatePromptClause(id1, litId1T )
                        ;
                    }
                    // A missing or bad literal undoes the literal attempt and returns to the
                    // keyword checkpoint, so the same token can be tested against _PRO.
                    c.c.Rollback();
                    c.c.Restore();
                }
                // The _PRO check also runs when _PROMPT matched but its literal failed; a _PRO
                // match retries the literal, while a second failure sets no new state and ends the
                // loop.
                if ((m0 & 1u) == 0u)
                {
                    m0 |= 1u;
                    keyword = c.c.Value?.MλMatch<RObjectType>(Tokens._PRO, this, default(RObjectType)) == true;
                    if (keyword)
                    {
                        this.MλMatched(c.c.Value);
                        continue;
                    }
                    this.MλFailed(c.c.Value);
                }
                // Neither keyword form led to a literal, so the pending checkpoint is dropped
                // before the reset to p0.
                c.c.Rollback();
                break;
            }
            // Restore variables that where changed in the capture context.
            c.c.Reset(p0);
            return null;
        }

        /// <summary>
        /// Parses the fixed three-token command _ARCHIVE _LOG _LIST and builds the node from all
        /// three tokens; any other order, or fewer than three tokens, yields null.
        /// </summary>
        protected IOrasScriptTopLevelCommand ArchiveLogStatement
        (
        in Fragment<Token> s
        )
        {
            #pragma warning disable CS0219
            CursorForFragment<
                Token
                > c = default(CursorForFragment<
                Token
                >);
            int p0 = 0;
            Token e1 = default(
                Token                                                             );
            Token e2 = default(
                Token                                                             );
            Token e3 = default(
                Token                                                             );
            #pragma warning restore CS0219
            if (s.MλAlloc(ref c))
            {
                p0 = c.c.RootIndex;
                // Each MoveNext is checked; running out of tokens falls through to the reset
                // without reporting a failed token.
                if (c.c.MoveNext())
                {
                    // Only a token that is present but of the wrong kind is reported to MλFailed;
                    // the first mismatch stops the match.
                    if ( c.c.Value?.MλMatch<RObjectType>(Tokens._ARCHIVE, this, default(RObjectType)) != true )
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        e1 = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if ( c.c.Value?.MλMatch<RObjectType>(Tokens._LOG, this, default(RObjectType)) != true )
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                e2 = c.c.Value;
                                if (c.c.MoveNext())
                                {
                                    if ( c.c.Value?.MλMatch<RObjectType>(Tokens._LIST, this, default(RObjectType)) != true )
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(c.c.Value);
                                        e3 = c.c.Value;
                                        // The whole sequence matched; SyncParent passes the
                                        // position after _LIST to the caller.
                                        c.c.SyncParent();
                                        return
                                         CreateArchiveLog(e1, e2, e3 )
                                        ;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Restore variables that where changed in the capture context.
            c.c.Reset(p0);
            // Every failure path reaches this reset, so a partial match such as ARCHIVE LOG
            // followed by something else consumes nothing.
            return null;
        }

        /// <summary>
        /// Parses _ATTRIBUTE or its _ATTR form, an optional literal expression, then zero or more
        /// attribute options, and builds the node from the keyword token, the literal (null if
        /// absent) and the option list.
        /// </summary>
        protected IOrasScriptTopLevelCommand AttributeStatement
        (
        in Fragment<Token> s
        )
        {
            #pragma warning disable CS0219
            CursorForFragment<
                Token
                > c = default(CursorForFragment<
                Token
                >);
            // m0 bit 0 marks that the "no literal" alternative has been taken, and bit 1 marks
            // that the _ATTR fallback has been tried.
            uint m0 = 0u;
            int p0 = 0;
            Token e1 = default(
                Token                                                             );
            // Variable declarations.
            // Literal expression.
            OrasLiteralExpr  
                litE1 =
                default(OrasLiteralExpr);
            OrasLiteralExpr  
                litE1T = default;
            // Attribute option.
            OrasAttributeOption  
                attrO2 =
                default(OrasAttributeOption);
            // List variable.
            // Attribute option.
            IList<
            OrasAttributeOption
            >  
                listattrO =
             null;
            int alistattrO = 0;
            #pragma warning restore CS0219
            // litETM keeps the literal value from before the optional attempt, so skipping the
            // literal can put it back to null.
            OrasLiteralExpr  
                litETM = litE1T;
            bool allocated = s.MλAlloc(ref c);
            bool keyword = false;
            // withOptions is set once the keyword and its optional literal are accepted; only then
            // does the option loop run.
            bool withOptions = false;
            if (allocated)
            {
                p0 = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(p0);
                    return null;
                }
                c.c.Save();
                // Clears bit 1 so the _ATTR fallback is still available for this call.
                m0&=0xFFFFFFFDu;
                keyword = c.c.Value?.MλMatch<RObjectType>(Tokens._ATTRIBUTE, this, default(RObjectType)) == true;
                if (keyword)
                {
                    this.MλMatched(c.c.Value);
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }
            // Tries, in order: the keyword with a literal, then the keyword with no literal, then
            // a switch to the _ATTR keyword, which repeats the first two through continue.
            while (true)
            {
                if (keyword)
                {
                    e1=c.c.Value;
                    c.c.Save();
                    // Bit 0 is cleared each time a keyword is accepted, so after a switch to _ATTR
                    // the no-literal alternative is open again.
                    m0&=0xFFFFFFFEu;
                    litETM = litE1T;
                    c.c.Save();
                    // Optional literal expression.
                    Fragment<Token> cFrag = c.c.CreateFragment();
                    litE1 = LiteralExpr(in cFrag);
                    // A literal such as 'x' after ATTRIBUTE is kept and ends the head of the
                    // statement; the options follow it.
                    if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(litE1))
                    {
                        c.c.Sync();
                        c.c.Commit();
                        litE1T = litE1;
                        withOptions = true;
                        break;
                    }
                    c.c.Rollback();
                }
                // When the literal fails, the keyword alone is accepted: Restore returns to the
                // checkpoint before the literal and the literal value is reset from litETM.
                if (keyword || !allocated)
                {
                    if ((m0 & 1u) == 0u)
                    {
                        m0 |= 1u;
                        c.c.Restore();
                        litE1T = litETM;
                        withOptions = true;
                        break;
                    }
                    // Reached only when bit 0 is already set; the pending checkpoints are dropped
                    // before the keyword fallback.
                    c.c.Rollback();
                    c.c.Restore();
                }
                // Once a keyword has been accepted, the no-literal path always succeeds, so this
                // _ATTR check in practice runs only when the first token was not _ATTRIBUTE.
                if ((m0 & 2u) == 0u)
                {
                    m0 |= 2u;
                    keyword = c.c.Value?.MλMatch<RObjectType>(Tokens._ATTR, this, default(RObjectType)) == true;
                    if (keyword)
                    {
                        this.MλMatched(c.c.Value);
                        continue;
                    }
                    this.MλFailed(c.c.Value);
                }
                // The first token matched neither keyword form.
                c.c.Rollback();
                break;
            }
            // Without an accepted head the statement is rejected and the cursor goes back to p0.
            if (!withOptions)
            {
                // Restore variables that where changed in the capture context.
                c.c.Reset(p0);
                return null;
            }
            // Collects attribute options until one fails; zero options are allowed, in which case
            // listattrO stays null.
            alistattrO = listattrO?.Count ?? 0;
            while (true)
            {
                c.c.Save();
                Fragment<Token> cFrag = c.c.CreateFragment();
                attrO2 = AttributeOption(in cFrag);
                // The failed option attempt is rolled back, so the tokens it looked at stay
                // available after the statement.
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(attrO2))
                {
                    c.c.Rollback();
                    break;
                }
                c.c.Sync();
                c.c.Commit();
                // AddBinding receives the list by ref because the list may not exist yet when the
                // first option is added.
                MatcherOps.AddBinding(ref listattrO, attrO2);
                alistattrO = listattrO?.Count ?? 0;
            }
            // List variable.
            MatcherOps.SetLength(listattrO, alistattrO);
            // The list is trimmed to the count taken after the last successful option before the
            // position is passed to the caller.
            c.c.SyncParent();
            return
             CreateAttribute(e1, litE1T, listattrO )
            ;
        }

        /// <summary>
        /// Ordered choice of attribute options: alias, clear, format, like, then on-off. The first
        /// alternative that parses wins, so if two could match the same tokens the earlier one is
        /// returned; null means none matched.
        /// </summary>
        protected virtual OrasAttributeOption AttributeOption
        (in Fragment<Token> s)
        {
            #pragma warning disable CS0219
            CursorForFragment<
                Token
                > c = default(CursorForFragment<
                Token
                >);
            int p0 = 0;
            // Attribute alias option.
            OrasAttributeAliasOption  
                attrAO1 =
                default(OrasAttributeAliasOption);
            OrasAttributeAliasOption  
                attrAO1T = default;
            // Attribute clear option.
            OrasAttributeClearOption  
                attrCO2 =
                default(OrasAttributeClearOption);
            OrasAttributeClearOption  
                attrCO2T = default;
            // Attribute format option.
            OrasAttributeFormatOption  
                attrFO3 =
                default(OrasAttributeFormatOption);
            OrasAttributeFormatOption  
                attrFO3T = default;
            // Attribute Like option.
            OrasAttributeLikeOption  
                attrLO4 =
                default(OrasAttributeLikeOption);
            OrasAttributeLikeOption  
                attrLO4T = default;
            // Attribute on-off option.
            OrasAttributeOnOffOption  
                attrOO5 =
                default(OrasAttributeOnOffOption);
            OrasAttributeOnOffOption  
                attrOO5T = default;
            #pragma warning restore CS0219
            // Each alternative allocates a new cursor over the same fragment, so every alternative
            // starts from the same token.
            if (s.MλAlloc(ref c))
            {
                p0 = c.c.RootIndex;
                c.c.Save();
                // Attribute alias option.
                Fragment<Token> cFrag = c.c.CreateFragment();
                attrAO1 = CreateAttributeAliasOption(in cFrag);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(attrAO1))
                {
                    c.c.Sync();
                    c.c.Commit();
                    attrAO1T = attrAO1;
                    c.c.SyncParent();
                    return attrAO1T;
                }
                c.c.Rollback();
            }
            // The reset between alternatives undoes any cursor movement left by the failed
            // alternative before the next one is tried.
            c.c.Reset(p0);
            if (s.MλAlloc(ref c))
            {
                p0 = c.c.RootIndex;
                c.c.Save();
                // Attribute clear option.
                Fragment<Token> cFrag = c.c.CreateFragment();
                attrCO2 = CreateAttributeClearOption(in cFrag);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(attrCO2))
                {
                    c.c.Sync();
                    c.c.Commit();
                    attrCO2T = attrCO2;
                    c.c.SyncParent();
                    return attrCO2T;
                }
                c.c.Rollback();
            }
            c.c.Reset(p0);
            if (s.MλAlloc(ref c))
            {
                p0 = c.c.RootIndex;
                c.c.Save();
                // Attribute format option.
                Fragment<Token> cFrag = c.c.CreateFragment();
                attrFO3 = CreateAttributeFormatOption(in cFrag);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(attrFO3))
                {
                    c.c.Sync();
                    c.c.Commit();
                    attrFO3T = attrFO3;
                    c.c.SyncParent();
                    return attrFO3T;
                }
                c.c.Rollback();
            }
            c.c.Reset(p0);
            if (s.MλAlloc(ref c))
            {
                p0 = c.c.RootIndex;
                c.c.Save();
                // Attribute Like option.
                Fragment<Token> cFrag = c.c.CreateFragment();
                attrLO4 = CreateAttributeLikeOption(in cFrag);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(attrLO4))
                {
                    c.c.Sync();
                    c.c.Commit();
                    attrLO4T = attrLO4;
                    c.c.SyncParent();
                    return attrLO4T;
                }
                c.c.Rollback();
            }
            c.c.Reset(p0);
            if (s.MλAlloc(ref c))
            {
                p0 = c.c.RootIndex;
                c.c.Save();
                // Attribute on-off option.
                Fragment<Token> cFrag = c.c.CreateFragment();
                attrOO5 = CreateAttributeOnOffOption(in cFrag);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(attrOO5))
                {
                    c.c.Sync();
                    c.c.Commit();
                    attrOO5T = attrOO5;
                    c.c.SyncParent();
                    return attrOO5T;
                }
                c.c.Rollback();
            }
            c.c.Reset(p0);
            // All five alternatives failed.
            return null;
        }

        /// <summary>
        /// Parses an alias clause and wraps it in an alias option. The fragment overload calls the
        /// clause-taking CreateAttributeAliasOption overload to build the result, so the two are
        /// told apart only by argument type.
        /// </summary>
        protected virtual OrasAttributeAliasOption CreateAttributeAliasOption
        (
        in Fragment<Token> s
        )
        {
            #pragma warning disable CS0219
            CursorForFragment<
                Token
                > c = default(CursorForFragment<
                Token
                >);
            int p0 = 0;
            // Alias clause.
            OrasAliasClause  
                aliC1 =
                default(OrasAliasClause);
            OrasAliasClause  
                aliC1T = default;
            #pragma warning restore CS0219
            if (s.MλAlloc(ref c))
            {
                p0 = c.c.RootIndex;
                c.c.Save();
                // Alias clause.
                Fragment<Token> cFrag = c.c.CreateFragment();
                aliC1 = AliasClause(in cFrag);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(aliC1))
                {
                    c.c.Sync();
                    c.c.Commit();
                    aliC1T = aliC1;
                    c.c.SyncParent();
                    return
                     CreateAttributeAliasOption(aliC1T)
                    ;
                }
                c.c.Rollback();
            }
            // Restore variables that where changed in the capture context.
            c.c.Reset(p0);
            return null;
        }

        /// <summary>
        /// Parses a clear clause and wraps it through the clause-taking CreateAttributeClearOption
        /// overload; null when the clause does not parse.
        /// </summary>
        protected virtual OrasAttributeClearOption CreateAttributeClearOption
        (
        in Fragment<Token> s
        )
        {
            #pragma warning disable CS0219
            CursorForFragment<
                Token
                > c = default(CursorForFragment<
                Token
                >);
            int p0 = 0;
            // Clear clause.
            OrasClearClause  
                cleC1 =
                default(OrasClearClause);
            OrasClearClause  
                cleC1T = default;
            #pragma warning restore CS0219
            if (s.MλAlloc(ref c))
            {
                p0 = c.c.RootIndex;
                c.c.Save();
                // Clear clause.
                Fragment<Token> cFrag = c.c.CreateFragment();
                cleC1 = ClearClause(in cFrag);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cleC1))
                {
                    c.c.Sync();
                    c.c.Commit();
                    cleC1T = cleC1;
                    c.c.SyncParent();
                    return
                     CreateAttributeClearOption(cleC1T)
                    ;
                }
                c.c.Rollback();
            }
            // Restore variables that where changed in the capture context.
            c.c.Reset(p0);
            return null;
        }

        /// <summary>
        /// Parses a format clause and wraps it through the clause-taking
        /// CreateAttributeFormatOption overload; null when the clause does not parse.
        /// </summary>
        protected virtual OrasAttributeFormatOption CreateAttributeFormatOption
        (
        in Fragment<Token> s
        )
        {
            #pragma warning disable CS0219
            CursorForFragment<
                Token
                > c = default(CursorForFragment<
                Token
                >);
            int p0 = 0;
            // Format clause.
            OrasFormatClause  
                fC1 =
                default(OrasFormatClause);
            OrasFormatClause  
                fC1T = default;
            #pragma warning restore CS0219
            if (s.MλAlloc(ref c))
            {
                p0 = c.c.RootIndex;
                c.c.Save();
                // Format clause.
                Fragment<Token> cFrag = c.c.CreateFragment();
                fC1 = FormatClause(in cFrag);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(fC1))
                {
                    c.c.Sync();
                    c.c.Commit();
                    fC1T = fC1;
                    c.c.SyncParent();
                    return
                     CreateAttributeFormatOption(fC1T)
                    ;
                }
                c.c.Rollback();
            }
            // Restore variables that where changed in the capture context.
            c.c.Reset(p0);
            return null;
        }

        /// <summary>
        /// Parses a like clause and wraps it through the clause-taking CreateAttributeLikeOption
        /// overload; null when the clause does not parse.
        /// </summary>
        protected virtual OrasAttributeLikeOption CreateAttributeLikeOption
        (
        in Fragment<Token> s
        )
        {
            #pragma warning disable CS0219
            CursorForFragment<
                Token
                > c = default(CursorForFragment<
                Token
                >);
            int p0 = 0;
            // Like clause.
            OrasLikeClause  
                lC1 =
                default(OrasLikeClause);
            OrasLikeClause  
                lC1T = default;
            #pragma warning restore CS0219
            if (s.MλAlloc(ref c))
            {
                p0 = c.c.RootIndex;
                c.c.Save();
                // Like clause.
                Fragment<Token> cFrag = c.c.CreateFragment();
                lC1 = LikeClause(in cFrag);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(lC1))
                {
                    c.c.Sync();
                    c.c.Commit();
                    lC1T = lC1;
                    c.c.SyncParent();
                    return
                     CreateAttributeLikeOption(lC1T)
                    ;
                }
                c.c.Rollback();
            }
            // Restore variables that where changed in the capture context.
            c.c.Reset(p0);
            return null;
        }

        /// <summary>
        /// Parses an on-off clause and wraps it through the clause-taking
        /// CreateAttributeOnOffOption overload; null when the clause does not parse.
        /// </summary>
        protected virtual OrasAttributeOnOffOption CreateAttributeOnOffOption
        (
        in Fragment<Token> s
        )
        {
            #pragma warning disable CS0219
            CursorForFragment<
                Token
                > c = default(CursorForFragment<
                Token
                >);
            int p0 = 0;
            // On Off clause.
            OrasOnOffClause  
                oC1 =
                default(OrasOnOffClause);
            OrasOnOffClause  
                oC1T = default;
            #pragma warning restore CS0219
            if (s.MλAlloc(ref c))
            {
                p0 = c.c.RootIndex;
                c.c.Save();
                // On Off clause.
                Fragment<Token> cFrag = c.c.CreateFragment();
                oC1 = OnOffClause(in cFrag);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(oC1))
                {
                    c.c.Sync();
                    c.c.Commit();
                    oC1T = oC1;
                    c.c.SyncParent();
                    return
                     CreateAttributeOnOffOption(oC1T)
                    ;
                }
                c.c.Rollback();
            }
            // Restore variables that where changed in the capture context.
            c.c.Reset(p0);
            return null;
        }

        /// <summary>
        /// Parses _BTITLE or its _BTI form, then zero or more literal expressions, then zero or
        /// more title options, and builds the node from the keyword token and the two lists, either
        /// of which may be null when empty.
        /// </summary>
        protected IOrasScriptTopLevelCommand BtitleStatement
        (
        in Fragment<Token> s
        )
        {
            #pragma warning disable CS0219
            CursorForFragment<
                Token
                > c = default(CursorForFragment<
                Token
                >);
            // Bit 0 of m0 marks that the _BTI fallback has been tried; unlike the prompt and
            // attribute rules there is no retry loop, so the fallback runs at most once.
            uint m0 = 0u;
            int p0 = 0;
            Token id1 = default(
                Token
                );
            // Variable declarations.
            // Literal expression.
            OrasLiteralExpr  
                litHT1 =
                default(OrasLiteralExpr);
            // List variable.
            // Literal expression.
            IList<
            OrasLiteralExpr
            >  
                listId =
             null;
            int alistId = 0;
            // Title option.
            OrasTitleOption  
                hT1 =
                default(OrasTitleOption);
            // List variable.
            // Title option.
            IList<
            OrasTitleOption
            >  
                listhT1 =
             null;
            int alisthT1 = 0;
            #pragma warning restore CS0219
            bool keyword = false;
            if (s.MλAlloc(ref c))
            {
                p0 = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(p0);
                    return null;
                }
                c.c.Save();
                m0&=0xFFFFFFFEu;
                keyword = c.c.Value?.MλMatch<RObjectType>(Tokens._BTITLE, this, default(RObjectType)) == true;
                if (keyword)
                {
                    this.MλMatched(c.c.Value);
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }
            else
            {
                c.c.Restore();
            }
            // The short form is checked on the same token only when _BTITLE did not match.
            if (!keyword)
            {
                if ((m0 & 1u) == 0u)
                {
                    m0 |= 1u;
                    keyword = c.c.Value?.MλMatch<RObjectType>(Tokens._BTI, this, default(RObjectType)) == true;
                    if (keyword)
                    {
                        this.MλMatched(c.c.Value);
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
                if (!keyword)
                {
                    c.c.Rollback();
                    // Restore variables that where changed in the capture context.
                    c.c.Reset(p0);
                    return null;
                }
            }
            // The keyword token is the one the cursor rests on after whichever keyword matched.
            id1=c.c.Value;
            alistId = listId?.Count ?? 0;
            // Literals are gathered before any title option; a literal that comes after a title
            // option is not consumed by this rule.
            while (true)
            {
                c.c.Save();
                Fragment<Token> cFrag = c.c.CreateFragment();
                litHT1 = LiteralExpr(in cFrag);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(litHT1))
                {
                    c.c.Rollback();
                    break;
                }
                c.c.Sync();
                c.c.Commit();
                MatcherOps.AddBinding(ref listId, litHT1);
                alistId = listId?.Count ?? 0;
            }
            // List variable.
            MatcherOps.SetLength(listId, alistId);
            alisthT1 = listhT1?.Count ?? 0;
            // Title options are gathered until one fails; the failed attempt is rolled back, so
            // its tokens are left for the caller.
            while (true)
            {
                c.c.Save();
                Fragment<Token> cFrag = c.c.CreateFragment();
                hT1 = TitleOption(in cFrag);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(hT1))
                {
                    c.c.Rollback();
                    break;
                }
                c.c.Sync();
                c.c.Commit();
                MatcherOps.AddBinding(ref listhT1, hT1);
                alisthT1 = listhT1?.Count ?? 0;
            }
            // List variable.
            MatcherOps.SetLength(listhT1, alisthT1);
            c.c.SyncParent();
            return
             CreateBtitle(id1, listId, listhT1 )
            ;
        }

        /// <summary>
        /// Parses one title option: an optional print-spec format option followed by an optional
        /// on-off clause, and accepts it only when exactly one of the two is present. The result
        /// holds that single part.
        /// </summary>
        protected virtual OrasTitleOption TitleOption
        (
        in Fragment<Token> s
        )
        {
            #pragma warning disable CS0219
            CursorForFragment<
                Token
                > c = default(CursorForFragment<
                Token
                >);
            // m0 bit 0 marks that skipping the on-off clause has been tried, and bit 1 marks that
            // skipping the format option has been tried; together they stop the state loop.
            uint m0 = 0u;
            int p0 = 0;
            // p1 is the index just past the format part; the slice built in the check step starts
            // there.
            int p1 = 0;
            // Format spec option.
            OrasPrintSpecFormatOption  
                pSFO1 =
                default(OrasPrintSpecFormatOption);
            OrasPrintSpecFormatOption  
                pSFO1T = default;
            Slice<Token> sl1 = default;
            // On off clause.
            OrasOnOffClause  
                oOC2 =
                default(OrasOnOffClause);
            OrasOnOffClause  
                oOC2T = default;
            #pragma warning restore CS0219
            // pSFO1TM and oOC2TM keep the values from before each attempt, so a skipped part can
            // be put back to null.
            OrasPrintSpecFormatOption  
                pSFO1TM = pSFO1T;
            OrasOnOffClause  
                oOC2TM = oOC2T;
            // 0: on-off clause, 1: check, 2: skip on-off clause, 3: skip format spec option.
            int step;
            if (s.MλAlloc(ref c))
            {
                p0 = c.c.RootIndex;
                c.c.Save();
                // Clears bit 1 so the "skip format option" alternative is still available for this
                // call.
                m0&=0xFFFFFFFDu;
                pSFO1TM = pSFO1T;
                c.c.Save();
                // Format spec option.
                Fragment<Token> cFrag = c.c.CreateFragment();
                pSFO1 = PrintSpecOption(in cFrag);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(pSFO1))
                {
                    c.c.Rollback();
                    // With no format option, step 3 skips that part and tries the on-off clause on
                    // its own.
                    step = 3;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    pSFO1T = pSFO1;
                    step = 0;
                }
            }
            else
            {
                step = 2;
            }
            while (true)
            {
                switch (step)
                {
                    case 0:
                    {
                        p1 = c.c.RootIndex + 1;
                        c.c.Save();
                        // Bit 0 is cleared on every entry to step 0, so after the format option is
                        // skipped the on-off clause can be skipped again.
                        m0&=0xFFFFFFFEu;
                        oOC2TM = oOC2T;
                        c.c.Save();
                        // On off clause.
                        Fragment<Token> cFrag = c.c.CreateFragment();
                        oOC2 = OnOffClause(in cFrag);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(oOC2))
                        {
                            c.c.Rollback();
                            // A failed on-off clause goes to step 2, which checks the format
                            // option alone.
                            step = 2;
                            break;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        oOC2T = oOC2;
                        step = 1;
                        break;
                    }
                    case 1:
                    {
                        c.c.CreateSlice(p1, ref sl1);
                        // The exclusive-or accepts format-only or on-off-only. With both present
                        // the check fails, step 2 drops the on-off result, and the format option
                        // is returned alone. With neither present, both skip bits get set and the
                        // rule returns null.
                        if ((pSFO1T == null) != (oOC2T == null))
                        {
                            c.c.SyncParent();
                            return
                             CreateTitleOption(pSFO1T, oOC2T )
                            ;
                        }
                        // Rejected combinations go to step 2 so the next alternative is tried.
                        step = 2;
                        break;
                    }
                    case 2:
                    {
                        // First skip of the on-off clause: Restore discards the on-off attempt and
                        // its value is reset from oOC2TM before the check runs again.
                        if ((m0 & 1u) == 0u)
                        {
                            m0 |= 1u;
                            c.c.Restore();
                            oOC2T = oOC2TM;
                            step = 1;
                            break;
                        }
                        // On-off skipping is used up, so control goes on to skipping the format
                        // option.
                        c.c.Rollback();
                        step = 3;
                        break;
                    }
                    default:
                    {
                        // First skip of the format option: its value is reset from pSFO1TM and
                        // step 0 tries the on-off clause on its own.
                        if ((m0 & 2u) == 0u)
                        {
                            m0 |= 2u;
                            c.c.Restore();
                            pSFO1T = pSFO1TM;
                            step = 0;
                            break;
                        }
                        // Every combination has been tried, so the rule fails and the cursor goes
                        // back to p0.
                        c.c.Rollback();
                        // Restore variables that where changed in the capture context.
                        c.c.Reset(p0);
                        return null;
                    }
                }
            }
        }
    }
}
