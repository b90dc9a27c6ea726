/*
 * Parses several T-SQL clause pieces from a token fragment: the CHANGETABLE argument list in its
 * CHANGES and VERSION forms, an ON CONTRACT clause, and the WITH option list of BEGIN DIALOG,
 * including each option and its value. Every method uses the same cursor protocol. It allocates a
 * cursor over its input fragment and keeps RootIndex as the restart point, then matches tokens one
 * at a time. Each nested rule gets a child fragment opened with Save and closed by Rollback on
 * failure, or by Sync then Commit on success. On success the method calls SyncParent and builds
 * the node through a Create method; on failure it resets to the restart point and returns default.
 * BeginDialogWith calls BeginDialogWithElement in a loop, and that method hands each option value
 * to BeginDialogWithElementLeftValue.
 */
#pragma warning disable CS1591, CS0612, CS3021, MA0105, MA0044, IDE0060, IDE1006, SA1206

namespace Miberia.Transact.Parser
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.Transact.Sql.Ast;
    using Keyword = Miberia.Transact.Sql.Ast.Keyword;
    using AnyTypeFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

    public partial class TSqlParser
    {
        [SuppressMessage("Style", "IDE0029:Use coalesce expression", Justification = "Original")]
        [SuppressMessage("Style", "IDE0030:Use coalesce expression", Justification = "Original")]
        protected virtual Choice<TSqlChangeTableChangesArguments, TSqlChangeTableVersionArguments> ChangeTableArguments(in Fragment<Token> s)
        {
            // Both branches use this cursor, and each branch re-allocates it from s before
            // starting.
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            // Restart index captured from RootIndex; every failure path resets the cursor to it.
            var e_ = 0;
            Token v0_ = null;
            // Names ending in an underscore hold the raw result of a nested parse. The plain name
            // receives that result only after the parse is committed, so it stays null after a
            // failed attempt.
            SqlName v1_ = null;
            SqlName v1 = null;
            Token v2_ = null;
            SqlExpr v2_2 = null;
            SqlExpr v2 = null;
            Fragment<Token> f_;
            // If no cursor can be allocated, the block is skipped and control falls to f1, which
            // leads into the second branch.
            if (s.MλAlloc(ref c))
            {
                e_ = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // A null token counts as a mismatch instead of being dereferenced. MλFailed
                    // and MλMatched report each token's outcome to the parser before the code
                    // branches on it.
                    if (!(c.c.Value == null ? false : c.c.Value.MλMatch(Tokens._IDENT, this, default(RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        v0_ = c.c.Value;
                        // An identifier other than CHANGES leaves the first branch without any
                        // Rollback, because f1 rewinds to e_ anyway.
                        if (IsIdentWord(v0_, Keyword.Changes))
                        {
                            // Save must come before CreateFragment so that Rollback can undo
                            // whatever the failed Name parse consumed.
                            c.c.Save();
                            f_ = c.c.CreateFragment();
                            v1_ = this.Name(in f_);
                            if (AnyTypeFailTest.MλIsFail(v1_))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                // Sync followed by Commit is the success counterpart of Rollback,
                                // and the same pair follows every committed nested parse in this
                                // file.
                                c.c.Sync();
                                c.c.Commit();
                                v1 = v1_;
                                if (c.c.MoveNext())
                                {
                                    if (!(c.c.Value == null ? false : c.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType))))
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(c.c.Value);
                                        v2_ = c.c.Value;
                                        c.c.Save();
                                        f_ = c.c.CreateFragment();
                                        // The expression after the comma is the second CHANGES
                                        // argument.
                                        v2_2 = this.Expression(in f_);
                                        if (AnyTypeFailTest.MλIsFail(v2_2))
                                        {
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            v2 = v2_2;
                                            // Reached only when the keyword, name, comma and
                                            // expression have all matched.
                                            goto s0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
// Every mismatch inside the first branch drops out of the nested ifs to this label.
f1:
            c.c.Reset(e_);
            goto f0;
s0:
            c.c.SyncParent();
            return CreateChangeTableChangesArguments(v0_, v1, v2_, v2);
f0:
            Token m_ = null;
            SqlName m_2 = null;
            SqlName m = null;
            Token c_ = null;
            Token o_ = null;
            IList<SqlName> o2_ = null;
            IList<Token> o2_2 = null;
            Token o2_3 = null;
            Token o2_4 = null;
            Token o2_5 = null;
            IList<SqlExpr> d_ = null;
            IList<Token> d_2 = null;
            Token d_3 = null;
            if (s.MλAlloc(ref c))
            {
                e_ = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value == null ? false : c.c.Value.MλMatch(Tokens._IDENT, this, default(RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        m_ = c.c.Value;
                        // The VERSION keyword is checked the same way as CHANGES: as an identifier
                        // word, not a dedicated token.
                        if (IsIdentWord(m_, Keyword.Version))
                        {
                            c.c.Save();
                            f_ = c.c.CreateFragment();
                            m_2 = this.Name(in f_);
                            if (AnyTypeFailTest.MλIsFail(m_2))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                m = m_2;
                                if (c.c.MoveNext())
                                {
                                    if (!(c.c.Value == null ? false : c.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType))))
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(c.c.Value);
                                        c_ = c.c.Value;
                                        if (c.c.MoveNext())
                                        {
                                            if (!(c.c.Value == null ? false : c.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType))))
                                            {
                                                this.MλFailed(c.c.Value);
                                            }
                                            else
                                            {
                                                this.MλMatched(c.c.Value);
                                                o_ = c.c.Value;
                                                c.c.Save();
                                                f_ = c.c.CreateFragment();
                                                // Seq collects comma-separated names into o2_ and
                                                // the separating commas into o2_2. The arguments 1
                                                // and int.MaxValue bound how many elements it
                                                // accepts.
                                                if (NullableFailTest.MλIsFail(this.Seq(this, in f_, new BaseParser.SequenceElementParser<SqlName, TSqlParser>((p, s2) => p.Name(in s2)), Tokens._COMMA, ref o2_, ref o2_2, false, 1, int.MaxValue)))
                                                {
                                                    // A failed list jumps to f3, because this path has
                                                    // not yet undone the Save above.
                                                    goto f3;
                                                }

                                                c.c.Sync();
                                                c.c.Commit();
                                                if (c.c.MoveNext())
                                                {
                                                    if (!(c.c.Value == null ? false : c.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType))))
                                                    {
                                                        this.MλFailed(c.c.Value);
                                                    }
                                                    else
                                                    {
                                                        this.MλMatched(c.c.Value);
                                                        o2_3 = c.c.Value;
                                                        if (c.c.MoveNext())
                                                        {
                                                            if (!(c.c.Value == null ? false : c.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType))))
                                                            {
                                                                this.MλFailed(c.c.Value);
                                                            }
                                                            else
                                                            {
                                                                this.MλMatched(c.c.Value);
                                                                o2_4 = c.c.Value;
                                                                if (c.c.MoveNext())
                                                                {
                                                                    if (!(c.c.Value == null ? false : c.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType))))
                                                                    {
                                                                        this.MλFailed(c.c.Value);
                                                                    }
                                                                    else
                                                                    {
                                                                        this.MλMatched(c.c.Value);
                                                                        o2_5 = c.c.Value;
                                                                        c.c.Save();
                                                                        f_ = c.c.CreateFragment();
                                                                        // The second parenthesised list holds the values:
                                                                        // expressions go into d_ and their commas into d_2.
                                                                        if (NullableFailTest.MλIsFail(this.Seq(this, in f_, new BaseParser.SequenceElementParser<SqlExpr, TSqlParser>((p, s2) => p.Expression(in s2)), Tokens._COMMA, ref d_, ref d_2, false, 1, int.MaxValue)))
                                                                        {
                                                                            goto f4;
                                                                        }

                                                                        c.c.Sync();
                                                                        c.c.Commit();
                                                                        if (c.c.MoveNext())
                                                                        {
                                                                            if (!(c.c.Value == null ? false : c.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType))))
                                                                            {
                                                                                this.MλFailed(c.c.Value);
                                                                            }
                                                                            else
                                                                            {
                                                                                this.MλMatched(c.c.Value);
                                                                                d_3 = c.c.Value;
                                                                                // Reached only after the closing parenthesis of the
                                                                                // value list.
                                                                                goto s1;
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
                }
            }
// Rewinds the VERSION attempt. When both forms fail, the method ends at f1_2 with default.
f2:
            c.c.Reset(e_);
            goto f1_2;
// f3 and f4 undo the Save left open by a failed list parse, then share the reset at f2.
f3:
            c.c.Rollback();
            goto f2;
f4:
            c.c.Rollback();
            goto f2;
s1:
            c.c.SyncParent();
            // For example, VERSION t, (a, b), (1, 2) gives o2_ = [a, b] with one comma in o2_2,
            // and d_ = [1, 2] with one comma in d_2.
            return CreateChangeTableVersionArguments(m_, m, c_, o_, o2_, o2_2, o2_3, o2_4, o2_5, d_, d_2, d_3);
f1_2:
            return default;
        }

        /// <summary>
        /// Matches the ON and CONTRACT tokens in sequence, followed by a name read by AtNameOrName.
        /// The node is built from both keyword tokens and the name.
        /// </summary>
        [SuppressMessage("Style", "IDE0029:Use coalesce expression", Justification = "Original")]
        [SuppressMessage("Style", "IDE0030:Use coalesce expression", Justification = "Original")]
        protected virtual TSqlOnContract OnContract(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            var e_ = 0;
            Token v0_ = null;
            Token v1_ = null;
            SqlName v3_ = null;
            SqlName v3 = null;
            if (s.MλAlloc(ref c))
            {
                e_ = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value == null ? false : c.c.Value.MλMatch(Tokens._ON, this, default(RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        v0_ = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value == null ? false : c.c.Value.MλMatch(Tokens._CONTRACT, this, default(RObjectType))))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                v1_ = c.c.Value;
                                c.c.Save();
                                var f_ = c.c.CreateFragment();
                                // The name is parsed in a child fragment, so a failed attempt is
                                // rolled back before the reset.
                                v3_ = this.AtNameOrName(in f_);
                                if (AnyTypeFailTest.MλIsFail(v3_))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    v3 = v3_;
                                    goto s0;
                                }
                            }
                        }
                    }
                }
            }
// A missing keyword or a failed name both end here, rewinding to e_ and returning default.
f0:
            c.c.Reset(e_);
            goto f1;
s0:
            c.c.SyncParent();
            return CreateOnContract(v0_, v1_, v3);
f1:
            return default;
        }

        /// <summary>
        /// Matches WITH followed by one or more elements, collected greedily until an element fails
        /// to parse. The failed attempt is rolled back, so the tokens after the last element stay
        /// unconsumed. WITH with no element after it fails the whole rule.
        /// </summary>
        [SuppressMessage("Style", "IDE0029:Use coalesce expression", Justification = "Original")]
        [SuppressMessage("Style", "IDE0030:Use coalesce expression", Justification = "Original")]
        protected virtual TSqlBeginDialogWith BeginDialogWith(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            // Bit 1 of m records that at least one element has been added.
            uint m = 0u;
            var e_ = 0;
            Token c_ = null;
            TSqlBeginDialogWithElement d_ = null;
            IList<TSqlBeginDialogWithElement> d_2 = null;
            // i_ holds the list count after the last committed element. It is 0 while d_2 is still
            // null.
            var i_ = (d_2 == null) ? 0 : d_2.Count;
            if (s.MλAlloc(ref c))
            {
                e_ = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value == null ? false : c.c.Value.MλMatch(Tokens._WITH, this, default(RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        c_ = c.c.Value;
                        m &= ~1u;
                        i_ = (d_2 == null) ? 0 : d_2.Count;
// Loop head; each pass parses one element in its own saved child fragment.
l0:
                        {
                            c.c.Save();
                            var f_ = c.c.CreateFragment();
                            d_ = this.BeginDialogWithElement(in f_);
                            if (AnyTypeFailTest.MλIsFail(d_))
                            {
                                // The failed element consumes nothing, and control leaves the loop
                                // for the count check.
                                c.c.Rollback();
                                goto l1;
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                            }

                            // d_2 starts null and is passed by ref to AddBinding together with the
                            // new element.
                            MatcherOps.AddBinding(ref d_2, d_);
                            m |= 1u;
                            // Re-read after each add, so i_ always matches the committed elements.
                            i_ = (d_2 == null) ? 0 : d_2.Count;
                            goto l0;
                        }

// For example, WITH, two options, then an unrelated token: two elements are added, i_ is 2, the
// third attempt is rolled back, and SetLength keeps both elements.
l1:
                        if ((m & 1) != 0)
                        {
                            MatcherOps.SetLength(d_2, i_);
                            goto s0;
                        }
                    }
                }
            }
// Reached when WITH is missing or no element matched.
f0:
            c.c.Reset(e_);
            goto f1;
s0:
            c.c.SyncParent();
            // c_ is the WITH token and d_2 the collected elements.
            return CreateBeginDialogWith(c_, d_2);
f1:
            return default;
        }

        /// <summary>
        /// Matches one option: an optional leading comma, one of the keywords RELATED_CONVERSATION,
        /// RELATED_CONVERSATION_GROUP, LIFETIME or ENCRYPTION, then =, then a value. It first tries
        /// with a comma; if that fails, it returns to the saved start and tries once more without
        /// one, so both the first option after WITH and later comma-led options can match.
        /// </summary>
        [SuppressMessage("Style", "IDE0029:Use coalesce expression", Justification = "Original")]
        [SuppressMessage("Style", "IDE0030:Use coalesce expression", Justification = "Original")]
        protected virtual TSqlBeginDialogWithElement BeginDialogWithElement(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            // m flags: 8 marks that the comma attempt has finished. 16, 32 and 1 mark that
            // RELATED_CONVERSATION_GROUP, LIFETIME and ENCRYPTION have been tried at the current
            // keyword position.
            uint m = 0u;
            var r_ = 0;
            Token c_ = null;
            Token v0_ = null;
            Token v1_ = null;
            Choice<SqlExpr, SqlOnOffKeyword> v2_2 = default;
            Choice<SqlExpr, SqlOnOffKeyword> v2 = default;
            // c2_ keeps the initial null comma, so the retry without a comma can clear c_.
            var c2_ = c_;
            if (!s.MλAlloc(ref c)) goto f1;
            r_ = c.c.RootIndex;
            // The Save taken before the comma stays open through the retry and is closed only by
            // the Rollback in f4.
            c.c.Save();
            // With no token left, bit 8 is set immediately, so no retry without a comma follows.
            if (!c.c.MoveNext()) m |= 8u;
            else
            {
                m &= ~8u;
                c2_ = c_;
                if (!(c.c.Value == null ? false : c.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType))))
                {
                    this.MλFailed(c.c.Value);
                    // A token that is not a comma goes to f4, which restarts from the saved point
                    // without requiring a comma.
                    goto f4;
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    c_ = c.c.Value;
                }
            }
l0:
            if (!c.c.MoveNext()) goto f4;
            // Saves at the keyword token, so f2's Restore can bring the cursor back to it for the
            // next keyword alternative.
            c.c.Save();
            // Clears the alternative flags on every entry to l0, so the retry without a comma
            // tests all four keywords again.
            m &= ~(16u + 32u + 1u);
            if (!(c.c.Value == null ? false : c.c.Value.MλMatch(Tokens._RELATED_CONVERSATION, this, default(RObjectType))))
            {
                this.MλFailed(c.c.Value);
                goto f3;
            }
            else
            {
                this.MλMatched(c.c.Value);
            }
// Shared tail for all four keywords: v0_ keeps whichever keyword token matched, then = and the
// value must follow.
l1:
            v0_ = c.c.Value;
            if (c.c.MoveNext())
            {
                if (!(c.c.Value == null ? false : c.c.Value.MλMatch(Tokens._EQ, this, default(RObjectType))))
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    v1_ = c.c.Value;
                    c.c.Save();
                    var f_ = c.c.CreateFragment();
                    v2_2 = this.BeginDialogWithElementLeftValue(in f_);
                    if (AnyTypeFailTest.MλIsFail(v2_2))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        v2 = v2_2;
                        // A Choice with neither side set is rejected, even if it was not flagged
                        // as a failure.
                        if (v2.HasValue1 || v2.HasValue2)
                        {
                            goto s0;
                        }
                    }
                }
            }
// Reached when = or the value fails after a keyword matched. The cursor goes back to the keyword
// token before the remaining alternatives are tried.
f2:
            c.c.Restore();
f3:
            if ((m & 16) == 0)
            {
                m |= 16;
                if (!(c.c.Value == null ? false : c.c.Value.MλMatch(Tokens._RELATED_CONVERSATION_GROUP, this, default(RObjectType))))
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    goto l1;
                }
            }

            // For example, for ", LIFETIME = 60": the comma matches, RELATED_CONVERSATION and
            // RELATED_CONVERSATION_GROUP fail, LIFETIME matches, and l1 reads = and 60.
            if ((m & 32) == 0)
            {
                m |= 32;
                if (!(c.c.Value == null ? false : c.c.Value.MλMatch(Tokens._LIFETIME, this, default(RObjectType))))
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    goto l1;
                }
            }

            if ((m & 1) == 0)
            {
                m |= 1;
                if (!(c.c.Value == null ? false : c.c.Value.MλMatch(Tokens._ENCRYPTION, this, default(RObjectType))))
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    goto l1;
                }
            }

            // All four keywords have been tried, so the Save at the keyword is undone before
            // falling into f4.
            c.c.Rollback();
f4:
            if ((m & 8) == 0)
            {
                c.c.Restore();
                m |= 8u;
                c_ = c2_;
                goto l0;
            }
            else
            {
                c.c.Rollback();
                c.c.Reset(r_);
                goto f1;
            }

s0:
            c.c.SyncParent();
            // c_ is the comma token, or null when the match came from the retry without a comma.
            return CreateBeginDialogWithElement(c_, v0_, v1_, v2);
f1:
            return default;
        }

        /// <summary>
        /// Tries OnOffKeyword first and Expression second, so input that OnOffKeyword accepts
        /// becomes the SqlOnOffKeyword side of the Choice even if Expression could also parse it.
        /// For example, ENCRYPTION = OFF takes the first path and LIFETIME = 600 the second.
        /// </summary>
        [SuppressMessage("Style", "IDE0029:Use coalesce expression", Justification = "Original")]
        [SuppressMessage("Style", "IDE0030:Use coalesce expression", Justification = "Original")]
        protected virtual Choice<SqlExpr, SqlOnOffKeyword> BeginDialogWithElementLeftValue(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            var e_ = 0;
            SqlOnOffKeyword v1_ = null;
            SqlOnOffKeyword v1 = null;
            Fragment<Token> f_;
            if (s.MλAlloc(ref c))
            {
                e_ = c.c.RootIndex;
                c.c.Save();
                f_ = c.c.CreateFragment();
                v1_ = this.OnOffKeyword(in f_);
                if (AnyTypeFailTest.MλIsFail(v1_))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    v1 = v1_;
                    goto s0;
                }
            }
// Rewinds to the start before trying Expression, so both alternatives begin at the same token.
f0:
            c.c.Reset(e_);
            goto f1;
s0:
            c.c.SyncParent();
            // Returned as the SqlOnOffKeyword side of the Choice.
            return v1;
f1:
            ;
            // Fresh locals for the expression alternative; it reuses the same cursor variable c.
            SqlExpr v0_ = null;
            SqlExpr v0 = null;
            if (s.MλAlloc(ref c))
            {
                e_ = c.c.RootIndex;
                c.c.Save();
                f_ = c.c.CreateFragment();
                v0_ = this.Expression(in f_);
                if (AnyTypeFailTest.MλIsFail(v0_))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    v0 = v0_;
                    goto s1;
                }
            }
f2:
            c.c.Reset(e_);
            goto f3;
s1:
            c.c.SyncParent();
            // Returned as the SqlExpr side of the Choice.
            return v0;
// Neither alternative matched, and default is returned as the failure result.
f3:
            return default;
        }
    }
}
