/*
 * Recursive-descent productions for SQL clauses: the EXCEPTIONS INTO clause, the
 * NOPARALLEL/PARALLEL clause with its parenthesised option list, a single index attribute, and
 * index compression. Each method binds a cursor to its token fragment with MλAlloc and tries its
 * alternatives in a fixed order. On success it passes the matched tokens and sub-results to a
 * Create method. On failure it resets the cursor to the alternative's start index and returns
 * null. Nested productions get a fresh fragment from the cursor and are checked with
 * FailTestOps.MλIsFail. IndexAttributeItem reaches IndexCompression and ParallelClause,
 * ParallelClause reaches ParallelOptions, and ParallelOptions loops over ParallelOptionItem.
 */
namespace Miberia.Ora.Parser
{
    using System;
    using Miberia.Ora.Sql.Ast;
    using RObjectType = global::Zenletia.Matchine.Runtime.Matcher.RObjectType;
    using FailTestOps = global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

    /// <summary>
    /// OraSql Parser
    /// </summary>
    public partial class OraParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Production for non-terminal: ExceptionsClause
        /// </summary>
        protected virtual OraExceptionsClause ExceptionsClause(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            // All three parts are required: EXCEPTIONS, then INTO, then a name. A miss at any step
            // drops through to the Reset at the end, so no partial clause is built; for example,
            // EXCEPTIONS INTO err_tab yields both keyword tokens and the parsed name.
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
            // h keeps the root index at the start, so the closing Reset can return the cursor
            // there whenever the clause fails.
            int h = 0;

            global::Zenletia.Parsers.Coco.Token exceptions_r = null;
            global::Zenletia.Parsers.Coco.Token into_r = null;
            global::Miberia.AnsiSql.AST.SqlName name_r = null;
            global::Miberia.AnsiSql.AST.SqlName name_f19_r = null;
            if (s.MλAlloc(ref c))
            {
                h = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // A null current token counts as a mismatch and is still reported through
                    // MλFailed, the same as a wrong keyword.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._EXCEPTIONS, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        exceptions_r = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is null || !c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._INTO, this, default(RObjectType)))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                into_r = c.c.Value;
                                // Save is paired with Rollback when the nested production fails,
                                // or with Sync and Commit when it succeeds; the same pairing wraps
                                // every nested production call in these methods.
                                c.c.Save();
                                var fragment = c.c.CreateFragment();
                                name_r = this.Name(ref fragment);
                                if (FailTestOps.MλIsFail(name_r))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    name_f19_r = name_r;
                                    // SyncParent comes right before each successful return in
                                    // these methods, while every null return is preceded by a
                                    // Reset.
                                    c.c.SyncParent();
                                    return CreateExceptionsClause(exceptions_r, into_r, name_f19_r);
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(h);
            return null;
        }

        /// <summary>
        /// Production for non-terminal: ParallelClause
        /// </summary>
        protected virtual OraParallelClause ParallelClause(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            // Two alternatives are tried in order: a lone NOPARALLEL, then PARALLEL with an
            // optional integer and an optional parenthesised option list. For example, PARALLEL 4
            // (DEGREE 8) gives the PARALLEL token, the token 4 and an options node, while PARALLEL
            // alone gives the keyword and two nulls.
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
            int h = 0;

            global::Zenletia.Parsers.Coco.Token noparallel_r = null;
            if (s.MλAlloc(ref c))
            {
                h = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._NOPARALLEL, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        noparallel_r = c.c.Value;
                        c.c.SyncParent();
                        return CreateNoParallel(noparallel_r);
                    }
                }
            }
            // Reset returns the cursor to the start, so the PARALLEL alternative reads the same
            // first token that NOPARALLEL was tested on.
            c.c.Reset(h);

            global::Zenletia.Parsers.Coco.Token parallel_r = null;
            global::Zenletia.Parsers.Coco.Token intcon_r_1 = null;
            global::Miberia.Ora.Sql.Ast.OraParallelOptions parallelOptions_r = null;
            // The _1 and _2 copies hold the earlier values of the optional parts, so a failed
            // optional part sets its variable back rather than keeping a failed result.
            global::Miberia.Ora.Sql.Ast.OraParallelOptions parallelOptions_r_1 = parallelOptions_r;
            global::Zenletia.Parsers.Coco.Token intcon_r_2 = intcon_r_1;
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                parallelOptions_r = parallelOptions_r_1;
            }
            else
            {
                h = c.c.RootIndex;
                // Empty input, or a first token that is not PARALLEL, ends the production with
                // null after Reset.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(h);
                    return null;
                }
                if (c.c.Value is null || !c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._PARALLEL, this, default(RObjectType)))
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(h);
                    return null;
                }
                this.MλMatched(c.c.Value);
                parallel_r = c.c.Value;
                // Save comes before the optional integer: if the next token is not INTCON, Restore
                // is called and intcon_r_1 stays null, so PARALLEL (DEGREE 8) still parses without
                // a number.
                c.c.Save();
                if (c.c.MoveNext())
                {
                    intcon_r_2 = intcon_r_1;
                    if (c.c.Value is null || !c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._INTCON, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                        c.c.Restore();
                        intcon_r_1 = intcon_r_2;
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        intcon_r_1 = c.c.Value;
                    }
                }
                // The option list is optional as well: a failed ParallelOptions call is followed
                // by Rollback and Restore and leaves parallelOptions_r null, and the clause is
                // still built from the keyword and the integer.
                c.c.Save();
                parallelOptions_r_1 = parallelOptions_r;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var __r__ = this.ParallelOptions(in fragment);
                if (FailTestOps.MλIsFail(__r__))
                {
                    c.c.Rollback();
                    c.c.Restore();
                    parallelOptions_r = parallelOptions_r_1;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    parallelOptions_r = __r__;
                }
            }
            c.c.SyncParent();
            return CreateParallel(parallel_r, intcon_r_1, parallelOptions_r);
        }

        /// <summary>
        /// Production for non-terminal: ParallelOptions
        /// </summary>
        protected virtual OraParallelOptions ParallelOptions(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            // Parses an opening parenthesis, one or more ParallelOptionItem entries and a closing
            // parenthesis. For example, (DEGREE 4 INSTANCES DEFAULT) gives a list of two items,
            // while () is rejected.
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
            int h = 0;
            int s_l = 0;
            int s_m = 0;

            global::Zenletia.Parsers.Coco.Token lpar_r = null;
            global::Zenletia.Matchine.Runtime.Collections.Slice<global::Zenletia.Parsers.Coco.Token> s_e1_e2 = default;
            global::Miberia.Ora.Sql.Ast.OraParallelOptionItem parallelOptionItem_r = null;
            // The list starts null and is set only through AddBinding, so its being non-null later
            // is the test that at least one item was parsed.
            System.Collections.Generic.IList<OraParallelOptionItem> parallelOptionItem_r_list = null;
            global::Zenletia.Parsers.Coco.Token rpar_r = null;
            if (s.MλAlloc(ref c))
            {
                h = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        lpar_r = c.c.Value;
                        // s_l marks the index just after the opening parenthesis; each successful
                        // item extends the slice s_e1_e2 from there.
                        s_l = c.c.RootIndex + 1;
                        s_m = (parallelOptionItem_r_list == null ? 0 : parallelOptionItem_r_list.Count);
                        // Items are parsed until one fails; the failed attempt is rolled back and
                        // only ends the loop, it does not fail the production.
                        while (true)
                        {
                            c.c.Save();
                            var fragment = c.c.CreateFragment();
                            parallelOptionItem_r = this.ParallelOptionItem(in fragment);
                            if (FailTestOps.MλIsFail(parallelOptionItem_r))
                            {
                                c.c.Rollback();
                                break;
                            }
                            c.c.Sync();
                            c.c.Commit();
                            // AddBinding takes the list by ref, so the first successful item can
                            // create it.
                            global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding<OraParallelOptionItem, OraParallelOptionItem>(ref parallelOptionItem_r_list, parallelOptionItem_r);
                            c.c.CreateSlice(s_l, ref s_e1_e2);
                            // s_m records the item count after the most recent successful item.
                            s_m = (parallelOptionItem_r_list == null ? 0 : parallelOptionItem_r_list.Count);
                        }
                        // SetLength trims the list back to s_m, the count at the last successful
                        // item.
                        global::Zenletia.Matchine.Runtime.MatcherOps.SetLength(parallelOptionItem_r_list, s_m);
                        // At least one item and a closing RPAR are required; otherwise control
                        // falls through to Reset and null.
                        if (parallelOptionItem_r_list != null && c.c.MoveNext())
                        {
                            if (c.c.Value is null || !c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                rpar_r = c.c.Value;
                                c.c.SyncParent();
                                return CreateParallelOptions(lpar_r, parallelOptionItem_r_list, rpar_r);
                            }
                        }
                    }
                }
            }
            c.c.Reset(h);
            return null;
        }

        /// <summary>
        /// Production for non-terminal: ParallelOptionItem
        /// </summary>
        protected virtual OraParallelOptionItem ParallelOptionItem(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            // Matches a keyword, DEGREE or INSTANCES, followed by a value, INTCON or DEFAULT.
            // degree_r holds whichever keyword matched and intcon_r_1 whichever value token
            // matched. The bits of r record tried alternatives: 0x2 for INSTANCES and 0x1 for
            // DEFAULT as the value.
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
            uint r = 0;
            int h = 0;

            global::Zenletia.Parsers.Coco.Token degree_r = null;
            global::Zenletia.Parsers.Coco.Token intcon_r_1 = null;
            // firstMatched means a keyword was just matched and the value step must run;
            // resumeAtDefault enters the value step without a keyword.
            bool firstMatched = false;
            bool resumeAtDefault = false;
            if (s.MλAlloc(ref c))
            {
                h = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(h);
                    return null;
                }
                // Save comes before DEGREE is tested, and clearing bit 0x2 leaves INSTANCES open
                // for the loop below if DEGREE fails.
                c.c.Save();
                r &= ~0x2U;
                if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._DEGREE, this, default(RObjectType)))
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    firstMatched = true;
                }
            }
            else
            {
                c.c.Restore();
                resumeAtDefault = true;
            }
            // Trace for INSTANCES DEFAULT: DEGREE fails, so the value step is skipped. Bit 0x2 is
            // set, INSTANCES matches, and the loop continues. INTCON fails on DEFAULT, so bit 0x1
            // is set and DEFAULT is tested on the same token. That test matches, and the result is
            // (INSTANCES, DEFAULT).
            while (true)
            {
                if (firstMatched || resumeAtDefault)
                {
                    bool secondMatched = false;
                    bool secondTried = resumeAtDefault;
                    if (firstMatched)
                    {
                        // degree_r takes the current keyword token, which can be either DEGREE or
                        // INSTANCES.
                        degree_r = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            c.c.Save();
                            r &= ~0x1U;
                            secondTried = true;
                            if (c.c.Value is null || !c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._INTCON, this, default(RObjectType)))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                secondMatched = true;
                            }
                        }
                    }
                    firstMatched = false;
                    resumeAtDefault = false;
                    // When INTCON did not match, DEFAULT is tested on the same token without
                    // moving the cursor; bit 0x1 limits this to one attempt per keyword.
                    if (secondTried && !secondMatched)
                    {
                        if ((r & 0x1U) == 0)
                        {
                            r |= 0x1U;
                            if (c.c.Value is null || !c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType)))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                secondMatched = true;
                            }
                        }
                        if (!secondMatched)
                        {
                            // Neither value matched, so Rollback is called before Restore and the
                            // next keyword attempt.
                            c.c.Rollback();
                        }
                    }
                    if (secondMatched)
                    {
                        intcon_r_1 = c.c.Value;
                        c.c.SyncParent();
                        return CreateParallelOptionItem(degree_r, intcon_r_1);
                    }
                    c.c.Restore();
                }
                // INSTANCES is attempted only once, guarded by bit 0x2; the next pass reaches the
                // final Rollback and Reset. For example, DEGREE X fails both values, then
                // INSTANCES is tested and fails, so the result is null.
                if ((r & 0x2U) == 0)
                {
                    r |= 0x2U;
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._INSTANCES, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        firstMatched = true;
                        continue;
                    }
                }
                c.c.Rollback();
                c.c.Reset(h);
                return null;
            }
        }

        /// <summary>
        /// Production for non-terminal: IndexAttributeItem
        /// </summary>
        protected virtual global::Miberia.AnsiSql.AST.SqlClause IndexAttributeItem(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            // Tries ten alternatives in order and returns the first that succeeds: physical
            // attributes, logging clause, ONLINE, TABLESPACE, index compression, SORT or NOSORT,
            // REVERSE, INVISIBLE or VISIBLE, a partial index clause, and a parallel clause. If
            // none matches, the result is null. When two alternatives can accept the same start,
            // the earlier one wins.
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
            // r is shared by the alternatives, each on its own bits: 0x1 and 0x2 for TABLESPACE,
            // 0x4 for NOSORT and 0x8 for VISIBLE.
            uint r = 0;
            int h = 0;
            // h_1 holds the start index of the TABLESPACE alternative, because h is reused inside
            // its loop as the slice start.
            int h_1 = 0;
            global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> fragment;

            if (s.MλAlloc(ref c))
            {
                h = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                var __r__ = this.PhysicalAttributesItem(in fragment);
                if (FailTestOps.MλIsFail(__r__))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return __r__;
                }
            }
            // Each failed alternative ends with Reset to its start index, so the next alternative
            // reads from the same first token.
            c.c.Reset(h);

            if (s.MλAlloc(ref c))
            {
                h = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                var __r__ = this.LoggingClause(in fragment);
                if (FailTestOps.MλIsFail(__r__))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return __r__;
                }
            }
            c.c.Reset(h);

            global::Zenletia.Parsers.Coco.Token online_r = null;
            if (s.MλAlloc(ref c))
            {
                h = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._ONLINE, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        online_r = c.c.Value;
                        c.c.SyncParent();
                        return CreateIndexAttributeOnline(online_r);
                    }
                }
            }
            c.c.Reset(h);

            global::Zenletia.Parsers.Coco.Token tablespace_r = null;
            global::Zenletia.Parsers.Coco.Token default_r = null;
            global::Zenletia.Matchine.Runtime.Collections.Slice<global::Zenletia.Parsers.Coco.Token> s_e1_e2 = default;
            global::Miberia.AnsiSql.AST.SqlName name_r = null;
            global::Miberia.AnsiSql.AST.SqlName name_f57_r = null;
            global::Miberia.AnsiSql.AST.SqlName name_r_1 = name_f57_r;
            global::Zenletia.Parsers.Coco.Token default_r_1 = default_r;
            // TABLESPACE must be followed by DEFAULT, a name, or both, and tablespaceFound is set
            // only when default_r or the name is non-null. For example, TABLESPACE ts1 fails
            // DEFAULT, restores, and returns (TABLESPACE, null, ts1), while TABLESPACE DEFAULT
            // with no name returns (TABLESPACE, DEFAULT, null).
            bool tablespaceReached = false;
            bool nameFirst = true;
            if (!s.MλAlloc(ref c))
            {
                tablespaceReached = true;
                nameFirst = false;
            }
            else
            {
                h_1 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._TABLESPACE, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        tablespace_r = c.c.Value;
                        c.c.Save();
                        tablespaceReached = true;
                        if (!c.c.MoveNext())
                        {
                            // Setting bit 0x2 marks DEFAULT as unavailable, either because no
                            // token follows TABLESPACE or because the next token is not DEFAULT.
                            r |= 0x2U;
                        }
                        else
                        {
                            r &= ~0x2U;
                            default_r_1 = default_r;
                            if (c.c.Value is null || !c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType)))
                            {
                                this.MλFailed(c.c.Value);
                                c.c.Restore();
                                r |= 0x2U;
                                default_r = default_r_1;
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                default_r = c.c.Value;
                            }
                        }
                    }
                }
            }
            if (tablespaceReached)
            {
                while (true)
                {
                    bool tablespaceFound = false;
                    if (nameFirst)
                    {
                        // h is moved to the index after the current token, so the slice s_e1_e2
                        // covers the name part.
                        h = c.c.RootIndex + 1;
                        c.c.Save();
                        r &= ~0x1U;
                        name_r_1 = name_f57_r;
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        name_r = this.Name(ref fragment);
                        if (FailTestOps.MλIsFail(name_r))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            name_f57_r = name_r;
                            c.c.CreateSlice(h, ref s_e1_e2);
                            tablespaceFound = default_r is not null || name_f57_r is not null;
                        }
                    }
                    nameFirst = true;
                    // Bit 0x1 allows one pass without a name. It restores the cursor and the
                    // earlier name value, and succeeds only if DEFAULT was matched.
                    if (!tablespaceFound && (r & 0x1U) == 0)
                    {
                        r |= 0x1U;
                        c.c.Restore();
                        name_f57_r = name_r_1;
                        c.c.CreateSlice(h, ref s_e1_e2);
                        tablespaceFound = default_r is not null || name_f57_r is not null;
                    }
                    if (tablespaceFound)
                    {
                        c.c.SyncParent();
                        return CreateIndexAttributeTablespace(tablespace_r, default_r, name_f57_r);
                    }
                    c.c.Rollback();
                    // If DEFAULT had been taken and nothing else worked, the loop restores the
                    // cursor, clears default_r and tries the name step again with bit 0x2 set.
                    // With 0x2 already set, the alternative gives up.
                    if ((r & 0x2U) == 0)
                    {
                        c.c.Restore();
                        r |= 0x2U;
                        default_r = default_r_1;
                        continue;
                    }
                    c.c.Rollback();
                    break;
                }
            }
            // The reset goes to h_1, the start of TABLESPACE, rather than to h, which the loop
            // changed.
            c.c.Reset(h_1);

            if (s.MλAlloc(ref c))
            {
                h = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                var __r__ = this.IndexCompression(in fragment);
                if (FailTestOps.MλIsFail(__r__))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return __r__;
                }
            }
            c.c.Reset(h);

            global::Zenletia.Parsers.Coco.Token sort_r = null;
            // sortReached becomes false only when there is no token to read; in that case neither
            // keyword is tested.
            bool sortReached = true;
            bool sortMatched = false;
            if (s.MλAlloc(ref c))
            {
                h = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    c.c.Save();
                    r &= ~0x4U;
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._SORT, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        sortMatched = true;
                    }
                }
                else
                {
                    sortReached = false;
                }
            }
            else
            {
                c.c.Restore();
            }
            if (sortReached)
            {
                // NOSORT is tested on the same current token when SORT did not match, guarded by
                // bit 0x4; sort_r keeps whichever keyword matched.
                if (!sortMatched && (r & 0x4U) == 0)
                {
                    r |= 0x4U;
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._NOSORT, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        sortMatched = true;
                    }
                }
                if (sortMatched)
                {
                    sort_r = c.c.Value;
                    c.c.SyncParent();
                    return CreateIndexAttributeSortNoSort(sort_r);
                }
                c.c.Rollback();
            }
            c.c.Reset(h);

            global::Zenletia.Parsers.Coco.Token reverse_r = null;
            if (s.MλAlloc(ref c))
            {
                h = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._REVERSE, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        reverse_r = c.c.Value;
                        c.c.SyncParent();
                        return CreateIndexAttributeReverse(reverse_r);
                    }
                }
            }
            c.c.Reset(h);

            global::Zenletia.Parsers.Coco.Token visible_r = null;
            bool visibleReached = true;
            bool visibleMatched = false;
            if (s.MλAlloc(ref c))
            {
                h = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    c.c.Save();
                    r &= ~0x8U;
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._INVISIBLE, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        visibleMatched = true;
                    }
                }
                else
                {
                    visibleReached = false;
                }
            }
            else
            {
                c.c.Restore();
            }
            if (visibleReached)
            {
                // VISIBLE is tested on the same token when INVISIBLE did not match, guarded by bit
                // 0x8; visible_r holds whichever keyword matched.
                if (!visibleMatched && (r & 0x8U) == 0)
                {
                    r |= 0x8U;
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._VISIBLE, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        visibleMatched = true;
                    }
                }
                if (visibleMatched)
                {
                    visible_r = c.c.Value;
                    c.c.SyncParent();
                    return CreateIndexAttributeVisibleInvisible(visible_r);
                }
                c.c.Rollback();
            }
            c.c.Reset(h);

            // PartialIndexClause and ParallelClause come last, so NOPARALLEL or PARALLEL is
            // handled here only if no earlier alternative accepted the input.
            if (s.MλAlloc(ref c))
            {
                h = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                var __r__ = this.PartialIndexClause(in fragment);
                if (FailTestOps.MλIsFail(__r__))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return __r__;
                }
            }
            c.c.Reset(h);

            if (s.MλAlloc(ref c))
            {
                h = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                var __r__ = this.ParallelClause(in fragment);
                if (FailTestOps.MλIsFail(__r__))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return __r__;
                }
            }
            c.c.Reset(h);
            return null;
        }

        /// <summary>
        /// Production for non-terminal: IndexCompression
        /// </summary>
        protected virtual OraIndexCompression IndexCompression(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            // Tries AdvancedIndexCompression and then PrefixCompression, and wraps the winner with
            // the other slot null. For example, a parsed advanced form gives
            // CreateIndexCompression(advanced, null), and if both forms fail the result is null.
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
            int h = 0;
            global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> fragment;
            if (s.MλAlloc(ref c))
            {
                h = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                var __r__ = this.AdvancedIndexCompression(in fragment);
                if (FailTestOps.MλIsFail(__r__))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateIndexCompression(__r__, null);
                }
            }
            // Reset makes PrefixCompression start from the same token that the advanced form was
            // tested on.
            c.c.Reset(h);
            if (s.MλAlloc(ref c))
            {
                h = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                var __r__ = this.PrefixCompression(in fragment);
                if (FailTestOps.MλIsFail(__r__))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateIndexCompression(null, __r__);
                }
            }
            c.c.Reset(h);
            return null;
        }
    }
}
#pragma warning restore 162, 219, 414
