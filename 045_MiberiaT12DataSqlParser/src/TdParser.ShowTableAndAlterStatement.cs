/*
 * Parses HELP INDEX, SHOW TABLE, SHOW MAP, SHOW FUNCTION/PROCEDURE/VIEW and ALTER statements by
 * hand-written backtracking over a token fragment, and builds AST nodes through the Create*
 * methods. Each rule gets the leading keyword token already read by its caller, plus a Fragment of
 * the tokens after it, and allocates a cursor over that fragment. Sub-rules are parsed on child
 * fragments created at cursor save points: Sync and Commit keep their progress, and Rollback
 * discards it. Optional elements carry one bit each in a local rule mask, so each can be given up
 * at most once, with the cursor restored and its result slot reset. A rule that succeeds calls
 * SyncParent before building its node; a rule that fails resets the cursor to its start index and
 * returns null. AlterStatement tries a fixed list of alternatives in order and falls back to the
 * base parser.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using static Miberia.AnsiSql.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// <code>
        /// &lt;help index stm&gt; 
        ///           ::= HELP INDEX [&lt;temporary&gt;] [&lt;sql name&gt;] [&lt;multiple columns&gt;]
        /// </code>
        /// </summary>
        /// <param name="s">A <see cref="Fragment{T}"/> where <c>T</c> is <see cref="Token"/> representing a <c>&lt;help index stm&gt;</c>.</param>
        /// <returns>A Non Terminal graph node representing a <c>&lt;help index stm&gt;</c>.</returns>
        protected virtual TdHelpIndex HelpIndex(Token help, in Fragment<Token> s)
        {
            // b is the cursor over s, and a keeps its start index for the final Reset. rule holds
            // one skip bit per optional element: bit 2 for <temporary>, bit 1 for <sql name> and
            // bit 0 for <multiple columns>.
            CursorForFragment<Token> b = default;
            var rule = (uint)0;
            int a = default;
            Token index = default;
            TdTemporary temporary = default;
            TdTemporary r4 = default!;
            SqlName sqlName = default!;
            SqlName r6 = default!;
            TdMultipleColumns multipleColumns = default!;
            TdMultipleColumns r8 = default!;
            // t, s4 and s5 snapshot r8, r6 and r4 before each optional attempt. When an element is
            // skipped, its slot is reloaded from the snapshot, so it reaches CreateHelpIndex with
            // its default value.
            var t = r8;
            var s4 = r6;
            var s5 = r4;
            //[1] <help index stm> ::= HELP INDEX <temporary> <sql name> <multiple columns>
            if (!s.MλAlloc(out b))
            {
                goto r2_0_0_2_failed;
            }
            // The start index lets r1_0_0_failed put the cursor back exactly where this rule
            // began, so the caller can try another rule.
            a = b.c.RootIndex;
            if (!b.c.MoveNext())
            {
                goto r1_0_0_failed;
            }

            // HELP was consumed by the caller and arrives as help, so the fragment must begin with
            // INDEX. If there is no token, or the token is not INDEX, the whole rule returns null.
            if (b.c.Value == null || !b.c.Value.MλMatch<RObjectType>(_INDEX, this, default(RObjectType)))
            {
                MλFailed(b.c.Value); goto r1_0_0_failed;
            }

            MλMatched(b.c.Value);
            index = b.c.Value;
            // This first Save is the group save point that the skip path restores to. The second
            // Save, just before the child fragment, is the one that the sub-parse's Rollback or
            // Commit ends.
            b.c.Save();
            // Clearing bit 2 marks <temporary> as not yet given up, so its failure handler will
            // take the skip path once.
            rule &= ~(1u << 2);
            s5 = r4;
            b.c.Save();
            var o = b.c.CreateFragment();
            // TdTemporary needs both TEMPORARY and a name. If either is missing it returns null,
            // and control goes to the skip handler for this element.
            temporary = TdTemporary(in o);
            if (MatcherOps.MλIsFail(temporary))
            {
                b.c.Rollback();
                goto r2_0_0_failed;
            }

            // Sync and then Commit accept the tokens the child consumed, so the next element
            // starts after them.
            b.c.Sync();
            b.c.Commit();
            r4 = temporary;
            // Reached both after a parsed <temporary> and after skipping it, so the name attempt
            // always starts from the right position.
            r2_0_0_1_start:
            b.c.Save();
            // Bit 1 is cleared here again, because a later handler may jump back to this point.
            rule &= ~(1u << 1);
            s4 = r6;
            b.c.Save();
            o = b.c.CreateFragment();
            sqlName = Name(in o);
            if (MatcherOps.MλIsFail(sqlName))
            {
                b.c.Rollback();
                goto r2_0_0_1_failed;
            }

            b.c.Sync();
            b.c.Commit();
            r6 = sqlName;
            r2_0_0_2_start:
            b.c.Save();
            // Bit 0 guards <multiple columns>, the last optional element. Skipping it is the
            // normal successful ending when no columns follow.
            rule &= ~(1u);
            t = r8;
            b.c.Save();
            o = b.c.CreateFragment();
            multipleColumns = MultipleColumns(in o);
            if (MatcherOps.MλIsFail(multipleColumns))
            {
                b.c.Rollback();
                goto r2_0_0_2_failed;
            }

            b.c.Sync();
            b.c.Commit();
            r8 = multipleColumns;
            // All three optional elements were parsed, so the skip handlers are bypassed.
            goto first_alternative_done;
            // Each *_failed label is the skip path for one optional element. If its bit is clear,
            // the handler sets the bit, restores to the group save point, reloads the slot and
            // resumes at the next element. Example for INDEX t1: TdTemporary fails on t1, so bit 2
            // is set and the cursor returns to just after INDEX. Name then reads t1, and if
            // MultipleColumns fails it is skipped, giving r4 default, r6 the name and r8 default.
            r2_0_0_2_failed:
            if ((rule & (1u << 0)) == 0u)
            {
                rule |= (1u << 0);
                b.c.Restore();
                r8 = t;
                goto first_alternative_done;
            }
            // Reached only when bit 0 is already set. It drops this group's save point and falls
            // into the handler of the preceding optional element.
            b.c.Rollback();
            r2_0_0_1_failed:
            if ((rule & (1u << 1)) == 0u)
            {
                rule |= (1u << 1);
                b.c.Restore();
                r6 = s4;
                goto r2_0_0_2_start;
            }
            // Reached only when bit 1 is already set. It discards the name group's save point and
            // falls through to the <temporary> handler.
            b.c.Rollback();
            r2_0_0_failed:
            if ((rule & (1u << 2)) == 0u)
            {
                rule |= (1u << 2);
                b.c.Restore();
                r4 = s5;
                goto r2_0_0_1_start;
            }
            // Reached only when bit 2 is already set. Once the last save point is dropped, nothing
            // is left to try.
            b.c.Rollback();

            r1_0_0_failed:
            b.c.Reset(a);
            goto first_alternative_failed;

            first_alternative_done:
            b.c.SyncParent();

            // apply action code
            return CreateHelpIndex(help, index, r4, r6, r8);

            // Null is the failure signal; callers detect it through MλIsFail.
            first_alternative_failed:
            return null;
        }

        /// <summary>
        /// <code>
        /// &lt;temporary&gt; 
        ///           ::= TEMPORARY &lt;sql name&gt;
        /// </code>
        /// </summary>
        /// <param name="s">A <see cref="Fragment{T}"/> where <c>T</c> is <see cref="Token"/> representing a <c>&lt;temporary&gt;</c>.</param>
        /// <returns>A Non Terminal graph node representing a <c>&lt;temporary&gt;</c>.</returns>
        private TdTemporary TdTemporary(in Fragment<Token> s)
        {
            // Parses TEMPORARY followed by a required <sql name>. There is no skip bit, so a
            // missing token, a token other than TEMPORARY, or a failed Name all reset to a and
            // return null.
            CursorForFragment<Token> b = default;
            int a = default;
            Token temporary = default;
            SqlName sqlName = default;
            SqlName r2 = default;
            if (s.MλAlloc(out b))
            {
                a = b.c.RootIndex;
                if (b.c.MoveNext())
                {

                    // The first token must be TEMPORARY. Anything else, including a null value, is
                    // reported through MλFailed and fails the rule.
                    if (b.c.Value == null || !b.c.Value.MλMatch<RObjectType>(_TEMPORARY, this, default(RObjectType)))
                    {
                        MλFailed(b.c.Value); goto fail;
                    }

                    MλMatched(b.c.Value);
                    temporary = b.c.Value;
                    // The save point brackets the Name call: Rollback undoes it on failure, and
                    // Sync and Commit keep its tokens on success.
                    b.c.Save();
                    var p1 = b.c.CreateFragment();
                    sqlName = Name(in p1);
                    if (MatcherOps.MλIsFail(sqlName))
                    {
                        b.c.Rollback();
                        goto fail;
                    }

                    b.c.Sync();
                    b.c.Commit();
                    r2 = sqlName;
                    goto done;
                }
            }

            // Also reached when MoveNext finds no token, because the nested if blocks simply fall
            // through to this label.
            fail:
            b.c.Reset(a);
            goto end;
            done:
            b.c.SyncParent();
            return CreateTemporary(temporary, r2);
            end:
            return null;
        }

        /// <summary>
        /// <code>
        /// &lt;show table stm&gt; 
        ///           ::= SHOW [&lt;in xml option&gt;] [TEMPORARY] TABLE &lt;sql name&gt;
        /// </code>
        /// </summary>
        /// <param name="s">A <see cref="Fragment{T}"/> where <c>T</c> is <see cref="Token"/> representing a <c>&lt;show table stm&gt;</c>.</param>
        /// <returns>A Non Terminal graph node representing a <c>&lt;show table stm&gt;</c>.</returns>
        protected virtual ISqlTopLevelStatement ShowTable(Token show, in Fragment<Token> s)
        {
            // Bit 1 of rule guards the optional <in xml option> and bit 0 guards the optional
            // TEMPORARY keyword. t3 holds the TEMPORARY token, or its default when absent, and tm3
            // holds the required TABLE token.
            CursorForFragment<Token> b = default;
            var rule = (uint)0;
            int a = default;
            TdInXmlOption inXmlOption = default;
            TdInXmlOption r4 = default!;
            Token t3 = default;
            Token tm3 = default!;
            SqlName sqlName = default!;
            SqlName r7 = default!;
            // s2 and s6 snapshot t3 and r4, so a skipped TEMPORARY or IN XML goes back to its
            // default before CreateShowTable.
            var s2 = t3;
            var s6 = r4;
            //[1] <show table stm> ::= SHOW <in xml option> TEMPORARY TABLE <sql name>
            if (!s.MλAlloc(out b))
            {
                goto r2_0_0_failed;
            }
            a = b.c.RootIndex;
            // This is the group save point for <in xml option>; the Save after it brackets the
            // InXmlOption sub-parse.
            b.c.Save();
            rule &= ~(1u << 1);
            s6 = r4;
            b.c.Save();
            var o = b.c.CreateFragment();
            inXmlOption = InXmlOption(in o);
            // InXmlOption needs both IN and XML. On failure, for example when the first token is
            // TABLE, the r2_0_0_1_failed handler skips the option.
            if (MatcherOps.MλIsFail(inXmlOption))
            {
                b.c.Rollback();
                goto r2_0_0_1_failed;
            }

            b.c.Sync();
            b.c.Commit();
            r4 = inXmlOption;
            r3_0_0_1_start:
            b.c.Save();
            if (!b.c.MoveNext())
            {
                // With no token left, TEMPORARY is marked skipped at once. The next MoveNext then
                // fails too, so the rule moves toward failure.
                rule |= (1u << 0);
            }
            else
            {
                rule &= ~(1u);
                s2 = t3;


                // A token other than TEMPORARY is not yet an error. The handler restores to the
                // save point and re-reads that same token as TABLE.
                if (b.c.Value == null || !b.c.Value.MλMatch<RObjectType>(_TEMPORARY, this, default(RObjectType)))
                {
                    MλFailed(b.c.Value); goto r2_0_0_failed;
                }

                MλMatched(b.c.Value);
                t3 = b.c.Value;
            }
            // Entered after TEMPORARY was matched, or from the skip handler with the cursor back
            // before the token that was tested.
            r3_0_0_2_start:
            if (!b.c.MoveNext())
            {
                goto r2_0_0_failed;
            }

            // TABLE is required. If it is absent, the rule takes the TEMPORARY skip path, and
            // after that the IN XML skip path.
            if (b.c.Value == null || !b.c.Value.MλMatch<RObjectType>(_TABLE, this, default(RObjectType)))
            {
                MλFailed(b.c.Value); goto r2_0_0_failed;
            }

            MλMatched(b.c.Value);
            tm3 = b.c.Value;
            b.c.Save();
            o = b.c.CreateFragment();
            // The table name is parsed on a child fragment. A failure here also goes through the
            // skip handlers instead of failing at once.
            sqlName = Name(in o);
            if (MatcherOps.MλIsFail(sqlName))
            {
                b.c.Rollback();
                goto r2_0_0_failed;
            }

            b.c.Sync();
            b.c.Commit();
            r7 = sqlName;
            goto r3_0_0_done;
            // Example for TABLE db.t: InXmlOption fails, so bit 1 is set and the cursor restored.
            // TABLE is not TEMPORARY, so bit 0 is set and the cursor restored again. TABLE is then
            // matched and Name reads db.t. If TABLE or the name fails after IN XML matched, the
            // bit 1 handler retries from r3_0_0_1_start as if IN XML were absent.
            r2_0_0_failed:
            if ((rule & (1u << 0)) == 0u)
            {
                b.c.Restore();
                rule |= (1u << 0);
                t3 = s2;
                goto r3_0_0_2_start;
            }
            // Reached once TEMPORARY has already been skipped. Discarding its save point falls
            // into the IN XML handler.
            b.c.Rollback();
            r2_0_0_1_failed:
            if ((rule & (1u << 1)) == 0u)
            {
                rule |= (1u << 1);
                b.c.Restore();
                r4 = s6;
                goto r3_0_0_1_start;
            }
            b.c.Rollback();

            // Both optional elements have been given up, so the cursor goes back to the start and
            // the rule returns null.
            b.c.Reset(a);
            goto first_alternative_failed;

            r3_0_0_done:
            b.c.SyncParent();

            // apply action code
            return CreateShowTable(show, r4, t3, tm3, r7);

            first_alternative_failed:
            return null;
        }

        /// <summary>
        /// <code>
        /// &lt;show map stm&gt; 
        ///           ::= SHOW [&lt;in xml option&gt;] MAP &lt;sql name&gt;
        /// </code>
        /// </summary>
        /// <param name="s">A <see cref="Fragment{T}"/> where <c>T</c> is <see cref="Token"/> representing a <c>&lt;show map stm&gt;</c>.</param>
        /// <returns>A Non Terminal graph node representing a <c>&lt;show map stm&gt;</c>.</returns>
        protected virtual ISqlTopLevelStatement ShowMap(Token show, in Fragment<Token> s)
        {
            // Has the same shape as ShowTable but only one optional element: bit 0 of rule guards
            // <in xml option>, and MAP plus the name are required.
            CursorForFragment<Token> b = default;
            var rule = (uint)0;
            int a = default;
            TdInXmlOption inXmlOption = default;
            TdInXmlOption r4 = default!;
            Token mP2 = default!;
            SqlName sqlName = default!;
            SqlName r7 = default!;
            var s6 = r4;
            //[1] <show map stm> ::= SHOW <in xml option> MAP <sql name>
            if (!s.MλAlloc(out b))
            {
                goto r2_0_0_1_failed;
            }
            a = b.c.RootIndex;
            // Group save point for the optional <in xml option>. The skip handler restores to it
            // and resumes at r3_0_0_1_start.
            b.c.Save();
            rule &= ~(1u);
            s6 = r4;
            b.c.Save();
            var o = b.c.CreateFragment();
            inXmlOption = InXmlOption(in o);
            // When IN XML is absent, for example when the first token is MAP, the option is
            // skipped and MAP is read from the same position.
            if (MatcherOps.MλIsFail(inXmlOption))
            {
                b.c.Rollback();
                goto r2_0_0_1_failed;
            }

            b.c.Sync();
            b.c.Commit();
            r4 = inXmlOption;
            // Entered after IN XML was parsed, or after it was skipped with r4 reset to its
            // default.
            r3_0_0_1_start:
            if (!b.c.MoveNext())
            {
                goto r2_0_0_1_failed;
            }

            // MAP is required. A missing MAP or a failed name goes to the skip handler, which can
            // retry once without IN XML.
            if (b.c.Value == null || !b.c.Value.MλMatch<RObjectType>(_MAP, this, default(RObjectType)))
            {
                MλFailed(b.c.Value); goto r2_0_0_1_failed;
            }

            MλMatched(b.c.Value);
            mP2 = b.c.Value;
            b.c.Save();
            o = b.c.CreateFragment();
            sqlName = Name(in o);
            if (MatcherOps.MλIsFail(sqlName))
            {
                b.c.Rollback();
                goto r2_0_0_1_failed;
            }

            b.c.Sync();
            b.c.Commit();
            r7 = sqlName;
            goto r3_0_0_done;
            // The first failure, wherever it happens, restores the cursor and retries without IN
            // XML. A second failure finds bit 0 set and gives up.
            r2_0_0_1_failed:
            if ((rule & (1u << 0)) == 0u)
            {
                rule |= (1u << 0);
                b.c.Restore();
                r4 = s6;
                goto r3_0_0_1_start;
            }
            b.c.Rollback();

            // Returns the cursor to the start so a failed SHOW MAP consumes no tokens.
            b.c.Reset(a);
            goto first_alternative_failed;

            r3_0_0_done:
            b.c.SyncParent();

            // apply action code
            return CreateShowMap(show, r4, mP2, r7);

            first_alternative_failed:
            return null;
        }

        /// <summary>
        /// <code>
        /// &lt;in xml option&gt; 
        ///           ::= IN XML
        /// </code>
        /// </summary>
        /// <param name="s">A <see cref="Fragment{T}"/> where <c>T</c> is <see cref="Token"/> representing a <c>&lt;in xml option&gt;</c>.</param>
        /// <returns>A Non Terminal graph node representing a <c>&lt;in xml option&gt;</c>.</returns>
        private TdInXmlOption InXmlOption(in Fragment<Token> s)
        {
            // Both keywords are required, in order: IN and then XML. There are no optional parts
            // and no rule bits.
            CursorForFragment<Token> b = default;
            int a = default;
            Token iN = default;
            Token xML = default;
            if (s.MλAlloc(out b))
            {
                a = b.c.RootIndex;
                if (b.c.MoveNext())
                {

                    // A first token other than IN fails the rule, which the optional-element
                    // callers above use to skip IN XML.
                    if (b.c.Value == null || !b.c.Value.MλMatch<RObjectType>(_IN, this, default(RObjectType)))
                    {
                        MλFailed(b.c.Value); goto fail;
                    }

                    MλMatched(b.c.Value);
                    iN = b.c.Value;
                    // If IN is the last token, the if block falls through to fail, so IN on its
                    // own is not accepted.
                    if (b.c.MoveNext())
                    {

                        if (b.c.Value == null || !b.c.Value.MλMatch<RObjectType>(_XML, this, default(RObjectType)))
                        {
                            MλFailed(b.c.Value); goto fail;
                        }

                        MλMatched(b.c.Value);
                        xML = b.c.Value;
                        goto done;
                    }
                }
            }

            // Reset undoes the consumed IN token, so a caller that skips this option sees the
            // cursor unchanged.
            fail:
            b.c.Reset(a);
            goto end;
            done:
            b.c.SyncParent();
            return CreateInXmlOption(iN, xML);
            end:
            return null;
        }

        /// <summary>
        /// <code>
        /// &lt;show object stm&gt; 
        ///           ::= SHOW ( FUNCTION | PROCEDURE | VIEW ) &lt;sql name&gt;
        /// </code>
        /// </summary>
        /// <param name="s">A <see cref="Fragment{T}"/> where <c>T</c> is <see cref="Token"/> representing a <c>&lt;show object stm&gt;</c>.</param>
        /// <returns>A Non Terminal graph node representing a <c>&lt;show object stm&gt;</c>.</returns>
        protected virtual ISqlTopLevelStatement ShowObjectStatement(Token show, in Fragment<Token> s)
        {
            // FUNCTION is tried first without a flag. Bit 0 of rule marks the PROCEDURE
            // alternative as tried and bit 1 marks VIEW. All three keywords share the tail at r0
            // that parses the name.
            CursorForFragment<Token> b = default;
            var rule = (uint)0;
            int a = default;
            Token iSqlTopLevelstatement = default!;
            SqlName sqlName = default!;
            SqlName r5 = default!;
            //[1] <show object stm> ::= SHOW <show object stm r0> <sql name>
            if (!s.MλAlloc(out b))
            {
                goto r2_0_0_restore;
            }
            a = b.c.RootIndex;
            // No token after SHOW means no keyword to test, so the rule fails at once.
            if (!b.c.MoveNext())
            {
                goto r3_0_0_failed;
            }
            // Saved after the keyword token was read. Restoring to this point lets the remaining
            // alternatives test that same token.
            b.c.Save();
            rule &= ~(1u << 1);
            rule &= ~(1u);
            if (b.c.Value == null || !b.c.Value.MλMatch<RObjectType>(_FUNCTION, this, default(RObjectType)))
            {
                MλFailed(b.c.Value); goto r2_0_0_failed;
            }

            MλMatched(b.c.Value);
            // The matched keyword token, whichever of the three it is, is stored and passed to
            // CreateShowStatement.
            r0:
            iSqlTopLevelstatement = b.c.Value;
            b.c.Save();
            var o = b.c.CreateFragment();
            // Parsed on a child fragment. If the name fails, the other keyword alternatives are
            // still tried against the same token before the rule gives up.
            sqlName = Name(in o);
            if (MatcherOps.MλIsFail(sqlName))
            {
                b.c.Rollback();
                goto r2_0_0_restore;
            }

            b.c.Sync();
            b.c.Commit();
            r5 = sqlName;
            goto r3_0_0_done;
            r2_0_0_restore:
            b.c.Restore();
            // The alternatives are compared with the current b.c.Value without calling MoveNext,
            // because the keyword token has already been read.
            r2_0_0_failed:
            if ((rule & (1u << 0)) == 0u)
            {
                rule |= (1u << 0);
                // Setting the bit before the test ensures PROCEDURE is tried at most once, even
                // after a name failure jumps back to this point.
                if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(_PROCEDURE, this, default(RObjectType)))
                {
                    MλMatched(b.c.Value);
                    goto r0;
                }

                MλFailed(b.c.Value);
            }
            if ((rule & (1u << 1)) == 0u)
            {
                rule |= (1u << 1);
                // VIEW is the last keyword alternative; bit 1 likewise limits it to a single
                // attempt.
                if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(_VIEW, this, default(RObjectType)))
                {
                    MλMatched(b.c.Value);
                    goto r0;
                }

                MλFailed(b.c.Value);
            }
            // None of the keywords led to a complete statement, so the save point from after the
            // keyword is dropped.
            b.c.Rollback();

            // The cursor returns to the start and null is returned.
            r3_0_0_failed:
            b.c.Reset(a);
            goto first_alternative_failed;

            r3_0_0_done:
            b.c.SyncParent();

            // apply action code
            return CreateShowStatement(show, iSqlTopLevelstatement, r5);

            first_alternative_failed:
            return null;
        }

        /// <summary>
        /// <code>
        /// &lt;alter join/hash index stm&gt; 
        ///           ::= ALTER JOIN INDEX &lt;sql name&gt; \, &lt;map option&gt;
        /// </code>
        /// </summary>
        /// <param name="s">A <see cref="Fragment{T}"/> where <c>T</c> is <see cref="Token"/> representing a <c>&lt;alter join/hash index stm&gt;</c>.</param>
        /// <returns>A Non Terminal graph node representing a <c>&lt;alter join/hash index stm&gt;</c>.</returns>
        protected virtual TdAlterJoinIndex AlterJoinIndex(Token alter, in Fragment<Token> s)
        {
            // The rule is strictly sequential (JOIN, INDEX, name, comma, <map option>) with no
            // optional parts, so there is no rule mask. The first missing or wrong element resets
            // to a and returns null.
            CursorForFragment<Token> b = default;
            int a = default;
            Token join = default!;
            Token index = default!;
            SqlName databaseName = default!;
            SqlName r4 = default!;
            Token comma = default!;
            TdMapOption mapOption = default!;
            TdMapOption r6 = default!;
            //[1] <alter join/hash index stm> ::= ALTER JOIN INDEX <sql name> \, <map option>
            if (!s.MλAlloc(out b))
            {
                goto r1_0_0_failed;
            }
            a = b.c.RootIndex;
            if (!b.c.MoveNext())
            {
                goto r1_0_0_failed;
            }

            // ALTER was consumed by the caller, so JOIN must be the first token of the fragment.
            if (b.c.Value == null || !b.c.Value.MλMatch<RObjectType>(_JOIN, this, default(RObjectType)))
            {
                MλFailed(b.c.Value); goto r1_0_0_failed;
            }

            MλMatched(b.c.Value);
            join = b.c.Value;
            if (!b.c.MoveNext())
            {
                goto r1_0_0_failed;
            }

            if (b.c.Value == null || !b.c.Value.MλMatch<RObjectType>(_INDEX, this, default(RObjectType)))
            {
                MλFailed(b.c.Value); goto r1_0_0_failed;
            }

            MλMatched(b.c.Value);
            index = b.c.Value;
            b.c.Save();
            var o = b.c.CreateFragment();
            // databaseName holds the name that follows INDEX. It is parsed on a child fragment
            // bracketed by Save, and Sync plus Commit.
            databaseName = Name(in o);
            if (MatcherOps.MλIsFail(databaseName))
            {
                b.c.Rollback();
                goto r1_0_0_failed;
            }

            b.c.Sync();
            b.c.Commit();
            r4 = databaseName;
            if (!b.c.MoveNext())
            {
                goto r1_0_0_failed;
            }

            // A comma must separate the name from the <map option>.
            if (b.c.Value == null || !b.c.Value.MλMatch<RObjectType>(_COMMA, this, default(RObjectType)))
            {
                MλFailed(b.c.Value); goto r1_0_0_failed;
            }

            MλMatched(b.c.Value);
            comma = b.c.Value;
            b.c.Save();
            o = b.c.CreateFragment();
            // The trailing <map option> is parsed on its own child fragment. Its failure fails the
            // whole statement.
            mapOption = MapOption(in o);
            if (MatcherOps.MλIsFail(mapOption))
            {
                b.c.Rollback();
                goto r1_0_0_failed;
            }

            b.c.Sync();
            b.c.Commit();
            r6 = mapOption;
            goto done;

            // Every failure path lands here, so a partial match never leaves the cursor advanced.
            r1_0_0_failed:
            b.c.Reset(a);
            goto failed;

            done:
            b.c.SyncParent();

            // apply action code
            return CreateAlterJoinIndex(alter, join, index, r4, comma, r6);

            failed:
            return null;
        }

        /// <summary>
        /// <code>
        /// &lt;alter stm&gt; ::= &lt;alter join index stm&gt;
        ///           |        &lt;alter table map colocation stm&gt;
        ///           |        &lt;alter table to current stm&gt;
        ///           |        &lt;alter hash index stm&gt;
        ///           |        &lt;alter zone stm&gt;
        ///           |        &lt;alter constraint stm&gt;
        ///           |        &lt;alter trigger stm&gt;
        ///           |        (any alter statement of the base parser)
        /// </code>
        /// </summary>
        protected override SqlAlterStatement AlterStatement(Token alter, in Fragment<Token> s)
        {
            // Each alternative allocates a fresh cursor from the same fragment s, so every attempt
            // starts at the same first token. The first result that is not a failure is returned,
            // so the order decides which rule wins when several could match.
            CursorForFragment<Token> b = default;
            int a = default;
            TdAlterJoinIndex r0;
            TdAlterJoinIndex r1;
            //[1] <alter stm> ::= <alter join index stm>
            if (s.MλAlloc(out b))
            {
                a = b.c.RootIndex;
                b.c.Save();
                var o = b.c.CreateFragment();
                // The join index form is tried first. Its own method resets and returns null on
                // any mismatch.
                r0 = AlterJoinIndex(alter, in o);
                if (MatcherOps.MλIsFail(r0))
                {
                    b.c.Rollback();
                    goto r2_0_0_failed;
                }

                b.c.Sync();
                b.c.Commit();
                r1 = r0;
                goto r2_0_0_done;
            }

            // On failure the cursor is reset to its start before the next alternative.
            r2_0_0_failed:
            b.c.Reset(a);
            goto second_alternative;

            r2_0_0_done:
            b.c.SyncParent();
            return r1;

            second_alternative:
            SqlAlterStatement t;
            SqlAlterStatement r5;
            //[2] <alter stm> ::= <alter table map colocation stm>
            if (s.MλAlloc(out b))
            {
                a = b.c.RootIndex;
                b.c.Save();
                var p1 = b.c.CreateFragment();
                // Each remaining alternative repeats the same steps: Save, create a child
                // fragment, call the rule, then Rollback on failure or Sync, Commit and SyncParent
                // on success.
                t = AlterTableMapColocation(alter, in p1);
                if (MatcherOps.MλIsFail(t))
                {
                    b.c.Rollback();
                    goto r5_0_0_failed;
                }

                b.c.Sync();
                b.c.Commit();
                r5 = t;
                goto r5_0_0_done;
            }

            r5_0_0_failed:
            b.c.Reset(a);
            goto third_alternative;

            r5_0_0_done:
            b.c.SyncParent();
            return r5;

            third_alternative:
            SqlAlterStatement v;
            SqlAlterStatement r8;
            //[3] <alter stm> ::= <alter table to current stm>
            if (s.MλAlloc(out b))
            {
                a = b.c.RootIndex;
                b.c.Save();
                var o = b.c.CreateFragment();
                v = AlterTableToCurrent(alter, in o);
                if (MatcherOps.MλIsFail(v))
                {
                    b.c.Rollback();
                    goto r8_0_0_failed;
                }

                b.c.Sync();
                b.c.Commit();
                r8 = v;
                goto r8_0_0_done;
            }

            r8_0_0_failed:
            b.c.Reset(a);
            goto fourth_alternative;

            r8_0_0_done:
            b.c.SyncParent();
            return r8;

            fourth_alternative:
            TdAlterHashIndex hashIndex;
            TdAlterHashIndex r11x;
            //[4] <alter stm> ::= <alter hash index stm>
            if (s.MλAlloc(out b))
            {
                a = b.c.RootIndex;
                b.c.Save();
                var p1 = b.c.CreateFragment();
                // The hash index alternative is tried after the table forms and before zone,
                // constraint and trigger.
                hashIndex = AlterHashIndex(alter, in p1);
                if (MatcherOps.MλIsFail(hashIndex))
                {
                    b.c.Rollback();
                    goto r11x_0_0_failed;
                }

                b.c.Sync();
                b.c.Commit();
                r11x = hashIndex;
                goto r11x_0_0_done;
            }

            r11x_0_0_failed:
            b.c.Reset(a);
            goto fifth_alternative;

            r11x_0_0_done:
            b.c.SyncParent();
            return r11x;

            fifth_alternative:
            TdAlterZone t4;
            TdAlterZone r14;
            //[5] <alter stm> ::= <alter zone stm>
            if (s.MλAlloc(out b))
            {
                a = b.c.RootIndex;
                b.c.Save();
                var o = b.c.CreateFragment();
                t4 = AlterZone(alter, in o);
                if (MatcherOps.MλIsFail(t4))
                {
                    b.c.Rollback();
                    goto r14_0_0_failed;
                }

                b.c.Sync();
                b.c.Commit();
                r14 = t4;
                goto r14_0_0_done;
            }

            r14_0_0_failed:
            b.c.Reset(a);
            goto sixth_alternative;

            r14_0_0_done:
            b.c.SyncParent();
            return r14;

            sixth_alternative:
            TdAlterConstraint t9;
            TdAlterConstraint r17;
            //[6] <alter stm> ::= <alter constraint stm>
            if (s.MλAlloc(out b))
            {
                a = b.c.RootIndex;
                b.c.Save();
                var p1 = b.c.CreateFragment();
                // Constraint alterations are tried only after all earlier forms have failed.
                t9 = AlterConstraint(alter, in p1);
                if (MatcherOps.MλIsFail(t9))
                {
                    b.c.Rollback();
                    goto r17_0_0_failed;
                }

                b.c.Sync();
                b.c.Commit();
                r17 = t9;
                goto r17_0_0_done;
            }

            r17_0_0_failed:
            b.c.Reset(a);
            goto seventh_alternative;

            r17_0_0_done:
            b.c.SyncParent();
            return r17;

            seventh_alternative:
            SqlAlterStatement t10;
            SqlAlterStatement r18;
            //[7] <alter stm> ::= <alter trigger stm>
            if (s.MλAlloc(out b))
            {
                a = b.c.RootIndex;
                b.c.Save();
                var p1 = b.c.CreateFragment();
                // Trigger alterations are the last form this class handles itself.
                t10 = AlterTrigger(alter, in p1);
                if (MatcherOps.MλIsFail(t10))
                {
                    b.c.Rollback();
                    goto r18_0_0_failed;
                }

                b.c.Sync();
                b.c.Commit();
                r18 = t10;
                goto r18_0_0_done;
            }

            r18_0_0_failed:
            b.c.Reset(a);
            goto eighth_alternative;

            r18_0_0_done:
            b.c.SyncParent();
            return r18;

            eighth_alternative:
            return base.AlterStatement(alter, in s);
        }
    }
}
