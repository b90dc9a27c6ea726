/*
 * Turns single lexer tokens into typed keyword and operator nodes for TdParser, supplies statement
 * error-recovery settings and a follow set of statement-leading tokens, and parses the
 * collect-statistics statement by backtracking over a token fragment. Each keyword builder
 * resolves an enum value through the shared mapper and wraps it with the token text and metadata.
 * Collect first tries the main statement shape, retrying each optional prefix (SUMMARY, USING)
 * present and then absent. Only when every combination fails does it hand the same fragment to
 * CollectStatisticsAlternateOptimizerForm. Both parsers follow one cursor protocol: Save before a
 * sub-rule, Rollback on failure, Sync then Commit on success, and SyncParent before returning a
 * node.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using SqlName = Miberia.AnsiSql.AST.SqlName;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using System.Diagnostics.CodeAnalysis;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// A null token yields null, so an absent optional token stays absent in the tree.
        /// Otherwise the mapper resolves the token under the "SetRoleValues" key into a
        /// SetRoleValues value, and the node stores that value beside the raw token text. Every
        /// builder below follows these same three steps and differs only in its key string and its
        /// enum and node types.
        /// </summary>
        private TdSetRoleValuesKeyword CreateTdSetRoleValuesKeyword(Zenletia.Parsers.Coco.Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keyinfo = "SetRoleValues";
            // The key string is the only argument, besides the type parameter, that differs
            // between the builders in this group.
            SetRoleValues keyword = mapper.GetKeyword<SetRoleValues>(token, keyinfo);
            // CreateAtomMetadata returns by reference, which is why it is passed with ref. The
            // node therefore receives the token's metadata together with token.val.
            return new TdSetRoleValuesKeyword(token.val, keyword, ref CreateAtomMetadata(token));
        }


        /// <summary>
        /// Builds a TdShowObjectKeyword from the "ShowObjectKeyword" mapping and returns null for a
        /// null token.
        /// </summary>
        private TdShowObjectKeyword CreateTdShowObjectKeyword(Zenletia.Parsers.Coco.Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keyinfo = "ShowObjectKeyword";
            ShowObjectKeyword keyword = mapper.GetKeyword<ShowObjectKeyword>(token, keyinfo);
            return new TdShowObjectKeyword(token.val, keyword, ref CreateAtomMetadata(token));
        }


        /// <summary>
        /// Builds a TdObjectNameKeyword from the "ObjectNameKeywords" mapping (plural key and enum
        /// name) and returns null for a null token.
        /// </summary>
        private TdObjectNameKeyword CreateTdObjectNameKeyword(Zenletia.Parsers.Coco.Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keyinfo = "ObjectNameKeywords";
            ObjectNameKeywords keyword = mapper.GetKeyword<ObjectNameKeywords>(token, keyinfo);
            return new TdObjectNameKeyword(token.val, keyword, ref CreateAtomMetadata(token));
        }


        /// <summary>
        /// Unlike its neighbours, this builder's key and enum are FromForKeyword while its node
        /// type is TdSubstrFunctionSeparatorKeyword, so the lookup goes through the FromForKeyword
        /// mapping.
        /// </summary>
        private TdSubstrFunctionSeparatorKeyword CreateSubstrFunctionSeparatorKeyword(Zenletia.Parsers.Coco.Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keyinfo = "FromForKeyword";
            FromForKeyword keyword = mapper.GetKeyword<FromForKeyword>(token, keyinfo);
            return new TdSubstrFunctionSeparatorKeyword(token.val, keyword, ref CreateAtomMetadata(token));
        }


        /// <summary>
        /// Builds a TdSubstrSubstringKeyword from the "SubstrSubstring" mapping and returns null
        /// for a null token.
        /// </summary>
        private TdSubstrSubstringKeyword CreateTdSubstrSubstringKeyword(Zenletia.Parsers.Coco.Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keyinfo = "SubstrSubstring";
            SubstrSubstring keyword = mapper.GetKeyword<SubstrSubstring>(token, keyinfo);
            return new TdSubstrSubstringKeyword(token.val, keyword, ref CreateAtomMetadata(token));
        }


        /// <summary>
        /// Builds a TdTemporaryVolatileKeyword from the "TemporaryVolatileKeyword" mapping and
        /// returns null for a null token.
        /// </summary>
        private TdTemporaryVolatileKeyword CreateTdTemporaryVolatileKeyword(Zenletia.Parsers.Coco.Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keyinfo = "TemporaryVolatileKeyword";
            TemporaryVolatileKeyword keyword = mapper.GetKeyword<TemporaryVolatileKeyword>(token, keyinfo);
            return new TdTemporaryVolatileKeyword(token.val, keyword, ref CreateAtomMetadata(token));
        }


        /// <summary>
        /// This is the only protected builder in this group, so derived parsers can call it
        /// directly. It otherwise follows the same null check, mapper lookup and node construction
        /// as the rest.
        /// </summary>
        protected TdDatasetStorageFormatKeyword CreateTdDatasetStorageFormatKeyword(Zenletia.Parsers.Coco.Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keyinfo = "DatasetStorageFormatKeyword";
            DatasetStorageFormatKeyword keyword = mapper.GetKeyword<DatasetStorageFormatKeyword>(token, keyinfo);
            return new TdDatasetStorageFormatKeyword(token.val, keyword, ref CreateAtomMetadata(token));
        }


        /// <summary>
        /// Builds a TdXmlCommonFunctionsKeywords node from the "XmlCommonFunctionsKeywords" mapping
        /// and returns null for a null token.
        /// </summary>
        private TdXmlCommonFunctionsKeywords CreateTdXmlCommonFunctionsKeywords(Zenletia.Parsers.Coco.Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keyinfo = "XmlCommonFunctionsKeywords";
            XmlCommonFunctionsKeywords keyword = mapper.GetKeyword<XmlCommonFunctionsKeywords>(token, keyinfo);
            return new TdXmlCommonFunctionsKeywords(token.val, keyword, ref CreateAtomMetadata(token));
        }


        /// <summary>
        /// The node type here is TdTimeZoneKeywordEnum, while the key and the enum are
        /// TimeZoneKeyword.
        /// </summary>
        private TdTimeZoneKeywordEnum CreateTdTimeZoneKeywordEnum(Zenletia.Parsers.Coco.Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keyinfo = "TimeZoneKeyword";
            TimeZoneKeyword keyword = mapper.GetKeyword<TimeZoneKeyword>(token, keyinfo);
            return new TdTimeZoneKeywordEnum(token.val, keyword, ref CreateAtomMetadata(token));
        }


        /// <summary>
        /// Builds a TdTransactionTimeValidTimeKeyword from the "TransactionTimeValidTime" mapping
        /// and returns null for a null token.
        /// </summary>
        private TdTransactionTimeValidTimeKeyword CreateTdTransactionTimeValidTimeKeyword(Zenletia.Parsers.Coco.Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keyinfo = "TransactionTimeValidTime";
            TransactionTimeValidTime keyword = mapper.GetKeyword<TransactionTimeValidTime>(token, keyinfo);
            return new TdTransactionTimeValidTimeKeyword(token.val, keyword, ref CreateAtomMetadata(token));
        }


        /// <summary>
        /// Builds a TdTriggerExecutionStatusKeyword from the "TriggerExecutionStatusKeyword"
        /// mapping and returns null for a null token.
        /// </summary>
        private TdTriggerExecutionStatusKeyword CreateTdTriggerExecutionStatusKeyword(Zenletia.Parsers.Coco.Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keyinfo = "TriggerExecutionStatusKeyword";
            TriggerExecutionStatusKeyword keyword = mapper.GetKeyword<TriggerExecutionStatusKeyword>(token, keyinfo);
            return new TdTriggerExecutionStatusKeyword(token.val, keyword, ref CreateAtomMetadata(token));
        }


        /// <summary>
        /// Builds a TdXmlOrXmlTypeKeyword from the "XmlOrXmlType" mapping and returns null for a
        /// null token.
        /// </summary>
        private TdXmlOrXmlTypeKeyword CreateTdXmlOrXmlTypeKeyword(Zenletia.Parsers.Coco.Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keyinfo = "XmlOrXmlType";
            XmlOrXmlType keyword = mapper.GetKeyword<XmlOrXmlType>(token, keyinfo);
            return new TdXmlOrXmlTypeKeyword(token.val, keyword, ref CreateAtomMetadata(token));
        }

        /// <summary>
        /// Despite the To prefix, this follows the same null check and mapper lookup as the Create
        /// builders, yielding a TdDotDoubleDotOperator through the "DotDoubleDotOperator" key.
        /// </summary>
        private TdDotDoubleDotOperator ToDotOperator(Zenletia.Parsers.Coco.Token token)
        {
            if (token == null)
            {
                return null;
            }
            string keyinfo = "DotDoubleDotOperator";
            DotDoubleDotOperator keyword = mapper.GetKeyword<DotDoubleDotOperator>(token, keyinfo);
            return new TdDotDoubleDotOperator(token.val, keyword, ref CreateAtomMetadata(token));
        }

        /// <summary>
        /// Builds the recovery setup for a statement. Its follow set is StatementFollow widened by
        /// the caller's missingFollowSet, and it pairs an empty start set with StandardNesting. A
        /// new setup is built on every call, so the extra follow tokens apply only to the recovery
        /// that asked for them.
        /// </summary>
        protected Zenletia.Common.Tools.Parser.RecoverySetup GetStatementRecovery(FollowSet missingFollowSet)
        {
            // default(StartSet) supplies no start tokens; the other literal arguments are passed
            // through unchanged.
            return new Zenletia.Common.Tools.Parser.RecoverySetup(64, "STATEMENT", default(StartSet),
                StatementFollow + missingFollowSet,
                StandardNesting, false);
        }

        /// <summary>
        /// Set of tokens that can open a statement in this dialect, rebuilt every time the getter
        /// runs. Entries mix the fully qualified base-parser Tokens class with the unqualified
        /// Tokens in scope, so keep each entry's qualifier as written when editing the list.
        /// </summary>
        protected static FollowSet T12InitializerTokens
        {
            get
            {
                // The builder starts empty and each Add inserts one token; returning it relies on
                // the builder converting to FollowSet.
                FollowSet.Builder followSetBuilder = default(FollowSet.Builder);
                followSetBuilder.Add(Miberia.AnsiSql.Parser.Tokens._LPAR);
                followSetBuilder.Add(Tokens._ABORT);
                followSetBuilder.Add(Tokens._BT);
                followSetBuilder.Add(Tokens._CD);
                followSetBuilder.Add(Tokens._CHECKPOINT);
                followSetBuilder.Add(Tokens._CM);
                followSetBuilder.Add(Miberia.AnsiSql.Parser.Tokens._COLLECT);
                followSetBuilder.Add(Tokens._CT);
                followSetBuilder.Add(Tokens._CV);
                followSetBuilder.Add(Miberia.AnsiSql.Parser.Tokens._DATABASE);
                followSetBuilder.Add(Tokens._ECHO);
                followSetBuilder.Add(Miberia.AnsiSql.Parser.Tokens._END_);
                followSetBuilder.Add(Tokens._ET);
                followSetBuilder.Add(Tokens._FLUSH);
                followSetBuilder.Add(Tokens._HELP);
                followSetBuilder.Add(Tokens._INS);
                followSetBuilder.Add(Tokens._LOCK);
                followSetBuilder.Add(Tokens._LOCKING);
                followSetBuilder.Add(Miberia.AnsiSql.Parser.Tokens._MODIFY);
                followSetBuilder.Add(Tokens._QUERY_BAND);
                followSetBuilder.Add(Miberia.AnsiSql.Parser.Tokens._RENAME);
                followSetBuilder.Add(Miberia.AnsiSql.Parser.Tokens._REPLACE);
                followSetBuilder.Add(Miberia.AnsiSql.Parser.Tokens._SET);
                followSetBuilder.Add(Miberia.AnsiSql.Parser.Tokens._SHOW);
                followSetBuilder.Add(Tokens._SS);
                followSetBuilder.Add(Miberia.AnsiSql.Parser.Tokens._USING);
                // The builder converts to the declared FollowSet return type here.
                return followSetBuilder;
            }
        }


        /// <summary>
        /// Unites the statement-leading tokens above with the base OptionalsLastRecovery set.
        /// T12InitializerTokens is rebuilt on each read, so the sum is recomputed each time.
        /// </summary>
        protected override FollowSet OptionalsLastRecovery => T12InitializerTokens + base.OptionalsLastRecovery;

        #region CollectStatistics

        /// <summary>
        /// Parses what follows the COLLECT token. The main shape is [SUMMARY] StatisticsStat
        /// [CollectUsing] CollectExpr-list ON TdTemporaryOptional CollectExpr-list [CollectFrom].
        /// Each bracketed prefix is tried present first and then absent, and CollectFrom is
        /// optional without a retry. If no combination completes, the fragment is allocated again
        /// and parsed as CollectStatisticsAlternateOptimizerForm. When that also fails, null is
        /// returned.
        /// </summary>
        private ISqlTopLevelStatement Collect(
Zenletia.Parsers.Coco.Token collectToken,
in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // One cursor over s is shared by every sub-rule attempt in the method; sub-rules
            // receive fragments created from it.
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // saveIndex holds the cursor's root position so that total failure can reset the
            // cursor to where parsing began.
            int saveIndex = 0;
            Zenletia.Parsers.Coco.Token summaryToken = null;
            // Each previous* variable holds a part's value from before its optional attempt, so
            // the absent-branch retry can put it back. Here that value is always null.
            Zenletia.Parsers.Coco.Token previousSummaryToken = null;
            TdStatisticsStat statisticsStat = null;
            TdCollectUsing collectUsing = null;
            TdCollectUsing previousCollectUsing = null;
            // leadingTerms and leadingCommas receive the expressions before ON, and terms and
            // commas receive those after it. Whether leadingTerms is still null decides which pair
            // reaches CreateCollect.
            IList<TdCollectExpr> leadingTerms = null;
            IList<Zenletia.Parsers.Coco.Token> leadingCommas = null;
            Zenletia.Parsers.Coco.Token onToken = null;
            TdTemporary temporary = null;
            IList<TdCollectExpr> terms = null;
            IList<Zenletia.Parsers.Coco.Token> commas = null;
            TdCollectFromOption collectFrom = null;
            TdCollectFromOption previousCollectFrom = null;
            Fragment<Zenletia.Parsers.Coco.Token> fragment;

            // If no cursor can be allocated from s, a statement is still built from collectToken,
            // with every other part null, rather than reported as a failure.
            if (!s.MλAlloc(ref cursorForFragment))
            {
                cursorForFragment.c.Restore();
                cursorForFragment.c.SyncParent();
                return CreateCollect(collectToken, summaryToken, statisticsStat, collectUsing, onToken, temporary, terms, commas, collectFrom);
            }

            saveIndex = cursorForFragment.c.RootIndex;
            cursorForFragment.c.Save();
            // Two flags drive optional SUMMARY. summaryMatched allows the present branch to run,
            // and withoutSummaryTried records that the absent branch has been used. Example: if
            // the first token is not SUMMARY, summaryMatched becomes false and the body is skipped
            // once. The retry then restores the cursor and parses StatisticsStat starting from
            // that same first token.
            bool withoutSummaryTried = false;
            bool summaryMatched = true;
            // With no token at all, summaryMatched stays true but the absent branch is marked as
            // used, so the body runs once with no SUMMARY and no retry follows.
            if (!cursorForFragment.c.MoveNext())
            {
                withoutSummaryTried = true;
            }
            else
            {
                previousSummaryToken = summaryToken;
                if (cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch(Tokens._SUMMARY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursorForFragment.c.Value);
                    summaryToken = cursorForFragment.c.Value;
                }
                else
                {
                    MλFailed(cursorForFragment.c.Value);
                    summaryMatched = false;
                }
            }

            // Outer loop: at most two passes, first with SUMMARY when it matched, then without it.
            while (true)
            {
                if (summaryMatched)
                {
                    cursorForFragment.c.Save();
                    fragment = cursorForFragment.c.CreateFragment();
                    // StatisticsStat is required. Its failure ends this pass and falls through to
                    // the without-SUMMARY retry, or out of the loop if that retry has already run.
                    TdStatisticsStat stat = StatisticsStat(in fragment);
                    if (MatcherOps.MλIsFail(stat))
                    {
                        cursorForFragment.c.Rollback();
                    }
                    else
                    {
                        cursorForFragment.c.Sync();
                        cursorForFragment.c.Commit();
                        statisticsStat = stat;
                        cursorForFragment.c.Save();
                        // CollectUsing is optional. A failed attempt sets usingMatched false, so
                        // the inner loop skips straight to the without-USING pass.
                        bool withoutUsingTried = false;
                        previousCollectUsing = collectUsing;
                        cursorForFragment.c.Save();
                        fragment = cursorForFragment.c.CreateFragment();
                        TdCollectUsing usingClause = CollectUsing(in fragment);
                        bool usingMatched;
                        if (MatcherOps.MλIsFail(usingClause))
                        {
                            cursorForFragment.c.Rollback();
                            usingMatched = false;
                        }
                        else
                        {
                            cursorForFragment.c.Sync();
                            cursorForFragment.c.Commit();
                            collectUsing = usingClause;
                            usingMatched = true;
                        }

                        // Inner loop: at most two passes, first with the parsed USING clause and
                        // then without it; the second pass sets collectUsing back to its earlier
                        // value.
                        while (true)
                        {
                            if (usingMatched)
                            {
                                cursorForFragment.c.Save();
                                fragment = cursorForFragment.c.CreateFragment();
                                // Seq collects CollectExpr items separated by commas, allowing 0
                                // up to int.MaxValue items, into leadingTerms and leadingCommas.
                                // Its result is tested with the Nullable variant of MλIsFail,
                                // unlike the single-node results elsewhere.
                                if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(base.Seq<TdCollectExpr, TdParser>(this, ref fragment, delegate (TdParser parser, Fragment<Zenletia.Parsers.Coco.Token> part)
                                    {
                                        return parser.CollectExpr(in part);
                                    }, Miberia.AnsiSql.Parser.Tokens._COMMA, ref leadingTerms, ref leadingCommas, false, 0, int.MaxValue)))
                                {
                                    cursorForFragment.c.Rollback();
                                }
                                else
                                {
                                    cursorForFragment.c.Sync();
                                    cursorForFragment.c.Commit();
                                    // After the leading list, the next token must be ON. Either a
                                    // missing token or a different token fails this pass.
                                    if (cursorForFragment.c.MoveNext())
                                    {
                                        if (cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ON, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                                        {
                                            MλMatched(cursorForFragment.c.Value);
                                            onToken = cursorForFragment.c.Value;
                                            cursorForFragment.c.Save();
                                            fragment = cursorForFragment.c.CreateFragment();
                                            // TdTemporaryOptional is parsed as its own rule, and
                                            // the pass continues only if it does not fail.
                                            TdTemporary temporaryOption = TdTemporaryOptional(in fragment);
                                            if (MatcherOps.MλIsFail(temporaryOption))
                                            {
                                                cursorForFragment.c.Rollback();
                                            }
                                            else
                                            {
                                                cursorForFragment.c.Sync();
                                                cursorForFragment.c.Commit();
                                                temporary = temporaryOption;
                                                cursorForFragment.c.Save();
                                                fragment = cursorForFragment.c.CreateFragment();
                                                // The expressions after ON go into terms and commas,
                                                // again 0 or more items separated by commas.
                                                if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(base.Seq<TdCollectExpr, TdParser>(this, ref fragment, delegate (TdParser parser, Fragment<Zenletia.Parsers.Coco.Token> part)
                                                    {
                                                        return parser.CollectExpr(in part);
                                                    }, Miberia.AnsiSql.Parser.Tokens._COMMA, ref terms, ref commas, false, 0, int.MaxValue)))
                                                {
                                                    cursorForFragment.c.Rollback();
                                                }
                                                else
                                                {
                                                    cursorForFragment.c.Sync();
                                                    cursorForFragment.c.Commit();
                                                    cursorForFragment.c.Save();
                                                    previousCollectFrom = collectFrom;
                                                    cursorForFragment.c.Save();
                                                    fragment = cursorForFragment.c.CreateFragment();
                                                    // CollectFrom is optional. On failure the cursor is
                                                    // rolled back and restored, and collectFrom keeps
                                                    // its prior value, which is null because it is
                                                    // assigned only here just before returning. The
                                                    // statement still succeeds.
                                                    TdCollectFromOption fromOption = CollectFrom(in fragment);
                                                    if (MatcherOps.MλIsFail(fromOption))
                                                    {
                                                        cursorForFragment.c.Rollback();
                                                        cursorForFragment.c.Restore();
                                                        collectFrom = previousCollectFrom;
                                                    }
                                                    else
                                                    {
                                                        cursorForFragment.c.Sync();
                                                        cursorForFragment.c.Commit();
                                                        collectFrom = fromOption;
                                                    }

                                                    // SyncParent precedes every successful return in
                                                    // this file, including both returns below.
                                                    cursorForFragment.c.SyncParent();
                                                    // When leadingTerms is still null, the after-ON
                                                    // terms and commas are passed after temporary.
                                                    // Otherwise the leading terms and commas go in the
                                                    // overload that places them before onToken, and the
                                                    // after-ON lists are not passed.
                                                    if (leadingTerms == null)
                                                    {
                                                        return CreateCollect(collectToken, summaryToken, statisticsStat, collectUsing, onToken, temporary, terms, commas, collectFrom);
                                                    }
                                                    return CreateCollect(collectToken, summaryToken, statisticsStat, collectUsing, leadingTerms, leadingCommas, onToken, temporary, collectFrom);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The token after the leading list was not ON. The
                                            // failure is recorded, and control falls to the
                                            // without-USING retry, or out of the inner loop if
                                            // that retry was already used.
                                            MλFailed(cursorForFragment.c.Value);
                                        }
                                    }
                                }
                            }

                            // Second inner pass: rewind, restore collectUsing to its earlier
                            // value, and try the expression list and ON part again. usingMatched
                            // is forced true so the body runs even though no clause is held now.
                            if (!withoutUsingTried)
                            {
                                withoutUsingTried = true;
                                cursorForFragment.c.Restore();
                                collectUsing = previousCollectUsing;
                                usingMatched = true;
                                continue;
                            }
                            // Both USING variants failed, so the cursor is rolled back and the
                            // outer loop may try without SUMMARY.
                            cursorForFragment.c.Rollback();
                            break;
                        }
                    }
                }

                // Second outer pass: rewind to before the optional SUMMARY, set summaryToken back
                // to its earlier value (null), and parse again from StatisticsStat.
                if (!withoutSummaryTried)
                {
                    cursorForFragment.c.Restore();
                    withoutSummaryTried = true;
                    summaryToken = previousSummaryToken;
                    summaryMatched = true;
                    continue;
                }
                // Every main-shape combination failed, so the cursor is rolled back and reset to
                // saveIndex before the alternate shape is tried.
                cursorForFragment.c.Rollback();
                cursorForFragment.c.Reset(saveIndex);
                break;
            }

            // The fragment is allocated a second time for the alternate shape. If that allocation
            // fails, the cursor is reset using the earlier saveIndex and null is returned.
            if (s.MλAlloc(ref cursorForFragment))
            {
                saveIndex = cursorForFragment.c.RootIndex;
                cursorForFragment.c.Save();
                fragment = cursorForFragment.c.CreateFragment();
                // collectToken is forwarded so that the alternate node is built with the same
                // COLLECT token as the main shape.
                TdCollectStatisticsAlternateOptimizerForm alternateForm = CollectStatisticsAlternateOptimizerForm(collectToken, in fragment);
                if (MatcherOps.MλIsFail(alternateForm))
                {
                    cursorForFragment.c.Rollback();
                }
                else
                {
                    cursorForFragment.c.Sync();
                    cursorForFragment.c.Commit();
                    cursorForFragment.c.SyncParent();
                    // The alternate node is returned directly as the top-level statement.
                    return alternateForm;
                }
            }
            // Reached when the second allocation or the alternate parse failed. The cursor goes
            // back to saveIndex, and null tells the caller that no collect statement was
            // recognised.
            cursorForFragment.c.Reset(saveIndex);
            return null;
        }

        /// <summary>
        /// Parses the alternate shape after COLLECT: [SUMMARY] StatisticsStat [CollectUsing] [ON]
        /// [TEMPORARY or VOLATILE] Name [CollectExpr] [CollectFrom]. Each optional prefix is tried
        /// present before absent through four nested retry loops. Name is the first required part
        /// after StatisticsStat, and only a single CollectExpr is taken, not a list. Because the
        /// method is virtual, an override in a derived parser is the one Collect calls.
        /// </summary>
        protected virtual TdCollectStatisticsAlternateOptimizerForm CollectStatisticsAlternateOptimizerForm(
Zenletia.Parsers.Coco.Token collectToken,
in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> cursorForFragment = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int saveIndex = 0;
            Zenletia.Parsers.Coco.Token summaryToken = null;
            Zenletia.Parsers.Coco.Token previousSummaryToken = null;
            TdStatisticsStat statisticsStat = null;
            TdCollectUsing collectUsing = null;
            TdCollectUsing previousCollectUsing = null;
            Zenletia.Parsers.Coco.Token onToken = null;
            Zenletia.Parsers.Coco.Token previousOnToken = null;
            Zenletia.Parsers.Coco.Token temporaryToken = null;
            Zenletia.Parsers.Coco.Token previousTemporaryToken = null;
            SqlName sqlName = null;
            TdCollectExpr collectExpr = null;
            TdCollectExpr previousCollectExpr = null;
            TdCollectFromOption collectFrom = null;
            TdCollectFromOption previousCollectFrom = null;
            Fragment<Zenletia.Parsers.Coco.Token> fragment;

            // As in Collect, a failed allocation yields a node that holds only collectToken, with
            // every other part null.
            if (!s.MλAlloc(ref cursorForFragment))
            {
                cursorForFragment.c.Restore();
                cursorForFragment.c.SyncParent();
                return CreateCollectStatisticsAlternateOptimizerForm(collectToken, summaryToken, statisticsStat, collectUsing, onToken, temporaryToken, sqlName, collectExpr, collectFrom);
            }

            saveIndex = cursorForFragment.c.RootIndex;
            cursorForFragment.c.Save();
            // SUMMARY handling is identical to Collect: present branch first when the first token
            // matches, absent branch at most once afterwards.
            bool withoutSummaryTried = false;
            bool summaryMatched = true;
            if (!cursorForFragment.c.MoveNext())
            {
                withoutSummaryTried = true;
            }
            else
            {
                previousSummaryToken = summaryToken;
                if (cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch(Tokens._SUMMARY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursorForFragment.c.Value);
                    summaryToken = cursorForFragment.c.Value;
                }
                else
                {
                    MλFailed(cursorForFragment.c.Value);
                    summaryMatched = false;
                }
            }

            while (true)
            {
                if (summaryMatched)
                {
                    cursorForFragment.c.Save();
                    fragment = cursorForFragment.c.CreateFragment();
                    // StatisticsStat is required here too, and its failure drops to the
                    // without-SUMMARY retry.
                    TdStatisticsStat stat = StatisticsStat(in fragment);
                    if (MatcherOps.MλIsFail(stat))
                    {
                        cursorForFragment.c.Rollback();
                    }
                    else
                    {
                        cursorForFragment.c.Sync();
                        cursorForFragment.c.Commit();
                        statisticsStat = stat;
                        cursorForFragment.c.Save();
                        bool withoutUsingTried = false;
                        previousCollectUsing = collectUsing;
                        cursorForFragment.c.Save();
                        fragment = cursorForFragment.c.CreateFragment();
                        TdCollectUsing usingClause = CollectUsing(in fragment);
                        bool usingMatched;
                        // A failed CollectUsing sets usingMatched false, so the USING loop below
                        // goes directly to its without-USING pass.
                        if (MatcherOps.MλIsFail(usingClause))
                        {
                            cursorForFragment.c.Rollback();
                            usingMatched = false;
                        }
                        else
                        {
                            cursorForFragment.c.Sync();
                            cursorForFragment.c.Commit();
                            collectUsing = usingClause;
                            usingMatched = true;
                        }

                        // USING loop: at most two passes, with the clause and then without it.
                        while (true)
                        {
                            if (usingMatched)
                            {
                                cursorForFragment.c.Save();
                                // ON mirrors SUMMARY. A missing token means only the absent branch
                                // runs, and a token other than ON skips the present branch.
                                bool withoutOnTried = false;
                                bool onMatched = true;
                                if (!cursorForFragment.c.MoveNext())
                                {
                                    withoutOnTried = true;
                                }
                                else
                                {
                                    previousOnToken = onToken;
                                    if (cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ON, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                                    {
                                        MλMatched(cursorForFragment.c.Value);
                                        onToken = cursorForFragment.c.Value;
                                    }
                                    else
                                    {
                                        MλFailed(cursorForFragment.c.Value);
                                        onMatched = false;
                                    }
                                }

                                // ON loop: at most two passes, with ON and then without it.
                                while (true)
                                {
                                    if (onMatched)
                                    {
                                        cursorForFragment.c.Save();
                                        // The TEMPORARY slot has three alternatives, tried in
                                        // order: TEMPORARY, VOLATILE, neither. volatileTried and
                                        // withoutTemporaryTried record which have been used, and
                                        // temporaryMatched allows the current alternative to go on
                                        // to Name.
                                        bool withoutTemporaryTried = false;
                                        bool volatileTried = false;
                                        bool temporaryMatched = true;
                                        // No token is left, so the cursor is restored and only the
                                        // "neither" alternative remains available.
                                        if (!cursorForFragment.c.MoveNext())
                                        {
                                            cursorForFragment.c.Restore();
                                            withoutTemporaryTried = true;
                                        }
                                        else
                                        {
                                            previousTemporaryToken = temporaryToken;
                                            if (cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TEMPORARY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                                            {
                                                MλMatched(cursorForFragment.c.Value);
                                                temporaryToken = cursorForFragment.c.Value;
                                            }
                                            else
                                            {
                                                MλFailed(cursorForFragment.c.Value);
                                                temporaryMatched = false;
                                            }
                                        }

                                        // Loop over the TEMPORARY alternatives. A pass that
                                        // reaches Name either returns a finished node or falls
                                        // through to the next alternative.
                                        while (true)
                                        {
                                            if (temporaryMatched)
                                            {
                                                cursorForFragment.c.Save();
                                                fragment = cursorForFragment.c.CreateFragment();
                                                // Name is required; the remaining optional parts are
                                                // parsed only after it succeeds.
                                                SqlName parsedName = Name(ref fragment);
                                                if (!MatcherOps.MλIsFail(parsedName))
                                                {
                                                    cursorForFragment.c.Sync();
                                                    cursorForFragment.c.Commit();
                                                    sqlName = parsedName;
                                                    cursorForFragment.c.Save();
                                                    previousCollectExpr = collectExpr;
                                                    cursorForFragment.c.Save();
                                                    fragment = cursorForFragment.c.CreateFragment();
                                                    // The single CollectExpr is optional. On failure the
                                                    // cursor is rolled back and restored, and
                                                    // collectExpr keeps its prior value.
                                                    TdCollectExpr expression = CollectExpr(in fragment);
                                                    if (MatcherOps.MλIsFail(expression))
                                                    {
                                                        cursorForFragment.c.Rollback();
                                                        cursorForFragment.c.Restore();
                                                        collectExpr = previousCollectExpr;
                                                    }
                                                    else
                                                    {
                                                        cursorForFragment.c.Sync();
                                                        cursorForFragment.c.Commit();
                                                        collectExpr = expression;
                                                    }

                                                    cursorForFragment.c.Save();
                                                    previousCollectFrom = collectFrom;
                                                    cursorForFragment.c.Save();
                                                    fragment = cursorForFragment.c.CreateFragment();
                                                    // CollectFrom is optional in the same way, keeping
                                                    // its prior null value when the attempt fails.
                                                    TdCollectFromOption fromOption = CollectFrom(in fragment);
                                                    if (MatcherOps.MλIsFail(fromOption))
                                                    {
                                                        cursorForFragment.c.Rollback();
                                                        cursorForFragment.c.Restore();
                                                        collectFrom = previousCollectFrom;
                                                    }
                                                    else
                                                    {
                                                        cursorForFragment.c.Sync();
                                                        cursorForFragment.c.Commit();
                                                        collectFrom = fromOption;
                                                    }

                                                    cursorForFragment.c.SyncParent();
                                                    // Optional parts that were not found are still at
                                                    // their initial null, because each retry restores
                                                    // the earlier value.
                                                    return CreateCollectStatisticsAlternateOptimizerForm(collectToken, summaryToken, statisticsStat, collectUsing, onToken, temporaryToken, sqlName, collectExpr, collectFrom);
                                                }

                                                // Name failed. If the "neither" alternative was the
                                                // one just tried, this ON pass is abandoned;
                                                // otherwise the cursor is restored for the next
                                                // alternative.
                                                cursorForFragment.c.Rollback();
                                                if (withoutTemporaryTried)
                                                {
                                                    cursorForFragment.c.Rollback();
                                                    break;
                                                }
                                                cursorForFragment.c.Restore();
                                            }

                                            if (!volatileTried)
                                            {
                                                volatileTried = true;
                                                // VOLATILE is tested against the current token. On a
                                                // match, temporaryToken holds the VOLATILE token and
                                                // the loop reruns the Name step.
                                                if (cursorForFragment.c.Value != null && cursorForFragment.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._VOLATILE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                                                {
                                                    MλMatched(cursorForFragment.c.Value);
                                                    temporaryToken = cursorForFragment.c.Value;
                                                    temporaryMatched = true;
                                                    continue;
                                                }
                                                MλFailed(cursorForFragment.c.Value);
                                            }

                                            // Last alternative: no TEMPORARY or VOLATILE, so
                                            // temporaryToken goes back to its earlier value and
                                            // Name is tried from the restored position.
                                            if (!withoutTemporaryTried)
                                            {
                                                withoutTemporaryTried = true;
                                                cursorForFragment.c.Restore();
                                                temporaryToken = previousTemporaryToken;
                                                temporaryMatched = true;
                                                continue;
                                            }
                                            // All three alternatives failed, so the ON loop may
                                            // try its absent branch next.
                                            cursorForFragment.c.Rollback();
                                            break;
                                        }
                                    }

                                    // Without-ON pass: rewind, restore onToken to its earlier
                                    // value, and try the TEMPORARY and Name part again.
                                    if (!withoutOnTried)
                                    {
                                        cursorForFragment.c.Restore();
                                        withoutOnTried = true;
                                        onToken = previousOnToken;
                                        onMatched = true;
                                        continue;
                                    }
                                    cursorForFragment.c.Rollback();
                                    break;
                                }
                            }

                            // Without-USING pass: rewind, restore collectUsing, and rerun the ON
                            // loop.
                            if (!withoutUsingTried)
                            {
                                withoutUsingTried = true;
                                cursorForFragment.c.Restore();
                                collectUsing = previousCollectUsing;
                                usingMatched = true;
                                continue;
                            }
                            cursorForFragment.c.Rollback();
                            break;
                        }
                    }
                }

                // Without-SUMMARY pass: rewind, restore summaryToken, and reparse from
                // StatisticsStat.
                if (!withoutSummaryTried)
                {
                    cursorForFragment.c.Restore();
                    withoutSummaryTried = true;
                    summaryToken = previousSummaryToken;
                    summaryMatched = true;
                    continue;
                }
                // Every combination failed, so the cursor is rolled back and reset to saveIndex,
                // and null is returned.
                cursorForFragment.c.Rollback();
                cursorForFragment.c.Reset(saveIndex);
                return null;
            }
        }
        #endregion
    }
}
