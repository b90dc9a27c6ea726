/*
 * Parses parts of a table definition's index clauses: a WITH TIES AVG form placed in front of the
 * inherited WITH TIES rule, a choice among index and partition clauses, the PRIMARY TIME INDEX
 * clause, and each option inside that clause. Every rule follows the same recursive-descent
 * pattern. It allocates a cursor over a token fragment, tests tokens with MλMatch, and hands
 * sub-fragments to other rules. On success it calls SyncParent and then builds an AST node through
 * a Create method. A failed attempt rolls back or resets the cursor to where the rule began, so
 * the next alternative starts from the same token. Alternatives are tried in a fixed order and the
 * first success wins; optional pieces are tried first and retried without them when what follows
 * fails.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// Tries the three-token sequence WITH TIES AVG before the inherited rule. Any mismatch,
        /// and any missing token, ends at the reset below and hands the same fragment to
        /// base.WithTies. For example, WITH TIES followed by a token other than AVG is left
        /// entirely to the base rule, as if this override had read nothing.
        /// </summary>
        protected override SqlWithTies WithTies(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int start = 0;
            Token withToken = null;
            Token tiesToken = null;
            Token avgToken = null;
            // When MλAlloc succeeds, start records the cursor's root index. Every failed path in
            // this method resets to that position before deferring.
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // Each token step advances with MoveNext and treats a null value the same as a
                    // mismatch. The outcome is reported through MλFailed or MλMatched. Only the
                    // innermost success, after AVG, returns.
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._WITH, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        withToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._TIES, this, default(RObjectType)))
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                tiesToken = cursor.c.Value;
                                if (cursor.c.MoveNext())
                                {
                                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._AVG, this, default(RObjectType)))
                                    {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        avgToken = cursor.c.Value;
                                        // SyncParent is called on every successful return in this
                                        // file just before the node is built; failed paths skip it
                                        // and reset instead.
                                        cursor.c.SyncParent();
                                        return CreateWithTies(withToken, tiesToken, avgToken);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached on any mismatch or when no cursor was allocated; the reset undoes the tokens
            // read here before the base rule sees the fragment.
            cursor.c.Reset(start);
            return base.WithTies(in s);
        }
        /// <summary>
        /// Ordered choice over seven rules: PrimaryIndex, UniqueIndex, Index, NoPrimaryIndex,
        /// PrimaryAMP, PartitionBy and PrimaryTimeIndex. Each attempt saves the cursor and passes a
        /// fresh fragment to the sub-rule. A failure rolls back; a success syncs, commits and
        /// returns the sub-rule's node. So the first rule that succeeds decides the result, and
        /// later rules are never tried for that input. If all seven fail, the method resets and
        /// returns null.
        /// </summary>
        private TdIndexDefinitionOrPartition IndexDefinitionOrPartition(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int start = 0;
            Fragment<Token> fragment;
            TdPrimaryIndex primaryIndex = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                // This Save is closed by exactly one Rollback or Commit below, chosen by whether
                // MλIsFail rejects the sub-rule's result.
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                primaryIndex = PrimaryIndex(in fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(primaryIndex))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return primaryIndex;
                }
            }
            // Resetting to start before the next alternative makes each rule in the chain begin at
            // the same token as the first one did.
            cursor.c.Reset(start);
            TdIndex uniqueIndex = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                uniqueIndex = UniqueIndex(in fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(uniqueIndex))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return uniqueIndex;
                }
            }
            cursor.c.Reset(start);
            TdIndex index = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                index = Index(in fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(index))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return index;
                }
            }
            cursor.c.Reset(start);
            TdNoPrimaryIndex noPrimaryIndex = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                noPrimaryIndex = NoPrimaryIndex(in fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(noPrimaryIndex))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return noPrimaryIndex;
                }
            }
            cursor.c.Reset(start);
            TdPrimaryAMP primaryAmp = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                primaryAmp = PrimaryAMP(in fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(primaryAmp))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return primaryAmp;
                }
            }
            cursor.c.Reset(start);
            // PartitionBy comes after all the index forms, so a clause that one of those earlier
            // rules accepts never reaches it.
            TdPartitionBy partitionBy = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                partitionBy = PartitionBy(in fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(partitionBy))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return partitionBy;
                }
            }
            cursor.c.Reset(start);
            // PrimaryTimeIndex is tried last, so input that an earlier rule such as PrimaryIndex
            // also accepts is claimed by that earlier rule.
            TdIndexDefinition primaryTimeIndex = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                primaryTimeIndex = PrimaryTimeIndex(in fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(primaryTimeIndex))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return primaryTimeIndex;
                }
            }
            // No alternative matched; the cursor goes back to where the rule began and null is
            // returned.
            cursor.c.Reset(start);
            return null;
        }
        /// <summary>
        /// Parses PRIMARY TIME INDEX, an optional name, then a parenthesized, comma-separated list
        /// of OptionPrimaryTimeIndex options. The three keywords are required. The name is optional
        /// through backtracking: the body is first tried after a parsed name, then, if the name or
        /// the body after it fails, once more with the name skipped. Example: for PRIMARY TIME
        /// INDEX (HOURS(1)), if Name fails at the parenthesis, the first loop pass goes straight to
        /// the skip branch and the second pass parses the body with name null.
        /// </summary>
        private TdIndexDefinition PrimaryTimeIndex(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            bool nameSkipped = false;
            int start = 0;
            Token primaryToken = null;
            Token timeToken = null;
            Token indexToken = null;
            SqlName nameResult = null;
            SqlName name = null;
            Token leftParen = null;
            IList<ITdOptionPrimaryTimeIndex> options = null;
            IList<Token> separators = null;
            Token rightParen = null;
            // savedName and the outer Save below record the state before the optional name, so
            // skipping the name can restore both the cursor and name.
            SqlName savedName = name;
            Fragment<Token> fragment;
            bool parseBody = false;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                // headerMatched becomes true only after PRIMARY, TIME and INDEX match in that
                // order; any earlier failure leaves it false.
                bool headerMatched = false;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._PRIMARY, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        primaryToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._TIME, this, default(RObjectType)))
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                timeToken = cursor.c.Value;
                                if (cursor.c.MoveNext())
                                {
                                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._INDEX, this, default(RObjectType)))
                                    {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        indexToken = cursor.c.Value;
                                        headerMatched = true;
                                    }
                                }
                            }
                        }
                    }
                }
                // Without the full header the rule resets and returns null at once, before
                // attempting the name or body.
                if (!headerMatched)
                {
                    cursor.c.Reset(start);
                    return null;
                }
                // Two saves are taken here. Restore returns to this outer one when the name is
                // skipped. The inner one is closed by the Rollback or Commit of the Name attempt.
                cursor.c.Save();
                nameSkipped = false;
                savedName = name;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                nameResult = Name(ref fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(nameResult))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    name = nameResult;
                    // parseBody stays false when Name fails, so the body is then parsed only once,
                    // after the skip branch restores.
                    parseBody = true;
                }
            }
            // Runs at most two passes: one with the name as parsed, then one with nameSkipped set.
            // If both fail, the rule rolls back, resets and returns null.
            while (true)
            {
                // The body must be LPAR, an option list and RPAR; a mismatch at any step drops to
                // the skip branch below.
                if (parseBody && cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        leftParen = cursor.c.Value;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        // Seq parses OptionPrimaryTimeIndex elements separated by COMMA, filling
                        // options with the elements and separators with the comma tokens, both
                        // through ref. Its own result is checked with the Nullable failure test,
                        // and options is then checked again with the reference-type test; either
                        // failure rolls back.
                        if (FailTest.Nullable.MatcherOps.MλIsFail(Seq<ITdOptionPrimaryTimeIndex, TdParser>(this, ref fragment, new BaseParser.SequenceElementParser<ITdOptionPrimaryTimeIndex, TdParser>((TdParser p, Fragment<Token> s2) => p.OptionPrimaryTimeIndex(in s2)), AnsiTokens._COMMA, ref options, ref separators, false, 0, int.MaxValue)))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(options))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Commit();
                                if (cursor.c.MoveNext())
                                {
                                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType)))
                                    {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        rightParen = cursor.c.Value;
                                        cursor.c.SyncParent();
                                        // All eight pieces go to CreatePrimaryTimeIndex, with name
                                        // null when the name was skipped or never parsed.
                                        return CreatePrimaryTimeIndex(primaryToken, timeToken, indexToken, name, leftParen, options, separators, rightParen);
                                    }
                                }
                            }
                        }
                    }
                }
                // First failure: Restore returns to the outer Save taken right after INDEX, name
                // reverts to savedName, and the body is retried directly after INDEX.
                if (!nameSkipped)
                {
                    nameSkipped = true;
                    cursor.c.Restore();
                    name = savedName;
                    parseBody = true;
                    continue;
                }
                // Both passes failed: the outer save is discarded and the cursor is reset to the
                // rule's start.
                cursor.c.Rollback();
                cursor.c.Reset(start);
                return null;
            }
        }
        /// <summary>
        /// Parses one option inside the parentheses of PRIMARY TIME INDEX. It tries, in order:
        /// TIMESTAMP with a size, a date literal, HOURS with a size, COLUMNS with a parenthesized
        /// name list, and SEQUENCED or NONSEQUENCED with an optional parenthesized number. Each
        /// alternative starts from the position the previous one reset to, and the first success is
        /// returned. When the keyword alternatives all fail, TryRecover gets a last chance before
        /// null is returned.
        /// </summary>
        private ITdOptionPrimaryTimeIndex OptionPrimaryTimeIndex(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            // These flags record which optional piece of the SEQUENCED form has already been
            // dropped, so each backtracking loop below retries without its piece at most once.
            bool rightParenSkipped = false;
            bool numberSkipped = false;
            bool leftParenSkipped = false;
            bool nonSequencedTried = false;
            int start = 0;
            // sequenceStart is kept apart from start because start is overwritten inside the
            // SEQUENCED branch for CreateSlice. The final reset must still return to where that
            // branch began.
            int sequenceStart = 0;
            Token timestampToken = null;
            SqlDataTypeSize timestampSizeResult = null;
            SqlDataTypeSize timestampSize = null;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                // TIMESTAMP followed by a DataTypeSize gives the time-code option. If the size
                // fails, the attempt rolls back and the date-literal alternative starts from the
                // same place.
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._TIMESTAMP, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        timestampToken = cursor.c.Value;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        timestampSizeResult = DataTypeSize(ref fragment);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(timestampSizeResult))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            timestampSize = timestampSizeResult;
                            cursor.c.SyncParent();
                            return CreateTimeCodePrimaryTimeIndex(timestampToken, timestampSize);
                        }
                    }
                }
            }
            cursor.c.Reset(start);
            SqlDateLiteral zeroDateResult = null;
            SqlDateLiteral zeroDate = null;
            // A bare DateLiteral with no keyword before it is the zero-date option.
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                zeroDateResult = DateLiteral(ref fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(zeroDateResult))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    zeroDate = zeroDateResult;
                    cursor.c.SyncParent();
                    return CreateTimeZeroDatePrimaryTimeIndex(zeroDate);
                }
            }
            cursor.c.Reset(start);
            Token hoursToken = null;
            SqlDataTypeSize hoursSizeResult = null;
            SqlDataTypeSize hoursSize = null;
            // HOURS with a DataTypeSize gives the time-bucket option, built the same way as the
            // TIMESTAMP case.
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._HOURS, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        hoursToken = cursor.c.Value;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        hoursSizeResult = DataTypeSize(ref fragment);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(hoursSizeResult))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            hoursSize = hoursSizeResult;
                            cursor.c.SyncParent();
                            return CreateTimeBucketPrimaryTimeIndex(hoursToken, hoursSize);
                        }
                    }
                }
            }
            cursor.c.Reset(start);
            Token columnsToken = null;
            Token columnsLeftParen = null;
            SqlNameList columnNamesResult = null;
            SqlNameList columnNames = null;
            Token columnsRightParen = null;
            // COLUMNS needs both parentheses around a NameList. A missing RPAR fails the whole
            // alternative rather than returning a partial node.
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._COLUMNS, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        columnsToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType)))
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                columnsLeftParen = cursor.c.Value;
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                columnNamesResult = NameList(ref fragment);
                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(columnNamesResult))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    columnNames = columnNamesResult;
                                    if (cursor.c.MoveNext())
                                    {
                                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType)))
                                        {
                                            this.MλFailed(cursor.c.Value);
                                        }
                                        else
                                        {
                                            this.MλMatched(cursor.c.Value);
                                            columnsRightParen = cursor.c.Value;
                                            cursor.c.SyncParent();
                                            return CreateColumnsPrimaryTimeIndex(columnsToken, columnsLeftParen, columnNames, columnsRightParen);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(start);
            Token sequenceToken = null;
            Token leftParen = null;
            SqlSignedNumericLiteral numberResult = null;
            SqlSignedNumericLiteral number = null;
            Slice<Token> slice = default(Slice<Token>);
            Token rightParen = null;
            // These saved copies let each backtracking loop put its variable back to the value it
            // had before that optional attempt.
            Token savedRightParen = rightParen;
            SqlSignedNumericLiteral savedNumber = number;
            Token savedLeftParen = leftParen;
            // When no cursor can be allocated, no option is found at this position.
            if (!s.MλAlloc(ref cursor))
            {
                return null;
            }
            sequenceStart = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                cursor.c.Save();
                nonSequencedTried = false;
                // The keyword test result is kept in keywordMatched because the outer loop may set
                // it again for NONSEQUENCED and rerun the same body.
                bool keywordMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SEQUENCED, this, default(RObjectType));
                if (keywordMatched)
                {
                    this.MλMatched(cursor.c.Value);
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
                // The outer loop makes at most two passes, first for SEQUENCED and then for
                // NONSEQUENCED once nonSequencedTried is set. The same optional-parenthesis logic
                // builds the node in both cases, with sequenceToken holding whichever keyword
                // matched.
                while (true)
                {
                    if (keywordMatched)
                    {
                        sequenceToken = cursor.c.Value;
                        cursor.c.Save();
                        bool leftParenMatched;
                        // Running out of tokens right after the keyword counts as the paren being
                        // skipped, with leftParen still null, so the all-absent form can still be
                        // accepted.
                        if (!cursor.c.MoveNext())
                        {
                            leftParenSkipped = true;
                            leftParenMatched = true;
                        }
                        else
                        {
                            leftParenSkipped = false;
                            savedLeftParen = leftParen;
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType)))
                            {
                                this.MλFailed(cursor.c.Value);
                                leftParenMatched = false;
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                leftParen = cursor.c.Value;
                                leftParenMatched = true;
                            }
                        }
                        // The middle loop makes a first pass with the LPAR as matched, then a
                        // second pass after Restore with leftParen reverted. This tries the number
                        // and RPAR without a leading parenthesis as well.
                        while (true)
                        {
                            if (leftParenMatched)
                            {
                                cursor.c.Save();
                                numberSkipped = false;
                                savedNumber = number;
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                numberResult = SignedNumericLiteral(ref fragment);
                                bool numberMatched;
                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(numberResult))
                                {
                                    cursor.c.Rollback();
                                    numberMatched = false;
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    number = numberResult;
                                    numberMatched = true;
                                }
                                // The inner loop uses the same pattern. A failed
                                // SignedNumericLiteral goes straight to the skip pass, which
                                // restores to the first of the two Saves and leaves number as
                                // savedNumber.
                                while (true)
                                {
                                    if (numberMatched)
                                    {
                                        // start is moved to one past the current root index and
                                        // becomes the first argument to CreateSlice below.
                                        start = cursor.c.RootIndex + 1;
                                        cursor.c.Save();
                                        bool rightParenMatched;
                                        if (!cursor.c.MoveNext())
                                        {
                                            rightParenSkipped = true;
                                            rightParenMatched = true;
                                        }
                                        else
                                        {
                                            rightParenSkipped = false;
                                            savedRightParen = rightParen;
                                            // RPAR is tested only when an LPAR was taken. Without
                                            // one the attempt fails at once, and the skip pass
                                            // below leaves rightParen as saved.
                                            if (leftParen is null)
                                            {
                                                rightParenMatched = false;
                                            }
                                            else if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType)))
                                            {
                                                this.MλFailed(cursor.c.Value);
                                                rightParenMatched = false;
                                            }
                                            else
                                            {
                                                this.MλMatched(cursor.c.Value);
                                                rightParen = cursor.c.Value;
                                                rightParenMatched = true;
                                            }
                                        }
                                        while (true)
                                        {
                                            if (rightParenMatched)
                                            {
                                                cursor.c.CreateSlice(start, ref slice);
                                                // Only balanced forms are accepted: LPAR, number and
                                                // RPAR all present, or none of them. Example:
                                                // SEQUENCED ( 7 ) gives three non-null pieces. For
                                                // SEQUENCED followed by a comma, LPAR, number and
                                                // RPAR each fail in turn, each skip pass restores,
                                                // and the all-null case returns the keyword alone. A
                                                // mixed combination falls through to the next skip
                                                // or backtrack.
                                                if ((leftParen is not null && number is not null && rightParen is not null) || (leftParen is null && number is null && rightParen is null))
                                                {
                                                    cursor.c.SyncParent();
                                                    return CreateTimeSeriesPrimaryTimeIndex(sequenceToken, leftParen, number, rightParen);
                                                }
                                            }
                                            // Second pass for the RPAR: Restore goes back to the
                                            // Save before it and rightParen reverts, so the
                                            // balance check runs again without it.
                                            if (!rightParenSkipped)
                                            {
                                                cursor.c.Restore();
                                                rightParenSkipped = true;
                                                rightParen = savedRightParen;
                                                rightParenMatched = true;
                                                continue;
                                            }
                                            // Both RPAR passes failed: its save is discarded and
                                            // control falls back to the number loop, which then
                                            // retries without the number.
                                            cursor.c.Rollback();
                                            break;
                                        }
                                    }
                                    // Dropping the number reruns the RPAR search from the position
                                    // before the number attempt, with number back at savedNumber.
                                    if (!numberSkipped)
                                    {
                                        numberSkipped = true;
                                        cursor.c.Restore();
                                        number = savedNumber;
                                        numberMatched = true;
                                        continue;
                                    }
                                    cursor.c.Rollback();
                                    break;
                                }
                            }
                            // With LPAR dropped, the whole number and RPAR search repeats from the
                            // token after the keyword.
                            if (!leftParenSkipped)
                            {
                                cursor.c.Restore();
                                leftParenSkipped = true;
                                leftParen = savedLeftParen;
                                leftParenMatched = true;
                                continue;
                            }
                            // All LPAR choices failed. Rollback and Restore unwind the two Saves
                            // taken after the keyword before the NONSEQUENCED test below.
                            cursor.c.Rollback();
                            cursor.c.Restore();
                            break;
                        }
                    }
                    // Runs once. If the current token is NONSEQUENCED, keywordMatched is set and
                    // the outer loop repeats the optional-parenthesis search for it; otherwise the
                    // failure is reported and the branch ends.
                    if (!nonSequencedTried)
                    {
                        nonSequencedTried = true;
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._NONSEQUENCED, this, default(RObjectType)))
                        {
                            this.MλMatched(cursor.c.Value);
                            keywordMatched = true;
                            continue;
                        }
                        this.MλFailed(cursor.c.Value);
                    }
                    // Neither keyword form produced a node; this Rollback closes the Save taken
                    // after the first MoveNext.
                    cursor.c.Rollback();
                    break;
                }
            }
            // With every alternative failed, the cursor returns to sequenceStart. TryRecover is
            // then called with OptionPrimaryTimeIndexRecovery and the TdTimeCodePrimaryTimeIndex
            // factory. Its result is returned unless MλIsFail rejects it, in which case null is
            // returned.
            cursor.c.Reset(sequenceStart);
            TdTimeCodePrimaryTimeIndex recovered = null;
            recovered = TryRecover<TdTimeCodePrimaryTimeIndex>(in s, OptionPrimaryTimeIndexRecovery, TdTimeCodePrimaryTimeIndex.Factory);
            if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(recovered))
            {
                return recovered;
            }
            return null;
        }
    }
}
