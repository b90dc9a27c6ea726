/*
 * Teradata grammar rules for data type sizes, size arguments and the LONG, XML, JSON and DATASET
 * types. Each rule reads tokens from a Fragment through a cursor and returns an AST node, or null
 * when it does not match. Every rule allocates a cursor from its fragment and records the root
 * index so it can Reset there on failure; before returning a node built on its own cursor it calls
 * SyncParent. Sub-rules run on a fragment made at the cursor after a Save, followed by Rollback on
 * failure or by Sync and Commit on success. Where a method keeps a retries counter, its bit flags
 * let each optional part be dropped and retried only once.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Sql.Parser;

/// <summary>
/// Teradata parser
/// </summary>
public partial class TdParser : SqlParser
{
    /// <summary>
    /// Data type size
    /// </summary>
    /// <param name="s">Fragment</param>
    /// <returns>Parsed SqlDataTypeSize</returns>
    protected override SqlDataTypeSize DataTypeSize(in Fragment<Token> s)
    {
        // Parses a parenthesised size: a left parenthesis, an optional precision argument, an
        // optional comma with a scale argument, then a right parenthesis; any other shape gives
        // null. "(10,2)" matches on the first pass, while "(10)" fails at the comma and then finds
        // the right parenthesis on a retry; if no precision parses, the rest is retried directly
        // after the left parenthesis.
        var cursor = default(CursorForFragment<Token>);
        // Bit 1 marks that the comma-and-scale group has already been dropped, and bit 2 that the
        // precision has already been dropped; each allows one retry.
        var retries = 0U;
        var rootIndex = 0;
        var leftParen = default(Token);
        var precision = default(SqlDataTypeSizeArgument);
        // Comma token
        var comma = default(Token);
        var scale = default(SqlDataTypeSizeArgument);
        var rightParen = default(Token);
        // Snapshots taken before each optional part so a retry can put back the values from before
        // that part was tried.
        var savedPrecision = precision;
        var savedScale = scale;
        var savedComma = comma;
        // enterScale says the comma group should be tried next; enterBacktrack false skips
        // straight to the retry without a precision.
        var enterScale = false;
        var enterBacktrack = true;

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            // An empty fragment cannot hold a size, so the cursor is rewound and null returned.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            leftParen = cursor.c.Value;
            // This checkpoint is the position the precision retry restores to, just after the left
            // parenthesis.
            cursor.c.Save();
            // Clears bit 2, so the precision may still be dropped once.
            retries &= 4294967293U;
            savedPrecision = precision;
            cursor.c.Save();
            // The argument rule runs on a fragment made at the current position; on failure
            // Rollback drops the inner checkpoint, and on success Sync and Commit keep what it
            // read.
            var parsedPrecision = this.DataTypeSizeArgument(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(parsedPrecision))
            {
                cursor.c.Rollback();
                // No precision: skip the scale attempt and go straight to the retry without a
                // precision.
                enterBacktrack = false;
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                precision = parsedPrecision;
                enterScale = true;
            }
        }

        // Outer loop runs at most twice: once with the precision as parsed, and once with it
        // dropped after bit 2 is set.
        while (true)
        {
            if (enterBacktrack)
            {
                var atRightParen = false;
                if (enterScale)
                {
                    // Checkpoint before the comma, used when the comma group is dropped.
                    cursor.c.Save();
                    if (!cursor.c.MoveNext())
                    {
                        // The fragment ended after the precision, so the group is marked as
                        // already dropped and the right parenthesis check runs, whose MoveNext
                        // then fails as well.
                        retries |= 1U;
                        atRightParen = true;
                    }
                    else
                    {
                        // Clears bit 1 so the comma group can still be dropped once.
                        retries &= 4294967294U;
                        savedScale = scale;
                        savedComma = comma;
                        // A token that is not a comma leaves atRightParen false, which sends the
                        // inner loop into its retry without the group.
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(SqlTokens._COMMA, this, default))
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            comma = cursor.c.Value;
                            cursor.c.Save();
                            var parsedScale = this.DataTypeSizeArgument(cursor.c.CreateFragment());
                            if (MatcherOps.MλIsFail(parsedScale))
                            {
                                // A comma without a valid scale also leaves atRightParen false, so
                                // the comma is dropped together with the group.
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                scale = parsedScale;
                                atRightParen = true;
                            }
                        }
                    }
                }

                // Tries the right parenthesis first after the comma group, then, after one
                // Restore, directly after the precision.
                while (true)
                {
                    if (atRightParen && cursor.c.MoveNext())
                    {
                        // Right parenthesis token case
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default))
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            rightParen = cursor.c.Value;
                            cursor.c.SyncParent();
                            // Parts that did not parse are still null here, and this rule always
                            // passes the length unit as null.
                            return CreateDataTypeSize(leftParen, precision, comma, scale, default(SqlLengthUnitBase), rightParen);
                        }
                    }
                    // Group already dropped and the right parenthesis still missing, so this
                    // choice of precision is abandoned.
                    if ((retries & 1U) != 0U)
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    // Go back to before the comma, forget the comma and scale, and look for the
                    // right parenthesis there. For "(10)", the first pass read ")" as a failed
                    // comma, so this retry reads it again as the closing token.
                    cursor.c.Restore();
                    retries |= 1U;
                    scale = savedScale;
                    comma = savedComma;
                    atRightParen = true;
                }
            }

            // Both choices of precision failed, so the rule fails.
            if ((retries & 2U) != 0U)
            {
                cursor.c.Rollback();
                break;
            }
            retries |= 2U;
            // Retry without a precision from just after the left parenthesis; enterScale is set so
            // that a comma and scale, or the right parenthesis, may follow directly.
            cursor.c.Restore();
            precision = savedPrecision;
            enterScale = true;
            enterBacktrack = true;
        }

        // Rewind to the root index recorded at the start before reporting failure.
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Teredata Data type size argument
    /// </summary>
    /// <param name="s">Fragment</param>
    /// <returns>Parsed SqlDataTypeSizeArgument</returns>
    protected override SqlDataTypeSizeArgument DataTypeSizeArgument(in Fragment<Token> s)
    {
        // Tries four alternatives in order and returns the first that matches: whatever the base
        // SQL rule accepts, a lone asterisk, an integer literal with an optional leading minus,
        // and an expression that is a comparison. Because the base rule is asked first, any input
        // it accepts never reaches the Teradata alternatives.
        var cursor = default(CursorForFragment<Token>);
        // Bit 1 marks that the optional minus sign has already been dropped.
        var retries = 0U;
        var rootIndex = 0;
        var baseArgument = default(SqlDataTypeSizeArgument);

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            // The base rule is consulted only when at least one token is present, and it is given
            // the fragment s itself, not a fragment made from this cursor.
            if (cursor.c.MoveNext())
            {
                baseArgument = base.DataTypeSizeArgument(in s);
                if (!MatcherOps.MλIsFail(baseArgument))
                {
                    // The base rule reported how far it read on s itself.
                    return baseArgument;
                }
            }
        }
        // Rewind before the next alternative so that it starts again from the first token.
        cursor.c.Reset(rootIndex);

        var timesToken = default(Token);
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(SqlTokens._TIMES, this, default))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    timesToken = cursor.c.Value;
                    cursor.c.SyncParent();
                    // An asterisk is converted with no sign token.
                    return ConvertFromTokenToTdPrecision(timesToken, null);
                }
            }
        }
        cursor.c.Reset(rootIndex);

        var minus = default(Token);
        var number = default(Token);
        var savedMinus = minus;
        var atNumber = false;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            // Checkpoint before the first token, used when the minus sign is dropped.
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                // Empty fragment: the minus is marked as dropped, so the loop gives up after the
                // number read fails too.
                retries |= 1U;
                atNumber = true;
            }
            else
            {
                retries &= 4294967294U;
                savedMinus = minus;
                // If the first token is not a minus, atNumber stays false and the loop below
                // restores and reads that same token as the number.
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(SqlTokens._MINUS, this, default))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    minus = cursor.c.Value;
                    atNumber = true;
                }
            }
        }
        // Runs at most twice. "-5" matches on the first pass with the minus kept; "5" fails the
        // minus test, is read again after Restore and matches with minus null; anything else fails
        // both passes.
        while (true)
        {
            if (atNumber && cursor.c.MoveNext())
            {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(SqlTokens._INTCON, this, default))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    number = cursor.c.Value;
                    cursor.c.SyncParent();
                    // The number is converted together with its minus token, which is null when no
                    // sign was read.
                    return ConvertFromTokenToTdPrecision(number, minus);
                }
            }
            if ((retries & 1U) != 0U)
                break;
            cursor.c.Restore();
            retries |= 1U;
            minus = savedMinus;
            atNumber = true;
        }
        // Both passes failed, so the checkpoint is dropped and the cursor rewound before the
        // expression alternative.
        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);

        var expression = default(SqlExpr);
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            // Last alternative: a full expression parsed from the first token.
            var parsedExpression = this.Expression(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(parsedExpression))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                // Commit happens before the kind check, so a result that is not a comparison is
                // undone only by the Reset after this block.
                expression = parsedExpression;
                // This is used to prevent a General Expression from being matched.
                if (expression is SqlComparisonOperation)
                {
                    cursor.c.SyncParent();
                    return CreatePrecisionNonNumericLiteral(expression);
                }
            }
        }
        cursor.c.Reset(rootIndex);

        // None of the four alternatives matched.
        return null;
    }

    /// <summary>
    /// The three Long data type as described in Teradata documentation: <br/>
    /// LONG datatype, <br/>
    /// LONG VARCHAR datatype, <br/>
    /// LONG VARGRAPHIC datatype.
    /// </summary>
    /// <param name="s">Fragment</param>
    /// <returns>Parsed TdLongDataType</returns>
    protected virtual TdLongDataType LongDataType(in Fragment<Token> s)
    {
        // Matches the LONG keyword followed by any data type the Type rule accepts, and nothing
        // here limits which type follows. Both parts are required; if either is missing the cursor
        // is rewound and null returned.
        var cursor = default(CursorForFragment<Token>);
        var rootIndex = 0;
        var longToken = default(Token);
        var parsedType = default(SqlDataType);
        var type = default(SqlDataType);

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                // Long token
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(SqlTokens._LONG, this, default))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    longToken = cursor.c.Value;

                    cursor.c.Save();
                    parsedType = this.Type(cursor.c.CreateFragment());
                    if (MatcherOps.MλIsFail(parsedType))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        type = parsedType;
                        cursor.c.SyncParent();
                        return CreateLongDataType(longToken, type);
                    }
                }
            }
        }
        cursor.c.Reset(rootIndex);

        return null;
    }

    /// <summary>
    /// The Xml data type described in Teradata documentation
    /// </summary>
    /// <param name="s">Fragment</param>
    /// <returns>Parsed TdXmlType</returns>
    protected virtual TdXmlType XmlType(in Fragment<Token> s)
    {
        // Matches XML or XMLTYPE, then an optional size and an optional inline length; parts that
        // are missing are passed on as null.
        var cursor = default(CursorForFragment<Token>);
        var rootIndex = 0;
        var keyword = default(Token);
        var parsedSize = default(SqlDataTypeSize);
        var size = default(SqlDataTypeSize);
        var parsedInLineLength = default(TdInLineLength);
        var inLineLength = default(TdInLineLength);
        var savedInLineLength = inLineLength;
        var savedSize = size;
        var inLineLengthParsed = false;

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            // Checkpoint before the keyword, dropped by Rollback if neither keyword matches.
            cursor.c.Save();
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._XML, this, default))
            {
                this.MλMatched(cursor.c.Value);
            }
            else
            {
                this.MλFailed(cursor.c.Value);
                // XMLTYPE is taken from the unqualified Tokens set, unlike XML, which comes from
                // SqlTokens; the failed XML test is reported before this second test.
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._XMLTYPE, this, default))
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
            }
            keyword = cursor.c.Value;

            // Outer checkpoint for the optional size; the inner one below belongs to the sub-rule
            // call.
            cursor.c.Save();
            savedSize = size;
            cursor.c.Save();
            parsedSize = this.DataTypeSize(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(parsedSize))
            {
                // No size: drop the inner checkpoint, restore to before the attempt and keep size
                // null.
                cursor.c.Rollback();
                cursor.c.Restore();
                size = savedSize;
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                size = parsedSize;
            }

            // The same outer and inner checkpoint pair is used for the inline length, but its
            // Restore happens after this block.
            cursor.c.Save();
            savedInLineLength = inLineLength;
            cursor.c.Save();
            parsedInLineLength = this.InLineLength(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(parsedInLineLength))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                inLineLength = parsedInLineLength;
                inLineLengthParsed = true;
            }
        }

        // A missing inline length is undone here, after the block, by restoring its outer
        // checkpoint.
        if (!inLineLengthParsed)
        {
            cursor.c.Restore();
            inLineLength = savedInLineLength;
        }
        cursor.c.SyncParent();
        // Only the keyword is required, so a node is built whether or not either optional part
        // parsed.
        return CreateXmlType(keyword, size, inLineLength);
    }

    /// <summary>
    /// The Json type as described in Teradata documentation
    /// </summary>
    /// <param name="s">Fragment</param>
    /// <returns>Parsed TdJsonType</returns>
    protected virtual TdJsonType JsonType(in Fragment<Token> s)
    {
        // Matches JSON followed by three optional parts in a fixed order: a size, an inline
        // length, and a character set or storage format phrase. Each part that fails is undone and
        // left null; for example, JSON followed only by a parenthesised size yields a node with
        // just the keyword and size set.
        var cursor = default(CursorForFragment<Token>);
        var rootIndex = 0;
        var keyword = default(Token);
        var parsedSize = default(SqlDataTypeSize);
        var size = default(SqlDataTypeSize);
        var parsedInLineLength = default(TdInLineLength);
        var inLineLength = default(TdInLineLength);
        var parsedFormat = default(TdCharacterSetOrStorageFormat);
        var format = default(TdCharacterSetOrStorageFormat);
        var savedFormat = format;
        var savedInLineLength = inLineLength;
        var savedSize = size;
        var formatParsed = false;

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(SqlTokens._JSON, this, default))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            keyword = cursor.c.Value;

            cursor.c.Save();
            savedSize = size;
            cursor.c.Save();
            // This is the same DataTypeSize rule used elsewhere, so both the precision form and
            // the precision-with-scale form are accepted here.
            parsedSize = this.DataTypeSize(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(parsedSize))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
                size = savedSize;
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                size = parsedSize;
            }

            cursor.c.Save();
            savedInLineLength = inLineLength;
            cursor.c.Save();
            parsedInLineLength = this.InLineLength(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(parsedInLineLength))
            {
                // On failure the cursor goes back to before the inline length, so the format
                // phrase is tried from that point.
                cursor.c.Rollback();
                cursor.c.Restore();
                inLineLength = savedInLineLength;
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                inLineLength = parsedInLineLength;
            }

            cursor.c.Save();
            savedFormat = format;
            cursor.c.Save();
            // Accepts either a character set phrase or a storage format, with the character set
            // tried first.
            parsedFormat = this.CharacterSetOrStorage(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(parsedFormat))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                format = parsedFormat;
                formatParsed = true;
            }
        }

        // A missing format phrase is undone after the block, in the same way as the inline length
        // in XmlType.
        if (!formatParsed)
        {
            cursor.c.Restore();
            format = savedFormat;
        }
        cursor.c.SyncParent();
        return CreateJsonType(keyword, size, inLineLength, format);
    }

    /// <summary>
    /// The Dataset data type as described in Teradata documentation
    /// </summary>
    /// <param name="s">Fragment</param>
    /// <returns>Parsed TdDatasetType</returns>
    protected virtual TdDatasetType DatasetType(in Fragment<Token> s)
    {
        // Matches DATASET, an optional size, an optional inline length, a required storage format
        // and an optional character set phrase. When the storage format does not parse, the rule
        // backtracks by dropping first the inline length and then the size, retrying the storage
        // format each time; it returns null only when no combination yields a storage format.
        var cursor = default(CursorForFragment<Token>);
        // Bit 2 marks the inline length as already dropped in the current pass, and bit 4 marks
        // the size as dropped; each drop happens once.
        var retries = 0U;
        var rootIndex = 0;
        var keyword = default(Token);
        var parsedSize = default(SqlDataTypeSize);
        var size = default(SqlDataTypeSize);
        var parsedInLineLength = default(TdInLineLength);
        var inLineLength = default(TdInLineLength);
        var parsedStorageFormat = default(TdStorageFormat);
        var storageFormat = default(TdStorageFormat);
        var parsedCharacterSet = default(TdAbstractCharacterDataType);
        var characterSet = default(TdAbstractCharacterDataType);
        var savedCharacterSet = characterSet;
        var savedInLineLength = inLineLength;
        var savedSize = size;
        var characterSetParsed = false;

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._DATASET, this, default))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            keyword = cursor.c.Value;

            cursor.c.Save();
            // Clears bit 4 so the size can still be dropped once.
            retries &= 4294967291U;
            savedSize = size;
            cursor.c.Save();
            parsedSize = this.DataTypeSize(cursor.c.CreateFragment());
            // Kept as a flag because the loop below uses a missing size to trigger its retry.
            var sizeParsed = !MatcherOps.MλIsFail(parsedSize);
            if (!sizeParsed)
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                size = parsedSize;
            }

            var storageFormatParsed = false;
            // Outer loop: one pass with the size kept, then at most one pass with it dropped. If
            // the size was absent from the start, the first pass already runs without it and there
            // is no second pass.
            while (!storageFormatParsed)
            {
                // Reached on the first pass when no size parsed, or on a later pass after the
                // storage format failed; the size is dropped only once.
                if (!sizeParsed)
                {
                    if ((retries & 4U) != 0U)
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    retries |= 4U;
                    cursor.c.Restore();
                    size = savedSize;
                }

                cursor.c.Save();
                // Clears bit 2 at the start of each pass, so the inline length may be dropped
                // again after the size has been dropped.
                retries &= 4294967293U;
                savedInLineLength = inLineLength;
                cursor.c.Save();
                parsedInLineLength = this.InLineLength(cursor.c.CreateFragment());
                var inLineLengthParsed = !MatcherOps.MλIsFail(parsedInLineLength);
                if (!inLineLengthParsed)
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    inLineLength = parsedInLineLength;
                }

                // Inner loop: try the storage format with the inline length kept, then once more
                // with it dropped.
                while (true)
                {
                    if (!inLineLengthParsed)
                    {
                        if ((retries & 2U) != 0U)
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        retries |= 2U;
                        cursor.c.Restore();
                        inLineLength = savedInLineLength;
                    }

                    cursor.c.Save();
                    parsedStorageFormat = this.StorageFormat(cursor.c.CreateFragment());
                    if (MatcherOps.MλIsFail(parsedStorageFormat))
                    {
                        cursor.c.Rollback();
                        // Forces the next inner pass to drop the inline length before retrying.
                        inLineLengthParsed = false;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        storageFormat = parsedStorageFormat;
                        storageFormatParsed = true;
                        break;
                    }
                }

                // Marks the size as missing so that, if no storage format was found, the next
                // outer pass drops it. Trace: size, inline length and a failing storage format
                // lead to retries after the size alone, then after the keyword with an inline
                // length, then after the keyword alone, before the rule gives up.
                sizeParsed = false;
            }

            // After the keyword, the storage format is the one required part.
            if (!storageFormatParsed)
            {
                cursor.c.Reset(rootIndex);
                return null;
            }

            cursor.c.Save();
            savedCharacterSet = characterSet;
            cursor.c.Save();
            // The trailing character set phrase is optional; when it is missing, it is undone
            // after the block.
            parsedCharacterSet = this.CharacterSetPhrase(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(parsedCharacterSet))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                characterSet = parsedCharacterSet;
                characterSetParsed = true;
            }
        }

        if (!characterSetParsed)
        {
            cursor.c.Restore();
            characterSet = savedCharacterSet;
        }
        cursor.c.SyncParent();
        // Size, inline length and character set are null when they did not parse.
        return CreateDatasetType(keyword, size, inLineLength, storageFormat, characterSet);
    }

    /// <summary>
    /// The character set or storage format phrase
    /// </summary>
    /// <param name="s">Fragment</param>
    /// <returns>Parsed TdCharacterSetOrStorageFormat</returns>
    protected virtual TdCharacterSetOrStorageFormat CharacterSetOrStorage(in Fragment<Token> s)
    {
        // Two alternatives are tried in order from the same start: a character set phrase, then a
        // storage format, each wrapped by its own CreateCharacterSetOrStorageFormat overload. When
        // the input could start either one, the character set wins; null is returned if neither
        // parses.
        var cursor = default(CursorForFragment<Token>);
        var rootIndex = 0;

        var parsedCharacterSet = default(TdAbstractCharacterDataType);
        var characterSet = default(TdAbstractCharacterDataType);

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            parsedCharacterSet = this.CharacterSetPhrase(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(parsedCharacterSet))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                characterSet = parsedCharacterSet;
                cursor.c.SyncParent();
                return CreateCharacterSetOrStorageFormat(characterSet);
            }
        }
        // Rewind so that the storage format is tried from the first token.
        cursor.c.Reset(rootIndex);

        var parsedStorageFormat = default(TdStorageFormat);
        var storageFormat = default(TdStorageFormat);

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            parsedStorageFormat = this.StorageFormat(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(parsedStorageFormat))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                storageFormat = parsedStorageFormat;
                cursor.c.SyncParent();
                return CreateCharacterSetOrStorageFormat(storageFormat);
            }
        }
        cursor.c.Reset(rootIndex);

        return null;
    }
}
