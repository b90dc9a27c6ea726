/*
 * Parser rules for a slice of the Oracle grammar: a hexadecimal-string-or-detected-newline choice,
 * a DETECTED/NEWLINE pair, an XML tag, and a record-spec option list whose items come from twelve
 * alternative sub-rules. Every rule follows the same cursor protocol. It allocates a cursor from
 * the incoming fragment and records RootIndex as start. It calls Save before a trial, Rollback
 * when that trial fails, and Sync plus Commit when it succeeds. It calls SyncParent just before
 * returning a node. On failure it calls Reset(start) and returns null or default. Bits in a local
 * flags word mark optional elements whose "skip it" branch has already been taken, so each is
 * retried at most once.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using System.Collections.Generic;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Ora.Parser;

/// <summary>
/// Represents an extended Oracle SQL parser.
/// </summary>
public partial class OraParser : SqlParser
{
    /// <summary>
    /// Tries DetectedNewline first and, only if that fails, a hexadecimal string built from an
    /// optional INTCON, IDENT and STRINGCON in that order with at least one present. Returns
    /// default when neither form matches.
    /// </summary>
    protected virtual Choice<OraHexadecimalString, OraDetectedNewline> StringOrDetectedNewLine(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var flags = 0U;
        int start = 0;
        int hexStart = 0;
        // DetectedNewline runs on a child fragment under its own Save, so a failure can be rolled
        // back without disturbing this rule's position.
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            var newline = DetectedNewline(fragment);
            if (newline.MλIsFail()) cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return newline;
            }
        }

        // Rewinds to where the newline attempt began so the hex-string attempt sees the same first
        // token.
        cursor.c.Reset(start);

        Token intToken = null, identToken = null, stringToken = null;
        Token savedInt = null, savedIdent = null, savedString = null;
        var slice = default(Slice<Token>);
        // The cursor is allocated a second time for the hex-string path. Bit 4 means "INTCON
        // skipped", bit 2 "IDENT skipped" and bit 1 "STRINGCON skipped".
        bool resuming = !s.MλAlloc(ref cursor);
        bool intFailed = false;
        if (!resuming)
        {
            hexStart = cursor.c.RootIndex;
            cursor.c.Save();
            // With no token left there is nothing to retry, so the INTCON element is marked as
            // already skipped.
            if (!cursor.c.MoveNext()) flags |= 4U;
            else
            {
                flags &= ~4U;
                savedInt = intToken;
                if (cursor.c.Value != null && cursor.c.Value.MλMatch(SqlTokens._INTCON, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    intToken = cursor.c.Value;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                    intFailed = true;
                }
            }
        }

        // Three nested loops give greedy backtracking. Each level first tries its token. If a
        // later level cannot finish, it restores to before its own token, sets its bit, and
        // retries the deeper levels as if the token were absent.
        while (true)
        {
            if (!intFailed)
            {
                bool identFailed = false;
                if (!resuming)
                {
                    cursor.c.Save();
                    if (!cursor.c.MoveNext()) flags |= 2U;
                    else
                    {
                        flags &= ~2U;
                        savedIdent = identToken;
                        if (cursor.c.Value != null && cursor.c.Value.MλMatch(SqlTokens._IDENT, this, default(RObjectType)))
                        {
                            this.MλMatched(cursor.c.Value);
                            identToken = cursor.c.Value;
                        }
                        else
                        {
                            this.MλFailed(cursor.c.Value);
                            identFailed = true;
                        }
                    }
                }

                while (true)
                {
                    if (!identFailed)
                    {
                        // A failed STRINGCON attempt sends control straight to the skip branch of
                        // the innermost loop below.
                        bool stringFailed = resuming;
                        if (!resuming)
                        {
                            // start is set one past the current RootIndex, so the slice built from
                            // it begins at the STRINGCON position.
                            start = cursor.c.RootIndex + 1;
                            cursor.c.Save();
                            if (!cursor.c.MoveNext()) flags |= 1U;
                            else
                            {
                                flags &= ~1U;
                                savedString = stringToken;
                                if (cursor.c.Value != null && cursor.c.Value.MλMatch(SqlTokens._STRINGCON, this, default(RObjectType)))
                                {
                                    this.MλMatched(cursor.c.Value);
                                    stringToken = cursor.c.Value;
                                }
                                else
                                {
                                    this.MλFailed(cursor.c.Value);
                                    stringFailed = true;
                                }
                            }
                        }

                        resuming = false;
                        while (true)
                        {
                            if (!stringFailed)
                            {
                                // Success only needs one of the three tokens. For example, with
                                // input INTCON followed by a non-matching token, IDENT and
                                // STRINGCON both fail and are skipped, and the node is built from
                                // the INTCON alone.
                                cursor.c.CreateSlice(start, ref slice);
                                if (intToken != null || identToken != null || stringToken != null)
                                {
                                    cursor.c.SyncParent();
                                    return CreateHexadecimalString(intToken, identToken, stringToken);
                                }
                            }

                            // The first time STRINGCON fails or leaves nothing matched, it is
                            // dropped and the check is repeated. The second time, this level gives
                            // up and rolls back its Save.
                            if ((flags & 1U) == 0U)
                            {
                                cursor.c.Restore();
                                flags |= 1U;
                                stringToken = savedString;
                                stringFailed = false;
                                continue;
                            }

                            cursor.c.Rollback();
                            break;
                        }
                    }

                    // Same retry for IDENT. Restoring to before the IDENT attempt lets STRINGCON
                    // be tried at that position instead.
                    if ((flags & 2U) == 0U)
                    {
                        cursor.c.Restore();
                        flags |= 2U;
                        identToken = savedIdent;
                        identFailed = false;
                        continue;
                    }

                    cursor.c.Rollback();
                    break;
                }
            }

            // Outermost retry drops INTCON, so inputs such as a lone IDENT or a lone STRINGCON are
            // still reached.
            if ((flags & 4U) == 0U)
            {
                cursor.c.Restore();
                flags |= 4U;
                intToken = savedInt;
                intFailed = false;
                continue;
            }

            // Every combination has failed, so the cursor is reset to where the hex-string path
            // started and default signals failure.
            cursor.c.Rollback();
            cursor.c.Reset(hexStart);
            return default;
        }
    }
    /// <summary>
    /// Matches an optional DETECTED token followed by a required NEWLINE, so both "DETECTED
    /// NEWLINE" and a bare "NEWLINE" produce a node (with detected null in the second case).
    /// </summary>
    protected virtual OraDetectedNewline DetectedNewline(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var flags = 0U;
        int start = 0;
        Token detected = null, newline = null;
        Token savedDetected = detected;
        // Bit 1 marks that the variant without DETECTED has already been tried.
        bool backtrack = !s.MλAlloc(ref cursor);
        if (!backtrack)
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            if (!cursor.c.MoveNext()) flags |= 1U;
            else
            {
                flags &= ~1U;
                savedDetected = detected;
                if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._DETECTED, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    detected = cursor.c.Value;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                    // A non-DETECTED token does not end the rule. The loop restores to the saved
                    // position and tests that same token as the NEWLINE.
                    backtrack = true;
                }
            }
        }

        while (true)
        {
            // When DETECTED matched, this reads the token after it. After a restore, it rereads
            // the token that failed as DETECTED.
            if (!backtrack && cursor.c.MoveNext())
            {
                if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._NEWLINE, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    newline = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateDetectedNewlineStatement(detected, newline);
                }

                this.MλFailed(cursor.c.Value);
            }

            // If NEWLINE failed after a matched DETECTED, the attempt is repeated without DETECTED
            // from the saved position before giving up.
            if ((flags & 1U) == 0U)
            {
                cursor.c.Restore();
                flags |= 1U;
                detected = savedDetected;
                backtrack = false;
                continue;
            }

            // Both variants failed. The Save is discarded and the cursor returns to start.
            cursor.c.Rollback();
            cursor.c.Reset(start);
            return null;
        }
    }
    /// <summary>
    /// Matches exactly an XMLTAG token followed by a STRINGCON, with no optional parts or
    /// backtracking. Any mismatch or end of input resets to start and returns null.
    /// </summary>
    protected virtual OraXmlTag XmlTag(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var start = 0;
        Token tag = null, text = null;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            // If either MoveNext fails, control falls through to the reset without reporting a
            // failed token.
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._XMLTAG, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    tag = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value != null && cursor.c.Value.MλMatch(SqlTokens._STRINGCON, this, default(RObjectType)))
                        {
                            this.MλMatched(cursor.c.Value);
                            text = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateXmlTagStatement(tag, text);
                        }
                        else
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                    }
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
        }

        // Shared exit for every failure path, including a cursor that could not be allocated.
        cursor.c.Reset(start);
        return null;
    }
    /// <summary>
    /// Collects one or more consecutive RecordSpecItem matches into a list. Zero matches yields
    /// null with the cursor reset to start.
    /// </summary>
    protected virtual OraRecordSpecOption RecordSpecOptions(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var flags = 0U;
        int start = 0;
        OraRecordSpecItem item = null;
        IList<OraRecordSpecItem> items = null;
        int count = 0;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            flags &= ~1U;
            // count tracks the list length as of the last committed item and is what SetLength
            // receives after the loop.
            count = items == null ? 0 : items.Count;
            while (true)
            {
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                item = RecordSpecItem(fragment);
                // The loop's only exit is the first item that fails. Its partial progress is
                // rolled back, so earlier committed items keep their positions.
                if (item.MλIsFail())
                {
                    cursor.c.Rollback();
                    break;
                }

                cursor.c.Sync();
                cursor.c.Commit();
                // AddBinding takes items by ref and receives null for the first item.
                RuntimeOps.AddBinding(ref items, item);
                flags |= 1U;
                count = items == null ? 0 : items.Count;
            }

            // Bit 1 is set by any successful iteration, so this enforces "at least one item". For
            // example, two matching items then a non-matching token gives a list of two.
            if ((flags & 1U) != 0U)
            {
                RuntimeOps.SetLength(items, count);
                cursor.c.SyncParent();
                return CreateRecordSpecOptions(items);
            }
        }

        cursor.c.Reset(start);
        return null;
    }
    /// <summary>
    /// Ordered choice over twelve sub-rules. Each alternative is tried from the same start on a
    /// freshly allocated cursor, and the first that succeeds is returned. Because the first success
    /// wins, an earlier alternative takes precedence over a later one that might also match.
    /// </summary>
    protected virtual OraRecordSpecItem RecordSpecItem(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var start = 0;
        Fragment<Token> fragment;
        OraRecordSpecItem item;

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            item = CharactersetLanguageTerritory(fragment);
            if (item.MλIsFail()) cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return item;
            }
        }

        // Before each next alternative, the cursor is reset to the position where the previous
        // alternative began.
        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            item = RecordSpecPreproccessor(fragment);
            if (item.MλIsFail()) cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return item;
            }
        }

        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            item = RecordSpecDataIs(fragment);
            if (item.MλIsFail()) cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return item;
            }
        }

        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            item = RecordSpecByteorder(fragment);
            if (item.MλIsFail()) cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return item;
            }
        }

        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            item = RecordSpecStringSize(fragment);
            if (item.MλIsFail()) cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return item;
            }
        }

        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            item = RecordSpecEtOutputFilesSequence(fragment);
            if (item.MλIsFail()) cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return item;
            }
        }

        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            item = RecordSpecLoadWhen(fragment);
            if (item.MλIsFail()) cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return item;
            }
        }

        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            item = DndfsSkipDateCacheReadsize(fragment);
            if (item.MλIsFail()) cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return item;
            }
        }

        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            item = RecordSpecDNFSDisableDirectory(fragment);
            if (item.MλIsFail()) cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return item;
            }
        }

        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            item = RecordSpecFieldNames(fragment);
            if (item.MλIsFail()) cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return item;
            }
        }

        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            item = RecordSpecIoOptions(fragment);
            if (item.MλIsFail()) cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return item;
            }
        }

        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            item = RecordSpecCredential(fragment);
            if (item.MλIsFail()) cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return item;
            }
        }

        // No alternative matched, so null is returned with the cursor back at start.
        cursor.c.Reset(start);
        return null;
    }
    /// <summary>
    /// Matches one of CHARACTERSET, LANGUAGE or TERRITORY, followed by a name or a literal produced
    /// by NameOrLiteralExpr. The keywords are tried in that order against the same first token.
    /// </summary>
    protected virtual OraRecordSpecItem CharactersetLanguageTerritory(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var flags = 0U;
        int start = 0;
        Token keyword = null;
        var value = default(Choice<SqlName, SqlLiteralExpr>);
        var choice = default(Choice<SqlName, SqlLiteralExpr>);
        bool restore = !s.MλAlloc(ref cursor);
        bool matched = false;
        if (!restore)
        {
            start = cursor.c.RootIndex;
            // Empty input fails immediately, before any Save is taken.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(start);
                return null;
            }

            // This Save sits just after the keyword token, so Restore can return here to test the
            // next keyword. Bit 1 marks LANGUAGE as tried and bit 2 marks TERRITORY as tried.
            cursor.c.Save();
            flags &= ~2U;
            flags &= ~1U;
            if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._CHARACTERSET, this, default(RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
            {
                this.MλFailed(cursor.c.Value);
            }
        }

        while (true)
        {
            // A keyword matched on the current token, so it is kept and the value is parsed on a
            // child fragment under a nested Save.
            if (matched)
            {
                keyword = cursor.c.Value;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                value = NameOrLiteralExpr(fragment);
                // A failed value is rolled back to the nested Save. Control then falls through to
                // try the remaining keywords.
                if (value.MλIsFail()) cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    choice = value;
                    // The value counts only if one side of the choice is set. Otherwise this
                    // keyword is abandoned like a failed value.
                    if (choice.Value1 != null || choice.Value2 != null)
                    {
                        cursor.c.SyncParent();
                        return CreateCharacterLanguageTerritory(keyword, choice);
                    }
                }

                restore = true;
            }

            // Restore happens only after a keyword matched but its value did not, putting the
            // cursor back on the keyword token. A plain keyword mismatch did not move the cursor.
            if (restore)
            {
                cursor.c.Restore();
                restore = false;
            }

            matched = false;
            // For example, with input "LANGUAGE 'x'", CHARACTERSET fails, LANGUAGE matches here,
            // and continue sends control back to parse 'x' as the value.
            if ((flags & 1U) == 0U)
            {
                flags |= 1U;
                if (cursor.c.Value != null && cursor.c.Value.MλMatch(SqlTokens._LANGUAGE, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                    continue;
                }

                this.MλFailed(cursor.c.Value);
            }

            // TERRITORY is the last keyword tried. Each bit is set before testing, so no keyword
            // is tried twice.
            if ((flags & 2U) == 0U)
            {
                flags |= 2U;
                if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._TERRITORY, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                    continue;
                }

                this.MλFailed(cursor.c.Value);
            }

            // All three keywords failed or lacked a value. The keyword-level Save is discarded and
            // the cursor returns to start.
            cursor.c.Rollback();
            cursor.c.Reset(start);
            return null;
        }
    }
}
