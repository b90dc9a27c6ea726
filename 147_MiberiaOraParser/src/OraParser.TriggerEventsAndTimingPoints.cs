/*
 * Recognises Oracle-specific trigger syntax for the SQL converter: ASSOCIATE/DISASSOCIATE
 * STATISTICS and SET CONTAINER events, EACH ROW and STATEMENT timing options, timing points,
 * timing-point sections and COMPOUND TRIGGER bodies. Each rule opens a cursor over its token
 * fragment with MλAlloc and reads tokens with MoveNext. It then either builds a node with a
 * Create... factory or resets the cursor and returns null. Sub-rules run on c.c.CreateFragment()
 * between Save and either Rollback or Sync plus Commit, so a failed sub-rule keeps no tokens.
 * Results nest upward: option, timing point, section, compound trigger.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using op = Zenletia.Matchine.Runtime.MatcherOps;
using fail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser
{
    using AnsiSql.AST;
    using Sql.Ast;

    /// <summary>
    /// This class operates as the Oracle Parser for the converter.
    /// 
    /// Oracle SQL - Documentation
    /// https://docs.oracle.com/en/database/oracle/oracle-database/12.2/lnpls/SQL-Statements.html
    /// </summary>
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Matches ASSOCIATE STATISTICS or DISASSOCIATE STATISTICS and passes the first keyword and
        /// the STATISTICS token to CreateAssociatesTriggerEvent. If neither pair is present it
        /// returns null. Both alternatives share the tail at λ2, so __tval1 holds whichever first
        /// keyword actually matched.
        /// </summary>
        protected virtual OraAssociatesStatisticsTriggerEvent AssociatesTriggerEvent(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            // Bit 0 records that the DISASSOCIATE alternative has already been tried, so the λ1
            // block runs at most once and the two alternatives cannot jump back and forth forever.
            uint __bloom__ = 0;
            var __branch__ = 0;
            Token __tval1 = null;
            Token __tval2 = null;
            if(s.MλAlloc(ref c))
            {
                // The root position is remembered so that the failure path's Reset(__branch__)
                // leaves the cursor where it started.
                __branch__ = c.c.RootIndex;
                if(c.c.MoveNext())
                {
                    c.c.Save();
                    // 4294967294 is ~1, so this clears bit 0 before either alternative is tried.
                    __bloom__ &= 4294967294;
                    // A null token counts as a match only if the expected keyword is also null.
                    // Otherwise it is a mismatch like any other. Example: for DISASSOCIATE
                    // STATISTICS this test fails and jumps to λ1 without moving the cursor, so the
                    // same token is then tested against DISASSOCIATE.
                    if(c.c.Value == null? Tokens._ASSOCIATE != null : !c.c.Value.MλMatch(Tokens._ASSOCIATE, this, default(RObjectType)))
                    {
                        MλFailed(c.c.Value);
                        goto λ1;
                    }
                    MλMatched(c.c.Value);
                    // Shared tail for both alternatives: it stores the keyword that matched and
                    // then requires STATISTICS.
                    λ2:
                    __tval1 = c.c.Value;
                    if(c.c.MoveNext())
                    {
                        if(c.c.Value == null? Tokens._STATISTICS != null : !c.c.Value.MλMatch(Tokens._STATISTICS, this, default(RObjectType)))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            __tval2 = c.c.Value;
                            goto λ0;
                        }
                    }
                    // STATISTICS was missing, so the cursor rewinds to the position saved before
                    // the first keyword and λ1 retests that token. Example: ASSOCIATE TABLE
                    // rewinds here, fails the DISASSOCIATE test, and ends in Rollback and Reset.
                    c.c.Restore();
                    λ1:
                    if((__bloom__ & 1) == 0)
                    {
                        // The bit is set before testing. If STATISTICS then fails after
                        // DISASSOCIATE, the second arrival at λ1 skips this block and falls
                        // through to Rollback.
                        __bloom__ |= 1;
                        if(c.c.Value == null? Tokens._DISASSOCIATE != null : !c.c.Value.MλMatch(Tokens._DISASSOCIATE, this, default(RObjectType)))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            goto λ2;
                        }
                    }
                    // Closes the save taken before the first keyword once both alternatives have
                    // failed.
                    c.c.Rollback();
                }
                c.c.Reset(__branch__);
            }
            goto going;
            λ0:;
            // Each success path calls SyncParent before building its node; failure paths skip it
            // and only Reset.
            c.c.SyncParent();
            return CreateAssociatesTriggerEvent(__tval1, __tval2);
            going:;
            return null;
        }
        /// <summary>
        /// Matches the fixed pair SET CONTAINER and hands both tokens to
        /// CreateSetContainerTriggerEvent. With no alternatives there is no save point, so a
        /// mismatch on either token falls straight to Reset and null. Example: SET ROLE matches
        /// SET, fails on ROLE, and returns null with the cursor back at its root.
        /// </summary>
        protected virtual OraSetContainerTriggerEvent SetContainerTriggerEvent(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var __branch__ = 0;
            Token __tval1 = null;
            Token __tval2 = null;
            if(s.MλAlloc(ref c))
            {
                __branch__ = c.c.RootIndex;
                if(c.c.MoveNext())
                {
                    if(c.c.Value == null? Tokens._SET != null : !c.c.Value.MλMatch(Tokens._SET, this, default(RObjectType)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        __tval1 = c.c.Value;
                        if(c.c.MoveNext())
                        {
                            if(c.c.Value == null? Tokens._CONTAINER != null : !c.c.Value.MλMatch(Tokens._CONTAINER, this, default(RObjectType)))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                __tval2 = c.c.Value;
                                goto λ0;
                            }
                        }
                    }
                }
                c.c.Reset(__branch__);
            }
            goto going;
            λ0:;
            c.c.SyncParent();
            return CreateSetContainerTriggerEvent(__tval1, __tval2);
            going:;
            return null;
        }
        /// <summary>
        /// Ordered choice over trigger events: DDL events, then database events,
        /// ASSOCIATE/DISASSOCIATE STATISTICS, SET CONTAINER, and finally the base SqlParser rule.
        /// Each attempt allocates a fresh cursor on s, so a failed alternative leaves nothing
        /// consumed. The first success is returned, so reordering these blocks can change which
        /// node is built for input that more than one rule accepts.
        /// </summary>
        protected override SqlTriggerEvent TriggerEvent(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var __branch__ = 0;
            OraDdlTriggerEvent __result__ = null;
            OraDdlTriggerEvent @ddlTriggerEvent;
            if(s.MλAlloc(ref c))
            {
                __branch__ = c.c.RootIndex;
                // The sub-rule reads its own fragment. Rollback undoes what it read on failure,
                // while Sync then Commit keep its consumed tokens on success.
                c.c.Save();
                @ddlTriggerEvent = DdlTriggerEvent(c.c.CreateFragment());
                if(fail.MλIsFail(@ddlTriggerEvent))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    __result__ = @ddlTriggerEvent;
                    goto λ0;
                }
                c.c.Reset(__branch__);
            }
            goto iend1;
            λ0:;
            c.c.SyncParent();
            return __result__;
            iend1:;
            // Reached only after the DDL alternative failed; the same cursor variable is
            // re-allocated from s.
            OraDatabaseTriggerEvent __result__2 = null;
            OraDatabaseTriggerEvent @databaseTriggerEvent;
            if(s.MλAlloc(ref c))
            {
                __branch__ = c.c.RootIndex;
                c.c.Save();
                @databaseTriggerEvent = DatabaseTriggerEvent(c.c.CreateFragment());
                if(fail.MλIsFail(@databaseTriggerEvent))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    __result__2 = @databaseTriggerEvent;
                    goto λ1;
                }
                c.c.Reset(__branch__);
            }
            goto iend2;
            λ1:;
            c.c.SyncParent();
            return __result__2;
            iend2:;
            OraAssociatesStatisticsTriggerEvent __result__3 = null;
            OraAssociatesStatisticsTriggerEvent @associatesTriggerEvent;
            if(s.MλAlloc(ref c))
            {
                __branch__ = c.c.RootIndex;
                c.c.Save();
                @associatesTriggerEvent = AssociatesTriggerEvent(c.c.CreateFragment());
                if(fail.MλIsFail(@associatesTriggerEvent))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    __result__3 = @associatesTriggerEvent;
                    goto λ2;
                }
                c.c.Reset(__branch__);
            }
            goto iend3;
            λ2:;
            c.c.SyncParent();
            return __result__3;
            iend3:;
            OraSetContainerTriggerEvent __result__4 = null;
            OraSetContainerTriggerEvent @setContainerTriggerEvent;
            if(s.MλAlloc(ref c))
            {
                __branch__ = c.c.RootIndex;
                c.c.Save();
                @setContainerTriggerEvent = SetContainerTriggerEvent(c.c.CreateFragment());
                if(fail.MλIsFail(@setContainerTriggerEvent))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    __result__4 = @setContainerTriggerEvent;
                    goto λ3;
                }
                c.c.Reset(__branch__);
            }
            goto iend4;
            λ3:;
            c.c.SyncParent();
            return __result__4;
            iend4:;
            // Fallback when no Oracle-specific event matched. Its result, including null, is
            // returned unchanged.
            return base.TriggerEvent(s);
        }
        /// <summary>
        /// Reads the granularity that follows an action time. EACH ROW yields
        /// CreateEachRowTimingOption with both tokens, and a lone STATEMENT yields
        /// CreateStatementTimingOption. Anything else returns null. The two alternatives start with
        /// different keywords, so trying EACH ROW first does not hide any STATEMENT input.
        /// </summary>
        protected virtual IOraTimingPointOption TimingPointOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var __branch__ = 0;
            Token __tval1 = null;
            Token __tval2 = null;
            if(s.MλAlloc(ref c))
            {
                __branch__ = c.c.RootIndex;
                if(c.c.MoveNext())
                {
                    if(c.c.Value == null? Tokens._EACH != null : !c.c.Value.MλMatch(Tokens._EACH, this, default(RObjectType)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        __tval1 = c.c.Value;
                        if(c.c.MoveNext())
                        {
                            if(c.c.Value == null? Tokens._ROW != null : !c.c.Value.MλMatch(Tokens._ROW, this, default(RObjectType)))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                __tval2 = c.c.Value;
                                goto λ0;
                            }
                        }
                    }
                }
                // EACH without ROW also ends here, so the STATEMENT attempt starts again from the
                // first token.
                c.c.Reset(__branch__);
            }
            goto iend1;
            λ0:;
            c.c.SyncParent();
            return CreateEachRowTimingOption(__tval1, __tval2);
            iend1:;
            Token __tval3 = null;
            // The second alternative gets a new cursor from s instead of continuing the failed
            // one.
            if(s.MλAlloc(ref c))
            {
                __branch__ = c.c.RootIndex;
                if(c.c.MoveNext())
                {
                    if(c.c.Value == null? Tokens._STATEMENT != null : !c.c.Value.MλMatch(Tokens._STATEMENT, this, default(RObjectType)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        __tval3 = c.c.Value;
                        goto λ1;
                    }
                }
                c.c.Reset(__branch__);
            }
            goto iend2;
            λ1:;
            c.c.SyncParent();
            return CreateStatementTimingOption(__tval3);
            iend2:;
            // Neither form matched; TimingPoint treats this null as failure of the whole timing
            // point.
            return null;
        }
        /// <summary>
        /// A timing point is an action time followed by a timing option, and both are required. For
        /// example, BEFORE EACH ROW gives CreateTimingPoint(actionTime, eachRowOption). If
        /// ActionTime succeeds but the option fails, control still reaches Reset(__branch__) and
        /// the rule returns null.
        /// </summary>
        protected virtual OraTimingPoint TimingPoint(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var __branch__ = 0;
            SqlActionTime __tval4 = null;
            SqlActionTime @actionTime;
            IOraTimingPointOption __tval5 = null;
            IOraTimingPointOption @oraTimingPointOption;
            if(s.MλAlloc(ref c))
            {
                __branch__ = c.c.RootIndex;
                c.c.Save();
                @actionTime = ActionTime(c.c.CreateFragment());
                if(fail.MλIsFail(@actionTime))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    __tval4 = @actionTime;
                    c.c.Save();
                    @oraTimingPointOption = TimingPointOption(c.c.CreateFragment());
                    if(fail.MλIsFail(@oraTimingPointOption))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        __tval5 = @oraTimingPointOption;
                        goto λ0;
                    }
                }
                c.c.Reset(__branch__);
            }
            goto going;
            λ0:;
            c.c.SyncParent();
            return CreateTimingPoint(__tval4, __tval5);
            going:;
            return null;
        }
        /// <summary>
        /// Parses one section of a compound trigger, for example BEFORE STATEMENT IS BEGIN ... END
        /// BEFORE STATEMENT;. The order is: timing point, IS, BEGIN, zero or more statements, an
        /// optional exception handler, END, a second timing point and a semicolon. The closing
        /// timing point is parsed on its own and passed separately to CreateTimingPointSection;
        /// nothing here compares it with the opening one.
        /// </summary>
        protected virtual OraTimingPointSection TimingPointSection(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var __branch__ = 0;
            // Bit 0 marks that the section has already been retried without an exception handler.
            uint __bloom__ = 0;
            OraTimingPoint __tval6 = null;
            Token __tval7 = null;
            OraTimingPoint @OraTimingPoint = null;
            ISqlStatement __tmp1 = null;
            // Assigned only through AddBinding, so it stays null when no statement is parsed and
            // CreateTimingPointSection then receives null.
            IList<ISqlStatement> @ISqlStatements = null;
            SqlExceptionHandlerSection __tval8 = null, @ExceptionHandlerSection = null, __tmp2 = null;
            Token __tval9 = null;
            Token __tval10 = null;
            OraTimingPoint @OraTimingPoint2 = null;
            OraTimingPoint __tval11 = null;
            Token __tval12 = null;
            if(s.MλAlloc(ref c))
            {
                __branch__ = c.c.RootIndex;
                c.c.Save();
                @OraTimingPoint = TimingPoint(c.c.CreateFragment());
                if(fail.MλIsFail(@OraTimingPoint))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    __tval6 = @OraTimingPoint;
                    if(c.c.MoveNext())
                    {
                        if(c.c.Value == null? Tokens._IS != null : !c.c.Value.MλMatch(Tokens._IS, this, default(RObjectType)))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            __tval7 = c.c.Value;
                            if(c.c.MoveNext())
                            {
                                if(c.c.Value == null? Tokens._BEGIN != null : !c.c.Value.MλMatch(Tokens._BEGIN, this, default(RObjectType)))
                                {
                                    MλFailed(c.c.Value);
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    __tval9 = c.c.Value;
                                    // Statements are taken greedily. Each LanguageStatement call
                                    // gets SemicolonFollow, and the loop stops at the first call
                                    // that fails, rolling back only that attempt.
                                    var __itr1 = (@ISqlStatements == null? 0 : @ISqlStatements.Count);
                                    while(true)
                                    {
                                        c.c.Save();
                                        __tmp1 = LanguageStatement(c.c.CreateFragment(), SemicolonFollow);
                                        if(fail.MλIsFail(__tmp1))
                                        {
                                            c.c.Rollback();
                                            break;
                                        }
                                        c.c.Sync();
                                        c.c.Commit();
                                        op.AddBinding(ref @ISqlStatements, __tmp1);
                                        // __itr1 follows the list length after each accepted
                                        // statement, and SetLength below is given that final
                                        // count.
                                        __itr1 = (@ISqlStatements == null? 0 : @ISqlStatements.Count);
                                    }
                                    op.SetLength(@ISqlStatements, __itr1);
                                    // Outer save point for the optional handler. Restore at λ1
                                    // returns here to retry without it, and Rollback closes it
                                    // after the second failure.
                                    c.c.Save();
                                    __bloom__ &= 4294967294;
                                    // Keeps the handler value from before this attempt (null on
                                    // entry) so the retry can put it back.
                                    __tmp2 = @ExceptionHandlerSection;
                                    c.c.Save();
                                    __tval8 = this.ExceptionHandlerSection(c.c.CreateFragment());
                                    if(fail.MλIsFail(__tval8))
                                    {
                                        c.c.Rollback();
                                        // No handler here, so control jumps to the retry path,
                                        // which rewinds and tries END without one.
                                        goto λ1;
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        @ExceptionHandlerSection = __tval8;
                                    }
                                    // Entry point for both passes: either after a parsed handler,
                                    // or after the retry has put the handler back to its earlier
                                    // value.
                                    λ16:
                                    if(c.c.MoveNext())
                                    {
                                        if(c.c.Value == null? Tokens._END_ != null : !c.c.Value.MλMatch(Tokens._END_, this, default(RObjectType)))
                                        {
                                            MλFailed(c.c.Value);
                                        }
                                        else
                                        {
                                            MλMatched(c.c.Value);
                                            __tval10 = c.c.Value;
                                            c.c.Save();
                                            // END must be followed by another timing point and
                                            // then a semicolon before the section is accepted.
                                            @OraTimingPoint2 = TimingPoint(c.c.CreateFragment());
                                            if(fail.MλIsFail(@OraTimingPoint2))
                                            {
                                                c.c.Rollback();
                                            }
                                            else
                                            {
                                                c.c.Sync();
                                                c.c.Commit();
                                                __tval11 = @OraTimingPoint2;
                                                if(c.c.MoveNext())
                                                {
                                                    if(c.c.Value == null? Tokens._SCOLON != null : !c.c.Value.MλMatch(Tokens._SCOLON, this, default(RObjectType)))
                                                    {
                                                        MλFailed(c.c.Value);
                                                    }
                                                    else
                                                    {
                                                        MλMatched(c.c.Value);
                                                        __tval12 = c.c.Value;
                                                        goto λ0;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Reached when the handler, END, the closing timing point or
                                    // the semicolon fails. The first time, it rewinds past any
                                    // parsed handler and retries from λ16 without it, so the token
                                    // at the handler's position must then be END. On a second
                                    // failure bit 0 is already set, so the save is rolled back and
                                    // null is returned.
                                    λ1:
                                    if((__bloom__ & 1) == 0)
                                    {
                                        __bloom__ |= 1;
                                        c.c.Restore();
                                        @ExceptionHandlerSection = __tmp2;
                                        goto λ16;
                                    }
                                    c.c.Rollback();
                                }
                            }
                        }
                    }
                }
                c.c.Reset(__branch__);
            }
            goto going;
            λ0:;
            c.c.SyncParent();
            // The handler is either the one parsed on the first pass or, after a retry, the value
            // held before the attempt.
            return CreateTimingPointSection(__tval6, __tval7, __tval9, @ISqlStatements, @ExceptionHandlerSection, __tval10, __tval11, __tval12);
            going:;
            return null;
        }
        /// <summary>
        /// Parses COMPOUND TRIGGER, an optional declaration section, one or more timing-point
        /// sections, END and an optional name, then builds the node with CreateCompoundTrigger. If
        /// declarations were parsed but no valid sections or END follow, the whole body is retried
        /// once without declarations.
        /// </summary>
        protected virtual OraCompoundTrigger CompoundTrigger(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            // Bit 4 marks the retry without declarations. Bit 2 records that the current pass
            // parsed at least one section. Bit 1 marks that the optional name has been given up.
            uint __bloom__ = 0;
            var __branch__ = 0;
            Token __tval12 = null;
            Token __tval13 = null;
            SqlDeclareStatement __tmp3 = null, @SqlDeclareStatement = null, __tmp4 = null;
            OraTimingPointSection __tmp5 = null;
            IList<OraTimingPointSection> @OraTimingPointSections = null;
            Token __tval14 = null;
            SqlName __tmp6 = null;
            SqlName @Name = null, __tmp8 = null;
            if(s.MλAlloc(ref c))
            {
                __branch__ = c.c.RootIndex;
                if(c.c.MoveNext())
                {
                    if(c.c.Value == null? Tokens._COMPOUND != null : !c.c.Value.MλMatch(Tokens._COMPOUND, this, default(RObjectType)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        __tval12 = c.c.Value;
                        if(c.c.MoveNext())
                        {
                            if(c.c.Value == null? Tokens._TRIGGER != null : !c.c.Value.MλMatch(Tokens._TRIGGER, this, default(RObjectType)))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                __tval13 = c.c.Value;
                                c.c.Save();
                                // 4294967291 is ~4, so this clears the no-declaration retry flag
                                // before the first attempt.
                                __bloom__ &= 4294967291;
                                // Holds the declaration value before this attempt so λ2 can
                                // restore it for the retry.
                                __tmp4 = @SqlDeclareStatement;
                                c.c.Save();
                                __tmp3 = DeclareStatementWithOutKeyword(c.c.CreateFragment());
                                if(fail.MλIsFail(__tmp3))
                                {
                                    c.c.Rollback();
                                    // No declaration section, so control goes straight to the
                                    // retry, which parses sections without one.
                                    goto λ2;
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    @SqlDeclareStatement = __tmp3;
                                }
                                // Common continuation for both passes. 4294967293 is ~2, so
                                // clearing bit 2 means each pass must parse its own section.
                                λ24:
                                __bloom__ &= 4294967293;
                                var __itr2 = (@OraTimingPointSections == null? 0 : @OraTimingPointSections.Count);
                                // Sections are read greedily until TimingPointSection fails, and
                                // each success sets bit 2.
                                while(true)
                                {
                                    c.c.Save();
                                    __tmp5 = TimingPointSection(c.c.CreateFragment());
                                    if(fail.MλIsFail(__tmp5))
                                    {
                                        c.c.Rollback();
                                        break;
                                    }
                                    c.c.Sync();
                                    c.c.Commit();
                                    op.AddBinding(ref @OraTimingPointSections, __tmp5);
                                    __bloom__ |= 2;
                                    __itr2 = (@OraTimingPointSections == null? 0 : @OraTimingPointSections.Count);
                                }
                                // No section was parsed in this pass, so it fails like a missing
                                // END. Example: COMPOUND TRIGGER END fails here, fails again after
                                // the retry without declarations, and returns null.
                                if((__bloom__ & 2) == 0)
                                {
                                    goto λ2;
                                }
                                op.SetLength(@OraTimingPointSections, __itr2);
                                if(c.c.MoveNext())
                                {
                                    if(c.c.Value == null? Tokens._END_ != null : !c.c.Value.MλMatch(Tokens._END_, this, default(RObjectType)))
                                    {
                                        MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(c.c.Value);
                                        __tval14 = c.c.Value;
                                        c.c.Save();
                                        // 4294967294 is ~1; bit 1 guards the single fallback of
                                        // leaving the name out.
                                        __bloom__ &= 4294967294;
                                        __tmp8 = @Name;
                                        c.c.Save();
                                        // Optional trailing name after END; if it parses, control
                                        // goes straight to building the node.
                                        __tmp6 = this.Name(c.c.CreateFragment());
                                        if(fail.MλIsFail(__tmp6))
                                        {
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            @Name = __tmp6;
                                            goto λ0;
                                        }
                                        // The name failed, so the cursor rewinds to before it and
                                        // the earlier name value (null on entry) is restored. Bit
                                        // 1 was cleared just above, so this branch runs whenever
                                        // the name fails, and a trigger that has matched END
                                        // always succeeds.
                                        if((__bloom__ & 1) == 0)
                                        {
                                            __bloom__ |= 1;
                                            c.c.Restore();
                                            @Name = __tmp8;
                                            goto λ0;
                                        }
                                        c.c.Rollback();
                                    }
                                }
                                // Failure point for a missing declaration, no sections, or a
                                // missing END. The first time, it rewinds to just after TRIGGER
                                // and retries from λ24 without declarations, so tokens the
                                // declaration took can be read as sections instead. A second
                                // failure rolls back and returns null.
                                λ2:
                                if((__bloom__ & 4) == 0)
                                {
                                    __bloom__ |= 4;
                                    c.c.Restore();
                                    @SqlDeclareStatement = __tmp4;
                                    goto λ24;
                                }
                                c.c.Rollback();
                            }
                        }
                    }
                }
                // Every failure ends here, putting the cursor back at the root index recorded on
                // entry.
                c.c.Reset(__branch__);
            }
            goto going;
            λ0:;
            // @Name is null here when the optional name was absent, and @SqlDeclareStatement is
            // null when the no-declaration pass succeeded.
            c.c.SyncParent();
            return CreateCompoundTrigger(__tval12, __tval13, @SqlDeclareStatement, @OraTimingPointSections, __tval14, @Name);
            going:;
            return null;
        }
    }
}
