/*
 * Hand-written recursive-descent rules for the range clauses (BETWEEN lists of start/EACH items,
 * NO RANGE wrappers) and several ALTER TABLE options (FROM TIME ZONE, SET/RESET DOWN, RELEASE
 * ROWS). Every rule allocates a cursor from its input fragment, remembers the root index and tests
 * tokens with MλMatch, reporting each outcome through MλMatched or MλFailed. Sub-rules receive a
 * child fragment made after Save; their success is kept with Sync and Commit, their failure is
 * undone with Rollback and Restore or Reset. A successful rule calls SyncParent and then its
 * Create factory. RangeExpressionBetween reaches RangeExpressionStartEach through Seq, and
 * AlterTableFromTimeZone calls TimeDateWZControl for its optional middle part.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using AnyTypeOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using static Miberia.AnsiSql.Parser.Tokens;

#nullable enable
namespace Miberia.T12Data.Sql.Parser;
public partial class TdParser: SqlParser
{
    /// <summary>
    /// Wraps a NoRange node without adding tokens. When NoRange fails, the saved point is rolled
    /// back and the cursor is reset to the root index, so the caller sees no consumed input and
    /// gets null.
    /// </summary>
    protected virtual TdRangeExpressionNoRange? RangeExpressionNoRange(in Fragment<Token> s) {
        CursorForFragment<Token> cursor = default;
        var rootIndex = 0;
        if (s.MλAlloc(ref cursor)) {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            var noRange = this.NoRange(in fragment);
            if (!AnyTypeOps.MλIsFail<TdNoRange>(noRange)) {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return this.CreateRangeExpressionNoRange(noRange);
            }
            cursor.c.Rollback();
        }
        cursor.c.Reset(rootIndex);
        return null;
    }
    /// <summary>
    /// Parses BETWEEN followed by one or more start/EACH items separated by commas, then an
    /// optional NoRangeUnknown tail. The item nodes and the separator tokens are collected into two
    /// separate lists.
    /// </summary>
    protected virtual TdRangeExpressionBetween? RangeExpressionBetween(in Fragment<Token> s) {
        CursorForFragment<Token> cursor = default;
        var rootIndex = 0;
        Token? betweenKeyword = null;
        IList<TdRangeExpressionStartEach>? ranges = null;
        IList<Token>? commas = null;
        TdNoRangeUnknown? noRangeUnknown = null;
        if (s.MλAlloc(ref cursor)) {
            rootIndex = cursor.c.RootIndex;
            // An empty fragment fails before any keyword test, leaving the cursor at its root.
            if (!cursor.c.MoveNext()) {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(_BETWEEN, this, default(RObjectType))) {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            betweenKeyword = cursor.c.Value;
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            // Seq gets a minimum of 1 and a maximum of int.MaxValue, so BETWEEN must be followed
            // by at least one item. The lambda passes the child fragment to
            // RangeExpressionStartEach, and ranges and commas are filled through their refs.
            var sequence = base.Seq<TdRangeExpressionStartEach, TdParser>(this, ref fragment,
                new BaseParser.SequenceElementParser<TdRangeExpressionStartEach, TdParser>((p, s2) => p.RangeExpressionStartEach(in s2)),
                _COMMA, ref ranges, ref commas, false, 1, int.MaxValue);
            // If no item parses, the whole rule fails and the BETWEEN keyword is given back by
            // resetting to the root.
            if (NullableOps.MλIsFail<bool>(sequence)) {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.Save();
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            // The tail is optional. On failure, Rollback and Restore return the cursor to just
            // after the item list, and noRangeUnknown stays null.
            var parsedUnknown = this.NoRangeUnknown(in fragment);
            if (AnyTypeOps.MλIsFail<TdNoRangeUnknown>(parsedUnknown)) {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                noRangeUnknown = parsedUnknown;
            }
        }
        else {
            cursor.c.Restore();
        }
        cursor.c.SyncParent();
        return this.CreateRangeExpressionBetween(betweenKeyword, ranges, commas, noRangeUnknown);
    }
    /// <summary>
    /// Parses a required RangeNExpression followed by an optional EachRangeSize. Only a missing
    /// RangeNExpression makes the rule return null.
    /// </summary>
    protected virtual TdRangeExpressionStartEach? RangeExpressionStartEach(in Fragment<Token> s) {
        CursorForFragment<Token> cursor = default;
        var rootIndex = 0;
        TdRangeNExpression? rangeN = null;
        TdEachRangeSize? eachRangeSize = null;
        if (s.MλAlloc(ref cursor)) {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            var parsedRange = this.RangeNExpression(in fragment);
            if (AnyTypeOps.MλIsFail<TdRangeNExpression>(parsedRange)) {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            rangeN = parsedRange;
            cursor.c.Save();
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            // A failed EachRangeSize is undone by Rollback and Restore, so the cursor stays right
            // after the range expression and eachRangeSize remains null.
            var parsedEach = this.EachRangeSize(in fragment);
            if (AnyTypeOps.MλIsFail<TdEachRangeSize>(parsedEach)) {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                eachRangeSize = parsedEach;
            }
        }
        else {
            cursor.c.Restore();
        }
        cursor.c.SyncParent();
        return this.CreateRangeExpressionStartEach(rangeN, eachRangeSize);
    }
    /// <summary>
    /// Parses FROM TIME ZONE = followed by an optionally signed literal, then up to two optional
    /// parts, each introduced by a comma: a time/date control and a with/without time zone clause.
    /// The four leading tokens are required in order, and any mismatch among them resets to the
    /// root and returns null.
    /// </summary>
    protected virtual TdAlterTableFromTimeZone? AlterTableFromTimeZone(in Fragment<Token> s) {
        CursorForFragment<Token> cursor = default;
        var rootIndex = 0;
        Token? fromKeyword = null;
        Token? timeKeyword = null;
        Token? zoneKeyword = null;
        Token? equalsSign = null;
        SqlSign? sign = null;
        SqlLiteralExpr? literal = null;
        Token? firstComma = null;
        TdTimeDateWZControl? control = null;
        Token? secondComma = null;
        SqlWithWithoutTimeZone? withTimeZone = null;
        if (s.MλAlloc(ref cursor)) {
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext()) {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(_FROM_, this, default(RObjectType))) {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            fromKeyword = cursor.c.Value;
            if (!cursor.c.MoveNext()) {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(_TIME, this, default(RObjectType))) {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            timeKeyword = cursor.c.Value;
            if (!cursor.c.MoveNext()) {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(_ZONE, this, default(RObjectType))) {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            zoneKeyword = cursor.c.Value;
            if (!cursor.c.MoveNext()) {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(_EQ, this, default(RObjectType))) {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            equalsSign = cursor.c.Value;

            // The position before the optional sign is saved so that the loop below can step back
            // over the sign and reread the input without it.
            cursor.c.Save();
            var withoutSign = false;
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            // When no sign parses, withoutSign is set at once, so the loop makes only one attempt
            // at the literal.
            var parsedSign = this.Sign(ref fragment);
            if (AnyTypeOps.MλIsFail<SqlSign>(parsedSign)) {
                cursor.c.Rollback();
                withoutSign = true;
                cursor.c.Restore();
            }
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                sign = parsedSign;
            }
            // Tries the literal after the sign. A result that parses but is not a SqlLiteralExpr
            // counts as a failure, because the as-cast yields null and the break is skipped. On
            // the first failure with a sign present, the cursor is restored to before the sign,
            // sign is cleared and the literal is tried again. A second failure rolls back and
            // returns null. Example: for "- x" with x not a literal, the sign is consumed, the
            // literal fails, the cursor goes back to "-", and the literal is tried there; if that
            // also fails, the rule returns null.
            while (true) {
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var parsedLiteral = this.LiteralExpression(ref fragment);
                if (AnyTypeOps.MλIsFail<SqlExpr>(parsedLiteral)) {
                    cursor.c.Rollback();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    literal = parsedLiteral as SqlLiteralExpr;
                    if (literal is not null) break;
                }
                if (withoutSign) {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                withoutSign = true;
                cursor.c.Restore();
                sign = null;
            }

            // Optional ", control" part. The comma is kept only if the control after it also
            // parses. Otherwise Restore rewinds to before the comma and both fields are cleared,
            // so a lone comma stays for the next optional part.
            cursor.c.Save();
            if (cursor.c.MoveNext()) {
                var controlMatched = false;
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(_COMMA, this, default(RObjectType))) {
                    this.MλFailed(cursor.c.Value);
                }
                else {
                    this.MλMatched(cursor.c.Value);
                    firstComma = cursor.c.Value;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // Only this call's result sets controlMatched; a missing comma or a failed
                    // control leaves it false, and the clean-up below runs.
                    var parsedControl = this.TimeDateWZControl(in fragment);
                    if (AnyTypeOps.MλIsFail<TdTimeDateWZControl>(parsedControl)) {
                        cursor.c.Rollback();
                    }
                    else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        control = parsedControl;
                        controlMatched = true;
                    }
                }
                if (!controlMatched) {
                    cursor.c.Restore();
                    control = null;
                    firstComma = null;
                }
            }

            // Optional ", with/without time zone" part, handled like the control part. It is tried
            // whether or not the control part matched, so a comma rejected above can open this
            // clause instead.
            cursor.c.Save();
            if (cursor.c.MoveNext()) {
                var timeZoneMatched = false;
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(_COMMA, this, default(RObjectType))) {
                    this.MλFailed(cursor.c.Value);
                }
                else {
                    this.MλMatched(cursor.c.Value);
                    secondComma = cursor.c.Value;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var parsedTimeZone = this.WithWithoutTimeZone(ref fragment);
                    if (AnyTypeOps.MλIsFail<SqlWithWithoutTimeZone>(parsedTimeZone)) {
                        cursor.c.Rollback();
                    }
                    else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        withTimeZone = parsedTimeZone;
                        timeZoneMatched = true;
                    }
                }
                if (!timeZoneMatched) {
                    cursor.c.Restore();
                    withTimeZone = null;
                    secondComma = null;
                }
            }
        }
        else {
            cursor.c.Restore();
        }
        cursor.c.SyncParent();
        return this.CreateAlterTableFromTimeZone(fromKeyword, timeKeyword, zoneKeyword, equalsSign, sign, literal, firstComma, control, secondComma, withTimeZone);
    }
    /// <summary>
    /// Matches exactly three tokens in order: the _TIMEDATEWZCONTROL keyword, "=", and an integer
    /// constant. Any missing or mismatched token resets to the root and returns null. Nothing else
    /// is consumed.
    /// </summary>
    protected virtual TdTimeDateWZControl? TimeDateWZControl(in Fragment<Token> s) {
        CursorForFragment<Token> cursor = default;
        var rootIndex = 0;
        if (s.MλAlloc(ref cursor)) {
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext()) {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._TIMEDATEWZCONTROL, this, default(RObjectType))) {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            var controlKeyword = cursor.c.Value;
            if (!cursor.c.MoveNext()) {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(_EQ, this, default(RObjectType))) {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            var equalsSign = cursor.c.Value;
            if (!cursor.c.MoveNext()) {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(_INTCON, this, default(RObjectType))) {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            var value = cursor.c.Value;
            cursor.c.SyncParent();
            return this.CreateTimeDateWZControl(controlKeyword, equalsSign, value);
        }
        cursor.c.Reset(rootIndex);
        return null;
    }
    /// <summary>
    /// Parses SET DOWN or RESET DOWN. The keyword token is stored in setOrReset, so the node does
    /// not record which of the two matched apart from the token itself.
    /// </summary>
    protected virtual TdAlterTableSetResetDown? AlterTableSetResetDown(in Fragment<Token> s) {
        CursorForFragment<Token> cursor = default;
        var rootIndex = 0;
        Token? setOrReset = null;
        Token? downKeyword = null;
        var keywordMatched = false;
        var resetTried = false;
        if (s.MλAlloc(ref cursor)) {
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext()) {
                cursor.c.Reset(rootIndex);
                return null;
            }
            cursor.c.Save();
            // The first token is tested for SET. If it is not SET, no cursor move happens, and the
            // same token is tested for RESET inside the loop.
            keywordMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(_SET, this, default(RObjectType));
            if (keywordMatched) {
                this.MλMatched(cursor.c.Value);
            }
            else {
                this.MλFailed(cursor.c.Value);
            }
        }
        else {
            cursor.c.Restore();
        }
        // SET is tried on the first pass and RESET on the second. resetTried limits the loop to
        // those two passes. After a keyword matches, the next token must be DOWN for the rule to
        // succeed. Otherwise Restore rewinds and the loop moves on to RESET or stops.
        while (true) {
            if (keywordMatched) {
                setOrReset = cursor.c.Value;
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._DOWN, this, default(RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        downKeyword = cursor.c.Value;
                        cursor.c.SyncParent();
                        return this.CreateAlterTableSetResetDown(setOrReset, downKeyword);
                    }
                    this.MλFailed(cursor.c.Value);
                }
                cursor.c.Restore();
            }
            if (resetTried) break;
            resetTried = true;
            keywordMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._RESET, this, default(RObjectType));
            if (!keywordMatched) {
                this.MλFailed(cursor.c.Value);
                break;
            }
            this.MλMatched(cursor.c.Value);
        }
        // Reached only when neither SET DOWN nor RESET DOWN matched; the rule consumes nothing and
        // returns null.
        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
    }
    /// <summary>
    /// Parses RELEASE, an optional DELETED, then a required ROWS, and an optional tail "AND RESET
    /// LOAD IDENTITY" that is accepted only as a whole.
    /// </summary>
    protected virtual TdAlterTableReleaseRows? AlterTableReleaseRows(in Fragment<Token> s) {
        CursorForFragment<Token> cursor = default;
        var rootIndex = 0;
        Token? releaseKeyword = null;
        Token? deletedKeyword = null;
        Token? rowsKeyword = null;
        Token? andKeyword = null;
        Token? resetKeyword = null;
        Token? loadKeyword = null;
        Token? identityKeyword = null;
        if (s.MλAlloc(ref cursor)) {
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext()) {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._RELEASE, this, default(RObjectType))) {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            releaseKeyword = cursor.c.Value;

            // The position right after RELEASE is saved, so the ROWS test can be repeated there
            // when DELETED is absent or is not followed by ROWS.
            cursor.c.Save();
            var withoutDeleted = false;
            var tryRows = true;
            // Three cases: no token after RELEASE sets withoutDeleted so that the loop fails on
            // its first pass; a token other than DELETED sets tryRows to false so that the loop
            // rewinds before testing ROWS; a DELETED match leaves both flags ready to test the
            // next token as ROWS.
            if (!cursor.c.MoveNext()) {
                withoutDeleted = true;
            }
            else if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._DELETED, this, default(RObjectType))) {
                this.MλFailed(cursor.c.Value);
                tryRows = false;
            }
            else {
                this.MλMatched(cursor.c.Value);
                deletedKeyword = cursor.c.Value;
            }
            // At most two passes. Example "RELEASE ROWS": ROWS is not DELETED, so tryRows is
            // false; the first pass restores to after RELEASE, and the second pass reads ROWS and
            // breaks. Example "RELEASE DELETED X": DELETED matches but X is not ROWS, so the loop
            // restores, clears deletedKeyword and tests DELETED itself as ROWS, which fails and
            // returns null.
            while (true) {
                if (tryRows && cursor.c.MoveNext()) {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(_ROWS, this, default(RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        rowsKeyword = cursor.c.Value;
                        break;
                    }
                    this.MλFailed(cursor.c.Value);
                }
                if (withoutDeleted) {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                withoutDeleted = true;
                cursor.c.Restore();
                deletedKeyword = null;
                tryRows = true;
            }

            // Optional tail. Each keyword is tested only after the previous one matched, and
            // identityMatched is set only by IDENTITY. Any partial match such as "AND RESET" is
            // rewound and all four tail tokens are cleared, so the node never holds part of the
            // tail.
            cursor.c.Save();
            if (cursor.c.MoveNext()) {
                var identityMatched = false;
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(_AND, this, default(RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    andKeyword = cursor.c.Value;
                    if (cursor.c.MoveNext()) {
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._RESET, this, default(RObjectType))) {
                            this.MλMatched(cursor.c.Value);
                            resetKeyword = cursor.c.Value;
                            if (cursor.c.MoveNext()) {
                                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._LOAD, this, default(RObjectType))) {
                                    this.MλMatched(cursor.c.Value);
                                    loadKeyword = cursor.c.Value;
                                    if (cursor.c.MoveNext()) {
                                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch(_IDENTITY, this, default(RObjectType))) {
                                            this.MλMatched(cursor.c.Value);
                                            identityKeyword = cursor.c.Value;
                                            identityMatched = true;
                                        }
                                        else {
                                            this.MλFailed(cursor.c.Value);
                                        }
                                    }
                                }
                                else {
                                    this.MλFailed(cursor.c.Value);
                                }
                            }
                        }
                        else {
                            this.MλFailed(cursor.c.Value);
                        }
                    }
                }
                else {
                    this.MλFailed(cursor.c.Value);
                }
                if (!identityMatched) {
                    cursor.c.Restore();
                    identityKeyword = null;
                    loadKeyword = null;
                    resetKeyword = null;
                    andKeyword = null;
                }
            }
        }
        else {
            cursor.c.Restore();
        }
        cursor.c.SyncParent();
        return this.CreateAlterTableReleaseRows(releaseKeyword, deletedKeyword, rowsKeyword, andKeyword, resetKeyword, loadKeyword, identityKeyword);
    }
}
