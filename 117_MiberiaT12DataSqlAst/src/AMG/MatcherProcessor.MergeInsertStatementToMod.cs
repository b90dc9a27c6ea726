/*
 * Tests syntax-tree nodes of types TdMergeInsertStatement, TdMergeStatement, TdMergeUpdStatement,
 * TdMergeUsingValuesExpression and TdMod against patterns, using nested matchers inside
 * MatcherProcessor that each hold one sub-matcher per node property. Each matcher offers three
 * views of the same pattern. Match returns one combined result and stops at the first failing
 * property. MultiMatchCompound lazily enumerates every way the properties can match, passing a
 * match state from one property to the next. GenerateMatchinePattern writes the pattern as text.
 * All three visit the properties in the same fixed order, and optional properties all follow one
 * shared presence rule.
 */
using System.Collections.Generic;
using System.Text;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    ///<summary>
    ///Matcher Generated MatcherProcessor implementation.
    ///</summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class TdMergeInsertStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks Keyword, then Columns, then Body. A failing check returns that sub-result
            /// itself, so the caller sees the property-level failure rather than a generic one.
            /// When all three succeed, the result is the initial success combined with each
            /// sub-result in that order. A node of any other type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is TdMergeInsertStatement)
                {
                    var cobj_111821_0 = ((TdMergeInsertStatement)compound);
                    res = new MatchResult(true);
                    // Keyword is an atom rather than a compound, so it goes through MatchAtom, and
                    // its failure ends the match before Columns or Body are looked at.
                    var cobj_111821_2 = KeywordPropMatcher.MatchAtom(cobj_111821_0.Keyword);
                    if (!cobj_111821_2.Success) return cobj_111821_2;
                    res = res.Combine(cobj_111821_2);
                    // Presence rule for an optional property: a present Columns needs a specified
                    // pattern and is handed to the inner matcher, and an absent Columns with no
                    // pattern counts as success. Both mixed cases fail. For example, a node that
                    // has Columns, matched against a pattern leaving Columns unspecified, fails
                    // here and Body is never tried.
                    if (cobj_111821_0.Columns.HasValue && ColumnsPropMatcher.Specified)
                        cobj_111821_2 = ColumnsPropMatcher.Matcher.MatchCompound(cobj_111821_0.Columns.Value);
                    else if (!cobj_111821_0.Columns.HasValue && !ColumnsPropMatcher.Specified)
                        cobj_111821_2 = new MatchResult(true);
                    else cobj_111821_2 = MatchResult.Fail;
                    if (!cobj_111821_2.Success) return cobj_111821_2;
                    res = res.Combine(cobj_111821_2);
                    // Body is required, so its matcher is called directly with no presence test.
                    cobj_111821_2 = BodyPropMatcher.MatchCompound(cobj_111821_0.Body);
                    if (!cobj_111821_2.Success) return cobj_111821_2;
                    res = res.Combine(cobj_111821_2);
                }
                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// Iterator yielding one state per complete match. Each property matcher is enumerated
            /// starting from the state the previous property produced, and the nested loops
            /// backtrack through all combinations. If Keyword gives two states and Body gives two
            /// for each, four results come out. Nothing runs until the caller enumerates, and a
            /// node of another type yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currSt = currBs;
                if (compound is TdMergeInsertStatement)
                {
                    var cobj_111910_0 = ((TdMergeInsertStatement)compound);
                    foreach (var cobj_111910_2 in KeywordPropMatcher.MultiMatchAtom(cobj_111910_0.Keyword, currSt, ctxt))
                    {
                        // currSt is overwritten at every level before descending, and again on
                        // each new outer iteration, so a state produced inside one finished branch
                        // never carries over into a sibling branch.
                        currSt = cobj_111910_2;
                        IEnumerable<IMatchResult> cobj_111910_3;
                        // The presence test depends only on the node and the pattern, not on the
                        // current state, so a mismatch here would repeat for every Keyword state.
                        // Leaving the loop with break therefore ends the sequence with no results
                        // and loses nothing.
                        if (cobj_111910_0.Columns.HasValue && ColumnsPropMatcher.Specified)
                            cobj_111910_3 = ColumnsPropMatcher.Matcher.MultiMatchCompound(cobj_111910_0.Columns.Value, currSt, ctxt);
                        else if (!cobj_111910_0.Columns.HasValue && !ColumnsPropMatcher.Specified)
                            cobj_111910_3 = MatchResult.SingleElementSequence(currSt);
                        else break;
                        foreach (var cobj_111910_5 in cobj_111910_3)
                        {
                            currSt = cobj_111910_5;
                            foreach (var cobj_111910_8 in BodyPropMatcher.MultiMatchCompound(cobj_111910_0.Body, currSt, ctxt))
                            {
                                currSt = cobj_111910_8;
                                yield return currSt;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the pattern as text: the node type with the placeholder _, then one
            /// parenthesised clause per property joined by &amp;, in the same order Match checks
            /// them. Each sub-matcher appends its own text into the same builder. With sub-pattern
            /// texts K, C and B the output is (TdMergeInsertStatement _: ((@`_.Keyword`
            /// :K)&amp;(@`_.Columns` :C)&amp;(@`_.Body` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdMergeInsertStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closers balance the ": (" and the leading "(" written at the start, so
                // nested patterns stay well-formed.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdMergeStatement against eight property patterns. WithIsolatedLoading, Into,
        /// AsCorrelationName and MergeLogging are optional and use the presence rule;
        /// MergeOperation is a list matched with a sequence matcher; the rest are required single
        /// nodes.
        /// </summary>
        public class TdMergeStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Each OptionMatcher pairs a Specified flag with an inner Matcher. The inner matcher
            /// is used only when Specified is true and the node's property has a value.
            /// </summary>
            private OptionMatcher WithIsolatedLoadingPropMatcher;
            private OptionMatcher IntoPropMatcher;
            private IMatcher TargetPropMatcher;
            private OptionMatcher AsCorrelationNamePropMatcher;
            private IMatcher MergeUsingPropMatcher;
            private IMatcher SearchConditionPropMatcher;
            /// <summary>
            /// Sequence matcher over the MergeOperation list of ISqlMergeMatchOperation items; both
            /// Match and MultiMatch start it at index 0 of the list.
            /// </summary>
            private ISeqMatcher<ISqlMergeMatchOperation> MergeOperationPropMatcher;
            private OptionMatcher MergeLoggingPropMatcher;

            /// <summary>
            /// Stores one sub-matcher per property, in the order the matcher methods check them.
            /// </summary>
            public TdMergeStatementMatcher(OptionMatcher WithIsolatedLoadingPropMatcher, OptionMatcher IntoPropMatcher, IMatcher TargetPropMatcher, OptionMatcher AsCorrelationNamePropMatcher, IMatcher MergeUsingPropMatcher, IMatcher SearchConditionPropMatcher, ISeqMatcher<ISqlMergeMatchOperation> MergeOperationPropMatcher, OptionMatcher MergeLoggingPropMatcher)
            {
                this.WithIsolatedLoadingPropMatcher = WithIsolatedLoadingPropMatcher;
                this.IntoPropMatcher = IntoPropMatcher;
                this.TargetPropMatcher = TargetPropMatcher;
                this.AsCorrelationNamePropMatcher = AsCorrelationNamePropMatcher;
                this.MergeUsingPropMatcher = MergeUsingPropMatcher;
                this.SearchConditionPropMatcher = SearchConditionPropMatcher;
                this.MergeOperationPropMatcher = MergeOperationPropMatcher;
                this.MergeLoggingPropMatcher = MergeLoggingPropMatcher;
            }


            /// <summary>
            /// Same early-exit scheme across eight properties, so a failure at any property skips
            /// every property after it. For example, a node whose MergeLogging is absent, matched
            /// against a pattern that specifies MergeLogging, passes the first seven checks and
            /// then returns MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is TdMergeStatement)
                {
                    var cobj_112235_0 = ((TdMergeStatement)compound);
                    res = new MatchResult(true);
                    IMatchResult cobj_112235_2;
                    if (cobj_112235_0.WithIsolatedLoading.HasValue && WithIsolatedLoadingPropMatcher.Specified)
                        cobj_112235_2 = WithIsolatedLoadingPropMatcher.Matcher.MatchCompound(cobj_112235_0.WithIsolatedLoading.Value);
                    else if (!cobj_112235_0.WithIsolatedLoading.HasValue && !WithIsolatedLoadingPropMatcher.Specified)
                        cobj_112235_2 = new MatchResult(true);
                    else cobj_112235_2 = MatchResult.Fail;
                    if (!cobj_112235_2.Success) return cobj_112235_2;
                    res = res.Combine(cobj_112235_2);
                    // Into holds an atom, so its inner matcher is called with MatchAtom rather
                    // than MatchCompound.
                    if (cobj_112235_0.Into.HasValue && IntoPropMatcher.Specified)
                        cobj_112235_2 = IntoPropMatcher.Matcher.MatchAtom(cobj_112235_0.Into.Value);
                    else if (!cobj_112235_0.Into.HasValue && !IntoPropMatcher.Specified)
                        cobj_112235_2 = new MatchResult(true);
                    else cobj_112235_2 = MatchResult.Fail;
                    if (!cobj_112235_2.Success) return cobj_112235_2;
                    res = res.Combine(cobj_112235_2);
                    cobj_112235_2 = TargetPropMatcher.MatchCompound(cobj_112235_0.Target);
                    if (!cobj_112235_2.Success) return cobj_112235_2;
                    res = res.Combine(cobj_112235_2);
                    if (cobj_112235_0.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified)
                        cobj_112235_2 = AsCorrelationNamePropMatcher.Matcher.MatchCompound(cobj_112235_0.AsCorrelationName.Value);
                    else if (!cobj_112235_0.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified)
                        cobj_112235_2 = new MatchResult(true);
                    else cobj_112235_2 = MatchResult.Fail;
                    if (!cobj_112235_2.Success) return cobj_112235_2;
                    res = res.Combine(cobj_112235_2);
                    cobj_112235_2 = MergeUsingPropMatcher.MatchCompound(cobj_112235_0.MergeUsing);
                    if (!cobj_112235_2.Success) return cobj_112235_2;
                    res = res.Combine(cobj_112235_2);
                    cobj_112235_2 = SearchConditionPropMatcher.MatchCompound(cobj_112235_0.SearchCondition);
                    if (!cobj_112235_2.Success) return cobj_112235_2;
                    res = res.Combine(cobj_112235_2);
                    // MergeOperation is required and is matched as a sequence from index 0; its
                    // failing result is returned unchanged.
                    cobj_112235_2 = MergeOperationPropMatcher.Match(0, cobj_112235_0.MergeOperation);
                    if (!cobj_112235_2.Success) return cobj_112235_2;
                    res = res.Combine(cobj_112235_2);
                    if (cobj_112235_0.MergeLogging.HasValue && MergeLoggingPropMatcher.Specified)
                        cobj_112235_2 = MergeLoggingPropMatcher.Matcher.MatchCompound(cobj_112235_0.MergeLogging.Value);
                    else if (!cobj_112235_0.MergeLogging.HasValue && !MergeLoggingPropMatcher.Specified)
                        cobj_112235_2 = new MatchResult(true);
                    else cobj_112235_2 = MatchResult.Fail;
                    if (!cobj_112235_2.Success) return cobj_112235_2;
                    res = res.Combine(cobj_112235_2);
                }
                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// Eight nested loops, one per property, in the same order as Match. Each yielded state
            /// has passed through all eight matchers, and the total count is the product of the
            /// alternatives at each level.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currSt = currBs;
                if (compound is TdMergeStatement)
                {
                    var cobj_112399_0 = ((TdMergeStatement)compound);
                    // This variable holds the WithIsolatedLoading, Into and MergeLogging sequences
                    // in turn. Reassigning it inside a foreach over it does no harm, because
                    // foreach took its enumerator when the loop began, so the outer loop keeps
                    // walking the earlier sequence.
                    IEnumerable<IMatchResult> cobj_112399_1;
                    if (cobj_112399_0.WithIsolatedLoading.HasValue && WithIsolatedLoadingPropMatcher.Specified)
                        cobj_112399_1 = WithIsolatedLoadingPropMatcher.Matcher.MultiMatchCompound(cobj_112399_0.WithIsolatedLoading.Value, currSt, ctxt);
                    else if (!cobj_112399_0.WithIsolatedLoading.HasValue && !WithIsolatedLoadingPropMatcher.Specified)
                        cobj_112399_1 = MatchResult.SingleElementSequence(currSt);
                    else yield break;
                    foreach (var cobj_112399_3 in cobj_112399_1)
                    {
                        currSt = cobj_112399_3;
                        // Into is an atom, so the multi-match goes through MultiMatchAtom with the
                        // state left by WithIsolatedLoading.
                        if (cobj_112399_0.Into.HasValue && IntoPropMatcher.Specified)
                            cobj_112399_1 = IntoPropMatcher.Matcher.MultiMatchAtom(cobj_112399_0.Into.Value, currSt, ctxt);
                        else if (!cobj_112399_0.Into.HasValue && !IntoPropMatcher.Specified)
                            cobj_112399_1 = MatchResult.SingleElementSequence(currSt);
                        else break;
                        foreach (var cobj_112399_5 in cobj_112399_1)
                        {
                            currSt = cobj_112399_5;
                            foreach (var cobj_112399_7 in TargetPropMatcher.MultiMatchCompound(cobj_112399_0.Target, currSt, ctxt))
                            {
                                currSt = cobj_112399_7;
                                IEnumerable<IMatchResult> cobj_112399_8;
                                if (cobj_112399_0.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified)
                                    cobj_112399_8 = AsCorrelationNamePropMatcher.Matcher.MultiMatchCompound(cobj_112399_0.AsCorrelationName.Value, currSt, ctxt);
                                else if (!cobj_112399_0.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified)
                                    cobj_112399_8 = MatchResult.SingleElementSequence(currSt);
                                else yield break;
                                foreach (var cobj_112399_10 in cobj_112399_8)
                                {
                                    currSt = cobj_112399_10;
                                    foreach (var cobj_112399_12 in MergeUsingPropMatcher.MultiMatchCompound(cobj_112399_0.MergeUsing, currSt, ctxt))
                                    {
                                        currSt = cobj_112399_12;
                                        foreach (var cobj_112399_14 in SearchConditionPropMatcher.MultiMatchCompound(cobj_112399_0.SearchCondition, currSt, ctxt))
                                        {
                                            currSt = cobj_112399_14;
                                            // The MergeOperation list is multi-matched from index
                                            // 0, continuing from the state left by
                                            // SearchCondition.
                                            foreach (var cobj_112399_16 in MergeOperationPropMatcher.MultiMatch(0, cobj_112399_0.MergeOperation, currSt, ctxt))
                                            {
                                                currSt = cobj_112399_16;
                                                // Reuses the same variable again while loops over
                                                // its earlier values are still running. Those loops
                                                // keep their own enumerators, so only the
                                                // MergeLogging loop below sees the new sequence.
                                                if (cobj_112399_0.MergeLogging.HasValue && MergeLoggingPropMatcher.Specified)
                                                    cobj_112399_1 = MergeLoggingPropMatcher.Matcher.MultiMatchCompound(cobj_112399_0.MergeLogging.Value, currSt, ctxt);
                                                else if (!cobj_112399_0.MergeLogging.HasValue && !MergeLoggingPropMatcher.Specified)
                                                    cobj_112399_1 = MatchResult.SingleElementSequence(currSt);
                                                else yield break;
                                                foreach (var cobj_112399_18 in cobj_112399_1)
                                                {
                                                    currSt = cobj_112399_18;
                                                    yield return currSt;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Text form of the eight property clauses, in check order and joined by &amp;. Each
            /// property matcher, optional ones included, is asked to append its own text.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdMergeStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.WithIsolatedLoading` :");
                WithIsolatedLoadingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Into` :");
                IntoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Target` :");
                TargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsCorrelationName` :");
                AsCorrelationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MergeUsing` :");
                MergeUsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SearchCondition` :");
                SearchConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MergeOperation` :");
                MergeOperationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MergeLogging` :");
                MergeLoggingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdMergeUpdStatement by its SetClauseList alone, a list of SqlExpr items
        /// checked with a sequence matcher.
        /// </summary>
        public class TdMergeUpdStatementMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<SqlExpr> SetClauseListPropMatcher;

            public TdMergeUpdStatementMatcher(ISeqMatcher<SqlExpr> SetClauseListPropMatcher)
            {
                this.SetClauseListPropMatcher = SetClauseListPropMatcher;
            }


            /// <summary>
            /// With a single property, the result is either the initial success combined with the
            /// list result, or the list's own failing result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is TdMergeUpdStatement)
                {
                    var cobj_112667_0 = ((TdMergeUpdStatement)compound);
                    res = new MatchResult(true);
                    // The list is matched from index 0.
                    var cobj_112667_2 = SetClauseListPropMatcher.Match(0, cobj_112667_0.SetClauseList);
                    if (!cobj_112667_2.Success) return cobj_112667_2;
                    res = res.Combine(cobj_112667_2);
                }
                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// Yields one state per way the SetClauseList sequence matcher matches from index 0,
            /// starting from currBs. The states pass straight through because no other property
            /// follows.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currSt = currBs;
                if (compound is TdMergeUpdStatement)
                {
                    var cobj_112726_0 = ((TdMergeUpdStatement)compound);
                    foreach (var cobj_112726_3 in SetClauseListPropMatcher.MultiMatch(0, cobj_112726_0.SetClauseList, currSt, ctxt))
                    {
                        currSt = cobj_112726_3;
                        yield return currSt;
                    }
                }
            }
            /// <summary>
            /// With sub-pattern text S the output is (TdMergeUpdStatement _: ((@`_.SetClauseList`
            /// :S))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdMergeUpdStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SetClauseList` :");
                SetClauseListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdMergeUsingValuesExpression by four properties: Values, an optional atom;
        /// Expression, required; and AsName and ColumNames, both optional compounds.
        /// </summary>
        public class TdMergeUsingValuesExpressionMatcher : BaseTypeMatcher
        {
            private OptionMatcher ValuesPropMatcher;
            private IMatcher ExpressionPropMatcher;
            private OptionMatcher AsNamePropMatcher;
            private OptionMatcher ColumNamesPropMatcher;

            public TdMergeUsingValuesExpressionMatcher(OptionMatcher ValuesPropMatcher, IMatcher ExpressionPropMatcher, OptionMatcher AsNamePropMatcher, OptionMatcher ColumNamesPropMatcher)
            {
                this.ValuesPropMatcher = ValuesPropMatcher;
                this.ExpressionPropMatcher = ExpressionPropMatcher;
                this.AsNamePropMatcher = AsNamePropMatcher;
                this.ColumNamesPropMatcher = ColumNamesPropMatcher;
            }


            /// <summary>
            /// Checks Values, Expression, AsName and ColumNames in that order. For example, a node
            /// with Values absent and AsName present needs a pattern that leaves Values unspecified
            /// and specifies AsName; otherwise the first mismatch returns MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is TdMergeUsingValuesExpression)
                {
                    var cobj_112963_0 = ((TdMergeUsingValuesExpression)compound);
                    res = new MatchResult(true);
                    IMatchResult cobj_112963_2;
                    // Values is an atom, so a present and specified Values goes through MatchAtom.
                    if (cobj_112963_0.Values.HasValue && ValuesPropMatcher.Specified)
                        cobj_112963_2 = ValuesPropMatcher.Matcher.MatchAtom(cobj_112963_0.Values.Value);
                    else if (!cobj_112963_0.Values.HasValue && !ValuesPropMatcher.Specified)
                        cobj_112963_2 = new MatchResult(true);
                    else cobj_112963_2 = MatchResult.Fail;
                    if (!cobj_112963_2.Success) return cobj_112963_2;
                    res = res.Combine(cobj_112963_2);
                    // Expression is required and always reaches its matcher once Values has
                    // passed.
                    cobj_112963_2 = ExpressionPropMatcher.MatchCompound(cobj_112963_0.Expression);
                    if (!cobj_112963_2.Success) return cobj_112963_2;
                    res = res.Combine(cobj_112963_2);
                    if (cobj_112963_0.AsName.HasValue && AsNamePropMatcher.Specified)
                        cobj_112963_2 = AsNamePropMatcher.Matcher.MatchCompound(cobj_112963_0.AsName.Value);
                    else if (!cobj_112963_0.AsName.HasValue && !AsNamePropMatcher.Specified)
                        cobj_112963_2 = new MatchResult(true);
                    else cobj_112963_2 = MatchResult.Fail;
                    if (!cobj_112963_2.Success) return cobj_112963_2;
                    res = res.Combine(cobj_112963_2);
                    if (cobj_112963_0.ColumNames.HasValue && ColumNamesPropMatcher.Specified)
                        cobj_112963_2 = ColumNamesPropMatcher.Matcher.MatchCompound(cobj_112963_0.ColumNames.Value);
                    else if (!cobj_112963_0.ColumNames.HasValue && !ColumNamesPropMatcher.Specified)
                        cobj_112963_2 = new MatchResult(true);
                    else cobj_112963_2 = MatchResult.Fail;
                    if (!cobj_112963_2.Success) return cobj_112963_2;
                    res = res.Combine(cobj_112963_2);
                }
                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// The variable declared below holds the Values, AsName and ColumNames sequences in
            /// turn. Each enclosing foreach has already taken its enumerator, so these
            /// reassignments at deeper levels do not disturb the loops above.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currSt = currBs;
                if (compound is TdMergeUsingValuesExpression)
                {
                    var cobj_113069_0 = ((TdMergeUsingValuesExpression)compound);
                    IEnumerable<IMatchResult> cobj_113069_1;
                    if (cobj_113069_0.Values.HasValue && ValuesPropMatcher.Specified)
                        cobj_113069_1 = ValuesPropMatcher.Matcher.MultiMatchAtom(cobj_113069_0.Values.Value, currSt, ctxt);
                    else if (!cobj_113069_0.Values.HasValue && !ValuesPropMatcher.Specified)
                        cobj_113069_1 = MatchResult.SingleElementSequence(currSt);
                    else yield break;
                    foreach (var cobj_113069_3 in cobj_113069_1)
                    {
                        currSt = cobj_113069_3;
                        foreach (var cobj_113069_6 in ExpressionPropMatcher.MultiMatchCompound(cobj_113069_0.Expression, currSt, ctxt))
                        {
                            currSt = cobj_113069_6;
                            if (cobj_113069_0.AsName.HasValue && AsNamePropMatcher.Specified)
                                cobj_113069_1 = AsNamePropMatcher.Matcher.MultiMatchCompound(cobj_113069_0.AsName.Value, currSt, ctxt);
                            else if (!cobj_113069_0.AsName.HasValue && !AsNamePropMatcher.Specified)
                                cobj_113069_1 = MatchResult.SingleElementSequence(currSt);
                            else yield break;
                            foreach (var cobj_113069_8 in cobj_113069_1)
                            {
                                currSt = cobj_113069_8;
                                if (cobj_113069_0.ColumNames.HasValue && ColumNamesPropMatcher.Specified)
                                    cobj_113069_1 = ColumNamesPropMatcher.Matcher.MultiMatchCompound(cobj_113069_0.ColumNames.Value, currSt, ctxt);
                                else if (!cobj_113069_0.ColumNames.HasValue && !ColumNamesPropMatcher.Specified)
                                    cobj_113069_1 = MatchResult.SingleElementSequence(currSt);
                                else yield break;
                                foreach (var cobj_113069_10 in cobj_113069_1)
                                {
                                    currSt = cobj_113069_10;
                                    yield return currSt;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Text form with the four property clauses in check order, joined by &amp;, inside the
            /// TdMergeUsingValuesExpression _ header.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdMergeUsingValuesExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Values` :");
                ValuesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsName` :");
                AsNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumNames` :");
                ColumNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdMod node by its Left and Right properties, both required, with no presence
        /// rule.
        /// </summary>
        public class TdModMatcher : BaseTypeMatcher
        {
            private IMatcher LeftPropMatcher;
            private IMatcher RightPropMatcher;

            public TdModMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }


            /// <summary>
            /// Left is checked before Right. A failing Left returns its result at once, so Right is
            /// never tried, and a node of another type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is TdMod)
                {
                    var cobj_113273_0 = ((TdMod)compound);
                    res = new MatchResult(true);
                    IMatchResult cobj_113273_2;
                    cobj_113273_2 = LeftPropMatcher.MatchCompound(cobj_113273_0.Left);
                    if (!cobj_113273_2.Success) return cobj_113273_2;
                    res = res.Combine(cobj_113273_2);
                    cobj_113273_2 = RightPropMatcher.MatchCompound(cobj_113273_0.Right);
                    if (!cobj_113273_2.Success) return cobj_113273_2;
                    res = res.Combine(cobj_113273_2);
                }
                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// Right is enumerated from each state Left produces. If Left yields 2 states and Right
            /// yields 3 for each, 6 states come out, grouped by the Left state they came from.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currSt = currBs;
                if (compound is TdMod)
                {
                    var cobj_113323_0 = ((TdMod)compound);
                    foreach (var cobj_113323_4 in LeftPropMatcher.MultiMatchCompound(cobj_113323_0.Left, currSt, ctxt))
                    {
                        currSt = cobj_113323_4;
                        foreach (var cobj_113323_7 in RightPropMatcher.MultiMatchCompound(cobj_113323_0.Right, currSt, ctxt))
                        {
                            currSt = cobj_113323_7;
                            yield return currSt;
                        }
                    }
                }
            }
            /// <summary>
            /// With sub-pattern texts L and R the output is (TdMod _: ((@`_.Left`
            /// :L)&amp;(@`_.Right` :R))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdMod _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

    }
}
