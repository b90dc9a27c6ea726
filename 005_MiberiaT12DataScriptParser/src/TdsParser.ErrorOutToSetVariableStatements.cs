/*
 * Recognizes keyword-led setting statements (error output, maximum errors, page length, defaults,
 * null text, heading, titles, record length, and assignment of a value to a named variable) from a
 * token fragment, and turns each match into an AST node through the matching Create* factory. Each
 * recognizer allocates a cursor over the fragment, records the root index in alt, and compares
 * tokens in sequence. Bits in the local bits word mark which fallback alternatives have already
 * run, so each fallback is tried once. On success the cursor is synced to its parent before the
 * node is built. On failure the cursor is reset to alt and default is returned, so the caller can
 * try another statement form from the same place.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;

using static Zenletia.Common.Tools.Parser.BaseParser;

namespace Miberia.T12Data.Script.Parser;


public partial class TdsParser : BaseParser<TdsSource>, SnowFlake.Common.Script.Ast.IScriptParser
{
    /// <summary>
    /// Requires ERROROUT followed by either STDOUT or STDERR; both tokens are mandatory, and point
    /// and set are only forwarded to CreateErrorOut with the keyword (l3) and the chosen stream
    /// (rE).
    /// </summary>
    TdsErrorOut ErrorOutStatement(in Fragment<Token> s, Token point, Token set)
    {
        CursorForFragment<Token> cursor = default;
        uint bits = 0;
        int alt = 0;
        Token l3 = null;
        Token rE = null;

        if (!s.MλAlloc(ref cursor)) {
            goto λ3;
        }
        // alt is the position every failure path passes to Reset, so a rejected statement consumes
        // no tokens.
        alt = cursor.c.RootIndex;

        if (!cursor.c.MoveNext()) { goto λ0; }
        if (!(cursor.c.Value is not null
            && cursor.c.Value.MλMatch<RObjectType>(Tokens._ERROROUT, this, default(RObjectType))
        )) {
            this.MλFailed(cursor.c.Value);
            goto λ0;
        }
        this.MλMatched(cursor.c.Value);
        l3 = cursor.c.Value;

        if (!cursor.c.MoveNext()) { goto λ0; }
        cursor.c.Save();
        // 4294967294u is ~1u and clears bit 0, which marks the STDERR alternative as not yet tried
        // for this token.
        bits &= 4294967294u;
        if (!(cursor.c.Value is not null
            && cursor.c.Value.MλMatch<RObjectType>(Tokens._STDOUT, this, default(RObjectType))
        )) {
            this.MλFailed(cursor.c.Value);
            goto λ2;
        }
        this.MλMatched(cursor.c.Value);
        λ1:;
        rE = cursor.c.Value;
        goto λ4;

        λ2:;
        // The STDERR test runs only while bit 0 is clear, so it happens at most once; if it also
        // fails, the cursor is rolled back and reset and the method returns default.
        if (0 == (bits & (1))) {bits |= 1;
            if (cursor.c.Value is not null
                && cursor.c.Value.MλMatch<RObjectType>(Tokens._STDERR, this, default(RObjectType))) {
                this.MλMatched(cursor.c.Value);
                goto λ1;
            }
            this.MλFailed(cursor.c.Value);
        }
        cursor.c.Rollback();

        λ0:;
        cursor.c.Reset(alt);
        goto λ5;

        λ3:;
        cursor.c.Restore();
        goto λ2;

        λ4:;
        // SyncParent is called before building the node on every success path in this type, after
        // the last token is captured.
        cursor.c.SyncParent();
        return CreateErrorOut(point, set, l3, rE);

        λ5:;
		return default;
    }
    /// <summary>
    /// Parses MAXERROR with an optional INTCON count; once the keyword matches, the statement
    /// always succeeds, with rE left null when no count follows.
    /// </summary>
    ITdsScriptTopLevelStatement MaxErrorStatement(in Fragment<Token> s, Token point, Token set)
    {
        CursorForFragment<Token> cursor = default;
        uint bits = 0;
        int alt = 0;
        Token l3 = null;
        Token rE = null;
        Token backupRE = rE;

        // check for max error
        if (s.MλAlloc(ref cursor)) {
            alt = cursor.c.RootIndex;

            if (!cursor.c.MoveNext()) { goto λ0; }
            if (!(cursor.c.Value is not null
                && cursor.c.Value.MλMatch<RObjectType>(Tokens._MAXERROR, this, default(RObjectType))
            )) {
                this.MλFailed(cursor.c.Value);
                goto λ0;
            }
            this.MλMatched(cursor.c.Value);
            l3 = cursor.c.Value;

            cursor.c.Save();
            // No token after MAXERROR is not an error: bit 0 is set and the node is built with a
            // null count.
            if (!cursor.c.MoveNext()) {
                bits |= 1;
                goto λ1;
            }
            bits &= 4294967294u;
            backupRE = rE;
            if (!(cursor.c.Value is not null
                && cursor.c.Value.MλMatch<RObjectType>(Tokens._INTCON, this, default(RObjectType))
            )) {
                this.MλFailed(cursor.c.Value);
            } else {
                this.MλMatched(cursor.c.Value);
                rE = cursor.c.Value;
                goto λ1;
            }
        }
        // Reached when the token after MAXERROR is not INTCON: Restore undoes the lookahead, rE
        // goes back to its backup (null), and the node is still created, so "MAXERROR foo" yields
        // a count-less statement and leaves foo unconsumed.
        if (0 == (bits & (1))) {
            cursor.c.Restore();
            bits |= 1;
            rE = backupRE;
            goto λ1;
        }
        cursor.c.Rollback();

        λ0:;
        cursor.c.Reset(alt);
        goto λ2;

        λ1:;
        cursor.c.SyncParent();
        return CreateMaxError(point, set, l3, rE);

        λ2:;
		return default;
    }

    /// <summary>
    /// Requires PAGELENGTH followed by an INTCON; the nested ifs leave any missing or wrong token
    /// to fall through to the single Reset at the end.
    /// </summary>
    TdsPageLength PageLengthStatement(in Fragment<Token> s, Token point, Token set)
    {
        CursorForFragment<Token> cursor = default;
        int alt = 0;
        Token l3 = null;
        Token rE = null;

        if (s.MλAlloc(ref cursor)) {
            alt = cursor.c.RootIndex;

            if (cursor.c.MoveNext()) {
                if (!(cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._PAGELENGTH, this, default(RObjectType))
                )) {
                    this.MλFailed(cursor.c.Value);
                } else {
                    this.MλMatched(cursor.c.Value);
                    l3 = cursor.c.Value;

                    if (cursor.c.MoveNext()) {
                        if (!(cursor.c.Value is not null
                            && cursor.c.Value.MλMatch<RObjectType>(Tokens._INTCON, this, default(RObjectType))
                        )) {
                            this.MλFailed(cursor.c.Value);
                        } else {
                            this.MλMatched(cursor.c.Value);
                            rE = cursor.c.Value;
                            goto λ0;
                        }
                    }
                }
            }
        }
        cursor.c.Reset(alt);
        goto λ1;

        λ0:;
        cursor.c.SyncParent();
        return CreatePageLength(point, set, l3, rE);

        λ1:;
        return default;
    }

    /// <summary>
    /// Matches the lone DEFAULTS keyword; the factory receives only the keyword token.
    /// </summary>
    TdsDefaults DefaultsStatement(in Fragment<Token> s, Token point, Token set)
    {
        CursorForFragment<Token> cursor = default;
        int alt = 0;
        Token l3 = null;

        if (s.MλAlloc(ref cursor)) {
            alt = cursor.c.RootIndex;

            if (cursor.c.MoveNext()) {
                if (!(cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._DEFAULTS, this, default(RObjectType))
                )) {
                    this.MλFailed(cursor.c.Value);
                } else {
                    this.MλMatched(cursor.c.Value);
                    l3 = cursor.c.Value;
                    goto λ0;
                }
            }
        }
        cursor.c.Reset(alt);
        goto λ1;

        λ0:;
        cursor.c.SyncParent();
        return CreateDefaults(point, set, l3);

        λ1:;
	return default;
    }
    /// <summary>
    /// Parses NULL, then an optional AS_, then an optional STRINGCON, so "NULL", "NULL AS", "NULL
    /// 'x'" and "NULL AS 'x'" all succeed once NULL matches. For "NULL 'x'", the AS_ test fails,
    /// Restore rewinds, bit 2 is set, and the same token is then matched as STRINGCON, giving rE
    /// null and c set.
    /// </summary>
    TdsNull NullStatement(in Fragment<Token> s, Token point, Token set)
    {
        CursorForFragment<Token> cursor = default;
        uint bits = 0;
        int alt = 0;
        Token l3 = null;
        Token rE = null;
        Token c = null;
        Token backupC = c;
        Token backupRE = rE;

        if (!s.MλAlloc(ref cursor)) {
            goto λ0;
        }
        alt = cursor.c.RootIndex;

        if (!cursor.c.MoveNext()) { goto λ4; }
        if (!(cursor.c.Value is not null
            && cursor.c.Value.MλMatch<RObjectType>(Tokens._NULL, this, default(RObjectType))
        )) {
            this.MλFailed(cursor.c.Value);
            goto λ4;
        }
        this.MλMatched(cursor.c.Value);
        l3 = cursor.c.Value;
        cursor.c.Save();

        // With nothing after NULL, bit 2 is set at once so the AS_ fallback is skipped, and the
        // string step then finds no token and builds the node.
        if (!cursor.c.MoveNext()) {
            bits |= 2;
        } else {
            bits &= 4294967293u;
            backupRE = rE;
            if (!(cursor.c.Value is not null
                && cursor.c.Value.MλMatch<RObjectType>(Tokens._AS_, this, default(RObjectType))
            )) {
                this.MλFailed(cursor.c.Value);
                goto λ5;
            }
            this.MλMatched(cursor.c.Value);
            rE = cursor.c.Value;
        }

        λ3:;
        cursor.c.Save();
        if (!cursor.c.MoveNext()) {
            bits |= 1;
            goto λ1;
        }
        bits &= 4294967294u;
        backupC = c;
        if (!(cursor.c.Value is not null
            && cursor.c.Value.MλMatch<RObjectType>(Tokens._STRINGCON, this, default(RObjectType))
        )) {
            this.MλFailed(cursor.c.Value);
        } else {
            this.MλMatched(cursor.c.Value);
            c = cursor.c.Value;
            goto λ1;
        }
        λ0:;
        // A non-string token after the optional AS_ is left unconsumed: Restore rewinds, c reverts
        // to its backup, and the node is built without text.
        if (0 == (bits & (1))) {
            cursor.c.Restore();
            bits |= 1;
            c = backupC;
            goto λ1;
        }
        cursor.c.Rollback();
        λ5:;
        // The AS_ fallback runs once: it clears rE and jumps back to the string step, which
        // retries from the saved position.
        if (0 == (bits & (2))) {
            cursor.c.Restore();
            bits |= 2;
            rE = backupRE;
            goto λ3;
        }
        cursor.c.Rollback();
        λ4:;
        cursor.c.Reset(alt);
        goto λ6;

        λ1:;
        cursor.c.SyncParent();
        return CreateNull(point, set, l3, rE, c);

        λ6:;
	return default;
    }
    /// <summary>
    /// Accepts HEADING or HEAD, then an optional argument parsed by LiteralOrOnOff; a missing or
    /// unparsable argument still yields a node, with c null.
    /// </summary>
    TdsHeading HeadingStatement(in Fragment<Token> s, Token point, Token set)
    {
        CursorForFragment<Token> cursor = default;
        uint bits = 0;
        int alt = 0;
        Token l3 = null;
        ITdsHeadingArgument rE = null;
        ITdsHeadingArgument c = null;
        ITdsHeadingArgument backupC = c;

        if (!s.MλAlloc(ref cursor)) {
            goto λ1;
        }
        alt = cursor.c.RootIndex;

        if (!cursor.c.MoveNext()) { goto λ3; }
        // Saving before the HEADING test lets the HEAD alternative at λ4 be tried against the same
        // token under bit 1.
        cursor.c.Save();
        bits &= 4294967293u;
        if (!(cursor.c.Value is not null
            && cursor.c.Value.MλMatch<RObjectType>(Tokens._HEADING, this, default(RObjectType))
        )) {
            this.MλFailed(cursor.c.Value);
            goto λ4;
        }
        this.MλMatched(cursor.c.Value);
        λ0:;
        l3 = cursor.c.Value;

        cursor.c.Save();
        bits &= 4294967294u;
        backupC = c;
        cursor.c.Save();

        // The argument is parsed from a sub-fragment at the current position; only when it
        // succeeds are Sync and Commit called to move this cursor past it.
        Fragment<Token> __scan__c__ = cursor.c.CreateFragment();
        rE = LiteralOrOnOff(in __scan__c__);
        if (
            rE.MλIsFail()
        ) {
            cursor.c.Rollback();
        } else {
            cursor.c.Sync(); cursor.c.Commit();
            c = rE;
            goto λ5;
        }

        λ1:;
        // Argument absent: bit 0 guards a single Restore, c keeps its backup value, and the
        // keyword alone is turned into a node.
        if (0 == (bits & (1))) {bits |= 1;
            cursor.c.Restore();
            c = backupC;
            goto λ5;
        }
        cursor.c.Rollback();
        cursor.c.Restore();
        λ4:;
        // HEAD is the fallback keyword, tried once; if it also fails the cursor is rolled back and
        // reset and default is returned.
        if (0 == (bits & (2))) {bits |= 2;
            if (cursor.c.Value is not null
                && cursor.c.Value.MλMatch<RObjectType>(Tokens._HEAD, this, default(RObjectType))) {
                this.MλMatched(cursor.c.Value);
                goto λ0;
            }
            this.MλFailed(cursor.c.Value);
        }
        cursor.c.Rollback();
        λ3:;
        cursor.c.Reset(alt);
        goto λ6;
        λ5:;
        cursor.c.SyncParent();
        return CreateHeading(point, set, l3, c);

λ6:;
	return default;
        }

        /// <summary>
        /// Tries ON or OFF first and wraps the keyword in a TdsOnOffArgument; otherwise it
        /// allocates a cursor from s again and tries a STRINGCON, wrapped in a
        /// TdsLiteralHeadingArgument.
        /// </summary>
        protected virtual ITdsHeadingArgument LiteralOrOnOff(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        uint bits = 0;
        int alt = 0;
        Token ef = null;

        if (!s.MλAlloc(ref cursor)) {
            goto λ0;
        }
        alt = cursor.c.RootIndex;

        if (!cursor.c.MoveNext()) { goto λ5; }
        cursor.c.Save();
        bits &= 4294967294u;
        if (!(cursor.c.Value is not null
            && cursor.c.Value.MλMatch<RObjectType>(Tokens._ON, this, default(RObjectType))
        )) {
            this.MλFailed(cursor.c.Value);
            goto λ6;
        }
        this.MλMatched(cursor.c.Value);
        λ1:;
        ef = cursor.c.Value;

        // on
        cursor.c.SyncParent();
			// An ON/OFF match returns here directly, so the string alternative is never attempted.
			return new TdsOnOffArgument(ToOnOffKeywords(ef));

        λ6:;
        // OFF is the single fallback after ON, guarded by bit 0; it shares the λ1 capture and
        // return path with ON.
        if (0 == (bits & (1))) {bits |= 1;
            if (cursor.c.Value is not null
                && cursor.c.Value.MλMatch<RObjectType>(Tokens._OFF, this, default(RObjectType))) {
                this.MλMatched(cursor.c.Value);
                goto λ1;
            }
            this.MλFailed(cursor.c.Value);
        }
        cursor.c.Rollback();
        λ5:;
        cursor.c.Reset(alt);
        goto λ7;

        λ0:;
cursor.c.Restore();
goto λ6;

λ7:;

Token stringcon = default;
#region StringCon

    // Second alternative: after the reset to alt above, the cursor is allocated again from the
    // same fragment and its first token is tested as a string constant.
    if (s.MλAlloc(ref cursor)) {
        alt = cursor.c.RootIndex;

        if (cursor.c.MoveNext()
        ){
            if (!(cursor.c.Value is not null
                && cursor.c.Value.MλMatch<RObjectType>(Tokens._STRINGCON, this, default(RObjectType))
            )) {
                this.MλFailed(cursor.c.Value);
            } else {
                this.MλMatched(cursor.c.Value);
                stringcon = cursor.c.Value;

                cursor.c.SyncParent();
        return new TdsLiteralHeadingArgument(ToLiteral(stringcon));
            }
        }
    }

            cursor.c.Reset(alt);

#endregion

	// Returns null, not a node, when neither ON, OFF nor a string constant matched.
	return null;
    }
    /// <summary>
    /// Requires TITLES followed by ON or OFF; the switch token is mandatory, unlike the optional
    /// argument of HeadingStatement.
    /// </summary>
    TdsTitles TitlesStatement(in Fragment<Token> s, Token point, Token set)
    {
        CursorForFragment<Token> cursor = default;
        uint bits = 0;
        int alt = 0;
        Token l3 = null;
        Token rE = null;

        if (!s.MλAlloc(ref cursor)) {
            goto λ3;
        }
        alt = cursor.c.RootIndex;

        if (!cursor.c.MoveNext()) { goto λ2; }
        if (!(cursor.c.Value is not null
            && cursor.c.Value.MλMatch<RObjectType>(Tokens._TITLES, this, default(RObjectType))
        )) {
            this.MλFailed(cursor.c.Value);
            goto λ2;
        }
        this.MλMatched(cursor.c.Value);
        l3 = cursor.c.Value;

        if (!cursor.c.MoveNext()) { goto λ2; }
        cursor.c.Save();
        bits &= 4294967294u;
        if (!(cursor.c.Value is not null
            && cursor.c.Value.MλMatch<RObjectType>(Tokens._ON, this, default(RObjectType))
        )) {
            this.MλFailed(cursor.c.Value);
            goto λ4;
        }
        this.MλMatched(cursor.c.Value);
        λ0:;
        rE = cursor.c.Value;
        goto λ1;
        λ4:;
        // OFF is tried once when ON fails; a third kind of token makes the whole statement fail
        // with default.
        if (0 == (bits & (1))) {bits |= 1;
            if (cursor.c.Value is not null
                && cursor.c.Value.MλMatch<RObjectType>(Tokens._OFF, this, default(RObjectType))) {
                this.MλMatched(cursor.c.Value);
                goto λ0;
            }
            this.MλFailed(cursor.c.Value);
        }
        cursor.c.Rollback();
        λ2:;
        cursor.c.Reset(alt);
        goto λ5;
        λ3:;
cursor.c.Restore();
goto λ4;

        λ1:;
        cursor.c.SyncParent();
        return CreateTitles(point, set, l3, rE);

λ5:;
	return default;
        }
        /// <summary>
        /// Parses RECORDLENGTH, an optional EQ, then one required size keyword: MAX64, MAX1MB or
        /// DEFAULTS. For "RECORDLENGTH MAX1MB", the EQ test fails, the cursor is restored, bit 2 is
        /// set and rE stays null, then the size step retries that token: MAX64 fails and MAX1MB
        /// matches, so c holds MAX1MB.
        /// </summary>
        TdsRecordLength RecordLengthStatement(in Fragment<Token> s, Token point, Token set)
    {
        CursorForFragment<Token> cursor = default;
        uint bits = 0;
        int alt = 0;
        Token l3 = null;
        Token rE = null;
        Token c = null;
        Token backupRE = rE;

        if (!s.MλAlloc(ref cursor)) {
            goto λ5;
        }
        alt = cursor.c.RootIndex;

        if (!cursor.c.MoveNext()) { goto λ4; }
        if (!(cursor.c.Value is not null
            && cursor.c.Value.MλMatch<RObjectType>(Tokens._RECORDLENGTH, this, default(RObjectType))
        )) {
            this.MλFailed(cursor.c.Value);
            goto λ4;
        }
        this.MλMatched(cursor.c.Value);
        l3 = cursor.c.Value;

        cursor.c.Save();
        // With no token after RECORDLENGTH, bit 2 is set so no EQ retry happens, and the size step
        // then fails for lack of a token.
        if (!cursor.c.MoveNext()) {
            bits |= 4;
        } else {
            bits &= 4294967291u;
            backupRE = rE;
            if (!(cursor.c.Value is not null
                && cursor.c.Value.MλMatch<RObjectType>(Tokens._EQ, this, default(RObjectType))
            )) {
                this.MλFailed(cursor.c.Value);
                goto λ3;
            }
            this.MλMatched(cursor.c.Value);
            rE = cursor.c.Value;
        }

        λ0:;
        // This size step runs once, or twice when the EQ path is abandoned; a missing size keyword
        // always ends in Reset and default.
        if (!cursor.c.MoveNext()) { goto λ3; }
        cursor.c.Save();
        // Bits 1 and 0 are cleared on each pass (~2u, then ~1u), so MAX1MB and DEFAULTS can be
        // retried after the EQ fallback.
        bits &= 4294967293u;
        bits &= 4294967294u;

        if (!(cursor.c.Value is not null
            && cursor.c.Value.MλMatch<RObjectType>(Tokens._MAX64, this, default(RObjectType))
        )) {
            this.MλFailed(cursor.c.Value);
            goto λ2;
        }
        this.MλMatched(cursor.c.Value);
        λ8:;
        c = cursor.c.Value;
        goto λ7;


        λ2:;
        if (0 == (bits & (1))) {bits |= 1;
            if (cursor.c.Value is not null
                && cursor.c.Value.MλMatch<RObjectType>(Tokens._MAX1MB, this, default(RObjectType))) {
                this.MλMatched(cursor.c.Value);
                goto λ8;
            }
            this.MλFailed(cursor.c.Value);
        }
        if (0 == (bits & (2))) {bits |= 2;
            if (cursor.c.Value is not null
                && cursor.c.Value.MλMatch<RObjectType>(Tokens._DEFAULTS, this, default(RObjectType))) {
                this.MλMatched(cursor.c.Value);
                goto λ8;
            }
            this.MλFailed(cursor.c.Value);
        }
        cursor.c.Rollback();
        λ3:;
        // Bit 2 allows one retry without EQ; once it is set, any further failure rolls back and
        // rejects the statement.
        if (0 == (bits & (4))) {
            cursor.c.Restore();
            bits |= 4;
            rE = backupRE;
            goto λ0;
        }
        cursor.c.Rollback();
        λ4:;
        cursor.c.Reset(alt);
        goto λ9;
        λ5:;
cursor.c.Restore();
goto λ2;

λ7:;
        cursor.c.SyncParent();
        return CreateRecordLength(point, set, l3, rE, c);

λ9:;
	return default;
        }

        /// <summary>
        /// Parses a variable name via TdsIdent, an optional TO_, and a value via PrimaryExpr; the
        /// name and value are required, and the factory gets the name token (l3), the TO_ token or
        /// null (c) and the expression.
        /// </summary>
        TdsSetVariable SetVariableStatement(in Fragment<Token> s, Token point, Token set)
    {
        CursorForFragment<Token> cursor = default;
        uint bits = 0;
        int alt = 0;
        Token rE = null;
        Token l3 = null;
        Token c = null;
        TdsExpr expr = null;
        TdsExpr valueExpr = null;
        Token backupC = c;

        if (!s.MλAlloc(ref cursor)) {
            goto λ3;
        }
        alt = cursor.c.RootIndex;

        cursor.c.Save();

            Fragment<Token> __scan__f__ = cursor.c.CreateFragment();
            // A failed name parse rolls back the sub-scan and jumps straight to Reset, so no
            // keyword is examined.
            rE = TdsIdent(in __scan__f__);
        if (
            rE.MλIsFail()
        ) { cursor.c.Rollback(); goto λ0; }
        cursor.c.Sync(); cursor.c.Commit();
            l3 = rE;

        cursor.c.Save();
        // With no token after the name, bit 0 is set, so a failed expression parse cannot trigger
        // the TO_ retry and the statement is rejected.
        if (!cursor.c.MoveNext()) {
            bits |= 1;
        } else {
            bits &= 4294967294u;
            backupC = c;
            if (!(cursor.c.Value is not null
                && cursor.c.Value.MλMatch<RObjectType>(Tokens._TO_, this, default(RObjectType))
            )) {
                this.MλFailed(cursor.c.Value);
                goto λ3;
            }
            this.MλMatched(cursor.c.Value);
            c = cursor.c.Value;
        }

        λ5:;
        cursor.c.Save();
            Fragment<Token> __scan__e__ = cursor.c.CreateFragment();
            // The expression starts either after TO_ or, after the λ3 retry, at the token that
            // failed to match TO_.
            expr = PrimaryExpr(in __scan__e__);
        if (
            expr.MλIsFail()
        ) {
            cursor.c.Rollback();
        } else {
            cursor.c.Sync(); cursor.c.Commit();
            valueExpr = expr;
            goto λ6;
        }

        λ3:;
        // One retry without TO_ is allowed; on the second failure bit 0 is already set, so the
        // cursor rolls back and default is returned.
        if (0 == (bits & (1))) {
            cursor.c.Restore();
            bits |= 1;
            c = backupC;
            goto λ5;
        }
        cursor.c.Rollback();
        λ0:;
        cursor.c.Reset(alt);
        goto λ7;

        λ6:;
        cursor.c.SyncParent();
        return CreateSetVariable(point, set, l3, c, valueExpr);

λ7:;
	return default;
        }
}
