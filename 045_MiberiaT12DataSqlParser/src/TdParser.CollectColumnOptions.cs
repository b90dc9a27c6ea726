/*
 * Parses the collect column options grammar: each private method handles the rule named in its
 * region header and returns an AST node, or null when nothing matches. CollectColumnOptions tries
 * four forms in order. The multiple-data form wraps a comma-separated list of sequence-data items,
 * each made of an optional PARTITION and an optional single-data item. Single data is an optional
 * expression, an optional name and an optional as-statistics tail handled by
 * CollectColumnAsStatistics. Every method uses the same cursor pattern: allocate a cursor from the
 * incoming fragment, record its root index, Save before a sub-parse, then either Rollback on
 * failure or Sync and Commit on success, call SyncParent before returning a node, and Reset to the
 * start index when giving up. Optional elements are tried in their longer form first, and bit
 * flags in a local state word drive the fallback to shorter forms.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using MatchFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableMatchFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        #region ::= <collect column options> 
        /// <summary>
        /// Ordered choice: the first alternative that returns a non-failing node wins and later
        /// ones are never tried, so input accepted as multiple data or single data never reaches
        /// the partition or statistics forms. Returns null when all four fail.
        /// </summary>
        private TdCollectColumnOptions CollectColumnOptions(in Fragment<Token> s) 
        {
            CursorForFragment<Token> cur = default;
            int startIndex = 0;
            Fragment<Token> fragment;

            // <collect column options>  --> <collect column multiple data>
            if (s.MλAlloc(ref cur))
            {
                // The root index is captured for each alternative so that Reset after a failed
                // attempt puts the cursor back where that attempt began before the next
                // alternative allocates.
                startIndex = cur.c.RootIndex;
                // This save point is undone by Rollback when the sub-rule fails; on success, Sync,
                // Commit and SyncParent carry the consumed position back to the caller's fragment
                // before returning.
                cur.c.Save();
                fragment = cur.c.CreateFragment();
                // Sub-rules receive a fragment created at the saved position rather than the
                // cursor itself.
                var multipleData = this.CollectColumnMultipleData(in fragment);
                if (MatchFailTest.MλIsFail(multipleData))
                    cur.c.Rollback();
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return multipleData;
                }
            }
            // Reset runs whether or not allocation succeeded, so every alternative starts from the
            // same position.
            cur.c.Reset(startIndex);

            // <collect column options>  --> <collect column single data>
            if (s.MλAlloc(ref cur))
            {
                startIndex = cur.c.RootIndex;
                cur.c.Save();
                fragment = cur.c.CreateFragment();
                var singleData = this.CollectColumnSingleData(in fragment);
                if (MatchFailTest.MλIsFail(singleData))
                    cur.c.Rollback();
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return singleData;
                }
            }
            cur.c.Reset(startIndex);

            // <collect column options>  --> <collect column partition>
            if (s.MλAlloc(ref cur))
            {
                startIndex = cur.c.RootIndex;
                cur.c.Save();
                fragment = cur.c.CreateFragment();
                var partition = this.CollectColumnPartition(in fragment);
                if (MatchFailTest.MλIsFail(partition))
                    cur.c.Rollback();
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return partition;
                }
            }
            cur.c.Reset(startIndex);

            // <collect column options>  --> <collect column statistics>
            if (s.MλAlloc(ref cur))
            {
                startIndex = cur.c.RootIndex;
                cur.c.Save();
                fragment = cur.c.CreateFragment();
                var statistics = this.CollectColumnStatistics(in fragment);
                if (MatchFailTest.MλIsFail(statistics))
                    cur.c.Rollback();
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return statistics;
                }
            }
            cur.c.Reset(startIndex);

            // Reached only when none of the four forms matched.
            return null;
        }
        #endregion
        #region ::= <collect column as statistics> 
        /// <summary>
        /// Parses an optional AS keyword followed by a required name. If AS is present but the name
        /// after it fails, the loop restores the save point and retries the name without AS. The
        /// WithoutAs bit makes that retry happen once.
        /// </summary>
        private TdCollectColumnAsStatistics CollectColumnAsStatistics(in Fragment<Token> s) 
        {
            // This bit is set once the form without AS is being tried; a failure while it is set
            // ends the loop instead of retrying.
            const uint WithoutAs = 1u;
            CursorForFragment<Token> cur = default;
            uint state = 0u;
            int startIndex = 0;
            Token asToken = null;
            SqlName name = null;
            bool parseName = false;

            // <collect column as statistics>  --> [ AS ] <name>
            if (s.MλAlloc(ref cur))
            {
                startIndex = cur.c.RootIndex;
                cur.c.Save();
                // With no next token the AS form is impossible, so only the name-only form is
                // attempted.
                if (!cur.c.MoveNext())
                {
                    state |= WithoutAs;
                    parseName = true;
                }
                else
                {
                    state &= ~WithoutAs;
                    // The token must be non-null and match AS. A mismatch is reported through
                    // MλFailed and leaves parseName false, so the loop goes straight to the retry
                    // without AS.
                    bool matched = cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default);
                    if (!matched)
                        this.MλFailed(cur.c.Value);
                    else
                    {
                        this.MλMatched(cur.c.Value);
                        asToken = cur.c.Value;
                        parseName = true;
                    }
                }
            }

            while (true)
            {
                if (parseName)
                {
                    cur.c.Save();
                    var fragment = cur.c.CreateFragment();
                    // Name takes its fragment by ref, unlike the collect-column rules, which take
                    // it by in.
                    var parsedName = this.Name(ref fragment);
                    if (MatchFailTest.MλIsFail(parsedName))
                        cur.c.Rollback();
                    else
                    {
                        cur.c.Sync();
                        cur.c.Commit();
                        name = parsedName;
                        cur.c.SyncParent();
                        // asToken is null when AS was absent, so the node records whether the
                        // keyword was written.
                        return CreateCollectColumnAsStatistics(asToken, name);
                    }
                }

                // Both "AS name" and "name" alone have failed, so the loop ends.
                if ((state & WithoutAs) != 0u)
                    break;

                // Restore returns to the save point taken before the AS token, so the retried name
                // starts at the token that was tested as AS. Example: for input "x", AS fails on
                // "x", Restore rewinds, and Name is then tried on "x".
                cur.c.Restore();
                state |= WithoutAs;
                asToken = null;
                parseName = true;
            }

            // Undo the outstanding save point and rewind to where the rule started.
            cur.c.Rollback();
            cur.c.Reset(startIndex);
            return null;
        }
        #endregion
        #region ::= <collect column multiple data> 
        /// <summary>
        /// Parses "(" then one or more sequence-data items separated by commas, then ")", then an
        /// optional as-statistics part. A missing opening or closing parenthesis, or a failing
        /// list, resets to the start and returns null.
        /// </summary>
        private TdCollectColumnMultipleData CollectColumnMultipleData(in Fragment<Token> s) 
        {
            CursorForFragment<Token> cur = default;
            int startIndex = 0;
            Token leftParen = null;
            IList<TdCollectColumnSequenceData> sequenceData = null;
            IList<Token> commas = null;
            Token rightParen = null;
            TdCollectColumnAsStatistics asStatistics = null;

            // <collect column multiple data>  --> ( <collect column sequence data> { , <collect column sequence data> } ) [ <collect column as statistics> ]
            if (s.MλAlloc(ref cur))
            {
                startIndex = cur.c.RootIndex;

                // Running out of tokens before the opening parenthesis fails the rule.
                if (!cur.c.MoveNext())
                {
                    cur.c.Reset(startIndex);
                    return null;
                }

                bool leftParenMatched = cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default);
                if (!leftParenMatched)
                {
                    this.MλFailed(cur.c.Value);
                    cur.c.Reset(startIndex);
                    return null;
                }
                this.MλMatched(cur.c.Value);
                leftParen = cur.c.Value;

                cur.c.Save();
                var fragment = cur.c.CreateFragment();
                // Seq is given CollectColumnSequenceData as the item parser and COMMA as the
                // separator, with a minimum of 1 and a maximum of int.MaxValue items; sequenceData
                // and commas are passed by ref to receive the results. A failing result from Seq
                // fails the whole rule.
                if (NullableMatchFailTest.MλIsFail<bool>(Seq<TdCollectColumnSequenceData, TdParser>(this, ref fragment, (p, s2) => p.CollectColumnSequenceData(in s2), AnsiTokens._COMMA, ref sequenceData, ref commas, false, 1, int.MaxValue)))
                {
                    cur.c.Rollback();
                    cur.c.Reset(startIndex);
                    return null;
                }
                // Sync happens before the list itself is checked, and the save point is committed
                // only after both checks pass.
                cur.c.Sync();
                // Even when Seq reports success, a failing sequenceData value is treated as a
                // failure of the rule.
                if (MatchFailTest.MλIsFail(sequenceData))
                {
                    cur.c.Rollback();
                    cur.c.Reset(startIndex);
                    return null;
                }
                cur.c.Commit();

                // The closing parenthesis is required immediately after the list.
                if (!cur.c.MoveNext())
                {
                    cur.c.Reset(startIndex);
                    return null;
                }

                bool rightParenMatched = cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default);
                if (!rightParenMatched)
                {
                    this.MλFailed(cur.c.Value);
                    cur.c.Reset(startIndex);
                    return null;
                }
                this.MλMatched(cur.c.Value);
                rightParen = cur.c.Value;

                // Two save points are taken here. The inner one pairs with the Rollback or Commit
                // around the as-statistics attempt. The outer one is where Restore returns to when
                // that optional part fails.
                cur.c.Save();
                cur.c.Save();
                fragment = cur.c.CreateFragment();
                var parsedAsStatistics = this.CollectColumnAsStatistics(in fragment);
                if (MatchFailTest.MλIsFail(parsedAsStatistics))
                    cur.c.Rollback();
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    asStatistics = parsedAsStatistics;
                    cur.c.SyncParent();
                    // This node includes the parsed as-statistics part.
                    return CreateCollectColumnMultipleData(leftParen, sequenceData, commas, rightParen, asStatistics);
                }
            }

            // Reached when the optional as-statistics part failed. Restore rewinds to just after
            // the closing parenthesis and the node is built with asStatistics null, so the
            // optional tail never fails the rule.
            cur.c.Restore();
            cur.c.SyncParent();
            return CreateCollectColumnMultipleData(leftParen, sequenceData, commas, rightParen, asStatistics);
        }
        #endregion
        #region ::= <collect column sequence data> 
        /// <summary>
        /// Parses [PARTITION] [single data] and needs at least one of the two. Attempts are tried
        /// in this order: PARTITION with single data, PARTITION alone, single data alone. The rule
        /// fails if none gives a non-null part.
        /// </summary>
        private TdCollectColumnSequenceData CollectColumnSequenceData(in Fragment<Token> s) 
        {
            // These bits record which optional element the current attempt leaves out; a set bit
            // makes the next failure leave its loop instead of retrying.
            const uint SingleDataSkipped = 1u;
            const uint PartitionSkipped = 2u;
            CursorForFragment<Token> cur = default;
            uint state = 0u;
            int sliceStart = 0;
            int startIndex = 0;
            Token partition = null;
            Slice<Token> slice = default;
            TdCollectColumnSingleData singleData = null;
            bool parseSingleData;
            bool skipSingleData = false;

            // <collect column sequence data>  --> [ PARTITION ] [ <collect column single data> ]
            if (!s.MλAlloc(ref cur))
            {
                parseSingleData = true;
                skipSingleData = true;
            }
            else
            {
                startIndex = cur.c.RootIndex;
                cur.c.Save();
                if (!cur.c.MoveNext())
                {
                    // With no token left, PARTITION is marked skipped so the outer loop does not
                    // try a second pass.
                    state |= PartitionSkipped;
                    parseSingleData = true;
                }
                else
                {
                    state &= ~PartitionSkipped;
                    // A token other than PARTITION is reported as failed and parseSingleData stays
                    // false, so the loop goes directly to the retry without PARTITION.
                    bool matched = cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(AnsiTokens._PARTITION, this, default);
                    if (!matched)
                    {
                        this.MλFailed(cur.c.Value);
                        parseSingleData = false;
                    }
                    else
                    {
                        this.MλMatched(cur.c.Value);
                        partition = cur.c.Value;
                        parseSingleData = true;
                    }
                }
            }

            while (true)
            {
                if (parseSingleData)
                {
                    bool singleDataParsed = false;
                    if (!skipSingleData)
                    {
                        // sliceStart records the position one past the current root index;
                        // CreateSlice below uses it.
                        sliceStart = cur.c.RootIndex + 1;
                        cur.c.Save();
                        state &= ~SingleDataSkipped;
                        // The first Save is where Restore returns when the single data is dropped;
                        // this second one pairs with the Rollback or Commit around the sub-parse.
                        cur.c.Save();
                        var fragment = cur.c.CreateFragment();
                        var parsedSingleData = this.CollectColumnSingleData(in fragment);
                        if (MatchFailTest.MλIsFail(parsedSingleData))
                            cur.c.Rollback();
                        else
                        {
                            cur.c.Sync();
                            cur.c.Commit();
                            singleData = parsedSingleData;
                            singleDataParsed = true;
                        }
                    }
                    // skipSingleData only affects the first pass of the outer loop.
                    skipSingleData = false;

                    while (true)
                    {
                        if (singleDataParsed)
                        {
                            cur.c.CreateSlice(sliceStart, ref slice);
                            // A result needs either the PARTITION token or a single-data node;
                            // when both are null the attempt falls through to the next fallback.
                            if (partition is not null || singleData is not null)
                            {
                                cur.c.SyncParent();
                                return CreateCollectColumnSequenceData(singleData, partition);
                            }
                        }

                        if ((state & SingleDataSkipped) != 0u)
                            break;

                        // Drop the single data, Restore to the position before it, and check again
                        // whether PARTITION alone is enough. If single data cannot be parsed after
                        // PARTITION, this path returns a node holding only the PARTITION token.
                        state |= SingleDataSkipped;
                        cur.c.Restore();
                        singleData = null;
                        singleDataParsed = true;
                    }
                    // Discard the save point of the single-data attempt before deciding whether to
                    // drop PARTITION.
                    cur.c.Rollback();
                }

                if ((state & PartitionSkipped) != 0u)
                    break;

                // Drop PARTITION: Restore rewinds to before the PARTITION token and the single
                // data is retried from there.
                cur.c.Restore();
                state |= PartitionSkipped;
                partition = null;
                parseSingleData = true;
            }

            // Both optional parts have been exhausted without a non-null result.
            cur.c.Rollback();
            cur.c.Reset(startIndex);
            return null;
        }
        #endregion
        #region ::= <collect column single data> 
        /// <summary>
        /// Parses [expr] [name] [as statistics], where an expression or a name must be present. The
        /// as-statistics tail is optional and never causes failure. Attempts are tried in this
        /// order: expression with name, expression alone, name alone.
        /// </summary>
        private TdCollectColumnSingleData CollectColumnSingleData(in Fragment<Token> s) 
        {
            // Bit flags recording which optional element the current attempt leaves out.
            const uint NameSkipped = 2u;
            const uint ExpressionSkipped = 4u;
            CursorForFragment<Token> cur = default;
            uint state = 0u;
            int sliceStart = 0;
            int startIndex = 0;
            SqlExpr expression = null;
            Slice<Token> slice = default;
            SqlName name = null;
            TdCollectColumnAsStatistics asStatistics = null;

            // <collect column single data>  --> [ <expr> ] [ <name> ] [ <collect column as statistics> ]
            if (!s.MλAlloc(ref cur))
            {
                cur.c.Restore();
                cur.c.SyncParent();
                return CreateCollectColumnSingleData(expression, name, asStatistics);
            }

            startIndex = cur.c.RootIndex;
            cur.c.Save();
            // The outer save point before the expression is where Restore returns if the
            // expression is later dropped.
            state &= ~ExpressionSkipped;
            cur.c.Save();
            var fragment = cur.c.CreateFragment();
            var parsedExpression = this.Expression(ref fragment);
            // A failed expression is marked skipped at once, so the outer loop makes one pass and
            // only the name-based forms are tried.
            if (MatchFailTest.MλIsFail(parsedExpression))
            {
                cur.c.Rollback();
                state |= ExpressionSkipped;
                cur.c.Restore();
            }
            else
            {
                cur.c.Sync();
                cur.c.Commit();
                expression = parsedExpression;
            }

            while (true)
            {
                // Each outer pass takes new save points because the position may have been
                // restored by the previous pass.
                sliceStart = cur.c.RootIndex + 1;
                cur.c.Save();
                state &= ~NameSkipped;
                cur.c.Save();
                fragment = cur.c.CreateFragment();
                var parsedName = this.Name(ref fragment);
                bool nameParsed = false;
                if (MatchFailTest.MλIsFail(parsedName))
                    cur.c.Rollback();
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    name = parsedName;
                    nameParsed = true;
                }

                while (true)
                {
                    if (nameParsed)
                    {
                        cur.c.CreateSlice(sliceStart, ref slice);
                        // An expression or a name must exist before as-statistics is attempted, so
                        // an as-statistics part on its own is not accepted.
                        if (expression is not null || name is not null)
                        {
                            // Same double save as in multiple data: after a failed as-statistics
                            // attempt, Restore rewinds to just after the name or expression and
                            // the node is built without it.
                            cur.c.Save();
                            cur.c.Save();
                            fragment = cur.c.CreateFragment();
                            var parsedAsStatistics = this.CollectColumnAsStatistics(in fragment);
                            if (MatchFailTest.MλIsFail(parsedAsStatistics))
                            {
                                cur.c.Rollback();
                                cur.c.Restore();
                            }
                            else
                            {
                                cur.c.Sync();
                                cur.c.Commit();
                                asStatistics = parsedAsStatistics;
                            }
                            cur.c.SyncParent();
                            return CreateCollectColumnSingleData(expression, name, asStatistics);
                        }
                    }

                    if ((state & NameSkipped) != 0u)
                        break;

                    // Drop the name and rewind to before it, then check again with only the
                    // expression. If Expression consumes "x" and Name then fails, this path
                    // returns a node with expression "x" and a null name.
                    state |= NameSkipped;
                    cur.c.Restore();
                    name = null;
                    nameParsed = true;
                }
                // Discard the save point of the name attempt before deciding whether to drop the
                // expression.
                cur.c.Rollback();

                if ((state & ExpressionSkipped) != 0u)
                    break;

                // Drop the expression and rewind so that the name is tried from the first token.
                state |= ExpressionSkipped;
                cur.c.Restore();
                expression = null;
            }

            // No combination produced an expression or a name.
            cur.c.Rollback();
            cur.c.Reset(startIndex);
            return null;
        }
        #endregion
        #region ::= <valid expressions>
        /// <summary>
        /// Ordered choice between a qualified name expression and a literal expression. The
        /// qualified name is tried first, and null is returned if both fail.
        /// </summary>
        private SqlExpr ValidExpressions(in Fragment<Token> s) 
        {
            CursorForFragment<Token> cur = default;
            int startIndex = 0;
            Fragment<Token> fragment;

            // <valid expressions>  --> <qualified name expr>
            if (s.MλAlloc(ref cur))
            {
                startIndex = cur.c.RootIndex;
                cur.c.Save();
                fragment = cur.c.CreateFragment();
                var qualifiedName = this.QualifiedNameExpr(ref fragment);
                if (MatchFailTest.MλIsFail(qualifiedName))
                    cur.c.Rollback();
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return qualifiedName;
                }
            }
            cur.c.Reset(startIndex);

            // <valid expressions>  --> <literal expression>
            if (s.MλAlloc(ref cur))
            {
                startIndex = cur.c.RootIndex;
                cur.c.Save();
                fragment = cur.c.CreateFragment();
                var literal = this.LiteralExpression(ref fragment);
                if (MatchFailTest.MλIsFail(literal))
                    cur.c.Rollback();
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return literal;
                }
            }
            cur.c.Reset(startIndex);

            return null;
        }
        #endregion
        #region ::= <collect column partition> 
        /// <summary>
        /// Matches the single PARTITION keyword; no save point is taken because only one token is
        /// examined, and a mismatch resets to the start.
        /// </summary>
        private TdCollectColumnPartition CollectColumnPartition(in Fragment<Token> s) 
        {
            CursorForFragment<Token> cur = default;
            int startIndex = 0;
            Token PARTITION = null;

            // <collect column partition>  --> PARTITION
            if (s.MλAlloc(ref cur))
            {
                startIndex = cur.c.RootIndex;
                if (cur.c.MoveNext())
                {
                    // A null token counts as no match.
                    bool matched = cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(AnsiTokens._PARTITION, this, default);
                    if (!matched)
                        this.MλFailed(cur.c.Value);
                    else
                    {
                        this.MλMatched(cur.c.Value);
                        PARTITION = cur.c.Value;
                        // SyncParent passes the one consumed token back to the caller.
                        cur.c.SyncParent();
                        return CreateCollectColumnPartition(PARTITION);
                    }
                }
            }

            cur.c.Reset(startIndex);
            return null;
        }
        #endregion
        #region ::= <collect column statistics>
        /// <summary>
        /// Matches a bare name through the shared Name rule and wraps it in a statistics node.
        /// </summary>
        private TdCollectColumnStatistics CollectColumnStatistics(in Fragment<Token> s) 
        {
            CursorForFragment<Token> cur = default;
            int startIndex = 0;
            SqlName name = null;

            // <collect column statistics>  --> <name>
            if (s.MλAlloc(ref cur))
            {
                startIndex = cur.c.RootIndex;
                cur.c.Save();
                var fragment = cur.c.CreateFragment();
                var parsedName = this.Name(ref fragment);
                if (MatchFailTest.MλIsFail(parsedName))
                    cur.c.Rollback();
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    name = parsedName;
                    cur.c.SyncParent();
                    return CreateCollectColumnStatistics(name);
                }
            }

            cur.c.Reset(startIndex);
            return null;
        }
        #endregion
        #region ::= <statistics stat> 
        /// <summary>
        /// Ordered choice over three keyword spellings: STATISTICS, then STATS, then STAT. Each
        /// produces its own node through a separate factory. Each alternative reads one token and
        /// resets to the start index on a mismatch.
        /// </summary>
        private TdStatisticsStat StatisticsStat(in Fragment<Token> s) 
        {
            CursorForFragment<Token> cur = default;
            int startIndex = 0;

            // <statistics stat>  --> STATISTICS
            Token STATISTICS = null;
            if (s.MλAlloc(ref cur))
            {
                startIndex = cur.c.RootIndex;
                if (cur.c.MoveNext())
                {
                    // STATISTICS is matched against AnsiTokens, while STATS and STAT below are
                    // matched against Tokens.
                    bool matched = cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(AnsiTokens._STATISTICS, this, default);
                    if (!matched)
                        this.MλFailed(cur.c.Value);
                    else
                    {
                        this.MλMatched(cur.c.Value);
                        STATISTICS = cur.c.Value;
                        cur.c.SyncParent();
                        return CreateStatisticsKeyword(STATISTICS);
                    }
                }
            }
            // Reset lets the next spelling read the same token again.
            cur.c.Reset(startIndex);

            // <statistics stat>  --> STATS
            Token STATS = null;
            if (s.MλAlloc(ref cur))
            {
                startIndex = cur.c.RootIndex;
                if (cur.c.MoveNext())
                {
                    bool matched = cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(Tokens._STATS, this, default);
                    if (!matched)
                        this.MλFailed(cur.c.Value);
                    else
                    {
                        this.MλMatched(cur.c.Value);
                        STATS = cur.c.Value;
                        cur.c.SyncParent();
                        return CreateStatsKeyword(STATS);
                    }
                }
            }
            cur.c.Reset(startIndex);

            // <statistics stat>  --> STAT
            Token STAT = null;
            if (s.MλAlloc(ref cur))
            {
                startIndex = cur.c.RootIndex;
                if (cur.c.MoveNext())
                {
                    bool matched = cur.c.Value is not null && cur.c.Value.MλMatch<RObjectType>(Tokens._STAT, this, default);
                    if (!matched)
                        this.MλFailed(cur.c.Value);
                    else
                    {
                        this.MλMatched(cur.c.Value);
                        STAT = cur.c.Value;
                        cur.c.SyncParent();
                        return CreateStatKeyword(STAT);
                    }
                }
            }
            cur.c.Reset(startIndex);

            // The token is none of the three keywords.
            return null;
        }
        #endregion
    }
}
