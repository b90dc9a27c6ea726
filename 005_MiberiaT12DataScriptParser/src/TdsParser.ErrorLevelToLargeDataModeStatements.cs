/*
 * Parses the setting statements that follow an already-matched point and set pair: an error-level
 * switch or severity list, and on/off switches for record mode, encryption, export eject and large
 * data mode. Each method opens a cursor over the token fragment it is given and tries grammar
 * alternatives in the order written in its grammar comments. Token comparisons are reported
 * through MλMatched and MλFailed. Optional tokens are bracketed by Save and Restore, so a mismatch
 * leaves them unconsumed, and Reset to the recorded root index rewinds before the next alternative
 * or a null result. On success SyncParent is called and a Create method builds the AST node from
 * the collected tokens; ErrorLevelStatement calls SeverityStatement once per list entry through a
 * child fragment.
 */
using System.Collections.Generic;
using SnowFlake.Common.Script.Ast;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Miberia.T12Data.Script.Ast;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;

namespace Miberia.T12Data.Script.Parser;

public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
{
    /// <summary>
    /// Tries the ON/OFF form first and, only if that does not return, rewinds and tries the
    /// severity-list form; null comes back when neither fits. The point and set tokens are never
    /// read from the fragment here; they are only passed on to CreateErrorLevel.
    /// </summary>
    TdsErrorLevel? ErrorLevelStatement(in Fragment<Token> s, Token? point, Token? set)
    {
        CursorForFragment<Token> cursor = default;
        // rootIndex is the cursor position when an alternative started; Reset(rootIndex) uses it
        // to undo everything that alternative consumed.
        int rootIndex = 0;
        Token? errorLevel = null;
        Token? onOff = null;
        bool tryOff = false;
        // <ErrorLevelStatement> ::= point set Tokens._ERRORLEVEL Tokens._ON
        // <ErrorLevelStatement> ::= point set Tokens._ERRORLEVEL Tokens._OFF
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ERRORLEVEL, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    errorLevel = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        // Saved here so the OFF test below can still reach this same token after
                        // the ON test fails.
                        cursor.c.Save();
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ON, this, default(RObjectType)))
                        {
                            MλMatched(cursor.c.Value);
                            onOff = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateErrorLevel(point, set, errorLevel, onOff);
                        }
                        // The ON test failed, but the token is not skipped: tryOff makes the block
                        // below compare the same current token against OFF.
                        MλFailed(cursor.c.Value);
                        tryOff = true;
                    }
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
        }
        else
        {
            cursor.c.Restore();
            tryOff = true;
        }
        if (tryOff)
        {
            // There is no MoveNext here, so the token that just failed ON is the one tested for
            // OFF. For "ERRORLEVEL OFF", the second token fails ON above and then matches here.
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._OFF, this, default(RObjectType)))
            {
                MλMatched(cursor.c.Value);
                onOff = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateErrorLevel(point, set, errorLevel, onOff);
            }
            MλFailed(cursor.c.Value);
            cursor.c.Rollback();
        }
        // Reached when the ON/OFF form did not return, so the severity-list alternative starts
        // from the first token again.
        cursor.c.Reset(rootIndex);

        // These lists start null and are filled through MatcherOps.AddBinding; every Count read
        // below treats null as zero.
        IList<TdsSeverity>? severities = null;
        IList<Token>? commas = null;
        int commaCount = 0;
        int severityCount = 0;
        // <ErrorLevelStatement> ::= point set Tokens._ERRORLEVEL { <SeverityStatement> [ , ] } +
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ERRORLEVEL, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    errorLevel = cursor.c.Value;
                    bool anySeverity = false;
                    // severityCount tracks how many severities have been accepted, so the list can
                    // be cut back to that length once the loop stops.
                    severityCount = severities == null ? 0 : severities.Count;
                    while (true)
                    {
                        cursor.c.Save();
                        // SeverityStatement receives a child fragment created at the current
                        // position, and its result is tested with MλIsFail rather than a plain
                        // null check.
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        TdsSeverity? severity = SeverityStatement(in fragment);
                        // A failed severity ends the list. Rollback returns to the Save made at
                        // the top of this iteration, so the failed attempt consumes nothing.
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(severity))
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        // Sync and Commit run only after the nested parse succeeded and before the
                        // severity is stored; a failure takes the Rollback path above instead.
                        cursor.c.Sync();
                        cursor.c.Commit();
                        MatcherOps.AddBinding(ref severities, severity);
                        // The comma between entries is optional. If the next token is not a comma,
                        // Restore puts it back and the comma list is cut to its count before the
                        // attempt, so three severities written as "first, second third" record one
                        // comma.
                        cursor.c.Save();
                        if (cursor.c.MoveNext())
                        {
                            commaCount = commas == null ? 0 : commas.Count;
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType)))
                            {
                                MλMatched(cursor.c.Value);
                                MatcherOps.AddBinding(ref commas, cursor.c.Value);
                            }
                            else
                            {
                                MλFailed(cursor.c.Value);
                                cursor.c.Restore();
                                MatcherOps.SetLength(commas, commaCount);
                            }
                        }
                        // anySeverity and the updated count are set only after a severity has been
                        // added, so both describe the last fully accepted entry.
                        anySeverity = true;
                        severityCount = severities == null ? 0 : severities.Count;
                    }
                    // This enforces the "+" in the grammar: at least one severity must follow
                    // ERRORLEVEL, otherwise the method falls through to Reset and returns null.
                    if (anySeverity)
                    {
                        MatcherOps.SetLength(severities, severityCount);
                        cursor.c.SyncParent();
                        return CreateErrorLevel(point, set, errorLevel, severities, commas);
                    }
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
        }
        // Both alternatives failed; rewinding to the root index leaves the fragment as it was
        // before the call.
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Tries the parenthesized form first, a list of integer constants in parentheses followed by
    /// SEVERITY and an optional level, and then the bare form with an optional INTCON or UNKNOWN
    /// prefix; it returns null when neither matches. For "(1, 2) SEVERITY 3": LPAR matches, then 1
    /// and a comma, then 2 with no comma after it. RPAR ends the loop, SEVERITY matches, and 3
    /// becomes the level.
    /// </summary>
    TdsSeverity? SeverityStatement(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int rootIndex = 0;
        Token? lpar = null;
        IList<Token>? intcons = null;
        IList<Token>? commas = null;
        Token? rpar = null;
        Token? severity = null;
        Token? level = null;
        int commaCount = 0;
        int intconCount = 0;
        bool matched = false;
        // <SeverityStatement> ::= Tokens._LPAR { Tokens._INTCON [ , ] } + Tokens._RPAR Tokens._SEVERITY [ Tokens._INTCON ]
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    lpar = cursor.c.Value;
                    // anyIntcon enforces at least one constant inside the parentheses. atEnd
                    // records that the loop stopped because tokens ran out, rather than at a
                    // non-constant token.
                    bool anyIntcon = false;
                    bool atEnd = false;
                    while (true)
                    {
                        // Save comes before each MoveNext so the token that ends the loop,
                        // normally RPAR, can be given back by the Rollback after the loop.
                        cursor.c.Save();
                        if (!cursor.c.MoveNext())
                        {
                            atEnd = true;
                            break;
                        }
                        // intconCount is the count before this attempt; the list is cut back to it
                        // if this token turns out not to be a constant.
                        intconCount = intcons == null ? 0 : intcons.Count;
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._INTCON, this, default(RObjectType)))
                        {
                            MλFailed(cursor.c.Value);
                            break;
                        }
                        MλMatched(cursor.c.Value);
                        MatcherOps.AddBinding(ref intcons, cursor.c.Value);
                        // Handles the optional comma after a constant the same way as the comma
                        // between severities in ErrorLevelStatement.
                        cursor.c.Save();
                        if (cursor.c.MoveNext())
                        {
                            commaCount = commas == null ? 0 : commas.Count;
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType)))
                            {
                                MλMatched(cursor.c.Value);
                                MatcherOps.AddBinding(ref commas, cursor.c.Value);
                            }
                            else
                            {
                                MλFailed(cursor.c.Value);
                                cursor.c.Restore();
                                MatcherOps.SetLength(commas, commaCount);
                            }
                        }
                        anyIntcon = true;
                        // Commit follows each full constant-and-comma step, so the Rollback after
                        // the loop only undoes the final, unmatched read.
                        cursor.c.Commit();
                    }
                    // Returns to the last Save, before the token that ended the loop, so the RPAR
                    // test below reads that token afresh.
                    cursor.c.Rollback();
                    if (!atEnd)
                    {
                        // Runs only when the loop stopped on a non-constant token; the constant
                        // list is trimmed to the count recorded before that token.
                        MatcherOps.SetLength(intcons, intconCount);
                    }
                    // With no constant inside the parentheses, or no token left after them, this
                    // form fails; "()" is rejected here.
                    if (anyIntcon && cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType)))
                        {
                            MλMatched(cursor.c.Value);
                            rpar = cursor.c.Value;
                            if (cursor.c.MoveNext())
                            {
                                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SEVERITY, this, default(RObjectType)))
                                {
                                    MλMatched(cursor.c.Value);
                                    severity = cursor.c.Value;
                                    // The trailing level is optional; a non-INTCON token after
                                    // SEVERITY is restored, so it stays unconsumed.
                                    cursor.c.Save();
                                    if (cursor.c.MoveNext())
                                    {
                                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._INTCON, this, default(RObjectType)))
                                        {
                                            MλMatched(cursor.c.Value);
                                            level = cursor.c.Value;
                                        }
                                        else
                                        {
                                            MλFailed(cursor.c.Value);
                                            cursor.c.Restore();
                                        }
                                    }
                                    matched = true;
                                }
                                else
                                {
                                    MλFailed(cursor.c.Value);
                                }
                            }
                        }
                        else
                        {
                            MλFailed(cursor.c.Value);
                        }
                    }
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
        }
        else
        {
            cursor.c.Restore();
            matched = true;
        }
        // matched is set on this path only after LPAR, the constants, RPAR and SEVERITY have all
        // matched; the level may still be null.
        if (matched)
        {
            cursor.c.SyncParent();
            return CreateSeveritySequence(lpar, intcons, commas, rpar, severity, level);
        }
        // Rewinds so the bare form sees the first token again.
        cursor.c.Reset(rootIndex);

        // In the bare form, the prefix is an INTCON or UNKNOWN token before SEVERITY and the level
        // is an INTCON after it; both may stay null.
        Token? levelPrefix = null;
        Token? severityKeyword = null;
        Token? severityLevel = null;
        // <SeverityStatement> ::= [ Tokens._INTCON | Tokens._UNKNOWN ] Tokens._SEVERITY [ Tokens._INTCON ]
        if (!s.MλAlloc(ref cursor))
        {
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateSeveritySequence(levelPrefix, severityKeyword, severityLevel);
        }
        rootIndex = cursor.c.RootIndex;
        // This Save marks the start of the bare form; the Restore in the retry step returns here
        // so the first token can be read a second time.
        cursor.c.Save();
        bool prefixSkipped;
        bool tryKeyword;
        if (!cursor.c.MoveNext())
        {
            prefixSkipped = true;
            tryKeyword = true;
        }
        else
        {
            prefixSkipped = false;
            // The prefix is checked by token kind only, without MλMatch, so it is not reported
            // through MλMatched or MλFailed.
            if (cursor.c.Value.kind == Tokens._INTCON || cursor.c.Value.kind == Tokens._UNKNOWN)
            {
                levelPrefix = cursor.c.Value;
                tryKeyword = true;
            }
            else
            {
                tryKeyword = false;
            }
        }
        // Runs at most twice. The first pass takes the first token as the prefix; if SEVERITY does
        // not follow, a second pass runs with no prefix and tests that first token itself as
        // SEVERITY. For "SEVERITY 5", the first pass skips the test because SEVERITY is not a
        // prefix kind; the retry matches it and takes 5 as the level.
        while (true)
        {
            if (tryKeyword && cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SEVERITY, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    severityKeyword = cursor.c.Value;
                    cursor.c.Save();
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._INTCON, this, default(RObjectType)))
                        {
                            MλMatched(cursor.c.Value);
                            severityLevel = cursor.c.Value;
                        }
                        else
                        {
                            MλFailed(cursor.c.Value);
                            cursor.c.Restore();
                        }
                    }
                    cursor.c.SyncParent();
                    return CreateSeveritySequence(levelPrefix, severityKeyword, severityLevel);
                }
                MλFailed(cursor.c.Value);
            }
            // The no-prefix attempt also failed, so the form does not match; Rollback and Reset
            // undo the reads before null is returned.
            if (prefixSkipped)
            {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }
            // Drops the tentative prefix and rewinds to the Save above. For 7 followed by a
            // non-SEVERITY token, the retry tests 7 as SEVERITY, fails, and the branch above
            // returns null.
            cursor.c.Restore();
            prefixSkipped = true;
            levelPrefix = null;
            tryKeyword = true;
        }
    }

    /// <summary>
    /// Matches RECORDMODE followed by ON or OFF and builds the node with CreateRecordMode. A
    /// missing first token, or one that is not RECORDMODE, rewinds to the root index and yields
    /// null.
    /// </summary>
    TdsRecordMode? RecordModeStatement(in Fragment<Token> s, Token? point, Token? set)
    {
        CursorForFragment<Token> cursor = default;
        int rootIndex = 0;
        Token? recordMode = null;
        Token? onOff = null;
        // <RecordModeStatement> ::= point set Tokens._RECORDMODE Tokens._ON
        // <RecordModeStatement> ::= point set Tokens._RECORDMODE Tokens._OFF
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            bool keywordMatched = false;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._RECORDMODE, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    recordMode = cursor.c.Value;
                    keywordMatched = true;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            // Without the keyword this cannot be the statement, so the cursor is rewound and null
            // is returned before any ON/OFF test.
            if (!keywordMatched)
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            // Saved before the switch token is read, so that token can be given back if it is
            // neither ON nor OFF.
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateRecordMode(point, set, recordMode, onOff);
            }
            // A match on ON returns at once; otherwise the same token, not the next one, is tried
            // as OFF below.
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ON, this, default(RObjectType)))
            {
                MλMatched(cursor.c.Value);
                onOff = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateRecordMode(point, set, recordMode, onOff);
            }
            MλFailed(cursor.c.Value);
        }
        else
        {
            cursor.c.Restore();
        }
        // Compares the token that failed the ON test against OFF; "RECORDMODE OFF" reaches its
        // node through this branch.
        if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._OFF, this, default(RObjectType)))
        {
            MλMatched(cursor.c.Value);
            onOff = cursor.c.Value;
        }
        else
        {
            MλFailed(cursor.c.Value);
            cursor.c.Restore();
        }
        cursor.c.SyncParent();
        return CreateRecordMode(point, set, recordMode, onOff);
    }

    /// <summary>
    /// Same shape as RecordModeStatement, with ENCRYPTION as the keyword. The token after the
    /// keyword is tested for ON and then, without advancing, for OFF, and CreateEncryption builds
    /// the node.
    /// </summary>
    TdsEncryption? EncryptionStatement(in Fragment<Token> s, Token? point, Token? set)
    {
        CursorForFragment<Token> cursor = default;
        int rootIndex = 0;
        Token? encryption = null;
        Token? onOff = null;
        // <EncryptionStatement> ::= point set Tokens._ENCRYPTION Tokens._ON
        // <EncryptionStatement> ::= point set Tokens._ENCRYPTION Tokens._OFF
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            bool keywordMatched = false;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ENCRYPTION, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    encryption = cursor.c.Value;
                    keywordMatched = true;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            if (!keywordMatched)
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateEncryption(point, set, encryption, onOff);
            }
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ON, this, default(RObjectType)))
            {
                MλMatched(cursor.c.Value);
                onOff = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateEncryption(point, set, encryption, onOff);
            }
            MλFailed(cursor.c.Value);
        }
        else
        {
            cursor.c.Restore();
        }
        if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._OFF, this, default(RObjectType)))
        {
            MλMatched(cursor.c.Value);
            onOff = cursor.c.Value;
        }
        else
        {
            MλFailed(cursor.c.Value);
            cursor.c.Restore();
        }
        cursor.c.SyncParent();
        return CreateEncryption(point, set, encryption, onOff);
    }

    /// <summary>
    /// Same shape as RecordModeStatement, with EXPORTEJECT as the keyword and CreateExportEject
    /// building the node; ON returns at once, and OFF is tested on the same token.
    /// </summary>
    TdsExportEject? ExportEjectStatement(in Fragment<Token> s, Token? point, Token? set)
    {
        CursorForFragment<Token> cursor = default;
        int rootIndex = 0;
        Token? exportEject = null;
        Token? onOff = null;
        // <ExportEjectStatement> ::= point set Tokens._EXPORTEJECT Tokens._ON
        // <ExportEjectStatement> ::= point set Tokens._EXPORTEJECT Tokens._OFF
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            bool keywordMatched = false;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._EXPORTEJECT, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    exportEject = cursor.c.Value;
                    keywordMatched = true;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            if (!keywordMatched)
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateExportEject(point, set, exportEject, onOff);
            }
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ON, this, default(RObjectType)))
            {
                MλMatched(cursor.c.Value);
                onOff = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateExportEject(point, set, exportEject, onOff);
            }
            MλFailed(cursor.c.Value);
        }
        else
        {
            cursor.c.Restore();
        }
        if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._OFF, this, default(RObjectType)))
        {
            MλMatched(cursor.c.Value);
            onOff = cursor.c.Value;
        }
        else
        {
            MλFailed(cursor.c.Value);
            cursor.c.Restore();
        }
        cursor.c.SyncParent();
        return CreateExportEject(point, set, exportEject, onOff);
    }

    /// <summary>
    /// Same shape as RecordModeStatement, with LARGEDATAMODE as the keyword and CreateLargeDataMode
    /// building the node. A missing or different first token rewinds to the root index and yields
    /// null.
    /// </summary>
    TdsLargeDataMode? LargeDataModeStatement(in Fragment<Token> s, Token? point, Token? set)
    {
        CursorForFragment<Token> cursor = default;
        int rootIndex = 0;
        Token? largeDataMode = null;
        Token? onOff = null;
        // <LargeDataModeStatement> ::= point set Tokens._LARGEDATAMODE Tokens._ON
        // <LargeDataModeStatement> ::= point set Tokens._LARGEDATAMODE Tokens._OFF
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            bool keywordMatched = false;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._LARGEDATAMODE, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    largeDataMode = cursor.c.Value;
                    keywordMatched = true;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            if (!keywordMatched)
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateLargeDataMode(point, set, largeDataMode, onOff);
            }
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ON, this, default(RObjectType)))
            {
                MλMatched(cursor.c.Value);
                onOff = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateLargeDataMode(point, set, largeDataMode, onOff);
            }
            MλFailed(cursor.c.Value);
        }
        else
        {
            cursor.c.Restore();
        }
        if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._OFF, this, default(RObjectType)))
        {
            MλMatched(cursor.c.Value);
            onOff = cursor.c.Value;
        }
        else
        {
            MλFailed(cursor.c.Value);
            cursor.c.Restore();
        }
        cursor.c.SyncParent();
        return CreateLargeDataMode(point, set, largeDataMode, onOff);
    }
}
