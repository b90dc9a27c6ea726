/*
 * Extends the ANSI SQL parser with dialect rules for CROSS JOIN, ON-or-USING join conditions, FOR
 * UPDATE locking clauses and their wait options, CONNECT BY hierarchies and table factors. Each
 * rule takes a token fragment, allocates a cursor over it and walks the tokens with MoveNext,
 * matching keywords through MλMatch and reporting each test through MλMatched or MλFailed.
 * Optional keywords are handled by saving the cursor, trying the keyword, and on a later failure
 * restoring and retrying without it, with bit flags recording which optional parts have already
 * fallen back. Sub-rules get a fresh fragment from the cursor and are judged by MλIsFail, and a
 * success is synced and committed into this cursor. Every successful exit calls SyncParent before
 * returning a node built by a Create factory or a constructor, while failing exits reset the
 * cursor to the recorded parent index, and TableFactorElements finally hands the input to the base
 * rule.
 */
namespace Miberia.Ora.Parser
{
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.FailTest;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.Ora.Sql.Ast;
    using System;
    using System.Collections.Generic;
    using static Miberia.AnsiSql.Parser.SqlParser;

    public partial class OraParser : SqlParser
    {

        /// <summary>
        /// Parses (NATURAL)? CROSS (NATURAL)? (INNER)? JOIN TableReference by nested backtracking:
        /// each optional keyword is first taken as present, and if anything after it fails, the
        /// cursor is restored and the rule retries as if it were absent. Three loops nest for the
        /// first NATURAL, the second NATURAL and INNER, and the first complete match returns
        /// CreateCrossJoin with null for any skipped keyword. For NATURAL CROSS JOIN t, the
        /// second-NATURAL and INNER probes both fail on JOIN and both fall back, and the result
        /// carries NATURAL, CROSS, JOIN and t.
        /// </summary>
        protected override SqlCrossJoin CrossJoin(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            // Bit 4 covers the first NATURAL, bit 2 the second NATURAL and bit 1 INNER. A set bit
            // means the without-keyword attempt has begun or there was no token to probe, so each
            // retry block at the bottom of a loop runs at most once per entry into its level.
            uint loopFlags_4 = default;
            int parentIndex_4 = default, parentIndex_N4 = default, parentIndex_R5 = default;
            Token seqNaturalKeyword = default;
            Token seqCrossKeyword = default;
            Slice<Token> innerReference_4 = default;
            Token seqSecondNaturalKeyword = default;
            Slice<Token> innerReference_L3 = default;
            Token seqInnerKeyword = default;
            Token seqJoinKeyword = default;
            SqlTableReference optional_1 = default, structured_2 = default;
            // Each saved copy holds a keyword's value from before its probe, so a retry can put it
            // back; the copies start as null because no probe has run yet.
            Token savedInnerKeyword = seqInnerKeyword;
            Token savedSecondNaturalKeyword = seqSecondNaturalKeyword;
            Token savedNaturalKeyword = seqNaturalKeyword;
            Fragment<Token> fragment;

            // This is true only when no cursor could be allocated; it then skips every keyword
            // probe and sends control directly into the INNER/JOIN loop.
            bool resumeAtInnerRetry = !s.MλAlloc(ref c);
            // Goes false when the token read for NATURAL is something else, which sends control
            // straight to the NATURAL retry, so CROSS is then tested against that same token.
            bool tryCross = true;

            #region (NATURAL)?
            if (!resumeAtInnerRetry)
            {
                // The entry index is what the final Reset returns to; the Save marks the spot
                // before the optional NATURAL that the retry at the bottom restores.
                parentIndex_4 = c.c.RootIndex;
                c.c.Save();
                if (!c.c.MoveNext())
                {
                    // No token at all: NATURAL is marked as already absent so no retry happens,
                    // and CROSS is still attempted, its own MoveNext deciding the outcome.
                    loopFlags_4 |= 4U;
                }
                else
                {
                    loopFlags_4 &= ~4U;
                    savedNaturalKeyword = seqNaturalKeyword;
                    if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._NATURAL, this) ?? false))
                    {
                        MλFailed(c.c.Value);
                        tryCross = false;
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        seqNaturalKeyword = c.c.Value;
                    }
                }
            }
            #endregion

            while (true)
            {
                if (tryCross)
                {
                    #region CROSS (NATURAL)?
                    // Stays false when CROSS is missing or wrong, which skips the inner levels and
                    // goes to the NATURAL retry; if that retry was already used, the rule fails.
                    bool crossMatched = resumeAtInnerRetry;
                    bool tryAfterCross = true;
                    if (!resumeAtInnerRetry && c.c.MoveNext())
                    {
                        if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._CROSS, this) ?? false))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            seqCrossKeyword = c.c.Value;
                            crossMatched = true;
                            // The index just past CROSS becomes the start of the slice taken
                            // below; the Save marks the point before the optional second NATURAL.
                            parentIndex_N4 = c.c.RootIndex + 1;
                            c.c.Save();
                            if (!c.c.MoveNext())
                            {
                                loopFlags_4 |= 2U;
                            }
                            else
                            {
                                loopFlags_4 &= ~2U;
                                savedSecondNaturalKeyword = seqSecondNaturalKeyword;
                                if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._NATURAL, this) ?? false))
                                {
                                    MλFailed(c.c.Value);
                                    // A wrong token here fails only the reading with a second
                                    // NATURAL; the retry at the bottom of this loop restores the
                                    // cursor and tests INNER/JOIN against this same token.
                                    tryAfterCross = false;
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    seqSecondNaturalKeyword = c.c.Value;
                                }
                            }
                        }
                    }
                    #endregion

                    if (crossMatched)
                    {
                        while (true)
                        {
                            if (tryAfterCross)
                            {
                                #region (INNER)?
                                bool enterInner = true;
                                bool tryJoin = false;
                                if (resumeAtInnerRetry)
                                {
                                    resumeAtInnerRetry = false;
                                }
                                else
                                {
                                    c.c.CreateSlice(parentIndex_N4, ref innerReference_4);
                                    // NATURAL on both sides of CROSS is never accepted as a
                                    // reading: with both keywords set, the INNER and JOIN levels
                                    // are skipped and control falls to the second-NATURAL retry,
                                    // which drops the second one and tries again.
                                    if (seqNaturalKeyword is not null && seqSecondNaturalKeyword is not null)
                                    {
                                        enterInner = false;
                                    }
                                    else
                                    {
                                        // The index after the current position starts the JOIN
                                        // slice, and the Save marks the point before the optional
                                        // INNER. tryJoin is set first so that, when no token
                                        // remains, the JOIN step still runs.
                                        parentIndex_R5 = c.c.RootIndex + 1;
                                        c.c.Save();
                                        tryJoin = true;
                                        if (!c.c.MoveNext())
                                        {
                                            loopFlags_4 |= 1U;
                                        }
                                        else
                                        {
                                            loopFlags_4 &= ~1U;
                                            savedInnerKeyword = seqInnerKeyword;
                                            if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._INNER, this) ?? false))
                                            {
                                                MλFailed(c.c.Value);
                                                tryJoin = false;
                                            }
                                            else
                                            {
                                                MλMatched(c.c.Value);
                                                seqInnerKeyword = c.c.Value;
                                            }
                                        }
                                    }
                                }
                                #endregion

                                if (enterInner)
                                {
                                    while (true)
                                    {
                                        if (tryJoin)
                                        {
                                            #region JOIN TableReference
                                            c.c.CreateSlice(parentIndex_R5, ref innerReference_L3);
                                            // JOIN is read only when INNER is absent or a second
                                            // NATURAL matched. So CROSS INNER JOIN t fails on this
                                            // branch, and after the INNER retry, JOIN is tested
                                            // against the INNER token itself and fails too. CROSS
                                            // NATURAL INNER JOIN t passes.
                                            if ((seqInnerKeyword is null || seqSecondNaturalKeyword is not null || (seqNaturalKeyword is not null && seqSecondNaturalKeyword is not null)) && c.c.MoveNext())
                                            {
                                                if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._JOIN, this) ?? false))
                                                {
                                                    MλFailed(c.c.Value);
                                                }
                                                else
                                                {
                                                    MλMatched(c.c.Value);
                                                    seqJoinKeyword = c.c.Value;
                                                    // The table reference is parsed by TableReference on
                                                    // a fresh fragment from a new save point; a failure
                                                    // rolls that save back and falls through to the
                                                    // INNER retry.
                                                    c.c.Save();
                                                    fragment = c.c.CreateFragment();
                                                    optional_1 = TableReference(in fragment);
                                                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(optional_1))
                                                    {
                                                        c.c.Rollback();
                                                    }
                                                    else
                                                    {
                                                        // This is the only successful exit of CrossJoin: the
                                                        // sub-parse is synced and committed, then SyncParent
                                                        // runs before the node is built.
                                                        c.c.Sync();
                                                        c.c.Commit();
                                                        structured_2 = optional_1;
                                                        c.c.SyncParent();
                                                        return CreateCrossJoin(seqNaturalKeyword, seqCrossKeyword, seqSecondNaturalKeyword, seqInnerKeyword, seqJoinKeyword, structured_2);
                                                    }
                                                }
                                            }
                                            #endregion
                                        }

                                        // INNER retry: if the without-INNER attempt has not been
                                        // made, restore to before the INNER probe, put back the
                                        // saved keyword and try JOIN again; otherwise drop this
                                        // save and return to the second-NATURAL level.
                                        if ((loopFlags_4 & 1U) == 0U)
                                        {
                                            c.c.Restore();
                                            loopFlags_4 |= 1U;
                                            seqInnerKeyword = savedInnerKeyword;
                                            tryJoin = true;
                                            continue;
                                        }
                                        c.c.Rollback();
                                        break;
                                    }
                                }
                            }

                            // Second-NATURAL retry, same shape: restore to just after CROSS, clear
                            // the keyword to its saved value and re-enter the INNER level once;
                            // after that the save is dropped.
                            if ((loopFlags_4 & 2U) == 0U)
                            {
                                c.c.Restore();
                                loopFlags_4 |= 2U;
                                seqSecondNaturalKeyword = savedSecondNaturalKeyword;
                                tryAfterCross = true;
                                continue;
                            }
                            c.c.Rollback();
                            break;
                        }
                    }
                }

                // First-NATURAL retry: restore to before the NATURAL probe and test CROSS on that
                // token; once this fall-back is spent as well, no reading is left.
                if ((loopFlags_4 & 4U) == 0U)
                {
                    c.c.Restore();
                    loopFlags_4 |= 4U;
                    seqNaturalKeyword = savedNaturalKeyword;
                    tryCross = true;
                    continue;
                }
                c.c.Rollback();
                break;
            }

            // Every combination failed, so the cursor rewinds to the entry index and null reports
            // the failure.
            c.c.Reset(parentIndex_4);
            return null;
        }


        /// <summary>
        ///  Parses the grammar rule:
        ///  
        ///    OnConditionOrUsing
        /// 	: OnCondition
        /// 	| Using
        /// 	;
        ///  
        /// </summary>
        protected virtual OraOnConditionOrUsing OnConditionOrUsing(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int parentIndex_3 = default;
            SqlOnCondition structured_ = default; SqlOnCondition SubRule_422 = default;
            SqlUsing structured_1 = default; SqlUsing SubRule_424 = default;
            Fragment<Token> fragment;

            #region Sub-Rules

            #region OnCondition
            // Ordered choice: ON is tried first, and USING is tried only after the cursor has been
            // reset and reallocated, so input that both could match takes the OnCondition reading.
            if (s.MλAlloc(ref c))
            {
                parentIndex_3 = c.c.RootIndex;
                c.c.Save();
                // OnCondition runs on its own fragment from a save point, so a failed attempt is
                // rolled back without moving this cursor forward.
                fragment = c.c.CreateFragment();
                SubRule_422 = OnCondition(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(SubRule_422))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    structured_ = SubRule_422;
                    c.c.SyncParent();
                    // Whichever alternative matched is wrapped in the same OraOnConditionOrUsing
                    // type, giving callers a single result type.
                    return new OraOnConditionOrUsing(structured_);
                }
            }
            c.c.Reset(parentIndex_3);
            #endregion

            #region Using
            if (s.MλAlloc(ref c))
            {
                parentIndex_3 = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                SubRule_424 = Using(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(SubRule_424))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    structured_1 = SubRule_424;
                    c.c.SyncParent();
                    return new OraOnConditionOrUsing(structured_1);
                }
            }
            c.c.Reset(parentIndex_3);
            #endregion

            #endregion

            // Neither alternative matched and the cursor is already reset, so null signals
            // failure.
            return null;
        }



        /// <summary>
        /// Parses FOR LockStrengthOption, then an optional OF name list, then an optional wait
        /// option. Only FOR and the lock strength are required; each optional part is tried once
        /// and, if it fails, is undone so the clause still succeeds without it. For FOR
        /// &lt;strength&gt; OF a, b NOWAIT, the result carries FOR, the strength, OF, names a and b
        /// with one comma, and the NOWAIT option.
        /// </summary>
        protected override SqlForUpdate ForUpdate(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int parentIndex_3 = default;
            Token seqForKeyword = default;
            SqlLockStrengthBase optional_1 = default, structured_ = default;
            Token seqOfKeyword = default;
            IList<SqlName> innerReference_1 = default;
            IList<Token> commas_2 = default;
            OraNowaitOrWaitOrSkipLocked subrule_1 = default, optional_2 = default;
            // Snapshots taken just before each optional part, so a failed attempt can restore the
            // lists and tokens that it may have changed.
            OraNowaitOrWaitOrSkipLocked savedWaitOption = optional_2;
            (IList<Token> commas, IList<SqlName> items, Token of) savedOfClause = default;
            Fragment<Token> fragment;

            if (s.MλAlloc(ref c))
            {
                parentIndex_3 = c.c.RootIndex;

                #region FOR LockStrengthOption
                // A missing or wrong first token ends the rule at once; there is no save yet to
                // undo.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(parentIndex_3);
                    return null;
                }
                if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._FOR, this) ?? false))
                {
                    MλFailed(c.c.Value);
                    c.c.Reset(parentIndex_3);
                    return null;
                }
                MλMatched(c.c.Value);
                seqForKeyword = c.c.Value;
                c.c.Save();
                fragment = c.c.CreateFragment();
                // LockStrengthOption is required. If it fails, the FOR token is given back along
                // with everything else by resetting to the entry index.
                optional_1 = LockStrengthOption(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(optional_1))
                {
                    c.c.Rollback();
                    c.c.Reset(parentIndex_3);
                    return null;
                }
                c.c.Sync();
                c.c.Commit();
                structured_ = optional_1;
                #endregion

                #region (OF Name (, Name)*)?
                // The Save comes before the OF probe; if no token is left, the optional part is
                // skipped without a restore.
                c.c.Save();
                if (c.c.MoveNext())
                {
                    savedOfClause = (commas_2, innerReference_1, seqOfKeyword);
                    bool ofClauseMatched = false;
                    if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._OF, this) ?? false))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        seqOfKeyword = c.c.Value;
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        // Seq parses Name items separated by COMMA into innerReference_1 and
                        // commas_2, passing 1 and int.MaxValue as the count bounds. Its result is
                        // checked with the Nullable fail test rather than the one used for single
                        // sub-rules.
                        if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<SqlName, OraParser>(this, ref fragment, (p, s2) => p.Name(in s2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref innerReference_1, ref commas_2, false, 1, int.MaxValue)))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            ofClauseMatched = true;
                        }
                    }

                    // A wrong keyword and a failed name list both land here: the cursor goes back
                    // to before the OF probe and the list fields and OF token take their snapshot
                    // values, so OF is dropped as a whole.
                    if (!ofClauseMatched)
                    {
                        c.c.Restore();
                        commas_2 = savedOfClause.commas;
                        innerReference_1 = savedOfClause.items;
                        seqOfKeyword = savedOfClause.of;
                    }
                }
                #endregion

                #region (NowaitOrWaitOrSkipLocked)?
                // Two saves are made: the inner one belongs to the sub-rule call and is rolled
                // back on failure, and the outer one is then restored so the cursor sits before
                // the optional part again.
                c.c.Save();
                savedWaitOption = optional_2;
                c.c.Save();
                fragment = c.c.CreateFragment();
                subrule_1 = WaitNoWaitSkipLocked(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(subrule_1))
                {
                    c.c.Rollback();
                    c.c.Restore();
                    // Without a wait option the clause still succeeds, with optional_2 back at its
                    // earlier value, which is null on this path.
                    optional_2 = savedWaitOption;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    optional_2 = subrule_1;
                }
                #endregion
            }
            else
            {
                // When no cursor could be allocated, the rule fails with the cursor reset to its
                // start.
                c.c.Reset(parentIndex_3);
                return null;
            }

            // Reached only after FOR and the lock strength matched; the OF token, name list,
            // commas and wait option are null when they were absent.
            c.c.SyncParent();
            return CreateForUpdateClause(seqForKeyword, structured_, seqOfKeyword, innerReference_1, commas_2, optional_2);
        }



        /// <summary>
        ///  Parses the grammar rule:
        ///  
        ///    NowaitOrWaitOrSkipLocked
        /// 	: NOWAIT
        /// 	| WAIT INT_LITERAL
        /// 	| SKIP LOCKED
        /// 	;
        ///  
        /// </summary>
        protected virtual OraNowaitOrWaitOrSkipLocked WaitNoWaitSkipLocked(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int parentIndex_6 = default;
            Token seqItem1_4 = default;
            Token seqItem2_4 = default;
            Token seqItem1_5 = default;
            Token seqItem2_5 = default;
            Token seqItem1_6 = default;

            #region Sub-Rules

            #region seq_u3_v3 <WAIT> <INT_LITERAL>
            // Alternatives are tried in the order WAIT _INTCON, SKIP LOCKED, NOWAIT, each on a
            // fresh allocation after a reset to the recorded index, and the first to match wins.
            // WAIT must be followed immediately by the integer token; since no other alternative
            // starts with WAIT, WAIT alone makes the whole rule fail.
            if (s.MλAlloc(ref c))
            {
                parentIndex_6 = c.c.RootIndex;
                // On an empty fragment MoveNext fails and control drops straight to the reset.
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value?.MλMatch(Tokens._WAIT, this) ?? false))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        seqItem1_4 = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._INTCON, this) ?? false))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                seqItem2_4 = c.c.Value;
                                c.c.SyncParent();
                                // Each factory node is wrapped in OraNowaitOrWaitOrSkipLocked, so
                                // the caller gets a single result type for all three forms.
                                return new OraNowaitOrWaitOrSkipLocked(CreateWait(seqItem1_4, seqItem2_4));
                            }
                        }
                    }
                }
            }
            c.c.Reset(parentIndex_6);
            #endregion

            #region seq_w3_x3 <SKIP> <LOCKED>
            // SKIP must be followed directly by LOCKED; a lone SKIP falls through to the NOWAIT
            // test on the same first token.
            if (s.MλAlloc(ref c))
            {
                parentIndex_6 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._SKIP, this) ?? false))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        seqItem1_5 = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value?.MλMatch(Tokens._LOCKED, this) ?? false))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                seqItem2_5 = c.c.Value;
                                c.c.SyncParent();
                                return new OraNowaitOrWaitOrSkipLocked(CreateSkipLocked(seqItem1_5, seqItem2_5));
                            }
                        }
                    }
                }
            }
            c.c.Reset(parentIndex_6);
            #endregion

            #region Term <NOWAIT>
            if (s.MλAlloc(ref c))
            {
                parentIndex_6 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value?.MλMatch(Tokens._NOWAIT, this) ?? false))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        seqItem1_6 = c.c.Value;
                        c.c.SyncParent();
                        return new OraNowaitOrWaitOrSkipLocked(CreateNoWaitKeyword(seqItem1_6));
                    }
                }
            }
            c.c.Reset(parentIndex_6);
            #endregion

            #endregion

            // All three alternatives failed after their resets, so null reports the failure.
            return null;
        }


        /// <summary>
        /// Parses CONNECT BY (NOCYCLE)? Expression. NOCYCLE is first taken as a keyword; if the
        /// next token is not NOCYCLE, or the expression after it fails, the cursor is restored to
        /// just after BY and Expression is tried from there with NOCYCLE left null. For CONNECT BY
        /// NOCYCLE x = y the first attempt keeps NOCYCLE; for CONNECT BY a = b the probe fails on a
        /// and the retry hands a = b to Expression.
        /// </summary>
        protected override SqlConnectBy ConnectBy(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint loopFlags_9 = default;
            int parentIndex_9 = default;
            Token seqConnectKeyword = default;
            Token seqByKeyword = default;
            Token seqNocycleKeyword = default;
            SqlExpr structured_4 = default, structured_3 = default;
            Token savedNocycleKeyword = seqNocycleKeyword;
            Fragment<Token> fragment;
            // Goes false on a NOCYCLE mismatch, which sends the first pass of the loop straight to
            // the retry.
            bool tryExpression = false;

            #region CONNECT BY (NOCYCLE)?
            if (s.MλAlloc(ref c))
            {
                parentIndex_9 = c.c.RootIndex;
                // CONNECT and BY are both required; a missing or wrong token for either ends the
                // rule at once with a reset to the entry index.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(parentIndex_9);
                    return null;
                }
                if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._CONNECT, this) ?? false))
                {
                    MλFailed(c.c.Value);
                    c.c.Reset(parentIndex_9);
                    return null;
                }
                MλMatched(c.c.Value);
                seqConnectKeyword = c.c.Value;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(parentIndex_9);
                    return null;
                }
                if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._BY, this) ?? false))
                {
                    MλFailed(c.c.Value);
                    c.c.Reset(parentIndex_9);
                    return null;
                }
                MλMatched(c.c.Value);
                seqByKeyword = c.c.Value;
                // The Save marks the point just after BY. If no token is left, the retry is marked
                // as used and Expression is still tried once on what remains.
                c.c.Save();
                tryExpression = true;
                if (!c.c.MoveNext())
                {
                    loopFlags_9 |= 1U;
                }
                else
                {
                    loopFlags_9 &= ~1U;
                    savedNocycleKeyword = seqNocycleKeyword;
                    if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._NOCYCLE, this) ?? false))
                    {
                        MλFailed(c.c.Value);
                        tryExpression = false;
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        seqNocycleKeyword = c.c.Value;
                    }
                }
            }
            #endregion

            #region Expression
            while (true)
            {
                if (tryExpression)
                {
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    // Expression runs on a fresh fragment from its own save point, which is rolled
                    // back if it fails, so the retry below starts from a known position.
                    structured_4 = Expression(in fragment);
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(structured_4))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        structured_3 = structured_4;
                        c.c.SyncParent();
                        return CreateConnectBy(seqConnectKeyword, seqByKeyword, seqNocycleKeyword, structured_3);
                    }
                }

                // Retry without NOCYCLE at most once: restore to after BY, reset the keyword to
                // its saved value and loop again. When both readings have failed, the save is
                // dropped and the rule fails.
                if ((loopFlags_9 & 1U) == 0U)
                {
                    c.c.Restore();
                    loopFlags_9 |= 1U;
                    seqNocycleKeyword = savedNocycleKeyword;
                    tryExpression = true;
                    continue;
                }
                c.c.Rollback();
                break;
            }
            #endregion

            c.c.Reset(parentIndex_9);
            return null;
        }


        /// <summary>
        /// Ordered choice over DynamicSqlVarRefFactor, XmlTableFactor, OnlyTableReference,
        /// ContainersClause, ShardsClause and QueryTableExpression, in that order. Each is tried on
        /// a fresh fragment after a reset to the recorded index, and the first success is returned
        /// unchanged, so an earlier alternative shadows a later one on input that both accept.
        /// </summary>
        protected override SqlTableFactor TableFactorElements(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int parentIndex_0 = default;
            SqlDynamicSqlVarRefFactor structured_0 = default, optional_0 = default;
            SqlXmlTableFactor structured_1 = default, optional_5 = default;
            OraOnlyTableReference structured_2 = default, optional_1 = default;
            OraContainersClause structured_3 = default, optional_2 = default;
            SqlTableFactor structured_4 = default, optional_3 = default;
            SqlTableFactor structured_5 = default, optional_4 = default;
            Fragment<Token> fragment;

            #region Sub-Rules

            #region DynamicSqlVarRefFactor
            // Every block follows the same steps: allocate, record the root index, save, parse the
            // sub-rule on its own fragment, then either roll back and reset or sync, commit,
            // SyncParent and return.
            if (s.MλAlloc(ref c))
            {
                parentIndex_0 = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                optional_0 = DynamicSqlVarRefFactor(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(optional_0))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    structured_0 = optional_0;
                    c.c.SyncParent();
                    return structured_0;
                }
            }
            c.c.Reset(parentIndex_0);
            #endregion

            #region XmlTableFactor
            if (s.MλAlloc(ref c))
            {
                parentIndex_0 = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                optional_5 = XmlTableFactor(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(optional_5))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    structured_1 = optional_5;
                    c.c.SyncParent();
                    return structured_1;
                }
            }
            c.c.Reset(parentIndex_0);
            #endregion

            #region OnlyTableReference
            if (s.MλAlloc(ref c))
            {
                parentIndex_0 = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                optional_1 = OnlyTableReference(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(optional_1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    structured_2 = optional_1;
                    c.c.SyncParent();
                    return structured_2;
                }
            }
            c.c.Reset(parentIndex_0);
            #endregion

            #region ContainersClause
            if (s.MλAlloc(ref c))
            {
                parentIndex_0 = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                optional_2 = ContainersClause(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(optional_2))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    structured_3 = optional_2;
                    c.c.SyncParent();
                    return structured_3;
                }
            }
            c.c.Reset(parentIndex_0);
            #endregion

            #region ShardsClause
            if (s.MλAlloc(ref c))
            {
                parentIndex_0 = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                optional_4 = ShardsClause(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(optional_4))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    structured_4 = optional_4;
                    c.c.SyncParent();
                    return structured_4;
                }
            }
            c.c.Reset(parentIndex_0);
            #endregion

            #region QueryTableExpression
            if (s.MλAlloc(ref c))
            {
                parentIndex_0 = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                optional_3 = QueryTableExpression(in fragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(optional_3))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    structured_5 = optional_3;
                    c.c.SyncParent();
                    return structured_5;
                }
            }
            c.c.Reset(parentIndex_0);
            #endregion

            #endregion

            // Reached only after every alternative failed and the cursor was reset. The base rule
            // receives the caller's original fragment s, so forms not covered here are left to the
            // base implementation.
            return base.TableFactorElements(in s);
        }
    }
}
