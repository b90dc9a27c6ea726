/*
 * Parses three statement forms that share one grammar and differ only in the leading keyword token
 * and the factory that builds the node. The grammar is a keyword, an optional ON or OFF switch,
 * then either a list of at least one integer constant with optional commas, or an optional ALL.
 * Each method tries the number-list form first; if that fails, it resets the cursor to the
 * statement's root and tries the ALL form from the keyword again. Backtracking uses Save, Restore,
 * Rollback and Commit on one fragment cursor, with bit flags in a single state word recording
 * which optional choices have already been taken. A successful form calls SyncParent and passes
 * the matched tokens, with absent parts left null, to CreateOmit, CreateUnderLine or
 * CreateSkipDouble; if neither form matches, the method returns default.
 */
using System.Collections.Generic;
using System.Buffers;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Parser
{
	using tds = Miberia.T12Data.Script.Ast;

    public partial class TdsParser:BaseParser<tds::TdsSource>, IScriptParser
    {
        /// <summary>
        /// Matches an OMIT statement at the start of s; point and set are only passed through to
        /// the factory. Trace for OMIT ON 3,4: the keyword is taken and ON matches as the switch. 3
        /// is bound with the comma after it, then 4 is bound with no comma because input ends,
        /// giving numbers [3,4] and commas [,]. For bare OMIT the list finds no number, so the
        /// first form fails and the ALL form succeeds with switch and ALL both null.
        /// </summary>
        private tds::TdsOmit OmitStatement(in Fragment<Token> s, Token point, Token set)
        {
            CursorForFragment<Token> cursor = default;
            // Bits for the number-list form: 0b1000 means the switch was skipped, 0b0100 that OFF
            // has been tried, 0b0010 that at least one number was bound, and 0b0001 that the comma
            // after the current number was skipped. The ALL form uses the separate bits 0b001_0000
            // to 0b100_0000, so flags left by the first form do not affect it.
            uint state = default!;
            int rootIndex = default!;
            Token? keyword = default!;
            Token? switchToken = default!;
            // Created by the first AddBinding; while a list is still null its count is read as
            // zero.
            IList<Token>? numbers = default!;
            IList<Token>? commas = default!;
            // Sizes taken before an item, so that a failed item can be cut back off the lists with
            // SetLength.
            int commaCount = default!;
            int numberCount = default!;
            // Switch value before the switch was tried, put back when the list is retried with no
            // switch.
            Token? savedSwitch = switchToken;
            if (!s.MλAlloc(ref cursor))
                goto listFailed;
            // Kept so that a failure can Reset the cursor to where this statement began before the
            // ALL form runs.
            rootIndex = cursor.c.RootIndex;
            // Here the keyword is checked by kind alone, without MλMatched or MλFailed being
            // reported; the ALL form reports it.
            if (!cursor.c.MoveNext() || cursor.c.Value.kind != Tokens._OMIT)
                goto firstFailed;
            keyword = cursor.c.Value;
            // Marks the position after the keyword so the optional switch can be undone.
            cursor.c.Save();
            // With nothing after the keyword, the switch is marked as skipped and the list is
            // tried; it finds no number, so control ends up in the ALL form.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Restore();
                state |= 0b00_1000u;
                goto listStart;
            }
            // A token follows, so the switch options are tried in order: ON, then OFF, then none.
            // Clearing the OFF-tried flag lets tryOff attempt OFF once.
            state &= ~0b00_1000u;
            savedSwitch = switchToken;
            state &= ~0b00_0100u;
            // A null current token counts as a mismatch without calling MλMatch; the same guard is
            // used for every token test below.
            if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._ON, this, default(RObjectType))))
            {
                MλFailed(cursor.c.Value);
                goto tryOff;
            }
            MλMatched(cursor.c.Value);
        // Reached from ON here or from OFF at tryOff; in both cases the switch is the current
        // token.
        switchMatched:
            switchToken = cursor.c.Value;
        // Clearing the at-least-one-number flag makes each attempt at the list, with or without a
        // switch, start fresh.
        listStart:
            state &= ~0b00_0010u;
            while (true)
            {
                // Each item begins with its own Save so that a non-number can be stepped back
                // over.
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                    goto listEnded;
                // Size before this item, used to trim numbers if the token turns out not to be a
                // number.
                numberCount = numbers == null ? 0 : numbers.Count;
                // A token that is not an integer constant ends the list through the break below.
                if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._INTCON, this, default(RObjectType))))
                    MλFailed(cursor.c.Value);
                else
                {
                    MλMatched(cursor.c.Value);
                    MatcherOps.AddBinding(ref numbers, cursor.c.Value);
                    // Marks the position before the optional comma.
                    cursor.c.Save();
                    // Input ends right after the number, so the comma is recorded as skipped and
                    // the item still counts.
                    if (!cursor.c.MoveNext())
                        state |= 0b00_0001u;
                    else
                    {
                        state &= ~0b00_0001u;
                        commaCount = commas == null ? 0 : commas.Count;
                        // For 3 4 the token after 3 is not a comma. commaFailed then restores to
                        // before it and completes the item without a comma, so numbers may follow
                        // each other directly.
                        if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType))))
                        {
                            MλFailed(cursor.c.Value);
                            goto commaFailed;
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            MatcherOps.AddBinding(ref commas, cursor.c.Value);
                        }
                    }
                // Sets the at-least-one flag and commits the item's saved position before looping
                // to the next token.
                itemDone:
                    state |= 0b00_0010u;
                    cursor.c.Commit();
                    continue;
                // The first comma failure leads to skipping the comma, and commas is cut back to
                // its size before this item.
                commaFailed:
                    if ((state & 0b00_0001u) == 0u)
                    {
                        cursor.c.Restore();
                        state |= 0b00_0001u;
                        MatcherOps.SetLength(commas, commaCount);
                        goto itemDone;
                    }
                    else
                        cursor.c.Rollback();
                }
                // Reached when the token is not a number.
                break;
            }
            // Rolls back the non-number so it stays unread and trims numbers to the completed
            // items. With one or more numbers the form succeeds and leaves later tokens alone:
            // OMIT 5 ALL binds 5 and stops before ALL.
            cursor.c.Rollback();
            MatcherOps.SetLength(numbers, numberCount);
            if ((state & 0b00_0010u) != 0u)
                goto firstSucceeded;
        // No number was bound. If the switch was already skipped, every option is used and the
        // first form fails. Otherwise the cursor is restored to the point saved after the keyword,
        // and the next switch option is tried.
        listFailed:
            if ((state & 0b00_1000u) != 0u)
            {
                cursor.c.Rollback();
                goto firstFailed;
            }
            cursor.c.Restore();
        // OFF is tried once, on the current token. On a match, control rejoins switchMatched and
        // the list is parsed again with OFF as the switch.
        tryOff:
            if ((state & 0b00_0100u) == 0u)
            {
                state |= 0b00_0100u;
                if (cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._OFF, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    goto switchMatched;
                }
                else
                    MλFailed(cursor.c.Value);
            }
            // Last option, no switch: the token after the keyword is read as the first list item.
            // Trace for OMIT OFF ALL: ON fails and OFF matches, but the list sees ALL and fails.
            // tryOff is already spent, so this retry reads OFF as a non-number and fails, sending
            // control to the ALL form.
            if ((state & 0b00_1000u) == 0u)
            {
                state |= 0b00_1000u;
                cursor.c.Restore();
                switchToken = savedSwitch;
                goto listStart;
            }
            cursor.c.Rollback();
        // Resets to the root so the ALL form reads the keyword again.
        firstFailed:
            cursor.c.Reset(rootIndex);
            goto secondAlternative;
        // Input ran out at the start of an item. This succeeds if a number was already bound, as
        // after the trailing comma in OMIT 1, .
        listEnded:
            cursor.c.Rollback();
            if ((state & 0b00_0010u) == 0u)
                goto listFailed;
        // SyncParent runs before the node is built on each success path of this form; an absent
        // switch reaches CreateOmit as null.
        firstSucceeded:
            cursor.c.SyncParent();
            return CreateOmit(point, set, keyword!, switchToken!, numbers!, commas!);
        // Second form: keyword, optional ON or OFF, optional ALL, with its own locals for the
        // switch and ALL.
        secondAlternative:
            Token? allKeyword = default!;
            Token? allSwitch = default!;
            Token? allToken = default!;
            Token? savedAllToken = allToken;
            Token? savedAllSwitch = allSwitch;
            // When allocation fails, no OMIT form can match, so control goes straight to the
            // null result.
            if (!s.MλAlloc(ref cursor))
                goto noMatch;
            // A fresh root index is taken; a fragment with no token fails this form.
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
                goto secondFailed;
            // Unlike the first form, the keyword goes through MλMatch, so the match or failure is
            // reported.
            if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._OMIT, this, default(RObjectType))))
            {
                MλFailed(cursor.c.Value);
                goto secondFailed;
            }
            MλMatched(cursor.c.Value);
            allKeyword = cursor.c.Value;
            // As in the first form, nothing after the keyword marks the switch as skipped, here
            // with flag 0b100_0000.
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                cursor.c.Restore();
                state |= 0b100_0000u;
                goto allStart;
            }
            state &= ~0b100_0000u;
            savedAllSwitch = allSwitch;
            state &= ~0b010_0000u;
            if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._ON, this, default(RObjectType))))
            {
                MλFailed(cursor.c.Value);
                goto tryAllOff;
            }
            MλMatched(cursor.c.Value);
        allSwitchMatched:
            allSwitch = cursor.c.Value;
        // ALL is optional: reaching the end of input here succeeds with allToken null.
        allStart:
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                state |= 0b001_0000u;
                goto secondSucceeded;
            }
            state &= ~0b001_0000u;
            savedAllToken = allToken;
            // A matching ALL completes the form at once.
            if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._ALL, this, default(RObjectType))))
                MλFailed(cursor.c.Value);
            else
            {
                MλMatched(cursor.c.Value);
                allToken = cursor.c.Value;
                goto secondSucceeded;
            }
        // A token other than ALL is restored, and the form succeeds without it. OMIT ON followed
        // by a comma returns switch ON and ALL null, leaving the comma unread.
        allFailed:
            if ((state & 0b001_0000u) == 0u)
            {
                cursor.c.Restore();
                state |= 0b001_0000u;
                allToken = savedAllToken;
                goto secondSucceeded;
            }
            // Otherwise the switch choice is undone and the next option is tried, in the same
            // order as the first form.
            cursor.c.Rollback();
            if ((state & 0b100_0000u) != 0u)
            {
                cursor.c.Rollback();
                goto secondFailed;
            }
            cursor.c.Restore();
        // OFF is tried once as the switch; on a match, control returns to allSwitchMatched.
        tryAllOff:
            if ((state & 0b010_0000u) == 0u)
            {
                state |= 0b010_0000u;
                if (cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._OFF, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    goto allSwitchMatched;
                }
                else
                    MλFailed(cursor.c.Value);
            }
            // Retry with no switch, putting back the previous allSwitch.
            if ((state & 0b100_0000u) == 0u)
            {
                state |= 0b100_0000u;
                cursor.c.Restore();
                allSwitch = savedAllSwitch;
                goto allStart;
            }
            cursor.c.Rollback();
        // Resets the cursor and falls through to the default result.
        secondFailed:
            cursor.c.Reset(rootIndex);
            goto noMatch;
        secondSucceeded:
            cursor.c.SyncParent();
            // An absent switch or ALL reaches CreateOmit as null.
            return CreateOmit(point, set, allKeyword!, allSwitch!, allToken!);
        noMatch:
            return default!;
        }

        /// <summary>
        /// Same two forms as OmitStatement, but with keyword kind _UNDERLINE and CreateUnderLine as
        /// the factory. Trace for UNDERLINE OFF 2: ON fails on OFF and tryOff matches it. The list
        /// binds 2 and input ends, so the node gets switch OFF, numbers [2] and commas null.
        /// </summary>
        private tds::TdsUnderLine UnderLineStatement(in Fragment<Token> s, Token point, Token set)
        {
            CursorForFragment<Token> cursor = default;
            // Same flag layout as OmitStatement: low four bits for the list form, three higher
            // bits for the ALL form.
            uint state = default!;
            int rootIndex = default!;
            Token? keyword = default!;
            Token? switchToken = default!;
            IList<Token>? numbers = default!;
            IList<Token>? commas = default!;
            int commaCount = default!;
            int numberCount = default!;
            Token? savedSwitch = switchToken;
            if (!s.MλAlloc(ref cursor))
                goto listFailed;
            rootIndex = cursor.c.RootIndex;
            // The keyword kind is checked without reporting; a mismatch goes straight to the ALL
            // form, which fails on it too.
            if (!cursor.c.MoveNext() || cursor.c.Value.kind != Tokens._UNDERLINE)
                goto firstFailed;
            keyword = cursor.c.Value;
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                cursor.c.Restore();
                state |= 0b00_1000u;
                goto listStart;
            }
            state &= ~0b00_1000u;
            savedSwitch = switchToken;
            state &= ~0b00_0100u;
            if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._ON, this, default(RObjectType))))
            {
                MλFailed(cursor.c.Value);
                goto tryOff;
            }
            MλMatched(cursor.c.Value);
        switchMatched:
            switchToken = cursor.c.Value;
        listStart:
            state &= ~0b00_0010u;
            while (true)
            {
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                    goto listEnded;
                numberCount = numbers == null ? 0 : numbers.Count;
                if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._INTCON, this, default(RObjectType))))
                    MλFailed(cursor.c.Value);
                else
                {
                    MλMatched(cursor.c.Value);
                    MatcherOps.AddBinding(ref numbers, cursor.c.Value);
                    cursor.c.Save();
                    // End of input after a number is accepted, so a list may end on a number or on
                    // a trailing comma.
                    if (!cursor.c.MoveNext())
                        state |= 0b00_0001u;
                    else
                    {
                        state &= ~0b00_0001u;
                        commaCount = commas == null ? 0 : commas.Count;
                        if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType))))
                        {
                            MλFailed(cursor.c.Value);
                            goto commaFailed;
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            MatcherOps.AddBinding(ref commas, cursor.c.Value);
                        }
                    }
                itemDone:
                    state |= 0b00_0010u;
                    cursor.c.Commit();
                    continue;
                // Restores to before the non-comma token so it can start the next item.
                commaFailed:
                    if ((state & 0b00_0001u) == 0u)
                    {
                        cursor.c.Restore();
                        state |= 0b00_0001u;
                        MatcherOps.SetLength(commas, commaCount);
                        goto itemDone;
                    }
                    else
                        cursor.c.Rollback();
                }
                break;
            }
            cursor.c.Rollback();
            MatcherOps.SetLength(numbers, numberCount);
            if ((state & 0b00_0010u) != 0u)
                goto firstSucceeded;
        // Reached with zero numbers; the switch options that remain decide between a retry and
        // failure.
        listFailed:
            if ((state & 0b00_1000u) != 0u)
            {
                cursor.c.Rollback();
                goto firstFailed;
            }
            cursor.c.Restore();
        tryOff:
            if ((state & 0b00_0100u) == 0u)
            {
                state |= 0b00_0100u;
                if (cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._OFF, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    goto switchMatched;
                }
                else
                    MλFailed(cursor.c.Value);
            }
            // Reading the token after the keyword as a list item is the final choice before the
            // first form gives up.
            if ((state & 0b00_1000u) == 0u)
            {
                state |= 0b00_1000u;
                cursor.c.Restore();
                switchToken = savedSwitch;
                goto listStart;
            }
            cursor.c.Rollback();
        firstFailed:
            cursor.c.Reset(rootIndex);
            goto secondAlternative;
        listEnded:
            cursor.c.Rollback();
            // The Save made at the start of the unfinished item is dropped before success or
            // failure is decided.
            if ((state & 0b00_0010u) == 0u)
                goto listFailed;
        firstSucceeded:
            cursor.c.SyncParent();
            return CreateUnderLine(point, set, keyword!, switchToken!, numbers!, commas!);
        // Only reached after the first form reset the cursor to its root.
        secondAlternative:
            Token? allKeyword = default!;
            Token? allSwitch = default!;
            Token? allToken = default!;
            Token? savedAllToken = allToken;
            Token? savedAllSwitch = allSwitch;
            if (!s.MλAlloc(ref cursor))
                goto noMatch;
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
                goto secondFailed;
            // Any token other than _UNDERLINE fails the whole method with a default result.
            if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._UNDERLINE, this, default(RObjectType))))
            {
                MλFailed(cursor.c.Value);
                goto secondFailed;
            }
            MλMatched(cursor.c.Value);
            allKeyword = cursor.c.Value;
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                cursor.c.Restore();
                state |= 0b100_0000u;
                goto allStart;
            }
            state &= ~0b100_0000u;
            savedAllSwitch = allSwitch;
            state &= ~0b010_0000u;
            if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._ON, this, default(RObjectType))))
            {
                MλFailed(cursor.c.Value);
                goto tryAllOff;
            }
            MλMatched(cursor.c.Value);
        allSwitchMatched:
            allSwitch = cursor.c.Value;
        allStart:
            cursor.c.Save();
            // UNDERLINE ON with nothing after it succeeds here with switch ON and ALL null.
            if (!cursor.c.MoveNext())
            {
                state |= 0b001_0000u;
                goto secondSucceeded;
            }
            state &= ~0b001_0000u;
            savedAllToken = allToken;
            if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._ALL, this, default(RObjectType))))
                MλFailed(cursor.c.Value);
            else
            {
                MλMatched(cursor.c.Value);
                allToken = cursor.c.Value;
                goto secondSucceeded;
            }
        // Restoring puts the token back, so it is not consumed by this statement.
        allFailed:
            if ((state & 0b001_0000u) == 0u)
            {
                cursor.c.Restore();
                state |= 0b001_0000u;
                allToken = savedAllToken;
                goto secondSucceeded;
            }
            cursor.c.Rollback();
            if ((state & 0b100_0000u) != 0u)
            {
                cursor.c.Rollback();
                goto secondFailed;
            }
            cursor.c.Restore();
        tryAllOff:
            if ((state & 0b010_0000u) == 0u)
            {
                state |= 0b010_0000u;
                if (cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._OFF, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    goto allSwitchMatched;
                }
                else
                    MλFailed(cursor.c.Value);
            }
            // With OFF spent, the no-switch retry is the only option left before this form fails.
            if ((state & 0b100_0000u) == 0u)
            {
                state |= 0b100_0000u;
                cursor.c.Restore();
                allSwitch = savedAllSwitch;
                goto allStart;
            }
            cursor.c.Rollback();
        secondFailed:
            cursor.c.Reset(rootIndex);
            goto noMatch;
        secondSucceeded:
            cursor.c.SyncParent();
            // The ALL-form node carries the keyword, an optional switch and an optional ALL token,
            // but no numbers.
            return CreateUnderLine(point, set, allKeyword!, allSwitch!, allToken!);
        noMatch:
            return default!;
        }

        /// <summary>
        /// Same two forms again, with keyword kind _SKIPDOUBLE and CreateSkipDouble. Trace for
        /// SKIPDOUBLE ALL: in the first form, ON and OFF fail on ALL and the no-switch list reads
        /// ALL as a non-number. In the ALL form, ON and OFF fail again, the no-switch retry
        /// restores, and allStart matches ALL, giving a null switch and the ALL token.
        /// </summary>
        private tds::TdsSkipDouble SkipDoubleStatement(in Fragment<Token> s, Token point, Token set)
        {
            CursorForFragment<Token> cursor = default;
            // Both forms share this one state word, kept apart by bit position.
            uint state = default!;
            int rootIndex = default!;
            Token? keyword = default!;
            Token? switchToken = default!;
            IList<Token>? numbers = default!;
            IList<Token>? commas = default!;
            int commaCount = default!;
            int numberCount = default!;
            Token? savedSwitch = switchToken;
            if (!s.MλAlloc(ref cursor))
                goto listFailed;
            rootIndex = cursor.c.RootIndex;
            // Only the kind is compared here; no match is reported for the keyword in this form.
            if (!cursor.c.MoveNext() || cursor.c.Value.kind != Tokens._SKIPDOUBLE)
                goto firstFailed;
            keyword = cursor.c.Value;
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                cursor.c.Restore();
                state |= 0b00_1000u;
                goto listStart;
            }
            state &= ~0b00_1000u;
            savedSwitch = switchToken;
            state &= ~0b00_0100u;
            if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._ON, this, default(RObjectType))))
            {
                MλFailed(cursor.c.Value);
                goto tryOff;
            }
            MλMatched(cursor.c.Value);
        switchMatched:
            switchToken = cursor.c.Value;
        // Start of the number list, entered with the switch taken, the switch skipped, or no token
        // after the keyword.
        listStart:
            state &= ~0b00_0010u;
            while (true)
            {
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                    goto listEnded;
                numberCount = numbers == null ? 0 : numbers.Count;
                // The first non-number ends the list, even when it is ALL.
                if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._INTCON, this, default(RObjectType))))
                    MλFailed(cursor.c.Value);
                else
                {
                    MλMatched(cursor.c.Value);
                    MatcherOps.AddBinding(ref numbers, cursor.c.Value);
                    cursor.c.Save();
                    if (!cursor.c.MoveNext())
                        state |= 0b00_0001u;
                    else
                    {
                        state &= ~0b00_0001u;
                        commaCount = commas == null ? 0 : commas.Count;
                        // A comma is consumed and bound only directly after a number.
                        if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType))))
                        {
                            MλFailed(cursor.c.Value);
                            goto commaFailed;
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            MatcherOps.AddBinding(ref commas, cursor.c.Value);
                        }
                    }
                itemDone:
                    state |= 0b00_0010u;
                    cursor.c.Commit();
                    continue;
                commaFailed:
                    if ((state & 0b00_0001u) == 0u)
                    {
                        cursor.c.Restore();
                        state |= 0b00_0001u;
                        // Comma bindings from the failed test are dropped so commas holds only the
                        // commas actually matched.
                        MatcherOps.SetLength(commas, commaCount);
                        goto itemDone;
                    }
                    else
                        cursor.c.Rollback();
                }
                break;
            }
            cursor.c.Rollback();
            MatcherOps.SetLength(numbers, numberCount);
            // At least one number means success, whether the list ended on a non-number or at the
            // end of input.
            if ((state & 0b00_0010u) != 0u)
                goto firstSucceeded;
        listFailed:
            if ((state & 0b00_1000u) != 0u)
            {
                cursor.c.Rollback();
                goto firstFailed;
            }
            cursor.c.Restore();
        tryOff:
            if ((state & 0b00_0100u) == 0u)
            {
                state |= 0b00_0100u;
                if (cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._OFF, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    goto switchMatched;
                }
                else
                    MλFailed(cursor.c.Value);
            }
            // Switches to the no-switch option and jumps back to listStart.
            if ((state & 0b00_1000u) == 0u)
            {
                state |= 0b00_1000u;
                cursor.c.Restore();
                switchToken = savedSwitch;
                goto listStart;
            }
            cursor.c.Rollback();
        firstFailed:
            cursor.c.Reset(rootIndex);
            goto secondAlternative;
        listEnded:
            cursor.c.Rollback();
            // With no numbers, this falls back to the switch retries in listFailed.
            if ((state & 0b00_0010u) == 0u)
                goto listFailed;
        firstSucceeded:
            cursor.c.SyncParent();
            return CreateSkipDouble(point, set, keyword!, switchToken!, numbers!, commas!);
        // The ALL form starts again from the keyword with its own switch handling.
        secondAlternative:
            Token? allKeyword = default!;
            Token? allSwitch = default!;
            Token? allToken = default!;
            Token? savedAllToken = allToken;
            Token? savedAllSwitch = allSwitch;
            if (!s.MλAlloc(ref cursor))
                goto noMatch;
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
                goto secondFailed;
            // A token that is not _SKIPDOUBLE fails this form, so the method returns default.
            if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._SKIPDOUBLE, this, default(RObjectType))))
            {
                MλFailed(cursor.c.Value);
                goto secondFailed;
            }
            MλMatched(cursor.c.Value);
            allKeyword = cursor.c.Value;
            // Marks the point after the keyword for the switch retries.
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                cursor.c.Restore();
                state |= 0b100_0000u;
                goto allStart;
            }
            state &= ~0b100_0000u;
            savedAllSwitch = allSwitch;
            state &= ~0b010_0000u;
            if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._ON, this, default(RObjectType))))
            {
                MλFailed(cursor.c.Value);
                goto tryAllOff;
            }
            MλMatched(cursor.c.Value);
        allSwitchMatched:
            allSwitch = cursor.c.Value;
        allStart:
            cursor.c.Save();
            // Reaching the end of input here succeeds with allToken null.
            if (!cursor.c.MoveNext())
            {
                state |= 0b001_0000u;
                goto secondSucceeded;
            }
            state &= ~0b001_0000u;
            savedAllToken = allToken;
            if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._ALL, this, default(RObjectType))))
                MλFailed(cursor.c.Value);
            else
            {
                MλMatched(cursor.c.Value);
                allToken = cursor.c.Value;
                goto secondSucceeded;
            }
        // A token other than ALL is put back, and the statement completes without it.
        allFailed:
            if ((state & 0b001_0000u) == 0u)
            {
                cursor.c.Restore();
                state |= 0b001_0000u;
                allToken = savedAllToken;
                goto secondSucceeded;
            }
            cursor.c.Rollback();
            if ((state & 0b100_0000u) != 0u)
            {
                cursor.c.Rollback();
                goto secondFailed;
            }
            cursor.c.Restore();
        // OFF is tried at most once per call, guarded by flag 0b010_0000.
        tryAllOff:
            if ((state & 0b010_0000u) == 0u)
            {
                state |= 0b010_0000u;
                if (cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._OFF, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    goto allSwitchMatched;
                }
                else
                    MλFailed(cursor.c.Value);
            }
            if ((state & 0b100_0000u) == 0u)
            {
                state |= 0b100_0000u;
                cursor.c.Restore();
                allSwitch = savedAllSwitch;
                goto allStart;
            }
            // All switch options are used: the saved position is dropped, and the form fails.
            cursor.c.Rollback();
        secondFailed:
            cursor.c.Reset(rootIndex);
            goto noMatch;
        secondSucceeded:
            cursor.c.SyncParent();
            // The node is built only after SyncParent, with the ALL token or null.
            return CreateSkipDouble(point, set, allKeyword!, allSwitch!, allToken!);
        noMatch:
            return default!;
        }
    }
}
