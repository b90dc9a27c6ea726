/*
 * Parses six keyword statements from a token fragment into AST nodes: FOLDLINE, FORMAT, FULLYEAR,
 * INDICATORMODE, INDICDATA and LOGONPROMPT. Each method takes a cursor from the fragment, matches
 * its keyword and then an optional ON or OFF token, and passes the matched tokens, along with the
 * caller's point and set tokens, to its Create factory. Bits in DG_alts record which alternatives
 * have been tried, so a failed option moves on to the next one (ON, then OFF, then no option
 * token) instead of failing the whole statement. A successful parse calls SyncParent on the cursor
 * before returning the node. A failed one resets the cursor to the root index kept in DG_mark and
 * returns null. FoldLineStatement has two forms: the first reads a list of integer columns, and
 * the second is tried only when the first fails.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;
using Tokens = Miberia.AnsiSql.Parser.Tokens;
namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser:
        BaseParser<TdsSource>, IScriptParser
    {
        #region Othe
        /// <summary>
        /// Returns a fold-line node for FOLDLINE [ON|OFF] followed by one or more integer tokens
        /// (form 1) or by an optional ALL (form 2), or null when the first token is missing or is
        /// not FOLDLINE. Form 1 must come first because form 2 accepts FOLDLINE followed by
        /// anything. In the other order, FOLDLINE ON 3 would give a node with start ON and leave 3
        /// unread. Both forms share DG_alts: form 1 uses bits 1, 2, 4 and 8, and form 2 uses bits
        /// 16, 32 and 64.
        /// </summary>
        private TdsFoldLine FoldLineStatement(in Fragment<Token> s, Token point, Token set)
        {
            // Form 1 bits: 8 means the no-option alternative was taken, 4 means OFF was tried, 2
            // means this pass read at least one integer, and 1 means the comma step for the
            // current integer is settled.
            uint DG_alts = 0u;
            // Root index of the fragment cursor, taken after allocation. Reset(DG_mark) rewinds to
            // it before form 2 starts or before null is returned.
            int DG_mark = 0;
            CursorForFragment<Token> DG_cursorForFragment = default;
            {
                Token keyword = null;
                Token start = null;
                // Created on the first AddBinding. On success cols is never null, since found
                // needs at least one integer; commas stays null when no comma appears between the
                // integers.
                IList<Token> cols = null;
                IList<Token> commas = null;
                // List counts taken at the start of an attempt, so that SetLength can drop entries
                // added by an attempt that is then abandoned.
                int cols_mark = 0;
                int commas_mark = 0;
                // Holds start as it was before the option token; the no-option alternative puts it
                // back, which leaves start null.
                Token start_opt = start;
                bool failed = false;
                bool found = false;
                // readCols means the option step is settled and the column list is due; restore
                // means the list failed and the next option alternative must start from the saved
                // position.
                bool readCols = false;
                bool restore = false;
                if (!s.MλAlloc(ref DG_cursorForFragment))
                {
                    restore = true;
                }
                else
                {
                    // Recorded before any token is read, so both forms rewind to the same place.
                    DG_mark = DG_cursorForFragment.c.RootIndex;
                    // The keyword is compared through MλMatch here, as in the second form, so the
                    // two forms accept the same tokens.
                    if (!DG_cursorForFragment.c.MoveNext())
                    {
                        // An empty fragment skips the loop and goes straight to the reset before
                        // form 2.
                        failed = true;
                    }
                    else if (DG_cursorForFragment.c.Value?.MλMatch(Tokens._FOLDLINE, this, default(RObjectType)) ?? false)
                    {
                        MλMatched(DG_cursorForFragment.c.Value);
                        keyword = DG_cursorForFragment.c.Value;
                        // Saves the position just after the keyword; the OFF and no-option
                        // alternatives return to it.
                        DG_cursorForFragment.c.Save();
                        if (!DG_cursorForFragment.c.MoveNext())
                        {
                            // Input ends right after FOLDLINE, so the no-option alternative is
                            // taken at once. The column read then finds nothing, form 1 fails, and
                            // form 2 returns a bare FOLDLINE node.
                            DG_cursorForFragment.c.Restore();
                            DG_alts |= 8u;
                            readCols = true;
                        }
                        else
                        {
                            // Clearing bits 8 and 4 leaves every option alternative open for the
                            // loop below.
                            DG_alts &= ~8u;
                            start_opt = start;
                            DG_alts &= ~4u;
                            if (DG_cursorForFragment.c.Value?.MλMatch(Tokens._ON, this, default(RObjectType)) ?? false)
                            {
                                MλMatched(DG_cursorForFragment.c.Value);
                                start = DG_cursorForFragment.c.Value;
                                readCols = true;
                            }
                            else
                            {
                                // ON did not match and readCols stays false, so the loop's first
                                // pass tests this same token against OFF.
                                MλFailed(DG_cursorForFragment.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(DG_cursorForFragment.c.Value);
                        failed = true;
                    }
                }
                // Each pass either reads the column list or advances to the next option
                // alternative. The loop exits on found, on failure, or when all alternatives are
                // spent.
                while (!failed)
                {
                    if (readCols)
                    {
                        // Cleared so that, after the inner loop, bit 2 tells whether this pass
                        // read any integer.
                        DG_alts &= ~2u;
                        while (true)
                        {
                            // Each integer attempt gets its own saved position, so a failed
                            // attempt can be rolled back.
                            DG_cursorForFragment.c.Save();
                            if (!DG_cursorForFragment.c.MoveNext())
                            {
                                // End of input ends the list; Rollback undoes the Save taken for
                                // this attempt.
                                DG_cursorForFragment.c.Rollback();
                                break;
                            }
                            // Count before this attempt; used to trim cols if the attempt is
                            // abandoned.
                            cols_mark = cols == null ? 0 : cols.Count;
                            if (DG_cursorForFragment.c.Value?.MλMatch(Tokens._INTCON, this, default(RObjectType)) ?? false)
                            {
                                MλMatched(DG_cursorForFragment.c.Value);
                                MatcherOps.AddBinding<Token, Token>(ref cols, DG_cursorForFragment.c.Value);
                                // Saves the position just after the integer, so a missing comma
                                // can rewind to it.
                                DG_cursorForFragment.c.Save();
                                bool commaDone = true;
                                if (!DG_cursorForFragment.c.MoveNext())
                                {
                                    // Input ends after an integer, so no comma is needed and the
                                    // integer counts as read.
                                    DG_alts |= 1u;
                                }
                                else
                                {
                                    DG_alts &= ~1u;
                                    commas_mark = commas == null ? 0 : commas.Count;
                                    if (DG_cursorForFragment.c.Value?.MλMatch(Tokens._COMMA, this, default(RObjectType)) ?? false)
                                    {
                                        MλMatched(DG_cursorForFragment.c.Value);
                                        MatcherOps.AddBinding<Token, Token>(ref commas, DG_cursorForFragment.c.Value);
                                    }
                                    else
                                    {
                                        MλFailed(DG_cursorForFragment.c.Value);
                                        // Bit 1 was cleared just above, so a non-comma token
                                        // rewinds to just after the integer and trims commas. This
                                        // makes the comma optional: FOLDLINE ON 3, 4 5 gives cols
                                        // [3, 4, 5] and commas [,].
                                        if ((DG_alts & 1u) == 0u)
                                        {
                                            DG_cursorForFragment.c.Restore();
                                            DG_alts |= 1u;
                                            MatcherOps.SetLength(commas, commas_mark);
                                        }
                                        else
                                        {
                                            commaDone = false;
                                        }
                                    }
                                }
                                if (commaDone)
                                {
                                    // Bit 2 records that an integer was read; Commit keeps the
                                    // integer and any comma taken, and the loop looks for the next
                                    // integer.
                                    DG_alts |= 2u;
                                    DG_cursorForFragment.c.Commit();
                                    continue;
                                }
                                DG_cursorForFragment.c.Rollback();
                            }
                            else
                            {
                                // A token that is not an integer ends the list. Rollback returns
                                // the cursor to before that token, and cols is trimmed to its
                                // count at the start of this attempt.
                                MλFailed(DG_cursorForFragment.c.Value);
                            }
                            DG_cursorForFragment.c.Rollback();
                            MatcherOps.SetLength(cols, cols_mark);
                            break;
                        }
                        // At least one integer was read, so form 1 matches.
                        if ((DG_alts & 2u) != 0u)
                        {
                            found = true;
                            break;
                        }
                        // No integer was read after the current option choice, so the next option
                        // alternative is tried.
                        restore = true;
                    }
                    if (restore)
                    {
                        // Bit 8 set means the no-option alternative has already failed, so every
                        // choice is spent and form 1 gives up.
                        if ((DG_alts & 8u) != 0u)
                        {
                            DG_cursorForFragment.c.Rollback();
                            break;
                        }
                        // Rewinds to just after the keyword before the next alternative is tried.
                        DG_cursorForFragment.c.Restore();
                    }
                    readCols = true;
                    // The OFF alternative is tried once only, guarded by bit 4. It tests the
                    // current token without moving the cursor.
                    if ((DG_alts & 4u) == 0u)
                    {
                        DG_alts |= 4u;
                        if (DG_cursorForFragment.c.Value?.MλMatch(Tokens._OFF, this, default(RObjectType)) ?? false)
                        {
                            MλMatched(DG_cursorForFragment.c.Value);
                            start = DG_cursorForFragment.c.Value;
                            // OFF matched; the next pass reads the column list after it.
                            continue;
                        }
                        MλFailed(DG_cursorForFragment.c.Value);
                    }
                    // Last alternative: no option token. The cursor goes back to just after
                    // FOLDLINE and start is reset to null, so FOLDLINE 3 gives a node with a null
                    // start and cols [3].
                    if ((DG_alts & 8u) == 0u)
                    {
                        DG_alts |= 8u;
                        DG_cursorForFragment.c.Restore();
                        start = start_opt;
                        continue;
                    }
                    DG_cursorForFragment.c.Rollback();
                    break;
                }
                if (found)
                {
                    // Success: the cursor position is handed back to the fragment before the node
                    // is built.
                    DG_cursorForFragment.c.SyncParent();
                    return CreateFoldLine(point, set, keyword, start, cols, commas);
                }
                // Form 1 failed. Resetting to the root index lets form 2 read the keyword again;
                // DG_alts is not cleared, but form 2 uses separate bits.
                DG_cursorForFragment.c.Reset(DG_mark);
            }
            {
                // Form 2 is FOLDLINE [ON|OFF] [ALL]. Bit 64 means the no-option alternative was
                // taken, 32 means OFF was tried, and 16 means the ALL step is settled.
                Token keyword = null;
                Token start = null;
                Token end = null;
                Token end_opt = end;
                Token start_opt = start;
                bool failed = false;
                bool found = false;
                bool readEnd = false;
                bool restore = false;
                // A fresh cursor is allocated from the fragment for the second attempt.
                if (!s.MλAlloc(ref DG_cursorForFragment))
                {
                    restore = true;
                }
                else
                {
                    DG_mark = DG_cursorForFragment.c.RootIndex;
                    if (!DG_cursorForFragment.c.MoveNext())
                    {
                        failed = true;
                    }
                    else if (!(DG_cursorForFragment.c.Value?.MλMatch(Tokens._FOLDLINE, this, default(RObjectType)) ?? false))
                    {
                        MλFailed(DG_cursorForFragment.c.Value);
                        failed = true;
                    }
                    else
                    {
                        MλMatched(DG_cursorForFragment.c.Value);
                        keyword = DG_cursorForFragment.c.Value;
                        DG_cursorForFragment.c.Save();
                        if (!DG_cursorForFragment.c.MoveNext())
                        {
                            // Input ends right after FOLDLINE: the no-option alternative is taken
                            // and the ALL step will then find end of input.
                            DG_cursorForFragment.c.Restore();
                            DG_alts |= 64u;
                            readEnd = true;
                        }
                        else
                        {
                            DG_alts &= ~64u;
                            start_opt = start;
                            DG_alts &= ~32u;
                            if (DG_cursorForFragment.c.Value?.MλMatch(Tokens._ON, this, default(RObjectType)) ?? false)
                            {
                                MλMatched(DG_cursorForFragment.c.Value);
                                start = DG_cursorForFragment.c.Value;
                                readEnd = true;
                            }
                            else
                            {
                                // ON did not match; the loop tests the same token against OFF
                                // next.
                                MλFailed(DG_cursorForFragment.c.Value);
                            }
                        }
                    }
                }
                while (!failed)
                {
                    // Reads the optional ALL after the option choice.
                    if (readEnd)
                    {
                        DG_cursorForFragment.c.Save();
                        if (!DG_cursorForFragment.c.MoveNext())
                        {
                            // End of input: the node is built with a null end.
                            DG_alts |= 16u;
                            found = true;
                            break;
                        }
                        DG_alts &= ~16u;
                        end_opt = end;
                        // ALL matched; it becomes the end token.
                        if (DG_cursorForFragment.c.Value?.MλMatch(Tokens._ALL, this, default(RObjectType)) ?? false)
                        {
                            MλMatched(DG_cursorForFragment.c.Value);
                            end = DG_cursorForFragment.c.Value;
                            found = true;
                            break;
                        }
                        MλFailed(DG_cursorForFragment.c.Value);
                        // Any other token sends control to the restore branch, which builds the
                        // node without an end.
                        restore = true;
                    }
                    if (restore)
                    {
                        // Bit 16 was cleared above, so this branch is taken. The cursor goes back
                        // to before the unmatched token and end stays null, so FOLDLINE ON X gives
                        // start ON and leaves X for the caller.
                        if ((DG_alts & 16u) == 0u)
                        {
                            DG_cursorForFragment.c.Restore();
                            DG_alts |= 16u;
                            end = end_opt;
                            found = true;
                            break;
                        }
                        DG_cursorForFragment.c.Rollback();
                        if ((DG_alts & 64u) != 0u)
                        {
                            DG_cursorForFragment.c.Rollback();
                            break;
                        }
                        DG_cursorForFragment.c.Restore();
                    }
                    // Reached when ON failed: OFF is tried, then no option token. Because the ALL
                    // step always settles, form 2 succeeds whenever the first token is FOLDLINE.
                    readEnd = true;
                    if ((DG_alts & 32u) == 0u)
                    {
                        DG_alts |= 32u;
                        if (DG_cursorForFragment.c.Value?.MλMatch(Tokens._OFF, this, default(RObjectType)) ?? false)
                        {
                            MλMatched(DG_cursorForFragment.c.Value);
                            start = DG_cursorForFragment.c.Value;
                            continue;
                        }
                        MλFailed(DG_cursorForFragment.c.Value);
                    }
                    if ((DG_alts & 64u) == 0u)
                    {
                        // Example: FOLDLINE ALL. Form 1 fails, because ALL is not ON, not OFF and
                        // not an integer. Here start is reset to null, and the next pass reads ALL
                        // as the end.
                        DG_alts |= 64u;
                        DG_cursorForFragment.c.Restore();
                        start = start_opt;
                        continue;
                    }
                    DG_cursorForFragment.c.Rollback();
                    break;
                }
                if (found)
                {
                    DG_cursorForFragment.c.SyncParent();
                    // Here cols and commas are not passed; start and end may each be null.
                    return CreateFoldLine(point, set, keyword, start, end);
                }
                // The first token was missing or was not FOLDLINE, so neither form applies.
                DG_cursorForFragment.c.Reset(DG_mark);
            }
            return null;
        }

        /// <summary>
        /// Returns a node for FORMAT [ON|OFF], or null when the first token is missing or is not
        /// FORMAT. Bit 1 of DG_alts marks the OFF alternative as tried and bit 2 the no-option
        /// alternative. A token after FORMAT that is neither ON nor OFF is not consumed: the cursor
        /// goes back to just after FORMAT and start is null. So FORMAT X gives (FORMAT, null) and
        /// leaves X for the caller.
        /// </summary>
        private TdsFormat FormatStatement(in Fragment<Token> s, Token point, Token set)
        {
            uint DG_alts = 0u;
            int DG_mark = 0;
            CursorForFragment<Token> DG_cursorForFragment = default;
            Token keyword = null;
            Token start = null;
            // Snapshot of start before the option token; restoring it yields a null start.
            Token start_opt = start;
            if (s.MλAlloc(ref DG_cursorForFragment))
            {
                DG_mark = DG_cursorForFragment.c.RootIndex;
                if (!DG_cursorForFragment.c.MoveNext())
                {
                    // An empty fragment gives null after rewinding to the root index.
                    DG_cursorForFragment.c.Reset(DG_mark);
                    return null;
                }
                // A null token value counts as a mismatch through the ?? false.
                if (!(DG_cursorForFragment.c.Value?.MλMatch(Tokens._FORMAT, this, default(RObjectType)) ?? false))
                {
                    MλFailed(DG_cursorForFragment.c.Value);
                    DG_cursorForFragment.c.Reset(DG_mark);
                    return null;
                }
                MλMatched(DG_cursorForFragment.c.Value);
                keyword = DG_cursorForFragment.c.Value;
                // Saves the position after FORMAT so the no-option alternative can rewind to it.
                DG_cursorForFragment.c.Save();
                if (!DG_cursorForFragment.c.MoveNext())
                {
                    // FORMAT is the last token, so the node is built with a null start.
                    DG_cursorForFragment.c.Restore();
                    DG_alts |= 2u;
                    DG_cursorForFragment.c.SyncParent();
                    return CreateFormat(point, set, keyword, start);
                }
                // Both alternative bits are cleared, so the OFF test and the no-option fallback
                // below are both still open.
                DG_alts &= ~2u;
                start_opt = start;
                DG_alts &= ~1u;
                if (DG_cursorForFragment.c.Value?.MλMatch(Tokens._ON, this, default(RObjectType)) ?? false)
                {
                    MλMatched(DG_cursorForFragment.c.Value);
                    start = DG_cursorForFragment.c.Value;
                    DG_cursorForFragment.c.SyncParent();
                    return CreateFormat(point, set, keyword, start);
                }
                // ON failed; the same token, with the cursor not moved, is tested against OFF
                // next.
                MλFailed(DG_cursorForFragment.c.Value);
            }
            else
            {
                DG_cursorForFragment.c.Restore();
            }
            // Guarded by bit 1 so OFF is tried only once.
            if ((DG_alts & 1u) == 0u)
            {
                DG_alts |= 1u;
                if (DG_cursorForFragment.c.Value?.MλMatch(Tokens._OFF, this, default(RObjectType)) ?? false)
                {
                    MλMatched(DG_cursorForFragment.c.Value);
                    start = DG_cursorForFragment.c.Value;
                    DG_cursorForFragment.c.SyncParent();
                    return CreateFormat(point, set, keyword, start);
                }
                MλFailed(DG_cursorForFragment.c.Value);
            }
            // Neither ON nor OFF matched: rewinds to just after FORMAT and builds the node without
            // an option token.
            if ((DG_alts & 2u) == 0u)
            {
                DG_alts |= 2u;
                DG_cursorForFragment.c.Restore();
                start = start_opt;
                DG_cursorForFragment.c.SyncParent();
                return CreateFormat(point, set, keyword, start);
            }
            DG_cursorForFragment.c.Rollback();
            DG_cursorForFragment.c.Reset(DG_mark);
            return null;
        }

        /// <summary>
        /// Parses FULLYEAR [ON|OFF] with the same steps as FormatStatement. Bare FULLYEAR, FULLYEAR
        /// ON and FULLYEAR OFF each yield a node. Any other following token is left unread and
        /// start is null. The method returns null when the first token is missing or is not
        /// FULLYEAR.
        /// </summary>
        private TdsFullyear FullyearStatement(in Fragment<Token> s, Token point, Token set)
        {
            uint DG_alts = 0u;
            int DG_mark = 0;
            CursorForFragment<Token> DG_cursorForFragment = default;
            Token keyword = null;
            Token start = null;
            Token start_opt = start;
            if (s.MλAlloc(ref DG_cursorForFragment))
            {
                DG_mark = DG_cursorForFragment.c.RootIndex;
                if (!DG_cursorForFragment.c.MoveNext())
                {
                    // No token at all: rewinds to the root index and reports no match.
                    DG_cursorForFragment.c.Reset(DG_mark);
                    return null;
                }
                if (!(DG_cursorForFragment.c.Value?.MλMatch(Tokens._FULLYEAR, this, default(RObjectType)) ?? false))
                {
                    MλFailed(DG_cursorForFragment.c.Value);
                    DG_cursorForFragment.c.Reset(DG_mark);
                    return null;
                }
                MλMatched(DG_cursorForFragment.c.Value);
                keyword = DG_cursorForFragment.c.Value;
                // The position after FULLYEAR is saved so that a non-matching option token can be
                // given back.
                DG_cursorForFragment.c.Save();
                if (!DG_cursorForFragment.c.MoveNext())
                {
                    DG_cursorForFragment.c.Restore();
                    DG_alts |= 2u;
                    DG_cursorForFragment.c.SyncParent();
                    return CreateFullyear(point, set, keyword, start);
                }
                DG_alts &= ~2u;
                start_opt = start;
                DG_alts &= ~1u;
                // ON is tested first; on a match the node is returned at once with start ON.
                if (DG_cursorForFragment.c.Value?.MλMatch(Tokens._ON, this, default(RObjectType)) ?? false)
                {
                    MλMatched(DG_cursorForFragment.c.Value);
                    start = DG_cursorForFragment.c.Value;
                    DG_cursorForFragment.c.SyncParent();
                    return CreateFullyear(point, set, keyword, start);
                }
                MλFailed(DG_cursorForFragment.c.Value);
            }
            else
            {
                DG_cursorForFragment.c.Restore();
            }
            // Bit 1 was cleared above, so OFF is tested against the same token that failed ON.
            if ((DG_alts & 1u) == 0u)
            {
                DG_alts |= 1u;
                if (DG_cursorForFragment.c.Value?.MλMatch(Tokens._OFF, this, default(RObjectType)) ?? false)
                {
                    MλMatched(DG_cursorForFragment.c.Value);
                    start = DG_cursorForFragment.c.Value;
                    DG_cursorForFragment.c.SyncParent();
                    return CreateFullyear(point, set, keyword, start);
                }
                MλFailed(DG_cursorForFragment.c.Value);
            }
            if ((DG_alts & 2u) == 0u)
            {
                DG_alts |= 2u;
                // Final fallback: no option token, so start returns to its null snapshot.
                DG_cursorForFragment.c.Restore();
                start = start_opt;
                DG_cursorForFragment.c.SyncParent();
                return CreateFullyear(point, set, keyword, start);
            }
            DG_cursorForFragment.c.Rollback();
            DG_cursorForFragment.c.Reset(DG_mark);
            return null;
        }

        /// <summary>
        /// Parses INDICATORMODE [ON|OFF] the same way as FormatStatement. The keyword alone or with
        /// ON or OFF gives a node, and any other following token is left for the caller with a null
        /// start. The method returns null when the first token is missing or is not INDICATORMODE.
        /// </summary>
        private TdsIndicatorMode IndicatorModeStatement(in Fragment<Token> s, Token point, Token set)
        {
            uint DG_alts = 0u;
            int DG_mark = 0;
            CursorForFragment<Token> DG_cursorForFragment = default;
            Token keyword = null;
            Token start = null;
            Token start_opt = start;
            if (s.MλAlloc(ref DG_cursorForFragment))
            {
                DG_mark = DG_cursorForFragment.c.RootIndex;
                if (!DG_cursorForFragment.c.MoveNext())
                {
                    DG_cursorForFragment.c.Reset(DG_mark);
                    return null;
                }
                // A mismatch on the keyword rewinds to the root index, so the caller's fragment is
                // left where it was.
                if (!(DG_cursorForFragment.c.Value?.MλMatch(Tokens._INDICATORMODE, this, default(RObjectType)) ?? false))
                {
                    MλFailed(DG_cursorForFragment.c.Value);
                    DG_cursorForFragment.c.Reset(DG_mark);
                    return null;
                }
                MλMatched(DG_cursorForFragment.c.Value);
                keyword = DG_cursorForFragment.c.Value;
                DG_cursorForFragment.c.Save();
                if (!DG_cursorForFragment.c.MoveNext())
                {
                    // Input ends after the keyword: the saved position is restored and the node
                    // has a null start.
                    DG_cursorForFragment.c.Restore();
                    DG_alts |= 2u;
                    DG_cursorForFragment.c.SyncParent();
                    return CreateIndicatorMode(point, set, keyword, start);
                }
                DG_alts &= ~2u;
                start_opt = start;
                DG_alts &= ~1u;
                if (DG_cursorForFragment.c.Value?.MλMatch(Tokens._ON, this, default(RObjectType)) ?? false)
                {
                    MλMatched(DG_cursorForFragment.c.Value);
                    start = DG_cursorForFragment.c.Value;
                    DG_cursorForFragment.c.SyncParent();
                    return CreateIndicatorMode(point, set, keyword, start);
                }
                // ON failed; control falls through to the OFF test on the same token.
                MλFailed(DG_cursorForFragment.c.Value);
            }
            else
            {
                DG_cursorForFragment.c.Restore();
            }
            if ((DG_alts & 1u) == 0u)
            {
                DG_alts |= 1u;
                if (DG_cursorForFragment.c.Value?.MλMatch(Tokens._OFF, this, default(RObjectType)) ?? false)
                {
                    MλMatched(DG_cursorForFragment.c.Value);
                    start = DG_cursorForFragment.c.Value;
                    DG_cursorForFragment.c.SyncParent();
                    return CreateIndicatorMode(point, set, keyword, start);
                }
                MλFailed(DG_cursorForFragment.c.Value);
            }
            if ((DG_alts & 2u) == 0u)
            {
                DG_alts |= 2u;
                // Neither ON nor OFF matched; the cursor goes back to just after INDICATORMODE so
                // the token is not consumed.
                DG_cursorForFragment.c.Restore();
                start = start_opt;
                DG_cursorForFragment.c.SyncParent();
                return CreateIndicatorMode(point, set, keyword, start);
            }
            DG_cursorForFragment.c.Rollback();
            DG_cursorForFragment.c.Reset(DG_mark);
            return null;
        }

        /// <summary>
        /// Parses INDICDATA [ON|OFF] the same way as FormatStatement. It returns the node with
        /// start set to ON, OFF or null, or returns null when the first token is missing or is not
        /// INDICDATA.
        /// </summary>
        private TdsIndicData IndicDataStatement(in Fragment<Token> s, Token point, Token set)
        {
            uint DG_alts = 0u;
            int DG_mark = 0;
            CursorForFragment<Token> DG_cursorForFragment = default;
            Token keyword = null;
            Token start = null;
            Token start_opt = start;
            if (s.MλAlloc(ref DG_cursorForFragment))
            {
                DG_mark = DG_cursorForFragment.c.RootIndex;
                if (!DG_cursorForFragment.c.MoveNext())
                {
                    DG_cursorForFragment.c.Reset(DG_mark);
                    return null;
                }
                // The keyword must be the first token of the fragment; nothing is skipped before
                // it.
                if (!(DG_cursorForFragment.c.Value?.MλMatch(Tokens._INDICDATA, this, default(RObjectType)) ?? false))
                {
                    MλFailed(DG_cursorForFragment.c.Value);
                    DG_cursorForFragment.c.Reset(DG_mark);
                    return null;
                }
                MλMatched(DG_cursorForFragment.c.Value);
                keyword = DG_cursorForFragment.c.Value;
                DG_cursorForFragment.c.Save();
                // With no token after INDICDATA, the statement ends there and start is null.
                if (!DG_cursorForFragment.c.MoveNext())
                {
                    DG_cursorForFragment.c.Restore();
                    DG_alts |= 2u;
                    DG_cursorForFragment.c.SyncParent();
                    return CreateIndicData(point, set, keyword, start);
                }
                DG_alts &= ~2u;
                start_opt = start;
                DG_alts &= ~1u;
                if (DG_cursorForFragment.c.Value?.MλMatch(Tokens._ON, this, default(RObjectType)) ?? false)
                {
                    MλMatched(DG_cursorForFragment.c.Value);
                    start = DG_cursorForFragment.c.Value;
                    DG_cursorForFragment.c.SyncParent();
                    return CreateIndicData(point, set, keyword, start);
                }
                MλFailed(DG_cursorForFragment.c.Value);
            }
            else
            {
                DG_cursorForFragment.c.Restore();
            }
            if ((DG_alts & 1u) == 0u)
            {
                DG_alts |= 1u;
                // OFF is matched against the token that has just failed ON.
                if (DG_cursorForFragment.c.Value?.MλMatch(Tokens._OFF, this, default(RObjectType)) ?? false)
                {
                    MλMatched(DG_cursorForFragment.c.Value);
                    start = DG_cursorForFragment.c.Value;
                    DG_cursorForFragment.c.SyncParent();
                    return CreateIndicData(point, set, keyword, start);
                }
                MλFailed(DG_cursorForFragment.c.Value);
            }
            if ((DG_alts & 2u) == 0u)
            {
                DG_alts |= 2u;
                // Rewinds to just after INDICDATA so a following unrelated token stays unread.
                DG_cursorForFragment.c.Restore();
                start = start_opt;
                DG_cursorForFragment.c.SyncParent();
                return CreateIndicData(point, set, keyword, start);
            }
            DG_cursorForFragment.c.Rollback();
            DG_cursorForFragment.c.Reset(DG_mark);
            return null;
        }

        /// <summary>
        /// Parses LOGONPROMPT [ON|OFF] the same way as FormatStatement. For LOGONPROMPT OFF, start
        /// is the OFF token; for LOGONPROMPT followed by some other token, start is null and that
        /// token is left unread. The method returns null when the first token is missing or is not
        /// LOGONPROMPT.
        /// </summary>
        private TdsLogonPrompt LogonPromptStatement(in Fragment<Token> s, Token point, Token set)
        {
            uint DG_alts = 0u;
            int DG_mark = 0;
            CursorForFragment<Token> DG_cursorForFragment = default;
            Token keyword = null;
            Token start = null;
            Token start_opt = start;
            if (s.MλAlloc(ref DG_cursorForFragment))
            {
                DG_mark = DG_cursorForFragment.c.RootIndex;
                if (!DG_cursorForFragment.c.MoveNext())
                {
                    DG_cursorForFragment.c.Reset(DG_mark);
                    return null;
                }
                // Only the keyword decides between null and a node; once it matches, every path
                // below builds a LOGONPROMPT node.
                if (!(DG_cursorForFragment.c.Value?.MλMatch(Tokens._LOGONPROMPT, this, default(RObjectType)) ?? false))
                {
                    MλFailed(DG_cursorForFragment.c.Value);
                    DG_cursorForFragment.c.Reset(DG_mark);
                    return null;
                }
                MλMatched(DG_cursorForFragment.c.Value);
                keyword = DG_cursorForFragment.c.Value;
                DG_cursorForFragment.c.Save();
                // End of input after the keyword gives a node with a null start.
                if (!DG_cursorForFragment.c.MoveNext())
                {
                    DG_cursorForFragment.c.Restore();
                    DG_alts |= 2u;
                    DG_cursorForFragment.c.SyncParent();
                    return CreateLogonPrompt(point, set, keyword, start);
                }
                DG_alts &= ~2u;
                start_opt = start;
                DG_alts &= ~1u;
                if (DG_cursorForFragment.c.Value?.MλMatch(Tokens._ON, this, default(RObjectType)) ?? false)
                {
                    MλMatched(DG_cursorForFragment.c.Value);
                    start = DG_cursorForFragment.c.Value;
                    DG_cursorForFragment.c.SyncParent();
                    return CreateLogonPrompt(point, set, keyword, start);
                }
                MλFailed(DG_cursorForFragment.c.Value);
            }
            else
            {
                DG_cursorForFragment.c.Restore();
            }
            if ((DG_alts & 1u) == 0u)
            {
                DG_alts |= 1u;
                // Tested once, under bit 1, against the token that failed ON.
                if (DG_cursorForFragment.c.Value?.MλMatch(Tokens._OFF, this, default(RObjectType)) ?? false)
                {
                    MλMatched(DG_cursorForFragment.c.Value);
                    start = DG_cursorForFragment.c.Value;
                    DG_cursorForFragment.c.SyncParent();
                    return CreateLogonPrompt(point, set, keyword, start);
                }
                MλFailed(DG_cursorForFragment.c.Value);
            }
            if ((DG_alts & 2u) == 0u)
            {
                DG_alts |= 2u;
                // Last alternative: rewinds past the unmatched token and builds the node without
                // an option token.
                DG_cursorForFragment.c.Restore();
                start = start_opt;
                DG_cursorForFragment.c.SyncParent();
                return CreateLogonPrompt(point, set, keyword, start);
            }
            DG_cursorForFragment.c.Rollback();
            DG_cursorForFragment.c.Reset(DG_mark);
            return null;
        }
        #endregion
    }
}
