/*
 * Defines matchers that test whether a syntax-tree node is a DrClusteredBy, DrInsertIntoBody or
 * DrPartitionedBy, and whether each of its properties satisfies a per-property sub-matcher. It
 * also has a constructor that fills a dispatch table of prepare functions. Each matcher gives
 * three views of one pattern. Match returns a single pass/fail result by checking properties in
 * order and combining their results. MultiMatchCompound enumerates every alternative binding by
 * nesting the property enumerations and threading the running result through them.
 * GenerateMatchinePattern writes the pattern back as text. An optional property is paired with an
 * OptionMatcher, whose Specified flag must agree with whether the node holds a value.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace Miberia.Druid.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Each processor instance gets its own factory, created by the field initializer before
        /// the constructor body runs.
        /// </summary>
        public ASTMatcherFactory Factory = new ASTMatcherFactory();

        /// <summary>
        /// Matches a DrClusteredBy node by applying a single sequence matcher to its Exprs list; no
        /// other property of the node is checked.
        /// </summary>
        public class DrClusteredByMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the Exprs list, set once by the constructor; it is always
            /// called with a leading 0 argument together with the list.
            /// </summary>
            private ISeqMatcher<SqlExpr> ExprsPropMatcher;

            public DrClusteredByMatcher(ISeqMatcher<SqlExpr> ExprsPropMatcher)
            {
                this.ExprsPropMatcher = ExprsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                // A node of any other type fails at once, without consulting the sub-matcher.
                if (compound is DrClusteredBy)
                {
                    var c = (DrClusteredBy)compound;
                    var result = new MatchResult(true);
                    // A failing sequence result is returned as is, so the caller sees the
                    // sub-matcher's own failure rather than the generic Fail value.
                    var tmpResult = ExprsPropMatcher.Match(0, c.Exprs); if (!tmpResult.Success) return tmpResult;
                    // Starts from a plain success and merges the property's result in through
                    // Combine, the same accumulation step that the multi-property matchers repeat
                    // for each property.
                    result = result.Combine(tmpResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Enumerates every way the Exprs list can match, starting from the bindings already in
            /// currBs; for a node of another type the iterator yields nothing, which callers see as
            /// no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is DrClusteredBy)
                {
                    var c = (DrClusteredBy)compound;
                    foreach (var el0 in ExprsPropMatcher.MultiMatch(0, c.Exprs, result, ctxt))
                    {
                        // The running result is replaced by each alternative before it is yielded,
                        // so each yielded value carries that alternative's bindings.
                        result = el0;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Writes the pattern as text: if the sub-matcher writes X, the output is
            /// (DrClusteredBy _: ((@`_.Exprs` :X))). The three closing parentheses balance the
            /// opening one, the one after the colon and the one around the property.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DrClusteredBy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Exprs` :");
                ExprsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a DrInsertIntoBody node by checking five properties in a fixed order: Into,
        /// InsertionTarget, InsertBody, PartitionedBy, ClusteredBy. Into, InsertBody and
        /// ClusteredBy may be absent on the node and are paired with OptionMatcher; the other two
        /// always run their matcher.
        /// </summary>
        public class DrInsertIntoBodyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Into is matched as an atom (MatchAtom and MultiMatchAtom), while every other
            /// property here is matched as a compound.
            /// </summary>
            private OptionMatcher IntoPropMatcher;
            private IMatcher InsertionTargetPropMatcher;
            private OptionMatcher InsertBodyPropMatcher;
            /// <summary>
            /// A plain IMatcher, so PartitionedBy is handed straight to MatchCompound with no
            /// presence check.
            /// </summary>
            private IMatcher PartitionedByPropMatcher;
            private OptionMatcher ClusteredByPropMatcher;

            public DrInsertIntoBodyMatcher(OptionMatcher IntoPropMatcher, IMatcher InsertionTargetPropMatcher, OptionMatcher InsertBodyPropMatcher, IMatcher PartitionedByPropMatcher, OptionMatcher ClusteredByPropMatcher)
            {
                this.IntoPropMatcher = IntoPropMatcher;
                this.InsertionTargetPropMatcher = InsertionTargetPropMatcher;
                this.InsertBodyPropMatcher = InsertBodyPropMatcher;
                this.PartitionedByPropMatcher = PartitionedByPropMatcher;
                this.ClusteredByPropMatcher = ClusteredByPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is DrInsertIntoBody)
                {
                    var c = (DrInsertIntoBody)compound;
                    var result = new MatchResult(true);
                    IMatchResult tmpResult;
                    // An optional property passes only when node and pattern agree. If both are
                    // present, the inner matcher runs; if both are absent, it is an automatic
                    // success. Any mismatch fails. For example, a node with Into set checked
                    // against a pattern with no Into fails here.
                    if (c.Into.HasValue && IntoPropMatcher.Specified)
                        tmpResult = IntoPropMatcher.Matcher.MatchAtom(c.Into.Value);
                    else if (!c.Into.HasValue && !IntoPropMatcher.Specified)
                        tmpResult = new MatchResult(true);
                    else
                        tmpResult = MatchResult.Fail;
                    // Stops at the first failing property, so later properties are never evaluated
                    // and the returned failure is that property's own result.
                    if (!tmpResult.Success) return tmpResult;
                    result = result.Combine(tmpResult);
                    // InsertionTarget is required and always goes through its matcher; a failure
                    // returns immediately, as with the optional properties.
                    tmpResult = InsertionTargetPropMatcher.MatchCompound(c.InsertionTarget); if (!tmpResult.Success) return tmpResult;
                    result = result.Combine(tmpResult);
                    // Same presence rule as Into, but the value is a compound, so MatchCompound is
                    // used.
                    if (c.InsertBody.HasValue && InsertBodyPropMatcher.Specified)
                        tmpResult = InsertBodyPropMatcher.Matcher.MatchCompound(c.InsertBody.Value);
                    else if (!c.InsertBody.HasValue && !InsertBodyPropMatcher.Specified)
                        tmpResult = new MatchResult(true);
                    else
                        tmpResult = MatchResult.Fail;
                    if (!tmpResult.Success) return tmpResult;
                    result = result.Combine(tmpResult);
                    // PartitionedBy is matched unconditionally, like InsertionTarget.
                    tmpResult = PartitionedByPropMatcher.MatchCompound(c.PartitionedBy); if (!tmpResult.Success) return tmpResult;
                    result = result.Combine(tmpResult);
                    if (c.ClusteredBy.HasValue && ClusteredByPropMatcher.Specified)
                        tmpResult = ClusteredByPropMatcher.Matcher.MatchCompound(c.ClusteredBy.Value);
                    else if (!c.ClusteredBy.HasValue && !ClusteredByPropMatcher.Specified)
                        tmpResult = new MatchResult(true);
                    else
                        tmpResult = MatchResult.Fail;
                    if (!tmpResult.Success) return tmpResult;
                    result = result.Combine(tmpResult);
                    // Reached only when all five checks succeeded; result now holds the
                    // combination of every property's result.
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Backtracking enumeration: each nested loop tries every alternative for one property,
            /// given the bindings fixed by the enclosing loops. The number of yielded results is
            /// therefore the product of the alternatives at each level. If InsertionTarget yields 2
            /// and PartitionedBy yields 3 for each, with every optional property giving one, 6
            /// results are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is DrInsertIntoBody)
                {
                    var c = (DrInsertIntoBody)compound;
                    IEnumerable<IMatchResult> sequence0;
                    // A presence mismatch on Into ends the iterator before any result. When both
                    // are absent, the incoming bindings pass through unchanged as a single-element
                    // sequence.
                    if (c.Into.HasValue && IntoPropMatcher.Specified)
                        sequence0 = IntoPropMatcher.Matcher.MultiMatchAtom(c.Into.Value, result, ctxt);
                    else if (!c.Into.HasValue && !IntoPropMatcher.Specified)
                        sequence0 = MatchResult.SingleElementSequence(result);
                    else
                        yield break;
                    foreach (var el0 in sequence0)
                    {
                        // result is reassigned at every level, so inner matchers start from the
                        // bindings produced by the enclosing alternative.
                        result = el0;
                        foreach (var el1 in InsertionTargetPropMatcher.MultiMatchCompound(c.InsertionTarget, result, ctxt))
                        {
                            result = el1;
                            IEnumerable<IMatchResult> sequence2;
                            // This presence check depends only on the node and the pattern, so it
                            // gives the same answer on every iteration. On a mismatch, yield break
                            // ends the whole iterator, not just this branch.
                            if (c.InsertBody.HasValue && InsertBodyPropMatcher.Specified)
                                sequence2 = InsertBodyPropMatcher.Matcher.MultiMatchCompound(c.InsertBody.Value, result, ctxt);
                            else if (!c.InsertBody.HasValue && !InsertBodyPropMatcher.Specified)
                                sequence2 = MatchResult.SingleElementSequence(result);
                            else
                                yield break;
                            foreach (var el2 in sequence2)
                            {
                                result = el2;
                                // PartitionedBy has no presence check, so its matcher's
                                // alternatives are enumerated directly.
                                foreach (var el3 in PartitionedByPropMatcher.MultiMatchCompound(c.PartitionedBy, result, ctxt))
                                {
                                    result = el3;
                                    IEnumerable<IMatchResult> sequence4;
                                    if (c.ClusteredBy.HasValue && ClusteredByPropMatcher.Specified)
                                        sequence4 = ClusteredByPropMatcher.Matcher.MultiMatchCompound(c.ClusteredBy.Value, result, ctxt);
                                    else if (!c.ClusteredBy.HasValue && !ClusteredByPropMatcher.Specified)
                                        sequence4 = MatchResult.SingleElementSequence(result);
                                    else
                                        yield break;
                                    foreach (var el4 in sequence4)
                                    {
                                        result = el4;
                                        // Only the innermost level yields, so each result has
                                        // passed all five properties.
                                        yield return result;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Emits the five properties joined by &amp; inside one parenthesised group, in the
            /// same order that Match checks them; each sub-matcher appends its own text between the
            /// property label and the closing parenthesis.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DrInsertIntoBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Into` :");
                IntoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InsertionTarget` :");
                InsertionTargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InsertBody` :");
                InsertBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PartitionedBy` :");
                PartitionedByPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ClusteredBy` :");
                ClusteredByPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a DrPartitionedBy node whose four properties are all optional: All, Time and Day
        /// are atoms, and Expr is a compound.
        /// </summary>
        public class DrPartitionedByMatcher : BaseTypeMatcher
        {
            private OptionMatcher AllPropMatcher;
            private OptionMatcher TimePropMatcher;
            private OptionMatcher DayPropMatcher;
            private OptionMatcher ExprPropMatcher;

            public DrPartitionedByMatcher(OptionMatcher AllPropMatcher, OptionMatcher TimePropMatcher, OptionMatcher DayPropMatcher, OptionMatcher ExprPropMatcher)
            {
                this.AllPropMatcher = AllPropMatcher;
                this.TimePropMatcher = TimePropMatcher;
                this.DayPropMatcher = DayPropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is DrPartitionedBy)
                {
                    var c = (DrPartitionedBy)compound;
                    var result = new MatchResult(true);
                    IMatchResult tmpResult;
                    // Same presence rule as the other optional properties: if both are present the
                    // matcher runs, if both are absent it passes, otherwise it fails.
                    if (c.All.HasValue && AllPropMatcher.Specified)
                        tmpResult = AllPropMatcher.Matcher.MatchAtom(c.All.Value);
                    else if (!c.All.HasValue && !AllPropMatcher.Specified)
                        tmpResult = new MatchResult(true);
                    else
                        tmpResult = MatchResult.Fail;
                    // The first failing property ends the match, and its result is what the caller
                    // receives.
                    if (!tmpResult.Success) return tmpResult;
                    result = result.Combine(tmpResult);
                    if (c.Time.HasValue && TimePropMatcher.Specified)
                        tmpResult = TimePropMatcher.Matcher.MatchAtom(c.Time.Value);
                    else if (!c.Time.HasValue && !TimePropMatcher.Specified)
                        tmpResult = new MatchResult(true);
                    else
                        tmpResult = MatchResult.Fail;
                    if (!tmpResult.Success) return tmpResult;
                    result = result.Combine(tmpResult);
                    if (c.Day.HasValue && DayPropMatcher.Specified)
                        tmpResult = DayPropMatcher.Matcher.MatchAtom(c.Day.Value);
                    else if (!c.Day.HasValue && !DayPropMatcher.Specified)
                        tmpResult = new MatchResult(true);
                    else
                        tmpResult = MatchResult.Fail;
                    if (!tmpResult.Success) return tmpResult;
                    result = result.Combine(tmpResult);
                    // Expr is the only compound property of this node, so it uses MatchCompound
                    // instead of MatchAtom.
                    if (c.Expr.HasValue && ExprPropMatcher.Specified)
                        tmpResult = ExprPropMatcher.Matcher.MatchCompound(c.Expr.Value);
                    else if (!c.Expr.HasValue && !ExprPropMatcher.Specified)
                        tmpResult = new MatchResult(true);
                    else
                        tmpResult = MatchResult.Fail;
                    if (!tmpResult.Success) return tmpResult;
                    result = result.Combine(tmpResult);
                    // Success here means all four presence checks agreed and every specified
                    // matcher passed.
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Nested enumeration over All, Time, Day and Expr in that order, threading the running
            /// result inward; a node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is DrPartitionedBy)
                {
                    var c = (DrPartitionedBy)compound;
                    IEnumerable<IMatchResult> sequence0;
                    // A presence mismatch on All stops the iterator before anything is yielded.
                    if (c.All.HasValue && AllPropMatcher.Specified)
                        sequence0 = AllPropMatcher.Matcher.MultiMatchAtom(c.All.Value, result, ctxt);
                    else if (!c.All.HasValue && !AllPropMatcher.Specified)
                        sequence0 = MatchResult.SingleElementSequence(result);
                    else
                        yield break;
                    foreach (var el0 in sequence0)
                    {
                        result = el0;
                        IEnumerable<IMatchResult> sequence1;
                        if (c.Time.HasValue && TimePropMatcher.Specified)
                            sequence1 = TimePropMatcher.Matcher.MultiMatchAtom(c.Time.Value, result, ctxt);
                        else if (!c.Time.HasValue && !TimePropMatcher.Specified)
                            sequence1 = MatchResult.SingleElementSequence(result);
                        else
                            break;
                        foreach (var el1 in sequence1)
                        {
                            result = el1;
                            IEnumerable<IMatchResult> sequence2;
                            // On a presence mismatch for Day, yield break ends the whole
                            // enumeration rather than only the current branch.
                            if (c.Day.HasValue && DayPropMatcher.Specified)
                                sequence2 = DayPropMatcher.Matcher.MultiMatchAtom(c.Day.Value, result, ctxt);
                            else if (!c.Day.HasValue && !DayPropMatcher.Specified)
                                sequence2 = MatchResult.SingleElementSequence(result);
                            else
                                yield break;
                            foreach (var el2 in sequence2)
                            {
                                result = el2;
                                IEnumerable<IMatchResult> sequence3;
                                // Expr alternatives are enumerated with MultiMatchCompound,
                                // starting from the bindings chosen for the three atom properties.
                                if (c.Expr.HasValue && ExprPropMatcher.Specified)
                                    sequence3 = ExprPropMatcher.Matcher.MultiMatchCompound(c.Expr.Value, result, ctxt);
                                else if (!c.Expr.HasValue && !ExprPropMatcher.Specified)
                                    sequence3 = MatchResult.SingleElementSequence(result);
                                else
                                    yield break;
                                foreach (var el3 in sequence3)
                                {
                                    result = el3;
                                    // Only the innermost loop yields, so each result reflects one
                                    // chosen alternative for every property.
                                    yield return result;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Produces, for example, (DrPartitionedBy _: ((@`_.All` :A)&amp;(@`_.Time`
            /// :T)&amp;(@`_.Day` :D)&amp;(@`_.Expr` :E))), where A, T, D and E are what the four
            /// option matchers write.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DrPartitionedBy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.All` :");
                AllPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Time` :");
                TimePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Day` :");
                DayPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class DrAndFilterMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher applied to a list of DrFilter elements; it is set once by the
            /// constructor.
            /// </summary>
            private ISeqMatcher<DrFilter> FieldsPropMatcher;

            public DrAndFilterMatcher(ISeqMatcher<DrFilter> FieldsPropMatcher)
            {
                this.FieldsPropMatcher = FieldsPropMatcher;
            }
        }
        /// <summary>
        /// Fills the functions dispatch table, so a node kind given as a DrConstants index selects
        /// the function that builds its matcher from a compound and a prepare context. The array
        /// has 39 slots, so every DrConstants value used here must be below 39 or construction
        /// throws IndexOutOfRangeException. Any slot that no line assigns stays null.
        /// </summary>
        public MatcherProcessor()
        {
            functions = new Func<ICompound, IPrepareContext, IMatcher>[39];
            // Each lambda only forwards its two arguments, so a table entry behaves exactly like
            // the Prepare method it names.
            functions[DrConstants.ClusteredBy] = (eg, AM) => PrepareClusteredByMatcher(eg, AM);
            functions[DrConstants.InsertIntoBody] = (eg, AM) => PrepareInsertIntoBodyMatcher(eg, AM);
            functions[DrConstants.PartitionedBy] = (eg, AM) => PreparePartitionedByMatcher(eg, AM);
            // The filter, aggregation and query kinds that follow are registered the same way;
            // only the index decides which entry a node kind reaches.
            functions[DrConstants.AndFilter] = (eg, AM) => PrepareAndFilterMatcher(eg, AM);
            functions[DrConstants.AnyValueAggregation] = (eg, AM) => PrepareAnyValueAggregationMatcher(eg, AM);
            functions[DrConstants.ApproxCountDistinctAggregation] = (eg, AM) => PrepareApproxCountDistinctAggregationMatcher(eg, AM);
            functions[DrConstants.ContainsFilter] = (eg, AM) => PrepareContainsFilterMatcher(eg, AM);
            functions[DrConstants.CountAggregation] = (eg, AM) => PrepareCountAggregationMatcher(eg, AM);
            functions[DrConstants.Dimension] = (eg, AM) => PrepareDimensionMatcher(eg, AM);
            functions[DrConstants.EarliestAggregation] = (eg, AM) => PrepareEarliestAggregationMatcher(eg, AM);
            functions[DrConstants.FilteredAggregation] = (eg, AM) => PrepareFilteredAggregationMatcher(eg, AM);
            functions[DrConstants.Granularity] = (eg, AM) => PrepareGranularityMatcher(eg, AM);
            functions[DrConstants.GreaterThanFilter] = (eg, AM) => PrepareGreaterThanFilterMatcher(eg, AM);
            functions[DrConstants.InFilter] = (eg, AM) => PrepareInFilterMatcher(eg, AM);
            functions[DrConstants.InsensitiveContainsFilter] = (eg, AM) => PrepareInsensitiveContainsFilterMatcher(eg, AM);
            functions[DrConstants.Interval] = (eg, AM) => PrepareIntervalMatcher(eg, AM);
            functions[DrConstants.JavascriptAggregation] = (eg, AM) => PrepareJavascriptAggregationMatcher(eg, AM);
            functions[DrConstants.LatestAggregation] = (eg, AM) => PrepareLatestAggregationMatcher(eg, AM);
            functions[DrConstants.LessThanFilter] = (eg, AM) => PrepareLessThanFilterMatcher(eg, AM);
            functions[DrConstants.LikeFilter] = (eg, AM) => PrepareLikeFilterMatcher(eg, AM);
            functions[DrConstants.LimitSpec] = (eg, AM) => PrepareLimitSpecMatcher(eg, AM);
            functions[DrConstants.MaxAggregation] = (eg, AM) => PrepareMaxAggregationMatcher(eg, AM);
            functions[DrConstants.MinAggregation] = (eg, AM) => PrepareMinAggregationMatcher(eg, AM);
            functions[DrConstants.NativeAggregationQuery] = (eg, AM) => PrepareNativeAggregationQueryMatcher(eg, AM);
            functions[DrConstants.NativeScanQuery] = (eg, AM) => PrepareNativeScanQueryMatcher(eg, AM);
            functions[DrConstants.NativeSearchQuery] = (eg, AM) => PrepareNativeSearchQueryMatcher(eg, AM);
            functions[DrConstants.NativeUnsupportedQuery] = (eg, AM) => PrepareNativeUnsupportedQueryMatcher(eg, AM);
            functions[DrConstants.NotFilter] = (eg, AM) => PrepareNotFilterMatcher(eg, AM);
            functions[DrConstants.OrderByAsc] = (eg, AM) => PrepareOrderByAscMatcher(eg, AM);
            functions[DrConstants.OrderByDesc] = (eg, AM) => PrepareOrderByDescMatcher(eg, AM);
            functions[DrConstants.OrFilter] = (eg, AM) => PrepareOrFilterMatcher(eg, AM);
            functions[DrConstants.PostAggregation] = (eg, AM) => PreparePostAggregationMatcher(eg, AM);
            functions[DrConstants.RegexFilter] = (eg, AM) => PrepareRegexFilterMatcher(eg, AM);
            functions[DrConstants.SelectorFilter] = (eg, AM) => PrepareSelectorFilterMatcher(eg, AM);
            functions[DrConstants.SumAggregation] = (eg, AM) => PrepareSumAggregationMatcher(eg, AM);
            // Statement-level kinds share this table with the query, filter and aggregation kinds;
            // two constants with equal values would make the later assignment replace the earlier
            // one.
            functions[DrConstants.OverwriteClause] = (eg, AM) => PrepareOverwriteClauseMatcher(eg, AM);
            functions[DrConstants.ReplaceStatement] = (eg, AM) => PrepareReplaceStatementMatcher(eg, AM);
            functions[DrConstants.SetVariableStatement] = (eg, AM) => PrepareSetVariableStatementMatcher(eg, AM);
        }
    }
}
