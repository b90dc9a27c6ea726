/*
 * Parses the window frame clause of an SQL window specification: the frame unit keyword, the frame
 * extent (a single start bound or a BETWEEN … AND … pair), each bound, and the EXCLUDE option.
 * Every method opens its own cursor on the token fragment it receives and tries its alternatives
 * in written order. It returns a node from the first alternative that matches fully, either built
 * by a Create… factory or handed up from a nested rule, and returns null when none match. A nested
 * rule runs on a fragment created from the current cursor, bracketed by Save and then either
 * Rollback on failure or Sync and Commit on success, so tokens it consumed stay consumed by the
 * caller. WindowFrameExtent uses WindowFrameStart and WindowFrameBetween, WindowFrameBetween calls
 * WindowFrameBound twice, and WindowFrameBound reuses WindowFrameStart before trying the FOLLOWING
 * forms.
 */
#pragma warning disable
using System;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script;
using SnowFlake.Common.Script.Ast;
using Zenletia.Matchine.Runtime.Collections;
namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        #region Top-Down parsers

        /// <summary>
        /// Matches one of four fixed keyword sequences, EXCLUDE CURRENT ROW, EXCLUDE GROUP, EXCLUDE
        /// TIES or EXCLUDE NO OTHERS, and returns the node from the factory for that form, or null
        /// when none match. Every unit starts again from the root index and matches EXCLUDE again,
        /// because a failed unit resets the cursor. For example, EXCLUDE TIES fails unit 1 at TIES
        /// against CURRENT and unit 2 at TIES against GROUP, then succeeds in unit 3.
        /// </summary>
        protected virtual SqlWindowFrameExclusion WindowFrameExclusion(in Fragment<Token> s)
        {
            // The cursor starts as a default value and only becomes usable once MλAlloc has bound
            // it to the fragment. The same cursor is then reused across all units.
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            // Holds the cursor's root index at the start of each unit, so a failed unit can be
            // rewound with Reset before the next one is tried.
            Int32 output_1 = 0;
            Token output_2 = null;
            Token output_3 = null;
            Token output_4 = null;
            #region unit 1
            // A false result from MλAlloc skips this unit's matching, and control falls through to
            // the Reset below.
            if ((s.MλAlloc(ref cursor)))
            {
                output_1 = cursor.RootIndex;
                if (cursor.MoveNext())
                {
                    // A null token counts as a mismatch just like a token of another type, so a
                    // missing token cannot reach the factory.
                    if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._EXCLUDE, this, default(RObjectType)))
                    {
                        // A mismatch is reported with MλFailed and leaves the nested ifs without
                        // returning, which leads to the Reset that ends this unit.
                        this.MλFailed(cursor.Value);
                    }
                    else
                    {
                        // Each accepted token is reported with MλMatched before it is kept, so
                        // matches and failures are both reported for every token that is compared.
                        this.MλMatched(cursor.Value);
                        output_2 = cursor.Value;
                        if (cursor.MoveNext())
                        {
                            if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._CURRENT, this, default(RObjectType)))
                            {
                                this.MλFailed(cursor.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.Value);
                                output_3 = cursor.Value;
                                if (cursor.MoveNext())
                                {
                                    if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._ROW, this, default(RObjectType)))
                                    {
                                        this.MλFailed(cursor.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(cursor.Value);
                                        output_4 = cursor.Value;
                                        // SyncParent runs only on full success, just before the
                                        // node is built. Partial matches never reach it and are
                                        // undone by Reset instead.
                                        cursor.SyncParent();
                                        return CreateExcludeCurrentRow(output_2, output_3, output_4);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Rewinds to the index recorded at the start of the unit, so unit 2 reads EXCLUDE
            // again from the same token.
            cursor.Reset(output_1);
            #endregion unit 1
            #region unit 2
            // Unit 2 keeps its own token variables, so the tokens handed to CreateExcludeGroup
            // come only from this unit's match.
            Token output_5 = null;
            Token output_6 = null;
            if ((s.MλAlloc(ref cursor)))
            {
                output_1 = cursor.RootIndex;
                if (cursor.MoveNext())
                {
                    if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._EXCLUDE, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.Value);
                        output_5 = cursor.Value;
                        if (cursor.MoveNext())
                        {
                            if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._GROUP, this, default(RObjectType)))
                            {
                                this.MλFailed(cursor.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.Value);
                                output_6 = cursor.Value;
                                cursor.SyncParent();
                                return CreateExcludeGroup(output_5, output_6);
                            }
                        }
                    }
                }
            }
            cursor.Reset(output_1);
            #endregion unit 2
            #region unit 3
            Token output_7 = null;
            Token output_8 = null;
            // Unit 3 accepts exactly two tokens. After TIES it does not call MoveNext again, so
            // any following tokens are left for the caller.
            if ((s.MλAlloc(ref cursor)))
            {
                output_1 = cursor.RootIndex;
                if (cursor.MoveNext())
                {
                    if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._EXCLUDE, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.Value);
                        output_7 = cursor.Value;
                        if (cursor.MoveNext())
                        {
                            if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._TIES, this, default(RObjectType)))
                            {
                                this.MλFailed(cursor.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.Value);
                                output_8 = cursor.Value;
                                cursor.SyncParent();
                                return CreateExcludeTies(output_7, output_8);
                            }
                        }
                    }
                }
            }
            cursor.Reset(output_1);
            #endregion unit 3
            #region unit 4
            Token output_9 = null;
            Token output_10 = null;
            Token output_11 = null;
            // Unit 4 is the only three-token form besides unit 1, and needs NO and OTHERS in that
            // order after EXCLUDE.
            if ((s.MλAlloc(ref cursor)))
            {
                output_1 = cursor.RootIndex;
                if (cursor.MoveNext())
                {
                    if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._EXCLUDE, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.Value);
                        output_9 = cursor.Value;
                        if (cursor.MoveNext())
                        {
                            if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._NO, this, default(RObjectType)))
                            {
                                this.MλFailed(cursor.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.Value);
                                output_10 = cursor.Value;
                                if (cursor.MoveNext())
                                {
                                    if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._OTHERS, this, default(RObjectType)))
                                    {
                                        this.MλFailed(cursor.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(cursor.Value);
                                        output_11 = cursor.Value;
                                        cursor.SyncParent();
                                        return CreateExcludeNoOthers(output_9, output_10, output_11);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            cursor.Reset(output_1);
            #endregion unit 4
            // Reached only when all four units have failed and the cursor has been reset. Null is
            // the no-match result for this rule.
            return null;
        }
        /// <summary>
        /// Parses a frame extent as an optional start bound followed by an optional BETWEEN clause,
        /// and succeeds if at least one of them matched. For example, UNBOUNDED PRECEDING gives a
        /// start with no between. BETWEEN 1 PRECEDING AND CURRENT ROW gives only a between, because
        /// WindowFrameStart fails at BETWEEN and is rolled back first.
        /// </summary>
        protected virtual SqlWindowFrameExtent WindowFrameExtent(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            // Marks the index just past the root, taken after the start attempt, and used as the
            // starting point for CreateSlice.
            Int32 phaseMark_ = 0;
            // Assigned only inside the successful MλAlloc branch, and read only there, for the
            // final Reset.
            Int32 output_13;
            SqlWindowFrameStart output_14 = null;
            SqlWindowFrameStart output_wrap_1 = null;
            Slice<Token> output_16 = default(Slice<Token>);
            SqlWindowFrameBetween output_17 = null;
            SqlWindowFrameBetween output_wrap_2 = null;
            #region unit 1
            if ((s.MλAlloc(ref cursor)))
            {
                output_13 = cursor.RootIndex;
                // Two saves are pushed for this phase. The failure branch undoes them with
                // Rollback and Restore, and the success branch with Sync and Commit.
                cursor.Save();
                cursor.Save();
                output_14 = this.WindowFrameStart(cursor.CreateFragment());
                // A failed start bound is not an error here. The cursor is restored and
                // output_wrap_1 stays null, so the BETWEEN phase starts from the same position.
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(output_14))
                {
                    cursor.Rollback();
                    cursor.Restore();
                }
                else
                {
                    // On success the nested rule's consumed tokens are synced into this cursor, so
                    // the BETWEEN attempt begins after the start bound.
                    cursor.Sync();
                    cursor.Commit();
                    output_wrap_1 = output_14;
                }
                phaseMark_ = cursor.RootIndex + 1;
                cursor.Save();
                cursor.Save();
                // The BETWEEN phase always runs, whether or not a start bound matched, so both
                // pieces can be present.
                output_17 = this.WindowFrameBetween(cursor.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(output_17))
                {
                    cursor.Rollback();
                    cursor.Restore();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    output_wrap_2 = output_17;
                }
                cursor.CreateSlice(phaseMark_, ref output_16);
                // Success needs at least one non-null piece. Both may be non-null when a start
                // bound was directly followed by a BETWEEN clause.
                if ((output_wrap_1 != null) || (output_wrap_2 != null))
                {
                    cursor.SyncParent();
                    return CreateWindowFrameExtent(output_wrap_1, output_wrap_2);
                }
                // With neither phase matched, both pushed saves are rolled back and the cursor
                // returns to the root index before the null result.
                cursor.Rollback();
                cursor.Rollback();
                cursor.Reset(output_13);
            }
            #endregion unit 1
            return null;
        }
        /// <summary>
        /// Tries three forms in order: UNBOUNDED PRECEDING, then a literal followed by PRECEDING,
        /// then CURRENT ROW. The first two return the nested rule's node unchanged, and the third
        /// builds one from its two tokens. The order matters because the first success wins, so
        /// UNBOUNDED PRECEDING is taken before the literal form is attempted.
        /// </summary>
        protected virtual SqlWindowFrameStart WindowFrameStart(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            Int32 output_1 = 0;
            SqlUnboundedPreceding output_2 = null;
            SqlUnboundedPreceding output_wrap_1 = null;
            #region unit 1
            if ((s.MλAlloc(ref cursor)))
            {
                output_1 = cursor.RootIndex;
                // A single Save brackets the nested call. Failure pops it with Rollback, and
                // success with Sync and Commit.
                cursor.Save();
                output_wrap_1 = this.UnboundedPreceding(cursor.CreateFragment());
                // The nested rule returns null on no match, and MλIsFail is how that result is
                // tested before it is accepted.
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(output_wrap_1))
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    output_2 = output_wrap_1;
                    // SyncParent hands the consumed range to the caller's cursor before returning
                    // the node from the nested rule.
                    cursor.SyncParent();
                    return output_2;
                }
            }
            // Reached when unit 1 failed. Rewinding to the root lets the literal form read from
            // the first token again.
            cursor.Reset(output_1);
            #endregion unit 1
            #region unit 2
            SqlWindowFramePreceding output_3 = null;
            SqlWindowFramePreceding output_wrap_2 = null;
            if ((s.MλAlloc(ref cursor)))
            {
                output_1 = cursor.RootIndex;
                cursor.Save();
                // Delegates to WindowFramePreceding, which needs a literal and then PRECEDING.
                // Input such as 5 FOLLOWING gets past the literal but fails there and comes back
                // null.
                output_wrap_2 = this.WindowFramePreceding(cursor.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(output_wrap_2))
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    output_3 = output_wrap_2;
                    cursor.SyncParent();
                    return output_3;
                }
            }
            cursor.Reset(output_1);
            #endregion unit 2
            #region unit 3
            Token output_4 = null;
            Token output_5 = null;
            // Plain token matching for CURRENT ROW, the only form in this rule that does not use a
            // nested rule.
            if ((s.MλAlloc(ref cursor)))
            {
                output_1 = cursor.RootIndex;
                if (cursor.MoveNext())
                {
                    if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._CURRENT, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.Value);
                        output_4 = cursor.Value;
                        if (cursor.MoveNext())
                        {
                            if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._ROW, this, default(RObjectType)))
                            {
                                this.MλFailed(cursor.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.Value);
                                output_5 = cursor.Value;
                                cursor.SyncParent();
                                return CreateCurrentRow(output_4, output_5);
                            }
                        }
                    }
                }
            }
            // After all three forms fail the cursor is at the root again, so the caller's rollback
            // starts from an unchanged position.
            cursor.Reset(output_1);
            #endregion unit 3
            return null;
        }
        /// <summary>
        /// Matches a literal expression and then the PRECEDING keyword, and passes both to
        /// CreateWindowFramePreceding. For example, 3 PRECEDING yields the literal 3 and the
        /// PRECEDING token.
        /// </summary>
        protected virtual SqlWindowFramePreceding WindowFramePreceding(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            Int32 output_1 = 0;
            SqlExpr output_2 = null;
            SqlExpr output_wrap_1 = null;
            Token output_3 = null;
            #region unit 1
            if ((s.MλAlloc(ref cursor)))
            {
                output_1 = cursor.RootIndex;
                cursor.Save();
                // LiteralExpression runs on its own fragment. Only after Sync and Commit does this
                // cursor move past the literal, so the MoveNext below reads the token after it.
                output_wrap_1 = this.LiteralExpression(cursor.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(output_wrap_1))
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    output_2 = output_wrap_1;
                    if (cursor.MoveNext())
                    {
                        // If the literal matched but the next token is not PRECEDING, the method
                        // still fails. The Reset then discards the committed literal as well.
                        if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._PRECEDING, this, default(RObjectType)))
                        {
                            this.MλFailed(cursor.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.Value);
                            output_3 = cursor.Value;
                            cursor.SyncParent();
                            return CreateWindowFramePreceding(output_2, output_3);
                        }
                    }
                }
            }
            cursor.Reset(output_1);
            #endregion unit 1
            return null;
        }
        /// <summary>
        /// Matches exactly UNBOUNDED followed by PRECEDING, and returns null if either token is
        /// missing, null or of another type.
        /// </summary>
        protected virtual SqlUnboundedPreceding UnboundedPreceding(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            Int32 output_1 = 0;
            Token output_2 = null;
            Token output_3 = null;
            #region unit 1
            if ((s.MλAlloc(ref cursor)))
            {
                output_1 = cursor.RootIndex;
                if (cursor.MoveNext())
                {
                    if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._UNBOUNDED, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.Value);
                        // Keeps the UNBOUNDED token so that both source tokens reach
                        // CreateUnboundedPreceding.
                        output_2 = cursor.Value;
                        if (cursor.MoveNext())
                        {
                            if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._PRECEDING, this, default(RObjectType)))
                            {
                                this.MλFailed(cursor.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.Value);
                                output_3 = cursor.Value;
                                cursor.SyncParent();
                                return CreateUnboundedPreceding(output_2, output_3);
                            }
                        }
                    }
                }
            }
            // A failure after UNBOUNDED has matched, for example with UNBOUNDED FOLLOWING, rewinds
            // here, so WindowFrameBound can later try UnboundedFollowing from the same token.
            cursor.Reset(output_1);
            #endregion unit 1
            return null;
        }
        /// <summary>
        /// Matches a single unit keyword, ROWS, RANGE or GROUPS, and builds the corresponding unit
        /// node. Each alternative consumes exactly one token.
        /// </summary>
        protected virtual SqlWindowFrameUnits WindowFrameUnits(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            Int32 output_1 = 0;
            Token output_2 = null;
            Token output_3 = null;
            Token output_4 = null;
            #region unit 1
            if ((s.MλAlloc(ref cursor)))
            {
                output_1 = cursor.RootIndex;
                if (cursor.MoveNext())
                {
                    if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._ROWS, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.Value);
                        output_2 = cursor.Value;
                        cursor.SyncParent();
                        return CreateRowsUnit(output_2);
                    }
                }
            }
            cursor.Reset(output_1);
            #endregion unit 1
            #region unit 2
            // Allocation is repeated for each unit after the Reset, as in the other rules, so
            // every keyword test reads the first token of the fragment.
            if ((s.MλAlloc(ref cursor)))
            {
                output_1 = cursor.RootIndex;
                if (cursor.MoveNext())
                {
                    if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._RANGE, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.Value);
                        output_3 = cursor.Value;
                        cursor.SyncParent();
                        return CreateRangeUnit(output_3);
                    }
                }
            }
            cursor.Reset(output_1);
            #endregion unit 2
            #region unit 3
            // GROUPS is tried last. Since each unit compares against one distinct token type, the
            // order does not change which input succeeds.
            if ((s.MλAlloc(ref cursor)))
            {
                output_1 = cursor.RootIndex;
                if (cursor.MoveNext())
                {
                    if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._GROUPS, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.Value);
                        output_4 = cursor.Value;
                        cursor.SyncParent();
                        return CreateGroupsUnit(output_4);
                    }
                }
            }
            cursor.Reset(output_1);
            #endregion unit 3
            // Null signals that the first token is none of the three unit keywords.
            return null;
        }
        /// <summary>
        /// Parses BETWEEN bound AND bound and passes all four parts to CreateWindowFrameBetween.
        /// For example, BETWEEN UNBOUNDED PRECEDING AND CURRENT ROW gets its first bound from
        /// UnboundedPreceding and its second from the CURRENT ROW form, both through
        /// WindowFrameBound.
        /// </summary>
        protected virtual SqlWindowFrameBetween WindowFrameBetween(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            Int32 output_1 = 0;
            Token output_2 = null;
            SqlWindowFrameBound output_3 = null;
            SqlWindowFrameBound output_wrap_1 = null;
            Token output_4 = null;
            SqlWindowFrameBound output_5 = null;
            SqlWindowFrameBound output_wrap_2 = null;
            #region unit 1
            if ((s.MλAlloc(ref cursor)))
            {
                output_1 = cursor.RootIndex;
                if (cursor.MoveNext())
                {
                    if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._BETWEEN, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.Value);
                        output_2 = cursor.Value;
                        // The first bound is parsed by a nested rule after BETWEEN has been
                        // consumed. Its tokens are committed only on success, so AND is read right
                        // after them.
                        cursor.Save();
                        output_wrap_1 = this.WindowFrameBound(cursor.CreateFragment());
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(output_wrap_1))
                        {
                            cursor.Rollback();
                        }
                        else
                        {
                            cursor.Sync();
                            cursor.Commit();
                            output_3 = output_wrap_1;
                            if (cursor.MoveNext())
                            {
                                // A missing AND fails the whole rule even when the first bound
                                // matched. The Reset at the end rewinds past BETWEEN as well.
                                if (cursor.Value is null || !cursor.Value.MλMatch<RObjectType>(Tokens._AND, this, default(RObjectType)))
                                {
                                    this.MλFailed(cursor.Value);
                                }
                                else
                                {
                                    this.MλMatched(cursor.Value);
                                    output_4 = cursor.Value;
                                    cursor.Save();
                                    // The second bound uses the same rule as the first, so any
                                    // form that WindowFrameBound accepts is allowed on either side
                                    // of AND.
                                    output_wrap_2 = this.WindowFrameBound(cursor.CreateFragment());
                                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(output_wrap_2))
                                    {
                                        cursor.Rollback();
                                    }
                                    else
                                    {
                                        cursor.Sync();
                                        cursor.Commit();
                                        output_5 = output_wrap_2;
                                        cursor.SyncParent();
                                        return CreateWindowFrameBetween(output_2, output_3, output_4, output_5);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // One shared Reset covers every failure point in this rule, from a missing BETWEEN
            // through to a failed second bound.
            cursor.Reset(output_1);
            #endregion unit 1
            return null;
        }
        /// <summary>
        /// Accepts any WindowFrameStart form, then UNBOUNDED FOLLOWING, then a FOLLOWING form, and
        /// returns the first nested result that succeeds. For example, 5 FOLLOWING fails all three
        /// start forms (the literal form fails at FOLLOWING), fails UnboundedFollowing, and then
        /// matches in unit 3.
        /// </summary>
        protected virtual SqlWindowFrameBound WindowFrameBound(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            Int32 output_1 = 0;
            SqlWindowFrameStart output_2 = null;
            SqlWindowFrameStart output_wrap_1 = null;
            #region unit 1
            if ((s.MλAlloc(ref cursor)))
            {
                output_1 = cursor.RootIndex;
                cursor.Save();
                // Trying the start forms first means the PRECEDING and CURRENT ROW bounds are the
                // same nodes that a one-sided extent would produce.
                output_wrap_1 = this.WindowFrameStart(cursor.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(output_wrap_1))
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    output_2 = output_wrap_1;
                    cursor.SyncParent();
                    return output_2;
                }
            }
            cursor.Reset(output_1);
            #endregion unit 1
            #region unit 2
            SqlUnboundedFollowing output_3 = null;
            SqlUnboundedFollowing output_wrap_2 = null;
            if ((s.MλAlloc(ref cursor)))
            {
                output_1 = cursor.RootIndex;
                cursor.Save();
                // UnboundedFollowing is tried before the general FOLLOWING form, so the unbounded
                // case is taken first whenever it matches.
                output_wrap_2 = this.UnboundedFollowing(cursor.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(output_wrap_2))
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    output_3 = output_wrap_2;
                    cursor.SyncParent();
                    return output_3;
                }
            }
            cursor.Reset(output_1);
            #endregion unit 2
            #region unit 3
            SqlWindowFrameFollowing output_4 = null;
            SqlWindowFrameFollowing output_wrap_3 = null;
            if ((s.MλAlloc(ref cursor)))
            {
                output_1 = cursor.RootIndex;
                cursor.Save();
                // Last alternative, reached only after every earlier form has failed and the
                // cursor has been reset to the root.
                output_wrap_3 = this.WindowFrameFollowing(cursor.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(output_wrap_3))
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    output_4 = output_wrap_3;
                    cursor.SyncParent();
                    return output_4;
                }
            }
            cursor.Reset(output_1);
            #endregion unit 3
            // Null is returned after all three alternatives fail, which the MλIsFail checks in
            // WindowFrameBetween treat as a failed bound.
            return null;
        }
        #endregion
    }
}
