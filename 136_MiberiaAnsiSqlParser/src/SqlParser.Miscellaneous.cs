/*
 * Parses SQL type fragments (date/time types, time-zone clauses, interval types, table types) and
 * AS aliases as backtracking rules over a token fragment. Each rule gets its own cursor from the
 * incoming fragment with MλAlloc and matches keyword tokens with MλMatch. It passes the rest of
 * the input to sub-rules through fragments made from that cursor and checks their results with
 * MλIsFail. On success it calls Sync and Commit; on failure it calls Rollback, and a rule that
 * cannot finish resets to its root index and returns null. Each optional element has a bit in a
 * local flags word that records whether its skip branch was already taken, so that branch runs at
 * most once. DateTime calls WithWithoutTimeZone, which calls TimeZoneOption, which calls TimeZone.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser
    {
    /// <summary>
    /// Tries the date/time forms in a fixed order and returns the first that matches: DATETIME and
    /// DATE as lone keywords; TIME and TIMESTAMP with an optional size and an optional zone clause;
    /// then TIMESTAMPTZ, TIMETZ, TIMESTAMP_LTZ and TIMESTAMP_NTZ with an optional size only. Each
    /// alternative allocates the cursor from s again, so every attempt starts from the same first
    /// token. A null result means no form matched.
    /// </summary>
    protected virtual SqlDateTime DateTime(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
    {
        var cur = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);

        // One bit per optional element: 1 and 2 for the TIME zone and size, 4 and 8 for the
        // TIMESTAMP zone and size, and 16, 32, 64 and 128 for the sizes after TIMESTAMPTZ, TIMETZ,
        // TIMESTAMP_LTZ and TIMESTAMP_NTZ. A set bit means that element's skip branch has already
        // been used.
        uint flags = 0;
        var root = 0;
        Token datetimeToken = null;
        // First alternative, a lone DATETIME token. MoveNext must succeed before the token is
        // tested; a null token or any other kind is reported to MλFailed and falls through to the
        // reset.
        if (s.MλAlloc(ref cur)) {
            root = cur.c.RootIndex;
            if (cur.c.MoveNext()) {
                if (!(cur.c.Value != (null) && cur.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DATETIME,this))) {
                    this.MλFailed(cur.c.Value);
                }
                else {
                    this.MλMatched(cur.c.Value);
                    datetimeToken = cur.c.Value;
                    goto IL_EndTest_0;
                }
            }
        }
        // Undoes whatever this alternative consumed before DATE is tried.
        cur.c.Reset(root);

        goto IL_FailTest_0;
        IL_EndTest_0:
        cur.c.SyncParent();
        // A DATETIME node carries only its keyword token; no size or zone is parsed for it.
        return CreateDatetime(datetimeToken);
        IL_FailTest_0:;
        Token dateToken = null;
        // Second alternative, a lone DATE token, with the same shape as DATETIME.
        if (s.MλAlloc(ref cur)) {
            root = cur.c.RootIndex;
            if (cur.c.MoveNext()) {
                if (!(cur.c.Value != (null) && cur.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DATE,this))) {
                    this.MλFailed(cur.c.Value);
                }
                else {
                    this.MλMatched(cur.c.Value);
                    dateToken = cur.c.Value;
                    goto IL_EndTest_1;
                }
            }
        }
        cur.c.Reset(root);

        goto IL_FailTest_1;
        IL_EndTest_1:
        cur.c.SyncParent();
        return CreateDate(dateToken);
        IL_FailTest_1:;
        // Third alternative: TIME, then an optional DataTypeSize, then an optional
        // WithWithoutTimeZone. The saved copies hold each optional value as it was before its
        // attempt, so a skip can put it back.
        Token timeToken = null;
        SqlDataTypeSize timeSizeResult = null;
        SqlDataTypeSize timeSize = null;
        SqlWithWithoutTimeZone timeZoneResult = null;
        SqlWithWithoutTimeZone timeZone = null;
        SqlWithWithoutTimeZone savedTimeZone = timeZone;
        SqlDataTypeSize savedTimeSize = timeSize;
        if (!s.MλAlloc(ref cur)) {
            goto IL_or_next_0;
        }
        root = cur.c.RootIndex;
        if (!cur.c.MoveNext()) {
            goto IL_end_or_0;
        }
        if (!(cur.c.Value != (null) && cur.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._TIME,this))) {
            this.MλFailed(cur.c.Value);
            goto IL_end_or_0;
        }
        this.MλMatched(cur.c.Value);
        timeToken = cur.c.Value;
        // The first Save marks where Restore returns if the size is skipped. The second Save just
        // below is the checkpoint that Rollback undoes when DataTypeSize fails.
        cur.c.Save();
        // Clears bit 2 (mask 0xFFFFFFFD) so the size's skip branch is still open.
        flags &= 4294967293u;
        savedTimeSize = timeSize;
        cur.c.Save();
        Zenletia.Matchine.Runtime.Collections.Fragment<Token> timeSizeFragment = cur.c.CreateFragment();
        // DataTypeSize parses a fragment that starts at the token after TIME. Its own grammar
        // decides what counts as a size.
        timeSizeResult = this.DataTypeSize(timeSizeFragment);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlDataTypeSize>(timeSizeResult)) {
            // A missing size is not an error here. The jump goes to the size's skip branch, which
            // continues to the zone clause with timeSize null.
            cur.c.Rollback();
            goto IL_or_next_1;
        }
        // Sync and Commit keep the tokens the size consumed, so the zone attempt starts after
        // them.
        cur.c.Sync();
        cur.c.Commit();
        timeSize = timeSizeResult;
        IL_or_end_1:;
        cur.c.Save();
        // Clears bit 1 (mask 0xFFFFFFFE), the skip marker for the zone clause.
        flags &= 4294967294u;
        savedTimeZone = timeZone;
        cur.c.Save();
        Zenletia.Matchine.Runtime.Collections.Fragment<Token> timeZoneFragment = cur.c.CreateFragment();
        // If DataTypeSize failed on the token after TIME and was skipped, this call starts on that
        // same token.
        timeZoneResult = this.WithWithoutTimeZone(timeZoneFragment);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlWithWithoutTimeZone>(timeZoneResult)) {
            // Falls through to the zone's skip branch. Bit 1 is still clear there, so TIME
            // succeeds with timeZone null.
            cur.c.Rollback();
        }
        else {
            cur.c.Sync();
            cur.c.Commit();
            timeZone = timeZoneResult;
            goto IL_EndTest_2;
        }
        IL_or_next_0:
        if ((flags & 1) == 0) {
            flags |= 1u;
            cur.c.Restore();
            timeZone = savedTimeZone;
            goto IL_EndTest_2;
        }
        // Reached only when bit 1 was already set; control then passes into the size's skip
        // branch.
        cur.c.Rollback();
        IL_or_next_1:
        if ((flags & 2) == 0) {
            flags |= 2u;
            cur.c.Restore();
            timeSize = savedTimeSize;
            goto IL_or_end_1;
        }
        // Both skip branches were used, so the alternative fails and the cursor goes back to its
        // root.
        cur.c.Rollback();
        IL_end_or_0:
        cur.c.Reset(root);

        goto IL_FailTest_2;
        IL_EndTest_2:
        cur.c.SyncParent();
        // timeSize and timeZone stay null for any part that was skipped.
        return CreateTime(timeToken,timeSize,timeZone);
        IL_FailTest_2:;
        // Fourth alternative, TIMESTAMP, built the same way as TIME, with bit 8 for the size and
        // bit 4 for the zone in place of 2 and 1.
        Token timestampToken = null;
        SqlDataTypeSize timestampSizeResult = null;
        SqlDataTypeSize timestampSize = null;
        SqlWithWithoutTimeZone timestampZoneResult = null;
        SqlWithWithoutTimeZone timestampZone = null;
        SqlWithWithoutTimeZone savedTimestampZone = timestampZone;
        SqlDataTypeSize savedTimestampSize = timestampSize;
        if (!s.MλAlloc(ref cur)) {
            goto IL_or_next_3;
        }
        root = cur.c.RootIndex;
        if (!cur.c.MoveNext()) {
            goto IL_end_or_1;
        }
        if (!(cur.c.Value != (null) && cur.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._TIMESTAMP,this))) {
            this.MλFailed(cur.c.Value);
            goto IL_end_or_1;
        }
        this.MλMatched(cur.c.Value);
        timestampToken = cur.c.Value;
        cur.c.Save();
        // Clears bit 8 (mask 0xFFFFFFF7), the size skip marker for TIMESTAMP.
        flags &= 4294967287u;
        savedTimestampSize = timestampSize;
        cur.c.Save();
        Zenletia.Matchine.Runtime.Collections.Fragment<Token> timestampSizeFragment = cur.c.CreateFragment();
        timestampSizeResult = this.DataTypeSize(timestampSizeFragment);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlDataTypeSize>(timestampSizeResult)) {
            cur.c.Rollback();
            goto IL_or_next_4;
        }
        cur.c.Sync();
        cur.c.Commit();
        timestampSize = timestampSizeResult;
        IL_or_end_4:;
        cur.c.Save();
        // Clears bit 4 (mask 0xFFFFFFFB), the zone skip marker for TIMESTAMP.
        flags &= 4294967291u;
        savedTimestampZone = timestampZone;
        cur.c.Save();
        Zenletia.Matchine.Runtime.Collections.Fragment<Token> timestampZoneFragment = cur.c.CreateFragment();
        timestampZoneResult = this.WithWithoutTimeZone(timestampZoneFragment);
        // A failed zone clause falls into the skip branch below and does not fail TIMESTAMP.
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlWithWithoutTimeZone>(timestampZoneResult)) {
            cur.c.Rollback();
        }
        else {
            cur.c.Sync();
            cur.c.Commit();
            timestampZone = timestampZoneResult;
            goto IL_EndTest_5;
        }
        IL_or_next_3:
        if ((flags & 4) == 0) {
            flags |= 4u;
            cur.c.Restore();
            timestampZone = savedTimestampZone;
            goto IL_EndTest_5;
        }
        cur.c.Rollback();
        IL_or_next_4:
        if ((flags & 8) == 0) {
            flags |= 8u;
            cur.c.Restore();
            timestampSize = savedTimestampSize;
            goto IL_or_end_4;
        }
        cur.c.Rollback();
        IL_end_or_1:
        cur.c.Reset(root);

        goto IL_FailTest_5;
        IL_EndTest_5:
        cur.c.SyncParent();
        return CreateTimestamp(timestampToken,timestampSize,timestampZone);
        IL_FailTest_5:;
        // Fifth alternative: TIMESTAMPTZ with an optional size and no zone clause. Bit 16 (cleared
        // by mask 0xFFFFFFEF) guards its skip branch.
        Token timestamptzToken = null;
        SqlDataTypeSize timestamptzSizeResult = null;
        SqlDataTypeSize timestamptzSize = null;
        SqlDataTypeSize savedTimestamptzSize = timestamptzSize;
        if (s.MλAlloc(ref cur)) {
            root = cur.c.RootIndex;
            if (!cur.c.MoveNext()) {
                goto IL_end_or_2;
            }
            if (!(cur.c.Value != (null) && cur.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._TIMESTAMPTZ,this))) {
                this.MλFailed(cur.c.Value);
                goto IL_end_or_2;
            }
            this.MλMatched(cur.c.Value);
            timestamptzToken = cur.c.Value;
            cur.c.Save();
            flags &= 4294967279u;
            savedTimestamptzSize = timestamptzSize;
            cur.c.Save();
            Zenletia.Matchine.Runtime.Collections.Fragment<Token> timestamptzSizeFragment = cur.c.CreateFragment();
            timestamptzSizeResult = this.DataTypeSize(timestamptzSizeFragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlDataTypeSize>(timestamptzSizeResult)) {
                cur.c.Rollback();
            }
            else {
                cur.c.Sync();
                cur.c.Commit();
                timestamptzSize = timestamptzSizeResult;
                goto IL_EndTest_6;
            }
        }
        // Reached when DataTypeSize fails. The first time, the position is restored and the node
        // is built with a null size, so a bare TIMESTAMPTZ succeeds.
        if ((flags & 16) == 0) {
            flags |= 16u;
            cur.c.Restore();
            timestamptzSize = savedTimestamptzSize;
            goto IL_EndTest_6;
        }
        cur.c.Rollback();
        IL_end_or_2:
        cur.c.Reset(root);

        goto IL_FailTest_6;
        IL_EndTest_6:
        cur.c.SyncParent();
        return CreateTimestamptzType(timestamptzToken,timestamptzSize);
        IL_FailTest_6:;
        // Sixth alternative: TIMETZ with an optional size, guarded by bit 32 (mask 0xFFFFFFDF).
        Token timetzToken = null;
        SqlDataTypeSize timetzSizeResult = null;
        SqlDataTypeSize timetzSize = null;
        SqlDataTypeSize savedTimetzSize = timetzSize;
        if (s.MλAlloc(ref cur)) {
            root = cur.c.RootIndex;
            if (!cur.c.MoveNext()) {
                goto IL_end_or_3;
            }
            if (!(cur.c.Value != (null) && cur.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._TIMETZ,this))) {
                this.MλFailed(cur.c.Value);
                goto IL_end_or_3;
            }
            this.MλMatched(cur.c.Value);
            timetzToken = cur.c.Value;
            cur.c.Save();
            flags &= 4294967263u;
            savedTimetzSize = timetzSize;
            cur.c.Save();
            Zenletia.Matchine.Runtime.Collections.Fragment<Token> timetzSizeFragment = cur.c.CreateFragment();
            timetzSizeResult = this.DataTypeSize(timetzSizeFragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlDataTypeSize>(timetzSizeResult)) {
                cur.c.Rollback();
            }
            else {
                cur.c.Sync();
                cur.c.Commit();
                timetzSize = timetzSizeResult;
                goto IL_EndTest_7;
            }
        }
        // Skip branch for the TIMETZ size: it restores and succeeds with timetzSize null.
        if ((flags & 32) == 0) {
            flags |= 32u;
            cur.c.Restore();
            timetzSize = savedTimetzSize;
            goto IL_EndTest_7;
        }
        cur.c.Rollback();
        IL_end_or_3:
        cur.c.Reset(root);

        goto IL_FailTest_7;
        IL_EndTest_7:
        cur.c.SyncParent();
        return CreateTimetzType(timetzToken,timetzSize);
        IL_FailTest_7:;
        // Seventh alternative: TIMESTAMP_LTZ with an optional size, guarded by bit 64 (mask
        // 0xFFFFFFBF).
        Token timestampLtzToken = null;
        SqlDataTypeSize timestampLtzSizeResult = null;
        SqlDataTypeSize timestampLtzSize = null;
        SqlDataTypeSize savedTimestampLtzSize = timestampLtzSize;
        if (s.MλAlloc(ref cur)) {
            root = cur.c.RootIndex;
            if (!cur.c.MoveNext()) {
                goto IL_end_or_4;
            }
            if (!(cur.c.Value != (null) && cur.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._TIMESTAMP_LTZ,this))) {
                this.MλFailed(cur.c.Value);
                goto IL_end_or_4;
            }
            this.MλMatched(cur.c.Value);
            timestampLtzToken = cur.c.Value;
            cur.c.Save();
            flags &= 4294967231u;
            savedTimestampLtzSize = timestampLtzSize;
            cur.c.Save();
            Zenletia.Matchine.Runtime.Collections.Fragment<Token> timestampLtzSizeFragment = cur.c.CreateFragment();
            timestampLtzSizeResult = this.DataTypeSize(timestampLtzSizeFragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlDataTypeSize>(timestampLtzSizeResult)) {
                cur.c.Rollback();
            }
            else {
                cur.c.Sync();
                cur.c.Commit();
                timestampLtzSize = timestampLtzSizeResult;
                goto IL_EndTest_8;
            }
        }
        // Skip branch for the TIMESTAMP_LTZ size: it restores and succeeds with a null size.
        if ((flags & 64) == 0) {
            flags |= 64u;
            cur.c.Restore();
            timestampLtzSize = savedTimestampLtzSize;
            goto IL_EndTest_8;
        }
        cur.c.Rollback();
        IL_end_or_4:
        cur.c.Reset(root);

        goto IL_FailTest_8;
        IL_EndTest_8:
        cur.c.SyncParent();
        return CreateTimestampLtz(timestampLtzToken,timestampLtzSize);
        IL_FailTest_8:;
        // Last alternative: TIMESTAMP_NTZ with an optional size, guarded by bit 128 (mask
        // 0xFFFFFF7F).
        Token timestampNtzToken = null;
        SqlDataTypeSize timestampNtzSizeResult = null;
        SqlDataTypeSize timestampNtzSize = null;
        SqlDataTypeSize savedTimestampNtzSize = timestampNtzSize;
        if (s.MλAlloc(ref cur)) {
            root = cur.c.RootIndex;
            if (!cur.c.MoveNext()) {
                goto IL_end_or_5;
            }
            if (!(cur.c.Value != (null) && cur.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._TIMESTAMP_NTZ,this))) {
                this.MλFailed(cur.c.Value);
                goto IL_end_or_5;
            }
            this.MλMatched(cur.c.Value);
            timestampNtzToken = cur.c.Value;
            cur.c.Save();
            flags &= 4294967167u;
            savedTimestampNtzSize = timestampNtzSize;
            cur.c.Save();
            Zenletia.Matchine.Runtime.Collections.Fragment<Token> timestampNtzSizeFragment = cur.c.CreateFragment();
            timestampNtzSizeResult = this.DataTypeSize(timestampNtzSizeFragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlDataTypeSize>(timestampNtzSizeResult)) {
                cur.c.Rollback();
            }
            else {
                cur.c.Sync();
                cur.c.Commit();
                timestampNtzSize = timestampNtzSizeResult;
                goto IL_EndTest_9;
            }
        }
        // Skip branch for the TIMESTAMP_NTZ size: it restores and succeeds with a null size.
        if ((flags & 128) == 0) {
            flags |= 128u;
            cur.c.Restore();
            timestampNtzSize = savedTimestampNtzSize;
            goto IL_EndTest_9;
        }
        cur.c.Rollback();
        IL_end_or_5:
        cur.c.Reset(root);

        goto IL_FailTest_9;
        IL_EndTest_9:
        cur.c.SyncParent();
        return CreateTimestampNtz(timestampNtzToken,timestampNtzSize);
        IL_FailTest_9:;
        // Null signals that no date/time form matched at the start of s.
        return null;
    }

    /// <summary>
    /// Parses WITH or WITHOUT followed by a required TimeZoneOption, and builds a node from the
    /// matched keyword and the option. Both keywords are tested against the same token: WITH first,
    /// then WITHOUT once through bit 1. keywordToken is the only record of which keyword was seen.
    /// </summary>
    protected virtual SqlWithWithoutTimeZone WithWithoutTimeZone(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
    {
        var cur = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);

        uint flags = 0;
        var root = 0;
        Token keywordToken = null;
        SqlTimeZoneOption timeZoneOptionResult = null;
        SqlTimeZoneOption timeZoneOption = null;
        if (!s.MλAlloc(ref cur)) {
            goto IL_or_next_10;
        }
        root = cur.c.RootIndex;
        if (!cur.c.MoveNext()) {
            goto IL_end_or_6;
        }
        // This Save marks the position that Restore returns to before WITHOUT is tried after a
        // failed WITH branch.
        cur.c.Save();
        flags &= 4294967294u;
        Zenletia.Matchine.Runtime.Collections.Fragment<Token> timeZoneOptionFragment;
        if (!(cur.c.Value != (null) && cur.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._WITH,this))) {
            this.MλFailed(cur.c.Value);
            // Not WITH, so the jump tries WITHOUT on this same token; no MoveNext happens between
            // the two tests.
            goto IL_fail_10;
        }
        this.MλMatched(cur.c.Value);
        // Both keyword branches join here with the cursor on the matched keyword, which becomes
        // keywordToken.
        IL_fail_11:;
        keywordToken = cur.c.Value;
        cur.c.Save();
        timeZoneOptionFragment = cur.c.CreateFragment();
        // The option is required. If TimeZoneOption fails after either keyword, the whole clause
        // fails.
        timeZoneOptionResult = this.TimeZoneOption(timeZoneOptionFragment);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlTimeZoneOption>(timeZoneOptionResult)) {
            cur.c.Rollback();
        }
        else {
            cur.c.Sync();
            cur.c.Commit();
            timeZoneOption = timeZoneOptionResult;
            goto IL_EndTest_10;
        }
        // After a failed option, Restore goes back to the keyword position. If WITH had matched,
        // WITHOUT is then tested on that WITH token, fails, and the clause returns null.
        IL_or_next_10:
        cur.c.Restore();

        goto IL_fail_10;
        IL_fail_10:;
        // Bit 1 lets WITHOUT be tried only once, so a failed option after WITHOUT ends in failure
        // and does not loop.
        if ((flags & 1) == 0) {
            flags |= 1u;
            if (cur.c.Value != (null) && cur.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._WITHOUT,this)) {
                this.MλMatched(cur.c.Value);
                goto IL_fail_11;
            } else {
                this.MλFailed(cur.c.Value);
            }
        }
        // Neither keyword led to a full clause, so the cursor is rolled back and reset to the
        // root.
        cur.c.Rollback();
        IL_end_or_6:
        cur.c.Reset(root);

        goto IL_FailTest_10;
        IL_EndTest_10:
        cur.c.SyncParent();
        return CreateWithWithoutTimeZone(keywordToken,timeZoneOption);
        IL_FailTest_10:;
        return null;
    }

    /// <summary>
    /// Delegates to TimeZone from the current position without consuming a token first. The
    /// SqlTimeZone result is returned as the SqlTimeZoneOption, which compiles only because
    /// SqlTimeZone converts to that type.
    /// </summary>
    protected virtual SqlTimeZoneOption TimeZoneOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
    {
        var cur = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);

        var root = 0;
        SqlTimeZone timeZoneResult = null;
        SqlTimeZone timeZone = null;
        if (s.MλAlloc(ref cur)) {
            root = cur.c.RootIndex;
            cur.c.Save();
            Zenletia.Matchine.Runtime.Collections.Fragment<Token> timeZoneFragment;
            timeZoneFragment = cur.c.CreateFragment();
            timeZoneResult = this.TimeZone(timeZoneFragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlTimeZone>(timeZoneResult)) {
                cur.c.Rollback();
            }
            else {
                cur.c.Sync();
                cur.c.Commit();
                timeZone = timeZoneResult;
                goto IL_EndTest_11;
            }
        }
        cur.c.Reset(root);

        goto IL_FailTest_11;
        IL_EndTest_11:
        cur.c.SyncParent();
        return timeZone;
        IL_FailTest_11:;
        return null;
    }

    /// <summary>
    /// Requires TIME directly followed by ZONE and passes both tokens to CreateTimeZone. If either
    /// token is missing or of another kind, the cursor resets to its root and null is returned.
    /// </summary>
    protected virtual SqlTimeZone TimeZone(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
    {
        var cur = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);

        var root = 0;
        Token timeToken = null;
        Token zoneToken = null;
        if (s.MλAlloc(ref cur)) {
            root = cur.c.RootIndex;
            if (cur.c.MoveNext()) {
                if (!(cur.c.Value != (null) && cur.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._TIME,this))) {
                    this.MλFailed(cur.c.Value);
                }
                else {
                    this.MλMatched(cur.c.Value);
                    timeToken = cur.c.Value;
                    // ZONE is read with a second MoveNext, so it must be the very next token after
                    // TIME.
                    if (cur.c.MoveNext()) {
                        if (!(cur.c.Value != (null) && cur.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ZONE,this))) {
                            this.MλFailed(cur.c.Value);
                        }
                        else {
                            this.MλMatched(cur.c.Value);
                            zoneToken = cur.c.Value;
                            goto IL_EndTest_12;
                        }
                    }
                }
            }
        }
        cur.c.Reset(root);

        goto IL_FailTest_12;
        IL_EndTest_12:
        cur.c.SyncParent();
        return CreateTimeZone(timeToken,zoneToken);
        IL_FailTest_12:;
        return null;
    }

    /// <summary>
    /// Parses INTERVAL followed by an optional IntervalQualifier. A failed qualifier is skipped
    /// once through bit 1, so INTERVAL alone yields a node with a null qualifier.
    /// </summary>
    protected virtual SqlIntervalType IntervalType(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
    {
        var cur = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);

        uint flags = 0;
        var root = 0;
        Token intervalToken = null;
        SqlIntervalQualifier qualifierResult = null;
        SqlIntervalQualifier qualifier = null;
        SqlIntervalQualifier savedQualifier = qualifier;
        if (!s.MλAlloc(ref cur)) {
            goto IL_or_next_12;
        }
        root = cur.c.RootIndex;
        if (!cur.c.MoveNext()) {
            goto IL_end_or_7;
        }
        if (!(cur.c.Value != (null) && cur.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._INTERVAL,this))) {
            this.MλFailed(cur.c.Value);
            goto IL_end_or_7;
        }
        this.MλMatched(cur.c.Value);
        intervalToken = cur.c.Value;
        // The outer Save marks the skip position. The inner Save below is the checkpoint that
        // Rollback undoes after a failed qualifier.
        cur.c.Save();
        flags &= 4294967294u;
        savedQualifier = qualifier;
        Zenletia.Matchine.Runtime.Collections.Fragment<Token> qualifierFragment;
        cur.c.Save();
        qualifierFragment = cur.c.CreateFragment();
        qualifierResult = this.IntervalQualifier(qualifierFragment);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlIntervalQualifier>(qualifierResult)) {
            cur.c.Rollback();
        }
        else {
            cur.c.Sync();
            cur.c.Commit();
            qualifier = qualifierResult;
            goto IL_EndTest_13;
        }
        // Skip branch: bit 1 makes it run once. It restores the position just after INTERVAL and
        // succeeds with qualifier null.
        IL_or_next_12:
        if ((flags & 1) == 0) {
            flags |= 1u;
            cur.c.Restore();
            qualifier = savedQualifier;
            goto IL_EndTest_13;
        }
        cur.c.Rollback();
        IL_end_or_7:
        cur.c.Reset(root);

        goto IL_FailTest_13;
        IL_EndTest_13:
        cur.c.SyncParent();
        return CreateIntervalType(intervalToken,qualifier);
        IL_FailTest_13:;
        return null;
    }

    /// <summary>
    /// Parses TABLE followed by a required TableTypeOptions. Nothing here is optional, so no flags
    /// are kept; a failure of either part resets the cursor and returns null.
    /// </summary>
    protected virtual SqlTableType TableType(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
    {
        var cur = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);

        var root = 0;
        Token tableToken = null;
        SqlTableTypeOptions optionsResult = null;
        SqlTableTypeOptions options = null;
        if (s.MλAlloc(ref cur)) {
            root = cur.c.RootIndex;
            if (cur.c.MoveNext()) {
                if (!(cur.c.Value != (null) && cur.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._TABLE,this))) {
                    this.MλFailed(cur.c.Value);
                }
                else {
                    this.MλMatched(cur.c.Value);
                    tableToken = cur.c.Value;
                    cur.c.Save();
                    Zenletia.Matchine.Runtime.Collections.Fragment<Token> optionsFragment;
                    optionsFragment = cur.c.CreateFragment();
                    // The options fragment begins at the token after TABLE.
                    optionsResult = this.TableTypeOptions(optionsFragment);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlTableTypeOptions>(optionsResult)) {
                        cur.c.Rollback();
                    }
                    else {
                        cur.c.Sync();
                        cur.c.Commit();
                        options = optionsResult;
                        goto IL_EndTest_14;
                    }
                }
            }
        }
        cur.c.Reset(root);

        goto IL_FailTest_14;
        IL_EndTest_14:
        cur.c.SyncParent();
        return CreateTableType(tableToken,options);
        IL_FailTest_14:;
        return null;
    }

    /// <summary>
    /// Parses a table element list from the current position, with no leading keyword, and wraps it
    /// with CreateTableTypeColumnDefintion. A failed list yields null.
    /// </summary>
    protected virtual SqlTableTypeOptions TableTypeOptions(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
    {
        var cur = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);

        var root = 0;
        SqlTableElementList elementListResult = null;
        SqlTableElementList elementList = null;
        if (s.MλAlloc(ref cur)) {
            root = cur.c.RootIndex;
            cur.c.Save();
            Zenletia.Matchine.Runtime.Collections.Fragment<Token> elementListFragment;
            elementListFragment = cur.c.CreateFragment();
            elementListResult = this.TableElementList(elementListFragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlTableElementList>(elementListResult)) {
                cur.c.Rollback();
            }
            else {
                cur.c.Sync();
                cur.c.Commit();
                elementList = elementListResult;
                goto IL_EndTest_15;
            }
        }
        cur.c.Reset(root);

        goto IL_FailTest_15;
        IL_EndTest_15:
        cur.c.SyncParent();
        return CreateTableTypeColumnDefintion(elementList);
        IL_FailTest_15:;
        return null;
    }


    /// <summary>
    /// Parses an optional AS followed by a required Name, so both "AS alias" and a bare alias are
    /// accepted. asToken is null when AS is absent. Bit 1 records that the branch without AS has
    /// been used.
    /// </summary>
    protected virtual SqlAsClause AsClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
    {
        var cur = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);

        uint flags = 0;
        var root = 0;
        Token asToken = null;
        SqlName nameResult = null;
        SqlName name = null;
        Token savedAsToken = asToken;
        if (!s.MλAlloc(ref cur)) {
            goto IL_or_next_13;
        }
        root = cur.c.RootIndex;
        // Marks the position before the candidate AS token so that Restore can retry Name from
        // that same token.
        cur.c.Save();
        if (!cur.c.MoveNext()) {
            // No token is available, so bit 1 is set to block the retry branch, and Name is still
            // attempted.
            flags |= 1u;
        }
        else {
            flags &= 4294967294u;
            savedAsToken = asToken;
            if (!(cur.c.Value != (null) && cur.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._AS,this))) {
                this.MλFailed(cur.c.Value);
                // Not AS, but the token may be the alias itself. For a bare x, x fails the AS
                // test, the cursor returns to before x, and Name parses x.
                goto IL_or_next_13;
            }
            this.MλMatched(cur.c.Value);
            asToken = cur.c.Value;
        }
        IL_fail_14:;
        cur.c.Save();
        Zenletia.Matchine.Runtime.Collections.Fragment<Token> nameFragment;
        nameFragment = cur.c.CreateFragment();
        // Name starts after AS when AS matched, or at the restored position when AS was skipped.
        nameResult = this.Name(nameFragment);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(nameResult)) {
            cur.c.Rollback();
        }
        else {
            cur.c.Sync();
            cur.c.Commit();
            name = nameResult;
            goto IL_EndTest_16;
        }
        IL_or_next_13:
        if ((flags & 1) == 0) {
            cur.c.Restore();
            flags |= 1u;
            asToken = savedAsToken;

            goto IL_fail_14;
        }
        // Both branches failed, so the cursor is rolled back, reset to the root, and null is
        // returned.
        cur.c.Rollback();
        cur.c.Reset(root);

        goto IL_FailTest_16;
        IL_EndTest_16:
        cur.c.SyncParent();
        return CreateAsClause(asToken,name);
        IL_FailTest_16:;
        return null;
    }
    }
}
