/*
 * Matches keyword sequences from a token fragment and builds the matching clause nodes. The
 * sequences are FOR SERVICE with an optional name and an optional ALL, DEFAULT or NONE; DUPLICATE
 * with an optional ALL, or NO DUPLICATE; and RECORDS followed by optional spec options, a FIXED or
 * VARIABLE size, DELIMITED BY, an XML tag and trailing options. Each rule allocates its own cursor
 * over the fragment it is given and reads tokens one at a time. It passes sub-rules a fragment
 * created at its current position, pairing each Save with either Rollback and Restore, which
 * discards that sub-rule's consumption, or Sync and Commit, which keeps it. Successful returns
 * call SyncParent and then a Create method, and most failure paths call Reset with the recorded
 * root index before returning null.
 */
#nullable enable
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Matches FOR SERVICE followed by an optional name and an optional ALL, DEFAULT or NONE,
        /// and requires at least one of the two. For example, FOR SERVICE with no further tokens
        /// reaches the check inside the loop with name and option both null, so the rule fails and
        /// returns null.
        /// </summary>
        protected virtual OraInmemoryDistributeForService DistributeForService(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var root = 0;
            var sliceStart = 0;
            Token? forToken = null;
            Token? serviceToken = null;
            SqlName? parsedName = null;
            SqlName? name = null;
            var slice = default(Slice<Token>);
            Token? option = null;
            // These saved copies are what an optional part is set back to when it is abandoned.
            var savedOption = option;
            var savedName = name;
            // Set once the current pass runs without a name; the loop allows only one such retry.
            var skippedName = false;
            // Without a cursor nothing has been read, so null is returned without a Reset.
            if (!s.MλAlloc(ref cursor))
            {
                return null;
            }
            // The root index is kept so the final Reset can return the cursor to the start of the
            // fragment.
            root = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._FOR, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    forToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SERVICE, this, default(RObjectType)))
                        {
                            MλMatched(cursor.c.Value);
                            serviceToken = cursor.c.Value;
                            // Two checkpoints are pushed: one brackets the Name attempt and one is
                            // unwound by the loop's later Rollback calls when a pass yields
                            // neither a name nor an option.
                            cursor.c.Save();
                            savedName = name;
                            cursor.c.Save();
                            // Name works on a fragment starting at the current token, so whatever
                            // it consumes can be kept or dropped as a unit.
                            var nameFragment = cursor.c.CreateFragment();
                            parsedName = Name(ref nameFragment);
                            // A failed name is not an error: name keeps its saved value, and the
                            // pass is marked as already skipping the name, so no retry follows.
                            if (FailOps.MλIsFail(parsedName))
                            {
                                cursor.c.Rollback();
                                skippedName = true;
                                cursor.c.Restore();
                                name = savedName;
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                name = parsedName;
                            }
                            // Runs at most two passes. The first uses whatever Name produced, and
                            // the second restores the cursor and treats the name as absent;
                            // skippedName ends the loop.
                            while (true)
                            {
                                sliceStart = cursor.c.RootIndex + 1;
                                cursor.c.Save();
                                if (cursor.c.MoveNext())
                                {
                                    // The previous option is kept so it can be put back if none of
                                    // the three keywords matches.
                                    savedOption = option;
                                    // ALL, DEFAULT and NONE are tested in that order against the
                                    // same token, and the first match becomes the option.
                                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ALL, this, default(RObjectType)))
                                    {
                                        MλMatched(cursor.c.Value);
                                        option = cursor.c.Value;
                                    }
                                    else
                                    {
                                        MλFailed(cursor.c.Value);
                                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._DEFAULT, this, default(RObjectType)))
                                        {
                                            MλMatched(cursor.c.Value);
                                            option = cursor.c.Value;
                                        }
                                        else
                                        {
                                            MλFailed(cursor.c.Value);
                                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._NONE, this, default(RObjectType)))
                                            {
                                                MλMatched(cursor.c.Value);
                                                option = cursor.c.Value;
                                            }
                                            else
                                            {
                                                MλFailed(cursor.c.Value);
                                                // No keyword matched, so Restore puts the unmatched
                                                // token back for the caller and option returns to
                                                // its saved value.
                                                cursor.c.Restore();
                                                option = savedOption;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // When there is no token left there is no option, and Restore
                                    // undoes this pass's Save.
                                    cursor.c.Restore();
                                }
                                cursor.c.CreateSlice(sliceStart, ref slice);
                                // This is the rule that at least one of name or option must be
                                // present.
                                if (name is not null || option is not null)
                                {
                                    cursor.c.SyncParent();
                                    return CreateDistributeForService(forToken, serviceToken, name, option);
                                }
                                // Neither part was found, so this pass's checkpoint is dropped. If
                                // the name was already skipped, nothing is left to try and the
                                // outer checkpoint is dropped too.
                                cursor.c.Rollback();
                                if (skippedName)
                                {
                                    cursor.c.Rollback();
                                    break;
                                }
                                // Second pass: tokens that Name consumed are given back so the
                                // option keywords can be tested against them instead.
                                skippedName = true;
                                cursor.c.Restore();
                                name = savedName;
                            }
                        }
                        else
                        {
                            // FOR matched but the next token is not SERVICE, so the rule fails.
                            MλFailed(cursor.c.Value);
                        }
                    }
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            // Every failure after allocation ends here; Reset to root leaves the fragment as if
            // nothing had been consumed.
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Ordered choice between DuplicateAll and NoDuplicate, each tried on a fresh cursor over
        /// the same fragment; the result has exactly one argument set. For NO DUPLICATE,
        /// DuplicateAll fails on NO, the cursor is reset, and NoDuplicate succeeds, giving
        /// CreateInmemoryDuplicate(null, node).
        /// </summary>
        protected virtual OraInmemoryDuplicate InmemoryDuplicate(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var root = 0;
            OraInmemoryDuplicateAll? parsedAll = null;
            OraInmemoryDuplicateAll? duplicateAll = null;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The sub-rule receives a fragment at the current position. On failure, Rollback
                // drops its checkpoint and control falls through to the Reset below.
                parsedAll = DuplicateAll(in fragment);
                if (FailOps.MλIsFail(parsedAll))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    duplicateAll = parsedAll;
                    cursor.c.SyncParent();
                    return CreateInmemoryDuplicate(duplicateAll, null);
                }
            }
            // The cursor is reset between the alternatives so the second one starts from the
            // fragment's first token.
            cursor.c.Reset(root);
            OraInmemoryNoDuplicate? parsedNo = null;
            OraInmemoryNoDuplicate? noDuplicate = null;
            // A new allocation reads the same fragment s again from its beginning.
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                parsedNo = NoDuplicate(in fragment);
                if (FailOps.MλIsFail(parsedNo))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    noDuplicate = parsedNo;
                    cursor.c.SyncParent();
                    return CreateInmemoryDuplicate(null, noDuplicate);
                }
            }
            // Both alternatives failed.
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Matches DUPLICATE followed by an optional ALL. For DUPLICATE ALL both tokens are kept;
        /// for DUPLICATE followed by some other token, that token is given back and the node has a
        /// null allToken.
        /// </summary>
        protected virtual OraInmemoryDuplicateAll DuplicateAll(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var root = 0;
            Token? duplicateToken = null;
            Token? allToken = null;
            var savedAll = allToken;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                // An empty fragment cannot start with DUPLICATE.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }
                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DUPLICATE, this, default(RObjectType))))
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                MλMatched(cursor.c.Value);
                duplicateToken = cursor.c.Value;
                // The position after DUPLICATE is saved so a token that is not ALL can be handed
                // back.
                cursor.c.Save();
                // DUPLICATE as the last token is a complete match on its own.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.SyncParent();
                    return CreateInmemoryDuplicateAll(duplicateToken, allToken);
                }
                savedAll = allToken;
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ALL, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    allToken = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateInmemoryDuplicateAll(duplicateToken, allToken);
                }
                // The token is not ALL; control goes on to the Restore below rather than failing.
                MλFailed(cursor.c.Value);
            }
            else
            {
                // No cursor was allocated, so no Reset is needed.
                return null;
            }
            // Restore returns the non-ALL token to the caller, and the rule still succeeds with
            // allToken at its saved value.
            cursor.c.Restore();
            allToken = savedAll;
            cursor.c.SyncParent();
            return CreateInmemoryDuplicateAll(duplicateToken, allToken);
        }

        /// <summary>
        /// Matches NO followed by DUPLICATE. Both tokens are required and there are no optional
        /// parts, so no checkpoints are pushed.
        /// </summary>
        protected virtual OraInmemoryNoDuplicate NoDuplicate(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var root = 0;
            Token? noToken = null;
            Token? duplicateToken = null;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._NO, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        noToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DUPLICATE, this, default(RObjectType)))
                            {
                                MλMatched(cursor.c.Value);
                                duplicateToken = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateInmemoryNoDuplicate(noToken, duplicateToken);
                            }
                            // NO matched but DUPLICATE did not, so the whole rule fails and the
                            // Reset below gives NO back too.
                            MλFailed(cursor.c.Value);
                        }
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Matches RECORDS, optional leading spec options, then any of a FIXED or VARIABLE size,
        /// DELIMITED BY and an XML tag, then optional trailing spec options. At least one of the
        /// three middle parts is required, and trailing options are tried only when one matched.
        /// </summary>
        protected virtual OraRecordFormatInfo RecordFormatInfo(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var sliceStart = 0;
            var root = 0;
            Token? recordsToken = null;
            OraRecordSpecOption? parsedLeading = null;
            OraRecordSpecOption? leadingOptions = null;
            OraVariableFixed? parsedFixed = null;
            OraVariableFixed? fixedOrVariable = null;
            OraDelimitedBy? parsedDelimited = null;
            OraDelimitedBy? delimitedBy = null;
            var slice = default(Slice<Token>);
            OraXmlTag? parsedXml = null;
            OraXmlTag? xmlTag = null;
            OraRecordSpecOption? parsedTrailing = null;
            OraRecordSpecOption? trailingOptions = null;
            var savedTrailing = trailingOptions;
            var savedXml = xmlTag;
            var savedDelimited = delimitedBy;
            var savedFixed = fixedOrVariable;
            var savedLeading = leadingOptions;
            // Set once the current pass runs without the leading options; it limits the loop to
            // one retry.
            var skippedLeading = false;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._RECORDS, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        recordsToken = cursor.c.Value;
                        // One checkpoint spans the attempt after RECORDS and is dropped only when
                        // both passes fail; the second brackets the leading options.
                        cursor.c.Save();
                        savedLeading = leadingOptions;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        parsedLeading = RecordSpecOptions(in fragment);
                        // Leading options are optional: a failure keeps the saved value and marks
                        // the pass as already skipping them.
                        if (FailOps.MλIsFail(parsedLeading))
                        {
                            cursor.c.Rollback();
                            skippedLeading = true;
                            cursor.c.Restore();
                            leadingOptions = savedLeading;
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            leadingOptions = parsedLeading;
                        }
                        // At most two passes. The second removes the leading options so the tokens
                        // RecordSpecOptions consumed are tested against the size, delimiter and
                        // XML tag parts instead.
                        while (true)
                        {
                            // The three middle parts follow one pattern, tried in a fixed order:
                            // size, delimiter, XML tag. Each pushes two checkpoints and calls its
                            // sub-rule; a failure keeps the previous value, and a success keeps
                            // the result.
                            cursor.c.Save();
                            savedFixed = fixedOrVariable;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            parsedFixed = FixedOrVariableInteger(in fragment);
                            if (FailOps.MλIsFail(parsedFixed))
                            {
                                cursor.c.Rollback();
                                cursor.c.Restore();
                                fixedOrVariable = savedFixed;
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                fixedOrVariable = parsedFixed;
                            }
                            cursor.c.Save();
                            savedDelimited = delimitedBy;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            parsedDelimited = DelimitedBy(in fragment);
                            if (FailOps.MλIsFail(parsedDelimited))
                            {
                                cursor.c.Rollback();
                                cursor.c.Restore();
                                delimitedBy = savedDelimited;
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                delimitedBy = parsedDelimited;
                            }
                            sliceStart = cursor.c.RootIndex + 1;
                            cursor.c.Save();
                            savedXml = xmlTag;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            parsedXml = XmlTag(in fragment);
                            if (FailOps.MλIsFail(parsedXml))
                            {
                                cursor.c.Rollback();
                                cursor.c.Restore();
                                xmlTag = savedXml;
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                xmlTag = parsedXml;
                            }
                            cursor.c.CreateSlice(sliceStart, ref slice);
                            // For example, RECORDS followed only by a delimiter that DelimitedBy
                            // accepts yields a node with only delimitedBy set among the three
                            // middle parts.
                            if (fixedOrVariable is not null || delimitedBy is not null || xmlTag is not null)
                            {
                                // Trailing options are tried only in the success case, and their
                                // failure does not fail the rule.
                                cursor.c.Save();
                                savedTrailing = trailingOptions;
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                parsedTrailing = RecordSpecOptions(in fragment);
                                if (FailOps.MλIsFail(parsedTrailing))
                                {
                                    cursor.c.Rollback();
                                    cursor.c.Restore();
                                    trailingOptions = savedTrailing;
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    trailingOptions = parsedTrailing;
                                }
                                cursor.c.SyncParent();
                                return CreateRecordFormatInfo(recordsToken, leadingOptions, fixedOrVariable, delimitedBy, xmlTag, trailingOptions);
                            }
                            // One Rollback per middle-part attempt of this pass, made before
                            // deciding whether to retry.
                            cursor.c.Rollback();
                            cursor.c.Rollback();
                            cursor.c.Rollback();
                            // Leading options were already absent, so nothing is left to try; the
                            // outer checkpoint is dropped and the rule fails.
                            if (skippedLeading)
                            {
                                cursor.c.Rollback();
                                break;
                            }
                            // Second pass: the cursor goes back to just after RECORDS and
                            // leadingOptions returns to its saved value.
                            skippedLeading = true;
                            cursor.c.Restore();
                            leadingOptions = savedLeading;
                        }
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
                // RECORDS was missing or neither pass found a middle part.
                cursor.c.Reset(root);
                return null;
            }
            // No cursor was allocated.
            return null;
        }

        /// <summary>
        /// Matches FIXED or VARIABLE followed by an integer constant, testing both keywords against
        /// the same first token. For VARIABLE 10, FIXED fails, VARIABLE matches, and 10 passes the
        /// integer test, so the node holds VARIABLE as the keyword and 10 as the size.
        /// </summary>
        protected virtual OraVariableFixed FixedOrVariableInteger(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var root = 0;
            Token? keyword = null;
            Token? size = null;
            var matched = false;
            var triedVariable = false;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }
                // Marks the keyword token so a failed integer check can Restore to it before
                // VARIABLE is tested.
                cursor.c.Save();
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._FIXED, this, default(RObjectType));
                if (matched)
                {
                    MλMatched(cursor.c.Value);
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            else
            {
                cursor.c.Restore();
            }
            // Runs at most twice, once for FIXED and once for VARIABLE; triedVariable ends it.
            while (true)
            {
                if (matched)
                {
                    // The current token is the keyword that just matched.
                    keyword = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        // The size must be an integer constant token; any other token sends
                        // control to the VARIABLE attempt.
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._INTCON, this, default(RObjectType)))
                        {
                            MλMatched(cursor.c.Value);
                            size = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateFixedOrVariableStatement(keyword, size);
                        }
                        MλFailed(cursor.c.Value);
                    }
                    // Moves back to the keyword so the next test reads the same token again.
                    cursor.c.Restore();
                }
                if (triedVariable)
                {
                    break;
                }
                triedVariable = true;
                // The VARIABLE test reads the current token, which the Restore above moved back to
                // the keyword when FIXED matched but no integer followed.
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._VARIABLE, this, default(RObjectType));
                if (matched)
                {
                    MλMatched(cursor.c.Value);
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            // Neither keyword led to an integer, so the checkpoint is dropped and the cursor goes
            // back to the root.
            cursor.c.Rollback();
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Matches DELIMITED BY followed by a delimiter from StringOrDetectedNewLine, which yields
        /// either a hexadecimal string or a detected newline.
        /// </summary>
        protected virtual OraDelimitedBy DelimitedBy(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var root = 0;
            Token? delimitedToken = null;
            Token? byToken = null;
            var parsedDelimiter = default(Choice<OraHexadecimalString, OraDetectedNewline>);
            var delimiter = default(Choice<OraHexadecimalString, OraDetectedNewline>);
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DELIMITED, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        delimitedToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._BY, this, default(RObjectType)))
                            {
                                MλMatched(cursor.c.Value);
                                byToken = cursor.c.Value;
                                cursor.c.Save();
                                var fragment = cursor.c.CreateFragment();
                                parsedDelimiter = StringOrDetectedNewLine(in fragment);
                                // There is no form without a delimiter, so a sub-rule failure
                                // leads to the Reset below.
                                if (FailOps.MλIsFail(parsedDelimiter))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    delimiter = parsedDelimiter;
                                    // Success also requires one of the choice's two values to be
                                    // non-null. A choice with both values null fails the rule even
                                    // though the sub-rule did not report failure.
                                    if (delimiter.Value1 is not null || delimiter.Value2 is not null)
                                    {
                                        cursor.c.SyncParent();
                                        return CreateDelimitedByStatement(delimitedToken, byToken, delimiter);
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
            // Any missing keyword, missing delimiter or empty choice ends here with the cursor
            // reset.
            cursor.c.Reset(root);
            return null;
        }
    }
}
#nullable disable
