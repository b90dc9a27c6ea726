/*
 * Matches Scala brace-delimited argument lists, comma-separated expression lists, signed literals
 * and interpolated strings, taking a token fragment and returning an AST node, or null on failure.
 * Most methods follow one protocol. They take a cursor with MλAlloc and record the root index, and
 * for each sub-rule they call Save and create a child fragment, then either Rollback on failure or
 * Sync and Commit on success. Success ends with SyncParent and a Create factory call, and failure
 * ends with Reset to the recorded start and a null return. An optional part is handled by trying
 * the longer form first, then restoring and retrying without that part, with bits in a local flags
 * word making each retry happen once. BraceArgumentExprs calls the three-argument Exprs, which
 * calls Expr for each element; SingleExprLiteral calls Literal; and InterpolatedLiteral repeats
 * InterpolatedContent.
 */
namespace Snowflake.SnowConvert.Scala.Parser
{
    public partial class ScalaParser : Zenletia.Common.Tools.Parser.BaseParser<Snowflake.SnowConvert.Scala.AST.SclSource>
    {
        /// <summary>
        /// Matches an opening brace, an optional newline, an expression list from Exprs with
        /// isLambdaParam true, another optional newline and a closing brace, and builds the node
        /// from these five parts with an absent newline left null. The expression list is required,
        /// so if Exprs fails on both passes the result is null. For LBRACE, NL, a, COMMA, b, RBRACE
        /// the newline becomes leadingNewLine and Exprs takes a and b. If the trailing newline
        /// attempt then fails, the first close attempt is skipped and the retry finds RBRACE with
        /// trailingNewLine null.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclBraceArgumentExprs BraceArgumentExprs(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Bit 2 marks that the pass without a leading newline has been tried, and bit 1 that
            // the close attempt without a trailing newline has been tried; each bit is cleared
            // before its optional part is first attempted.
            uint flags = 0;
            int start = 0;
            Zenletia.Parsers.Coco.Token openBrace = null;
            Zenletia.Parsers.Coco.Token newLine = null;
            Zenletia.Parsers.Coco.Token leadingNewLine = null;
            Snowflake.SnowConvert.Scala.AST.SclExprs parsedExprs = null;
            Snowflake.SnowConvert.Scala.AST.SclExprs exprs = null;
            Zenletia.Parsers.Coco.Token closingNewLine = null;
            Zenletia.Parsers.Coco.Token trailingNewLine = null;
            Zenletia.Parsers.Coco.Token closeBrace = null;
            // Restored when a retry drops an optional newline, so that a token matched on the
            // failed pass does not end up in the node.
            Zenletia.Parsers.Coco.Token savedTrailingNewLine = trailingNewLine;
            Zenletia.Parsers.Coco.Token savedLeadingNewLine = leadingNewLine;
            // runBody means the expression list is parsed on this pass, retryClose enters the loop
            // directly in the close-brace retry state, and enterAlternatives decides whether the
            // loop runs at all; a missing opening brace leaves it false, so the method goes
            // straight to the null return.
            bool runBody = false;
            bool retryClose = false;
            bool enterAlternatives = true;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                enterAlternatives = false;
                if (cursor.c.MoveNext())
                {
                    bool isOpen = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LBRACE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!isOpen)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        openBrace = cursor.c.Value;
                        // Save point taken right after the opening brace, before the optional
                        // newline.
                        cursor.c.Save();
                        flags &= 0xfffffffd;
                        savedLeadingNewLine = leadingNewLine;
                        newLine = NewLineAsToken(ref cursor.c);
                        // The loop is entered even when no newline follows the brace; runBody
                        // stays false, so the first pass tries nothing and the bit-2 retry parses
                        // the body without a leading newline.
                        enterAlternatives = true;
                        if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Zenletia.Parsers.Coco.Token>(newLine))
                        {
                            leadingNewLine = newLine;
                            runBody = true;
                        }
                    }
                }
            }
            else
            {
                retryClose = true;
            }
            if (enterAlternatives)
            {
                // Each pass parses the body and then tries the closing brace; a pass repeats only
                // through the bit-2 retry, so there are at most two passes.
                while (true)
                {
                    bool tryClose = retryClose;
                    bool skipFirstClose = retryClose;
                    retryClose = false;
                    if (runBody)
                    {
                        cursor.c.Save();
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                        // Passes true as isLambdaParam, whereas the two-argument Exprs overload
                        // passes false.
                        parsedExprs = Exprs(in fragment, false, true);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Scala.AST.SclExprs>(parsedExprs))
                        {
                            // No close attempt follows a failed body, because tryClose is still
                            // false; control falls through to the bit-2 retry or to the null
                            // return.
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            exprs = parsedExprs;
                            cursor.c.Save();
                            // Cleared on each successful body, so the second pass gets its own
                            // trailing-newline retry.
                            flags &= 0xfffffffe;
                            savedTrailingNewLine = trailingNewLine;
                            closingNewLine = NewLineAsToken(ref cursor.c);
                            tryClose = true;
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Zenletia.Parsers.Coco.Token>(closingNewLine))
                            {
                                // Without a newline the first close attempt is skipped, and the
                                // loop goes straight to the retry, which restores the cursor and
                                // looks for the brace directly.
                                skipFirstClose = true;
                            }
                            else
                            {
                                trailingNewLine = closingNewLine;
                            }
                        }
                    }
                    if (tryClose)
                    {
                        while (true)
                        {
                            // A token that is not RBRACE, or no token at all, falls through to the
                            // retry logic below.
                            if (!skipFirstClose && cursor.c.MoveNext())
                            {
                                bool isClose = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RBRACE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                                if (!isClose)
                                {
                                    this.MλFailed(cursor.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(cursor.c.Value);
                                    closeBrace = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return CreateBraceArgumentExprs(openBrace, leadingNewLine, exprs, trailingNewLine, closeBrace);
                                }
                            }
                            skipFirstClose = false;
                            // On the first failure the method restores, drops the trailing newline
                            // and tries the brace once more; on the second failure it abandons
                            // this pass.
                            if ((flags & 1) == 0)
                            {
                                flags |= 1;
                                cursor.c.Restore();
                                trailingNewLine = savedTrailingNewLine;
                                continue;
                            }
                            cursor.c.Rollback();
                            break;
                        }
                    }
                    // Retries the whole body once, after restoring the cursor and resetting
                    // leadingNewLine. If a newline was taken but Exprs then failed, this pass lets
                    // Exprs start where that newline was.
                    if ((flags & 2) == 0)
                    {
                        flags |= 2;
                        cursor.c.Restore();
                        leadingNewLine = savedLeadingNewLine;
                        runBody = true;
                        continue;
                    }
                    cursor.c.Rollback();
                    break;
                }
            }
            // Reached when the opening brace is missing or both passes fail.
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Runs the three-argument Exprs with isLambdaParam false on a child fragment and commits
        /// only when it succeeds; the result is passed through unchanged, and on failure the cursor
        /// is reset to the start index and null is returned.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclExprs Exprs(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, bool allowParamNewLine)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int start = 0;
            Snowflake.SnowConvert.Scala.AST.SclExprs parsed = null;
            Snowflake.SnowConvert.Scala.AST.SclExprs result = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                parsed = Exprs(in fragment, allowParamNewLine, false);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Scala.AST.SclExprs>(parsed))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    result = parsed;
                    cursor.c.SyncParent();
                    return result;
                }
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Matches one or more Expr elements, separated by a comma and a NewLineSeqAsToken result,
        /// followed by an optional trailing comma with its own newline sequence. exprList holds the
        /// elements, commas holds every comma including a trailing one, and newLineLists holds one
        /// entry per accepted comma, so for a, b, c the three lists have 3, 2 and 2 entries. The
        /// first Expr is required; when it fails, firstFailed skips the trailing-comma fallback and
        /// null is returned. Both boolean arguments are passed unchanged to every Expr call.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclExprs Exprs(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, bool allowParamNewLine, bool isLambdaParam)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Bit 1 is set once the end of input has been reached after the list or the
            // trailing-comma fallback has run, so that fallback runs at most once.
            uint flags = 0;
            int start = 0;
            Snowflake.SnowConvert.Scala.AST.SclExpr firstExpr = null;
            System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclExpr> exprList = null;
            System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas = null;
            System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> newLines = null;
            System.Collections.Generic.IList<System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token>> newLineLists = null;
            Snowflake.SnowConvert.Scala.AST.SclExpr nextExpr = null;
            System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> trailingNewLines = null;
            // Hold the list lengths taken before a speculative step, so a failed step can be
            // undone by truncating the lists with SetLength.
            CommaMark<int, int> commaMark = null;
            ExprMark<int, int, int> exprMark = null;
            bool matched = false;
            bool firstFailed = false;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                firstExpr = Expr(in fragment, allowParamNewLine, isLambdaParam);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Scala.AST.SclExpr>(firstExpr))
                {
                    cursor.c.Rollback();
                    firstFailed = true;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Snowflake.SnowConvert.Scala.AST.SclExpr, Snowflake.SnowConvert.Scala.AST.SclExpr>(ref exprList, firstExpr);
                    bool exhausted = false;
                    // Each iteration tries a comma, then a newline sequence, then an Expr; the
                    // counts are recorded before the comma, so a failure at any of the three steps
                    // can be unwound.
                    while (true)
                    {
                        cursor.c.Save();
                        if (!cursor.c.MoveNext())
                        {
                            // Running out of tokens here means nothing was appended in this
                            // iteration, so the truncation below is skipped.
                            exhausted = true;
                            break;
                        }
                        // Recorded after a token is known to exist but before the comma is added;
                        // after a and b with one comma between them, the mark is exprList 2,
                        // newLineLists 1, commas 1.
                        exprMark = new ExprMark<int, int, int>(exprList == null ? 0 : exprList.Count, newLineLists == null ? 0 : newLineLists.Count, commas == null ? 0 : commas.Count);
                        bool isComma = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._COMMA, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                        if (!isComma)
                        {
                            this.MλFailed(cursor.c.Value);
                            break;
                        }
                        this.MλMatched(cursor.c.Value);
                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Zenletia.Parsers.Coco.Token, Zenletia.Parsers.Coco.Token>(ref commas, cursor.c.Value);
                        newLines = NewLineSeqAsToken(ref cursor.c);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token>>(newLines))
                        {
                            break;
                        }
                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token>, System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token>>(ref newLineLists, newLines);
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        nextExpr = Expr(in fragment, allowParamNewLine, isLambdaParam);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Scala.AST.SclExpr>(nextExpr))
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Snowflake.SnowConvert.Scala.AST.SclExpr, Snowflake.SnowConvert.Scala.AST.SclExpr>(ref exprList, nextExpr);
                        // This second Commit matches the Save taken at the top of the iteration,
                        // keeping the whole comma, newline and Expr step.
                        cursor.c.Commit();
                    }
                    // A break leaves a partial step, and truncating to exprMark removes the comma
                    // and newline list added before the step failed. For a, b, followed by
                    // something that is not an expression, commas goes back from 2 to 1.
                    if (!exhausted)
                    {
                        Zenletia.Matchine.Runtime.MatcherOps.SetLength<Snowflake.SnowConvert.Scala.AST.SclExpr>(exprList, exprMark.expr);
                        Zenletia.Matchine.Runtime.MatcherOps.SetLength<System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token>>(newLineLists, exprMark.nlsList);
                        Zenletia.Matchine.Runtime.MatcherOps.SetLength<Zenletia.Parsers.Coco.Token>(commas, exprMark.comma);
                    }
                    // Rolls back the unfinished iteration's Save and takes a fresh one before
                    // looking for a trailing comma.
                    cursor.c.Rollback();
                    cursor.c.Save();
                    // When no token is left after the list, the list is accepted as it is, and bit
                    // 1 is set so the fallback below does not run.
                    if (!cursor.c.MoveNext())
                    {
                        flags |= 1;
                        matched = true;
                    }
                    else
                    {
                        flags &= 0xfffffffe;
                        // Lengths before the trailing comma, used to drop it when no comma follows
                        // or its newline sequence fails.
                        commaMark = new CommaMark<int, int>(newLineLists == null ? 0 : newLineLists.Count, commas == null ? 0 : commas.Count);
                        bool isTrailingComma = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._COMMA, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                        if (!isTrailingComma)
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Zenletia.Parsers.Coco.Token, Zenletia.Parsers.Coco.Token>(ref commas, cursor.c.Value);
                            trailingNewLines = NewLineSeqAsToken(ref cursor.c);
                            if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token>>(trailingNewLines))
                            {
                                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token>, System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token>>(ref newLineLists, trailingNewLines);
                                matched = true;
                            }
                        }
                    }
                }
            }
            // When the trailing comma is absent or incomplete, the method restores once, truncates
            // commas and newLineLists to commaMark, and accepts the list without that comma.
            if (!matched && !firstFailed)
            {
                if ((flags & 1) == 0)
                {
                    cursor.c.Restore();
                    flags |= 1;
                    Zenletia.Matchine.Runtime.MatcherOps.SetLength<System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token>>(newLineLists, commaMark.nlsList);
                    Zenletia.Matchine.Runtime.MatcherOps.SetLength<Zenletia.Parsers.Coco.Token>(commas, commaMark.comma);
                    matched = true;
                }
                else
                {
                    cursor.c.Rollback();
                }
            }
            if (matched)
            {
                cursor.c.SyncParent();
                return CreateExprs(exprList, commas, newLineLists);
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Parses a literal with Literal on a child fragment and wraps it with
        /// CreateSingleExprLiteral; only the literal token that Literal returns is passed on, not
        /// any sign it matched.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclSingleExprLiteral SingleExprLiteral(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int start = 0;
            Zenletia.Parsers.Coco.Token parsed = null;
            Zenletia.Parsers.Coco.Token literal = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                parsed = Literal(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Zenletia.Parsers.Coco.Token>(parsed))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    literal = parsed;
                    cursor.c.SyncParent();
                    return CreateSingleExprLiteral(literal);
                }
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Matches an IPSTRING token followed by one or more InterpolatedContent items, and builds
        /// the node from the start token and the item list. Bit 1 turns on after the first accepted
        /// item; with zero items the method resets and returns null even though IPSTRING matched.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclInterpolation InterpolatedLiteral(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint flags = 0;
            int start = 0;
            Zenletia.Parsers.Coco.Token stringStart = null;
            Snowflake.SnowConvert.Scala.AST.SclInterpolationItem item = null;
            System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclInterpolationItem> items = null;
            int itemCount = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isStringStart = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._IPSTRING, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!isStringStart)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        stringStart = cursor.c.Value;
                        flags &= 0xfffffffe;
                        itemCount = items == null ? 0 : items.Count;
                        // Takes items until InterpolatedContent fails; the failed attempt is
                        // rolled back, so the cursor stays after the last accepted item.
                        while (true)
                        {
                            cursor.c.Save();
                            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                            item = InterpolatedContent(in fragment);
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Scala.AST.SclInterpolationItem>(item))
                            {
                                cursor.c.Rollback();
                                break;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();
                            Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Snowflake.SnowConvert.Scala.AST.SclInterpolationItem, Snowflake.SnowConvert.Scala.AST.SclInterpolationItem>(ref items, item);
                            flags |= 1;
                            itemCount = items == null ? 0 : items.Count;
                        }
                        if ((flags & 1) != 0)
                        {
                            // itemCount is the length after the last accepted item, so every
                            // accepted item is kept.
                            Zenletia.Matchine.Runtime.MatcherOps.SetLength<Snowflake.SnowConvert.Scala.AST.SclInterpolationItem>(items, itemCount);
                            cursor.c.SyncParent();
                            return CreateInterpolation(stringStart, items);
                        }
                    }
                }
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Tries three alternatives in order, resetting to the start index between them: an
        /// IPSTRINGTEXT token followed by an Ident, a lone IPSTRINGTEXT or CLOSEIPSTRING token, and
        /// a braced Block. The text-plus-identifier form comes first so that such a pair becomes
        /// one item rather than the text alone with the identifier left for the next item. The
        /// alternatives share one flags word, with bit 1 used by the second and bit 2 by the third.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclInterpolationItem InterpolatedContent(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint flags = 0;
            int start = 0;
            Zenletia.Parsers.Coco.Token textToken = null;
            Snowflake.SnowConvert.Scala.AST.SclIdent parsedIdent = null;
            Snowflake.SnowConvert.Scala.AST.SclIdent ident = null;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isText = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._IPSTRINGTEXT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!isText)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        textToken = cursor.c.Value;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        // If no identifier follows, this alternative fails and the same text token
                        // is tried again by the next one.
                        parsedIdent = Ident(in fragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Scala.AST.SclIdent>(parsedIdent))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            ident = parsedIdent;
                            cursor.c.SyncParent();
                            return CreateInterpolatedId(textToken, ident);
                        }
                    }
                }
            }
            cursor.c.Reset(start);

            // Second alternative: a single token that is either string text or the closing
            // interpolation token.
            Zenletia.Parsers.Coco.Token stringToken = null;
            bool tryAlternative = true;
            bool matchedString = false;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    tryAlternative = false;
                }
                else
                {
                    cursor.c.Save();
                    flags &= 0xfffffffe;
                    bool isText = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._IPSTRINGTEXT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!isText)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        matchedString = true;
                    }
                }
            }
            else
            {
                cursor.c.Restore();
            }
            // The closing-token test reuses the token already read, with no further MoveNext, and
            // bit 1 lets it run only once.
            if (tryAlternative && !matchedString)
            {
                if ((flags & 1) == 0)
                {
                    flags |= 1;
                    bool isClose = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._CLOSEIPSTRING, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (isClose)
                    {
                        this.MλMatched(cursor.c.Value);
                        matchedString = true;
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
                if (!matchedString)
                {
                    cursor.c.Rollback();
                }
            }
            if (matchedString)
            {
                // Takes whichever token passed, text or closing.
                stringToken = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateInterpolatedString(stringToken);
            }
            cursor.c.Reset(start);

            // Third alternative: LBRACE, an optional Block and RBRACE; the node gets a null block
            // when none is kept.
            Zenletia.Parsers.Coco.Token openBrace = null;
            Snowflake.SnowConvert.Scala.AST.SclBlock parsedBlock = null;
            Snowflake.SnowConvert.Scala.AST.SclBlock block = null;
            Zenletia.Parsers.Coco.Token closeBrace = null;
            Snowflake.SnowConvert.Scala.AST.SclBlock savedBlock = block;
            bool tryClose = false;
            bool skipFirstClose = false;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isOpen = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LBRACE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!isOpen)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        openBrace = cursor.c.Value;
                        // Save point taken right after the opening brace, before the block.
                        cursor.c.Save();
                        flags &= 0xfffffffd;
                        savedBlock = block;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        parsedBlock = Block(in fragment);
                        tryClose = true;
                        // A failed Block skips the first close attempt, so the retry looks for
                        // RBRACE straight away with block null; this is how a brace pair with no
                        // parsable block is accepted.
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Scala.AST.SclBlock>(parsedBlock))
                        {
                            cursor.c.Rollback();
                            skipFirstClose = true;
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            block = parsedBlock;
                        }
                    }
                }
            }
            else
            {
                tryClose = true;
                skipFirstClose = true;
            }
            if (tryClose)
            {
                while (true)
                {
                    if (!skipFirstClose && cursor.c.MoveNext())
                    {
                        bool isClose = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RBRACE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                        if (!isClose)
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            closeBrace = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateInterpolatedBlock(openBrace, block, closeBrace);
                        }
                    }
                    skipFirstClose = false;
                    // Runs only once: it restores, drops any parsed block and tries RBRACE again,
                    // which also covers a block that parsed but was not followed by RBRACE.
                    if ((flags & 2) == 0)
                    {
                        flags |= 2;
                        cursor.c.Restore();
                        block = savedBlock;
                        continue;
                    }
                    cursor.c.Rollback();
                    break;
                }
            }
            // All three alternatives failed.
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Matches an optional sign and a literal token, trying MINUS then a literal, PLUS then a
        /// literal, and finally an unsigned literal. The next token is accepted when the
        /// Literal(token, sign) overload does not report failure, and only that token is returned,
        /// not the sign. For -5 the first try succeeds. For 7 both the MINUS and PLUS tests fail,
        /// and the unsigned try reads 7 with sign null.
        /// </summary>
        private Zenletia.Parsers.Coco.Token Literal(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Bit 1 marks that the PLUS test has run, and bit 2 that the unsigned attempt has run
            // or that there was no token.
            uint flags = 0;
            int start = 0;
            Zenletia.Parsers.Coco.Token sign = null;
            Zenletia.Parsers.Coco.Token literal = null;
            Zenletia.Parsers.Coco.Token savedSign = sign;
            bool skipLiteral = false;
            bool skipRestore = false;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                // An empty fragment sets bit 2 at once, so the loop makes one failing literal
                // attempt and then rolls back.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Restore();
                    flags |= 2;
                }
                else
                {
                    flags &= 0xfffffffd;
                    savedSign = sign;
                    flags &= 0xfffffffe;
                    bool isMinus = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._MINUS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!isMinus)
                    {
                        this.MλFailed(cursor.c.Value);
                        // With no MINUS, both the literal attempt and the restore are skipped, so
                        // the PLUS test below checks the same token that just failed MINUS.
                        skipLiteral = true;
                        skipRestore = true;
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        sign = cursor.c.Value;
                    }
                }
            }
            else
            {
                skipLiteral = true;
            }
            while (true)
            {
                if (!skipLiteral && cursor.c.MoveNext() && !Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Zenletia.Parsers.Coco.Token>(Literal(cursor.c.Value, sign)))
                {
                    literal = cursor.c.Value;
                    cursor.c.SyncParent();
                    return literal;
                }
                // After a failed attempt the cursor is restored; if bit 2 is already set, every
                // alternative has been tried and the method gives up.
                if (!skipRestore)
                {
                    if ((flags & 2) != 0)
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Restore();
                }
                skipLiteral = false;
                skipRestore = false;
                // PLUS is tested only once; on a match the loop reads the following token as the
                // literal, with sign set to the PLUS token.
                if ((flags & 1) == 0)
                {
                    flags |= 1;
                    bool isPlus = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._PLUS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (isPlus)
                    {
                        this.MλMatched(cursor.c.Value);
                        sign = cursor.c.Value;
                        continue;
                    }
                    this.MλFailed(cursor.c.Value);
                }
                // Last alternative: restore the cursor, clear the sign and read the literal from
                // the saved point.
                if ((flags & 2) == 0)
                {
                    flags |= 2;
                    cursor.c.Restore();
                    sign = savedSign;
                    continue;
                }
                cursor.c.Rollback();
                break;
            }
            cursor.c.Reset(start);
            return null;
        }
    }
}
