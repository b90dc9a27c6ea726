/*
 * Parses one table option from a token fragment by trying a fixed sequence of alternatives and
 * returning the first one that succeeds, or null when none does. Some alternatives call other rule
 * methods of the partial TdParser class, such as ExternalSecurity, ChecksumOption and MapOption.
 * The journal, merge-block-ratio, after-journal, log, free-space, data-block-size-limit,
 * data-block-size and queue forms are matched token by token inside the method. Each attempt
 * begins with s.MλAlloc(ref cur), sets checkpoints with Save, and on failure rolls back and calls
 * Reset with the recorded root before the next attempt. One bitmask, state, tracks which optional
 * pieces have been skipped or retried, and each successful path calls SyncParent before returning
 * the built node.
 */
namespace Miberia.T12Data.Sql.Parser
{
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Matchine.Runtime.Collections;
    using Miberia.AnsiSql.Parser;
    using Zenletia.Parsers.Coco;
    using Miberia.T12Data.Sql.Ast;
    using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
    using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// Returns the first alternative that matches, so order decides the winner wherever two
        /// forms could accept the same input: JournalTable runs before the inline BEFORE/JOURNAL
        /// form, ChecksumOption before LOG, and T12IdentNameOption last of all. Results typed as
        /// TdBlockCompressionOption, TdFallbackOption, TdMapOption and the like are returned
        /// through the TdOption return type. A null result means no alternative matched, and the
        /// cursor has been reset to its root before returning.
        /// </summary>
        TdOption TableOption(in Fragment<Token> s)
        {
            // Holds the subfragment passed to a delegated rule. CreateFragment builds it fresh
            // from the cursor for each attempt, so no rule receives a fragment left over from an
            // earlier one.
            Fragment<Token> local;
            // One cursor serves every alternative. Each attempt passes it by ref to s.MλAlloc, and
            // that call's bool result decides whether the attempt runs at all. Its c member
            // carries the Save, Restore, Rollback, Commit and Reset operations used throughout.
            CursorForFragment<Token> cur = default(CursorForFragment<Token>);
            // Bit flags for the inline alternatives. 0x1 and 0x2 cover BEFORE and the journal
            // modifier; 0x4, 0x8 and 0x10 cover the ratio's PERCENT, its "= value" and its
            // modifier; 0x20 covers the after-journal modifier and 0x40 covers NO. 0x80 covers the
            // free-space PERCENT, 0x100 and 0x200 mark MAXIMUM and DEFAULT as tried, and 0x400
            // covers the block-size measure. A section clears its bits before use, and a set bit
            // stops that section from retrying again.
            uint state = 0;
            // Stores RootIndex from the latest successful MλAlloc, so that Reset(root) can return
            // the cursor there after an attempt fails. It remains 0 until some allocation
            // succeeds.
            int root = 0;

            // Delegated-alternative pattern, repeated for each rule call below. Save marks a
            // checkpoint and CreateFragment hands the rule a subfragment. A result that MλIsFail
            // reports as failed is answered with Rollback. Otherwise Sync, Commit and SyncParent
            // run in that order before the result is returned.
            if (s.MλAlloc(ref cur))
            {
                root = cur.c.RootIndex;
                cur.c.Save();
                local = cur.c.CreateFragment();
                // Failure is detected through MλIsFail and not through a null check, so a rule
                // signals failure with whatever value that test recognises.
                TdOption externalSecurity = ExternalSecurity(in local);
                if (MatcherOps.MλIsFail<TdOption>(externalSecurity))
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return externalSecurity;
                }
            }
            // Runs both after a failed attempt and when MλAlloc returned false, so the next
            // alternative works from the recorded root.
            cur.c.Reset(root);

            if (s.MλAlloc(ref cur))
            {
                root = cur.c.RootIndex;
                cur.c.Save();
                local = cur.c.CreateFragment();
                TdOption isolatedLoading = IsolatedLoading(in local);
                if (MatcherOps.MλIsFail<TdOption>(isolatedLoading))
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return isolatedLoading;
                }
            }
            cur.c.Reset(root);

            if (s.MλAlloc(ref cur))
            {
                root = cur.c.RootIndex;
                cur.c.Save();
                local = cur.c.CreateFragment();
                TdOption journalTable = JournalTable(in local);
                if (MatcherOps.MλIsFail<TdOption>(journalTable))
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return journalTable;
                }
            }
            cur.c.Reset(root);

            if (s.MλAlloc(ref cur))
            {
                root = cur.c.RootIndex;
                cur.c.Save();
                local = cur.c.CreateFragment();
                // The three block-compression rules each return their own node type. Each is
                // tested with MλIsFail for that type before being returned as a TdOption.
                TdBlockCompressionOption blockCompression = BlockCompression(in local);
                if (MatcherOps.MλIsFail<TdBlockCompressionOption>(blockCompression))
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return blockCompression;
                }
            }
            cur.c.Reset(root);

            if (s.MλAlloc(ref cur))
            {
                root = cur.c.RootIndex;
                cur.c.Save();
                local = cur.c.CreateFragment();
                TdBlockCompressionAlgorithmOption blockCompressionAlgorithm = BlockCompressionAlgorithm(in local);
                if (MatcherOps.MλIsFail<TdBlockCompressionAlgorithmOption>(blockCompressionAlgorithm))
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return blockCompressionAlgorithm;
                }
            }
            cur.c.Reset(root);

            if (s.MλAlloc(ref cur))
            {
                root = cur.c.RootIndex;
                cur.c.Save();
                local = cur.c.CreateFragment();
                TdBlockCompressionLevelOption blockCompressionLevel = BlockCompressionLevel(in local);
                if (MatcherOps.MλIsFail<TdBlockCompressionLevelOption>(blockCompressionLevel))
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return blockCompressionLevel;
                }
            }
            cur.c.Reset(root);

            if (s.MλAlloc(ref cur))
            {
                root = cur.c.RootIndex;
                cur.c.Save();
                local = cur.c.CreateFragment();
                // FallbackOption is the last alternative delegated before the inline forms begin.
                TdFallbackOption fallback = FallbackOption(in local);
                if (MatcherOps.MλIsFail<TdFallbackOption>(fallback))
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return fallback;
                }
            }
            cur.c.Reset(root);

            // Inline journal form: an optional JournalModifier, an optional BEFORE, then a
            // required JOURNAL. The saved* copies let a retry put a field back to its earlier
            // value after backtracking over an optional part.
            TdTableJournalModifierOption journalModifier = null;
            TdTableJournalModifierOption savedJournalModifier = journalModifier;
            Token beforeToken = null;
            Token savedBeforeToken = beforeToken;
            Token journalToken = null;
            bool journalMatched = false;
            bool tryBefore = false;
            bool retryBefore = false;
            if (s.MλAlloc(ref cur))
            {
                root = cur.c.RootIndex;
                cur.c.Save();
                // Clearing bit 0x2 allows one retry of the whole form without the modifier if the
                // first pass fails to find JOURNAL.
                state &= ~0x2u;
                savedJournalModifier = journalModifier;
                // The second Save brackets only the JournalModifier call. Rollback or Commit
                // settles it right after the result is tested.
                cur.c.Save();
                local = cur.c.CreateFragment();
                TdTableJournalModifierOption journalModifierResult = JournalModifier(in local);
                if (MatcherOps.MλIsFail<TdTableJournalModifierOption>(journalModifierResult))
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    journalModifier = journalModifierResult;
                    // tryBefore makes the loop look for BEFORE next. When the modifier fails,
                    // tryBefore stays false, so the loop's first pass goes straight to the retry
                    // that drops the modifier.
                    tryBefore = true;
                }
            }
            else
            {
                retryBefore = true;
            }
            // Each pass looks for BEFORE and then JOURNAL. When JOURNAL is not found and bit 0x2
            // is still clear, the pass sets the bit, calls Restore, resets the modifier and goes
            // round again, so the loop runs at most two passes. Example with the input "BEFORE
            // JOURNAL", assuming JournalModifier fails on it: the first pass skips straight to the
            // retry, the second reads BEFORE and then JOURNAL, and the result is (null, BEFORE,
            // JOURNAL).
            while (true)
            {
                if (tryBefore || retryBefore)
                {
                    bool tryJournal = false;
                    if (tryBefore)
                    {
                        // Saving before reading lets the inner loop Restore and test the same
                        // token as JOURNAL when BEFORE is absent.
                        cur.c.Save();
                        if (!cur.c.MoveNext())
                        {
                            // With no token to read, BEFORE counts as skipped by setting bit 0x1,
                            // but JOURNAL is still attempted.
                            state |= 0x1u;
                            tryJournal = true;
                        }
                        else
                        {
                            state &= ~0x1u;
                            savedBeforeToken = beforeToken;
                            if (cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(AnsiTokens._BEFORE, this, default(RObjectType)))
                            {
                                this.MλMatched(cur.c.Value);
                                beforeToken = cur.c.Value;
                                tryJournal = true;
                            }
                            else
                            {
                                // A token other than BEFORE leaves tryJournal false, so the inner
                                // loop goes straight to the retry without BEFORE.
                                this.MλFailed(cur.c.Value);
                            }
                        }
                    }
                    // Looks for JOURNAL after BEFORE. If JOURNAL is missing and bit 0x1 is still
                    // clear, the loop calls Restore, sets the bit, clears beforeToken and looks
                    // for JOURNAL at the position where BEFORE was tried. Example with the input
                    // "JOURNAL": the BEFORE test fails on that token, the retry reads it again as
                    // JOURNAL, and beforeToken ends up null.
                    while (true)
                    {
                        if (tryJournal && cur.c.MoveNext())
                        {
                            if (cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(Tokens._JOURNAL, this, default(RObjectType)))
                            {
                                this.MλMatched(cur.c.Value);
                                journalToken = cur.c.Value;
                                journalMatched = true;
                                break;
                            }
                            this.MλFailed(cur.c.Value);
                        }
                        if ((state & 0x1u) == 0u)
                        {
                            cur.c.Restore();
                            state |= 0x1u;
                            beforeToken = savedBeforeToken;
                            tryJournal = true;
                            continue;
                        }
                        // Both forms, with and without BEFORE, have failed in this pass. The
                        // checkpoint is rolled back, and the outer loop then decides whether to
                        // retry without the modifier.
                        cur.c.Rollback();
                        break;
                    }
                    if (journalMatched)
                    {
                        break;
                    }
                }
                if ((state & 0x2u) == 0u)
                {
                    state |= 0x2u;
                    cur.c.Restore();
                    journalModifier = savedJournalModifier;
                    tryBefore = true;
                    continue;
                }
                // Neither pass found JOURNAL. The cursor is rolled back and reset to root, and
                // journalMatched stays false, so parsing moves on to the merge-block-ratio form.
                cur.c.Rollback();
                cur.c.Reset(root);
                break;
            }
            if (journalMatched)
            {
                cur.c.SyncParent();
                // Optional parts that were not matched reach TableJournalOption as null.
                return TableJournalOption(journalModifier, beforeToken, journalToken);
            }

            // Merge-block-ratio form: an optional TableOptionModifier, a required MERGEBLOCKRATIO,
            // then an optional "= integer", and a PERCENT that can follow only when the integer is
            // present. Each piece keeps a saved copy so that a failed optional tail can be undone.
            TdTableOptionMergeBlockRatioModifier ratioModifier = null;
            TdTableOptionMergeBlockRatioModifier savedRatioModifier = ratioModifier;
            Token mergeBlockRatioToken = null;
            Token ratioEqualToken = null;
            Token ratioValueToken = null;
            Token ratioPercentToken = null;
            Token savedRatioPercentToken = ratioPercentToken;
            Token savedRatioEqualToken = null;
            Token savedRatioValueToken = null;
            bool ratioMatched = false;
            if (s.MλAlloc(ref cur))
            {
                root = cur.c.RootIndex;
                cur.c.Save();
                // Clearing bit 0x10 allows one retry without the modifier, in the same way as bit
                // 0x2 does for the journal form.
                state &= ~0x10u;
                savedRatioModifier = ratioModifier;
                cur.c.Save();
                local = cur.c.CreateFragment();
                TdTableOptionMergeBlockRatioModifier ratioModifierResult = TableOptionModifier(in local);
                bool tryRatio;
                if (MatcherOps.MλIsFail<TdTableOptionMergeBlockRatioModifier>(ratioModifierResult))
                {
                    cur.c.Rollback();
                    tryRatio = false;
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    ratioModifier = ratioModifierResult;
                    tryRatio = true;
                }
                // Has the same two-pass shape as the journal loop. It tests MERGEBLOCKRATIO first
                // after the modifier, if the modifier matched, and then once more from the
                // restored position with the modifier reset.
                while (true)
                {
                    if (tryRatio && cur.c.MoveNext())
                    {
                        if (cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(Tokens._MERGEBLOCKRATIO, this, default(RObjectType)))
                        {
                            this.MλMatched(cur.c.Value);
                            mergeBlockRatioToken = cur.c.Value;
                            ratioMatched = true;
                            break;
                        }
                        this.MλFailed(cur.c.Value);
                    }
                    if ((state & 0x10u) == 0u)
                    {
                        state |= 0x10u;
                        cur.c.Restore();
                        ratioModifier = savedRatioModifier;
                        tryRatio = true;
                        continue;
                    }
                    // MERGEBLOCKRATIO was not found on either pass. ratioMatched stays false, so
                    // the value part below is skipped and this form yields nothing.
                    cur.c.Rollback();
                    cur.c.Reset(root);
                    break;
                }
                if (ratioMatched)
                {
                    // Checkpoint after MERGEBLOCKRATIO. If no token follows, Restore returns here
                    // and the option ends at the keyword.
                    cur.c.Save();
                    if (!cur.c.MoveNext())
                    {
                        cur.c.Restore();
                        state |= 0x8u;
                    }
                    else
                    {
                        state &= ~0x8u;
                        savedRatioValueToken = ratioValueToken;
                        savedRatioEqualToken = ratioEqualToken;
                        // Becomes true only when '=' is followed by an integer constant. When '='
                        // is followed by anything else, the code falls back to the restore further
                        // down, which drops the '=' as well.
                        bool ratioValueMatched = false;
                        if (cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType)))
                        {
                            this.MλMatched(cur.c.Value);
                            ratioEqualToken = cur.c.Value;
                            if (cur.c.MoveNext())
                            {
                                if (cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(AnsiTokens._INTCON, this, default(RObjectType)))
                                {
                                    this.MλMatched(cur.c.Value);
                                    ratioValueToken = cur.c.Value;
                                    ratioValueMatched = true;
                                }
                                else
                                {
                                    this.MλFailed(cur.c.Value);
                                }
                            }
                        }
                        else
                        {
                            this.MλFailed(cur.c.Value);
                        }
                        // Example: "MERGEBLOCKRATIO = 60 PERCENT" fills the keyword, equal, value
                        // and percent tokens. "MERGEBLOCKRATIO = 60" leaves ratioPercentToken
                        // null.
                        if (ratioValueMatched)
                        {
                            // Checkpoint after the integer. A token other than PERCENT is answered
                            // with Restore to this point and a null percent token.
                            cur.c.Save();
                            if (!cur.c.MoveNext())
                            {
                                state |= 0x4u;
                            }
                            else
                            {
                                state &= ~0x4u;
                                savedRatioPercentToken = ratioPercentToken;
                                if (cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(AnsiTokens._PERCENT, this, default(RObjectType)))
                                {
                                    this.MλMatched(cur.c.Value);
                                    ratioPercentToken = cur.c.Value;
                                }
                                else
                                {
                                    this.MλFailed(cur.c.Value);
                                    cur.c.Restore();
                                    state |= 0x4u;
                                    ratioPercentToken = savedRatioPercentToken;
                                }
                            }
                        }
                        else
                        {
                            // The "= integer" tail did not match. Bit 0x8 is set, the cursor is
                            // restored to the point after MERGEBLOCKRATIO, and the equal and value
                            // tokens go back to their saved values.
                            state |= 0x8u;
                            cur.c.Restore();
                            ratioValueToken = savedRatioValueToken;
                            ratioEqualToken = savedRatioEqualToken;
                        }
                    }
                }
            }
            else
            {
                cur.c.Restore();
                cur.c.Restore();
                state |= 0x4u;
                ratioPercentToken = savedRatioPercentToken;
                ratioMatched = true;
            }
            if (ratioMatched)
            {
                cur.c.SyncParent();
                // Pieces that were not matched arrive as null, so the node can carry just the
                // keyword and optional modifier.
                return TableMergeBlockRatioOption(ratioModifier, mergeBlockRatioToken, ratioEqualToken, ratioValueToken, ratioPercentToken);
            }

            // After-journal form: an optional JournalAfterModifier, then AFTER and JOURNAL, which
            // are both required. Bit 0x20 guards the single retry without the modifier.
            TdTableJournalModifierOption afterModifier = null;
            TdTableJournalModifierOption savedAfterModifier = afterModifier;
            Token afterToken = null;
            Token afterJournalToken = null;
            bool afterMatched = false;
            bool tryAfter = false;
            if (s.MλAlloc(ref cur))
            {
                root = cur.c.RootIndex;
                cur.c.Save();
                state &= ~0x20u;
                savedAfterModifier = afterModifier;
                cur.c.Save();
                local = cur.c.CreateFragment();
                TdTableJournalModifierOption afterModifierResult = JournalAfterModifier(in local);
                if (MatcherOps.MλIsFail<TdTableJournalModifierOption>(afterModifierResult))
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    afterModifier = afterModifierResult;
                    tryAfter = true;
                }
            }
            while (true)
            {
                // When AFTER matches but JOURNAL does not follow, control drops to the retry
                // check. As a result, AFTER on its own fails on both passes.
                if (tryAfter && cur.c.MoveNext())
                {
                    if (cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(AnsiTokens._AFTER, this, default(RObjectType)))
                    {
                        this.MλMatched(cur.c.Value);
                        afterToken = cur.c.Value;
                        if (cur.c.MoveNext())
                        {
                            if (cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(Tokens._JOURNAL, this, default(RObjectType)))
                            {
                                this.MλMatched(cur.c.Value);
                                afterJournalToken = cur.c.Value;
                                afterMatched = true;
                                break;
                            }
                            this.MλFailed(cur.c.Value);
                        }
                    }
                    else
                    {
                        this.MλFailed(cur.c.Value);
                    }
                }
                if ((state & 0x20u) == 0u)
                {
                    state |= 0x20u;
                    cur.c.Restore();
                    afterModifier = savedAfterModifier;
                    tryAfter = true;
                    continue;
                }
                // No AFTER JOURNAL was found with or without the modifier. The cursor is rolled
                // back and reset to root before the next alternative.
                cur.c.Rollback();
                cur.c.Reset(root);
                break;
            }
            if (afterMatched)
            {
                cur.c.SyncParent();
                return TableAfterJournalOption(afterModifier, afterToken, afterJournalToken);
            }

            if (s.MλAlloc(ref cur))
            {
                root = cur.c.RootIndex;
                cur.c.Save();
                local = cur.c.CreateFragment();
                // ChecksumOption is a delegated rule placed between the after-journal and log
                // forms, so it is tried before LOG.
                TdChecksumOption checksum = ChecksumOption(in local);
                if (MatcherOps.MλIsFail<TdChecksumOption>(checksum))
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return checksum;
                }
            }
            cur.c.Reset(root);

            // Log form: an optional NO followed by a required LOG. Bit 0x40 marks NO as skipped.
            // Example: "NO LOG" yields both tokens, while "LOG" fails the NO test, restores, and
            // matches LOG with noToken null.
            Token noToken = null;
            Token savedNoToken = noToken;
            Token logToken = null;
            bool logMatched = false;
            bool tryLog = false;
            if (s.MλAlloc(ref cur))
            {
                root = cur.c.RootIndex;
                cur.c.Save();
                // With no token to read, NO counts as skipped, but LOG is still attempted.
                if (!cur.c.MoveNext())
                {
                    state |= 0x40u;
                    tryLog = true;
                }
                else
                {
                    state &= ~0x40u;
                    savedNoToken = noToken;
                    if (cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(AnsiTokens._NO, this, default(RObjectType)))
                    {
                        this.MλMatched(cur.c.Value);
                        noToken = cur.c.Value;
                        tryLog = true;
                    }
                    else
                    {
                        // A token other than NO leaves tryLog false. The loop then restores and
                        // tests that same token as LOG.
                        this.MλFailed(cur.c.Value);
                    }
                }
            }
            while (true)
            {
                if (tryLog && cur.c.MoveNext())
                {
                    if (cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(AnsiTokens._LOG, this, default(RObjectType)))
                    {
                        this.MλMatched(cur.c.Value);
                        logToken = cur.c.Value;
                        logMatched = true;
                        break;
                    }
                    this.MλFailed(cur.c.Value);
                }
                // Runs at most once, because bit 0x40 is set before the retry. The retry resets
                // noToken to its saved value so that a failed NO leaves nothing behind.
                if ((state & 0x40u) == 0u)
                {
                    cur.c.Restore();
                    state |= 0x40u;
                    noToken = savedNoToken;
                    tryLog = true;
                    continue;
                }
                // LOG was not found with or without NO. The cursor is rolled back and reset to
                // root.
                cur.c.Rollback();
                cur.c.Reset(root);
                break;
            }
            if (logMatched)
            {
                cur.c.SyncParent();
                return CreateLogOption(noToken, logToken);
            }

            // Free-space form: FREESPACE, '=' and an integer are all required, and PERCENT may
            // follow. There is no retry loop here, so a miss in the first three tokens leaves
            // freeSpaceMatched false and the Reset after the form returns the cursor to root.
            // Example: "FREESPACE = 10 PERCENT" yields all four tokens.
            Token freeSpaceToken = null;
            Token freeSpaceEqualToken = null;
            Token freeSpaceValueToken = null;
            Token freeSpacePercentToken = null;
            Token savedFreeSpacePercentToken = freeSpacePercentToken;
            bool freeSpaceMatched = false;
            if (s.MλAlloc(ref cur))
            {
                root = cur.c.RootIndex;
                if (cur.c.MoveNext())
                {
                    if (cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(Tokens._FREESPACE, this, default(RObjectType)))
                    {
                        this.MλMatched(cur.c.Value);
                        freeSpaceToken = cur.c.Value;
                        if (cur.c.MoveNext())
                        {
                            if (cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType)))
                            {
                                this.MλMatched(cur.c.Value);
                                freeSpaceEqualToken = cur.c.Value;
                                if (cur.c.MoveNext())
                                {
                                    if (cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(AnsiTokens._INTCON, this, default(RObjectType)))
                                    {
                                        this.MλMatched(cur.c.Value);
                                        freeSpaceValueToken = cur.c.Value;
                                        freeSpaceMatched = true;
                                        // freeSpaceMatched is set before the optional PERCENT
                                        // check, so "FREESPACE = 10" without PERCENT still yields
                                        // the option.
                                        cur.c.Save();
                                        if (!cur.c.MoveNext())
                                        {
                                            state |= 0x80u;
                                        }
                                        else
                                        {
                                            state &= ~0x80u;
                                            savedFreeSpacePercentToken = freeSpacePercentToken;
                                            if (cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(AnsiTokens._PERCENT, this, default(RObjectType)))
                                            {
                                                this.MλMatched(cur.c.Value);
                                                freeSpacePercentToken = cur.c.Value;
                                            }
                                            else
                                            {
                                                // The token after the integer is not PERCENT. The
                                                // cursor is restored to the checkpoint after the
                                                // integer, and the percent token stays null.
                                                this.MλFailed(cur.c.Value);
                                                cur.c.Restore();
                                                state |= 0x80u;
                                                freeSpacePercentToken = savedFreeSpacePercentToken;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        this.MλFailed(cur.c.Value);
                                    }
                                }
                            }
                            else
                            {
                                this.MλFailed(cur.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cur.c.Value);
                    }
                }
            }
            else
            {
                cur.c.Restore();
                state |= 0x80u;
                freeSpacePercentToken = savedFreeSpacePercentToken;
                freeSpaceMatched = true;
            }
            if (freeSpaceMatched)
            {
                cur.c.SyncParent();
                return CreateTableFreeSpaceOption(freeSpaceToken, freeSpaceEqualToken, freeSpaceValueToken, freeSpacePercentToken);
            }
            cur.c.Reset(root);

            // Limit form: MINIMUM, MAXIMUM or DEFAULT, followed by DATABLOCKSIZE. The first token
            // is read once and checkpointed, and the loop tests it against each keyword in turn.
            // Bits 0x100 and 0x200 record that MAXIMUM and DEFAULT have already been tried.
            Token limitToken = null;
            Token limitDataBlockSizeToken = null;
            bool limitMatched = false;
            bool limitKeywordMatched = false;
            bool tryLimitKeywords = true;
            if (s.MλAlloc(ref cur))
            {
                root = cur.c.RootIndex;
                // With no token to read, the keyword loop is skipped entirely and limitMatched
                // stays false.
                if (!cur.c.MoveNext())
                {
                    tryLimitKeywords = false;
                    cur.c.Reset(root);
                }
                else
                {
                    cur.c.Save();
                    state &= ~0x200u;
                    state &= ~0x100u;
                    if (cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(Tokens._MINIMUM, this, default(RObjectType)))
                    {
                        this.MλMatched(cur.c.Value);
                        limitKeywordMatched = true;
                    }
                    else
                    {
                        this.MλFailed(cur.c.Value);
                    }
                }
            }
            else
            {
                cur.c.Restore();
            }
            while (tryLimitKeywords)
            {
                if (limitKeywordMatched)
                {
                    // limitToken is taken from the current token, which at this point is whichever
                    // of the three keywords just matched.
                    limitToken = cur.c.Value;
                    if (cur.c.MoveNext())
                    {
                        if (cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(Tokens._DATABLOCKSIZE, this, default(RObjectType)))
                        {
                            this.MλMatched(cur.c.Value);
                            limitDataBlockSizeToken = cur.c.Value;
                            limitMatched = true;
                            break;
                        }
                        this.MλFailed(cur.c.Value);
                    }
                    // DATABLOCKSIZE did not follow the keyword. Restore returns to the keyword
                    // checkpoint so that the next keyword test sees the same token. Example with
                    // the input "MAXIMUM DATABLOCKSIZE": the MINIMUM test fails, the loop matches
                    // MAXIMUM against the same token and continues, and then it reads
                    // DATABLOCKSIZE.
                    cur.c.Restore();
                    limitKeywordMatched = false;
                }
                if ((state & 0x100u) == 0u)
                {
                    state |= 0x100u;
                    if (cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(Tokens._MAXIMUM, this, default(RObjectType)))
                    {
                        this.MλMatched(cur.c.Value);
                        limitKeywordMatched = true;
                        continue;
                    }
                    this.MλFailed(cur.c.Value);
                }
                if ((state & 0x200u) == 0u)
                {
                    state |= 0x200u;
                    if (cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(AnsiTokens._DEFAULT, this, default(RObjectType)))
                    {
                        this.MλMatched(cur.c.Value);
                        limitKeywordMatched = true;
                        continue;
                    }
                    this.MλFailed(cur.c.Value);
                }
                // None of the three keywords was followed by DATABLOCKSIZE. The cursor is rolled
                // back and reset to root.
                cur.c.Rollback();
                cur.c.Reset(root);
                break;
            }
            if (limitMatched)
            {
                cur.c.SyncParent();
                return CreateTableDataBlockSizeLimitOption(limitToken, limitDataBlockSizeToken);
            }

            // Data-block-size form: DATABLOCKSIZE, '=' and an integer are required, followed by an
            // optional size measure parsed by DataBlockSizeMeasure. Bit 0x400 marks the measure as
            // absent.
            Token dataBlockSizeToken = null;
            Token dataBlockSizeEqualToken = null;
            Token dataBlockSizeValueToken = null;
            TdDataBlockSizeMeasure dataBlockSizeMeasure = null;
            TdDataBlockSizeMeasure savedDataBlockSizeMeasure = dataBlockSizeMeasure;
            bool dataBlockSizeMatched = false;
            if (s.MλAlloc(ref cur))
            {
                root = cur.c.RootIndex;
                if (cur.c.MoveNext())
                {
                    if (cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(Tokens._DATABLOCKSIZE, this, default(RObjectType)))
                    {
                        this.MλMatched(cur.c.Value);
                        dataBlockSizeToken = cur.c.Value;
                        if (cur.c.MoveNext())
                        {
                            if (cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType)))
                            {
                                this.MλMatched(cur.c.Value);
                                dataBlockSizeEqualToken = cur.c.Value;
                                if (cur.c.MoveNext())
                                {
                                    if (cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(AnsiTokens._INTCON, this, default(RObjectType)))
                                    {
                                        this.MλMatched(cur.c.Value);
                                        dataBlockSizeValueToken = cur.c.Value;
                                        // The match is recorded before the measure is tried, so an
                                        // input without a measure still builds the option, with a
                                        // null measure.
                                        dataBlockSizeMatched = true;
                                        // The first checkpoint lets a failed measure restore the
                                        // cursor to the point after the integer. The second
                                        // brackets only the DataBlockSizeMeasure call. On failure,
                                        // both are unwound with Rollback followed by Restore.
                                        cur.c.Save();
                                        state &= ~0x400u;
                                        savedDataBlockSizeMeasure = dataBlockSizeMeasure;
                                        cur.c.Save();
                                        local = cur.c.CreateFragment();
                                        TdDataBlockSizeMeasure measure = DataBlockSizeMeasure(in local);
                                        if (MatcherOps.MλIsFail<TdDataBlockSizeMeasure>(measure))
                                        {
                                            cur.c.Rollback();
                                            state |= 0x400u;
                                            cur.c.Restore();
                                            dataBlockSizeMeasure = savedDataBlockSizeMeasure;
                                        }
                                        else
                                        {
                                            cur.c.Sync();
                                            cur.c.Commit();
                                            dataBlockSizeMeasure = measure;
                                        }
                                    }
                                    else
                                    {
                                        this.MλFailed(cur.c.Value);
                                    }
                                }
                            }
                            else
                            {
                                this.MλFailed(cur.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cur.c.Value);
                    }
                }
            }
            else
            {
                state |= 0x400u;
                cur.c.Restore();
                dataBlockSizeMeasure = savedDataBlockSizeMeasure;
                dataBlockSizeMatched = true;
            }
            if (dataBlockSizeMatched)
            {
                cur.c.SyncParent();
                return CreateTableDataBlockSizeOption(dataBlockSizeToken, dataBlockSizeEqualToken, dataBlockSizeValueToken, dataBlockSizeMeasure);
            }
            // Returns the cursor to root when the data-block-size form did not match.
            cur.c.Reset(root);

            // Queue form: a single QUEUE token. On a match it returns directly after SyncParent,
            // with no Save, Sync or Commit step.
            if (s.MλAlloc(ref cur))
            {
                root = cur.c.RootIndex;
                if (cur.c.MoveNext())
                {
                    if (cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(AnsiTokens._QUEUE, this, default(RObjectType)))
                    {
                        this.MλMatched(cur.c.Value);
                        Token queueToken = cur.c.Value;
                        cur.c.SyncParent();
                        return CreateTableQueueOption(queueToken);
                    }
                    this.MλFailed(cur.c.Value);
                }
            }
            cur.c.Reset(root);

            if (s.MλAlloc(ref cur))
            {
                root = cur.c.RootIndex;
                cur.c.Save();
                local = cur.c.CreateFragment();
                // MapOption is delegated and tried after every inline form.
                TdMapOption map = MapOption(in local);
                if (MatcherOps.MλIsFail<TdMapOption>(map))
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return map;
                }
            }
            cur.c.Reset(root);

            if (s.MλAlloc(ref cur))
            {
                root = cur.c.RootIndex;
                cur.c.Save();
                local = cur.c.CreateFragment();
                // T12IdentNameOption is the last alternative, so it is tried only after every
                // other form has failed.
                TdOption identName = T12IdentNameOption(in local);
                if (MatcherOps.MλIsFail<TdOption>(identName))
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return identName;
                }
            }
            cur.c.Reset(root);
            // Null tells the caller that no table option starts here. The Reset on the line above
            // has already returned the cursor to root.
            return null;
        }
    }
}
