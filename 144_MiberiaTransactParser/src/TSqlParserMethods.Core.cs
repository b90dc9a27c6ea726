/*
 * Parses the T-SQL UPDATE STATISTICS statement with its optional name list and WITH clause, and
 * the ALTER INDEX statement, reading tokens through a cursor allocated from the input fragment.
 * Each rule either builds a node through its Create factory or, on failure, resets the cursor to
 * its root and returns null, so the caller can try something else. Choice rules try their
 * alternatives in a fixed order and return the first one that does not fail. Sequences call each
 * sub-rule on a child fragment taken from the cursor and accept its progress with Sync and Commit
 * before going on, while optional parts are bracketed by a second Save so a failed attempt can be
 * undone with Rollback and Restore. UpdateStatisticsStatement drives UpdateStatisticsAfterName and
 * UpdateStatisticsWith, which in turn drive the value and option choices, and AlterIndex
 * backtracks over its optional index name and ALL keyword.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using Token = Zenletia.Parsers.Coco.Token;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableMatcherOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// Ordered choice over UpdateStatisticsWithMaxop, UpdateStatisticsWithKeyword,
        /// UpdateStatisticsWithNorecompute and UpdateStatisticsWithIncremental, in that order. The
        /// first alternative that does not fail wins and the later ones are never tried, so
        /// reordering them changes the result whenever two of them can match the same tokens.
        /// Returns null when all four fail.
        /// </summary>
        protected virtual TSqlUpdateStatisticsWithOptions UpdateStatisticsWithOptions(in Fragment<Token> s)
        {
            // The cursor starts as a default value and is only bound by MλAlloc, and root stays 0
            // until an allocation succeeds.
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            Fragment<Token> fragment;

            // When MλAlloc fails, the alternative is skipped, but Reset(root) below still runs
            // before the next alternative is tried.
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                // Save marks the current position so that Rollback can discard whatever the
                // sub-rule consumed if it fails.
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var maxop = UpdateStatisticsWithMaxop(in fragment);
                if (!MatcherOps.MλIsFail(maxop))
                {
                    // Sync, Commit and SyncParent form the acceptance sequence that every rule in
                    // this file runs before returning a node, so the tokens the sub-rule consumed
                    // stay consumed for the caller.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return maxop;
                }
                cursor.c.Rollback();
            }
            // Resetting to root makes each alternative start from the same token rather than from
            // wherever the failed attempt stopped.
            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var keyword = UpdateStatisticsWithKeyword(in fragment);
                if (!MatcherOps.MλIsFail(keyword))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return keyword;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var norecompute = UpdateStatisticsWithNorecompute(in fragment);
                if (!MatcherOps.MλIsFail(norecompute))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return norecompute;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var incremental = UpdateStatisticsWithIncremental(in fragment);
                if (!MatcherOps.MλIsFail(incremental))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return incremental;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(root);

            // Reached only when none of the four alternatives matched.
            return null;
        }

        /// <summary>
        /// Ordered choice over FullscanPersist, SamplePersist, ResampleOnPartitions and
        /// UpdateStatsStreamOption, using the same save, try, then commit or rollback pattern as
        /// UpdateStatisticsWithOptions. The first success is returned as the value, and null is
        /// returned when all of them fail.
        /// </summary>
        protected virtual TSqlUpdateStatisticsWithValue UpdateStatisticsWithValue(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            Fragment<Token> fragment;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var fullscan = FullscanPersist(in fragment);
                if (!MatcherOps.MλIsFail(fullscan))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return fullscan;
                }
                cursor.c.Rollback();
            }
            // The cursor is rewound to root after each failed alternative, so the next one sees
            // the same input.
            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var sample = SamplePersist(in fragment);
                if (!MatcherOps.MλIsFail(sample))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return sample;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var resample = ResampleOnPartitions(in fragment);
                if (!MatcherOps.MλIsFail(resample))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return resample;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var streamOption = UpdateStatsStreamOption(in fragment);
                if (!MatcherOps.MλIsFail(streamOption))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return streamOption;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(root);

            // Reached only when no value alternative matched.
            return null;
        }

        /// <summary>
        /// Parses the WITH keyword, then an optional value, then zero or more options in sequence.
        /// A missing WITH, or running out of tokens before it, makes the rule return null. Once
        /// WITH has matched, the value and the options may both be absent without the rule failing.
        /// </summary>
        protected virtual TSqlUpdateStatisticsWith UpdateStatisticsWith(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            Token withToken = null;
            TSqlUpdateStatisticsWithValue withValue = null;
            Fragment<Token> fragment;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                // Running out of tokens before WITH counts as a failure and leaves the cursor at
                // root.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }
                // The null check comes before MλMatch, so a null token counts as a mismatch
                // instead of being matched.
                bool isWith = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._WITH, this, default(RObjectType));
                if (!isWith)
                {
                    // The mismatching token is passed to MλFailed before the cursor is reset.
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                MλMatched(cursor.c.Value);
                withToken = cursor.c.Value;

                // The outer Save marks the point before the optional value, and the inner Save is
                // the one consumed by Rollback or Commit.
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var parsedValue = UpdateStatisticsWithValue(in fragment);
                // A failing value is not an error here: Rollback discards the attempt and Restore
                // returns to the point just after WITH, leaving withValue null.
                if (MatcherOps.MλIsFail(parsedValue))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    withValue = parsedValue;
                }
            }
            else
            {
                cursor.c.Restore();
            }

            // options stays null until the first option matches, and optionCount mirrors its size
            // after each addition.
            IList<TSqlUpdateStatisticsWithOptions> options = null;
            int optionCount = 0;
            while (true)
            {
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var option = UpdateStatisticsWithOptions(in fragment);
                // The first option that fails ends the loop, and its partial input is rolled back,
                // so zero options is a valid result.
                if (MatcherOps.MλIsFail(option))
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                // AddBinding is given options by reference, so it can create the list when the
                // first option matches.
                BindingOps.AddBinding<TSqlUpdateStatisticsWithOptions, TSqlUpdateStatisticsWithOptions>(ref options, option);
                optionCount = options == null ? 0 : options.Count;
            }
            // SetLength is called with the count recorded after the last successful addition, even
            // when options is still null.
            BindingOps.SetLength<TSqlUpdateStatisticsWithOptions>(options, optionCount);

            cursor.c.SyncParent();
            // withValue and options may each be null here, and the factory receives them as they
            // are.
            return CreateUpdateStatisticsWith(withToken, withValue, options);
        }

        /// <summary>
        /// Parses UPDATE STATISTICS followed by a required name, an optional after-name part and an
        /// optional WITH clause. Failing on either keyword or on the name resets the cursor to root
        /// and returns null. The two optional parts never cause a failure; they are just left null.
        /// </summary>
        protected virtual TSqlUpdateStatisticsStatement UpdateStatisticsStatement(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            Token updateToken = null;
            Token statisticsToken = null;
            SqlName name = null;
            TSqlUpdateStatisticsAfterName afterName = null;
            TSqlUpdateStatisticsWith with = null;
            Fragment<Token> fragment;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }
                bool isUpdate = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._UPDATE, this, default(RObjectType));
                if (!isUpdate)
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                MλMatched(cursor.c.Value);
                updateToken = cursor.c.Value;

                // A second token is required for STATISTICS, and running out here fails the whole
                // rule.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }
                bool isStatistics = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._STATISTICS, this, default(RObjectType));
                if (!isStatistics)
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                MλMatched(cursor.c.Value);
                statisticsToken = cursor.c.Value;

                // The name is mandatory: if Name fails, the attempt is rolled back, the cursor
                // goes back to root and the keywords already matched are discarded.
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var parsedName = Name(ref fragment);
                if (MatcherOps.MλIsFail(parsedName))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(root);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                name = parsedName;

                // A double Save brackets the optional after-name part, so that on failure Rollback
                // drops the attempt and Restore returns to the token right after the name.
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var parsedAfterName = UpdateStatisticsAfterName(in fragment);
                if (MatcherOps.MλIsFail(parsedAfterName))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    afterName = parsedAfterName;
                }

                // The WITH clause is tried only after the after-name part has been tried, so the
                // after-name rule sees the tokens first.
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var parsedWith = UpdateStatisticsWith(in fragment);
                if (MatcherOps.MλIsFail(parsedWith))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    with = parsedWith;
                }
            }
            else
            {
                cursor.c.Restore();
            }

            cursor.c.SyncParent();
            // afterName and with are null when their optional parts were absent.
            return CreateUpdateStatisticsStatement(updateToken, statisticsToken, name, afterName, with);
        }

        /// <summary>
        /// Ordered choice: a single name through UpdateStatisticsName is tried before the
        /// parenthesised list through UpdateStatisticsSeqName, and the first success is returned.
        /// Returns null if neither matches.
        /// </summary>
        protected virtual TSqlUpdateStatisticsAfterName UpdateStatisticsAfterName(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            Fragment<Token> fragment;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var singleName = UpdateStatisticsName(in fragment);
                if (!MatcherOps.MλIsFail(singleName))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return singleName;
                }
                cursor.c.Rollback();
            }
            // The cursor is rewound to root, so the list alternative starts from the same token as
            // the single-name attempt.
            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var nameList = UpdateStatisticsSeqName(in fragment);
                if (!MatcherOps.MλIsFail(nameList))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return nameList;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(root);

            return null;
        }

        /// <summary>
        /// Wraps one successful Name parse in a TSqlUpdateStatisticsName node, and returns null
        /// after resetting to root when Name fails.
        /// </summary>
        protected virtual TSqlUpdateStatisticsName UpdateStatisticsName(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var name = Name(ref fragment);
                if (!MatcherOps.MλIsFail(name))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateUpdateStatisticsName(name);
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(root);

            return null;
        }

        /// <summary>
        /// Parses a left parenthesis, one or more names separated by commas, and a right
        /// parenthesis. Any missing or mismatching token reaches the shared Reset(root) at the end
        /// and yields null, so no partial list is ever returned.
        /// </summary>
        protected virtual TSqlUpdateStatisticsSeqName UpdateStatisticsSeqName(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            Token leftParen = null;
            IList<SqlName> names = null;
            IList<Token> commas = null;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isLeftParen = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default(RObjectType));
                    // A token that is not a left parenthesis is passed to MλFailed, and control
                    // falls through to the final reset.
                    if (!isLeftParen)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        leftParen = cursor.c.Value;

                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        // Seq matches Name repeatedly with a comma separator, at least 1 and at
                        // most int.MaxValue times, and fills names and commas through the ref
                        // parameters, so an empty pair of parentheses does not match.
                        var sequence = base.Seq<SqlName, TSqlParser>(
                            this,
                            ref fragment,
                            (p, s2) => p.Name(ref s2),
                            SqlTokens._COMMA,
                            ref names,
                            ref commas,
                            false,
                            1, int.MaxValue);
                        // A failed sequence is rolled back and reset right here instead of falling
                        // through, because the nested save has to be discarded first.
                        if (NullableMatcherOps.MλIsFail<bool>(sequence))
                        {
                            cursor.c.Rollback();
                            cursor.c.Reset(root);
                            return null;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();

                        // A missing right parenthesis, or running out of tokens, falls through to
                        // the reset below, and the parsed names are thrown away.
                        if (cursor.c.MoveNext())
                        {
                            bool isRightParen = cursor.c.Value is not null
                                && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default(RObjectType));
                            if (!isRightParen)
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                var rightParen = cursor.c.Value;
                                cursor.c.SyncParent();
                                // leftParen, names, commas and rightParen are all set on this
                                // path, because it is reachable only after every step has matched.
                                return CreateUpdateStatisticsSeqName(leftParen, names, commas, rightParen);
                            }
                        }
                    }
                }
            }
            // Shared exit for each mismatch in this rule that does not return on its own.
            cursor.c.Reset(root);

            return null;
        }

        /// <summary>
        /// Parses ALTER INDEX, an optional index name, an optional ALL, then ON, a table name and
        /// an index action, backtracking over the two optional parts. Up to four combinations of
        /// the tail are tried in this order: with name and ALL, with name and no ALL, with no name
        /// and ALL, then neither. The first combination that parses ON, the table name and the
        /// action builds the node, and if all of them fail the rule returns null at root.
        /// </summary>
        protected TSqlAlterIndex AlterIndex(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            Token alterToken = null;
            Token indexToken = null;
            SqlName indexName = null;
            Token allToken = null;
            Token onToken = null;
            SqlName tableName = null;
            SqlAlterIndexAction action = null;
            // nameSkipped records that the no-name combination is already in use, so the outer
            // loop does not retry it; startWithoutAll makes the first pass treat ALL as absent.
            bool nameSkipped = false;
            bool startWithoutAll = false;
            Fragment<Token> fragment;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }
                bool isAlter = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._ALTER, this, default(RObjectType));
                if (!isAlter)
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                MλMatched(cursor.c.Value);
                alterToken = cursor.c.Value;

                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }
                bool isIndex = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._INDEX, this, default(RObjectType));
                if (!isIndex)
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                MλMatched(cursor.c.Value);
                indexToken = cursor.c.Value;

                // The outer Save marks the point before the optional index name and is what
                // Restore returns to later when the rule retries without the name.
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var parsedIndexName = AtNameOrName(in fragment);
                if (MatcherOps.MλIsFail(parsedIndexName))
                {
                    cursor.c.Rollback();
                    // When the name does not parse, nameSkipped is set at once, so the rule goes
                    // straight to the no-name combinations and the outer loop runs only once.
                    nameSkipped = true;
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    indexName = parsedIndexName;
                }
            }
            else
            {
                // Reached when the cursor cannot be allocated.
                startWithoutAll = true;
            }

            // Each pass of the outer loop fixes the choice about the index name: the first pass
            // uses the parsed name if there is one, and the second pass runs without it.
            while (true)
            {
                bool allSkipped = false;
                // allMismatched set from startWithoutAll makes this pass skip the attempt to read
                // ALL.
                bool allMismatched = startWithoutAll;
                startWithoutAll = false;

                if (!allMismatched)
                {
                    // This Save marks the point before ALL, so the inner loop can Restore to it
                    // and retry without ALL.
                    cursor.c.Save();
                    if (!cursor.c.MoveNext())
                    {
                        // At end of input, ALL counts as skipped, and the inner loop then fails on
                        // the missing ON.
                        allSkipped = true;
                    }
                    else
                    {
                        bool isAll = cursor.c.Value is not null
                            && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._ALL, this, default(RObjectType));
                        if (isAll)
                        {
                            MλMatched(cursor.c.Value);
                            allToken = cursor.c.Value;
                        }
                        else
                        {
                            MλFailed(cursor.c.Value);
                            // A token that is not ALL is not consumed: the Restore below puts it
                            // back so the ON check can read it.
                            allMismatched = true;
                        }
                    }
                }

                if (allMismatched)
                {
                    // Returning to the point before the ALL attempt and clearing allToken means
                    // the next step reads the same token again as a possible ON.
                    cursor.c.Restore();
                    allSkipped = true;
                    allToken = null;
                }

                // The inner loop tries ON, the table name and the action, once with the current
                // ALL choice and once more without ALL if ALL had been consumed.
                while (true)
                {
                    if (cursor.c.MoveNext())
                    {
                        bool isOn = cursor.c.Value is not null
                            && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._ON, this, default(RObjectType));
                        if (!isOn)
                        {
                            // A token other than ON does not end the rule here; control goes to
                            // the retry checks below.
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            onToken = cursor.c.Value;

                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            // The table name uses the same AtNameOrName rule as the index name,
                            // and if it fails the retry logic below runs.
                            var parsedTableName = AtNameOrName(in fragment);
                            if (MatcherOps.MλIsFail(parsedTableName))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                tableName = parsedTableName;

                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                // The action is the last required part, and it is the only place
                                // where this rule returns a node.
                                var parsedAction = AlterIndexAction(in fragment);
                                if (MatcherOps.MλIsFail(parsedAction))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    action = parsedAction;
                                    cursor.c.SyncParent();
                                    return CreateAlterIndex(alterToken, indexToken, indexName, allToken, onToken, tableName, action);
                                }
                            }
                        }
                    }

                    // If ALL had been consumed, the cursor is restored to before it and ON is
                    // tried again at that token, with allToken cleared.
                    if (!allSkipped)
                    {
                        cursor.c.Restore();
                        allSkipped = true;
                        allToken = null;
                        continue;
                    }
                    // Once both ALL choices have failed, this Rollback discards the ALL save and
                    // the inner loop is left.
                    cursor.c.Rollback();
                    break;
                }

                // If an index name had been consumed, the cursor is restored to before it and
                // indexName is cleared, and the outer loop repeats the ALL and ON steps from
                // there.
                if (!nameSkipped)
                {
                    nameSkipped = true;
                    cursor.c.Restore();
                    indexName = null;
                    continue;
                }
                // Every combination has failed, so the remaining save is dropped, the cursor is
                // reset to root and the rule returns null.
                cursor.c.Rollback();
                cursor.c.Reset(root);
                return null;
            }
        }
    }
}
